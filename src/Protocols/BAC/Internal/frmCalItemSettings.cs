/*
 * A modal editor for one schedule exception and its list of time-value entries. Load copies the
 * exception's fields into the controls and shows the entries in a list box. While the user works,
 * a single editor panel shows the selected entry; the needSaveTV and currentSelectedTV fields let
 * pending edits be written back before the selection moves or an entry is deleted. On save, the
 * time values are checked for order and overlap, and then the controls are written back into the
 * exception. On cancel or Escape, only discard is set and the form closes.
 */
using Ookii.Dialogs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using QuameTix.JalvirixUtils;
using MetroFramework.Forms;
using QuameTix.Properties;
using System.Data.Common;
using QuameTix.Forms.Controls.DatePicker;

namespace QuameTix.Protocols.BAC.Internal
{
    public class frmCalItemSettings : MetroForm
    {
        /// <summary>
        /// Set by InputControls_OnChange once Load has hooked every input; the Escape handler reads
        /// it to decide whether to ask before closing.
        /// </summary>
        private bool formModified;
        /// <summary>
        /// The exception being edited. b_save_Click writes the control values straight into this
        /// object, so the caller sees them after the form closes.
        /// </summary>
        public BacExceptionEvent _exception;
        private int timeValueId;
        /// <summary>
        /// Selects the value rules. 0, 1 and 2 give the Analog, Binary and Multistate labels and
        /// the checks in nb_value_Validating.
        /// </summary>
        private int valueType;
        /// <summary>
        /// Set only by the cancel path. It stays false after a save, so the caller can tell the two
        /// outcomes apart.
        /// </summary>
        public bool discard;
        /// <summary>
        /// Its order sets the combo order. The combo index is what gets stored as CalendarId.
        /// </summary>
        private List<BACCalendar> _calendars;
        /// <summary>
        /// Raised by any change in the time-value editor. It tells the selection-change and delete
        /// handlers to write the editor back into currentSelectedTV first.
        /// </summary>
        private bool needSaveTV;
        /// <summary>
        /// The index in _timeValues that the editor controls currently show. It is where
        /// SaveTimeValue writes.
        /// </summary>
        private int currentSelectedTV;
        protected internal Panel p_main, p_exception, p_calendarID, p_date;
        /// <summary>
        /// Replaced in Load by the exception's own TimeValues list. Every add, delete and save
        /// below works on that list.
        /// </summary>
        private List<BacTimeValue> _timeValues = new List<BacTimeValue>();
        /// <summary>
        /// Upper limit enforced by b_addTV_Click. Adding a seventh entry shows a message instead.
        /// </summary>
        private const int MAX_TIMEVALUES = 6;

        protected internal System.ComponentModel.IContainer components;
        private ComboBoxEx cb_calendarID;
        private AdvancedDatePicker dtp_excDate;
        protected internal Panel p_dateRange;
        protected internal Panel p_weekNDays;
        private ComboBoxEx cb_weekDay;
        private ComboBoxEx cb_week;
        private ComboBoxEx cb_month;
        private AdvancedDatePicker dtp_rangeTo;
        private AdvancedDatePicker dtp_rangeFrom;
        protected internal DateTimePicker dtp_toTime;
        protected internal DateTimePicker dtp_fromTime;
        private ComboBoxEx cb_priority;
        protected internal ListBox lb_timeValues;
        protected internal Panel p_tv;
        private NumericBoxEx nb_value;
        protected internal MetroFramework.Components.MetroToolTip tt_exception;
        private MetroFramework.Controls.MetroButton b_cancel;
        private MetroFramework.Controls.MetroButton b_save;
        private MetroFramework.Controls.MetroLabel label3;
        private MetroFramework.Controls.MetroTextBox tb_calItemName;
        private MetroFramework.Controls.MetroLabel label1;
        private MetroFramework.Controls.MetroLabel label2;
        private MetroFramework.Controls.MetroLabel label4;
        private MetroFramework.Controls.MetroRadioButton rb_excCalendarID;
        private MetroFramework.Controls.MetroLabel label18;
        private MetroFramework.Controls.MetroRadioButton rb_excDateRange;
        private MetroFramework.Controls.MetroRadioButton rb_excWeekNDay;
        private MetroFramework.Controls.MetroLabel label14;
        private MetroFramework.Controls.MetroRadioButton rb_excDate;
        private MetroFramework.Controls.MetroLabel label9;
        private MetroFramework.Controls.MetroLabel label10;
        private MetroFramework.Controls.MetroLabel label11;
        private MetroFramework.Controls.MetroLabel label12;
        private MetroFramework.Controls.MetroLabel label13;
        private MetroFramework.Controls.MetroLabel label6;
        private MetroFramework.Controls.MetroLabel label5;
        private MetroFramework.Controls.MetroLabel l_valueType;
        private MetroFramework.Controls.MetroLabel label7;
        private MetroFramework.Controls.MetroButton b_deleteTV;
        private MetroFramework.Controls.MetroButton b_addTV;
        private MetroFramework.Controls.MetroCheckBox cb_isEndOfDay;
        private MetroFramework.Controls.MetroLabel label8;

        public frmCalItemSettings(BacExceptionEvent ev, int id, int type, List<BACCalendar> calendars)
        {
            // Owner is set before the designer code runs, so the dialog is tied to the main
            // window.
            Owner = Program.GetMainForm(null);
            _exception = ev;
            timeValueId = id;
            valueType = type;
            _calendars = calendars;
            InitializeComponent();
            JalvirixAnalytics.TrackScreen(Name);
        }

        private void SetCustomTooltips()
        {
            // These run from Load, after InitializeComponent, so they replace any tooltip the
            // designer set on the same control. The four exception-type radio buttons share one
            // text.
            tt_exception.SetToolTip(this.tb_calItemName, Properties.Resources.tooltip_sched_tb_excName);
            tt_exception.SetToolTip(this.b_addTV, Properties.Resources.tooltip_sched_b_addExcTV);
            tt_exception.SetToolTip(this.b_deleteTV, Properties.Resources.tooltip_sched_b_removeExcTV);
            tt_exception.SetToolTip(this.dtp_fromTime, Properties.Resources.tooltip_timeValue_fromTime);
            tt_exception.SetToolTip(this.dtp_toTime, Properties.Resources.tooltip_timeValue_ToTime);
            tt_exception.SetToolTip(this.cb_isEndOfDay, Properties.Resources.tooltip_timeValue_endOfDay);
            tt_exception.SetToolTip(this.nb_value, Properties.Resources.tooltip_timeValue_value);
            tt_exception.SetToolTip(this.rb_excCalendarID, Properties.Resources.tooltip_sched_rb_date);
            tt_exception.SetToolTip(this.rb_excDate, Properties.Resources.tooltip_sched_rb_date);
            tt_exception.SetToolTip(this.rb_excDateRange, Properties.Resources.tooltip_sched_rb_date);
            tt_exception.SetToolTip(this.rb_excWeekNDay, Properties.Resources.tooltip_sched_rb_date);
            tt_exception.SetToolTip(this.cb_priority, Properties.Resources.tooltip_sched_cb_priority);
            tt_exception.SetToolTip(this.cb_month, Properties.Resources.tooltip_cb_month);
            tt_exception.SetToolTip(this.cb_week, Properties.Resources.tooltip_cb_week);
            tt_exception.SetToolTip(this.cb_weekDay, Properties.Resources.tooltip_cb_weekDay);

            tt_exception.SetToolTip(this.b_save, Properties.Resources.tooltip_b_save);
            tt_exception.SetToolTip(this.b_cancel, Properties.Resources.tooltip_b_cancel);
        }

