using QuameTix.Protocols.DALI.External.Inputs;
using QuameTix.Protocols.DALI.Inputs;
using QuameTix.JalvirixUtils;
using JalvirixComm;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Timers;
using System.Linq;
using System.Text.RegularExpressions;

namespace QuameTix.Protocols.DALI.External
{
    /// <summary>
    /// Returns DALI ECG config values from the MAPS.
    /// </summary>
    public class DaliComm
    {
        #region Constants

        const string CMD_SCAN_ECG = "BUSSCAN";
        const string CMD_SCAN_INST = "IBUSSCAN";
        const string CMD_STOP_SCAN_ECG = "STOPBUSSCAN";
        const string CMD_STOP_SCAN_INST = "STOPIBUSSCAN";
        const string CMD_GETINST = "GETINST";
        const string CMD_SETSA_ECG = "SETSA";
        const string CMD_SETSA_INST = "ISETSA";
        const string CMD_GETCFG= "GETCFG";
        const string CMD_IGETCFG = "IGETCFG";
        const string CMD_SETCFG = "SETCFG";
        const string CMD_ISETCFG= "ISETCFG";
        const string CMD_WINK = "WINK";
        const string CMD_IDENTIFY = "IID";
        const string CMD_INPVALUE = "INVAL";

        #endregion

        #region Variables

        private JalvirixComm.V6CommObject _mComm;
        List<DaliScannedECG> _scannedECGs;

        private DaliEcg _readECG;
        private DaliInstance _readInstance;

        private DaliCommMode workMode;
        private int _winkSA;
        private int _winkInstance;
        private bool forceStopWink;
        private bool _isLast;
        private string _port;
        private Internal_Protocol _internalProtocol;
        private Timer _identifyTimer = new Timer();

        #endregion

        #region Events

        public event EventHandler ScanECGNOK;
        public event EventHandler ScanECGNew;
        public event EventHandler ScanECGFinish;
        public event EventHandler ScanInstSA;
        public event EventHandler<MyEventArgs> ScanInstNew;
        public event EventHandler ScanInstFinish;

        public event EventHandler SetCfgOK;
        public event EventHandler SetCfgNOK;
        public event EventHandler GetCfgStart;
        public event EventHandler<MyEventArgs> GetCfgFinish;
        public event EventHandler GetCfgNOK;
        public event EventHandler SetSAECGFinish;
        public event EventHandler SetSAInstFinish;
        public event EventHandler SetSAFailed;
        public event EventHandler GetECGStatusStart;
        public event EventHandler<MyEventArgs> GetECGStatusFinish;
        public event EventHandler GetECGStatusNOK;
        public event EventHandler GetInstanceStatusStart;
        public event EventHandler<MyEventArgs> GetInstanceStatusFinish;
        public event EventHandler GetInstanceStatusNOK;
        public event EventHandler GetTypeStart;
        public event EventHandler<MyEventArgs> GetTypeFinish;
        public event EventHandler GetTypeNOK;
        public event EventHandler WinkStart;
        public event EventHandler WinkFinish;
        public event EventHandler IdentifyStart;
        public event EventHandler IdentifyFinish;
        public event EventHandler InputValueFinish;
        public event EventHandler InputValueFailed;

        #endregion

        #region Properties

        internal bool WinkActive
        {
            get
            {
                return workMode == DaliCommMode.WINK || workMode == DaliCommMode.IDENTIFY;
            }
        }

        internal int WinkSA
        {
            get
            {
                return _winkSA;
            }
        }

        internal int WinkInstance
        {
            get
            {
                return _winkInstance;
            }
        }

        #endregion

        #region Setters

        public string PortString
        {
            set
            {
                _port = value;
            }
        }

        public Internal_Protocol InternalProtocol
        {
            set
            {
                _internalProtocol = value;
            }
        }

        #endregion

        #region Initialize

        /// <summary>
        /// Initializes the comunication channel.
        /// </summary>
        public DaliComm(V6CommObject mComm, DaliPortType port)
        {
            _mComm = mComm;
            _port = JalvirixDali.GetPortTypeString(port);
            _identifyTimer = new Timer();
        }

        /// <summary>
        /// Initializes the device with an already opened connection.
        /// </summary>
        /// <param name="mComm">An already opened V6 communication object.</param>
        internal void InitializeComms(V6CommObject mComm)
        {
            _mComm = mComm;
            if (_mComm != null)
            {
                _mComm.NewCommMessage -= DataReceived;
                _mComm.ConnectionLoss -= CommLossConnection;
                _mComm.NewCommMessage += DataReceived;
                _mComm.ConnectionLoss += CommLossConnection;
            }
        }

        /// <summary>
        /// Initializes the device.
        /// </summary>
        internal void InitializeComms()
        {
            if (_mComm != null)
            {
                _mComm.NewCommMessage -= DataReceived;
                _mComm.ConnectionLoss -= CommLossConnection;
                _mComm.NewCommMessage += DataReceived;
                _mComm.ConnectionLoss += CommLossConnection;
            }
        }

        /// <summary>
        /// Stop the comms object of this device.
        /// </summary>
        internal void StopComms()
        {
            if (_mComm != null)
            {
                _mComm.NewCommMessage -= DataReceived;
                _mComm.ConnectionLoss -= CommLossConnection;
            }
        }

