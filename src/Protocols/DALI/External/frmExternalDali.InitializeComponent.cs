/*
 * Lays out the instance-settings controls and wires their events to form handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuameTix.Protocols.DALI.External {
    /// <summary>
    /// Form with DALI external view
    /// </summary>
    public partial class frmExternalDali : Form {
        /// <summary>
        /// Most setting controls share the InstanceControlValidated handler.
        /// </summary>
        private void InitializeComponentPart2() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmExternalDali));
            this.tv_devices.SelectedImageIndex = 1;
            this.tv_devices.SelectedNodes = ((System.Collections.Generic.List<System.Windows.Forms.TreeNode>)(resources.GetObject("tv_devices.SelectedNodes")));
            this.tv_devices.Size = new System.Drawing.Size(293, 671);
            this.tv_devices.TabIndex = 10;
            this.tv_devices.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.tv_devices_BeforeCheck);
            this.tv_devices.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tv_devices_AfterCheck);
            this.tv_devices.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.tv_devices_BeforeCollapse);
            this.tv_devices.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.tv_devices_AfterCollapse);
            this.tv_devices.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tv_devices_BeforeExpand);
            this.tv_devices.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tv_devices_AfterExpand);
            this.tv_devices.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tv_devices_DrawNode);
            this.tv_devices.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tv_devices_BeforeSelect);
            this.tv_devices.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_devices_AfterSelect);
            this.tv_devices.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tv_devices_MouseDown);
            this.tv_devices.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tv_devices_MouseUp);
            this.tv_devices.Validating += new System.ComponentModel.CancelEventHandler(this.tv_devices_Validating);
            //
            //p_instance
            //
            this.p_instance.BorderColor = System.Drawing.Color.Transparent;
            this.p_instance.Controls.Add(this.l_instanceNumber);
            this.p_instance.Controls.Add(this.flowLayoutPanel4);
            this.p_instance.Controls.Add(this.metroLabel28);
            this.p_instance.Controls.Add(this.cb_instanceType);
            this.p_instance.Controls.Add(this.metroLabel36);
            this.p_instance.Controls.Add(this.panel20);
            this.p_instance.Controls.Add(this.customPanel3);
            this.p_instance.Controls.Add(this.metroLabel58);
            this.p_instance.Location = new System.Drawing.Point(0, 0);
            this.p_instance.Margin = new System.Windows.Forms.Padding(0);
            this.p_instance.Name = "p_instance";
            this.p_instance.Size = new System.Drawing.Size(495, 707);
            this.p_instance.TabIndex = 188;
            this.p_instance.Visible = false;
            // 
            // l_instanceNumber
            // 
            this.l_instanceNumber.AutoSize = true;
            this.l_instanceNumber.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_instanceNumber.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_instanceNumber.ForeColor = System.Drawing.Color.Black;
            this.l_instanceNumber.Location = new System.Drawing.Point(215, 61);
            this.l_instanceNumber.Name = "l_instanceNumber";
            this.l_instanceNumber.Size = new System.Drawing.Size(12, 15);
            this.l_instanceNumber.TabIndex = 208;
            this.l_instanceNumber.Text = "-";
            // 
            // flowLayoutPanel4
            // 
            this.flowLayoutPanel4.AutoSize = true;
            this.flowLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel4.Controls.Add(this.panel27);
            this.flowLayoutPanel4.Controls.Add(this.p_instanceOccupancy);
            this.flowLayoutPanel4.Controls.Add(this.p_instanceLight);
            this.flowLayoutPanel4.Controls.Add(this.p_delete);
            this.flowLayoutPanel4.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel4.Location = new System.Drawing.Point(0, 92);
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            this.flowLayoutPanel4.Size = new System.Drawing.Size(488, 664);
            this.flowLayoutPanel4.TabIndex = 207;
            // 
            // panel27
            // 
            this.panel27.Controls.Add(this.flowLayoutPanel5);
            this.panel27.Controls.Add(this.panel31);
            this.panel27.Controls.Add(this.metroLabel42);
            this.panel27.Location = new System.Drawing.Point(0, 0);
            this.panel27.Margin = new System.Windows.Forms.Padding(0);
            this.panel27.Name = "panel27";
            this.panel27.Size = new System.Drawing.Size(488, 89);
            this.panel27.TabIndex = 205;
            // 
            // flowLayoutPanel5
            // 
            this.flowLayoutPanel5.AutoSize = true;
            this.flowLayoutPanel5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel5.Controls.Add(this.panel29);
            this.flowLayoutPanel5.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel5.Location = new System.Drawing.Point(0, 31);
            this.flowLayoutPanel5.Name = "flowLayoutPanel5";
            this.flowLayoutPanel5.Size = new System.Drawing.Size(474, 58);
            this.flowLayoutPanel5.TabIndex = 203;
            // 
            // panel29
            // 
            this.panel29.Controls.Add(this.l_instanceResolution);
            this.panel29.Controls.Add(this.metroLabel40);
            this.panel29.Controls.Add(this.metroLabel29);
            this.panel29.Controls.Add(this.rb_instActiveYes);
            this.panel29.Controls.Add(this.rb_instActiveNo);
            this.panel29.Location = new System.Drawing.Point(0, 0);
            this.panel29.Margin = new System.Windows.Forms.Padding(0);
            this.panel29.Name = "panel29";
            this.panel29.Size = new System.Drawing.Size(474, 58);
            this.panel29.TabIndex = 199;
            // 
            // l_instanceResolution
            // 
            this.l_instanceResolution.AutoSize = true;
            this.l_instanceResolution.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_instanceResolution.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_instanceResolution.ForeColor = System.Drawing.Color.Black;
            this.l_instanceResolution.Location = new System.Drawing.Point(216, 35);
            this.l_instanceResolution.Name = "l_instanceResolution";
            this.l_instanceResolution.Size = new System.Drawing.Size(12, 15);
            this.l_instanceResolution.TabIndex = 210;
            this.l_instanceResolution.Text = "-";
            // 
            // metroLabel40
            // 
            this.metroLabel40.AutoSize = true;
            this.metroLabel40.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel40.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel40.ForeColor = System.Drawing.Color.Black;
            this.metroLabel40.Location = new System.Drawing.Point(14, 35);
            this.metroLabel40.Name = "metroLabel40";
            this.metroLabel40.Size = new System.Drawing.Size(63, 15);
            this.metroLabel40.TabIndex = 209;
            this.metroLabel40.Text = "Resolution";
            // 
            // metroLabel29
            // 
            this.metroLabel29.AutoSize = true;
            this.metroLabel29.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel29.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel29.ForeColor = System.Drawing.Color.Black;
            this.metroLabel29.Location = new System.Drawing.Point(14, 7);
            this.metroLabel29.Name = "metroLabel29";
            this.metroLabel29.Size = new System.Drawing.Size(77, 15);
            this.metroLabel29.TabIndex = 196;
            this.metroLabel29.Text = "Events Active";
            // 
            // rb_instActiveYes
            // 
            this.rb_instActiveYes.AutoSize = true;
            this.rb_instActiveYes.ForeColor = System.Drawing.Color.Black;
            this.rb_instActiveYes.Location = new System.Drawing.Point(215, 8);
            this.rb_instActiveYes.Name = "rb_instActiveYes";
            this.rb_instActiveYes.Size = new System.Drawing.Size(41, 15);
            this.rb_instActiveYes.TabIndex = 194;
            this.rb_instActiveYes.Text = "Yes";
            this.rb_instActiveYes.UseSelectable = true;
            this.rb_instActiveYes.Validated += new System.EventHandler(this.InstanceControlValidated);
            // 
            // rb_instActiveNo
            // 
            this.rb_instActiveNo.AutoSize = true;
            this.rb_instActiveNo.ForeColor = System.Drawing.Color.Black;
            this.rb_instActiveNo.Location = new System.Drawing.Point(262, 8);
            this.rb_instActiveNo.Name = "rb_instActiveNo";
            this.rb_instActiveNo.Size = new System.Drawing.Size(39, 15);
            this.rb_instActiveNo.TabIndex = 195;
            this.rb_instActiveNo.Text = "No";
            this.rb_instActiveNo.UseSelectable = true;
            this.rb_instActiveNo.Validated += new System.EventHandler(this.InstanceControlValidated);
            // 
            // panel31
            // 
            this.panel31.BackColor = System.Drawing.Color.LightGray;
            this.panel31.Location = new System.Drawing.Point(17, 27);
            this.panel31.Name = "panel31";
            this.panel31.Size = new System.Drawing.Size(428, 1);
            this.panel31.TabIndex = 173;
            // 
            // metroLabel42
            // 
            this.metroLabel42.AutoSize = true;
            this.metroLabel42.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.metroLabel42.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel42.ForeColor = System.Drawing.Color.DimGray;
            this.metroLabel42.Location = new System.Drawing.Point(11, 2);
            this.metroLabel42.Name = "metroLabel42";
            this.metroLabel42.Size = new System.Drawing.Size(158, 21);
            this.metroLabel42.TabIndex = 165;
            this.metroLabel42.Text = "Common Parameters";
            // 
            // p_instanceOccupancy
            // 
            this.p_instanceOccupancy.Controls.Add(this.flowLayoutPanel2);
            this.p_instanceOccupancy.Controls.Add(this.panel18);
            this.p_instanceOccupancy.Controls.Add(this.metroLabel27);
            this.p_instanceOccupancy.Location = new System.Drawing.Point(0, 89);
            this.p_instanceOccupancy.Margin = new System.Windows.Forms.Padding(0);
            this.p_instanceOccupancy.Name = "p_instanceOccupancy";
            this.p_instanceOccupancy.Size = new System.Drawing.Size(488, 275);
            this.p_instanceOccupancy.TabIndex = 184;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel2.Controls.Add(this.panel17);
            this.flowLayoutPanel2.Controls.Add(this.panel21);
            this.flowLayoutPanel2.Controls.Add(this.panel22);
            this.flowLayoutPanel2.Controls.Add(this.panel24);
            this.flowLayoutPanel2.Controls.Add(this.panel25);
            this.flowLayoutPanel2.Controls.Add(this.panel26);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(0, 31);
            this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(474, 242);
            this.flowLayoutPanel2.TabIndex = 203;
            // 
            // panel17
            // 
            this.panel17.Controls.Add(this.metroLabel15);
            this.panel17.Controls.Add(this.rb_instOccEvOccupiedNo);
            this.panel17.Controls.Add(this.rb_instOccEvOccupiedYes);
            this.panel17.Location = new System.Drawing.Point(0, 0);
            this.panel17.Margin = new System.Windows.Forms.Padding(0);
            this.panel17.Name = "panel17";
            this.panel17.Size = new System.Drawing.Size(474, 30);
            this.panel17.TabIndex = 199;
            // 
            // metroLabel15
            // 
            this.metroLabel15.AutoSize = true;
            this.metroLabel15.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel15.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel15.ForeColor = System.Drawing.Color.Black;
            this.metroLabel15.Location = new System.Drawing.Point(14, 8);
            this.metroLabel15.Name = "metroLabel15";
            this.metroLabel15.Size = new System.Drawing.Size(140, 15);
            this.metroLabel15.TabIndex = 196;
            this.metroLabel15.Text = "Occupied Event Enabled?";
            // 
            // rb_instOccEvOccupiedNo
            // 
            this.rb_instOccEvOccupiedNo.AutoSize = true;
            this.rb_instOccEvOccupiedNo.ForeColor = System.Drawing.Color.Black;
            this.rb_instOccEvOccupiedNo.Location = new System.Drawing.Point(262, 8);
            this.rb_instOccEvOccupiedNo.Name = "rb_instOccEvOccupiedNo";
            this.rb_instOccEvOccupiedNo.Size = new System.Drawing.Size(39, 15);
            this.rb_instOccEvOccupiedNo.TabIndex = 198;
            this.rb_instOccEvOccupiedNo.Text = "No";
            this.rb_instOccEvOccupiedNo.UseSelectable = true;
            this.rb_instOccEvOccupiedNo.Validated += new System.EventHandler(this.InstanceControlValidated);
            // 
            // rb_instOccEvOccupiedYes
            // 
            this.rb_instOccEvOccupiedYes.AutoSize = true;
            this.rb_instOccEvOccupiedYes.ForeColor = System.Drawing.Color.Black;
            this.rb_instOccEvOccupiedYes.Location = new System.Drawing.Point(215, 8);
            this.rb_instOccEvOccupiedYes.Name = "rb_instOccEvOccupiedYes";
            this.rb_instOccEvOccupiedYes.Size = new System.Drawing.Size(41, 15);
            this.rb_instOccEvOccupiedYes.TabIndex = 197;
            this.rb_instOccEvOccupiedYes.Text = "Yes";
            this.rb_instOccEvOccupiedYes.UseSelectable = true;
            this.rb_instOccEvOccupiedYes.Validated += new System.EventHandler(this.InstanceControlValidated);
            // 
            // panel21
            // 
            this.panel21.Controls.Add(this.metroLabel16);
            this.panel21.Controls.Add(this.rb_instOccEvVacantNo);
            this.panel21.Controls.Add(this.rb_instOccEvVacantYes);
            this.panel21.Location = new System.Drawing.Point(0, 30);
            this.panel21.Margin = new System.Windows.Forms.Padding(0);
            this.panel21.Name = "panel21";
            this.panel21.Size = new System.Drawing.Size(474, 30);
            this.panel21.TabIndex = 200;
            // 
            // metroLabel16
            // 
            this.metroLabel16.AutoSize = true;
            this.metroLabel16.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel16.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel16.ForeColor = System.Drawing.Color.Black;
            this.metroLabel16.Location = new System.Drawing.Point(14, 8);
            this.metroLabel16.Name = "metroLabel16";
            this.metroLabel16.Size = new System.Drawing.Size(125, 15);
            this.metroLabel16.TabIndex = 196;
            this.metroLabel16.Text = "Vacant Event Enabled?";
            // 
            // rb_instOccEvVacantNo
            // 
            this.rb_instOccEvVacantNo.AutoSize = true;
            this.rb_instOccEvVacantNo.ForeColor = System.Drawing.Color.Black;
            this.rb_instOccEvVacantNo.Location = new System.Drawing.Point(262, 8);
            this.rb_instOccEvVacantNo.Name = "rb_instOccEvVacantNo";
            this.rb_instOccEvVacantNo.Size = new System.Drawing.Size(39, 15);
            this.rb_instOccEvVacantNo.TabIndex = 198;
            this.rb_instOccEvVacantNo.Text = "No";
            this.rb_instOccEvVacantNo.UseSelectable = true;
            this.rb_instOccEvVacantNo.Validated += new System.EventHandler(this.InstanceControlValidated);
            // 
            // rb_instOccEvVacantYes
            // 
            this.rb_instOccEvVacantYes.AutoSize = true;
            this.rb_instOccEvVacantYes.ForeColor = System.Drawing.Color.Black;
            this.rb_instOccEvVacantYes.Location = new System.Drawing.Point(215, 8);
            this.rb_instOccEvVacantYes.Name = "rb_instOccEvVacantYes";
            this.rb_instOccEvVacantYes.Size = new System.Drawing.Size(41, 15);
            this.rb_instOccEvVacantYes.TabIndex = 197;
            this.rb_instOccEvVacantYes.Text = "Yes";
            this.rb_instOccEvVacantYes.UseSelectable = true;
            this.rb_instOccEvVacantYes.Validated += new System.EventHandler(this.InstanceControlValidated);
            // 
            // panel22
            // 
            this.panel22.Controls.Add(this.metroLabel18);
            this.panel22.Controls.Add(this.rb_instOccEvRepeatNo);
            this.panel22.Controls.Add(this.rb_instOccEvRepeatYes);
            this.panel22.Location = new System.Drawing.Point(0, 60);
            this.panel22.Margin = new System.Windows.Forms.Padding(0);
            this.panel22.Name = "panel22";
            this.panel22.Size = new System.Drawing.Size(474, 30);
            this.panel22.TabIndex = 201;
            // 
            // metroLabel18
            // 
            this.metroLabel18.AutoSize = true;
            this.metroLabel18.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel18.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel18.ForeColor = System.Drawing.Color.Black;
            this.metroLabel18.Location = new System.Drawing.Point(14, 8);
            this.metroLabel18.Name = "metroLabel18";
            this.metroLabel18.Size = new System.Drawing.Size(125, 15);
            this.metroLabel18.TabIndex = 196;
            this.metroLabel18.Text = "Repeat Event Enabled?";
            // 
            // rb_instOccEvRepeatNo
            // 
            this.rb_instOccEvRepeatNo.AutoSize = true;
            this.rb_instOccEvRepeatNo.ForeColor = System.Drawing.Color.Black;
            this.rb_instOccEvRepeatNo.Location = new System.Drawing.Point(262, 8);
            this.rb_instOccEvRepeatNo.Name = "rb_instOccEvRepeatNo";
            this.rb_instOccEvRepeatNo.Size = new System.Drawing.Size(39, 15);
            this.rb_instOccEvRepeatNo.TabIndex = 198;
            this.rb_instOccEvRepeatNo.Text = "No";
            this.rb_instOccEvRepeatNo.UseSelectable = true;
            this.rb_instOccEvRepeatNo.Validated += new System.EventHandler(this.InstanceControlValidated);
            // 
            // rb_instOccEvRepeatYes
            // 
            this.rb_instOccEvRepeatYes.AutoSize = true;
            this.rb_instOccEvRepeatYes.ForeColor = System.Drawing.Color.Black;
            this.rb_instOccEvRepeatYes.Location = new System.Drawing.Point(215, 8);
            this.rb_instOccEvRepeatYes.Name = "rb_instOccEvRepeatYes";
            this.rb_instOccEvRepeatYes.Size = new System.Drawing.Size(41, 15);
            this.rb_instOccEvRepeatYes.TabIndex = 197;
            this.rb_instOccEvRepeatYes.Text = "Yes";
            this.rb_instOccEvRepeatYes.UseSelectable = true;
            this.rb_instOccEvRepeatYes.Validated += new System.EventHandler(this.InstanceControlValidated);
            // 
            // panel24
            // 
            this.panel24.Controls.Add(this.metroLabel19);
            this.panel24.Controls.Add(this.rb_instOccEvMovNo);
            this.panel24.Controls.Add(this.rb_instOccEvMovYes);
            this.panel24.Location = new System.Drawing.Point(0, 90);
            this.panel24.Margin = new System.Windows.Forms.Padding(0);
            this.panel24.Name = "panel24";
            this.panel24.Size = new System.Drawing.Size(474, 30);
            this.panel24.TabIndex = 202;
            // 
            // metroLabel19
            // 
            this.metroLabel19.AutoSize = true;
            this.metroLabel19.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel19.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel19.ForeColor = System.Drawing.Color.Black;
            this.metroLabel19.Location = new System.Drawing.Point(14, 8);
            this.metroLabel19.Name = "metroLabel19";
            this.metroLabel19.Size = new System.Drawing.Size(147, 15);
            this.metroLabel19.TabIndex = 196;
            this.metroLabel19.Text = "Movement Event Enabled?";
            // 
            // rb_instOccEvMovNo
            // 
            this.rb_instOccEvMovNo.AutoSize = true;
            this.rb_instOccEvMovNo.ForeColor = System.Drawing.Color.Black;
            this.rb_instOccEvMovNo.Location = new System.Drawing.Point(262, 8);
            this.rb_instOccEvMovNo.Name = "rb_instOccEvMovNo";
            this.rb_instOccEvMovNo.Size = new System.Drawing.Size(39, 15);
            this.rb_instOccEvMovNo.TabIndex = 198;
            this.rb_instOccEvMovNo.Text = "No";
            this.rb_instOccEvMovNo.UseSelectable = true;
            this.rb_instOccEvMovNo.Validated += new System.EventHandler(this.InstanceControlValidated);
            // 
            // rb_instOccEvMovYes
            // 
            this.rb_instOccEvMovYes.AutoSize = true;
            this.rb_instOccEvMovYes.ForeColor = System.Drawing.Color.Black;
            this.rb_instOccEvMovYes.Location = new System.Drawing.Point(215, 8);
            this.rb_instOccEvMovYes.Name = "rb_instOccEvMovYes";
            this.rb_instOccEvMovYes.Size = new System.Drawing.Size(41, 15);
            this.rb_instOccEvMovYes.TabIndex = 197;
            this.rb_instOccEvMovYes.Text = "Yes";
            this.rb_instOccEvMovYes.UseSelectable = true;
            this.rb_instOccEvMovYes.Validated += new System.EventHandler(this.InstanceControlValidated);
            // 
            // panel25
            // 
            this.panel25.Controls.Add(this.metroLabel20);
            this.panel25.Controls.Add(this.rb_instOccEvNoMovNo);
            this.panel25.Controls.Add(this.rb_instOccEvNoMovYes);
            this.panel25.Location = new System.Drawing.Point(0, 120);
            this.panel25.Margin = new System.Windows.Forms.Padding(0);
            this.panel25.Name = "panel25";
            this.panel25.Size = new System.Drawing.Size(474, 30);
            this.panel25.TabIndex = 200;
            // 
            // metroLabel20
            // 
            this.metroLabel20.AutoSize = true;
            this.metroLabel20.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel20.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel20.ForeColor = System.Drawing.Color.Black;
            this.metroLabel20.Location = new System.Drawing.Point(14, 8);
            this.metroLabel20.Name = "metroLabel20";
            this.metroLabel20.Size = new System.Drawing.Size(166, 15);
            this.metroLabel20.TabIndex = 196;
            this.metroLabel20.Text = "No Movement Event Enabled?";
            // 
            // rb_instOccEvNoMovNo
            // 
            this.rb_instOccEvNoMovNo.AutoSize = true;
            this.rb_instOccEvNoMovNo.ForeColor = System.Drawing.Color.Black;
            this.rb_instOccEvNoMovNo.Location = new System.Drawing.Point(262, 8);
            this.rb_instOccEvNoMovNo.Name = "rb_instOccEvNoMovNo";
            this.rb_instOccEvNoMovNo.Size = new System.Drawing.Size(39, 15);
            this.rb_instOccEvNoMovNo.TabIndex = 198;
            this.rb_instOccEvNoMovNo.Text = "No";
            this.rb_instOccEvNoMovNo.UseSelectable = true;
            this.rb_instOccEvNoMovNo.Validated += new System.EventHandler(this.InstanceControlValidated);
            // 
            // rb_instOccEvNoMovYes
            // 
            this.rb_instOccEvNoMovYes.AutoSize = true;
            this.rb_instOccEvNoMovYes.ForeColor = System.Drawing.Color.Black;
            this.rb_instOccEvNoMovYes.Location = new System.Drawing.Point(215, 8);
            this.rb_instOccEvNoMovYes.Name = "rb_instOccEvNoMovYes";
            this.rb_instOccEvNoMovYes.Size = new System.Drawing.Size(41, 15);
            this.rb_instOccEvNoMovYes.TabIndex = 197;
            this.rb_instOccEvNoMovYes.Text = "Yes";
            this.rb_instOccEvNoMovYes.UseSelectable = true;
            this.rb_instOccEvNoMovYes.Validated += new System.EventHandler(this.InstanceControlValidated);
            // 
            // panel26
            // 
            this.panel26.Controls.Add(this.cb_instOccReporttimeDis);
            this.panel26.Controls.Add(this.cb_instOccHoldtimeDis);
            this.panel26.Controls.Add(this.metroLabel43);
            this.panel26.Controls.Add(this.metroLabel41);
            this.panel26.Controls.Add(this.metroLabel37);
            this.panel26.Controls.Add(this.metroLabel25);
            this.panel26.Controls.Add(this.nb_instOccDeadtime);
            this.panel26.Controls.Add(this.metroLabel24);
            this.panel26.Controls.Add(this.nb_instOccReporttime);
            this.panel26.Controls.Add(this.metroLabel22);
            this.panel26.Controls.Add(this.nb_instOccHoldtime);
            this.panel26.Location = new System.Drawing.Point(0, 150);
            this.panel26.Margin = new System.Windows.Forms.Padding(0);
            this.panel26.Name = "panel26";
            this.panel26.Size = new System.Drawing.Size(474, 92);
            this.panel26.TabIndex = 204;
            // 
            // cb_instOccReporttimeDis
            // 
            this.cb_instOccReporttimeDis.AutoSize = true;
            this.cb_instOccReporttimeDis.Location = new System.Drawing.Point(343, 36);
            this.cb_instOccReporttimeDis.Name = "cb_instOccReporttimeDis";
            this.cb_instOccReporttimeDis.Size = new System.Drawing.Size(68, 15);
            this.cb_instOccReporttimeDis.Style = MetroFramework.MetroColorStyle.Teal;
            this.cb_instOccReporttimeDis.TabIndex = 205;
            this.cb_instOccReporttimeDis.Text = "Disabled";
            this.cb_instOccReporttimeDis.UseSelectable = true;
            this.cb_instOccReporttimeDis.CheckedChanged += new System.EventHandler(this.cb_instOccReporttimeDis_CheckedChanged);
            this.cb_instOccReporttimeDis.Validated += new System.EventHandler(this.InstanceControlValidated);
            // 
            // cb_instOccHoldtimeDis
            // 
            this.cb_instOccHoldtimeDis.AutoSize = true;
            this.cb_instOccHoldtimeDis.Location = new System.Drawing.Point(343, 8);
            this.cb_instOccHoldtimeDis.Name = "cb_instOccHoldtimeDis";
            this.cb_instOccHoldtimeDis.Size = new System.Drawing.Size(68, 15);
            this.cb_instOccHoldtimeDis.Style = MetroFramework.MetroColorStyle.Teal;
            this.cb_instOccHoldtimeDis.TabIndex = 204;
            this.cb_instOccHoldtimeDis.Text = "Disabled";
            this.cb_instOccHoldtimeDis.UseSelectable = true;
            this.cb_instOccHoldtimeDis.CheckedChanged += new System.EventHandler(this.cb_instOccHoldtimeDis_CheckedChanged);
            this.cb_instOccHoldtimeDis.Validated += new System.EventHandler(this.InstanceControlValidated);
            // 
            // metroLabel43
            // 
            this.metroLabel43.AutoSize = true;
            this.metroLabel43.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel43.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel43.ForeColor = System.Drawing.Color.Black;
            this.metroLabel43.Location = new System.Drawing.Point(293, 9);
            this.metroLabel43.Name = "metroLabel43";
            this.metroLabel43.Size = new System.Drawing.Size(12, 15);
            this.metroLabel43.TabIndex = 203;
            this.metroLabel43.Text = "s";
            // 
            // metroLabel41
            // 
            this.metroLabel41.AutoSize = true;
            this.metroLabel41.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel41.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel41.ForeColor = System.Drawing.Color.Black;
            this.metroLabel41.Location = new System.Drawing.Point(293, 36);
            this.metroLabel41.Name = "metroLabel41";
            this.metroLabel41.Size = new System.Drawing.Size(12, 15);
            this.metroLabel41.TabIndex = 202;
            this.metroLabel41.Text = "s";
            // 
            // metroLabel37
            // 
            this.metroLabel37.AutoSize = true;
            this.metroLabel37.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel37.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel37.ForeColor = System.Drawing.Color.Black;
            this.metroLabel37.Location = new System.Drawing.Point(293, 64);
            this.metroLabel37.Name = "metroLabel37";
            this.metroLabel37.Size = new System.Drawing.Size(23, 15);
            this.metroLabel37.TabIndex = 201;
            this.metroLabel37.Text = "ms";
            // 
            // metroLabel25
            // 
            this.metroLabel25.AutoSize = true;
            this.metroLabel25.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel25.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel25.ForeColor = System.Drawing.Color.Black;
            this.metroLabel25.Location = new System.Drawing.Point(14, 64);
            this.metroLabel25.Name = "metroLabel25";
            this.metroLabel25.Size = new System.Drawing.Size(64, 15);
            this.metroLabel25.TabIndex = 199;
            this.metroLabel25.Text = "Dead Time";
            // 
            // nb_instOccDeadtime
            // 
            this.nb_instOccDeadtime.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.nb_instOccDeadtime.Increment = new decimal(new int[] {50,
            0,
            0,
            0});
            this.nb_instOccDeadtime.Location = new System.Drawing.Point(215, 61);
            this.nb_instOccDeadtime.Maximum = new decimal(new int[] {12750,
            0,
            0,
            0});
            this.nb_instOccDeadtime.Name = "nb_instOccDeadtime";
            this.nb_instOccDeadtime.Size = new System.Drawing.Size(72, 23);
            this.nb_instOccDeadtime.TabIndex = 200;
            this.nb_instOccDeadtime.Value = new decimal(new int[] {2,
            0,
            0,
            0});
            this.nb_instOccDeadtime.ValueChanged += new System.EventHandler(this.DeadTimeValueChanged);
            this.nb_instOccDeadtime.Validated += new System.EventHandler(this.InstanceControlValidated);
            // 
            // metroLabel24
            // 
            this.metroLabel24.AutoSize = true;
            this.metroLabel24.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel24.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel24.ForeColor = System.Drawing.Color.Black;
            this.metroLabel24.Location = new System.Drawing.Point(14, 36);
            this.metroLabel24.Name = "metroLabel24";
            this.metroLabel24.Size = new System.Drawing.Size(72, 15);
            this.metroLabel24.TabIndex = 197;
            this.metroLabel24.Text = "Report Time";
            // 
            // nb_instOccReporttime
            // 
            this.nb_instOccReporttime.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.nb_instOccReporttime.Location = new System.Drawing.Point(215, 34);
            this.nb_instOccReporttime.Maximum = new decimal(new int[] {255,
            0,
            0,
            0});
            this.nb_instOccReporttime.Minimum = new decimal(new int[] {1,
            0,
            0,
            0});
            this.nb_instOccReporttime.Name = "nb_instOccReporttime";
            this.nb_instOccReporttime.Size = new System.Drawing.Size(72, 23);
            this.nb_instOccReporttime.TabIndex = 198;
            this.nb_instOccReporttime.Value = new decimal(new int[] {2,
            0,
            0,
            0});
            this.nb_instOccReporttime.Validated += new System.EventHandler(this.InstanceControlValidated);
            // 
            // metroLabel22
            // 
            this.metroLabel22.AutoSize = true;
            this.metroLabel22.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel22.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel22.ForeColor = System.Drawing.Color.Black;
            this.metroLabel22.Location = new System.Drawing.Point(14, 8);
            this.metroLabel22.Name = "metroLabel22";
            this.metroLabel22.Size = new System.Drawing.Size(63, 15);
            this.metroLabel22.TabIndex = 196;
            this.metroLabel22.Text = "Hold Time";
            // 
            // nb_instOccHoldtime
            // 
            this.nb_instOccHoldtime.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.nb_instOccHoldtime.Increment = new decimal(new int[] {10,
            0,
            0,
            0});
            this.nb_instOccHoldtime.Location = new System.Drawing.Point(215, 7);
            this.nb_instOccHoldtime.Maximum = new decimal(new int[] {2540,
            0,
            0,
            0});
            this.nb_instOccHoldtime.Minimum = new decimal(new int[] {1,
            0,
            0,
            0});
            this.nb_instOccHoldtime.Name = "nb_instOccHoldtime";
            this.nb_instOccHoldtime.Size = new System.Drawing.Size(72, 23);
            this.nb_instOccHoldtime.TabIndex = 196;
            this.nb_instOccHoldtime.Value = new decimal(new int[] {2,
            0,
            0,
            0});
            this.nb_instOccHoldtime.ValueChanged += new System.EventHandler(this.HoldTimeValueChanged);
            this.nb_instOccHoldtime.Validated += new System.EventHandler(this.InstanceControlValidated);
            // 
            // panel18
            // 
            this.panel18.BackColor = System.Drawing.Color.LightGray;
            this.panel18.Location = new System.Drawing.Point(17, 27);
            this.panel18.Name = "panel18";
            this.panel18.Size = new System.Drawing.Size(428, 1);
            this.panel18.TabIndex = 173;
            // 
            // metroLabel27
            // 
            this.metroLabel27.AutoSize = true;
            this.metroLabel27.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.metroLabel27.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel27.ForeColor = System.Drawing.Color.DimGray;
            this.metroLabel27.Location = new System.Drawing.Point(11, 2);
            this.metroLabel27.Name = "metroLabel27";
            this.metroLabel27.Size = new System.Drawing.Size(169, 21);
            this.metroLabel27.TabIndex = 165;
            this.metroLabel27.Text = "Occupancy Parameters";
            // 
            // p_instanceLight
            // 
            this.p_instanceLight.Controls.Add(this.flowLayoutPanel3);
            this.p_instanceLight.Controls.Add(this.panel34);
            this.p_instanceLight.Controls.Add(this.metroLabel34);
            this.p_instanceLight.Location = new System.Drawing.Point(0, 364);
            this.p_instanceLight.Margin = new System.Windows.Forms.Padding(0);
            this.p_instanceLight.Name = "p_instanceLight";
            this.p_instanceLight.Size = new System.Drawing.Size(488, 218);
            this.p_instanceLight.TabIndex = 204;
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.AutoSize = true;
            this.flowLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel3.Controls.Add(this.panel28);
            this.flowLayoutPanel3.Controls.Add(this.panel33);
            this.flowLayoutPanel3.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel3.Location = new System.Drawing.Point(0, 31);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(474, 176);
            this.flowLayoutPanel3.TabIndex = 203;
            // 
            // panel28
            // 
            this.panel28.Controls.Add(this.metroLabel21);
            this.panel28.Controls.Add(this.rb_instLightEvIllumNo);
            this.panel28.Controls.Add(this.rb_instLightEvIllumYes);
            this.panel28.Location = new System.Drawing.Point(0, 0);
            this.panel28.Margin = new System.Windows.Forms.Padding(0);
            this.panel28.Name = "panel28";
            this.panel28.Size = new System.Drawing.Size(474, 30);
            this.panel28.TabIndex = 199;
            // 
            // metroLabel21
            // 
            this.metroLabel21.AutoSize = true;
            this.metroLabel21.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel21.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel21.ForeColor = System.Drawing.Color.Black;
            this.metroLabel21.Location = new System.Drawing.Point(14, 8);
            this.metroLabel21.Name = "metroLabel21";
            this.metroLabel21.Size = new System.Drawing.Size(178, 15);
            this.metroLabel21.TabIndex = 196;
            this.metroLabel21.Text = "Illuminance level Event Enabled?";
            // 
            // rb_instLightEvIllumNo
            // 
            this.rb_instLightEvIllumNo.AutoSize = true;
            this.rb_instLightEvIllumNo.ForeColor = System.Drawing.Color.Black;
            this.rb_instLightEvIllumNo.Location = new System.Drawing.Point(262, 8);
            this.rb_instLightEvIllumNo.Name = "rb_instLightEvIllumNo";
            this.rb_instLightEvIllumNo.Size = new System.Drawing.Size(39, 15);
            this.rb_instLightEvIllumNo.TabIndex = 198;
            this.rb_instLightEvIllumNo.Text = "No";
            this.rb_instLightEvIllumNo.UseSelectable = true;
            this.rb_instLightEvIllumNo.Validated += new System.EventHandler(this.InstanceControlValidated);
            // 
            // rb_instLightEvIllumYes
            // 
            this.rb_instLightEvIllumYes.AutoSize = true;
            this.rb_instLightEvIllumYes.ForeColor = System.Drawing.Color.Black;
            this.rb_instLightEvIllumYes.Location = new System.Drawing.Point(215, 8);
            this.rb_instLightEvIllumYes.Name = "rb_instLightEvIllumYes";
            this.rb_instLightEvIllumYes.Size = new System.Drawing.Size(41, 15);
            this.rb_instLightEvIllumYes.TabIndex = 197;
            this.rb_instLightEvIllumYes.Text = "Yes";
            this.rb_instLightEvIllumYes.UseSelectable = true;
            this.rb_instLightEvIllumYes.Validated += new System.EventHandler(this.InstanceControlValidated);
            // 
            // panel33
            // 
            this.panel33.Controls.Add(this.metroLabel46);
            this.panel33.Controls.Add(this.b_instLightCalibration);
            this.panel33.Controls.Add(this.metroLabel47);
            this.panel33.Controls.Add(this.metroLabel45);
            this.panel33.Controls.Add(this.metroLabel44);
            this.panel33.Controls.Add(this.cb_instLightReporttimeDis);
            this.panel33.Controls.Add(this.metroLabel26);
            this.panel33.Controls.Add(this.nb_instLightHys);
            this.panel33.Controls.Add(this.metroLabel31);
            this.panel33.Controls.Add(this.nb_instLightHysMin);
            this.panel33.Controls.Add(this.metroLabel32);
            this.panel33.Controls.Add(this.nb_instLightDeadtime);
            this.panel33.Controls.Add(this.metroLabel33);
            this.panel33.Controls.Add(this.nb_instLightReporttime);
            this.panel33.Location = new System.Drawing.Point(0, 30);
            this.panel33.Margin = new System.Windows.Forms.Padding(0);
            this.panel33.Name = "panel33";
            this.panel33.Size = new System.Drawing.Size(474, 146);
            this.panel33.TabIndex = 204;
            // 
            // metroLabel46
            // 
            this.metroLabel46.AutoSize = true;
            this.metroLabel46.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel46.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel46.ForeColor = System.Drawing.Color.Black;
            this.metroLabel46.Location = new System.Drawing.Point(15, 120);
            this.metroLabel46.Name = "metroLabel46";
            this.metroLabel46.Size = new System.Drawing.Size(101, 15);
            this.metroLabel46.TabIndex = 210;
            this.metroLabel46.Text = "Check Calibration";
            // 
            // b_instLightCalibration
            // 
            this.b_instLightCalibration.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_instLightCalibration.ForeColor = System.Drawing.Color.DimGray;
            this.b_instLightCalibration.Location = new System.Drawing.Point(215, 117);
            this.b_instLightCalibration.Name = "b_instLightCalibration";
            this.b_instLightCalibration.Size = new System.Drawing.Size(72, 23);
            this.b_instLightCalibration.TabIndex = 209;
            this.b_instLightCalibration.Text = "View";
            this.b_instLightCalibration.UseSelectable = true;
            this.b_instLightCalibration.Click += new System.EventHandler(this.b_instLightCalibration_Click);
            // 
            // metroLabel47
            // 
            this.metroLabel47.AutoSize = true;
            this.metroLabel47.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel47.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel47.ForeColor = System.Drawing.Color.Black;
            this.metroLabel47.Location = new System.Drawing.Point(293, 92);
            this.metroLabel47.Name = "metroLabel47";
            this.metroLabel47.Size = new System.Drawing.Size(17, 15);
            this.metroLabel47.TabIndex = 208;
            this.metroLabel47.Text = "%";
            // 
            // metroLabel45
            // 
            this.metroLabel45.AutoSize = true;
            this.metroLabel45.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel45.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel45.ForeColor = System.Drawing.Color.Black;
            this.metroLabel45.Location = new System.Drawing.Point(293, 9);
            this.metroLabel45.Name = "metroLabel45";
            this.metroLabel45.Size = new System.Drawing.Size(12, 15);
            this.metroLabel45.TabIndex = 207;
            this.metroLabel45.Text = "s";
            // 
            // metroLabel44
            // 
            this.metroLabel44.AutoSize = true;
            this.metroLabel44.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel44.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel44.ForeColor = System.Drawing.Color.Black;
            this.metroLabel44.Location = new System.Drawing.Point(293, 36);
            this.metroLabel44.Name = "metroLabel44";
            this.metroLabel44.Size = new System.Drawing.Size(23, 15);
            this.metroLabel44.TabIndex = 206;
            this.metroLabel44.Text = "ms";
            // 
            // cb_instLightReporttimeDis
            // 
            this.cb_instLightReporttimeDis.AutoSize = true;
            this.cb_instLightReporttimeDis.Location = new System.Drawing.Point(343, 8);
            this.cb_instLightReporttimeDis.Name = "cb_instLightReporttimeDis";
            this.cb_instLightReporttimeDis.Size = new System.Drawing.Size(68, 15);
            this.cb_instLightReporttimeDis.Style = MetroFramework.MetroColorStyle.Teal;
            this.cb_instLightReporttimeDis.TabIndex = 205;
            this.cb_instLightReporttimeDis.Text = "Disabled";
            this.cb_instLightReporttimeDis.UseSelectable = true;
            this.cb_instLightReporttimeDis.CheckedChanged += new System.EventHandler(this.cb_instLightReporttimeDis_CheckedChanged);
            this.cb_instLightReporttimeDis.Validated += new System.EventHandler(this.InstanceControlValidated);
            // 
            // metroLabel26
            // 
            this.metroLabel26.AutoSize = true;
            this.metroLabel26.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel26.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel26.ForeColor = System.Drawing.Color.Black;
            this.metroLabel26.Location = new System.Drawing.Point(14, 92);
            this.metroLabel26.Name = "metroLabel26";
            this.metroLabel26.Size = new System.Drawing.Size(60, 15);
            this.metroLabel26.TabIndex = 201;
            this.metroLabel26.Text = "Hysteresis";
            // 
            // nb_instLightHys
            // 
            this.nb_instLightHys.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.nb_instLightHys.Location = new System.Drawing.Point(215, 88);
            this.nb_instLightHys.Maximum = new decimal(new int[] {25,
            0,
            0,
            0});
            this.nb_instLightHys.Name = "nb_instLightHys";
            this.nb_instLightHys.Size = new System.Drawing.Size(72, 23);
            this.nb_instLightHys.TabIndex = 202;
            this.nb_instLightHys.Value = new decimal(new int[] {2,
            0,
            0,
            0});
            this.nb_instLightHys.Validated += new System.EventHandler(this.InstanceControlValidated);
            // 
            // metroLabel31
            // 
            this.metroLabel31.AutoSize = true;
            this.metroLabel31.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel31.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel31.ForeColor = System.Drawing.Color.Black;
            this.metroLabel31.Location = new System.Drawing.Point(14, 64);
            this.metroLabel31.Name = "metroLabel31";
            this.metroLabel31.Size = new System.Drawing.Size(84, 15);
            this.metroLabel31.TabIndex = 199;
            this.metroLabel31.Text = "Hysteresis Min";
            // 
            // nb_instLightHysMin
            // 
            this.nb_instLightHysMin.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.nb_instLightHysMin.Location = new System.Drawing.Point(215, 61);
            this.nb_instLightHysMin.Maximum = new decimal(new int[] {255,
            0,
            0,
            0});
            this.nb_instLightHysMin.Name = "nb_instLightHysMin";
            this.nb_instLightHysMin.Size = new System.Drawing.Size(72, 23);
            this.nb_instLightHysMin.TabIndex = 200;
            this.nb_instLightHysMin.Value = new decimal(new int[] {2,
            0,
            0,
            0});
            this.nb_instLightHysMin.Validated += new System.EventHandler(this.InstanceControlValidated);
            // 
            // metroLabel32
            // 
            this.metroLabel32.AutoSize = true;
            this.metroLabel32.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel32.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel32.ForeColor = System.Drawing.Color.Black;
            this.metroLabel32.Location = new System.Drawing.Point(14, 36);
            this.metroLabel32.Name = "metroLabel32";
            this.metroLabel32.Size = new System.Drawing.Size(64, 15);
            this.metroLabel32.TabIndex = 197;
            this.metroLabel32.Text = "Dead Time";
            // 
            // nb_instLightDeadtime
            // 
            this.nb_instLightDeadtime.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.nb_instLightDeadtime.Increment = new decimal(new int[] {50,
            0,
            0,
            0});
            this.nb_instLightDeadtime.Location = new System.Drawing.Point(215, 34);
            this.nb_instLightDeadtime.Maximum = new decimal(new int[] {12750,
            0,
            0,
            0});
            this.nb_instLightDeadtime.Name = "nb_instLightDeadtime";
            this.nb_instLightDeadtime.Size = new System.Drawing.Size(72, 23);
            this.nb_instLightDeadtime.TabIndex = 198;
            this.nb_instLightDeadtime.Value = new decimal(new int[] {2,
            0,
            0,
            0});
            this.nb_instLightDeadtime.ValueChanged += new System.EventHandler(this.DeadTimeValueChanged);
            this.nb_instLightDeadtime.Validated += new System.EventHandler(this.InstanceControlValidated);
            // 
            // metroLabel33
            // 
            this.metroLabel33.AutoSize = true;
            this.metroLabel33.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel33.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel33.ForeColor = System.Drawing.Color.Black;
            this.metroLabel33.Location = new System.Drawing.Point(14, 8);
            this.metroLabel33.Name = "metroLabel33";
            this.metroLabel33.Size = new System.Drawing.Size(72, 15);
            this.metroLabel33.TabIndex = 196;
            this.metroLabel33.Text = "Report Time";
            // 
            // nb_instLightReporttime
            // 
            this.nb_instLightReporttime.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.nb_instLightReporttime.Location = new System.Drawing.Point(215, 7);
            this.nb_instLightReporttime.Maximum = new decimal(new int[] {255,
            0,
            0,
            0});
            this.nb_instLightReporttime.Minimum = new decimal(new int[] {1,
            0,
            0,
            0});
            this.nb_instLightReporttime.Name = "nb_instLightReporttime";
            this.nb_instLightReporttime.Size = new System.Drawing.Size(72, 23);
            this.nb_instLightReporttime.TabIndex = 196;
            this.nb_instLightReporttime.Value = new decimal(new int[] {2,
            0,
            0,
            0});
            this.nb_instLightReporttime.Validated += new System.EventHandler(this.InstanceControlValidated);
            // 
            // panel34
            // 
            this.panel34.BackColor = System.Drawing.Color.LightGray;
            this.panel34.Location = new System.Drawing.Point(17, 27);
            this.panel34.Name = "panel34";
            this.panel34.Size = new System.Drawing.Size(428, 1);
            this.panel34.TabIndex = 173;
            // 
            // metroLabel34
            // 
            this.metroLabel34.AutoSize = true;
            this.metroLabel34.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.metroLabel34.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel34.ForeColor = System.Drawing.Color.DimGray;
            this.metroLabel34.Location = new System.Drawing.Point(11, 2);
            this.metroLabel34.Name = "metroLabel34";
            this.metroLabel34.Size = new System.Drawing.Size(128, 21);
            this.metroLabel34.TabIndex = 165;
            this.metroLabel34.Text = "Light Parameters";
            // 
            // p_delete
            // 
            this.p_delete.Controls.Add(this.metroLabel39);
            this.p_delete.Controls.Add(this.b_instanceDelete);
            this.p_delete.Controls.Add(this.metroLabel38);
            this.p_delete.Controls.Add(this.b_instanceClone);
            this.p_delete.Controls.Add(this.panel15);
            this.p_delete.Location = new System.Drawing.Point(0, 582);
            this.p_delete.Margin = new System.Windows.Forms.Padding(0);
            this.p_delete.Name = "p_delete";
            this.p_delete.Size = new System.Drawing.Size(488, 82);
            this.p_delete.TabIndex = 208;
            // 
            // metroLabel39
            // 
            this.metroLabel39.AutoSize = true;
            this.metroLabel39.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel39.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel39.ForeColor = System.Drawing.Color.Black;
            this.metroLabel39.Location = new System.Drawing.Point(14, 23);
            this.metroLabel39.Name = "metroLabel39";
            this.metroLabel39.Size = new System.Drawing.Size(100, 15);
            this.metroLabel39.TabIndex = 190;
            this.metroLabel39.Text = "Delete Instance(s)";
            // 
            // b_instanceDelete
            // 
            this.b_instanceDelete.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_instanceDelete.ForeColor = System.Drawing.Color.DimGray;
            this.b_instanceDelete.Location = new System.Drawing.Point(215, 20);
            this.b_instanceDelete.Name = "b_instanceDelete";
            this.b_instanceDelete.Size = new System.Drawing.Size(72, 23);
            this.b_instanceDelete.TabIndex = 189;
            this.b_instanceDelete.Text = "Delete";
            this.b_instanceDelete.UseSelectable = true;
            this.b_instanceDelete.Click += new System.EventHandler(this.b_instanceDelete_Click);
            // 
            // metroLabel38
            // 
            this.metroLabel38.AutoSize = true;
            this.metroLabel38.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel38.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel38.ForeColor = System.Drawing.Color.Black;
            this.metroLabel38.Location = new System.Drawing.Point(14, 51);
            this.metroLabel38.Name = "metroLabel38";
            this.metroLabel38.Size = new System.Drawing.Size(85, 15);
            this.metroLabel38.TabIndex = 193;
            this.metroLabel38.Text = "Clone Instance";
            // 
            // b_instanceClone
            // 
            this.b_instanceClone.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_instanceClone.ForeColor = System.Drawing.Color.DimGray;
            this.b_instanceClone.Location = new System.Drawing.Point(215, 49);
            this.b_instanceClone.Name = "b_instanceClone";
            this.b_instanceClone.Size = new System.Drawing.Size(72, 23);
            this.b_instanceClone.TabIndex = 192;
            this.b_instanceClone.Text = "Clone";
            this.b_instanceClone.UseSelectable = true;
            this.b_instanceClone.Click += new System.EventHandler(this.b_instanceClone_Click);
            // 
            // panel15
            // 
            this.panel15.BackColor = System.Drawing.Color.LightGray;
            this.panel15.Location = new System.Drawing.Point(12, 9);
            this.panel15.Name = "panel15";
            this.panel15.Size = new System.Drawing.Size(433, 1);
            this.panel15.TabIndex = 191;
            // 
            // metroLabel28
            // 
            this.metroLabel28.AutoSize = true;
            this.metroLabel28.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel28.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel28.ForeColor = System.Drawing.Color.Black;
            this.metroLabel28.Location = new System.Drawing.Point(14, 33);
            this.metroLabel28.Name = "metroLabel28";
            this.metroLabel28.Size = new System.Drawing.Size(80, 15);
            this.metroLabel28.TabIndex = 206;
            this.metroLabel28.Text = "Instance Type";
            // 
            // cb_instanceType
            // 
            this.cb_instanceType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_instanceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_instanceType.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.cb_instanceType.FormattingEnabled = true;
            this.cb_instanceType.Items.AddRange(new object[] {
            "3: Occupancy Sensor",
            "4: Light Sensor"});
            this.cb_instanceType.Location = new System.Drawing.Point(215, 30);
            this.cb_instanceType.Name = "cb_instanceType";
            this.cb_instanceType.Size = new System.Drawing.Size(136, 24);
            this.cb_instanceType.TabIndex = 205;
            this.cb_instanceType.SelectedIndexChanged += new System.EventHandler(this.cb_instanceType_SelectedIndexChanged);
            this.cb_instanceType.Validated += new System.EventHandler(this.cb_instanceType_Validated);
            // 
            // metroLabel36
            // 
            this.metroLabel36.AutoSize = true;
            this.metroLabel36.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel36.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel36.ForeColor = System.Drawing.Color.Black;
            this.metroLabel36.Location = new System.Drawing.Point(14, 61);
            this.metroLabel36.Name = "metroLabel36";
            this.metroLabel36.Size = new System.Drawing.Size(98, 15);
            this.metroLabel36.TabIndex = 186;
            this.metroLabel36.Text = "Instance Number";
            // 
            // panel20
            // 
            this.panel20.BackColor = System.Drawing.Color.LightGray;
            this.panel20.Location = new System.Drawing.Point(15, 25);
            this.panel20.Name = "panel20";
            this.panel20.Size = new System.Drawing.Size(433, 1);
            this.panel20.TabIndex = 172;
            // 
            // customPanel3
            // 
            this.customPanel3.BorderColor = System.Drawing.Color.Transparent;
            this.customPanel3.Controls.Add(this.panel23);
            this.customPanel3.Controls.Add(this.metroLabel55);
            this.customPanel3.Controls.Add(this.metroRadioButton5);
            this.customPanel3.Controls.Add(this.metroRadioButton6);
            this.customPanel3.Controls.Add(this.metroLabel56);
            this.customPanel3.Controls.Add(this.numericBoxEx10);
            this.customPanel3.Controls.Add(this.metroLabel57);
        }
    }
}
