/*
 * A dockable diagnostics panel whose toolbar turns clicks into events that carry their payload as
 * the sender argument: command text such as "INFO?", "RESET!", "COMMS=1", or a layout file name.
 * Owning code subscribes to these events and calls back into the internal methods (EnableLogs,
 * DisableLogs, EnableBar, the god-button colour setters) to reflect device state on the toolbar.
 * SupportMode and AdminMode are only written from outside and are read by the keyboard handler to
 * decide which hidden buttons may be revealed. The toolbar reflows between a top row and a left
 * column whenever the window's shape changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuameTix
{
    /// <summary>
    /// Derives from the docking library's DockContent, so it can be docked as a document or tool
    /// window and reacts to dock-state changes in OnDockStateChanged.
    /// </summary>
    public class frmDiagnosticBox : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        #region EventHandlers

        /// <summary>
        /// Each event below is raised with a null, true, empty or command string as sender, so
        /// subscribers must read the payload from sender rather than from the EventArgs.
        /// </summary>
        public event EventHandler EnableConsoleLogs;
        public event EventHandler DisableConsoleLogs;
        public event EventHandler SendCommandRequest;
        public event EventHandler SendCommandRequestWithPrefix;
        public event EventHandler EnableDisableAdminMode;
        public event EventHandler EnableSupportMode;
        public event EventHandler PerformHardwareTest;
        public event EventHandler SetDiagnosticLayout;

        #endregion

        #region Properties

        public bool SupportMode
        {
            get { return _isSupportMode; }
            set { _isSupportMode = value; }
        }
        /// <summary>
        /// Set by the owner; while either mode is true, Ctrl+Alt+D no longer shows or hides the
        /// support button.
        /// </summary>
        public bool AdminMode
        {
            get { return _isAdminMode; }
            set { _isAdminMode = value; }
        }

        #endregion

        #region Global Vars

        /// <summary>
        /// Last on/off choice made from the log menu item; it mirrors the inverse of that item's
        /// check state at click time.
        /// </summary>
        bool _autoLogsEnabled;
        bool _isSupportMode = false;
        bool _isAdminMode = false;

        #endregion

        #region Controls

        protected internal System.ComponentModel.IContainer components;
        protected internal Panel p_DiagnosticBox;
        protected internal MetroFramework.Components.MetroToolTip tt_diagnostic;
        protected internal ToolStrip ts_barMenu;
        protected internal ToolStripSplitButton b_autoLogs;
        protected internal ToolStripButton b_adminMode;
        protected internal ToolStripButton b_testHW;
        protected internal ToolStripSeparator toolStripSeparator1;
        protected internal ToolStripButton b_supportMode;
        protected internal ToolStripSplitButton b_sendCMD;
        protected internal ToolStripMenuItem sendINFOToolStripMenuItem;
        protected internal ToolStripMenuItem sendRESETToolStripMenuItem;
        protected internal ToolStripMenuItem enableCOMMSToolStripMenuItem;
        protected internal ToolStripSplitButton b_preset;
        protected internal ToolStripMenuItem b_preset1;
        protected internal ToolStripMenuItem b_preset2;
        protected internal ToolStripMenuItem b_preset3;
        protected internal ToolStripMenuItem b_preset4;
        protected internal ToolStripMenuItem b_preset5;
        protected internal ToolStripMenuItem enableDEBUGToolStripMenuItem;
        protected internal ToolStripMenuItem saveProjectToolStripMenuItem;
        protected internal ToolStripMenuItem enableLogsToolStripMenuItem;

        #endregion

        #region Shared Methods

        /// <summary>
        /// Can be called from any thread; when off the UI thread it re-enters itself through the
        /// form's Invoke, and the second pass takes the else branch and sets all three properties.
        /// </summary>
        private void SetControlProperties(Control ctrl, Color backColor, bool enabled, bool visible)
        {
            // InvokeRequired required compares the thread ID of the 
            // calling thread to the thread ID of the creating thread. 
            // If these threads are different, it returns true. 
            if (ctrl.InvokeRequired)
            {
                SetControlPropertiesCallback d = new SetControlPropertiesCallback(SetControlProperties);
                this.Invoke(d, new object[] { ctrl, backColor, enabled, visible });
            }
            else
            {
                ctrl.BackColor = backColor;
                ctrl.Enabled = enabled;
                ctrl.Visible = visible;
            }
        }

        #endregion

        #region Form Methods

        /// <summary>
        /// Runs once when the form first loads, after the constructor has built every control, so
        /// the tab order and the OEM icons can be applied to existing items.
        /// </summary>
        private void frmDiagnosticBox_Load(object sender, EventArgs e)
        {
            TabOrderManager tomForm = new TabOrderManager(this);
            tomForm.SetTabOrder();

            this.Icon = JalvirixOem.Icon;

            // Replaces the plain images the designer assigned with OEM-adjusted versions.
            SetOEMIcons();

            // Analytics
            JalvirixAnalytics.TrackScreen(this.Name);
        }

        public frmDiagnosticBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setup OEM images.
        /// </summary>
        private void SetOEMIcons()
        {
            // Toolbar
            b_autoLogs.Image = (Image)IntesisImages.ConvertImageByOem(Properties.Resources.diag_log, true);
            b_adminMode.Image = (Image)IntesisImages.ConvertImageByOem(Properties.Resources.diag_admin, true);
            b_supportMode.Image = (Image)IntesisImages.ConvertImageByOem(Properties.Resources.diag_support, true);
            b_testHW.Image = (Image)IntesisImages.ConvertImageByOem(Properties.Resources.diag_hardware, true);

            b_sendCMD.Image = (Image)IntesisImages.ConvertImageByOem(Properties.Resources.diag_cmd, true);

            b_preset.Image = (Image)IntesisImages.ConvertImageByOem(Properties.Resources.diag_preset, true);
            b_preset1.Image = (Image)IntesisImages.ConvertImageByOem(Properties.Resources.diag_preset_p1, true);
            b_preset2.Image = (Image)IntesisImages.ConvertImageByOem(Properties.Resources.diag_preset_p2, true);
            b_preset3.Image = (Image)IntesisImages.ConvertImageByOem(Properties.Resources.diag_preset_p3, true);
            b_preset4.Image = (Image)IntesisImages.ConvertImageByOem(Properties.Resources.diag_preset_p4, true);
            b_preset5.Image = (Image)IntesisImages.ConvertImageByOem(Properties.Resources.diag_preset_p5, true);
        }

        #endregion

        #region Operations

        /// <summary>
        /// Raises EnableConsoleLogs with a null sender; the log button's look is updated later,
        /// when the owner calls EnableLogs.
        /// </summary>
        private void StartLogs()
        {
            // Start resending console logs
            this.EnableConsoleLogs(null, new EventArgs());
        }

        private void StopLogs()
        {
            // Stop resending console logs
            this.DisableConsoleLogs(true, new EventArgs());
        }

        /// <summary>
        /// Strictly wider than tall puts the bar on top as a flowing row, e.g. 400x100; a square
        /// such as 200x200 falls to the vertical left column, which is also the designer's starting
        /// layout.
        /// </summary>
        private void frmDiagnosticBox_SizeChanged(object sender, EventArgs e)
        {
            if (this.Width > this.Height)
            {
                this.ts_barMenu.Dock = DockStyle.Top;
                this.ts_barMenu.LayoutStyle = ToolStripLayoutStyle.Flow;
            }
            else
            {
                this.ts_barMenu.Dock = DockStyle.Left;
                this.ts_barMenu.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
            }
            // Pumps pending window messages so the new dock and layout are painted during the
            // resize.
            Application.DoEvents();
        }

        /// <summary>
        /// The item has no CheckOnClick, so Checked still holds the previous state here: unchecked
        /// means the user is turning logs on. The check mark is only changed later by EnableLogs or
        /// DisableLogs.
        /// </summary>
        private void enableLogsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _autoLogsEnabled = !enableLogsToolStripMenuItem.Checked;
            if (_autoLogsEnabled)
            {
                StartLogs();
            }
            else
            {
                StopLogs();
            }
        }

        /// <summary>
        /// Flips the check mark by hand; nothing else in this class reads it.
        /// </summary>
        private void saveProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (saveProjectToolStripMenuItem.Checked)
            {
                saveProjectToolStripMenuItem.Checked = false;
            }
            else
            {
                saveProjectToolStripMenuItem.Checked = true;
            }
        }

        /// <summary>
        /// The sender is an empty string because subscribers receive no payload for this action.
        /// </summary>
        private void b_testHW_Click(object sender, EventArgs e)
        {
            this.PerformHardwareTest("", e);
        }

        private void b_sendInfo_Click(object sender, EventArgs e)
        {
            this.SendCommandRequest("INFO?", new EventArgs());
        }


        private void b_sendReset_Click(object sender, EventArgs e)
        {
            this.SendCommandRequest("RESET!", new EventArgs());
        }

        /// <summary>
        /// The form does not change AdminMode itself; the subscriber decides the new state and
        /// reports back through ActiveGodButton or InactiveGodButton.
        /// </summary>
        private void b_adminMode_Click(object sender, EventArgs e)
        {
            this.EnableDisableAdminMode("", new EventArgs());
        }

        private void b_supportMode_Click(object sender, EventArgs e)
        {
            this.EnableSupportMode("", new EventArgs());
        }

        private void frmDiagnosticBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Support god button (CTRL + ALT + D)
            if (e.Control && e.Alt && e.KeyCode == Keys.D)
            {
                if (!this._isAdminMode && !this._isSupportMode)
                {
                    if (b_supportMode.Visible)
                    {
                        b_supportMode.Visible = false;
                        b_adminMode.Visible = false;
                    }
                    else
                    {
                        b_supportMode.Visible = true;
                    }
                }
            } // Admin god button (CTRL + ALT + I)
            else if (e.Control && e.Alt && e.KeyCode == Keys.I)
            {
                if (this._isSupportMode)
                {
                    if (b_adminMode.Visible)
                    {
                        b_adminMode.Visible = false;
                    }
                    else
                    {
                        b_adminMode.Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Tints the support button light blue; DisableGodButton restores the toolbar grey and also
        /// hides the admin button.
        /// </summary>
        internal void EnableGodButton()
        {
            b_supportMode.BackColor = Color.FromArgb(190, 190, 255);
        }

        /// <summary>
        /// Touches controls directly without Invoke, so it must be called on the UI thread. The
        /// logs, COMMS and DEBUG items are all checked together.
        /// </summary>
        internal void EnableLogs()
        {
            enableLogsToolStripMenuItem.Checked = true;
            b_autoLogs.Image = (Image)IntesisImages.SetImageColor(QuameTix.Properties.Resources.diag_log, JalvirixColors.DIAG_LOG_ENABLED);

            enableCOMMSToolStripMenuItem.Checked = true;
            enableDEBUGToolStripMenuItem.Checked = true;
        }

        /// <summary>
        /// commsEnabled false clears the COMMS check and debugLevel 0 clears the DEBUG check; for
        /// example (true, 2) leaves both checked and only clears the logs item and its highlight.
        /// </summary>
        internal void DisableLogs(bool commsEnabled, int debugLevel)
        {
            // Must be invoked since it may be called from a different thread than the UI's
            this.Invoke((Action)(() =>
            {
                b_autoLogs.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
                b_autoLogs.Image = (Image)IntesisImages.ConvertImageByOem(QuameTix.Properties.Resources.diag_log, true);

                enableLogsToolStripMenuItem.Checked = false;
                if (!commsEnabled)
                {
                    enableCOMMSToolStripMenuItem.Checked = false;
                }

                if (debugLevel == 0)
                {
                    enableDEBUGToolStripMenuItem.Checked = false;
                }
            }));
        }

        internal void DisableGodButton()
        {
            b_supportMode.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            b_adminMode.Visible = false;
        }

        /// <summary>
        /// Light-blue admin button marks admin mode as active; InactiveGodButton puts back the
        /// grey.
        /// </summary>
        internal void ActiveGodButton()
        {
            b_adminMode.BackColor = System.Drawing.Color.FromArgb(190, 190, 255);
        }

        internal void InactiveGodButton()
        {
            b_adminMode.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
        }

        #endregion

        /// <summary>
        /// Signature that lets SetControlProperties pass itself to Invoke.
        /// </summary>
        private delegate void SetControlPropertiesCallback(Control ctrl, Color backColor, bool enabled, bool visible);

        private void sendINFOToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SendCommandRequest("INFO?", new EventArgs());
        }

        private void sendRESETToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SendCommandRequest("RESET!", new EventArgs());
        }

        /// <summary>
        /// CheckOnClick has already flipped Checked when Click is raised, so a newly checked item
        /// sends "COMMS=1" and an unchecked one sends "COMMS=0".
        /// </summary>
        private void enableCOMMSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (enableCOMMSToolStripMenuItem.Checked)
            {
                this.SendCommandRequestWithPrefix("COMMS=1", new EventArgs());
            }
            else
            {
                this.SendCommandRequestWithPrefix("COMMS=0", new EventArgs());
            }
        }

        /// <summary>
        /// Same pattern as COMMS, sending DEBUG=1 or DEBUG=0 to match the check mark after the
        /// click.
        /// </summary>
        private void enableDEBUGToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (enableDEBUGToolStripMenuItem.Checked)
            {
                this.SendCommandRequestWithPrefix("DEBUG=1", new EventArgs());
            }
            else
            {
                this.SendCommandRequestWithPrefix("DEBUG=0", new EventArgs());
            }
        }

        private void disableDEBUGToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SendCommandRequestWithPrefix("DEBUG=0", new EventArgs());
        }

        /// <summary>
        /// Keeps the current colour and visibility and only enables the bar; DisableBar greys it
        /// out but leaves it shown.
        /// </summary>
        internal void EnableBar()
        {
            SetControlProperties(ts_barMenu, ts_barMenu.BackColor, true, true);
        }

        internal void DisableBar()
        {
            SetControlProperties(ts_barMenu, ts_barMenu.BackColor, false, true);
        }

        /// <summary>
        /// Preset items 1 to 5 map to layout_1.xml through layout_5.xml, passed as the sender of
        /// SetDiagnosticLayout.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.SetDiagnosticLayout("layout_1.xml", new EventArgs());
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            this.SetDiagnosticLayout("layout_2.xml", new EventArgs());
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            this.SetDiagnosticLayout("layout_3.xml", new EventArgs());
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            this.SetDiagnosticLayout("layout_4.xml", new EventArgs());
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            this.SetDiagnosticLayout("layout_5.xml", new EventArgs());
        }

        /// <summary>
        /// Reactivate the window when it gets hidden while docked as a document.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDockStateChanged(EventArgs e)
        {
            // The base call runs first so that DockState already holds the new state before it is
            // checked.
            base.OnDockStateChanged(e);
            
            if (this.DockState == WeifenLuo.WinFormsUI.Docking.DockState.Document)
            {
                if (this.Visible==false)  
                {
                    // A document tab that ends up hidden is activated again so it does not stay
                    // out of sight.
                    this.DockHandler.Activate();
                }
            }
        }

        #region Designer

        /// <summary>
        /// Disposes designer-owned components such as the tooltip before base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires every Click, Load, SizeChanged and KeyDown handler. The
        /// save item starts checked and the bar starts as a vertical stack; layout is suspended
        /// until all items are added.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDiagnosticBox));
            this.p_DiagnosticBox = new Panel();
            this.ts_barMenu = new ToolStrip();
            this.b_testHW = new ToolStripButton();
            this.b_autoLogs = new ToolStripSplitButton();
            this.enableLogsToolStripMenuItem = new ToolStripMenuItem();
            this.saveProjectToolStripMenuItem = new ToolStripMenuItem();
            this.b_supportMode = new ToolStripButton();
            this.b_adminMode = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.b_sendCMD = new ToolStripSplitButton();
            this.sendINFOToolStripMenuItem = new ToolStripMenuItem();
            this.sendRESETToolStripMenuItem = new ToolStripMenuItem();
            this.enableCOMMSToolStripMenuItem = new ToolStripMenuItem();
            this.enableDEBUGToolStripMenuItem = new ToolStripMenuItem();
            this.b_preset = new ToolStripSplitButton();
            this.b_preset1 = new ToolStripMenuItem();
            this.b_preset2 = new ToolStripMenuItem();
            this.b_preset3 = new ToolStripMenuItem();
            this.b_preset4 = new ToolStripMenuItem();
            this.b_preset5 = new ToolStripMenuItem();
            this.tt_diagnostic = new MetroFramework.Components.MetroToolTip();
            this.p_DiagnosticBox.SuspendLayout();
            this.ts_barMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // p_DiagnosticBox
            // 
            resources.ApplyResources(this.p_DiagnosticBox, "p_DiagnosticBox");
            this.p_DiagnosticBox.BackColor = Color.FromArgb(240, 240, 240);
            this.p_DiagnosticBox.Controls.Add(this.ts_barMenu);
            this.p_DiagnosticBox.Name = "p_DiagnosticBox";
            // 
            // ts_barMenu
            // 
            this.ts_barMenu.AllowItemReorder = true;
            resources.ApplyResources(this.ts_barMenu, "ts_barMenu");
            this.ts_barMenu.BackColor = Color.FromArgb(240, 240, 240);
            this.ts_barMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.ts_barMenu.ImageScalingSize = new Size(22, 22);
            this.ts_barMenu.Items.AddRange(new ToolStripItem[] {
                this.b_testHW,
                this.b_autoLogs,
                this.b_supportMode,
                this.b_adminMode,
                this.toolStripSeparator1,
                this.b_sendCMD,
                this.b_preset});
            this.ts_barMenu.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.ts_barMenu.Name = "ts_barMenu";
            // 
            // b_testHW
            // 
            this.b_testHW.AutoToolTip = false;
            resources.ApplyResources(this.b_testHW, "b_testHW");
            this.b_testHW.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.b_testHW.Image = Properties.Resources.diag_hardware;
            this.b_testHW.Name = "b_testHW";
            this.b_testHW.Click += new EventHandler(this.b_testHW_Click);
            // 
            // b_autoLogs
            // 
            this.b_autoLogs.AutoToolTip = false;
            resources.ApplyResources(this.b_autoLogs, "b_autoLogs");
            this.b_autoLogs.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.b_autoLogs.DropDownItems.AddRange(new ToolStripItem[] {
                this.enableLogsToolStripMenuItem,
                this.saveProjectToolStripMenuItem});
            this.b_autoLogs.Image = Properties.Resources.diag_log;
            this.b_autoLogs.Name = "b_autoLogs";
            // 
            // enableLogsToolStripMenuItem
            // 
            this.enableLogsToolStripMenuItem.Name = "enableLogsToolStripMenuItem";
            resources.ApplyResources(this.enableLogsToolStripMenuItem, "enableLogsToolStripMenuItem");
            this.enableLogsToolStripMenuItem.Click += new EventHandler(this.enableLogsToolStripMenuItem_Click);
            // 
            // saveProjectToolStripMenuItem
            // 
            this.saveProjectToolStripMenuItem.Checked = true;
            this.saveProjectToolStripMenuItem.CheckState = CheckState.Checked;
            this.saveProjectToolStripMenuItem.Name = "saveProjectToolStripMenuItem";
            resources.ApplyResources(this.saveProjectToolStripMenuItem, "saveProjectToolStripMenuItem");
            this.saveProjectToolStripMenuItem.Click += new EventHandler(this.saveProjectToolStripMenuItem_Click);
            // 
            // b_supportMode
            // 
            this.b_supportMode.AutoToolTip = false;
            resources.ApplyResources(this.b_supportMode, "b_supportMode");
            this.b_supportMode.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.b_supportMode.Image = Properties.Resources.diag_support;
            this.b_supportMode.Name = "b_supportMode";
            this.b_supportMode.Click += new EventHandler(this.b_supportMode_Click);
            // 
            // b_adminMode
            // 
            this.b_adminMode.AutoToolTip = false;
            resources.ApplyResources(this.b_adminMode, "b_adminMode");
            this.b_adminMode.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.b_adminMode.Image = Properties.Resources.diag_admin;
            this.b_adminMode.Name = "b_adminMode";
            this.b_adminMode.Click += new EventHandler(this.b_adminMode_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // b_sendCMD
            // 
            this.b_sendCMD.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.b_sendCMD.DropDownItems.AddRange(new ToolStripItem[] {
                this.sendINFOToolStripMenuItem,
                this.sendRESETToolStripMenuItem,
                this.enableCOMMSToolStripMenuItem,
                this.enableDEBUGToolStripMenuItem});
            this.b_sendCMD.Image = Properties.Resources.diag_cmd;
            resources.ApplyResources(this.b_sendCMD, "b_sendCMD");
            this.b_sendCMD.Name = "b_sendCMD";
            // 
            // sendINFOToolStripMenuItem
            // 
            resources.ApplyResources(this.sendINFOToolStripMenuItem, "sendINFOToolStripMenuItem");
            this.sendINFOToolStripMenuItem.Name = "sendINFOToolStripMenuItem";
            this.sendINFOToolStripMenuItem.Click += new EventHandler(this.sendINFOToolStripMenuItem_Click);
            // 
            // sendRESETToolStripMenuItem
            // 
            resources.ApplyResources(this.sendRESETToolStripMenuItem, "sendRESETToolStripMenuItem");
            this.sendRESETToolStripMenuItem.Name = "sendRESETToolStripMenuItem";
            this.sendRESETToolStripMenuItem.Click += new EventHandler(this.sendRESETToolStripMenuItem_Click);
            // 
            // enableCOMMSToolStripMenuItem
            // 
            resources.ApplyResources(this.enableCOMMSToolStripMenuItem, "enableCOMMSToolStripMenuItem");
            this.enableCOMMSToolStripMenuItem.CheckOnClick = true;
            this.enableCOMMSToolStripMenuItem.Name = "enableCOMMSToolStripMenuItem";
            this.enableCOMMSToolStripMenuItem.Click += new EventHandler(this.enableCOMMSToolStripMenuItem_Click);
            // 
            // enableDEBUGToolStripMenuItem
            // 
            resources.ApplyResources(this.enableDEBUGToolStripMenuItem, "enableDEBUGToolStripMenuItem");
            this.enableDEBUGToolStripMenuItem.CheckOnClick = true;
            this.enableDEBUGToolStripMenuItem.Name = "enableDEBUGToolStripMenuItem";
            this.enableDEBUGToolStripMenuItem.Click += new EventHandler(this.enableDEBUGToolStripMenuItem_Click);
            // 
            // b_preset
            // 
            this.b_preset.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.b_preset.DropDownItems.AddRange(new ToolStripItem[] {
                this.b_preset1,
                this.b_preset2,
                this.b_preset3,
                this.b_preset4,
                this.b_preset5});
            this.b_preset.Image = Properties.Resources.diag_preset;
            resources.ApplyResources(this.b_preset, "b_preset");
            this.b_preset.Name = "b_preset";
            // 
            // b_preset1
            // 
            this.b_preset1.Name = "b_preset1";
            resources.ApplyResources(this.b_preset1, "b_preset1");
            this.b_preset1.Click += new EventHandler(this.toolStripMenuItem1_Click);
            // 
            // b_preset2
            // 
            this.b_preset2.Name = "b_preset2";
            resources.ApplyResources(this.b_preset2, "b_preset2");
            this.b_preset2.Click += new EventHandler(this.toolStripMenuItem2_Click);
            // 
            // b_preset3
            // 
            this.b_preset3.Name = "b_preset3";
            resources.ApplyResources(this.b_preset3, "b_preset3");
            this.b_preset3.Click += new EventHandler(this.toolStripMenuItem3_Click);
            // 
            // b_preset4
            // 
            this.b_preset4.Name = "b_preset4";
            resources.ApplyResources(this.b_preset4, "b_preset4");
            this.b_preset4.Click += new EventHandler(this.toolStripMenuItem4_Click);
            // 
            // b_preset5
            // 
            this.b_preset5.Name = "b_preset5";
            resources.ApplyResources(this.b_preset5, "b_preset5");
            this.b_preset5.Click += new EventHandler(this.toolStripMenuItem5_Click);
            // 
            // frmDiagnosticBox
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.p_DiagnosticBox);
            this.Name = "frmDiagnosticBox";
            this.Load += new EventHandler(this.frmDiagnosticBox_Load);
            this.SizeChanged += new EventHandler(this.frmDiagnosticBox_SizeChanged);
            this.KeyDown += new KeyEventHandler(this.frmDiagnosticBox_KeyDown);
            this.p_DiagnosticBox.ResumeLayout(false);
            this.ts_barMenu.ResumeLayout(false);
            this.ts_barMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }

}