        /// <summary>
        /// This method manages all new Dali messages received.
        /// </summary>
        /// <param name="s">New message received</param>
        /// <param name="e">Event args</param>
        private void DataReceived(object s, EventArgs e)
        {
            // Each received message may carry several CRLF-separated lines; every line runs
            // through all the state checks below, so one line can move workMode and be matched
            // again further down in the same pass.
            foreach (string line in Regex.Split(s.ToString(), "\r\n"))
            {
                #region Scan

                // The OK acknowledgement switches from the START mode to the active scan mode; the
                // active scan mode is tested afterwards, so the OK line itself is also passed to
                // the scan handlers.
                if (workMode == DaliCommMode.SCAN_START_ECG)
                    SetScanningECGMode(line);
                else if (workMode == DaliCommMode.SCAN_START_INST)
                    SetScanningInstMode(line);

                // Scan lines are handled before the END check so that every SA line arriving in
                // the same message as the END marker is added before ScanECGFinish fires with the
                // sorted list.
                if (workMode == DaliCommMode.SCAN_ECG)
                    ManageScanLineReceivedECG(line);

                if (workMode == DaliCommMode.SCAN_INST)
                    ManageScanLineReceivedInstance(line, true);

                if (workMode == DaliCommMode.SCAN_ECG)
                    SetFinishScanECGMode(line);

                if (workMode == DaliCommMode.SCAN_INST)
                    SetFinishScanInstanceMode(line);

                #endregion
                #region Set Config ECG

                // START modes only wait for the gateway's "1DL:CMD:OK" or "1DL:CMD:ERR"
                // acknowledgement; the actual answer line is handled once the mode has advanced.
                if (workMode == DaliCommMode.SETCFG_START_ECG && line.Contains("1DL:CMD:OK"))
                    workMode = DaliCommMode.SETCFG_ECG;
                else if (workMode == DaliCommMode.SETCFG_START_ECG && line.Contains("1DL:CMD:ERR"))
                {
                    workMode = DaliCommMode.IDLE;
                    SetCfgNOK(null, e);
                }
                else if (workMode == DaliCommMode.GETCFG_START_ECG && line.Contains("1DL:CMD:OK"))
                {
                    workMode = DaliCommMode.GETCFG_ECG;
                    GetCfgStart(null, e);
                }
                else if (workMode == DaliCommMode.GETCFG_START_ECG && line.Contains("1DL:CMD:ERR"))
                {
                    workMode = DaliCommMode.IDLE;
                    GetCfgNOK(null, e);
                }

                #endregion

                #region Set Config Instance

                if (workMode == DaliCommMode.SETCFG_START_INST && line.Contains("1DL:CMD:OK"))
                    workMode = DaliCommMode.SETCFG_INST;
                else if (workMode == DaliCommMode.SETCFG_START_INST && line.Contains("1DL:CMD:ERR"))
                {
                    workMode = DaliCommMode.IDLE;
                    SetCfgNOK(null, e);
                }
                else if (workMode == DaliCommMode.GETCFG_START_INST && line.Contains("1DL:CMD:OK"))
                {
                    workMode = DaliCommMode.GETCFG_INST;
                    GetCfgStart(null, e);
                }
                else if (workMode == DaliCommMode.GETCFG_START_INST && line.Contains("1DL:CMD:ERR"))
                {
                    workMode = DaliCommMode.IDLE;
                    GetCfgNOK(null, e);
                }

                #endregion

                #region Get Config ECG

                // The parse result is reported through the sender argument (CFG_OK or
                // CFG_PARAMS_ERR), and _isLast is passed along so the caller can tell when a run
                // of reads has finished.
                if (workMode == DaliCommMode.GETCFG_ECG && line.Contains(":GETCFG:"))
                {
                    string errorMessageParams;
                    if (ParseECGConfig(_readECG, line, out errorMessageParams))
                        GetCfgFinish(DALICfgResult.CFG_OK, new MyEventArgs(_isLast));
                    else
                        GetCfgFinish(DALICfgResult.CFG_PARAMS_ERR, new MyEventArgs(_isLast, errorMessageParams));

                    // workMode returns to IDLE even when parsing fails, so a malformed answer ends
                    // the request instead of leaving it waiting.
                    workMode = DaliCommMode.IDLE;
                }

                #endregion

                #region Get Config Instance

                if (workMode == DaliCommMode.GETCFG_INST && line.Contains(":IGETCFG:"))
                {
                    string errorMessageParams;
                    if (ParseInstanceConfig(_readInstance, line, out errorMessageParams))
                        GetCfgFinish(DALICfgResult.CFG_OK, new MyEventArgs(_isLast));
                    else
                        GetCfgFinish(DALICfgResult.CFG_PARAMS_ERR, new MyEventArgs(_isLast, errorMessageParams));

                    workMode = DaliCommMode.IDLE;
                }

                #endregion
                
                #region Set Config ECG

                //Has been successfully configured
                if (workMode == DaliCommMode.SETCFG_ECG && line.Contains(":SETCFG:"))
                {
                    SetCfgOK("", e);
                    workMode = DaliCommMode.IDLE;
                }

                #endregion

                #region Set Config Instance

                //Has been successfully configured
                if (workMode == DaliCommMode.SETCFG_INST && line.Contains(":ISETCFG:"))
                {
                    SetCfgOK("", e);
                    workMode = DaliCommMode.IDLE;
                }

                #endregion
                #region Get Status ECG

                else if (workMode == DaliCommMode.GETSTATUS_START_ECG && line.Contains("1DL:CMD:OK"))
                {
                    workMode = DaliCommMode.GETSTATUS_ECG;
                    GetECGStatusStart(null, e);
                }
                else if (workMode == DaliCommMode.GETSTATUS_START_ECG && line.Contains("1DL:CMD:ERR"))
                {
                    workMode = DaliCommMode.IDLE;
                    GetECGStatusNOK(null, e);
                }

                #endregion

                // A status request is sent as a GETCFG command, so its answer carries the
                // ":GETCFG:" tag; the GETSTATUS_ECG mode is what tells it apart from a
                // configuration read.
                if (workMode == DaliCommMode.GETSTATUS_ECG && line.Contains(":GETCFG:"))
                {
                    DaliStatusCode ecgStatusCode = DaliStatusCode.OK;
                    int sa;
                    // The Finish event is raised only when parsing succeeds; the mode is reset to
                    // IDLE either way, so a bad answer is dropped without notice.
                    if (ParseECGStatus(line, ref ecgStatusCode, out sa))
                        GetECGStatusFinish(sa, new MyEventArgs(ecgStatusCode));
                    workMode = DaliCommMode.IDLE;
                }


                #region Get Status Instance

                else if (workMode == DaliCommMode.GETSTATUS_START_INST && line.Contains("1DL:CMD:OK"))
                {
                    workMode = DaliCommMode.GETSTATUS_INST;
                    GetInstanceStatusStart(null, e);
                }
                else if (workMode == DaliCommMode.GETSTATUS_START_INST && line.Contains("1DL:CMD:ERR"))
                {
                    workMode = DaliCommMode.IDLE;
                    GetInstanceStatusNOK(null, e);
                }

                #endregion

                if (workMode == DaliCommMode.GETSTATUS_INST && line.Contains(":IGETCFG:"))
                {
                    DaliInstanceStatusCode statusCode = DaliInstanceStatusCode.UNKNOWN;
                    int sa;
                    int instanceNum;
                    if (ParseInstanceStatus(line, ref statusCode, out sa, out instanceNum))
                        GetInstanceStatusFinish(statusCode, new MyEventArgs(sa, instanceNum));
                    workMode = DaliCommMode.IDLE;
                }

                #region Get Type

                else if (workMode == DaliCommMode.GETTYPE_START && line.Contains("1DL:CMD:OK"))
                {
                    workMode = DaliCommMode.GETTYPE;
                    GetTypeStart(null, e);
                }
                else if (workMode == DaliCommMode.GETTYPE_START && line.Contains("1DL:CMD:ERR"))
                {
                    workMode = DaliCommMode.IDLE;
                    GetTypeNOK(null, e);
                }

                #endregion

                // Type queries also answer with ":GETCFG:". The mode is cleared once the type has
                // been handed on, so whoever waits for it finds it in place; a parse failure still
                // leaves the object IDLE.
                if (workMode == DaliCommMode.GETTYPE && line.Contains(":GETCFG:"))
                {
                    DaliTypeEcg typeEcg = DaliTypeEcg.FLUORESCENT;
                    int sa;
                    if (ParseECGType(line, ref typeEcg, out sa))
                        GetTypeFinish(sa, new MyEventArgs(typeEcg));
                    workMode = DaliCommMode.IDLE;
                }

                // Each of these handlers checks its own modes, so a line outside their modes
                // passes through with no effect.
                ManageChangeAddress(line);
                ManageWink(line);
                ManageInputValue(line);
                ManageIdentify(line);

                #region Get instances

                // The GET_INST mode is checked right after the switch, so the OK line is also
                // offered to the instance handlers, which ignore it because it has no GETINST:SA
                // tag.
                if (workMode == DaliCommMode.GET_INST_START && line.Contains("1DL:CMD:OK"))
                    workMode = DaliCommMode.GET_INST;

                if (workMode == DaliCommMode.GET_INST)
                {
                    // The END check comes before the line handler; SA lines in the same message
                    // after the END marker are still parsed and raised, because the line handler
                    // does not look at workMode.
                    SetFinishGetInstances(line);
                    ManageScanLineReceivedInstance(line, false);
                }
                #endregion
            }
        }

