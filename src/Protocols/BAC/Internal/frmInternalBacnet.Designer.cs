
namespace QuameTix.Protocols.BAC.Internal
{
    partial class frmInternalBacnet
    {
        protected internal System.ComponentModel.IContainer components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInternalBacnet));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.l_registrationTTL = new MetroFramework.Controls.MetroLabel();
            this.label6 = new MetroFramework.Controls.MetroLabel();
            this.label7 = new MetroFramework.Controls.MetroLabel();
            this.label10 = new MetroFramework.Controls.MetroLabel();
            this.label11 = new MetroFramework.Controls.MetroLabel();
            this.label12 = new MetroFramework.Controls.MetroLabel();
            this.label13 = new MetroFramework.Controls.MetroLabel();
            this.label2 = new MetroFramework.Controls.MetroLabel();
            this.label4 = new MetroFramework.Controls.MetroLabel();
            this.l_bbmdIP = new MetroFramework.Controls.MetroLabel();
            this.label9 = new MetroFramework.Controls.MetroLabel();
            this.label16 = new MetroFramework.Controls.MetroLabel();
            this.p_IP = new System.Windows.Forms.Panel();
            this.cb_networkRole = new ComboBoxEx();
            this.tb_udpPort = new NumericBoxEx();
            this.tb_registrationTTL = new MetroFramework.Controls.MetroTextBox();
            this.tb_bbmdIP = new MetroFramework.Controls.MetroTextBox();
            this.dgv_bdt = new System.Windows.Forms.DataGridView();
            this.col_enabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.col_IP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_port = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_mask = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_desc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.p_MSTP = new System.Windows.Forms.Panel();
            this.nb_macAddress = new NumericBoxEx();
            this.nb_maxFrames = new NumericBoxEx();
            this.nb_maxMasters = new NumericBoxEx();
            this.cb_baudrate = new System.Windows.Forms.ComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label21 = new MetroFramework.Controls.MetroLabel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label14 = new MetroFramework.Controls.MetroLabel();
            this.rb_MSTP = new MetroFramework.Controls.MetroRadioButton();
            this.rb_IP = new MetroFramework.Controls.MetroRadioButton();
            this.tb_devInstance = new MetroFramework.Controls.MetroTextBox();
            this.tb_pwd = new MetroFramework.Controls.MetroTextBox();
            this.tb_deviceName = new MetroFramework.Controls.MetroTextBox();
            this.tt_internal = new MetroFramework.Components.MetroToolTip();
            this.b_objInfo = new MetroFramework.Controls.MetroButton();
            this.label31 = new MetroFramework.Controls.MetroLabel();
            this.p_foreignDev = new System.Windows.Forms.Panel();
            this.metroLabel2 = new MetroFramework.Controls.MetroLabel();
            this.p_instanceMode = new System.Windows.Forms.Panel();
            this.cb_isntanceMode = new ComboBoxEx();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel13 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.p_extraParameters = new TransparentPanel();
            this.cb_advancedConfig = new MetroFramework.Controls.MetroCheckBox();
            this.p_advanced = new System.Windows.Forms.FlowLayoutPanel();
            this.p_advancedNC = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.b_notifClass = new MetroFramework.Controls.MetroButton();
            this.label8 = new MetroFramework.Controls.MetroLabel();
            this.label3 = new MetroFramework.Controls.MetroLabel();
            this.p_advancedBinary = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label15 = new MetroFramework.Controls.MetroLabel();
            this.label17 = new MetroFramework.Controls.MetroLabel();
            this.b_binaryState = new MetroFramework.Controls.MetroButton();
            this.p_advancedMulti = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.label1 = new MetroFramework.Controls.MetroLabel();
            this.label5 = new MetroFramework.Controls.MetroLabel();
            this.b_multiState = new MetroFramework.Controls.MetroButton();
            this.p_advancedCalendars = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.label22 = new MetroFramework.Controls.MetroLabel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.label23 = new MetroFramework.Controls.MetroLabel();
            this.label24 = new MetroFramework.Controls.MetroLabel();
            this.label20 = new MetroFramework.Controls.MetroLabel();
            this.b_calendars = new MetroFramework.Controls.MetroButton();
            this.p_advancedSchedules = new System.Windows.Forms.Panel();
            this.b_schedulers = new MetroFramework.Controls.MetroButton();
            this.panel9 = new System.Windows.Forms.Panel();
            this.label26 = new MetroFramework.Controls.MetroLabel();
            this.panel10 = new System.Windows.Forms.Panel();
            this.label27 = new MetroFramework.Controls.MetroLabel();
            this.label25 = new MetroFramework.Controls.MetroLabel();
            this.label28 = new MetroFramework.Controls.MetroLabel();
            this.p_advancedTrendLogs = new System.Windows.Forms.Panel();
            this.b_trendLogs = new MetroFramework.Controls.MetroButton();
            this.panel11 = new System.Windows.Forms.Panel();
            this.label18 = new MetroFramework.Controls.MetroLabel();
            this.panel12 = new System.Windows.Forms.Panel();
            this.label19 = new MetroFramework.Controls.MetroLabel();
            this.label29 = new MetroFramework.Controls.MetroLabel();
            this.label30 = new MetroFramework.Controls.MetroLabel();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.p_IP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tb_udpPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_bdt)).BeginInit();
            this.p_MSTP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_macAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_maxFrames)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_maxMasters)).BeginInit();
            this.p_foreignDev.SuspendLayout();
            this.p_instanceMode.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel13.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.p_extraParameters.SuspendLayout();
            this.p_advanced.SuspendLayout();
            this.p_advancedNC.SuspendLayout();
            this.p_advancedBinary.SuspendLayout();
            this.p_advancedMulti.SuspendLayout();
            this.p_advancedCalendars.SuspendLayout();
            this.panel7.SuspendLayout();
            this.p_advancedSchedules.SuspendLayout();
            this.panel9.SuspendLayout();
            this.p_advancedTrendLogs.SuspendLayout();
            this.panel11.SuspendLayout();
            this.SuspendLayout();
            // 
            // l_registrationTTL
            // 
            resources.ApplyResources(this.l_registrationTTL, "l_registrationTTL");
            this.l_registrationTTL.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_registrationTTL.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_registrationTTL.ForeColor = System.Drawing.Color.Black;
            this.l_registrationTTL.Name = "l_registrationTTL";
            this.tt_internal.SetToolTip(this.l_registrationTTL, resources.GetString("l_registrationTTL.ToolTip"));
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label6.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Name = "label6";
            this.tt_internal.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label7.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Name = "label7";
            this.tt_internal.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label10.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Name = "label10";
            this.tt_internal.SetToolTip(this.label10, resources.GetString("label10.ToolTip"));
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label11.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.Name = "label11";
            this.tt_internal.SetToolTip(this.label11, resources.GetString("label11.ToolTip"));
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label12.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Name = "label12";
            this.tt_internal.SetToolTip(this.label12, resources.GetString("label12.ToolTip"));
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label13.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Name = "label13";
            this.tt_internal.SetToolTip(this.label13, resources.GetString("label13.ToolTip"));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label2.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            this.tt_internal.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label4.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Name = "label4";
            this.tt_internal.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
            // 
            // l_bbmdIP
            // 
            resources.ApplyResources(this.l_bbmdIP, "l_bbmdIP");
            this.l_bbmdIP.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_bbmdIP.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_bbmdIP.ForeColor = System.Drawing.Color.Black;
            this.l_bbmdIP.Name = "l_bbmdIP";
            this.tt_internal.SetToolTip(this.l_bbmdIP, resources.GetString("l_bbmdIP.ToolTip"));
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label9.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Name = "label9";
            this.tt_internal.SetToolTip(this.label9, resources.GetString("label9.ToolTip"));
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label16.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label16.ForeColor = System.Drawing.Color.Black;
            this.label16.Name = "label16";
            this.tt_internal.SetToolTip(this.label16, resources.GetString("label16.ToolTip"));
            // 
            // p_IP
            // 
            resources.ApplyResources(this.p_IP, "p_IP");
            this.p_IP.Controls.Add(this.cb_networkRole);
            this.p_IP.Controls.Add(this.label16);
            this.p_IP.Controls.Add(this.tb_udpPort);
            this.p_IP.Controls.Add(this.label4);
            this.p_IP.Name = "p_IP";
            this.tt_internal.SetToolTip(this.p_IP, resources.GetString("p_IP.ToolTip"));
            // 
            // cb_networkRole
            // 
            resources.ApplyResources(this.cb_networkRole, "cb_networkRole");
            this.cb_networkRole.BackColor = System.Drawing.Color.White;
            this.cb_networkRole.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_networkRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_networkRole.FormattingEnabled = true;
            this.cb_networkRole.Items.AddRange(new object[] {
            resources.GetString("cb_networkRole.Items"),
            resources.GetString("cb_networkRole.Items1"),
            resources.GetString("cb_networkRole.Items2")});
            this.cb_networkRole.Name = "cb_networkRole";
            this.tt_internal.SetToolTip(this.cb_networkRole, resources.GetString("cb_networkRole.ToolTip"));
            this.cb_networkRole.SelectedIndexChanged += new System.EventHandler(this.cb_networkRole_SelectedIndexChanged);
            this.cb_networkRole.Validated += new System.EventHandler(this.control_Leave);
            // 
            // tb_udpPort
            // 
            resources.ApplyResources(this.tb_udpPort, "tb_udpPort");
            this.tb_udpPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.tb_udpPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.tb_udpPort.Name = "tb_udpPort";
            this.tt_internal.SetToolTip(this.tb_udpPort, resources.GetString("tb_udpPort.ToolTip"));
            this.tb_udpPort.Value = new decimal(new int[] {
            47808,
            0,
            0,
            0});
            this.tb_udpPort.ValueChanged += new System.EventHandler(this.tb_udpPort_ValueChanged);
            this.tb_udpPort.Validated += new System.EventHandler(this.tb_udpPort_Validated);
            // 
            // tb_registrationTTL
            // 
            resources.ApplyResources(this.tb_registrationTTL, "tb_registrationTTL");
            // 
            // 
            // 
            this.tb_registrationTTL.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription");
            this.tb_registrationTTL.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName");
            this.tb_registrationTTL.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor")));
            this.tb_registrationTTL.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize")));
            this.tb_registrationTTL.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode")));
            this.tb_registrationTTL.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage")));
            this.tb_registrationTTL.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout")));
            this.tb_registrationTTL.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock")));
            this.tb_registrationTTL.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle")));
            this.tb_registrationTTL.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font")));
            this.tb_registrationTTL.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            this.tb_registrationTTL.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign")));
            this.tb_registrationTTL.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex")));
            this.tb_registrationTTL.CustomButton.ImageKey = resources.GetString("resource.ImageKey");
            this.tb_registrationTTL.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode")));
            this.tb_registrationTTL.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location")));
            this.tb_registrationTTL.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize")));
            this.tb_registrationTTL.CustomButton.Name = "";
            this.tb_registrationTTL.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft")));
            this.tb_registrationTTL.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size")));
            this.tb_registrationTTL.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_registrationTTL.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex")));
            this.tb_registrationTTL.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign")));
            this.tb_registrationTTL.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation")));
            this.tb_registrationTTL.CustomButton.UseSelectable = true;
            this.tb_registrationTTL.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible")));
            this.tb_registrationTTL.ForeColor = System.Drawing.Color.DimGray;
            this.tb_registrationTTL.Lines = new string[0];
            this.tb_registrationTTL.MaxLength = 32767;
            this.tb_registrationTTL.Name = "tb_registrationTTL";
            this.tb_registrationTTL.PasswordChar = '\0';
            this.tb_registrationTTL.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_registrationTTL.SelectedText = "";
            this.tb_registrationTTL.SelectionLength = 0;
            this.tb_registrationTTL.SelectionStart = 0;
            this.tb_registrationTTL.ShortcutsEnabled = true;
            this.tb_registrationTTL.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_internal.SetToolTip(this.tb_registrationTTL, resources.GetString("tb_registrationTTL.ToolTip"));
            this.tb_registrationTTL.UseSelectable = true;
            this.tb_registrationTTL.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_registrationTTL.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_registrationTTL.Validating += new System.ComponentModel.CancelEventHandler(this.integerValidation);
            this.tb_registrationTTL.Validated += new System.EventHandler(this.control_Leave);
            // 
            // tb_bbmdIP
            // 
            resources.ApplyResources(this.tb_bbmdIP, "tb_bbmdIP");
            // 
            // 
            // 
            this.tb_bbmdIP.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription1");
            this.tb_bbmdIP.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName1");
            this.tb_bbmdIP.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor1")));
            this.tb_bbmdIP.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize1")));
            this.tb_bbmdIP.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode1")));
            this.tb_bbmdIP.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage1")));
            this.tb_bbmdIP.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout1")));
            this.tb_bbmdIP.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock1")));
            this.tb_bbmdIP.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle1")));
            this.tb_bbmdIP.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font1")));
            this.tb_bbmdIP.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image1")));
            this.tb_bbmdIP.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign1")));
            this.tb_bbmdIP.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex1")));
            this.tb_bbmdIP.CustomButton.ImageKey = resources.GetString("resource.ImageKey1");
            this.tb_bbmdIP.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode1")));
            this.tb_bbmdIP.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location1")));
            this.tb_bbmdIP.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize1")));
            this.tb_bbmdIP.CustomButton.Name = "";
            this.tb_bbmdIP.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft1")));
            this.tb_bbmdIP.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size1")));
            this.tb_bbmdIP.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_bbmdIP.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex1")));
            this.tb_bbmdIP.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign1")));
            this.tb_bbmdIP.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation1")));
            this.tb_bbmdIP.CustomButton.UseSelectable = true;
            this.tb_bbmdIP.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible1")));
            this.tb_bbmdIP.ForeColor = System.Drawing.Color.DimGray;
            this.tb_bbmdIP.Lines = new string[0];
            this.tb_bbmdIP.MaxLength = 32767;
            this.tb_bbmdIP.Name = "tb_bbmdIP";
            this.tb_bbmdIP.PasswordChar = '\0';
            this.tb_bbmdIP.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_bbmdIP.SelectedText = "";
            this.tb_bbmdIP.SelectionLength = 0;
            this.tb_bbmdIP.SelectionStart = 0;
            this.tb_bbmdIP.ShortcutsEnabled = true;
            this.tb_bbmdIP.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_internal.SetToolTip(this.tb_bbmdIP, resources.GetString("tb_bbmdIP.ToolTip"));
            this.tb_bbmdIP.UseSelectable = true;
            this.tb_bbmdIP.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_bbmdIP.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_bbmdIP.Validating += new System.ComponentModel.CancelEventHandler(this.tb_bbmdIP_Validating);
            this.tb_bbmdIP.Validated += new System.EventHandler(this.control_Leave);
            // 
            // dgv_bdt
            // 
            resources.ApplyResources(this.dgv_bdt, "dgv_bdt");
            this.dgv_bdt.AllowUserToAddRows = false;
            this.dgv_bdt.AllowUserToDeleteRows = false;
            this.dgv_bdt.AllowUserToResizeRows = false;
            this.dgv_bdt.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgv_bdt.BackgroundColor = System.Drawing.Color.White;
            this.dgv_bdt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv_bdt.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgv_bdt.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_bdt.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_bdt.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_bdt.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col_enabled,
            this.col_IP,
            this.col_port,
            this.col_mask,
            this.col_desc});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 8F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(100)))), ((int)(((byte)(200)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_bdt.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgv_bdt.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgv_bdt.EnableHeadersVisualStyles = false;
            this.dgv_bdt.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgv_bdt.Name = "dgv_bdt";
            this.dgv_bdt.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_bdt.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgv_bdt.RowHeadersVisible = false;
            this.dgv_bdt.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgv_bdt.RowTemplate.Height = 25;
            this.tt_internal.SetToolTip(this.dgv_bdt, resources.GetString("dgv_bdt.ToolTip"));
            this.dgv_bdt.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgv_bdt_CellValidating);
            this.dgv_bdt.Validated += new System.EventHandler(this.control_Leave);
            // 
            // col_enabled
            // 
            this.col_enabled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.col_enabled, "col_enabled");
            this.col_enabled.Name = "col_enabled";
            // 
            // col_IP
            // 
            this.col_IP.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.col_IP, "col_IP");
            this.col_IP.Name = "col_IP";
            // 
            // col_port
            // 
            this.col_port.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.col_port, "col_port");
            this.col_port.Name = "col_port";
            // 
            // col_mask
            // 
            this.col_mask.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.col_mask, "col_mask");
            this.col_mask.Name = "col_mask";
            // 
            // col_desc
            // 
            this.col_desc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.col_desc, "col_desc");
            this.col_desc.Name = "col_desc";
            // 
            // p_MSTP
            // 
            resources.ApplyResources(this.p_MSTP, "p_MSTP");
            this.p_MSTP.Controls.Add(this.nb_macAddress);
            this.p_MSTP.Controls.Add(this.nb_maxFrames);
            this.p_MSTP.Controls.Add(this.nb_maxMasters);
            this.p_MSTP.Controls.Add(this.cb_baudrate);
            this.p_MSTP.Controls.Add(this.label10);
            this.p_MSTP.Controls.Add(this.label13);
            this.p_MSTP.Controls.Add(this.label11);
            this.p_MSTP.Controls.Add(this.label12);
            this.p_MSTP.Name = "p_MSTP";
            this.tt_internal.SetToolTip(this.p_MSTP, resources.GetString("p_MSTP.ToolTip"));
            // 
            // nb_macAddress
            // 
            resources.ApplyResources(this.nb_macAddress, "nb_macAddress");
            this.nb_macAddress.Maximum = new decimal(new int[] {
            127,
            0,
            0,
            0});
            this.nb_macAddress.Name = "nb_macAddress";
            this.tt_internal.SetToolTip(this.nb_macAddress, resources.GetString("nb_macAddress.ToolTip"));
            this.nb_macAddress.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nb_macAddress.Validated += new System.EventHandler(this.control_Leave);
            // 
            // nb_maxFrames
            // 
            resources.ApplyResources(this.nb_maxFrames, "nb_maxFrames");
            this.nb_maxFrames.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nb_maxFrames.Name = "nb_maxFrames";
            this.tt_internal.SetToolTip(this.nb_maxFrames, resources.GetString("nb_maxFrames.ToolTip"));
            this.nb_maxFrames.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nb_maxFrames.Validated += new System.EventHandler(this.control_Leave);
            // 
            // nb_maxMasters
            // 
            resources.ApplyResources(this.nb_maxMasters, "nb_maxMasters");
            this.nb_maxMasters.Maximum = new decimal(new int[] {
            127,
            0,
            0,
            0});
            this.nb_maxMasters.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nb_maxMasters.Name = "nb_maxMasters";
            this.tt_internal.SetToolTip(this.nb_maxMasters, resources.GetString("nb_maxMasters.ToolTip"));
            this.nb_maxMasters.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nb_maxMasters.Validated += new System.EventHandler(this.control_Leave);
            // 
            // cb_baudrate
            // 
            resources.ApplyResources(this.cb_baudrate, "cb_baudrate");
            this.cb_baudrate.ForeColor = System.Drawing.Color.Black;
            this.cb_baudrate.FormattingEnabled = true;
            this.cb_baudrate.Items.AddRange(new object[] {
            resources.GetString("cb_baudrate.Items"),
            resources.GetString("cb_baudrate.Items1"),
            resources.GetString("cb_baudrate.Items2"),
            resources.GetString("cb_baudrate.Items3"),
            resources.GetString("cb_baudrate.Items4"),
            resources.GetString("cb_baudrate.Items5"),
            resources.GetString("cb_baudrate.Items6")});
            this.cb_baudrate.Name = "cb_baudrate";
            this.tt_internal.SetToolTip(this.cb_baudrate, resources.GetString("cb_baudrate.ToolTip"));
            this.cb_baudrate.Validated += new System.EventHandler(this.control_Leave);
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.Color.LightGray;
            this.panel2.Name = "panel2";
            this.tt_internal.SetToolTip(this.panel2, resources.GetString("panel2.ToolTip"));
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label21.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label21.ForeColor = System.Drawing.Color.DimGray;
            this.label21.Name = "label21";
            this.tt_internal.SetToolTip(this.label21, resources.GetString("label21.ToolTip"));
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.BackColor = System.Drawing.Color.LightGray;
            this.panel4.Name = "panel4";
            this.tt_internal.SetToolTip(this.panel4, resources.GetString("panel4.ToolTip"));
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label14.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label14.ForeColor = System.Drawing.Color.DimGray;
            this.label14.Name = "label14";
            this.tt_internal.SetToolTip(this.label14, resources.GetString("label14.ToolTip"));
            // 
            // rb_MSTP
            // 
            resources.ApplyResources(this.rb_MSTP, "rb_MSTP");
            this.rb_MSTP.ForeColor = System.Drawing.Color.Black;
            this.rb_MSTP.Name = "rb_MSTP";
            this.tt_internal.SetToolTip(this.rb_MSTP, resources.GetString("rb_MSTP.ToolTip"));
            this.rb_MSTP.UseSelectable = true;
            this.rb_MSTP.CheckedChanged += new System.EventHandler(this.rb_MSTP_CheckedChanged);
            this.rb_MSTP.Validated += new System.EventHandler(this.control_Leave);
            // 
            // rb_IP
            // 
            resources.ApplyResources(this.rb_IP, "rb_IP");
            this.rb_IP.ForeColor = System.Drawing.Color.Black;
            this.rb_IP.Name = "rb_IP";
            this.tt_internal.SetToolTip(this.rb_IP, resources.GetString("rb_IP.ToolTip"));
            this.rb_IP.UseSelectable = true;
            this.rb_IP.CheckedChanged += new System.EventHandler(this.rb_IP_CheckedChanged);
            this.rb_IP.Validated += new System.EventHandler(this.control_Leave);
            // 
            // tb_devInstance
            // 
            resources.ApplyResources(this.tb_devInstance, "tb_devInstance");
            // 
            // 
            // 
            this.tb_devInstance.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription2");
            this.tb_devInstance.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName2");
            this.tb_devInstance.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor2")));
            this.tb_devInstance.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize2")));
            this.tb_devInstance.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode2")));
            this.tb_devInstance.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage2")));
            this.tb_devInstance.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout2")));
            this.tb_devInstance.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock2")));
            this.tb_devInstance.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle2")));
            this.tb_devInstance.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font2")));
            this.tb_devInstance.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image2")));
            this.tb_devInstance.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign2")));
            this.tb_devInstance.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex2")));
            this.tb_devInstance.CustomButton.ImageKey = resources.GetString("resource.ImageKey2");
            this.tb_devInstance.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode2")));
            this.tb_devInstance.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location2")));
            this.tb_devInstance.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize2")));
            this.tb_devInstance.CustomButton.Name = "";
            this.tb_devInstance.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft2")));
            this.tb_devInstance.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size2")));
            this.tb_devInstance.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_devInstance.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex2")));
            this.tb_devInstance.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign2")));
            this.tb_devInstance.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation2")));
            this.tb_devInstance.CustomButton.UseSelectable = true;
            this.tb_devInstance.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible2")));
            this.tb_devInstance.ForeColor = System.Drawing.Color.DimGray;
            this.tb_devInstance.Lines = new string[0];
            this.tb_devInstance.MaxLength = 32767;
            this.tb_devInstance.Name = "tb_devInstance";
            this.tb_devInstance.PasswordChar = '\0';
            this.tb_devInstance.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_devInstance.SelectedText = "";
            this.tb_devInstance.SelectionLength = 0;
            this.tb_devInstance.SelectionStart = 0;
            this.tb_devInstance.ShortcutsEnabled = true;
            this.tb_devInstance.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_internal.SetToolTip(this.tb_devInstance, resources.GetString("tb_devInstance.ToolTip"));
            this.tb_devInstance.UseSelectable = true;
            this.tb_devInstance.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_devInstance.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_devInstance.Validating += new System.ComponentModel.CancelEventHandler(this.tb_devInstance_Validating);
            this.tb_devInstance.Validated += new System.EventHandler(this.control_Leave);
            // 
            // tb_pwd
            // 
            resources.ApplyResources(this.tb_pwd, "tb_pwd");
            // 
            // 
            // 
            this.tb_pwd.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription3");
            this.tb_pwd.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName3");
            this.tb_pwd.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor3")));
            this.tb_pwd.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize3")));
            this.tb_pwd.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode3")));
            this.tb_pwd.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage3")));
            this.tb_pwd.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout3")));
            this.tb_pwd.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock3")));
            this.tb_pwd.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle3")));
            this.tb_pwd.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font3")));
            this.tb_pwd.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image3")));
            this.tb_pwd.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign3")));
            this.tb_pwd.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex3")));
            this.tb_pwd.CustomButton.ImageKey = resources.GetString("resource.ImageKey3");
            this.tb_pwd.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode3")));
            this.tb_pwd.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location3")));
            this.tb_pwd.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize3")));
            this.tb_pwd.CustomButton.Name = "";
            this.tb_pwd.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft3")));
            this.tb_pwd.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size3")));
            this.tb_pwd.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_pwd.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex3")));
            this.tb_pwd.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign3")));
            this.tb_pwd.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation3")));
            this.tb_pwd.CustomButton.UseSelectable = true;
            this.tb_pwd.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible3")));
            this.tb_pwd.ForeColor = System.Drawing.Color.DimGray;
            this.tb_pwd.Lines = new string[0];
            this.tb_pwd.MaxLength = 32767;
            this.tb_pwd.Name = "tb_pwd";
            this.tb_pwd.PasswordChar = '\0';
            this.tb_pwd.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_pwd.SelectedText = "";
            this.tb_pwd.SelectionLength = 0;
            this.tb_pwd.SelectionStart = 0;
            this.tb_pwd.ShortcutsEnabled = true;
            this.tb_pwd.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_internal.SetToolTip(this.tb_pwd, resources.GetString("tb_pwd.ToolTip"));
            this.tb_pwd.UseSelectable = true;
            this.tb_pwd.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_pwd.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_pwd.Validated += new System.EventHandler(this.control_Leave);
            // 
            // tb_deviceName
            // 
            resources.ApplyResources(this.tb_deviceName, "tb_deviceName");
            // 
            // 
            // 
            this.tb_deviceName.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription4");
            this.tb_deviceName.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName4");
            this.tb_deviceName.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor4")));
            this.tb_deviceName.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize4")));
            this.tb_deviceName.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode4")));
            this.tb_deviceName.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage4")));
            this.tb_deviceName.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout4")));
            this.tb_deviceName.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock4")));
            this.tb_deviceName.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle4")));
            this.tb_deviceName.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font4")));
            this.tb_deviceName.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image4")));
            this.tb_deviceName.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign4")));
            this.tb_deviceName.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex4")));
            this.tb_deviceName.CustomButton.ImageKey = resources.GetString("resource.ImageKey4");
            this.tb_deviceName.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode4")));
            this.tb_deviceName.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location4")));
            this.tb_deviceName.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize4")));
            this.tb_deviceName.CustomButton.Name = "";
            this.tb_deviceName.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft4")));
            this.tb_deviceName.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size4")));
            this.tb_deviceName.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_deviceName.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex4")));
            this.tb_deviceName.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign4")));
            this.tb_deviceName.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation4")));
            this.tb_deviceName.CustomButton.UseSelectable = true;
            this.tb_deviceName.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible4")));
            this.tb_deviceName.ForeColor = System.Drawing.Color.DimGray;
            this.tb_deviceName.Lines = new string[0];
            this.tb_deviceName.MaxLength = 64;
            this.tb_deviceName.Name = "tb_deviceName";
            this.tb_deviceName.PasswordChar = '\0';
            this.tb_deviceName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_deviceName.SelectedText = "";
            this.tb_deviceName.SelectionLength = 0;
            this.tb_deviceName.SelectionStart = 0;
            this.tb_deviceName.ShortcutsEnabled = true;
            this.tb_deviceName.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_internal.SetToolTip(this.tb_deviceName, resources.GetString("tb_deviceName.ToolTip"));
            this.tb_deviceName.UseSelectable = true;
            this.tb_deviceName.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_deviceName.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_deviceName.Validated += new System.EventHandler(this.control_Leave);
            // 
            // tt_internal
            // 
            this.tt_internal.StyleManager = null;
            // 
            // b_objInfo
            // 
            resources.ApplyResources(this.b_objInfo, "b_objInfo");
            this.b_objInfo.Name = "b_objInfo";
            this.tt_internal.SetToolTip(this.b_objInfo, resources.GetString("b_objInfo.ToolTip"));
            this.b_objInfo.UseSelectable = true;
            this.b_objInfo.Click += new System.EventHandler(this.b_objInfo_Click);
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label31.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label31.ForeColor = System.Drawing.Color.Black;
            this.label31.Name = "label31";
            this.tt_internal.SetToolTip(this.label31, resources.GetString("label31.ToolTip"));
            // 
            // p_foreignDev
            // 
            resources.ApplyResources(this.p_foreignDev, "p_foreignDev");
            this.p_foreignDev.Controls.Add(this.l_bbmdIP);
            this.p_foreignDev.Controls.Add(this.tb_bbmdIP);
            this.p_foreignDev.Controls.Add(this.tb_registrationTTL);
            this.p_foreignDev.Controls.Add(this.l_registrationTTL);
            this.p_foreignDev.Name = "p_foreignDev";
            this.tt_internal.SetToolTip(this.p_foreignDev, resources.GetString("p_foreignDev.ToolTip"));
            // 
            // metroLabel2
            // 
            resources.ApplyResources(this.metroLabel2, "metroLabel2");
            this.metroLabel2.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel2.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel2.ForeColor = System.Drawing.Color.Black;
            this.metroLabel2.Name = "metroLabel2";
            this.tt_internal.SetToolTip(this.metroLabel2, resources.GetString("metroLabel2.ToolTip"));
            // 
            // p_instanceMode
            // 
            resources.ApplyResources(this.p_instanceMode, "p_instanceMode");
            this.p_instanceMode.Controls.Add(this.cb_isntanceMode);
            this.p_instanceMode.Controls.Add(this.metroLabel2);
            this.p_instanceMode.Name = "p_instanceMode";
            this.tt_internal.SetToolTip(this.p_instanceMode, resources.GetString("p_instanceMode.ToolTip"));
            // 
            // cb_isntanceMode
            // 
            resources.ApplyResources(this.cb_isntanceMode, "cb_isntanceMode");
            this.cb_isntanceMode.BackColor = System.Drawing.Color.White;
            this.cb_isntanceMode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_isntanceMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_isntanceMode.FormattingEnabled = true;
            this.cb_isntanceMode.Items.AddRange(new object[] {
            resources.GetString("cb_isntanceMode.Items"),
            resources.GetString("cb_isntanceMode.Items1")});
            this.cb_isntanceMode.Name = "cb_isntanceMode";
            this.tt_internal.SetToolTip(this.cb_isntanceMode, resources.GetString("cb_isntanceMode.ToolTip"));
            this.cb_isntanceMode.SelectedIndexChanged += new System.EventHandler(this.cb_isntanceMode_SelectedIndexChanged);
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this.panel1);
            this.flowLayoutPanel2.Controls.Add(this.p_instanceMode);
            this.flowLayoutPanel2.Controls.Add(this.panel13);
            this.flowLayoutPanel2.Controls.Add(this.p_IP);
            this.flowLayoutPanel2.Controls.Add(this.p_foreignDev);
            this.flowLayoutPanel2.Controls.Add(this.p_MSTP);
            this.flowLayoutPanel2.Controls.Add(this.dgv_bdt);
            this.flowLayoutPanel2.Controls.Add(this.flowLayoutPanel1);
            this.flowLayoutPanel2.Controls.Add(this.p_advanced);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.tt_internal.SetToolTip(this.flowLayoutPanel2, resources.GetString("flowLayoutPanel2.ToolTip"));
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.label31);
            this.panel1.Controls.Add(this.b_objInfo);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.label21);
            this.panel1.Controls.Add(this.tb_devInstance);
            this.panel1.Controls.Add(this.tb_pwd);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.tb_deviceName);
            this.panel1.Name = "panel1";
            this.tt_internal.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // panel13
            // 
            resources.ApplyResources(this.panel13, "panel13");
            this.panel13.Controls.Add(this.panel4);
            this.panel13.Controls.Add(this.label14);
            this.panel13.Controls.Add(this.rb_MSTP);
            this.panel13.Controls.Add(this.rb_IP);
            this.panel13.Controls.Add(this.label9);
            this.panel13.Name = "panel13";
            this.tt_internal.SetToolTip(this.panel13, resources.GetString("panel13.ToolTip"));
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.p_extraParameters);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.tt_internal.SetToolTip(this.flowLayoutPanel1, resources.GetString("flowLayoutPanel1.ToolTip"));
            // 
            // p_extraParameters
            // 
            resources.ApplyResources(this.p_extraParameters, "p_extraParameters");
            this.p_extraParameters.Controls.Add(this.cb_advancedConfig);
            this.p_extraParameters.Name = "p_extraParameters";
            this.tt_internal.SetToolTip(this.p_extraParameters, resources.GetString("p_extraParameters.ToolTip"));
            // 
            // cb_advancedConfig
            // 
            resources.ApplyResources(this.cb_advancedConfig, "cb_advancedConfig");
            this.cb_advancedConfig.Name = "cb_advancedConfig";
            this.cb_advancedConfig.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_internal.SetToolTip(this.cb_advancedConfig, resources.GetString("cb_advancedConfig.ToolTip"));
            this.cb_advancedConfig.UseSelectable = true;
            this.cb_advancedConfig.CheckedChanged += new System.EventHandler(this.cb_advancedConfig_CheckedChanged);
            // 
            // p_advanced
            // 
            resources.ApplyResources(this.p_advanced, "p_advanced");
            this.p_advanced.Controls.Add(this.p_advancedNC);
            this.p_advanced.Controls.Add(this.p_advancedBinary);
            this.p_advanced.Controls.Add(this.p_advancedMulti);
            this.p_advanced.Controls.Add(this.p_advancedCalendars);
            this.p_advanced.Controls.Add(this.p_advancedSchedules);
            this.p_advanced.Controls.Add(this.p_advancedTrendLogs);
            this.p_advanced.Name = "p_advanced";
            this.tt_internal.SetToolTip(this.p_advanced, resources.GetString("p_advanced.ToolTip"));
            // 
            // p_advancedNC
            // 
            resources.ApplyResources(this.p_advancedNC, "p_advancedNC");
            this.p_advancedNC.Controls.Add(this.panel3);
            this.p_advancedNC.Controls.Add(this.b_notifClass);
            this.p_advancedNC.Controls.Add(this.label8);
            this.p_advancedNC.Controls.Add(this.label3);
            this.p_advancedNC.Name = "p_advancedNC";
            this.tt_internal.SetToolTip(this.p_advancedNC, resources.GetString("p_advancedNC.ToolTip"));
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = System.Drawing.Color.LightGray;
            this.panel3.Name = "panel3";
            this.tt_internal.SetToolTip(this.panel3, resources.GetString("panel3.ToolTip"));
            // 
            // b_notifClass
            // 
            resources.ApplyResources(this.b_notifClass, "b_notifClass");
            this.b_notifClass.Name = "b_notifClass";
            this.tt_internal.SetToolTip(this.b_notifClass, resources.GetString("b_notifClass.ToolTip"));
            this.b_notifClass.UseSelectable = true;
            this.b_notifClass.Click += new System.EventHandler(this.b_notifClass_Click);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label8.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Name = "label8";
            this.tt_internal.SetToolTip(this.label8, resources.GetString("label8.ToolTip"));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label3.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label3.ForeColor = System.Drawing.Color.DimGray;
            this.label3.Name = "label3";
            this.tt_internal.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // p_advancedBinary
            // 
            resources.ApplyResources(this.p_advancedBinary, "p_advancedBinary");
            this.p_advancedBinary.Controls.Add(this.panel5);
            this.p_advancedBinary.Controls.Add(this.label15);
            this.p_advancedBinary.Controls.Add(this.label17);
            this.p_advancedBinary.Controls.Add(this.b_binaryState);
            this.p_advancedBinary.Name = "p_advancedBinary";
            this.tt_internal.SetToolTip(this.p_advancedBinary, resources.GetString("p_advancedBinary.ToolTip"));
            // 
            // panel5
            // 
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.BackColor = System.Drawing.Color.LightGray;
            this.panel5.Name = "panel5";
            this.tt_internal.SetToolTip(this.panel5, resources.GetString("panel5.ToolTip"));
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label15.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label15.ForeColor = System.Drawing.Color.Black;
            this.label15.Name = "label15";
            this.tt_internal.SetToolTip(this.label15, resources.GetString("label15.ToolTip"));
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label17.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label17.ForeColor = System.Drawing.Color.DimGray;
            this.label17.Name = "label17";
            this.tt_internal.SetToolTip(this.label17, resources.GetString("label17.ToolTip"));
            // 
            // b_binaryState
            // 
            resources.ApplyResources(this.b_binaryState, "b_binaryState");
            this.b_binaryState.Name = "b_binaryState";
            this.tt_internal.SetToolTip(this.b_binaryState, resources.GetString("b_binaryState.ToolTip"));
            this.b_binaryState.UseSelectable = true;
            this.b_binaryState.Click += new System.EventHandler(this.b_binaryState_Click);
            // 
            // p_advancedMulti
            // 
            resources.ApplyResources(this.p_advancedMulti, "p_advancedMulti");
            this.p_advancedMulti.Controls.Add(this.panel6);
            this.p_advancedMulti.Controls.Add(this.label1);
            this.p_advancedMulti.Controls.Add(this.label5);
            this.p_advancedMulti.Controls.Add(this.b_multiState);
            this.p_advancedMulti.Name = "p_advancedMulti";
            this.tt_internal.SetToolTip(this.p_advancedMulti, resources.GetString("p_advancedMulti.ToolTip"));
            // 
            // panel6
            // 
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.BackColor = System.Drawing.Color.LightGray;
            this.panel6.Name = "panel6";
            this.tt_internal.SetToolTip(this.panel6, resources.GetString("panel6.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label1.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            this.tt_internal.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label5.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label5.ForeColor = System.Drawing.Color.DimGray;
            this.label5.Name = "label5";
            this.tt_internal.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // b_multiState
            // 
            resources.ApplyResources(this.b_multiState, "b_multiState");
            this.b_multiState.Name = "b_multiState";
            this.tt_internal.SetToolTip(this.b_multiState, resources.GetString("b_multiState.ToolTip"));
            this.b_multiState.UseSelectable = true;
            this.b_multiState.Click += new System.EventHandler(this.b_multiState_Click);
            // 
            // p_advancedCalendars
            // 
            resources.ApplyResources(this.p_advancedCalendars, "p_advancedCalendars");
            this.p_advancedCalendars.Controls.Add(this.panel7);
            this.p_advancedCalendars.Controls.Add(this.label24);
            this.p_advancedCalendars.Controls.Add(this.label20);
            this.p_advancedCalendars.Controls.Add(this.b_calendars);
            this.p_advancedCalendars.Name = "p_advancedCalendars";
            this.tt_internal.SetToolTip(this.p_advancedCalendars, resources.GetString("p_advancedCalendars.ToolTip"));
            // 
            // panel7
            // 
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.BackColor = System.Drawing.Color.LightGray;
            this.panel7.Controls.Add(this.label22);
            this.panel7.Controls.Add(this.panel8);
            this.panel7.Controls.Add(this.label23);
            this.panel7.Name = "panel7";
            this.tt_internal.SetToolTip(this.panel7, resources.GetString("panel7.ToolTip"));
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label22.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label22.ForeColor = System.Drawing.Color.DimGray;
            this.label22.Name = "label22";
            this.tt_internal.SetToolTip(this.label22, resources.GetString("label22.ToolTip"));
            // 
            // panel8
            // 
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.BackColor = System.Drawing.Color.LightGray;
            this.panel8.Name = "panel8";
            this.tt_internal.SetToolTip(this.panel8, resources.GetString("panel8.ToolTip"));
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label23.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label23.ForeColor = System.Drawing.Color.Black;
            this.label23.Name = "label23";
            this.tt_internal.SetToolTip(this.label23, resources.GetString("label23.ToolTip"));
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label24.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label24.ForeColor = System.Drawing.Color.Black;
            this.label24.Name = "label24";
            this.tt_internal.SetToolTip(this.label24, resources.GetString("label24.ToolTip"));
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label20.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label20.ForeColor = System.Drawing.Color.DimGray;
            this.label20.Name = "label20";
            this.tt_internal.SetToolTip(this.label20, resources.GetString("label20.ToolTip"));
            // 
            // b_calendars
            // 
            resources.ApplyResources(this.b_calendars, "b_calendars");
            this.b_calendars.Name = "b_calendars";
            this.tt_internal.SetToolTip(this.b_calendars, resources.GetString("b_calendars.ToolTip"));
            this.b_calendars.UseSelectable = true;
            this.b_calendars.Click += new System.EventHandler(this.b_calendars_Click);
            // 
            // p_advancedSchedules
            // 
            resources.ApplyResources(this.p_advancedSchedules, "p_advancedSchedules");
            this.p_advancedSchedules.Controls.Add(this.b_schedulers);
            this.p_advancedSchedules.Controls.Add(this.panel9);
            this.p_advancedSchedules.Controls.Add(this.label25);
            this.p_advancedSchedules.Controls.Add(this.label28);
            this.p_advancedSchedules.Name = "p_advancedSchedules";
            this.tt_internal.SetToolTip(this.p_advancedSchedules, resources.GetString("p_advancedSchedules.ToolTip"));
            // 
            // b_schedulers
            // 
            resources.ApplyResources(this.b_schedulers, "b_schedulers");
            this.b_schedulers.Name = "b_schedulers";
            this.tt_internal.SetToolTip(this.b_schedulers, resources.GetString("b_schedulers.ToolTip"));
            this.b_schedulers.UseSelectable = true;
            this.b_schedulers.Click += new System.EventHandler(this.b_schedulers_Click);
            // 
            // panel9
            // 
            resources.ApplyResources(this.panel9, "panel9");
            this.panel9.BackColor = System.Drawing.Color.LightGray;
            this.panel9.Controls.Add(this.label26);
            this.panel9.Controls.Add(this.panel10);
            this.panel9.Controls.Add(this.label27);
            this.panel9.Name = "panel9";
            this.tt_internal.SetToolTip(this.panel9, resources.GetString("panel9.ToolTip"));
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label26.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label26.ForeColor = System.Drawing.Color.DimGray;
            this.label26.Name = "label26";
            this.tt_internal.SetToolTip(this.label26, resources.GetString("label26.ToolTip"));
            // 
            // panel10
            // 
            resources.ApplyResources(this.panel10, "panel10");
            this.panel10.BackColor = System.Drawing.Color.LightGray;
            this.panel10.Name = "panel10";
            this.tt_internal.SetToolTip(this.panel10, resources.GetString("panel10.ToolTip"));
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label27.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label27.ForeColor = System.Drawing.Color.Black;
            this.label27.Name = "label27";
            this.tt_internal.SetToolTip(this.label27, resources.GetString("label27.ToolTip"));
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label25.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label25.ForeColor = System.Drawing.Color.DimGray;
            this.label25.Name = "label25";
            this.tt_internal.SetToolTip(this.label25, resources.GetString("label25.ToolTip"));
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label28.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label28.ForeColor = System.Drawing.Color.Black;
            this.label28.Name = "label28";
            this.tt_internal.SetToolTip(this.label28, resources.GetString("label28.ToolTip"));
            // 
            // p_advancedTrendLogs
            // 
            resources.ApplyResources(this.p_advancedTrendLogs, "p_advancedTrendLogs");
            this.p_advancedTrendLogs.Controls.Add(this.b_trendLogs);
            this.p_advancedTrendLogs.Controls.Add(this.panel11);
            this.p_advancedTrendLogs.Controls.Add(this.label29);
            this.p_advancedTrendLogs.Controls.Add(this.label30);
            this.p_advancedTrendLogs.Name = "p_advancedTrendLogs";
            this.tt_internal.SetToolTip(this.p_advancedTrendLogs, resources.GetString("p_advancedTrendLogs.ToolTip"));
            // 
            // b_trendLogs
            // 
            resources.ApplyResources(this.b_trendLogs, "b_trendLogs");
            this.b_trendLogs.Name = "b_trendLogs";
            this.tt_internal.SetToolTip(this.b_trendLogs, resources.GetString("b_trendLogs.ToolTip"));
            this.b_trendLogs.UseSelectable = true;
            this.b_trendLogs.Click += new System.EventHandler(this.b_trendLogs_Click);
            // 
            // panel11
            // 
            resources.ApplyResources(this.panel11, "panel11");
            this.panel11.BackColor = System.Drawing.Color.LightGray;
            this.panel11.Controls.Add(this.label18);
            this.panel11.Controls.Add(this.panel12);
            this.panel11.Controls.Add(this.label19);
            this.panel11.Name = "panel11";
            this.tt_internal.SetToolTip(this.panel11, resources.GetString("panel11.ToolTip"));
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label18.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label18.ForeColor = System.Drawing.Color.DimGray;
            this.label18.Name = "label18";
            this.tt_internal.SetToolTip(this.label18, resources.GetString("label18.ToolTip"));
            // 
            // panel12
            // 
            resources.ApplyResources(this.panel12, "panel12");
            this.panel12.BackColor = System.Drawing.Color.LightGray;
            this.panel12.Name = "panel12";
            this.tt_internal.SetToolTip(this.panel12, resources.GetString("panel12.ToolTip"));
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label19.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label19.ForeColor = System.Drawing.Color.Black;
            this.label19.Name = "label19";
            this.tt_internal.SetToolTip(this.label19, resources.GetString("label19.ToolTip"));
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label29.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label29.ForeColor = System.Drawing.Color.DimGray;
            this.label29.Name = "label29";
            this.tt_internal.SetToolTip(this.label29, resources.GetString("label29.ToolTip"));
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label30.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label30.ForeColor = System.Drawing.Color.Black;
            this.label30.Name = "label30";
            this.tt_internal.SetToolTip(this.label30, resources.GetString("label30.ToolTip"));
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewCheckBoxColumn1, "dataGridViewCheckBoxColumn1");
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            // 
            // frmInternalBacnet
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.flowLayoutPanel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmInternalBacnet";
            this.tt_internal.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.frmInternalBacnet_Load);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.frmInternalBacnet_MouseClick);
            this.p_IP.ResumeLayout(false);
            this.p_IP.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tb_udpPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_bdt)).EndInit();
            this.p_MSTP.ResumeLayout(false);
            this.p_MSTP.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_macAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_maxFrames)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_maxMasters)).EndInit();
            this.p_foreignDev.ResumeLayout(false);
            this.p_foreignDev.PerformLayout();
            this.p_instanceMode.ResumeLayout(false);
            this.p_instanceMode.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel13.ResumeLayout(false);
            this.panel13.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.p_extraParameters.ResumeLayout(false);
            this.p_extraParameters.PerformLayout();
            this.p_advanced.ResumeLayout(false);
            this.p_advancedNC.ResumeLayout(false);
            this.p_advancedNC.PerformLayout();
            this.p_advancedBinary.ResumeLayout(false);
            this.p_advancedBinary.PerformLayout();
            this.p_advancedMulti.ResumeLayout(false);
            this.p_advancedMulti.PerformLayout();
            this.p_advancedCalendars.ResumeLayout(false);
            this.p_advancedCalendars.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.p_advancedSchedules.ResumeLayout(false);
            this.p_advancedSchedules.PerformLayout();
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.p_advancedTrendLogs.ResumeLayout(false);
            this.p_advancedTrendLogs.PerformLayout();
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public System.Windows.Forms.Panel p_IP;
        public System.Windows.Forms.Panel p_MSTP;
        public MetroFramework.Components.MetroToolTip tt_internal;
        public System.Windows.Forms.ComboBox cb_baudrate;
        public ComboBoxEx cb_networkRole;
        public System.Windows.Forms.DataGridView dgv_bdt;
        public System.Windows.Forms.Panel panel2;
        public System.Windows.Forms.Panel panel4;
        public System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        public System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        public System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        public System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        public System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        public System.Windows.Forms.Panel p_foreignDev;
        public NumericBoxEx tb_udpPort;
        public ComboBoxEx cb_isntanceMode;
        private System.Windows.Forms.Panel p_instanceMode;
        public NumericBoxEx nb_maxMasters;
        public NumericBoxEx nb_maxFrames;
        public NumericBoxEx nb_macAddress;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel13;
        private MetroFramework.Controls.MetroLabel label21;
        private MetroFramework.Controls.MetroLabel label14;
        private MetroFramework.Controls.MetroButton b_objInfo;
        private MetroFramework.Controls.MetroLabel l_registrationTTL;
        private MetroFramework.Controls.MetroLabel label6;
        private MetroFramework.Controls.MetroLabel label7;
        private MetroFramework.Controls.MetroLabel label10;
        private MetroFramework.Controls.MetroLabel label11;
        private MetroFramework.Controls.MetroLabel label12;
        private MetroFramework.Controls.MetroLabel label13;
        private MetroFramework.Controls.MetroLabel label2;
        private MetroFramework.Controls.MetroLabel label4;
        private MetroFramework.Controls.MetroLabel l_bbmdIP;
        private MetroFramework.Controls.MetroLabel label9;
        private MetroFramework.Controls.MetroLabel label16;
        private MetroFramework.Controls.MetroLabel label31;
        public System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        public TransparentPanel p_extraParameters;
        public System.Windows.Forms.FlowLayoutPanel p_advanced;
        public System.Windows.Forms.Panel p_advancedNC;
        public System.Windows.Forms.Panel panel3;
        private MetroFramework.Controls.MetroButton b_notifClass;
        private MetroFramework.Controls.MetroLabel label8;
        private MetroFramework.Controls.MetroLabel label3;
        public System.Windows.Forms.Panel p_advancedBinary;
        public System.Windows.Forms.Panel panel5;
        private MetroFramework.Controls.MetroLabel label15;
        private MetroFramework.Controls.MetroLabel label17;
        private MetroFramework.Controls.MetroButton b_binaryState;
        public System.Windows.Forms.Panel p_advancedMulti;
        public System.Windows.Forms.Panel panel6;
        private MetroFramework.Controls.MetroLabel label1;
        private MetroFramework.Controls.MetroLabel label5;
        private MetroFramework.Controls.MetroButton b_multiState;
        public System.Windows.Forms.Panel p_advancedCalendars;
        public System.Windows.Forms.Panel panel7;
        private MetroFramework.Controls.MetroLabel label22;
        public System.Windows.Forms.Panel panel8;
        private MetroFramework.Controls.MetroLabel label23;
        private MetroFramework.Controls.MetroLabel label24;
        private MetroFramework.Controls.MetroLabel label20;
        private MetroFramework.Controls.MetroButton b_calendars;
        public System.Windows.Forms.Panel p_advancedSchedules;
        private MetroFramework.Controls.MetroButton b_schedulers;
        public System.Windows.Forms.Panel panel9;
        private MetroFramework.Controls.MetroLabel label26;
        public System.Windows.Forms.Panel panel10;
        private MetroFramework.Controls.MetroLabel label27;
        private MetroFramework.Controls.MetroLabel label25;
        private MetroFramework.Controls.MetroLabel label28;
        public System.Windows.Forms.Panel p_advancedTrendLogs;
        private MetroFramework.Controls.MetroButton b_trendLogs;
        public System.Windows.Forms.Panel panel11;
        private MetroFramework.Controls.MetroLabel label18;
        public System.Windows.Forms.Panel panel12;
        private MetroFramework.Controls.MetroLabel label19;
        private MetroFramework.Controls.MetroLabel label29;
        private MetroFramework.Controls.MetroLabel label30;
        private MetroFramework.Controls.MetroLabel metroLabel2;
        private MetroFramework.Controls.MetroCheckBox cb_advancedConfig;
        private System.Windows.Forms.DataGridViewCheckBoxColumn col_enabled;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_IP;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_port;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_mask;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_desc;
        public MetroFramework.Controls.MetroTextBox tb_bbmdIP;
        public MetroFramework.Controls.MetroTextBox tb_registrationTTL;
        public MetroFramework.Controls.MetroTextBox tb_deviceName;
        public MetroFramework.Controls.MetroTextBox tb_pwd;
        public MetroFramework.Controls.MetroTextBox tb_devInstance;
        public MetroFramework.Controls.MetroRadioButton rb_IP;
        public MetroFramework.Controls.MetroRadioButton rb_MSTP;
    }
}
