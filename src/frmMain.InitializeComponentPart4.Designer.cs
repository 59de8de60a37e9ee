namespace QuameTix
{
    partial class frmMain
    {
        private void InitializeComponentPart4()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.l_signalsCounter.Name = "l_signalsCounter";
            this.tt_signals.SetToolTip(this.l_signalsCounter, resources.GetString("l_signalsCounter.ToolTip"));
            this.tt_common.SetToolTip(this.l_signalsCounter, resources.GetString("l_signalsCounter.ToolTip1"));
            resources.ApplyResources(this.fl_signals, "fl_signals");
            this.fl_signals.BackColor = System.Drawing.Color.White;
            this.fl_signals.Controls.Add(this.b_Check);
            this.fl_signals.Controls.Add(this.b_deleteRow);
            this.fl_signals.Controls.Add(this.n_rowsAdd);
            this.fl_signals.Controls.Add(this.b_insertMultipleRows);
            this.fl_signals.Controls.Add(this.b_moveDown);
            this.fl_signals.Controls.Add(this.b_moveUp);
            this.fl_signals.Controls.Add(this.b_signalsFontSize);
            this.fl_signals.Controls.Add(this.b_export);
            this.fl_signals.Controls.Add(this.b_import);
            this.fl_signals.Controls.Add(this.b_signalsConfig);
            this.fl_signals.Controls.Add(this.cb_signalsHideDisabled);
            this.fl_signals.Name = "fl_signals";
            this.tt_common.SetToolTip(this.fl_signals, resources.GetString("fl_signals.ToolTip"));
            this.tt_signals.SetToolTip(this.fl_signals, resources.GetString("fl_signals.ToolTip1"));
            // 
            // n_rowsAdd
            // 
            resources.ApplyResources(this.n_rowsAdd, "n_rowsAdd");
            this.n_rowsAdd.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.n_rowsAdd.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.n_rowsAdd.Name = "n_rowsAdd";
            this.tt_common.SetToolTip(this.n_rowsAdd, resources.GetString("n_rowsAdd.ToolTip"));
            this.tt_signals.SetToolTip(this.n_rowsAdd, resources.GetString("n_rowsAdd.ToolTip1"));
            this.n_rowsAdd.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // b_moveDown
            // 
            resources.ApplyResources(this.b_moveDown, "b_moveDown");
            this.b_moveDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_moveDown.ForeColor = System.Drawing.Color.DimGray;
            this.b_moveDown.Name = "b_moveDown";
            this.tt_signals.SetToolTip(this.b_moveDown, resources.GetString("b_moveDown.ToolTip"));
            this.tt_common.SetToolTip(this.b_moveDown, resources.GetString("b_moveDown.ToolTip1"));
            this.b_moveDown.UseSelectable = true;
            this.b_moveDown.UseVisualStyleBackColor = false;
            this.b_moveDown.Click += new System.EventHandler(this.b_moveDown_Click);
            // 
            // b_moveUp
            // 
            resources.ApplyResources(this.b_moveUp, "b_moveUp");
            this.b_moveUp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_moveUp.ForeColor = System.Drawing.Color.DimGray;
            this.b_moveUp.Name = "b_moveUp";
            this.tt_signals.SetToolTip(this.b_moveUp, resources.GetString("b_moveUp.ToolTip"));
            this.tt_common.SetToolTip(this.b_moveUp, resources.GetString("b_moveUp.ToolTip1"));
            this.b_moveUp.UseSelectable = true;
            this.b_moveUp.UseVisualStyleBackColor = false;
            this.b_moveUp.Click += new System.EventHandler(this.b_moveUp_Click);
            // 
            // b_signalsFontSize
            // 
            resources.ApplyResources(this.b_signalsFontSize, "b_signalsFontSize");
            this.b_signalsFontSize.BackgroundImage = global::QuameTix.Properties.Resources.fontSize;
            this.b_signalsFontSize.Name = "b_signalsFontSize";
            this.b_signalsFontSize.TabStop = false;
            this.tt_common.SetToolTip(this.b_signalsFontSize, resources.GetString("b_signalsFontSize.ToolTip"));
            this.tt_signals.SetToolTip(this.b_signalsFontSize, resources.GetString("b_signalsFontSize.ToolTip1"));
            this.b_signalsFontSize.Click += new System.EventHandler(this.b_signalsFontSize_Click);
            this.b_signalsFontSize.MouseEnter += new System.EventHandler(this.b_signalsFontSize_MouseEnter);
            this.b_signalsFontSize.MouseLeave += new System.EventHandler(this.b_signalsFontSize_MouseLeave);
            // 
            // b_export
            // 
            resources.ApplyResources(this.b_export, "b_export");
            this.b_export.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_export.ForeColor = System.Drawing.Color.DimGray;
            this.b_export.Name = "b_export";
            this.tt_signals.SetToolTip(this.b_export, resources.GetString("b_export.ToolTip"));
            this.tt_common.SetToolTip(this.b_export, resources.GetString("b_export.ToolTip1"));
            this.b_export.UseSelectable = true;
            this.b_export.UseVisualStyleBackColor = false;
            this.b_export.Click += new System.EventHandler(this.b_Export_Click);
            // 
            // b_import
            // 
            resources.ApplyResources(this.b_import, "b_import");
            this.b_import.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_import.ForeColor = System.Drawing.Color.DimGray;
            this.b_import.Name = "b_import";
            this.tt_signals.SetToolTip(this.b_import, resources.GetString("b_import.ToolTip"));
            this.tt_common.SetToolTip(this.b_import, resources.GetString("b_import.ToolTip1"));
            this.b_import.UseSelectable = true;
            this.b_import.UseVisualStyleBackColor = false;
            this.b_import.Click += new System.EventHandler(this.b_import_Click);
            // 
            // b_signalsConfig
            // 
            resources.ApplyResources(this.b_signalsConfig, "b_signalsConfig");
            this.b_signalsConfig.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_signalsConfig.ForeColor = System.Drawing.Color.DimGray;
            this.b_signalsConfig.Name = "b_signalsConfig";
            this.tt_signals.SetToolTip(this.b_signalsConfig, resources.GetString("b_signalsConfig.ToolTip"));
            this.tt_common.SetToolTip(this.b_signalsConfig, resources.GetString("b_signalsConfig.ToolTip1"));
            this.b_signalsConfig.UseSelectable = true;
            this.b_signalsConfig.UseVisualStyleBackColor = false;
            this.b_signalsConfig.Click += new System.EventHandler(this.b_signalsConfig_Click);
            // 
            // cb_signalsHideDisabled
            // 
            resources.ApplyResources(this.cb_signalsHideDisabled, "cb_signalsHideDisabled");
            this.cb_signalsHideDisabled.ForeColor = System.Drawing.Color.Black;
            this.cb_signalsHideDisabled.Name = "cb_signalsHideDisabled";
            this.cb_signalsHideDisabled.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_signals.SetToolTip(this.cb_signalsHideDisabled, resources.GetString("cb_signalsHideDisabled.ToolTip"));
            this.tt_common.SetToolTip(this.cb_signalsHideDisabled, resources.GetString("cb_signalsHideDisabled.ToolTip1"));
            this.cb_signalsHideDisabled.UseSelectable = true;
            this.cb_signalsHideDisabled.CheckedChanged += new System.EventHandler(this.cb_signalsHideDisabled_CheckedChanged);
            // 
            // tp_uploadDownload
            // 
            resources.ApplyResources(this.tp_uploadDownload, "tp_uploadDownload");
            this.tp_uploadDownload.BackColor = System.Drawing.Color.White;
            this.tp_uploadDownload.Controls.Add(this.ct_sendReceiveTab);
            this.tp_uploadDownload.Controls.Add(this.p_status);
            this.tp_uploadDownload.Name = "tp_uploadDownload";
            this.tt_signals.SetToolTip(this.tp_uploadDownload, resources.GetString("tp_uploadDownload.ToolTip"));
            this.tt_common.SetToolTip(this.tp_uploadDownload, resources.GetString("tp_uploadDownload.ToolTip1"));
            // 
            // ct_sendReceiveTab
            // 
            resources.ApplyResources(this.ct_sendReceiveTab, "ct_sendReceiveTab");
            this.ct_sendReceiveTab.Controls.Add(this.tabPage1);
            this.ct_sendReceiveTab.Controls.Add(this.tabPage4);
            this.ct_sendReceiveTab.Multiline = true;
            this.ct_sendReceiveTab.Name = "ct_sendReceiveTab";
            this.ct_sendReceiveTab.SelectedIndex = 0;
            this.ct_sendReceiveTab.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tt_common.SetToolTip(this.ct_sendReceiveTab, resources.GetString("ct_sendReceiveTab.ToolTip"));
            this.tt_signals.SetToolTip(this.ct_sendReceiveTab, resources.GetString("ct_sendReceiveTab.ToolTip1"));
            this.ct_sendReceiveTab.SelectedIndexChanged += new System.EventHandler(this.ct_sendReceiveTab_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.BackColor = System.Drawing.Color.White;
            this.tabPage1.Controls.Add(this.panel6);
            this.tabPage1.Controls.Add(this.p_send);
            this.tabPage1.Controls.Add(this.label23);
            this.tabPage1.Name = "tabPage1";
            this.tt_signals.SetToolTip(this.tabPage1, resources.GetString("tabPage1.ToolTip"));
            this.tt_common.SetToolTip(this.tabPage1, resources.GetString("tabPage1.ToolTip1"));
            // 
            // panel6
            // 
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.BackColor = System.Drawing.Color.LightGray;
            this.panel6.Name = "panel6";
            this.tt_signals.SetToolTip(this.panel6, resources.GetString("panel6.ToolTip"));
            this.tt_common.SetToolTip(this.panel6, resources.GetString("panel6.ToolTip1"));
            // 
            // p_send
            // 
            resources.ApplyResources(this.p_send, "p_send");
            this.p_send.Controls.Add(this.label17);
            this.p_send.Controls.Add(this.rb_sendXBL);
            this.p_send.Controls.Add(this.rb_sendComplete);
            this.p_send.Controls.Add(this.rb_sendProject);
            this.p_send.Controls.Add(this.b_saveXBL);
            this.p_send.Controls.Add(this.b_loadXBL);
            this.p_send.Controls.Add(this.b_send);
            this.p_send.Name = "p_send";
            this.tt_signals.SetToolTip(this.p_send, resources.GetString("p_send.ToolTip"));
            this.tt_common.SetToolTip(this.p_send, resources.GetString("p_send.ToolTip1"));
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label17.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label17.ForeColor = System.Drawing.Color.Black;
            this.label17.Name = "label17";
            this.tt_signals.SetToolTip(this.label17, resources.GetString("label17.ToolTip"));
            this.tt_common.SetToolTip(this.label17, resources.GetString("label17.ToolTip1"));
            this.label17.WrapToLine = true;
            // 
            // rb_sendXBL
            // 
            resources.ApplyResources(this.rb_sendXBL, "rb_sendXBL");
            this.rb_sendXBL.Name = "rb_sendXBL";
            this.rb_sendXBL.UseSelectable = true;
            // 
            // rb_sendComplete
            // 
            resources.ApplyResources(this.rb_sendComplete, "rb_sendComplete");
            this.rb_sendComplete.Checked = true;
            this.rb_sendComplete.Name = "rb_sendComplete";
            this.rb_sendComplete.TabStop = true;
            this.tt_common.SetToolTip(this.rb_sendComplete, resources.GetString("rb_sendComplete.ToolTip"));
            this.tt_signals.SetToolTip(this.rb_sendComplete, resources.GetString("rb_sendComplete.ToolTip1"));
            this.rb_sendComplete.UseSelectable = true;
            // 
            // rb_sendProject
            // 
            resources.ApplyResources(this.rb_sendProject, "rb_sendProject");
            this.rb_sendProject.Name = "rb_sendProject";
            this.tt_common.SetToolTip(this.rb_sendProject, resources.GetString("rb_sendProject.ToolTip"));
            this.tt_signals.SetToolTip(this.rb_sendProject, resources.GetString("rb_sendProject.ToolTip1"));
            this.rb_sendProject.UseSelectable = true;
            // 
            // rb_sendXBL
            // 
            resources.ApplyResources(this.rb_sendXBL, "rb_sendXBL");
            this.rb_sendXBL.Name = "rb_sendXBL";
            this.tt_common.SetToolTip(this.rb_sendXBL, resources.GetString("rb_sendXBL.ToolTip"));
            this.tt_signals.SetToolTip(this.rb_sendXBL, resources.GetString("rb_sendXBL.ToolTip1"));
            this.rb_sendXBL.UseSelectable = true;
            // 
            // b_saveXBL
            // 
            resources.ApplyResources(this.b_saveXBL, "b_saveXBL");
            this.b_saveXBL.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_saveXBL.ForeColor = System.Drawing.Color.DimGray;
            this.b_saveXBL.Name = "b_saveXBL";
            this.tt_common.SetToolTip(this.b_saveXBL, resources.GetString("b_saveXBL.ToolTip"));
            this.tt_signals.SetToolTip(this.b_saveXBL, resources.GetString("b_saveXBL.ToolTip1"));
            this.b_saveXBL.UseSelectable = true;
            this.b_saveXBL.UseVisualStyleBackColor = false;
            this.b_saveXBL.Click += new System.EventHandler(this.b_save_Click);
            // 
            // b_loadXBL
            // 
            resources.ApplyResources(this.b_loadXBL, "b_loadXBL");
            this.b_loadXBL.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_loadXBL.ForeColor = System.Drawing.Color.DimGray;
            this.b_loadXBL.Name = "b_loadXBL";
            this.tt_common.SetToolTip(this.b_loadXBL, resources.GetString("b_loadXBL.ToolTip"));
            this.tt_signals.SetToolTip(this.b_loadXBL, resources.GetString("b_loadXBL.ToolTip1"));
            this.b_loadXBL.UseSelectable = true;
            this.b_loadXBL.UseVisualStyleBackColor = false;
            this.b_loadXBL.Click += new System.EventHandler(this.b_loadXBL_Click);
            // 
            // b_send
            // 
            resources.ApplyResources(this.b_send, "b_send");
            this.b_send.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_send.ForeColor = System.Drawing.Color.DimGray;
            this.b_send.Name = "b_send";
            this.tt_common.SetToolTip(this.b_send, resources.GetString("b_send.ToolTip"));
            this.tt_signals.SetToolTip(this.b_send, resources.GetString("b_send.ToolTip1"));
            this.b_send.UseSelectable = true;
            this.b_send.UseVisualStyleBackColor = false;
            this.b_send.Click += new System.EventHandler(this.b_send_Click);
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label23.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label23.ForeColor = System.Drawing.Color.DimGray;
            this.label23.Name = "label23";
            this.tt_signals.SetToolTip(this.label23, resources.GetString("label23.ToolTip"));
            this.tt_common.SetToolTip(this.label23, resources.GetString("label23.ToolTip1"));
            // 
            // tabPage4
            // 
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.BackColor = System.Drawing.Color.White;
            this.tabPage4.Controls.Add(this.label15);
            this.tabPage4.Controls.Add(this.p_receive);
            this.tabPage4.Controls.Add(this.panel7);
            this.tabPage4.Name = "tabPage4";
            this.tt_signals.SetToolTip(this.tabPage4, resources.GetString("tabPage4.ToolTip"));
            this.tt_common.SetToolTip(this.tabPage4, resources.GetString("tabPage4.ToolTip1"));
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label15.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label15.ForeColor = System.Drawing.Color.DimGray;
            this.label15.Name = "label15";
            this.tt_signals.SetToolTip(this.label15, resources.GetString("label15.ToolTip"));
            this.tt_common.SetToolTip(this.label15, resources.GetString("label15.ToolTip1"));
            // 
            // p_receive
            // 
            resources.ApplyResources(this.p_receive, "p_receive");
            this.p_receive.Controls.Add(this.label24);
            this.p_receive.Controls.Add(this.b_Receive);
            this.p_receive.Controls.Add(this.rb_receiveComplete);
            this.p_receive.Controls.Add(this.rb_receiveXBL);
            this.p_receive.Controls.Add(this.rb_receiveProject);
            this.p_receive.Name = "p_receive";
            this.tt_signals.SetToolTip(this.p_receive, resources.GetString("p_receive.ToolTip"));
            this.tt_common.SetToolTip(this.p_receive, resources.GetString("p_receive.ToolTip1"));
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label24.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label24.ForeColor = System.Drawing.Color.Black;
            this.label24.Name = "label24";
            this.tt_signals.SetToolTip(this.label24, resources.GetString("label24.ToolTip"));
            this.tt_common.SetToolTip(this.label24, resources.GetString("label24.ToolTip1"));
            this.label24.WrapToLine = true;
            // 
            // rb_receiveComplete
            // 
            resources.ApplyResources(this.rb_receiveComplete, "rb_receiveComplete");
            this.rb_receiveComplete.Checked = true;
            this.rb_receiveComplete.Name = "rb_receiveComplete";
            this.rb_receiveComplete.TabStop = true;
            this.rb_receiveComplete.UseSelectable = true;
            // 
            // rb_receiveXBL
            // 
            resources.ApplyResources(this.rb_receiveXBL, "rb_receiveXBL");
            this.rb_receiveXBL.Name = "rb_receiveXBL";
            this.tt_common.SetToolTip(this.rb_receiveXBL, resources.GetString("rb_receiveXBL.ToolTip"));
            this.tt_signals.SetToolTip(this.rb_receiveXBL, resources.GetString("rb_receiveXBL.ToolTip1"));
            this.rb_receiveXBL.UseSelectable = true;
            // 
            // rb_receiveProject
            // 
            resources.ApplyResources(this.rb_receiveProject, "rb_receiveProject");
            this.rb_receiveProject.Name = "rb_receiveProject";
            this.tt_common.SetToolTip(this.rb_receiveProject, resources.GetString("rb_receiveProject.ToolTip"));
            this.tt_signals.SetToolTip(this.rb_receiveProject, resources.GetString("rb_receiveProject.ToolTip1"));
            this.rb_receiveProject.UseSelectable = true;
            // 
            // rb_receiveComplete
            // 
            resources.ApplyResources(this.rb_receiveComplete, "rb_receiveComplete");
            this.rb_receiveComplete.Checked = true;
            this.rb_receiveComplete.Name = "rb_receiveComplete";
            this.rb_receiveComplete.TabStop = true;
            this.tt_common.SetToolTip(this.rb_receiveComplete, resources.GetString("rb_receiveComplete.ToolTip"));
            this.tt_signals.SetToolTip(this.rb_receiveComplete, resources.GetString("rb_receiveComplete.ToolTip1"));
            this.rb_receiveComplete.UseSelectable = true;
            // 
            // panel7
            // 
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.BackColor = System.Drawing.Color.LightGray;
            this.panel7.Name = "panel7";
            this.tt_signals.SetToolTip(this.panel7, resources.GetString("panel7.ToolTip"));
            this.tt_common.SetToolTip(this.panel7, resources.GetString("panel7.ToolTip1"));
            // 
            // p_status
            // 
            resources.ApplyResources(this.p_status, "p_status");
            this.p_status.Controls.Add(this.pb_checkSending);
            this.p_status.Controls.Add(this.pb_checkGeneration);
            this.p_status.Controls.Add(this.pb_checkProject);
            this.p_status.Controls.Add(this.pb_checkConnected);
            this.p_status.Controls.Add(this.l_checkSending);
            this.p_status.Controls.Add(this.l_bytesSent);
            this.p_status.Controls.Add(this.l_checkGeneration);
            this.p_status.Controls.Add(this.l_transfering);
            this.p_status.Controls.Add(this.l_checkProject);
            this.p_status.Controls.Add(this.l_checkConnected);
            this.p_status.Controls.Add(this.pb_transferXBL);
            this.p_status.Name = "p_status";
            this.tt_signals.SetToolTip(this.p_status, resources.GetString("p_status.ToolTip"));
            this.tt_common.SetToolTip(this.p_status, resources.GetString("p_status.ToolTip1"));
            // 
            // pb_checkSending
            // 
            resources.ApplyResources(this.pb_checkSending, "pb_checkSending");
            this.pb_checkSending.Name = "pb_checkSending";
            this.pb_checkSending.TabStop = false;
            this.tt_common.SetToolTip(this.pb_checkSending, resources.GetString("pb_checkSending.ToolTip"));
            this.tt_signals.SetToolTip(this.pb_checkSending, resources.GetString("pb_checkSending.ToolTip1"));
            // 
            // pb_checkGeneration
            // 
            resources.ApplyResources(this.pb_checkGeneration, "pb_checkGeneration");
            this.pb_checkGeneration.Name = "pb_checkGeneration";
            this.pb_checkGeneration.TabStop = false;
            this.tt_common.SetToolTip(this.pb_checkGeneration, resources.GetString("pb_checkGeneration.ToolTip"));
            this.tt_signals.SetToolTip(this.pb_checkGeneration, resources.GetString("pb_checkGeneration.ToolTip1"));
            // 
            // pb_checkProject
            // 
            resources.ApplyResources(this.pb_checkProject, "pb_checkProject");
            this.pb_checkProject.Name = "pb_checkProject";
            this.pb_checkProject.TabStop = false;
            this.tt_common.SetToolTip(this.pb_checkProject, resources.GetString("pb_checkProject.ToolTip"));
            this.tt_signals.SetToolTip(this.pb_checkProject, resources.GetString("pb_checkProject.ToolTip1"));
            // 
            // pb_checkConnected
            // 
            resources.ApplyResources(this.pb_checkConnected, "pb_checkConnected");
            this.pb_checkConnected.Name = "pb_checkConnected";
            this.pb_checkConnected.TabStop = false;
            this.tt_common.SetToolTip(this.pb_checkConnected, resources.GetString("pb_checkConnected.ToolTip"));
            this.tt_signals.SetToolTip(this.pb_checkConnected, resources.GetString("pb_checkConnected.ToolTip1"));
            // 
            // l_checkSending
            // 
            resources.ApplyResources(this.l_checkSending, "l_checkSending");
            this.l_checkSending.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_checkSending.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_checkSending.ForeColor = System.Drawing.Color.Black;
            this.l_checkSending.Name = "l_checkSending";
            this.tt_signals.SetToolTip(this.l_checkSending, resources.GetString("l_checkSending.ToolTip"));
            this.tt_common.SetToolTip(this.l_checkSending, resources.GetString("l_checkSending.ToolTip1"));
            // 
            // l_bytesSent
            // 
            resources.ApplyResources(this.l_bytesSent, "l_bytesSent");
            this.l_bytesSent.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_bytesSent.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_bytesSent.ForeColor = System.Drawing.Color.Black;
            this.l_bytesSent.Name = "l_bytesSent";
            this.tt_signals.SetToolTip(this.l_bytesSent, resources.GetString("l_bytesSent.ToolTip"));
            this.tt_common.SetToolTip(this.l_bytesSent, resources.GetString("l_bytesSent.ToolTip1"));
            // 
            // l_checkGeneration
            // 
            resources.ApplyResources(this.l_checkGeneration, "l_checkGeneration");
            this.l_checkGeneration.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_checkGeneration.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_checkGeneration.ForeColor = System.Drawing.Color.Black;
            this.l_checkGeneration.Name = "l_checkGeneration";
            this.tt_signals.SetToolTip(this.l_checkGeneration, resources.GetString("l_checkGeneration.ToolTip"));
            this.tt_common.SetToolTip(this.l_checkGeneration, resources.GetString("l_checkGeneration.ToolTip1"));
            // 
            // l_transfering
            // 
            resources.ApplyResources(this.l_transfering, "l_transfering");
            this.l_transfering.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_transfering.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_transfering.ForeColor = System.Drawing.Color.Black;
            this.l_transfering.Name = "l_transfering";
            this.tt_signals.SetToolTip(this.l_transfering, resources.GetString("l_transfering.ToolTip"));
            this.tt_common.SetToolTip(this.l_transfering, resources.GetString("l_transfering.ToolTip1"));
            // 
            // l_checkProject
            // 
            resources.ApplyResources(this.l_checkProject, "l_checkProject");
            this.l_checkProject.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_checkProject.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_checkProject.ForeColor = System.Drawing.Color.Black;
            this.l_checkProject.Name = "l_checkProject";
            this.tt_signals.SetToolTip(this.l_checkProject, resources.GetString("l_checkProject.ToolTip"));
            this.tt_common.SetToolTip(this.l_checkProject, resources.GetString("l_checkProject.ToolTip1"));
            // 
            // l_checkConnected
            // 
            resources.ApplyResources(this.l_checkConnected, "l_checkConnected");
            this.l_checkConnected.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_checkConnected.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_checkConnected.ForeColor = System.Drawing.Color.Black;
            this.l_checkConnected.Name = "l_checkConnected";
            this.tt_signals.SetToolTip(this.l_checkConnected, resources.GetString("l_checkConnected.ToolTip"));
            this.tt_common.SetToolTip(this.l_checkConnected, resources.GetString("l_checkConnected.ToolTip1"));
            // 
            // pb_transferXBL
            // 
            resources.ApplyResources(this.pb_transferXBL, "pb_transferXBL");
            this.pb_transferXBL.Name = "pb_transferXBL";
            this.tt_common.SetToolTip(this.pb_transferXBL, resources.GetString("pb_transferXBL.ToolTip"));
            this.tt_signals.SetToolTip(this.pb_transferXBL, resources.GetString("pb_transferXBL.ToolTip1"));
            // 
            // tp_diagnosticTab
            // 
            resources.ApplyResources(this.tp_diagnosticTab, "tp_diagnosticTab");
            this.tp_diagnosticTab.BackColor = System.Drawing.Color.White;
            this.tp_diagnosticTab.Controls.Add(this.p_diagnostic);
            this.tp_diagnosticTab.Name = "tp_diagnosticTab";
            this.tt_signals.SetToolTip(this.tp_diagnosticTab, resources.GetString("tp_diagnosticTab.ToolTip"));
            this.tt_common.SetToolTip(this.tp_diagnosticTab, resources.GetString("tp_diagnosticTab.ToolTip1"));
            // 
            // p_diagnostic
            // 
            resources.ApplyResources(this.p_diagnostic, "p_diagnostic");
            this.p_diagnostic.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this.p_diagnostic.Theme = new WeifenLuo.WinFormsUI.Docking.VS2015LightTheme();
            this.p_diagnostic.Name = "p_diagnostic";
            this.tt_common.SetToolTip(this.p_diagnostic, resources.GetString("p_diagnostic.ToolTip"));
            this.tt_signals.SetToolTip(this.p_diagnostic, resources.GetString("p_diagnostic.ToolTip1"));
            // 
            // pb_logoJalvirix
            // 
            resources.ApplyResources(this.pb_logoJalvirix, "pb_logoJalvirix");
            this.pb_logoJalvirix.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.pb_logoJalvirix.Name = "pb_logoJalvirix";
            this.pb_logoJalvirix.TabStop = false;
            this.tt_common.SetToolTip(this.pb_logoJalvirix, resources.GetString("pb_logoJalvirix.ToolTip"));
            this.tt_signals.SetToolTip(this.pb_logoJalvirix, resources.GetString("pb_logoJalvirix.ToolTip1"));
            // 
            // p_welcomePanel2
            // 
            resources.ApplyResources(this.p_welcomePanel2, "p_welcomePanel2");
            this.p_welcomePanel2.Name = "p_welcomePanel2";
            this.tt_signals.SetToolTip(this.p_welcomePanel2, resources.GetString("p_welcomePanel2.ToolTip"));
            this.tt_common.SetToolTip(this.p_welcomePanel2, resources.GetString("p_welcomePanel2.ToolTip1"));
            // 
            // b_shrink
            // 
            resources.ApplyResources(this.b_shrink, "b_shrink");
            this.b_shrink.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(80)))), ((int)(((byte)(179)))));
            this.b_shrink.BackgroundImage = global::QuameTix.Properties.Resources.compress_up;
            this.b_shrink.Name = "b_shrink";
            this.b_shrink.TabStop = false;
            this.tt_common.SetToolTip(this.b_shrink, resources.GetString("b_shrink.ToolTip"));
            this.tt_signals.SetToolTip(this.b_shrink, resources.GetString("b_shrink.ToolTip1"));
            this.b_shrink.Click += new System.EventHandler(this.b_shrink_Click);
            this.b_shrink.MouseEnter += new System.EventHandler(this.b_shrink_MouseEnter);
            this.b_shrink.MouseLeave += new System.EventHandler(this.b_shrink_MouseLeave);
            // 
            // tt_signals
            // 
            this.tt_signals.StyleManager = null;
            // 
            // frmMain
            // 
            resources.ApplyResources(this, "$this");
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mpb_loadProject);
            this.Controls.Add(this.pb_logoJalvirix);
            this.Controls.Add(this.p_welcomePanel2);
            this.Controls.Add(this.b_shrink);
            this.Controls.Add(this.p_connected);
            this.Controls.Add(this.ms_generalMenu);
            this.Controls.Add(this.p_welcomePanel);
            this.Controls.Add(this.ct_mainControlTab);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.KeyPreview = true;
            this.MainMenuStrip = this.ms_generalMenu;
            this.Name = "frmMain";
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            this.tt_signals.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.tt_common.SetToolTip(this, resources.GetString("$this.ToolTip1"));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.onClose);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).EndInit();
            this.splitContainerMain.ResumeLayout(false);
            this.flp_startMenu.ResumeLayout(false);
            this.flp_startMenu.PerformLayout();
            this.p_moduleNews.ResumeLayout(false);
            this.p_moduleNews.PerformLayout();
            this.p_moduleStart.ResumeLayout(false);
            this.p_moduleStart.PerformLayout();
            this.p_moduleRecent.ResumeLayout(false);
            this.p_moduleRecent.PerformLayout();
            this.p_moduleImport.ResumeLayout(false);
            this.p_moduleImport.PerformLayout();
            this.ms_generalMenu.ResumeLayout(false);
            this.ms_generalMenu.PerformLayout();
            this.p_welcomePanel.ResumeLayout(false);
            this.p_connected.ResumeLayout(false);
            this.p_connected.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.b_subConnect)).EndInit();
            this.ct_mainControlTab.ResumeLayout(false);
            this.tp_mainTab.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tlp_connection.ResumeLayout(false);
            this.tlp_connection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_deviceInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            this.tp_configTab.ResumeLayout(false);
            this.ct_configControlTab.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.p_configGeneral.ResumeLayout(false);
            this.p_configGeneral.PerformLayout();
            this.p_internalExtra.ResumeLayout(false);
            this.p_internalExtra.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.p_conversions.ResumeLayout(false);
            this.p_conversions.PerformLayout();
            this.p_usbHost.ResumeLayout(false);
            this.p_usbHost.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage7.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.tp_signalsTab.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.p_signals.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_signals)).EndInit();
            this.fl_specific_controls.ResumeLayout(false);
            this.fl_specific_controls.PerformLayout();
            this.fl_signals.ResumeLayout(false);
            this.fl_signals.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.n_rowsAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b_signalsFontSize)).EndInit();
            this.tp_uploadDownload.ResumeLayout(false);
            this.ct_sendReceiveTab.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.p_send.ResumeLayout(false);
            this.p_send.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.p_receive.ResumeLayout(false);
            this.p_receive.PerformLayout();
            this.p_status.ResumeLayout(false);
            this.p_status.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_checkSending)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_checkGeneration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_checkProject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_checkConnected)).EndInit();
            this.tp_diagnosticTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb_logoJalvirix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b_shrink)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