        /// <summary>
        /// Called when any control on form value has changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InputControls_OnChange(object sender, EventArgs e)
        {
            // Attached to the form's inputs by CommonUtils.EventsChangedOnForm at the end of Load,
            // so changes made while Load fills the controls do not count.
            formModified = true;
        }

        private void frmCalItemSettings_Load(object sender, EventArgs e)
        {
            // Tab order and tooltips come first. The remaining steps fill and select controls, and
            // each one needs its combo items to exist already.
            TabOrderManager _tom = new TabOrderManager(this);    // Initialize Tab Order Manager
            _tom.SetTabOrder();
            SetCustomTooltips();

            // Parsing a time-only string gives today's date at 23:59:59. That caps the end picker
            // at the last second of the day.
            dtp_toTime.MaxDate = DateTime.Parse("23:59:59");

            // The form edits whatever list TimeValues returns. b_save_Click never assigns a list
            // back.
            _timeValues = _exception.TimeValues;

            // The combos must be filled before the SelectedItem and SelectedIndex assignments
            // below; otherwise those assignments would find nothing to select.
            FillWeekComboBoxes();
            FillCalendarCombo();

            tb_calItemName.Text = _exception.Name;
            l_valueType.Text = GetValueTypeFromIndex(valueType);
            // Priorities are 1-based and cb_priority holds 16 items. Priority 1 maps to index 0
            // and priority 16 to index 15; b_save_Click adds the 1 back.
            cb_priority.SelectedIndex = _exception.ExceptionPriority - 1;

            // Checking a radio fires ExceptionTypeChanged. That shows the panel that matches the
            // stored type.
            if (_exception.Type == ExceptionType.DATE)
            {
                rb_excDate.Checked = true;
            }
            else if (_exception.Type == ExceptionType.DATERANGE)
            {
                rb_excDateRange.Checked = true;
            }
            else if (_exception.Type == ExceptionType.WEEKNDAYS)
            {
                rb_excWeekNDay.Checked = true;
            }
            else
            {
                rb_excCalendarID.Checked = true;
            }

            dtp_excDate.Text = _exception.SingleDate.ToDateTimeString();
            dtp_rangeFrom.Text = _exception.DateFrom.ToDateTimeString();
            dtp_rangeTo.Text = _exception.DateTo.ToDateTimeString();

            // Month values 13 and 14 select the two extra entries that FillWeekComboBoxes appends
            // after "*" and the twelve month names. In that list, index 13 is the odd-months entry
            // and index 14 is the even-months entry.
            if (_exception.Month == 13)
            {
                cb_month.SelectedIndex = 13;
            }
            else if (_exception.Month == 14)
            {
                cb_month.SelectedIndex = 14;
            }
            else
            {
                cb_month.SelectedItem = JalvirixCalendar.GetMonthName(_exception.Month);
            }

            // WeekMonth 6 selects index 6, the "Last 7 days" entry added after the six designer
            // items. Other values are matched by their text.
            if (_exception.WeekMonth == 255)
            {
                cb_week.SelectedItem = "*";
            }
            else if (_exception.WeekMonth == 6)
            {
                cb_week.SelectedIndex = 6;
            }
            else
            {
                cb_week.SelectedItem = _exception.WeekMonth.ToString();
            }

            cb_weekDay.SelectedItem = JalvirixCalendar.GetDayName(_exception.WeekDay);
            // With no calendars the combo stays empty and disabled. Otherwise CalendarId is used
            // as a position in _calendars.
            if (cb_calendarID.Items.Count == 0)
            {
                cb_calendarID.Enabled = false;
            }
            else
            {
                cb_calendarID.SelectedIndex = _exception.CalendarId;
            }

            LoadDayTimeValues();

            // Selecting the first entry fires lb_timeValues_SelectedIndexChanged, which loads it
            // into the editor.
            if (lb_timeValues.Items.Count > 0)
            {
                lb_timeValues.SelectedIndex = 0;
            }
            currentSelectedTV = lb_timeValues.SelectedIndex;
            // Change handlers are hooked only now, and the flag is cleared afterwards. Together
            // these keep the form's own loading from counting as a user edit.
            CommonUtils.EventsChangedOnForm(this, InputControls_OnChange);
            formModified = false;
        }

        /// <summary>
        /// Text for the value-type label. Any index other than 0, 1 or 2 gives null.
        /// </summary>
        private string GetValueTypeFromIndex(int index)
        {
            switch (index)
            {
                case 0: return "Analog";
                case 1: return "Binary";
                case 2: return "Multistate";
                default: return null;
            }
        }


        private void b_save_Click(object sender, EventArgs e)
        {
            // Validation runs before any field is written. A rejected list leaves the exception
            // untouched and the form open.
            if (!CheckTimeValues())
            {
                return;
            }

            _exception.Name = tb_calItemName.Text;
            if (rb_excDate.Checked) _exception.Type = ExceptionType.DATE;
            else if (rb_excDateRange.Checked) _exception.Type = ExceptionType.DATERANGE;
            else if (rb_excWeekNDay.Checked) _exception.Type = ExceptionType.WEEKNDAYS;
            else _exception.Type = ExceptionType.CALENDARREF;
            _exception.ExceptionPriority = (cb_priority.SelectedIndex + 1);
            _exception.SingleDate = new BacnetDateEntry(dtp_excDate.Text);
            _exception.DateFrom = new BacnetDateEntry(dtp_rangeFrom.Text);
            _exception.DateTo = new BacnetDateEntry(dtp_rangeTo.Text);
            // Month, week and weekday are turned back into numbers by the calendar helper. For
            // month the selected index is also passed, because the odd and even entries have no
            // month name.
            _exception.Month = JalvirixCalendar.GetMonthIndex(cb_month.Text, cb_month.SelectedIndex);
            _exception.WeekMonth = JalvirixCalendar.GetWeekMonthIndex(cb_week.Text);
            _exception.WeekDay = JalvirixCalendar.GetWeekDayIndex(cb_weekDay.Text);
            // Gives -1 when nothing is selected, for example when the calendar list was empty.
            _exception.CalendarId = cb_calendarID.SelectedIndex;
            Close();
        }

