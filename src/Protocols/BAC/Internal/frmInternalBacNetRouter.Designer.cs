namespace QuameTix.Protocols.BAC.Internal
{
    partial class frmInternalBacnetRouter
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInternalBacnetRouter));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label6 = new MetroFramework.Controls.MetroLabel();
            this.label7 = new MetroFramework.Controls.MetroLabel();
            this.label10 = new MetroFramework.Controls.MetroLabel();
            this.label11 = new MetroFramework.Controls.MetroLabel();
            this.label12 = new MetroFramework.Controls.MetroLabel();
            this.label13 = new MetroFramework.Controls.MetroLabel();
            this.label2 = new MetroFramework.Controls.MetroLabel();
            this.label4 = new MetroFramework.Controls.MetroLabel();
            this.label16 = new MetroFramework.Controls.MetroLabel();
            this.cb_networkRole = new ComboBoxEx();
            this.dgv_bdt = new System.Windows.Forms.DataGridView();
            this.cb_baudrate = new System.Windows.Forms.ComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label21 = new MetroFramework.Controls.MetroLabel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label14 = new MetroFramework.Controls.MetroLabel();
            this.tb_devInstance = new MetroFramework.Controls.MetroTextBox();
            this.tb_pwd = new MetroFramework.Controls.MetroTextBox();
            this.tb_deviceName = new MetroFramework.Controls.MetroTextBox();
            this.tt_internal = new MetroFramework.Components.MetroToolTip();
            this.b_objInfo = new MetroFramework.Controls.MetroButton();
            this.label31 = new MetroFramework.Controls.MetroLabel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.p_ipConfig = new System.Windows.Forms.Panel();
            this.nb_udpPort = new NumericBoxEx();
            this.nb_ipNetNumber = new NumericBoxEx();
            this.metroLabel3 = new MetroFramework.Controls.MetroLabel();
            this.p_mstpConfig = new System.Windows.Forms.Panel();
            this.nb_mstpNetNumber = new NumericBoxEx();
            this.metroLabel2 = new MetroFramework.Controls.MetroLabel();
            this.nb_macAddress = new NumericBoxEx();
            this.nb_maxFrames = new NumericBoxEx();
            this.nb_maxMasters = new NumericBoxEx();
            this.panel1 = new System.Windows.Forms.Panel();
            this.metroLabel1 = new MetroFramework.Controls.MetroLabel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.b_scanDevices = new MetroFramework.Controls.MetroButton();
            this.panel5 = new System.Windows.Forms.Panel();
            this.metroLabel5 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel9 = new MetroFramework.Controls.MetroLabel();
            this.p_extraParameters = new TransparentPanel();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_enabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.col_IP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_port = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_mask = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_desc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_bdt)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.p_ipConfig.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_udpPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ipNetNumber)).BeginInit();
            this.p_mstpConfig.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_mstpNetNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_macAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_maxFrames)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_maxMasters)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Name = "label6";
            this.tt_internal.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Name = "label7";
            this.tt_internal.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Name = "label10";
            this.tt_internal.SetToolTip(this.label10, resources.GetString("label10.ToolTip"));
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.Name = "label11";
            this.tt_internal.SetToolTip(this.label11, resources.GetString("label11.ToolTip"));
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Name = "label12";
            this.tt_internal.SetToolTip(this.label12, resources.GetString("label12.ToolTip"));
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Name = "label13";
            this.tt_internal.SetToolTip(this.label13, resources.GetString("label13.ToolTip"));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            this.tt_internal.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Name = "label4";
            this.tt_internal.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.ForeColor = System.Drawing.Color.Black;
            this.label16.Name = "label16";
            this.tt_internal.SetToolTip(this.label16, resources.GetString("label16.ToolTip"));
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
            resources.GetString("cb_networkRole.Items1")});
            this.cb_networkRole.Name = "cb_networkRole";
            this.tt_internal.SetToolTip(this.cb_networkRole, resources.GetString("cb_networkRole.ToolTip"));
            this.cb_networkRole.SelectedIndexChanged += new System.EventHandler(this.cb_networkRole_SelectedIndexChanged);
            this.cb_networkRole.Validated += new System.EventHandler(this.control_Leave);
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
            this.label14.ForeColor = System.Drawing.Color.DimGray;
            this.label14.Name = "label14";
            this.tt_internal.SetToolTip(this.label14, resources.GetString("label14.ToolTip"));
            // 
            // tb_devInstance
            // 
            resources.ApplyResources(this.tb_devInstance, "tb_devInstance");
            // 
            // 
            // 
            this.tb_devInstance.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription");
            this.tb_devInstance.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName");
            this.tb_devInstance.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor")));
            this.tb_devInstance.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize")));
            this.tb_devInstance.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode")));
            this.tb_devInstance.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage")));
            this.tb_devInstance.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout")));
            this.tb_devInstance.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock")));
            this.tb_devInstance.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle")));
            this.tb_devInstance.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font")));
            this.tb_devInstance.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            this.tb_devInstance.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign")));
            this.tb_devInstance.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex")));
            this.tb_devInstance.CustomButton.ImageKey = resources.GetString("resource.ImageKey");
            this.tb_devInstance.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode")));
            this.tb_devInstance.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location")));
            this.tb_devInstance.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize")));
            this.tb_devInstance.CustomButton.Name = "";
            this.tb_devInstance.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft")));
            this.tb_devInstance.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size")));
            this.tb_devInstance.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_devInstance.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex")));
            this.tb_devInstance.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign")));
            this.tb_devInstance.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation")));
            this.tb_devInstance.CustomButton.UseSelectable = true;
            this.tb_devInstance.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible")));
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
            this.tb_pwd.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription1");
            this.tb_pwd.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName1");
            this.tb_pwd.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor1")));
            this.tb_pwd.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize1")));
            this.tb_pwd.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode1")));
            this.tb_pwd.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage1")));
            this.tb_pwd.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout1")));
            this.tb_pwd.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock1")));
            this.tb_pwd.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle1")));
            this.tb_pwd.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font1")));
            this.tb_pwd.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image1")));
            this.tb_pwd.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign1")));
            this.tb_pwd.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex1")));
            this.tb_pwd.CustomButton.ImageKey = resources.GetString("resource.ImageKey1");
            this.tb_pwd.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode1")));
            this.tb_pwd.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location1")));
            this.tb_pwd.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize1")));
            this.tb_pwd.CustomButton.Name = "";
            this.tb_pwd.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft1")));
            this.tb_pwd.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size1")));
            this.tb_pwd.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_pwd.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex1")));
            this.tb_pwd.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign1")));
            this.tb_pwd.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation1")));
            this.tb_pwd.CustomButton.UseSelectable = true;
            this.tb_pwd.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible1")));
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
            this.tb_deviceName.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription2");
            this.tb_deviceName.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName2");
            this.tb_deviceName.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor2")));
            this.tb_deviceName.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize2")));
            this.tb_deviceName.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode2")));
            this.tb_deviceName.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage2")));
            this.tb_deviceName.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout2")));
            this.tb_deviceName.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock2")));
            this.tb_deviceName.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle2")));
            this.tb_deviceName.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font2")));
            this.tb_deviceName.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image2")));
            this.tb_deviceName.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign2")));
            this.tb_deviceName.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex2")));
            this.tb_deviceName.CustomButton.ImageKey = resources.GetString("resource.ImageKey2");
            this.tb_deviceName.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode2")));
            this.tb_deviceName.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location2")));
            this.tb_deviceName.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize2")));
            this.tb_deviceName.CustomButton.Name = "";
            this.tb_deviceName.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft2")));
            this.tb_deviceName.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size2")));
            this.tb_deviceName.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_deviceName.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex2")));
            this.tb_deviceName.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign2")));
            this.tb_deviceName.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation2")));
            this.tb_deviceName.CustomButton.UseSelectable = true;
            this.tb_deviceName.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible2")));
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
            this.label31.ForeColor = System.Drawing.Color.Black;
            this.label31.Name = "label31";
            this.tt_internal.SetToolTip(this.label31, resources.GetString("label31.ToolTip"));
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.p_ipConfig);
            this.flowLayoutPanel1.Controls.Add(this.dgv_bdt);
            this.flowLayoutPanel1.Controls.Add(this.p_mstpConfig);
            this.flowLayoutPanel1.Controls.Add(this.panel3);
            this.flowLayoutPanel1.Controls.Add(this.p_extraParameters);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.tt_internal.SetToolTip(this.flowLayoutPanel1, resources.GetString("flowLayoutPanel1.ToolTip"));
            // 
            // p_ipConfig
            // 
            resources.ApplyResources(this.p_ipConfig, "p_ipConfig");
            this.p_ipConfig.Controls.Add(this.nb_udpPort);
            this.p_ipConfig.Controls.Add(this.nb_ipNetNumber);
            this.p_ipConfig.Controls.Add(this.metroLabel3);
            this.p_ipConfig.Controls.Add(this.cb_networkRole);
            this.p_ipConfig.Controls.Add(this.panel4);
            this.p_ipConfig.Controls.Add(this.label16);
            this.p_ipConfig.Controls.Add(this.label14);
            this.p_ipConfig.Controls.Add(this.label4);
            this.p_ipConfig.Name = "p_ipConfig";
            this.tt_internal.SetToolTip(this.p_ipConfig, resources.GetString("p_ipConfig.ToolTip"));
            // 
            // nb_udpPort
            // 
            resources.ApplyResources(this.nb_udpPort, "nb_udpPort");
            this.nb_udpPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nb_udpPort.Name = "nb_udpPort";
            this.tt_internal.SetToolTip(this.nb_udpPort, resources.GetString("nb_udpPort.ToolTip"));
            this.nb_udpPort.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nb_udpPort.Validated += new System.EventHandler(this.control_Leave);
            // 
            // nb_ipNetNumber
            // 
            resources.ApplyResources(this.nb_ipNetNumber, "nb_ipNetNumber");
            this.nb_ipNetNumber.Maximum = new decimal(new int[] {
            65534,
            0,
            0,
            0});
            this.nb_ipNetNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nb_ipNetNumber.Name = "nb_ipNetNumber";
            this.tt_internal.SetToolTip(this.nb_ipNetNumber, resources.GetString("nb_ipNetNumber.ToolTip"));
            this.nb_ipNetNumber.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nb_ipNetNumber.Validated += new System.EventHandler(this.control_Leave);
            // 
            // metroLabel3
            // 
            resources.ApplyResources(this.metroLabel3, "metroLabel3");
            this.metroLabel3.ForeColor = System.Drawing.Color.Black;
            this.metroLabel3.Name = "metroLabel3";
            this.tt_internal.SetToolTip(this.metroLabel3, resources.GetString("metroLabel3.ToolTip"));
            // 
            // p_mstpConfig
            // 
            resources.ApplyResources(this.p_mstpConfig, "p_mstpConfig");
            this.p_mstpConfig.Controls.Add(this.nb_mstpNetNumber);
            this.p_mstpConfig.Controls.Add(this.metroLabel2);
            this.p_mstpConfig.Controls.Add(this.nb_macAddress);
            this.p_mstpConfig.Controls.Add(this.nb_maxFrames);
            this.p_mstpConfig.Controls.Add(this.nb_maxMasters);
            this.p_mstpConfig.Controls.Add(this.cb_baudrate);
            this.p_mstpConfig.Controls.Add(this.panel1);
            this.p_mstpConfig.Controls.Add(this.metroLabel1);
            this.p_mstpConfig.Controls.Add(this.label10);
            this.p_mstpConfig.Controls.Add(this.label12);
            this.p_mstpConfig.Controls.Add(this.label11);
            this.p_mstpConfig.Controls.Add(this.label13);
            this.p_mstpConfig.Name = "p_mstpConfig";
            this.tt_internal.SetToolTip(this.p_mstpConfig, resources.GetString("p_mstpConfig.ToolTip"));
            // 
            // nb_mstpNetNumber
            // 
            resources.ApplyResources(this.nb_mstpNetNumber, "nb_mstpNetNumber");
            this.nb_mstpNetNumber.Maximum = new decimal(new int[] {
            65534,
            0,
            0,
            0});
            this.nb_mstpNetNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nb_mstpNetNumber.Name = "nb_mstpNetNumber";
            this.tt_internal.SetToolTip(this.nb_mstpNetNumber, resources.GetString("nb_mstpNetNumber.ToolTip"));
            this.nb_mstpNetNumber.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nb_mstpNetNumber.Validated += new System.EventHandler(this.control_Leave);
            // 
            // metroLabel2
            // 
            resources.ApplyResources(this.metroLabel2, "metroLabel2");
            this.metroLabel2.ForeColor = System.Drawing.Color.Black;
            this.metroLabel2.Name = "metroLabel2";
            this.tt_internal.SetToolTip(this.metroLabel2, resources.GetString("metroLabel2.ToolTip"));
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
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.LightGray;
            this.panel1.Name = "panel1";
            this.tt_internal.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // metroLabel1
            // 
            resources.ApplyResources(this.metroLabel1, "metroLabel1");
            this.metroLabel1.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.metroLabel1.ForeColor = System.Drawing.Color.DimGray;
            this.metroLabel1.Name = "metroLabel1";
            this.tt_internal.SetToolTip(this.metroLabel1, resources.GetString("metroLabel1.ToolTip"));
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Controls.Add(this.b_scanDevices);
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Controls.Add(this.metroLabel5);
            this.panel3.Controls.Add(this.metroLabel9);
            this.panel3.Name = "panel3";
            this.tt_internal.SetToolTip(this.panel3, resources.GetString("panel3.ToolTip"));
            // 
            // b_scanDevices
            // 
            resources.ApplyResources(this.b_scanDevices, "b_scanDevices");
            this.b_scanDevices.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_scanDevices.ForeColor = System.Drawing.Color.DimGray;
            this.b_scanDevices.Name = "b_scanDevices";
            this.tt_internal.SetToolTip(this.b_scanDevices, resources.GetString("b_scanDevices.ToolTip"));
            this.b_scanDevices.UseSelectable = true;
            this.b_scanDevices.Click += new System.EventHandler(this.b_scanDevices_Click);
            // 
            // panel5
            // 
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.BackColor = System.Drawing.Color.LightGray;
            this.panel5.Name = "panel5";
            this.tt_internal.SetToolTip(this.panel5, resources.GetString("panel5.ToolTip"));
            // 
            // metroLabel5
            // 
            resources.ApplyResources(this.metroLabel5, "metroLabel5");
            this.metroLabel5.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.metroLabel5.ForeColor = System.Drawing.Color.DimGray;
            this.metroLabel5.Name = "metroLabel5";
            this.tt_internal.SetToolTip(this.metroLabel5, resources.GetString("metroLabel5.ToolTip"));
            // 
            // metroLabel9
            // 
            resources.ApplyResources(this.metroLabel9, "metroLabel9");
            this.metroLabel9.ForeColor = System.Drawing.Color.Black;
            this.metroLabel9.Name = "metroLabel9";
            this.tt_internal.SetToolTip(this.metroLabel9, resources.GetString("metroLabel9.ToolTip"));
            // 
            // p_extraParameters
            // 
            resources.ApplyResources(this.p_extraParameters, "p_extraParameters");
            this.p_extraParameters.Name = "p_extraParameters";
            this.tt_internal.SetToolTip(this.p_extraParameters, resources.GetString("p_extraParameters.ToolTip"));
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
            // frmInternalBacnetRouter
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.label31);
            this.Controls.Add(this.b_objInfo);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.tb_devInstance);
            this.Controls.Add(this.tb_pwd);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tb_deviceName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmInternalBacnetRouter";
            this.tt_internal.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.frmInternalBacnetRouter_Load);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.frmInternalBacnet_MouseClick);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_bdt)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.p_ipConfig.ResumeLayout(false);
            this.p_ipConfig.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_udpPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ipNetNumber)).EndInit();
            this.p_mstpConfig.ResumeLayout(false);
            this.p_mstpConfig.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_mstpNetNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_macAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_maxFrames)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_maxMasters)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public MetroFramework.Components.MetroToolTip tt_internal;
        public System.Windows.Forms.ComboBox cb_baudrate;
        public ComboBoxEx cb_networkRole;
        public System.Windows.Forms.DataGridView dgv_bdt;
        public System.Windows.Forms.Panel panel2;
        public System.Windows.Forms.Panel panel4;
        public TransparentPanel p_extraParameters;
        public System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        public System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        public System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        public System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        public System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        public System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        protected internal System.Windows.Forms.Panel p_ipConfig;
        protected internal System.Windows.Forms.Panel p_mstpConfig;
        public System.Windows.Forms.Panel panel1;
        public NumericBoxEx nb_mstpNetNumber;
        public NumericBoxEx nb_macAddress;
        public NumericBoxEx nb_maxFrames;
        public NumericBoxEx nb_maxMasters;
        public NumericBoxEx nb_udpPort;
        public NumericBoxEx nb_ipNetNumber;
        protected internal System.Windows.Forms.Panel panel3;
        public System.Windows.Forms.Panel panel5;
        private MetroFramework.Controls.MetroLabel label21;
        private MetroFramework.Controls.MetroLabel label14;
        private MetroFramework.Controls.MetroButton b_objInfo;
        private MetroFramework.Controls.MetroLabel label6;
        private MetroFramework.Controls.MetroLabel label7;
        private MetroFramework.Controls.MetroLabel label10;
        private MetroFramework.Controls.MetroLabel label11;
        private MetroFramework.Controls.MetroLabel label12;
        private MetroFramework.Controls.MetroLabel label13;
        private MetroFramework.Controls.MetroLabel label2;
        private MetroFramework.Controls.MetroLabel label4;
        private MetroFramework.Controls.MetroLabel label16;
        private MetroFramework.Controls.MetroLabel label31;
        public MetroFramework.Controls.MetroTextBox tb_deviceName;
        public MetroFramework.Controls.MetroTextBox tb_pwd;
        public MetroFramework.Controls.MetroTextBox tb_devInstance;
        private MetroFramework.Controls.MetroLabel metroLabel1;
        private MetroFramework.Controls.MetroLabel metroLabel2;
        private MetroFramework.Controls.MetroLabel metroLabel3;
        private MetroFramework.Controls.MetroLabel metroLabel5;
        private MetroFramework.Controls.MetroLabel metroLabel9;
        private MetroFramework.Controls.MetroButton b_scanDevices;
        private System.Windows.Forms.DataGridViewCheckBoxColumn col_enabled;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_IP;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_port;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_mask;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_desc;
    }
}
