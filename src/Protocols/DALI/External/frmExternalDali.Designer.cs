namespace QuameTix.Protocols.DALI.External
{
    public partial class frmExternalDali : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponentPart3()
        {
            this.customPanel3.Location = new System.Drawing.Point(649, 243);
            this.customPanel3.Name = "customPanel3";
            this.customPanel3.Size = new System.Drawing.Size(238, 82);
            this.customPanel3.TabIndex = 27;
            this.customPanel3.Visible = false;
            // panel23
            this.panel23.BackColor = System.Drawing.Color.LightGray;
            this.panel23.Location = new System.Drawing.Point(4, 25);
            this.panel23.Name = "panel23";
            this.panel23.Size = new System.Drawing.Size(280, 1);
            this.panel23.TabIndex = 176;
            // metroLabel55
            this.metroLabel55.AutoSize = true;
            this.metroLabel55.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.metroLabel55.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel55.ForeColor = System.Drawing.Color.DimGray;
            this.metroLabel55.Location = new System.Drawing.Point(0, 0);
            this.metroLabel55.Name = "metroLabel55";
            this.metroLabel55.Size = new System.Drawing.Size(90, 21);
            this.metroLabel55.TabIndex = 142;
            this.metroLabel55.Text = "Fluorescent";
            // metroRadioButton5
            this.metroRadioButton5.AutoSize = true;
            this.metroRadioButton5.ForeColor = System.Drawing.Color.Black;
            this.metroRadioButton5.Location = new System.Drawing.Point(193, 61);
            this.metroRadioButton5.Name = "metroRadioButton5";
            this.metroRadioButton5.Size = new System.Drawing.Size(40, 15);
            this.metroRadioButton5.TabIndex = 141;
            this.metroRadioButton5.Text = "Off";
            this.metroRadioButton5.UseSelectable = true;
            // metroRadioButton6
            this.metroRadioButton6.AutoSize = true;
            this.metroRadioButton6.ForeColor = System.Drawing.Color.Black;
            this.metroRadioButton6.Location = new System.Drawing.Point(148, 61);
            this.metroRadioButton6.Name = "metroRadioButton6";
            this.metroRadioButton6.Size = new System.Drawing.Size(39, 15);
            this.metroRadioButton6.TabIndex = 140;
            this.metroRadioButton6.Text = "On";
            this.metroRadioButton6.UseSelectable = true;
            // metroLabel56
            this.metroLabel56.AutoSize = true;
            this.metroLabel56.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel56.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel56.ForeColor = System.Drawing.Color.Black;
            this.metroLabel56.Location = new System.Drawing.Point(0, 61);
            this.metroLabel56.Name = "metroLabel56";
            this.metroLabel56.Size = new System.Drawing.Size(105, 15);
            this.metroLabel56.TabIndex = 139;
            this.metroLabel56.Text = "Auto Burn-in-time";
            // numericBoxEx10
            this.numericBoxEx10.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.numericBoxEx10.Location = new System.Drawing.Point(148, 32);
            this.numericBoxEx10.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericBoxEx10.Name = "numericBoxEx10";
            this.numericBoxEx10.Size = new System.Drawing.Size(72, 23);
            this.numericBoxEx10.TabIndex = 136;
            this.numericBoxEx10.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // metroLabel57
            this.metroLabel57.AutoSize = true;
            this.metroLabel57.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel57.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel57.ForeColor = System.Drawing.Color.Black;
            this.metroLabel57.Location = new System.Drawing.Point(0, 34);
            this.metroLabel57.Name = "metroLabel57";
            this.metroLabel57.Size = new System.Drawing.Size(76, 15);
            this.metroLabel57.TabIndex = 137;
            this.metroLabel57.Text = "Burn-in-time";
            // metroLabel58
            this.metroLabel58.AutoSize = true;
            this.metroLabel58.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.metroLabel58.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel58.ForeColor = System.Drawing.Color.DimGray;
            this.metroLabel58.Location = new System.Drawing.Point(11, 2);
            this.metroLabel58.Name = "metroLabel58";
            this.metroLabel58.Size = new System.Drawing.Size(161, 21);
            this.metroLabel58.TabIndex = 142;
            this.metroLabel58.Text = "Instance Identification";
            // ch_id2
            this.ch_id2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.ch_id2.HeaderText = "#";
            this.ch_id2.Name = "ch_id2";
            this.ch_id2.ReadOnly = true;
            this.ch_id2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ch_id2.Width = 19;
            // ch_id
            this.ch_id.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.ch_id.HeaderText = "#";
            this.ch_id.Name = "ch_id";
            this.ch_id.ReadOnly = true;
            this.ch_id.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ch_id.Width = 19;
            // Column1
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Column1.HeaderText = "Type";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column1.Width = 35;
            // nb_timeInterFrame
            this.nb_timeInterFrame.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.nb_timeInterFrame.Location = new System.Drawing.Point(215, 85);
            this.nb_timeInterFrame.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.nb_timeInterFrame.Name = "nb_timeInterFrame";
            this.nb_timeInterFrame.Size = new System.Drawing.Size(72, 23);
            this.nb_timeInterFrame.TabIndex = 183;
            this.nb_timeInterFrame.Validated += new System.EventHandler(this.PortConfigurationChanged);
            // p_inputDevice
            this.p_inputDevice.BorderColor = System.Drawing.Color.Transparent;
            this.p_inputDevice.Controls.Add(this.metroLabel14);
            this.p_inputDevice.Controls.Add(this.panel1);
            this.p_inputDevice.Controls.Add(this.nb_instancesToAdd);
            this.p_inputDevice.Controls.Add(this.metroLabel13);
            this.p_inputDevice.Controls.Add(this.b_addInstance);
            this.p_inputDevice.Controls.Add(this.b_inputDeviceClone);
            this.p_inputDevice.Controls.Add(this.metroLabel12);
            this.p_inputDevice.Controls.Add(this.panel16);
            this.p_inputDevice.Controls.Add(this.panel10);
            this.p_inputDevice.Controls.Add(this.l_inputDeviceSA);
            this.p_inputDevice.Controls.Add(this.metroLabel53);
            this.p_inputDevice.Controls.Add(this.metroLabel17);
            this.p_inputDevice.Controls.Add(this.metroLabel60);
            this.p_inputDevice.Controls.Add(this.metroLabel61);
            this.p_inputDevice.Controls.Add(this.tb_inputDeviceDescription);
            this.p_inputDevice.Controls.Add(this.b_inputDeviceDelete);
            this.p_inputDevice.Location = new System.Drawing.Point(3, 1334);
            this.p_inputDevice.Name = "p_inputDevice";
            this.p_inputDevice.Size = new System.Drawing.Size(504, 244);
            this.p_inputDevice.TabIndex = 187;
            this.p_inputDevice.Visible = false;
            // metroLabel14
            this.metroLabel14.AutoSize = true;
            this.metroLabel14.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel14.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel14.ForeColor = System.Drawing.Color.Black;
            this.metroLabel14.Location = new System.Drawing.Point(15, 124);
            this.metroLabel14.Name = "metroLabel14";
            this.metroLabel14.Size = new System.Drawing.Size(89, 15);
            this.metroLabel14.TabIndex = 175;
            this.metroLabel14.Text = "Add Instance(s)";
            // panel1
            this.panel1.BackColor = System.Drawing.Color.LightGray;
            this.panel1.Location = new System.Drawing.Point(15, 114);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(451, 1);
            this.panel1.TabIndex = 174;
            // nb_instancesToAdd
            this.nb_instancesToAdd.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.nb_instancesToAdd.Location = new System.Drawing.Point(215, 121);
            this.nb_instancesToAdd.Maximum = new decimal(new int[] {
            64,
            0,
            0,
            0});
            this.nb_instancesToAdd.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nb_instancesToAdd.Name = "nb_instancesToAdd";
            this.nb_instancesToAdd.Size = new System.Drawing.Size(42, 23);
            this.nb_instancesToAdd.TabIndex = 176;
            this.nb_instancesToAdd.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // metroLabel13
            this.metroLabel13.AutoSize = true;
            this.metroLabel13.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.metroLabel13.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel13.ForeColor = System.Drawing.Color.DimGray;
            this.metroLabel13.Location = new System.Drawing.Point(11, 91);
            this.metroLabel13.Name = "metroLabel13";
            this.metroLabel13.Size = new System.Drawing.Size(126, 21);
            this.metroLabel13.TabIndex = 173;
            this.metroLabel13.Text = "Sensor Instances";
            // b_addInstance
            this.b_addInstance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_addInstance.ForeColor = System.Drawing.Color.DimGray;
            this.b_addInstance.Location = new System.Drawing.Point(263, 121);
            this.b_addInstance.Name = "b_addInstance";
            this.b_addInstance.Size = new System.Drawing.Size(39, 23);
            this.b_addInstance.TabIndex = 174;
            this.b_addInstance.Text = "Add";
            this.b_addInstance.UseSelectable = true;
            this.b_addInstance.Click += new System.EventHandler(this.b_addInstance_Click);
            // b_inputDeviceClone
            this.b_inputDeviceClone.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_inputDeviceClone.ForeColor = System.Drawing.Color.DimGray;
            this.b_inputDeviceClone.Location = new System.Drawing.Point(215, 203);
            this.b_inputDeviceClone.Name = "b_inputDeviceClone";
            this.b_inputDeviceClone.Size = new System.Drawing.Size(88, 23);
            this.b_inputDeviceClone.TabIndex = 184;
            this.b_inputDeviceClone.Text = "Clone";
            this.b_inputDeviceClone.UseSelectable = true;
            this.b_inputDeviceClone.Click += new System.EventHandler(this.b_inputDeviceClone_Click);
            // metroLabel12
            this.metroLabel12.AutoSize = true;
            this.metroLabel12.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel12.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel12.ForeColor = System.Drawing.Color.Black;
            this.metroLabel12.Location = new System.Drawing.Point(14, 205);
            this.metroLabel12.Name = "metroLabel12";
            this.metroLabel12.Size = new System.Drawing.Size(76, 15);
            this.metroLabel12.TabIndex = 185;
            this.metroLabel12.Text = "Clone Sensor";
            // panel16
            this.panel16.BackColor = System.Drawing.Color.LightGray;
            this.panel16.Location = new System.Drawing.Point(15, 25);
            this.panel16.Name = "panel16";
            this.panel16.Size = new System.Drawing.Size(451, 1);
            this.panel16.TabIndex = 172;
            // panel10
            this.panel10.BackColor = System.Drawing.Color.LightGray;
            this.panel10.Location = new System.Drawing.Point(15, 167);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(451, 1);
            this.panel10.TabIndex = 174;
            // l_inputDeviceSA
            this.l_inputDeviceSA.AutoSize = true;
            this.l_inputDeviceSA.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_inputDeviceSA.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_inputDeviceSA.ForeColor = System.Drawing.Color.Black;
            this.l_inputDeviceSA.Location = new System.Drawing.Point(215, 64);
            this.l_inputDeviceSA.Name = "l_inputDeviceSA";
            this.l_inputDeviceSA.Size = new System.Drawing.Size(12, 15);
            this.l_inputDeviceSA.TabIndex = 166;
            this.l_inputDeviceSA.Text = "-";
            // metroLabel53
            this.metroLabel53.AutoSize = true;
            this.metroLabel53.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.metroLabel53.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel53.ForeColor = System.Drawing.Color.DimGray;
            this.metroLabel53.Location = new System.Drawing.Point(11, 2);
            this.metroLabel53.Name = "metroLabel53";
            this.metroLabel53.Size = new System.Drawing.Size(141, 21);
            this.metroLabel53.TabIndex = 142;
            this.metroLabel53.Text = "Sensor Parameters";
            // metroLabel17
            this.metroLabel17.AutoSize = true;
            this.metroLabel17.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel17.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel17.ForeColor = System.Drawing.Color.Black;
            this.metroLabel17.Location = new System.Drawing.Point(14, 177);
            this.metroLabel17.Name = "metroLabel17";
            this.metroLabel17.Size = new System.Drawing.Size(91, 15);
            this.metroLabel17.TabIndex = 168;
            this.metroLabel17.Text = "Delete Sensor(s)";
            // metroLabel60
            this.metroLabel60.AutoSize = true;
            this.metroLabel60.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel60.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel60.ForeColor = System.Drawing.Color.Black;
            this.metroLabel60.Location = new System.Drawing.Point(14, 63);
            this.metroLabel60.Name = "metroLabel60";
            this.metroLabel60.Size = new System.Drawing.Size(80, 15);
            this.metroLabel60.TabIndex = 124;
            this.metroLabel60.Text = "Short Address";
            // metroLabel61
            this.metroLabel61.AutoSize = true;
            this.metroLabel61.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel61.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel61.ForeColor = System.Drawing.Color.Black;
            this.metroLabel61.Location = new System.Drawing.Point(14, 35);
            this.metroLabel61.Name = "metroLabel61";
            this.metroLabel61.Size = new System.Drawing.Size(77, 15);
            this.metroLabel61.TabIndex = 93;
            this.metroLabel61.Text = "Sensor Name";
            // tb_inputDeviceDescription
            this.tb_inputDeviceDescription.CustomButton.Image = null;
            this.tb_inputDeviceDescription.CustomButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tb_inputDeviceDescription.CustomButton.Location = new System.Drawing.Point(90, 1);
            this.tb_inputDeviceDescription.CustomButton.Name = "";
            this.tb_inputDeviceDescription.CustomButton.Size = new System.Drawing.Size(21, 21);
            this.tb_inputDeviceDescription.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_inputDeviceDescription.CustomButton.TabIndex = 1;
            this.tb_inputDeviceDescription.CustomButton.UseSelectable = true;
            this.tb_inputDeviceDescription.CustomButton.Visible = false;
            this.tb_inputDeviceDescription.ForeColor = System.Drawing.Color.DimGray;
            this.tb_inputDeviceDescription.Lines = new string[0];
            this.tb_inputDeviceDescription.Location = new System.Drawing.Point(215, 34);
            this.tb_inputDeviceDescription.MaxLength = 32;
            this.tb_inputDeviceDescription.Name = "tb_inputDeviceDescription";
            this.tb_inputDeviceDescription.PasswordChar = '\0';
            this.tb_inputDeviceDescription.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_inputDeviceDescription.SelectedText = "";
            this.tb_inputDeviceDescription.SelectionLength = 0;
            this.tb_inputDeviceDescription.SelectionStart = 0;
            this.tb_inputDeviceDescription.ShortcutsEnabled = true;
            this.tb_inputDeviceDescription.Size = new System.Drawing.Size(112, 23);
            this.tb_inputDeviceDescription.Style = MetroFramework.MetroColorStyle.Teal;
            this.tb_inputDeviceDescription.TabIndex = 11;
            this.tb_inputDeviceDescription.UseSelectable = true;
            this.tb_inputDeviceDescription.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_inputDeviceDescription.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_inputDeviceDescription.Validating += new System.ComponentModel.CancelEventHandler(this.tb_inputDeviceDescription_Validating);
            this.tb_inputDeviceDescription.Validated += new System.EventHandler(this.tb_inputDeviceDescription_Validated);
            // b_inputDeviceDelete
            this.b_inputDeviceDelete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_inputDeviceDelete.ForeColor = System.Drawing.Color.DimGray;
            this.b_inputDeviceDelete.Location = new System.Drawing.Point(215, 174);
            this.b_inputDeviceDelete.Name = "b_inputDeviceDelete";
            this.b_inputDeviceDelete.Size = new System.Drawing.Size(87, 23);
            this.b_inputDeviceDelete.TabIndex = 24;
            this.b_inputDeviceDelete.Text = "Delete";
            this.b_inputDeviceDelete.UseSelectable = true;
            this.b_inputDeviceDelete.Click += new System.EventHandler(this.b_inputDeviceDelete_Click);
            // nb_failsafeLevel
            this.nb_failsafeLevel.DecimalPlaces = 2;
            this.nb_failsafeLevel.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.nb_failsafeLevel.Location = new System.Drawing.Point(215, 69);
            this.nb_failsafeLevel.Name = "nb_failsafeLevel";
            this.nb_failsafeLevel.Size = new System.Drawing.Size(72, 23);
            this.nb_failsafeLevel.TabIndex = 182;
            this.nb_failsafeLevel.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nb_failsafeLevel.Validated += new System.EventHandler(this.PortConfigurationChanged);
            // cb_failSignalMode
            this.cb_failSignalMode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_failSignalMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_failSignalMode.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.cb_failSignalMode.FormattingEnabled = true;
            this.cb_failSignalMode.Items.AddRange(new object[] {
            "\"DALI Comm. Error\", \"Ballast/Lamp Failure\"",
            "Only \"DALI Comm. Error\""});
            this.cb_failSignalMode.Location = new System.Drawing.Point(215, 121);
            this.cb_failSignalMode.Name = "cb_failSignalMode";
            this.cb_failSignalMode.Size = new System.Drawing.Size(261, 24);
            this.cb_failSignalMode.TabIndex = 184;
            this.cb_failSignalMode.Validated += new System.EventHandler(this.cb_enableFailsafe_Validated);
            // nb_ecgToAdd
            this.nb_ecgToAdd.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.nb_ecgToAdd.Location = new System.Drawing.Point(215, 32);
            this.nb_ecgToAdd.Maximum = new decimal(new int[] {
            64,
            0,
            0,
            0});
            this.nb_ecgToAdd.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nb_ecgToAdd.Name = "nb_ecgToAdd";
            this.nb_ecgToAdd.Size = new System.Drawing.Size(42, 23);
            this.nb_ecgToAdd.TabIndex = 167;
            this.nb_ecgToAdd.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // nb_sensorsToAdd
            this.nb_sensorsToAdd.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.nb_sensorsToAdd.Location = new System.Drawing.Point(215, 32);
            this.nb_sensorsToAdd.Maximum = new decimal(new int[] {
            64,
            0,
            0,
            0});
            this.nb_sensorsToAdd.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nb_sensorsToAdd.Name = "nb_sensorsToAdd";
            this.nb_sensorsToAdd.Size = new System.Drawing.Size(42, 23);
            this.nb_sensorsToAdd.TabIndex = 167;
            this.nb_sensorsToAdd.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // p_device
            this.p_device.BorderColor = System.Drawing.Color.Transparent;
            this.p_device.Controls.Add(this.tableLayoutPanel1);
            this.p_device.Controls.Add(this.panel3);
            this.p_device.Controls.Add(this.l_shrtAddress);
            this.p_device.Controls.Add(this.label26);
            this.p_device.Controls.Add(this.label14);
            this.p_device.Controls.Add(this.cb_ecgType);
            this.p_device.Controls.Add(this.label21);
            this.p_device.Controls.Add(this.label15);
            this.p_device.Controls.Add(this.tb_ecgName);
            this.p_device.Location = new System.Drawing.Point(3, 1975);
            this.p_device.Name = "p_device";
            this.p_device.Size = new System.Drawing.Size(662, 476);
            this.p_device.TabIndex = 123;
            this.p_device.Visible = false;
            this.p_device.MouseClick += new System.Windows.Forms.MouseEventHandler(this.p_device_MouseClick);
            // tableLayoutPanel1
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 47.31183F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 52.68817F));
            this.tableLayoutPanel1.Controls.Add(this.p_devParams, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel7, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(5, 87);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(651, 392);
            this.tableLayoutPanel1.TabIndex = 185;
            // p_devParams
            this.p_devParams.Controls.Add(this.b_ecgClone);
            this.p_devParams.Controls.Add(this.metroLabel9);
            this.p_devParams.Controls.Add(this.panel12);
            this.p_devParams.Controls.Add(this.label55);
            this.p_devParams.Controls.Add(this.label54);
            this.p_devParams.Controls.Add(this.label53);
            this.p_devParams.Controls.Add(this.label52);
            this.p_devParams.Controls.Add(this.label48);
            this.p_devParams.Controls.Add(this.label51);
            this.p_devParams.Controls.Add(this.label50);
            this.p_devParams.Controls.Add(this.label49);
            this.p_devParams.Controls.Add(this.tb_ecgPhysMinLvl);
            this.p_devParams.Controls.Add(this.label34);
            this.p_devParams.Controls.Add(this.panel4);
            this.p_devParams.Controls.Add(this.cb_failLvlDisabled);
            this.p_devParams.Controls.Add(this.cb_pwrOnDisabled);
            this.p_devParams.Controls.Add(this.b_ecgDelete);
            this.p_devParams.Controls.Add(this.label44);
            this.p_devParams.Controls.Add(this.b_ecgScenes);
            this.p_devParams.Controls.Add(this.label43);
            this.p_devParams.Controls.Add(this.b_ecgGroups);
            this.p_devParams.Controls.Add(this.label27);
            this.p_devParams.Controls.Add(this.cb_ecgFadeTime);
            this.p_devParams.Controls.Add(this.cb_ecgFadeRate);
            this.p_devParams.Controls.Add(this.label5);
            this.p_devParams.Controls.Add(this.label6);
            this.p_devParams.Controls.Add(this.nb_ecgSysFail);
            this.p_devParams.Controls.Add(this.label4);
            this.p_devParams.Controls.Add(this.nb_ecgPowerLevel);
            this.p_devParams.Controls.Add(this.label3);
            this.p_devParams.Controls.Add(this.nb_ecgMaxLevel);
            this.p_devParams.Controls.Add(this.label2);
            this.p_devParams.Controls.Add(this.nb_ecgMinLevel);
            this.p_devParams.Controls.Add(this.label1);
            this.p_devParams.Location = new System.Drawing.Point(3, 3);
            this.p_devParams.Name = "p_devParams";
            this.p_devParams.Size = new System.Drawing.Size(302, 380);
            this.p_devParams.TabIndex = 184;
            // b_ecgClone
            this.b_ecgClone.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_ecgClone.ForeColor = System.Drawing.Color.DimGray;
            this.b_ecgClone.Location = new System.Drawing.Point(132, 344);
            this.b_ecgClone.Name = "b_ecgClone";
            this.b_ecgClone.Size = new System.Drawing.Size(73, 23);
            this.b_ecgClone.TabIndex = 184;
            this.b_ecgClone.Text = "Clone";
            this.b_ecgClone.UseSelectable = true;
            this.b_ecgClone.Click += new System.EventHandler(this.b_ecgClone_Click);
            // metroLabel9
            this.metroLabel9.AutoSize = true;
            this.metroLabel9.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel9.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel9.ForeColor = System.Drawing.Color.Black;
            this.metroLabel9.Location = new System.Drawing.Point(8, 347);
            this.metroLabel9.Name = "metroLabel9";
            this.metroLabel9.Size = new System.Drawing.Size(63, 15);
            this.metroLabel9.TabIndex = 185;
            this.metroLabel9.Text = "Clone ECG";
            // panel12
            this.panel12.BackColor = System.Drawing.Color.LightGray;
            this.panel12.Location = new System.Drawing.Point(11, 308);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(270, 1);
            this.panel12.TabIndex = 174;
            // label55
            this.label55.AutoSize = true;
            this.label55.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label55.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label55.ForeColor = System.Drawing.Color.Black;
            this.label55.Location = new System.Drawing.Point(211, 212);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(34, 15);
            this.label55.TabIndex = 183;
            this.label55.Text = "steps";
            // label54
            this.label54.AutoSize = true;
            this.label54.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label54.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label54.ForeColor = System.Drawing.Color.Black;
            this.label54.Location = new System.Drawing.Point(211, 182);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(12, 15);
            this.label54.TabIndex = 182;
            this.label54.Text = "s";
            // label53
            this.label53.AutoSize = true;
            this.label53.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label53.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label53.ForeColor = System.Drawing.Color.Black;
            this.label53.Location = new System.Drawing.Point(211, 152);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(17, 15);
            this.label53.TabIndex = 181;
            this.label53.Text = "%";
            // label52
            this.label52.AutoSize = true;
            this.label52.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label52.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label52.ForeColor = System.Drawing.Color.Black;
            this.label52.Location = new System.Drawing.Point(211, 123);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(17, 15);
            this.label52.TabIndex = 180;
            this.label52.Text = "%";
            // label48
            this.label48.AutoSize = true;
            this.label48.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label48.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label48.ForeColor = System.Drawing.Color.Black;
            this.label48.Location = new System.Drawing.Point(6, 318);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(78, 15);
            this.label48.TabIndex = 168;
            this.label48.Text = "Delete ECG(s)";
            // label51
            this.label51.AutoSize = true;
            this.label51.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label51.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label51.ForeColor = System.Drawing.Color.Black;
            this.label51.Location = new System.Drawing.Point(211, 94);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(17, 15);
            this.label51.TabIndex = 179;
            this.label51.Text = "%";
            // label50
            this.label50.AutoSize = true;
            this.label50.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label50.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label50.ForeColor = System.Drawing.Color.Black;
            this.label50.Location = new System.Drawing.Point(211, 65);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(17, 15);
            this.label50.TabIndex = 178;
            this.label50.Text = "%";
            // label49
            this.label49.AutoSize = true;
            this.label49.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label49.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label49.ForeColor = System.Drawing.Color.Black;
            this.label49.Location = new System.Drawing.Point(211, 37);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(17, 15);
            this.label49.TabIndex = 177;
            this.label49.Text = "%";
            // tb_ecgPhysMinLvl
            this.tb_ecgPhysMinLvl.CustomButton.Image = null;
            this.tb_ecgPhysMinLvl.CustomButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tb_ecgPhysMinLvl.CustomButton.Location = new System.Drawing.Point(50, 1);
            this.tb_ecgPhysMinLvl.CustomButton.Name = "";
            this.tb_ecgPhysMinLvl.CustomButton.Size = new System.Drawing.Size(21, 21);
            this.tb_ecgPhysMinLvl.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_ecgPhysMinLvl.CustomButton.TabIndex = 1;
            this.tb_ecgPhysMinLvl.CustomButton.UseSelectable = true;
            this.tb_ecgPhysMinLvl.CustomButton.Visible = false;
            this.tb_ecgPhysMinLvl.Enabled = false;
            this.tb_ecgPhysMinLvl.ForeColor = System.Drawing.Color.DimGray;
            this.tb_ecgPhysMinLvl.Lines = new string[0];
            this.tb_ecgPhysMinLvl.Location = new System.Drawing.Point(133, 34);
            this.tb_ecgPhysMinLvl.MaxLength = 16;
            this.tb_ecgPhysMinLvl.Name = "tb_ecgPhysMinLvl";
            this.tb_ecgPhysMinLvl.PasswordChar = '\0';
            this.tb_ecgPhysMinLvl.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_ecgPhysMinLvl.SelectedText = "";
            this.tb_ecgPhysMinLvl.SelectionLength = 0;
            this.tb_ecgPhysMinLvl.SelectionStart = 0;
            this.tb_ecgPhysMinLvl.ShortcutsEnabled = true;
            this.tb_ecgPhysMinLvl.Size = new System.Drawing.Size(72, 23);
            this.tb_ecgPhysMinLvl.Style = MetroFramework.MetroColorStyle.Teal;
            this.tb_ecgPhysMinLvl.TabIndex = 13;
            this.tb_ecgPhysMinLvl.UseSelectable = true;
            this.tb_ecgPhysMinLvl.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_ecgPhysMinLvl.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            // label34
            this.label34.AutoSize = true;
            this.label34.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label34.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label34.ForeColor = System.Drawing.Color.Black;
            this.label34.Location = new System.Drawing.Point(6, 37);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(89, 15);
            this.label34.TabIndex = 175;
            this.label34.Text = "Phys. Min Level";
            // panel4
            this.panel4.BackColor = System.Drawing.Color.LightGray;
            this.panel4.Location = new System.Drawing.Point(11, 27);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(270, 1);
            this.panel4.TabIndex = 173;
            // cb_failLvlDisabled
            this.cb_failLvlDisabled.AutoSize = true;
            this.cb_failLvlDisabled.Location = new System.Drawing.Point(234, 152);
            this.cb_failLvlDisabled.Name = "cb_failLvlDisabled";
            this.cb_failLvlDisabled.Size = new System.Drawing.Size(68, 15);
            this.cb_failLvlDisabled.Style = MetroFramework.MetroColorStyle.Teal;
            this.cb_failLvlDisabled.TabIndex = 19;
            this.cb_failLvlDisabled.Text = "Disabled";
            this.cb_failLvlDisabled.UseSelectable = true;
            this.cb_failLvlDisabled.CheckedChanged += new System.EventHandler(this.cb_failLvlDisabled_CheckedChanged);
            this.cb_failLvlDisabled.Validated += new System.EventHandler(this.EcgControlValidated);
            // cb_pwrOnDisabled
            this.cb_pwrOnDisabled.AutoSize = true;
            this.cb_pwrOnDisabled.Location = new System.Drawing.Point(234, 123);
            this.cb_pwrOnDisabled.Name = "cb_pwrOnDisabled";
            this.cb_pwrOnDisabled.Size = new System.Drawing.Size(68, 15);
            this.cb_pwrOnDisabled.Style = MetroFramework.MetroColorStyle.Teal;
            this.cb_pwrOnDisabled.TabIndex = 17;
            this.cb_pwrOnDisabled.Text = "Disabled";
            this.cb_pwrOnDisabled.UseSelectable = true;
            this.cb_pwrOnDisabled.CheckedChanged += new System.EventHandler(this.cb_pwrOnDisabled_CheckedChanged);
            this.cb_pwrOnDisabled.Validated += new System.EventHandler(this.EcgControlValidated);
            // b_ecgDelete
            this.b_ecgDelete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_ecgDelete.ForeColor = System.Drawing.Color.DimGray;
            this.b_ecgDelete.Location = new System.Drawing.Point(133, 315);
            this.b_ecgDelete.Name = "b_ecgDelete";
            this.b_ecgDelete.Size = new System.Drawing.Size(72, 23);
            this.b_ecgDelete.TabIndex = 24;
            this.b_ecgDelete.Text = "Delete ECG";
            this.b_ecgDelete.UseSelectable = true;
            this.b_ecgDelete.Click += new System.EventHandler(this.b_deleteECG_Click);
            // label44
            this.label44.AutoSize = true;
            this.label44.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label44.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label44.ForeColor = System.Drawing.Color.DimGray;
            this.label44.Location = new System.Drawing.Point(5, 2);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(191, 21);
            this.label44.TabIndex = 165;
            this.label44.Text = "Common ECG Parameters";
            // b_ecgScenes
            this.b_ecgScenes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_ecgScenes.ForeColor = System.Drawing.Color.DimGray;
            this.b_ecgScenes.Location = new System.Drawing.Point(133, 254);
            this.b_ecgScenes.Name = "b_ecgScenes";
            this.b_ecgScenes.Size = new System.Drawing.Size(72, 23);
            this.b_ecgScenes.TabIndex = 23;
            this.b_ecgScenes.Text = "Scenes";
            this.b_ecgScenes.UseSelectable = true;
            this.b_ecgScenes.Click += new System.EventHandler(this.b_ecgScenes_Click);
            // label43
            this.label43.AutoSize = true;
            this.label43.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label43.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label43.ForeColor = System.Drawing.Color.Black;
            this.label43.Location = new System.Drawing.Point(7, 256);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(120, 15);
            this.label43.TabIndex = 163;
            this.label43.Text = "Scenes Configuration";
            // b_ecgGroups
            this.b_ecgGroups.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_ecgGroups.ForeColor = System.Drawing.Color.DimGray;
            this.b_ecgGroups.Location = new System.Drawing.Point(133, 225);
            this.b_ecgGroups.Name = "b_ecgGroups";
            this.b_ecgGroups.Size = new System.Drawing.Size(72, 23);
            this.b_ecgGroups.TabIndex = 22;
            this.b_ecgGroups.Text = "Groups";
            this.b_ecgGroups.UseSelectable = true;
            this.b_ecgGroups.Click += new System.EventHandler(this.b_ecgGroups_Click);
            // label27
            this.label27.AutoSize = true;
            this.label27.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label27.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label27.ForeColor = System.Drawing.Color.Black;
            this.label27.Location = new System.Drawing.Point(6, 227);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(122, 15);
            this.label27.TabIndex = 145;
            this.label27.Text = "Groups Configuration";
            // cb_ecgFadeTime
            this.cb_ecgFadeTime.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_ecgFadeTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_ecgFadeTime.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.cb_ecgFadeTime.FormattingEnabled = true;
            this.cb_ecgFadeTime.Items.AddRange(new object[] {
            "0: Extended",
            "1: 0.7",
            "2: 1.0",
            "3: 1.4",
            "4: 2.0",
            "5: 2.5",
            "6: 3.6",
            "7: 5.1",
            "8: 7.2",
            "9: 10.2",
            "10: 14.4",
            "11: 20.4",
            "12: 28.8",
            "13: 40.7",
            "14: 57.6",
            "15: 81.5"});
            this.cb_ecgFadeTime.Location = new System.Drawing.Point(133, 168);
            this.cb_ecgFadeTime.Name = "cb_ecgFadeTime";
            this.cb_ecgFadeTime.Size = new System.Drawing.Size(72, 24);
            this.cb_ecgFadeTime.TabIndex = 20;
            this.cb_ecgFadeTime.Validated += new System.EventHandler(this.EcgControlValidated);
            // cb_ecgFadeRate
            this.cb_ecgFadeRate.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_ecgFadeRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_ecgFadeRate.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.cb_ecgFadeRate.FormattingEnabled = true;
            this.cb_ecgFadeRate.Items.AddRange(new object[] {
            "1: 358",
            "2: 253",
            "3: 179",
            "4: 127",
            "5: 89.4",
            "6: 63.3",
            "7: 44.7",
            "8: 31.6",
            "9: 22.4",
            "10: 15.8",
            "11: 11.2",
            "12: 7.9",
            "13: 5.6",
            "14: 4.0",
            "15: 2.8"});
            this.cb_ecgFadeRate.Location = new System.Drawing.Point(133, 195);
            this.cb_ecgFadeRate.Name = "cb_ecgFadeRate";
            this.cb_ecgFadeRate.Size = new System.Drawing.Size(72, 24);
            this.cb_ecgFadeRate.TabIndex = 21;
            this.cb_ecgFadeRate.Validated += new System.EventHandler(this.EcgControlValidated);
            // label5
            this.label5.AutoSize = true;
            this.label5.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label5.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(6, 199);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(58, 15);
            this.label5.TabIndex = 135;
            this.label5.Text = "Fade Rate";
            // label6
            this.label6.AutoSize = true;
            this.label6.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label6.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Location = new System.Drawing.Point(6, 171);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(62, 15);
            this.label6.TabIndex = 137;
            this.label6.Text = "Fade Time";
            // nb_ecgSysFail
            this.nb_ecgSysFail.DecimalPlaces = 2;
            this.nb_ecgSysFail.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.nb_ecgSysFail.Location = new System.Drawing.Point(133, 141);
            this.nb_ecgSysFail.Name = "nb_ecgSysFail";
            this.nb_ecgSysFail.Size = new System.Drawing.Size(72, 23);
            this.nb_ecgSysFail.TabIndex = 18;
            this.nb_ecgSysFail.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nb_ecgSysFail.Validated += new System.EventHandler(this.EcgControlValidated);
            // label4
            this.label4.AutoSize = true;
            this.label4.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label4.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(6, 145);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 15);
            this.label4.TabIndex = 133;
            this.label4.Text = "System Fail Level";
            // nb_ecgPowerLevel
            this.nb_ecgPowerLevel.DecimalPlaces = 2;
            this.nb_ecgPowerLevel.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.nb_ecgPowerLevel.Location = new System.Drawing.Point(133, 114);
            this.nb_ecgPowerLevel.Name = "nb_ecgPowerLevel";
            this.nb_ecgPowerLevel.Size = new System.Drawing.Size(72, 23);
            this.nb_ecgPowerLevel.TabIndex = 16;
            this.nb_ecgPowerLevel.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nb_ecgPowerLevel.Validated += new System.EventHandler(this.EcgControlValidated);
            // label3
            this.label3.AutoSize = true;
            this.label3.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label3.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(6, 118);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(89, 15);
            this.label3.TabIndex = 131;
            this.label3.Text = "Power On Level";
            // nb_ecgMaxLevel
            this.nb_ecgMaxLevel.DecimalPlaces = 2;
            this.nb_ecgMaxLevel.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.nb_ecgMaxLevel.Location = new System.Drawing.Point(133, 87);
            this.nb_ecgMaxLevel.Name = "nb_ecgMaxLevel";
            this.nb_ecgMaxLevel.Size = new System.Drawing.Size(72, 23);
            this.nb_ecgMaxLevel.TabIndex = 15;
            this.nb_ecgMaxLevel.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nb_ecgMaxLevel.Validated += new System.EventHandler(this.EcgControlValidated);
            // label2
            this.label2.AutoSize = true;
            this.label2.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label2.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(6, 93);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 15);
            this.label2.TabIndex = 129;
            this.label2.Text = "Max Level";
            // nb_ecgMinLevel
            this.nb_ecgMinLevel.DecimalPlaces = 2;
            this.nb_ecgMinLevel.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.nb_ecgMinLevel.Location = new System.Drawing.Point(133, 63);
            this.nb_ecgMinLevel.Name = "nb_ecgMinLevel";
            this.nb_ecgMinLevel.Size = new System.Drawing.Size(72, 23);
            this.nb_ecgMinLevel.TabIndex = 14;
            this.nb_ecgMinLevel.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nb_ecgMinLevel.Validated += new System.EventHandler(this.EcgControlValidated);
            // label1
            this.label1.AutoSize = true;
            this.label1.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label1.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(6, 65);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 15);
            this.label1.TabIndex = 127;
            this.label1.Text = "Min Level";
            // flowLayoutPanel7
            this.flowLayoutPanel7.AutoScroll = true;
            this.flowLayoutPanel7.Controls.Add(this.p_ledModules);
            this.flowLayoutPanel7.Controls.Add(this.p_fluorescent);
            this.flowLayoutPanel7.Controls.Add(this.p_emergLights);
            this.flowLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel7.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel7.Location = new System.Drawing.Point(311, 3);
            this.flowLayoutPanel7.Name = "flowLayoutPanel7";
            this.flowLayoutPanel7.Size = new System.Drawing.Size(337, 386);
            this.flowLayoutPanel7.TabIndex = 185;
            this.flowLayoutPanel7.WrapContents = false;
            // p_ledModules
            this.p_ledModules.BorderColor = System.Drawing.Color.Transparent;
            this.p_ledModules.Controls.Add(this.metroLabel35);
            this.p_ledModules.Controls.Add(this.cb_ecgFastFadeTRange);
            this.p_ledModules.Controls.Add(this.label56);
            this.p_ledModules.Controls.Add(this.tb_ecgMinFastFadeTime);
            this.p_ledModules.Controls.Add(this.label46);
            this.p_ledModules.Controls.Add(this.panel6);
            this.p_ledModules.Controls.Add(this.cb_ecgDimmingCurve);
            this.p_ledModules.Controls.Add(this.label23);
            this.p_ledModules.Controls.Add(this.label9);
            this.p_ledModules.Controls.Add(this.label20);
            this.p_ledModules.Location = new System.Drawing.Point(3, 3);
            this.p_ledModules.Name = "p_ledModules";
            this.p_ledModules.Size = new System.Drawing.Size(311, 125);
            this.p_ledModules.TabIndex = 25;
            this.p_ledModules.Visible = false;
            // metroLabel35
            this.metroLabel35.AutoSize = true;
            this.metroLabel35.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel35.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel35.ForeColor = System.Drawing.Color.Black;
            this.metroLabel35.Location = new System.Drawing.Point(226, 63);
            this.metroLabel35.Name = "metroLabel35";
            this.metroLabel35.Size = new System.Drawing.Size(23, 15);
            this.metroLabel35.TabIndex = 186;
            this.metroLabel35.Text = "ms";
            // cb_ecgFastFadeTRange
            this.cb_ecgFastFadeTRange.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_ecgFastFadeTRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_ecgFastFadeTRange.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.cb_ecgFastFadeTRange.FormattingEnabled = true;
            this.cb_ecgFastFadeTRange.Items.AddRange(new object[] {
            "0: < 25",
            "1: 25",
            "2: 50",
            "3: 75",
            "4: 100",
            "5: 125",
            "6: 150",
            "7: 175",
            "8: 200",
            "9: 225",
            "10: 225",
            "11: 250",
            "12: 275",
            "13: 300",
            "14: 350",
            "15: 375",
            "16: 400",
            "17: 425",
            "18: 450",
            "19: 475",
            "20: 500",
            "21: 525",
            "22: 550",
            "23: 575",
            "24: 600",
            "25: 625",
            "26: 650",
            "27: 675"});
            this.cb_ecgFastFadeTRange.Location = new System.Drawing.Point(148, 61);
            this.cb_ecgFastFadeTRange.Name = "cb_ecgFastFadeTRange";
            this.cb_ecgFastFadeTRange.Size = new System.Drawing.Size(72, 24);
            this.cb_ecgFastFadeTRange.TabIndex = 185;
            this.cb_ecgFastFadeTRange.Validated += new System.EventHandler(this.EcgControlValidated);
            // label56
            this.label56.AutoSize = true;
            this.label56.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label56.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label56.ForeColor = System.Drawing.Color.Black;
            this.label56.Location = new System.Drawing.Point(226, 92);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(23, 15);
            this.label56.TabIndex = 184;
            this.label56.Text = "ms";
            // tb_ecgMinFastFadeTime
            this.tb_ecgMinFastFadeTime.CustomButton.Image = null;
            this.tb_ecgMinFastFadeTime.CustomButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tb_ecgMinFastFadeTime.CustomButton.Location = new System.Drawing.Point(50, 1);
            this.tb_ecgMinFastFadeTime.CustomButton.Name = "";
            this.tb_ecgMinFastFadeTime.CustomButton.Size = new System.Drawing.Size(21, 21);
            this.tb_ecgMinFastFadeTime.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_ecgMinFastFadeTime.CustomButton.TabIndex = 1;
            this.tb_ecgMinFastFadeTime.CustomButton.UseSelectable = true;
            this.tb_ecgMinFastFadeTime.CustomButton.Visible = false;
            this.tb_ecgMinFastFadeTime.Enabled = false;
            this.tb_ecgMinFastFadeTime.ForeColor = System.Drawing.Color.DimGray;
            this.tb_ecgMinFastFadeTime.Lines = new string[0];
            this.tb_ecgMinFastFadeTime.Location = new System.Drawing.Point(148, 90);
            this.tb_ecgMinFastFadeTime.MaxLength = 16;
            this.tb_ecgMinFastFadeTime.Name = "tb_ecgMinFastFadeTime";
            this.tb_ecgMinFastFadeTime.PasswordChar = '\0';
            this.tb_ecgMinFastFadeTime.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_ecgMinFastFadeTime.SelectedText = "";
            this.tb_ecgMinFastFadeTime.SelectionLength = 0;
            this.tb_ecgMinFastFadeTime.SelectionStart = 0;
            this.tb_ecgMinFastFadeTime.ShortcutsEnabled = true;
            this.tb_ecgMinFastFadeTime.Size = new System.Drawing.Size(72, 23);
            this.tb_ecgMinFastFadeTime.Style = MetroFramework.MetroColorStyle.Teal;
            this.tb_ecgMinFastFadeTime.TabIndex = 42;
            this.tb_ecgMinFastFadeTime.UseSelectable = true;
            this.tb_ecgMinFastFadeTime.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_ecgMinFastFadeTime.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            // label46
            this.label46.AutoSize = true;
            this.label46.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label46.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label46.ForeColor = System.Drawing.Color.Black;
            this.label46.Location = new System.Drawing.Point(0, 92);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(110, 15);
            this.label46.TabIndex = 177;
            this.label46.Text = "Min Fast Fade Time";
            // panel6
            this.panel6.BackColor = System.Drawing.Color.LightGray;
            this.panel6.Location = new System.Drawing.Point(4, 25);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(280, 1);
            this.panel6.TabIndex = 174;
            // cb_ecgDimmingCurve
            this.cb_ecgDimmingCurve.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_ecgDimmingCurve.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_ecgDimmingCurve.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.cb_ecgDimmingCurve.FormattingEnabled = true;
            this.cb_ecgDimmingCurve.Items.AddRange(new object[] {
            "Logarithmic",
            "Linear"});
            this.cb_ecgDimmingCurve.Location = new System.Drawing.Point(148, 31);
            this.cb_ecgDimmingCurve.Name = "cb_ecgDimmingCurve";
            this.cb_ecgDimmingCurve.Size = new System.Drawing.Size(136, 24);
            this.cb_ecgDimmingCurve.TabIndex = 40;
            this.cb_ecgDimmingCurve.Validated += new System.EventHandler(this.EcgControlValidated);
            // label23
            this.label23.AutoSize = true;
            this.label23.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label23.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label23.ForeColor = System.Drawing.Color.DimGray;
            this.label23.Location = new System.Drawing.Point(0, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(101, 21);
            this.label23.TabIndex = 141;
            this.label23.Text = "LED Modules";
            // label9
            this.label9.AutoSize = true;
            this.label9.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label9.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label9.ForeColor = System.Drawing.Color.Black;
        }

        #endregion
    }
}