        /// <summary>
        /// Checks a sorted copy so the list shown keeps its own order. Sorting is by StartHour
        /// then StartMinute, and OrderBy is stable, so entries at the same minute stay in list order. Each entry
        /// must not end before it starts, and must finish no later than the next one starts;
        /// seconds are ignored. An empty list passes.
        /// </summary>
        private bool CheckTimeValues()
        {
            List<BacTimeValue> sortedTVs = new List<BacTimeValue>(_timeValues.ToList());
            sortedTVs = sortedTVs.OrderBy(x => x.StartHour).ThenBy(x => x.StartMinute).ToList();
            for (int i = 0; i < sortedTVs.Count; i++)
            {
                // Example: 10:45 to 10:30 fails here, because the hours are equal and 45 is
                // greater than 30.
                if (!CheckItemParameters(sortedTVs[i].StartHour, sortedTVs[i].StartMinute, sortedTVs[i].FinishHour, sortedTVs[i].FinishMinute))
                {
                    MetroFramework.MetroMessageBox.Show(TopLevelControl, Properties.Resources.message_errorTimeValue1, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                // Only neighbours in sorted order are compared. Example: 8:00-12:00 followed by
                // 11:30-14:00 fails on the hours, since 12 is greater than 11. 8:00-11:30 followed
                // by 11:30-14:00 passes, since the minutes are equal and touching entries are
                // allowed.
                if (i + 1 < sortedTVs.Count)
                {
                    if (sortedTVs[i].FinishHour > sortedTVs[i + 1].StartHour)
                    {
                        MetroFramework.MetroMessageBox.Show(TopLevelControl, Properties.Resources.message_errorTimeValue2, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                    else if (sortedTVs[i].FinishHour == sortedTVs[i + 1].StartHour)
                    {
                        if (sortedTVs[i].FinishMinute > sortedTVs[i + 1].StartMinute)
                        {
                            MetroFramework.MetroMessageBox.Show(TopLevelControl, Properties.Resources.message_errorTimeValue2, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The hour is compared first, and minutes only when the hours are equal. An entry that
        /// starts and ends at the same minute passes.
        /// </summary>
        private bool CheckItemParameters(int startHour, int startMinute, int endHour, int endMinute)
        {
            if (startHour > endHour)
            {
                return false;
            }
            if (startHour == endHour)
            {
                if (startMinute > endMinute)
                {
                    return false;
                }
            }
            return true;
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            // Nothing is written to the exception here. Only the flag tells the caller to ignore
            // the result.
            discard = true;
            Close();
        }

        /// <summary>
        /// Triggered when the type of exception changes ( date / daterange / calendarreference)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExceptionTypeChanged(object sender, EventArgs e)
        {
            // This runs for the radio that was unchecked as well as the one that was checked; each
            // time it reads whichever radio is checked now. The other panels are moved onto
            // p_date's location so that every type fills the same slot.
            if (rb_excDate.Checked)
            {
                p_date.Visible = true;
                p_dateRange.Visible = false;
                p_weekNDays.Visible = false;
                p_calendarID.Visible = false;
            }
            else if (rb_excDateRange.Checked)
            {
                p_date.Visible = false;
                p_dateRange.Visible = true;
                p_dateRange.Location = p_date.Location;
                p_weekNDays.Visible = false;
                p_calendarID.Visible = false;
            }
            else if (rb_excWeekNDay.Checked)
            {
                p_date.Visible = false;
                p_dateRange.Visible = false;
                p_weekNDays.Visible = true;
                p_weekNDays.Location = p_date.Location;
                p_calendarID.Visible = false;
            }
            else
            {
                p_date.Visible = false;
                p_dateRange.Visible = false;
                p_weekNDays.Visible = false;
                p_calendarID.Location = p_date.Location;
                p_calendarID.Visible = true;
            }
        }

        private void FillWeekComboBoxes()
        {
            // Index 0 is the "*" wildcard, indexes 1 to 12 are month names in order, and 13 and 14
            // are the odd and even entries. Load relies on this layout.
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
            cb_month.Items.Add(Resources.calendar_oddMonths);
            cb_month.Items.Add(Resources.calendar_evenMonths);

            // "*" is at index 0, days 1 to 6 follow, and day 0 is added last at index 7. Load and
            // save find days by name, so the order matters only for display.
            cb_weekDay.Items.Add("*");
            cb_weekDay.Items.Add(JalvirixCalendar.GetDayName(1));
            cb_weekDay.Items.Add(JalvirixCalendar.GetDayName(2));
            cb_weekDay.Items.Add(JalvirixCalendar.GetDayName(3));
            cb_weekDay.Items.Add(JalvirixCalendar.GetDayName(4));
            cb_weekDay.Items.Add(JalvirixCalendar.GetDayName(5));
            cb_weekDay.Items.Add(JalvirixCalendar.GetDayName(6));
            cb_weekDay.Items.Add(JalvirixCalendar.GetDayName(0));

            // It lands at index 6 because the designer already added six items. Load selects it by
            // that index for WeekMonth 6.
            cb_week.Items.Add("6 - Last 7 days");
        }

        private void FillCalendarCombo()
        {
            foreach (BACCalendar cal in _calendars)
            {
                cb_calendarID.Items.Add(cal.Name);
            }
        }

        private void b_addTV_Click(object sender, EventArgs e)
        {
            if (_timeValues.Count >= MAX_TIMEVALUES)
            {
                MetroFramework.MetroMessageBox.Show(TopLevelControl, Resources.message_maxTimeValues, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // A to-time of exactly midnight is moved to 23:59 before the new entry is added. The
            // time-of-day check then sees a usable end time.
            if (dtp_toTime.Value.ToString("HH:mm:ss") == "00:00:00")
            {
                dtp_toTime.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 0);
            }
            // The new entry is appended to the list, and the list box is rebuilt from _timeValues.
            // Selecting the last row then fires the selection handler, which saves pending edits
            // to the old entry and loads the new one.
            CreateTimeValue();
            lb_timeValues.Items.Clear();
            foreach (BacTimeValue var in _timeValues)
            {
                AddTimeValueToListBox(var);
            }
            p_tv.Visible = true;
            lb_timeValues.SelectedIndex = _timeValues.Count - 1;
        }

        /// <summary>
        /// A new entry starts at the current time of day, with value 0. HasEndTime is false and the
        /// finish is 23:59:59, which marks an end-of-day entry.
        /// </summary>
        private void CreateTimeValue()
        {
            BacTimeValue value = new BacTimeValue();
            value.StartHour = DateTime.Now.Hour;
            value.StartMinute = DateTime.Now.Minute;
            value.StartSecond = DateTime.Now.Second;
            value.HasEndTime = false;
            value.FinishHour = 23;
            value.FinishMinute = 59;
            value.FinishSecond = 59;
            value.Value = 0;
            value.Name = "";
            _timeValues.Add(value);
        }

        private void AddTimeValueToListBox(BacTimeValue newTV)
        {
            if (newTV.HasEndTime)
            {
                // Hours are not padded and minutes get two digits; the value uses float's default
                // format. Example: 8:05 to 17:30 with value 21.5 shows "8:05 - 17:30 -> 21.5".
                // Without an end time it shows "8:05 -> 21.5".
                lb_timeValues.Items.Add(newTV.StartHour.ToString() + ":" + newTV.StartMinute.ToString("00") + " - " +
                    newTV.FinishHour.ToString() + ":" + newTV.FinishMinute.ToString("00") + " -> " + newTV.Value.ToString());
            }
            else
            {
                lb_timeValues.Items.Add(newTV.StartHour.ToString() + ":" + newTV.StartMinute.ToString("00") + " -> " + newTV.Value.ToString());
            }
        }

        private void b_deleteTV_Click(object sender, EventArgs e)
        {
            int selectedIndex = lb_timeValues.SelectedIndex;
            if (selectedIndex == -1)
            {
                return;
            }
            // Pending editor changes are written back before removal. This keeps them when a
            // different entry than the deleted one was being edited.
            if (needSaveTV)
            {
                SaveTimeValue(currentSelectedTV);
            }
            needSaveTV = false;
            DeleteTimeValue(lb_timeValues.SelectedIndex);
            lb_timeValues.Items.Clear();
            foreach (BacTimeValue var in _timeValues)
            {
                AddTimeValueToListBox(var);
            }
            // Selection moves to the previous row, or to row 0 when the first row was deleted.
            // Example: deleting index 2 of 4 selects index 1; deleting index 0 of 3 selects the
            // former second entry, now at index 0.
            if (selectedIndex > 0)
            {
                lb_timeValues.SelectedIndex = selectedIndex - 1;
            }
            else if (lb_timeValues.Items.Count > 0)
            {
                lb_timeValues.SelectedIndex = 0;
            }
            if (lb_timeValues.Items.Count == 0)
            {
                p_tv.Visible = false;
            }
        }

        /// <summary>
        /// The index must be a valid position in _timeValues. The list box and the list share
        /// positions because the box is always rebuilt from the list.
        /// </summary>
        private void DeleteTimeValue(int selectedIndex)
        {
            _timeValues.RemoveAt(selectedIndex);
        }

        private void cb_excHasEndTV_CheckedChanged(object sender, EventArgs e)
        {
            // End of day means no explicit finish. SaveTimeValue then stores 23:59:59, so the
            // to-time picker is locked.
            if (cb_isEndOfDay.Checked)
            {
                dtp_toTime.Enabled = false;
            }
            else
            {
                dtp_toTime.Enabled = true;
            }
        }

        private void lb_timeValues_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The editor still shows the previous entry at this point. It is saved to the old
            // index before currentSelectedTV moves.
            if (needSaveTV)
            {
                SaveTimeValue(currentSelectedTV);
            }
            currentSelectedTV = lb_timeValues.SelectedIndex;
            LoadTimeValueInfo(lb_timeValues.SelectedIndex);
        }

        /// <summary>
        /// Only the time of day of the pickers matters; SaveTimeValue reads back just hour, minute
        /// and second. The stored float value is converted to decimal for the numeric box.
        /// </summary>
        private void LoadTimeValueInfo(int selectedIndex)
        {
            BacTimeValue value = new BacTimeValue(_timeValues[selectedIndex]);
            dtp_fromTime.Value = new DateTime(2016, 5, 5, value.StartHour, value.StartMinute, value.StartSecond);
            dtp_toTime.Value = new DateTime(2016, 5, 5, value.FinishHour, value.FinishMinute, value.FinishSecond);
            if (!value.HasEndTime)
            {
                cb_isEndOfDay.Checked = true;
                dtp_toTime.Enabled = false;
            }
            else
            {
                cb_isEndOfDay.Checked = false;
                dtp_toTime.Enabled = true;
            }
            nb_value.Value = (decimal)value.Value;
        }

        /// <summary>
        /// Builds a fresh entry from the editor controls and replaces the slot at selectedTV. Any
        /// field not set here is left at the new object's defaults.
        /// </summary>
        private void SaveTimeValue(int selectedTV)
        {
            BacTimeValue value = new BacTimeValue();
            value.StartHour = dtp_fromTime.Value.Hour;
            value.StartMinute = dtp_fromTime.Value.Minute;
            value.StartSecond = dtp_fromTime.Value.Second;
            value.HasEndTime = !cb_isEndOfDay.Checked;    // When checked, has no finish time
            if (value.HasEndTime)
            {
                value.FinishHour = dtp_toTime.Value.Hour;
                value.FinishMinute = dtp_toTime.Value.Minute;
                value.FinishSecond = dtp_toTime.Value.Second;
            }
            else
            {
                value.FinishHour = 23;
                value.FinishMinute = 59;
                value.FinishSecond = 59;
            }
            // Taken from the control's numeric value, so the display culture does not matter.
            value.Value = (float)nb_value.Value;
            _timeValues[selectedTV] = value;
        }

        /// <summary>
        /// Updates the selected timevalue item showed on the timevalues listbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateTVName(object sender, EventArgs e)
        {
            // Wired to Leave on the editor controls. It commits the editor into the current slot,
            // refreshes the row text, and reselects the same row.
            SaveTimeValue(currentSelectedTV);
            LoadDayTimeValues();

            lb_timeValues.Items.Clear();
            foreach (BacTimeValue var in _timeValues)
            {
                AddTimeValueToListBox(var);
            }
            if (lb_timeValues.Items.Count > 0)
            {
                p_tv.Visible = true;
            }
            lb_timeValues.SelectedIndex = currentSelectedTV;
        }

        /// <summary>
        /// Rebuilds the list box from _timeValues. It shows the editor panel only when entries
        /// exist and never hides it.
        /// </summary>
        private void LoadDayTimeValues()
        {
            lb_timeValues.Items.Clear();
            foreach (BacTimeValue var in _timeValues)
            {
                AddTimeValueToListBox(var);
            }
            if (lb_timeValues.Items.Count > 0)
            {
                p_tv.Visible = true;
            }
        }

        private void ValueChanged(object sender, EventArgs e)
        {
            // Also wired to the pickers and the numeric box. It only flags the edit; the write
            // happens on selection change, delete or Leave.
            needSaveTV = true;
        }

        private void nb_value_Validating(object sender, CancelEventArgs e)
        {
            // Setting e.Cancel keeps focus in the box until the value fits. Binary accepts only 0
            // or 1, and Multistate rejects 0. Analog takes any value in the control's range of
            // -10000 to 10000 with two decimals.
            switch (valueType)
            {
                case 1: // BINARY
                    if (nb_value.Value != 0 && nb_value.Value != 1)
                    {
                        MetroFramework.MetroMessageBox.Show(this, Resources.message_numericValue, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        e.Cancel = true;
                    };
                    break;
                case 2: // MULTISTATE
                    if (nb_value.Value == 0)
                    {
                        MetroFramework.MetroMessageBox.Show(this, Resources.message_numericValue, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        e.Cancel = true;
                    };
                    break;
                default:
                    break;
            }
        }

        private void frmCalItemSettings_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in the designer, so the form sees Escape before the focused
            // control. Escape with any modifier held is ignored.
            if (e.KeyCode == Keys.Escape && e.Modifiers == 0)
            {
                if (formModified)
                {
                    DialogResult result = MetroFramework.MetroMessageBox.Show(this.TopLevelControl, Properties.Resources.message_closeForm, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);

                    // Confirming goes through b_cancel_Click, so Escape ends the same way as the
                    // Cancel button.
                    if (result == DialogResult.OK)    // If answer is OK, ignore changes
                    {
                        b_cancel_Click(null, null);
                    }
                }
                else
                {
                    b_cancel_Click(null, null);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Besides the visual settings it wires the handlers above: ValueChanged
        /// and Leave on the editor controls, CheckedChanged on the four radios, and Load and
        /// KeyDown on the form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCalItemSettings));
            this.p_main = new System.Windows.Forms.Panel();
            this.p_tv = new System.Windows.Forms.Panel();
            this.nb_value = new NumericBoxEx();
            this.cb_isEndOfDay = new MetroFramework.Controls.MetroCheckBox();
            this.l_valueType = new MetroFramework.Controls.MetroLabel();
            this.label6 = new MetroFramework.Controls.MetroLabel();
            this.dtp_toTime = new System.Windows.Forms.DateTimePicker();
            this.dtp_fromTime = new System.Windows.Forms.DateTimePicker();
            this.label5 = new MetroFramework.Controls.MetroLabel();
            this.label4 = new MetroFramework.Controls.MetroLabel();
            this.label2 = new MetroFramework.Controls.MetroLabel();
            this.label8 = new MetroFramework.Controls.MetroLabel();
            this.b_addTV = new MetroFramework.Controls.MetroButton();
            this.lb_timeValues = new System.Windows.Forms.ListBox();
            this.b_deleteTV = new MetroFramework.Controls.MetroButton();
            this.p_exception = new System.Windows.Forms.Panel();
            this.rb_excCalendarID = new MetroFramework.Controls.MetroRadioButton();
            this.p_calendarID = new System.Windows.Forms.Panel();
            this.cb_calendarID = new ComboBoxEx();
            this.label18 = new MetroFramework.Controls.MetroLabel();
            this.cb_priority = new ComboBoxEx();
            this.label7 = new MetroFramework.Controls.MetroLabel();
            this.p_weekNDays = new System.Windows.Forms.Panel();
            this.label11 = new MetroFramework.Controls.MetroLabel();
            this.label12 = new MetroFramework.Controls.MetroLabel();
            this.cb_weekDay = new ComboBoxEx();
            this.cb_week = new ComboBoxEx();
            this.cb_month = new ComboBoxEx();
            this.label13 = new MetroFramework.Controls.MetroLabel();
            this.rb_excDateRange = new MetroFramework.Controls.MetroRadioButton();
            this.rb_excWeekNDay = new MetroFramework.Controls.MetroRadioButton();
            this.p_date = new System.Windows.Forms.Panel();
            this.label14 = new MetroFramework.Controls.MetroLabel();
            this.dtp_excDate = new QuameTix.Forms.Controls.DatePicker.AdvancedDatePicker();
            this.rb_excDate = new MetroFramework.Controls.MetroRadioButton();
            this.p_dateRange = new System.Windows.Forms.Panel();
            this.dtp_rangeTo = new QuameTix.Forms.Controls.DatePicker.AdvancedDatePicker();
            this.dtp_rangeFrom = new QuameTix.Forms.Controls.DatePicker.AdvancedDatePicker();
            this.label9 = new MetroFramework.Controls.MetroLabel();
            this.label10 = new MetroFramework.Controls.MetroLabel();
            this.label1 = new MetroFramework.Controls.MetroLabel();
            this.label3 = new MetroFramework.Controls.MetroLabel();
            this.tb_calItemName = new MetroFramework.Controls.MetroTextBox();
            this.b_cancel = new MetroFramework.Controls.MetroButton();
            this.b_save = new MetroFramework.Controls.MetroButton();
            this.tt_exception = new MetroFramework.Components.MetroToolTip();
            this.p_main.SuspendLayout();
            this.p_tv.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_value)).BeginInit();
            this.p_exception.SuspendLayout();
            this.p_calendarID.SuspendLayout();
            this.p_weekNDays.SuspendLayout();
            this.p_date.SuspendLayout();
            this.p_dateRange.SuspendLayout();
            this.SuspendLayout();
            // 
            // p_main
            // 
            resources.ApplyResources(this.p_main, "p_main");
            this.p_main.Controls.Add(this.p_tv);
            this.p_main.Controls.Add(this.label8);
            this.p_main.Controls.Add(this.b_addTV);
            this.p_main.Controls.Add(this.lb_timeValues);
            this.p_main.Controls.Add(this.b_deleteTV);
            this.p_main.Controls.Add(this.p_exception);
            this.p_main.Controls.Add(this.label3);
            this.p_main.Controls.Add(this.tb_calItemName);
            this.p_main.Controls.Add(this.b_cancel);
            this.p_main.Controls.Add(this.b_save);
            this.p_main.Name = "p_main";
            this.tt_exception.SetToolTip(this.p_main, resources.GetString("p_main.ToolTip"));
            // 
            // p_tv
            // 
            resources.ApplyResources(this.p_tv, "p_tv");
            this.p_tv.Controls.Add(this.nb_value);
            this.p_tv.Controls.Add(this.cb_isEndOfDay);
            this.p_tv.Controls.Add(this.l_valueType);
            this.p_tv.Controls.Add(this.label6);
            this.p_tv.Controls.Add(this.dtp_toTime);
            this.p_tv.Controls.Add(this.dtp_fromTime);
            this.p_tv.Controls.Add(this.label5);
            this.p_tv.Controls.Add(this.label4);
            this.p_tv.Controls.Add(this.label2);
            this.p_tv.Name = "p_tv";
            this.tt_exception.SetToolTip(this.p_tv, resources.GetString("p_tv.ToolTip"));
            // 
            // nb_value
            // 
            resources.ApplyResources(this.nb_value, "nb_value");
            this.nb_value.DecimalPlaces = 2;
            this.nb_value.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nb_value.Minimum = new decimal(new int[] { 10000, 0, 0, -2147483648 });
            this.nb_value.Name = "nb_value";
            this.tt_exception.SetToolTip(this.nb_value, resources.GetString("nb_value.ToolTip"));
            this.nb_value.ValueChanged += new System.EventHandler(this.ValueChanged);
            this.nb_value.Leave += new System.EventHandler(this.UpdateTVName);
            this.nb_value.Validating += new System.ComponentModel.CancelEventHandler(this.nb_value_Validating);
            // 
            // cb_isEndOfDay
            // 
            resources.ApplyResources(this.cb_isEndOfDay, "cb_isEndOfDay");
            this.cb_isEndOfDay.Name = "cb_isEndOfDay";
            this.cb_isEndOfDay.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_exception.SetToolTip(this.cb_isEndOfDay, resources.GetString("cb_isEndOfDay.ToolTip"));
            this.cb_isEndOfDay.UseSelectable = true;
            this.cb_isEndOfDay.CheckedChanged += new System.EventHandler(this.cb_excHasEndTV_CheckedChanged);
            this.cb_isEndOfDay.Leave += new System.EventHandler(this.UpdateTVName);
            // 
            // l_valueType
            // 
            resources.ApplyResources(this.l_valueType, "l_valueType");
            this.l_valueType.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_valueType.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_valueType.ForeColor = System.Drawing.Color.Black;
            this.l_valueType.Name = "l_valueType";
            this.tt_exception.SetToolTip(this.l_valueType, resources.GetString("l_valueType.ToolTip"));
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label6.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Name = "label6";
            this.tt_exception.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // dtp_toTime
            // 
            resources.ApplyResources(this.dtp_toTime, "dtp_toTime");
            this.dtp_toTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtp_toTime.Name = "dtp_toTime";
            this.dtp_toTime.ShowUpDown = true;
            this.tt_exception.SetToolTip(this.dtp_toTime, resources.GetString("dtp_toTime.ToolTip"));
            this.dtp_toTime.ValueChanged += new System.EventHandler(this.ValueChanged);
            this.dtp_toTime.Leave += new System.EventHandler(this.UpdateTVName);
            // 
            // dtp_fromTime
            // 
            resources.ApplyResources(this.dtp_fromTime, "dtp_fromTime");
            this.dtp_fromTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtp_fromTime.Name = "dtp_fromTime";
            this.dtp_fromTime.ShowUpDown = true;
            this.tt_exception.SetToolTip(this.dtp_fromTime, resources.GetString("dtp_fromTime.ToolTip"));
            this.dtp_fromTime.ValueChanged += new System.EventHandler(this.ValueChanged);
            this.dtp_fromTime.Leave += new System.EventHandler(this.UpdateTVName);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label5.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Name = "label5";
            this.tt_exception.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label4.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Name = "label4";
            this.tt_exception.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label2.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            this.tt_exception.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label8.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Name = "label8";
            this.tt_exception.SetToolTip(this.label8, resources.GetString("label8.ToolTip"));
            // 
            // b_addTV
            // 
            resources.ApplyResources(this.b_addTV, "b_addTV");
            this.b_addTV.Name = "b_addTV";
            this.tt_exception.SetToolTip(this.b_addTV, resources.GetString("b_addTV.ToolTip"));
            this.b_addTV.UseSelectable = true;
            this.b_addTV.Click += new System.EventHandler(this.b_addTV_Click);
            // 
            // lb_timeValues
            // 
            resources.ApplyResources(this.lb_timeValues, "lb_timeValues");
            this.lb_timeValues.FormattingEnabled = true;
            this.lb_timeValues.Name = "lb_timeValues";
            this.tt_exception.SetToolTip(this.lb_timeValues, resources.GetString("lb_timeValues.ToolTip"));
            this.lb_timeValues.SelectedIndexChanged += new System.EventHandler(this.lb_timeValues_SelectedIndexChanged);
            // 
            // b_deleteTV
            // 
            resources.ApplyResources(this.b_deleteTV, "b_deleteTV");
            this.b_deleteTV.Name = "b_deleteTV";
            this.tt_exception.SetToolTip(this.b_deleteTV, resources.GetString("b_deleteTV.ToolTip"));
            this.b_deleteTV.UseSelectable = true;
            this.b_deleteTV.Click += new System.EventHandler(this.b_deleteTV_Click);
            // 
            // p_exception
            // 
            resources.ApplyResources(this.p_exception, "p_exception");
            this.p_exception.Controls.Add(this.rb_excCalendarID);
            this.p_exception.Controls.Add(this.p_calendarID);
            this.p_exception.Controls.Add(this.cb_priority);
            this.p_exception.Controls.Add(this.label7);
            this.p_exception.Controls.Add(this.p_weekNDays);
            this.p_exception.Controls.Add(this.rb_excDateRange);
            this.p_exception.Controls.Add(this.rb_excWeekNDay);
            this.p_exception.Controls.Add(this.p_date);
            this.p_exception.Controls.Add(this.rb_excDate);
            this.p_exception.Controls.Add(this.p_dateRange);
            this.p_exception.Controls.Add(this.label1);
            this.p_exception.Name = "p_exception";
            this.tt_exception.SetToolTip(this.p_exception, resources.GetString("p_exception.ToolTip"));
            // 
            // rb_excCalendarID
            // 
            resources.ApplyResources(this.rb_excCalendarID, "rb_excCalendarID");
            this.rb_excCalendarID.ForeColor = System.Drawing.Color.Black;
            this.rb_excCalendarID.Name = "rb_excCalendarID";
            this.tt_exception.SetToolTip(this.rb_excCalendarID, resources.GetString("rb_excCalendarID.ToolTip"));
            this.rb_excCalendarID.UseSelectable = true;
            this.rb_excCalendarID.CheckedChanged += new System.EventHandler(this.ExceptionTypeChanged);
            // 
            // p_calendarID
            // 
            resources.ApplyResources(this.p_calendarID, "p_calendarID");
            this.p_calendarID.Controls.Add(this.cb_calendarID);
            this.p_calendarID.Controls.Add(this.label18);
            this.p_calendarID.Name = "p_calendarID";
            this.tt_exception.SetToolTip(this.p_calendarID, resources.GetString("p_calendarID.ToolTip"));
            // 
            // cb_calendarID
            // 
            resources.ApplyResources(this.cb_calendarID, "cb_calendarID");
            this.cb_calendarID.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_calendarID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_calendarID.FormattingEnabled = true;
            this.cb_calendarID.Name = "cb_calendarID";
            this.tt_exception.SetToolTip(this.cb_calendarID, resources.GetString("cb_calendarID.ToolTip"));
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label18.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label18.ForeColor = System.Drawing.Color.Black;
            this.label18.Name = "label18";
            this.tt_exception.SetToolTip(this.label18, resources.GetString("label18.ToolTip"));
            // 
            // cb_priority
            // 
            resources.ApplyResources(this.cb_priority, "cb_priority");
            this.cb_priority.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_priority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_priority.FormattingEnabled = true;
            this.cb_priority.Items.AddRange(new object[] {
                resources.GetString("cb_priority.Items"),
                resources.GetString("cb_priority.Items1"),
                resources.GetString("cb_priority.Items2"),
                resources.GetString("cb_priority.Items3"),
                resources.GetString("cb_priority.Items4"),
                resources.GetString("cb_priority.Items5"),
                resources.GetString("cb_priority.Items6"),
                resources.GetString("cb_priority.Items7"),
                resources.GetString("cb_priority.Items8"),
                resources.GetString("cb_priority.Items9"),
                resources.GetString("cb_priority.Items10"),
                resources.GetString("cb_priority.Items11"),
                resources.GetString("cb_priority.Items12"),
                resources.GetString("cb_priority.Items13"),
                resources.GetString("cb_priority.Items14"),
                resources.GetString("cb_priority.Items15")});
            this.cb_priority.Name = "cb_priority";
            this.tt_exception.SetToolTip(this.cb_priority, resources.GetString("cb_priority.ToolTip"));
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label7.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Name = "label7";
            this.tt_exception.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
            // 
            // p_weekNDays
            // 
            resources.ApplyResources(this.p_weekNDays, "p_weekNDays");
            this.p_weekNDays.Controls.Add(this.label11);
            this.p_weekNDays.Controls.Add(this.label12);
            this.p_weekNDays.Controls.Add(this.cb_weekDay);
            this.p_weekNDays.Controls.Add(this.cb_week);
            this.p_weekNDays.Controls.Add(this.cb_month);
            this.p_weekNDays.Controls.Add(this.label13);
            this.p_weekNDays.Name = "p_weekNDays";
            this.tt_exception.SetToolTip(this.p_weekNDays, resources.GetString("p_weekNDays.ToolTip"));
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label11.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.Name = "label11";
            this.tt_exception.SetToolTip(this.label11, resources.GetString("label11.ToolTip"));
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label12.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Name = "label12";
            this.tt_exception.SetToolTip(this.label12, resources.GetString("label12.ToolTip"));
            // 
            // cb_weekDay
            // 
            resources.ApplyResources(this.cb_weekDay, "cb_weekDay");
            this.cb_weekDay.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_weekDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_weekDay.FormattingEnabled = true;
            this.cb_weekDay.Name = "cb_weekDay";
            this.tt_exception.SetToolTip(this.cb_weekDay, resources.GetString("cb_weekDay.ToolTip"));
            // 
            // cb_week
            // 
            resources.ApplyResources(this.cb_week, "cb_week");
            this.cb_week.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_week.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_week.FormattingEnabled = true;
            this.cb_week.Items.AddRange(new object[] {
                resources.GetString("cb_week.Items"),
                resources.GetString("cb_week.Items1"),
                resources.GetString("cb_week.Items2"),
                resources.GetString("cb_week.Items3"),
                resources.GetString("cb_week.Items4"),
                resources.GetString("cb_week.Items5")});
            this.cb_week.Name = "cb_week";
            this.tt_exception.SetToolTip(this.cb_week, resources.GetString("cb_week.ToolTip"));
            // 
            // cb_month
            // 
            resources.ApplyResources(this.cb_month, "cb_month");
            this.cb_month.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_month.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_month.FormattingEnabled = true;
            this.cb_month.Name = "cb_month";
            this.tt_exception.SetToolTip(this.cb_month, resources.GetString("cb_month.ToolTip"));
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label13.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Name = "label13";
            this.tt_exception.SetToolTip(this.label13, resources.GetString("label13.ToolTip"));
            // 
            // rb_excDateRange
            // 
            resources.ApplyResources(this.rb_excDateRange, "rb_excDateRange");
            this.rb_excDateRange.ForeColor = System.Drawing.Color.Black;
            this.rb_excDateRange.Name = "rb_excDateRange";
            this.tt_exception.SetToolTip(this.rb_excDateRange, resources.GetString("rb_excDateRange.ToolTip"));
            this.rb_excDateRange.UseSelectable = true;
            this.rb_excDateRange.CheckedChanged += new System.EventHandler(this.ExceptionTypeChanged);
            // 
            // rb_excWeekNDay
            // 
            resources.ApplyResources(this.rb_excWeekNDay, "rb_excWeekNDay");
            this.rb_excWeekNDay.ForeColor = System.Drawing.Color.Black;
            this.rb_excWeekNDay.Name = "rb_excWeekNDay";
            this.tt_exception.SetToolTip(this.rb_excWeekNDay, resources.GetString("rb_excWeekNDay.ToolTip"));
            this.rb_excWeekNDay.UseSelectable = true;
            this.rb_excWeekNDay.CheckedChanged += new System.EventHandler(this.ExceptionTypeChanged);
            // 
            // p_date
            // 
            resources.ApplyResources(this.p_date, "p_date");
            this.p_date.Controls.Add(this.label14);
            this.p_date.Controls.Add(this.dtp_excDate);
            this.p_date.Name = "p_date";
            this.tt_exception.SetToolTip(this.p_date, resources.GetString("p_date.ToolTip"));
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label14.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label14.ForeColor = System.Drawing.Color.Black;
            this.label14.Name = "label14";
            this.tt_exception.SetToolTip(this.label14, resources.GetString("label14.ToolTip"));
            // 
            // dtp_excDate
            // 
            resources.ApplyResources(this.dtp_excDate, "dtp_excDate");
            this.dtp_excDate.AllowCheckboxes = true;
            this.dtp_excDate.HeaderColor = System.Drawing.Color.Empty;
            this.dtp_excDate.Name = "dtp_excDate";
            this.dtp_excDate.ReadOnly = true;
            this.tt_exception.SetToolTip(this.dtp_excDate, resources.GetString("dtp_excDate.ToolTip"));
            // 
            // rb_excDate
            // 
            resources.ApplyResources(this.rb_excDate, "rb_excDate");
            this.rb_excDate.ForeColor = System.Drawing.Color.Black;
            this.rb_excDate.Name = "rb_excDate";
            this.tt_exception.SetToolTip(this.rb_excDate, resources.GetString("rb_excDate.ToolTip"));
            this.rb_excDate.UseSelectable = true;
            this.rb_excDate.CheckedChanged += new System.EventHandler(this.ExceptionTypeChanged);
            // 
            // p_dateRange
            // 
            resources.ApplyResources(this.p_dateRange, "p_dateRange");
            this.p_dateRange.Controls.Add(this.dtp_rangeTo);
            this.p_dateRange.Controls.Add(this.dtp_rangeFrom);
            this.p_dateRange.Controls.Add(this.label9);
            this.p_dateRange.Controls.Add(this.label10);
            this.p_dateRange.Name = "p_dateRange";
            this.tt_exception.SetToolTip(this.p_dateRange, resources.GetString("p_dateRange.ToolTip"));
            // 
            // dtp_rangeTo
            // 
            resources.ApplyResources(this.dtp_rangeTo, "dtp_rangeTo");
            this.dtp_rangeTo.AllowCheckboxes = false;
            this.dtp_rangeTo.BackColor = System.Drawing.SystemColors.Control;
            this.dtp_rangeTo.HeaderColor = System.Drawing.Color.Empty;
            this.dtp_rangeTo.Name = "dtp_rangeTo";
            this.tt_exception.SetToolTip(this.dtp_rangeTo, resources.GetString("dtp_rangeTo.ToolTip"));
            // 
            // dtp_rangeFrom
            // 
            resources.ApplyResources(this.dtp_rangeFrom, "dtp_rangeFrom");
            this.dtp_rangeFrom.AllowCheckboxes = false;
            this.dtp_rangeFrom.BackColor = System.Drawing.SystemColors.Control;
            this.dtp_rangeFrom.HeaderColor = System.Drawing.Color.Empty;
            this.dtp_rangeFrom.Name = "dtp_rangeFrom";
            this.tt_exception.SetToolTip(this.dtp_rangeFrom, resources.GetString("dtp_rangeFrom.ToolTip"));
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label9.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Name = "label9";
            this.tt_exception.SetToolTip(this.label9, resources.GetString("label9.ToolTip"));
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label10.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Name = "label10";
            this.tt_exception.SetToolTip(this.label10, resources.GetString("label10.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label1.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            this.tt_exception.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label3.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Name = "label3";
            this.tt_exception.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // tb_calItemName
            // 
            resources.ApplyResources(this.tb_calItemName, "tb_calItemName");
            this.tb_calItemName.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription");
            this.tb_calItemName.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName");
            this.tb_calItemName.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor")));
            this.tb_calItemName.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize")));
            this.tb_calItemName.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode")));
            this.tb_calItemName.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage")));
            this.tb_calItemName.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout")));
            this.tb_calItemName.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock")));
            this.tb_calItemName.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle")));
            this.tb_calItemName.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font")));
            this.tb_calItemName.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            this.tb_calItemName.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign")));
            this.tb_calItemName.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex")));
            this.tb_calItemName.CustomButton.ImageKey = resources.GetString("resource.ImageKey");
            this.tb_calItemName.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode")));
            this.tb_calItemName.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location")));
            this.tb_calItemName.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize")));
            this.tb_calItemName.CustomButton.Name = "";
            this.tb_calItemName.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft")));
            this.tb_calItemName.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size")));
            this.tb_calItemName.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_calItemName.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex")));
            this.tb_calItemName.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign")));
            this.tb_calItemName.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation")));
            this.tb_calItemName.CustomButton.UseSelectable = true;
            this.tb_calItemName.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible")));
            this.tb_calItemName.ForeColor = System.Drawing.Color.DimGray;
            this.tb_calItemName.Lines = new string[0];
            this.tb_calItemName.MaxLength = 32;
            this.tb_calItemName.Name = "tb_calItemName";
            this.tb_calItemName.PasswordChar = '\0';
            this.tb_calItemName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_calItemName.SelectedText = "";
            this.tb_calItemName.SelectionLength = 0;
            this.tb_calItemName.SelectionStart = 0;
            this.tb_calItemName.ShortcutsEnabled = true;
            this.tb_calItemName.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_exception.SetToolTip(this.tb_calItemName, resources.GetString("tb_calItemName.ToolTip"));
            this.tb_calItemName.UseSelectable = true;
            this.tb_calItemName.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_calItemName.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            // 
            // b_cancel
            // 
            resources.ApplyResources(this.b_cancel, "b_cancel");
            this.b_cancel.Name = "b_cancel";
            this.tt_exception.SetToolTip(this.b_cancel, resources.GetString("b_cancel.ToolTip"));
            this.b_cancel.UseSelectable = true;
            this.b_cancel.Click += new System.EventHandler(this.b_cancel_Click);
            // 
            // b_save
            // 
            resources.ApplyResources(this.b_save, "b_save");
            this.b_save.Name = "b_save";
            this.tt_exception.SetToolTip(this.b_save, resources.GetString("b_save.ToolTip"));
            this.b_save.UseSelectable = true;
            this.b_save.Click += new System.EventHandler(this.b_save_Click);
            // 
            // tt_exception
            // 
            this.tt_exception.StyleManager = null;
            // 
            // frmCalItemSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ControlBox = false;
            this.Controls.Add(this.p_main);
            this.KeyPreview = true;
            this.Name = "frmCalItemSettings";
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            this.tt_exception.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.frmCalItemSettings_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmCalItemSettings_KeyDown);
            this.p_main.ResumeLayout(false);
            this.p_main.PerformLayout();
            this.p_tv.ResumeLayout(false);
            this.p_tv.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_value)).EndInit();
            this.p_exception.ResumeLayout(false);
            this.p_exception.PerformLayout();
            this.p_calendarID.ResumeLayout(false);
            this.p_calendarID.PerformLayout();
            this.p_weekNDays.ResumeLayout(false);
            this.p_weekNDays.PerformLayout();
            this.p_date.ResumeLayout(false);
            this.p_date.PerformLayout();
            this.p_dateRange.ResumeLayout(false);
            this.p_dateRange.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
