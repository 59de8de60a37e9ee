namespace QuameTix
{
    partial class frmConversions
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConversions));
            this.p_mainConversions = new System.Windows.Forms.Panel();
            this.b_deleteConversion = new MetroFramework.Controls.MetroButton();
            this.b_addConversion = new MetroFramework.Controls.MetroButton();
            this.p_conversions = new System.Windows.Forms.Panel();
            this.p_arithmetic = new System.Windows.Forms.Panel();
            this.nb_arithmeticC = new NumericBoxEx();
            this.nb_arithmeticB = new NumericBoxEx();
            this.nb_arithmeticA = new NumericBoxEx();
            this.label14 = new MetroFramework.Controls.MetroLabel();
            this.label15 = new MetroFramework.Controls.MetroLabel();
            this.label16 = new MetroFramework.Controls.MetroLabel();
            this.label17 = new MetroFramework.Controls.MetroLabel();
            this.label18 = new MetroFramework.Controls.MetroLabel();
            this.label19 = new MetroFramework.Controls.MetroLabel();
            this.p_logic = new System.Windows.Forms.Panel();
            this.cb_logicXOR = new MetroFramework.Controls.MetroCheckBox();
            this.cb_logicOR = new MetroFramework.Controls.MetroCheckBox();
            this.cb_logicAND = new MetroFramework.Controls.MetroCheckBox();
            this.tb_logicXOR = new MetroFramework.Controls.MetroTextBox();
            this.tb_logicOR = new MetroFramework.Controls.MetroTextBox();
            this.tb_logicAND = new MetroFramework.Controls.MetroTextBox();
            this.label25 = new MetroFramework.Controls.MetroLabel();
            this.rb_logic = new MetroFramework.Controls.MetroRadioButton();
            this.rb_arithmetic = new MetroFramework.Controls.MetroRadioButton();
            this.rb_scale = new MetroFramework.Controls.MetroRadioButton();
            this.label4 = new MetroFramework.Controls.MetroLabel();
            this.tb_operationDescription = new MetroFramework.Controls.MetroTextBox();
            this.p_scale = new System.Windows.Forms.Panel();
            this.nb_scaleMaxOut = new NumericBoxEx();
            this.nb_scaleMinOut = new NumericBoxEx();
            this.nb_scaleMaxIn = new NumericBoxEx();
            this.nb_scaleMinIn = new NumericBoxEx();
            this.label12 = new MetroFramework.Controls.MetroLabel();
            this.label11 = new MetroFramework.Controls.MetroLabel();
            this.label10 = new MetroFramework.Controls.MetroLabel();
            this.label9 = new MetroFramework.Controls.MetroLabel();
            this.label8 = new MetroFramework.Controls.MetroLabel();
            this.label1 = new MetroFramework.Controls.MetroLabel();
            this.label7 = new MetroFramework.Controls.MetroLabel();
            this.label2 = new MetroFramework.Controls.MetroLabel();
            this.p_sendReceiveSeparator = new System.Windows.Forms.Panel();
            this.lb_operations = new System.Windows.Forms.ListBox();
            this.label3 = new MetroFramework.Controls.MetroLabel();
            this.b_save = new MetroFramework.Controls.MetroButton();
            this.b_cancel = new MetroFramework.Controls.MetroButton();
            this.b_deleteFilter = new MetroFramework.Controls.MetroButton();
            this.b_addFilter = new MetroFramework.Controls.MetroButton();
            this.p_filters = new System.Windows.Forms.Panel();
            this.nb_filterParam4 = new NumericBoxEx();
            this.nb_filterParam3 = new NumericBoxEx();
            this.l_compTypeAux = new MetroFramework.Controls.MetroLabel();
            this.l_compType = new MetroFramework.Controls.MetroLabel();
            this.label20 = new MetroFramework.Controls.MetroLabel();
            this.cb_comparisonType = new ComboBoxEx();
            this.label6 = new MetroFramework.Controls.MetroLabel();
            this.label13 = new MetroFramework.Controls.MetroLabel();
            this.cb_filterType = new ComboBoxEx();
            this.tb_filterDescription = new MetroFramework.Controls.MetroTextBox();
            this.label5 = new MetroFramework.Controls.MetroLabel();
            this.lb_filters = new System.Windows.Forms.ListBox();
            this.tt_conversions = new MetroFramework.Components.MetroToolTip();
            this.p_mainConversions.SuspendLayout();
            this.p_conversions.SuspendLayout();
            this.p_arithmetic.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_arithmeticC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_arithmeticB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_arithmeticA)).BeginInit();
            this.p_logic.SuspendLayout();
            this.p_scale.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_scaleMaxOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_scaleMinOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_scaleMaxIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_scaleMinIn)).BeginInit();
            this.p_filters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_filterParam4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_filterParam3)).BeginInit();
            this.SuspendLayout();
            // 
            // p_mainConversions
            // 
            resources.ApplyResources(this.p_mainConversions, "p_mainConversions");
            this.p_mainConversions.Controls.Add(this.b_deleteConversion);
            this.p_mainConversions.Controls.Add(this.b_addConversion);
            this.p_mainConversions.Controls.Add(this.p_conversions);
            this.p_mainConversions.Controls.Add(this.p_sendReceiveSeparator);
            this.p_mainConversions.Controls.Add(this.lb_operations);
            this.p_mainConversions.Controls.Add(this.label3);
            this.p_mainConversions.Controls.Add(this.b_save);
            this.p_mainConversions.Controls.Add(this.b_cancel);
            this.p_mainConversions.Controls.Add(this.b_deleteFilter);
            this.p_mainConversions.Controls.Add(this.b_addFilter);
            this.p_mainConversions.Controls.Add(this.p_filters);
            this.p_mainConversions.Controls.Add(this.label5);
            this.p_mainConversions.Controls.Add(this.lb_filters);
            this.p_mainConversions.Name = "p_mainConversions";
            // 
            // b_deleteConversion
            // 
            resources.ApplyResources(this.b_deleteConversion, "b_deleteConversion");
            this.b_deleteConversion.Name = "b_deleteConversion";
            this.b_deleteConversion.UseSelectable = true;
            this.b_deleteConversion.Click += new System.EventHandler(this.b_deleteConversion_Click);
            // 
            // b_addConversion
            // 
            resources.ApplyResources(this.b_addConversion, "b_addConversion");
            this.b_addConversion.Name = "b_addConversion";
            this.b_addConversion.UseSelectable = true;
            this.b_addConversion.Click += new System.EventHandler(this.b_addConversion_Click);
            // 
            // p_conversions
            // 
            this.p_conversions.Controls.Add(this.p_arithmetic);
            this.p_conversions.Controls.Add(this.p_logic);
            this.p_conversions.Controls.Add(this.rb_logic);
            this.p_conversions.Controls.Add(this.rb_arithmetic);
            this.p_conversions.Controls.Add(this.rb_scale);
            this.p_conversions.Controls.Add(this.label4);
            this.p_conversions.Controls.Add(this.tb_operationDescription);
            this.p_conversions.Controls.Add(this.p_scale);
            this.p_conversions.Controls.Add(this.label2);
            resources.ApplyResources(this.p_conversions, "p_conversions");
            this.p_conversions.Name = "p_conversions";
            // 
            // p_arithmetic
            // 
            this.p_arithmetic.Controls.Add(this.nb_arithmeticC);
            this.p_arithmetic.Controls.Add(this.nb_arithmeticB);
            this.p_arithmetic.Controls.Add(this.nb_arithmeticA);
            this.p_arithmetic.Controls.Add(this.label14);
            this.p_arithmetic.Controls.Add(this.label15);
            this.p_arithmetic.Controls.Add(this.label16);
            this.p_arithmetic.Controls.Add(this.label17);
            this.p_arithmetic.Controls.Add(this.label18);
            this.p_arithmetic.Controls.Add(this.label19);
            resources.ApplyResources(this.p_arithmetic, "p_arithmetic");
            this.p_arithmetic.Name = "p_arithmetic";
            // 
            // nb_arithmeticC
            // 
            this.nb_arithmeticC.DecimalPlaces = 2;
            resources.ApplyResources(this.nb_arithmeticC, "nb_arithmeticC");
            this.nb_arithmeticC.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.nb_arithmeticC.Minimum = new decimal(new int[] { 100000, 0, 0, -2147483648 });
            this.nb_arithmeticC.Name = "nb_arithmeticC";
            this.nb_arithmeticC.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nb_arithmeticC.Validated += new System.EventHandler(this.OperationParamChangedValidated);
            // 
            // nb_arithmeticB
            // 
            this.nb_arithmeticB.DecimalPlaces = 2;
            resources.ApplyResources(this.nb_arithmeticB, "nb_arithmeticB");
            this.nb_arithmeticB.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.nb_arithmeticB.Minimum = new decimal(new int[] { 100000, 0, 0, -2147483648 });
            this.nb_arithmeticB.Name = "nb_arithmeticB";
            this.nb_arithmeticB.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nb_arithmeticB.Validated += new System.EventHandler(this.OperationParamChangedValidated);
            // 
            // nb_arithmeticA
            // 
            this.nb_arithmeticA.DecimalPlaces = 2;
            resources.ApplyResources(this.nb_arithmeticA, "nb_arithmeticA");
            this.nb_arithmeticA.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.nb_arithmeticA.Minimum = new decimal(new int[] { 100000, 0, 0, -2147483648 });
            this.nb_arithmeticA.Name = "nb_arithmeticA";
            this.nb_arithmeticA.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nb_arithmeticA.Validated += new System.EventHandler(this.OperationParamChangedValidated);
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label14.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label14.ForeColor = System.Drawing.Color.Black;
            this.label14.Name = "label14";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label15.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label15.ForeColor = System.Drawing.Color.Black;
            this.label15.Name = "label15";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label16.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label16.ForeColor = System.Drawing.Color.Black;
            this.label16.Name = "label16";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label17.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label17.ForeColor = System.Drawing.Color.Black;
            this.label17.Name = "label17";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label18.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label18.ForeColor = System.Drawing.Color.Black;
            this.label18.Name = "label18";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label19.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label19.ForeColor = System.Drawing.Color.Black;
            this.label19.Name = "label19";
            // 
            // p_logic
            // 
            this.p_logic.Controls.Add(this.cb_logicXOR);
            this.p_logic.Controls.Add(this.cb_logicOR);
            this.p_logic.Controls.Add(this.cb_logicAND);
            this.p_logic.Controls.Add(this.tb_logicXOR);
            this.p_logic.Controls.Add(this.tb_logicOR);
            this.p_logic.Controls.Add(this.tb_logicAND);
            this.p_logic.Controls.Add(this.label25);
            resources.ApplyResources(this.p_logic, "p_logic");
            this.p_logic.Name = "p_logic";
            // 
            // cb_logicXOR
            // 
            resources.ApplyResources(this.cb_logicXOR, "cb_logicXOR");
            this.cb_logicXOR.Name = "cb_logicXOR";
            this.cb_logicXOR.Style = MetroFramework.MetroColorStyle.Teal;
            this.cb_logicXOR.UseSelectable = true;
            this.cb_logicXOR.CheckedChanged += new System.EventHandler(this.cb_logicXOR_CheckedChanged);
            // 
            // cb_logicOR
            // 
            resources.ApplyResources(this.cb_logicOR, "cb_logicOR");
            this.cb_logicOR.Name = "cb_logicOR";
            this.cb_logicOR.Style = MetroFramework.MetroColorStyle.Teal;
            this.cb_logicOR.UseSelectable = true;
            this.cb_logicOR.CheckedChanged += new System.EventHandler(this.cb_logicOR_CheckedChanged);
            // 
            // cb_logicAND
            // 
            resources.ApplyResources(this.cb_logicAND, "cb_logicAND");
            this.cb_logicAND.Name = "cb_logicAND";
            this.cb_logicAND.Style = MetroFramework.MetroColorStyle.Teal;
            this.cb_logicAND.UseSelectable = true;
            this.cb_logicAND.CheckedChanged += new System.EventHandler(this.cb_logicAND_CheckedChanged);
            // 
            // tb_logicXOR
            // 
            this.tb_logicXOR.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            this.tb_logicXOR.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode")));
            this.tb_logicXOR.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location")));
            this.tb_logicXOR.CustomButton.Name = "";
            this.tb_logicXOR.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size")));
            this.tb_logicXOR.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_logicXOR.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex")));
            this.tb_logicXOR.CustomButton.UseSelectable = true;
            this.tb_logicXOR.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible")));
            resources.ApplyResources(this.tb_logicXOR, "tb_logicXOR");
            this.tb_logicXOR.ForeColor = System.Drawing.Color.DimGray;
            this.tb_logicXOR.Lines = new string[0];
            this.tb_logicXOR.MaxLength = 32767;
            this.tb_logicXOR.Name = "tb_logicXOR";
            this.tb_logicXOR.PasswordChar = '\0';
            this.tb_logicXOR.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_logicXOR.SelectedText = "";
            this.tb_logicXOR.SelectionLength = 0;
            this.tb_logicXOR.SelectionStart = 0;
            this.tb_logicXOR.ShortcutsEnabled = true;
            this.tb_logicXOR.Style = MetroFramework.MetroColorStyle.Teal;
            this.tb_logicXOR.UseSelectable = true;
            this.tb_logicXOR.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_logicXOR.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_logicXOR.TextChanged += new System.EventHandler(this.MaskChangedLogicalOperation);
            // 
            // tb_logicOR
            // 
            this.tb_logicOR.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image1")));
            this.tb_logicOR.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode1")));
            this.tb_logicOR.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location1")));
            this.tb_logicOR.CustomButton.Name = "";
            this.tb_logicOR.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size1")));
            this.tb_logicOR.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_logicOR.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex1")));
            this.tb_logicOR.CustomButton.UseSelectable = true;
            this.tb_logicOR.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible1")));
            resources.ApplyResources(this.tb_logicOR, "tb_logicOR");
            this.tb_logicOR.ForeColor = System.Drawing.Color.DimGray;
            this.tb_logicOR.Lines = new string[0];
            this.tb_logicOR.MaxLength = 32767;
            this.tb_logicOR.Name = "tb_logicOR";
            this.tb_logicOR.PasswordChar = '\0';
            this.tb_logicOR.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_logicOR.SelectedText = "";
            this.tb_logicOR.SelectionLength = 0;
            this.tb_logicOR.SelectionStart = 0;
            this.tb_logicOR.ShortcutsEnabled = true;
            this.tb_logicOR.Style = MetroFramework.MetroColorStyle.Teal;
            this.tb_logicOR.UseSelectable = true;
            this.tb_logicOR.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_logicOR.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_logicOR.TextChanged += new System.EventHandler(this.MaskChangedLogicalOperation);
            // 
            // tb_logicAND
            // 
            this.tb_logicAND.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image2")));
            this.tb_logicAND.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode2")));
            this.tb_logicAND.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location2")));
            this.tb_logicAND.CustomButton.Name = "";
            this.tb_logicAND.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size2")));
            this.tb_logicAND.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_logicAND.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex2")));
            this.tb_logicAND.CustomButton.UseSelectable = true;
            this.tb_logicAND.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible2")));
            resources.ApplyResources(this.tb_logicAND, "tb_logicAND");
            this.tb_logicAND.ForeColor = System.Drawing.Color.DimGray;
            this.tb_logicAND.Lines = new string[0];
            this.tb_logicAND.MaxLength = 32767;
            this.tb_logicAND.Name = "tb_logicAND";
            this.tb_logicAND.PasswordChar = '\0';
            this.tb_logicAND.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_logicAND.SelectedText = "";
            this.tb_logicAND.SelectionLength = 0;
            this.tb_logicAND.SelectionStart = 0;
            this.tb_logicAND.ShortcutsEnabled = true;
            this.tb_logicAND.Style = MetroFramework.MetroColorStyle.Teal;
            this.tb_logicAND.UseSelectable = true;
            this.tb_logicAND.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_logicAND.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_logicAND.TextChanged += new System.EventHandler(this.MaskChangedLogicalOperation);
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label25.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label25.ForeColor = System.Drawing.Color.Black;
            this.label25.Name = "label25";
            // 
            // rb_logic
            // 
            resources.ApplyResources(this.rb_logic, "rb_logic");
            this.rb_logic.Name = "rb_logic";
            this.rb_logic.UseSelectable = true;
            this.rb_logic.CheckedChanged += new System.EventHandler(this.rb_logic_CheckedChanged);
            // 
            // rb_arithmetic
            // 
            resources.ApplyResources(this.rb_arithmetic, "rb_arithmetic");
            this.rb_arithmetic.Name = "rb_arithmetic";
            this.rb_arithmetic.UseSelectable = true;
            this.rb_arithmetic.CheckedChanged += new System.EventHandler(this.rb_arithmetic_CheckedChanged);
            // 
            // rb_scale
            // 
            resources.ApplyResources(this.rb_scale, "rb_scale");
            this.rb_scale.Checked = true;
            this.rb_scale.Name = "rb_scale";
            this.rb_scale.TabStop = true;
            this.rb_scale.UseSelectable = true;
            this.rb_scale.CheckedChanged += new System.EventHandler(this.rb_scale_CheckedChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label4.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Name = "label4";
            // 
            // tb_operationDescription
            // 
            this.tb_operationDescription.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image3")));
            this.tb_operationDescription.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode3")));
            this.tb_operationDescription.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location3")));
            this.tb_operationDescription.CustomButton.Name = "";
            this.tb_operationDescription.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size3")));
            this.tb_operationDescription.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_operationDescription.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex3")));
            this.tb_operationDescription.CustomButton.UseSelectable = true;
            this.tb_operationDescription.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible3")));
            this.tb_operationDescription.ForeColor = System.Drawing.Color.DimGray;
            this.tb_operationDescription.Lines = new string[0];
            resources.ApplyResources(this.tb_operationDescription, "tb_operationDescription");
            this.tb_operationDescription.MaxLength = 32;
            this.tb_operationDescription.Name = "tb_operationDescription";
            this.tb_operationDescription.PasswordChar = '\0';
            this.tb_operationDescription.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_operationDescription.SelectedText = "";
            this.tb_operationDescription.SelectionLength = 0;
            this.tb_operationDescription.SelectionStart = 0;
            this.tb_operationDescription.ShortcutsEnabled = true;
            this.tb_operationDescription.Style = MetroFramework.MetroColorStyle.Teal;
            this.tb_operationDescription.UseSelectable = true;
            this.tb_operationDescription.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_operationDescription.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_operationDescription.Leave += new System.EventHandler(this.tb_operationDescription_Leave);
            // 
            // p_scale
            // 
            this.p_scale.Controls.Add(this.nb_scaleMaxOut);
            this.p_scale.Controls.Add(this.nb_scaleMinOut);
            this.p_scale.Controls.Add(this.nb_scaleMaxIn);
            this.p_scale.Controls.Add(this.nb_scaleMinIn);
            this.p_scale.Controls.Add(this.label12);
            this.p_scale.Controls.Add(this.label11);
            this.p_scale.Controls.Add(this.label10);
            this.p_scale.Controls.Add(this.label9);
            this.p_scale.Controls.Add(this.label8);
            this.p_scale.Controls.Add(this.label1);
            this.p_scale.Controls.Add(this.label7);
            resources.ApplyResources(this.p_scale, "p_scale");
            this.p_scale.Name = "p_scale";
            // 
            // nb_scaleMaxOut
            // 
            this.nb_scaleMaxOut.DecimalPlaces = 2;
            resources.ApplyResources(this.nb_scaleMaxOut, "nb_scaleMaxOut");
            this.nb_scaleMaxOut.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.nb_scaleMaxOut.Minimum = new decimal(new int[] { 100000, 0, 0, -2147483648 });
            this.nb_scaleMaxOut.Name = "nb_scaleMaxOut";
            this.nb_scaleMaxOut.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nb_scaleMaxOut.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateOutScalingValues);
            this.nb_scaleMaxOut.Validated += new System.EventHandler(this.OperationParamChangedValidated);
            // 
            // nb_scaleMinOut
            // 
            this.nb_scaleMinOut.DecimalPlaces = 2;
            resources.ApplyResources(this.nb_scaleMinOut, "nb_scaleMinOut");
            this.nb_scaleMinOut.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.nb_scaleMinOut.Minimum = new decimal(new int[] { 100000, 0, 0, -2147483648 });
            this.nb_scaleMinOut.Name = "nb_scaleMinOut";
            this.nb_scaleMinOut.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nb_scaleMinOut.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateOutScalingValues);
            this.nb_scaleMinOut.Validated += new System.EventHandler(this.OperationParamChangedValidated);
            // 
            // nb_scaleMaxIn
            // 
            this.nb_scaleMaxIn.DecimalPlaces = 2;
            resources.ApplyResources(this.nb_scaleMaxIn, "nb_scaleMaxIn");
            this.nb_scaleMaxIn.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.nb_scaleMaxIn.Minimum = new decimal(new int[] { 100000, 0, 0, -2147483648 });
            this.nb_scaleMaxIn.Name = "nb_scaleMaxIn";
            this.nb_scaleMaxIn.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nb_scaleMaxIn.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateInScalingValues);
            this.nb_scaleMaxIn.Validated += new System.EventHandler(this.OperationParamChangedValidated);
            // 
            // nb_scaleMinIn
            // 
            this.nb_scaleMinIn.DecimalPlaces = 2;
            resources.ApplyResources(this.nb_scaleMinIn, "nb_scaleMinIn");
            this.nb_scaleMinIn.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.nb_scaleMinIn.Minimum = new decimal(new int[] { 100000, 0, 0, -2147483648 });
            this.nb_scaleMinIn.Name = "nb_scaleMinIn";
            this.nb_scaleMinIn.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nb_scaleMinIn.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateInScalingValues);
            this.nb_scaleMinIn.Validated += new System.EventHandler(this.OperationParamChangedValidated);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label12.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Name = "label12";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label11.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.Name = "label11";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label10.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Name = "label10";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label9.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Name = "label9";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label8.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Name = "label8";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label1.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label7.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Name = "label7";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label2.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            // 
            // p_sendReceiveSeparator
            // 
            this.p_sendReceiveSeparator.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.p_sendReceiveSeparator, "p_sendReceiveSeparator");
            this.p_sendReceiveSeparator.Name = "p_sendReceiveSeparator";
            // 
            // lb_operations
            // 
            resources.ApplyResources(this.lb_operations, "lb_operations");
            this.lb_operations.FormattingEnabled = true;
            this.lb_operations.Name = "lb_operations";
            this.lb_operations.SelectedIndexChanged += new System.EventHandler(this.lb_conversions_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label3.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label3.ForeColor = System.Drawing.Color.DimGray;
            this.label3.Name = "label3";
            // 
            // b_save
            // 
            resources.ApplyResources(this.b_save, "b_save");
            this.b_save.Name = "b_save";
            this.b_save.UseSelectable = true;
            this.b_save.Click += new System.EventHandler(this.b_save_Click);
            // 
            // b_cancel
            // 
            resources.ApplyResources(this.b_cancel, "b_cancel");
            this.b_cancel.Name = "b_cancel";
            this.b_cancel.UseSelectable = true;
            this.b_cancel.Click += new System.EventHandler(this.b_cancel_Click);
            // 
            // b_deleteFilter
            // 
            resources.ApplyResources(this.b_deleteFilter, "b_deleteFilter");
            this.b_deleteFilter.Name = "b_deleteFilter";
            this.b_deleteFilter.UseSelectable = true;
            this.b_deleteFilter.Click += new System.EventHandler(this.b_deleteFilter_Click);
            // 
            // b_addFilter
            // 
            resources.ApplyResources(this.b_addFilter, "b_addFilter");
            this.b_addFilter.Name = "b_addFilter";
            this.b_addFilter.UseSelectable = true;
            this.b_addFilter.Click += new System.EventHandler(this.b_addFilter_Click);
            // 
            // p_filters
            // 
            this.p_filters.Controls.Add(this.nb_filterParam4);
            this.p_filters.Controls.Add(this.nb_filterParam3);
            this.p_filters.Controls.Add(this.l_compTypeAux);
            this.p_filters.Controls.Add(this.l_compType);
            this.p_filters.Controls.Add(this.label20);
            this.p_filters.Controls.Add(this.cb_comparisonType);
            this.p_filters.Controls.Add(this.label6);
            this.p_filters.Controls.Add(this.label13);
            this.p_filters.Controls.Add(this.cb_filterType);
            this.p_filters.Controls.Add(this.tb_filterDescription);
            resources.ApplyResources(this.p_filters, "p_filters");
            this.p_filters.Name = "p_filters";
            // 
            // nb_filterParam4
            // 
            this.nb_filterParam4.DecimalPlaces = 2;
            resources.ApplyResources(this.nb_filterParam4, "nb_filterParam4");
            this.nb_filterParam4.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.nb_filterParam4.Minimum = new decimal(new int[] { 100000, 0, 0, -2147483648 });
            this.nb_filterParam4.Name = "nb_filterParam4";
            this.nb_filterParam4.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nb_filterParam4.Validated += new System.EventHandler(this.FilterParamValidated);
            // 
            // nb_filterParam3
            // 
            this.nb_filterParam3.DecimalPlaces = 2;
            resources.ApplyResources(this.nb_filterParam3, "nb_filterParam3");
            this.nb_filterParam3.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.nb_filterParam3.Minimum = new decimal(new int[] { 100000, 0, 0, -2147483648 });
            this.nb_filterParam3.Name = "nb_filterParam3";
            this.nb_filterParam3.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nb_filterParam3.Validated += new System.EventHandler(this.FilterParamValidated);
            // 
            // l_compTypeAux
            // 
            resources.ApplyResources(this.l_compTypeAux, "l_compTypeAux");
            this.l_compTypeAux.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_compTypeAux.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_compTypeAux.ForeColor = System.Drawing.Color.Black;
            this.l_compTypeAux.Name = "l_compTypeAux";
            // 
            // l_compType
            // 
            resources.ApplyResources(this.l_compType, "l_compType");
            this.l_compType.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_compType.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_compType.ForeColor = System.Drawing.Color.Black;
            this.l_compType.Name = "l_compType";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label20.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label20.ForeColor = System.Drawing.Color.Black;
            this.label20.Name = "label20";
            // 
            // cb_comparisonType
            // 
            this.cb_comparisonType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_comparisonType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_comparisonType.DropDownWidth = 163;
            resources.ApplyResources(this.cb_comparisonType, "cb_comparisonType");
            this.cb_comparisonType.FormattingEnabled = true;
            this.cb_comparisonType.Items.AddRange(new object[] {
            resources.GetString("cb_comparisonType.Items"),
            resources.GetString("cb_comparisonType.Items1"),
            resources.GetString("cb_comparisonType.Items2"),
            resources.GetString("cb_comparisonType.Items3"),
            resources.GetString("cb_comparisonType.Items4"),
            resources.GetString("cb_comparisonType.Items5")});
            this.cb_comparisonType.Name = "cb_comparisonType";
            this.cb_comparisonType.SelectedIndexChanged += new System.EventHandler(this.tb_comparisonType_SelectedIndexChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label6.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Name = "label6";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label13.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Name = "label13";
            // 
            // cb_filterType
            // 
            this.cb_filterType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_filterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_filterType.DropDownWidth = 163;
            resources.ApplyResources(this.cb_filterType, "cb_filterType");
            this.cb_filterType.FormattingEnabled = true;
            this.cb_filterType.Items.AddRange(new object[] {
            resources.GetString("cb_filterType.Items"),
            resources.GetString("cb_filterType.Items1"),
            resources.GetString("cb_filterType.Items2")});
            this.cb_filterType.Name = "cb_filterType";
            this.cb_filterType.SelectedIndexChanged += new System.EventHandler(this.tb_filterType_SelectedIndexChanged);
            // 
            // tb_filterDescription
            // 
            this.tb_filterDescription.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image4")));
            this.tb_filterDescription.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode4")));
            this.tb_filterDescription.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location4")));
            this.tb_filterDescription.CustomButton.Name = "";
            this.tb_filterDescription.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size4")));
            this.tb_filterDescription.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_filterDescription.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex4")));
            this.tb_filterDescription.CustomButton.UseSelectable = true;
            this.tb_filterDescription.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible4")));
            this.tb_filterDescription.ForeColor = System.Drawing.Color.DimGray;
            this.tb_filterDescription.Lines = new string[0];
            resources.ApplyResources(this.tb_filterDescription, "tb_filterDescription");
            this.tb_filterDescription.MaxLength = 32767;
            this.tb_filterDescription.Name = "tb_filterDescription";
            this.tb_filterDescription.PasswordChar = '\0';
            this.tb_filterDescription.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_filterDescription.SelectedText = "";
            this.tb_filterDescription.SelectionLength = 0;
            this.tb_filterDescription.SelectionStart = 0;
            this.tb_filterDescription.ShortcutsEnabled = true;
            this.tb_filterDescription.Style = MetroFramework.MetroColorStyle.Teal;
            this.tb_filterDescription.UseSelectable = true;
            this.tb_filterDescription.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_filterDescription.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_filterDescription.TextChanged += new System.EventHandler(this.TextChangedFilter);
            this.tb_filterDescription.Leave += new System.EventHandler(this.tb_filterDescription_Leave);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label5.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label5.ForeColor = System.Drawing.Color.DimGray;
            this.label5.Name = "label5";
            // 
            // lb_filters
            // 
            resources.ApplyResources(this.lb_filters, "lb_filters");
            this.lb_filters.FormattingEnabled = true;
            this.lb_filters.Name = "lb_filters";
            this.lb_filters.SelectedIndexChanged += new System.EventHandler(this.lb_filters_SelectedIndexChanged);
            // 
            // tt_conversions
            // 
            this.tt_conversions.StyleManager = null;
            // 
            // frmConversions
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.p_mainConversions);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConversions";
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.frmConversions_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmConversions_KeyDown);
            this.p_mainConversions.ResumeLayout(false);
            this.p_mainConversions.PerformLayout();
            this.p_conversions.ResumeLayout(false);
            this.p_conversions.PerformLayout();
            this.p_arithmetic.ResumeLayout(false);
            this.p_arithmetic.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_arithmeticC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_arithmeticB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_arithmeticA)).EndInit();
            this.p_logic.ResumeLayout(false);
            this.p_logic.PerformLayout();
            this.p_scale.ResumeLayout(false);
            this.p_scale.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_scaleMaxOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_scaleMinOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_scaleMaxIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_scaleMinIn)).EndInit();
            this.p_filters.ResumeLayout(false);
            this.p_filters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_filterParam4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_filterParam3)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        protected internal System.Windows.Forms.Panel p_mainConversions;
        protected internal System.Windows.Forms.ListBox lb_filters;
        protected internal System.Windows.Forms.Panel p_filters;
        protected internal System.Windows.Forms.ListBox lb_operations;
        protected internal System.Windows.Forms.Panel p_conversions;
        protected internal System.Windows.Forms.Panel p_sendReceiveSeparator;
        protected internal System.Windows.Forms.Panel p_scale;
        protected internal System.Windows.Forms.Panel p_arithmetic;
        private ComboBoxEx cb_filterType;
        private ComboBoxEx cb_comparisonType;
        protected internal System.Windows.Forms.Panel p_logic;
        protected internal MetroFramework.Components.MetroToolTip tt_conversions;
        private NumericBoxEx nb_filterParam4;
        private NumericBoxEx nb_filterParam3;
        private NumericBoxEx nb_scaleMaxOut;
        private NumericBoxEx nb_scaleMinOut;
        private NumericBoxEx nb_scaleMaxIn;
        private NumericBoxEx nb_scaleMinIn;
        private NumericBoxEx nb_arithmeticC;
        private NumericBoxEx nb_arithmeticB;
        private NumericBoxEx nb_arithmeticA;
        private MetroFramework.Controls.MetroLabel label5;
        private MetroFramework.Controls.MetroButton b_deleteFilter;
        private MetroFramework.Controls.MetroButton b_addFilter;
        private MetroFramework.Controls.MetroLabel label2;
        private MetroFramework.Controls.MetroTextBox tb_filterDescription;
        private MetroFramework.Controls.MetroButton b_save;
        private MetroFramework.Controls.MetroButton b_cancel;
        private MetroFramework.Controls.MetroLabel label3;
        private MetroFramework.Controls.MetroButton b_deleteConversion;
        private MetroFramework.Controls.MetroButton b_addConversion;
        private MetroFramework.Controls.MetroRadioButton rb_arithmetic;
        private MetroFramework.Controls.MetroRadioButton rb_scale;
        private MetroFramework.Controls.MetroLabel label4;
        private MetroFramework.Controls.MetroLabel label6;
        private MetroFramework.Controls.MetroTextBox tb_operationDescription;
        private MetroFramework.Controls.MetroLabel label1;
        private MetroFramework.Controls.MetroLabel label7;
        private MetroFramework.Controls.MetroLabel label12;
        private MetroFramework.Controls.MetroLabel label11;
        private MetroFramework.Controls.MetroLabel label10;
        private MetroFramework.Controls.MetroLabel label9;
        private MetroFramework.Controls.MetroLabel label8;
        private MetroFramework.Controls.MetroLabel label14;
        private MetroFramework.Controls.MetroLabel label15;
        private MetroFramework.Controls.MetroLabel label16;
        private MetroFramework.Controls.MetroLabel label17;
        private MetroFramework.Controls.MetroLabel label18;
        private MetroFramework.Controls.MetroLabel label19;
        private MetroFramework.Controls.MetroLabel label13;
        private MetroFramework.Controls.MetroLabel label20;
        private MetroFramework.Controls.MetroCheckBox cb_logicXOR;
        private MetroFramework.Controls.MetroCheckBox cb_logicOR;
        private MetroFramework.Controls.MetroCheckBox cb_logicAND;
        private MetroFramework.Controls.MetroTextBox tb_logicXOR;
        private MetroFramework.Controls.MetroTextBox tb_logicOR;
        private MetroFramework.Controls.MetroTextBox tb_logicAND;
        private MetroFramework.Controls.MetroLabel label25;
        private MetroFramework.Controls.MetroRadioButton rb_logic;
        private MetroFramework.Controls.MetroLabel l_compType;
        private MetroFramework.Controls.MetroLabel l_compTypeAux;
    }
}
