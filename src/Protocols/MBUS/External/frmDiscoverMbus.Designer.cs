using QuameTix.JalvirixUtils;
using QuameTix.Projects;

namespace QuameTix.Protocols.MBUS.External
{
    partial class frmDiscoverMbus
    {
        protected internal System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDiscoverMbus));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.p_meters = new System.Windows.Forms.Panel();
            this.metroLabel2 = new MetroFramework.Controls.MetroLabel();
            this.lbl_numMeters = new MetroFramework.Controls.MetroLabel();
            this.dgv_mbusMeters = new System.Windows.Forms.DataGridView();
            this.Column3 = new DataGridViewCheckAndTextColumn();
            this.Column10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label2 = new MetroFramework.Controls.MetroLabel();
            this.p_meterInfo = new System.Windows.Forms.Panel();
            this.metroLabel3 = new MetroFramework.Controls.MetroLabel();
            this.lbl_numReg = new MetroFramework.Controls.MetroLabel();
            this.metroLabel1 = new MetroFramework.Controls.MetroLabel();
            this.dgv_registers = new System.Windows.Forms.DataGridView();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tt_scanMBUS = new MetroFramework.Components.MetroToolTip();
            this.p_discover = new System.Windows.Forms.Panel();
            this.p_configuration = new System.Windows.Forms.Panel();
            this.label5 = new MetroFramework.Controls.MetroLabel();
            this.rb_primary = new MetroFramework.Controls.MetroRadioButton();
            this.cb_baudrate9600 = new MetroFramework.Controls.MetroCheckBox();
            this.rb_secondary = new MetroFramework.Controls.MetroRadioButton();
            this.cb_baudrate4800 = new MetroFramework.Controls.MetroCheckBox();
            this.label3 = new MetroFramework.Controls.MetroLabel();
            this.cb_baudrate2400 = new MetroFramework.Controls.MetroCheckBox();
            this.label4 = new MetroFramework.Controls.MetroLabel();
            this.cb_baudrate1200 = new MetroFramework.Controls.MetroCheckBox();
            this.nb_startRange = new NumericBoxEx();
            this.cb_baudrate600 = new MetroFramework.Controls.MetroCheckBox();
            this.nb_endRange = new NumericBoxEx();
            this.cb_baudrate300 = new MetroFramework.Controls.MetroCheckBox();
            this.label10 = new MetroFramework.Controls.MetroLabel();
            this.rb_singleAddress = new MetroFramework.Controls.MetroRadioButton();
            this.b_advParams = new MetroFramework.Controls.MetroButton();
            this.label12 = new MetroFramework.Controls.MetroLabel();
            this.label14 = new MetroFramework.Controls.MetroLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label15 = new MetroFramework.Controls.MetroLabel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label11 = new MetroFramework.Controls.MetroLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rb_saveReplaceSignals = new MetroFramework.Controls.MetroRadioButton();
            this.rb_saveAdd = new MetroFramework.Controls.MetroRadioButton();
            this.rb_saveReplace = new MetroFramework.Controls.MetroRadioButton();
            this.l_scanInfo = new MetroFramework.Controls.MetroLabel();
            this.b_scanStop = new MetroFramework.Controls.MetroButton();
            this.b_cancel = new MetroFramework.Controls.MetroButton();
            this.b_save = new MetroFramework.Controls.MetroButton();
            this.l_percentScan = new MetroFramework.Controls.MetroLabel();
            this.b_scanStart = new MetroFramework.Controls.MetroButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label6 = new MetroFramework.Controls.MetroLabel();
            this.pb_scan = new MetroFramework.Controls.MetroProgressBar();
            this.dataGridViewCheckAndTextColumn1 = new DataGridViewCheckAndTextColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.p_meters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_mbusMeters)).BeginInit();
            this.p_meterInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_registers)).BeginInit();
            this.p_discover.SuspendLayout();
            this.p_configuration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_startRange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_endRange)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this.p_meters);
            this.tt_scanMBUS.SetToolTip(this.splitContainer1.Panel1, resources.GetString("splitContainer1.Panel1.ToolTip"));
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.p_meterInfo);
            this.tt_scanMBUS.SetToolTip(this.splitContainer1.Panel2, resources.GetString("splitContainer1.Panel2.ToolTip"));
            this.tt_scanMBUS.SetToolTip(this.splitContainer1, resources.GetString("splitContainer1.ToolTip"));
            // 
            // p_meters
            // 
            resources.ApplyResources(this.p_meters, "p_meters");
            this.p_meters.Controls.Add(this.metroLabel2);
            this.p_meters.Controls.Add(this.lbl_numMeters);
            this.p_meters.Controls.Add(this.dgv_mbusMeters);
            this.p_meters.Controls.Add(this.label2);
            this.p_meters.Name = "p_meters";
            this.tt_scanMBUS.SetToolTip(this.p_meters, resources.GetString("p_meters.ToolTip"));
            // 
            // metroLabel2
            // 
            resources.ApplyResources(this.metroLabel2, "metroLabel2");
            this.metroLabel2.Name = "metroLabel2";
            this.tt_scanMBUS.SetToolTip(this.metroLabel2, resources.GetString("metroLabel2.ToolTip"));
            // 
            // lbl_numMeters
            // 
            resources.ApplyResources(this.lbl_numMeters, "lbl_numMeters");
            this.lbl_numMeters.Name = "lbl_numMeters";
            this.tt_scanMBUS.SetToolTip(this.lbl_numMeters, resources.GetString("lbl_numMeters.ToolTip"));
            // 
            // dgv_mbusMeters
            // 
            resources.ApplyResources(this.dgv_mbusMeters, "dgv_mbusMeters");
            this.dgv_mbusMeters.AllowUserToAddRows = false;
            this.dgv_mbusMeters.AllowUserToDeleteRows = false;
            this.dgv_mbusMeters.AllowUserToResizeRows = false;
            this.dgv_mbusMeters.BackgroundColor = System.Drawing.Color.White;
            this.dgv_mbusMeters.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgv_mbusMeters.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgv_mbusMeters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column3,
            this.Column10,
            this.Column4,
            this.Column9,
            this.Column5,
            this.Column6,
            this.Column7,
            this.Column8});
            this.dgv_mbusMeters.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgv_mbusMeters.EnableHeadersVisualStyles = false;
            this.dgv_mbusMeters.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgv_mbusMeters.MultiSelect = false;
            this.dgv_mbusMeters.Name = "dgv_mbusMeters";
            this.dgv_mbusMeters.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgv_mbusMeters.RowHeadersVisible = false;
            this.dgv_mbusMeters.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgv_mbusMeters.RowTemplate.Height = 28;
            this.dgv_mbusMeters.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.tt_scanMBUS.SetToolTip(this.dgv_mbusMeters, resources.GetString("dgv_mbusMeters.ToolTip"));
            this.dgv_mbusMeters.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvLoadData_CellValueChanged);
            this.dgv_mbusMeters.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvLoadData_CurrentCellDirtyStateChanged);
            this.dgv_mbusMeters.SelectionChanged += new System.EventHandler(this.dgv_mbusMeters_SelectionChanged);
            // 
            // Column3
            // 
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            // 
            // Column10
            // 
            this.Column10.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.Column10, "Column10");
            this.Column10.Name = "Column10";
            this.Column10.ReadOnly = true;
            // 
            // Column4
            // 
            this.Column4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.Column4, "Column4");
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            // 
            // Column9
            // 
            this.Column9.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.Column9, "Column9");
            this.Column9.Name = "Column9";
            this.Column9.ReadOnly = true;
            // 
            // Column5
            // 
            this.Column5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.Column5, "Column5");
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            // 
            // Column6
            // 
            this.Column6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.Column6, "Column6");
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            // 
            // Column7
            // 
            this.Column7.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.Column7, "Column7");
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            // 
            // Column8
            // 
            this.Column8.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Column8, "Column8");
            this.Column8.Name = "Column8";
            this.Column8.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            this.tt_scanMBUS.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // p_meterInfo
            // 
            resources.ApplyResources(this.p_meterInfo, "p_meterInfo");
            this.p_meterInfo.Controls.Add(this.metroLabel3);
            this.p_meterInfo.Controls.Add(this.lbl_numReg);
            this.p_meterInfo.Controls.Add(this.metroLabel1);
            this.p_meterInfo.Controls.Add(this.dgv_registers);
            this.p_meterInfo.Name = "p_meterInfo";
            this.tt_scanMBUS.SetToolTip(this.p_meterInfo, resources.GetString("p_meterInfo.ToolTip"));
            // 
            // metroLabel3
            // 
            resources.ApplyResources(this.metroLabel3, "metroLabel3");
            this.metroLabel3.Name = "metroLabel3";
            this.tt_scanMBUS.SetToolTip(this.metroLabel3, resources.GetString("metroLabel3.ToolTip"));
            // 
            // lbl_numReg
            // 
            resources.ApplyResources(this.lbl_numReg, "lbl_numReg");
            this.lbl_numReg.Name = "lbl_numReg";
            this.tt_scanMBUS.SetToolTip(this.lbl_numReg, resources.GetString("lbl_numReg.ToolTip"));
            // 
            // metroLabel1
            // 
            resources.ApplyResources(this.metroLabel1, "metroLabel1");
            this.metroLabel1.ForeColor = System.Drawing.Color.Black;
            this.metroLabel1.Name = "metroLabel1";
            this.tt_scanMBUS.SetToolTip(this.metroLabel1, resources.GetString("metroLabel1.ToolTip"));
            // 
            // dgv_registers
            // 
            resources.ApplyResources(this.dgv_registers, "dgv_registers");
            this.dgv_registers.AllowUserToAddRows = false;
            this.dgv_registers.AllowUserToDeleteRows = false;
            this.dgv_registers.AllowUserToResizeRows = false;
            this.dgv_registers.BackgroundColor = System.Drawing.Color.White;
            this.dgv_registers.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgv_registers.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgv_registers.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn1,
            this.Column1,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4,
            this.Column2});
            this.dgv_registers.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgv_registers.EnableHeadersVisualStyles = false;
            this.dgv_registers.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgv_registers.Name = "dgv_registers";
            this.dgv_registers.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_registers.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_registers.RowHeadersVisible = false;
            this.dgv_registers.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgv_registers.RowTemplate.Height = 25;
            this.dgv_registers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.tt_scanMBUS.SetToolTip(this.dgv_registers, resources.GetString("dgv_registers.ToolTip"));
            this.dgv_registers.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_registers_CellMouseUp);
            this.dgv_registers.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_registers_CellValueChanged);
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewCheckBoxColumn1, "dataGridViewCheckBoxColumn1");
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // tt_scanMBUS
            // 
            this.tt_scanMBUS.StyleManager = null;
            // 
            // p_discover
            // 
            resources.ApplyResources(this.p_discover, "p_discover");
            this.p_discover.Controls.Add(this.splitContainer1);
            this.p_discover.Controls.Add(this.p_configuration);
            this.p_discover.Controls.Add(this.panel2);
            this.p_discover.Controls.Add(this.label15);
            this.p_discover.Controls.Add(this.panel4);
            this.p_discover.Controls.Add(this.label11);
            this.p_discover.Controls.Add(this.panel1);
            this.p_discover.Controls.Add(this.l_scanInfo);
            this.p_discover.Controls.Add(this.b_scanStop);
            this.p_discover.Controls.Add(this.b_cancel);
            this.p_discover.Controls.Add(this.b_save);
            this.p_discover.Controls.Add(this.l_percentScan);
            this.p_discover.Controls.Add(this.b_scanStart);
            this.p_discover.Controls.Add(this.panel3);
            this.p_discover.Controls.Add(this.label6);
            this.p_discover.Controls.Add(this.pb_scan);
            this.p_discover.Name = "p_discover";
            this.tt_scanMBUS.SetToolTip(this.p_discover, resources.GetString("p_discover.ToolTip"));
            // 
            // p_configuration
            // 
            resources.ApplyResources(this.p_configuration, "p_configuration");
            this.p_configuration.Controls.Add(this.label5);
            this.p_configuration.Controls.Add(this.rb_primary);
            this.p_configuration.Controls.Add(this.cb_baudrate9600);
            this.p_configuration.Controls.Add(this.rb_secondary);
            this.p_configuration.Controls.Add(this.cb_baudrate4800);
            this.p_configuration.Controls.Add(this.label3);
            this.p_configuration.Controls.Add(this.cb_baudrate2400);
            this.p_configuration.Controls.Add(this.label4);
            this.p_configuration.Controls.Add(this.cb_baudrate1200);
            this.p_configuration.Controls.Add(this.nb_startRange);
            this.p_configuration.Controls.Add(this.cb_baudrate600);
            this.p_configuration.Controls.Add(this.nb_endRange);
            this.p_configuration.Controls.Add(this.cb_baudrate300);
            this.p_configuration.Controls.Add(this.label10);
            this.p_configuration.Controls.Add(this.rb_singleAddress);
            this.p_configuration.Controls.Add(this.b_advParams);
            this.p_configuration.Controls.Add(this.label12);
            this.p_configuration.Controls.Add(this.label14);
            this.p_configuration.Name = "p_configuration";
            this.tt_scanMBUS.SetToolTip(this.p_configuration, resources.GetString("p_configuration.ToolTip"));
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Name = "label5";
            this.tt_scanMBUS.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // rb_primary
            // 
            resources.ApplyResources(this.rb_primary, "rb_primary");
            this.rb_primary.ForeColor = System.Drawing.Color.Black;
            this.rb_primary.Name = "rb_primary";
            this.tt_scanMBUS.SetToolTip(this.rb_primary, resources.GetString("rb_primary.ToolTip"));
            this.rb_primary.UseSelectable = true;
            this.rb_primary.CheckedChanged += new System.EventHandler(this.rb_primary_CheckedChanged);
            // 
            // cb_baudrate9600
            // 
            resources.ApplyResources(this.cb_baudrate9600, "cb_baudrate9600");
            this.cb_baudrate9600.Name = "cb_baudrate9600";
            this.cb_baudrate9600.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_scanMBUS.SetToolTip(this.cb_baudrate9600, resources.GetString("cb_baudrate9600.ToolTip"));
            this.cb_baudrate9600.UseSelectable = true;
            // 
            // rb_secondary
            // 
            resources.ApplyResources(this.rb_secondary, "rb_secondary");
            this.rb_secondary.Checked = true;
            this.rb_secondary.ForeColor = System.Drawing.Color.Black;
            this.rb_secondary.Name = "rb_secondary";
            this.rb_secondary.TabStop = true;
            this.tt_scanMBUS.SetToolTip(this.rb_secondary, resources.GetString("rb_secondary.ToolTip"));
            this.rb_secondary.UseSelectable = true;
            this.rb_secondary.CheckedChanged += new System.EventHandler(this.rb_secondary_CheckedChanged);
            // 
            // cb_baudrate4800
            // 
            resources.ApplyResources(this.cb_baudrate4800, "cb_baudrate4800");
            this.cb_baudrate4800.Name = "cb_baudrate4800";
            this.cb_baudrate4800.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_scanMBUS.SetToolTip(this.cb_baudrate4800, resources.GetString("cb_baudrate4800.ToolTip"));
            this.cb_baudrate4800.UseSelectable = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Name = "label3";
            this.tt_scanMBUS.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // cb_baudrate2400
            // 
            resources.ApplyResources(this.cb_baudrate2400, "cb_baudrate2400");
            this.cb_baudrate2400.Checked = true;
            this.cb_baudrate2400.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_baudrate2400.Name = "cb_baudrate2400";
            this.cb_baudrate2400.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_scanMBUS.SetToolTip(this.cb_baudrate2400, resources.GetString("cb_baudrate2400.ToolTip"));
            this.cb_baudrate2400.UseSelectable = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Name = "label4";
            this.tt_scanMBUS.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
            // 
            // cb_baudrate1200
            // 
            resources.ApplyResources(this.cb_baudrate1200, "cb_baudrate1200");
            this.cb_baudrate1200.Name = "cb_baudrate1200";
            this.cb_baudrate1200.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_scanMBUS.SetToolTip(this.cb_baudrate1200, resources.GetString("cb_baudrate1200.ToolTip"));
            this.cb_baudrate1200.UseSelectable = true;
            // 
            // nb_startRange
            // 
            resources.ApplyResources(this.nb_startRange, "nb_startRange");
            this.nb_startRange.Maximum = new decimal(new int[] {
            254,
            0,
            0,
            0});
            this.nb_startRange.Name = "nb_startRange";
            this.tt_scanMBUS.SetToolTip(this.nb_startRange, resources.GetString("nb_startRange.ToolTip"));
            // 
            // cb_baudrate600
            // 
            resources.ApplyResources(this.cb_baudrate600, "cb_baudrate600");
            this.cb_baudrate600.Name = "cb_baudrate600";
            this.cb_baudrate600.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_scanMBUS.SetToolTip(this.cb_baudrate600, resources.GetString("cb_baudrate600.ToolTip"));
            this.cb_baudrate600.UseSelectable = true;
            // 
            // nb_endRange
            // 
            resources.ApplyResources(this.nb_endRange, "nb_endRange");
            this.nb_endRange.Maximum = new decimal(new int[] {
            250,
            0,
            0,
            0});
            this.nb_endRange.Name = "nb_endRange";
            this.tt_scanMBUS.SetToolTip(this.nb_endRange, resources.GetString("nb_endRange.ToolTip"));
            this.nb_endRange.Value = new decimal(new int[] {
            250,
            0,
            0,
            0});
            // 
            // cb_baudrate300
            // 
            resources.ApplyResources(this.cb_baudrate300, "cb_baudrate300");
            this.cb_baudrate300.Name = "cb_baudrate300";
            this.cb_baudrate300.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_scanMBUS.SetToolTip(this.cb_baudrate300, resources.GetString("cb_baudrate300.ToolTip"));
            this.cb_baudrate300.UseSelectable = true;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Name = "label10";
            this.tt_scanMBUS.SetToolTip(this.label10, resources.GetString("label10.ToolTip"));
            // 
            // rb_singleAddress
            // 
            resources.ApplyResources(this.rb_singleAddress, "rb_singleAddress");
            this.rb_singleAddress.ForeColor = System.Drawing.Color.Black;
            this.rb_singleAddress.Name = "rb_singleAddress";
            this.tt_scanMBUS.SetToolTip(this.rb_singleAddress, resources.GetString("rb_singleAddress.ToolTip"));
            this.rb_singleAddress.UseSelectable = true;
            this.rb_singleAddress.CheckedChanged += new System.EventHandler(this.rb_singleAddress_CheckedChanged);
            // 
            // b_advParams
            // 
            resources.ApplyResources(this.b_advParams, "b_advParams");
            this.b_advParams.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_advParams.ForeColor = System.Drawing.Color.DimGray;
            this.b_advParams.Name = "b_advParams";
            this.tt_scanMBUS.SetToolTip(this.b_advParams, resources.GetString("b_advParams.ToolTip"));
            this.b_advParams.UseSelectable = true;
            this.b_advParams.Click += new System.EventHandler(this.b_advParams_Click);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Name = "label12";
            this.tt_scanMBUS.SetToolTip(this.label12, resources.GetString("label12.ToolTip"));
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.ForeColor = System.Drawing.Color.Black;
            this.label14.Name = "label14";
            this.tt_scanMBUS.SetToolTip(this.label14, resources.GetString("label14.ToolTip"));
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.Color.LightGray;
            this.panel2.Name = "panel2";
            this.tt_scanMBUS.SetToolTip(this.panel2, resources.GetString("panel2.ToolTip"));
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label15.ForeColor = System.Drawing.Color.DimGray;
            this.label15.Name = "label15";
            this.tt_scanMBUS.SetToolTip(this.label15, resources.GetString("label15.ToolTip"));
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.BackColor = System.Drawing.Color.LightGray;
            this.panel4.Name = "panel4";
            this.tt_scanMBUS.SetToolTip(this.panel4, resources.GetString("panel4.ToolTip"));
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label11.ForeColor = System.Drawing.Color.DimGray;
            this.label11.Name = "label11";
            this.tt_scanMBUS.SetToolTip(this.label11, resources.GetString("label11.ToolTip"));
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.rb_saveReplaceSignals);
            this.panel1.Controls.Add(this.rb_saveAdd);
            this.panel1.Controls.Add(this.rb_saveReplace);
            this.panel1.Name = "panel1";
            this.tt_scanMBUS.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // rb_saveReplaceSignals
            // 
            resources.ApplyResources(this.rb_saveReplaceSignals, "rb_saveReplaceSignals");
            this.rb_saveReplaceSignals.Checked = true;
            this.rb_saveReplaceSignals.ForeColor = System.Drawing.Color.Black;
            this.rb_saveReplaceSignals.Name = "rb_saveReplaceSignals";
            this.rb_saveReplaceSignals.TabStop = true;
            this.tt_scanMBUS.SetToolTip(this.rb_saveReplaceSignals, resources.GetString("rb_saveReplaceSignals.ToolTip"));
            this.rb_saveReplaceSignals.UseSelectable = true;
            // 
            // rb_saveAdd
            // 
            resources.ApplyResources(this.rb_saveAdd, "rb_saveAdd");
            this.rb_saveAdd.ForeColor = System.Drawing.Color.Black;
            this.rb_saveAdd.Name = "rb_saveAdd";
            this.tt_scanMBUS.SetToolTip(this.rb_saveAdd, resources.GetString("rb_saveAdd.ToolTip"));
            this.rb_saveAdd.UseSelectable = true;
            // 
            // rb_saveReplace
            // 
            resources.ApplyResources(this.rb_saveReplace, "rb_saveReplace");
            this.rb_saveReplace.ForeColor = System.Drawing.Color.Black;
            this.rb_saveReplace.Name = "rb_saveReplace";
            this.tt_scanMBUS.SetToolTip(this.rb_saveReplace, resources.GetString("rb_saveReplace.ToolTip"));
            this.rb_saveReplace.UseSelectable = true;
            // 
            // l_scanInfo
            // 
            resources.ApplyResources(this.l_scanInfo, "l_scanInfo");
            this.l_scanInfo.ForeColor = System.Drawing.Color.Black;
            this.l_scanInfo.Name = "l_scanInfo";
            this.tt_scanMBUS.SetToolTip(this.l_scanInfo, resources.GetString("l_scanInfo.ToolTip"));
            // 
            // b_scanStop
            // 
            resources.ApplyResources(this.b_scanStop, "b_scanStop");
            this.b_scanStop.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_scanStop.ForeColor = System.Drawing.Color.DimGray;
            this.b_scanStop.Name = "b_scanStop";
            this.tt_scanMBUS.SetToolTip(this.b_scanStop, resources.GetString("b_scanStop.ToolTip"));
            this.b_scanStop.UseSelectable = true;
            this.b_scanStop.Click += new System.EventHandler(this.b_scanStop_Click);
            // 
            // b_cancel
            // 
            resources.ApplyResources(this.b_cancel, "b_cancel");
            this.b_cancel.Name = "b_cancel";
            this.tt_scanMBUS.SetToolTip(this.b_cancel, resources.GetString("b_cancel.ToolTip"));
            this.b_cancel.UseSelectable = true;
            this.b_cancel.Click += new System.EventHandler(this.b_cancel_Click);
            // 
            // b_save
            // 
            resources.ApplyResources(this.b_save, "b_save");
            this.b_save.Name = "b_save";
            this.tt_scanMBUS.SetToolTip(this.b_save, resources.GetString("b_save.ToolTip"));
            this.b_save.UseSelectable = true;
            this.b_save.Click += new System.EventHandler(this.b_save_Click);
            // 
            // l_percentScan
            // 
            resources.ApplyResources(this.l_percentScan, "l_percentScan");
            this.l_percentScan.ForeColor = System.Drawing.Color.Black;
            this.l_percentScan.Name = "l_percentScan";
            this.tt_scanMBUS.SetToolTip(this.l_percentScan, resources.GetString("l_percentScan.ToolTip"));
            // 
            // b_scanStart
            // 
            resources.ApplyResources(this.b_scanStart, "b_scanStart");
            this.b_scanStart.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_scanStart.ForeColor = System.Drawing.Color.DimGray;
            this.b_scanStart.Name = "b_scanStart";
            this.tt_scanMBUS.SetToolTip(this.b_scanStart, resources.GetString("b_scanStart.ToolTip"));
            this.b_scanStart.UseSelectable = true;
            this.b_scanStart.Click += new System.EventHandler(this.b_scanStart_Click);
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = System.Drawing.Color.LightGray;
            this.panel3.Name = "panel3";
            this.tt_scanMBUS.SetToolTip(this.panel3, resources.GetString("panel3.ToolTip"));
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label6.ForeColor = System.Drawing.Color.DimGray;
            this.label6.Name = "label6";
            this.tt_scanMBUS.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // pb_scan
            // 
            resources.ApplyResources(this.pb_scan, "pb_scan");
            this.pb_scan.Name = "pb_scan";
            this.tt_scanMBUS.SetToolTip(this.pb_scan, resources.GetString("pb_scan.ToolTip"));
            // 
            // dataGridViewCheckAndTextColumn1
            // 
            resources.ApplyResources(this.dataGridViewCheckAndTextColumn1, "dataGridViewCheckAndTextColumn1");
            this.dataGridViewCheckAndTextColumn1.Name = "dataGridViewCheckAndTextColumn1";
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn5
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn6
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            // 
            // dataGridViewTextBoxColumn7
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn7, "dataGridViewTextBoxColumn7");
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn8
            // 
            this.dataGridViewTextBoxColumn8.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn8, "dataGridViewTextBoxColumn8");
            this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            this.dataGridViewTextBoxColumn8.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn9
            // 
            this.dataGridViewTextBoxColumn9.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn9, "dataGridViewTextBoxColumn9");
            this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            this.dataGridViewTextBoxColumn9.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn10
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn10, "dataGridViewTextBoxColumn10");
            this.dataGridViewTextBoxColumn10.Name = "dataGridViewTextBoxColumn10";
            this.dataGridViewTextBoxColumn10.ReadOnly = true;
            // 
            // frmDiscoverMbus
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.p_discover);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "frmDiscoverMbus";
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.tt_scanMBUS.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.frmDiscoverMBUS_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmDiscoverMbus_KeyDown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.p_meters.ResumeLayout(false);
            this.p_meters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_mbusMeters)).EndInit();
            this.p_meterInfo.ResumeLayout(false);
            this.p_meterInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_registers)).EndInit();
            this.p_discover.ResumeLayout(false);
            this.p_discover.PerformLayout();
            this.p_configuration.ResumeLayout(false);
            this.p_configuration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_startRange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_endRange)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private MetroFramework.Controls.MetroLabel metroLabel2;
        private MetroFramework.Controls.MetroLabel metroLabel3;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DataGridViewCheckAndTextColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column10;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column9;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column7;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column8;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        protected internal MetroFramework.Components.MetroToolTip tt_scanMBUS;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewCheckAndTextColumn dataGridViewCheckAndTextColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
        protected internal System.Windows.Forms.Panel p_discover;
        private System.Windows.Forms.Panel p_configuration;
        private MetroFramework.Controls.MetroLabel label5;
        private MetroFramework.Controls.MetroRadioButton rb_primary;
        private MetroFramework.Controls.MetroCheckBox cb_baudrate9600;
        private MetroFramework.Controls.MetroRadioButton rb_secondary;
        private MetroFramework.Controls.MetroCheckBox cb_baudrate4800;
        private MetroFramework.Controls.MetroLabel label3;
        private MetroFramework.Controls.MetroCheckBox cb_baudrate2400;
        private MetroFramework.Controls.MetroLabel label4;
        private MetroFramework.Controls.MetroCheckBox cb_baudrate1200;
        private NumericBoxEx nb_startRange;
        private MetroFramework.Controls.MetroCheckBox cb_baudrate600;
        private NumericBoxEx nb_endRange;
        private MetroFramework.Controls.MetroCheckBox cb_baudrate300;
        private MetroFramework.Controls.MetroLabel label10;
        private MetroFramework.Controls.MetroRadioButton rb_singleAddress;
        private MetroFramework.Controls.MetroButton b_advParams;
        private MetroFramework.Controls.MetroLabel label12;
        private MetroFramework.Controls.MetroLabel label14;
        protected internal System.Windows.Forms.Panel p_meters;
        public System.Windows.Forms.DataGridView dgv_mbusMeters;
        protected internal System.Windows.Forms.Panel panel2;
        private MetroFramework.Controls.MetroLabel label15;
        protected internal System.Windows.Forms.Panel panel4;
        private MetroFramework.Controls.MetroLabel label11;
        protected internal System.Windows.Forms.Panel panel1;
        private MetroFramework.Controls.MetroRadioButton rb_saveReplaceSignals;
        private MetroFramework.Controls.MetroRadioButton rb_saveAdd;
        private MetroFramework.Controls.MetroRadioButton rb_saveReplace;
        private MetroFramework.Controls.MetroLabel l_scanInfo;
        protected internal System.Windows.Forms.Panel p_meterInfo;
        public System.Windows.Forms.DataGridView dgv_registers;
        private MetroFramework.Controls.MetroButton b_scanStop;
        private MetroFramework.Controls.MetroButton b_cancel;
        private MetroFramework.Controls.MetroButton b_save;
        private MetroFramework.Controls.MetroLabel label2;
        private MetroFramework.Controls.MetroLabel l_percentScan;
        private MetroFramework.Controls.MetroButton b_scanStart;
        protected internal System.Windows.Forms.Panel panel3;
        private MetroFramework.Controls.MetroLabel label6;
        private MetroFramework.Controls.MetroProgressBar pb_scan;
        private MetroFramework.Controls.MetroLabel metroLabel1;
        private MetroFramework.Controls.MetroLabel lbl_numMeters;
        private MetroFramework.Controls.MetroLabel lbl_numReg;
    }
}
