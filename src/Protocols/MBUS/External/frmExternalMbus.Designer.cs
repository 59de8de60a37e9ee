using System.Collections.Generic;
using QuameTix.JalvirixUtils;

namespace QuameTix.Protocols.MBUS.External
{
    partial class frmExternalMbus
    {
        private MetroFramework.Controls.MetroLabel metroLabel3;
        private MetroFramework.Controls.MetroButton b_templateMBUS;
        protected internal System.Windows.Forms.Panel p_devDeleteMultiple;
        private MetroFramework.Controls.MetroButton b_deviceDeleteMultiple;
        private MetroFramework.Controls.MetroLabel label31;
        private MetroFramework.Controls.MetroLabel metroLabel4;
        private MetroFramework.Controls.MetroButton b_devExportTemplate;
        private MetroFramework.Controls.MetroButton b_deviceDelete;
        private MetroFramework.Controls.MetroLabel metroLabel2;
        protected internal System.Windows.Forms.Panel panel4;
        private MetroFramework.Controls.MetroButton b_devClone;
        private MetroFramework.Controls.MetroLabel metroLabel5;
        protected internal System.Windows.Forms.Panel panel5;
        public System.Windows.Forms.Panel panel7;
        private MetroFramework.Controls.MetroLabel metroLabel6;
        private MetroFramework.Controls.MetroLabel label27;
        public NumericBoxEx nb_pollPeriod;
        private MetroFramework.Controls.MetroLabel label6;
        private MetroFramework.Controls.MetroLabel label7;
        private MetroFramework.Controls.MetroLabel label8;
        private MetroFramework.Controls.MetroLabel label9;
        private MetroFramework.Controls.MetroLabel label10;
        public TriStateTreeView tv_devices;
        protected internal System.Windows.Forms.Panel panel2;
        private MetroFramework.Controls.MetroLabel label11;
        private MetroFramework.Controls.MetroButton b_scanDevices;
        private CustomPanel p_device;
        private MetroFramework.Controls.MetroLabel label15;
        private MetroFramework.Controls.MetroLabel label16;
        private MetroFramework.Controls.MetroLabel label21;
        private MetroFramework.Controls.MetroLabel label18;
        private MetroFramework.Controls.MetroLabel label17;
        private NumericBoxEx nb_deviceAddress;
        private MetroFramework.Controls.MetroLabel label20;
        public ComboBoxEx cb_baudrate;
        protected internal System.Windows.Forms.Panel panel3;
        private MetroFramework.Controls.MetroLabel label22;
        private NumericBoxEx nb_devToAdd;
        private MetroFramework.Controls.MetroLabel label24;
        protected internal MetroFramework.Components.MetroToolTip tt_mbus;
        public MetroFramework.Controls.MetroCheckBox cb_contPolling;
        public MetroFramework.Controls.MetroCheckBox cb_readOnStart;
        public MetroFramework.Controls.MetroCheckBox cb_resetOnStart;
        private MetroFramework.Controls.MetroButton b_addDevice;
        private MetroFramework.Controls.MetroTextBox tb_deviceName;
        private MetroFramework.Controls.MetroRadioButton rb_devSecondary;
        private MetroFramework.Controls.MetroRadioButton rb_devPrimary;
        private MetroFramework.Controls.MetroTextBox tb_devManufacturer;
        private MetroFramework.Controls.MetroCheckBox cb_disableMedium;
        private MetroFramework.Controls.MetroCheckBox cb_disableVersion;
        private MetroFramework.Controls.MetroCheckBox cb_disableMan;
        public System.Windows.Forms.Panel p_advanced;
        private MetroFramework.Controls.MetroCheckBox cb_advancedConfig;
        private MetroFramework.Controls.MetroButton b_advParams;
        private MetroFramework.Controls.MetroLabel label26;
        private MetroFramework.Controls.MetroLabel label19;
        private MetroFramework.Controls.MetroLabel label2;
        public NumericBoxEx nb_devMedia;
        public NumericBoxEx nb_devVersion;
        public MetroFramework.Controls.MetroCheckBox cb_resetSubcode;
        private MetroFramework.Controls.MetroLabel metroLabel1;
        public System.Windows.Forms.Panel p_resetSubcode;
        private MetroFramework.Controls.MetroTextBox tb_devIdentifier;
        public CustomPanel p_addDevice;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExternalMbus));
            this.label6 = new MetroFramework.Controls.MetroLabel();
            this.label7 = new MetroFramework.Controls.MetroLabel();
            this.label8 = new MetroFramework.Controls.MetroLabel();
            this.label9 = new MetroFramework.Controls.MetroLabel();
            this.label10 = new MetroFramework.Controls.MetroLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label11 = new MetroFramework.Controls.MetroLabel();
            this.label20 = new MetroFramework.Controls.MetroLabel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label22 = new MetroFramework.Controls.MetroLabel();
            this.cb_contPolling = new MetroFramework.Controls.MetroCheckBox();
            this.cb_readOnStart = new MetroFramework.Controls.MetroCheckBox();
            this.cb_resetOnStart = new MetroFramework.Controls.MetroCheckBox();
            this.b_addDevice = new MetroFramework.Controls.MetroButton();
            this.b_scanDevices = new MetroFramework.Controls.MetroButton();
            this.label24 = new MetroFramework.Controls.MetroLabel();
            this.tt_mbus = new MetroFramework.Components.MetroToolTip();
            this.p_advanced = new System.Windows.Forms.Panel();
            this.p_resetSubcode = new System.Windows.Forms.Panel();
            this.cb_resetSubcode = new MetroFramework.Controls.MetroCheckBox();
            this.metroLabel1 = new MetroFramework.Controls.MetroLabel();
            this.label2 = new MetroFramework.Controls.MetroLabel();
            this.b_advParams = new MetroFramework.Controls.MetroButton();
            this.nb_pollPeriod = new NumericBoxEx();
            this.cb_advancedConfig = new MetroFramework.Controls.MetroCheckBox();
            this.nb_devToAdd = new NumericBoxEx();
            this.cb_baudrate = new ComboBoxEx();
            this.p_device = new CustomPanel();
            this.b_devClone = new MetroFramework.Controls.MetroButton();
            this.metroLabel5 = new MetroFramework.Controls.MetroLabel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.metroLabel2 = new MetroFramework.Controls.MetroLabel();
            this.b_deviceDelete = new MetroFramework.Controls.MetroButton();
            this.metroLabel4 = new MetroFramework.Controls.MetroLabel();
            this.b_devExportTemplate = new MetroFramework.Controls.MetroButton();
            this.tb_devIdentifier = new MetroFramework.Controls.MetroTextBox();
            this.nb_devMedia = new NumericBoxEx();
            this.nb_devVersion = new NumericBoxEx();
            this.cb_disableMedium = new MetroFramework.Controls.MetroCheckBox();
            this.cb_disableVersion = new MetroFramework.Controls.MetroCheckBox();
            this.cb_disableMan = new MetroFramework.Controls.MetroCheckBox();
            this.label26 = new MetroFramework.Controls.MetroLabel();
            this.label19 = new MetroFramework.Controls.MetroLabel();
            this.tb_devManufacturer = new MetroFramework.Controls.MetroTextBox();
            this.nb_deviceAddress = new NumericBoxEx();
            this.label18 = new MetroFramework.Controls.MetroLabel();
            this.label21 = new MetroFramework.Controls.MetroLabel();
            this.rb_devSecondary = new MetroFramework.Controls.MetroRadioButton();
            this.label17 = new MetroFramework.Controls.MetroLabel();
            this.rb_devPrimary = new MetroFramework.Controls.MetroRadioButton();
            this.label16 = new MetroFramework.Controls.MetroLabel();
            this.label15 = new MetroFramework.Controls.MetroLabel();
            this.tb_deviceName = new MetroFramework.Controls.MetroTextBox();
            this.metroLabel3 = new MetroFramework.Controls.MetroLabel();
            this.b_templateMBUS = new MetroFramework.Controls.MetroButton();
            this.tv_devices = new TriStateTreeView();
            this.p_addDevice = new CustomPanel();
            this.p_devDeleteMultiple = new System.Windows.Forms.Panel();
            this.b_deviceDeleteMultiple = new MetroFramework.Controls.MetroButton();
            this.label31 = new MetroFramework.Controls.MetroLabel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.metroLabel6 = new MetroFramework.Controls.MetroLabel();
            this.label27 = new MetroFramework.Controls.MetroLabel();
            this.p_advanced.SuspendLayout();
            this.p_resetSubcode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_pollPeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devToAdd)).BeginInit();
            this.p_device.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devMedia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_deviceAddress)).BeginInit();
            this.p_addDevice.SuspendLayout();
            this.p_devDeleteMultiple.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Name = "label9";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Name = "label10";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label11.ForeColor = System.Drawing.Color.DimGray;
            this.label11.Name = "label11";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.ForeColor = System.Drawing.Color.Black;
            this.label20.Name = "label20";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label22.ForeColor = System.Drawing.Color.DimGray;
            this.label22.Name = "label22";
            // 
            // cb_contPolling
            // 
            resources.ApplyResources(this.cb_contPolling, "cb_contPolling");
            this.cb_contPolling.Checked = true;
            this.cb_contPolling.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_contPolling.Name = "cb_contPolling";
            this.cb_contPolling.Style = MetroFramework.MetroColorStyle.Teal;
            this.cb_contPolling.UseSelectable = true;
            this.cb_contPolling.Validated += new System.EventHandler(this.control_Leave);
            // 
            // cb_readOnStart
            // 
            resources.ApplyResources(this.cb_readOnStart, "cb_readOnStart");
            this.cb_readOnStart.Checked = true;
            this.cb_readOnStart.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_readOnStart.Name = "cb_readOnStart";
            this.cb_readOnStart.Style = MetroFramework.MetroColorStyle.Teal;
            this.cb_readOnStart.UseSelectable = true;
            this.cb_readOnStart.Validated += new System.EventHandler(this.control_Leave);
            // 
            // cb_resetOnStart
            // 
            resources.ApplyResources(this.cb_resetOnStart, "cb_resetOnStart");
            this.cb_resetOnStart.Checked = true;
            this.cb_resetOnStart.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_resetOnStart.Name = "cb_resetOnStart";
            this.cb_resetOnStart.Style = MetroFramework.MetroColorStyle.Teal;
            this.cb_resetOnStart.UseSelectable = true;
            this.cb_resetOnStart.CheckedChanged += new System.EventHandler(this.cb_resetOnStart_CheckedChanged);
            this.cb_resetOnStart.Validated += new System.EventHandler(this.control_Leave);
            // 
            // b_addDevice
            // 
            this.b_addDevice.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_addDevice.ForeColor = System.Drawing.Color.DimGray;
            resources.ApplyResources(this.b_addDevice, "b_addDevice");
            this.b_addDevice.Name = "b_addDevice";
            this.b_addDevice.UseSelectable = true;
            this.b_addDevice.Click += new System.EventHandler(this.b_addDevice_Click);
            // 
            // b_scanDevices
            // 
            this.b_scanDevices.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_scanDevices.ForeColor = System.Drawing.Color.DimGray;
            resources.ApplyResources(this.b_scanDevices, "b_scanDevices");
            this.b_scanDevices.Name = "b_scanDevices";
            this.b_scanDevices.UseSelectable = true;
            this.b_scanDevices.Click += new System.EventHandler(this.b_scanDevices_Click);
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.ForeColor = System.Drawing.Color.Black;
            this.label24.Name = "label24";
            // 
            // tt_mbus
            // 
            this.tt_mbus.StyleManager = null;
            // 
            // p_advanced
            // 
            this.p_advanced.Controls.Add(this.p_resetSubcode);
            this.p_advanced.Controls.Add(this.label2);
            this.p_advanced.Controls.Add(this.cb_resetOnStart);
            this.p_advanced.Controls.Add(this.b_advParams);
            this.p_advanced.Controls.Add(this.label10);
            this.p_advanced.Controls.Add(this.panel3);
            this.p_advanced.Controls.Add(this.label22);
            this.p_advanced.Controls.Add(this.label6);
            this.p_advanced.Controls.Add(this.nb_pollPeriod);
            this.p_advanced.Controls.Add(this.label7);
            resources.ApplyResources(this.p_advanced, "p_advanced");
            this.p_advanced.Name = "p_advanced";
            // 
            // p_resetSubcode
            // 
            this.p_resetSubcode.Controls.Add(this.cb_resetSubcode);
            this.p_resetSubcode.Controls.Add(this.metroLabel1);
            resources.ApplyResources(this.p_resetSubcode, "p_resetSubcode");
            this.p_resetSubcode.Name = "p_resetSubcode";
            // 
            // cb_resetSubcode
            // 
            resources.ApplyResources(this.cb_resetSubcode, "cb_resetSubcode");
            this.cb_resetSubcode.Checked = true;
            this.cb_resetSubcode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_resetSubcode.Name = "cb_resetSubcode";
            this.cb_resetSubcode.Style = MetroFramework.MetroColorStyle.Teal;
            this.cb_resetSubcode.UseSelectable = true;
            this.cb_resetSubcode.Validated += new System.EventHandler(this.control_Leave);
            // 
            // metroLabel1
            // 
            resources.ApplyResources(this.metroLabel1, "metroLabel1");
            this.metroLabel1.ForeColor = System.Drawing.Color.Black;
            this.metroLabel1.Name = "metroLabel1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            // 
            // b_advParams
            // 
            this.b_advParams.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_advParams.ForeColor = System.Drawing.Color.DimGray;
            resources.ApplyResources(this.b_advParams, "b_advParams");
            this.b_advParams.Name = "b_advParams";
            this.b_advParams.UseSelectable = true;
            this.b_advParams.Click += new System.EventHandler(this.b_advParams_Click);
            // 
            // nb_pollPeriod
            // 
            resources.ApplyResources(this.nb_pollPeriod, "nb_pollPeriod");
            this.nb_pollPeriod.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nb_pollPeriod.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nb_pollPeriod.Name = "nb_pollPeriod";
            this.nb_pollPeriod.Value = new decimal(new int[] { 2, 0, 0, 0 });
            this.nb_pollPeriod.Validated += new System.EventHandler(this.control_Leave);
            // 
            // cb_advancedConfig
            // 
            resources.ApplyResources(this.cb_advancedConfig, "cb_advancedConfig");
            this.cb_advancedConfig.Name = "cb_advancedConfig";
            this.cb_advancedConfig.Style = MetroFramework.MetroColorStyle.Teal;
            this.cb_advancedConfig.UseSelectable = true;
            this.cb_advancedConfig.CheckedChanged += new System.EventHandler(this.cb_advancedConfig_CheckedChanged);
            // 
            // nb_devToAdd
            // 
            resources.ApplyResources(this.nb_devToAdd, "nb_devToAdd");
            this.nb_devToAdd.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nb_devToAdd.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nb_devToAdd.Name = "nb_devToAdd";
            this.nb_devToAdd.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // cb_baudrate
            // 
            this.cb_baudrate.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_baudrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cb_baudrate, "cb_baudrate");
            this.cb_baudrate.FormattingEnabled = true;
            this.cb_baudrate.Items.AddRange(new object[] {
            resources.GetString("cb_baudrate.Items"),
            resources.GetString("cb_baudrate.Items1"),
            resources.GetString("cb_baudrate.Items2"),
            resources.GetString("cb_baudrate.Items3"),
            resources.GetString("cb_baudrate.Items4"),
            resources.GetString("cb_baudrate.Items5")});
            this.cb_baudrate.Name = "cb_baudrate";
            this.cb_baudrate.Leave += new System.EventHandler(this.control_Leave);
            // 
            // p_device
            // 
            this.p_device.BorderColor = System.Drawing.Color.Transparent;
            this.p_device.Controls.Add(this.b_devClone);
            this.p_device.Controls.Add(this.metroLabel5);
            this.p_device.Controls.Add(this.panel4);
            this.p_device.Controls.Add(this.metroLabel2);
            this.p_device.Controls.Add(this.b_deviceDelete);
            this.p_device.Controls.Add(this.metroLabel4);
            this.p_device.Controls.Add(this.b_devExportTemplate);
            this.p_device.Controls.Add(this.tb_devIdentifier);
            this.p_device.Controls.Add(this.nb_devMedia);
            this.p_device.Controls.Add(this.nb_devVersion);
            this.p_device.Controls.Add(this.cb_disableMedium);
            this.p_device.Controls.Add(this.cb_disableVersion);
            this.p_device.Controls.Add(this.cb_disableMan);
            this.p_device.Controls.Add(this.label26);
            this.p_device.Controls.Add(this.label19);
            this.p_device.Controls.Add(this.tb_devManufacturer);
            this.p_device.Controls.Add(this.nb_deviceAddress);
            this.p_device.Controls.Add(this.label18);
            this.p_device.Controls.Add(this.label21);
            this.p_device.Controls.Add(this.rb_devSecondary);
            this.p_device.Controls.Add(this.label17);
            this.p_device.Controls.Add(this.rb_devPrimary);
            this.p_device.Controls.Add(this.label16);
            this.p_device.Controls.Add(this.label15);
            this.p_device.Controls.Add(this.tb_deviceName);
            resources.ApplyResources(this.p_device, "p_device");
            this.p_device.Name = "p_device";
            // 
            // b_devClone
            // 
            this.b_devClone.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_devClone.ForeColor = System.Drawing.Color.DimGray;
            resources.ApplyResources(this.b_devClone, "b_devClone");
            this.b_devClone.Name = "b_devClone";
            this.b_devClone.UseSelectable = true;
            this.b_devClone.Click += new System.EventHandler(this.b_devClone_Click);
            // 
            // metroLabel5
            // 
            resources.ApplyResources(this.metroLabel5, "metroLabel5");
            this.metroLabel5.ForeColor = System.Drawing.Color.Black;
            this.metroLabel5.Name = "metroLabel5";
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // metroLabel2
            // 
            resources.ApplyResources(this.metroLabel2, "metroLabel2");
            this.metroLabel2.ForeColor = System.Drawing.Color.Black;
            this.metroLabel2.Name = "metroLabel2";
            // 
            // b_deviceDelete
            // 
            this.b_deviceDelete.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_deviceDelete.ForeColor = System.Drawing.Color.DimGray;
            resources.ApplyResources(this.b_deviceDelete, "b_deviceDelete");
            this.b_deviceDelete.Name = "b_deviceDelete";
            this.b_deviceDelete.UseSelectable = true;
            this.b_deviceDelete.Click += new System.EventHandler(this.b_deleteDevice_Click);
            // 
            // metroLabel4
            // 
            resources.ApplyResources(this.metroLabel4, "metroLabel4");
            this.metroLabel4.ForeColor = System.Drawing.Color.Black;
            this.metroLabel4.Name = "metroLabel4";
            // 
            // b_devExportTemplate
            // 
            this.b_devExportTemplate.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_devExportTemplate.ForeColor = System.Drawing.Color.DimGray;
            resources.ApplyResources(this.b_devExportTemplate, "b_devExportTemplate");
            this.b_devExportTemplate.Name = "b_devExportTemplate";
            this.b_devExportTemplate.UseSelectable = true;
            this.b_devExportTemplate.Click += new System.EventHandler(this.b_devExportTemplate_Click);
            // 
            // tb_devIdentifier
            // 
            this.tb_devIdentifier.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            this.tb_devIdentifier.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode")));
            this.tb_devIdentifier.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location")));
            this.tb_devIdentifier.CustomButton.Name = "";
            this.tb_devIdentifier.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size")));
            this.tb_devIdentifier.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_devIdentifier.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex")));
            this.tb_devIdentifier.CustomButton.UseSelectable = true;
            this.tb_devIdentifier.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible")));
            this.tb_devIdentifier.ForeColor = System.Drawing.Color.DimGray;
            this.tb_devIdentifier.Lines = new string[0];
            resources.ApplyResources(this.tb_devIdentifier, "tb_devIdentifier");
            this.tb_devIdentifier.MaxLength = 8;
            this.tb_devIdentifier.Name = "tb_devIdentifier";
            this.tb_devIdentifier.PasswordChar = '\0';
            this.tb_devIdentifier.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_devIdentifier.SelectedText = "";
            this.tb_devIdentifier.SelectionLength = 0;
            this.tb_devIdentifier.SelectionStart = 0;
            this.tb_devIdentifier.ShortcutsEnabled = true;
            this.tb_devIdentifier.Style = MetroFramework.MetroColorStyle.Teal;
            this.tb_devIdentifier.UseSelectable = true;
            this.tb_devIdentifier.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.tb_devIdentifier.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_devIdentifier.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateIdentifier);
            this.tb_devIdentifier.Validated += new System.EventHandler(this.UpdateNoRefresh);
            // 
            // nb_devMedia
            // 
            resources.ApplyResources(this.nb_devMedia, "nb_devMedia");
            this.nb_devMedia.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nb_devMedia.Name = "nb_devMedia";
            this.nb_devMedia.Value = new decimal(new int[] { 2, 0, 0, 0 });
            this.nb_devMedia.Validated += new System.EventHandler(this.UpdateNoRefresh);
            // 
            // nb_devVersion
            // 
            resources.ApplyResources(this.nb_devVersion, "nb_devVersion");
            this.nb_devVersion.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nb_devVersion.Name = "nb_devVersion";
            this.nb_devVersion.Value = new decimal(new int[] { 2, 0, 0, 0 });
            this.nb_devVersion.Validated += new System.EventHandler(this.UpdateNoRefresh);
            // 
            // cb_disableMedium
            // 
            resources.ApplyResources(this.cb_disableMedium, "cb_disableMedium");
            this.cb_disableMedium.Name = "cb_disableMedium";
            this.cb_disableMedium.Style = MetroFramework.MetroColorStyle.Teal;
            this.cb_disableMedium.UseSelectable = true;
            this.cb_disableMedium.CheckedChanged += new System.EventHandler(this.cb_disableMedium_CheckedChanged);
            this.cb_disableMedium.Validated += new System.EventHandler(this.UpdateNoRefresh);
            // 
            // cb_disableVersion
            // 
            resources.ApplyResources(this.cb_disableVersion, "cb_disableVersion");
            this.cb_disableVersion.Name = "cb_disableVersion";
            this.cb_disableVersion.Style = MetroFramework.MetroColorStyle.Teal;
            this.cb_disableVersion.UseSelectable = true;
            this.cb_disableVersion.CheckedChanged += new System.EventHandler(this.cb_disableVersion_CheckedChanged);
            this.cb_disableVersion.Validated += new System.EventHandler(this.UpdateNoRefresh);
            // 
            // cb_disableMan
            // 
            resources.ApplyResources(this.cb_disableMan, "cb_disableMan");
            this.cb_disableMan.Name = "cb_disableMan";
            this.cb_disableMan.Style = MetroFramework.MetroColorStyle.Teal;
            this.cb_disableMan.UseSelectable = true;
            this.cb_disableMan.CheckedChanged += new System.EventHandler(this.cb_disableMan_CheckedChanged);
            this.cb_disableMan.Validated += new System.EventHandler(this.UpdateNoRefresh);
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.ForeColor = System.Drawing.Color.Black;
            this.label26.Name = "label26";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.ForeColor = System.Drawing.Color.Black;
            this.label19.Name = "label19";
            // 
            // tb_devManufacturer
            // 
            this.tb_devManufacturer.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image1")));
            this.tb_devManufacturer.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode1")));
            this.tb_devManufacturer.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location1")));
            this.tb_devManufacturer.CustomButton.Name = "";
            this.tb_devManufacturer.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size1")));
            this.tb_devManufacturer.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_devManufacturer.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex1")));
            this.tb_devManufacturer.CustomButton.UseSelectable = true;
            this.tb_devManufacturer.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible1")));
            this.tb_devManufacturer.ForeColor = System.Drawing.Color.DimGray;
            this.tb_devManufacturer.Lines = new string[0];
            resources.ApplyResources(this.tb_devManufacturer, "tb_devManufacturer");
            this.tb_devManufacturer.MaxLength = 3;
            this.tb_devManufacturer.Name = "tb_devManufacturer";
            this.tb_devManufacturer.PasswordChar = '\0';
            this.tb_devManufacturer.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_devManufacturer.SelectedText = "";
            this.tb_devManufacturer.SelectionLength = 0;
            this.tb_devManufacturer.SelectionStart = 0;
            this.tb_devManufacturer.ShortcutsEnabled = true;
            this.tb_devManufacturer.Style = MetroFramework.MetroColorStyle.Teal;
            this.tb_devManufacturer.UseSelectable = true;
            this.tb_devManufacturer.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.tb_devManufacturer.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_devManufacturer.Validating += new System.ComponentModel.CancelEventHandler(this.HexaValidation);
            this.tb_devManufacturer.Validated += new System.EventHandler(this.UpdateNoRefresh);
            // 
            // nb_deviceAddress
            // 
            resources.ApplyResources(this.nb_deviceAddress, "nb_deviceAddress");
            this.nb_deviceAddress.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nb_deviceAddress.Name = "nb_deviceAddress";
            this.nb_deviceAddress.Value = new decimal(new int[] { 2, 0, 0, 0 });
            this.nb_deviceAddress.Validated += new System.EventHandler(this.UpdateNoRefresh);
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.ForeColor = System.Drawing.Color.Black;
            this.label18.Name = "label18";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.ForeColor = System.Drawing.Color.Black;
            this.label21.Name = "label21";
            // 
            // rb_devSecondary
            // 
            resources.ApplyResources(this.rb_devSecondary, "rb_devSecondary");
            this.rb_devSecondary.ForeColor = System.Drawing.Color.Black;
            this.rb_devSecondary.Name = "rb_devSecondary";
            this.rb_devSecondary.UseSelectable = true;
            this.rb_devSecondary.CheckedChanged += new System.EventHandler(this.rb_devPrimary_CheckedChanged);
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.ForeColor = System.Drawing.Color.Black;
            this.label17.Name = "label17";
            // 
            // rb_devPrimary
            // 
            resources.ApplyResources(this.rb_devPrimary, "rb_devPrimary");
            this.rb_devPrimary.ForeColor = System.Drawing.Color.Black;
            this.rb_devPrimary.Name = "rb_devPrimary";
            this.rb_devPrimary.UseSelectable = true;
            this.rb_devPrimary.CheckedChanged += new System.EventHandler(this.rb_devPrimary_CheckedChanged);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.ForeColor = System.Drawing.Color.Black;
            this.label16.Name = "label16";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.ForeColor = System.Drawing.Color.Black;
            this.label15.Name = "label15";
            // 
            // tb_deviceName
            // 
            this.tb_deviceName.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image2")));
            this.tb_deviceName.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode2")));
            this.tb_deviceName.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location2")));
            this.tb_deviceName.CustomButton.Name = "";
            this.tb_deviceName.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size2")));
            this.tb_deviceName.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_deviceName.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex2")));
            this.tb_deviceName.CustomButton.UseSelectable = true;
            this.tb_deviceName.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible2")));
            this.tb_deviceName.ForeColor = System.Drawing.Color.DimGray;
            this.tb_deviceName.Lines = new string[0];
            resources.ApplyResources(this.tb_deviceName, "tb_deviceName");
            this.tb_deviceName.MaxLength = 32767;
            this.tb_deviceName.Name = "tb_deviceName";
            this.tb_deviceName.PasswordChar = '\0';
            this.tb_deviceName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_deviceName.SelectedText = "";
            this.tb_deviceName.SelectionLength = 0;
            this.tb_deviceName.SelectionStart = 0;
            this.tb_deviceName.ShortcutsEnabled = true;
            this.tb_deviceName.Style = MetroFramework.MetroColorStyle.Teal;
            this.tb_deviceName.UseSelectable = true;
            this.tb_deviceName.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.tb_deviceName.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_deviceName.Validated += new System.EventHandler(this.tb_deviceName_Validated);
            // 
            // metroLabel3
            // 
            resources.ApplyResources(this.metroLabel3, "metroLabel3");
            this.metroLabel3.ForeColor = System.Drawing.Color.Black;
            this.metroLabel3.Name = "metroLabel3";
            // 
            // b_templateMBUS
            // 
            this.b_templateMBUS.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_templateMBUS.ForeColor = System.Drawing.Color.DimGray;
            resources.ApplyResources(this.b_templateMBUS, "b_templateMBUS");
            this.b_templateMBUS.Name = "b_templateMBUS";
            this.b_templateMBUS.UseSelectable = true;
            this.b_templateMBUS.Click += new System.EventHandler(this.b_templateMBUS_Click);
            // 
            // tv_devices
            // 
            this.tv_devices.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tv_devices.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            resources.ApplyResources(this.tv_devices, "tv_devices");
            this.tv_devices.ItemHeight = 22;
            this.tv_devices.Name = "tv_devices";
            this.tv_devices.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tv_devices.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tv_devices.Nodes1"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tv_devices.Nodes2"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tv_devices.Nodes3"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tv_devices.Nodes4")))});
            this.tv_devices.SelectedNodes = ((List<System.Windows.Forms.TreeNode>)(resources.GetObject("tv_devices.SelectedNodes")));
            this.tv_devices.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tv_devices_AfterCheck);
            this.tv_devices.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tv_devices_DrawNode);
            this.tv_devices.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_devices_AfterSelect);
            this.tv_devices.Validating += new System.ComponentModel.CancelEventHandler(this.tv_devices_Validating);
            // 
            // p_addDevice
            // 
            this.p_addDevice.BorderColor = System.Drawing.Color.Transparent;
            this.p_addDevice.Controls.Add(this.metroLabel3);
            this.p_addDevice.Controls.Add(this.label24);
            this.p_addDevice.Controls.Add(this.b_templateMBUS);
            this.p_addDevice.Controls.Add(this.b_addDevice);
            this.p_addDevice.Controls.Add(this.cb_contPolling);
            this.p_addDevice.Controls.Add(this.nb_devToAdd);
            this.p_addDevice.Controls.Add(this.label9);
            this.p_addDevice.Controls.Add(this.label20);
            this.p_addDevice.Controls.Add(this.label8);
            this.p_addDevice.Controls.Add(this.cb_baudrate);
            this.p_addDevice.Controls.Add(this.cb_readOnStart);
            resources.ApplyResources(this.p_addDevice, "p_addDevice");
            this.p_addDevice.Name = "p_addDevice";
            // 
            // p_devDeleteMultiple
            // 
            this.p_devDeleteMultiple.Controls.Add(this.b_deviceDeleteMultiple);
            this.p_devDeleteMultiple.Controls.Add(this.label31);
            resources.ApplyResources(this.p_devDeleteMultiple, "p_devDeleteMultiple");
            this.p_devDeleteMultiple.Name = "p_devDeleteMultiple";
            // 
            // b_deviceDeleteMultiple
            // 
            this.b_deviceDeleteMultiple.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_deviceDeleteMultiple.ForeColor = System.Drawing.Color.DimGray;
            resources.ApplyResources(this.b_deviceDeleteMultiple, "b_deviceDeleteMultiple");
            this.b_deviceDeleteMultiple.Name = "b_deviceDeleteMultiple";
            this.b_deviceDeleteMultiple.UseSelectable = true;
            this.b_deviceDeleteMultiple.Click += new System.EventHandler(this.b_deleteDevice_Click);
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.ForeColor = System.Drawing.Color.Black;
            this.label31.Name = "label31";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.panel7);
            this.panel5.Controls.Add(this.metroLabel6);
            this.panel5.Controls.Add(this.label27);
            this.panel5.Controls.Add(this.b_scanDevices);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Name = "panel7";
            // 
            // metroLabel6
            // 
            resources.ApplyResources(this.metroLabel6, "metroLabel6");
            this.metroLabel6.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.metroLabel6.ForeColor = System.Drawing.Color.DimGray;
            this.metroLabel6.Name = "metroLabel6";
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.ForeColor = System.Drawing.Color.Black;
            this.label27.Name = "label27";
            // 
            // frmExternalMbus
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.p_devDeleteMultiple);
            this.Controls.Add(this.p_addDevice);
            this.Controls.Add(this.cb_advancedConfig);
            this.Controls.Add(this.p_advanced);
            this.Controls.Add(this.p_device);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.tv_devices);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmExternalMbus";
            this.Load += new System.EventHandler(this.frmExternalMBUS_Load);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.frmExternalMBUS_MouseClick);
            this.p_advanced.ResumeLayout(false);
            this.p_advanced.PerformLayout();
            this.p_resetSubcode.ResumeLayout(false);
            this.p_resetSubcode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_pollPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devToAdd)).EndInit();
            this.p_device.ResumeLayout(false);
            this.p_device.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devMedia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_deviceAddress)).EndInit();
            this.p_addDevice.ResumeLayout(false);
            this.p_addDevice.PerformLayout();
            this.p_devDeleteMultiple.ResumeLayout(false);
            this.p_devDeleteMultiple.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
