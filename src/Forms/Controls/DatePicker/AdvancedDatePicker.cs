using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;
using QuameTix.Properties;

namespace QuameTix.Forms.Controls.DatePicker
{
	/// <summary>
	/// The text holds a "day/month/year/weekday" pattern, and any field may be "*". Day may also be
	/// "Last Day", and month "Odd" or "Even". The button opens a calendar popup that rewrites the
	/// text.
	/// </summary>
	public class AdvancedDatePicker : System.Windows.Forms.TextBox
	{
		private PopupWindowHelper popupHelper;
		private DateTimePicker dtp;

        [Description("Color of the DatePicker header"), Browsable(true), Category("DatePicker")]
        public Color HeaderColor { get; set; }
        [Description("Determines if user can select checkboxes on the picker"), Browsable(true), Category("DatePicker")]
        public bool AllowCheckboxes { get; set; }

		public AdvancedDatePicker() {
			popupHelper = new PopupWindowHelper ();
            dtp = new System.Windows.Forms.DateTimePicker();
			Button btn = new Button();
			btn.Dock = DockStyle.Right;
			btn.Image = Resources.datePicker;
			btn.Width = 28;

			this.Controls.Add(btn);
			btn.Click += new EventHandler(btn_Click);          
		}

        private void btn_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Button btn = sender as System.Windows.Forms.Button; // find clicked button
            System.Windows.Forms.Form owner = this.FindForm();                       // find parent form for this picker
            frmDatePicker popup = new frmDatePicker(HeaderColor, AllowCheckboxes);   // create new frmDatePicker object
            popup.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnPopupClosed); 
            popup.cmb_Cal = new System.Windows.Forms.DateTimePicker();               // reset time value
            // A text of fewer than four slash-separated parts, such as an empty one, is read as
            // today's date.
            string text = this.Text.Split('/').Length < 4 ? string.Join("/", System.DateTime.Now.Day, System.DateTime.Now.Month, System.DateTime.Now.Year, "") : this.Text;
            popup.cmb_Cal.Value = ParseDateTimeFromAdvancedText(text);
            // Numeric fields must parse. Otherwise the switches below throw.
            string[] dateParts = text.Split('/');
            // Modes are reset first so that only a matching keyword changes them.
            popup.DaysMode = DaysSelectionMode.DEFAULT;
            popup.MonthsMode = MonthsSelectionMode.DEFAULT;

            switch (dateParts[0]) { // determine day selection mode
                case "*":
                    popup.DaysEnabled = false;
                    break;
                case "Last Day":
                    popup.DaysMode = DaysSelectionMode.LAST_DAY;
                    break;
                default:
                    popup.Day = Convert.ToInt32(dateParts[0]);
                    break;
            }
            switch (dateParts[1]) { // determine month selection mode
                case "*":
                    popup.MonthsEnabled = false;
                    break;
                case "Odd":
                    popup.MonthsMode = MonthsSelectionMode.ODD;
                    break;
                case "Even":
                    popup.MonthsMode = MonthsSelectionMode.EVEN;
                    break;
                default:
                    popup.Month = Convert.ToInt32(dateParts[1]);
                    break;
            }
            switch (dateParts[2]) { // determine year selection mode
                case "*":
                    popup.YearsEnabled = false;
                    break;
                default:
                    popup.Year = Convert.ToInt32(dateParts[2]);
                    break;
            }
            // Only "*" matters here. Any other weekday value leaves the popup's own setting.
            switch (dateParts[3]) { // determine if weekdays are disabled
                case "*":
                    popup.WeekDayEnabled = false;
                    break;
                default:
                    break;
            }
            // set current date in picker
            popup.CurrentDate = System.DateTime.Now;
            // A zero field keeps today's value. Year, then month, then day replace today's parts
            // one at a time. Today's day is kept within the new month, so on 31 January a Month
            // of 2 gives the last day of February.
            if (popup.Year != 0) {
                popup.CurrentDate = new System.DateTime(popup.Year, popup.CurrentDate.Month, Math.Min(popup.CurrentDate.Day, System.DateTime.DaysInMonth(popup.Year, popup.CurrentDate.Month)));
            }
            if (popup.Month != 0) {
                popup.CurrentDate = new System.DateTime(popup.CurrentDate.Year, popup.Month, Math.Min(popup.CurrentDate.Day, System.DateTime.DaysInMonth(popup.CurrentDate.Year, popup.Month)));
            }
            if (popup.Day != 0) {
                popup.CurrentDate = new System.DateTime(popup.CurrentDate.Year, popup.CurrentDate.Month, popup.Day);
            }
            
            // The popup's left edge is pulled back to the text box's left and its top goes under
            // the button. For example, Width 200 with a 28-wide button at Left 172 gives
            // 172-200+28 = 0.
            System.Drawing.Point location = this.PointToScreen(new System.Drawing.Point (btn.Left - this.Width + btn.Width, btn.Bottom)); // location of the new selection form
            popupHelper.ShowPopup(owner, popup, location);
        }

        /* parse date from day/month/year/weekday pattern */
        private System.DateTime ParseDateTimeFromAdvancedText(string text)
        {
            string[] parts = text.Split('/');

            int day, month, year;


            // Keyword fields ("*", "Last Day", "Odd", "Even") fall back to today, with a fallback
            // day kept within the month. An impossible date, such as day 31 in month 4, makes the
            // constructor throw.
            if (!int.TryParse(parts[0], out day)) {
                day = System.DateTime.Now.Day;
            }

            if (!int.TryParse(parts[1], out month)) {
                month = System.DateTime.Now.Month;
            }

            if (!int.TryParse(parts[2], out year)) {
                year = System.DateTime.Now.Year;
            }

            int parsedDay;
            if (!int.TryParse(parts[0], out parsedDay)) {
                day = Math.Min(day, System.DateTime.DaysInMonth(year, month));
            }

            return new System.DateTime(year, month, day);
        }

        private void OnPopupClosed (object sender, EventArgs e)
        {
            frmDatePicker popup = (frmDatePicker)sender;
            // Only a confirmed close rewrites the text. The flag is cleared so a later close of
            // the same form rewrites nothing.
            if (popup.saveChanges) {
                popup.saveChanges = false;
                // The text is rebuilt in the same day/month/year/weekday order the click handler
                // parses.
                this.Text = "";
                // first add days
                if (!popup.DaysEnabled) {
                    this.Text += "*/";
                } else if (popup.DaysMode == DaysSelectionMode.LAST_DAY) {
                    this.Text += "Last Day/";
                } else {
                    // Numeric fields come from the calendar value, not from popup.Day, Month or
                    // Year.
                    this.Text += (popup.cmb_Cal.Value.Day).ToString() + "/";
                }
                // now add months
                if (!popup.MonthsEnabled) {
                    this.Text += "*/";
                } else if (popup.MonthsMode == MonthsSelectionMode.ODD) {
                    this.Text += "Odd/";
                } else if (popup.MonthsMode == MonthsSelectionMode.EVEN) {
                    this.Text += "Even/";
                } else {
                    this.Text += (popup.cmb_Cal.Value.Month).ToString() + "/";
                }
                // now add years
                if (!popup.YearsEnabled) {
                    this.Text += "*/";
                } else {
                    this.Text += popup.cmb_Cal.Value.Year.ToString() + "/";
                }
                // finally add weekdays
                if (!popup.WeekDayEnabled) {
                    this.Text += "*";
                } else {
                    this.Text += popup.cmb_weekDays.Text;
                }
            }
        }
	}
}
