using QuameTix.JalvirixUtils;

namespace QuameTix.Protocols.BAC.External
{
    partial class frmExternalBacnet
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExternalBacnet));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.p_bbmd = new System.Windows.Forms.Panel();
            this.dgv_bdt = new System.Windows.Forms.DataGridView();
            this.p_MSTPParams = new System.Windows.Forms.Panel();
            this.nb_maxFrames = new NumericBoxEx();
            this.nb_maxMasters = new NumericBoxEx();
            this.nb_macAddress = new NumericBoxEx();
            this.cb_baudrate = new System.Windows.Forms.ComboBox();
            this.label10 = new MetroFramework.Controls.MetroLabel();
            this.label13 = new MetroFramework.Controls.MetroLabel();
            this.label11 = new MetroFramework.Controls.MetroLabel();
            this.label12 = new MetroFramework.Controls.MetroLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.flp_gwMode = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label9 = new MetroFramework.Controls.MetroLabel();
            this.label14 = new MetroFramework.Controls.MetroLabel();
            this.rb_IP = new MetroFramework.Controls.MetroRadioButton();
            this.rb_MSTP = new MetroFramework.Controls.MetroRadioButton();
            this.p_ipParams = new System.Windows.Forms.Panel();
            this.cb_networkRole = new ComboBoxEx();
            this.label4 = new MetroFramework.Controls.MetroLabel();
            this.label16 = new MetroFramework.Controls.MetroLabel();
            this.tb_udpPort = new MetroFramework.Controls.MetroTextBox();
            this.p_ipForeignDev = new System.Windows.Forms.Panel();
            this.tb_registrationTTL = new MetroFramework.Controls.MetroTextBox();
            this.l_bbmdIP = new MetroFramework.Controls.MetroLabel();
            this.tb_bbmdIP = new MetroFramework.Controls.MetroTextBox();
            this.l_registrationTTL = new MetroFramework.Controls.MetroLabel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.b_scanDevices = new MetroFramework.Controls.MetroButton();
            this.metroLabel5 = new MetroFramework.Controls.MetroLabel();
            this.label27 = new MetroFramework.Controls.MetroLabel();
            this.p_generalConfig = new System.Windows.Forms.Panel();
            this.cb_seqComms = new MetroFramework.Controls.MetroCheckBox();
            this.nb_devInstance = new NumericBoxEx();
            this.label21 = new MetroFramework.Controls.MetroLabel();
            this.tb_pwd = new MetroFramework.Controls.MetroTextBox();
            this.label2 = new MetroFramework.Controls.MetroLabel();
            this.label7 = new MetroFramework.Controls.MetroLabel();
            this.label6 = new MetroFramework.Controls.MetroLabel();
            this.tb_deviceName = new MetroFramework.Controls.MetroTextBox();
            this.p_devicesConfig = new System.Windows.Forms.Panel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.p_addDevices = new System.Windows.Forms.Panel();
            this.label47 = new MetroFramework.Controls.MetroLabel();
            this.cb_addTemplate = new MetroFramework.Controls.MetroCheckBox();
            this.b_addDevice = new MetroFramework.Controls.MetroButton();
            this.nb_devToAdd = new NumericBoxEx();
            this.p_device = new CustomPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.label24 = new MetroFramework.Controls.MetroLabel();
            this.cb_destType = new ComboBoxEx();
            this.tb_devDescription = new MetroFramework.Controls.MetroTextBox();
            this.label36 = new MetroFramework.Controls.MetroLabel();
            this.p_netNumber = new System.Windows.Forms.Panel();
            this.nb_devNetNumber = new NumericBoxEx();
            this.label35 = new MetroFramework.Controls.MetroLabel();
            this.p_objInstance = new System.Windows.Forms.Panel();
            this.nb_devObjInstance = new NumericBoxEx();
            this.label29 = new MetroFramework.Controls.MetroLabel();
            this.p_macAddress = new System.Windows.Forms.Panel();
            this.nb_destMACAddress = new NumericBoxEx();
            this.l_destAddress = new MetroFramework.Controls.MetroLabel();
            this.p_otherAddress = new System.Windows.Forms.Panel();
            this.tb_destOtherAddress = new MetroFramework.Controls.MetroTextBox();
            this.metroLabel3 = new MetroFramework.Controls.MetroLabel();
            this.p_ipPort = new System.Windows.Forms.Panel();
            this.l_port = new MetroFramework.Controls.MetroLabel();
            this.tb_destIPPort = new MetroFramework.Controls.MetroTextBox();
            this.label28 = new MetroFramework.Controls.MetroLabel();
            this.nb_destPort = new NumericBoxEx();
            this.p_readType = new System.Windows.Forms.Panel();
            this.label17 = new MetroFramework.Controls.MetroLabel();
            this.cb_devReadType = new ComboBoxEx();
            this.p_writePriority = new System.Windows.Forms.Panel();
            this.label18 = new MetroFramework.Controls.MetroLabel();
            this.cb_devWritePriority = new ComboBoxEx();
            this.p_lifePriority = new System.Windows.Forms.Panel();
            this.metroLabel1 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel2 = new MetroFramework.Controls.MetroLabel();
            this.nb_devKeepAlive = new NumericBoxEx();
            this.label20 = new MetroFramework.Controls.MetroLabel();
            this.label19 = new MetroFramework.Controls.MetroLabel();
            this.nb_devCOVPriority = new NumericBoxEx();
            this.p_timeInterFrame = new System.Windows.Forms.Panel();
            this.nb_devTimeInterframe = new NumericBoxEx();
            this.metroLabel4 = new MetroFramework.Controls.MetroLabel();
            this.p_deleteDevice = new System.Windows.Forms.Panel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.label48 = new MetroFramework.Controls.MetroLabel();
            this.b_deleteDevice = new MetroFramework.Controls.MetroButton();
            this.tv_devices = new TriStateTreeView();
            this.label15 = new MetroFramework.Controls.MetroLabel();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tt_internal = new MetroFramework.Components.MetroToolTip();
            this.col_enabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.col_IP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_port = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_mask = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_desc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.p_bbmd.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_bdt)).BeginInit();
            this.p_MSTPParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_maxFrames)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_maxMasters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_macAddress)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel6.SuspendLayout();
            this.flp_gwMode.SuspendLayout();
            this.panel1.SuspendLayout();
            this.p_ipParams.SuspendLayout();
            this.p_ipForeignDev.SuspendLayout();
            this.panel5.SuspendLayout();
            this.p_generalConfig.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devInstance)).BeginInit();
            this.p_devicesConfig.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.p_addDevices.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devToAdd)).BeginInit();
            this.p_device.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel8.SuspendLayout();
            this.p_netNumber.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devNetNumber)).BeginInit();
            this.p_objInstance.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devObjInstance)).BeginInit();
            this.p_macAddress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_destMACAddress)).BeginInit();
            this.p_otherAddress.SuspendLayout();
            this.p_ipPort.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_destPort)).BeginInit();
            this.p_readType.SuspendLayout();
            this.p_writePriority.SuspendLayout();
            this.p_lifePriority.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devKeepAlive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devCOVPriority)).BeginInit();
            this.p_timeInterFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devTimeInterframe)).BeginInit();
            this.p_deleteDevice.SuspendLayout();
            this.SuspendLayout();
            // 
            // p_bbmd
            // 
            resources.ApplyResources(this.p_bbmd, "p_bbmd");
            this.p_bbmd.Controls.Add(this.dgv_bdt);
            this.p_bbmd.Name = "p_bbmd";
            this.tt_internal.SetToolTip(this.p_bbmd, resources.GetString("p_bbmd.ToolTip"));
            // 
            // dgv_bdt
            // 
            resources.ApplyResources(this.dgv_bdt, "dgv_bdt");
            this.dgv_bdt.AllowUserToAddRows = false;
            this.dgv_bdt.AllowUserToDeleteRows = false;
            this.dgv_bdt.AllowUserToResizeRows = false;
            this.dgv_bdt.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgv_bdt.BackgroundColor = System.Drawing.Color.White;
            this.dgv_bdt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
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
            // p_MSTPParams
            // 
            resources.ApplyResources(this.p_MSTPParams, "p_MSTPParams");
            this.p_MSTPParams.Controls.Add(this.nb_maxFrames);
            this.p_MSTPParams.Controls.Add(this.nb_maxMasters);
            this.p_MSTPParams.Controls.Add(this.nb_macAddress);
            this.p_MSTPParams.Controls.Add(this.cb_baudrate);
            this.p_MSTPParams.Controls.Add(this.label10);
            this.p_MSTPParams.Controls.Add(this.label13);
            this.p_MSTPParams.Controls.Add(this.label11);
            this.p_MSTPParams.Controls.Add(this.label12);
            this.p_MSTPParams.Name = "p_MSTPParams";
            this.tt_internal.SetToolTip(this.p_MSTPParams, resources.GetString("p_MSTPParams.ToolTip"));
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
            this.nb_macAddress.Validated += new System.EventHandler(this.control_Leave);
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
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label10.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Name = "label10";
            this.tt_internal.SetToolTip(this.label10, resources.GetString("label10.ToolTip"));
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
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.Color.LightGray;
            this.panel2.Name = "panel2";
            this.tt_internal.SetToolTip(this.panel2, resources.GetString("panel2.ToolTip"));
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.BackColor = System.Drawing.Color.LightGray;
            this.panel4.Name = "panel4";
            this.tt_internal.SetToolTip(this.panel4, resources.GetString("panel4.ToolTip"));
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = System.Drawing.Color.LightGray;
            this.panel3.Name = "panel3";
            this.tt_internal.SetToolTip(this.panel3, resources.GetString("panel3.ToolTip"));
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panel6, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.panel5, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.p_generalConfig, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.p_devicesConfig, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tt_internal.SetToolTip(this.tableLayoutPanel1, resources.GetString("tableLayoutPanel1.ToolTip"));
            // 
            // panel6
            // 
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Controls.Add(this.flp_gwMode);
            this.panel6.Name = "panel6";
            this.tt_internal.SetToolTip(this.panel6, resources.GetString("panel6.ToolTip"));
            // 
            // flp_gwMode
            // 
            resources.ApplyResources(this.flp_gwMode, "flp_gwMode");
            this.flp_gwMode.Controls.Add(this.panel1);
            this.flp_gwMode.Controls.Add(this.p_ipParams);
            this.flp_gwMode.Controls.Add(this.p_ipForeignDev);
            this.flp_gwMode.Controls.Add(this.p_MSTPParams);
            this.flp_gwMode.Controls.Add(this.p_bbmd);
            this.flp_gwMode.Name = "flp_gwMode";
            this.tt_internal.SetToolTip(this.flp_gwMode, resources.GetString("flp_gwMode.ToolTip"));
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.label14);
            this.panel1.Controls.Add(this.rb_IP);
            this.panel1.Controls.Add(this.rb_MSTP);
            this.panel1.Name = "panel1";
            this.tt_internal.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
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
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label14.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label14.ForeColor = System.Drawing.Color.DimGray;
            this.label14.Name = "label14";
            this.tt_internal.SetToolTip(this.label14, resources.GetString("label14.ToolTip"));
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
            // p_ipParams
            // 
            resources.ApplyResources(this.p_ipParams, "p_ipParams");
            this.p_ipParams.Controls.Add(this.cb_networkRole);
            this.p_ipParams.Controls.Add(this.label4);
            this.p_ipParams.Controls.Add(this.label16);
            this.p_ipParams.Controls.Add(this.tb_udpPort);
            this.p_ipParams.Name = "p_ipParams";
            this.tt_internal.SetToolTip(this.p_ipParams, resources.GetString("p_ipParams.ToolTip"));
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
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label4.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Name = "label4";
            this.tt_internal.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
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
            // tb_udpPort
            // 
            resources.ApplyResources(this.tb_udpPort, "tb_udpPort");
            this.tb_udpPort.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription");
            this.tb_udpPort.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName");
            this.tb_udpPort.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor")));
            this.tb_udpPort.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize")));
            this.tb_udpPort.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode")));
            this.tb_udpPort.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage")));
            this.tb_udpPort.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout")));
            this.tb_udpPort.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock")));
            this.tb_udpPort.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle")));
            this.tb_udpPort.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font")));
            this.tb_udpPort.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            this.tb_udpPort.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign")));
            this.tb_udpPort.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex")));
            this.tb_udpPort.CustomButton.ImageKey = resources.GetString("resource.ImageKey");
            this.tb_udpPort.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode")));
            this.tb_udpPort.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location")));
            this.tb_udpPort.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize")));
            this.tb_udpPort.CustomButton.Name = "";
            this.tb_udpPort.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft")));
            this.tb_udpPort.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size")));
            this.tb_udpPort.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_udpPort.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex")));
            this.tb_udpPort.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign")));
            this.tb_udpPort.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation")));
            this.tb_udpPort.CustomButton.UseSelectable = true;
            this.tb_udpPort.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible")));
            this.tb_udpPort.ForeColor = System.Drawing.Color.DimGray;
            this.tb_udpPort.Lines = new string[0];
            this.tb_udpPort.MaxLength = 32767;
            this.tb_udpPort.Name = "tb_udpPort";
            this.tb_udpPort.PasswordChar = '\0';
            this.tb_udpPort.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_udpPort.SelectedText = "";
            this.tb_udpPort.SelectionLength = 0;
            this.tb_udpPort.SelectionStart = 0;
            this.tb_udpPort.ShortcutsEnabled = true;
            this.tb_udpPort.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_internal.SetToolTip(this.tb_udpPort, resources.GetString("tb_udpPort.ToolTip"));
            this.tb_udpPort.UseSelectable = true;
            this.tb_udpPort.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_udpPort.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_udpPort.Validating += new System.ComponentModel.CancelEventHandler(this.tb_udpPort_Validating);
            this.tb_udpPort.Validated += new System.EventHandler(this.tb_udpPort_Validated);
            // 
            // p_ipForeignDev
            // 
            resources.ApplyResources(this.p_ipForeignDev, "p_ipForeignDev");
            this.p_ipForeignDev.Controls.Add(this.tb_registrationTTL);
            this.p_ipForeignDev.Controls.Add(this.l_bbmdIP);
            this.p_ipForeignDev.Controls.Add(this.tb_bbmdIP);
            this.p_ipForeignDev.Controls.Add(this.l_registrationTTL);
            this.p_ipForeignDev.Name = "p_ipForeignDev";
            this.tt_internal.SetToolTip(this.p_ipForeignDev, resources.GetString("p_ipForeignDev.ToolTip"));
            // 
            // tb_registrationTTL
            // 
            resources.ApplyResources(this.tb_registrationTTL, "tb_registrationTTL");
            this.tb_registrationTTL.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription1");
            this.tb_registrationTTL.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName1");
            this.tb_registrationTTL.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor1")));
            this.tb_registrationTTL.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize1")));
            this.tb_registrationTTL.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode1")));
            this.tb_registrationTTL.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage1")));
            this.tb_registrationTTL.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout1")));
            this.tb_registrationTTL.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock1")));
            this.tb_registrationTTL.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle1")));
            this.tb_registrationTTL.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font1")));
            this.tb_registrationTTL.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image1")));
            this.tb_registrationTTL.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign1")));
            this.tb_registrationTTL.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex1")));
            this.tb_registrationTTL.CustomButton.ImageKey = resources.GetString("resource.ImageKey1");
            this.tb_registrationTTL.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode1")));
            this.tb_registrationTTL.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location1")));
            this.tb_registrationTTL.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize1")));
            this.tb_registrationTTL.CustomButton.Name = "";
            this.tb_registrationTTL.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft1")));
            this.tb_registrationTTL.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size1")));
            this.tb_registrationTTL.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_registrationTTL.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex1")));
            this.tb_registrationTTL.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign1")));
            this.tb_registrationTTL.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation1")));
            this.tb_registrationTTL.CustomButton.UseSelectable = true;
            this.tb_registrationTTL.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible1")));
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
            // l_bbmdIP
            // 
            resources.ApplyResources(this.l_bbmdIP, "l_bbmdIP");
            this.l_bbmdIP.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_bbmdIP.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_bbmdIP.ForeColor = System.Drawing.Color.Black;
            this.l_bbmdIP.Name = "l_bbmdIP";
            this.tt_internal.SetToolTip(this.l_bbmdIP, resources.GetString("l_bbmdIP.ToolTip"));
            // 
            // tb_bbmdIP
            // 
            resources.ApplyResources(this.tb_bbmdIP, "tb_bbmdIP");
            this.tb_bbmdIP.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription2");
            this.tb_bbmdIP.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName2");
            this.tb_bbmdIP.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor2")));
            this.tb_bbmdIP.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize2")));
            this.tb_bbmdIP.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode2")));
            this.tb_bbmdIP.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage2")));
            this.tb_bbmdIP.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout2")));
            this.tb_bbmdIP.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock2")));
            this.tb_bbmdIP.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle2")));
            this.tb_bbmdIP.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font2")));
            this.tb_bbmdIP.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image2")));
            this.tb_bbmdIP.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign2")));
            this.tb_bbmdIP.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex2")));
            this.tb_bbmdIP.CustomButton.ImageKey = resources.GetString("resource.ImageKey2");
            this.tb_bbmdIP.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode2")));
            this.tb_bbmdIP.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location2")));
            this.tb_bbmdIP.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize2")));
            this.tb_bbmdIP.CustomButton.Name = "";
            this.tb_bbmdIP.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft2")));
            this.tb_bbmdIP.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size2")));
            this.tb_bbmdIP.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_bbmdIP.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex2")));
            this.tb_bbmdIP.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign2")));
            this.tb_bbmdIP.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation2")));
            this.tb_bbmdIP.CustomButton.UseSelectable = true;
            this.tb_bbmdIP.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible2")));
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
            // l_registrationTTL
            // 
            resources.ApplyResources(this.l_registrationTTL, "l_registrationTTL");
            this.l_registrationTTL.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_registrationTTL.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_registrationTTL.ForeColor = System.Drawing.Color.Black;
            this.l_registrationTTL.Name = "l_registrationTTL";
            this.tt_internal.SetToolTip(this.l_registrationTTL, resources.GetString("l_registrationTTL.ToolTip"));
            // 
            // panel5
            // 
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Controls.Add(this.panel7);
            this.panel5.Controls.Add(this.b_scanDevices);
            this.panel5.Controls.Add(this.metroLabel5);
            this.panel5.Controls.Add(this.label27);
            this.panel5.Name = "panel5";
            this.tt_internal.SetToolTip(this.panel5, resources.GetString("panel5.ToolTip"));
            // 
            // panel7
            // 
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.BackColor = System.Drawing.Color.LightGray;
            this.panel7.Name = "panel7";
            this.tt_internal.SetToolTip(this.panel7, resources.GetString("panel7.ToolTip"));
            // 
            // b_scanDevices
            // 
            resources.ApplyResources(this.b_scanDevices, "b_scanDevices");
            this.b_scanDevices.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_scanDevices.ForeColor = System.Drawing.Color.DimGray;
            this.b_scanDevices.Name = "b_scanDevices";
            this.tt_internal.SetToolTip(this.b_scanDevices, resources.GetString("b_scanDevices.ToolTip"));
            this.b_scanDevices.UseSelectable = true;
            this.b_scanDevices.UseVisualStyleBackColor = false;
            this.b_scanDevices.Click += new System.EventHandler(this.b_scanDevices_Click);
            // 
            // metroLabel5
            // 
            resources.ApplyResources(this.metroLabel5, "metroLabel5");
            this.metroLabel5.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.metroLabel5.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel5.ForeColor = System.Drawing.Color.DimGray;
            this.metroLabel5.Name = "metroLabel5";
            this.tt_internal.SetToolTip(this.metroLabel5, resources.GetString("metroLabel5.ToolTip"));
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
            // p_generalConfig
            // 
            resources.ApplyResources(this.p_generalConfig, "p_generalConfig");
            this.p_generalConfig.Controls.Add(this.cb_seqComms);
            this.p_generalConfig.Controls.Add(this.nb_devInstance);
            this.p_generalConfig.Controls.Add(this.panel2);
            this.p_generalConfig.Controls.Add(this.label21);
            this.p_generalConfig.Controls.Add(this.tb_pwd);
            this.p_generalConfig.Controls.Add(this.label2);
            this.p_generalConfig.Controls.Add(this.label7);
            this.p_generalConfig.Controls.Add(this.label6);
            this.p_generalConfig.Controls.Add(this.tb_deviceName);
            this.p_generalConfig.Name = "p_generalConfig";
            this.tt_internal.SetToolTip(this.p_generalConfig, resources.GetString("p_generalConfig.ToolTip"));
            // 
            // cb_seqComms
            // 
            resources.ApplyResources(this.cb_seqComms, "cb_seqComms");
            this.cb_seqComms.Name = "cb_seqComms";
            this.cb_seqComms.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_internal.SetToolTip(this.cb_seqComms, resources.GetString("cb_seqComms.ToolTip"));
            this.cb_seqComms.UseSelectable = true;
            this.cb_seqComms.Validated += new System.EventHandler(this.control_Leave);
            // 
            // nb_devInstance
            // 
            resources.ApplyResources(this.nb_devInstance, "nb_devInstance");
            this.nb_devInstance.Maximum = new decimal(new int[] {
            4194302,
            0,
            0,
            0});
            this.nb_devInstance.Name = "nb_devInstance";
            this.tt_internal.SetToolTip(this.nb_devInstance, resources.GetString("nb_devInstance.ToolTip"));
            this.nb_devInstance.Validated += new System.EventHandler(this.control_Leave);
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
            // tb_pwd
            // 
            resources.ApplyResources(this.tb_pwd, "tb_pwd");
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
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label2.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            this.tt_internal.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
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
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label6.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Name = "label6";
            this.tt_internal.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // tb_deviceName
            // 
            resources.ApplyResources(this.tb_deviceName, "tb_deviceName");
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
            // p_devicesConfig
            // 
            resources.ApplyResources(this.p_devicesConfig, "p_devicesConfig");
            this.p_devicesConfig.Controls.Add(this.flowLayoutPanel2);
            this.p_devicesConfig.Controls.Add(this.tv_devices);
            this.p_devicesConfig.Controls.Add(this.panel3);
            this.p_devicesConfig.Controls.Add(this.label15);
            this.p_devicesConfig.Name = "p_devicesConfig";
            this.tt_internal.SetToolTip(this.p_devicesConfig, resources.GetString("p_devicesConfig.ToolTip"));
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this.p_addDevices);
            this.flowLayoutPanel2.Controls.Add(this.p_device);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.tt_internal.SetToolTip(this.flowLayoutPanel2, resources.GetString("flowLayoutPanel2.ToolTip"));
            // 
            // p_addDevices
            // 
            resources.ApplyResources(this.p_addDevices, "p_addDevices");
            this.p_addDevices.Controls.Add(this.label47);
            this.p_addDevices.Controls.Add(this.cb_addTemplate);
            this.p_addDevices.Controls.Add(this.b_addDevice);
            this.p_addDevices.Controls.Add(this.nb_devToAdd);
            this.p_addDevices.Name = "p_addDevices";
            this.tt_internal.SetToolTip(this.p_addDevices, resources.GetString("p_addDevices.ToolTip"));
            // 
            // label47
            // 
            resources.ApplyResources(this.label47, "label47");
            this.label47.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label47.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label47.ForeColor = System.Drawing.Color.Black;
            this.label47.Name = "label47";
            this.tt_internal.SetToolTip(this.label47, resources.GetString("label47.ToolTip"));
            // 
            // cb_addTemplate
            // 
            resources.ApplyResources(this.cb_addTemplate, "cb_addTemplate");
            this.cb_addTemplate.Name = "cb_addTemplate";
            this.cb_addTemplate.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_internal.SetToolTip(this.cb_addTemplate, resources.GetString("cb_addTemplate.ToolTip"));
            this.cb_addTemplate.UseSelectable = true;
            // 
            // b_addDevice
            // 
            resources.ApplyResources(this.b_addDevice, "b_addDevice");
            this.b_addDevice.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_addDevice.ForeColor = System.Drawing.Color.DimGray;
            this.b_addDevice.Name = "b_addDevice";
            this.tt_internal.SetToolTip(this.b_addDevice, resources.GetString("b_addDevice.ToolTip"));
            this.b_addDevice.UseSelectable = true;
            this.b_addDevice.UseVisualStyleBackColor = false;
            this.b_addDevice.Click += new System.EventHandler(this.b_addDevice_Click);
            // 
            // nb_devToAdd
            // 
            resources.ApplyResources(this.nb_devToAdd, "nb_devToAdd");
            this.nb_devToAdd.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nb_devToAdd.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nb_devToAdd.Name = "nb_devToAdd";
            this.tt_internal.SetToolTip(this.nb_devToAdd, resources.GetString("nb_devToAdd.ToolTip"));
            this.nb_devToAdd.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // p_device
            // 
            resources.ApplyResources(this.p_device, "p_device");
            this.p_device.BorderColor = System.Drawing.Color.Transparent;
            this.p_device.Controls.Add(this.flowLayoutPanel1);
            this.p_device.Name = "p_device";
            this.tt_internal.SetToolTip(this.p_device, resources.GetString("p_device.ToolTip"));
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.panel8);
            this.flowLayoutPanel1.Controls.Add(this.p_netNumber);
            this.flowLayoutPanel1.Controls.Add(this.p_objInstance);
            this.flowLayoutPanel1.Controls.Add(this.p_macAddress);
            this.flowLayoutPanel1.Controls.Add(this.p_otherAddress);
            this.flowLayoutPanel1.Controls.Add(this.p_ipPort);
            this.flowLayoutPanel1.Controls.Add(this.p_readType);
            this.flowLayoutPanel1.Controls.Add(this.p_writePriority);
            this.flowLayoutPanel1.Controls.Add(this.p_lifePriority);
            this.flowLayoutPanel1.Controls.Add(this.p_timeInterFrame);
            this.flowLayoutPanel1.Controls.Add(this.p_deleteDevice);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.tt_internal.SetToolTip(this.flowLayoutPanel1, resources.GetString("flowLayoutPanel1.ToolTip"));
            // 
            // panel8
            // 
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Controls.Add(this.label24);
            this.panel8.Controls.Add(this.cb_destType);
            this.panel8.Controls.Add(this.tb_devDescription);
            this.panel8.Controls.Add(this.label36);
            this.panel8.Name = "panel8";
            this.tt_internal.SetToolTip(this.panel8, resources.GetString("panel8.ToolTip"));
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
            // cb_destType
            // 
            resources.ApplyResources(this.cb_destType, "cb_destType");
            this.cb_destType.BackColor = System.Drawing.Color.White;
            this.cb_destType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_destType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_destType.DropDownWidth = 134;
            this.cb_destType.FormattingEnabled = true;
            this.cb_destType.Items.AddRange(new object[] {
            resources.GetString("cb_destType.Items"),
            resources.GetString("cb_destType.Items1"),
            resources.GetString("cb_destType.Items2"),
            resources.GetString("cb_destType.Items3")});
            this.cb_destType.Name = "cb_destType";
            this.tt_internal.SetToolTip(this.cb_destType, resources.GetString("cb_destType.ToolTip"));
            this.cb_destType.SelectedIndexChanged += new System.EventHandler(this.cb_destType_SelectedIndexChanged);
            this.cb_destType.Validated += new System.EventHandler(this.UpdateDeviceNoRefresh);
            // 
            // tb_devDescription
            // 
            resources.ApplyResources(this.tb_devDescription, "tb_devDescription");
            this.tb_devDescription.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription5");
            this.tb_devDescription.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName5");
            this.tb_devDescription.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor5")));
            this.tb_devDescription.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize5")));
            this.tb_devDescription.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode5")));
            this.tb_devDescription.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage5")));
            this.tb_devDescription.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout5")));
            this.tb_devDescription.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock5")));
            this.tb_devDescription.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle5")));
            this.tb_devDescription.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font5")));
            this.tb_devDescription.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image5")));
            this.tb_devDescription.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign5")));
            this.tb_devDescription.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex5")));
            this.tb_devDescription.CustomButton.ImageKey = resources.GetString("resource.ImageKey5");
            this.tb_devDescription.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode5")));
            this.tb_devDescription.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location5")));
            this.tb_devDescription.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize5")));
            this.tb_devDescription.CustomButton.Name = "";
            this.tb_devDescription.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft5")));
            this.tb_devDescription.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size5")));
            this.tb_devDescription.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_devDescription.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex5")));
            this.tb_devDescription.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign5")));
            this.tb_devDescription.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation5")));
            this.tb_devDescription.CustomButton.UseSelectable = true;
            this.tb_devDescription.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible5")));
            this.tb_devDescription.ForeColor = System.Drawing.Color.DimGray;
            this.tb_devDescription.Lines = new string[0];
            this.tb_devDescription.MaxLength = 64;
            this.tb_devDescription.Name = "tb_devDescription";
            this.tb_devDescription.PasswordChar = '\0';
            this.tb_devDescription.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_devDescription.SelectedText = "";
            this.tb_devDescription.SelectionLength = 0;
            this.tb_devDescription.SelectionStart = 0;
            this.tb_devDescription.ShortcutsEnabled = true;
            this.tb_devDescription.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_internal.SetToolTip(this.tb_devDescription, resources.GetString("tb_devDescription.ToolTip"));
            this.tb_devDescription.UseSelectable = true;
            this.tb_devDescription.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_devDescription.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_devDescription.Validating += new System.ComponentModel.CancelEventHandler(this.tb_devDescription_Validating);
            this.tb_devDescription.Validated += new System.EventHandler(this.ChangeDeviceName);
            // 
            // label36
            // 
            resources.ApplyResources(this.label36, "label36");
            this.label36.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label36.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label36.ForeColor = System.Drawing.Color.Black;
            this.label36.Name = "label36";
            this.tt_internal.SetToolTip(this.label36, resources.GetString("label36.ToolTip"));
            // 
            // p_netNumber
            // 
            resources.ApplyResources(this.p_netNumber, "p_netNumber");
            this.p_netNumber.Controls.Add(this.nb_devNetNumber);
            this.p_netNumber.Controls.Add(this.label35);
            this.p_netNumber.Name = "p_netNumber";
            this.tt_internal.SetToolTip(this.p_netNumber, resources.GetString("p_netNumber.ToolTip"));
            // 
            // nb_devNetNumber
            // 
            resources.ApplyResources(this.nb_devNetNumber, "nb_devNetNumber");
            this.nb_devNetNumber.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nb_devNetNumber.Name = "nb_devNetNumber";
            this.tt_internal.SetToolTip(this.nb_devNetNumber, resources.GetString("nb_devNetNumber.ToolTip"));
            this.nb_devNetNumber.Validated += new System.EventHandler(this.UpdateDeviceNoRefresh);
            // 
            // label35
            // 
            resources.ApplyResources(this.label35, "label35");
            this.label35.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label35.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label35.ForeColor = System.Drawing.Color.Black;
            this.label35.Name = "label35";
            this.tt_internal.SetToolTip(this.label35, resources.GetString("label35.ToolTip"));
            // 
            // p_objInstance
            // 
            resources.ApplyResources(this.p_objInstance, "p_objInstance");
            this.p_objInstance.Controls.Add(this.nb_devObjInstance);
            this.p_objInstance.Controls.Add(this.label29);
            this.p_objInstance.Name = "p_objInstance";
            this.tt_internal.SetToolTip(this.p_objInstance, resources.GetString("p_objInstance.ToolTip"));
            // 
            // nb_devObjInstance
            // 
            resources.ApplyResources(this.nb_devObjInstance, "nb_devObjInstance");
            this.nb_devObjInstance.Maximum = new decimal(new int[] {
            4194302,
            0,
            0,
            0});
            this.nb_devObjInstance.Name = "nb_devObjInstance";
            this.tt_internal.SetToolTip(this.nb_devObjInstance, resources.GetString("nb_devObjInstance.ToolTip"));
            this.nb_devObjInstance.Validated += new System.EventHandler(this.nb_devObjInstance_Validated);
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label29.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label29.ForeColor = System.Drawing.Color.Black;
            this.label29.Name = "label29";
            this.tt_internal.SetToolTip(this.label29, resources.GetString("label29.ToolTip"));
            // 
            // p_macAddress
            // 
            resources.ApplyResources(this.p_macAddress, "p_macAddress");
            this.p_macAddress.Controls.Add(this.nb_destMACAddress);
            this.p_macAddress.Controls.Add(this.l_destAddress);
            this.p_macAddress.Name = "p_macAddress";
            this.tt_internal.SetToolTip(this.p_macAddress, resources.GetString("p_macAddress.ToolTip"));
            // 
            // nb_destMACAddress
            // 
            resources.ApplyResources(this.nb_destMACAddress, "nb_destMACAddress");
            this.nb_destMACAddress.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nb_destMACAddress.Name = "nb_destMACAddress";
            this.tt_internal.SetToolTip(this.nb_destMACAddress, resources.GetString("nb_destMACAddress.ToolTip"));
            this.nb_destMACAddress.Validated += new System.EventHandler(this.UpdateDeviceNoRefresh);
            // 
            // l_destAddress
            // 
            resources.ApplyResources(this.l_destAddress, "l_destAddress");
            this.l_destAddress.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_destAddress.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_destAddress.ForeColor = System.Drawing.Color.Black;
            this.l_destAddress.Name = "l_destAddress";
            this.tt_internal.SetToolTip(this.l_destAddress, resources.GetString("l_destAddress.ToolTip"));
            // 
            // p_otherAddress
            // 
            resources.ApplyResources(this.p_otherAddress, "p_otherAddress");
            this.p_otherAddress.Controls.Add(this.tb_destOtherAddress);
            this.p_otherAddress.Controls.Add(this.metroLabel3);
            this.p_otherAddress.Name = "p_otherAddress";
            this.tt_internal.SetToolTip(this.p_otherAddress, resources.GetString("p_otherAddress.ToolTip"));
            // 
            // tb_destOtherAddress
            // 
            resources.ApplyResources(this.tb_destOtherAddress, "tb_destOtherAddress");
            this.tb_destOtherAddress.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription6");
            this.tb_destOtherAddress.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName6");
            this.tb_destOtherAddress.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor6")));
            this.tb_destOtherAddress.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize6")));
            this.tb_destOtherAddress.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode6")));
            this.tb_destOtherAddress.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage6")));
            this.tb_destOtherAddress.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout6")));
            this.tb_destOtherAddress.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock6")));
            this.tb_destOtherAddress.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle6")));
            this.tb_destOtherAddress.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font6")));
            this.tb_destOtherAddress.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image6")));
            this.tb_destOtherAddress.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign6")));
            this.tb_destOtherAddress.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex6")));
            this.tb_destOtherAddress.CustomButton.ImageKey = resources.GetString("resource.ImageKey6");
            this.tb_destOtherAddress.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode6")));
            this.tb_destOtherAddress.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location6")));
            this.tb_destOtherAddress.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize6")));
            this.tb_destOtherAddress.CustomButton.Name = "";
            this.tb_destOtherAddress.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft6")));
            this.tb_destOtherAddress.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size6")));
            this.tb_destOtherAddress.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_destOtherAddress.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex6")));
            this.tb_destOtherAddress.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign6")));
            this.tb_destOtherAddress.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation6")));
            this.tb_destOtherAddress.CustomButton.UseSelectable = true;
            this.tb_destOtherAddress.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible6")));
            this.tb_destOtherAddress.ForeColor = System.Drawing.Color.DimGray;
            this.tb_destOtherAddress.Lines = new string[0];
            this.tb_destOtherAddress.MaxLength = 12;
            this.tb_destOtherAddress.Name = "tb_destOtherAddress";
            this.tb_destOtherAddress.PasswordChar = '\0';
            this.tb_destOtherAddress.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_destOtherAddress.SelectedText = "";
            this.tb_destOtherAddress.SelectionLength = 0;
            this.tb_destOtherAddress.SelectionStart = 0;
            this.tb_destOtherAddress.ShortcutsEnabled = true;
            this.tb_destOtherAddress.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_internal.SetToolTip(this.tb_destOtherAddress, resources.GetString("tb_destOtherAddress.ToolTip"));
            this.tb_destOtherAddress.UseSelectable = true;
            this.tb_destOtherAddress.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_destOtherAddress.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_destOtherAddress.Validating += new System.ComponentModel.CancelEventHandler(this.tb_destOtherAddress_Validating);
            this.tb_destOtherAddress.Validated += new System.EventHandler(this.UpdateDeviceNoRefresh);
            // 
            // metroLabel3
            // 
            resources.ApplyResources(this.metroLabel3, "metroLabel3");
            this.metroLabel3.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel3.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel3.ForeColor = System.Drawing.Color.Black;
            this.metroLabel3.Name = "metroLabel3";
            this.tt_internal.SetToolTip(this.metroLabel3, resources.GetString("metroLabel3.ToolTip"));
            // 
            // p_ipPort
            // 
            resources.ApplyResources(this.p_ipPort, "p_ipPort");
            this.p_ipPort.Controls.Add(this.l_port);
            this.p_ipPort.Controls.Add(this.tb_destIPPort);
            this.p_ipPort.Controls.Add(this.label28);
            this.p_ipPort.Controls.Add(this.nb_destPort);
            this.p_ipPort.Name = "p_ipPort";
            this.tt_internal.SetToolTip(this.p_ipPort, resources.GetString("p_ipPort.ToolTip"));
            // 
            // l_port
            // 
            resources.ApplyResources(this.l_port, "l_port");
            this.l_port.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_port.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_port.ForeColor = System.Drawing.Color.Black;
            this.l_port.Name = "l_port";
            this.tt_internal.SetToolTip(this.l_port, resources.GetString("l_port.ToolTip"));
            // 
            // tb_destIPPort
            // 
            resources.ApplyResources(this.tb_destIPPort, "tb_destIPPort");
            this.tb_destIPPort.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription7");
            this.tb_destIPPort.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName7");
            this.tb_destIPPort.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor7")));
            this.tb_destIPPort.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize7")));
            this.tb_destIPPort.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode7")));
            this.tb_destIPPort.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage7")));
            this.tb_destIPPort.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout7")));
            this.tb_destIPPort.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock7")));
            this.tb_destIPPort.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle7")));
            this.tb_destIPPort.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font7")));
            this.tb_destIPPort.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image7")));
            this.tb_destIPPort.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign7")));
            this.tb_destIPPort.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex7")));
            this.tb_destIPPort.CustomButton.ImageKey = resources.GetString("resource.ImageKey7");
            this.tb_destIPPort.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode7")));
            this.tb_destIPPort.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location7")));
            this.tb_destIPPort.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize7")));
            this.tb_destIPPort.CustomButton.Name = "";
            this.tb_destIPPort.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft7")));
            this.tb_destIPPort.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size7")));
            this.tb_destIPPort.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_destIPPort.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex7")));
            this.tb_destIPPort.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign7")));
            this.tb_destIPPort.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation7")));
            this.tb_destIPPort.CustomButton.UseSelectable = true;
            this.tb_destIPPort.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible7")));
            this.tb_destIPPort.ForeColor = System.Drawing.Color.DimGray;
            this.tb_destIPPort.Lines = new string[0];
            this.tb_destIPPort.MaxLength = 32767;
            this.tb_destIPPort.Name = "tb_destIPPort";
            this.tb_destIPPort.PasswordChar = '\0';
            this.tb_destIPPort.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_destIPPort.SelectedText = "";
            this.tb_destIPPort.SelectionLength = 0;
            this.tb_destIPPort.SelectionStart = 0;
            this.tb_destIPPort.ShortcutsEnabled = true;
            this.tb_destIPPort.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_internal.SetToolTip(this.tb_destIPPort, resources.GetString("tb_destIPPort.ToolTip"));
            this.tb_destIPPort.UseSelectable = true;
            this.tb_destIPPort.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_destIPPort.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_destIPPort.Validated += new System.EventHandler(this.UpdateDeviceNoRefresh);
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
            // nb_destPort
            // 
            resources.ApplyResources(this.nb_destPort, "nb_destPort");
            this.nb_destPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nb_destPort.Name = "nb_destPort";
            this.tt_internal.SetToolTip(this.nb_destPort, resources.GetString("nb_destPort.ToolTip"));
            this.nb_destPort.Validated += new System.EventHandler(this.UpdateDeviceNoRefresh);
            // 
            // p_readType
            // 
            resources.ApplyResources(this.p_readType, "p_readType");
            this.p_readType.Controls.Add(this.label17);
            this.p_readType.Controls.Add(this.cb_devReadType);
            this.p_readType.Name = "p_readType";
            this.tt_internal.SetToolTip(this.p_readType, resources.GetString("p_readType.ToolTip"));
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label17.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label17.ForeColor = System.Drawing.Color.Black;
            this.label17.Name = "label17";
            this.tt_internal.SetToolTip(this.label17, resources.GetString("label17.ToolTip"));
            // 
            // cb_devReadType
            // 
            resources.ApplyResources(this.cb_devReadType, "cb_devReadType");
            this.cb_devReadType.BackColor = System.Drawing.Color.White;
            this.cb_devReadType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_devReadType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_devReadType.DropDownWidth = 134;
            this.cb_devReadType.FormattingEnabled = true;
            this.cb_devReadType.Items.AddRange(new object[] {
            resources.GetString("cb_devReadType.Items"),
            resources.GetString("cb_devReadType.Items1"),
            resources.GetString("cb_devReadType.Items2"),
            resources.GetString("cb_devReadType.Items3")});
            this.cb_devReadType.Name = "cb_devReadType";
            this.tt_internal.SetToolTip(this.cb_devReadType, resources.GetString("cb_devReadType.ToolTip"));
            this.cb_devReadType.SelectedIndexChanged += new System.EventHandler(this.cb_devReadType_SelectedIndexChanged);
            this.cb_devReadType.Validated += new System.EventHandler(this.UpdateDeviceNoRefresh);
            // 
            // p_writePriority
            // 
            resources.ApplyResources(this.p_writePriority, "p_writePriority");
            this.p_writePriority.Controls.Add(this.label18);
            this.p_writePriority.Controls.Add(this.cb_devWritePriority);
            this.p_writePriority.Name = "p_writePriority";
            this.tt_internal.SetToolTip(this.p_writePriority, resources.GetString("p_writePriority.ToolTip"));
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label18.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label18.ForeColor = System.Drawing.Color.Black;
            this.label18.Name = "label18";
            this.tt_internal.SetToolTip(this.label18, resources.GetString("label18.ToolTip"));
            // 
            // cb_devWritePriority
            // 
            resources.ApplyResources(this.cb_devWritePriority, "cb_devWritePriority");
            this.cb_devWritePriority.BackColor = System.Drawing.Color.White;
            this.cb_devWritePriority.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_devWritePriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_devWritePriority.DropDownWidth = 134;
            this.cb_devWritePriority.FormattingEnabled = true;
            this.cb_devWritePriority.Items.AddRange(new object[] {
            resources.GetString("cb_devWritePriority.Items"),
            resources.GetString("cb_devWritePriority.Items1"),
            resources.GetString("cb_devWritePriority.Items2"),
            resources.GetString("cb_devWritePriority.Items3"),
            resources.GetString("cb_devWritePriority.Items4"),
            resources.GetString("cb_devWritePriority.Items5"),
            resources.GetString("cb_devWritePriority.Items6"),
            resources.GetString("cb_devWritePriority.Items7"),
            resources.GetString("cb_devWritePriority.Items8"),
            resources.GetString("cb_devWritePriority.Items9"),
            resources.GetString("cb_devWritePriority.Items10"),
            resources.GetString("cb_devWritePriority.Items11"),
            resources.GetString("cb_devWritePriority.Items12"),
            resources.GetString("cb_devWritePriority.Items13"),
            resources.GetString("cb_devWritePriority.Items14"),
            resources.GetString("cb_devWritePriority.Items15"),
            resources.GetString("cb_devWritePriority.Items16")});
            this.cb_devWritePriority.Name = "cb_devWritePriority";
            this.tt_internal.SetToolTip(this.cb_devWritePriority, resources.GetString("cb_devWritePriority.ToolTip"));
            this.cb_devWritePriority.Validated += new System.EventHandler(this.UpdateDeviceNoRefresh);
            // 
            // p_lifePriority
            // 
            resources.ApplyResources(this.p_lifePriority, "p_lifePriority");
            this.p_lifePriority.Controls.Add(this.metroLabel1);
            this.p_lifePriority.Controls.Add(this.metroLabel2);
            this.p_lifePriority.Controls.Add(this.nb_devKeepAlive);
            this.p_lifePriority.Controls.Add(this.label20);
            this.p_lifePriority.Controls.Add(this.label19);
            this.p_lifePriority.Controls.Add(this.nb_devCOVPriority);
            this.p_lifePriority.Name = "p_lifePriority";
            this.tt_internal.SetToolTip(this.p_lifePriority, resources.GetString("p_lifePriority.ToolTip"));
            // 
            // metroLabel1
            // 
            resources.ApplyResources(this.metroLabel1, "metroLabel1");
            this.metroLabel1.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel1.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel1.ForeColor = System.Drawing.Color.Black;
            this.metroLabel1.Name = "metroLabel1";
            this.tt_internal.SetToolTip(this.metroLabel1, resources.GetString("metroLabel1.ToolTip"));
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
            // nb_devKeepAlive
            // 
            resources.ApplyResources(this.nb_devKeepAlive, "nb_devKeepAlive");
            this.nb_devKeepAlive.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.nb_devKeepAlive.Name = "nb_devKeepAlive";
            this.tt_internal.SetToolTip(this.nb_devKeepAlive, resources.GetString("nb_devKeepAlive.ToolTip"));
            this.nb_devKeepAlive.Validated += new System.EventHandler(this.UpdateDeviceNoRefresh);
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label20.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label20.ForeColor = System.Drawing.Color.Black;
            this.label20.Name = "label20";
            this.tt_internal.SetToolTip(this.label20, resources.GetString("label20.ToolTip"));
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
            // nb_devCOVPriority
            // 
            resources.ApplyResources(this.nb_devCOVPriority, "nb_devCOVPriority");
            this.nb_devCOVPriority.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.nb_devCOVPriority.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nb_devCOVPriority.Name = "nb_devCOVPriority";
            this.tt_internal.SetToolTip(this.nb_devCOVPriority, resources.GetString("nb_devCOVPriority.ToolTip"));
            this.nb_devCOVPriority.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nb_devCOVPriority.Validated += new System.EventHandler(this.UpdateDeviceNoRefresh);
            // 
            // p_timeInterFrame
            // 
            resources.ApplyResources(this.p_timeInterFrame, "p_timeInterFrame");
            this.p_timeInterFrame.Controls.Add(this.nb_devTimeInterframe);
            this.p_timeInterFrame.Controls.Add(this.metroLabel4);
            this.p_timeInterFrame.Name = "p_timeInterFrame";
            this.tt_internal.SetToolTip(this.p_timeInterFrame, resources.GetString("p_timeInterFrame.ToolTip"));
            // 
            // nb_devTimeInterframe
            // 
            resources.ApplyResources(this.nb_devTimeInterframe, "nb_devTimeInterframe");
            this.nb_devTimeInterframe.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nb_devTimeInterframe.Name = "nb_devTimeInterframe";
            this.tt_internal.SetToolTip(this.nb_devTimeInterframe, resources.GetString("nb_devTimeInterframe.ToolTip"));
            this.nb_devTimeInterframe.Validated += new System.EventHandler(this.UpdateDeviceNoRefresh);
            // 
            // metroLabel4
            // 
            resources.ApplyResources(this.metroLabel4, "metroLabel4");
            this.metroLabel4.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel4.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel4.ForeColor = System.Drawing.Color.Black;
            this.metroLabel4.Name = "metroLabel4";
            this.tt_internal.SetToolTip(this.metroLabel4, resources.GetString("metroLabel4.ToolTip"));
            // 
            // p_deleteDevice
            // 
            resources.ApplyResources(this.p_deleteDevice, "p_deleteDevice");
            this.p_deleteDevice.Controls.Add(this.panel9);
            this.p_deleteDevice.Controls.Add(this.label48);
            this.p_deleteDevice.Controls.Add(this.b_deleteDevice);
            this.p_deleteDevice.Name = "p_deleteDevice";
            this.tt_internal.SetToolTip(this.p_deleteDevice, resources.GetString("p_deleteDevice.ToolTip"));
            // 
            // panel9
            // 
            resources.ApplyResources(this.panel9, "panel9");
            this.panel9.BackColor = System.Drawing.Color.LightGray;
            this.panel9.Name = "panel9";
            this.tt_internal.SetToolTip(this.panel9, resources.GetString("panel9.ToolTip"));
            // 
            // label48
            // 
            resources.ApplyResources(this.label48, "label48");
            this.label48.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label48.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label48.ForeColor = System.Drawing.Color.Black;
            this.label48.Name = "label48";
            this.tt_internal.SetToolTip(this.label48, resources.GetString("label48.ToolTip"));
            // 
            // b_deleteDevice
            // 
            resources.ApplyResources(this.b_deleteDevice, "b_deleteDevice");
            this.b_deleteDevice.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_deleteDevice.ForeColor = System.Drawing.Color.DimGray;
            this.b_deleteDevice.Name = "b_deleteDevice";
            this.tt_internal.SetToolTip(this.b_deleteDevice, resources.GetString("b_deleteDevice.ToolTip"));
            this.b_deleteDevice.UseSelectable = true;
            this.b_deleteDevice.UseVisualStyleBackColor = false;
            this.b_deleteDevice.Click += new System.EventHandler(this.b_deleteDevice_Click);
            // 
            // tv_devices
            // 
            resources.ApplyResources(this.tv_devices, "tv_devices");
            this.tv_devices.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tv_devices.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.tv_devices.ItemHeight = 22;
            this.tv_devices.Name = "tv_devices";
            this.tv_devices.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tv_devices.Nodes")))});
            this.tv_devices.SelectedNodes = ((System.Collections.Generic.List<System.Windows.Forms.TreeNode>)(resources.GetObject("tv_devices.SelectedNodes")));
            this.tt_internal.SetToolTip(this.tv_devices, resources.GetString("tv_devices.ToolTip"));
            this.tv_devices.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tv_devices_AfterCheck);
            this.tv_devices.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tv_devices_BeforeExpand);
            this.tv_devices.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tv_devices_DrawNode);
            this.tv_devices.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tv_devices_BeforeSelect);
            this.tv_devices.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_devices_AfterSelect);
            this.tv_devices.Validating += new System.ComponentModel.CancelEventHandler(this.tv_devices_Validating);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label15.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label15.ForeColor = System.Drawing.Color.DimGray;
            this.label15.Name = "label15";
            this.tt_internal.SetToolTip(this.label15, resources.GetString("label15.ToolTip"));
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
            // tt_internal
            // 
            this.tt_internal.StyleManager = null;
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
            this.col_desc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.col_desc, "col_desc");
            this.col_desc.Name = "col_desc";
            // 
            // frmExternalBacnet
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmExternalBacnet";
            this.tt_internal.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.frmExternalBacnet_Load);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.frmInternalBacnet_MouseClick);
            this.p_bbmd.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_bdt)).EndInit();
            this.p_MSTPParams.ResumeLayout(false);
            this.p_MSTPParams.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_maxFrames)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_maxMasters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_macAddress)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.flp_gwMode.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.p_ipParams.ResumeLayout(false);
            this.p_ipParams.PerformLayout();
            this.p_ipForeignDev.ResumeLayout(false);
            this.p_ipForeignDev.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.p_generalConfig.ResumeLayout(false);
            this.p_generalConfig.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devInstance)).EndInit();
            this.p_devicesConfig.ResumeLayout(false);
            this.p_devicesConfig.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.p_addDevices.ResumeLayout(false);
            this.p_addDevices.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devToAdd)).EndInit();
            this.p_device.ResumeLayout(false);
            this.p_device.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.p_netNumber.ResumeLayout(false);
            this.p_netNumber.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devNetNumber)).EndInit();
            this.p_objInstance.ResumeLayout(false);
            this.p_objInstance.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devObjInstance)).EndInit();
            this.p_macAddress.ResumeLayout(false);
            this.p_macAddress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_destMACAddress)).EndInit();
            this.p_otherAddress.ResumeLayout(false);
            this.p_otherAddress.PerformLayout();
            this.p_ipPort.ResumeLayout(false);
            this.p_ipPort.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_destPort)).EndInit();
            this.p_readType.ResumeLayout(false);
            this.p_readType.PerformLayout();
            this.p_writePriority.ResumeLayout(false);
            this.p_writePriority.PerformLayout();
            this.p_lifePriority.ResumeLayout(false);
            this.p_lifePriority.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devKeepAlive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devCOVPriority)).EndInit();
            this.p_timeInterFrame.ResumeLayout(false);
            this.p_timeInterFrame.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devTimeInterframe)).EndInit();
            this.p_deleteDevice.ResumeLayout(false);
            this.p_deleteDevice.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Panel p_bbmd;
        public System.Windows.Forms.Panel p_MSTPParams;
        protected internal MetroFramework.Components.MetroToolTip tt_internal;
        public System.Windows.Forms.ComboBox cb_baudrate;
        public ComboBoxEx cb_networkRole;
        public System.Windows.Forms.DataGridView dgv_bdt;
        protected internal System.Windows.Forms.Panel panel2;
        protected internal System.Windows.Forms.Panel panel4;
        protected internal System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        protected internal System.Windows.Forms.Panel panel3;
        private CustomPanel p_device;
        public TriStateTreeView tv_devices;
        protected internal System.Windows.Forms.Panel p_macAddress;
        protected internal System.Windows.Forms.Panel p_ipPort;
        protected internal NumericBoxEx nb_destPort;
        public ComboBoxEx cb_destType;
        protected internal System.Windows.Forms.Panel p_objInstance;
        protected internal System.Windows.Forms.Panel p_netNumber;
        public ComboBoxEx cb_devWritePriority;
        public ComboBoxEx cb_devReadType;
        protected internal System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        protected internal NumericBoxEx nb_devCOVPriority;
        protected internal NumericBoxEx nb_devNetNumber;
        protected internal NumericBoxEx nb_devObjInstance;
        public NumericBoxEx nb_devInstance;
        protected internal NumericBoxEx nb_devToAdd;
        public NumericBoxEx nb_macAddress;
        public NumericBoxEx nb_destMACAddress;
        protected internal System.Windows.Forms.Panel p_readType;
        protected internal System.Windows.Forms.Panel p_writePriority;
        protected internal System.Windows.Forms.Panel p_lifePriority;
        protected internal NumericBoxEx nb_devKeepAlive;
        protected internal System.Windows.Forms.Panel p_otherAddress;
        protected internal System.Windows.Forms.Panel p_timeInterFrame;
        protected internal NumericBoxEx nb_devTimeInterframe;
        public NumericBoxEx nb_maxMasters;
        public NumericBoxEx nb_maxFrames;
        private MetroFramework.Controls.MetroLabel label21;
        private MetroFramework.Controls.MetroLabel label14;
        private MetroFramework.Controls.MetroLabel label15;
        private MetroFramework.Controls.MetroLabel label24;
        private MetroFramework.Controls.MetroButton b_scanDevices;
        private MetroFramework.Controls.MetroLabel label27;
        private MetroFramework.Controls.MetroButton b_deleteDevice;
        private MetroFramework.Controls.MetroButton b_addDevice;
        private MetroFramework.Controls.MetroLabel label48;
        private MetroFramework.Controls.MetroLabel label47;
        private MetroFramework.Controls.MetroTextBox tb_devDescription;
        private MetroFramework.Controls.MetroTextBox tb_destIPPort;
        private MetroFramework.Controls.MetroCheckBox cb_addTemplate;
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
        private MetroFramework.Controls.MetroLabel l_destAddress;
        private MetroFramework.Controls.MetroLabel l_port;
        private MetroFramework.Controls.MetroLabel label28;
        private MetroFramework.Controls.MetroLabel label36;
        private MetroFramework.Controls.MetroLabel label29;
        private MetroFramework.Controls.MetroLabel label35;
        private MetroFramework.Controls.MetroLabel label19;
        private MetroFramework.Controls.MetroLabel label18;
        private MetroFramework.Controls.MetroLabel label17;
        private MetroFramework.Controls.MetroLabel label20;
        private MetroFramework.Controls.MetroLabel metroLabel1;
        private MetroFramework.Controls.MetroLabel metroLabel2;
        private MetroFramework.Controls.MetroLabel metroLabel3;
        private MetroFramework.Controls.MetroTextBox tb_destOtherAddress;
        private MetroFramework.Controls.MetroLabel metroLabel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.FlowLayoutPanel flp_gwMode;
        private System.Windows.Forms.Panel p_devicesConfig;
        private System.Windows.Forms.Panel p_generalConfig;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel p_ipForeignDev;
        private System.Windows.Forms.Panel p_ipParams;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel p_addDevices;
        private System.Windows.Forms.Panel p_deleteDevice;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        protected internal System.Windows.Forms.Panel panel9;
        protected internal System.Windows.Forms.Panel panel5;
        public System.Windows.Forms.Panel panel7;
        public MetroFramework.Controls.MetroTextBox tb_udpPort;
        public MetroFramework.Controls.MetroTextBox tb_bbmdIP;
        public MetroFramework.Controls.MetroTextBox tb_registrationTTL;
        public MetroFramework.Controls.MetroTextBox tb_deviceName;
        public MetroFramework.Controls.MetroTextBox tb_pwd;
        public MetroFramework.Controls.MetroRadioButton rb_IP;
        public MetroFramework.Controls.MetroRadioButton rb_MSTP;
        public MetroFramework.Controls.MetroCheckBox cb_seqComms;
        public MetroFramework.Controls.MetroLabel metroLabel5;
        private System.Windows.Forms.DataGridViewCheckBoxColumn col_enabled;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_IP;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_port;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_mask;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_desc;
    }
}
