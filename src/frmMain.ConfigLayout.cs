/*
 * Lays out the configuration panels, config tab pages and signals grid, applying localized
 * resources, tooltips from two tooltip providers, and click and grid event handlers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using MetroFramework.Forms;
using MetroFramework;
using DataGridViewAutoFilter;
using System.ServiceModel;
using System.Net.NetworkInformation;
using ClosedXML.Excel;
using FileDlgExtenders;
using WeifenLuo.WinFormsUI.Docking;

namespace QuameTix {
    public partial class frmMain : MetroForm {


		/// <summary>
		/// The controls used here are not created in this method, so they must already be
		/// instantiated before it runs.
		/// </summary>
		private void InitializeComponentPart3() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			// 
			// p_configGeneral
			// 
			this.p_configGeneral.Controls.Add(this.b_configFactory);
			this.p_configGeneral.Controls.Add(this.tb_compatibleDevice);
			this.p_configGeneral.Controls.Add(this.tb_projectDescription);
			this.p_configGeneral.Controls.Add(this.label12);
			this.p_configGeneral.Controls.Add(this.tb_configPwd);
			this.p_configGeneral.Controls.Add(this.label13);
			this.p_configGeneral.Controls.Add(this.cb_configDHCP);
			this.p_configGeneral.Controls.Add(this.cb_configEndianness);
			this.p_configGeneral.Controls.Add(this.label10);
			this.p_configGeneral.Controls.Add(this.label9);
			this.p_configGeneral.Controls.Add(this.label4);
			this.p_configGeneral.Controls.Add(this.label8);
			this.p_configGeneral.Controls.Add(this.label7);
			this.p_configGeneral.Controls.Add(this.tb_configTimeStamp);
			this.p_configGeneral.Controls.Add(this.tb_configCompatibility);
			this.p_configGeneral.Controls.Add(this.tb_configVersion);
			this.p_configGeneral.Controls.Add(this.tb_configGateway);
			this.p_configGeneral.Controls.Add(this.tb_configNetMask);
			this.p_configGeneral.Controls.Add(this.tb_configIP);
			this.p_configGeneral.Controls.Add(this.label6);
			this.p_configGeneral.Controls.Add(this.label5);
			this.p_configGeneral.Controls.Add(this.tb_configName);
			this.p_configGeneral.Name = "p_configGeneral";
			this.tt_signals.SetToolTip(this.p_configGeneral, resources.GetString("p_configGeneral.ToolTip"));
			this.tt_common.SetToolTip(this.p_configGeneral, resources.GetString("p_configGeneral.ToolTip1"));
			// 
			// p_internalExtra
			// 
			resources.ApplyResources(this.p_internalExtra, "p_internalExtra");
			this.p_internalExtra.Controls.Add(this.label36);
			this.p_internalExtra.Controls.Add(this.b_internalExtraSummary);
			this.p_internalExtra.Controls.Add(this.panel12);
			this.p_internalExtra.Controls.Add(this.label34);
			this.p_internalExtra.Controls.Add(this.label35);
			this.p_internalExtra.Controls.Add(this.b_internalExtra);
			this.p_internalExtra.Name = "p_internalExtra";
			this.tt_signals.SetToolTip(this.p_internalExtra, resources.GetString("p_internalExtra.ToolTip"));
			this.tt_common.SetToolTip(this.p_internalExtra, resources.GetString("p_internalExtra.ToolTip1"));
			// 
			// label36
			// 
			resources.ApplyResources(this.label36, "label36");
			this.label36.FontSize = MetroFramework.MetroLabelSize.Medium;
			this.label36.FontWeight = MetroFramework.MetroLabelWeight.Light;
			this.label36.ForeColor = System.Drawing.Color.Black;
			this.label36.Name = "label36";
			this.tt_signals.SetToolTip(this.label36, resources.GetString("label36.ToolTip"));
			this.tt_common.SetToolTip(this.label36, resources.GetString("label36.ToolTip1"));
			// 
			// b_internalExtraSummary
			// 
			resources.ApplyResources(this.b_internalExtraSummary, "b_internalExtraSummary");
			this.b_internalExtraSummary.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
			this.b_internalExtraSummary.ForeColor = System.Drawing.Color.DimGray;
			this.b_internalExtraSummary.Name = "b_internalExtraSummary";
			this.tt_common.SetToolTip(this.b_internalExtraSummary, resources.GetString("b_internalExtraSummary.ToolTip"));
			this.tt_signals.SetToolTip(this.b_internalExtraSummary, resources.GetString("b_internalExtraSummary.ToolTip1"));
			this.b_internalExtraSummary.UseSelectable = true;
			this.b_internalExtraSummary.UseVisualStyleBackColor = false;
			this.b_internalExtraSummary.Click += new System.EventHandler(this.b_internalExtraSummary_Click);
			// 
			// panel12
			// 
			resources.ApplyResources(this.panel12, "panel12");
			this.panel12.BackColor = System.Drawing.Color.LightGray;
			this.panel12.Name = "panel12";
			this.tt_signals.SetToolTip(this.panel12, resources.GetString("panel12.ToolTip"));
			this.tt_common.SetToolTip(this.panel12, resources.GetString("panel12.ToolTip1"));
			// 
			// label34
			// 
			resources.ApplyResources(this.label34, "label34");
			this.label34.FontSize = MetroFramework.MetroLabelSize.Medium;
			this.label34.FontWeight = MetroFramework.MetroLabelWeight.Light;
			this.label34.ForeColor = System.Drawing.Color.Black;
			this.label34.Name = "label34";
			this.tt_signals.SetToolTip(this.label34, resources.GetString("label34.ToolTip"));
			this.tt_common.SetToolTip(this.label34, resources.GetString("label34.ToolTip1"));
			// 
			// label35
			// 
			resources.ApplyResources(this.label35, "label35");
			this.label35.FontSize = MetroFramework.MetroLabelSize.Tall;
			this.label35.FontWeight = MetroFramework.MetroLabelWeight.Light;
			this.label35.ForeColor = System.Drawing.Color.DimGray;
			this.label35.Name = "label35";
			this.tt_signals.SetToolTip(this.label35, resources.GetString("label35.ToolTip"));
			this.tt_common.SetToolTip(this.label35, resources.GetString("label35.ToolTip1"));
			// 
			// b_internalExtra
			// 
			resources.ApplyResources(this.b_internalExtra, "b_internalExtra");
			this.b_internalExtra.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
			this.b_internalExtra.ForeColor = System.Drawing.Color.DimGray;
			this.b_internalExtra.Name = "b_internalExtra";
			this.tt_common.SetToolTip(this.b_internalExtra, resources.GetString("b_internalExtra.ToolTip"));
			this.tt_signals.SetToolTip(this.b_internalExtra, resources.GetString("b_internalExtra.ToolTip1"));
			this.b_internalExtra.UseSelectable = true;
			this.b_internalExtra.UseVisualStyleBackColor = false;
			this.b_internalExtra.Click += new System.EventHandler(this.b_internalExtra_Click);
			// 
			// flowLayoutPanel2
			// 
			resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
			this.flowLayoutPanel2.Controls.Add(this.p_conversions);
			this.flowLayoutPanel2.Controls.Add(this.p_usbHost);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			this.tt_common.SetToolTip(this.flowLayoutPanel2, resources.GetString("flowLayoutPanel2.ToolTip"));
			this.tt_signals.SetToolTip(this.flowLayoutPanel2, resources.GetString("flowLayoutPanel2.ToolTip1"));
			// 
			// p_conversions
			// 
			resources.ApplyResources(this.p_conversions, "p_conversions");
			this.p_conversions.Controls.Add(this.panel4);
			this.p_conversions.Controls.Add(this.label22);
			this.p_conversions.Controls.Add(this.b_configConversions);
			this.p_conversions.Controls.Add(this.label18);
			this.p_conversions.Name = "p_conversions";
			this.tt_signals.SetToolTip(this.p_conversions, resources.GetString("p_conversions.ToolTip"));
			this.tt_common.SetToolTip(this.p_conversions, resources.GetString("p_conversions.ToolTip1"));
			// 
			// panel4
			// 
			resources.ApplyResources(this.panel4, "panel4");
			this.panel4.BackColor = System.Drawing.Color.LightGray;
			this.panel4.Name = "panel4";
			this.tt_signals.SetToolTip(this.panel4, resources.GetString("panel4.ToolTip"));
			this.tt_common.SetToolTip(this.panel4, resources.GetString("panel4.ToolTip1"));
			// 
			// label22
			// 
			resources.ApplyResources(this.label22, "label22");
			this.label22.FontSize = MetroFramework.MetroLabelSize.Tall;
			this.label22.FontWeight = MetroFramework.MetroLabelWeight.Light;
			this.label22.ForeColor = System.Drawing.Color.DimGray;
			this.label22.Name = "label22";
			this.tt_signals.SetToolTip(this.label22, resources.GetString("label22.ToolTip"));
			this.tt_common.SetToolTip(this.label22, resources.GetString("label22.ToolTip1"));
			// 
			// b_configConversions
			// 
			resources.ApplyResources(this.b_configConversions, "b_configConversions");
			this.b_configConversions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
			this.b_configConversions.ForeColor = System.Drawing.Color.DimGray;
			this.b_configConversions.Name = "b_configConversions";
			this.tt_common.SetToolTip(this.b_configConversions, resources.GetString("b_configConversions.ToolTip"));
			this.tt_signals.SetToolTip(this.b_configConversions, resources.GetString("b_configConversions.ToolTip1"));
			this.b_configConversions.UseSelectable = true;
			this.b_configConversions.UseVisualStyleBackColor = false;
			this.b_configConversions.Click += new System.EventHandler(this.b_configConversions_Click);
			// 
			// label18
			// 
			resources.ApplyResources(this.label18, "label18");
			this.label18.FontSize = MetroFramework.MetroLabelSize.Medium;
			this.label18.FontWeight = MetroFramework.MetroLabelWeight.Light;
			this.label18.ForeColor = System.Drawing.Color.Black;
			this.label18.Name = "label18";
			this.tt_signals.SetToolTip(this.label18, resources.GetString("label18.ToolTip"));
			this.tt_common.SetToolTip(this.label18, resources.GetString("label18.ToolTip1"));
			// 
			// p_usbHost
			// 
			resources.ApplyResources(this.p_usbHost, "p_usbHost");
			this.p_usbHost.Controls.Add(this.panel11);
			this.p_usbHost.Controls.Add(this.label33);
			this.p_usbHost.Controls.Add(this.label26);
			this.p_usbHost.Controls.Add(this.b_usbSettings);
			this.p_usbHost.Name = "p_usbHost";
			this.tt_signals.SetToolTip(this.p_usbHost, resources.GetString("p_usbHost.ToolTip"));
			this.tt_common.SetToolTip(this.p_usbHost, resources.GetString("p_usbHost.ToolTip1"));
			// 
			// panel11
			// 
			resources.ApplyResources(this.panel11, "panel11");
			this.panel11.BackColor = System.Drawing.Color.LightGray;
			this.panel11.Name = "panel11";
			this.tt_signals.SetToolTip(this.panel11, resources.GetString("panel11.ToolTip"));
			this.tt_common.SetToolTip(this.panel11, resources.GetString("panel11.ToolTip1"));
			// 
			// label33
			// 
			resources.ApplyResources(this.label33, "label33");
			this.label33.FontSize = MetroFramework.MetroLabelSize.Medium;
			this.label33.FontWeight = MetroFramework.MetroLabelWeight.Light;
			this.label33.ForeColor = System.Drawing.Color.Black;
			this.label33.Name = "label33";
			this.tt_signals.SetToolTip(this.label33, resources.GetString("label33.ToolTip"));
			this.tt_common.SetToolTip(this.label33, resources.GetString("label33.ToolTip1"));
			// 
			// label26
			// 
			resources.ApplyResources(this.label26, "label26");
			this.label26.FontSize = MetroFramework.MetroLabelSize.Tall;
			this.label26.FontWeight = MetroFramework.MetroLabelWeight.Light;
			this.label26.ForeColor = System.Drawing.Color.DimGray;
			this.label26.Name = "label26";
			this.tt_signals.SetToolTip(this.label26, resources.GetString("label26.ToolTip"));
			this.tt_common.SetToolTip(this.label26, resources.GetString("label26.ToolTip1"));
			// 
			// b_usbSettings
			// 
			resources.ApplyResources(this.b_usbSettings, "b_usbSettings");
			this.b_usbSettings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
			this.b_usbSettings.ForeColor = System.Drawing.Color.DimGray;
			this.b_usbSettings.Name = "b_usbSettings";
			this.tt_common.SetToolTip(this.b_usbSettings, resources.GetString("b_usbSettings.ToolTip"));
			this.tt_signals.SetToolTip(this.b_usbSettings, resources.GetString("b_usbSettings.ToolTip1"));
			this.b_usbSettings.UseSelectable = true;
			this.b_usbSettings.UseVisualStyleBackColor = false;
			this.b_usbSettings.Click += new System.EventHandler(this.b_usbSettings_Click);
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.FontSize = MetroFramework.MetroLabelSize.Medium;
			this.label11.FontWeight = MetroFramework.MetroLabelWeight.Light;
			this.label11.ForeColor = System.Drawing.Color.DimGray;
			this.label11.Name = "label11";
			this.tt_signals.SetToolTip(this.label11, resources.GetString("label11.ToolTip"));
			this.tt_common.SetToolTip(this.label11, resources.GetString("label11.ToolTip1"));
			// 
			// tb_compatibilityID
			// 
			resources.ApplyResources(this.tb_compatibilityID, "tb_compatibilityID");
			this.tb_compatibilityID.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription9");
			this.tb_compatibilityID.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName9");
			this.tb_compatibilityID.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor9")));
			this.tb_compatibilityID.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize9")));
			this.tb_compatibilityID.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode9")));
			this.tb_compatibilityID.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage9")));
			this.tb_compatibilityID.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout9")));
			this.tb_compatibilityID.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock9")));
			this.tb_compatibilityID.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle9")));
			this.tb_compatibilityID.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font9")));
			this.tb_compatibilityID.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image9")));
			this.tb_compatibilityID.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign9")));
			this.tb_compatibilityID.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex9")));
			this.tb_compatibilityID.CustomButton.ImageKey = resources.GetString("resource.ImageKey9");
			this.tb_compatibilityID.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode9")));
			this.tb_compatibilityID.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location9")));
			this.tb_compatibilityID.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize9")));
			this.tb_compatibilityID.CustomButton.Name = "";
			this.tb_compatibilityID.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft9")));
			this.tb_compatibilityID.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size9")));
			this.tb_compatibilityID.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
			this.tb_compatibilityID.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex9")));
			this.tb_compatibilityID.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign9")));
			this.tb_compatibilityID.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation9")));
			this.tb_compatibilityID.CustomButton.UseSelectable = true;
			this.tb_compatibilityID.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible9")));
			this.tb_compatibilityID.ForeColor = System.Drawing.Color.DimGray;
			this.tb_compatibilityID.Lines = new string[0];
			this.tb_compatibilityID.MaxLength = 32767;
			this.tb_compatibilityID.Name = "tb_compatibilityID";
			this.tb_compatibilityID.PasswordChar = '\0';
			this.tb_compatibilityID.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.tb_compatibilityID.SelectedText = "";
			this.tb_compatibilityID.SelectionLength = 0;
			this.tb_compatibilityID.SelectionStart = 0;
			this.tb_compatibilityID.ShortcutsEnabled = true;
			this.tb_compatibilityID.Style = MetroFramework.MetroColorStyle.Teal;
			this.tt_common.SetToolTip(this.tb_compatibilityID, resources.GetString("tb_compatibilityID.ToolTip"));
			this.tt_signals.SetToolTip(this.tb_compatibilityID, resources.GetString("tb_compatibilityID.ToolTip1"));
			this.tb_compatibilityID.UseSelectable = true;
			this.tb_compatibilityID.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
			this.tb_compatibilityID.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
			// 
			// panel3
			// 
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.BackColor = System.Drawing.Color.LightGray;
			this.panel3.Name = "panel3";
			this.tt_signals.SetToolTip(this.panel3, resources.GetString("panel3.ToolTip"));
			this.tt_common.SetToolTip(this.panel3, resources.GetString("panel3.ToolTip1"));
			// 
			// panel2
			// 
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.BackColor = System.Drawing.Color.LightGray;
			this.panel2.Name = "panel2";
			this.tt_signals.SetToolTip(this.panel2, resources.GetString("panel2.ToolTip"));
			this.tt_common.SetToolTip(this.panel2, resources.GetString("panel2.ToolTip1"));
			// 
			// label21
			// 
			resources.ApplyResources(this.label21, "label21");
			this.label21.FontSize = MetroFramework.MetroLabelSize.Tall;
			this.label21.FontWeight = MetroFramework.MetroLabelWeight.Light;
			this.label21.ForeColor = System.Drawing.Color.DimGray;
			this.label21.Name = "label21";
			this.tt_signals.SetToolTip(this.label21, resources.GetString("label21.ToolTip"));
			this.tt_common.SetToolTip(this.label21, resources.GetString("label21.ToolTip1"));
			// 
			// label20
			// 
			resources.ApplyResources(this.label20, "label20");
			this.label20.FontSize = MetroFramework.MetroLabelSize.Tall;
			this.label20.FontWeight = MetroFramework.MetroLabelWeight.Light;
			this.label20.ForeColor = System.Drawing.Color.DimGray;
			this.label20.Name = "label20";
			this.tt_signals.SetToolTip(this.label20, resources.GetString("label20.ToolTip"));
			this.tt_common.SetToolTip(this.label20, resources.GetString("label20.ToolTip1"));
			this.label20.UseCustomBackColor = true;
			// 
			// l_configFactory
			// 
			resources.ApplyResources(this.l_configFactory, "l_configFactory");
			this.l_configFactory.FontSize = MetroFramework.MetroLabelSize.Medium;
			this.l_configFactory.FontWeight = MetroFramework.MetroLabelWeight.Light;
			this.l_configFactory.ForeColor = System.Drawing.Color.Black;
			this.l_configFactory.Name = "l_configFactory";
			this.tt_signals.SetToolTip(this.l_configFactory, resources.GetString("l_configFactory.ToolTip"));
			this.tt_common.SetToolTip(this.l_configFactory, resources.GetString("l_configFactory.ToolTip1"));
			// 
			// label16
			// 
			resources.ApplyResources(this.label16, "label16");
			this.label16.FontSize = MetroFramework.MetroLabelSize.Medium;
			this.label16.FontWeight = MetroFramework.MetroLabelWeight.Light;
			this.label16.ForeColor = System.Drawing.Color.Black;
			this.label16.Name = "label16";
			this.tt_signals.SetToolTip(this.label16, resources.GetString("label16.ToolTip"));
			this.tt_common.SetToolTip(this.label16, resources.GetString("label16.ToolTip1"));
			// 
			// cb_configLicense
			// 
			resources.ApplyResources(this.cb_configLicense, "cb_configLicense");
			this.cb_configLicense.DropDownWidth = 214;
			this.cb_configLicense.FormattingEnabled = true;
			this.cb_configLicense.Items.AddRange(new object[] {
            resources.GetString("cb_configLicense.Items"),
            resources.GetString("cb_configLicense.Items1"),
            resources.GetString("cb_configLicense.Items2"),
            resources.GetString("cb_configLicense.Items3")});
			this.cb_configLicense.Name = "cb_configLicense";
			this.tt_common.SetToolTip(this.cb_configLicense, resources.GetString("cb_configLicense.ToolTip"));
			this.tt_signals.SetToolTip(this.cb_configLicense, resources.GetString("cb_configLicense.ToolTip1"));
			this.cb_configLicense.UseSelectable = true;
			this.cb_configLicense.SelectedIndexChanged += new System.EventHandler(this.cb_configLicense_SelectedIndexChanged);
			// 
			// label14
			// 
			resources.ApplyResources(this.label14, "label14");
			this.label14.FontSize = MetroFramework.MetroLabelSize.Medium;
			this.label14.FontWeight = MetroFramework.MetroLabelWeight.Light;
			this.label14.ForeColor = System.Drawing.Color.DimGray;
			this.label14.Name = "label14";
			this.tt_signals.SetToolTip(this.label14, resources.GetString("label14.ToolTip"));
			this.tt_common.SetToolTip(this.label14, resources.GetString("label14.ToolTip1"));
			// 
			// b_configFactory
			// 
			resources.ApplyResources(this.b_configFactory, "b_configFactory");
			this.b_configFactory.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
			this.b_configFactory.ForeColor = System.Drawing.Color.DimGray;
			this.b_configFactory.Name = "b_configFactory";
			this.tt_common.SetToolTip(this.b_configFactory, resources.GetString("b_configFactory.ToolTip"));
			this.tt_signals.SetToolTip(this.b_configFactory, resources.GetString("b_configFactory.ToolTip1"));
			this.b_configFactory.UseSelectable = true;
			this.b_configFactory.UseVisualStyleBackColor = false;
			// 
			// tb_compatibleDevice
			// 
			resources.ApplyResources(this.tb_compatibleDevice, "tb_compatibleDevice");
			this.tb_compatibleDevice.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription10");
			this.tb_compatibleDevice.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName10");
			this.tb_compatibleDevice.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor10")));
			this.tb_compatibleDevice.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize10")));
			this.tb_compatibleDevice.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode10")));
			this.tb_compatibleDevice.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage10")));
			this.tb_compatibleDevice.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout10")));
			this.tb_compatibleDevice.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock10")));
			this.tb_compatibleDevice.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle10")));
			this.tb_compatibleDevice.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font10")));
			this.tb_compatibleDevice.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image10")));
			this.tb_compatibleDevice.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign10")));
			this.tb_compatibleDevice.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex10")));
			this.tb_compatibleDevice.CustomButton.ImageKey = resources.GetString("resource.ImageKey10");
			this.tb_compatibleDevice.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode10")));
			this.tb_compatibleDevice.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location10")));
			this.tb_compatibleDevice.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize10")));
			this.tb_compatibleDevice.CustomButton.Name = "";
			this.tb_compatibleDevice.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft10")));
			this.tb_compatibleDevice.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size10")));
			this.tb_compatibleDevice.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
			this.tb_compatibleDevice.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex10")));
			this.tb_compatibleDevice.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign10")));
			this.tb_compatibleDevice.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation10")));
			this.tb_compatibleDevice.CustomButton.UseSelectable = true;
			this.tb_compatibleDevice.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible10")));
			this.tb_compatibleDevice.ForeColor = System.Drawing.Color.DimGray;
			this.tb_compatibleDevice.Lines = new string[0];
			this.tb_compatibleDevice.MaxLength = 32767;
			this.tb_compatibleDevice.Name = "tb_compatibleDevice";
			this.tb_compatibleDevice.PasswordChar = '\0';
			this.tb_compatibleDevice.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.tb_compatibleDevice.SelectedText = "";
			this.tb_compatibleDevice.SelectionLength = 0;
			this.tb_compatibleDevice.SelectionStart = 0;
			this.tb_compatibleDevice.ShortcutsEnabled = true;
			this.tb_compatibleDevice.Style = MetroFramework.MetroColorStyle.Teal;
			this.tt_common.SetToolTip(this.tb_compatibleDevice, resources.GetString("tb_compatibleDevice.ToolTip"));
			this.tt_signals.SetToolTip(this.tb_compatibleDevice, resources.GetString("tb_compatibleDevice.ToolTip1"));
			this.tb_compatibleDevice.UseSelectable = true;
			this.tb_compatibleDevice.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
			this.tb_compatibleDevice.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
			// 
			// label12
			// 
			resources.ApplyResources(this.label12, "label12");
			this.label12.FontSize = MetroFramework.MetroLabelSize.Medium;
			this.label12.FontWeight = MetroFramework.MetroLabelWeight.Light;
			this.label12.ForeColor = System.Drawing.Color.Black;
			this.label12.Name = "label12";
			this.tt_signals.SetToolTip(this.label12, resources.GetString("label12.ToolTip"));
			this.tt_common.SetToolTip(this.label12, resources.GetString("label12.ToolTip1"));
			// 
			// label13
			// 
			resources.ApplyResources(this.label13, "label13");
			this.label13.FontSize = MetroFramework.MetroLabelSize.Medium;
			this.label13.FontWeight = MetroFramework.MetroLabelWeight.Light;
			this.label13.ForeColor = System.Drawing.Color.Black;
			this.label13.Name = "label13";
			this.tt_signals.SetToolTip(this.label13, resources.GetString("label13.ToolTip"));
			this.tt_common.SetToolTip(this.label13, resources.GetString("label13.ToolTip1"));
			// 
			// cb_configEndianness
			// 
			resources.ApplyResources(this.cb_configEndianness, "cb_configEndianness");
			this.cb_configEndianness.ForeColor = System.Drawing.Color.DimGray;
			this.cb_configEndianness.Name = "cb_configEndianness";
			this.tt_common.SetToolTip(this.cb_configEndianness, resources.GetString("cb_configEndianness.ToolTip"));
			this.tt_signals.SetToolTip(this.cb_configEndianness, resources.GetString("cb_configEndianness.ToolTip1"));
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.FontSize = MetroFramework.MetroLabelSize.Medium;
			this.label10.FontWeight = MetroFramework.MetroLabelWeight.Light;
			this.label10.ForeColor = System.Drawing.Color.DimGray;
			this.label10.Name = "label10";
			this.tt_signals.SetToolTip(this.label10, resources.GetString("label10.ToolTip"));
			this.tt_common.SetToolTip(this.label10, resources.GetString("label10.ToolTip1"));
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.FontSize = MetroFramework.MetroLabelSize.Medium;
			this.label9.FontWeight = MetroFramework.MetroLabelWeight.Light;
			this.label9.ForeColor = System.Drawing.Color.DimGray;
			this.label9.Name = "label9";
			this.tt_signals.SetToolTip(this.label9, resources.GetString("label9.ToolTip"));
			this.tt_common.SetToolTip(this.label9, resources.GetString("label9.ToolTip1"));
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.FontSize = MetroFramework.MetroLabelSize.Medium;
			this.label4.FontWeight = MetroFramework.MetroLabelWeight.Light;
			this.label4.ForeColor = System.Drawing.Color.DimGray;
			this.label4.Name = "label4";
			this.tt_signals.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
			this.tt_common.SetToolTip(this.label4, resources.GetString("label4.ToolTip1"));
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.FontSize = MetroFramework.MetroLabelSize.Medium;
			this.label8.FontWeight = MetroFramework.MetroLabelWeight.Light;
			this.label8.ForeColor = System.Drawing.Color.Black;
			this.label8.Name = "label8";
			this.tt_signals.SetToolTip(this.label8, resources.GetString("label8.ToolTip"));
			this.tt_common.SetToolTip(this.label8, resources.GetString("label8.ToolTip1"));
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.FontSize = MetroFramework.MetroLabelSize.Medium;
			this.label7.FontWeight = MetroFramework.MetroLabelWeight.Light;
			this.label7.ForeColor = System.Drawing.Color.Black;
			this.label7.Name = "label7";
			this.tt_signals.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
			this.tt_common.SetToolTip(this.label7, resources.GetString("label7.ToolTip1"));
			// 
			// tb_configTimeStamp
			// 
			resources.ApplyResources(this.tb_configTimeStamp, "tb_configTimeStamp");
			this.tb_configTimeStamp.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription11");
			this.tb_configTimeStamp.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName11");
			this.tb_configTimeStamp.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor11")));
			this.tb_configTimeStamp.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize11")));
			this.tb_configTimeStamp.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode11")));
			this.tb_configTimeStamp.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage11")));
			this.tb_configTimeStamp.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout11")));
			this.tb_configTimeStamp.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock11")));
			this.tb_configTimeStamp.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle11")));
			this.tb_configTimeStamp.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font11")));
			this.tb_configTimeStamp.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image11")));
			this.tb_configTimeStamp.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign11")));
			this.tb_configTimeStamp.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex11")));
			this.tb_configTimeStamp.CustomButton.ImageKey = resources.GetString("resource.ImageKey11");
			this.tb_configTimeStamp.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode11")));
			this.tb_configTimeStamp.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location11")));
			this.tb_configTimeStamp.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize11")));
			this.tb_configTimeStamp.CustomButton.Name = "";
			this.tb_configTimeStamp.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft11")));
			this.tb_configTimeStamp.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size11")));
			this.tb_configTimeStamp.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
			this.tb_configTimeStamp.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex11")));
			this.tb_configTimeStamp.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign11")));
			this.tb_configTimeStamp.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation11")));
			this.tb_configTimeStamp.CustomButton.UseSelectable = true;
			this.tb_configTimeStamp.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible11")));
			this.tb_configTimeStamp.ForeColor = System.Drawing.Color.DimGray;
			this.tb_configTimeStamp.Lines = new string[0];
			this.tb_configTimeStamp.MaxLength = 32767;
			this.tb_configTimeStamp.Name = "tb_configTimeStamp";
			this.tb_configTimeStamp.PasswordChar = '\0';
			this.tb_configTimeStamp.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.tb_configTimeStamp.SelectedText = "";
			this.tb_configTimeStamp.SelectionLength = 0;
			this.tb_configTimeStamp.SelectionStart = 0;
			this.tb_configTimeStamp.ShortcutsEnabled = true;
			this.tb_configTimeStamp.Style = MetroFramework.MetroColorStyle.Teal;
			this.tt_common.SetToolTip(this.tb_configTimeStamp, resources.GetString("tb_configTimeStamp.ToolTip"));
			this.tt_signals.SetToolTip(this.tb_configTimeStamp, resources.GetString("tb_configTimeStamp.ToolTip1"));
			this.tb_configTimeStamp.UseSelectable = true;
			this.tb_configTimeStamp.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
			this.tb_configTimeStamp.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
			// 
			// tb_configCompatibility
			// 
			resources.ApplyResources(this.tb_configCompatibility, "tb_configCompatibility");
			this.tb_configCompatibility.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription12");
			this.tb_configCompatibility.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName12");
			this.tb_configCompatibility.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor12")));
			this.tb_configCompatibility.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize12")));
			this.tb_configCompatibility.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode12")));
			this.tb_configCompatibility.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage12")));
			this.tb_configCompatibility.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout12")));
			this.tb_configCompatibility.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock12")));
			this.tb_configCompatibility.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle12")));
			this.tb_configCompatibility.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font12")));
			this.tb_configCompatibility.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image12")));
			this.tb_configCompatibility.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign12")));
			this.tb_configCompatibility.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex12")));
			this.tb_configCompatibility.CustomButton.ImageKey = resources.GetString("resource.ImageKey12");
			this.tb_configCompatibility.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode12")));
			this.tb_configCompatibility.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location12")));
			this.tb_configCompatibility.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize12")));
			this.tb_configCompatibility.CustomButton.Name = "";
			this.tb_configCompatibility.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft12")));
			this.tb_configCompatibility.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size12")));
			this.tb_configCompatibility.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
			this.tb_configCompatibility.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex12")));
			this.tb_configCompatibility.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign12")));
			this.tb_configCompatibility.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation12")));
			this.tb_configCompatibility.CustomButton.UseSelectable = true;
			this.tb_configCompatibility.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible12")));
			this.tb_configCompatibility.ForeColor = System.Drawing.Color.DimGray;
			this.tb_configCompatibility.Lines = new string[0];
			this.tb_configCompatibility.MaxLength = 32767;
			this.tb_configCompatibility.Name = "tb_configCompatibility";
			this.tb_configCompatibility.PasswordChar = '\0';
			this.tb_configCompatibility.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.tb_configCompatibility.SelectedText = "";
			this.tb_configCompatibility.SelectionLength = 0;
			this.tb_configCompatibility.SelectionStart = 0;
			this.tb_configCompatibility.ShortcutsEnabled = true;
			this.tb_configCompatibility.Style = MetroFramework.MetroColorStyle.Teal;
			this.tt_common.SetToolTip(this.tb_configCompatibility, resources.GetString("tb_configCompatibility.ToolTip"));
			this.tt_signals.SetToolTip(this.tb_configCompatibility, resources.GetString("tb_configCompatibility.ToolTip1"));
			this.tb_configCompatibility.UseSelectable = true;
			this.tb_configCompatibility.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
			this.tb_configCompatibility.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
			// 
			// tb_configVersion
			// 
			resources.ApplyResources(this.tb_configVersion, "tb_configVersion");
			this.tb_configVersion.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription13");
			this.tb_configVersion.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName13");
			this.tb_configVersion.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor13")));
			this.tb_configVersion.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize13")));
			this.tb_configVersion.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode13")));
			this.tb_configVersion.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage13")));
			this.tb_configVersion.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout13")));
			this.tb_configVersion.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock13")));
			this.tb_configVersion.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle13")));
			this.tb_configVersion.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font13")));
			this.tb_configVersion.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image13")));
			this.tb_configVersion.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign13")));
			this.tb_configVersion.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex13")));
			this.tb_configVersion.CustomButton.ImageKey = resources.GetString("resource.ImageKey13");
			this.tb_configVersion.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode13")));
			this.tb_configVersion.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location13")));
			this.tb_configVersion.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize13")));
			this.tb_configVersion.CustomButton.Name = "";
			this.tb_configVersion.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft13")));
			this.tb_configVersion.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size13")));
			this.tb_configVersion.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
			this.tb_configVersion.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex13")));
			this.tb_configVersion.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign13")));
			this.tb_configVersion.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation13")));
			this.tb_configVersion.CustomButton.UseSelectable = true;
			this.tb_configVersion.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible13")));
			this.tb_configVersion.ForeColor = System.Drawing.Color.DimGray;
			this.tb_configVersion.Lines = new string[0];
			this.tb_configVersion.MaxLength = 32767;
			this.tb_configVersion.Name = "tb_configVersion";
			this.tb_configVersion.PasswordChar = '\0';
			this.tb_configVersion.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.tb_configVersion.SelectedText = "";
			this.tb_configVersion.SelectionLength = 0;
			this.tb_configVersion.SelectionStart = 0;
			this.tb_configVersion.ShortcutsEnabled = true;
			this.tb_configVersion.Style = MetroFramework.MetroColorStyle.Teal;
			this.tt_common.SetToolTip(this.tb_configVersion, resources.GetString("tb_configVersion.ToolTip"));
			this.tt_signals.SetToolTip(this.tb_configVersion, resources.GetString("tb_configVersion.ToolTip1"));
			this.tb_configVersion.UseSelectable = true;
			this.tb_configVersion.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
			this.tb_configVersion.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.FontSize = MetroFramework.MetroLabelSize.Medium;
			this.label6.FontWeight = MetroFramework.MetroLabelWeight.Light;
			this.label6.ForeColor = System.Drawing.Color.Black;
			this.label6.Name = "label6";
			this.tt_signals.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
			this.tt_common.SetToolTip(this.label6, resources.GetString("label6.ToolTip1"));
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.FontSize = MetroFramework.MetroLabelSize.Medium;
			this.label5.FontWeight = MetroFramework.MetroLabelWeight.Light;
			this.label5.ForeColor = System.Drawing.Color.Black;
			this.label5.Name = "label5";
			this.tt_signals.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
			this.tt_common.SetToolTip(this.label5, resources.GetString("label5.ToolTip1"));
			// 
			// tabPage3
			// 
			resources.ApplyResources(this.tabPage3, "tabPage3");
			this.tabPage3.BackColor = System.Drawing.Color.White;
			this.tabPage3.Controls.Add(this.p_configInternal);
			this.tabPage3.Name = "tabPage3";
			this.tt_signals.SetToolTip(this.tabPage3, resources.GetString("tabPage3.ToolTip"));
			this.tt_common.SetToolTip(this.tabPage3, resources.GetString("tabPage3.ToolTip1"));
			// 
			// p_configInternal
			// 
			resources.ApplyResources(this.p_configInternal, "p_configInternal");
			this.p_configInternal.ForeColor = System.Drawing.SystemColors.ControlText;
			this.p_configInternal.Name = "p_configInternal";
			this.tt_signals.SetToolTip(this.p_configInternal, resources.GetString("p_configInternal.ToolTip"));
			this.tt_common.SetToolTip(this.p_configInternal, resources.GetString("p_configInternal.ToolTip1"));
			// 
			// tabPage7
			// 
			resources.ApplyResources(this.tabPage7, "tabPage7");
			this.tabPage7.BackColor = System.Drawing.Color.White;
			this.tabPage7.Controls.Add(this.p_configExternal);
			this.tabPage7.Name = "tabPage7";
			this.tt_signals.SetToolTip(this.tabPage7, resources.GetString("tabPage7.ToolTip"));
			this.tt_common.SetToolTip(this.tabPage7, resources.GetString("tabPage7.ToolTip1"));
			// 
			// p_configExternal
			// 
			resources.ApplyResources(this.p_configExternal, "p_configExternal");
			this.p_configExternal.Name = "p_configExternal";
			this.tt_signals.SetToolTip(this.p_configExternal, resources.GetString("p_configExternal.ToolTip"));
			this.tt_common.SetToolTip(this.p_configExternal, resources.GetString("p_configExternal.ToolTip1"));
			// 
			// tabPage5
			// 
			resources.ApplyResources(this.tabPage5, "tabPage5");
			this.tabPage5.BackColor = System.Drawing.Color.White;
			this.tabPage5.Controls.Add(this.p_configExtra);
			this.tabPage5.Name = "tabPage5";
			this.tt_signals.SetToolTip(this.tabPage5, resources.GetString("tabPage5.ToolTip"));
			this.tt_common.SetToolTip(this.tabPage5, resources.GetString("tabPage5.ToolTip1"));
			// 
			// p_configExtra
			// 
			resources.ApplyResources(this.p_configExtra, "p_configExtra");
			this.p_configExtra.Name = "p_configExtra";
			this.tt_signals.SetToolTip(this.p_configExtra, resources.GetString("p_configExtra.ToolTip"));
			this.tt_common.SetToolTip(this.p_configExtra, resources.GetString("p_configExtra.ToolTip1"));
			// 
			// tp_signalsTab
			// 
			resources.ApplyResources(this.tp_signalsTab, "tp_signalsTab");
			this.tp_signalsTab.BackColor = System.Drawing.Color.White;
			this.tp_signalsTab.Controls.Add(this.tableLayoutPanel1);
			this.tp_signalsTab.Controls.Add(this.b_insertRow);
			this.tp_signalsTab.ForeColor = System.Drawing.Color.Black;
			this.tp_signalsTab.Name = "tp_signalsTab";
			this.tt_signals.SetToolTip(this.tp_signalsTab, resources.GetString("tp_signalsTab.ToolTip"));
			this.tt_common.SetToolTip(this.tp_signalsTab, resources.GetString("tp_signalsTab.ToolTip1"));
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.p_signals, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.fl_specific_controls, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.fl_signals, 1, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tt_common.SetToolTip(this.tableLayoutPanel1, resources.GetString("tableLayoutPanel1.ToolTip"));
			this.tt_signals.SetToolTip(this.tableLayoutPanel1, resources.GetString("tableLayoutPanel1.ToolTip1"));
			// 
			// p_signals
			// 
			resources.ApplyResources(this.p_signals, "p_signals");
			this.tableLayoutPanel1.SetColumnSpan(this.p_signals, 2);
			this.p_signals.Controls.Add(this.mps_loading);
			this.p_signals.Controls.Add(this.dgv_signals);
			this.p_signals.Name = "p_signals";
			this.tt_signals.SetToolTip(this.p_signals, resources.GetString("p_signals.ToolTip"));
			this.tt_common.SetToolTip(this.p_signals, resources.GetString("p_signals.ToolTip1"));
			// 
			// mps_loading
			// 
			resources.ApplyResources(this.mps_loading, "mps_loading");
			this.mps_loading.Maximum = 100;
			this.mps_loading.Name = "mps_loading";
			this.mps_loading.Speed = 5F;
			this.tt_signals.SetToolTip(this.mps_loading, resources.GetString("mps_loading.ToolTip"));
			this.tt_common.SetToolTip(this.mps_loading, resources.GetString("mps_loading.ToolTip1"));
			this.mps_loading.UseSelectable = true;
			this.mps_loading.Value = 50;
			// 
			// dgv_signals
			// 
			resources.ApplyResources(this.dgv_signals, "dgv_signals");
			this.dgv_signals.AllowUserToAddRows = false;
			this.dgv_signals.AllowUserToResizeRows = false;
			this.dgv_signals.BackgroundColor = System.Drawing.Color.White;
			this.dgv_signals.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dgv_signals.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
			this.dgv_signals.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F);
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.ControlLight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgv_signals.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dgv_signals.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 9F);
			dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(80)))), ((int)(((byte)(179)))));
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgv_signals.DefaultCellStyle = dataGridViewCellStyle2;
			this.dgv_signals.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.dgv_signals.EnableHeadersVisualStyles = false;
			this.dgv_signals.GridColor = System.Drawing.SystemColors.ControlLight;
			this.dgv_signals.Name = "dgv_signals";
			this.dgv_signals.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 9F);
			dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.HotTrack;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgv_signals.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.dgv_signals.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(80)))), ((int)(((byte)(179)))));
			dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.White;
			this.dgv_signals.RowsDefaultCellStyle = dataGridViewCellStyle4;
			this.dgv_signals.RowTemplate.DividerHeight = 1;
			this.dgv_signals.RowTemplate.Height = 25;
			this.tt_common.SetToolTip(this.dgv_signals, resources.GetString("dgv_signals.ToolTip"));
			this.tt_signals.SetToolTip(this.dgv_signals, resources.GetString("dgv_signals.ToolTip1"));
			this.dgv_signals.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_signals_CellContentClick);
			this.dgv_signals.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_signals_CellDoubleClick);
			this.dgv_signals.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_signals_CellEnter);
			this.dgv_signals.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_signals_CellMouseDown);
			this.dgv_signals.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_signals_CellMouseEnter);
			this.dgv_signals.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_signals_CellMouseLeave);
			this.dgv_signals.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgv_signals_CellPainting);
			this.dgv_signals.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgv_signals_CellValidating);
			this.dgv_signals.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dgv_signals_ColumnWidthChanged);
			this.dgv_signals.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgv_signals_DataError);
			this.dgv_signals.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgv_signals_EditingControlShowing);
			this.dgv_signals.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dgv_signals_Scroll);
			this.dgv_signals.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dgv_signals_SortCompare);
			this.dgv_signals.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dgv_signals_UserDeletingRow);
			this.dgv_signals.Paint += new System.Windows.Forms.PaintEventHandler(this.dgv_signals_Paint);
			this.dgv_signals.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgv_signals_KeyDown);
			this.dgv_signals.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgv_signals_MouseClick);
			this.dgv_signals.MouseLeave += new System.EventHandler(this.dgv_signals_MouseLeave);
			// 
			// fl_specific_controls
			// 
			resources.ApplyResources(this.fl_specific_controls, "fl_specific_controls");
			this.fl_specific_controls.BackColor = System.Drawing.Color.White;
			this.fl_specific_controls.Controls.Add(this.label3);
			this.fl_specific_controls.Controls.Add(this.l_signalsCounter);
			this.fl_specific_controls.Name = "fl_specific_controls";
			this.tt_common.SetToolTip(this.fl_specific_controls, resources.GetString("fl_specific_controls.ToolTip"));
			this.tt_signals.SetToolTip(this.fl_specific_controls, resources.GetString("fl_specific_controls.ToolTip1"));
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.FontSize = MetroFramework.MetroLabelSize.Medium;
			this.label3.FontWeight = MetroFramework.MetroLabelWeight.Light;
			this.label3.ForeColor = System.Drawing.Color.Black;
			this.label3.Name = "label3";
			this.tt_signals.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
			this.tt_common.SetToolTip(this.label3, resources.GetString("label3.ToolTip1"));
			// 
			// l_signalsCounter
			// 
			resources.ApplyResources(this.l_signalsCounter, "l_signalsCounter");
			this.l_signalsCounter.FontSize = MetroFramework.MetroLabelSize.Medium;
			this.l_signalsCounter.FontWeight = MetroFramework.MetroLabelWeight.Light;
			this.l_signalsCounter.ForeColor = System.Drawing.Color.Black;
		}
	}
}
