/*
 * Builds every control of the popup in code. OnLoad copies the caller's public properties into the
 * calendar, check boxes and combo boxes, and SaveAndClose copies the user's choices back and sets
 * saveChanges. So the properties hold the caller's values until Save and the chosen values
 * afterwards. Cancel and Escape only close the form, which leaves the properties as they were and
 * saveChanges false. UpdateEnabledParts greys out each control whose part has been replaced by
 * "any".
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace QuameTix.Forms.Controls.DatePicker
{
    /// <summary>
    /// The popup of AdvancedDatePicker: a calendar for the date, and for each part of the date
    /// whether it is given or any ("*"), the last day of the month instead of a day, odd or even
    /// months instead of a month, and a weekday. The caller sets the fields before showing it and
    /// reads them, with cmb_Cal.Value and cmb_weekDays.Text, once it closes with saveChanges set.
    /// The check boxes for "any" can be used only when the picker allows them.
    /// </summary>
    public class frmDatePicker : Form
    {
        /// <summary>
        /// Never added to the form's controls; it only carries the chosen date out to the caller.
        /// </summary>
        public DateTimePicker cmb_Cal = new DateTimePicker();
        public ComboBox cmb_weekDays;
        /// <summary>
        /// Stays false unless the form is closed with Save.
        /// </summary>
        public bool saveChanges;

        public DaysSelectionMode DaysMode { get; set; }
        public MonthsSelectionMode MonthsMode { get; set; }
        public int Day { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
        public bool DaysEnabled { get; set; } = true;
        public bool MonthsEnabled { get; set; } = true;
        public bool YearsEnabled { get; set; } = true;
        public bool WeekDayEnabled { get; set; } = true;
        /// <summary>
        /// Defaults to the moment the form is created; the calendar opens on this date.
        /// </summary>
        public DateTime CurrentDate { get; set; } = DateTime.Now;

        private readonly MonthCalendar _calendar;
        private readonly CheckBox _anyDay, _anyMonth, _anyYear, _anyWeekDay, _lastDay;
        private readonly ComboBox _monthMode;

        /// <summary>
        /// An empty headerColor falls back to the system highlight colour. When allowCheckboxes is
        /// false, the "any" boxes are created disabled, but "Last day" is always enabled.
        /// </summary>
        public frmDatePicker(Color headerColor, bool allowCheckboxes)
        {
            FormBorderStyle = FormBorderStyle.None;
            BackColor = Color.White;
            KeyPreview = true;
            Padding = new Padding(1);

            Label header = new Label
            {
                Text = "Date",
                Dock = DockStyle.Top,
                Height = 24,
                TextAlign = ContentAlignment.MiddleLeft,
                ForeColor = Color.White,
                BackColor = headerColor.IsEmpty ? SystemColors.Highlight : headerColor
            };

            _calendar = new MonthCalendar { MaxSelectionCount = 1, Location = new Point(8, 32) };

            // The option column starts 12 pixels right of the calendar, and its rows are 24 pixels
            // apart.
            int left = _calendar.Right + 12;
            _anyDay = NewCheckBox("Any day", left, 32, allowCheckboxes);
            _lastDay = NewCheckBox("Last day", left, 56, true);
            _anyMonth = NewCheckBox("Any month", left, 80, allowCheckboxes);
            _monthMode = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(left, 104), Width = 110 };
            _monthMode.Items.AddRange(new object[] { "Month", "Odd", "Even" });
            _anyYear = NewCheckBox("Any year", left, 132, allowCheckboxes);
            _anyWeekDay = NewCheckBox("Any weekday", left, 156, allowCheckboxes);
            cmb_weekDays = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(left, 180), Width = 110 };
            // Weekdays are listed Monday first, with invariant-culture names, so index 0 is always
            // Monday whatever the user's culture.
            DayOfWeek[] mondayFirst = { DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday };
            cmb_weekDays.Items.AddRange(mondayFirst.Select(d => (object)CultureInfo.InvariantCulture.DateTimeFormat.GetDayName(d)).ToArray());

            Button save = new Button { Text = "Save", Location = new Point(left, _calendar.Bottom - 23), Width = 54 };
            Button cancel = new Button { Text = "Cancel", Location = new Point(left + 56, _calendar.Bottom - 23), Width = 54 };
            save.Click += (s, e) => SaveAndClose();
            cancel.Click += (s, e) => Close();

            _anyDay.CheckedChanged += (s, e) => UpdateEnabledParts();
            _lastDay.CheckedChanged += (s, e) => UpdateEnabledParts();
            _anyMonth.CheckedChanged += (s, e) => UpdateEnabledParts();
            _anyWeekDay.CheckedChanged += (s, e) => UpdateEnabledParts();

            Controls.AddRange(new Control[] { _calendar, _anyDay, _lastDay, _anyMonth, _monthMode, _anyYear, _anyWeekDay, cmb_weekDays, save, cancel, header });
            // The width is the option column plus 122 pixels, enough for the 110-pixel combo boxes
            // and a margin. The height reaches the lower of the calendar and the weekday combo,
            // plus 8.
            ClientSize = new Size(left + 122, Math.Max(_calendar.Bottom, cmb_weekDays.Bottom) + 8);
            // With these set, Enter saves and Escape cancels from anywhere in the form.
            AcceptButton = save;
            CancelButton = cancel;
        }

        private CheckBox NewCheckBox(string text, int x, int y, bool enabled)
        {
            return new CheckBox { Text = text, Location = new Point(x, y), AutoSize = true, Enabled = enabled };
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _calendar.SetDate(CurrentDate);
            // Each "any" box shows the inverse of its Enabled property: a part that is not enabled
            // means any value.
            _anyDay.Checked = !DaysEnabled;
            _lastDay.Checked = DaysMode == DaysSelectionMode.LAST_DAY;
            _anyMonth.Checked = !MonthsEnabled;
            // The enum value is used directly as the combo index (0 Month, 1 Odd, 2 Even), so
            // MonthsSelectionMode has to keep that order, and a value outside 0 to 2 makes
            // SelectedIndex throw.
            _monthMode.SelectedIndex = (int)MonthsMode;
            _anyYear.Checked = !YearsEnabled;
            _anyWeekDay.Checked = !WeekDayEnabled;
            // A weekday the caller already chose is kept. Otherwise the weekday of CurrentDate is
            // picked, shifted from Sunday-first to Monday-first: Sunday 0 becomes 6, Monday 1
            // becomes 0, and Wednesday 3 becomes 2.
            if (cmb_weekDays.SelectedIndex < 0)
                cmb_weekDays.SelectedIndex = ((int)CurrentDate.DayOfWeek + 6) % 7;
            // Called once more after all boxes are set, because the CheckedChanged handlers fired
            // in between saw only some of the new values.
            UpdateEnabledParts();
        }

        private void UpdateEnabledParts()
        {
            // Choosing any day also disables "Last day". The year has no control of its own to
            // disable.
            _lastDay.Enabled = !_anyDay.Checked;
            _monthMode.Enabled = !_anyMonth.Checked;
            cmb_weekDays.Enabled = !_anyWeekDay.Checked;
        }

        private void SaveAndClose()
        {
            // The calendar allows a single selected date, so SelectionStart is the chosen day.
            cmb_Cal.Value = _calendar.SelectionStart;
            DaysEnabled = !_anyDay.Checked;
            DaysMode = _lastDay.Checked ? DaysSelectionMode.LAST_DAY : DaysSelectionMode.DEFAULT;
            MonthsEnabled = !_anyMonth.Checked;
            // A month combo with no selection (index -1) is saved as the plain Month mode (0).
            MonthsMode = (MonthsSelectionMode)Math.Max(0, _monthMode.SelectedIndex);
            YearsEnabled = !_anyYear.Checked;
            WeekDayEnabled = !_anyWeekDay.Checked;
            // Set before Close, so the caller can read it after ShowDialog returns.
            saveChanges = true;
            Close();
        }
    }
}
