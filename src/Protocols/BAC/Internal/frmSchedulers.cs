/*
 * Shows a list-and-panel editor: the list box picks a schedule and the panel shows its fields. The
 * constructor copies the schedules. A change of selection first writes the panel into the schedule
 * being left (SaveCurrentSchedule), then fills the panel from the new one while loading is set.
 * currentSelected tracks which copy the panel shows. Every action that refills the panel or opens
 * a child dialog saves the panel first, so typed values are not lost. Day lists, exceptions and
 * objects go through child dialogs on copies and are written back only when the child was not
 * discarded. Save stores the panel once more.
 */
using MetroFramework;
using MetroFramework.Controls;
using QuameTix.Forms.Controls.DatePicker;
using QuameTix.JalvirixUtils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace QuameTix.Protocols.BAC.Internal
{
    /// <summary>
    /// Edits the schedule objects of the BACnet server: for each schedule its name, instance,
    /// value type, write priority, default value and effective period, its weekly plan (one list
    /// of time values a day, edited in frmWeekSchedSettings), its exceptions (frmCalItemSettings)
    /// and the objects it writes. The dialog works on copies; read Schedules after it returns OK.
    /// </summary>
    public class frmSchedulers : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Passed to the object selector as the most objects one schedule may write.
        /// </summary>
        private const int MAX_SCHEDULE_OBJECTS = 10;
        /// <summary>
        /// The exception slots of a schedule in the gateway's configuration.
        /// </summary>
        private const int MAX_EXCEPTIONS = 16;
        /// <summary>
        /// The week grid's row index is used as the index into WeekTimeValues, so index 0 is Monday
        /// and 6 is Sunday.
        /// </summary>
        private static readonly string[] DAYS = { "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday" };

        private readonly List<BacSchedule> _schedules;
        private readonly List<BACNetSrvObject> _bacObjects;
        private readonly List<BACCalendar> _calendars;
        private readonly int _maxNameLength;
        /// <summary>
        /// Set by input changes after Load and by list operations. Only Escape reads it, to decide
        /// whether to ask before cancelling.
        /// </summary>
        private bool formModified;
        /// <summary>
        /// True while LoadSchedule fills the controls, so the selection and value-type handlers
        /// ignore the changes it makes.
        /// </summary>
        private bool loading;
        /// <summary>
        /// The position of the schedule the panel shows, or -1 for none. SaveCurrentSchedule writes
        /// into this position, so it must be reset whenever the list positions change.
        /// </summary>
        private int currentSelected = -1;

        public List<BacSchedule> Schedules { get { return _schedules; } }

        private ListBox lb_schedules;
        private MetroButton b_addSchedule;
        private MetroButton b_removeSchedule;
        private Panel p_schedule;
        private MetroTextBox tb_name;
        private NumericBoxEx nb_instance;
        private ComboBoxEx cb_valueType;
        private ComboBoxEx cb_priority;
        private MetroTextBox tb_default;
        private AdvancedDatePicker dtp_effectiveFrom;
        private AdvancedDatePicker dtp_effectiveTo;
        private DataGridView dgv_week;
        private MetroButton b_editDay;
        private ListBox lb_exceptions;
        private MetroButton b_addException;
        private MetroButton b_editException;
        private MetroButton b_removeException;
        private DataGridView dgv_objects;
        private MetroButton b_addObjects;
        private MetroButton b_removeObject;
        private MetroButton b_save;
        private MetroButton b_cancel;
        private MetroFramework.Components.MetroToolTip tt_schedules;

        public frmSchedulers(List<BacSchedule> schedules, List<BACNetSrvObject> objects, List<BACCalendar> calendars, int maxNameLength)
        {
            Owner = Program.GetMainForm();
            _schedules = schedules.Select(x => new BacSchedule(x)).ToList();
            _bacObjects = objects;
            _calendars = calendars;
            // Must be set before InitializeComponent, which uses it as the name box's MaxLength.
            _maxNameLength = maxNameLength;
            InitializeComponent();
            JalvirixAnalytics.TrackScreen(Name);
        }

        private void frmSchedulers_Load(object sender, EventArgs e)
        {
            TabOrderManager tom = new TabOrderManager(this);
            tom.SetTabOrder();
            tt_schedules.SetToolTip(b_save, QuameTix.Properties.Resources.tooltip_b_save);
            tt_schedules.SetToolTip(b_cancel, QuameTix.Properties.Resources.tooltip_b_cancel);
            // Selects the first schedule, or none when the list is empty.
            FillScheduleList(_schedules.Count > 0 ? 0 : -1);
            CommonUtils.EventsChangedOnForm(this, InputControls_OnChange);
            formModified = false;
        }

        private void InputControls_OnChange(object sender, EventArgs e)
        {
            formModified = true;
        }

        #region Schedule list

        private void FillScheduleList(int selected)
        {
            lb_schedules.Items.Clear();
            foreach (BacSchedule schedule in _schedules)
            {
                lb_schedules.Items.Add(schedule.Name);
            }
            // Resetting before setting SelectedIndex makes the change handler see a new selection
            // and load it. It also stops SaveCurrentSchedule from writing the panel into whatever
            // schedule now sits at the old position.
            currentSelected = -1;
            lb_schedules.SelectedIndex = selected;
            // The panel is hidden when no schedule is selected.
            p_schedule.Visible = selected != -1;
        }

        private void lb_schedules_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns while loading, or when the selection did not move, so the panel is not saved
            // and reloaded onto itself.
            if (loading || lb_schedules.SelectedIndex == currentSelected)
            {
                return;
            }
            // The save comes before currentSelected changes, so the panel's values go to the
            // schedule being left.
            SaveCurrentSchedule();
            currentSelected = lb_schedules.SelectedIndex;
            p_schedule.Visible = currentSelected != -1;
            if (currentSelected != -1)
            {
                LoadSchedule(_schedules[currentSelected]);
            }
        }

        private void b_addSchedule_Click(object sender, EventArgs e)
        {
            SaveCurrentSchedule();
            BacSchedule schedule = new BacSchedule();
            // The name uses the count: with 3 schedules the new one is "Schedule_3".
            schedule.Name = "Schedule_" + _schedules.Count;
            schedule.TypeIndex = BacnetType.SCH;
            // Takes the smallest instance from 0 to Count not used by any schedule. Count + 1
            // candidates against Count schedules always leave one free. Instances 0, 1, 3 give 2;
            // instances 0, 1, 2 give 3.
            schedule.BacInstance = _schedules.Count == 0 ? 0 : Enumerable.Range(0, _schedules.Count + 1).First(x => !_schedules.Exists(s => s.BacInstance == x));
            schedule.ObjectID = JalvirixBACnet.GetObjectID(BacnetType.SCH, schedule.BacInstance);
            schedule.ValueType = 0;
            schedule.Priority = 16;
            schedule.ScheduleDefault = 0;
            schedule.EffectiveFrom = new BacnetDateEntry("*/*/*/*");
            schedule.EffectiveTo = new BacnetDateEntry("*/*/*/*");
            // Seven empty day lists, one per DAYS entry, so FillWeek can index days 0 to 6.
            schedule.WeekSchedule.WeekTimeValues = Enumerable.Range(0, 7).Select(x => new List<BacTimeValue>()).ToList();
            schedule.ObjIds = new List<int>();
            _schedules.Add(schedule);
            // The panel was already saved above; resetting lets FillScheduleList load the new
            // schedule without saving again.
            currentSelected = -1;
            FillScheduleList(_schedules.Count - 1);
            // Set by hand, because adding to the list raises no input change event.
            formModified = true;
        }

        private void b_removeSchedule_Click(object sender, EventArgs e)
        {
            if (currentSelected == -1)
            {
                return;
            }
            _schedules.RemoveAt(currentSelected);
            // The panel still shows the removed schedule. Clearing the position keeps those values
            // out of the schedule that moves into its place.
            currentSelected = -1;
            FillScheduleList(_schedules.Count > 0 ? 0 : -1);
            formModified = true;
        }

        #endregion

        #region One schedule

        private void LoadSchedule(BacSchedule schedule)
        {
            loading = true;
            tb_name.Text = schedule.Name;
            nb_instance.Value = schedule.BacInstance;
            // The combo only has items 0 to 2, so a stored 5 shows as 2 and -1 as 0. The next save
            // writes the shown value back.
            cb_valueType.SelectedIndex = Math.Max(0, Math.Min(2, schedule.ValueType));
            // Priority 1..16 maps to combo index 0..15; 0 shows as priority 1 and 20 as 16.
            cb_priority.SelectedIndex = Math.Max(1, Math.Min(16, schedule.Priority)) - 1;
            tb_default.Text = schedule.ScheduleDefault.ToString(CultureInfo.InvariantCulture);
            dtp_effectiveFrom.Text = schedule.EffectiveFrom.ToDateTimeString();
            dtp_effectiveTo.Text = schedule.EffectiveTo.ToDateTimeString();
            FillWeek(schedule);
            FillExceptions(schedule);
            FillObjects(schedule);
            // Cleared only after every fill, so handlers raised by FillWeek, FillExceptions and
            // FillObjects are ignored too.
            loading = false;
        }

        /// <summary>
        /// Takes the fields of the panel into the selected schedule.
        /// </summary>
        private void SaveCurrentSchedule()
        {
            // Also returns when the position is past the end of the list.
            if (currentSelected == -1 || currentSelected >= _schedules.Count)
            {
                return;
            }
            BacSchedule schedule = _schedules[currentSelected];
            schedule.Name = tb_name.Text;
            schedule.BacInstance = (int)nb_instance.Value;
            // ObjectID is recomputed from the instance, so the two stay consistent.
            schedule.ObjectID = JalvirixBACnet.GetObjectID(BacnetType.SCH, schedule.BacInstance);
            schedule.ValueType = cb_valueType.SelectedIndex;
            schedule.Priority = cb_priority.SelectedIndex + 1;
            float value;
            // A default that does not parse leaves the stored value unchanged.
            if (TypeUtils.CheckFloat(tb_default.Text, out value, float.MinValue, float.MaxValue))
            {
                schedule.ScheduleDefault = value;
            }
            schedule.EffectiveFrom = new BacnetDateEntry(dtp_effectiveFrom.Text);
            schedule.EffectiveTo = new BacnetDateEntry(dtp_effectiveTo.Text);
            // Refreshes the list entry so a renamed schedule shows its new name.
            lb_schedules.Items[currentSelected] = schedule.Name;
        }

        private void FillWeek(BacSchedule schedule)
        {
            dgv_week.Rows.Clear();
            for (int day = 0; day < DAYS.Length; day++)
            {
                // Each day's cell joins its time values with commas, in list order.
                string times = string.Join(", ", schedule.WeekSchedule.WeekTimeValues[day].Select(GetTimeValueText));
                dgv_week.Rows.Add(DAYS[day], times);
            }
        }

        private static string GetTimeValueText(BacTimeValue tv)
        {
            // The hour is unpadded and the minute has two digits. A value with an end time reads
            // "8:05 - 17:30 -> 21.5".
            string text = tv.StartHour + ":" + tv.StartMinute.ToString("00");
            if (tv.HasEndTime)
            {
                text += " - " + tv.FinishHour + ":" + tv.FinishMinute.ToString("00");
            }
            return text + " -> " + tv.Value.ToString(CultureInfo.InvariantCulture);
        }

        private void b_editDay_Click(object sender, EventArgs e)
        {
            if (currentSelected == -1 || dgv_week.CurrentRow == null)
            {
                return;
            }
            // The panel is saved first because FillWeek after the dialog only refreshes the week
            // grid.
            SaveCurrentSchedule();
            BacSchedule schedule = _schedules[currentSelected];
            int day = dgv_week.CurrentRow.Index;
            // The child works on copies of the day's values, so a discarded dialog leaves the
            // schedule unchanged.
            List<BacTimeValue> timeValues = schedule.WeekSchedule.WeekTimeValues[day].Select(x => new BacTimeValue(x)).ToList();
            using (frmWeekSchedSettings form = new frmWeekSchedSettings(timeValues, schedule.ValueType, day))
            {
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog();
                if (!form.discard)
                {
                    // Writes to the day the child form reports, not to the local day.
                    schedule.WeekSchedule.WeekTimeValues[form._selectedDay] = form._timeValues;
                    formModified = true;
                }
            }
            FillWeek(schedule);
        }

        private void FillExceptions(BacSchedule schedule)
        {
            lb_exceptions.Items.Clear();
            foreach (BacExceptionEvent exception in schedule.ExceptionEventList)
            {
                lb_exceptions.Items.Add(exception.Name);
            }
        }

        private void b_addException_Click(object sender, EventArgs e)
        {
            if (currentSelected == -1)
            {
                return;
            }
            SaveCurrentSchedule();
            BacSchedule schedule = _schedules[currentSelected];
            // The limit is checked after saving the panel, so returning early loses no typed
            // values.
            if (schedule.ExceptionEventList.Count >= MAX_EXCEPTIONS)
            {
                MetroMessageBox.Show(this, string.Format("A schedule holds at most {0} exceptions", MAX_EXCEPTIONS), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            BacExceptionEvent exception = new BacExceptionEvent();
            exception.Name = "Exception_" + schedule.ExceptionEventList.Count;
            // The Index equals the position the exception will take when appended, matching the
            // renumbering in b_removeException_Click.
            exception.Index = schedule.ExceptionEventList.Count;
            exception.Type = ExceptionType.DATE;
            exception.ExceptionPriority = 16;
            exception.Month = 255;
            exception.WeekMonth = 255;
            exception.WeekDay = 255;
            exception.CalendarId = -1;
            EditException(schedule, exception, -1);
        }

        private void b_editException_Click(object sender, EventArgs e)
        {
            if (currentSelected == -1 || lb_exceptions.SelectedIndex == -1)
            {
                return;
            }
            SaveCurrentSchedule();
            BacSchedule schedule = _schedules[currentSelected];
            // A copy is edited, so a discarded dialog leaves the stored exception untouched.
            EditException(schedule, new BacExceptionEvent(schedule.ExceptionEventList[lb_exceptions.SelectedIndex]), lb_exceptions.SelectedIndex);
        }

        /// <summary>
        /// Opens the exception editor on a copy; its result replaces the exception at index, or is
        /// added when index is -1.
        /// </summary>
        private void EditException(BacSchedule schedule, BacExceptionEvent exception, int index)
        {
            // The object passed in is the one stored afterwards, so the edits the form makes to it
            // are what is kept.
            using (frmCalItemSettings form = new frmCalItemSettings(exception, index, schedule.ValueType, _calendars))
            {
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog();
                if (form.discard)
                {
                    return;
                }
            }
            if (index == -1)
            {
                schedule.ExceptionEventList.Add(exception);
            }
            else
            {
                schedule.ExceptionEventList[index] = exception;
            }
            formModified = true;
            FillExceptions(schedule);
        }

        private void b_removeException_Click(object sender, EventArgs e)
        {
            if (currentSelected == -1 || lb_exceptions.SelectedIndex == -1)
            {
                return;
            }
            BacSchedule schedule = _schedules[currentSelected];
            // The remaining exceptions are renumbered so each Index matches its position again.
            schedule.ExceptionEventList.RemoveAt(lb_exceptions.SelectedIndex);
            for (int i = 0; i < schedule.ExceptionEventList.Count; i++)
            {
                schedule.ExceptionEventList[i].Index = i;
            }
            formModified = true;
            FillExceptions(schedule);
        }

        private void FillObjects(BacSchedule schedule)
        {
            dgv_objects.Rows.Clear();
            foreach (int objectID in schedule.ObjIds)
            {
                // ObjIds holds ObjectIDs. An id with no matching signal is not shown but stays in
                // the list.
                BACNetSrvObject obj = _bacObjects.Find(x => x.ObjectID == objectID);
                if (obj != null)
                {
                    // The ID column shows ConfigID + 1. b_removeObject_Click maps it back to a
                    // position in _bacObjects, which needs ConfigID to equal that position.
                    dgv_objects.Rows.Add((obj.ConfigID + 1).ToString(), obj.Name,
                        ((int)obj.TypeIndex).ToString() + "-" + JalvirixBACnet.GetStringFromBacType(obj.TypeIndex), obj.BacInstance.ToString());
                }
            }
        }

        /// <summary>
        /// A schedule writes outputs and values of its value type: AO and AV for analog, BO and BV
        /// for binary, MO and MV for multistate.
        /// </summary>
        private static List<int> GetWritableTypes(int valueType)
        {
            switch (valueType)
            {
                // Value type 1 is binary and 2 is multistate. Any other value, 0 included, is
                // treated as analog.
                case 1: return new List<int>() { (int)BacnetType.BO, (int)BacnetType.BV };
                case 2: return new List<int>() { (int)BacnetType.MO, (int)BacnetType.MV };
                default: return new List<int>() { (int)BacnetType.AO, (int)BacnetType.AV };
            }
        }

        private void b_addObjects_Click(object sender, EventArgs e)
        {
            if (currentSelected == -1)
            {
                return;
            }
            SaveCurrentSchedule();
            BacSchedule schedule = _schedules[currentSelected];
            using (frmTrendLogObjectSelect form = new frmTrendLogObjectSelect(_bacObjects, schedule.ObjIds, BacnetType.SCH, MAX_SCHEDULE_OBJECTS, GetWritableTypes(schedule.ValueType)))
            {
                form.ShowDialog();
                if (form.DialogResult == DialogResult.OK && form.SelectedPoints != null)
                {
                    // The picked ids are appended to the schedule's list.
                    schedule.ObjIds.AddRange(form.SelectedPoints);
                    formModified = true;
                }
            }
            FillObjects(schedule);
        }

        private void b_removeObject_Click(object sender, EventArgs e)
        {
            if (currentSelected == -1)
            {
                return;
            }
            BacSchedule schedule = _schedules[currentSelected];
            foreach (DataGridViewRow row in dgv_objects.SelectedRows)
            {
                // An ID of 5 in the grid refers to _bacObjects[4].
                BACNetSrvObject obj = _bacObjects[Convert.ToInt32(row.Cells[0].Value) - 1];
                schedule.ObjIds.Remove(obj.ObjectID);
            }
            // Set even when no row was selected.
            formModified = true;
            FillObjects(schedule);
        }

        /// <summary>
        /// A new value type drops the objects of the other types.
        /// </summary>
        private void cb_valueType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skipped while loading, so filling the panel does not filter the stored objects.
            if (loading || currentSelected == -1)
            {
                return;
            }
            BacSchedule schedule = _schedules[currentSelected];
            List<int> types = GetWritableTypes(cb_valueType.SelectedIndex);
            // Uses the combo's new index, before ValueType is saved. Switching from Analog to
            // Binary keeps only BO and BV ids.
            schedule.ObjIds = schedule.ObjIds.Where(id => types.Contains(JalvirixBACnet.GetTypeIndexFromObjectID(id))).ToList();
            FillObjects(schedule);
        }

        private void nb_instance_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int instance = (int)nb_instance.Value;
            // Positions are compared, so the schedule being edited is skipped and its own stored
            // instance is not treated as a duplicate.
            if (_schedules.Where((x, i) => i != currentSelected).Any(x => x.BacInstance == instance))
            {
                MetroMessageBox.Show(this, QuameTix.Properties.Resources.message_bac_instanceDuplicated, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Cancelling keeps the focus in the box until the instance is unique.
                e.Cancel = true;
            }
        }

        private void tb_default_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            float value;
            // Any value that parses as a float is accepted.
            if (!TypeUtils.CheckFloat(tb_default.Text, out value, float.MinValue, float.MaxValue))
            {
                MetroMessageBox.Show(this, QuameTix.Properties.Resources.message_numericValue, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
        }

        #endregion

        private void b_save_Click(object sender, EventArgs e)
        {
            // The last edits exist only in the panel's controls until this save.
            SaveCurrentSchedule();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            // The copies are left as they are; the caller is expected to ignore Schedules after
            // Cancel.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void frmSchedulers_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None)
            {
                // Asks for confirmation only when something changed since Load.
                if (!formModified || MetroMessageBox.Show(TopLevelControl, QuameTix.Properties.Resources.message_closeForm, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                {
                    b_cancel_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Width defaults to 110; labels are created here and never referenced again.
        /// </summary>
        private static MetroLabel NewLabel(string text, int x, int y, int width = 110)
        {
            return new MetroLabel() { Text = text, Location = new Point(x, y), Size = new Size(width, 20) };
        }

        /// <summary>
        /// Every button is 85 by 25 and gets its click handler here.
        /// </summary>
        private static MetroButton NewButton(string name, string text, int x, int y, EventHandler click)
        {
            MetroButton button = new MetroButton() { Name = name, Text = text, Location = new Point(x, y), Size = new Size(85, 25) };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// The shared grid setup is read-only, with full-row selection and no user-added rows.
        /// </summary>
        private static DataGridView NewGrid(string name, int x, int y, int width, int height)
        {
            return new DataGridView()
            {
                Name = name,
                Location = new Point(x, y),
                Size = new Size(width, height),
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                ReadOnly = true,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                BackgroundColor = Color.White,
                BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D
            };
        }

        /// <summary>
        /// Builds all controls in code; the name box's MaxLength comes from _maxNameLength. The
        /// priority items "1" to "16" make index + 1 the priority. A double-click on the week
        /// grid's header row (RowIndex -1) is ignored.
        /// </summary>
        private void InitializeComponent()
        {
            tt_schedules = new MetroFramework.Components.MetroToolTip();
            SuspendLayout();

            lb_schedules = new ListBox() { Name = "lb_schedules", Location = new Point(20, 60), Size = new Size(180, 500) };
            lb_schedules.SelectedIndexChanged += lb_schedules_SelectedIndexChanged;
            b_addSchedule = NewButton("b_addSchedule", "Add", 20, 565, b_addSchedule_Click);
            b_removeSchedule = NewButton("b_removeSchedule", "Remove", 115, 565, b_removeSchedule_Click);

            p_schedule = new Panel() { Name = "p_schedule", Location = new Point(215, 55), Size = new Size(620, 540) };
            tb_name = new MetroTextBox() { Name = "tb_name", Location = new Point(120, 5), Size = new Size(200, 23), MaxLength = _maxNameLength };
            nb_instance = new NumericBoxEx() { Name = "nb_instance", Location = new Point(440, 5), Size = new Size(120, 23), Minimum = 0, Maximum = JalvirixBACnet.MAX_BAC_INSTANCE };
            nb_instance.Validating += nb_instance_Validating;
            cb_valueType = new ComboBoxEx() { Name = "cb_valueType", Location = new Point(120, 35), Size = new Size(200, 23), DropDownStyle = ComboBoxStyle.DropDownList };
            cb_valueType.Items.AddRange(new object[] { "Analog", "Binary", "Multistate" });
            cb_valueType.SelectedIndexChanged += cb_valueType_SelectedIndexChanged;
            cb_priority = new ComboBoxEx() { Name = "cb_priority", Location = new Point(440, 35), Size = new Size(120, 23), DropDownStyle = ComboBoxStyle.DropDownList };
            cb_priority.Items.AddRange(Enumerable.Range(1, 16).Select(x => (object)x.ToString()).ToArray());
            tb_default = new MetroTextBox() { Name = "tb_default", Location = new Point(120, 65), Size = new Size(200, 23) };
            tb_default.Validating += tb_default_Validating;
            dtp_effectiveFrom = new AdvancedDatePicker() { Name = "dtp_effectiveFrom", Location = new Point(120, 95), Size = new Size(200, 23) };
            dtp_effectiveTo = new AdvancedDatePicker() { Name = "dtp_effectiveTo", Location = new Point(440, 95), Size = new Size(160, 23) };

            dgv_week = NewGrid("dgv_week", 0, 150, 510, 180);
            dgv_week.MultiSelect = false;
            dgv_week.Columns.Add(new DataGridViewTextBoxColumn() { Name = "ch_day", HeaderText = "Day", Width = 90 });
            dgv_week.Columns.Add(new DataGridViewTextBoxColumn() { Name = "ch_timeValues", HeaderText = "Time values", Width = 400 });
            dgv_week.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) b_editDay_Click(s, e); };
            b_editDay = NewButton("b_editDay", "Edit day", 520, 150, b_editDay_Click);

            lb_exceptions = new ListBox() { Name = "lb_exceptions", Location = new Point(0, 360), Size = new Size(200, 170) };
            lb_exceptions.DoubleClick += b_editException_Click;
            b_addException = NewButton("b_addException", "Add", 210, 360, b_addException_Click);
            b_editException = NewButton("b_editException", "Edit", 210, 390, b_editException_Click);
            b_removeException = NewButton("b_removeException", "Remove", 210, 420, b_removeException_Click);

            dgv_objects = NewGrid("dgv_objects", 310, 360, 300, 140);
            dgv_objects.Columns.Add(new DataGridViewTextBoxColumn() { Name = "ch_id", HeaderText = "ID", Width = 40 });
            dgv_objects.Columns.Add(new DataGridViewTextBoxColumn() { Name = "ch_name", HeaderText = "Name", Width = 120 });
            dgv_objects.Columns.Add(new DataGridViewTextBoxColumn() { Name = "ch_type", HeaderText = "Type", Width = 60 });
            dgv_objects.Columns.Add(new DataGridViewTextBoxColumn() { Name = "ch_instance", HeaderText = "Instance", Width = 60 });
            b_addObjects = NewButton("b_addObjects", "Add", 310, 505, b_addObjects_Click);
            b_removeObject = NewButton("b_removeObject", "Remove", 405, 505, b_removeObject_Click);

            p_schedule.Controls.AddRange(new Control[] {
                NewLabel("Name", 0, 5), tb_name, NewLabel("Instance", 330, 5), nb_instance,
                NewLabel("Value type", 0, 35), cb_valueType, NewLabel("Priority", 330, 35), cb_priority,
                NewLabel("Default value", 0, 65), tb_default,
                NewLabel("Effective from", 0, 95), dtp_effectiveFrom, NewLabel("to", 330, 95), dtp_effectiveTo,
                NewLabel("Weekly schedule", 0, 128), dgv_week, b_editDay,
                NewLabel("Exceptions", 0, 338), lb_exceptions, b_addException, b_editException, b_removeException,
                NewLabel("Objects written", 310, 338), dgv_objects, b_addObjects, b_removeObject });

            b_save = NewButton("b_save", "Save", 655, 605, b_save_Click);
            b_cancel = NewButton("b_cancel", "Cancel", 750, 605, b_cancel_Click);

            ClientSize = new Size(855, 645);
            Controls.AddRange(new Control[] { lb_schedules, b_addSchedule, b_removeSchedule, p_schedule, b_save, b_cancel });
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Resizable = false;
            Name = "frmSchedulers";
            Text = "Schedules";
            StartPosition = FormStartPosition.CenterParent;
            Load += frmSchedulers_Load;
            KeyDown += frmSchedulers_KeyDown;
            ResumeLayout(false);
        }
    }
}