        #endregion

        /// <summary>
        /// Processes the acknowledgement and the completion of a short-address change for ECGs
        /// (":SETSA:") and for input devices (":ISETSA:").
        /// </summary>
        private void ManageChangeAddress(string line)
        {
            #region Change SA ECG

            //Has picked up the command
            if (workMode == DaliCommMode.SETSA_START_ECG && line.Contains("1DL:CMD:OK"))
                workMode = DaliCommMode.SETSA_ECG;
            else if (workMode == DaliCommMode.SETSA_START_ECG && line.Contains("1DL:CMD:ERR"))
            {
                workMode = DaliCommMode.IDLE;
                // The ECG and input-device paths both report rejection through the same
                // SetSAFailed event.
                SetSAFailed(null, new EventArgs());
            }
            //Has successfully changed the Short Address
            else if (workMode == DaliCommMode.SETSA_ECG && line.Contains(":SETSA:"))
            {
                workMode = DaliCommMode.IDLE;
                SetSAECGFinish(null, new EventArgs());
            }

            #endregion

            #region Change SA Instance

            //Has picked up the command
            if (workMode == DaliCommMode.SETSA_START_INST && line.Contains("1DL:CMD:OK"))
                workMode = DaliCommMode.SETSA_INST;
            else if (workMode == DaliCommMode.SETSA_START_INST && line.Contains("1DL:CMD:ERR"))
            {
                workMode = DaliCommMode.IDLE;
                SetSAFailed(null, new EventArgs());
            }
            //Has successfully changed the Short Address
            else if (workMode == DaliCommMode.SETSA_INST && line.Contains(":ISETSA:"))
            {
                workMode = DaliCommMode.IDLE;
                SetSAInstFinish(null, new EventArgs());
            }

            #endregion
        }

        /// <summary>
        /// An ECG wink repeats: each ":WINK:OK" sends a new wink command to _winkSA until StopWink
        /// sets forceStopWink.
        /// </summary>
        private void ManageWink(string line)
        {
            #region Wink

            if (workMode == DaliCommMode.WINK_START && line.Contains("1DL:CMD:OK"))//Has picked up the command
            {
                workMode = DaliCommMode.WINK;
                WinkStart(null, new EventArgs());
            }
            else if (workMode == DaliCommMode.WINK_START && line.Contains("1DL:CMD:ERR"))
            {
                workMode = DaliCommMode.IDLE;
                // WinkStart is raised on rejection as well as on acceptance, so subscribers must
                // check WinkActive to tell the two cases apart.
                WinkStart(null, new EventArgs());
            }
            else if (workMode == DaliCommMode.WINK && line.Contains(":WINK:OK"))//Has successfully warned the ECG
            {
                if (!forceStopWink)
                    WinkShortAddress(_winkSA, true);
                else
                {
                    forceStopWink = false;
                    workMode = DaliCommMode.IDLE;
                }
            }
            else if (workMode == DaliCommMode.WINK && line.Contains(":WINK:ERR"))
            {
                workMode = DaliCommMode.IDLE;
            }

            #endregion
        }

        /// <summary>
        /// Identify repeats on a 5000 ms timer instead of at once: after each ":IID:OK" the same SA
        /// and instance are identified again, until StopWink sets forceStopWink.
        /// </summary>
        private void ManageIdentify(string line)
        {
            #region Identify

            if (workMode == DaliCommMode.IDENTIFY_START && line.Contains("1DL:CMD:OK"))//Has picked up the command
            {
                workMode = DaliCommMode.IDENTIFY;
                IdentifyStart(null, new EventArgs());
            }
            else if (workMode == DaliCommMode.IDENTIFY_START && line.Contains("1DL:CMD:ERR"))
            {
                workMode = DaliCommMode.IDLE;
                IdentifyStart(null, new EventArgs());
            }
            //Has successfully warned the Instance
            else if (workMode == DaliCommMode.IDENTIFY && line.Contains(":IID:OK"))
            {
                // The previous timer is stopped before a new one is made; otherwise the old
                // timer's Elapsed would keep firing along with the new one.
                _identifyTimer.Stop();
                if (!forceStopWink)
                {
                    //Blink again in 5 seconds
                    _identifyTimer = new Timer();
                    _identifyTimer.Interval = 5000;
                    // System.Timers.Timer raises Elapsed on a thread-pool thread, so this resend
                    // runs outside the thread that delivers DataReceived.
                    _identifyTimer.Elapsed += (sender, e) => WinkShortAddress(_winkSA, false, _winkInstance);
                    _identifyTimer.Enabled = true;
                    _identifyTimer.Start();
                }
                else
                {
                    forceStopWink = false;
                    workMode = DaliCommMode.IDLE;
                }
            }
            else if (workMode == DaliCommMode.IDENTIFY && line.Contains(":IID:ERR"))
            {
                workMode = DaliCommMode.IDLE;
                IdentifyFinish(null, new EventArgs());
            }

            #endregion
        }

        /// <summary>
        /// Reads one input value. The acknowledgement raises the WinkStart event, the same event
        /// the wink flow uses.
        /// </summary>
        private void ManageInputValue(string line)
        {
            #region Input Value

            if (workMode == DaliCommMode.INPVAL_START && line.Contains("1DL:CMD:OK"))//Has picked up the command
            {
                workMode = DaliCommMode.INPVAL;
                WinkStart(null, new EventArgs());
            }
            else if (workMode == DaliCommMode.INPVAL_START && line.Contains("1DL:CMD:ERR"))
            {
                workMode = DaliCommMode.IDLE;
                WinkStart(null, new EventArgs());
            }
            //Has received the input value
            else if (workMode == DaliCommMode.INPVAL && line.Contains(":INVAL"))
            {
                workMode = DaliCommMode.IDLE;
                int value;
                if (ParseInputValue(line, out value))
                    InputValueFinish(value, new EventArgs());
            }

            #endregion
        }

