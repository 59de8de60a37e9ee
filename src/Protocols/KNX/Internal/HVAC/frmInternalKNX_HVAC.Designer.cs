namespace QuameTix.Protocols.KNX.Internal.HVAC
{
    partial class frmInternalKNX_HVAC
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInternalKNX_HVAC));
            this.label5 = new MetroFramework.Controls.MetroLabel();
            this.tb_physicalAddress = new MetroFramework.Controls.MetroTextBox();
            this.tt_external = new MetroFramework.Components.MetroToolTip();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new MetroFramework.Controls.MetroLabel();
            this.label2 = new MetroFramework.Controls.MetroLabel();
            this.cb_useExtAddresses = new MetroFramework.Controls.MetroCheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label3 = new MetroFramework.Controls.MetroLabel();
            this.cb_opModeDPT1001 = new MetroFramework.Controls.MetroCheckBox();
            this.cb_opModeDPT5001 = new MetroFramework.Controls.MetroCheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label4 = new MetroFramework.Controls.MetroLabel();
            this.label6 = new MetroFramework.Controls.MetroLabel();
            this.label7 = new MetroFramework.Controls.MetroLabel();
            this.cb_tempSensorEnabled = new MetroFramework.Controls.MetroCheckBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label9 = new MetroFramework.Controls.MetroLabel();
            this.label10 = new MetroFramework.Controls.MetroLabel();
            this.label11 = new MetroFramework.Controls.MetroLabel();
            this.cb_opModeBitControl = new MetroFramework.Controls.MetroCheckBox();
            this.cb_opModeBitStatus = new MetroFramework.Controls.MetroCheckBox();
            this.cb_fanSpeedBitStatus = new MetroFramework.Controls.MetroCheckBox();
            this.cb_fanSpeedBitControl = new MetroFramework.Controls.MetroCheckBox();
            this.label12 = new MetroFramework.Controls.MetroLabel();
            this.label13 = new MetroFramework.Controls.MetroLabel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label14 = new MetroFramework.Controls.MetroLabel();
            this.cb_vanePositionBitStatus = new MetroFramework.Controls.MetroCheckBox();
            this.cb_vanePositionBitControl = new MetroFramework.Controls.MetroCheckBox();
            this.label15 = new MetroFramework.Controls.MetroLabel();
            this.cb_vanePosAutoEnabled = new MetroFramework.Controls.MetroCheckBox();
            this.label16 = new MetroFramework.Controls.MetroLabel();
            this.cb_fanSpeedAutoEnabled = new MetroFramework.Controls.MetroCheckBox();
            this.label17 = new MetroFramework.Controls.MetroLabel();
            this.label18 = new MetroFramework.Controls.MetroLabel();
            this.label19 = new MetroFramework.Controls.MetroLabel();
            this.cb_opModeSetback = new MetroFramework.Controls.MetroCheckBox();
            this.label20 = new MetroFramework.Controls.MetroLabel();
            this.cb_opModeBaseDPT = new ComboBoxEx();
            this.cb_vanePositionDPT = new ComboBoxEx();
            this.cb_fanSpeedDPT = new ComboBoxEx();
            this.p_vanesPosition = new System.Windows.Forms.Panel();
            this.p_vanesPosition.SuspendLayout();
            this.SuspendLayout();
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Name = "label5";
            this.tt_external.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // tb_physicalAddress
            // 
            resources.ApplyResources(this.tb_physicalAddress, "tb_physicalAddress");
            this.tb_physicalAddress.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription");
            this.tb_physicalAddress.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName");
            this.tb_physicalAddress.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor")));
            this.tb_physicalAddress.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize")));
            this.tb_physicalAddress.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode")));
            this.tb_physicalAddress.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage")));
            this.tb_physicalAddress.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout")));
            this.tb_physicalAddress.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock")));
            this.tb_physicalAddress.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle")));
            this.tb_physicalAddress.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font")));
            this.tb_physicalAddress.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            this.tb_physicalAddress.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign")));
            this.tb_physicalAddress.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex")));
            this.tb_physicalAddress.CustomButton.ImageKey = resources.GetString("resource.ImageKey");
            this.tb_physicalAddress.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode")));
            this.tb_physicalAddress.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location")));
            this.tb_physicalAddress.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize")));
            this.tb_physicalAddress.CustomButton.Name = "";
            this.tb_physicalAddress.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft")));
            this.tb_physicalAddress.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size")));
            this.tb_physicalAddress.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_physicalAddress.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex")));
            this.tb_physicalAddress.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign")));
            this.tb_physicalAddress.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation")));
            this.tb_physicalAddress.CustomButton.UseSelectable = true;
            this.tb_physicalAddress.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible")));
            this.tb_physicalAddress.ForeColor = System.Drawing.Color.DimGray;
            this.tb_physicalAddress.Lines = new string[0];
            this.tb_physicalAddress.MaxLength = 32767;
            this.tb_physicalAddress.Name = "tb_physicalAddress";
            this.tb_physicalAddress.PasswordChar = '\0';
            this.tb_physicalAddress.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_physicalAddress.SelectedText = "";
            this.tb_physicalAddress.SelectionLength = 0;
            this.tb_physicalAddress.SelectionStart = 0;
            this.tb_physicalAddress.ShortcutsEnabled = true;
            this.tb_physicalAddress.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_external.SetToolTip(this.tb_physicalAddress, resources.GetString("tb_physicalAddress.ToolTip"));
            this.tb_physicalAddress.UseSelectable = true;
            this.tb_physicalAddress.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_physicalAddress.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_physicalAddress.Validating += new System.ComponentModel.CancelEventHandler(this.tb_physicalAddress_Validating);
            this.tb_physicalAddress.Validated += new System.EventHandler(this.UpdateFormInfo);
            // 
            // tt_external
            // 
            this.tt_external.StyleManager = null;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.LightGray;
            this.panel1.Name = "panel1";
            this.tt_external.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label1.ForeColor = System.Drawing.Color.DimGray;
            this.label1.Name = "label1";
            this.tt_external.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            this.tt_external.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // cb_useExtAddresses
            // 
            resources.ApplyResources(this.cb_useExtAddresses, "cb_useExtAddresses");
            this.cb_useExtAddresses.Name = "cb_useExtAddresses";
            this.cb_useExtAddresses.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_external.SetToolTip(this.cb_useExtAddresses, resources.GetString("cb_useExtAddresses.ToolTip"));
            this.cb_useExtAddresses.UseSelectable = true;
            this.cb_useExtAddresses.Validated += new System.EventHandler(this.UpdateFormInfo);
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.Color.LightGray;
            this.panel2.Name = "panel2";
            this.tt_external.SetToolTip(this.panel2, resources.GetString("panel2.ToolTip"));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label3.ForeColor = System.Drawing.Color.DimGray;
            this.label3.Name = "label3";
            this.tt_external.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // cb_opModeDPT1001
            // 
            resources.ApplyResources(this.cb_opModeDPT1001, "cb_opModeDPT1001");
            this.cb_opModeDPT1001.Name = "cb_opModeDPT1001";
            this.cb_opModeDPT1001.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_external.SetToolTip(this.cb_opModeDPT1001, resources.GetString("cb_opModeDPT1001.ToolTip"));
            this.cb_opModeDPT1001.UseSelectable = true;
            this.cb_opModeDPT1001.CheckedChanged += new System.EventHandler(this.OpMode_Validated);
            // 
            // cb_opModeDPT5001
            // 
            resources.ApplyResources(this.cb_opModeDPT5001, "cb_opModeDPT5001");
            this.cb_opModeDPT5001.Name = "cb_opModeDPT5001";
            this.cb_opModeDPT5001.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_external.SetToolTip(this.cb_opModeDPT5001, resources.GetString("cb_opModeDPT5001.ToolTip"));
            this.cb_opModeDPT5001.UseSelectable = true;
            this.cb_opModeDPT5001.CheckedChanged += new System.EventHandler(this.OpMode_Validated);
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = System.Drawing.Color.LightGray;
            this.panel3.Name = "panel3";
            this.tt_external.SetToolTip(this.panel3, resources.GetString("panel3.ToolTip"));
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label4.ForeColor = System.Drawing.Color.DimGray;
            this.label4.Name = "label4";
            this.tt_external.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Name = "label6";
            this.tt_external.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Name = "label7";
            this.tt_external.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
            // 
            // cb_tempSensorEnabled
            // 
            resources.ApplyResources(this.cb_tempSensorEnabled, "cb_tempSensorEnabled");
            this.cb_tempSensorEnabled.Name = "cb_tempSensorEnabled";
            this.cb_tempSensorEnabled.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_external.SetToolTip(this.cb_tempSensorEnabled, resources.GetString("cb_tempSensorEnabled.ToolTip"));
            this.cb_tempSensorEnabled.UseSelectable = true;
            this.cb_tempSensorEnabled.CheckedChanged += new System.EventHandler(this.TempSensor_Validated);
            this.cb_tempSensorEnabled.Validated += new System.EventHandler(this.TempSensor_Validated);
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.BackColor = System.Drawing.Color.LightGray;
            this.panel4.Name = "panel4";
            this.tt_external.SetToolTip(this.panel4, resources.GetString("panel4.ToolTip"));
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label9.ForeColor = System.Drawing.Color.DimGray;
            this.label9.Name = "label9";
            this.tt_external.SetToolTip(this.label9, resources.GetString("label9.ToolTip"));
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Name = "label10";
            this.tt_external.SetToolTip(this.label10, resources.GetString("label10.ToolTip"));
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.Name = "label11";
            this.tt_external.SetToolTip(this.label11, resources.GetString("label11.ToolTip"));
            // 
            // cb_opModeBitControl
            // 
            resources.ApplyResources(this.cb_opModeBitControl, "cb_opModeBitControl");
            this.cb_opModeBitControl.Name = "cb_opModeBitControl";
            this.cb_opModeBitControl.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_external.SetToolTip(this.cb_opModeBitControl, resources.GetString("cb_opModeBitControl.ToolTip"));
            this.cb_opModeBitControl.UseSelectable = true;
            this.cb_opModeBitControl.CheckedChanged += new System.EventHandler(this.OpMode_Validated);
            // 
            // cb_opModeBitStatus
            // 
            resources.ApplyResources(this.cb_opModeBitStatus, "cb_opModeBitStatus");
            this.cb_opModeBitStatus.Name = "cb_opModeBitStatus";
            this.cb_opModeBitStatus.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_external.SetToolTip(this.cb_opModeBitStatus, resources.GetString("cb_opModeBitStatus.ToolTip"));
            this.cb_opModeBitStatus.UseSelectable = true;
            this.cb_opModeBitStatus.CheckedChanged += new System.EventHandler(this.OpMode_Validated);
            // 
            // cb_fanSpeedBitStatus
            // 
            resources.ApplyResources(this.cb_fanSpeedBitStatus, "cb_fanSpeedBitStatus");
            this.cb_fanSpeedBitStatus.Name = "cb_fanSpeedBitStatus";
            this.cb_fanSpeedBitStatus.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_external.SetToolTip(this.cb_fanSpeedBitStatus, resources.GetString("cb_fanSpeedBitStatus.ToolTip"));
            this.cb_fanSpeedBitStatus.UseSelectable = true;
            this.cb_fanSpeedBitStatus.CheckedChanged += new System.EventHandler(this.FanSpeed_Validated);
            // 
            // cb_fanSpeedBitControl
            // 
            resources.ApplyResources(this.cb_fanSpeedBitControl, "cb_fanSpeedBitControl");
            this.cb_fanSpeedBitControl.Name = "cb_fanSpeedBitControl";
            this.cb_fanSpeedBitControl.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_external.SetToolTip(this.cb_fanSpeedBitControl, resources.GetString("cb_fanSpeedBitControl.ToolTip"));
            this.cb_fanSpeedBitControl.UseSelectable = true;
            this.cb_fanSpeedBitControl.CheckedChanged += new System.EventHandler(this.FanSpeed_Validated);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Name = "label12";
            this.tt_external.SetToolTip(this.label12, resources.GetString("label12.ToolTip"));
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Name = "label13";
            this.tt_external.SetToolTip(this.label13, resources.GetString("label13.ToolTip"));
            // 
            // panel5
            // 
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.BackColor = System.Drawing.Color.LightGray;
            this.panel5.Name = "panel5";
            this.tt_external.SetToolTip(this.panel5, resources.GetString("panel5.ToolTip"));
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label14.ForeColor = System.Drawing.Color.DimGray;
            this.label14.Name = "label14";
            this.tt_external.SetToolTip(this.label14, resources.GetString("label14.ToolTip"));
            // 
            // cb_vanePositionBitStatus
            // 
            resources.ApplyResources(this.cb_vanePositionBitStatus, "cb_vanePositionBitStatus");
            this.cb_vanePositionBitStatus.Name = "cb_vanePositionBitStatus";
            this.cb_vanePositionBitStatus.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_external.SetToolTip(this.cb_vanePositionBitStatus, resources.GetString("cb_vanePositionBitStatus.ToolTip"));
            this.cb_vanePositionBitStatus.UseSelectable = true;
            this.cb_vanePositionBitStatus.CheckedChanged += new System.EventHandler(this.VanePos_Validated);
            // 
            // cb_vanePositionBitControl
            // 
            resources.ApplyResources(this.cb_vanePositionBitControl, "cb_vanePositionBitControl");
            this.cb_vanePositionBitControl.Name = "cb_vanePositionBitControl";
            this.cb_vanePositionBitControl.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_external.SetToolTip(this.cb_vanePositionBitControl, resources.GetString("cb_vanePositionBitControl.ToolTip"));
            this.cb_vanePositionBitControl.UseSelectable = true;
            this.cb_vanePositionBitControl.CheckedChanged += new System.EventHandler(this.VanePos_Validated);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.ForeColor = System.Drawing.Color.Black;
            this.label15.Name = "label15";
            this.tt_external.SetToolTip(this.label15, resources.GetString("label15.ToolTip"));
            // 
            // cb_vanePosAutoEnabled
            // 
            resources.ApplyResources(this.cb_vanePosAutoEnabled, "cb_vanePosAutoEnabled");
            this.cb_vanePosAutoEnabled.Name = "cb_vanePosAutoEnabled";
            this.cb_vanePosAutoEnabled.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_external.SetToolTip(this.cb_vanePosAutoEnabled, resources.GetString("cb_vanePosAutoEnabled.ToolTip"));
            this.cb_vanePosAutoEnabled.UseSelectable = true;
            this.cb_vanePosAutoEnabled.CheckedChanged += new System.EventHandler(this.VanePos_Validated);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.ForeColor = System.Drawing.Color.Black;
            this.label16.Name = "label16";
            this.tt_external.SetToolTip(this.label16, resources.GetString("label16.ToolTip"));
            // 
            // cb_fanSpeedAutoEnabled
            // 
            resources.ApplyResources(this.cb_fanSpeedAutoEnabled, "cb_fanSpeedAutoEnabled");
            this.cb_fanSpeedAutoEnabled.Name = "cb_fanSpeedAutoEnabled";
            this.cb_fanSpeedAutoEnabled.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_external.SetToolTip(this.cb_fanSpeedAutoEnabled, resources.GetString("cb_fanSpeedAutoEnabled.ToolTip"));
            this.cb_fanSpeedAutoEnabled.UseSelectable = true;
            this.cb_fanSpeedAutoEnabled.CheckedChanged += new System.EventHandler(this.FanSpeed_Validated);
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.ForeColor = System.Drawing.Color.Black;
            this.label17.Name = "label17";
            this.tt_external.SetToolTip(this.label17, resources.GetString("label17.ToolTip"));
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.ForeColor = System.Drawing.Color.Black;
            this.label18.Name = "label18";
            this.tt_external.SetToolTip(this.label18, resources.GetString("label18.ToolTip"));
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.ForeColor = System.Drawing.Color.Black;
            this.label19.Name = "label19";
            this.tt_external.SetToolTip(this.label19, resources.GetString("label19.ToolTip"));
            // 
            // cb_opModeSetback
            // 
            resources.ApplyResources(this.cb_opModeSetback, "cb_opModeSetback");
            this.cb_opModeSetback.Name = "cb_opModeSetback";
            this.cb_opModeSetback.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_external.SetToolTip(this.cb_opModeSetback, resources.GetString("cb_opModeSetback.ToolTip"));
            this.cb_opModeSetback.UseSelectable = true;
            this.cb_opModeSetback.CheckedChanged += new System.EventHandler(this.OpMode_Validated);
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.ForeColor = System.Drawing.Color.Black;
            this.label20.Name = "label20";
            this.tt_external.SetToolTip(this.label20, resources.GetString("label20.ToolTip"));
            // 
            // cb_opModeBaseDPT
            // 
            resources.ApplyResources(this.cb_opModeBaseDPT, "cb_opModeBaseDPT");
            this.cb_opModeBaseDPT.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_opModeBaseDPT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_opModeBaseDPT.FormattingEnabled = true;
            this.cb_opModeBaseDPT.Items.AddRange(new object[] {
            resources.GetString("cb_opModeBaseDPT.Items"),
            resources.GetString("cb_opModeBaseDPT.Items1")});
            this.cb_opModeBaseDPT.Name = "cb_opModeBaseDPT";
            this.tt_external.SetToolTip(this.cb_opModeBaseDPT, resources.GetString("cb_opModeBaseDPT.ToolTip"));
            this.cb_opModeBaseDPT.Validated += new System.EventHandler(this.OpMode_Validated);
            // 
            // cb_vanePositionDPT
            // 
            resources.ApplyResources(this.cb_vanePositionDPT, "cb_vanePositionDPT");
            this.cb_vanePositionDPT.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_vanePositionDPT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_vanePositionDPT.FormattingEnabled = true;
            this.cb_vanePositionDPT.Items.AddRange(new object[] {
            resources.GetString("cb_vanePositionDPT.Items"),
            resources.GetString("cb_vanePositionDPT.Items1")});
            this.cb_vanePositionDPT.Name = "cb_vanePositionDPT";
            this.tt_external.SetToolTip(this.cb_vanePositionDPT, resources.GetString("cb_vanePositionDPT.ToolTip"));
            this.cb_vanePositionDPT.Validated += new System.EventHandler(this.VanePos_Validated);
            // 
            // cb_fanSpeedDPT
            // 
            resources.ApplyResources(this.cb_fanSpeedDPT, "cb_fanSpeedDPT");
            this.cb_fanSpeedDPT.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_fanSpeedDPT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_fanSpeedDPT.FormattingEnabled = true;
            this.cb_fanSpeedDPT.Items.AddRange(new object[] {
            resources.GetString("cb_fanSpeedDPT.Items"),
            resources.GetString("cb_fanSpeedDPT.Items1")});
            this.cb_fanSpeedDPT.Name = "cb_fanSpeedDPT";
            this.tt_external.SetToolTip(this.cb_fanSpeedDPT, resources.GetString("cb_fanSpeedDPT.ToolTip"));
            this.cb_fanSpeedDPT.Validated += new System.EventHandler(this.FanSpeed_Validated);
            // 
            // p_vanesPosition
            // 
            resources.ApplyResources(this.p_vanesPosition, "p_vanesPosition");
            this.p_vanesPosition.Controls.Add(this.panel5);
            this.p_vanesPosition.Controls.Add(this.label14);
            this.p_vanesPosition.Controls.Add(this.label13);
            this.p_vanesPosition.Controls.Add(this.cb_vanePositionDPT);
            this.p_vanesPosition.Controls.Add(this.label15);
            this.p_vanesPosition.Controls.Add(this.cb_vanePositionBitControl);
            this.p_vanesPosition.Controls.Add(this.cb_vanePositionBitStatus);
            this.p_vanesPosition.Controls.Add(this.label16);
            this.p_vanesPosition.Controls.Add(this.cb_vanePosAutoEnabled);
            this.p_vanesPosition.Name = "p_vanesPosition";
            this.tt_external.SetToolTip(this.p_vanesPosition, resources.GetString("p_vanesPosition.ToolTip"));
            // 
            // frmInternalKNX_HVAC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.p_vanesPosition);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.cb_opModeSetback);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.cb_opModeBaseDPT);
            this.Controls.Add(this.cb_fanSpeedAutoEnabled);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.cb_fanSpeedBitStatus);
            this.Controls.Add(this.cb_fanSpeedBitControl);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.cb_opModeBitStatus);
            this.Controls.Add(this.cb_opModeBitControl);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.cb_fanSpeedDPT);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.cb_tempSensorEnabled);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cb_opModeDPT5001);
            this.Controls.Add(this.cb_opModeDPT1001);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cb_useExtAddresses);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.tb_physicalAddress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmInternalKNX_HVAC";
            this.tt_external.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.frmInternalKNX_HVAC_Load);
            this.p_vanesPosition.ResumeLayout(false);
            this.p_vanesPosition.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private MetroFramework.Controls.MetroLabel label5;
        public MetroFramework.Controls.MetroTextBox tb_physicalAddress;
        protected internal MetroFramework.Components.MetroToolTip tt_external;
        protected internal System.Windows.Forms.Panel panel1;
        private MetroFramework.Controls.MetroLabel label1;
        private MetroFramework.Controls.MetroLabel label2;
        public MetroFramework.Controls.MetroCheckBox cb_useExtAddresses;
        protected internal System.Windows.Forms.Panel panel2;
        private MetroFramework.Controls.MetroLabel label3;
        public MetroFramework.Controls.MetroCheckBox cb_opModeDPT1001;
        public MetroFramework.Controls.MetroCheckBox cb_opModeDPT5001;
        protected internal System.Windows.Forms.Panel panel3;
        private MetroFramework.Controls.MetroLabel label4;
        private MetroFramework.Controls.MetroLabel label6;
        private MetroFramework.Controls.MetroLabel label7;
        public MetroFramework.Controls.MetroCheckBox cb_tempSensorEnabled;
        protected internal System.Windows.Forms.Panel panel4;
        private MetroFramework.Controls.MetroLabel label9;
        private MetroFramework.Controls.MetroLabel label10;
        public ComboBoxEx cb_fanSpeedDPT;
        private MetroFramework.Controls.MetroLabel label11;
        public MetroFramework.Controls.MetroCheckBox cb_opModeBitControl;
        public MetroFramework.Controls.MetroCheckBox cb_opModeBitStatus;
        public MetroFramework.Controls.MetroCheckBox cb_fanSpeedBitStatus;
        public MetroFramework.Controls.MetroCheckBox cb_fanSpeedBitControl;
        private MetroFramework.Controls.MetroLabel label12;
        public ComboBoxEx cb_vanePositionDPT;
        private MetroFramework.Controls.MetroLabel label13;
        protected internal System.Windows.Forms.Panel panel5;
        private MetroFramework.Controls.MetroLabel label14;
        public MetroFramework.Controls.MetroCheckBox cb_vanePositionBitStatus;
        public MetroFramework.Controls.MetroCheckBox cb_vanePositionBitControl;
        private MetroFramework.Controls.MetroLabel label15;
        public MetroFramework.Controls.MetroCheckBox cb_vanePosAutoEnabled;
        private MetroFramework.Controls.MetroLabel label16;
        public MetroFramework.Controls.MetroCheckBox cb_fanSpeedAutoEnabled;
        private MetroFramework.Controls.MetroLabel label17;
        public ComboBoxEx cb_opModeBaseDPT;
        private MetroFramework.Controls.MetroLabel label18;
        private MetroFramework.Controls.MetroLabel label19;
        public MetroFramework.Controls.MetroCheckBox cb_opModeSetback;
        public MetroFramework.Controls.MetroLabel label20;
        protected internal System.Windows.Forms.Panel p_vanesPosition;
    }
}
