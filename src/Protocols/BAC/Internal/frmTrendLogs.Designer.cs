namespace QuameTix.Protocols.BAC.Internal
{
    partial class frmTrendLogs : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        protected internal System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTrendLogs));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.p_main = new System.Windows.Forms.Panel();
            this.b_cancel = new MetroFramework.Controls.MetroButton();
            this.b_save = new MetroFramework.Controls.MetroButton();
            this.label8 = new MetroFramework.Controls.MetroLabel();
            this.b_removeTrendLog = new MetroFramework.Controls.MetroButton();
            this.b_addTrendLog = new MetroFramework.Controls.MetroButton();
            this.p_trendLog = new System.Windows.Forms.Panel();
            this.l_datetime = new MetroFramework.Controls.MetroLabel();
            this.lGenConfig = new MetroFramework.Controls.MetroLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.nb_COVIncrement = new QuameTix.NumericBoxEx();
            this.lCOV = new MetroFramework.Controls.MetroLabel();
            this.p_validTimeRange = new System.Windows.Forms.Panel();
            this.lStop = new MetroFramework.Controls.MetroLabel();
            this.dtp_stopTime = new System.Windows.Forms.DateTimePicker();
            this.lStart = new MetroFramework.Controls.MetroLabel();
            this.dtp_startTime = new System.Windows.Forms.DateTimePicker();
            this.rb_trendLogRange = new MetroFramework.Controls.MetroRadioButton();
            this.rb_trendLogAlways = new MetroFramework.Controls.MetroRadioButton();
            this.lValidTimeRange = new MetroFramework.Controls.MetroLabel();
            this.lSec = new MetroFramework.Controls.MetroLabel();
            this.b_deleteObject = new MetroFramework.Controls.MetroButton();
            this.b_addObjects = new MetroFramework.Controls.MetroButton();
            this.cb_trendLogStopFull = new MetroFramework.Controls.MetroCheckBox();
            this.nb_trendLogInterval = new QuameTix.NumericBoxEx();
            this.lInterval = new MetroFramework.Controls.MetroLabel();
            this.lSelObjects = new MetroFramework.Controls.MetroLabel();
            this.dgv_BACObjects = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cb_trendLogEnabled = new MetroFramework.Controls.MetroCheckBox();
            this.label1 = new MetroFramework.Controls.MetroLabel();
            this.cb_trendMode = new QuameTix.ComboBoxEx();
            this.nb_trendLogInstance = new QuameTix.NumericBoxEx();
            this.lInstsance = new MetroFramework.Controls.MetroLabel();
            this.lname = new MetroFramework.Controls.MetroLabel();
            this.tb_trendLogName = new MetroFramework.Controls.MetroTextBox();
            this.lb_trendLogs = new System.Windows.Forms.ListBox();
            this.p_TrendLogEmpty = new QuameTix.CustomPanel();
            this.label35 = new MetroFramework.Controls.MetroLabel();
            this.tt_trendLogs = new MetroFramework.Components.MetroToolTip();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.p_main.SuspendLayout();
            this.p_trendLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_COVIncrement)).BeginInit();
            this.p_validTimeRange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_trendLogInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_BACObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_trendLogInstance)).BeginInit();
            this.p_TrendLogEmpty.SuspendLayout();
            this.SuspendLayout();
            // 
            // p_main
            // 
            resources.ApplyResources(this.p_main, "p_main");
            this.p_main.Controls.Add(this.b_cancel);
            this.p_main.Controls.Add(this.b_save);
            this.p_main.Controls.Add(this.label8);
            this.p_main.Controls.Add(this.b_removeTrendLog);
            this.p_main.Controls.Add(this.b_addTrendLog);
            this.p_main.Controls.Add(this.p_trendLog);
            this.p_main.Controls.Add(this.lb_trendLogs);
            this.p_main.Controls.Add(this.p_TrendLogEmpty);
            this.p_main.Name = "p_main";
            this.tt_trendLogs.SetToolTip(this.p_main, resources.GetString("p_main.ToolTip"));
            // 
            // b_cancel
            // 
            resources.ApplyResources(this.b_cancel, "b_cancel");
            this.b_cancel.Name = "b_cancel";
            this.tt_trendLogs.SetToolTip(this.b_cancel, resources.GetString("b_cancel.ToolTip"));
            this.b_cancel.UseSelectable = true;
            this.b_cancel.Click += new System.EventHandler(this.b_cancel_Click);
            // 
            // b_save
            // 
            resources.ApplyResources(this.b_save, "b_save");
            this.b_save.Name = "b_save";
            this.tt_trendLogs.SetToolTip(this.b_save, resources.GetString("b_save.ToolTip"));
            this.b_save.UseSelectable = true;
            this.b_save.Click += new System.EventHandler(this.b_save_Click);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label8.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Name = "label8";
            this.tt_trendLogs.SetToolTip(this.label8, resources.GetString("label8.ToolTip"));
            // 
            // b_removeTrendLog
            // 
            resources.ApplyResources(this.b_removeTrendLog, "b_removeTrendLog");
            this.b_removeTrendLog.Name = "b_removeTrendLog";
            this.tt_trendLogs.SetToolTip(this.b_removeTrendLog, resources.GetString("b_removeTrendLog.ToolTip"));
            this.b_removeTrendLog.UseSelectable = true;
            this.b_removeTrendLog.Click += new System.EventHandler(this.b_removeTrendLog_Click);
            // 
            // b_addTrendLog
            // 
            resources.ApplyResources(this.b_addTrendLog, "b_addTrendLog");
            this.b_addTrendLog.Name = "b_addTrendLog";
            this.tt_trendLogs.SetToolTip(this.b_addTrendLog, resources.GetString("b_addTrendLog.ToolTip"));
            this.b_addTrendLog.UseSelectable = true;
            this.b_addTrendLog.Click += new System.EventHandler(this.b_addTrendLog_Click);
            // 
            // p_trendLog
            // 
            resources.ApplyResources(this.p_trendLog, "p_trendLog");
            this.p_trendLog.Controls.Add(this.l_datetime);
            this.p_trendLog.Controls.Add(this.lGenConfig);
            this.p_trendLog.Controls.Add(this.panel2);
            this.p_trendLog.Controls.Add(this.panel1);
            this.p_trendLog.Controls.Add(this.nb_COVIncrement);
            this.p_trendLog.Controls.Add(this.lCOV);
            this.p_trendLog.Controls.Add(this.p_validTimeRange);
            this.p_trendLog.Controls.Add(this.rb_trendLogRange);
            this.p_trendLog.Controls.Add(this.rb_trendLogAlways);
            this.p_trendLog.Controls.Add(this.lValidTimeRange);
            this.p_trendLog.Controls.Add(this.lSec);
            this.p_trendLog.Controls.Add(this.b_deleteObject);
            this.p_trendLog.Controls.Add(this.b_addObjects);
            this.p_trendLog.Controls.Add(this.cb_trendLogStopFull);
            this.p_trendLog.Controls.Add(this.nb_trendLogInterval);
            this.p_trendLog.Controls.Add(this.lInterval);
            this.p_trendLog.Controls.Add(this.lSelObjects);
            this.p_trendLog.Controls.Add(this.dgv_BACObjects);
            this.p_trendLog.Controls.Add(this.cb_trendLogEnabled);
            this.p_trendLog.Controls.Add(this.label1);
            this.p_trendLog.Controls.Add(this.cb_trendMode);
            this.p_trendLog.Controls.Add(this.nb_trendLogInstance);
            this.p_trendLog.Controls.Add(this.lInstsance);
            this.p_trendLog.Controls.Add(this.lname);
            this.p_trendLog.Controls.Add(this.tb_trendLogName);
            this.p_trendLog.Name = "p_trendLog";
            this.tt_trendLogs.SetToolTip(this.p_trendLog, resources.GetString("p_trendLog.ToolTip"));
            // 
            // l_datetime
            // 
            resources.ApplyResources(this.l_datetime, "l_datetime");
            this.l_datetime.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.l_datetime.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_datetime.ForeColor = System.Drawing.Color.DimGray;
            this.l_datetime.Name = "l_datetime";
            this.tt_trendLogs.SetToolTip(this.l_datetime, resources.GetString("l_datetime.ToolTip"));
            // 
            // lGenConfig
            // 
            resources.ApplyResources(this.lGenConfig, "lGenConfig");
            this.lGenConfig.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.lGenConfig.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.lGenConfig.ForeColor = System.Drawing.Color.DimGray;
            this.lGenConfig.Name = "lGenConfig";
            this.tt_trendLogs.SetToolTip(this.lGenConfig, resources.GetString("lGenConfig.ToolTip"));
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.Color.LightGray;
            this.panel2.Name = "panel2";
            this.tt_trendLogs.SetToolTip(this.panel2, resources.GetString("panel2.ToolTip"));
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.LightGray;
            this.panel1.Name = "panel1";
            this.tt_trendLogs.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // nb_COVIncrement
            // 
            resources.ApplyResources(this.nb_COVIncrement, "nb_COVIncrement");
            this.nb_COVIncrement.DecimalPlaces = 2;
            this.nb_COVIncrement.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nb_COVIncrement.Name = "nb_COVIncrement";
            this.tt_trendLogs.SetToolTip(this.nb_COVIncrement, resources.GetString("nb_COVIncrement.ToolTip"));
            this.nb_COVIncrement.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nb_COVIncrement.Validated += new System.EventHandler(this.TextBoxChanged);
            // 
            // lCOV
            // 
            resources.ApplyResources(this.lCOV, "lCOV");
            this.lCOV.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.lCOV.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.lCOV.ForeColor = System.Drawing.Color.Black;
            this.lCOV.Name = "lCOV";
            this.tt_trendLogs.SetToolTip(this.lCOV, resources.GetString("lCOV.ToolTip"));
            // 
            // p_validTimeRange
            // 
            resources.ApplyResources(this.p_validTimeRange, "p_validTimeRange");
            this.p_validTimeRange.Controls.Add(this.lStop);
            this.p_validTimeRange.Controls.Add(this.dtp_stopTime);
            this.p_validTimeRange.Controls.Add(this.lStart);
            this.p_validTimeRange.Controls.Add(this.dtp_startTime);
            this.p_validTimeRange.Name = "p_validTimeRange";
            this.tt_trendLogs.SetToolTip(this.p_validTimeRange, resources.GetString("p_validTimeRange.ToolTip"));
            // 
            // lStop
            // 
            resources.ApplyResources(this.lStop, "lStop");
            this.lStop.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.lStop.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.lStop.ForeColor = System.Drawing.Color.Black;
            this.lStop.Name = "lStop";
            this.tt_trendLogs.SetToolTip(this.lStop, resources.GetString("lStop.ToolTip"));
            // 
            // dtp_stopTime
            // 
            resources.ApplyResources(this.dtp_stopTime, "dtp_stopTime");
            this.dtp_stopTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtp_stopTime.Name = "dtp_stopTime";
            this.tt_trendLogs.SetToolTip(this.dtp_stopTime, resources.GetString("dtp_stopTime.ToolTip"));
            this.dtp_stopTime.ValueChanged += new System.EventHandler(this.dtp_stopTime_ValueChanged);
            this.dtp_stopTime.Validating += new System.ComponentModel.CancelEventHandler(this.dtp_startTime_Validating);
            // 
            // lStart
            // 
            resources.ApplyResources(this.lStart, "lStart");
            this.lStart.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.lStart.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.lStart.ForeColor = System.Drawing.Color.Black;
            this.lStart.Name = "lStart";
            this.tt_trendLogs.SetToolTip(this.lStart, resources.GetString("lStart.ToolTip"));
            // 
            // dtp_startTime
            // 
            resources.ApplyResources(this.dtp_startTime, "dtp_startTime");
            this.dtp_startTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtp_startTime.Name = "dtp_startTime";
            this.tt_trendLogs.SetToolTip(this.dtp_startTime, resources.GetString("dtp_startTime.ToolTip"));
            this.dtp_startTime.ValueChanged += new System.EventHandler(this.dtp_startTime_ValueChanged);
            this.dtp_startTime.Validating += new System.ComponentModel.CancelEventHandler(this.dtp_startTime_Validating);
            // 
            // rb_trendLogRange
            // 
            resources.ApplyResources(this.rb_trendLogRange, "rb_trendLogRange");
            this.rb_trendLogRange.ForeColor = System.Drawing.Color.Black;
            this.rb_trendLogRange.Name = "rb_trendLogRange";
            this.tt_trendLogs.SetToolTip(this.rb_trendLogRange, resources.GetString("rb_trendLogRange.ToolTip"));
            this.rb_trendLogRange.UseSelectable = true;
            // 
            // rb_trendLogAlways
            // 
            resources.ApplyResources(this.rb_trendLogAlways, "rb_trendLogAlways");
            this.rb_trendLogAlways.Checked = true;
            this.rb_trendLogAlways.ForeColor = System.Drawing.Color.Black;
            this.rb_trendLogAlways.Name = "rb_trendLogAlways";
            this.rb_trendLogAlways.TabStop = true;
            this.tt_trendLogs.SetToolTip(this.rb_trendLogAlways, resources.GetString("rb_trendLogAlways.ToolTip"));
            this.rb_trendLogAlways.UseSelectable = true;
            this.rb_trendLogAlways.CheckedChanged += new System.EventHandler(this.rb_trendLogAlways_CheckedChanged);
            // 
            // lValidTimeRange
            // 
            resources.ApplyResources(this.lValidTimeRange, "lValidTimeRange");
            this.lValidTimeRange.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.lValidTimeRange.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.lValidTimeRange.ForeColor = System.Drawing.Color.Black;
            this.lValidTimeRange.Name = "lValidTimeRange";
            this.tt_trendLogs.SetToolTip(this.lValidTimeRange, resources.GetString("lValidTimeRange.ToolTip"));
            // 
            // lSec
            // 
            resources.ApplyResources(this.lSec, "lSec");
            this.lSec.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.lSec.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.lSec.ForeColor = System.Drawing.Color.Black;
            this.lSec.Name = "lSec";
            this.tt_trendLogs.SetToolTip(this.lSec, resources.GetString("lSec.ToolTip"));
            // 
            // b_deleteObject
            // 
            resources.ApplyResources(this.b_deleteObject, "b_deleteObject");
            this.b_deleteObject.Name = "b_deleteObject";
            this.tt_trendLogs.SetToolTip(this.b_deleteObject, resources.GetString("b_deleteObject.ToolTip"));
            this.b_deleteObject.UseSelectable = true;
            this.b_deleteObject.Click += new System.EventHandler(this.b_deleteObject_Click);
            // 
            // b_addObjects
            // 
            resources.ApplyResources(this.b_addObjects, "b_addObjects");
            this.b_addObjects.Name = "b_addObjects";
            this.tt_trendLogs.SetToolTip(this.b_addObjects, resources.GetString("b_addObjects.ToolTip"));
            this.b_addObjects.UseSelectable = true;
            this.b_addObjects.Click += new System.EventHandler(this.b_addObjects_Click);
            // 
            // cb_trendLogStopFull
            // 
            resources.ApplyResources(this.cb_trendLogStopFull, "cb_trendLogStopFull");
            this.cb_trendLogStopFull.Name = "cb_trendLogStopFull";
            this.cb_trendLogStopFull.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_trendLogs.SetToolTip(this.cb_trendLogStopFull, resources.GetString("cb_trendLogStopFull.ToolTip"));
            this.cb_trendLogStopFull.UseSelectable = true;
            this.cb_trendLogStopFull.CheckedChanged += new System.EventHandler(this.TextBoxChanged);
            // 
            // nb_trendLogInterval
            // 
            resources.ApplyResources(this.nb_trendLogInterval, "nb_trendLogInterval");
            this.nb_trendLogInterval.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nb_trendLogInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nb_trendLogInterval.Name = "nb_trendLogInterval";
            this.tt_trendLogs.SetToolTip(this.nb_trendLogInterval, resources.GetString("nb_trendLogInterval.ToolTip"));
            this.nb_trendLogInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nb_trendLogInterval.Validated += new System.EventHandler(this.TextBoxChanged);
            // 
            // lInterval
            // 
            resources.ApplyResources(this.lInterval, "lInterval");
            this.lInterval.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.lInterval.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.lInterval.ForeColor = System.Drawing.Color.Black;
            this.lInterval.Name = "lInterval";
            this.tt_trendLogs.SetToolTip(this.lInterval, resources.GetString("lInterval.ToolTip"));
            // 
            // lSelObjects
            // 
            resources.ApplyResources(this.lSelObjects, "lSelObjects");
            this.lSelObjects.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.lSelObjects.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.lSelObjects.ForeColor = System.Drawing.Color.Black;
            this.lSelObjects.Name = "lSelObjects";
            this.tt_trendLogs.SetToolTip(this.lSelObjects, resources.GetString("lSelObjects.ToolTip"));
            // 
            // dgv_BACObjects
            // 
            resources.ApplyResources(this.dgv_BACObjects, "dgv_BACObjects");
            this.dgv_BACObjects.AllowUserToAddRows = false;
            this.dgv_BACObjects.AllowUserToDeleteRows = false;
            this.dgv_BACObjects.AllowUserToResizeRows = false;
            this.dgv_BACObjects.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgv_BACObjects.BackgroundColor = System.Drawing.Color.White;
            this.dgv_BACObjects.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgv_BACObjects.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgv_BACObjects.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_BACObjects.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3,
            this.Column1});
            this.dgv_BACObjects.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgv_BACObjects.EnableHeadersVisualStyles = false;
            this.dgv_BACObjects.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgv_BACObjects.Name = "dgv_BACObjects";
            this.dgv_BACObjects.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_BACObjects.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_BACObjects.RowHeadersVisible = false;
            this.dgv_BACObjects.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgv_BACObjects.RowTemplate.Height = 25;
            this.dgv_BACObjects.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.tt_trendLogs.SetToolTip(this.dgv_BACObjects, resources.GetString("dgv_BACObjects.ToolTip"));
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // Column1
            // 
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // cb_trendLogEnabled
            // 
            resources.ApplyResources(this.cb_trendLogEnabled, "cb_trendLogEnabled");
            this.cb_trendLogEnabled.Name = "cb_trendLogEnabled";
            this.cb_trendLogEnabled.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_trendLogs.SetToolTip(this.cb_trendLogEnabled, resources.GetString("cb_trendLogEnabled.ToolTip"));
            this.cb_trendLogEnabled.UseSelectable = true;
            this.cb_trendLogEnabled.CheckedChanged += new System.EventHandler(this.TextBoxChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label1.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            this.tt_trendLogs.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // cb_trendMode
            // 
            resources.ApplyResources(this.cb_trendMode, "cb_trendMode");
            this.cb_trendMode.BackColor = System.Drawing.SystemColors.Window;
            this.cb_trendMode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_trendMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_trendMode.DropDownWidth = 181;
            this.cb_trendMode.FormattingEnabled = true;
            this.cb_trendMode.Items.AddRange(new object[] {
            resources.GetString("cb_trendMode.Items"),
            resources.GetString("cb_trendMode.Items1"),
            resources.GetString("cb_trendMode.Items2")});
            this.cb_trendMode.Name = "cb_trendMode";
            this.tt_trendLogs.SetToolTip(this.cb_trendMode, resources.GetString("cb_trendMode.ToolTip"));
            this.cb_trendMode.SelectedIndexChanged += new System.EventHandler(this.cb_trendMode_SelectedIndexChanged);
            this.cb_trendMode.Validating += new System.ComponentModel.CancelEventHandler(this.cb_trendMode_Validating);
            // 
            // nb_trendLogInstance
            // 
            resources.ApplyResources(this.nb_trendLogInstance, "nb_trendLogInstance");
            this.nb_trendLogInstance.Maximum = new decimal(new int[] {
            4194303,
            0,
            0,
            0});
            this.nb_trendLogInstance.Name = "nb_trendLogInstance";
            this.tt_trendLogs.SetToolTip(this.nb_trendLogInstance, resources.GetString("nb_trendLogInstance.ToolTip"));
            this.nb_trendLogInstance.Validating += new System.ComponentModel.CancelEventHandler(this.nb_trendLogInstance_Validating);
            this.nb_trendLogInstance.Validated += new System.EventHandler(this.nb_trendLogInstance_Validated);
            // 
            // lInstsance
            // 
            resources.ApplyResources(this.lInstsance, "lInstsance");
            this.lInstsance.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.lInstsance.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.lInstsance.ForeColor = System.Drawing.Color.Black;
            this.lInstsance.Name = "lInstsance";
            this.tt_trendLogs.SetToolTip(this.lInstsance, resources.GetString("lInstsance.ToolTip"));
            // 
            // lname
            // 
            resources.ApplyResources(this.lname, "lname");
            this.lname.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.lname.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.lname.ForeColor = System.Drawing.Color.Black;
            this.lname.Name = "lname";
            this.tt_trendLogs.SetToolTip(this.lname, resources.GetString("lname.ToolTip"));
            // 
            // tb_trendLogName
            // 
            resources.ApplyResources(this.tb_trendLogName, "tb_trendLogName");
            // 
            // 
            // 
            this.tb_trendLogName.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription");
            this.tb_trendLogName.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName");
            this.tb_trendLogName.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor")));
            this.tb_trendLogName.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize")));
            this.tb_trendLogName.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode")));
            this.tb_trendLogName.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage")));
            this.tb_trendLogName.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout")));
            this.tb_trendLogName.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock")));
            this.tb_trendLogName.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle")));
            this.tb_trendLogName.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font")));
            this.tb_trendLogName.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            this.tb_trendLogName.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign")));
            this.tb_trendLogName.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex")));
            this.tb_trendLogName.CustomButton.ImageKey = resources.GetString("resource.ImageKey");
            this.tb_trendLogName.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode")));
            this.tb_trendLogName.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location")));
            this.tb_trendLogName.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize")));
            this.tb_trendLogName.CustomButton.Name = "";
            this.tb_trendLogName.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft")));
            this.tb_trendLogName.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size")));
            this.tb_trendLogName.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_trendLogName.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex")));
            this.tb_trendLogName.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign")));
            this.tb_trendLogName.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation")));
            this.tb_trendLogName.CustomButton.UseSelectable = true;
            this.tb_trendLogName.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible")));
            this.tb_trendLogName.ForeColor = System.Drawing.Color.DimGray;
            this.tb_trendLogName.Lines = new string[0];
            this.tb_trendLogName.MaxLength = 32;
            this.tb_trendLogName.Name = "tb_trendLogName";
            this.tb_trendLogName.PasswordChar = '\0';
            this.tb_trendLogName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_trendLogName.SelectedText = "";
            this.tb_trendLogName.SelectionLength = 0;
            this.tb_trendLogName.SelectionStart = 0;
            this.tb_trendLogName.ShortcutsEnabled = true;
            this.tb_trendLogName.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_trendLogs.SetToolTip(this.tb_trendLogName, resources.GetString("tb_trendLogName.ToolTip"));
            this.tb_trendLogName.UseSelectable = true;
            this.tb_trendLogName.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_trendLogName.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_trendLogName.TextChanged += new System.EventHandler(this.TextBoxChanged);
            this.tb_trendLogName.Leave += new System.EventHandler(this.tb_trendLogName_Leave);
            this.tb_trendLogName.Validating += new System.ComponentModel.CancelEventHandler(this.tb_trendLogName_Validating);
            // 
            // lb_trendLogs
            // 
            resources.ApplyResources(this.lb_trendLogs, "lb_trendLogs");
            this.lb_trendLogs.FormattingEnabled = true;
            this.lb_trendLogs.Name = "lb_trendLogs";
            this.tt_trendLogs.SetToolTip(this.lb_trendLogs, resources.GetString("lb_trendLogs.ToolTip"));
            this.lb_trendLogs.SelectedIndexChanged += new System.EventHandler(this.lb_trendLogs_SelectedIndexChanged);
            // 
            // p_TrendLogEmpty
            // 
            resources.ApplyResources(this.p_TrendLogEmpty, "p_TrendLogEmpty");
            this.p_TrendLogEmpty.BorderColor = System.Drawing.Color.Transparent;
            this.p_TrendLogEmpty.Controls.Add(this.label35);
            this.p_TrendLogEmpty.Name = "p_TrendLogEmpty";
            this.tt_trendLogs.SetToolTip(this.p_TrendLogEmpty, resources.GetString("p_TrendLogEmpty.ToolTip"));
            // 
            // label35
            // 
            resources.ApplyResources(this.label35, "label35");
            this.label35.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label35.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label35.ForeColor = System.Drawing.Color.DarkGray;
            this.label35.Name = "label35";
            this.tt_trendLogs.SetToolTip(this.label35, resources.GetString("label35.ToolTip"));
            // 
            // tt_trendLogs
            // 
            this.tt_trendLogs.StyleManager = null;
            // 
            // dataGridViewTextBoxColumn4
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // frmTrendLogs
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ControlBox = false;
            this.Controls.Add(this.p_main);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTrendLogs";
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.tt_trendLogs.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.frmCalendars_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmTrendLogs_KeyDown);
            this.p_main.ResumeLayout(false);
            this.p_main.PerformLayout();
            this.p_trendLog.ResumeLayout(false);
            this.p_trendLog.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_COVIncrement)).EndInit();
            this.p_validTimeRange.ResumeLayout(false);
            this.p_validTimeRange.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_trendLogInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_BACObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_trendLogInstance)).EndInit();
            this.p_TrendLogEmpty.ResumeLayout(false);
            this.p_TrendLogEmpty.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        protected internal System.Windows.Forms.Panel p_main;
        protected internal System.Windows.Forms.ListBox lb_trendLogs;
        private MetroFramework.Controls.MetroTextBox tb_trendLogName;
        protected internal System.Windows.Forms.Panel p_trendLog;
        protected internal MetroFramework.Components.MetroToolTip tt_trendLogs;
        private MetroFramework.Controls.MetroButton b_removeTrendLog;
        private MetroFramework.Controls.MetroButton b_addTrendLog;
        private MetroFramework.Controls.MetroButton b_cancel;
        private MetroFramework.Controls.MetroButton b_save;
        private NumericBoxEx nb_trendLogInstance;
        public ComboBoxEx cb_trendMode;
        private MetroFramework.Controls.MetroCheckBox cb_trendLogEnabled;
        private MetroFramework.Controls.MetroCheckBox cb_trendLogStopFull;
        private MetroFramework.Controls.MetroLabel lGenConfig;
        private MetroFramework.Controls.MetroButton b_deleteObject;
        private MetroFramework.Controls.MetroButton b_addObjects;
        protected internal System.Windows.Forms.DateTimePicker dtp_startTime;
        public System.Windows.Forms.DataGridView dgv_BACObjects;
        protected internal System.Windows.Forms.DateTimePicker dtp_stopTime;
        private NumericBoxEx nb_trendLogInterval;
        protected internal System.Windows.Forms.Panel p_validTimeRange;
        private NumericBoxEx nb_COVIncrement;
        private CustomPanel p_TrendLogEmpty;
        private MetroFramework.Controls.MetroRadioButton rb_trendLogRange;
        private MetroFramework.Controls.MetroRadioButton rb_trendLogAlways;
        private MetroFramework.Controls.MetroLabel l_datetime;
        private MetroFramework.Controls.MetroLabel label35;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private MetroFramework.Controls.MetroLabel lname;
        private MetroFramework.Controls.MetroLabel label8;
        private MetroFramework.Controls.MetroLabel lInstsance;
        protected internal System.Windows.Forms.Panel panel2;
        protected internal System.Windows.Forms.Panel panel1;
        private MetroFramework.Controls.MetroLabel label1;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private MetroFramework.Controls.MetroLabel lStart;
        private MetroFramework.Controls.MetroLabel lSelObjects;
        private MetroFramework.Controls.MetroLabel lStop;
        private MetroFramework.Controls.MetroLabel lInterval;
        private MetroFramework.Controls.MetroLabel lSec;
        private MetroFramework.Controls.MetroLabel lValidTimeRange;
        private MetroFramework.Controls.MetroLabel lCOV;
    }
}
