namespace QuameTix.Protocols.BAC.Internal
{
    partial class frmNCSelection
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNCSelection));
            this.panel1 = new System.Windows.Forms.Panel();
            this.nb_timeDelay = new NumericBoxEx();
            this.cb_nc = new ComboBoxEx();
            this.p_multistateOutput = new System.Windows.Forms.Panel();
            this.nb_multiFeedbackValue = new NumericBoxEx();
            this.label80 = new MetroFramework.Controls.MetroLabel();
            this.label11 = new MetroFramework.Controls.MetroLabel();
            this.cb_emptyNC = new MetroFramework.Controls.MetroCheckBox();
            this.b_cancel = new MetroFramework.Controls.MetroButton();
            this.b_save = new MetroFramework.Controls.MetroButton();
            this.label4 = new MetroFramework.Controls.MetroLabel();
            this.tb_eventEnable = new MetroFramework.Controls.MetroTextBox();
            this.p_multistate = new System.Windows.Forms.Panel();
            this.label10 = new MetroFramework.Controls.MetroLabel();
            this.tb_faultValue = new MetroFramework.Controls.MetroTextBox();
            this.label9 = new MetroFramework.Controls.MetroLabel();
            this.tb_alarmValueLUT = new MetroFramework.Controls.MetroTextBox();
            this.p_analog = new System.Windows.Forms.Panel();
            this.nb_deadband = new NumericBoxEx();
            this.nb_lowLimit = new NumericBoxEx();
            this.nb_highLimit = new NumericBoxEx();
            this.label7 = new MetroFramework.Controls.MetroLabel();
            this.label5 = new MetroFramework.Controls.MetroLabel();
            this.cb_lowLimitEnabled = new MetroFramework.Controls.MetroCheckBox();
            this.cb_highLimitEnabled = new MetroFramework.Controls.MetroCheckBox();
            this.label3 = new MetroFramework.Controls.MetroLabel();
            this.rb_event = new MetroFramework.Controls.MetroRadioButton();
            this.p_binary = new System.Windows.Forms.Panel();
            this.rb_alarmValueInactive = new MetroFramework.Controls.MetroRadioButton();
            this.rb_alarmValueActive = new MetroFramework.Controls.MetroRadioButton();
            this.l_binaryAlValue = new MetroFramework.Controls.MetroLabel();
            this.rb_alarm = new MetroFramework.Controls.MetroRadioButton();
            this.label2 = new MetroFramework.Controls.MetroLabel();
            this.label1 = new MetroFramework.Controls.MetroLabel();
            this.label6 = new MetroFramework.Controls.MetroLabel();
            this.mc_eventEnable = new MetroFramework.Controls.MetroContextMenu(this.components);
            this.tsmi_offNormal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_fault = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_normal = new System.Windows.Forms.ToolStripMenuItem();
            this.tt_ncSelection = new MetroFramework.Components.MetroToolTip();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_timeDelay)).BeginInit();
            this.p_multistateOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_multiFeedbackValue)).BeginInit();
            this.p_multistate.SuspendLayout();
            this.p_analog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_deadband)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_lowLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_highLimit)).BeginInit();
            this.p_binary.SuspendLayout();
            this.mc_eventEnable.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.nb_timeDelay);
            this.panel1.Controls.Add(this.cb_nc);
            this.panel1.Controls.Add(this.p_multistateOutput);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.cb_emptyNC);
            this.panel1.Controls.Add(this.b_cancel);
            this.panel1.Controls.Add(this.b_save);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.tb_eventEnable);
            this.panel1.Controls.Add(this.p_multistate);
            this.panel1.Controls.Add(this.p_analog);
            this.panel1.Controls.Add(this.rb_event);
            this.panel1.Controls.Add(this.p_binary);
            this.panel1.Controls.Add(this.rb_alarm);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Name = "panel1";
            this.tt_ncSelection.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // nb_timeDelay
            // 
            resources.ApplyResources(this.nb_timeDelay, "nb_timeDelay");
            this.nb_timeDelay.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nb_timeDelay.Name = "nb_timeDelay";
            this.tt_ncSelection.SetToolTip(this.nb_timeDelay, resources.GetString("nb_timeDelay.ToolTip"));
            this.nb_timeDelay.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // cb_nc
            // 
            resources.ApplyResources(this.cb_nc, "cb_nc");
            this.cb_nc.BackColor = System.Drawing.Color.White;
            this.cb_nc.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_nc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_nc.FormattingEnabled = true;
            this.cb_nc.Name = "cb_nc";
            this.tt_ncSelection.SetToolTip(this.cb_nc, resources.GetString("cb_nc.ToolTip"));
            // 
            // p_multistateOutput
            // 
            resources.ApplyResources(this.p_multistateOutput, "p_multistateOutput");
            this.p_multistateOutput.Controls.Add(this.nb_multiFeedbackValue);
            this.p_multistateOutput.Controls.Add(this.label80);
            this.p_multistateOutput.Name = "p_multistateOutput";
            this.tt_ncSelection.SetToolTip(this.p_multistateOutput, resources.GetString("p_multistateOutput.ToolTip"));
            // 
            // nb_multiFeedbackValue
            // 
            resources.ApplyResources(this.nb_multiFeedbackValue, "nb_multiFeedbackValue");
            this.nb_multiFeedbackValue.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nb_multiFeedbackValue.Name = "nb_multiFeedbackValue";
            this.tt_ncSelection.SetToolTip(this.nb_multiFeedbackValue, resources.GetString("nb_multiFeedbackValue.ToolTip"));
            this.nb_multiFeedbackValue.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // label80
            // 
            resources.ApplyResources(this.label80, "label80");
            this.label80.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label80.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label80.ForeColor = System.Drawing.Color.Black;
            this.label80.Name = "label80";
            this.tt_ncSelection.SetToolTip(this.label80, resources.GetString("label80.ToolTip"));
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label11.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.Name = "label11";
            this.tt_ncSelection.SetToolTip(this.label11, resources.GetString("label11.ToolTip"));
            // 
            // cb_emptyNC
            // 
            resources.ApplyResources(this.cb_emptyNC, "cb_emptyNC");
            this.cb_emptyNC.Name = "cb_emptyNC";
            this.cb_emptyNC.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_ncSelection.SetToolTip(this.cb_emptyNC, resources.GetString("cb_emptyNC.ToolTip"));
            this.cb_emptyNC.UseSelectable = true;
            this.cb_emptyNC.CheckedChanged += new System.EventHandler(this.cb_emptyNC_CheckedChanged);
            // 
            // b_cancel
            // 
            resources.ApplyResources(this.b_cancel, "b_cancel");
            this.b_cancel.Name = "b_cancel";
            this.tt_ncSelection.SetToolTip(this.b_cancel, resources.GetString("b_cancel.ToolTip"));
            this.b_cancel.UseSelectable = true;
            this.b_cancel.Click += new System.EventHandler(this.b_cancel_Click);
            // 
            // b_save
            // 
            resources.ApplyResources(this.b_save, "b_save");
            this.b_save.Name = "b_save";
            this.tt_ncSelection.SetToolTip(this.b_save, resources.GetString("b_save.ToolTip"));
            this.b_save.UseSelectable = true;
            this.b_save.Click += new System.EventHandler(this.b_save_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label4.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Name = "label4";
            this.tt_ncSelection.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
            // 
            // tb_eventEnable
            // 
            resources.ApplyResources(this.tb_eventEnable, "tb_eventEnable");
            this.tb_eventEnable.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription");
            this.tb_eventEnable.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName");
            this.tb_eventEnable.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor")));
            this.tb_eventEnable.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize")));
            this.tb_eventEnable.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode")));
            this.tb_eventEnable.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage")));
            this.tb_eventEnable.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout")));
            this.tb_eventEnable.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock")));
            this.tb_eventEnable.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle")));
            this.tb_eventEnable.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font")));
            this.tb_eventEnable.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            this.tb_eventEnable.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign")));
            this.tb_eventEnable.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex")));
            this.tb_eventEnable.CustomButton.ImageKey = resources.GetString("resource.ImageKey");
            this.tb_eventEnable.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode")));
            this.tb_eventEnable.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location")));
            this.tb_eventEnable.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize")));
            this.tb_eventEnable.CustomButton.Name = "";
            this.tb_eventEnable.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft")));
            this.tb_eventEnable.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size")));
            this.tb_eventEnable.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_eventEnable.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex")));
            this.tb_eventEnable.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign")));
            this.tb_eventEnable.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation")));
            this.tb_eventEnable.CustomButton.UseSelectable = true;
            this.tb_eventEnable.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible")));
            this.tb_eventEnable.ForeColor = System.Drawing.Color.DimGray;
            this.tb_eventEnable.Lines = new string[0];
            this.tb_eventEnable.MaxLength = 32767;
            this.tb_eventEnable.Name = "tb_eventEnable";
            this.tb_eventEnable.PasswordChar = '\0';
            this.tb_eventEnable.ReadOnly = true;
            this.tb_eventEnable.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_eventEnable.SelectedText = "";
            this.tb_eventEnable.SelectionLength = 0;
            this.tb_eventEnable.SelectionStart = 0;
            this.tb_eventEnable.ShortcutsEnabled = true;
            this.tb_eventEnable.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_ncSelection.SetToolTip(this.tb_eventEnable, resources.GetString("tb_eventEnable.ToolTip"));
            this.tb_eventEnable.UseSelectable = true;
            this.tb_eventEnable.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.tb_eventEnable.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_eventEnable.Click += new System.EventHandler(this.tb_eventEnable_Click);
            // 
            // p_multistate
            // 
            resources.ApplyResources(this.p_multistate, "p_multistate");
            this.p_multistate.Controls.Add(this.label10);
            this.p_multistate.Controls.Add(this.tb_faultValue);
            this.p_multistate.Controls.Add(this.label9);
            this.p_multistate.Controls.Add(this.tb_alarmValueLUT);
            this.p_multistate.Name = "p_multistate";
            this.tt_ncSelection.SetToolTip(this.p_multistate, resources.GetString("p_multistate.ToolTip"));
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label10.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Name = "label10";
            this.tt_ncSelection.SetToolTip(this.label10, resources.GetString("label10.ToolTip"));
            // 
            // tb_faultValue
            // 
            resources.ApplyResources(this.tb_faultValue, "tb_faultValue");
            this.tb_faultValue.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription1");
            this.tb_faultValue.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName1");
            this.tb_faultValue.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor1")));
            this.tb_faultValue.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize1")));
            this.tb_faultValue.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode1")));
            this.tb_faultValue.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage1")));
            this.tb_faultValue.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout1")));
            this.tb_faultValue.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock1")));
            this.tb_faultValue.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle1")));
            this.tb_faultValue.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font1")));
            this.tb_faultValue.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image1")));
            this.tb_faultValue.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign1")));
            this.tb_faultValue.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex1")));
            this.tb_faultValue.CustomButton.ImageKey = resources.GetString("resource.ImageKey1");
            this.tb_faultValue.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode1")));
            this.tb_faultValue.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location1")));
            this.tb_faultValue.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize1")));
            this.tb_faultValue.CustomButton.Name = "";
            this.tb_faultValue.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft1")));
            this.tb_faultValue.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size1")));
            this.tb_faultValue.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_faultValue.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex1")));
            this.tb_faultValue.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign1")));
            this.tb_faultValue.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation1")));
            this.tb_faultValue.CustomButton.UseSelectable = true;
            this.tb_faultValue.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible1")));
            this.tb_faultValue.ForeColor = System.Drawing.Color.DimGray;
            this.tb_faultValue.Lines = new string[0];
            this.tb_faultValue.MaxLength = 32767;
            this.tb_faultValue.Name = "tb_faultValue";
            this.tb_faultValue.PasswordChar = '\0';
            this.tb_faultValue.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_faultValue.SelectedText = "";
            this.tb_faultValue.SelectionLength = 0;
            this.tb_faultValue.SelectionStart = 0;
            this.tb_faultValue.ShortcutsEnabled = true;
            this.tb_faultValue.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_ncSelection.SetToolTip(this.tb_faultValue, resources.GetString("tb_faultValue.ToolTip"));
            this.tb_faultValue.UseSelectable = true;
            this.tb_faultValue.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.tb_faultValue.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_faultValue.Validating += new System.ComponentModel.CancelEventHandler(this.tb_faultValue_Validating);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label9.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Name = "label9";
            this.tt_ncSelection.SetToolTip(this.label9, resources.GetString("label9.ToolTip"));
            // 
            // tb_alarmValueLUT
            // 
            resources.ApplyResources(this.tb_alarmValueLUT, "tb_alarmValueLUT");
            this.tb_alarmValueLUT.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription2");
            this.tb_alarmValueLUT.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName2");
            this.tb_alarmValueLUT.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor2")));
            this.tb_alarmValueLUT.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize2")));
            this.tb_alarmValueLUT.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode2")));
            this.tb_alarmValueLUT.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage2")));
            this.tb_alarmValueLUT.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout2")));
            this.tb_alarmValueLUT.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock2")));
            this.tb_alarmValueLUT.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle2")));
            this.tb_alarmValueLUT.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font2")));
            this.tb_alarmValueLUT.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image2")));
            this.tb_alarmValueLUT.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign2")));
            this.tb_alarmValueLUT.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex2")));
            this.tb_alarmValueLUT.CustomButton.ImageKey = resources.GetString("resource.ImageKey2");
            this.tb_alarmValueLUT.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode2")));
            this.tb_alarmValueLUT.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location2")));
            this.tb_alarmValueLUT.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize2")));
            this.tb_alarmValueLUT.CustomButton.Name = "";
            this.tb_alarmValueLUT.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft2")));
            this.tb_alarmValueLUT.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size2")));
            this.tb_alarmValueLUT.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_alarmValueLUT.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex2")));
            this.tb_alarmValueLUT.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign2")));
            this.tb_alarmValueLUT.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation2")));
            this.tb_alarmValueLUT.CustomButton.UseSelectable = true;
            this.tb_alarmValueLUT.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible2")));
            this.tb_alarmValueLUT.ForeColor = System.Drawing.Color.DimGray;
            this.tb_alarmValueLUT.Lines = new string[0];
            this.tb_alarmValueLUT.MaxLength = 32767;
            this.tb_alarmValueLUT.Name = "tb_alarmValueLUT";
            this.tb_alarmValueLUT.PasswordChar = '\0';
            this.tb_alarmValueLUT.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_alarmValueLUT.SelectedText = "";
            this.tb_alarmValueLUT.SelectionLength = 0;
            this.tb_alarmValueLUT.SelectionStart = 0;
            this.tb_alarmValueLUT.ShortcutsEnabled = true;
            this.tb_alarmValueLUT.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_ncSelection.SetToolTip(this.tb_alarmValueLUT, resources.GetString("tb_alarmValueLUT.ToolTip"));
            this.tb_alarmValueLUT.UseSelectable = true;
            this.tb_alarmValueLUT.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.tb_alarmValueLUT.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_alarmValueLUT.Validating += new System.ComponentModel.CancelEventHandler(this.tb_alarmValueLUT_Validating);
            // 
            // p_analog
            // 
            resources.ApplyResources(this.p_analog, "p_analog");
            this.p_analog.Controls.Add(this.nb_deadband);
            this.p_analog.Controls.Add(this.nb_lowLimit);
            this.p_analog.Controls.Add(this.nb_highLimit);
            this.p_analog.Controls.Add(this.label7);
            this.p_analog.Controls.Add(this.label5);
            this.p_analog.Controls.Add(this.cb_lowLimitEnabled);
            this.p_analog.Controls.Add(this.cb_highLimitEnabled);
            this.p_analog.Controls.Add(this.label3);
            this.p_analog.Name = "p_analog";
            this.tt_ncSelection.SetToolTip(this.p_analog, resources.GetString("p_analog.ToolTip"));
            // 
            // nb_deadband
            // 
            resources.ApplyResources(this.nb_deadband, "nb_deadband");
            this.nb_deadband.DecimalPlaces = 2;
            this.nb_deadband.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nb_deadband.Name = "nb_deadband";
            this.tt_ncSelection.SetToolTip(this.nb_deadband, resources.GetString("nb_deadband.ToolTip"));
            this.nb_deadband.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // nb_lowLimit
            // 
            resources.ApplyResources(this.nb_lowLimit, "nb_lowLimit");
            this.nb_lowLimit.DecimalPlaces = 2;
            this.nb_lowLimit.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nb_lowLimit.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
            this.nb_lowLimit.Name = "nb_lowLimit";
            this.tt_ncSelection.SetToolTip(this.nb_lowLimit, resources.GetString("nb_lowLimit.ToolTip"));
            this.nb_lowLimit.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // nb_highLimit
            // 
            resources.ApplyResources(this.nb_highLimit, "nb_highLimit");
            this.nb_highLimit.DecimalPlaces = 2;
            this.nb_highLimit.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nb_highLimit.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
            this.nb_highLimit.Name = "nb_highLimit";
            this.tt_ncSelection.SetToolTip(this.nb_highLimit, resources.GetString("nb_highLimit.ToolTip"));
            this.nb_highLimit.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label7.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Name = "label7";
            this.tt_ncSelection.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label5.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Name = "label5";
            this.tt_ncSelection.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // cb_lowLimitEnabled
            // 
            resources.ApplyResources(this.cb_lowLimitEnabled, "cb_lowLimitEnabled");
            this.cb_lowLimitEnabled.Name = "cb_lowLimitEnabled";
            this.cb_lowLimitEnabled.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_ncSelection.SetToolTip(this.cb_lowLimitEnabled, resources.GetString("cb_lowLimitEnabled.ToolTip"));
            this.cb_lowLimitEnabled.UseSelectable = true;
            this.cb_lowLimitEnabled.CheckedChanged += new System.EventHandler(this.cb_lowLimitEnabled_CheckedChanged);
            // 
            // cb_highLimitEnabled
            // 
            resources.ApplyResources(this.cb_highLimitEnabled, "cb_highLimitEnabled");
            this.cb_highLimitEnabled.Name = "cb_highLimitEnabled";
            this.cb_highLimitEnabled.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_ncSelection.SetToolTip(this.cb_highLimitEnabled, resources.GetString("cb_highLimitEnabled.ToolTip"));
            this.cb_highLimitEnabled.UseSelectable = true;
            this.cb_highLimitEnabled.CheckedChanged += new System.EventHandler(this.cb_highLimitEnabled_CheckedChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label3.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Name = "label3";
            this.tt_ncSelection.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // rb_event
            // 
            resources.ApplyResources(this.rb_event, "rb_event");
            this.rb_event.Name = "rb_event";
            this.tt_ncSelection.SetToolTip(this.rb_event, resources.GetString("rb_event.ToolTip"));
            this.rb_event.UseSelectable = true;
            // 
            // p_binary
            // 
            resources.ApplyResources(this.p_binary, "p_binary");
            this.p_binary.Controls.Add(this.rb_alarmValueInactive);
            this.p_binary.Controls.Add(this.rb_alarmValueActive);
            this.p_binary.Controls.Add(this.l_binaryAlValue);
            this.p_binary.Name = "p_binary";
            this.tt_ncSelection.SetToolTip(this.p_binary, resources.GetString("p_binary.ToolTip"));
            // 
            // rb_alarmValueInactive
            // 
            resources.ApplyResources(this.rb_alarmValueInactive, "rb_alarmValueInactive");
            this.rb_alarmValueInactive.Checked = true;
            this.rb_alarmValueInactive.Name = "rb_alarmValueInactive";
            this.rb_alarmValueInactive.TabStop = true;
            this.tt_ncSelection.SetToolTip(this.rb_alarmValueInactive, resources.GetString("rb_alarmValueInactive.ToolTip"));
            this.rb_alarmValueInactive.UseSelectable = true;
            // 
            // rb_alarmValueActive
            // 
            resources.ApplyResources(this.rb_alarmValueActive, "rb_alarmValueActive");
            this.rb_alarmValueActive.Name = "rb_alarmValueActive";
            this.tt_ncSelection.SetToolTip(this.rb_alarmValueActive, resources.GetString("rb_alarmValueActive.ToolTip"));
            this.rb_alarmValueActive.UseSelectable = true;
            // 
            // l_binaryAlValue
            // 
            resources.ApplyResources(this.l_binaryAlValue, "l_binaryAlValue");
            this.l_binaryAlValue.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_binaryAlValue.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_binaryAlValue.ForeColor = System.Drawing.Color.Black;
            this.l_binaryAlValue.Name = "l_binaryAlValue";
            this.tt_ncSelection.SetToolTip(this.l_binaryAlValue, resources.GetString("l_binaryAlValue.ToolTip"));
            // 
            // rb_alarm
            // 
            resources.ApplyResources(this.rb_alarm, "rb_alarm");
            this.rb_alarm.Checked = true;
            this.rb_alarm.Name = "rb_alarm";
            this.rb_alarm.TabStop = true;
            this.tt_ncSelection.SetToolTip(this.rb_alarm, resources.GetString("rb_alarm.ToolTip"));
            this.rb_alarm.UseSelectable = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label2.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            this.tt_ncSelection.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label1.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            this.tt_ncSelection.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label6.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Name = "label6";
            this.tt_ncSelection.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // mc_eventEnable
            // 
            resources.ApplyResources(this.mc_eventEnable, "mc_eventEnable");
            this.mc_eventEnable.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.mc_eventEnable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_offNormal,
            this.tsmi_fault,
            this.tsmi_normal});
            this.mc_eventEnable.Name = "metroContextMenu1";
            this.tt_ncSelection.SetToolTip(this.mc_eventEnable, resources.GetString("mc_eventEnable.ToolTip"));
            this.mc_eventEnable.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.mc_eventEnable_Closing);
            this.mc_eventEnable.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mc_eventEnable_ItemClicked);
            // 
            // tsmi_offNormal
            // 
            resources.ApplyResources(this.tsmi_offNormal, "tsmi_offNormal");
            this.tsmi_offNormal.CheckOnClick = true;
            this.tsmi_offNormal.Name = "tsmi_offNormal";
            // 
            // tsmi_fault
            // 
            resources.ApplyResources(this.tsmi_fault, "tsmi_fault");
            this.tsmi_fault.CheckOnClick = true;
            this.tsmi_fault.Name = "tsmi_fault";
            // 
            // tsmi_normal
            // 
            resources.ApplyResources(this.tsmi_normal, "tsmi_normal");
            this.tsmi_normal.CheckOnClick = true;
            this.tsmi_normal.Name = "tsmi_normal";
            // 
            // tt_ncSelection
            // 
            this.tt_ncSelection.StyleManager = null;
            // 
            // frmNCSelection
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.Name = "frmNCSelection";
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.tt_ncSelection.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.frmNCSelection_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmNCSelection_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_timeDelay)).EndInit();
            this.p_multistateOutput.ResumeLayout(false);
            this.p_multistateOutput.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_multiFeedbackValue)).EndInit();
            this.p_multistate.ResumeLayout(false);
            this.p_multistate.PerformLayout();
            this.p_analog.ResumeLayout(false);
            this.p_analog.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_deadband)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_lowLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_highLimit)).EndInit();
            this.p_binary.ResumeLayout(false);
            this.p_binary.PerformLayout();
            this.mc_eventEnable.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        protected internal System.Windows.Forms.Panel panel1;
        protected internal System.Windows.Forms.Panel p_multistate;
        protected internal System.Windows.Forms.Panel p_binary;
        protected internal System.Windows.Forms.Panel p_analog;
        protected internal MetroFramework.Controls.MetroContextMenu mc_eventEnable;
        protected internal System.Windows.Forms.ToolStripMenuItem tsmi_offNormal;
        protected internal System.Windows.Forms.ToolStripMenuItem tsmi_fault;
        protected internal System.Windows.Forms.ToolStripMenuItem tsmi_normal;
        protected internal MetroFramework.Components.MetroToolTip tt_ncSelection;
        protected internal System.Windows.Forms.Panel p_multistateOutput;
        public ComboBoxEx cb_nc;
        public NumericBoxEx nb_timeDelay;
        public NumericBoxEx nb_lowLimit;
        public NumericBoxEx nb_highLimit;
        public NumericBoxEx nb_deadband;
        public NumericBoxEx nb_multiFeedbackValue;
        private MetroFramework.Controls.MetroRadioButton rb_event;
        private MetroFramework.Controls.MetroRadioButton rb_alarm;
        private MetroFramework.Controls.MetroTextBox tb_eventEnable;
        private MetroFramework.Controls.MetroCheckBox cb_lowLimitEnabled;
        private MetroFramework.Controls.MetroCheckBox cb_highLimitEnabled;
        private MetroFramework.Controls.MetroTextBox tb_alarmValueLUT;
        private MetroFramework.Controls.MetroTextBox tb_faultValue;
        private MetroFramework.Controls.MetroButton b_cancel;
        private MetroFramework.Controls.MetroButton b_save;
        private MetroFramework.Controls.MetroCheckBox cb_emptyNC;
        private MetroFramework.Controls.MetroRadioButton rb_alarmValueInactive;
        private MetroFramework.Controls.MetroRadioButton rb_alarmValueActive;
        private MetroFramework.Controls.MetroLabel label6;
        private MetroFramework.Controls.MetroLabel label2;
        private MetroFramework.Controls.MetroLabel label1;
        private MetroFramework.Controls.MetroLabel label3;
        private MetroFramework.Controls.MetroLabel label4;
        private MetroFramework.Controls.MetroLabel label7;
        private MetroFramework.Controls.MetroLabel label5;
        private MetroFramework.Controls.MetroLabel label9;
        private MetroFramework.Controls.MetroLabel l_binaryAlValue;
        private MetroFramework.Controls.MetroLabel label10;
        private MetroFramework.Controls.MetroLabel label11;
        private MetroFramework.Controls.MetroLabel label80;
    }
}
