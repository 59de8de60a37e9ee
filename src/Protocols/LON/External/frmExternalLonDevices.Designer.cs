namespace QuameTix.Protocols.LON.External
{
	using QuameTix.JalvirixUtils;
	using System.Windows.Forms;

	partial class frmExternalLon
	{
		protected internal Panel panel1;
		private global::MetroFramework.Controls.MetroLabel label1;
		protected internal Panel panel2;
		private global::MetroFramework.Controls.MetroLabel label2;
		public TriStateTreeView tv_devices;
		protected internal System.Windows.Forms.Panel p_devInfo;
		protected internal MetroFramework.Components.MetroToolTip tt_externalLON;
		private global::MetroFramework.Controls.MetroButton b_devClone;
		private global::MetroFramework.Controls.MetroLabel metroLabel5;
		private global::MetroFramework.Controls.MetroTextBox tb_devName;
		private global::MetroFramework.Controls.MetroTextBox tb_devNeuronID;
		private global::MetroFramework.Controls.MetroLabel metroLabel3;
		public ComboBoxEx cb_domainLength;
		private global::MetroFramework.Controls.MetroLabel metroLabel6;
		public NumericBoxEx nb_subnet;
		private global::MetroFramework.Controls.MetroLabel metroLabel7;
		private global::MetroFramework.Controls.MetroLabel metroLabel8;
		public NumericBoxEx nb_node;
		public global::MetroFramework.Controls.MetroRadioButton rb_typeNeuronID;
		public global::MetroFramework.Controls.MetroRadioButton rb_typeSubnet;
		private global::MetroFramework.Controls.MetroLabel metroLabel9;
		private global::MetroFramework.Controls.MetroLabel metroLabel10;
		public NumericBoxEx nb_pollPeriod;
		private MetroFramework.Controls.MetroLabel metroLabel2;
		private MetroFramework.Controls.MetroLabel metroLabel13;
		private MetroFramework.Controls.MetroLabel metroLabel12;
		private MetroFramework.Controls.MetroLabel metroLabel11;
		public NumericBoxEx nb_devNode;
		public NumericBoxEx nb_devSubnet;
		public TransparentPanel p_extraParameters;
		public FlowLayoutPanel p_advanced;
		public Panel p_advancedNC;
		public Panel panel5;
		private MetroFramework.Controls.MetroButton b_editUNVT;
		private MetroFramework.Controls.MetroLabel label8;
		private MetroFramework.Controls.MetroLabel label3;
		private MetroFramework.Controls.MetroCheckBox cb_advancedConfig;
		private MetroFramework.Controls.MetroLabel label25;
		private MetroFramework.Controls.MetroLabel label24;
		private NumericBoxEx nb_devToAdd;
		private MetroFramework.Controls.MetroButton b_deleteDevice;
		private MetroFramework.Controls.MetroButton b_addDevice;
		public MetroFramework.Controls.MetroTextBox tb_domain;
		private System.Windows.Forms.Panel p_importXIF;
		private MetroFramework.Controls.MetroButton b_importXIF;
		private MetroFramework.Controls.MetroLabel metroLabel4;
		private System.ComponentModel.IContainer components;

		//
		//Clean up any resources being used.
		//
		//<param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExternalLon));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.p_devInfo = new System.Windows.Forms.Panel();
            this.metroLabel2 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel13 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel12 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel11 = new MetroFramework.Controls.MetroLabel();
            this.nb_devNode = new NumericBoxEx();
            this.nb_devSubnet = new NumericBoxEx();
            this.b_devClone = new MetroFramework.Controls.MetroButton();
            this.metroLabel5 = new MetroFramework.Controls.MetroLabel();
            this.tb_devNeuronID = new MetroFramework.Controls.MetroTextBox();
            this.tb_devName = new MetroFramework.Controls.MetroTextBox();
            this.label25 = new MetroFramework.Controls.MetroLabel();
            this.label24 = new MetroFramework.Controls.MetroLabel();
            this.b_deleteDevice = new MetroFramework.Controls.MetroButton();
            this.b_addDevice = new MetroFramework.Controls.MetroButton();
            this.metroLabel10 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel9 = new MetroFramework.Controls.MetroLabel();
            this.rb_typeNeuronID = new MetroFramework.Controls.MetroRadioButton();
            this.rb_typeSubnet = new MetroFramework.Controls.MetroRadioButton();
            this.metroLabel8 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel7 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel6 = new MetroFramework.Controls.MetroLabel();
            this.label1 = new MetroFramework.Controls.MetroLabel();
            this.label2 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel3 = new MetroFramework.Controls.MetroLabel();
            this.tt_externalLON = new MetroFramework.Components.MetroToolTip();
            this.nb_devToAdd = new NumericBoxEx();
            this.p_extraParameters = new TransparentPanel();
            this.p_advanced = new System.Windows.Forms.FlowLayoutPanel();
            this.p_advancedNC = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.b_editUNVT = new MetroFramework.Controls.MetroButton();
            this.label8 = new MetroFramework.Controls.MetroLabel();
            this.label3 = new MetroFramework.Controls.MetroLabel();
            this.cb_advancedConfig = new MetroFramework.Controls.MetroCheckBox();
            this.nb_pollPeriod = new NumericBoxEx();
            this.nb_node = new NumericBoxEx();
            this.nb_subnet = new NumericBoxEx();
            this.cb_domainLength = new ComboBoxEx();
            this.tv_devices = new TriStateTreeView();
            this.tb_domain = new MetroFramework.Controls.MetroTextBox();
            this.p_importXIF = new System.Windows.Forms.Panel();
            this.b_importXIF = new MetroFramework.Controls.MetroButton();
            this.metroLabel4 = new MetroFramework.Controls.MetroLabel();
            this.p_devInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devNode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devSubnet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devToAdd)).BeginInit();
            this.p_extraParameters.SuspendLayout();
            this.p_advanced.SuspendLayout();
            this.p_advancedNC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_pollPeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_node)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_subnet)).BeginInit();
            this.p_importXIF.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.tt_externalLON.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            this.tt_externalLON.SetToolTip(this.panel2, resources.GetString("panel2.ToolTip"));
            // 
            // p_devInfo
            // 
            this.p_devInfo.Controls.Add(this.metroLabel2);
            this.p_devInfo.Controls.Add(this.metroLabel13);
            this.p_devInfo.Controls.Add(this.metroLabel12);
            this.p_devInfo.Controls.Add(this.metroLabel11);
            this.p_devInfo.Controls.Add(this.nb_devNode);
            this.p_devInfo.Controls.Add(this.nb_devSubnet);
            this.p_devInfo.Controls.Add(this.b_devClone);
            this.p_devInfo.Controls.Add(this.metroLabel5);
            this.p_devInfo.Controls.Add(this.tb_devNeuronID);
            this.p_devInfo.Controls.Add(this.tb_devName);
            resources.ApplyResources(this.p_devInfo, "p_devInfo");
            this.p_devInfo.Name = "p_devInfo";
            this.tt_externalLON.SetToolTip(this.p_devInfo, resources.GetString("p_devInfo.ToolTip"));
            // 
            // metroLabel2
            // 
            resources.ApplyResources(this.metroLabel2, "metroLabel2");
            this.metroLabel2.FontSize = global::MetroFramework.MetroLabelSize.Medium;
            this.metroLabel2.FontWeight = global::MetroFramework.MetroLabelWeight.Light;
            this.metroLabel2.ForeColor = System.Drawing.Color.Black;
            this.metroLabel2.Name = "metroLabel2";
            this.tt_externalLON.SetToolTip(this.metroLabel2, resources.GetString("metroLabel2.ToolTip"));
            // 
            // metroLabel13
            // 
            resources.ApplyResources(this.metroLabel13, "metroLabel13");
            this.metroLabel13.FontSize = global::MetroFramework.MetroLabelSize.Medium;
            this.metroLabel13.FontWeight = global::MetroFramework.MetroLabelWeight.Light;
            this.metroLabel13.ForeColor = System.Drawing.Color.Black;
            this.metroLabel13.Name = "metroLabel13";
            this.tt_externalLON.SetToolTip(this.metroLabel13, resources.GetString("metroLabel13.ToolTip"));
            // 
            // metroLabel12
            // 
            resources.ApplyResources(this.metroLabel12, "metroLabel12");
            this.metroLabel12.FontSize = global::MetroFramework.MetroLabelSize.Medium;
            this.metroLabel12.FontWeight = global::MetroFramework.MetroLabelWeight.Light;
            this.metroLabel12.ForeColor = System.Drawing.Color.Black;
            this.metroLabel12.Name = "metroLabel12";
            this.tt_externalLON.SetToolTip(this.metroLabel12, resources.GetString("metroLabel12.ToolTip"));
            // 
            // metroLabel11
            // 
            resources.ApplyResources(this.metroLabel11, "metroLabel11");
            this.metroLabel11.FontSize = global::MetroFramework.MetroLabelSize.Medium;
            this.metroLabel11.FontWeight = global::MetroFramework.MetroLabelWeight.Light;
            this.metroLabel11.ForeColor = System.Drawing.Color.Black;
            this.metroLabel11.Name = "metroLabel11";
            this.tt_externalLON.SetToolTip(this.metroLabel11, resources.GetString("metroLabel11.ToolTip"));
            // 
            // nb_devNode
            // 
            resources.ApplyResources(this.nb_devNode, "nb_devNode");
            this.nb_devNode.Maximum = new decimal(new int[] {
            127,
            0,
            0,
            0});
            this.nb_devNode.Name = "nb_devNode";
            this.tt_externalLON.SetToolTip(this.nb_devNode, resources.GetString("nb_devNode.ToolTip"));
            this.nb_devNode.Validated += new System.EventHandler(this.UpdateThisDevice);
            // 
            // nb_devSubnet
            // 
            resources.ApplyResources(this.nb_devSubnet, "nb_devSubnet");
            this.nb_devSubnet.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nb_devSubnet.Name = "nb_devSubnet";
            this.tt_externalLON.SetToolTip(this.nb_devSubnet, resources.GetString("nb_devSubnet.ToolTip"));
            this.nb_devSubnet.Validated += new System.EventHandler(this.UpdateThisDevice);
            // 
            // b_devClone
            // 
            this.b_devClone.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_devClone.ForeColor = System.Drawing.Color.DimGray;
            resources.ApplyResources(this.b_devClone, "b_devClone");
            this.b_devClone.Name = "b_devClone";
            this.tt_externalLON.SetToolTip(this.b_devClone, resources.GetString("b_devClone.ToolTip"));
            this.b_devClone.UseSelectable = true;
            this.b_devClone.UseVisualStyleBackColor = false;
            this.b_devClone.Click += new System.EventHandler(this.b_devClone_Click);
            // 
            // metroLabel5
            // 
            resources.ApplyResources(this.metroLabel5, "metroLabel5");
            this.metroLabel5.FontSize = global::MetroFramework.MetroLabelSize.Medium;
            this.metroLabel5.FontWeight = global::MetroFramework.MetroLabelWeight.Light;
            this.metroLabel5.ForeColor = System.Drawing.Color.Black;
            this.metroLabel5.Name = "metroLabel5";
            this.tt_externalLON.SetToolTip(this.metroLabel5, resources.GetString("metroLabel5.ToolTip"));
            // 
            // tb_devNeuronID
            // 
            // 
            // 
            // 
            this.tb_devNeuronID.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription");
            this.tb_devNeuronID.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName");
            this.tb_devNeuronID.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor")));
            this.tb_devNeuronID.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize")));
            this.tb_devNeuronID.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode")));
            this.tb_devNeuronID.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage")));
            this.tb_devNeuronID.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout")));
            this.tb_devNeuronID.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock")));
            this.tb_devNeuronID.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle")));
            this.tb_devNeuronID.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font")));
            this.tb_devNeuronID.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            this.tb_devNeuronID.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign")));
            this.tb_devNeuronID.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex")));
            this.tb_devNeuronID.CustomButton.ImageKey = resources.GetString("resource.ImageKey");
            this.tb_devNeuronID.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode")));
            this.tb_devNeuronID.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location")));
            this.tb_devNeuronID.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize")));
            this.tb_devNeuronID.CustomButton.Name = "";
            this.tb_devNeuronID.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft")));
            this.tb_devNeuronID.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size")));
            this.tb_devNeuronID.CustomButton.Style = global::MetroFramework.MetroColorStyle.Blue;
            this.tb_devNeuronID.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex")));
            this.tb_devNeuronID.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign")));
            this.tb_devNeuronID.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation")));
            this.tb_devNeuronID.CustomButton.UseSelectable = true;
            this.tb_devNeuronID.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible")));
            resources.ApplyResources(this.tb_devNeuronID, "tb_devNeuronID");
            this.tb_devNeuronID.ForeColor = System.Drawing.Color.DimGray;
            // 
            // 
            // 
            this.tb_devNeuronID.Lines = new string[0];
            this.tb_devNeuronID.MaxLength = 12;
            this.tb_devNeuronID.Name = "tb_devNeuronID";
            this.tb_devNeuronID.PasswordChar = '\0';
            this.tb_devNeuronID.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_devNeuronID.SelectedText = "";
            this.tb_devNeuronID.SelectionLength = 0;
            this.tb_devNeuronID.SelectionStart = 0;
            this.tb_devNeuronID.ShortcutsEnabled = true;
            this.tb_devNeuronID.Style = global::MetroFramework.MetroColorStyle.Teal;
            this.tt_externalLON.SetToolTip(this.tb_devNeuronID, resources.GetString("tb_devNeuronID.ToolTip"));
            this.tb_devNeuronID.UseSelectable = true;
            this.tb_devNeuronID.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_devNeuronID.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_devNeuronID.Validating += new System.ComponentModel.CancelEventHandler(this.tb_devNeuronID_Validating);
            this.tb_devNeuronID.Validated += new System.EventHandler(this.UpdateThisDevice);
            // 
            // tb_devName
            // 
            // 
            // 
            // 
            this.tb_devName.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription1");
            this.tb_devName.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName1");
            this.tb_devName.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor1")));
            this.tb_devName.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize1")));
            this.tb_devName.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode1")));
            this.tb_devName.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage1")));
            this.tb_devName.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout1")));
            this.tb_devName.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock1")));
            this.tb_devName.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle1")));
            this.tb_devName.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font1")));
            this.tb_devName.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image1")));
            this.tb_devName.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign1")));
            this.tb_devName.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex1")));
            this.tb_devName.CustomButton.ImageKey = resources.GetString("resource.ImageKey1");
            this.tb_devName.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode1")));
            this.tb_devName.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location1")));
            this.tb_devName.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize1")));
            this.tb_devName.CustomButton.Name = "";
            this.tb_devName.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft1")));
            this.tb_devName.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size1")));
            this.tb_devName.CustomButton.Style = global::MetroFramework.MetroColorStyle.Blue;
            this.tb_devName.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex1")));
            this.tb_devName.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign1")));
            this.tb_devName.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation1")));
            this.tb_devName.CustomButton.UseSelectable = true;
            this.tb_devName.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible1")));
            resources.ApplyResources(this.tb_devName, "tb_devName");
            this.tb_devName.ForeColor = System.Drawing.Color.DimGray;
            // 
            // 
            // 
            this.tb_devName.Lines = new string[0];
            this.tb_devName.MaxLength = 32767;
            this.tb_devName.Name = "tb_devName";
            this.tb_devName.PasswordChar = '\0';
            this.tb_devName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_devName.SelectedText = "";
            this.tb_devName.SelectionLength = 0;
            this.tb_devName.SelectionStart = 0;
            this.tb_devName.ShortcutsEnabled = true;
            this.tb_devName.Style = global::MetroFramework.MetroColorStyle.Teal;
            this.tt_externalLON.SetToolTip(this.tb_devName, resources.GetString("tb_devName.ToolTip"));
            this.tb_devName.UseSelectable = true;
            this.tb_devName.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_devName.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_devName.Validating += new System.ComponentModel.CancelEventHandler(this.tb_devName_Validating);
            this.tb_devName.Validated += new System.EventHandler(this.tb_devName_Validated);
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.FontSize = global::MetroFramework.MetroLabelSize.Medium;
            this.label25.FontWeight = global::MetroFramework.MetroLabelWeight.Light;
            this.label25.ForeColor = System.Drawing.Color.Black;
            this.label25.Name = "label25";
            this.tt_externalLON.SetToolTip(this.label25, resources.GetString("label25.ToolTip"));
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.FontSize = global::MetroFramework.MetroLabelSize.Medium;
            this.label24.FontWeight = global::MetroFramework.MetroLabelWeight.Light;
            this.label24.ForeColor = System.Drawing.Color.Black;
            this.label24.Name = "label24";
            this.tt_externalLON.SetToolTip(this.label24, resources.GetString("label24.ToolTip"));
            // 
            // b_deleteDevice
            // 
            this.b_deleteDevice.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_deleteDevice.ForeColor = System.Drawing.Color.DimGray;
            resources.ApplyResources(this.b_deleteDevice, "b_deleteDevice");
            this.b_deleteDevice.Name = "b_deleteDevice";
            this.tt_externalLON.SetToolTip(this.b_deleteDevice, resources.GetString("b_deleteDevice.ToolTip"));
            this.b_deleteDevice.UseSelectable = true;
            this.b_deleteDevice.UseVisualStyleBackColor = false;
            this.b_deleteDevice.Click += new System.EventHandler(this.b_deleteDevice_Click);
            // 
            // b_addDevice
            // 
            this.b_addDevice.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_addDevice.ForeColor = System.Drawing.Color.DimGray;
            resources.ApplyResources(this.b_addDevice, "b_addDevice");
            this.b_addDevice.Name = "b_addDevice";
            this.tt_externalLON.SetToolTip(this.b_addDevice, resources.GetString("b_addDevice.ToolTip"));
            this.b_addDevice.UseSelectable = true;
            this.b_addDevice.UseVisualStyleBackColor = false;
            this.b_addDevice.Click += new System.EventHandler(this.b_addDevice_Click);
            // 
            // metroLabel10
            // 
            resources.ApplyResources(this.metroLabel10, "metroLabel10");
            this.metroLabel10.FontSize = global::MetroFramework.MetroLabelSize.Medium;
            this.metroLabel10.FontWeight = global::MetroFramework.MetroLabelWeight.Light;
            this.metroLabel10.ForeColor = System.Drawing.Color.Black;
            this.metroLabel10.Name = "metroLabel10";
            this.tt_externalLON.SetToolTip(this.metroLabel10, resources.GetString("metroLabel10.ToolTip"));
            // 
            // metroLabel9
            // 
            resources.ApplyResources(this.metroLabel9, "metroLabel9");
            this.metroLabel9.FontSize = global::MetroFramework.MetroLabelSize.Medium;
            this.metroLabel9.FontWeight = global::MetroFramework.MetroLabelWeight.Light;
            this.metroLabel9.ForeColor = System.Drawing.Color.Black;
            this.metroLabel9.Name = "metroLabel9";
            this.tt_externalLON.SetToolTip(this.metroLabel9, resources.GetString("metroLabel9.ToolTip"));
            // 
            // rb_typeNeuronID
            // 
            resources.ApplyResources(this.rb_typeNeuronID, "rb_typeNeuronID");
            this.rb_typeNeuronID.Name = "rb_typeNeuronID";
            this.tt_externalLON.SetToolTip(this.rb_typeNeuronID, resources.GetString("rb_typeNeuronID.ToolTip"));
            this.rb_typeNeuronID.UseSelectable = true;
            this.rb_typeNeuronID.CheckedChanged += new System.EventHandler(this.rb_typeNeuronID_CheckedChanged);
            this.rb_typeNeuronID.Validated += new System.EventHandler(this.Control_Leave);
            // 
            // rb_typeSubnet
            // 
            resources.ApplyResources(this.rb_typeSubnet, "rb_typeSubnet");
            this.rb_typeSubnet.Name = "rb_typeSubnet";
            this.tt_externalLON.SetToolTip(this.rb_typeSubnet, resources.GetString("rb_typeSubnet.ToolTip"));
            this.rb_typeSubnet.UseSelectable = true;
            this.rb_typeSubnet.CheckedChanged += new System.EventHandler(this.rb_typeNeuronID_CheckedChanged);
            this.rb_typeSubnet.Validated += new System.EventHandler(this.Control_Leave);
            // 
            // metroLabel8
            // 
            resources.ApplyResources(this.metroLabel8, "metroLabel8");
            this.metroLabel8.FontSize = global::MetroFramework.MetroLabelSize.Medium;
            this.metroLabel8.FontWeight = global::MetroFramework.MetroLabelWeight.Light;
            this.metroLabel8.ForeColor = System.Drawing.Color.Black;
            this.metroLabel8.Name = "metroLabel8";
            this.tt_externalLON.SetToolTip(this.metroLabel8, resources.GetString("metroLabel8.ToolTip"));
            // 
            // metroLabel7
            // 
            resources.ApplyResources(this.metroLabel7, "metroLabel7");
            this.metroLabel7.FontSize = global::MetroFramework.MetroLabelSize.Medium;
            this.metroLabel7.FontWeight = global::MetroFramework.MetroLabelWeight.Light;
            this.metroLabel7.ForeColor = System.Drawing.Color.Black;
            this.metroLabel7.Name = "metroLabel7";
            this.tt_externalLON.SetToolTip(this.metroLabel7, resources.GetString("metroLabel7.ToolTip"));
            // 
            // metroLabel6
            // 
            resources.ApplyResources(this.metroLabel6, "metroLabel6");
            this.metroLabel6.FontSize = global::MetroFramework.MetroLabelSize.Medium;
            this.metroLabel6.FontWeight = global::MetroFramework.MetroLabelWeight.Light;
            this.metroLabel6.ForeColor = System.Drawing.Color.Black;
            this.metroLabel6.Name = "metroLabel6";
            this.tt_externalLON.SetToolTip(this.metroLabel6, resources.GetString("metroLabel6.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.FontSize = global::MetroFramework.MetroLabelSize.Tall;
            this.label1.FontWeight = global::MetroFramework.MetroLabelWeight.Light;
            this.label1.ForeColor = System.Drawing.Color.DimGray;
            this.label1.Name = "label1";
            this.tt_externalLON.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.FontSize = global::MetroFramework.MetroLabelSize.Tall;
            this.label2.FontWeight = global::MetroFramework.MetroLabelWeight.Light;
            this.label2.ForeColor = System.Drawing.Color.DimGray;
            this.label2.Name = "label2";
            this.tt_externalLON.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // metroLabel3
            // 
            resources.ApplyResources(this.metroLabel3, "metroLabel3");
            this.metroLabel3.FontSize = global::MetroFramework.MetroLabelSize.Medium;
            this.metroLabel3.FontWeight = global::MetroFramework.MetroLabelWeight.Light;
            this.metroLabel3.ForeColor = System.Drawing.Color.Black;
            this.metroLabel3.Name = "metroLabel3";
            this.tt_externalLON.SetToolTip(this.metroLabel3, resources.GetString("metroLabel3.ToolTip"));
            // 
            // tt_externalLON
            // 
            this.tt_externalLON.StyleManager = null;
            // 
            // nb_devToAdd
            // 
            resources.ApplyResources(this.nb_devToAdd, "nb_devToAdd");
            this.nb_devToAdd.Maximum = new decimal(new int[] {
            128,
            0,
            0,
            0});
            this.nb_devToAdd.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nb_devToAdd.Name = "nb_devToAdd";
            this.tt_externalLON.SetToolTip(this.nb_devToAdd, resources.GetString("nb_devToAdd.ToolTip"));
            this.nb_devToAdd.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // p_extraParameters
            // 
            this.p_extraParameters.Controls.Add(this.p_advanced);
            this.p_extraParameters.Controls.Add(this.cb_advancedConfig);
            resources.ApplyResources(this.p_extraParameters, "p_extraParameters");
            this.p_extraParameters.Name = "p_extraParameters";
            this.tt_externalLON.SetToolTip(this.p_extraParameters, resources.GetString("p_extraParameters.ToolTip"));
            // 
            // p_advanced
            // 
            this.p_advanced.Controls.Add(this.p_advancedNC);
            resources.ApplyResources(this.p_advanced, "p_advanced");
            this.p_advanced.Name = "p_advanced";
            this.tt_externalLON.SetToolTip(this.p_advanced, resources.GetString("p_advanced.ToolTip"));
            // 
            // p_advancedNC
            // 
            this.p_advancedNC.Controls.Add(this.panel5);
            this.p_advancedNC.Controls.Add(this.b_editUNVT);
            this.p_advancedNC.Controls.Add(this.label8);
            this.p_advancedNC.Controls.Add(this.label3);
            resources.ApplyResources(this.p_advancedNC, "p_advancedNC");
            this.p_advancedNC.Name = "p_advancedNC";
            this.tt_externalLON.SetToolTip(this.p_advancedNC, resources.GetString("p_advancedNC.ToolTip"));
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            this.tt_externalLON.SetToolTip(this.panel5, resources.GetString("panel5.ToolTip"));
            // 
            // b_editUNVT
            // 
            resources.ApplyResources(this.b_editUNVT, "b_editUNVT");
            this.b_editUNVT.Name = "b_editUNVT";
            this.tt_externalLON.SetToolTip(this.b_editUNVT, resources.GetString("b_editUNVT.ToolTip"));
            this.b_editUNVT.UseSelectable = true;
            this.b_editUNVT.Click += new System.EventHandler(this.b_editUNVT_Click);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.FontSize = global::MetroFramework.MetroLabelSize.Medium;
            this.label8.FontWeight = global::MetroFramework.MetroLabelWeight.Light;
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Name = "label8";
            this.tt_externalLON.SetToolTip(this.label8, resources.GetString("label8.ToolTip"));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.FontSize = global::MetroFramework.MetroLabelSize.Tall;
            this.label3.FontWeight = global::MetroFramework.MetroLabelWeight.Light;
            this.label3.ForeColor = System.Drawing.Color.DimGray;
            this.label3.Name = "label3";
            this.tt_externalLON.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // cb_advancedConfig
            // 
            resources.ApplyResources(this.cb_advancedConfig, "cb_advancedConfig");
            this.cb_advancedConfig.Name = "cb_advancedConfig";
            this.cb_advancedConfig.Style = global::MetroFramework.MetroColorStyle.Teal;
            this.tt_externalLON.SetToolTip(this.cb_advancedConfig, resources.GetString("cb_advancedConfig.ToolTip"));
            this.cb_advancedConfig.UseSelectable = true;
            this.cb_advancedConfig.CheckedChanged += new System.EventHandler(this.cb_advancedConfig_CheckedChanged);
            // 
            // nb_pollPeriod
            // 
            resources.ApplyResources(this.nb_pollPeriod, "nb_pollPeriod");
            this.nb_pollPeriod.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nb_pollPeriod.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nb_pollPeriod.Name = "nb_pollPeriod";
            this.tt_externalLON.SetToolTip(this.nb_pollPeriod, resources.GetString("nb_pollPeriod.ToolTip"));
            this.nb_pollPeriod.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nb_pollPeriod.Validated += new System.EventHandler(this.Control_Leave);
            // 
            // nb_node
            // 
            resources.ApplyResources(this.nb_node, "nb_node");
            this.nb_node.ForeColor = System.Drawing.SystemColors.WindowText;
            this.nb_node.Maximum = new decimal(new int[] {
            127,
            0,
            0,
            0});
            this.nb_node.Name = "nb_node";
            this.tt_externalLON.SetToolTip(this.nb_node, resources.GetString("nb_node.ToolTip"));
            this.nb_node.Validated += new System.EventHandler(this.Control_Leave);
            // 
            // nb_subnet
            // 
            resources.ApplyResources(this.nb_subnet, "nb_subnet");
            this.nb_subnet.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nb_subnet.Name = "nb_subnet";
            this.tt_externalLON.SetToolTip(this.nb_subnet, resources.GetString("nb_subnet.ToolTip"));
            this.nb_subnet.Validated += new System.EventHandler(this.Control_Leave);
            // 
            // cb_domainLength
            // 
            resources.ApplyResources(this.cb_domainLength, "cb_domainLength");
            this.cb_domainLength.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_domainLength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_domainLength.FormattingEnabled = true;
            this.cb_domainLength.Items.AddRange(new object[] {
            resources.GetString("cb_domainLength.Items"),
            resources.GetString("cb_domainLength.Items1"),
            resources.GetString("cb_domainLength.Items2")});
            this.cb_domainLength.Name = "cb_domainLength";
            this.tt_externalLON.SetToolTip(this.cb_domainLength, resources.GetString("cb_domainLength.ToolTip"));
            this.cb_domainLength.SelectedIndexChanged += new System.EventHandler(this.cb_domainLength_SelectedIndexChanged);
            this.cb_domainLength.Validated += new System.EventHandler(this.Control_Leave);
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
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tv_devices.Nodes3")))});
            this.tv_devices.SelectedNodes = ((System.Collections.Generic.List<System.Windows.Forms.TreeNode>)(resources.GetObject("tv_devices.SelectedNodes")));
            this.tt_externalLON.SetToolTip(this.tv_devices, resources.GetString("tv_devices.ToolTip"));
            this.tv_devices.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tv_devices_AfterCheck);
            this.tv_devices.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tv_devices_BeforeExpand);
            this.tv_devices.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tv_devices_DrawNode);
            this.tv_devices.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tv_devices_BeforeSelect);
            this.tv_devices.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_devices_AfterSelect);
            // 
            // tb_domain
            // 
            // 
            // 
            // 
            this.tb_domain.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription2");
            this.tb_domain.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName2");
            this.tb_domain.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor2")));
            this.tb_domain.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize2")));
            this.tb_domain.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode2")));
            this.tb_domain.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage2")));
            this.tb_domain.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout2")));
            this.tb_domain.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock2")));
            this.tb_domain.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle2")));
            this.tb_domain.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font2")));
            this.tb_domain.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image2")));
            this.tb_domain.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign2")));
            this.tb_domain.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex2")));
            this.tb_domain.CustomButton.ImageKey = resources.GetString("resource.ImageKey2");
            this.tb_domain.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode2")));
            this.tb_domain.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location2")));
            this.tb_domain.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize2")));
            this.tb_domain.CustomButton.Name = "";
            this.tb_domain.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft2")));
            this.tb_domain.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size2")));
            this.tb_domain.CustomButton.Style = global::MetroFramework.MetroColorStyle.Blue;
            this.tb_domain.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex2")));
            this.tb_domain.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign2")));
            this.tb_domain.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation2")));
            this.tb_domain.CustomButton.UseSelectable = true;
            this.tb_domain.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible2")));
            resources.ApplyResources(this.tb_domain, "tb_domain");
            this.tb_domain.ForeColor = System.Drawing.Color.DimGray;
            // 
            // 
            // 
            this.tb_domain.Lines = new string[0];
            this.tb_domain.MaxLength = 32767;
            this.tb_domain.Name = "tb_domain";
            this.tb_domain.PasswordChar = '\0';
            this.tb_domain.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_domain.SelectedText = "";
            this.tb_domain.SelectionLength = 0;
            this.tb_domain.SelectionStart = 0;
            this.tb_domain.ShortcutsEnabled = true;
            this.tb_domain.Style = global::MetroFramework.MetroColorStyle.Teal;
            this.tt_externalLON.SetToolTip(this.tb_domain, resources.GetString("tb_domain.ToolTip"));
            this.tb_domain.UseSelectable = true;
            this.tb_domain.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_domain.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_domain.Validating += new System.ComponentModel.CancelEventHandler(this.tb_domain_Validating);
            this.tb_domain.Validated += new System.EventHandler(this.Control_Leave);
            // 
            // p_importXIF
            // 
            this.p_importXIF.Controls.Add(this.b_importXIF);
            this.p_importXIF.Controls.Add(this.metroLabel4);
            resources.ApplyResources(this.p_importXIF, "p_importXIF");
            this.p_importXIF.Name = "p_importXIF";
            this.tt_externalLON.SetToolTip(this.p_importXIF, resources.GetString("p_importXIF.ToolTip"));
            // 
            // b_importXIF
            // 
            this.b_importXIF.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_importXIF.ForeColor = System.Drawing.Color.DimGray;
            resources.ApplyResources(this.b_importXIF, "b_importXIF");
            this.b_importXIF.Name = "b_importXIF";
            this.tt_externalLON.SetToolTip(this.b_importXIF, resources.GetString("b_importXIF.ToolTip"));
            this.b_importXIF.UseSelectable = true;
            this.b_importXIF.UseVisualStyleBackColor = false;
            this.b_importXIF.Click += new System.EventHandler(this.b_importXIF_Click);
            // 
            // metroLabel4
            // 
            resources.ApplyResources(this.metroLabel4, "metroLabel4");
            this.metroLabel4.FontSize = global::MetroFramework.MetroLabelSize.Medium;
            this.metroLabel4.FontWeight = global::MetroFramework.MetroLabelWeight.Light;
            this.metroLabel4.ForeColor = System.Drawing.Color.Black;
            this.metroLabel4.Name = "metroLabel4";
            this.tt_externalLON.SetToolTip(this.metroLabel4, resources.GetString("metroLabel4.ToolTip"));
            // 
            // frmExternalLon
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.p_importXIF);
            this.Controls.Add(this.tb_domain);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.nb_devToAdd);
            this.Controls.Add(this.b_deleteDevice);
            this.Controls.Add(this.b_addDevice);
            this.Controls.Add(this.p_extraParameters);
            this.Controls.Add(this.metroLabel10);
            this.Controls.Add(this.nb_pollPeriod);
            this.Controls.Add(this.metroLabel9);
            this.Controls.Add(this.rb_typeNeuronID);
            this.Controls.Add(this.rb_typeSubnet);
            this.Controls.Add(this.metroLabel8);
            this.Controls.Add(this.nb_node);
            this.Controls.Add(this.metroLabel7);
            this.Controls.Add(this.nb_subnet);
            this.Controls.Add(this.metroLabel6);
            this.Controls.Add(this.cb_domainLength);
            this.Controls.Add(this.metroLabel3);
            this.Controls.Add(this.p_devInfo);
            this.Controls.Add(this.tv_devices);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmExternalLon";
            this.tt_externalLON.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.frmExternalLON_Load);
            this.p_devInfo.ResumeLayout(false);
            this.p_devInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devNode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devSubnet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_devToAdd)).EndInit();
            this.p_extraParameters.ResumeLayout(false);
            this.p_extraParameters.PerformLayout();
            this.p_advanced.ResumeLayout(false);
            this.p_advancedNC.ResumeLayout(false);
            this.p_advancedNC.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_pollPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_node)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_subnet)).EndInit();
            this.p_importXIF.ResumeLayout(false);
            this.p_importXIF.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
