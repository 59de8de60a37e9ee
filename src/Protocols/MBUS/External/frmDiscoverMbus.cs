/*
 * Runs an M-Bus discovery dialog over a comm object passed in by the caller: the user picks a scan
 * mode (primary address range, secondary, or single address), one or more baudrates and a save
 * mode, and the form sends text commands and reacts to the text lines that come back.
 * b_scanStart_Click sends a BUSSCAN at the first selected baudrate, and InfoReceived then parses
 * meter lines, moves on to the next baudrate after each END, and finally sends one DISCOVER per
 * found meter, collecting register lines into _tempRegisters. The flags startScan, isScanning,
 * startDiscover and isDiscovering decide which incoming lines are acted on, and the Set/Add
 * helpers marshal control updates to the UI thread when called from another thread. On save,
 * enabled meters and registers are copied into _mbusDevices, _savedRegisters and exportMode for
 * the caller to read after DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Threading;
using System.IO.Ports;
using QuameTix.JalvirixUtils;

using JalvirixComm;
using QuameTix.Projects;



namespace QuameTix.Protocols.MBUS.External
{
    public partial class frmDiscoverMbus : MetroFramework.Forms.MetroForm
    {
        
        //VARIABLES FOR FORM CONFIGURATION
        #region VARIABLES
        private bool formModified = false;

        /// <summary>
        /// Connection supplied by the constructor; Load subscribes to its message and
        /// connection-loss events and the form detaches them again on close.
        /// </summary>
        JalvirixComm.V6CommObject _mComm;

        private int _baudrate;
        /// <summary>
        /// Inter-frame time sent as a field of every BUSSCAN and DISCOVER command; the
        /// advanced-parameters dialog can replace it.
        /// </summary>
        private int _tInterFrame;
        /// <summary>
        /// Sent as 1 or 0 in the last field of a secondary BUSSCAN only; false until changed in the
        /// advanced-parameters dialog.
        /// </summary>
        private bool _deepScan;
        /// <summary>
        /// Timeouts looked up with JalvirixMbus.GetBaudrateIndex(baudrate), so the list is indexed
        /// by that mapping, not by position in _selectedBaudrates.
        /// </summary>
        private List<int> _timeouts;

        /// <summary>
        /// Rebuilt at every scan start from the checkboxes in ascending order; the scan walks it
        /// one baudrate at a time using currentBaudrateIndex.
        /// </summary>
        private List<int> _selectedBaudrates;

        /// <summary>
        /// True from the OK reply to the first BUSSCAN until the last baudrate's END line; only
        /// then are meter and END lines parsed.
        /// </summary>
        private bool isScanning = false;
        /// <summary>
        /// Set just before a BUSSCAN is sent so that the next OK or ERR line is read as the reply
        /// to it.
        /// </summary>
        private bool startScan = false;
        /// <summary>
        /// True while DISCOVER replies are being parsed; also blocks dgv_mbusMeters selection from
        /// reloading the register grid.
        /// </summary>
        private bool isDiscovering = false;
        /// <summary>
        /// Set when a DISCOVER is sent so the following OK or ERR line is read as its reply.
        /// </summary>
        private bool startDiscover = false;
        /// <summary>
        /// Flag that ParseScannedRegister sets while adding a register and other callers wait on
        /// before continuing.
        /// </summary>
        private bool isSavingRegister = false;

        /// <summary>
        /// During the scan this is a position in _selectedBaudrates; SendDiscoveryStart overwrites
        /// it with a JalvirixMbus.GetBaudrateIndex value, which ParseScannedRegister turns back
        /// into a baudrate.
        /// </summary>
        private int currentBaudrateIndex = 0;
        /// <summary>
        /// Position in _scannedMeters of the meter whose DISCOVER is in progress; StartDiscover
        /// resets it to 0.
        /// </summary>
        private int currentDiscoveringMeter = 0;

        /// <summary>
        /// Fixed when a scan starts; decides the DISCOVER command form, how register lines are
        /// matched to meters, and IsPrimary on save.
        /// </summary>
        MbusScanMode scanMode;

        private int lineReceived = 0;

        /// <summary>
        /// A value of 0 or less disables the meter-count check in SaveChanges; the same rule holds
        /// for _regLimits.
        /// </summary>
        private int _meterLimits = 0;
        private int _regLimits = 0;

        /// <summary>
        /// Background watcher started by each scan; Cancel and Save wait for it to end before
        /// closing.
        /// </summary>
        Thread scanningTimeout;

        /// <summary>
        /// Meters found by the scan; the grid handlers use a row index of dgv_mbusMeters directly
        /// as an index into this list. Cancel sets it to null.
        /// </summary>
        public List<MbusScannedMeter> _scannedMeters;

        /// <summary>
        /// Every register found during discovery, each tagged with MeterIndex pointing into
        /// _scannedMeters; the register grid toggles Enabled here.
        /// </summary>
        public List<MbusRegister> _tempRegisters;

        /// <summary>
        /// Output list filled by SaveChanges, with MeterIndex renumbered to the device's position
        /// in _mbusDevices.
        /// </summary>
        public List<MbusRegister> _savedRegisters;

        public List<MbusDevice> _mbusDevices;

        /// <summary>
        /// Set by SaveChanges from the save radio buttons: 0 for rb_saveReplaceSignals, 1 for
        /// rb_saveReplace, 2 otherwise.
        /// </summary>
        public int exportMode;

        QuameTix.Projects.Project _myProject;
        #endregion


        //CONFIGURE MAIN FORM SECTION
        #region CONFIGURE_FORM
        private void frmDiscoverMBUS_Load(object sender, EventArgs e)
        {
            //Configure form
            TabOrderManager tabForm = new TabOrderManager(this);
            tabForm.SetTabOrder();

            //Configure form communication
            _mComm.NewCommMessage += new System.EventHandler(InfoReceived);
            // InfoReceived handles every incoming message; CommLossConnection shows the loss text
            // and disconnects.
            _mComm.ConnectionLoss += new System.EventHandler(CommLossConnection);
            // The comm object is passed in and may outlive the form, so its handlers are removed
            // when the form closes.
            this.FormClosed += new FormClosedEventHandler(DetachCommHandlers);

            // Created in Load rather than the constructor; b_scanStart_Click calls Clear on it, so
            // Load must have run first.
            _scannedMeters = new List<MbusScannedMeter>();

            dgv_registers.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;

            SetCustomTooltips();

            // Runs after the designer styles so the corporate selection color replaces the
            // designer's.
            SetOEMResources();

            //Configure form tracking for changes.            
            JalvirixUtils.CommonUtils.EventsChangedOnForm(this, InputControls_OnChange);
            // Reset after change tracking is hooked up so the form starts unmodified; Escape asks
            // for confirmation only once this becomes true.
            formModified = false;
        }

        private void DetachCommHandlers(object sender, FormClosedEventArgs e)
        {
            // Removing with a new delegate works because delegates compare equal when target and
            // method match; a handler that is already gone is simply not removed.
            _mComm.NewCommMessage -= new System.EventHandler(InfoReceived);
            _mComm.ConnectionLoss -= new System.EventHandler(CommLossConnection);
        }

        /// <summary>
        /// Chooses the last field of DISCOVER commands: 65534 while true, 65535 while false;
        /// editable in the advanced-parameters dialog.
        /// </summary>
        bool _enableResetSubCode = true;
        #endregion

        //Constructor
        #region CONSTRUCTOR
        public frmDiscoverMbus(JalvirixComm.V6CommObject mComm, int meterLimit, int regLimits, int baudRate, int timeInterFrame, QuameTix.Projects.Project myProject)
        {
            //Get main form as owner;
            this.Owner = Program.GetMainForm();

            _mComm = mComm;
            _meterLimits = meterLimit;
            _regLimits = regLimits;
            _baudrate = baudRate;
            _tInterFrame = timeInterFrame;
            // Starts from the default per-baudrate timeouts; the advanced-parameters dialog can
            // replace the whole list.
            _timeouts = JalvirixMbus.GetDefaultTimeouts();
            _myProject = myProject;

            InitializeComponent();

            //Analystics
            JalvirixAnalytics.TrackScreen(this.Name);
        }
        #endregion

        //SET OEM RESOURCES
        private void SetOEMResources()
        {
            //DGV RegisterList
            dgv_registers.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            // Both levels are set so the corporate selection color applies whichever default style
            // a cell inherits from.
            dgv_registers.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;

            //DGV meterList
            dgv_mbusMeters.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            dgv_mbusMeters.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
        }

        //SET TOOL TIPS
        #region TOOLTIPS
        private void SetCustomTooltips()
        {
            // Replaces the resource tooltips assigned in InitializeComponent with texts from the
            // project resources.
            tt_scanMBUS.SetToolTip(rb_primary, Properties.Resources.tooltip_mbusScan_rb_primary);
            tt_scanMBUS.SetToolTip(rb_secondary, Properties.Resources.tooltip_mbusScan_rb_primary);
            tt_scanMBUS.SetToolTip(rb_singleAddress, Properties.Resources.tooltip_mbusScan_rb_primary);

            tt_scanMBUS.SetToolTip(nb_startRange, Properties.Resources.tooltip_mbusScan_nb_startRange);
            tt_scanMBUS.SetToolTip(nb_endRange, Properties.Resources.tooltip_mbusScan_nb_endRange);

            tt_scanMBUS.SetToolTip(cb_baudrate300, Properties.Resources.tooltip_mbusScan_cb_baudrate);
            tt_scanMBUS.SetToolTip(cb_baudrate600, Properties.Resources.tooltip_mbusScan_cb_baudrate);
            tt_scanMBUS.SetToolTip(cb_baudrate1200, Properties.Resources.tooltip_mbusScan_cb_baudrate);
            tt_scanMBUS.SetToolTip(cb_baudrate2400, Properties.Resources.tooltip_mbusScan_cb_baudrate);
            tt_scanMBUS.SetToolTip(cb_baudrate4800, Properties.Resources.tooltip_mbusScan_cb_baudrate);
            tt_scanMBUS.SetToolTip(cb_baudrate9600, Properties.Resources.tooltip_mbusScan_cb_baudrate);

            tt_scanMBUS.SetToolTip(b_advParams, Properties.Resources.tooltip_mbusScan_b_advParams);

            tt_scanMBUS.SetToolTip(b_scanStart, Properties.Resources.tooltip_mbusScan_b_scanStart);
            tt_scanMBUS.SetToolTip(b_scanStop, Properties.Resources.tooltip_mbusScan_b_scanStop);

            tt_scanMBUS.SetToolTip(rb_saveReplaceSignals, Properties.Resources.tooltip_mbusScan_rb_saveReplaceSignals);
            tt_scanMBUS.SetToolTip(rb_saveReplace, Properties.Resources.tooltip_mbusScan_rb_saveReplace);
            tt_scanMBUS.SetToolTip(rb_saveAdd, Properties.Resources.tooltip_mbusScan_rb_saveAdd);

            tt_scanMBUS.SetToolTip(b_save, Properties.Resources.tooltip_b_save);
            tt_scanMBUS.SetToolTip(b_cancel, Properties.Resources.tooltip_b_cancel);
        }
        #endregion

        #region DELEGATES
        delegate void SetTextInLabelCallback(Label l, string text);
        /// <summary>
        /// When called off the UI thread it re-invokes itself through Invoke, which blocks the
        /// caller until the label is set; Update repaints at once.
        /// </summary>
        private void SetTextInLabel(Label l, string text)
        {
            if (l.InvokeRequired)
            {
                SetTextInLabelCallback d = new SetTextInLabelCallback(SetTextInLabel);
                this.Invoke(d, new object[] { l, text });
            }
            else
            {
                l.Text = text;
                l.Update();
            }
        }

        delegate void StartMarqueeProgressBarCallback(MetroFramework.Controls.MetroProgressBar pb);
        /// <summary>
        /// Used when discovery starts, since DISCOVER replies give no percentage to show on the
        /// bar.
        /// </summary>
        public void StartMarqueeProgressBar(MetroFramework.Controls.MetroProgressBar pb)
        {
            if (pb.InvokeRequired)
            {
                StartMarqueeProgressBarCallback d = StartMarqueeProgressBar;
                this.Invoke(d, new object[] { pb });
            }
            else
            {
                pb.ProgressBarStyle = ProgressBarStyle.Marquee;
                pb.Value = 20; pb.ProgressBarStyle = ProgressBarStyle.Marquee;
                pb.MarqueeAnimationSpeed = 300;
                pb.Enabled = true; pb.Update();
            }
        }

        delegate void SetProgressBarValueCallback(MetroFramework.Controls.MetroProgressBar pb, int value);
        /// <summary>
        /// Besides the bar it rewrites the scan label and the percent label; any exception, such as
        /// a value outside the bar's range, is logged and not rethrown.
        /// </summary>
        private void SetProgressBarValue(MetroFramework.Controls.MetroProgressBar pb, int value)
        {
            try
            {
                if (pb.InvokeRequired)
                {
                    SetProgressBarValueCallback d = SetProgressBarValue;
                    this.Invoke(d, new object[] { pb, value });
                }
                else
                {

                    // Example: with 300 and 2400 checked and currentBaudrateIndex 1, the label
                    // reads "Scanning... (2400 bps)".
                    l_scanInfo.Text = "Scanning... (" + _selectedBaudrates[currentBaudrateIndex].ToString() + " bps)";
                    pb.Value = value;
                    l_percentScan.Text = value.ToString() + " %";
                }
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError(e);
            }
        }

        delegate void SetControlPropertiesCallback(Control ctrl, Color backColor, bool enabled, bool visible);
        /// <summary>
        /// Sets three properties in one call; callers pass the control's own BackColor when the
        /// color should stay as it is.
        /// </summary>
        private void SetControlProperties(Control ctrl, Color backColor, bool enabled, bool visible)
        {
            if (ctrl.InvokeRequired)
            {
                SetControlPropertiesCallback d = SetControlProperties;
                this.Invoke(d, new object[] { ctrl, backColor, enabled, visible });
            }
            else
            {
                ctrl.BackColor = backColor;
                ctrl.Enabled = enabled;
                ctrl.Visible = visible;
            }

        }

        delegate void AddRowInDataGridViewCallback(DataGridView dgv, DataGridViewRow dgvRow);
        /// <summary>
        /// Rows built off the UI thread are added on it through a blocking Invoke.
        /// </summary>
        public void AddRowInDataGridView(DataGridView dgv, DataGridViewRow dgvRow)
        {
            if (dgv.InvokeRequired)
            {
                AddRowInDataGridViewCallback d = AddRowInDataGridView;
                this.Invoke(d, new object[] { dgv, dgvRow });
            }
            else
            {
                dgv.Rows.Add(dgvRow);
            }
        }

        delegate void SelectFirstItemCallback(DataGridView dgv);
        /// <summary>
        /// With no rows nothing is selected.
        /// </summary>
        public void SelectFirstItem(DataGridView dgv)
        {
            if (dgv.InvokeRequired)
            {
                SelectFirstItemCallback d = SelectFirstItem;
                this.Invoke(d, new object[] { dgv });
            }
            else
            {
                if (dgv.Rows.Count > 0)
                {
                    dgv.Rows[0].Selected = true;

                }
            }
        }
        #endregion

        #region CONTROL_INTERNAL_EVENTS
        /// <summary>
        /// Hooked to the input controls in Load; the flag only decides whether Escape asks before
        /// closing.
        /// </summary>
        private void InputControls_OnChange(object sender, EventArgs e)
        {
            //Put the flag to true, registering that the form has been modified.
            formModified = true;
        }


        #endregion

        #region BUTTONS

        /// <summary>
        /// Starts a scan: resets results, builds the baudrate list, sends BUSSCAN at the first
        /// baudrate and starts a 500 ms watcher that stops the scan if no OK has arrived.
        /// </summary>
        private void b_scanStart_Click(object sender, EventArgs e)
        {
            // Without a connection only a warning is shown and nothing is reset.
            if (_mComm.Connected)
            {
                // Previous grids, meters and registers are cleared even if the scan then fails to
                // start.
                ClearControls();

                _scannedMeters.Clear();
                _tempRegisters = new List<MbusRegister>();
                _selectedBaudrates = new List<int>();

                currentBaudrateIndex = 0;

                MountBaudratesArray();

                // With neither primary nor secondary checked the mode falls back to TEST, matching
                // the single-address button.
                if (rb_primary.Checked)
                {
                    scanMode = MbusScanMode.PRIMARY;
                }
                else if (rb_secondary.Checked)
                {
                    scanMode = MbusScanMode.SECONDARY;
                }
                else
                {
                    scanMode = MbusScanMode.TEST;
                }

                // Returns before any flag is set, so incoming lines are still ignored and the
                // controls stay enabled.
                if (_selectedBaudrates.Count == 0)
                {
                    MetroFramework.MetroMessageBox.Show(Application.OpenForms[0], "Select a baudrate", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    return;
                }

                // Set before sending so the OK reply, which can arrive on another thread, is
                // already expected.
                startScan = true;

                l_percentScan.Text = "0 %";
                l_scanInfo.Text = "Initializing Scan";

                lbl_numMeters.Text = "0 / 0";
                lbl_numReg.Text = "0 / 0";

                pb_scan.Value = 0;

                StartScanAtBaudrate(_selectedBaudrates[currentBaudrateIndex]);

                // Locks the configuration and meter grid for the whole scan and discovery.
                ArrangeControls(true);

                // The watcher sleeps 500 ms and calls StopScanning if isScanning is still false,
                // i.e. the device has not answered with OK in that time.
                scanningTimeout = new Thread(new ThreadStart(WaitConnection));
                scanningTimeout.IsBackground = true;
                scanningTimeout.Start();
            }
            else
            {
                MetroFramework.MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.warning_startScanNotConnected, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Reads the radio buttons again instead of scanMode; they are disabled during a scan, so
        /// both give the same mode. With none checked nothing is sent.
        /// </summary>
        private void StartScanAtBaudrate(int baudrate)
        {
            if (rb_primary.Checked)
            {
                SendBuscanStart(MbusScanMode.PRIMARY, baudrate);
            }
            else if (rb_secondary.Checked)
            {
                SendBuscanStart(MbusScanMode.SECONDARY, baudrate);
            }
            else if (rb_singleAddress.Checked)
            {
                SendBuscanStart(MbusScanMode.TEST, baudrate);
            }
        }

        /// <summary>
        /// Adds in ascending order; example: 300 and 2400 checked gives [300, 2400], so the scan
        /// runs at 300 first.
        /// </summary>
        private void MountBaudratesArray()
        {
            if (cb_baudrate300.Checked)
            {
                _selectedBaudrates.Add(300);
            }

            if (cb_baudrate600.Checked)
            {
                _selectedBaudrates.Add(600);
            }

            if (cb_baudrate1200.Checked)
            {
                _selectedBaudrates.Add(1200);
            }

            if (cb_baudrate2400.Checked)
            {
                _selectedBaudrates.Add(2400);
            }

            if (cb_baudrate4800.Checked)
            {
                _selectedBaudrates.Add(4800);
            }

            if (cb_baudrate9600.Checked)
            {
                _selectedBaudrates.Add(9600);
            }
        }

        /// <summary>
        /// Builds the BUSSCAN command for one baudrate, picking the timeout through
        /// GetBaudrateIndex; primary adds the start and end address, secondary adds the deep-scan
        /// flag, test has neither.
        /// </summary>
        private void SendBuscanStart(MbusScanMode scanMode, int baudrate)
        {
            int index = JalvirixMbus.GetBaudrateIndex(baudrate);

            string blRate = baudrate.ToString();
            string timeout = _timeouts[index].ToString();
            string interFrame = _tInterFrame.ToString();

            int deepScan = 0;
            if (_deepScan)
            {
                deepScan = 1;
            }

            switch (scanMode)
            {
                case MbusScanMode.PRIMARY:
                    // Example: start 0, end 250 at 2400 bps gives "1MU:CMD:BUSSCAN,P,0,250,2400,"
                    // followed by the timeout and inter-frame fields.
                    _mComm.SendString("1MU:CMD:BUSSCAN,P," + nb_startRange.Value.ToString() + "," + nb_endRange.Value.ToString() + "," + blRate + "," + timeout + "," + interFrame, true);
                    break;

                case MbusScanMode.SECONDARY:
                    _mComm.SendString("1MU:CMD:BUSSCAN,S," + blRate + "," + timeout + "," + interFrame + "," + deepScan.ToString(), true);
                    break;

                case MbusScanMode.TEST:
                    _mComm.SendString("1MU:CMD:BUSSCAN,T," + blRate + "," + timeout + "," + interFrame, true);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Discovers one scanned meter at the highest baudrate it answered at; example: a meter
        /// seen at 300 and 2400 is discovered at 2400 with the 2400 timeout.
        /// </summary>
        private void SendDiscoveryStart(MbusScanMode scanMode, int meterIndex)
        {
            int blRate = _scannedMeters[meterIndex].Baudrates.Max();
            int index = JalvirixMbus.GetBaudrateIndex(blRate);
            string baudrate = blRate.ToString();
            // ParseScannedRegister feeds this value to GetBaudrateFromIndex to match the meter, so
            // it must be the GetBaudrateIndex value, not a position in _selectedBaudrates.
            currentBaudrateIndex = index;//Make sure is pointing to the right baudrates index

            string timeout = _timeouts[index].ToString();
            string interFrame = _tInterFrame.ToString();

            int resetSubcode = 65534;
            if(!_enableResetSubCode)
                resetSubcode = 65535;

            switch (scanMode)
            {
                // Primary and test both address the meter by primary address; secondary sends
                // identifier, manufacturer, and version and medium in hex, matching the hex
                // parsing in ParseScannedRegister.
                case MbusScanMode.PRIMARY:
                    _mComm.SendString("1MU:CMD:DISCOVER,P," + _scannedMeters[meterIndex].Address.ToString()
                        + "," + baudrate + "," + timeout + "," + interFrame + "," + resetSubcode.ToString(), true);
                    break;

                case MbusScanMode.SECONDARY:
                    _mComm.SendString("1MU:CMD:DISCOVER,S," + _scannedMeters[meterIndex].Identifier.ToString()
                        + "," + _scannedMeters[meterIndex].Man + "," + _scannedMeters[meterIndex].Version.ToString("X")
                        + "," + _scannedMeters[meterIndex].Medium.ToString("X") + "," + baudrate + "," + timeout + "," + interFrame + "," + resetSubcode.ToString(), true);
                    break;

                case MbusScanMode.TEST:
                    _mComm.SendString("1MU:CMD:DISCOVER,P," + _scannedMeters[meterIndex].Address.ToString()
                        + "," + baudrate + "," + timeout + "," + interFrame + "," + resetSubcode.ToString(), true);
                    break;

                default:
                    break;
            }
        }

        private void ClearControls()
        {
            dgv_registers.Rows.Clear();
            dgv_mbusMeters.Rows.Clear();
            b_save.Enabled = false;
        }

        /// <summary>
        /// Runs on the background thread, so StopScanning and ArrangeControls reach the controls
        /// through the Invoke-based helpers.
        /// </summary>
        private void WaitConnection()
        {
            Thread.Sleep(500);

            if (isScanning == false)
            {
                StopScanning();
            }
        }

        /// <summary>
        /// The sender carries the message text; an empty text skips the box but the connection is
        /// still closed.
        /// </summary>
        private void CommLossConnection(object sender, EventArgs e)
        {
            string message = sender.ToString();

            if (message != "")
            {
                Invoke(new Action(() =>
                {
                    MetroFramework.MetroMessageBox.Show(this, message, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }));
            }

            if (_mComm != null)
            {
                _mComm.Disconnect();
            }
        }

        #endregion


        //START MBUS SCAN
        #region START_SCAN
        private void StopScanning()
        {
            // Clearing both flags makes InfoReceived ignore any late OK, meter or END lines.
            isScanning = false;
            startScan = false;
            _mComm.SendString("1MU:CMD:STOPBUSSCAN", true);
            ArrangeControls(false);
        }

        /// <summary>
        /// Same pattern for discovery: flags cleared first, then the stop command and the control
        /// reset.
        /// </summary>
        private void StopDiscovering()
        {
            isDiscovering = false;
            startDiscover = false;
            _mComm.SendString("1MU:CMD:STOPDISCOVER", true);
            ArrangeControls(false);
        }

        /// <summary>
        /// true locks the controls for a scan; false unlocks them, hides progress, and enables Save
        /// only when the register grid has rows, without ever disabling it.
        /// </summary>
        private void ArrangeControls(bool scan)
        {
            if (scan == true)
            {
                SetControlProperties(b_save, b_save.BackColor, false, true);
                SetControlProperties(b_scanStart, b_scanStart.BackColor, false, true);
                SetControlProperties(b_scanStop, b_scanStop.BackColor, true, true);
                SetControlProperties(p_configuration, p_configuration.BackColor, false, true);
                SetControlProperties(dgv_mbusMeters, dgv_mbusMeters.BackColor, false, true);
            }
            else
            {
                if (dgv_registers.Rows.Count > 0)
                {
                    SetControlProperties(b_save, b_save.BackColor, true, true);
                }

                SetControlProperties(b_scanStart, b_scanStart.BackColor, true, true);
                SetControlProperties(b_scanStop, b_scanStop.BackColor, false, true);

                SetControlProperties(pb_scan, pb_scan.BackColor, false, false);
                SetControlProperties(l_percentScan, pb_scan.BackColor, false, false);
                SetControlProperties(l_scanInfo, pb_scan.BackColor, false, false);

                SetControlProperties(p_configuration, p_configuration.BackColor, true, true);
                SetControlProperties(dgv_mbusMeters, dgv_mbusMeters.BackColor, true, true);
            }
        }

        /// <summary>
        /// One message may hold several lines split on CRLF; each line passes through every section
        /// in order, so one line can change state and be checked again further down.
        /// </summary>
        private void InfoReceived(object s, EventArgs e)
        {
            foreach (string line in Regex.Split(s.ToString(), "\r\n"))
            {
                //START_SCAN
                #region START_SCAN
                if (startScan == true && line.Contains("1MU:CMD:OK") == true)
                {
                    // The first OK after a BUSSCAN switches to parsing; later baudrates are sent
                    // without setting startScan, so their OK replies are ignored.
                    StartScanning();
                    startScan = false;
                }

                else if (startScan == true && line.Contains("1MU:CMD:ERR") == true)
                {
                    // Invoke is synchronous, so the following lines wait until the box is closed.
                    Invoke(new Action(() =>
                {
                    MetroFramework.MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_fj_scanInitFail, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }));
                    StopScanning();
                }
                #endregion

                //PARSE SCAN
                #region PARSE_SCAN
                if (isScanning == true && line.Contains("CMD:BUSSCAN:TYPE") == true)
                {
                    bool nextMeter;
                    MbusScannedMeter meter;
                    // A grid row is added only when the parse succeeds and nextMeter is set; both
                    // numbers on the counter are the row count at this point.
                    if (JalvirixMbus.ParseScannedMeter(line, out meter, _selectedBaudrates, _scannedMeters, currentBaudrateIndex, out nextMeter))
                    {
                        //ADD TO DATAGRIDMETERS
                        if (nextMeter == true)
                        {
                            AddRowInDataGridView(dgv_mbusMeters, CreateRowFromMeter(meter));

                            SetTextInLabel(lbl_numMeters, String.Format("{0} / {1}", dgv_mbusMeters.Rows.Count, dgv_mbusMeters.Rows.Count));
                        }
                    }
                }
                #endregion

                //PROGRESS BAR UPDATE
                if (line.Contains("1MU:CMD:BUSSCAN:STATUS") == true)
                {
                    // Progress lines are handled in any state.
                    UpdateScanProgressBar(line);
                }

                //SCAN FINISHED
                #region SCAN_FINISHED
                if (isScanning == true && line.Contains("CMD:BUSSCAN:END") == true)
                {
                    // Example with [300, 2400]: END at index 0 sends BUSSCAN at 2400; END at index
                    // 1 ends the scan and starts discovery.
                    if (currentBaudrateIndex < _selectedBaudrates.Count - 1)
                    {
                        currentBaudrateIndex++;
                        StartScanAtBaudrate(_selectedBaudrates[currentBaudrateIndex]);
                    }
                    else
                    {
                        isScanning = false;
                        startScan = false;
                        // With no meters found discovery is skipped and the controls are unlocked
                        // directly.
                        bool startDiscovering = StartDiscover();

                        if (startDiscovering)
                        {
                            startDiscover = true;
                            // StartDiscover has reset the index to 0, so discovery begins with the
                            // first scanned meter.
                            DiscoverThisMeter(currentDiscoveringMeter);

                        }
                        else
                        {
                            ArrangeControls(false);
                        }
                    }
                }
                #endregion


                //START DISCOVER
                #region START_DISCOVER
                if (startDiscover == true && line.Contains("1MU:CMD:OK") == true)
                {
                    // DISCOVER was accepted; register lines are parsed from now on.
                    startDiscover = false;
                    isDiscovering = true;
                }

                else if (startDiscover == true && line.Contains("1MU:CMD:ERR") == true)
                {
                    Invoke(new Action(() =>
                {
                    MetroFramework.MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_fj_scanInitFail, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }));
                    StopDiscovering();
                }
                #endregion

                //PARSE DISCOVER
                #region PARSE_DISCOVER
                if (isDiscovering == true && line.Contains("CMD:DISCOVER:TYPE") == true)
                {
                    // Adds one register to _tempRegisters, tied to a meter in _scannedMeters.
                    ParseScannedRegister(line);
                }
                #endregion

                //DISCOVER_FINISHED
                #region DISCOVER_FINISHED
                if (isDiscovering == true && line.Contains("CMD:DISCOVER:END") == true)
                {
                    //ARRANGE REGISTERS
                    if (isSavingRegister == true)
                    {
                        // Gives a register still being added time to finish before the results are
                        // used.
                        Thread.Sleep(100);
                    }

                    // Example with three meters: END after meters 0 and 1 sends the next DISCOVER;
                    // END after meter 2 finishes.
                    if (currentDiscoveringMeter == _scannedMeters.Count - 1)
                    {
                        isDiscovering = false;
                        ArrangeControls(false);

                        //SORT REGISTERS
                        _tempRegisters = _tempRegisters.OrderBy(x => x.MeterIndex).OrderBy(x => x.RegNum).ToList();

                        // LoadMetersInDataGrid clears and fills dgv_registers directly, so it must
                        // run on the UI thread.
                        this.Invoke((MethodInvoker)delegate
                        {
                            LoadMetersInDataGrid();
                        });

                        if (_scannedMeters.Count > 0)
                        {
                            SetControlProperties(b_save, b_save.BackColor, true, true);
                        }

                        SetTextInLabel(l_scanInfo, "Scan Finished");


                    }
                    else
                    {
                        currentDiscoveringMeter++;
                        DiscoverThisMeter(currentDiscoveringMeter);
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Takes the text after the first '=', drops its final character and parses the rest;
        /// example: a tail of "45" plus one trailing character gives 45. A non-numeric value throws
        /// out of InfoReceived.
        /// </summary>
        private void UpdateScanProgressBar(string line)
        {
            string[] pos = line.Split('=');
            string temp = pos[1];
            temp = temp.Substring(0, temp.Length - 1);
            int value = Convert.ToInt32(temp);

            SetProgressBarValue(pb_scan, value);
        }

        private void DiscoverThisMeter(int meterIndex)
        {
            // Pauses the calling thread 200 ms before each DISCOVER is sent.
            Thread.Sleep(200);
            SendDiscoveryStart(scanMode, meterIndex);
        }

        /// <summary>
        /// Called on the OK reply; shows the progress bar and both labels.
        /// </summary>
        private void StartScanning()
        {
            isScanning = true;

            SetControlProperties(pb_scan, pb_scan.BackColor, true, true);
            SetControlProperties(l_percentScan, pb_scan.BackColor, true, true);
            SetControlProperties(l_scanInfo, l_scanInfo.BackColor, true, true);
        }

        /// <summary>
        /// Returns false with no meters so the caller unlocks the controls; otherwise sets up the
        /// marquee bar and meter index 0.
        /// </summary>
        private bool StartDiscover()
        {
            if (_scannedMeters.Count > 0)
            {
                isDiscovering = true;

                SetControlProperties(pb_scan, pb_scan.BackColor, true, true);
                SetControlProperties(l_percentScan, pb_scan.BackColor, true, true);

                StartMarqueeProgressBar(pb_scan);

                currentDiscoveringMeter = 0;

                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Parses one register line split on ':'; fields 4 to 8 identify the meter and 9 to 12
        /// describe the register, each passed through TypeUtils.ParseParameter.
        /// </summary>
        private void ParseScannedRegister(string line)
        {
            lineReceived++;

            // Waits while another call has the flag set, checking every 50 ms.
            while (isSavingRegister == true)
            {
                Thread.Sleep(50);
            }

            isSavingRegister = true;

            MbusRegister register = new MbusRegister();
            string[] cmd = line.Split(':');

            int meterAddress = -1;
            string meterManufacturer = "";
            int meterVersion = -1;
            string meterIdentifier = "-1";
            int meterMedium = -1;

            meterAddress = Convert.ToInt32(TypeUtils.ParseParameter(cmd[4]));
            meterIdentifier = TypeUtils.ParseParameter(cmd[5]);
            meterManufacturer = TypeUtils.ParseParameter(cmd[6]);
            // Version and medium are hex; example: a version field of "1A" gives 26.
            meterVersion = Convert.ToInt32(TypeUtils.ParseParameter(cmd[7]), 16);
            meterMedium = Convert.ToInt32(TypeUtils.ParseParameter(cmd[8]), 16);

            register.RegNum = Convert.ToInt32(TypeUtils.ParseParameter(cmd[9]));
            register.Description = TypeUtils.ParseParameter(cmd[10]);
            register.Scale = TypeUtils.ParseParameter(cmd[11]);
            register.Units = TypeUtils.ParseParameter(cmd[12].Trim('\n'));
            register.Enabled = true;

            if (scanMode == MbusScanMode.PRIMARY || scanMode == MbusScanMode.TEST)
            {
                // Primary and test match by address and discovery baudrate, so the same address
                // found at two baudrates stays separate. No match gives -1, and such a register is
                // never shown or saved.
                register.MeterIndex = _scannedMeters.FindIndex(x => x.Address == meterAddress && x.Baudrates.Contains(JalvirixMbus.GetBaudrateFromIndex(currentBaudrateIndex)));
            }
            else
            {
                // Secondary matches on all four identity fields.
                register.MeterIndex = _scannedMeters.FindIndex(x => x.Man == meterManufacturer && x.Version == meterVersion && x.Identifier == meterIdentifier && x.Medium == meterMedium);
            }

            _tempRegisters.Add(register);
            isSavingRegister = false;
        }
        #endregion

        //END SCAN

        //ACTIONS WITH METERS AND REGISTERS
        #region METERS_REGISTERS
        private void b_cancel_Click(object sender, EventArgs e)
        {
            // During a scan or discovery the user must confirm stopping; answering No leaves the
            // form open.
            if (isScanning)
            {
                if (MetroFramework.MetroMessageBox.Show(this, Properties.Resources.message_questionStopScan, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    StopScanning();
                }
                else
                {
                    return;
                }
            }
            else if (isDiscovering)
            {
                if (MetroFramework.MetroMessageBox.Show(this, Properties.Resources.message_questionStopScan, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    StopDiscovering();
                }
                else
                {
                    return;
                }
            }

            // The caller sees null lists after Cancel.
            _scannedMeters = null;
            _mbusDevices = null;
            // DetachCommHandlers removes it again on close; removing a handler that is already
            // gone is harmless.
            _mComm.NewCommMessage -= new EventHandler(InfoReceived);

            // The scan's 500 ms watcher calls into the window: it has ended before the window goes.
            while (scanningTimeout != null && !scanningTimeout.Join(20)) Application.DoEvents();
            // DoEvents in the wait above keeps the UI thread pumping, so an Invoke from the
            // watcher can run instead of both threads waiting on each other.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void b_save_Click(object sender, EventArgs e)
        {
            // A failed limit check leaves the form open with the grids unchanged.
            if (SaveChanges())
            {
                // The scan's 500 ms watcher calls into the window: it has ended before the window goes.
                while (scanningTimeout != null && !scanningTimeout.Join(20)) Application.DoEvents();
                DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Builds the output from enabled meters only, copies their enabled registers with
        /// MeterIndex renumbered to the device's new position, then checks limits and warns on
        /// mixed baudrates.
        /// </summary>
        private bool SaveChanges()
        {
            _mbusDevices = new List<MbusDevice>();
            _savedRegisters = new List<MbusRegister>();

            List<int> baudrates = new List<int>();

            //CHECK EXPORT MODE
            if (this.rb_saveReplaceSignals.Checked == true)
            {
                this.exportMode = 0;

            }
            else if (this.rb_saveReplace.Checked == true)
            {
                this.exportMode = 1;

            }
            else
            {
                this.exportMode = 2;
            }

            //FILL INFO INTO _mbusDevices List
            for (int m = 0; m < _scannedMeters.Count; m++)
            {
                if (_scannedMeters[m].Enabled == true)
                {
                    MbusDevice mbusD = new MbusDevice();
                    mbusD.Enabled = true;

                    mbusD.Address = _scannedMeters[m].Address;
                    mbusD.Identifier = _scannedMeters[m].Identifier;
                    mbusD.Manufacturer = _scannedMeters[m].Man;
                    mbusD.SoftVersion = _scannedMeters[m].Version;
                    mbusD.Medium = _scannedMeters[m].Medium;

                    // Example: address 5 gives the name "Meter_5".
                    mbusD.Name = "Meter_" + _scannedMeters[m].Address;

                    // Test mode addresses meters by primary address, so it saves them as primary
                    // like primary mode.
                    if (scanMode != MbusScanMode.SECONDARY)
                    {
                        mbusD.IsPrimary = true;
                    }
                    else
                    {
                        mbusD.IsPrimary = false;
                    }

                    _mbusDevices.Add(mbusD);


                    //GET METERS BAUDRATES
                    foreach (int baudrate in _scannedMeters[m].Baudrates)
                    {
                        // Collects the distinct baudrates of the saved meters for the warning
                        // below.
                        if (!baudrates.Contains(baudrate))
                        {
                            baudrates.Add(baudrate);
                        }
                    }

                    //RENUMBER REGISTERS
                    foreach (MbusRegister register in _tempRegisters)
                    {
                        if (register.MeterIndex == m && register.Enabled == true)
                        {
                            MbusRegister saveReg = register;
                            // Example: meter 0 disabled and meter 1 enabled, so meter 1's
                            // registers get MeterIndex 0, its position in _mbusDevices.
                            saveReg.MeterIndex = _mbusDevices.Count - 1;
                            _savedRegisters.Add(saveReg);
                        }
                    }
                }
            }

            //CHECK LIMITS

            if (_meterLimits > 0 && _mbusDevices.Count > _meterLimits)
            {
                MetroFramework.MetroMessageBox.Show(this.TopLevelControl, QuameTix.Properties.Resources.error_maxIUAirUnits, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            if (_regLimits > 0 && _savedRegisters.Count > _regLimits)
            {
                MetroFramework.MetroMessageBox.Show(this.TopLevelControl, QuameTix.Properties.Resources.error_maxIUAirUnits, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            //SHOW WARNING INFORMING OF MULTIPLE BAUDRATES
            if (baudrates.Count > 1)
            {
                // Only a notice; the save still succeeds.
                MetroFramework.MetroMessageBox.Show(this.TopLevelControl, QuameTix.Properties.Resources.warning_MBUSDifferentBaudrates, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            return true;
        }

        private void dgv_mbusMeters_SelectionChanged(object sender, EventArgs e)
        {
            // Ignored during a scan or discovery so the register grid is not rebuilt while
            // registers are still arriving.
            if (isScanning == false && isDiscovering == false && dgv_mbusMeters.SelectedRows.Count > 0)
            {
                LoadMeterInfo(dgv_mbusMeters.SelectedRows[0].Index);
            }

        }

        private void LoadMeterInfo(int selectedIndex)
        {
            dgv_registers.Rows.Clear();

            LoadRegistersInTable(selectedIndex);
        }

        /// <summary>
        /// The enabled count is taken once; the label is rewritten per row and ends as enabled /
        /// total. With no registers the label keeps its previous text.
        /// </summary>
        private void LoadRegistersInTable(int meterIndex)
        {
            List<MbusRegister> regArray = _tempRegisters.Where(x => x.MeterIndex == meterIndex).ToList();

            int enabled = _tempRegisters.Count(x => x.Enabled == true && x.MeterIndex == meterIndex);

            foreach (MbusRegister register in regArray)
            {
                DataGridViewRow newRow = CreateRowFromRegister(register);
                dgv_registers.Rows.Add(newRow);
                SetTextInLabel(lbl_numReg, String.Format("{0} / {1}", enabled, dgv_registers.Rows.Count));
            }
        }

        /// <summary>
        /// Cell order follows the register columns: check, description, scale, units, and the
        /// register number shown 1-based; example: RegNum 0 shows "1".
        /// dgv_registers_CellValueChanged reads column 4 back and subtracts 1.
        /// </summary>
        private DataGridViewRow CreateRowFromRegister(MbusRegister reg)
        {
            DataGridViewRow newRow = new DataGridViewRow();

            DataGridViewCell explorador_cell = new DataGridViewTextBoxCell();
            DataGridViewCell cb_cell = new DataGridViewCheckBoxCell();

            cb_cell.Value = reg.Enabled;
            newRow.Cells.Add(cb_cell);

            explorador_cell = new DataGridViewTextBoxCell();
            explorador_cell.Value = reg.Description.ToString();
            newRow.Cells.Add(explorador_cell);

            explorador_cell = new DataGridViewTextBoxCell();
            explorador_cell.Value = reg.Scale.ToString();
            newRow.Cells.Add(explorador_cell);

            explorador_cell = new DataGridViewTextBoxCell();
            explorador_cell.Value = reg.Units.ToString();
            newRow.Cells.Add(explorador_cell);

            explorador_cell = new DataGridViewTextBoxCell();
            explorador_cell.Value = (reg.RegNum + 1).ToString();
            newRow.Cells.Add(explorador_cell);

            return newRow;
        }

        /// <summary>
        /// Eight cells, one per meter column; the first is a plain DataGridViewCheckBoxCell, which
        /// is the cell type dgvLoadData_CellValueChanged tests for.
        /// </summary>
        private DataGridViewRow CreateRowFromMeter(MbusScannedMeter meter)
        {
            DataGridViewRow newRow = new DataGridViewRow();

            DataGridViewCell explorador_cell = new DataGridViewTextBoxCell();
            DataGridViewCell cb_cell = new DataGridViewCheckBoxCell();

            cb_cell.Value = meter.Enabled;
            newRow.Cells.Add(cb_cell);

            explorador_cell.Value = meter.Name;
            newRow.Cells.Add(explorador_cell);

            explorador_cell = new DataGridViewTextBoxCell();
            explorador_cell.Value = meter.Address.ToString();
            newRow.Cells.Add(explorador_cell);

            explorador_cell = new DataGridViewTextBoxCell();
            explorador_cell.Value = meter.Identifier;
            newRow.Cells.Add(explorador_cell);

            explorador_cell = new DataGridViewTextBoxCell();
            explorador_cell.Value = meter.Man;
            newRow.Cells.Add(explorador_cell);

            explorador_cell = new DataGridViewTextBoxCell();
            explorador_cell.Value = meter.Version.ToString();
            newRow.Cells.Add(explorador_cell);

            explorador_cell = new DataGridViewTextBoxCell();
            explorador_cell.Value = meter.Medium.ToString();
            newRow.Cells.Add(explorador_cell);

            string baudrates = GetStringFromBaudrates(meter.Baudrates);

            explorador_cell = new DataGridViewTextBoxCell();
            explorador_cell.Value = baudrates;
            newRow.Cells.Add(explorador_cell);

            return newRow;
        }

        /// <summary>
        /// Joins with '/' and cuts the trailing one; example: [300, 2400] gives "300/2400". An
        /// empty list makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        private string GetStringFromBaudrates(List<int> baudrates)
        {
            StringBuilder sb = new StringBuilder();

            foreach (int baudrate in baudrates)
            {
                sb.Append(baudrate.ToString() + "/");
            }
            return sb.ToString().Substring(0, (sb.ToString().Count() - 1));
        }

        /// <summary>
        /// Unlocks the meter grid and shows the registers of the first meter.
        /// </summary>
        private void LoadMetersInDataGrid()
        {
            SetControlProperties(dgv_mbusMeters, dgv_mbusMeters.BackColor, true, true);
            LoadMeterInfo(0);
        }

        /// <summary>
        /// Commits a checkbox click at once so CellValueChanged fires without leaving the cell.
        /// </summary>
        private void dgvLoadData_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dgv_mbusMeters.IsCurrentCellDirty)
            {
                dgv_mbusMeters.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Rows, and so meters, are enabled or disabled here; the new state replaces the list entry
        /// and the counter shows enabled / total.
        /// </summary>
        private void dgvLoadData_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            //Stop if the clicked Cell is the column Header.
            if (e.ColumnIndex == -1 || e.RowIndex == -1) return;

            //Stop processing if the column is not CheckBox.
            if (dgv_mbusMeters[e.ColumnIndex, e.RowIndex].GetType() != typeof(DataGridViewCheckBoxCell)) return;

            int selectedIndex = e.RowIndex;
            // Reads column 0 of the current cell's row through its text, e.g. "True", and converts
            // it back to a bool.
            bool active = Convert.ToBoolean(dgv_mbusMeters.Rows[dgv_mbusMeters.CurrentCell.RowIndex].Cells[0].Value.ToString());

            if (selectedIndex != -1)
            {
                // A new meter built from the old one replaces the list entry, carrying the new
                // Enabled value.
                MbusScannedMeter updatedMeter = new MbusScannedMeter(_scannedMeters[selectedIndex]);
                updatedMeter.Enabled = active;
                _scannedMeters[selectedIndex] = updatedMeter;

                int metersEnabled = _scannedMeters.Count(x => x.Enabled == true);

                SetTextInLabel(lbl_numMeters, String.Format("{0} / {1}", metersEnabled, dgv_mbusMeters.Rows.Count));
            }
        }


        /// <summary>
        /// Ending the edit on mouse-up of the checkbox column commits the value so
        /// dgv_registers_CellValueChanged runs.
        /// </summary>
        private void dgv_registers_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == 0 && e.RowIndex != -1)
            {
                dgv_registers.EndEdit();
            }
        }

        /// <summary>
        /// Finds the register by the selected meter row and the register number shown in column 4;
        /// example: a row showing "3" on meter row 1 matches MeterIndex 1, RegNum 2.
        /// </summary>
        private void dgv_registers_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 0 && e.RowIndex != -1)
                {
                    //GET VALUE FORM CHECK
                    bool currentValue = false;
                    currentValue = (bool)dgv_registers[e.ColumnIndex, e.RowIndex].Value;

                    //GET ITEM INFO				
                    int meterIndex = dgv_mbusMeters.SelectedRows[0].Index;
                    int regValue = Convert.ToInt32(dgv_registers.Rows[e.RowIndex].Cells[4].Value) - 1;

                    //UPDATE REGISTER INFO
                    int index = _tempRegisters.FindIndex(x => x.MeterIndex == meterIndex && x.RegNum == regValue);
                    MbusRegister rg = _tempRegisters[index];
                    rg.Enabled = currentValue;
                    _tempRegisters[index] = rg;

                    int enabled = _tempRegisters.Count(x => x.Enabled == true && x.MeterIndex == meterIndex);

                    SetTextInLabel(lbl_numReg, String.Format("{0} / {1}", enabled, dgv_registers.Rows.Count));
                }
            }
            catch (Exception ex)
            {
                // Errors such as no selected meter row or no matching register end up here and are
                // only logged.
                JalvirixLog.WriteError("Exception raised on dgv_registers_CellValueChanged: ", ex);
            }
        }

        /// <summary>
        /// Sends the bus-scan stop command in both phases and clears isScanning and isDiscovering,
        /// so later lines are ignored; startScan and startDiscover are left as they are.
        /// </summary>
        private void b_scanStop_Click(object sender, EventArgs e)
        {
            _mComm.SendString("1MU:CMD:STOPBUSSCAN", true);
            ArrangeControls(false);
            isScanning = false;
            isDiscovering = false;
        }


        /// <summary>
        /// Each of the three mode handlers enables the range boxes exactly when rb_primary is
        /// checked.
        /// </summary>
        private void rb_primary_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_primary.Checked == true)
            {
                nb_startRange.Enabled = true;
                nb_endRange.Enabled = true;
            }
            else
            {
                nb_startRange.Enabled = false;
                nb_endRange.Enabled = false;
            }
        }

        private void rb_secondary_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_primary.Checked == true)
            {
                nb_startRange.Enabled = true;
                nb_endRange.Enabled = true;
            }
            else
            {
                nb_startRange.Enabled = false;
                nb_endRange.Enabled = false;
            }
        }

        private void rb_singleAddress_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_primary.Checked == true)
            {
                nb_startRange.Enabled = true;
                nb_endRange.Enabled = true;
            }
            else
            {
                nb_startRange.Enabled = false;
                nb_endRange.Enabled = false;
            }
        }

        private void b_advParams_Click(object sender, EventArgs e)
        {
            // Opens modally with the current values; they are copied back only when the dialog
            // reports needSave, and take effect with the next command sent.
            using (frmAdvDiscoverMbus frm = new frmAdvDiscoverMbus(_timeouts, _tInterFrame, _deepScan, _enableResetSubCode))
            {
                frm.ShowDialog();

                if (frm.needSave)
                {
                    _tInterFrame = frm.TimeInterFrame;
                    _deepScan = frm.DeepScan;
                    _enableResetSubCode = frm.ResetSubcode;
                    _timeouts = frm.timeouts;
                }
            }
        }


        #endregion

        /// <summary>
        /// KeyPreview is on, so Escape reaches the form first; with unsaved changes the user must
        /// confirm, then it follows the same path as Cancel.
        /// </summary>
        private void frmDiscoverMbus_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None)
            {
                if (formModified == true)
                {
                    if (MetroFramework.MetroMessageBox.Show(this.TopLevelControl, Properties.Resources.message_closeForm, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                    {
                        b_cancel_Click(null, null);
                    }
                }
                else
                {
                    b_cancel_Click(null, null);
                }
            }
        }

    }
}
