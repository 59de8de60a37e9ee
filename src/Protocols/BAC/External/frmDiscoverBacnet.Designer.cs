using QuameTix;
using QuameTix.JalvirixUtils;
using QuameTix.Protocols.BAC.Internal;

namespace QuameTix.Protocols.BAC.External
{
    partial class frmDiscoverBacnet
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        protected internal System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDiscoverBacnet));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tt_discoverBACnet = new MetroFramework.Components.MetroToolTip();
            this.p_discover = new TransparentPanel();
            this.p_explorerMode = new System.Windows.Forms.Panel();
            this.metroLabel4 = new MetroFramework.Controls.MetroLabel();
            this.l_exploreMode = new MetroFramework.Controls.MetroLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.metroLabel1 = new MetroFramework.Controls.MetroLabel();
            this.dgv_bacDevices = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn6 = new DataGridViewCheckAndTextColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Column8 = new DataGridViewDisableButtonColumn();
            this.Column9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.p_deviceInfo = new System.Windows.Forms.Panel();
            this.l_scanInfo = new MetroFramework.Controls.MetroLabel();
            this.metroLabel5 = new MetroFramework.Controls.MetroLabel();
            this.l_percentScan = new MetroFramework.Controls.MetroLabel();
            this.dgv_bacObjects = new System.Windows.Forms.DataGridView();
            this.Column2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pb_scan = new MetroFramework.Controls.MetroProgressBar();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.b_cancel = new MetroFramework.Controls.MetroButton();
            this.b_save = new MetroFramework.Controls.MetroButton();
            this.rb_saveAssign = new MetroFramework.Controls.MetroRadioButton();
            this.rb_saveAdd = new MetroFramework.Controls.MetroRadioButton();
            this.rb_saveReplace = new MetroFramework.Controls.MetroRadioButton();
            this.b_advConfig = new MetroFramework.Controls.MetroButton();
            this.l_exploreStatus = new MetroFramework.Controls.MetroLabel();
            this.l_foundBaudrates = new MetroFramework.Controls.MetroLabel();
            this.b_discoverAll = new MetroFramework.Controls.MetroButton();
            this.metroLabel7 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel3 = new MetroFramework.Controls.MetroLabel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.l_channelTitle = new MetroFramework.Controls.MetroLabel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.b_scan = new MetroFramework.Controls.MetroButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label11 = new MetroFramework.Controls.MetroLabel();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewButtonColumn1 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dataGridViewButtonColumn2 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dataGridViewButtonColumn3 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewButtonColumn4 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.p_discover.SuspendLayout();
            this.p_explorerMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_bacDevices)).BeginInit();
            this.p_deviceInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_bacObjects)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tt_discoverBACnet
            // 
            this.tt_discoverBACnet.StyleManager = null;
            // 
            // p_discover
            // 
            resources.ApplyResources(this.p_discover, "p_discover");
            this.p_discover.Controls.Add(this.p_explorerMode);
            this.p_discover.Controls.Add(this.splitContainer1);
            this.p_discover.Controls.Add(this.flowLayoutPanel1);
            this.p_discover.Controls.Add(this.b_advConfig);
            this.p_discover.Controls.Add(this.l_exploreStatus);
            this.p_discover.Controls.Add(this.l_foundBaudrates);
            this.p_discover.Controls.Add(this.b_discoverAll);
            this.p_discover.Controls.Add(this.metroLabel7);
            this.p_discover.Controls.Add(this.metroLabel3);
            this.p_discover.Controls.Add(this.panel6);
            this.p_discover.Controls.Add(this.l_channelTitle);
            this.p_discover.Controls.Add(this.panel4);
            this.p_discover.Controls.Add(this.b_scan);
            this.p_discover.Controls.Add(this.panel3);
            this.p_discover.Controls.Add(this.label11);
            this.p_discover.Name = "p_discover";
            this.tt_discoverBACnet.SetToolTip(this.p_discover, resources.GetString("p_discover.ToolTip"));
            // 
            // p_explorerMode
            // 
            resources.ApplyResources(this.p_explorerMode, "p_explorerMode");
            this.p_explorerMode.Controls.Add(this.metroLabel4);
            this.p_explorerMode.Controls.Add(this.l_exploreMode);
            this.p_explorerMode.Name = "p_explorerMode";
            this.tt_discoverBACnet.SetToolTip(this.p_explorerMode, resources.GetString("p_explorerMode.ToolTip"));
            // 
            // metroLabel4
            // 
            resources.ApplyResources(this.metroLabel4, "metroLabel4");
            this.metroLabel4.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel4.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel4.ForeColor = System.Drawing.Color.Black;
            this.metroLabel4.Name = "metroLabel4";
            this.tt_discoverBACnet.SetToolTip(this.metroLabel4, resources.GetString("metroLabel4.ToolTip"));
            // 
            // l_exploreMode
            // 
            resources.ApplyResources(this.l_exploreMode, "l_exploreMode");
            this.l_exploreMode.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_exploreMode.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.l_exploreMode.ForeColor = System.Drawing.Color.Black;
            this.l_exploreMode.Name = "l_exploreMode";
            this.tt_discoverBACnet.SetToolTip(this.l_exploreMode, resources.GetString("l_exploreMode.ToolTip"));
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            this.tt_discoverBACnet.SetToolTip(this.splitContainer1.Panel1, resources.GetString("splitContainer1.Panel1.ToolTip"));
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.p_deviceInfo);
            this.tt_discoverBACnet.SetToolTip(this.splitContainer1.Panel2, resources.GetString("splitContainer1.Panel2.ToolTip"));
            this.tt_discoverBACnet.SetToolTip(this.splitContainer1, resources.GetString("splitContainer1.ToolTip"));
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.metroLabel1);
            this.panel1.Controls.Add(this.dgv_bacDevices);
            this.panel1.Name = "panel1";
            this.tt_discoverBACnet.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // metroLabel1
            // 
            resources.ApplyResources(this.metroLabel1, "metroLabel1");
            this.metroLabel1.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel1.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel1.ForeColor = System.Drawing.Color.Black;
            this.metroLabel1.Name = "metroLabel1";
            this.tt_discoverBACnet.SetToolTip(this.metroLabel1, resources.GetString("metroLabel1.ToolTip"));
            // 
            // dgv_bacDevices
            // 
            resources.ApplyResources(this.dgv_bacDevices, "dgv_bacDevices");
            this.dgv_bacDevices.AllowUserToAddRows = false;
            this.dgv_bacDevices.AllowUserToDeleteRows = false;
            this.dgv_bacDevices.AllowUserToResizeColumns = false;
            this.dgv_bacDevices.AllowUserToResizeRows = false;
            this.dgv_bacDevices.BackgroundColor = System.Drawing.Color.White;
            this.dgv_bacDevices.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgv_bacDevices.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgv_bacDevices.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn6,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6,
            this.Column7,
            this.Column8,
            this.Column9});
            this.dgv_bacDevices.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgv_bacDevices.EnableHeadersVisualStyles = false;
            this.dgv_bacDevices.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgv_bacDevices.Name = "dgv_bacDevices";
            this.dgv_bacDevices.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_bacDevices.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_bacDevices.RowHeadersVisible = false;
            this.dgv_bacDevices.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgv_bacDevices.RowTemplate.Height = 25;
            this.dgv_bacDevices.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.tt_discoverBACnet.SetToolTip(this.dgv_bacDevices, resources.GetString("dgv_bacDevices.ToolTip"));
            this.dgv_bacDevices.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_bacDevices_CellContentClick);
            this.dgv_bacDevices.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_bacDevices_CellMouseDown);
            this.dgv_bacDevices.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_bacDevices_CellValidated);
            this.dgv_bacDevices.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgv_bacDevices_CurrentCellDirtyStateChanged);
            this.dgv_bacDevices.SelectionChanged += new System.EventHandler(this.dgv_bacDevices_SelectionChanged);
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle2.NullValue = false;
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn6.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // Column3
            // 
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            // 
            // Column4
            // 
            resources.ApplyResources(this.Column4, "Column4");
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            // 
            // Column5
            // 
            resources.ApplyResources(this.Column5, "Column5");
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            // 
            // Column6
            // 
            resources.ApplyResources(this.Column6, "Column6");
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            // 
            // Column7
            // 
            resources.ApplyResources(this.Column7, "Column7");
            this.Column7.Name = "Column7";
            // 
            // Column8
            // 
            resources.ApplyResources(this.Column8, "Column8");
            this.Column8.Name = "Column8";
            this.Column8.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Column9
            // 
            resources.ApplyResources(this.Column9, "Column9");
            this.Column9.Name = "Column9";
            this.Column9.ReadOnly = true;
            // 
            // p_deviceInfo
            // 
            resources.ApplyResources(this.p_deviceInfo, "p_deviceInfo");
            this.p_deviceInfo.Controls.Add(this.l_scanInfo);
            this.p_deviceInfo.Controls.Add(this.metroLabel5);
            this.p_deviceInfo.Controls.Add(this.l_percentScan);
            this.p_deviceInfo.Controls.Add(this.dgv_bacObjects);
            this.p_deviceInfo.Controls.Add(this.pb_scan);
            this.p_deviceInfo.Name = "p_deviceInfo";
            this.tt_discoverBACnet.SetToolTip(this.p_deviceInfo, resources.GetString("p_deviceInfo.ToolTip"));
            // 
            // l_scanInfo
            // 
            resources.ApplyResources(this.l_scanInfo, "l_scanInfo");
            this.l_scanInfo.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_scanInfo.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_scanInfo.ForeColor = System.Drawing.Color.Black;
            this.l_scanInfo.Name = "l_scanInfo";
            this.tt_discoverBACnet.SetToolTip(this.l_scanInfo, resources.GetString("l_scanInfo.ToolTip"));
            // 
            // metroLabel5
            // 
            resources.ApplyResources(this.metroLabel5, "metroLabel5");
            this.metroLabel5.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel5.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel5.ForeColor = System.Drawing.Color.Black;
            this.metroLabel5.Name = "metroLabel5";
            this.tt_discoverBACnet.SetToolTip(this.metroLabel5, resources.GetString("metroLabel5.ToolTip"));
            // 
            // l_percentScan
            // 
            resources.ApplyResources(this.l_percentScan, "l_percentScan");
            this.l_percentScan.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_percentScan.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_percentScan.ForeColor = System.Drawing.Color.Black;
            this.l_percentScan.Name = "l_percentScan";
            this.tt_discoverBACnet.SetToolTip(this.l_percentScan, resources.GetString("l_percentScan.ToolTip"));
            // 
            // dgv_bacObjects
            // 
            resources.ApplyResources(this.dgv_bacObjects, "dgv_bacObjects");
            this.dgv_bacObjects.AllowUserToAddRows = false;
            this.dgv_bacObjects.AllowUserToDeleteRows = false;
            this.dgv_bacObjects.AllowUserToResizeRows = false;
            this.dgv_bacObjects.BackgroundColor = System.Drawing.Color.White;
            this.dgv_bacObjects.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgv_bacObjects.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgv_bacObjects.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column2,
            this.dataGridViewTextBoxColumn4,
            this.Column1,
            this.dataGridViewTextBoxColumn3});
            this.dgv_bacObjects.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgv_bacObjects.EnableHeadersVisualStyles = false;
            this.dgv_bacObjects.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgv_bacObjects.Name = "dgv_bacObjects";
            this.dgv_bacObjects.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_bacObjects.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgv_bacObjects.RowHeadersVisible = false;
            this.dgv_bacObjects.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgv_bacObjects.RowTemplate.Height = 25;
            this.dgv_bacObjects.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.tt_discoverBACnet.SetToolTip(this.dgv_bacObjects, resources.GetString("dgv_bacObjects.ToolTip"));
            this.dgv_bacObjects.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_bacObjects_CellMouseDown);
            this.dgv_bacObjects.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_bacObjects_CellValidated);
            this.dgv_bacObjects.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgv_bacObjects_CurrentCellDirtyStateChanged);
            // 
            // Column2
            // 
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // Column1
            // 
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // pb_scan
            // 
            resources.ApplyResources(this.pb_scan, "pb_scan");
            this.pb_scan.Name = "pb_scan";
            this.tt_discoverBACnet.SetToolTip(this.pb_scan, resources.GetString("pb_scan.ToolTip"));
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.b_cancel);
            this.flowLayoutPanel1.Controls.Add(this.b_save);
            this.flowLayoutPanel1.Controls.Add(this.rb_saveAssign);
            this.flowLayoutPanel1.Controls.Add(this.rb_saveAdd);
            this.flowLayoutPanel1.Controls.Add(this.rb_saveReplace);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.tt_discoverBACnet.SetToolTip(this.flowLayoutPanel1, resources.GetString("flowLayoutPanel1.ToolTip"));
            // 
            // b_cancel
            // 
            resources.ApplyResources(this.b_cancel, "b_cancel");
            this.b_cancel.Name = "b_cancel";
            this.tt_discoverBACnet.SetToolTip(this.b_cancel, resources.GetString("b_cancel.ToolTip"));
            this.b_cancel.UseSelectable = true;
            this.b_cancel.Click += new System.EventHandler(this.b_cancel_Click);
            // 
            // b_save
            // 
            resources.ApplyResources(this.b_save, "b_save");
            this.b_save.Name = "b_save";
            this.tt_discoverBACnet.SetToolTip(this.b_save, resources.GetString("b_save.ToolTip"));
            this.b_save.UseSelectable = true;
            this.b_save.Click += new System.EventHandler(this.b_save_Click);
            // 
            // rb_saveAssign
            // 
            resources.ApplyResources(this.rb_saveAssign, "rb_saveAssign");
            this.rb_saveAssign.ForeColor = System.Drawing.Color.Black;
            this.rb_saveAssign.Name = "rb_saveAssign";
            this.tt_discoverBACnet.SetToolTip(this.rb_saveAssign, resources.GetString("rb_saveAssign.ToolTip"));
            this.rb_saveAssign.UseSelectable = true;
            this.rb_saveAssign.CheckedChanged += new System.EventHandler(this.rb_saveAssign_CheckedChanged);
            // 
            // rb_saveAdd
            // 
            resources.ApplyResources(this.rb_saveAdd, "rb_saveAdd");
            this.rb_saveAdd.ForeColor = System.Drawing.Color.Black;
            this.rb_saveAdd.Name = "rb_saveAdd";
            this.tt_discoverBACnet.SetToolTip(this.rb_saveAdd, resources.GetString("rb_saveAdd.ToolTip"));
            this.rb_saveAdd.UseSelectable = true;
            this.rb_saveAdd.CheckedChanged += new System.EventHandler(this.rb_saveAdd_CheckedChanged);
            // 
            // rb_saveReplace
            // 
            resources.ApplyResources(this.rb_saveReplace, "rb_saveReplace");
            this.rb_saveReplace.Checked = true;
            this.rb_saveReplace.ForeColor = System.Drawing.Color.Black;
            this.rb_saveReplace.Name = "rb_saveReplace";
            this.rb_saveReplace.TabStop = true;
            this.tt_discoverBACnet.SetToolTip(this.rb_saveReplace, resources.GetString("rb_saveReplace.ToolTip"));
            this.rb_saveReplace.UseSelectable = true;
            this.rb_saveReplace.CheckedChanged += new System.EventHandler(this.rb_saveReplace_CheckedChanged);
            // 
            // b_advConfig
            // 
            resources.ApplyResources(this.b_advConfig, "b_advConfig");
            this.b_advConfig.Name = "b_advConfig";
            this.tt_discoverBACnet.SetToolTip(this.b_advConfig, resources.GetString("b_advConfig.ToolTip"));
            this.b_advConfig.UseSelectable = true;
            this.b_advConfig.Click += new System.EventHandler(this.b_advConfig_Click);
            // 
            // l_exploreStatus
            // 
            resources.ApplyResources(this.l_exploreStatus, "l_exploreStatus");
            this.l_exploreStatus.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_exploreStatus.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_exploreStatus.ForeColor = System.Drawing.Color.Black;
            this.l_exploreStatus.Name = "l_exploreStatus";
            this.tt_discoverBACnet.SetToolTip(this.l_exploreStatus, resources.GetString("l_exploreStatus.ToolTip"));
            // 
            // l_foundBaudrates
            // 
            resources.ApplyResources(this.l_foundBaudrates, "l_foundBaudrates");
            this.l_foundBaudrates.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_foundBaudrates.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_foundBaudrates.ForeColor = System.Drawing.Color.Black;
            this.l_foundBaudrates.Name = "l_foundBaudrates";
            this.tt_discoverBACnet.SetToolTip(this.l_foundBaudrates, resources.GetString("l_foundBaudrates.ToolTip"));
            // 
            // b_discoverAll
            // 
            resources.ApplyResources(this.b_discoverAll, "b_discoverAll");
            this.b_discoverAll.Name = "b_discoverAll";
            this.tt_discoverBACnet.SetToolTip(this.b_discoverAll, resources.GetString("b_discoverAll.ToolTip"));
            this.b_discoverAll.UseSelectable = true;
            this.b_discoverAll.Click += new System.EventHandler(this.b_discoverAll_Click);
            // 
            // metroLabel7
            // 
            resources.ApplyResources(this.metroLabel7, "metroLabel7");
            this.metroLabel7.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel7.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel7.ForeColor = System.Drawing.Color.Black;
            this.metroLabel7.Name = "metroLabel7";
            this.tt_discoverBACnet.SetToolTip(this.metroLabel7, resources.GetString("metroLabel7.ToolTip"));
            // 
            // metroLabel3
            // 
            resources.ApplyResources(this.metroLabel3, "metroLabel3");
            this.metroLabel3.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel3.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel3.ForeColor = System.Drawing.Color.Black;
            this.metroLabel3.Name = "metroLabel3";
            this.tt_discoverBACnet.SetToolTip(this.metroLabel3, resources.GetString("metroLabel3.ToolTip"));
            // 
            // panel6
            // 
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.BackColor = System.Drawing.Color.LightGray;
            this.panel6.Name = "panel6";
            this.tt_discoverBACnet.SetToolTip(this.panel6, resources.GetString("panel6.ToolTip"));
            // 
            // l_channelTitle
            // 
            resources.ApplyResources(this.l_channelTitle, "l_channelTitle");
            this.l_channelTitle.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.l_channelTitle.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_channelTitle.ForeColor = System.Drawing.Color.DimGray;
            this.l_channelTitle.Name = "l_channelTitle";
            this.tt_discoverBACnet.SetToolTip(this.l_channelTitle, resources.GetString("l_channelTitle.ToolTip"));
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.BackColor = System.Drawing.Color.LightGray;
            this.panel4.Name = "panel4";
            this.tt_discoverBACnet.SetToolTip(this.panel4, resources.GetString("panel4.ToolTip"));
            // 
            // b_scan
            // 
            resources.ApplyResources(this.b_scan, "b_scan");
            this.b_scan.Name = "b_scan";
            this.tt_discoverBACnet.SetToolTip(this.b_scan, resources.GetString("b_scan.ToolTip"));
            this.b_scan.UseSelectable = true;
            this.b_scan.Click += new System.EventHandler(this.b_scan_Click);
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = System.Drawing.Color.LightGray;
            this.panel3.Name = "panel3";
            this.tt_discoverBACnet.SetToolTip(this.panel3, resources.GetString("panel3.ToolTip"));
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label11.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label11.ForeColor = System.Drawing.Color.DimGray;
            this.label11.Name = "label11";
            this.tt_discoverBACnet.SetToolTip(this.label11, resources.GetString("label11.ToolTip"));
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewButtonColumn1
            // 
            this.dataGridViewButtonColumn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.dataGridViewButtonColumn1, "dataGridViewButtonColumn1");
            this.dataGridViewButtonColumn1.Name = "dataGridViewButtonColumn1";
            this.dataGridViewButtonColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dataGridViewButtonColumn2
            // 
            this.dataGridViewButtonColumn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.dataGridViewButtonColumn2, "dataGridViewButtonColumn2");
            this.dataGridViewButtonColumn2.Name = "dataGridViewButtonColumn2";
            // 
            // dataGridViewButtonColumn3
            // 
            this.dataGridViewButtonColumn3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.dataGridViewButtonColumn3, "dataGridViewButtonColumn3");
            this.dataGridViewButtonColumn3.Name = "dataGridViewButtonColumn3";
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewButtonColumn4
            // 
            this.dataGridViewButtonColumn4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.dataGridViewButtonColumn4, "dataGridViewButtonColumn4");
            this.dataGridViewButtonColumn4.Name = "dataGridViewButtonColumn4";
            // 
            // frmDiscoverBacnet
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.p_discover);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "frmDiscoverBacnet";
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.tt_discoverBACnet.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.frmDiscoverBacnet_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmDiscoverBacnet_KeyDown);
            this.p_discover.ResumeLayout(false);
            this.p_discover.PerformLayout();
            this.p_explorerMode.ResumeLayout(false);
            this.p_explorerMode.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_bacDevices)).EndInit();
            this.p_deviceInfo.ResumeLayout(false);
            this.p_deviceInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_bacObjects)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        protected internal System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumn1;
        protected internal System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumn2;
        protected internal System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumn3;
        protected internal System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumn4;
        protected internal MetroFramework.Components.MetroToolTip tt_discoverBACnet;
        private MetroFramework.Controls.MetroButton b_save;
        private MetroFramework.Controls.MetroButton b_cancel;
        private MetroFramework.Controls.MetroLabel label11;
        protected internal System.Windows.Forms.Panel panel3;
        private MetroFramework.Controls.MetroButton b_scan;
        protected internal System.Windows.Forms.Panel panel4;
        private MetroFramework.Controls.MetroLabel l_channelTitle;
        protected internal System.Windows.Forms.Panel panel6;
        private TransparentPanel p_discover;
        private MetroFramework.Controls.MetroLabel metroLabel1;
        protected internal System.Windows.Forms.Panel p_deviceInfo;
        private MetroFramework.Controls.MetroLabel l_foundBaudrates;
        public System.Windows.Forms.DataGridView dgv_bacObjects;
        private MetroFramework.Controls.MetroLabel metroLabel3;
        private MetroFramework.Controls.MetroLabel l_scanInfo;
        private MetroFramework.Controls.MetroLabel l_percentScan;
        private MetroFramework.Controls.MetroProgressBar pb_scan;
        private MetroFramework.Controls.MetroLabel metroLabel4;
        private MetroFramework.Controls.MetroLabel metroLabel7;
        private MetroFramework.Controls.MetroButton b_discoverAll;
        public System.Windows.Forms.DataGridView dgv_bacDevices;
        private MetroFramework.Controls.MetroButton b_advConfig;
        private MetroFramework.Controls.MetroLabel l_exploreStatus;
        private MetroFramework.Controls.MetroLabel l_exploreMode;
        protected internal System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private MetroFramework.Controls.MetroLabel metroLabel5;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewCheckAndTextColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewComboBoxColumn Column7;
        private DataGridViewDisableButtonColumn Column8;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column9;
        private MetroFramework.Controls.MetroRadioButton rb_saveAdd;
        private MetroFramework.Controls.MetroRadioButton rb_saveReplace;
        private MetroFramework.Controls.MetroRadioButton rb_saveAssign;
        private System.Windows.Forms.Panel p_explorerMode;
    }
}
