/*
 * Lets the user edit a working copy of a list of BACnet calendars and their entries in a modal
 * dialog, which the caller reads back through Calendars. Picking a calendar in lb_calendars loads
 * its name, instance and entry descriptions into the calendar panel. Picking an entry in
 * lb_calEntries loads its type, dates and month/week/day choices into the entry panel. The fields
 * currentSelectedCalendar and currentSelectedEntry record which stored item the controls show.
 * needSaveCalendar and needSaveEntry are set by change handlers, and selection changes, removals
 * and Save use them to write the controls back into those slots before the indices move. Each
 * write-back replaces the stored object with a newly built one.
 */
using QuameTix.Forms.Controls;
using QuameTix.Forms.Controls.DatePicker;
using QuameTix.JalvirixUtils;
using MetroFramework;
using MetroFramework.Controls;
using MetroFramework.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuameTix.Protocols.BAC.Internal
{
    public partial class frmCalendars : MetroForm
    {
        #region Constants

        /// <summary>
        /// CreateCalendar shows a message and adds nothing once the list holds this many calendars.
        /// </summary>
        private const int MAX_CALENDARS = 10;

        #endregion

        #region Fields

        /// <summary>
        /// Set by InputControls_OnChange and read only by the Escape handler, which asks for
        /// confirmation before closing when it is true.
        /// </summary>
        private bool formModified;

        /// <summary>
        /// Filled in the constructor with a new BACCalendar built from each passed calendar; every
        /// edit in the dialog lands in this list.
        /// </summary>
        private List<BACCalendar> _calendars;
        public List<BACCalendar> Calendars { get { return _calendars; } }

        private int _maxNameLength;
        /// <summary>
        /// Set by ControlTextChanged, TextChangedEntry and CalEntryTypeChanged, and cleared once
        /// the controls have been written back or replaced by a reload.
        /// </summary>
        private bool needSaveCalendar;
        private bool needSaveEntry;

        /// <summary>
        /// Both start at -1 and mark the stored slot the panels currently show. The save methods
        /// write to these slots, so each must change only after the previous item has been saved.
        /// </summary>
        private int currentSelectedCalendar = -1;
        private int currentSelectedEntry = -1;

        #endregion

        public frmCalendars(List<BACCalendar> calendars, int maxNameLength)
        {
            Owner = Program.GetMainForm(null);

            _calendars = new List<BACCalendar>();

            foreach (var calendar in calendars)
                _calendars.Add(new BACCalendar(calendar));

            this._maxNameLength = maxNameLength;

            // Must run before any step below, because they all use the controls it creates.
            InitializeComponent();

            var tabs = new TabOrderManager(this);
            tabs.SetTabOrder();

            SetCustomTooltips();

            JalvirixAnalytics.TrackScreen(Name);

            // Must come before FillCalendarListBox. Selecting the first calendar there cascades
            // into LoadCalEntryInformation, which sets cb_month.SelectedIndex and needs the items
            // already added.
            FillWeekComboBoxes();

            FillCalendarListBox();

            // Replaces the designer's limit of 32 with the caller's limit.
            tb_deviceName.MaxLength = _maxNameLength;
            // Reset after the handler is registered and the controls are filled, so the values
            // loaded at startup do not count as user edits.
            CommonUtils.EventsChangedOnForm(this, InputControls_OnChange);
            formModified = false;
        }

        #region ToolTips

        private void SetCustomTooltips()
        {
            tt_calendars.SetToolTip(tb_deviceName, Properties.Resources.tooltip_tb_deviceName);
            tt_calendars.SetToolTip(nb_devInstance, Properties.Resources.tooltip_tb_devInstance);
            tt_calendars.SetToolTip(b_addCalendar, Properties.Resources.tooltip_b_addCalendar);
            tt_calendars.SetToolTip(b_removeCalendar, Properties.Resources.tooltip_b_removeCalendar);
            tt_calendars.SetToolTip(tb_entryName, Properties.Resources.tooltip_tb_entryName);
            tt_calendars.SetToolTip(b_addEntry, Properties.Resources.tooltip_b_addEntry);
            tt_calendars.SetToolTip(b_removeEntry, Properties.Resources.tooltip_b_removeEntry);
            tt_calendars.SetToolTip(rb_date, Properties.Resources.tooltip_rb_date);
            tt_calendars.SetToolTip(rb_dateRange, Properties.Resources.tooltip_rb_date);
            tt_calendars.SetToolTip(rb_weekNDays, Properties.Resources.tooltip_rb_date);
            tt_calendars.SetToolTip(cb_month, Properties.Resources.tooltip_cb_month);
            tt_calendars.SetToolTip(cb_week, Properties.Resources.tooltip_cb_week);
            tt_calendars.SetToolTip(cb_weekDay, Properties.Resources.tooltip_cb_weekDay);
            tt_calendars.SetToolTip(dtp_dateRangeTo, Properties.Resources.tooltip_cal_dateRangeTo);
            tt_calendars.SetToolTip(dtp_dateRangeFrom, Properties.Resources.tooltip_cal_dateRangeFrom);
            tt_calendars.SetToolTip(dtp_date, Properties.Resources.tooltip_cal_date);
            tt_calendars.SetToolTip(b_save, Properties.Resources.tooltip_b_save);
            tt_calendars.SetToolTip(b_cancel, Properties.Resources.tooltip_b_cancel);
        }

        #endregion

        private void frmCalendars_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// cb_month gets "*" at index 0, months 1 to 12 at indices 1 to 12, then odd months at 13
        /// and even months at 14. So for 1 to 14 the index equals the stored Month value.
        /// cb_weekDay gets "*" followed by days 1 to 6, and day 0 comes last at index 7. cb_week
        /// already has six items from resources, and the item added here lands at index 6.
        /// </summary>
        private void FillWeekComboBoxes()
        {
            cb_month.Items.Add("*");
            cb_month.Items.Add(JalvirixCalendar.GetMonthName(1));
            cb_month.Items.Add(JalvirixCalendar.GetMonthName(2));
            cb_month.Items.Add(JalvirixCalendar.GetMonthName(3));
            cb_month.Items.Add(JalvirixCalendar.GetMonthName(4));
            cb_month.Items.Add(JalvirixCalendar.GetMonthName(5));
            cb_month.Items.Add(JalvirixCalendar.GetMonthName(6));
            cb_month.Items.Add(JalvirixCalendar.GetMonthName(7));
            cb_month.Items.Add(JalvirixCalendar.GetMonthName(8));
            cb_month.Items.Add(JalvirixCalendar.GetMonthName(9));
            cb_month.Items.Add(JalvirixCalendar.GetMonthName(10));
            cb_month.Items.Add(JalvirixCalendar.GetMonthName(11));
            cb_month.Items.Add(JalvirixCalendar.GetMonthName(12));
            cb_month.Items.Add(Properties.Resources.calendar_oddMonths);
            cb_month.Items.Add(Properties.Resources.calendar_evenMonths);

            cb_weekDay.Items.Add("*");
            cb_weekDay.Items.Add(JalvirixCalendar.GetDayName(1));
            cb_weekDay.Items.Add(JalvirixCalendar.GetDayName(2));
            cb_weekDay.Items.Add(JalvirixCalendar.GetDayName(3));
            cb_weekDay.Items.Add(JalvirixCalendar.GetDayName(4));
            cb_weekDay.Items.Add(JalvirixCalendar.GetDayName(5));
            cb_weekDay.Items.Add(JalvirixCalendar.GetDayName(6));
            cb_weekDay.Items.Add(JalvirixCalendar.GetDayName(0));

            cb_week.Items.Add("6 - Last 7 days");
        }

        /// <summary>
        /// Puts the placeholder panel where the calendar panel sits, so exactly one of them shows
        /// in that spot. Selecting index 0 raises lb_calendars_SelectedIndexChanged, which loads
        /// the first calendar.
        /// </summary>
        private void FillCalendarListBox()
        {
            p_calendarsEmpty.Location = p_calendar.Location;

            foreach (var cal in _calendars)
                lb_calendars.Items.Add(cal.Name);

            if (lb_calendars.Items.Count > 0)
            {
                p_calendarsEmpty.Visible = false;
                lb_calendars.SelectedIndex = 0;
            }
            else
            {
                p_calendar.Visible = false;
                p_calendarsEmpty.Visible = true;
            }
        }

        private void InputControls_OnChange(object sender, EventArgs e)
        {
            formModified = true;
        }

        /// <summary>
        /// Shared by all three radio buttons, so it runs for the button being unchecked as well as
        /// the one being checked. Each run shows only the panel that matches the checked button.
        /// The range and week panels are moved onto p_date's position so all three occupy one slot.
        /// needSaveEntry is set even when a load, not the user, changed the button.
        /// </summary>
        private void CalEntryTypeChanged(object sender, EventArgs e)
        {
            if (rb_date.Checked)
            {
                p_date.Visible = true;
                p_dateRange.Visible = false;
                p_weekNDays.Visible = false;

                needSaveEntry = true;
            }
            else if (rb_dateRange.Checked)
            {
                p_date.Visible = false;
                p_dateRange.Visible = true;

                p_dateRange.Location = p_date.Location;

                p_weekNDays.Visible = false;

                needSaveEntry = true;
            }
            else
            {
                p_date.Visible = false;
                p_dateRange.Visible = false;
                p_weekNDays.Visible = true;

                p_weekNDays.Location = p_date.Location;

                needSaveEntry = true;
            }
        }

        /// <summary>
        /// Pending edits are written using the old indices before they are overwritten.
        /// needSaveEntry is cleared before the new calendar's entries are selected. Otherwise
        /// lb_calEntries_SelectedIndexChanged would write the old entry's controls into the new
        /// calendar's entry at the old index.
        /// </summary>
        private void lb_calendars_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (needSaveCalendar)
                SaveCurrentCalendar(currentSelectedCalendar);

            if (needSaveEntry)
                SaveCurrentEntry(currentSelectedEntry);

            needSaveEntry = false;

            LoadCalendarInformation(lb_calendars.SelectedIndex);

            currentSelectedCalendar = lb_calendars.SelectedIndex;

            // Cleared after the load, because assigning tb_deviceName.Text during the load raises
            // ControlTextChanged.
            needSaveCalendar = false;


            //Visibility
            if (lb_calendars.SelectedIndex != -1)
            {
                p_calendar.Visible = true;
            }


            // Selecting the first entry loads it through lb_calEntries_SelectedIndexChanged. With
            // no entries, the entry panel is hidden instead.
            if (lb_calEntries.Items.Count > 0)
                lb_calEntries.SelectedIndex = 0;
            else
                p_calEntry.Visible = false;
        }

        /// <summary>
        /// Shows the stored name and instance and rebuilds the entry list from the entries'
        /// descriptions, in stored order, so list index and entry index match.
        /// </summary>
        private void LoadCalendarInformation(int selectedIndex)
        {
            tb_deviceName.Text = _calendars[selectedIndex].Name;
            nb_devInstance.Value = _calendars[selectedIndex].BacInstance;

            lb_calEntries.Items.Clear();

            foreach (var entry in _calendars[selectedIndex].CalEntries)
                lb_calEntries.Items.Add(entry.Description);
        }

        /// <summary>
        /// Builds a new BACCalendar from the stored one, takes name and instance from the controls
        /// and replaces the slot. ObjectID is recomputed from the new instance, so the two never
        /// disagree after a save. The parameter has the same name as the field, so here the name
        /// refers to the argument.
        /// </summary>
        private void SaveCurrentCalendar(int currentSelectedCalendar)
        {
            BACCalendar cal = new BACCalendar(_calendars[currentSelectedCalendar]);

            cal.Name = tb_deviceName.Text;
            cal.BacInstance = (int)nb_devInstance.Value;
            cal.ObjectID = JalvirixBACnet.GetObjectID(BacnetType.CAL, cal.BacInstance);

            _calendars[currentSelectedCalendar] = cal;
        }

        /// <summary>
        /// Type 0 checks rb_date and 1 checks rb_dateRange; any other value checks rb_weekNDays.
        /// Checking a button raises CalEntryTypeChanged, which swaps the visible panel. All three
        /// date controls are filled whatever the type.
        /// </summary>
        private void LoadCalEntryInformation(int currentSelectedEntry)
        {
            tb_entryName.Text = _calendars[currentSelectedCalendar].CalEntries[currentSelectedEntry].Description;


            int typeIndex = _calendars[currentSelectedCalendar].CalEntries[currentSelectedEntry].Type;

            if (typeIndex == 0)
                rb_date.Checked = true;
            else if (typeIndex == 1)
                rb_dateRange.Checked = true;
            else
                rb_weekNDays.Checked = true;

            dtp_date.Text = _calendars[currentSelectedCalendar].CalEntries[currentSelectedEntry].SingleDate.ToDateTimeString();

            dtp_dateRangeFrom.Text = _calendars[currentSelectedCalendar].CalEntries[currentSelectedEntry].DateFrom.ToDateTimeString();

            dtp_dateRangeTo.Text = _calendars[currentSelectedCalendar].CalEntries[currentSelectedEntry].DateTo.ToDateTimeString();


            // Month 13 and 14 select the odd-months and even-months items at those indices. Other
            // values are matched by their month name.
            if (_calendars[currentSelectedCalendar].CalEntries[currentSelectedEntry].Month == 13)
                cb_month.SelectedIndex = 13;
            else if (_calendars[currentSelectedCalendar].CalEntries[currentSelectedEntry].Month == 14)
                cb_month.SelectedIndex = 14;
            else
                cb_month.SelectedItem = JalvirixCalendar.GetMonthName(_calendars[currentSelectedCalendar].CalEntries[currentSelectedEntry].Month);


            // WeekMonth 255 selects the "*" item and 6 selects index 6, the item added in
            // FillWeekComboBoxes. Any other value is matched by its number's text, so 3 selects an
            // item whose text is "3".
            if (_calendars[currentSelectedCalendar].CalEntries[currentSelectedEntry].WeekMonth == 255)
                cb_week.SelectedItem = "*";
            else if (_calendars[currentSelectedCalendar].CalEntries[currentSelectedEntry].WeekMonth == 6)
                cb_week.SelectedIndex = 6;
            else
                cb_week.SelectedItem = _calendars[currentSelectedCalendar].CalEntries[currentSelectedEntry].WeekMonth.ToString();


            cb_weekDay.SelectedItem = JalvirixCalendar.GetDayName(_calendars[currentSelectedCalendar].CalEntries[currentSelectedEntry].DayOfWeek);
        }

        /// <summary>
        /// Builds a fresh entry from the controls and replaces the slot at the given index in the
        /// calendar named by the currentSelectedCalendar field. Single date, range and
        /// month/week/day are all stored whatever the type, so switching type keeps the other
        /// values. Type numbering matches LoadCalEntryInformation: 0 is single date, 1 is range, 2
        /// is week-and-day.
        /// </summary>
        private void SaveCurrentEntry(int currentSelectedEntry)
        {
            CalendarEntry entry = new CalendarEntry();
            entry.SingleDate = new BacnetDateEntry();
            entry.DateFrom = new BacnetDateEntry();
            entry.DateTo = new BacnetDateEntry();


            entry.Description = tb_entryName.Text;

            if (rb_date.Checked)
                entry.Type = 0;
            else if (rb_dateRange.Checked)
                entry.Type = 1;
            else
                entry.Type = 2;

            entry.SingleDate = new BacnetDateEntry(dtp_date.Text);

            entry.DateFrom = new BacnetDateEntry(dtp_dateRangeFrom.Text);

            entry.DateTo = new BacnetDateEntry(dtp_dateRangeTo.Text);

            entry.Month = JalvirixCalendar.GetMonthIndex(cb_month.Text, cb_month.SelectedIndex);
            entry.WeekMonth = JalvirixCalendar.GetWeekMonthIndex(cb_week.Text);
            entry.DayOfWeek = JalvirixCalendar.GetWeekDayIndex(cb_weekDay.Text);

            _calendars[currentSelectedCalendar].CalEntries[currentSelectedEntry] = entry;
        }

        /// <summary>
        /// Saves the outgoing entry under its old index, then moves the index and loads the new
        /// one. Loading sets text in the entry controls, which can raise TextChangedEntry and mark
        /// the just-loaded entry for saving again.
        /// </summary>
        private void lb_calEntries_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (needSaveEntry)
                SaveCurrentEntry(currentSelectedEntry);

            currentSelectedEntry = lb_calEntries.SelectedIndex;

            LoadCalEntryInformation(currentSelectedEntry);

            //Visibility
            if (lb_calEntries.SelectedIndex != -1)
            {
                p_calEntry.Visible = true;
            }
        }

        /// <summary>
        /// Rebuilds the list from _calendars and selects the new last item. That raises the
        /// selection handler, which first saves pending edits of the calendar shown before and then
        /// loads the new one.
        /// </summary>
        private void b_addCalendar_Click(object sender, EventArgs e)
        {
            bool calendarCreated = CreateCalendar();

            if (calendarCreated)
            {
                lb_calendars.Items.Clear();

                foreach (var cal in _calendars)
                    lb_calendars.Items.Add(cal.Name);

                lb_calendars.SelectedIndex = _calendars.Count - 1;

                p_calendarsEmpty.Visible = false;
            }            
        }

        /// <summary>
        /// The name counts existing calendars, so with 3 present the new one is "Calendar_3". The
        /// instance comes from GetNextBACInstance given the current list, and ObjectID is derived
        /// from it. The entry list starts empty.
        /// </summary>
        private bool CreateCalendar()
        {
            if (_calendars.Count >= MAX_CALENDARS)
            {
                MetroMessageBox.Show(TopLevelControl,
                                     Properties.Resources.message_maxCalendars, "",
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Asterisk);

                return false;
            }

            BACCalendar cal = new BACCalendar();

            cal.Name = "Calendar_" + _calendars.Count;
            int _maxCalendarsIndex = 0;

            cal.BacInstance = JalvirixBACnet.GetNextBACInstance(_maxCalendarsIndex, _calendars);
            cal.TypeIndex = BacnetType.CAL;
            cal.ObjectID = JalvirixBACnet.GetObjectID(BacnetType.CAL, cal.BacInstance);

            cal.CalEntries = new List<CalendarEntry>();

            _calendars.Add(cal);

            return true;
        }

        /// <summary>
        /// Pending edits are flushed and both flags cleared before deleting. Once later calendars
        /// shift down one slot, a pending save would otherwise land on a different calendar during
        /// reselection. The previous item is then selected: removing index 2 of 4 selects index 1,
        /// and removing index 0 selects the new index 0 if any calendar remains.
        /// </summary>
        private void b_removeCalendar_Click(object sender, EventArgs e)
        {
            if (lb_calendars.SelectedItem != null)
            {
                var index = lb_calendars.SelectedIndex;

                if (needSaveEntry)
                    SaveCurrentEntry(currentSelectedEntry);

                if (needSaveCalendar)
                    SaveCurrentCalendar(currentSelectedCalendar);

                needSaveCalendar = false;
                needSaveEntry = false;

                DeleteCalendar(lb_calendars.SelectedIndex);

                lb_calendars.Items.Clear();

                foreach (var cal in _calendars)
                    lb_calendars.Items.Add(cal.Name);

                if (index > 0) // if it was not the first calendar
                    lb_calendars.SelectedIndex = index - 1;
                else if (lb_calendars.Items.Count > 0)
                    lb_calendars.SelectedIndex = 0;

                //Visibility
                if(_calendars.Count == 0)
                {
                    p_calendar.Visible = false;
                    p_calendarsEmpty.Visible = true;
                }
            }
        }

        private void DeleteCalendar(int selectedIndex)
        {
            _calendars.RemoveAt(selectedIndex);
        }

        private void DeleteEntry(int calSelectedIndex, int entrySelectedIndex)
        {           
            _calendars[calSelectedIndex].CalEntries.RemoveAt(entrySelectedIndex);
        }     

        /// <summary>
        /// Writes the calendar back unconditionally, then rebuilds lb_calendars so a changed name
        /// shows in the list. Reselecting the same index can raise the selection handler again,
        /// which reloads the calendar and its first entry.
        /// </summary>
        private void tb_NCName_Leave(object sender, EventArgs e)
        {
            SaveCurrentCalendar(currentSelectedCalendar);

            if (needSaveEntry)
                SaveCurrentEntry(currentSelectedEntry);

            needSaveEntry = false;

            LoadCalendarInformation(lb_calendars.SelectedIndex);

            currentSelectedCalendar = lb_calendars.SelectedIndex;


            lb_calendars.Items.Clear();

            foreach (var cal in _calendars)
                lb_calendars.Items.Add(cal.Name);

            lb_calendars.SelectedIndex = currentSelectedCalendar;

            needSaveCalendar = false;
        }

        /// <summary>
        /// Wired to tb_deviceName only. The instance box saves through nb_devInstance_Validated
        /// instead.
        /// </summary>
        private void ControlTextChanged(object sender, EventArgs e)
        {
            needSaveCalendar = true;
        }

        /// <summary>
        /// A calendar holds at most 32 entries. After adding, the list is rebuilt and the new last
        /// entry selected. That saves the previously shown entry through the entry selection
        /// handler, loads the new one and shows the entry panel if it was hidden.
        /// </summary>
        private void b_addEntry_Click(object sender, EventArgs e)
        {
            const int MAX_CAL_ENTRIES = 32;
            if (_calendars[currentSelectedCalendar].CalEntries.Count >= MAX_CAL_ENTRIES)
            {
                MetroMessageBox.Show(this,
                                     Properties.Resources.message_maxCalEntries, "",
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Asterisk);
                return;
            }

            CreateEntry();

            lb_calEntries.Items.Clear();

            foreach (CalendarEntry entry in _calendars[currentSelectedCalendar].CalEntries)
                lb_calEntries.Items.Add(entry.Description);

            lb_calEntries.SelectedIndex = _calendars[currentSelectedCalendar].CalEntries.Count - 1;
        }

        /// <summary>
        /// A new entry is a single-date entry whose description counts existing entries, so with 2
        /// present it is "Entry_2". Month, week and day start at 255, which LoadCalEntryInformation
        /// shows as "*" for the week.
        /// </summary>
        private void CreateEntry()
        {
            CalendarEntry entry = new CalendarEntry();

            entry.Description = "Entry_" + _calendars[currentSelectedCalendar].CalEntries.Count;
            entry.Type = 0;
            entry.SingleDate = new BacnetDateEntry();
            entry.DateFrom = new BacnetDateEntry();
            entry.DateTo = new BacnetDateEntry();
            entry.Month = 255;
            entry.WeekMonth = 255;
            entry.DayOfWeek = 255;

            _calendars[currentSelectedCalendar].CalEntries.Add(entry);
        }

        /// <summary>
        /// Flushes and clears the pending entry save before deleting, because later entries shift
        /// down a slot. Reselection follows the same previous-item rule as removing a calendar, and
        /// the entry panel hides once the calendar has no entries.
        /// </summary>
        private void b_removeEntry_Click(object sender, EventArgs e)
        {
            if (lb_calEntries.SelectedItem != null)
            {
                var index = lb_calEntries.SelectedIndex;

                if (needSaveEntry)
                    SaveCurrentEntry(currentSelectedEntry);

                needSaveEntry = false;

                DeleteEntry(lb_calendars.SelectedIndex, lb_calEntries.SelectedIndex);

                lb_calEntries.Items.Clear();

                foreach (var en in _calendars[currentSelectedCalendar].CalEntries)
                    lb_calEntries.Items.Add(en.Description);

                if (index > 0) // if it was not the first entry
                    lb_calEntries.SelectedIndex = index - 1;
                else if (lb_calEntries.Items.Count > 0)
                    lb_calEntries.SelectedIndex = 0;

                //Visibility
                if(_calendars[currentSelectedCalendar].CalEntries.Count == 0)                
                    p_calEntry.Visible = false;                
            }
        }

        private void TextChangedEntry(object sender, EventArgs e)
        {
            needSaveEntry = true;
        }

        /// <summary>
        /// Writes back any pending calendar or entry edits so Calendars holds what the controls
        /// show, then closes with OK.
        /// </summary>
        private void b_save_Click(object sender, EventArgs e)
        {
            if (needSaveEntry)
                SaveCurrentEntry(currentSelectedEntry);

            if (needSaveCalendar)
                SaveCurrentCalendar(currentSelectedCalendar);

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Edits already written into _calendars by selection changes or Leave handlers stay there.
        /// Only DialogResult tells the caller that the dialog was cancelled.
        /// </summary>
        private void b_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Compares the box value with every stored instance except the selected calendar's own
        /// slot. Each other calendar with the same instance cancels validation, which keeps focus
        /// in the box, and shows one message.
        /// </summary>
        private void tb_calInstance_Validating(object sender, CancelEventArgs e)
        {
            for (int i = 0; i < _calendars.Count; i++)
            {
                if (_calendars[i].BacInstance == nb_devInstance.Value)
                {
                    if (i != lb_calendars.SelectedIndex)
                    {
                        e.Cancel = true;

                        MetroMessageBox.Show(Application.OpenForms[0],
                                             Properties.Resources.message_bac_instanceDuplicated, "",
                                             MessageBoxButtons.OK,
                                             MessageBoxIcon.Asterisk);
                    }
                }
            }
        }

        /// <summary>
        /// Same rule as the instance check, applied to names with exact, case-sensitive string
        /// equality.
        /// </summary>
        private void tb_deviceName_Validating(object sender, CancelEventArgs e)
        {
            for (int i = 0; i < _calendars.Count; i++)
            {
                if (_calendars[i].Name == tb_deviceName.Text)
                {
                    if (i != lb_calendars.SelectedIndex)
                    {
                        e.Cancel = true;

                        MetroMessageBox.Show(Application.OpenForms[0],
                                             Properties.Resources.message_bac_calDuplicated, "",
                                             MessageBoxButtons.OK,
                                             MessageBoxIcon.Asterisk);
                    }
                }
            }
        }

        /// <summary>
        /// Only the item added at index 6 is above 5. Choosing it disables the weekday box and
        /// resets it to index 0, the "*" item.
        /// </summary>
        private void cb_week_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cb_week.SelectedIndex > 5)
            {
                cb_weekDay.Enabled = false;
                cb_weekDay.SelectedIndex = 0;
            }
            else
                cb_weekDay.Enabled = true;
        }

        /// <summary>
        /// Validated follows only a Validating pass that was not cancelled, so only an instance
        /// that differs from every other calendar's instance is written back.
        /// </summary>
        private void nb_devInstance_Validated(object sender, EventArgs e)
        {
            SaveCurrentCalendar(currentSelectedCalendar);
        }

        /// <summary>
        /// Saves the entry unconditionally and rebuilds the list so an edited description shows.
        /// The list is not reselected afterwards and needSaveEntry is left as it was.
        /// </summary>
        private void tb_entryName_Leave(object sender, EventArgs e)
        {
            SaveCurrentEntry(currentSelectedEntry);

            lb_calEntries.Items.Clear();

            foreach (CalendarEntry entry in _calendars[currentSelectedCalendar].CalEntries)
                lb_calEntries.Items.Add(entry.Description);
        }

        /// <summary>
        /// Escape with no modifier keys cancels the dialog. If any input changed since startup, the
        /// user must confirm first.
        /// </summary>
        private void frmCalendars_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && e.Modifiers == 0)
            {
                // only close if user really really wants
                if (formModified)
                {
                    if (MetroMessageBox.Show(TopLevelControl,
                                        Properties.Resources.message_closeForm, "",
                                        MessageBoxButtons.OKCancel,
                                        MessageBoxIcon.Asterisk) == DialogResult.OK)
                    {
                        b_cancel_Click(null, null);
                    }
                }
                else // no modifications done by user, close
                {
                    b_cancel_Click(null, null);
                }
            }
        }
    }
}