        /// <summary>
        /// Called when a new line was received to check if the scan has finished.
        /// </summary>
        private void SetFinishScanECGMode(string line)
        {
            if (line.Contains("CMD:" + _port + ":BUSSCAN:END"))
            {
                workMode = DaliCommMode.IDLE;

                // The ECGs are sorted by short address before the finish event. Unaddressed units
                // were stored as -1, so they come first.
                _scannedECGs = _scannedECGs.OrderBy(x => x.ShortAddress).ToList();

                ScanECGFinish(_scannedECGs, new EventArgs());
            }
        }

        /// <summary>
        /// Called when a new line was received to check if the scan has finished.
        /// </summary>
        private void SetFinishGetInstances(string line)
        {
            if (line.Contains("CMD:" + _port + ":GETINST:END"))
            {
                workMode = DaliCommMode.IDLE;
                // Gives subscribers _scannedECGs as the sender, even though the instances were
                // only reported one at a time through ScanInstNew and ScanInstSA.
                ScanInstFinish(_scannedECGs, new EventArgs());
            }
        }

        /// <summary>
        /// Called when a new line was received to check if the scan has finished.
        /// </summary>
        private void SetFinishScanInstanceMode(string line)
        {
            if (line.Contains("CMD:" + _port + ":IBUSSCAN:END"))
            {
                workMode = DaliCommMode.IDLE;
                // Unlike the ECG scan, the instance scan keeps no list; every unit has already
                // been reported through its own event.
                ScanInstFinish(null, new EventArgs());
            }
        }

        /// <summary>
        /// Called everytime a new line has been read while SCAN_ECG workmode is active.
        /// </summary>
        private void ManageScanLineReceivedECG(string line)
        {
            if (line.Contains("CMD:" + _port + ":BUSSCAN:SA"))
            {
                DaliScannedECG scannedECG;
                if (ParseScannedECG(line, out scannedECG))
                {
                    // Only lines that parse are kept, so a malformed SA line is skipped without
                    // stopping the scan.
                    _scannedECGs.Add(scannedECG);
                    ScanECGNew(scannedECG, new EventArgs());
                }
            }
        }
		
		/// <summary>
        /// Called everytime a new line has been read while SCAN_INST or GET_INST workmode is active.
        /// </summary>
        private void ManageScanLineReceivedInstance(string line, bool isScanning)
        {
            // Scan and GET_INST answers share one format; isScanning tells subscribers which
            // request the line belongs to.
            if (line.Contains("CMD:" + _port + ":IBUSSCAN:SA") || line.Contains("CMD:" + _port + ":GETINST:SA"))
            {
                var splitted = line.Split(':');

                //The element read is an instance
                if (splitted.Length == 5 && splitted[4].Split(';').Length == 5)
                {
                    DaliScannedInstance scannedInstance;
                    if (ParseScannedInstance(line, out scannedInstance))
                    {
                        ScanInstNew(scannedInstance, new MyEventArgs(isScanning));
                    }
                }
                //The element read is an Input Device
                else if (splitted.Length == 5 && splitted[4].Split(';').Length == 3)
                {
                    int shortAddress;
                    int randomAddress;
                    if (ParseScannedInputDeviceSA(line, out shortAddress, out randomAddress))
                    {
                        ScanInstSA(new DaliInputScanSA()
                        {
                            ShortAddress = shortAddress,
                            RandomAddress = randomAddress
                        }, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Called when new ecg line has been read and this class is waiting to receive
        /// the scan result.
        /// </summary>
        private void SetScanningECGMode(string line)
        {
            if (line.Contains("1DL:CMD:OK"))
            {
                workMode = DaliCommMode.SCAN_ECG;
                // The list is created only when the gateway accepts the scan, so a rejected scan
                // leaves any earlier result in place.
                _scannedECGs = new List<DaliScannedECG>();
            }
        }
		
		/// <summary>
        /// Called when new Instance line has been read and this class is waiting to receive
        /// the scan result.
        /// </summary>
        private void SetScanningInstMode(string line)
        {
            if (line.Contains("1DL:CMD:OK"))
                workMode = DaliCommMode.SCAN_INST;
        }

        #region Internal methods

        /// <summary>
        /// Determines whether the device is scanning.
        /// </summary>
        /// <returns>True if the device is scanning, false otherwise.</returns>
        internal bool IsScanning()
        {
            // Includes the START modes, so a scan counts as running from the moment the command is
            // sent, before the gateway has answered.
            if (workMode == DaliCommMode.SCAN_ECG || workMode == DaliCommMode.SCAN_START_ECG
                || workMode == DaliCommMode.SCAN_INST || workMode == DaliCommMode.SCAN_START_INST)
                return true;
            else
                return false;
        }

        #endregion

        //Parse the answers

        #region Parsers

        /// <summary>
        /// Parses an ECG configuration 
        /// </summary>
        /// <param name="line">Line to parse. An ECG configuration answer response.</param>
        /// <param name="readECG">A reference to the ECG where the configuration is going to be saved.</param>
        /// <param name="errorMessageParams">String which contains the parameters which can not be read due an error (DALI value).</param>
        /// <returns>True if the line hass been parsed successfully, and false if there has been an error.</returns>
        public bool ParseECGConfig(DaliEcg readECG, string line, out string errorMessageParams)
        {
            errorMessageParams = "";
            try
            {
                if (string.IsNullOrEmpty(line))
                    return false;

                string[] splitted;
                int SA;
                // The first ';' field holds the header. Its fifth ':' field holds the hex SA, and
                // the remaining ';' fields are P, G or S items.
                splitted = line.Split(';');
                if (!int.TryParse(splitted[0].Split(':')[4].ParseParameter(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out SA))
                {
                    JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseECGConfig, line), 0);
                    return false;
                }
                // Rejects an answer whose SA differs from the ECG that was asked for, so a stray
                // line cannot overwrite the wrong unit.
                if (readECG.ShortAddress != SA)
                {
                    JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseECGConfig, line), 0);
                    return false;
                }

                //Clear Scenes
                readECG.Scenes = new List<DaliScene>();

                #region Parse Params

                for (int i = 1; i < splitted.Length; i++)
                {
                    //Parse Parameter
                    if (splitted[i].StartsWith("P"))
                        readECG = JalvirixDali.UpdateECGConfigWithParam(readECG, splitted[i]);

                    //Parse Group
                    if (splitted[i].StartsWith("G"))
                        readECG.UpdateECGConfigWithGroup(splitted[i]);

                    //Parse Scene
                    if (splitted[i].StartsWith("S"))
                        readECG.UpdateECGConfigWithScene(splitted[i]);
                }
                #endregion

                return true;
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseECGConfig, line), e);
                return false;
            }
        }

