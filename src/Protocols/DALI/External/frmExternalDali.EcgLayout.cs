/*
 * Lays out the fluorescent, emergency-lamp and identification controls and wires their validation
 * handlers, then ends initialization and resumes layout for every container.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FileDlgExtenders;
using QuameTix.Protocols.DALI;
using System.ComponentModel;
using MetroFramework;
using MetroFramework.Controls;

namespace QuameTix.Protocols.DALI.External
{
    public partial class frmExternalDali : Form
    {
        #region InitializeComponent

        /// <summary>
        /// Decimal arrays with 65536 in the last slot have scale 1, so the prolong-time maximum
        /// 1275 is 127.5 and its step is 0.5.
        /// </summary>
        private void InitializeComponentPart4()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExternalDali));
            this.label9.Location = new System.Drawing.Point(0, 63);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(122, 15);
            this.label9.TabIndex = 139;
            this.label9.Text = "Fast Fade Time Range";
            // label20
            this.label20.AutoSize = true;
            this.label20.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label20.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label20.ForeColor = System.Drawing.Color.Black;
            this.label20.Location = new System.Drawing.Point(0, 34);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(91, 15);
            this.label20.TabIndex = 137;
            this.label20.Text = "Dimming Curve";
            // p_fluorescent
            this.p_fluorescent.BorderColor = System.Drawing.Color.Transparent;
            this.p_fluorescent.Controls.Add(this.panel8);
            this.p_fluorescent.Controls.Add(this.label25);
            this.p_fluorescent.Controls.Add(this.rb_autoBurnInOFF);
            this.p_fluorescent.Controls.Add(this.rb_autoBurnInON);
            this.p_fluorescent.Controls.Add(this.label8);
            this.p_fluorescent.Controls.Add(this.nb_ecgBurnTime);
            this.p_fluorescent.Controls.Add(this.label7);
            this.p_fluorescent.Location = new System.Drawing.Point(3, 134);
            this.p_fluorescent.Name = "p_fluorescent";
            this.p_fluorescent.Size = new System.Drawing.Size(238, 82);
            this.p_fluorescent.TabIndex = 27;
            this.p_fluorescent.Visible = false;
            // panel8
            this.panel8.BackColor = System.Drawing.Color.LightGray;
            this.panel8.Location = new System.Drawing.Point(4, 25);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(280, 1);
            this.panel8.TabIndex = 176;
            // label25
            this.label25.AutoSize = true;
            this.label25.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label25.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label25.ForeColor = System.Drawing.Color.DimGray;
            this.label25.Location = new System.Drawing.Point(0, 0);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(90, 21);
            this.label25.TabIndex = 142;
            this.label25.Text = "Fluorescent";
            // rb_autoBurnInOFF
            this.rb_autoBurnInOFF.AutoSize = true;
            this.rb_autoBurnInOFF.ForeColor = System.Drawing.Color.Black;
            this.rb_autoBurnInOFF.Location = new System.Drawing.Point(193, 61);
            this.rb_autoBurnInOFF.Name = "rb_autoBurnInOFF";
            this.rb_autoBurnInOFF.Size = new System.Drawing.Size(40, 15);
            this.rb_autoBurnInOFF.TabIndex = 141;
            this.rb_autoBurnInOFF.Text = "Off";
            this.rb_autoBurnInOFF.UseSelectable = true;
            this.rb_autoBurnInOFF.Validated += new System.EventHandler(this.EcgControlValidated);
            // rb_autoBurnInON
            this.rb_autoBurnInON.AutoSize = true;
            this.rb_autoBurnInON.ForeColor = System.Drawing.Color.Black;
            this.rb_autoBurnInON.Location = new System.Drawing.Point(148, 61);
            this.rb_autoBurnInON.Name = "rb_autoBurnInON";
            this.rb_autoBurnInON.Size = new System.Drawing.Size(39, 15);
            this.rb_autoBurnInON.TabIndex = 140;
            this.rb_autoBurnInON.Text = "On";
            this.rb_autoBurnInON.UseSelectable = true;
            this.rb_autoBurnInON.Validated += new System.EventHandler(this.EcgControlValidated);
            // label8
            this.label8.AutoSize = true;
            this.label8.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label8.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Location = new System.Drawing.Point(0, 61);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(105, 15);
            this.label8.TabIndex = 139;
            this.label8.Text = "Auto Burn-in-time";
            // nb_ecgBurnTime
            this.nb_ecgBurnTime.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.nb_ecgBurnTime.Location = new System.Drawing.Point(148, 32);
            this.nb_ecgBurnTime.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nb_ecgBurnTime.Name = "nb_ecgBurnTime";
            this.nb_ecgBurnTime.Size = new System.Drawing.Size(72, 23);
            this.nb_ecgBurnTime.TabIndex = 136;
            this.nb_ecgBurnTime.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nb_ecgBurnTime.Validated += new System.EventHandler(this.EcgControlValidated);
            // label7
            this.label7.AutoSize = true;
            this.label7.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label7.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(0, 34);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(76, 15);
            this.label7.TabIndex = 137;
            this.label7.Text = "Burn-in-time";
            // p_emergLights
            this.p_emergLights.BorderColor = System.Drawing.Color.Transparent;
            this.p_emergLights.Controls.Add(this.label63);
            this.p_emergLights.Controls.Add(this.label62);
            this.p_emergLights.Controls.Add(this.label61);
            this.p_emergLights.Controls.Add(this.label58);
            this.p_emergLights.Controls.Add(this.label57);
            this.p_emergLights.Controls.Add(this.label45);
            this.p_emergLights.Controls.Add(this.label40);
            this.p_emergLights.Controls.Add(this.tb_ecgMaxEmgLvl);
            this.p_emergLights.Controls.Add(this.tb_ecgMinEmgLvl);
            this.p_emergLights.Controls.Add(this.panel7);
            this.p_emergLights.Controls.Add(this.p_emgTest);
            this.p_emergLights.Controls.Add(this.rb_emgLevelNo);
            this.p_emergLights.Controls.Add(this.rb_emgLevelYes);
            this.p_emergLights.Controls.Add(this.label30);
            this.p_emergLights.Controls.Add(this.label24);
            this.p_emergLights.Controls.Add(this.nb_ecgEmergLevel);
            this.p_emergLights.Controls.Add(this.nb_ecgTestExecutionTout);
            this.p_emergLights.Controls.Add(this.label19);
            this.p_emergLights.Controls.Add(this.label17);
            this.p_emergLights.Controls.Add(this.nb_ecgProlongTime);
            this.p_emergLights.Controls.Add(this.label10);
            this.p_emergLights.Location = new System.Drawing.Point(3, 222);
            this.p_emergLights.Name = "p_emergLights";
            this.p_emergLights.Size = new System.Drawing.Size(311, 304);
            this.p_emergLights.TabIndex = 26;
            this.p_emergLights.Visible = false;
            // label63
            this.label63.AutoSize = true;
            this.label63.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label63.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label63.ForeColor = System.Drawing.Color.Black;
            this.label63.Location = new System.Drawing.Point(226, 266);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(17, 15);
            this.label63.TabIndex = 189;
            this.label63.Text = "%";
            // label62
            this.label62.AutoSize = true;
            this.label62.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label62.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label62.ForeColor = System.Drawing.Color.Black;
            this.label62.Location = new System.Drawing.Point(226, 237);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(17, 15);
            this.label62.TabIndex = 188;
            this.label62.Text = "%";
            // label61
            this.label61.AutoSize = true;
            this.label61.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label61.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label61.ForeColor = System.Drawing.Color.Black;
            this.label61.Location = new System.Drawing.Point(226, 208);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(17, 15);
            this.label61.TabIndex = 187;
            this.label61.Text = "%";
            // label58
            this.label58.AutoSize = true;
            this.label58.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label58.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label58.ForeColor = System.Drawing.Color.Black;
            this.label58.Location = new System.Drawing.Point(226, 63);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(14, 15);
            this.label58.TabIndex = 186;
            this.label58.Text = "d";
            // label57
            this.label57.AutoSize = true;
            this.label57.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label57.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label57.ForeColor = System.Drawing.Color.Black;
            this.label57.Location = new System.Drawing.Point(226, 34);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(28, 15);
            this.label57.TabIndex = 185;
            this.label57.Text = "min";
            // label45
            this.label45.AutoSize = true;
            this.label45.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label45.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label45.ForeColor = System.Drawing.Color.Black;
            this.label45.Location = new System.Drawing.Point(0, 237);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(121, 15);
            this.label45.TabIndex = 180;
            this.label45.Text = "Emergency Max Level";
            // label40
            this.label40.AutoSize = true;
            this.label40.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label40.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label40.ForeColor = System.Drawing.Color.Black;
            this.label40.Location = new System.Drawing.Point(0, 208);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(120, 15);
            this.label40.TabIndex = 179;
            this.label40.Text = "Emergency Min Level";
            // tb_ecgMaxEmgLvl
            this.tb_ecgMaxEmgLvl.CustomButton.Image = null;
            this.tb_ecgMaxEmgLvl.CustomButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tb_ecgMaxEmgLvl.CustomButton.Location = new System.Drawing.Point(50, 1);
            this.tb_ecgMaxEmgLvl.CustomButton.Name = "";
            this.tb_ecgMaxEmgLvl.CustomButton.Size = new System.Drawing.Size(21, 21);
            this.tb_ecgMaxEmgLvl.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_ecgMaxEmgLvl.CustomButton.TabIndex = 1;
            this.tb_ecgMaxEmgLvl.CustomButton.UseSelectable = true;
            this.tb_ecgMaxEmgLvl.CustomButton.Visible = false;
            this.tb_ecgMaxEmgLvl.Enabled = false;
            this.tb_ecgMaxEmgLvl.ForeColor = System.Drawing.Color.DimGray;
            this.tb_ecgMaxEmgLvl.Lines = new string[0];
            this.tb_ecgMaxEmgLvl.Location = new System.Drawing.Point(148, 235);
            this.tb_ecgMaxEmgLvl.MaxLength = 16;
            this.tb_ecgMaxEmgLvl.Name = "tb_ecgMaxEmgLvl";
            this.tb_ecgMaxEmgLvl.PasswordChar = '\0';
            this.tb_ecgMaxEmgLvl.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_ecgMaxEmgLvl.SelectedText = "";
            this.tb_ecgMaxEmgLvl.SelectionLength = 0;
            this.tb_ecgMaxEmgLvl.SelectionStart = 0;
            this.tb_ecgMaxEmgLvl.ShortcutsEnabled = true;
            this.tb_ecgMaxEmgLvl.Size = new System.Drawing.Size(72, 23);
            this.tb_ecgMaxEmgLvl.Style = MetroFramework.MetroColorStyle.Teal;
            this.tb_ecgMaxEmgLvl.TabIndex = 178;
            this.tb_ecgMaxEmgLvl.UseSelectable = true;
            this.tb_ecgMaxEmgLvl.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_ecgMaxEmgLvl.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            // tb_ecgMinEmgLvl
            this.tb_ecgMinEmgLvl.CustomButton.Image = null;
            this.tb_ecgMinEmgLvl.CustomButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tb_ecgMinEmgLvl.CustomButton.Location = new System.Drawing.Point(50, 1);
            this.tb_ecgMinEmgLvl.CustomButton.Name = "";
            this.tb_ecgMinEmgLvl.CustomButton.Size = new System.Drawing.Size(21, 21);
            this.tb_ecgMinEmgLvl.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_ecgMinEmgLvl.CustomButton.TabIndex = 1;
            this.tb_ecgMinEmgLvl.CustomButton.UseSelectable = true;
            this.tb_ecgMinEmgLvl.CustomButton.Visible = false;
            this.tb_ecgMinEmgLvl.Enabled = false;
            this.tb_ecgMinEmgLvl.ForeColor = System.Drawing.Color.DimGray;
            this.tb_ecgMinEmgLvl.Lines = new string[0];
            this.tb_ecgMinEmgLvl.Location = new System.Drawing.Point(148, 206);
            this.tb_ecgMinEmgLvl.MaxLength = 16;
            this.tb_ecgMinEmgLvl.Name = "tb_ecgMinEmgLvl";
            this.tb_ecgMinEmgLvl.PasswordChar = '\0';
            this.tb_ecgMinEmgLvl.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_ecgMinEmgLvl.SelectedText = "";
            this.tb_ecgMinEmgLvl.SelectionLength = 0;
            this.tb_ecgMinEmgLvl.SelectionStart = 0;
            this.tb_ecgMinEmgLvl.ShortcutsEnabled = true;
            this.tb_ecgMinEmgLvl.Size = new System.Drawing.Size(72, 23);
            this.tb_ecgMinEmgLvl.Style = MetroFramework.MetroColorStyle.Teal;
            this.tb_ecgMinEmgLvl.TabIndex = 177;
            this.tb_ecgMinEmgLvl.UseSelectable = true;
            this.tb_ecgMinEmgLvl.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_ecgMinEmgLvl.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            // panel7
            this.panel7.BackColor = System.Drawing.Color.LightGray;
            this.panel7.Location = new System.Drawing.Point(4, 25);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(280, 1);
            this.panel7.TabIndex = 175;
            // p_emgTest
            this.p_emgTest.Controls.Add(this.label60);
            this.p_emgTest.Controls.Add(this.label59);
            this.p_emgTest.Controls.Add(this.rb_ecgAutoTestDisabled);
            this.p_emgTest.Controls.Add(this.rb_ecgAutoTestEnabled);
            this.p_emgTest.Controls.Add(this.label18);
            this.p_emgTest.Controls.Add(this.nb_ecgFunctionTest);
            this.p_emgTest.Controls.Add(this.label13);
            this.p_emgTest.Controls.Add(this.nb_ecgDurationTest);
            this.p_emgTest.Controls.Add(this.label12);
            this.p_emgTest.Location = new System.Drawing.Point(0, 92);
            this.p_emgTest.Name = "p_emgTest";
            this.p_emgTest.Size = new System.Drawing.Size(265, 84);
            this.p_emgTest.TabIndex = 156;
            // label60
            this.label60.AutoSize = true;
            this.label60.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label60.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label60.ForeColor = System.Drawing.Color.Black;
            this.label60.Location = new System.Drawing.Point(226, 58);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(14, 15);
            this.label60.TabIndex = 188;
            this.label60.Text = "d";
            // label59
            this.label59.AutoSize = true;
            this.label59.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label59.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label59.ForeColor = System.Drawing.Color.Black;
            this.label59.Location = new System.Drawing.Point(226, 29);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(34, 15);
            this.label59.TabIndex = 187;
            this.label59.Text = "week";
            // rb_ecgAutoTestDisabled
            this.rb_ecgAutoTestDisabled.AutoSize = true;
            this.rb_ecgAutoTestDisabled.ForeColor = System.Drawing.Color.Black;
            this.rb_ecgAutoTestDisabled.Location = new System.Drawing.Point(195, 1);
            this.rb_ecgAutoTestDisabled.Name = "rb_ecgAutoTestDisabled";
            this.rb_ecgAutoTestDisabled.Size = new System.Drawing.Size(39, 15);
            this.rb_ecgAutoTestDisabled.TabIndex = 143;
            this.rb_ecgAutoTestDisabled.Text = "No";
            this.rb_ecgAutoTestDisabled.UseSelectable = true;
            this.rb_ecgAutoTestDisabled.Validated += new System.EventHandler(this.EcgControlValidated);
            // rb_ecgAutoTestEnabled
            this.rb_ecgAutoTestEnabled.AutoSize = true;
            this.rb_ecgAutoTestEnabled.ForeColor = System.Drawing.Color.Black;
            this.rb_ecgAutoTestEnabled.Location = new System.Drawing.Point(148, 1);
            this.rb_ecgAutoTestEnabled.Name = "rb_ecgAutoTestEnabled";
            this.rb_ecgAutoTestEnabled.Size = new System.Drawing.Size(41, 15);
            this.rb_ecgAutoTestEnabled.TabIndex = 142;
            this.rb_ecgAutoTestEnabled.Text = "Yes";
            this.rb_ecgAutoTestEnabled.UseSelectable = true;
            this.rb_ecgAutoTestEnabled.CheckedChanged += new System.EventHandler(this.rb_ecgAutoTestEnabled_CheckedChanged);
            this.rb_ecgAutoTestEnabled.Validated += new System.EventHandler(this.EcgControlValidated);
            // label18
            this.label18.AutoSize = true;
            this.label18.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label18.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label18.ForeColor = System.Drawing.Color.Black;
            this.label18.Location = new System.Drawing.Point(0, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(109, 15);
            this.label18.TabIndex = 149;
            this.label18.Text = "Auto Test Available";
            // nb_ecgFunctionTest
            this.nb_ecgFunctionTest.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.nb_ecgFunctionTest.Location = new System.Drawing.Point(148, 56);
            this.nb_ecgFunctionTest.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nb_ecgFunctionTest.Name = "nb_ecgFunctionTest";
            this.nb_ecgFunctionTest.Size = new System.Drawing.Size(72, 23);
            this.nb_ecgFunctionTest.TabIndex = 144;
            this.nb_ecgFunctionTest.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nb_ecgFunctionTest.Validated += new System.EventHandler(this.EcgControlValidated);
            // label13
            this.label13.AutoSize = true;
            this.label13.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label13.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Location = new System.Drawing.Point(0, 58);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(121, 15);
            this.label13.TabIndex = 145;
            this.label13.Text = "Function Test Interval";
            // nb_ecgDurationTest
            this.nb_ecgDurationTest.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.nb_ecgDurationTest.Location = new System.Drawing.Point(148, 27);
            this.nb_ecgDurationTest.Maximum = new decimal(new int[] {
            97,
            0,
            0,
            0});
            this.nb_ecgDurationTest.Name = "nb_ecgDurationTest";
            this.nb_ecgDurationTest.Size = new System.Drawing.Size(72, 23);
            this.nb_ecgDurationTest.TabIndex = 142;
            this.nb_ecgDurationTest.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nb_ecgDurationTest.Validated += new System.EventHandler(this.EcgControlValidated);
            // label12
            this.label12.AutoSize = true;
            this.label12.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label12.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Location = new System.Drawing.Point(0, 29);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(120, 15);
            this.label12.TabIndex = 143;
            this.label12.Text = "Duration Test Interval";
            // rb_emgLevelNo
            this.rb_emgLevelNo.AutoSize = true;
            this.rb_emgLevelNo.ForeColor = System.Drawing.Color.Black;
            this.rb_emgLevelNo.Location = new System.Drawing.Point(195, 180);
            this.rb_emgLevelNo.Name = "rb_emgLevelNo";
            this.rb_emgLevelNo.Size = new System.Drawing.Size(39, 15);
            this.rb_emgLevelNo.TabIndex = 154;
            this.rb_emgLevelNo.Text = "No";
            this.rb_emgLevelNo.UseSelectable = true;
            // rb_emgLevelYes
            this.rb_emgLevelYes.AutoSize = true;
            this.rb_emgLevelYes.ForeColor = System.Drawing.Color.Black;
            this.rb_emgLevelYes.Location = new System.Drawing.Point(148, 180);
            this.rb_emgLevelYes.Name = "rb_emgLevelYes";
            this.rb_emgLevelYes.Size = new System.Drawing.Size(41, 15);
            this.rb_emgLevelYes.TabIndex = 153;
            this.rb_emgLevelYes.Text = "Yes";
            this.rb_emgLevelYes.UseSelectable = true;
            this.rb_emgLevelYes.CheckedChanged += new System.EventHandler(this.rb_emgLevelYes_CheckedChanged);
            // label30
            this.label30.AutoSize = true;
            this.label30.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label30.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label30.ForeColor = System.Drawing.Color.Black;
            this.label30.Location = new System.Drawing.Point(0, 179);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(112, 15);
            this.label30.TabIndex = 155;
            this.label30.Text = "Emg Level Available";
            // label24
            this.label24.AutoSize = true;
            this.label24.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label24.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label24.ForeColor = System.Drawing.Color.DimGray;
            this.label24.Location = new System.Drawing.Point(0, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(130, 21);
            this.label24.TabIndex = 152;
            this.label24.Text = "Emergency Lamp";
            // nb_ecgEmergLevel
            this.nb_ecgEmergLevel.DecimalPlaces = 2;
            this.nb_ecgEmergLevel.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.nb_ecgEmergLevel.Location = new System.Drawing.Point(148, 264);
            this.nb_ecgEmergLevel.Name = "nb_ecgEmergLevel";
            this.nb_ecgEmergLevel.Size = new System.Drawing.Size(72, 23);
            this.nb_ecgEmergLevel.TabIndex = 150;
            this.nb_ecgEmergLevel.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nb_ecgEmergLevel.Validated += new System.EventHandler(this.EcgControlValidated);
            // nb_ecgTestExecutionTout
            this.nb_ecgTestExecutionTout.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.nb_ecgTestExecutionTout.Location = new System.Drawing.Point(148, 61);
            this.nb_ecgTestExecutionTout.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nb_ecgTestExecutionTout.Name = "nb_ecgTestExecutionTout";
            this.nb_ecgTestExecutionTout.Size = new System.Drawing.Size(72, 23);
            this.nb_ecgTestExecutionTout.TabIndex = 44;
            this.nb_ecgTestExecutionTout.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nb_ecgTestExecutionTout.Validated += new System.EventHandler(this.EcgControlValidated);
            // label19
            this.label19.AutoSize = true;
            this.label19.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label19.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label19.ForeColor = System.Drawing.Color.Black;
            this.label19.Location = new System.Drawing.Point(0, 266);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(96, 15);
            this.label19.TabIndex = 151;
            this.label19.Text = "Emergency Level";
            // label17
            this.label17.AutoSize = true;
            this.label17.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label17.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label17.ForeColor = System.Drawing.Color.Black;
            this.label17.Location = new System.Drawing.Point(0, 63);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(131, 15);
            this.label17.TabIndex = 147;
            this.label17.Text = "Test Execution Timeout";
            // nb_ecgProlongTime
            this.nb_ecgProlongTime.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.nb_ecgProlongTime.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.nb_ecgProlongTime.Location = new System.Drawing.Point(148, 32);
            this.nb_ecgProlongTime.Maximum = new decimal(new int[] {
            1275,
            0,
            0,
            65536});
            this.nb_ecgProlongTime.Name = "nb_ecgProlongTime";
            this.nb_ecgProlongTime.Size = new System.Drawing.Size(72, 23);
            this.nb_ecgProlongTime.TabIndex = 43;
            this.nb_ecgProlongTime.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nb_ecgProlongTime.Validated += new System.EventHandler(this.EcgControlValidated);
            // label10
            this.label10.AutoSize = true;
            this.label10.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label10.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Location = new System.Drawing.Point(0, 34);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(79, 15);
            this.label10.TabIndex = 137;
            this.label10.Text = "Prolong Time";
            // panel3
            this.panel3.BackColor = System.Drawing.Color.LightGray;
            this.panel3.Location = new System.Drawing.Point(15, 25);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(589, 1);
            this.panel3.TabIndex = 172;
            // l_shrtAddress
            this.l_shrtAddress.AutoSize = true;
            this.l_shrtAddress.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_shrtAddress.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_shrtAddress.ForeColor = System.Drawing.Color.Black;
            this.l_shrtAddress.Location = new System.Drawing.Point(138, 63);
            this.l_shrtAddress.Name = "l_shrtAddress";
            this.l_shrtAddress.Size = new System.Drawing.Size(12, 15);
            this.l_shrtAddress.TabIndex = 166;
            this.l_shrtAddress.Text = "-";
            // label26
            this.label26.AutoSize = true;
            this.label26.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label26.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label26.ForeColor = System.Drawing.Color.DimGray;
            this.label26.Location = new System.Drawing.Point(11, 2);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(133, 21);
            this.label26.TabIndex = 142;
            this.label26.Text = "ECG Identification";
            // label14
            this.label14.AutoSize = true;
            this.label14.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label14.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label14.ForeColor = System.Drawing.Color.Black;
            this.label14.Location = new System.Drawing.Point(320, 36);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(71, 15);
            this.label14.TabIndex = 139;
            this.label14.Text = "Device Type";
            // cb_ecgType
            this.cb_ecgType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_ecgType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_ecgType.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.cb_ecgType.FormattingEnabled = true;
            this.cb_ecgType.Items.AddRange(new object[] {
            "0: Fluorescent Light",
            "1: Emergency Lights",
            "6: LED Modules",
            "Other"});
            this.cb_ecgType.Location = new System.Drawing.Point(468, 32);
            this.cb_ecgType.Name = "cb_ecgType";
            this.cb_ecgType.Size = new System.Drawing.Size(136, 24);
            this.cb_ecgType.TabIndex = 12;
            this.cb_ecgType.SelectedIndexChanged += new System.EventHandler(this.cb_ecgType_SelectedIndexChanged);
            this.cb_ecgType.Validated += new System.EventHandler(this.cb_ecgType_Validated);
            // label21
            this.label21.AutoSize = true;
            this.label21.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label21.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label21.ForeColor = System.Drawing.Color.Black;
            this.label21.Location = new System.Drawing.Point(14, 63);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(80, 15);
            this.label21.TabIndex = 124;
            this.label21.Text = "Short Address";
            // label15
            this.label15.AutoSize = true;
            this.label15.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label15.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label15.ForeColor = System.Drawing.Color.Black;
            this.label15.Location = new System.Drawing.Point(14, 36);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(64, 15);
            this.label15.TabIndex = 93;
            this.label15.Text = "ECG Name";
            // tb_ecgName
            this.tb_ecgName.CustomButton.Image = null;
            this.tb_ecgName.CustomButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tb_ecgName.CustomButton.Location = new System.Drawing.Point(90, 1);
            this.tb_ecgName.CustomButton.Name = "";
            this.tb_ecgName.CustomButton.Size = new System.Drawing.Size(21, 21);
            this.tb_ecgName.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_ecgName.CustomButton.TabIndex = 1;
            this.tb_ecgName.CustomButton.UseSelectable = true;
            this.tb_ecgName.CustomButton.Visible = false;
            this.tb_ecgName.ForeColor = System.Drawing.Color.DimGray;
            this.tb_ecgName.Lines = new string[0];
            this.tb_ecgName.Location = new System.Drawing.Point(141, 32);
            this.tb_ecgName.MaxLength = 16;
            this.tb_ecgName.Name = "tb_ecgName";
            this.tb_ecgName.PasswordChar = '\0';
            this.tb_ecgName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_ecgName.SelectedText = "";
            this.tb_ecgName.SelectionLength = 0;
            this.tb_ecgName.SelectionStart = 0;
            this.tb_ecgName.ShortcutsEnabled = true;
            this.tb_ecgName.Size = new System.Drawing.Size(112, 23);
            this.tb_ecgName.Style = MetroFramework.MetroColorStyle.Teal;
            this.tb_ecgName.TabIndex = 11;
            this.tb_ecgName.UseSelectable = true;
            this.tb_ecgName.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_ecgName.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_ecgName.Validating += new System.ComponentModel.CancelEventHandler(this.tb_ecgName_Validating);
            this.tb_ecgName.Validated += new System.EventHandler(this.tb_ecgName_Validated);
            // frmExternalDali
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1022, 814);
            this.Controls.Add(this.l_dalicomissioning);
            this.Controls.Add(this.panel9);
            this.Controls.Add(this.label33);
            this.Controls.Add(this.label31);
            this.Controls.Add(this.b_scanDALI);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.tv_devices);
            this.Controls.Add(this.flowLayoutPanel6);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmExternalDali";
            this.Text = "frmExternalDALI";
            this.Load += new System.EventHandler(this.frmExternalDALI_Load);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.frmExternalDALI_MouseClick);
            this.p_group.ResumeLayout(false);
            this.p_group.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_groupContained)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_groupNonContained)).EndInit();
            this.p_port.ResumeLayout(false);
            this.p_port.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.p_binaryInputs.ResumeLayout(false);
            this.p_binaryInputs.PerformLayout();
            this.p_failSafeOperation.ResumeLayout(false);
            this.p_failSafeOperation.PerformLayout();
            this.p_ecgSummary.ResumeLayout(false);
            this.p_ecgSummary.PerformLayout();
            this.p_inputDeviceSummary.ResumeLayout(false);
            this.p_inputDeviceSummary.PerformLayout();
            this.flowLayoutPanel6.ResumeLayout(false);
            this.p_instance.ResumeLayout(false);
            this.p_instance.PerformLayout();
            this.flowLayoutPanel4.ResumeLayout(false);
            this.panel27.ResumeLayout(false);
            this.panel27.PerformLayout();
            this.flowLayoutPanel5.ResumeLayout(false);
            this.panel29.ResumeLayout(false);
            this.panel29.PerformLayout();
            this.p_instanceOccupancy.ResumeLayout(false);
            this.p_instanceOccupancy.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.panel17.ResumeLayout(false);
            this.panel17.PerformLayout();
            this.panel21.ResumeLayout(false);
            this.panel21.PerformLayout();
            this.panel22.ResumeLayout(false);
            this.panel22.PerformLayout();
            this.panel24.ResumeLayout(false);
            this.panel24.PerformLayout();
            this.panel25.ResumeLayout(false);
            this.panel25.PerformLayout();
            this.panel26.ResumeLayout(false);
            this.panel26.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_instOccDeadtime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_instOccReporttime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_instOccHoldtime)).EndInit();
            this.p_instanceLight.ResumeLayout(false);
            this.p_instanceLight.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.panel28.ResumeLayout(false);
            this.panel28.PerformLayout();
            this.panel33.ResumeLayout(false);
            this.panel33.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_instLightHys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_instLightHysMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_instLightDeadtime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_instLightReporttime)).EndInit();
            this.p_delete.ResumeLayout(false);
            this.p_delete.PerformLayout();
            this.customPanel3.ResumeLayout(false);
            this.customPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericBoxEx10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_timeInterFrame)).EndInit();
            this.p_inputDevice.ResumeLayout(false);
            this.p_inputDevice.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_instancesToAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_failsafeLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ecgToAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_sensorsToAdd)).EndInit();
            this.p_device.ResumeLayout(false);
            this.p_device.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.p_devParams.ResumeLayout(false);
            this.p_devParams.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ecgSysFail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ecgPowerLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ecgMaxLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ecgMinLevel)).EndInit();
            this.flowLayoutPanel7.ResumeLayout(false);
            this.p_ledModules.ResumeLayout(false);
            this.p_ledModules.PerformLayout();
            this.p_fluorescent.ResumeLayout(false);
            this.p_fluorescent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ecgBurnTime)).EndInit();
            this.p_emergLights.ResumeLayout(false);
            this.p_emergLights.PerformLayout();
            this.p_emgTest.ResumeLayout(false);
            this.p_emgTest.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ecgFunctionTest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ecgDurationTest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ecgEmergLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ecgTestExecutionTout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ecgProlongTime)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
