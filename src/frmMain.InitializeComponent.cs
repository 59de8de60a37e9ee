/*
 * Creates the main form's controls and menus, wires their event handlers, and applies localized
 * resources.
 */
using MetroFramework.Controls;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuameTix
{
    public partial class frmMain : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Layout stays suspended while properties are set, and the three follow-on part methods
        /// complete the setup.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.flp_startMenu = new System.Windows.Forms.FlowLayoutPanel();
            this.b_back = new System.Windows.Forms.Button();
            this.l_started = new MetroFramework.Controls.MetroLabel();
            this.p_moduleNews = new System.Windows.Forms.Panel();
            this.label32 = new MetroFramework.Controls.MetroLabel();
            this.link_news = new System.Windows.Forms.LinkLabel();
            this.p_moduleStart = new System.Windows.Forms.Panel();
            this.link_UpdateFirmware = new System.Windows.Forms.LinkLabel();
            this.label28 = new MetroFramework.Controls.MetroLabel();
            this.link_donwloadProject = new System.Windows.Forms.LinkLabel();
            this.link_ImportUSB = new System.Windows.Forms.LinkLabel();
            this.link_NewProject = new System.Windows.Forms.LinkLabel();
            this.link_LoadProject = new System.Windows.Forms.LinkLabel();
            this.p_moduleRecent = new System.Windows.Forms.Panel();
            this.link_recent5 = new System.Windows.Forms.LinkLabel();
            this.link_recent4 = new System.Windows.Forms.LinkLabel();
            this.link_recent3 = new System.Windows.Forms.LinkLabel();
            this.link_recent2 = new System.Windows.Forms.LinkLabel();
            this.link_recent1 = new System.Windows.Forms.LinkLabel();
            this.label19 = new MetroFramework.Controls.MetroLabel();
            this.p_moduleImport = new System.Windows.Forms.Panel();
            this.label31 = new MetroFramework.Controls.MetroLabel();
            this.link_ImportV4 = new System.Windows.Forms.LinkLabel();
            this.b_wizardNext = new MetroFramework.Controls.MetroButton();
            this.wb_news = new System.Windows.Forms.WebBrowser();
            this.p_rssNews = new System.Windows.Forms.FlowLayoutPanel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.l_connected = new MetroFramework.Controls.MetroLabel();
            this.ms_generalMenu = new QuameTix.MyMenuStrip();
            this.lINKBOXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.projectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ts_newProject = new System.Windows.Forms.ToolStripMenuItem();
            this.ts_load = new System.Windows.Forms.ToolStripMenuItem();
            this.ts_save = new System.Windows.Forms.ToolStripMenuItem();
            this.ts_saveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.ts_projFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.ts_openLogFldr = new System.Windows.Forms.ToolStripMenuItem();
            this.ts_import = new System.Windows.Forms.ToolStripMenuItem();
            this.ts_export = new System.Windows.Forms.ToolStripMenuItem();
            this.ts_close = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.españolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chineseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rusoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.francesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alemanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.polacoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ts_firmware = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userGuideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.p_welcomePanel = new TransparentPanel();
            this.p_connected = new TransparentPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.l_timeClock = new MetroFramework.Controls.MetroLabel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.l_subExternalName = new MetroFramework.Controls.MetroLabel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.l_subInternalName = new MetroFramework.Controls.MetroLabel();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.b_subConnect = new System.Windows.Forms.PictureBox();
            this.mpb_loadProject = new MetroFramework.Controls.MetroProgressBar();
            this.tt_common = new MetroFramework.Components.MetroToolTip();
            this.b_connect = new MetroFramework.Controls.MetroButton();
            this.b_disconnect = new MetroFramework.Controls.MetroButton();
            this.b_Check = new MetroFramework.Controls.MetroButton();
            this.b_insertMultipleRows = new MetroFramework.Controls.MetroButton();
            this.b_insertRow = new MetroFramework.Controls.MetroButton();
            this.b_deleteRow = new MetroFramework.Controls.MetroButton();
            this.b_Receive = new MetroFramework.Controls.MetroButton();
            this.tb_connectionPwd = new MetroFramework.Controls.MetroTextBox();
            this.tb_configName = new MetroFramework.Controls.MetroTextBox();
            this.tb_configPwd = new MetroFramework.Controls.MetroTextBox();
            this.tb_configGateway = new MetroFramework.Controls.MetroTextBox();
            this.tb_configNetMask = new MetroFramework.Controls.MetroTextBox();
            this.tb_configIP = new MetroFramework.Controls.MetroTextBox();
            this.cb_configDHCP = new MetroFramework.Controls.MetroCheckBox();
            this.tb_projectDescription = new MetroFramework.Controls.MetroTextBox();
            this.ct_mainControlTab = new CustomControlTabTop();
            this.tp_mainTab = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tb_projectName = new MetroFramework.Controls.MetroTextBox();
            this.tlp_connection = new System.Windows.Forms.TableLayoutPanel();
            this.rb_connectionUSB = new MetroFramework.Controls.MetroRadioButton();
            this.l_connectDevice = new MetroFramework.Controls.MetroLabel();
            this.b_refresh = new MetroFramework.Controls.MetroButton();
            this.tb_connectionDevice = new MetroFramework.Controls.MetroTextBox();
            this.rb_connectionIP = new MetroFramework.Controls.MetroRadioButton();
            this.label1 = new MetroFramework.Controls.MetroLabel();
            this.label29 = new MetroFramework.Controls.MetroLabel();
            this.dgv_deviceInfo = new System.Windows.Forms.DataGridView();
            this.ch_description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ch_value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lb_devices = new QuameTix.FlickerFreeListBox();
            this.l_connectionPwd = new MetroFramework.Controls.MetroLabel();
            this.label27 = new MetroFramework.Controls.MetroLabel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.tp_configTab = new System.Windows.Forms.TabPage();
            this.ct_configControlTab = new QuameTix.CustomTabControlLeft();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.p_configGeneral = new System.Windows.Forms.Panel();
            this.p_internalExtra = new System.Windows.Forms.Panel();
            this.label36 = new MetroFramework.Controls.MetroLabel();
            this.b_internalExtraSummary = new MetroFramework.Controls.MetroButton();
            this.panel12 = new System.Windows.Forms.Panel();
            this.label34 = new MetroFramework.Controls.MetroLabel();
            this.label35 = new MetroFramework.Controls.MetroLabel();
            this.b_internalExtra = new MetroFramework.Controls.MetroButton();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.p_conversions = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label22 = new MetroFramework.Controls.MetroLabel();
            this.b_configConversions = new MetroFramework.Controls.MetroButton();
            this.label18 = new MetroFramework.Controls.MetroLabel();
            this.p_usbHost = new System.Windows.Forms.Panel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.label33 = new MetroFramework.Controls.MetroLabel();
            this.label26 = new MetroFramework.Controls.MetroLabel();
            this.b_usbSettings = new MetroFramework.Controls.MetroButton();
            this.label11 = new MetroFramework.Controls.MetroLabel();
            this.tb_compatibilityID = new MetroFramework.Controls.MetroTextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label21 = new MetroFramework.Controls.MetroLabel();
            this.label20 = new MetroFramework.Controls.MetroLabel();
            this.l_configFactory = new MetroFramework.Controls.MetroLabel();
            this.label16 = new MetroFramework.Controls.MetroLabel();
            this.cb_configLicense = new MetroFramework.Controls.MetroComboBox();
            this.label14 = new MetroFramework.Controls.MetroLabel();
            this.b_configFactory = new MetroFramework.Controls.MetroButton();
            this.tb_compatibleDevice = new MetroFramework.Controls.MetroTextBox();
            this.label12 = new MetroFramework.Controls.MetroLabel();
            this.label13 = new MetroFramework.Controls.MetroLabel();
            this.cb_configEndianness = new System.Windows.Forms.CheckBox();
            this.label10 = new MetroFramework.Controls.MetroLabel();
            this.label9 = new MetroFramework.Controls.MetroLabel();
            this.label4 = new MetroFramework.Controls.MetroLabel();
            this.label8 = new MetroFramework.Controls.MetroLabel();
            this.label7 = new MetroFramework.Controls.MetroLabel();
            this.tb_configTimeStamp = new MetroFramework.Controls.MetroTextBox();
            this.tb_configCompatibility = new MetroFramework.Controls.MetroTextBox();
            this.tb_configVersion = new MetroFramework.Controls.MetroTextBox();
            this.label6 = new MetroFramework.Controls.MetroLabel();
            this.label5 = new MetroFramework.Controls.MetroLabel();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.p_configInternal = new System.Windows.Forms.Panel();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.p_configExternal = new System.Windows.Forms.Panel();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.p_configExtra = new System.Windows.Forms.Panel();
            this.tp_signalsTab = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.p_signals = new QuameTix.SignalsPanel();
            this.mps_loading = new MetroFramework.Controls.MetroProgressSpinner();
            this.dgv_signals = new System.Windows.Forms.DataGridView();
            this.fl_specific_controls = new System.Windows.Forms.FlowLayoutPanel();
            this.label3 = new MetroFramework.Controls.MetroLabel();
            this.l_signalsCounter = new MetroFramework.Controls.MetroLabel();
            this.fl_signals = new System.Windows.Forms.FlowLayoutPanel();
            this.n_rowsAdd = new QuameTix.NumericBoxEx();
            this.b_moveDown = new MetroFramework.Controls.MetroButton();
            this.b_moveUp = new MetroFramework.Controls.MetroButton();
            this.b_signalsFontSize = new System.Windows.Forms.PictureBox();
            this.b_export = new MetroFramework.Controls.MetroButton();
            this.b_import = new MetroFramework.Controls.MetroButton();
            this.b_signalsConfig = new MetroFramework.Controls.MetroButton();
            this.cb_signalsHideDisabled = new MetroFramework.Controls.MetroCheckBox();
            this.tp_uploadDownload = new System.Windows.Forms.TabPage();
            this.ct_sendReceiveTab = new QuameTix.CustomTabControlLeft();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel6 = new System.Windows.Forms.Panel();
            this.p_send = new System.Windows.Forms.Panel();
            this.label17 = new MetroFramework.Controls.MetroLabel();
            this.rb_sendXBL = new MetroFramework.Controls.MetroRadioButton();
            this.rb_sendComplete = new MetroFramework.Controls.MetroRadioButton();
            this.rb_sendProject = new MetroFramework.Controls.MetroRadioButton();
            this.b_saveXBL = new MetroFramework.Controls.MetroButton();
            this.b_loadXBL = new MetroFramework.Controls.MetroButton();
            this.b_send = new MetroFramework.Controls.MetroButton();
            this.label23 = new MetroFramework.Controls.MetroLabel();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.label15 = new MetroFramework.Controls.MetroLabel();
            this.p_receive = new System.Windows.Forms.Panel();
            this.label24 = new MetroFramework.Controls.MetroLabel();
            this.rb_receiveComplete = new MetroFramework.Controls.MetroRadioButton();
            this.rb_receiveXBL = new MetroFramework.Controls.MetroRadioButton();
            this.rb_receiveProject = new MetroFramework.Controls.MetroRadioButton();
            this.panel7 = new System.Windows.Forms.Panel();
            this.p_status = new System.Windows.Forms.Panel();
            this.pb_checkSending = new System.Windows.Forms.PictureBox();
            this.pb_checkGeneration = new System.Windows.Forms.PictureBox();
            this.pb_checkProject = new System.Windows.Forms.PictureBox();
            this.pb_checkConnected = new System.Windows.Forms.PictureBox();
            this.l_checkSending = new MetroFramework.Controls.MetroLabel();
            this.l_bytesSent = new MetroFramework.Controls.MetroLabel();
            this.l_checkGeneration = new MetroFramework.Controls.MetroLabel();
            this.l_transfering = new MetroFramework.Controls.MetroLabel();
            this.l_checkProject = new MetroFramework.Controls.MetroLabel();
            this.l_checkConnected = new MetroFramework.Controls.MetroLabel();
            this.pb_transferXBL = new MetroFramework.Controls.MetroProgressBar();
            this.tp_diagnosticTab = new System.Windows.Forms.TabPage();
            this.p_diagnostic = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.pb_logoJalvirix = new System.Windows.Forms.PictureBox();
            this.p_welcomePanel2 = new TransparentPanel();
            this.b_shrink = new System.Windows.Forms.PictureBox();
            this.tt_signals = new MetroFramework.Components.MetroToolTip();
            this.t_clock = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).BeginInit();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.flp_startMenu.SuspendLayout();
            this.p_moduleNews.SuspendLayout();
            this.p_moduleStart.SuspendLayout();
            this.p_moduleRecent.SuspendLayout();
            this.p_moduleImport.SuspendLayout();
            this.ms_generalMenu.SuspendLayout();
            this.p_welcomePanel.SuspendLayout();
            this.p_connected.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.b_subConnect)).BeginInit();
            this.ct_mainControlTab.SuspendLayout();
            this.tp_mainTab.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tlp_connection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_deviceInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            this.tp_configTab.SuspendLayout();
            this.ct_configControlTab.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.p_configGeneral.SuspendLayout();
            this.p_internalExtra.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.p_conversions.SuspendLayout();
            this.p_usbHost.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tp_signalsTab.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.p_signals.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_signals)).BeginInit();
            this.fl_specific_controls.SuspendLayout();
            this.fl_signals.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.n_rowsAdd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b_signalsFontSize)).BeginInit();
            this.tp_uploadDownload.SuspendLayout();
            this.ct_sendReceiveTab.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.p_send.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.p_receive.SuspendLayout();
            this.p_status.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_checkSending)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_checkGeneration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_checkProject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_checkConnected)).BeginInit();
            this.tp_diagnosticTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_logoJalvirix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b_shrink)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerMain
            // 
            resources.ApplyResources(this.splitContainerMain, "splitContainerMain");
            this.splitContainerMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerMain.Name = "splitContainerMain";
            // 
            // splitContainerMain.Panel1
            // 
            resources.ApplyResources(this.splitContainerMain.Panel1, "splitContainerMain.Panel1");
            this.splitContainerMain.Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.splitContainerMain.Panel1.Controls.Add(this.flp_startMenu);
            this.tt_signals.SetToolTip(this.splitContainerMain.Panel1, resources.GetString("splitContainerMain.Panel1.ToolTip"));
            this.tt_common.SetToolTip(this.splitContainerMain.Panel1, resources.GetString("splitContainerMain.Panel1.ToolTip1"));
            // 
            // splitContainerMain.Panel2
            // 
            resources.ApplyResources(this.splitContainerMain.Panel2, "splitContainerMain.Panel2");
            this.splitContainerMain.Panel2.AllowDrop = true;
            this.splitContainerMain.Panel2.BackColor = System.Drawing.Color.White;
            this.splitContainerMain.Panel2.Controls.Add(this.b_wizardNext);
            this.splitContainerMain.Panel2.Controls.Add(this.wb_news);
            this.splitContainerMain.Panel2.Controls.Add(this.p_rssNews);
            this.tt_signals.SetToolTip(this.splitContainerMain.Panel2, resources.GetString("splitContainerMain.Panel2.ToolTip"));
            this.tt_common.SetToolTip(this.splitContainerMain.Panel2, resources.GetString("splitContainerMain.Panel2.ToolTip1"));
            this.tt_common.SetToolTip(this.splitContainerMain, resources.GetString("splitContainerMain.ToolTip"));
            this.tt_signals.SetToolTip(this.splitContainerMain, resources.GetString("splitContainerMain.ToolTip1"));
            // 
            // flp_startMenu
            // 
            resources.ApplyResources(this.flp_startMenu, "flp_startMenu");
            this.flp_startMenu.Controls.Add(this.b_back);
            this.flp_startMenu.Controls.Add(this.l_started);
            this.flp_startMenu.Controls.Add(this.p_moduleNews);
            this.flp_startMenu.Controls.Add(this.p_moduleStart);
            this.flp_startMenu.Controls.Add(this.p_moduleRecent);
            this.flp_startMenu.Controls.Add(this.p_moduleImport);
            this.flp_startMenu.Name = "flp_startMenu";
            this.tt_common.SetToolTip(this.flp_startMenu, resources.GetString("flp_startMenu.ToolTip"));
            this.tt_signals.SetToolTip(this.flp_startMenu, resources.GetString("flp_startMenu.ToolTip1"));
            // 
            // b_back
            // 
            resources.ApplyResources(this.b_back, "b_back");
            this.b_back.BackgroundImage = global::QuameTix.Properties.Resources.left;
            this.b_back.FlatAppearance.BorderSize = 0;
            this.b_back.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.b_back.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.b_back.Name = "b_back";
            this.tt_common.SetToolTip(this.b_back, resources.GetString("b_back.ToolTip"));
            this.tt_signals.SetToolTip(this.b_back, resources.GetString("b_back.ToolTip1"));
            this.b_back.UseVisualStyleBackColor = true;
            this.b_back.Click += new System.EventHandler(this.b_back_Click);
            this.b_back.MouseEnter += new System.EventHandler(this.b_back_MouseEnter);
            this.b_back.MouseLeave += new System.EventHandler(this.b_back_MouseLeave);
            // 
            // l_started
            // 
            resources.ApplyResources(this.l_started, "l_started");
            this.l_started.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.l_started.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.l_started.ForeColor = System.Drawing.Color.DimGray;
            this.l_started.Name = "l_started";
            this.tt_signals.SetToolTip(this.l_started, resources.GetString("l_started.ToolTip"));
            this.tt_common.SetToolTip(this.l_started, resources.GetString("l_started.ToolTip1"));
            this.l_started.UseCustomBackColor = true;
            // 
            // p_moduleNews
            // 
            resources.ApplyResources(this.p_moduleNews, "p_moduleNews");
            this.p_moduleNews.Controls.Add(this.label32);
            this.p_moduleNews.Controls.Add(this.link_news);
            this.p_moduleNews.Name = "p_moduleNews";
            this.tt_signals.SetToolTip(this.p_moduleNews, resources.GetString("p_moduleNews.ToolTip"));
            this.tt_common.SetToolTip(this.p_moduleNews, resources.GetString("p_moduleNews.ToolTip1"));
            // 
            // label32
            // 
            resources.ApplyResources(this.label32, "label32");
            this.label32.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label32.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label32.ForeColor = System.Drawing.Color.DimGray;
            this.label32.Name = "label32";
            this.tt_signals.SetToolTip(this.label32, resources.GetString("label32.ToolTip"));
            this.tt_common.SetToolTip(this.label32, resources.GetString("label32.ToolTip1"));
            this.label32.UseCustomBackColor = true;
            // 
            // link_news
            // 
            resources.ApplyResources(this.link_news, "link_news");
            this.link_news.ActiveLinkColor = System.Drawing.Color.Black;
            this.link_news.LinkColor = System.Drawing.Color.DimGray;
            this.link_news.Name = "link_news";
            this.link_news.TabStop = true;
            this.tt_common.SetToolTip(this.link_news, resources.GetString("link_news.ToolTip"));
            this.tt_signals.SetToolTip(this.link_news, resources.GetString("link_news.ToolTip1"));
            this.link_news.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_news_LinkClicked);
            // 
            // p_moduleStart
            // 
            resources.ApplyResources(this.p_moduleStart, "p_moduleStart");
            this.p_moduleStart.Controls.Add(this.link_UpdateFirmware);
            this.p_moduleStart.Controls.Add(this.label28);
            this.p_moduleStart.Controls.Add(this.link_donwloadProject);
            this.p_moduleStart.Controls.Add(this.link_ImportUSB);
            this.p_moduleStart.Controls.Add(this.link_NewProject);
            this.p_moduleStart.Controls.Add(this.link_LoadProject);
            this.p_moduleStart.Name = "p_moduleStart";
            this.tt_signals.SetToolTip(this.p_moduleStart, resources.GetString("p_moduleStart.ToolTip"));
            this.tt_common.SetToolTip(this.p_moduleStart, resources.GetString("p_moduleStart.ToolTip1"));
            // 
            // link_UpdateFirmware
            // 
            resources.ApplyResources(this.link_UpdateFirmware, "link_UpdateFirmware");
            this.link_UpdateFirmware.ActiveLinkColor = System.Drawing.Color.Black;
            this.link_UpdateFirmware.LinkColor = System.Drawing.Color.DimGray;
            this.link_UpdateFirmware.Name = "link_UpdateFirmware";
            this.link_UpdateFirmware.TabStop = true;
            this.tt_common.SetToolTip(this.link_UpdateFirmware, resources.GetString("link_UpdateFirmware.ToolTip"));
            this.tt_signals.SetToolTip(this.link_UpdateFirmware, resources.GetString("link_UpdateFirmware.ToolTip1"));
            this.link_UpdateFirmware.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_UpdateFirmware_LinkClicked);
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label28.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label28.ForeColor = System.Drawing.Color.DimGray;
            this.label28.Name = "label28";
            this.tt_signals.SetToolTip(this.label28, resources.GetString("label28.ToolTip"));
            this.tt_common.SetToolTip(this.label28, resources.GetString("label28.ToolTip1"));
            this.label28.UseCustomBackColor = true;
            // 
            // link_donwloadProject
            // 
            resources.ApplyResources(this.link_donwloadProject, "link_donwloadProject");
            this.link_donwloadProject.ActiveLinkColor = System.Drawing.Color.Black;
            this.link_donwloadProject.LinkColor = System.Drawing.Color.DimGray;
            this.link_donwloadProject.Name = "link_donwloadProject";
            this.link_donwloadProject.TabStop = true;
            this.tt_common.SetToolTip(this.link_donwloadProject, resources.GetString("link_donwloadProject.ToolTip"));
            this.tt_signals.SetToolTip(this.link_donwloadProject, resources.GetString("link_donwloadProject.ToolTip1"));
            this.link_donwloadProject.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_donwloadProject_LinkClicked);
            // 
            // link_ImportUSB
            // 
            resources.ApplyResources(this.link_ImportUSB, "link_ImportUSB");
            this.link_ImportUSB.ActiveLinkColor = System.Drawing.Color.Black;
            this.link_ImportUSB.LinkColor = System.Drawing.Color.DimGray;
            this.link_ImportUSB.Name = "link_ImportUSB";
            this.link_ImportUSB.TabStop = true;
            this.tt_common.SetToolTip(this.link_ImportUSB, resources.GetString("link_ImportUSB.ToolTip"));
            this.tt_signals.SetToolTip(this.link_ImportUSB, resources.GetString("link_ImportUSB.ToolTip1"));
            this.link_ImportUSB.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_ImportUSB_LinkClicked);
            // 
            // link_NewProject
            // 
            resources.ApplyResources(this.link_NewProject, "link_NewProject");
            this.link_NewProject.ActiveLinkColor = System.Drawing.Color.Black;
            this.link_NewProject.LinkColor = System.Drawing.Color.DimGray;
            this.link_NewProject.Name = "link_NewProject";
            this.link_NewProject.TabStop = true;
            this.tt_common.SetToolTip(this.link_NewProject, resources.GetString("link_NewProject.ToolTip"));
            this.tt_signals.SetToolTip(this.link_NewProject, resources.GetString("link_NewProject.ToolTip1"));
            this.link_NewProject.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_NewProject_LinkClicked);
            // 
            // link_LoadProject
            // 
            resources.ApplyResources(this.link_LoadProject, "link_LoadProject");
            this.link_LoadProject.ActiveLinkColor = System.Drawing.Color.Black;
            this.link_LoadProject.LinkColor = System.Drawing.Color.DimGray;
            this.link_LoadProject.Name = "link_LoadProject";
            this.link_LoadProject.TabStop = true;
            this.tt_common.SetToolTip(this.link_LoadProject, resources.GetString("link_LoadProject.ToolTip"));
            this.tt_signals.SetToolTip(this.link_LoadProject, resources.GetString("link_LoadProject.ToolTip1"));
            this.link_LoadProject.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // p_moduleRecent
            // 
            resources.ApplyResources(this.p_moduleRecent, "p_moduleRecent");
            this.p_moduleRecent.Controls.Add(this.link_recent5);
            this.p_moduleRecent.Controls.Add(this.link_recent4);
            this.p_moduleRecent.Controls.Add(this.link_recent3);
            this.p_moduleRecent.Controls.Add(this.link_recent2);
            this.p_moduleRecent.Controls.Add(this.link_recent1);
            this.p_moduleRecent.Controls.Add(this.label19);
            this.p_moduleRecent.Name = "p_moduleRecent";
            this.tt_signals.SetToolTip(this.p_moduleRecent, resources.GetString("p_moduleRecent.ToolTip"));
            this.tt_common.SetToolTip(this.p_moduleRecent, resources.GetString("p_moduleRecent.ToolTip1"));
            // 
            // link_recent5
            // 
            resources.ApplyResources(this.link_recent5, "link_recent5");
            this.link_recent5.ActiveLinkColor = System.Drawing.Color.Black;
            this.link_recent5.AutoEllipsis = true;
            this.link_recent5.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.link_recent5.LinkColor = System.Drawing.Color.DimGray;
            this.link_recent5.Name = "link_recent5";
            this.link_recent5.TabStop = true;
            this.tt_common.SetToolTip(this.link_recent5, resources.GetString("link_recent5.ToolTip"));
            this.tt_signals.SetToolTip(this.link_recent5, resources.GetString("link_recent5.ToolTip1"));
            this.link_recent5.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkClicked_OpenRecent);
            // 
            // link_recent4
            // 
            resources.ApplyResources(this.link_recent4, "link_recent4");
            this.link_recent4.ActiveLinkColor = System.Drawing.Color.Black;
            this.link_recent4.AutoEllipsis = true;
            this.link_recent4.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.link_recent4.LinkColor = System.Drawing.Color.DimGray;
            this.link_recent4.Name = "link_recent4";
            this.link_recent4.TabStop = true;
            this.tt_common.SetToolTip(this.link_recent4, resources.GetString("link_recent4.ToolTip"));
            this.tt_signals.SetToolTip(this.link_recent4, resources.GetString("link_recent4.ToolTip1"));
            this.link_recent4.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkClicked_OpenRecent);
            // 
            // link_recent3
            // 
            resources.ApplyResources(this.link_recent3, "link_recent3");
            this.link_recent3.ActiveLinkColor = System.Drawing.Color.Black;
            this.link_recent3.AutoEllipsis = true;
            this.link_recent3.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.link_recent3.LinkColor = System.Drawing.Color.DimGray;
            this.link_recent3.Name = "link_recent3";
            this.link_recent3.TabStop = true;
            this.tt_common.SetToolTip(this.link_recent3, resources.GetString("link_recent3.ToolTip"));
            this.tt_signals.SetToolTip(this.link_recent3, resources.GetString("link_recent3.ToolTip1"));
            this.link_recent3.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkClicked_OpenRecent);
            // 
            // link_recent2
            // 
            resources.ApplyResources(this.link_recent2, "link_recent2");
            this.link_recent2.ActiveLinkColor = System.Drawing.Color.Black;
            this.link_recent2.AutoEllipsis = true;
            this.link_recent2.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.link_recent2.LinkColor = System.Drawing.Color.DimGray;
            this.link_recent2.Name = "link_recent2";
            this.link_recent2.TabStop = true;
            this.tt_common.SetToolTip(this.link_recent2, resources.GetString("link_recent2.ToolTip"));
            this.tt_signals.SetToolTip(this.link_recent2, resources.GetString("link_recent2.ToolTip1"));
            this.link_recent2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkClicked_OpenRecent);
            // 
            // link_recent1
            // 
            resources.ApplyResources(this.link_recent1, "link_recent1");
            this.link_recent1.ActiveLinkColor = System.Drawing.Color.Black;
            this.link_recent1.AutoEllipsis = true;
            this.link_recent1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.link_recent1.LinkColor = System.Drawing.Color.DimGray;
            this.link_recent1.Name = "link_recent1";
            this.link_recent1.TabStop = true;
            this.tt_common.SetToolTip(this.link_recent1, resources.GetString("link_recent1.ToolTip"));
            this.tt_signals.SetToolTip(this.link_recent1, resources.GetString("link_recent1.ToolTip1"));
            this.link_recent1.VisitedLinkColor = System.Drawing.Color.DimGray;
            this.link_recent1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkClicked_OpenRecent);
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label19.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label19.ForeColor = System.Drawing.Color.DimGray;
            this.label19.Name = "label19";
            this.tt_signals.SetToolTip(this.label19, resources.GetString("label19.ToolTip"));
            this.tt_common.SetToolTip(this.label19, resources.GetString("label19.ToolTip1"));
            this.label19.UseCustomBackColor = true;
            // 
            // p_moduleImport
            // 
            resources.ApplyResources(this.p_moduleImport, "p_moduleImport");
            this.p_moduleImport.Controls.Add(this.label31);
            this.p_moduleImport.Controls.Add(this.link_ImportV4);
            this.p_moduleImport.Name = "p_moduleImport";
            this.tt_signals.SetToolTip(this.p_moduleImport, resources.GetString("p_moduleImport.ToolTip"));
            this.tt_common.SetToolTip(this.p_moduleImport, resources.GetString("p_moduleImport.ToolTip1"));
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label31.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label31.ForeColor = System.Drawing.Color.DimGray;
            this.label31.Name = "label31";
            this.tt_signals.SetToolTip(this.label31, resources.GetString("label31.ToolTip"));
            this.tt_common.SetToolTip(this.label31, resources.GetString("label31.ToolTip1"));
            this.label31.UseCustomBackColor = true;
            // 
            // link_ImportV4
            // 
            resources.ApplyResources(this.link_ImportV4, "link_ImportV4");
            this.link_ImportV4.ActiveLinkColor = System.Drawing.Color.Black;
            this.link_ImportV4.LinkColor = System.Drawing.Color.DimGray;
            this.link_ImportV4.Name = "link_ImportV4";
            this.link_ImportV4.TabStop = true;
            this.tt_common.SetToolTip(this.link_ImportV4, resources.GetString("link_ImportV4.ToolTip"));
            this.tt_signals.SetToolTip(this.link_ImportV4, resources.GetString("link_ImportV4.ToolTip1"));
            this.link_ImportV4.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_Import_LinkClicked);
            // 
            // b_wizardNext
            // 
            resources.ApplyResources(this.b_wizardNext, "b_wizardNext");
            this.b_wizardNext.Name = "b_wizardNext";
            this.tt_common.SetToolTip(this.b_wizardNext, resources.GetString("b_wizardNext.ToolTip"));
            this.tt_signals.SetToolTip(this.b_wizardNext, resources.GetString("b_wizardNext.ToolTip1"));
            this.b_wizardNext.UseSelectable = true;
            this.b_wizardNext.Click += new System.EventHandler(this.b_wizardNext_Click);
            // 
            // wb_news
            // 
            resources.ApplyResources(this.wb_news, "wb_news");
            this.wb_news.Name = "wb_news";
            this.wb_news.ScriptErrorsSuppressed = true;
            this.tt_signals.SetToolTip(this.wb_news, resources.GetString("wb_news.ToolTip"));
            this.tt_common.SetToolTip(this.wb_news, resources.GetString("wb_news.ToolTip1"));
            this.wb_news.Url = new System.Uri("http://www.news-portal.example/", System.UriKind.Absolute);
            // 
            // p_rssNews
            // 
            this.p_rssNews.AutoScroll = true;
            this.p_rssNews.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_rssNews.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.p_rssNews.WrapContents = false;
            this.p_rssNews.Name = "p_rssNews";
            this.p_rssNews.Visible = false;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.imageList1, "imageList1");
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // l_connected
            // 
            resources.ApplyResources(this.l_connected, "l_connected");
            this.l_connected.BackColor = System.Drawing.Color.Transparent;
            this.l_connected.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_connected.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_connected.ForeColor = System.Drawing.Color.White;
            this.l_connected.Name = "l_connected";
            this.tt_signals.SetToolTip(this.l_connected, resources.GetString("l_connected.ToolTip"));
            this.tt_common.SetToolTip(this.l_connected, resources.GetString("l_connected.ToolTip1"));
            this.l_connected.UseCustomBackColor = true;
            this.l_connected.UseCustomForeColor = true;
            // 
            // ms_generalMenu
            // 
            resources.ApplyResources(this.ms_generalMenu, "ms_generalMenu");
            this.ms_generalMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(80)))), ((int)(((byte)(179)))));
            this.ms_generalMenu.GripMargin = new System.Windows.Forms.Padding(2);
            this.ms_generalMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ms_generalMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lINKBOXToolStripMenuItem,
            this.projectToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.ms_generalMenu.Name = "ms_generalMenu";
            this.tt_signals.SetToolTip(this.ms_generalMenu, resources.GetString("ms_generalMenu.ToolTip"));
            this.tt_common.SetToolTip(this.ms_generalMenu, resources.GetString("ms_generalMenu.ToolTip1"));
            // 
            // lINKBOXToolStripMenuItem
            // 
            resources.ApplyResources(this.lINKBOXToolStripMenuItem, "lINKBOXToolStripMenuItem");
            this.lINKBOXToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.lINKBOXToolStripMenuItem.Name = "lINKBOXToolStripMenuItem";
            this.lINKBOXToolStripMenuItem.Padding = new System.Windows.Forms.Padding(0);
            this.lINKBOXToolStripMenuItem.Click += new System.EventHandler(this.lINKBOXToolStripMenuItem_Click);
            // 
            // projectToolStripMenuItem
            // 
            resources.ApplyResources(this.projectToolStripMenuItem, "projectToolStripMenuItem");
            this.projectToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ts_newProject,
            this.ts_load,
            this.ts_save,
            this.ts_saveAs,
            this.ts_projFolder,
            this.ts_openLogFldr,
            this.ts_import,
            this.ts_export,
            this.ts_close});
            this.projectToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.projectToolStripMenuItem.Name = "projectToolStripMenuItem";
            // 
            // ts_newProject
            // 
            resources.ApplyResources(this.ts_newProject, "ts_newProject");
            this.ts_newProject.BackColor = System.Drawing.Color.White;
            this.ts_newProject.ForeColor = System.Drawing.Color.Black;
            this.ts_newProject.Name = "ts_newProject";
            this.ts_newProject.Click += new System.EventHandler(this.ts_newProject_Click);
            // 
            // ts_load
            // 
            resources.ApplyResources(this.ts_load, "ts_load");
            this.ts_load.BackColor = System.Drawing.Color.White;
            this.ts_load.ForeColor = System.Drawing.Color.Black;
            this.ts_load.Name = "ts_load";
            this.ts_load.Click += new System.EventHandler(this.ts_load_Click);
            // 
            // ts_save
            // 
            resources.ApplyResources(this.ts_save, "ts_save");
            this.ts_save.BackColor = System.Drawing.Color.White;
            this.ts_save.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ts_save.ForeColor = System.Drawing.Color.Black;
            this.ts_save.Name = "ts_save";
            this.ts_save.Click += new System.EventHandler(this.ts_save_Click);
            // 
            // ts_saveAs
            // 
            resources.ApplyResources(this.ts_saveAs, "ts_saveAs");
            this.ts_saveAs.BackColor = System.Drawing.Color.White;
            this.ts_saveAs.ForeColor = System.Drawing.Color.Black;
            this.ts_saveAs.Name = "ts_saveAs";
            this.ts_saveAs.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // ts_projFolder
            // 
            resources.ApplyResources(this.ts_projFolder, "ts_projFolder");
            this.ts_projFolder.BackColor = System.Drawing.Color.White;
            this.ts_projFolder.ForeColor = System.Drawing.Color.Black;
            this.ts_projFolder.Name = "ts_projFolder";
            this.ts_projFolder.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // ts_openLogFldr
            // 
            resources.ApplyResources(this.ts_openLogFldr, "ts_openLogFldr");
            this.ts_openLogFldr.BackColor = System.Drawing.Color.White;
            this.ts_openLogFldr.Name = "ts_openLogFldr";
            this.ts_openLogFldr.Click += new System.EventHandler(this.ts_openLogFldr_Click);
            // 
            // ts_import
            // 
            resources.ApplyResources(this.ts_import, "ts_import");
            this.ts_import.BackColor = System.Drawing.Color.White;
            this.ts_import.Name = "ts_import";
            this.ts_import.Click += new System.EventHandler(this.ts_import_Click);
            // 
            // ts_export
            // 
            resources.ApplyResources(this.ts_export, "ts_export");
            this.ts_export.BackColor = System.Drawing.Color.White;
            this.ts_export.Name = "ts_export";
            this.ts_export.Click += new System.EventHandler(this.ts_exportUSBHost_Click);
            // 
            // ts_close
            // 
            resources.ApplyResources(this.ts_close, "ts_close");
            this.ts_close.BackColor = System.Drawing.Color.White;
            this.ts_close.Name = "ts_close";
            this.ts_close.Click += new System.EventHandler(this.ts_close_Click);
            // 
            // optionsToolStripMenuItem
            // 
            resources.ApplyResources(this.optionsToolStripMenuItem, "optionsToolStripMenuItem");
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.languageToolStripMenuItem,
            this.ts_firmware});
            this.optionsToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            // 
            // languageToolStripMenuItem
            // 
            resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
            this.languageToolStripMenuItem.BackColor = System.Drawing.Color.White;
            this.languageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.englishToolStripMenuItem,
            this.españolToolStripMenuItem,
            this.chineseToolStripMenuItem,
            this.rusoToolStripMenuItem,
            this.francesToolStripMenuItem,
            this.alemanToolStripMenuItem,
            this.polacoToolStripMenuItem});
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            // 
            // englishToolStripMenuItem
            // 
            resources.ApplyResources(this.englishToolStripMenuItem, "englishToolStripMenuItem");
            this.englishToolStripMenuItem.BackColor = System.Drawing.Color.White;
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // 
            // españolToolStripMenuItem
            // 
            resources.ApplyResources(this.españolToolStripMenuItem, "españolToolStripMenuItem");
            this.españolToolStripMenuItem.BackColor = System.Drawing.Color.White;
            this.españolToolStripMenuItem.Name = "españolToolStripMenuItem";
            this.españolToolStripMenuItem.Click += new System.EventHandler(this.españolToolStripMenuItem_Click);
            // 
            // chineseToolStripMenuItem
            // 
            resources.ApplyResources(this.chineseToolStripMenuItem, "chineseToolStripMenuItem");
            this.chineseToolStripMenuItem.Name = "chineseToolStripMenuItem";
            this.chineseToolStripMenuItem.Click += new System.EventHandler(this.chineseToolStripMenuItem_Click);
            // 
            // rusoToolStripMenuItem
            // 
            resources.ApplyResources(this.rusoToolStripMenuItem, "rusoToolStripMenuItem");
            this.rusoToolStripMenuItem.Name = "rusoToolStripMenuItem";
            this.rusoToolStripMenuItem.Click += new System.EventHandler(this.rusoToolStripMenuItem_Click);
            // 
            // francesToolStripMenuItem
            // 
            resources.ApplyResources(this.francesToolStripMenuItem, "francesToolStripMenuItem");
            this.francesToolStripMenuItem.Name = "francesToolStripMenuItem";
            this.francesToolStripMenuItem.Click += new System.EventHandler(this.francesToolStripMenuItem_Click);
            // 
            // alemanToolStripMenuItem
            // 
            resources.ApplyResources(this.alemanToolStripMenuItem, "alemanToolStripMenuItem");
            this.alemanToolStripMenuItem.Name = "alemanToolStripMenuItem";
            this.alemanToolStripMenuItem.Click += new System.EventHandler(this.alemanToolStripMenuItem_Click);
            // 
            // polacoToolStripMenuItem
            // 
            resources.ApplyResources(this.polacoToolStripMenuItem, "polacoToolStripMenuItem");
            this.polacoToolStripMenuItem.Name = "polacoToolStripMenuItem";
            this.polacoToolStripMenuItem.Click += new System.EventHandler(this.polacoToolStripMenuItem_Click);
            // 
            // ts_firmware
            // 
            resources.ApplyResources(this.ts_firmware, "ts_firmware");
            this.ts_firmware.BackColor = System.Drawing.Color.White;
            this.ts_firmware.Name = "ts_firmware";
            this.ts_firmware.Click += new System.EventHandler(this.firmwareToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            this.viewToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Click += new System.EventHandler(this.viewToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.userGuideToolStripMenuItem,
            this.aboutToolStripMenuItem,
            this.checkForUpdatesToolStripMenuItem});
            this.helpToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            // 
            // userGuideToolStripMenuItem
            // 
            resources.ApplyResources(this.userGuideToolStripMenuItem, "userGuideToolStripMenuItem");
            this.userGuideToolStripMenuItem.BackColor = System.Drawing.Color.White;
            this.userGuideToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.userGuideToolStripMenuItem.Name = "userGuideToolStripMenuItem";
            // 
            // aboutToolStripMenuItem
            // 
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.BackColor = System.Drawing.Color.White;
            this.aboutToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            resources.ApplyResources(this.checkForUpdatesToolStripMenuItem, "checkForUpdatesToolStripMenuItem");
            this.checkForUpdatesToolStripMenuItem.BackColor = System.Drawing.Color.White;
            this.checkForUpdatesToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
            // 
            // p_welcomePanel
            // 
            resources.ApplyResources(this.p_welcomePanel, "p_welcomePanel");
            this.p_welcomePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.p_welcomePanel.Controls.Add(this.splitContainerMain);
            this.p_welcomePanel.Name = "p_welcomePanel";
            this.tt_signals.SetToolTip(this.p_welcomePanel, resources.GetString("p_welcomePanel.ToolTip"));
            this.tt_common.SetToolTip(this.p_welcomePanel, resources.GetString("p_welcomePanel.ToolTip1"));
            // 
            // p_connected
            // 
            resources.ApplyResources(this.p_connected, "p_connected");
            this.p_connected.BackColor = System.Drawing.Color.Brown;
            this.p_connected.Controls.Add(this.flowLayoutPanel1);
            this.p_connected.Controls.Add(this.splitter2);
            this.p_connected.Controls.Add(this.b_subConnect);
            this.p_connected.Controls.Add(this.l_connected);
            this.p_connected.Name = "p_connected";
            this.tt_signals.SetToolTip(this.p_connected, resources.GetString("p_connected.ToolTip"));
            this.tt_common.SetToolTip(this.p_connected, resources.GetString("p_connected.ToolTip1"));
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.l_timeClock);
            this.flowLayoutPanel1.Controls.Add(this.panel9);
            this.flowLayoutPanel1.Controls.Add(this.l_subExternalName);
            this.flowLayoutPanel1.Controls.Add(this.panel5);
            this.flowLayoutPanel1.Controls.Add(this.l_subInternalName);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.tt_common.SetToolTip(this.flowLayoutPanel1, resources.GetString("flowLayoutPanel1.ToolTip"));
            this.tt_signals.SetToolTip(this.flowLayoutPanel1, resources.GetString("flowLayoutPanel1.ToolTip1"));
            // 
            // l_timeClock
            // 
            resources.ApplyResources(this.l_timeClock, "l_timeClock");
            this.l_timeClock.BackColor = System.Drawing.Color.Transparent;
            this.l_timeClock.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_timeClock.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_timeClock.ForeColor = System.Drawing.Color.White;
            this.l_timeClock.Name = "l_timeClock";
            this.tt_signals.SetToolTip(this.l_timeClock, resources.GetString("l_timeClock.ToolTip"));
            this.tt_common.SetToolTip(this.l_timeClock, resources.GetString("l_timeClock.ToolTip1"));
            this.l_timeClock.UseCustomBackColor = true;
            this.l_timeClock.UseCustomForeColor = true;
            // 
            // panel9
            // 
            resources.ApplyResources(this.panel9, "panel9");
            this.panel9.BackColor = System.Drawing.Color.White;
            this.panel9.Name = "panel9";
            this.tt_signals.SetToolTip(this.panel9, resources.GetString("panel9.ToolTip"));
            this.tt_common.SetToolTip(this.panel9, resources.GetString("panel9.ToolTip1"));
            // 
            // l_subExternalName
            // 
            resources.ApplyResources(this.l_subExternalName, "l_subExternalName");
            this.l_subExternalName.BackColor = System.Drawing.Color.Transparent;
            this.l_subExternalName.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_subExternalName.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_subExternalName.ForeColor = System.Drawing.Color.White;
            this.l_subExternalName.Name = "l_subExternalName";
            this.tt_signals.SetToolTip(this.l_subExternalName, resources.GetString("l_subExternalName.ToolTip"));
            this.tt_common.SetToolTip(this.l_subExternalName, resources.GetString("l_subExternalName.ToolTip1"));
            this.l_subExternalName.UseCustomBackColor = true;
            this.l_subExternalName.UseCustomForeColor = true;
            // 
            // panel5
            // 
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.BackColor = System.Drawing.Color.White;
            this.panel5.Name = "panel5";
            this.tt_signals.SetToolTip(this.panel5, resources.GetString("panel5.ToolTip"));
            this.tt_common.SetToolTip(this.panel5, resources.GetString("panel5.ToolTip1"));
            // 
            // l_subInternalName
            // 
            resources.ApplyResources(this.l_subInternalName, "l_subInternalName");
            this.l_subInternalName.BackColor = System.Drawing.Color.Transparent;
            this.l_subInternalName.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_subInternalName.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_subInternalName.ForeColor = System.Drawing.Color.White;
            this.l_subInternalName.Name = "l_subInternalName";
            this.tt_signals.SetToolTip(this.l_subInternalName, resources.GetString("l_subInternalName.ToolTip"));
            this.tt_common.SetToolTip(this.l_subInternalName, resources.GetString("l_subInternalName.ToolTip1"));
            this.l_subInternalName.UseCustomBackColor = true;
            this.l_subInternalName.UseCustomForeColor = true;
            // 
            // splitter2
            // 
            resources.ApplyResources(this.splitter2, "splitter2");
            this.splitter2.Name = "splitter2";
            this.splitter2.TabStop = false;
            this.tt_signals.SetToolTip(this.splitter2, resources.GetString("splitter2.ToolTip"));
            this.tt_common.SetToolTip(this.splitter2, resources.GetString("splitter2.ToolTip1"));
            // 
            // b_subConnect
            // 
            resources.ApplyResources(this.b_subConnect, "b_subConnect");
            this.b_subConnect.BackColor = System.Drawing.Color.Brown;
            this.b_subConnect.BackgroundImage = global::QuameTix.Properties.Resources.disabled_white;
            this.b_subConnect.Name = "b_subConnect";
            this.b_subConnect.TabStop = false;
            this.tt_common.SetToolTip(this.b_subConnect, resources.GetString("b_subConnect.ToolTip"));
            this.tt_signals.SetToolTip(this.b_subConnect, resources.GetString("b_subConnect.ToolTip1"));
            this.b_subConnect.Click += new System.EventHandler(this.b_subConnect_Click);
            this.b_subConnect.MouseEnter += new System.EventHandler(this.b_subConnect_MouseEnter);
            this.b_subConnect.MouseLeave += new System.EventHandler(this.b_subConnect_MouseLeave);
            // 
            // mpb_loadProject
            // 
            resources.ApplyResources(this.mpb_loadProject, "mpb_loadProject");
            this.mpb_loadProject.Name = "mpb_loadProject";
            this.tt_common.SetToolTip(this.mpb_loadProject, resources.GetString("mpb_loadProject.ToolTip"));
            this.tt_signals.SetToolTip(this.mpb_loadProject, resources.GetString("mpb_loadProject.ToolTip1"));
            this.tt_common.StyleManager = null;
            // 
            // b_connect
            // 
            resources.ApplyResources(this.b_connect, "b_connect");
            this.b_connect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_connect.ForeColor = System.Drawing.Color.DimGray;
            this.b_connect.Name = "b_connect";
            this.tt_signals.SetToolTip(this.b_connect, resources.GetString("b_connect.ToolTip"));
            this.tt_common.SetToolTip(this.b_connect, resources.GetString("b_connect.ToolTip1"));
            this.b_connect.UseSelectable = true;
            this.b_connect.UseVisualStyleBackColor = false;
            this.b_connect.Click += new System.EventHandler(this.b_connect_Click);
            // 
            // b_disconnect
            // 
            resources.ApplyResources(this.b_disconnect, "b_disconnect");
            this.b_disconnect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_disconnect.ForeColor = System.Drawing.Color.DimGray;
            this.b_disconnect.Name = "b_disconnect";
            this.tt_signals.SetToolTip(this.b_disconnect, resources.GetString("b_disconnect.ToolTip"));
            this.tt_common.SetToolTip(this.b_disconnect, resources.GetString("b_disconnect.ToolTip1"));
            this.b_disconnect.UseSelectable = true;
            this.b_disconnect.UseVisualStyleBackColor = false;
            this.b_disconnect.Click += new System.EventHandler(this.b_disconnect_Click);
            // 
            // b_Check
            // 
            resources.ApplyResources(this.b_Check, "b_Check");
            this.b_Check.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_Check.ForeColor = System.Drawing.Color.DimGray;
            this.b_Check.Name = "b_Check";
            this.tt_signals.SetToolTip(this.b_Check, resources.GetString("b_Check.ToolTip"));
            this.tt_common.SetToolTip(this.b_Check, resources.GetString("b_Check.ToolTip1"));
            this.b_Check.UseSelectable = true;
            this.b_Check.UseVisualStyleBackColor = false;
            this.b_Check.Click += new System.EventHandler(this.b_Check_Click);
            // 
            // b_insertMultipleRows
            // 
            resources.ApplyResources(this.b_insertMultipleRows, "b_insertMultipleRows");
            this.b_insertMultipleRows.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_insertMultipleRows.ForeColor = System.Drawing.Color.DimGray;
            this.b_insertMultipleRows.Name = "b_insertMultipleRows";
            this.tt_signals.SetToolTip(this.b_insertMultipleRows, resources.GetString("b_insertMultipleRows.ToolTip"));
            this.tt_common.SetToolTip(this.b_insertMultipleRows, resources.GetString("b_insertMultipleRows.ToolTip1"));
            this.b_insertMultipleRows.UseSelectable = true;
            this.b_insertMultipleRows.UseVisualStyleBackColor = false;
            this.b_insertMultipleRows.Click += new System.EventHandler(this.b_insertMultipleRows_Click);
            // 
            // b_insertRow
            // 
            resources.ApplyResources(this.b_insertRow, "b_insertRow");
            this.b_insertRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_insertRow.ForeColor = System.Drawing.Color.DimGray;
            this.b_insertRow.Name = "b_insertRow";
            this.tt_common.SetToolTip(this.b_insertRow, resources.GetString("b_insertRow.ToolTip"));
            this.tt_signals.SetToolTip(this.b_insertRow, resources.GetString("b_insertRow.ToolTip1"));
            this.b_insertRow.UseSelectable = true;
            this.b_insertRow.UseVisualStyleBackColor = false;
            this.b_insertRow.Click += new System.EventHandler(this.b_insertRow_Click);
            // 
            // b_deleteRow
            // 
            resources.ApplyResources(this.b_deleteRow, "b_deleteRow");
            this.b_deleteRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_deleteRow.ForeColor = System.Drawing.Color.DimGray;
            this.b_deleteRow.Name = "b_deleteRow";
            this.tt_signals.SetToolTip(this.b_deleteRow, resources.GetString("b_deleteRow.ToolTip"));
            this.tt_common.SetToolTip(this.b_deleteRow, resources.GetString("b_deleteRow.ToolTip1"));
            this.b_deleteRow.UseSelectable = true;
            this.b_deleteRow.UseVisualStyleBackColor = false;
            this.b_deleteRow.Click += new System.EventHandler(this.b_deleteRow_Click);
            // 
            // b_Receive
            // 
            resources.ApplyResources(this.b_Receive, "b_Receive");
            this.b_Receive.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_Receive.ForeColor = System.Drawing.Color.DimGray;
            this.b_Receive.Name = "b_Receive";
            this.tt_common.SetToolTip(this.b_Receive, resources.GetString("b_Receive.ToolTip"));
            this.tt_signals.SetToolTip(this.b_Receive, resources.GetString("b_Receive.ToolTip1"));
            this.b_Receive.UseSelectable = true;
            this.b_Receive.UseVisualStyleBackColor = false;
            this.b_Receive.Click += new System.EventHandler(this.b_receive_Click);
            // 
            // tb_connectionPwd
            // 
            resources.ApplyResources(this.tb_connectionPwd, "tb_connectionPwd");
            // 
            // tb_connectionPwd.CustomButton
            // 
            this.tb_connectionPwd.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription");
            this.tb_connectionPwd.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName");
            this.tb_connectionPwd.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor")));
            this.tb_connectionPwd.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize")));
            this.tb_connectionPwd.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode")));
            this.tb_connectionPwd.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage")));
            this.tb_connectionPwd.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout")));
            this.tb_connectionPwd.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock")));
            this.tb_connectionPwd.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle")));
            this.tb_connectionPwd.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font")));
            this.tb_connectionPwd.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            this.tb_connectionPwd.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign")));
            this.tb_connectionPwd.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex")));
            this.tb_connectionPwd.CustomButton.ImageKey = resources.GetString("resource.ImageKey");
            this.tb_connectionPwd.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode")));
            this.tb_connectionPwd.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location")));
            this.tb_connectionPwd.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize")));
            this.tb_connectionPwd.CustomButton.Name = "";
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
        }
    }
}