        /// <summary>
        /// Reads one instance's configuration into readInstance. The header holds the SA in the
        /// fifth ':' field and the instance number in the sixth; only the instance number has to
        /// match.
        /// </summary>
        public bool ParseInstanceConfig(DaliInstance readInstance, string line, out string errorMessageParams)
        {
            bool hasErrorParams = false;
            errorMessageParams = "";
            try
            {
                if (string.IsNullOrEmpty(line))
                    return false;

                string[] splitted;
                splitted = line.Split(';');

                //Confirm the Device SA and the Instance
                string firstItem = splitted[0];
                int SA;
                if (!int.TryParse(firstItem.Split(':')[4].ParseParameter(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out SA))
                {
                    JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseECGConfig, line), 0);
                    return false;
                }
                int instance;
                if (!int.TryParse(firstItem.Split(':')[5].ParseParameter(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out instance))
                {
                    JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseECGConfig, line), 0);
                    return false;
                }
                if (readInstance.InstanceNumber != instance)
                {
                    JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseECGConfig, line), 0);
                    return false;
                }

                #region Parse Params

                string[] splittedValues;
                splittedValues = line.Split(';');
                // All P items are processed even after one fails. The failing items are joined
                // together with no separator into errorMessageParams, and the result is false if
                // any item failed.
                for (int i = 1; i < splittedValues.Length; i++)
                {
                    //Parse Parameter
                    if (splittedValues[i].StartsWith("P"))
                    {
                        if (!readInstance.UpdateInstanceConfigWithParam(splittedValues[i]))
                        {
                            hasErrorParams = true;
                            errorMessageParams += splittedValues[i];//If false means that we have to show an error message to the user.
                        }
                    }
                }
                #endregion

                return !hasErrorParams;
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseECGConfig, line), e);
                return false;
            }
        }

        /// <summary>
        /// Parses an ECG status 
        /// </summary>
        /// <param name="line">Line to parse. An ECG status answer response.</param>
        /// <param name="statusCode">Status code of the ECG line.</param>
        /// <param name="sa">The SA of the ECG.</param>
        /// <returns>True if the line hass been parsed successfully, and false if there has been an error.</returns>
        public bool ParseECGStatus(string line, ref DaliStatusCode statusCode, out int sa)
        {
            try
            {
                sa = 0;
                // String.Split always returns at least one element, so only the empty-line test
                // can cause this early return.
                if (string.IsNullOrEmpty(line) || line.Split(';').Count() == 0)
                    return false;

                string[] splitted;
                splitted = line.Split(';');
                string firstElement = splitted[0];

                if (!int.TryParse(firstElement.Split(':')[4].ParseParameter(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out sa))
                {
                    JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseECGStatus, line), 0);
                    return false;
                }

                //<-- Parse Status Code -->
                if (splitted.Count() > 1)
                    statusCode = JalvirixDali.ParseECGStatusString(line.Split(';')[1]);
                else
                    statusCode = DaliStatusCode.NOT_AVAILABLE;

                return true;
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseECGStatus, line), e);
                sa = 0;
                return false;
            }
        }

        /// <summary>
        /// Parses an instance status 
        /// </summary>
        /// <param name="line">Line to parse. An instance status answer response.</param>
        /// <param name="statusCode">Status code of the instance line.</param>
        /// <param name="sa">The SA of the instance.</param>
        /// <returns>True if the line hass been parsed successfully, and false if there has been an error.</returns>
        public bool ParseInstanceStatus(string line, ref DaliInstanceStatusCode statusCode, out int sa, out int instanceNum)
        {
            try
            {
                sa = 0;
                instanceNum = 0;
                if (string.IsNullOrEmpty(line) || line.Split(';').Count() == 0)
                    return false;

                string[] splitted;
                splitted = line.Split(';');
                string firstElement = splitted[0];

                if (!int.TryParse(firstElement.Split(':')[4].ParseParameter(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out sa))
                {
                    JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseECGConfig, line), 0);
                    return false;
                }

                // The instance number comes from the sixth ':' field, so a header with fewer
                // fields throws and is caught below.
                if (!int.TryParse(firstElement.Split(':')[5].ParseParameter(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out instanceNum))
                {
                    JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseECGConfig, line), 0);
                    return false;
                }

                //<-- Parse Status Code -->
                if (splitted.Count() > 1)
                    statusCode = JalvirixDali.ParseInstanceStatusString(line.Split(';')[1]);
                else
                    statusCode = DaliInstanceStatusCode.UNKNOWN;

                return true;
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseECGStatus, line), e);
                sa = 0;
                instanceNum = 0;
                return false;
            }
        }

        /// <summary>
        /// Parses an input value
        /// </summary>
        /// <param name="line">Line to parse. An input value answer response.</param>
        /// <param name="value">Value</param>
        /// <returns>True if the line hass been parsed successfully, and false if there has been an error.</returns>
        private bool ParseInputValue(string line, out int value)
        {
            try
            {
                value = -1;
                if (string.IsNullOrEmpty(line) || line.Split(';').Count() == 0)
                    return false;

                string[] splitted;
                splitted = line.Split(';');
                string firstElement = splitted[0];

                // The value is read from the fourth ':' field of the header, not the fifth used by
                // the SA parsers, and it is parsed as hex.
                if (!int.TryParse(firstElement.Split(':')[3].ParseParameter(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
                {
                    JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseECGStatus, line), 0);
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseECGStatus, line), e);
                value = -1;
                return false;
            }
        }

        public bool ParseECGType(string line, ref DaliTypeEcg typeCode, out int sa)
        {
            try
            {
                sa = 0;
                if (string.IsNullOrEmpty(line) || line.Split(';').Count() == 0)
                    return false;
                string[] splitted;
                splitted = line.Split(';');
                string firstElement = splitted[0];
                if (!int.TryParse(firstElement.Split(':')[4].ParseParameter(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out sa))
                {
                    JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseECGType, line), 0);
                    return false;
                }
                typeCode = splitted.Count() > 1
                    ? JalvirixDali.ParseTypeString(line.Split(';')[1])
                    : DaliTypeEcg.UNKNOWN;
                return true;
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseECGType, line), e);
                sa = 0;
                return false;
            }
        }

        #endregion
        #region Communications

        /// <summary>
        /// Method that handles a comm loss connection with the device.
        /// </summary>
        private void CommLossConnection(object sender, EventArgs e)
        {
            // On connection loss the link is closed; workMode is left as it is, so a pending
            // request stays pending until InitializeFlags is called.
            if (_mComm != null)
                _mComm.Disconnect();
        }

        #endregion
        #region Dali Actions

        #region Methods to be called

        /// <summary>
        /// Starts the scan of ECGs.
        /// </summary>
        /// <returns>true if the command was sent successfully, false if there was an error.</returns>
        public bool StartScanECG(DaliPortType portType)
        {
            if (_mComm == null || !_mComm.Connected)
                return false;

            // Scans use the port passed to this call, while every other command uses _port; the
            // END and SA matches in DataReceived use _port, so both must name the same port.
            _mComm.SendString("1DL:CMD:" + JalvirixDali.GetPortTypeString(portType) + ":" + CMD_SCAN_ECG, true);
            // The mode is set after sending; replies are handled through DataReceived, and this
            // ordering counts on the acknowledgement not being processed before the assignment.
            workMode = DaliCommMode.SCAN_START_ECG;

            return true;
        }

        /// <summary>
        /// Starts the scan of instances.
        /// </summary>
        /// <returns>true if the command was sent successfully, false if there was an error.</returns>
        public bool StartScanInstance(DaliPortType portType)
        {
            if (_mComm == null || !_mComm.Connected)
                return false;

            _mComm.SendString("1DL:CMD:" + JalvirixDali.GetPortTypeString(portType) + ":" + CMD_SCAN_INST, true);
            workMode = DaliCommMode.SCAN_START_INST;

            return true;
        }

        /// <summary>
        /// Sends the next ECG configuration to the device.
        /// </summary>
        /// <returns>true if the command was sent successfully, false if there was an error.</returns>
        public bool SendECGConfiguration(DaliEcg ecg, out int paramsCount)
        {
            paramsCount = 0;
            // A short address of -1 marks a unit that has no address, so no configuration command
            // can address it.
            if (_mComm == null || !_mComm.Connected || ecg.ShortAddress == -1)
                return false;

            // Here the mode is set before the send, unlike the scan methods, so an early
            // acknowledgement is still recognised.
            workMode = DaliCommMode.SETCFG_START_ECG;

            string message = "1DL:CMD:" + _port + ":" + CMD_SETCFG + ":" + JalvirixDali.GetAllParamsStringECG(ecg, out paramsCount);
            _mComm.SendString(message, true);

            return true;
        }

        /// <summary>
        /// Sends the next Instance configuration to the device.
        /// </summary>
        /// <returns>true if the command was sent successfully, false if there was an error.</returns>
        public bool SendInstanceConfiguration(DaliInputDevice inputDevice, int instanceIndex)
        {
            if (_mComm == null || !_mComm.Connected || inputDevice.ShortAddress == -1)
                return false;

            workMode = DaliCommMode.SETCFG_START_INST;

            string message = "1DL:CMD:" + _port + ":" + CMD_ISETCFG + ":" + JalvirixDali.GetAllParamsStringInstance(inputDevice.ShortAddress, inputDevice.Instances[instanceIndex]);
            _mComm.SendString(message, true);

            return true;
        }

        /// <summary>
        /// Gets the next ECG configuration to the device.
        /// </summary>
        /// <param name="ecg">ECG to get the configuration.</param>
        /// <returns>true if the command was sent successfully, false if there was an error.</returns>
        public bool GetECGConfiguration(DaliEcg ecg, out int paramsCount)
        {
            paramsCount = 0;

            if (_mComm == null || !_mComm.Connected || ecg.ShortAddress == -1)
                return false;

            workMode = DaliCommMode.GETCFG_START_ECG;
            // The target is stored so that ParseECGConfig can check the SA in the answer and fill
            // in this object.
            _readECG = ecg;

            string message = "1DL:CMD:" + _port + ":" + CMD_GETCFG + ":" + JalvirixDali.GetAskParamsStringECG(ecg, out paramsCount);
            _mComm.SendString(message, true);

            return true;
        }

        /// <summary>
        /// Gets the next Instance configuration to the device.
        /// </summary>
        /// <param name="ecg">Instance to get the configuration.</param>
        /// <returns>true if the command was sent successfully, false if there was an error.</returns>
        public bool GetInstanceConfiguration(DaliInputDevice inpDevice, int instanceIdx, bool isLast)
        {
            if (_mComm == null || !_mComm.Connected || inpDevice.ShortAddress == -1)
                return false;

            workMode = DaliCommMode.GETCFG_START_INST;

            // Stored for the GetCfgFinish event args so the caller can see the last read of a
            // batch.
            _isLast = isLast;
            _readInstance = inpDevice.Instances[instanceIdx];

            string message = "1DL:CMD:" + _port + ":" + CMD_IGETCFG + ":" + inpDevice.Instances[instanceIdx].GetAskParamsStringInstance(inpDevice.ShortAddress);
            _mComm.SendString(message, true);

            return true;
        }

        /// <summary>
        /// Gets the status of an ECG.
        /// </summary>
        /// <param name="ecg">ECG to get the status.</param>
        /// <returns>true if the command was sent successfully, false if there was an error.</returns>
        public bool GetECGStatus(DaliEcg ecg)
        {
            if (_mComm == null || !_mComm.Connected || ecg.ShortAddress == -1)
                return false;

            workMode = DaliCommMode.GETSTATUS_START_ECG;

            _readECG = ecg;

            string message = "1DL:CMD:" + _port + ":" + CMD_GETCFG + ":" + JalvirixDali.GetAskECGStatusString(ecg.ShortAddress);
            _mComm.SendString(message, true);

            return true;
        }

        /// <summary>
        /// Gets the status of an instance.
        /// </summary>
        /// <param name="sa">Input device to get the status.</param>
        /// <param name="instance">Instance to get the status.</param>
        /// <returns>true if the command was sent successfully, false if there was an error.</returns>
        public bool GetInstanceStatus(DaliInputDevice inputDevice, DaliInstance instance)
        {
            if (_mComm == null || !_mComm.Connected || inputDevice.ShortAddress == -1 || instance.InstanceNumber == -1)
                return false;

            workMode = DaliCommMode.GETSTATUS_START_INST;

            string message = "1DL:CMD:" + _port + ":" + CMD_IGETCFG + ":" + instance.GetAskSensorStatusString(inputDevice.ShortAddress);
            _mComm.SendString(message, true);

            return true;
        }

        /// <summary>
        /// Gets the type of an ECG.
        /// </summary>
        /// <param name="ecg">ECG to get the type.</param>
        /// <returns>true if the command was sent successfully, false if there was an error.</returns>
        public bool GetECGType(DaliScannedECG ecg)
        {
            if (_mComm == null || !_mComm.Connected || ecg.ShortAddress == -1)
                return false;

            workMode = DaliCommMode.GETTYPE_START;

            string message = "1DL:CMD:" + _port + ":" + CMD_GETCFG + ":" + JalvirixDali.GetAskTypeString(ecg);
            _mComm.SendString(message, true);

            return true;
        }

        /// <summary>
        /// Winks a short address
        /// </summary>
        /// <param name="sa">Value to wink</param>
        /// <returns>true if the command was sent successfully, false if there was an error.</returns>
        public bool WinkShortAddress(int sa, bool isECG, int winkInstance = -1)
        {
            // The SA and instance are stored before the connection check, so the identify timer's
            // resend and the wink loop always use the most recent target.
            _winkSA = sa;
            if (!isECG)
                _winkInstance = winkInstance;
            // Clearing the flag here lets each repeated wink keep the loop going; only a StopWink
            // between replies ends it.
            forceStopWink = false;

            if (_mComm == null || !_mComm.Connected || sa == -1)
                return false;

            if (isECG)
            {
                // The SA is sent as uppercase hex with no padding, for example 10 becomes "A".
                _mComm.SendString("1DL:CMD:" + _port + ":" + CMD_WINK + ":SA[" + (sa).ToString("X") + "]", true);
                workMode = DaliCommMode.WINK_START;
            }
            else
            {
                _mComm.SendString("1DL:CMD:" + _port + ":" + CMD_IDENTIFY + ":SA[" + (sa).ToString("X") + "]", true);
                workMode = DaliCommMode.IDENTIFY_START;
            }
            return true;
        }

        /// <summary>
        /// Stops the wink of a short address
        /// </summary>
        /// <returns>true if the command was sent successfully, false if there was an error.</returns>
        public bool StopWink()
        {
            if (_mComm == null || !_mComm.Connected)
                return false;

            // A wink in progress stops at the gateway's next ":WINK:OK"; an identify waiting on
            // its timer is stopped at once here.
            forceStopWink = true;

            //Stop identify timer if it is running.
            if (workMode == DaliCommMode.IDENTIFY && _identifyTimer != null)
            {
                _identifyTimer.Stop();
                workMode = DaliCommMode.IDLE;
            }

            return true;
        }

        /// <summary>
        /// Sends the ECG changing the short address.
        /// </summary>
        /// <param name="newAddress">New short address. Value must be between [0,63].</param>
        /// <param name="ecg">ECG to change the short address.</param>
        /// <param name="forceRandomAddress">True if want to use the random address even
        /// if is configured another short address.</param>
        /// <returns>true if the command was sent successfully, false if there was an error.</returns>
        public bool SetECGAddress(int newAddress, DaliScannedECG ecg, bool forceRandomAddress)
        {
            if (_mComm == null || !_mComm.Connected || newAddress == -1)
                return false;

            workMode = DaliCommMode.SETSA_START_ECG;

            string message;
            // A unit without an SA, or a forced random-address change, is addressed by its random
            // address in six hex digits, for example 0x1234 becomes "001234".
            if (ecg.ShortAddress != -1 && !forceRandomAddress)//Has a valid SA
                message = "1DL:CMD:" + _port + ":" + CMD_SETSA_ECG + ":SA[" + ecg.ShortAddress.ToString("X") + "];NEWSA[" + newAddress.ToString("X") + "];";
            else
                message = "1DL:CMD:" + _port + ":" + CMD_SETSA_ECG + ":RA[" + ecg.RandomAddress.ToString("X").PadLeft(6, '0') + "];NEWSA[" + newAddress.ToString("X") + "];";
            _mComm.SendString(message, true);

            return true;
        }

        /// <summary>
        /// Sends the Instance changing the short address.
        /// </summary>
        /// <param name="newAddress">New short address. Value must be between [0,63].</param>
        /// <param name="instance">Instance to change the short address.</param>
        /// <returns>true if the command was sent successfully, false if there was an error.</returns>
        public bool SetInstanceAddress(int newAddress, DaliScannedInstance instance)
        {
            if (_mComm == null || !_mComm.Connected || newAddress == -1)
                return false;

            workMode = DaliCommMode.SETSA_START_INST;

            string message;
            // Both the SA and the instance number must be known to address by SA; otherwise the
            // random address is used.
            if (instance.ShortAddress != -1 && instance.InstanceNumber != -1)//Has a valid SA and Instance Number
                message = "1DL:CMD:" + _port + ":" + CMD_SETSA_INST + ":SA[" + instance.ShortAddress.ToString("X") + "];NEWSA[" + newAddress.ToString("X") + "];";
            else
                message = "1DL:CMD:" + _port + ":" + CMD_SETSA_INST + ":RA[" + instance.RandomAddress.ToString("X").PadLeft(6, '0') + "];NEWSA[" + newAddress.ToString("X") + "];";
            _mComm.SendString(message, true);

            return true;
        }

        /// <summary>
        /// Gets value for an event.
        /// </summary>
        /// <param name="sa">Short Address</param>
        /// <param name="instNumber">Instance number</param>
        /// <param name="resolution">Resolution (100 - 1600)</param>
        /// <returns>true if the command was sent successfully, false if there was an error.</returns>
        public bool GetInputValue(int sa, int instNumber, int resolution)
        {
            if (_mComm == null || !_mComm.Connected || sa == -1 || instNumber == -1 || resolution == -1)
                return false;

            // Note the ':' before IN[ but ';' before RES[; the gateway reads the fields by
            // position.
            _mComm.SendString("1DL:CMD:" + _port + ":" + CMD_INPVALUE + ":SA[" + sa.ToString("X") + "]:IN[" + instNumber.ToString("X") + "];RES[" + resolution.ToString("X") + "];", true);
            workMode = DaliCommMode.INPVAL_START;

            return true;
        }

        #endregion
        #region Commands parsers

        /// <summary>
        /// Parses a new scanned ECG.
        /// </summary>
        /// <param name="line">Line to parse. A scan ecg line.</param>
        /// <param name="scannedECG">The parsed scanned ecg</param>
        /// <returns>True if the line hass been parsed successfully, and false if there has been an error.</returns>
        public bool ParseScannedECG(string line, out DaliScannedECG scannedECG)
        {
            try
            {
                scannedECG = new DaliScannedECG();

                if (string.IsNullOrEmpty(line))
                    return false;

                string[] splittedLine = line.Split(':')[4].Split(';');
                int value;

                if (splittedLine.Count() < 3)
                    return false;

                #region SA

                if (!int.TryParse(splittedLine[0].ParseParameter(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
                {
                    JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseScannedUnit, line), 0);
                    return false;
                }

                scannedECG.ShortAddress = value;

                #endregion

                // Convert.ToInt32 throws on bad hex instead of returning false; the catch block
                // logs the error and reports failure.
                scannedECG.Type = JalvirixDali.GetRealTypeFromIndex(Convert.ToInt32(splittedLine[1].ParseParameter(), 16));


                #region RA

                if (!int.TryParse(splittedLine[2].ParseParameter(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
                {
                    JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseScannedUnit, line), 0);
                    return false;
                }
                scannedECG.RandomAddress = value;

                #endregion

                // An SA of 255 means the unit has no short address, and it is stored as -1, the
                // value the senders above reject.
                if (scannedECG.ShortAddress == 255)
                    scannedECG.ShortAddress = -1;

                return true;
            }
            catch (Exception e)
            {
                scannedECG = null;
                JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseScannedUnit, line), e);
                return false;
            }
        }

        /// <summary>
        /// Parses a new scanned input device short address.
        /// </summary>
        /// <param name="line">Line to parse.</param>
        /// <param name="shortAddress">Short Address read</param>
        /// <param name="randomAddress">Random Address read</param>
        /// <returns>True if the line has been parsed successfully, and false if there has been an error.</returns>
        public bool ParseScannedInputDeviceSA(string line, out int shortAddress, out int randomAddress)
        {
            try
            {
                shortAddress = -1;
                randomAddress = -1;

                if (string.IsNullOrEmpty(line))
                    return false;

                string[] splittedLine = line.Split(':')[4].Split(';');
                int value;

                if (splittedLine.Count() < 2)
                    return false;

                // Every non-empty field is checked as hex before conversion, so the Convert calls
                // below fail only on values too large for Int32.
                foreach (string splitted_item in splittedLine)
                {
                    if (splitted_item != "" && !int.TryParse(splitted_item.ParseParameter(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
                    {
                        JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseScannedUnit, line), 0);
                        return false;
                    }
                }
                shortAddress = Convert.ToInt32(splittedLine[0].ParseParameter(), 16);
                randomAddress = Convert.ToInt32(splittedLine[1].ParseParameter(), 16);

                if (shortAddress == 255)
                    shortAddress = -1;

                return true;
            }
            catch (Exception e)
            {
                shortAddress = -1;
                randomAddress = -1;
                JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseScannedUnit, line), e);
                return false;
            }
        }

        /// <summary>
        /// Parses a new scanned device instance.
        /// </summary>
        /// <param name="line">Line to parse.</param>
        /// <param name="scannedInstance">Scanned instance</param>
        /// <returns>True if the line has been parsed successfully, and false if there has been an error.</returns>
        public bool ParseScannedInstance(string line, out DaliScannedInstance scannedInstance)
        {
            try
            {
                scannedInstance = new DaliScannedInstance();

                if (string.IsNullOrEmpty(line))
                    return false;

                string[] splittedLine = line.Split(':')[4].Split(';');
                int value;

                 if (splittedLine.Count() < 4)
                    return false;

                foreach (string splitted_item in splittedLine)
                {
                    if (splitted_item != "" && !int.TryParse(splitted_item.ParseParameter(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
                    {
                        JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseScannedUnit, line), 0);
                        return false;
                    }
                }
                scannedInstance.ShortAddress = Convert.ToInt32(splittedLine[0].ParseParameter(), 16);
                scannedInstance.InstanceNumber = Convert.ToInt32(splittedLine[1].ParseParameter(), 16);
                scannedInstance.Type= (DaliInstanceType)Convert.ToInt32(splittedLine[2].ParseParameter(), 16);
                scannedInstance.Resolution= Convert.ToInt32(splittedLine[3].ParseParameter(), 16);

                if (scannedInstance.ShortAddress == 255)
                    scannedInstance.ShortAddress = -1;
                // A resolution of 0 rejects the whole instance, even though its other fields were
                // read.
                if(scannedInstance.Resolution==0)
                {
                    JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseScannedUnit, line), 0);
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                scannedInstance = null;
                JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseScannedUnit, line), e);
                return false;
            }
        }

        #endregion

        internal bool IsWaitingInfo()
        {
            // Every mode except IDLE counts as busy, including wink and identify loops that run
            // until StopWink is called.
            return workMode != DaliCommMode.IDLE;
        }

        internal void InitializeFlags()
        {
            workMode = DaliCommMode.IDLE;
        }

        internal void StopScan()
        {
            // Stopping resets the mode at once without waiting for the gateway's answer, so later
            // scan lines are ignored.
            if (workMode == DaliCommMode.SCAN_ECG || workMode == DaliCommMode.SCAN_START_ECG)
            {
                _mComm.SendString("1DL:CMD:" + _port + ":" + CMD_STOP_SCAN_ECG, true);
                workMode = DaliCommMode.IDLE;
            }
            if (workMode == DaliCommMode.SCAN_INST || workMode == DaliCommMode.SCAN_START_INST)
            {
                _mComm.SendString("1DL:CMD:" + _port + ":" + CMD_STOP_SCAN_INST, true);
                workMode = DaliCommMode.IDLE;
            }
        }

        /// <summary>
        /// Commands with the '0' prefix go to the gateway's internal protocol; the mComm flags
        /// record what was enabled so DisableInternalTraffic can save and restore it.
        /// </summary>
        internal void EnableInternalTraffic(bool _commsEnabled, int _debugLevel)
        {
            string protocolPrefix = IntesisProtocols.GetProtocolPrefix(_internalProtocol);

            if(_commsEnabled)
                _mComm.SendString("0" + protocolPrefix + ":COMMS=1", true);
            if (_debugLevel > 0)
                _mComm.SendString("0" + protocolPrefix + ":DEBUG=" + _debugLevel, true);

            _mComm.internalDebugLevel = _debugLevel;
            _mComm.internalCommsEnabled = _commsEnabled;
        }

        /// <summary>
        /// The previous settings go back through the out parameters so the caller can pass them to
        /// EnableInternalTraffic later; the mComm flags are not cleared here.
        /// </summary>
        internal void DisableInternalTraffic(out bool _commsEnabled, out int _debugLevel)
        {
            // Store the current internal settings temporarily
            _commsEnabled = _mComm.internalCommsEnabled;
            _debugLevel = _mComm.internalDebugLevel;

            string protocolPrefix = IntesisProtocols.GetProtocolPrefix(_internalProtocol);

            // Issue the commands to disable the debug
            if (_mComm.internalCommsEnabled)
                _mComm.SendString("0" + protocolPrefix + ":COMMS=0", true);
            if (_mComm.internalDebugLevel > 0)
                _mComm.SendString("0" + protocolPrefix + ":DEBUG=0", true);
        }

        #region Get instances from SA

        internal bool GetInstancesOnSA(int sa, out string errorMessage)
        {
            errorMessage = "";

            if (!_mComm.Connected)
            {
                errorMessage = "Not Connected";
                return false;
            }
            if (IsWaitingInfo())
            {
                errorMessage = "Unable to start to get instances. Ensure there is not another process running";
                return false;
            }

            // Short addresses run from 0 to 63; 255 stands for an unaddressed unit in the scan
            // answers.
            if (sa < 0 || sa > 63)
            {
                errorMessage = "Please, insert a valid Short Address (0..63)";
                return false;
            }

            // The mode is set before the send so the acknowledgement cannot arrive while the
            // object still looks IDLE.
            workMode = DaliCommMode.GET_INST_START;

            _mComm.SendString("1DL:CMD:" + _port + ":" + CMD_GETINST + ":SA[" + (sa).ToString("X") + "];", true);

            return true;
        }

        #endregion
        #endregion
    }
}
