using MetroFramework.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO.Ports;
using System.Windows.Forms;
using MetroFramework;
using System.Net.NetworkInformation;
using ClosedXML.Excel;
using System.Drawing.Printing;
using QuameTix.Protocols;
using MetroFramework.Controls;
using System.Drawing;
using MetroFramework.Components;

namespace QuameTix.Protocols.DALI.External
{
    public partial class frmDiscoverDali : MetroForm
    {
        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary> 
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDiscoverDali));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tt_discoverDALI = new MetroFramework.Components.MetroToolTip();
            this.p_discover = new QuameTix.TransparentPanel();
            this.b_addDEBUGDevices = new MetroFramework.Controls.MetroButton();
            this.tlp_discoverDALI = new TableLayoutPanel();
            this.sc_split = new SplitContainer();
            this.p_ecgAssigned = new Panel();
            this.b_linkMultiECG = new MetroButton();
            this.b_unlinkECG = new MetroButton();
            this.panel1 = new Panel();
            this.dgv_ecgList = new DataGridView();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn9 = new DataGridViewTextBoxColumn();
            this.Column4 = new DataGridViewButtonColumn();
            this.Column5 = new DataGridViewButtonColumn();
            this.Column1 = new DataGridViewButtonColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.l_configuredECG = new MetroLabel();
            this.b_linkECG = new MetroButton();
            this.b_getECGConfig = new MetroButton();
            this.b_sendECGConfig = new MetroButton();
            this.b_ECGStatus = new MetroButton();
            this.l_countECG = new MetroLabel();
            this.p_instanceAssigned = new Panel();
            this.b_sendInstanceConfig = new MetroButton();
            this.b_getInstanceConfig = new MetroButton();
            this.b_InstanceStatus = new MetroButton();
            this.b_linkMultiInstance = new MetroButton();
            this.b_unlinkInstance = new MetroButton();
            this.panel7 = new Panel();
            this.dgv_inputDevList = new DataGridView();
            this.dataGridViewTextBoxColumn8 = new DataGridViewTextBoxColumn();
            this.Column8 = new DataGridViewTextBoxColumn();
            this.Column9 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn10 = new DataGridViewTextBoxColumn();
            this.Column10 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn11 = new DataGridViewTextBoxColumn();
            this.dataGridViewButtonColumn5 = new DataGridViewButtonColumn();
            this.dataGridViewButtonColumn6 = new DataGridViewButtonColumn();
            this.dataGridViewButtonColumn7 = new DataGridViewButtonColumn();
            this.Column11 = new DataGridViewButtonColumn();
            this.dataGridViewTextBoxColumn12 = new DataGridViewTextBoxColumn();
            this.b_linkInstance = new MetroButton();
            this.l_configuredInst = new MetroLabel();
            this.l_countInstances = new MetroLabel();
            this.p_scanECG = new Panel();
            this.b_deleteAddrAll = new MetroButton();
            this.b_addrAll = new MetroButton();
            this.panel2 = new Panel();
            this.dgv_scanList = new DataGridView();
            this.dataGridViewTextBoxColumn6 = new DataGridViewTextBoxColumn();
            this.Column6 = new DataGridViewTextBoxColumn();
            this.Column7 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewButtonColumn();
            this.l_configuredScan = new MetroLabel();
            this.b_scan = new MetroButton();
            this.l_countScanned = new MetroLabel();
            this.cb_hideLinkECGs = new MetroCheckBox();
            this.p_top = new Panel();
            this.panel3 = new Panel();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.p_channelSelect = new Panel();
            this.label66 = new MetroLabel();
            this.cb_channelSelector = new DropDownControls.ComboBoxEx();
            this.p_scanMode = new Panel();
            this.rb_scanBoth = new MetroRadioButton();
            this.rb_scanInstances = new MetroRadioButton();
            this.rb_scanECG = new MetroRadioButton();
            this.metroLabel1 = new MetroLabel();
            this.panel6 = new Panel();
            this.l_channelTitle = new MetroLabel();
            this.panel4 = new Panel();
            this.b_cancel = new MetroButton();
            this.b_save = new MetroButton();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewButtonColumn1 = new DataGridViewButtonColumn();
            this.dataGridViewButtonColumn2 = new DataGridViewButtonColumn();
            this.dataGridViewButtonColumn3 = new DataGridViewButtonColumn();
            this.dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
            this.dataGridViewButtonColumn4 = new DataGridViewButtonColumn();
            this.p_discover.SuspendLayout();
            this.tlp_discoverDALI.SuspendLayout();
            this.sc_split.Panel1.SuspendLayout();
            this.sc_split.Panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sc_split)).BeginInit();
            this.sc_split.SuspendLayout();
            this.p_ecgAssigned.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_ecgList)).BeginInit();
            this.p_instanceAssigned.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_inputDevList)).BeginInit();
            this.p_scanECG.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_scanList)).BeginInit();
            this.p_top.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.p_channelSelect.SuspendLayout();
            this.p_scanMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // tt_discoverDALI
            // 
            this.tt_discoverDALI.StyleManager = null;
            // 
            // p_discover
            // 
            resources.ApplyResources(this.p_discover, "p_discover");
            this.p_discover.Controls.Add(this.b_addDEBUGDevices);
            this.p_discover.Controls.Add(this.tlp_discoverDALI);
            this.p_discover.Controls.Add(this.panel6);
            this.p_discover.Controls.Add(this.l_channelTitle);
            this.p_discover.Controls.Add(this.panel4);
            this.p_discover.Controls.Add(this.b_cancel);
            this.p_discover.Controls.Add(this.b_save);
            this.p_discover.Name = "p_discover";
            // 
            // b_addDEBUGDevices
            // 
            resources.ApplyResources(this.b_addDEBUGDevices, "b_addDEBUGDevices");
            this.b_addDEBUGDevices.Name = "b_addDEBUGDevices";
            this.b_addDEBUGDevices.UseSelectable = true;
            this.b_addDEBUGDevices.Click += new System.EventHandler(this.b_addDEBUGDevices_Click);
            // 
            // tlp_discoverDALI
            // 
            resources.ApplyResources(this.tlp_discoverDALI, "tlp_discoverDALI");
            this.tlp_discoverDALI.Controls.Add(this.sc_split, 0, 1);
            this.tlp_discoverDALI.Controls.Add(this.p_scanECG, 1, 1);
            this.tlp_discoverDALI.Controls.Add(this.p_top, 0, 0);
            this.tlp_discoverDALI.Name = "tlp_discoverDALI";
            // 
            // sc_split
            // 
            resources.ApplyResources(this.sc_split, "sc_split");
            this.sc_split.BackColor = System.Drawing.Color.Silver;
            this.sc_split.Name = "sc_split";
            // 
            // sc_split.Panel1
            // 
            this.sc_split.Panel1.BackColor = System.Drawing.Color.White;
            this.sc_split.Panel1.Controls.Add(this.p_ecgAssigned);
            // 
            // sc_split.Panel2
            // 
            this.sc_split.Panel2.BackColor = System.Drawing.Color.White;
            this.sc_split.Panel2.Controls.Add(this.p_instanceAssigned);
            // 
            // p_ecgAssigned
            // 
            resources.ApplyResources(this.p_ecgAssigned, "p_ecgAssigned");
            this.p_ecgAssigned.Controls.Add(this.b_linkMultiECG);
            this.p_ecgAssigned.Controls.Add(this.b_unlinkECG);
            this.p_ecgAssigned.Controls.Add(this.panel1);
            this.p_ecgAssigned.Controls.Add(this.l_configuredECG);
            this.p_ecgAssigned.Controls.Add(this.b_linkECG);
            this.p_ecgAssigned.Controls.Add(this.b_getECGConfig);
            this.p_ecgAssigned.Controls.Add(this.b_sendECGConfig);
            this.p_ecgAssigned.Controls.Add(this.b_ECGStatus);
            this.p_ecgAssigned.Controls.Add(this.l_countECG);
            this.p_ecgAssigned.Name = "p_ecgAssigned";
            // 
            // b_linkMultiECG
            // 
            resources.ApplyResources(this.b_linkMultiECG, "b_linkMultiECG");
            this.b_linkMultiECG.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_linkMultiECG.ForeColor = System.Drawing.Color.DimGray;
            this.b_linkMultiECG.Name = "b_linkMultiECG";
            this.b_linkMultiECG.UseSelectable = true;
            this.b_linkMultiECG.UseVisualStyleBackColor = false;
            this.b_linkMultiECG.Click += new System.EventHandler(this.b_linkMultiECG_Click);
            // 
            // b_unlinkECG
            // 
            resources.ApplyResources(this.b_unlinkECG, "b_unlinkECG");
            this.b_unlinkECG.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_unlinkECG.ForeColor = System.Drawing.Color.DimGray;
            this.b_unlinkECG.Name = "b_unlinkECG";
            this.b_unlinkECG.UseSelectable = true;
            this.b_unlinkECG.UseVisualStyleBackColor = false;
            this.b_unlinkECG.Click += new System.EventHandler(this.b_unlinkECG_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(114)))), ((int)(((byte)(114)))), ((int)(((byte)(114)))));
            this.panel1.Controls.Add(this.dgv_ecgList);
            this.panel1.Name = "panel1";
            // 
            // dgv_ecgList
            // 
            this.dgv_ecgList.AllowUserToAddRows = false;
            this.dgv_ecgList.AllowUserToDeleteRows = false;
            this.dgv_ecgList.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dgv_ecgList, "dgv_ecgList");
            this.dgv_ecgList.BackgroundColor = System.Drawing.Color.White;
            this.dgv_ecgList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv_ecgList.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.dgv_ecgList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_ecgList.Columns.AddRange(new DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewTextBoxColumn9,
            this.Column4,
            this.Column5,
            this.Column1,
            this.Column2});
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(124)))));
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.WrapMode = DataGridViewTriState.False;
            this.dgv_ecgList.DefaultCellStyle = dataGridViewCellStyle7;
            this.dgv_ecgList.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dgv_ecgList.EnableHeadersVisualStyles = false;
            this.dgv_ecgList.GridColor = System.Drawing.Color.LightGray;
            this.dgv_ecgList.Name = "dgv_ecgList";
            this.dgv_ecgList.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = DataGridViewTriState.True;
            this.dgv_ecgList.RowHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.dgv_ecgList.RowHeadersVisible = false;
            this.dgv_ecgList.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgv_ecgList.RowTemplate.Height = 25;
            this.dgv_ecgList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv_ecgList.CellContentClick += new DataGridViewCellEventHandler(this.dgv_ecgList_CellContentClick);
            this.dgv_ecgList.CellDoubleClick += new DataGridViewCellEventHandler(this.dgv_linkedList_CellDoubleClick);
            this.dgv_ecgList.RowStateChanged += new DataGridViewRowStateChangedEventHandler(this.dgv_ecgList_RowStateChanged);
            this.dgv_ecgList.Scroll += new ScrollEventHandler(this.dgv_ecgList_Scroll);
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn9
            // 
            this.dataGridViewTextBoxColumn9.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn9, "dataGridViewTextBoxColumn9");
            this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            this.dataGridViewTextBoxColumn9.ReadOnly = true;
            this.dataGridViewTextBoxColumn9.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column4
            // 
            this.Column4.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.Column4, "Column4");
            this.Column4.Name = "Column4";
            this.Column4.Resizable = DataGridViewTriState.True;
            // 
            // Column5
            // 
            this.Column5.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.Column5, "Column5");
            this.Column5.Name = "Column5";
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.Column1.FlatStyle = FlatStyle.Flat;
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // l_configuredECG
            // 
            resources.ApplyResources(this.l_configuredECG, "l_configuredECG");
            this.l_configuredECG.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_configuredECG.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_configuredECG.ForeColor = System.Drawing.Color.Black;
            this.l_configuredECG.Name = "l_configuredECG";
            // 
            // b_linkECG
            // 
            resources.ApplyResources(this.b_linkECG, "b_linkECG");
            this.b_linkECG.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_linkECG.ForeColor = System.Drawing.Color.DimGray;
            this.b_linkECG.Name = "b_linkECG";
            this.b_linkECG.UseSelectable = true;
            this.b_linkECG.UseVisualStyleBackColor = false;
            this.b_linkECG.Click += new System.EventHandler(this.b_linkECG_Click);
            // 
            // b_getECGConfig
            // 
            resources.ApplyResources(this.b_getECGConfig, "b_getECGConfig");
            this.b_getECGConfig.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_getECGConfig.ForeColor = System.Drawing.Color.DimGray;
            this.b_getECGConfig.Name = "b_getECGConfig";
            this.b_getECGConfig.UseSelectable = true;
            this.b_getECGConfig.UseVisualStyleBackColor = false;
            this.b_getECGConfig.Click += new System.EventHandler(this.b_getECGConfig_Click);
            // 
            // b_sendECGConfig
            // 
            resources.ApplyResources(this.b_sendECGConfig, "b_sendECGConfig");
            this.b_sendECGConfig.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_sendECGConfig.ForeColor = System.Drawing.Color.DimGray;
            this.b_sendECGConfig.Name = "b_sendECGConfig";
            this.b_sendECGConfig.UseSelectable = true;
            this.b_sendECGConfig.UseVisualStyleBackColor = false;
            this.b_sendECGConfig.Click += new System.EventHandler(this.b_sendECGConfig_Click);
            // 
            // b_ECGStatus
            // 
            resources.ApplyResources(this.b_ECGStatus, "b_ECGStatus");
            this.b_ECGStatus.Name = "b_ECGStatus";
            this.b_ECGStatus.UseSelectable = true;
            this.b_ECGStatus.Click += new System.EventHandler(this.b_ECGStatus_Click);
            // 
            // l_countECG
            // 
            resources.ApplyResources(this.l_countECG, "l_countECG");
            this.l_countECG.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_countECG.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_countECG.ForeColor = System.Drawing.Color.Black;
            this.l_countECG.Name = "l_countECG";
            // 
            // p_instanceAssigned
            // 
            resources.ApplyResources(this.p_instanceAssigned, "p_instanceAssigned");
            this.p_instanceAssigned.Controls.Add(this.b_sendInstanceConfig);
            this.p_instanceAssigned.Controls.Add(this.b_getInstanceConfig);
            this.p_instanceAssigned.Controls.Add(this.b_InstanceStatus);
            this.p_instanceAssigned.Controls.Add(this.b_linkMultiInstance);
            this.p_instanceAssigned.Controls.Add(this.b_unlinkInstance);
            this.p_instanceAssigned.Controls.Add(this.panel7);
            this.p_instanceAssigned.Controls.Add(this.b_linkInstance);
            this.p_instanceAssigned.Controls.Add(this.l_configuredInst);
            this.p_instanceAssigned.Controls.Add(this.l_countInstances);
            this.p_instanceAssigned.Name = "p_instanceAssigned";
            // 
            // b_sendInstanceConfig
            // 
            resources.ApplyResources(this.b_sendInstanceConfig, "b_sendInstanceConfig");
            this.b_sendInstanceConfig.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_sendInstanceConfig.ForeColor = System.Drawing.Color.DimGray;
            this.b_sendInstanceConfig.Name = "b_sendInstanceConfig";
            this.b_sendInstanceConfig.UseSelectable = true;
            this.b_sendInstanceConfig.UseVisualStyleBackColor = false;
            this.b_sendInstanceConfig.Click += new System.EventHandler(this.b_sendInstanceConfig_Click);
            // 
            // b_getInstanceConfig
            // 
            resources.ApplyResources(this.b_getInstanceConfig, "b_getInstanceConfig");
            this.b_getInstanceConfig.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_getInstanceConfig.ForeColor = System.Drawing.Color.DimGray;
            this.b_getInstanceConfig.Name = "b_getInstanceConfig";
            this.b_getInstanceConfig.UseSelectable = true;
            this.b_getInstanceConfig.UseVisualStyleBackColor = false;
            this.b_getInstanceConfig.Click += new System.EventHandler(this.b_getInstanceConfig_Click);
            // 
            // b_InstanceStatus
            // 
            resources.ApplyResources(this.b_InstanceStatus, "b_InstanceStatus");
            this.b_InstanceStatus.Name = "b_InstanceStatus";
            this.b_InstanceStatus.UseSelectable = true;
            this.b_InstanceStatus.Click += new System.EventHandler(this.b_InstanceStatus_Click);
            // 
            // b_linkMultiInstance
            // 
            resources.ApplyResources(this.b_linkMultiInstance, "b_linkMultiInstance");
            this.b_linkMultiInstance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_linkMultiInstance.ForeColor = System.Drawing.Color.DimGray;
            this.b_linkMultiInstance.Name = "b_linkMultiInstance";
            this.b_linkMultiInstance.UseSelectable = true;
            this.b_linkMultiInstance.UseVisualStyleBackColor = false;
            this.b_linkMultiInstance.Click += new System.EventHandler(this.b_linkMultiInstance_Click);
            // 
            // b_unlinkInstance
            // 
            resources.ApplyResources(this.b_unlinkInstance, "b_unlinkInstance");
            this.b_unlinkInstance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_unlinkInstance.ForeColor = System.Drawing.Color.DimGray;
            this.b_unlinkInstance.Name = "b_unlinkInstance";
            this.b_unlinkInstance.UseSelectable = true;
            this.b_unlinkInstance.UseVisualStyleBackColor = false;
            this.b_unlinkInstance.Click += new System.EventHandler(this.b_unlinkInstance_Click);
            // 
            // panel7
            // 
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(114)))), ((int)(((byte)(114)))), ((int)(((byte)(114)))));
            this.panel7.Controls.Add(this.dgv_inputDevList);
            this.panel7.Name = "panel7";
            // 
            // dgv_inputDevList
            // 
            this.dgv_inputDevList.AllowUserToAddRows = false;
            this.dgv_inputDevList.AllowUserToDeleteRows = false;
            this.dgv_inputDevList.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dgv_inputDevList, "dgv_inputDevList");
            this.dgv_inputDevList.BackgroundColor = System.Drawing.Color.White;
            this.dgv_inputDevList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv_inputDevList.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.dgv_inputDevList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_inputDevList.Columns.AddRange(new DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn8,
            this.Column8,
            this.Column9,
            this.dataGridViewTextBoxColumn10,
            this.Column10,
            this.dataGridViewTextBoxColumn11,
            this.dataGridViewButtonColumn5,
            this.dataGridViewButtonColumn6,
            this.dataGridViewButtonColumn7,
            this.Column11,
            this.dataGridViewTextBoxColumn12});
            dataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(124)))));
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle9.WrapMode = DataGridViewTriState.False;
            this.dgv_inputDevList.DefaultCellStyle = dataGridViewCellStyle9;
            this.dgv_inputDevList.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dgv_inputDevList.EnableHeadersVisualStyles = false;
            this.dgv_inputDevList.GridColor = System.Drawing.Color.LightGray;
            this.dgv_inputDevList.Name = "dgv_inputDevList";
            this.dgv_inputDevList.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle10.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = DataGridViewTriState.True;
            this.dgv_inputDevList.RowHeadersDefaultCellStyle = dataGridViewCellStyle10;
            this.dgv_inputDevList.RowHeadersVisible = false;
            this.dgv_inputDevList.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgv_inputDevList.RowTemplate.Height = 25;
            this.dgv_inputDevList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv_inputDevList.CellContentClick += new DataGridViewCellEventHandler(this.dgv_inputDevList_CellContentClick);
            this.dgv_inputDevList.CellDoubleClick += new DataGridViewCellEventHandler(this.dgv_linkedList_CellDoubleClick);
            this.dgv_inputDevList.RowStateChanged += new DataGridViewRowStateChangedEventHandler(this.dgv_inputDevList_RowStateChanged);
            // 
            // dataGridViewTextBoxColumn8
            // 
            this.dataGridViewTextBoxColumn8.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn8, "dataGridViewTextBoxColumn8");
            this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            this.dataGridViewTextBoxColumn8.ReadOnly = true;
            this.dataGridViewTextBoxColumn8.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column8
            // 
            this.Column8.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.Column8, "Column8");
            this.Column8.Name = "Column8";
            this.Column8.ReadOnly = true;
            // 
            // Column9
            // 
            this.Column9.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.Column9, "Column9");
            this.Column9.Name = "Column9";
            this.Column9.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn10
            // 
            this.dataGridViewTextBoxColumn10.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn10, "dataGridViewTextBoxColumn10");
            this.dataGridViewTextBoxColumn10.Name = "dataGridViewTextBoxColumn10";
            this.dataGridViewTextBoxColumn10.ReadOnly = true;
            this.dataGridViewTextBoxColumn10.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column10
            // 
            this.Column10.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.Column10, "Column10");
            this.Column10.Name = "Column10";
            this.Column10.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn11
            // 
            this.dataGridViewTextBoxColumn11.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn11, "dataGridViewTextBoxColumn11");
            this.dataGridViewTextBoxColumn11.Name = "dataGridViewTextBoxColumn11";
            this.dataGridViewTextBoxColumn11.ReadOnly = true;
            this.dataGridViewTextBoxColumn11.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewButtonColumn5
            // 
            this.dataGridViewButtonColumn5.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewButtonColumn5, "dataGridViewButtonColumn5");
            this.dataGridViewButtonColumn5.Name = "dataGridViewButtonColumn5";
            this.dataGridViewButtonColumn5.Resizable = DataGridViewTriState.True;
            // 
            // dataGridViewButtonColumn6
            // 
            this.dataGridViewButtonColumn6.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewButtonColumn6, "dataGridViewButtonColumn6");
            this.dataGridViewButtonColumn6.Name = "dataGridViewButtonColumn6";
            // 
            // dataGridViewButtonColumn7
            // 
            this.dataGridViewButtonColumn7.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewButtonColumn7.FlatStyle = FlatStyle.Flat;
            resources.ApplyResources(this.dataGridViewButtonColumn7, "dataGridViewButtonColumn7");
            this.dataGridViewButtonColumn7.Name = "dataGridViewButtonColumn7";
            // 
            // Column11
            // 
            this.Column11.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.Column11.FlatStyle = FlatStyle.Flat;
            resources.ApplyResources(this.Column11, "Column11");
            this.Column11.Name = "Column11";
            this.Column11.Resizable = DataGridViewTriState.True;
            // 
            // dataGridViewTextBoxColumn12
            // 
            this.dataGridViewTextBoxColumn12.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn12, "dataGridViewTextBoxColumn12");
            this.dataGridViewTextBoxColumn12.Name = "dataGridViewTextBoxColumn12";
            this.dataGridViewTextBoxColumn12.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // b_linkInstance
            // 
            resources.ApplyResources(this.b_linkInstance, "b_linkInstance");
            this.b_linkInstance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_linkInstance.ForeColor = System.Drawing.Color.DimGray;
            this.b_linkInstance.Name = "b_linkInstance";
            this.b_linkInstance.UseSelectable = true;
            this.b_linkInstance.UseVisualStyleBackColor = false;
            this.b_linkInstance.Click += new System.EventHandler(this.b_linkInstance_Click);
            // 
            // l_configuredInst
            // 
            resources.ApplyResources(this.l_configuredInst, "l_configuredInst");
            this.l_configuredInst.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_configuredInst.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_configuredInst.ForeColor = System.Drawing.Color.Black;
            this.l_configuredInst.Name = "l_configuredInst";
            // 
            // l_countInstances
            // 
            resources.ApplyResources(this.l_countInstances, "l_countInstances");
            this.l_countInstances.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_countInstances.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_countInstances.ForeColor = System.Drawing.Color.Black;
            this.l_countInstances.Name = "l_countInstances";
            // 
            // p_scanECG
            // 
            resources.ApplyResources(this.p_scanECG, "p_scanECG");
            this.p_scanECG.Controls.Add(this.b_deleteAddrAll);
            this.p_scanECG.Controls.Add(this.b_addrAll);
            this.p_scanECG.Controls.Add(this.panel2);
            this.p_scanECG.Controls.Add(this.l_configuredScan);
            this.p_scanECG.Controls.Add(this.b_scan);
            this.p_scanECG.Controls.Add(this.l_countScanned);
            this.p_scanECG.Controls.Add(this.cb_hideLinkECGs);
            this.p_scanECG.Name = "p_scanECG";
            // 
            // b_deleteAddrAll
            // 
            resources.ApplyResources(this.b_deleteAddrAll, "b_deleteAddrAll");
            this.b_deleteAddrAll.Name = "b_deleteAddrAll";
            this.b_deleteAddrAll.UseSelectable = true;
            this.b_deleteAddrAll.Click += new System.EventHandler(this.b_deleteAddrAll_Click);
            // 
            // b_addrAll
            // 
            resources.ApplyResources(this.b_addrAll, "b_addrAll");
            this.b_addrAll.Name = "b_addrAll";
            this.b_addrAll.UseSelectable = true;
            this.b_addrAll.Click += new System.EventHandler(this.b_addrAll_Click);
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(114)))), ((int)(((byte)(114)))), ((int)(((byte)(114)))));
            this.panel2.Controls.Add(this.dgv_scanList);
            this.panel2.Name = "panel2";
            // 
            // dgv_scanList
            // 
            this.dgv_scanList.AllowUserToAddRows = false;
            this.dgv_scanList.AllowUserToDeleteRows = false;
            this.dgv_scanList.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dgv_scanList, "dgv_scanList");
            this.dgv_scanList.BackgroundColor = System.Drawing.Color.White;
            this.dgv_scanList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv_scanList.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.dgv_scanList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_scanList.Columns.AddRange(new DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn6,
            this.Column6,
            this.Column7,
            this.dataGridViewTextBoxColumn7,
            this.Column3});
            dataGridViewCellStyle11.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(124)))));
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle11.WrapMode = DataGridViewTriState.False;
            this.dgv_scanList.DefaultCellStyle = dataGridViewCellStyle11;
            this.dgv_scanList.EnableHeadersVisualStyles = false;
            this.dgv_scanList.GridColor = System.Drawing.Color.LightGray;
            this.dgv_scanList.Name = "dgv_scanList";
            this.dgv_scanList.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle12.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle12.WrapMode = DataGridViewTriState.True;
            this.dgv_scanList.RowHeadersDefaultCellStyle = dataGridViewCellStyle12;
            this.dgv_scanList.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgv_scanList.RowTemplate.Height = 25;
            this.dgv_scanList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv_scanList.CellContentClick += new DataGridViewCellEventHandler(this.dgv_scanList_CellContentClick);
            this.dgv_scanList.CellDoubleClick += new DataGridViewCellEventHandler(this.dgv_scanList_CellDoubleClick);
            this.dgv_scanList.CellValidating += new DataGridViewCellValidatingEventHandler(this.dgv_scanList_CellValidating);
            this.dgv_scanList.RowStateChanged += new DataGridViewRowStateChangedEventHandler(this.dgv_scanList_RowStateChanged);
            this.dgv_scanList.Scroll += new ScrollEventHandler(this.dgv_scanList_Scroll);
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column6
            // 
            this.Column6.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.Column6, "Column6");
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column7
            // 
            this.Column7.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.Column7, "Column7");
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            this.Column7.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn7
            // 
            this.dataGridViewTextBoxColumn7.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn7, "dataGridViewTextBoxColumn7");
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.ReadOnly = true;
            this.dataGridViewTextBoxColumn7.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column3
            // 
            this.Column3.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.Column3.FlatStyle = FlatStyle.Flat;
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            // 
            // l_configuredScan
            // 
            resources.ApplyResources(this.l_configuredScan, "l_configuredScan");
            this.l_configuredScan.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_configuredScan.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_configuredScan.ForeColor = System.Drawing.Color.Black;
            this.l_configuredScan.Name = "l_configuredScan";
            // 
            // b_scan
            // 
            resources.ApplyResources(this.b_scan, "b_scan");
            this.b_scan.Name = "b_scan";
            this.b_scan.UseSelectable = true;
            this.b_scan.Click += new System.EventHandler(this.b_refresh_Click);
            // 
            // l_countScanned
            // 
            resources.ApplyResources(this.l_countScanned, "l_countScanned");
            this.l_countScanned.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_countScanned.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_countScanned.ForeColor = System.Drawing.Color.Black;
            this.l_countScanned.Name = "l_countScanned";
            // 
            // cb_hideLinkECGs
            // 
            resources.ApplyResources(this.cb_hideLinkECGs, "cb_hideLinkECGs");
            this.cb_hideLinkECGs.Name = "cb_hideLinkECGs";
            this.cb_hideLinkECGs.Style = MetroFramework.MetroColorStyle.Teal;
            this.cb_hideLinkECGs.UseSelectable = true;
            this.cb_hideLinkECGs.CheckedChanged += new System.EventHandler(this.cb_showAllECG_CheckedChanged);
            // 
            // p_top
            // 
            this.tlp_discoverDALI.SetColumnSpan(this.p_top, 2);
            this.p_top.Controls.Add(this.panel3);
            this.p_top.Controls.Add(this.flowLayoutPanel1);
            resources.ApplyResources(this.p_top, "p_top");
            this.p_top.Name = "p_top";
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = System.Drawing.Color.LightGray;
            this.panel3.Name = "panel3";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.p_channelSelect);
            this.flowLayoutPanel1.Controls.Add(this.p_scanMode);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // p_channelSelect
            // 
            resources.ApplyResources(this.p_channelSelect, "p_channelSelect");
            this.p_channelSelect.Controls.Add(this.label66);
            this.p_channelSelect.Controls.Add(this.cb_channelSelector);
            this.p_channelSelect.Name = "p_channelSelect";
            // 
            // label66
            // 
            resources.ApplyResources(this.label66, "label66");
            this.label66.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label66.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label66.ForeColor = System.Drawing.Color.Black;
            this.label66.Name = "label66";
            // 
            // cb_channelSelector
            // 
            this.cb_channelSelector.DrawMode = DrawMode.OwnerDrawFixed;
            this.cb_channelSelector.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cb_channelSelector, "cb_channelSelector");
            this.cb_channelSelector.FormattingEnabled = true;
            this.cb_channelSelector.Items.AddRange(new object[] {
            resources.GetString("cb_channelSelector.Items"),
            resources.GetString("cb_channelSelector.Items1")});
            this.cb_channelSelector.Name = "cb_channelSelector";
            this.cb_channelSelector.SelectedIndexChanged += new System.EventHandler(this.cb_channelSelector_SelectedIndexChanged);
            // 
            // p_scanMode
            // 
            resources.ApplyResources(this.p_scanMode, "p_scanMode");
            this.p_scanMode.Controls.Add(this.rb_scanBoth);
            this.p_scanMode.Controls.Add(this.rb_scanInstances);
            this.p_scanMode.Controls.Add(this.rb_scanECG);
            this.p_scanMode.Controls.Add(this.metroLabel1);
            this.p_scanMode.Name = "p_scanMode";
            // 
            // rb_scanBoth
            // 
            resources.ApplyResources(this.rb_scanBoth, "rb_scanBoth");
            this.rb_scanBoth.Checked = true;
            this.rb_scanBoth.ForeColor = System.Drawing.Color.Black;
            this.rb_scanBoth.Name = "rb_scanBoth";
            this.rb_scanBoth.TabStop = true;
            this.rb_scanBoth.UseSelectable = true;
            this.rb_scanBoth.CheckedChanged += new System.EventHandler(this.UpdateConfigurationMode);
            // 
            // rb_scanInstances
            // 
            resources.ApplyResources(this.rb_scanInstances, "rb_scanInstances");
            this.rb_scanInstances.ForeColor = System.Drawing.Color.Black;
            this.rb_scanInstances.Name = "rb_scanInstances";
            this.rb_scanInstances.UseSelectable = true;
            this.rb_scanInstances.CheckedChanged += new System.EventHandler(this.UpdateConfigurationMode);
            // 
            // rb_scanECG
            // 
            resources.ApplyResources(this.rb_scanECG, "rb_scanECG");
            this.rb_scanECG.ForeColor = System.Drawing.Color.Black;
            this.rb_scanECG.Name = "rb_scanECG";
            this.rb_scanECG.UseSelectable = true;
            this.rb_scanECG.CheckedChanged += new System.EventHandler(this.UpdateConfigurationMode);
            // 
            // metroLabel1
            // 
            resources.ApplyResources(this.metroLabel1, "metroLabel1");
            this.metroLabel1.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel1.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel1.ForeColor = System.Drawing.Color.Black;
            this.metroLabel1.Name = "metroLabel1";
            // 
            // panel6
            // 
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.BackColor = System.Drawing.Color.LightGray;
            this.panel6.Name = "panel6";
            // 
            // l_channelTitle
            // 
            resources.ApplyResources(this.l_channelTitle, "l_channelTitle");
            this.l_channelTitle.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.l_channelTitle.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_channelTitle.ForeColor = System.Drawing.Color.DimGray;
            this.l_channelTitle.Name = "l_channelTitle";
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.BackColor = System.Drawing.Color.LightGray;
            this.panel4.Name = "panel4";
            // 
            // b_cancel
            // 
            resources.ApplyResources(this.b_cancel, "b_cancel");
            this.b_cancel.Name = "b_cancel";
            this.b_cancel.UseSelectable = true;
            this.b_cancel.Click += new System.EventHandler(this.b_cancel_Click);
            // 
            // b_save
            // 
            resources.ApplyResources(this.b_save, "b_save");
            this.b_save.Name = "b_save";
            this.b_save.UseSelectable = true;
            this.b_save.Click += new System.EventHandler(this.b_save_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewButtonColumn1
            // 
            this.dataGridViewButtonColumn1.FlatStyle = FlatStyle.Flat;
            resources.ApplyResources(this.dataGridViewButtonColumn1, "dataGridViewButtonColumn1");
            this.dataGridViewButtonColumn1.Name = "dataGridViewButtonColumn1";
            this.dataGridViewButtonColumn1.Resizable = DataGridViewTriState.True;
            // 
            // dataGridViewButtonColumn2
            // 
            this.dataGridViewButtonColumn2.FlatStyle = FlatStyle.Flat;
            resources.ApplyResources(this.dataGridViewButtonColumn2, "dataGridViewButtonColumn2");
            this.dataGridViewButtonColumn2.Name = "dataGridViewButtonColumn2";
            // 
            // dataGridViewButtonColumn3
            // 
            this.dataGridViewButtonColumn3.FlatStyle = FlatStyle.Flat;
            resources.ApplyResources(this.dataGridViewButtonColumn3, "dataGridViewButtonColumn3");
            this.dataGridViewButtonColumn3.Name = "dataGridViewButtonColumn3";
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewButtonColumn4
            // 
            this.dataGridViewButtonColumn4.FlatStyle = FlatStyle.Flat;
            resources.ApplyResources(this.dataGridViewButtonColumn4, "dataGridViewButtonColumn4");
            this.dataGridViewButtonColumn4.Name = "dataGridViewButtonColumn4";
            // 
            // frmDiscoverDali
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.p_discover);
            this.MinimizeBox = false;
            this.Name = "frmDiscoverDali";
            this.ShadowType = MetroFormShadowType.AeroShadow;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.FormClosing += new FormClosingEventHandler(this.frmDiscoverDALI_FormClosing);
            this.Load += new System.EventHandler(this.frmDiscoverDALI_Load);
            this.p_discover.ResumeLayout(false);
            this.p_discover.PerformLayout();
            this.tlp_discoverDALI.ResumeLayout(false);
            this.tlp_discoverDALI.PerformLayout();
            this.sc_split.Panel1.ResumeLayout(false);
            this.sc_split.Panel1.PerformLayout();
            this.sc_split.Panel2.ResumeLayout(false);
            this.sc_split.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sc_split)).EndInit();
            this.sc_split.ResumeLayout(false);
            this.p_ecgAssigned.ResumeLayout(false);
            this.p_ecgAssigned.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_ecgList)).EndInit();
            this.p_instanceAssigned.ResumeLayout(false);
            this.p_instanceAssigned.PerformLayout();
            this.panel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_inputDevList)).EndInit();
            this.p_scanECG.ResumeLayout(false);
            this.p_scanECG.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_scanList)).EndInit();
            this.p_top.ResumeLayout(false);
            this.p_top.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.p_channelSelect.ResumeLayout(false);
            this.p_channelSelect.PerformLayout();
            this.p_scanMode.ResumeLayout(false);
            this.p_scanMode.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private TransparentPanel p_discover;
        private MetroButton b_save;
        private MetroButton b_cancel;
        private MetroButton b_linkInstance;
        private MetroButton b_ECGStatus;
        private MetroButton b_InstanceStatus;
        private MetroButton b_linkECG;
        private MetroCheckBox cb_hideLinkECGs;
        private MetroButton b_scan;
        private MetroToolTip tt_discoverDALI;
        private System.Windows.Forms.Panel panel6;
        private MetroLabel l_channelTitle;
        private System.Windows.Forms.Panel panel4;
        private MetroButton b_getECGConfig;
        private MetroButton b_sendECGConfig;
        private MetroButton b_getInstanceConfig;
        private MetroButton b_sendInstanceConfig;
        private MetroButton b_linkMultiECG;
        private MetroButton b_linkMultiInstance;
        private MetroButton b_unlinkECG;
        private MetroButton b_unlinkInstance;
        private MetroButton b_deleteAddrAll;
        private MetroButton b_addrAll;
        private MetroButton b_addDEBUGDevices;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumn1;
        private System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumn2;
        private System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumn4;
        private TableLayoutPanel tlp_discoverDALI;
        private SplitContainer sc_split;
        private Panel p_ecgAssigned;
        private Panel p_instanceAssigned;
        private Panel p_scanECG;
        private Panel p_top;
        private Panel panel3;
        private FlowLayoutPanel flowLayoutPanel1;
        private Panel p_channelSelect;
        private MetroLabel label66;
        private DropDownControls.ComboBoxEx cb_channelSelector;
        private Panel p_scanMode;
        private MetroRadioButton rb_scanBoth;
        private MetroRadioButton rb_scanInstances;
        private MetroRadioButton rb_scanECG;
        private MetroLabel metroLabel1;
        private Panel panel1;
        private MetroLabel l_configuredECG;
        private MetroLabel l_countECG;
        private Panel panel7;
        private MetroLabel l_configuredInst;
        private MetroLabel l_countInstances;
        private Panel panel2;
        private MetroLabel l_configuredScan;
        private MetroLabel l_countScanned;
        private DataGridView dgv_ecgList;
        private DataGridView dgv_inputDevList;
        private DataGridView dgv_scanList;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private DataGridViewButtonColumn Column4;
        private DataGridViewButtonColumn Column5;
        private DataGridViewButtonColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private DataGridViewTextBoxColumn Column8;
        private DataGridViewTextBoxColumn Column9;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
        private DataGridViewTextBoxColumn Column10;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
        private DataGridViewButtonColumn dataGridViewButtonColumn5;
        private DataGridViewButtonColumn dataGridViewButtonColumn6;
        private DataGridViewButtonColumn dataGridViewButtonColumn7;
        private DataGridViewButtonColumn Column11;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn12;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewTextBoxColumn Column7;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private DataGridViewButtonColumn Column3;
    }
}
