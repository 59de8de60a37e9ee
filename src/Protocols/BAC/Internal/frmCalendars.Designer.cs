using QuameTix.Forms.Controls;
using QuameTix.Forms.Controls.DatePicker;
using MetroFramework;
using MetroFramework.Components;
using MetroFramework.Controls;
using MetroFramework.Forms;
using System.Drawing;
using System.Windows.Forms;

namespace QuameTix.Protocols.BAC.Internal
{
    public partial class frmCalendars
    {
        protected internal System.ComponentModel.IContainer components;
        protected internal Panel p_main;
        protected internal ListBox lb_calendars;
        protected internal ListBox lb_calEntries;
        protected internal Panel p_date;
        private AdvancedDatePicker dtp_date;
        protected internal Panel p_dateRange;
        private AdvancedDatePicker dtp_dateRangeFrom;
        private AdvancedDatePicker dtp_dateRangeTo;
        protected internal Panel p_weekNDays;
        protected internal Panel p_calendar;
        protected internal Panel p_calEntry;
        private ComboBoxEx cb_weekDay;
        private ComboBoxEx cb_week;
        private ComboBoxEx cb_month;
        protected internal MetroToolTip tt_calendars;
        private CustomPanel p_calendarsEmpty;
        public NumericBoxEx nb_devInstance;
        protected internal Panel panel1;
        private MetroRadioButton rb_weekNDays;
        private MetroRadioButton rb_dateRange;
        private MetroRadioButton rb_date;
        private MetroTextBox tb_deviceName;
        private MetroButton b_removeCalendar;
        private MetroButton b_addCalendar;
        private MetroButton b_removeEntry;
        private MetroButton b_addEntry;
        private MetroButton b_cancel;
        private MetroButton b_save;
        private MetroLabel label35;
        private MetroLabel label8;
        private MetroLabel label12;
        private MetroLabel label2;
        private MetroLabel label1;
        private MetroLabel label5;
        private MetroLabel label4;
        private MetroLabel label3;
        private MetroLabel label6;
        private MetroLabel label7;
        private MetroLabel label11;
        private MetroLabel label10;
        private MetroLabel label9;
        private MetroLabel metroLabel1;
        private MetroTextBox tb_entryName;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCalendars));
            this.p_main = new Panel();
            this.label12 = new MetroLabel();
            this.panel1 = new Panel();
            this.p_calendarsEmpty = new CustomPanel();
            this.label8 = new MetroLabel();
            this.label35 = new MetroLabel();
            this.b_cancel = new MetroButton();
            this.b_save = new MetroButton();
            this.b_removeCalendar = new MetroButton();
            this.b_addCalendar = new MetroButton();
            this.p_calendar = new Panel();
            this.nb_devInstance = new NumericBoxEx();
            this.label7 = new MetroLabel();
            this.label6 = new MetroLabel();
            this.label3 = new MetroLabel();
            this.tb_deviceName = new MetroTextBox();
            this.lb_calEntries = new ListBox();
            this.p_calEntry = new Panel();
            this.metroLabel1 = new MetroLabel();
            this.label4 = new MetroLabel();
            this.tb_entryName = new MetroTextBox();
            this.p_dateRange = new Panel();
            this.label2 = new MetroLabel();
            this.label1 = new MetroLabel();
            this.dtp_dateRangeTo = new AdvancedDatePicker();
            this.dtp_dateRangeFrom = new AdvancedDatePicker();
            this.p_weekNDays = new Panel();
            this.label11 = new MetroLabel();
            this.label10 = new MetroLabel();
            this.cb_weekDay = new ComboBoxEx();
            this.cb_week = new ComboBoxEx();
            this.cb_month = new ComboBoxEx();
            this.label9 = new MetroLabel();
            this.rb_date = new MetroRadioButton();
            this.p_date = new Panel();
            this.label5 = new MetroLabel();
            this.dtp_date = new AdvancedDatePicker();
            this.rb_weekNDays = new MetroRadioButton();
            this.rb_dateRange = new MetroRadioButton();
            this.b_removeEntry = new MetroButton();
            this.b_addEntry = new MetroButton();
            this.lb_calendars = new ListBox();
            this.tt_calendars = new MetroToolTip();
            this.p_main.SuspendLayout();
            this.p_calendarsEmpty.SuspendLayout();
            this.p_calendar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devInstance)).BeginInit();
            this.p_calEntry.SuspendLayout();
            this.p_dateRange.SuspendLayout();
            this.p_weekNDays.SuspendLayout();
            this.p_date.SuspendLayout();
            this.SuspendLayout();
            // 
            // p_main
            // 
            resources.ApplyResources(this.p_main, "p_main");
            this.p_main.Controls.Add(this.label12);
            this.p_main.Controls.Add(this.panel1);
            this.p_main.Controls.Add(this.p_calendarsEmpty);
            this.p_main.Controls.Add(this.b_cancel);
            this.p_main.Controls.Add(this.b_save);
            this.p_main.Controls.Add(this.b_removeCalendar);
            this.p_main.Controls.Add(this.b_addCalendar);
            this.p_main.Controls.Add(this.p_calendar);
            this.p_main.Controls.Add(this.lb_calendars);
            this.p_main.Name = "p_main";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.FontSize = MetroLabelSize.Tall;
            this.label12.ForeColor = Color.DimGray;
            this.label12.Name = "label12";
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.LightGray;
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // p_calendarsEmpty
            // 
            this.p_calendarsEmpty.BorderColor = Color.Transparent;
            this.p_calendarsEmpty.Controls.Add(this.label8);
            this.p_calendarsEmpty.Controls.Add(this.label35);
            resources.ApplyResources(this.p_calendarsEmpty, "p_calendarsEmpty");
            this.p_calendarsEmpty.Name = "p_calendarsEmpty";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = Color.DimGray;
            this.label8.Name = "label8";
            // 
            // label35
            // 
            resources.ApplyResources(this.label35, "label35");
            this.label35.ForeColor = Color.DarkGray;
            this.label35.Name = "label35";
            // 
            // b_cancel
            // 
            resources.ApplyResources(this.b_cancel, "b_cancel");
            this.b_cancel.Name = "b_cancel";
            this.b_cancel.UseSelectable = true;
            this.b_cancel.Click += new System.EventHandler(this.b_cancel_Click);
            // 
            // b_save
            // 
            resources.ApplyResources(this.b_save, "b_save");
            this.b_save.Name = "b_save";
            this.b_save.UseSelectable = true;
            this.b_save.Click += new System.EventHandler(this.b_save_Click);
            // 
            // b_removeCalendar
            // 
            resources.ApplyResources(this.b_removeCalendar, "b_removeCalendar");
            this.b_removeCalendar.Name = "b_removeCalendar";
            this.b_removeCalendar.UseSelectable = true;
            this.b_removeCalendar.Click += new System.EventHandler(this.b_removeCalendar_Click);
            // 
            // b_addCalendar
            // 
            resources.ApplyResources(this.b_addCalendar, "b_addCalendar");
            this.b_addCalendar.Name = "b_addCalendar";
            this.b_addCalendar.UseSelectable = true;
            this.b_addCalendar.Click += new System.EventHandler(this.b_addCalendar_Click);
            // 
            // p_calendar
            // 
            this.p_calendar.Controls.Add(this.nb_devInstance);
            this.p_calendar.Controls.Add(this.label7);
            this.p_calendar.Controls.Add(this.label6);
            this.p_calendar.Controls.Add(this.label3);
            this.p_calendar.Controls.Add(this.tb_deviceName);
            this.p_calendar.Controls.Add(this.lb_calEntries);
            this.p_calendar.Controls.Add(this.p_calEntry);
            this.p_calendar.Controls.Add(this.b_removeEntry);
            this.p_calendar.Controls.Add(this.b_addEntry);
            resources.ApplyResources(this.p_calendar, "p_calendar");
            this.p_calendar.Name = "p_calendar";
            // 
            // nb_devInstance
            // 
            resources.ApplyResources(this.nb_devInstance, "nb_devInstance");
            this.nb_devInstance.Maximum = new decimal(new int[] { 4194303, 0, 0, 0 });
            this.nb_devInstance.Name = "nb_devInstance";
            this.nb_devInstance.Value = new decimal(new int[] { 2, 0, 0, 0 });
            this.nb_devInstance.Validating += new System.ComponentModel.CancelEventHandler(this.tb_calInstance_Validating);
            this.nb_devInstance.Validated += new System.EventHandler(this.nb_devInstance_Validated);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = Color.Black;
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = Color.Black;
            this.label6.Name = "label6";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = Color.Black;
            this.label3.Name = "label3";
            // 
            // tb_deviceName
            // 
            this.tb_deviceName.CustomButton.Image = ((Image)(resources.GetObject("resource.Image")));
            this.tb_deviceName.CustomButton.ImeMode = ((ImeMode)(resources.GetObject("resource.ImeMode")));
            this.tb_deviceName.CustomButton.Location = ((Point)(resources.GetObject("resource.Location")));
            this.tb_deviceName.CustomButton.Name = "";
            this.tb_deviceName.CustomButton.Size = ((Size)(resources.GetObject("resource.Size")));
            this.tb_deviceName.CustomButton.Style = MetroColorStyle.Blue;
            this.tb_deviceName.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex")));
            this.tb_deviceName.CustomButton.UseSelectable = true;
            this.tb_deviceName.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible")));
            this.tb_deviceName.ForeColor = Color.DimGray;
            this.tb_deviceName.Lines = new string[0];
            resources.ApplyResources(this.tb_deviceName, "tb_deviceName");
            this.tb_deviceName.MaxLength = 32;
            this.tb_deviceName.Name = "tb_deviceName";
            this.tb_deviceName.PasswordChar = '\0';
            this.tb_deviceName.ScrollBars = ScrollBars.None;
            this.tb_deviceName.SelectedText = "";
            this.tb_deviceName.SelectionLength = 0;
            this.tb_deviceName.SelectionStart = 0;
            this.tb_deviceName.ShortcutsEnabled = true;
            this.tb_deviceName.Style = MetroColorStyle.Teal;
            this.tb_deviceName.UseSelectable = true;
            this.tb_deviceName.WaterMarkColor = Color.FromArgb(109, 109, 109);
            this.tb_deviceName.WaterMarkFont = new Font("Segoe UI", 12F, FontStyle.Italic, GraphicsUnit.Pixel);
            this.tb_deviceName.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.tb_deviceName.Leave += new System.EventHandler(this.tb_NCName_Leave);
            this.tb_deviceName.Validating += new System.ComponentModel.CancelEventHandler(this.tb_deviceName_Validating);
            // 
            // lb_calEntries
            // 
            resources.ApplyResources(this.lb_calEntries, "lb_calEntries");
            this.lb_calEntries.FormattingEnabled = true;
            this.lb_calEntries.Name = "lb_calEntries";
            this.lb_calEntries.SelectedIndexChanged += new System.EventHandler(this.lb_calEntries_SelectedIndexChanged);
            // 
            // p_calEntry
            // 
            this.p_calEntry.Controls.Add(this.metroLabel1);
            this.p_calEntry.Controls.Add(this.label4);
            this.p_calEntry.Controls.Add(this.tb_entryName);
            this.p_calEntry.Controls.Add(this.p_dateRange);
            this.p_calEntry.Controls.Add(this.p_weekNDays);
            this.p_calEntry.Controls.Add(this.rb_date);
            this.p_calEntry.Controls.Add(this.p_date);
            this.p_calEntry.Controls.Add(this.rb_weekNDays);
            this.p_calEntry.Controls.Add(this.rb_dateRange);
            resources.ApplyResources(this.p_calEntry, "p_calEntry");
            this.p_calEntry.Name = "p_calEntry";
            // 
            // metroLabel1
            // 
            resources.ApplyResources(this.metroLabel1, "metroLabel1");
            this.metroLabel1.ForeColor = Color.Black;
            this.metroLabel1.Name = "metroLabel1";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = Color.Black;
            this.label4.Name = "label4";
            // 
            // tb_entryName
            // 
            this.tb_entryName.CustomButton.Image = ((Image)(resources.GetObject("resource.Image1")));
            this.tb_entryName.CustomButton.ImeMode = ((ImeMode)(resources.GetObject("resource.ImeMode1")));
            this.tb_entryName.CustomButton.Location = ((Point)(resources.GetObject("resource.Location1")));
            this.tb_entryName.CustomButton.Name = "";
            this.tb_entryName.CustomButton.Size = ((Size)(resources.GetObject("resource.Size1")));
            this.tb_entryName.CustomButton.Style = MetroColorStyle.Blue;
            this.tb_entryName.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex1")));
            this.tb_entryName.CustomButton.UseSelectable = true;
            this.tb_entryName.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible1")));
            this.tb_entryName.ForeColor = Color.DimGray;
            this.tb_entryName.Lines = new string[0];
            resources.ApplyResources(this.tb_entryName, "tb_entryName");
            this.tb_entryName.MaxLength = 32;
            this.tb_entryName.Name = "tb_entryName";
            this.tb_entryName.PasswordChar = '\0';
            this.tb_entryName.ScrollBars = ScrollBars.None;
            this.tb_entryName.SelectedText = "";
            this.tb_entryName.SelectionLength = 0;
            this.tb_entryName.SelectionStart = 0;
            this.tb_entryName.ShortcutsEnabled = true;
            this.tb_entryName.Style = MetroColorStyle.Teal;
            this.tb_entryName.UseSelectable = true;
            this.tb_entryName.WaterMarkColor = Color.FromArgb(109, 109, 109);
            this.tb_entryName.WaterMarkFont = new Font("Segoe UI", 12F, FontStyle.Italic, GraphicsUnit.Pixel);
            this.tb_entryName.TextChanged += new System.EventHandler(this.TextChangedEntry);
            this.tb_entryName.Leave += new System.EventHandler(this.tb_entryName_Leave);
            // 
            // p_dateRange
            // 
            this.p_dateRange.Controls.Add(this.label2);
            this.p_dateRange.Controls.Add(this.label1);
            this.p_dateRange.Controls.Add(this.dtp_dateRangeTo);
            this.p_dateRange.Controls.Add(this.dtp_dateRangeFrom);
            resources.ApplyResources(this.p_dateRange, "p_dateRange");
            this.p_dateRange.Name = "p_dateRange";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = Color.Black;
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = Color.Black;
            this.label1.Name = "label1";
            // 
            // dtp_dateRangeTo
            // 
            this.dtp_dateRangeTo.AllowCheckboxes = false;
            resources.ApplyResources(this.dtp_dateRangeTo, "dtp_dateRangeTo");
            this.dtp_dateRangeTo.HeaderColor = Color.Empty;
            this.dtp_dateRangeTo.Name = "dtp_dateRangeTo";
            this.dtp_dateRangeTo.ReadOnly = true;
            this.dtp_dateRangeTo.TextChanged += new System.EventHandler(this.TextChangedEntry);
            // 
            // dtp_dateRangeFrom
            // 
            this.dtp_dateRangeFrom.AllowCheckboxes = false;
            resources.ApplyResources(this.dtp_dateRangeFrom, "dtp_dateRangeFrom");
            this.dtp_dateRangeFrom.HeaderColor = Color.Empty;
            this.dtp_dateRangeFrom.Name = "dtp_dateRangeFrom";
            this.dtp_dateRangeFrom.ReadOnly = true;
            this.dtp_dateRangeFrom.TextChanged += new System.EventHandler(this.TextChangedEntry);
            // 
            // p_weekNDays
            // 
            this.p_weekNDays.Controls.Add(this.label11);
            this.p_weekNDays.Controls.Add(this.label10);
            this.p_weekNDays.Controls.Add(this.cb_weekDay);
            this.p_weekNDays.Controls.Add(this.cb_week);
            this.p_weekNDays.Controls.Add(this.cb_month);
            this.p_weekNDays.Controls.Add(this.label9);
            resources.ApplyResources(this.p_weekNDays, "p_weekNDays");
            this.p_weekNDays.Name = "p_weekNDays";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.ForeColor = Color.Black;
            this.label11.Name = "label11";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.ForeColor = Color.Black;
            this.label10.Name = "label10";
            // 
            // cb_weekDay
            // 
            this.cb_weekDay.DrawMode = DrawMode.OwnerDrawFixed;
            this.cb_weekDay.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cb_weekDay, "cb_weekDay");
            this.cb_weekDay.FormattingEnabled = true;
            this.cb_weekDay.Name = "cb_weekDay";
            this.cb_weekDay.TextChanged += new System.EventHandler(this.TextChangedEntry);
            // 
            // cb_week
            // 
            this.cb_week.DrawMode = DrawMode.OwnerDrawFixed;
            this.cb_week.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cb_week, "cb_week");
            this.cb_week.FormattingEnabled = true;
            this.cb_week.Items.AddRange(new object[] {
            resources.GetString("cb_week.Items"),
            resources.GetString("cb_week.Items1"),
            resources.GetString("cb_week.Items2"),
            resources.GetString("cb_week.Items3"),
            resources.GetString("cb_week.Items4"),
            resources.GetString("cb_week.Items5")});
            this.cb_week.Name = "cb_week";
            this.cb_week.SelectedIndexChanged += new System.EventHandler(this.cb_week_SelectedIndexChanged);
            this.cb_week.TextChanged += new System.EventHandler(this.TextChangedEntry);
            // 
            // cb_month
            // 
            this.cb_month.DrawMode = DrawMode.OwnerDrawFixed;
            this.cb_month.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cb_month, "cb_month");
            this.cb_month.FormattingEnabled = true;
            this.cb_month.Name = "cb_month";
            this.cb_month.TextChanged += new System.EventHandler(this.TextChangedEntry);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.ForeColor = Color.Black;
            this.label9.Name = "label9";
            // 
            // rb_date
            // 
            resources.ApplyResources(this.rb_date, "rb_date");
            this.rb_date.ForeColor = Color.Black;
            this.rb_date.Name = "rb_date";
            this.rb_date.UseSelectable = true;
            this.rb_date.CheckedChanged += new System.EventHandler(this.CalEntryTypeChanged);
            // 
            // p_date
            // 
            this.p_date.Controls.Add(this.label5);
            this.p_date.Controls.Add(this.dtp_date);
            resources.ApplyResources(this.p_date, "p_date");
            this.p_date.Name = "p_date";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = Color.Black;
            this.label5.Name = "label5";
            // 
            // dtp_date
            // 
            this.dtp_date.AllowCheckboxes = true;
            resources.ApplyResources(this.dtp_date, "dtp_date");
            this.dtp_date.HeaderColor = Color.Empty;
            this.dtp_date.Name = "dtp_date";
            this.dtp_date.ReadOnly = true;
            this.dtp_date.TextChanged += new System.EventHandler(this.TextChangedEntry);
            // 
            // rb_weekNDays
            // 
            resources.ApplyResources(this.rb_weekNDays, "rb_weekNDays");
            this.rb_weekNDays.ForeColor = Color.Black;
            this.rb_weekNDays.Name = "rb_weekNDays";
            this.rb_weekNDays.UseSelectable = true;
            this.rb_weekNDays.CheckedChanged += new System.EventHandler(this.CalEntryTypeChanged);
            // 
            // rb_dateRange
            // 
            resources.ApplyResources(this.rb_dateRange, "rb_dateRange");
            this.rb_dateRange.ForeColor = Color.Black;
            this.rb_dateRange.Name = "rb_dateRange";
            this.rb_dateRange.UseSelectable = true;
            this.rb_dateRange.CheckedChanged += new System.EventHandler(this.CalEntryTypeChanged);
            // 
            // b_removeEntry
            // 
            resources.ApplyResources(this.b_removeEntry, "b_removeEntry");
            this.b_removeEntry.Name = "b_removeEntry";
            this.b_removeEntry.UseSelectable = true;
            this.b_removeEntry.Click += new System.EventHandler(this.b_removeEntry_Click);
            // 
            // b_addEntry
            // 
            resources.ApplyResources(this.b_addEntry, "b_addEntry");
            this.b_addEntry.Name = "b_addEntry";
            this.b_addEntry.UseSelectable = true;
            this.b_addEntry.Click += new System.EventHandler(this.b_addEntry_Click);
            // 
            // lb_calendars
            // 
            resources.ApplyResources(this.lb_calendars, "lb_calendars");
            this.lb_calendars.FormattingEnabled = true;
            this.lb_calendars.Name = "lb_calendars";
            this.lb_calendars.SelectedIndexChanged += new System.EventHandler(this.lb_calendars_SelectedIndexChanged);
            // 
            // tt_calendars
            // 
            this.tt_calendars.StyleManager = null;
            // 
            // frmCalendars
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.p_main);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCalendars";
            this.Resizable = false;
            this.ShadowType = MetroFormShadowType.AeroShadow;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.frmCalendars_Load);
            this.KeyDown += new KeyEventHandler(this.frmCalendars_KeyDown);
            this.p_main.ResumeLayout(false);
            this.p_main.PerformLayout();
            this.p_calendarsEmpty.ResumeLayout(false);
            this.p_calendarsEmpty.PerformLayout();
            this.p_calendar.ResumeLayout(false);
            this.p_calendar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devInstance)).EndInit();
            this.p_calEntry.ResumeLayout(false);
            this.p_calEntry.PerformLayout();
            this.p_dateRange.ResumeLayout(false);
            this.p_dateRange.PerformLayout();
            this.p_weekNDays.ResumeLayout(false);
            this.p_weekNDays.PerformLayout();
            this.p_date.ResumeLayout(false);
            this.p_date.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
