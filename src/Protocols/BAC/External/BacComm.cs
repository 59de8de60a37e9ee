/*
 * Runs a line-based command dialog with a BACnet gateway over a shared comm object. Public methods
 * send prefixed CMD strings and raise a "starting" flag. DataReceived, once subscribed by
 * InitializeComms, reads each reply line and turns those flags into running states or events. IP
 * and MSTP scans, listening, discovery, media query and property reads keep separate flags, which
 * callers poll through IsScanning and IsWaitingInfo. AskMedia and AskProperty block their caller
 * in 100 ms sleeps until the handler clears their flag or time runs out, and a background thread
 * repeats STARTLISTENING while listening.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using QuameTix.JalvirixUtils;
using QuameTix.Properties;

namespace QuameTix.Protocols.BAC.External
{
    /// <summary>
    /// The constructor only stores the comm object and prefix. Replies are processed only after
    /// InitializeComms has attached the handlers.
    /// </summary>
    public class BacComm
    {
        #region Private attributes

        /// <summary>
        /// Resend period of the listening thread: (30+10)*1000 = 40000 ms, so STARTLISTENING is
        /// repeated every 40 seconds.
        /// </summary>
        private const int MILISECONDS_LISTENINGMODE = (30+10) * 1000;
        /// <summary>
        /// Total wait for an AskProperty reply in milliseconds. Polled in 100 ms steps, that allows
        /// at most 10000/100 = 100 sleeps.
        /// </summary>
        private const int TOUT_ASKPROPERTY = 10000;

        /// <summary>
        /// Source of frames and connection-loss events, and the target of every command this class
        /// sends.
        /// </summary>
        private JalvirixComm.V6CommObject _mComm;
        /// <summary>
        /// Replaced with a new empty list each time a listening start is acknowledged, and passed
        /// to DiscoverFinished as the sender.
        /// </summary>
        private List<BACnetScannedDevice> _scannedDevs;
        /// <summary>
        /// Set from the gateway's MEDIA reply by AskMedia, and chooses which parameter set
        /// StartScan sends.
        /// </summary>
        private BacnetExplorerMode _mode;
        /// <summary>
        /// Each "starting" flag is raised when its command is sent and cleared by the next matching
        /// CMD:OK or CMD:ERR. Each "is" flag marks the running phase until its END line or a flag
        /// reset.
        /// </summary>
        private bool _isScanning;
        private bool _startingScan;
        private bool _isScanningMSTP;
        private bool _startingScanMSTP;
        private bool _isListening;
        private bool _startingListening;
        private bool _isDiscovering;
        private bool _startingDiscover;
        /// <summary>
        /// True while AskMedia waits, and cleared by a CMD:MEDIA line or any CMD:ERR line.
        /// </summary>
        private bool _askMedia;
        /// <summary>
        /// True while AskProperty waits, and cleared by a DISCOVER END line or any line containing
        /// CMD:ERR.
        /// </summary>
        private bool askingProperty;
        /// <summary>
        /// These three fields are the key of the pending property request, and a reply line must
        /// match all of them to be taken as the answer.
        /// </summary>
        private BacProperty propertyParam;
        private int propertyInstance;
        private int propertyObjID;
        /// <summary>
        /// Answer of the pending AskProperty. It stays empty until a matching line arrives, and
        /// once it is set, later DEVINST lines are not tested.
        /// </summary>
        private string propertyValue;
        /// <summary>
        /// Used only to derive a prefix for the internal traffic commands when the caller passes
        /// none.
        /// </summary>
        private Internal_Protocol _internalProtocol;
        /// <summary>
        /// Starts every command sent, and is part of the OK and ERR replies the handler matches.
        /// </summary>
        private readonly string _prefix;
        /// <summary>
        /// Read by the listening thread after each sleep; true makes it exit without sending.
        /// </summary>
        private bool _stopTimer;

        #endregion



        #region Events

        /// <summary>
        /// Events are raised on the thread that delivers comm messages, and the reply line, device,
        /// object or list travels as the sender.
        /// </summary>
        public event EventHandler ScanFailed;
        public event EventHandler ScannedDevice;
        public event EventHandler DiscoverFinished;
        public event EventHandler DiscoverFailed;
        public event EventHandler<MyEventArgs> DiscoveredObject;

        #endregion

        #region Public properties

        /// <summary>
        /// These two properties record the address and network number of the most recent discover
        /// or property request.
        /// </summary>
        public string DiscoveringMAC { get; set; }
        public int DiscoveringNetNumber { get; set; }

        /// <summary>
        /// True only when a comm object is set and reports itself connected.
        /// </summary>
        public bool GetConnection
        {
            get
            {
                return _mComm != null && _mComm.Connected;
            }
        }
        #endregion

        #region Common methods

        public BacComm(JalvirixComm.V6CommObject mComm, string prefix)
        {
            _mComm = mComm;
            _prefix = prefix;
        }

        /// <summary>
        /// Moves both handlers from the old comm object to the new one. Removing before adding
        /// means passing the same object again still leaves one handler of each kind, so each frame
        /// is parsed once.
        /// </summary>
        internal void InitializeComms(JalvirixComm.V6CommObject mComm)
        {
            if (_mComm != null)
            {
                _mComm.NewCommMessage -= DataReceived;
                _mComm.ConnectionLoss -= CommLossConnection;
            }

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
        /// Re-attaches to the current comm object. Removing first keeps repeated calls from
        /// stacking duplicate handlers.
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
        /// Detaches both handlers so later frames are not parsed. All flags keep their current
        /// values.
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
        /// Handles every frame from the gateway. One frame may carry several CR+LF separated lines,
        /// and each line is tested against every active dialog in turn. One line can therefore
        /// advance several states, except that a CMD:OK or CMD:ERR taken by a pending IP scan start
        /// is not also applied to a pending MSTP scan start.
        /// </summary>
        private void DataReceived(object s, EventArgs e)
        {
            // Split string in lines endings with CR+LF. Each line is treated  
            foreach (string line in Regex.Split(s.ToString(), "\r\n"))
            {
                // The try sits inside the loop, so an exception on one line is logged and the rest
                // of the frame is still processed.
                try
                {
                    // Without this mark, a single OK would start both the IP and the MSTP scan
                    // when both are pending.
                    bool ipStartReply = false;
                    // scan has been started
                    if (_startingScan && line.Contains(_prefix + ":CMD:OK"))
                    {
                        _isScanning = true;
                        _startingScan = false;
                        ipStartReply = true;
                    }
                    else if (_startingScan && line.Contains(_prefix + ":CMD:ERR"))
                    {
                        _startingScan = false;
                        ipStartReply = true;
                        _isScanning = false;
                        ScanFailed(line, e);
                    }

                    // Device lines are only taken while listening, so a DEVINST line that arrives
                    // before the listening OK is dropped.
                    BACnetScannedDevice device;
                    // analize line con DEVINST
                    if (_isListening && line.Contains(@"CMD:BUSSCAN:DEVINST") && ParseScannedDevice(line, BacnetExplorerMode.IP, out device))
                    {
                        ScannedDevice(device, e);
                    }

                    BACnetScannedDevice deviceMSTP;
                    if (_isListening && line.Contains(@"CMD:MSTPBUSSCAN:DEVINST") && ParseScannedDevice(line, BacnetExplorerMode.MSTP, out deviceMSTP))
                    {
                        ScannedDevice(deviceMSTP, e);
                    }

                    // This END clears only the IP scan state; the MSTP scan waits for its own
                    // MSTPBUSSCAN END line.
                    if (_isScanning && line.Contains("CMD:BUSSCAN:END"))
                    {
                        _isScanning = false;
                        _startingScan = false;
                    }

                    // MSTP scan control

                    if (_startingScanMSTP && !ipStartReply && line.Contains(_prefix + ":CMD:OK"))
                    {
                        _isScanningMSTP = true;
                        _startingScanMSTP = false;
                    }
                    else if (_startingScanMSTP && !ipStartReply && line.Contains(_prefix + ":CMD:ERR"))
                    {
                        _startingScanMSTP = false;
                        _isScanningMSTP = false;
                        ScanFailed(line, e);
                    }

                    if (_isScanningMSTP && line.Contains("CMD:MSTPBUSSCAN:END"))
                    {
                        _isScanningMSTP = false;
                        _startingScanMSTP = false;
                    }

                    // comenzando el listening
                    if (_startingListening && line.Contains(_prefix + ":CMD:OK"))
                    {
                        // This test ignores ipStartReply, so one OK line can complete a pending
                        // scan start and this listening start together.
                        _isListening = true;
                        _startingListening = false;
                        _scannedDevs = new List<BACnetScannedDevice>();

                        EnableListeningThread();
                    }

                    // Each DEVINST line is tested against the pending request until one matches. A
                    // non-matching line, or a match whose value is empty, leaves propertyValue
                    // empty, so the next line is tested as well.
                    if (askingProperty && propertyValue == "" && line.Contains(@"CMD:DISCOVER:DEVINST"))
                    {
                        propertyValue = "";
                        string value;
                        if (GetPropertyValue(line, propertyParam, propertyInstance, propertyObjID, out value))
                        {
                            propertyValue = value;
                        }
                        else
                        {
                            propertyValue = "";
                        }
                    }
                    else if (askingProperty && line.Contains(@"CMD:DISCOVER:END"))
                    {
                        askingProperty = false;
                    }
                    else if (askingProperty && line.Contains("CMD:ERR"))
                    {
                        askingProperty = false;
                    }

                    // start of discovering process
                    if (_startingDiscover && line.Contains(_prefix + ":CMD:OK"))
                    {
                        // The discover start uses the same OK and ERR lines as the other dialogs,
                        // so one reply can complete several pending starts.
                        _isDiscovering = true;
                        _startingDiscover = false;
                    }
                    else if (_startingDiscover && line.Contains(_prefix + ":CMD:ERR"))
                    {
                        _startingDiscover = false;
                        _isDiscovering = false;

                        DiscoverFailed(line, e);
                    }

                    if (_isDiscovering && line.Contains(@"CMD:DISCOVER:DEVINST"))
                    {
                        // While discovering, each DEVINST line is parsed as an object of the
                        // device. A line that fails to parse is logged by the parser and skipped.
                        int deviceIndex = 0;
                        BACNetClientObject bacObj;

                        if (ParseDiscoveredObject(line, out deviceIndex, out bacObj))
                        {
                            DiscoveredObject(bacObj, new MyEventArgs(deviceIndex));
                        }
                    }

                    if (_isDiscovering && line.Contains(@"CMD:DISCOVER:END"))
                    {
                        // This blocks the receiving thread for half a second before DiscoverFinished
                        // is raised. The flags are cleared after it, so that a caller waiting on
                        // IsWaitingInfo sees what the handler has locked.
                        Thread.Sleep(500);
                        DiscoverFinished(_scannedDevs, e);
                        _isDiscovering = false;
                        _startingDiscover = false;
                    }

                    // Periferico aceptando mediop de comunicación
                    if (_askMedia && line.Contains(@"CMD:MEDIA"))
                    {
                        // Any MEDIA line containing IP selects IP mode, and every other MEDIA line
                        // selects MSTP.
                        if (line.Contains(@"IP"))
                        {
                            _mode = BacnetExplorerMode.IP;
                        }
                        else
                        {
                            _mode = BacnetExplorerMode.MSTP;
                        }

                        _askMedia = false;
                    }
                    else if(_askMedia && line.Contains("CMD:ERR"))
                    {
                        // An error reply to the media query falls back to IP.
                        _mode = BacnetExplorerMode.IP;
                        _askMedia = false;
                    }
                }
                catch (Exception ex)
                {
                    JalvirixLog.WriteError(ex);
                }
            }
        }

        /// <summary>
        /// True while either the IP or the MSTP scan is starting or running.
        /// </summary>
        internal bool IsScanning()
        {
            if (_isScanning || _startingScan || _isScanningMSTP || _startingScanMSTP)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// On connection loss the comm object is told to disconnect. The scan, discover and
        /// listening flags are not changed here.
        /// </summary>
        private void CommLossConnection(object sender, EventArgs e)
        {
            if (_mComm != null)
            {
                _mComm.Disconnect();
            }
        }

        #endregion

        #region Scanning methods

        /// <summary>
        /// Returns false without sending when not connected. A scan already in progress is stopped
        /// first, which also clears the discover flags. True means only that the commands were
        /// sent; the outcome arrives later as CMD:OK or ScanFailed.
        /// </summary>
        public bool StartScan(BACNetExplorerConfig config)
        {
            if (_mComm == null || !_mComm.Connected)
            {
                return false;
            }

            if (IsScanning())
            {
                StopScan();
            }

            switch(_mode)
            {
                case BacnetExplorerMode.IP:
                    // Example: IP instances 0 to 100, step 1, 3 iterations and timeout 500 send
                    // "<prefix>:CMD:BUSSCAN,0,100,1,3,500".
                    _mComm.SendString(_prefix + @":CMD:BUSSCAN," + config.IpStartInstance 
                        + "," + config.IpEndInstance + "," + config.IpStep + "," 
                        + config.Iterations + "," + config.IpTout, true);

                    _startingScan = true;

                    // The optional MSTP slave scan is sent right after BUSSCAN. Its OK or ERR is
                    // matched on the reply line after the BUSSCAN one.
                    if (config.IpScanMSTPSlaves)
                    {
                        _mComm.SendString(_prefix + @":CMD:MSTPBUSSCAN," + config.IpSlavesStartMAC
                            + "," + config.IpSlavesEndMAC + "," + config.IpMSTPnetNumber + "," + config.IpSlavesTout, true);

                        _startingScanMSTP = true;
                    }
                    break;
                case BacnetExplorerMode.MSTP:
                    _mComm.SendString(_prefix + @":CMD:BUSSCAN," + config.MstpStartInstance + "," 
                        + config.MstpEndInstance + "," + config.MstpStep + "," 
                        + config.Iterations + "," + config.MstpTout, true);

                    _startingScan = true;

                    if (config.MstpEnableSlaves)
                    {
                        // In MSTP mode the network number field of MSTPBUSSCAN is sent as the
                        // literal 0.
                        _mComm.SendString(_prefix + @":CMD:MSTPBUSSCAN," + config.MstpSlavesStartMAC
                            + "," + config.MstpSlavesEndMAC + ",0," + config.MstpSlavesTout, true);

                        _startingScanMSTP = true;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// A stop command goes out only for a scan already acknowledged. InitializeFlags then
        /// clears all scan and discover flags, so a late OK for an unacknowledged start is ignored
        /// and any discovery in progress is abandoned.
        /// </summary>
        internal void StopScan()
        {
            if (_isScanning)
            {
                _mComm.SendString(_prefix + @":CMD:STOPBUSSCAN", true);
            }

            if (_isScanningMSTP)
            {
                _mComm.SendString(_prefix + @":CMD:STOPMSTPBUSSCAN", true);
            }
             
            InitializeFlags();
        }

        /// <summary>
        /// Returns true once STARTLISTENING is sent. Listening becomes active only when
        /// DataReceived sees the gateway's CMD:OK.
        /// </summary>
        public bool StartListening()
        {
            if (_mComm == null || !_mComm.Connected)
            {
                return false;
            }

            _mComm.SendString(_prefix + @":CMD:STARTLISTENING", true);
            _startingListening = true;

            return true;
        }

        /// <summary>
        /// Blocks for up to 20 × 100 ms = 2 seconds. Without a MEDIA or ERR reply, scanMode
        /// receives the mode stored earlier and the method still returns true. It returns false
        /// only when not connected, with scanMode set to IP.
        /// </summary>
        public bool AskMedia(out BacnetExplorerMode scanMode)
        {
            scanMode = BacnetExplorerMode.IP;

            if (_mComm == null || !_mComm.Connected)
            {
                return false;
            }

            _askMedia = true;
            _mComm.SendString(_prefix + ":CMD:MEDIA?", true);

            for (int i = 0; _askMedia && i < 20; i++)
            {
                Thread.Sleep(100);
            }

            scanMode = _mode;
            return true;
        }

        /// <summary>
        /// Clears listening at once without waiting for a reply. The resend thread notices the stop
        /// flag after its current sleep, so it may exit up to 40 s later, but it sends nothing
        /// more.
        /// </summary>
        internal void StopListening()
        {
            _mComm.SendString(_prefix + @":CMD:STOPLISTENING", true);
            _isListening = false;

            DisableListeningThread();
        }

        #endregion

        #region Discovering methods

        /// <summary>
        /// Sends DISCOVER in mode D. Objects then arrive through DiscoveredObject events, and
        /// DiscoverFinished marks the end. Example: instance 1200, MAC "10" and net 5 send
        /// "&lt;prefix&gt;:CMD:DISCOVER,D,1200,10,5".
        /// </summary>
        public bool StartDiscoverDevice(int devInstance, string macAddress, int netNumber)
        {
            if (_mComm == null || !_mComm.Connected)
            {
                return false;
            }

            DiscoveringMAC = macAddress;
            DiscoveringNetNumber = netNumber;

            _mComm.SendString(_prefix + @":CMD:DISCOVER,D," + devInstance + "," + macAddress + "," + netNumber, true);
            _startingDiscover = true;

            return true;
        }

        public void SetInternalProtocol(Internal_Protocol protocol)
        {
            _internalProtocol = protocol;
        }

        #endregion

        #region Parse methods

        /// <summary>
        /// Needs at least seven colon-separated fields, with fields 3 and 5 numeric after
        /// ParseParameter. Field 3 is the instance, 4 the MAC, 5 the network number and 6 the
        /// vendor. On failure it logs and returns false with a null device.
        /// </summary>
        public bool ParseScannedDevice(string line, BacnetExplorerMode mode, out BACnetScannedDevice scannedDevice)
        {
            try
            {
                if (!ValidateLine(line, 7, new[] { 3, 5 }))
                {
                    JalvirixLog.WriteError(Resources.error_parsingLine + line, 0);
                    scannedDevice = null;
                    return false;
                }

                var s = line.Split(':');
                scannedDevice = new BACnetScannedDevice();
                scannedDevice.DevInstance = Convert.ToInt32(TypeUtils.ParseParameter(s[3]));
                scannedDevice.MacAddress = TypeUtils.ParseParameter(s[4]);
                scannedDevice.NetNumber = Convert.ToInt32(TypeUtils.ParseParameter(s[5]));
                scannedDevice.Vendor = TypeUtils.ParseParameter(s[6]);
                scannedDevice.Name = "";
                scannedDevice.Enabled = true;
                // New devices start enabled, unnamed and with no objects. The recorded mode is the
                // bus named in the DEVINST line, not _mode.
                scannedDevice.objects = new List<BACNetClientObject>(); // empty
                scannedDevice.ExplorerMode = mode;
                scannedDevice.AssignIndex = -1;

                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(Resources.error_parsingLine + line, ex);
                scannedDevice = null;
                return false;
            }
        }

        /// <summary>
        /// Field 3 is the decimal device index and field 4 the object id in hexadecimal; for
        /// example, "1F" gives 31. Instance and type are then derived from that id. Any failure
        /// returns false with index 0 and a null object.
        /// </summary>
        public bool ParseDiscoveredObject(string line, out int devIndex, out BACNetClientObject obj)
        {
            try
            {
                if (!ValidateLine(line, 5, new[] { 3 }, new[] { 4 }))
                {
                    devIndex = 0;
                    obj = null;
                    JalvirixLog.WriteError(Resources.error_parsingLine + line, 0);
                    return false;
                }

                var lineParts = line.Split(':');
                obj = new BACNetClientObject();

                devIndex = Convert.ToInt32(TypeUtils.ParseParameter(lineParts[3]));
                obj.ObjectId = Convert.ToInt32(TypeUtils.ParseParameter(lineParts[4]), 16);
                obj.BacInstance = JalvirixBACnet.GetDeviceInstanceFromObjectID(obj.ObjectId);
                obj.Type = JalvirixBACnet.GetBACnetTypeFromObjectID(obj.ObjectId);
                obj.Description = "";
                obj.Enabled = true;
                obj.DeviceIndex = devIndex;

                return true;
            }
            catch (Exception ex)
            {
                devIndex = 0;
                obj = null;
                JalvirixLog.WriteError(Resources.error_parsingLine + line, ex);
                return false;
            }
        }
        #endregion

        /// <summary>
        /// True from StartDiscoverDevice until DiscoverFailed, the DISCOVER END line, StopDiscover
        /// or InitializeFlags clears the flags.
        /// </summary>
        internal bool IsWaitingInfo()
        {
            if (_isDiscovering || _startingDiscover)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Clears only the scan and discover flags. Listening, media and property state keep their
        /// values.
        /// </summary>
        internal void InitializeFlags()
        {
            _isDiscovering = false;
            _startingDiscover = false;

            _isScanning = false;
            _startingScan = false;
            _isScanningMSTP = false;
            _startingScanMSTP = false;
        }

        /// <summary>
        /// With no prefix given, the prefix comes from the internal protocol. Example: prefix "X",
        /// comms on and level 2 send "0X:COMMS=1" and "0X:DEBUG=2". The settings are stored on the
        /// comm object even when nothing is sent, so DisableInternalTraffic knows what to turn off.
        /// </summary>
        internal void EnableInternalTraffic(bool _commsEnabled, int _debugLevel, string prefix = "")
        {
            string pref;

            if(prefix == "")
            {
                pref = IntesisProtocols.GetProtocolPrefix(_internalProtocol);
            }
            else
            {
                pref = prefix;
            }

            if (_commsEnabled)
            {
                _mComm.SendString("0" + pref + ":COMMS=1", true);
            }

            if (_debugLevel > 0)
            {
                _mComm.SendString("0" + pref + ":DEBUG=" + _debugLevel, true);
            }

            _mComm.internalDebugLevel = _debugLevel;
            _mComm.internalCommsEnabled = _commsEnabled;
        }

        /// <summary>
        /// Returns the stored settings through the out parameters so a caller can restore them
        /// later with EnableInternalTraffic. Only the settings that were on get a COMMS=0 or
        /// DEBUG=0 command, and the stored values themselves are left unchanged.
        /// </summary>
        internal void DisableInternalTraffic(out bool _commsEnabled, out int _debugLevel, string prefix = "")
        {
            _commsEnabled = _mComm.internalCommsEnabled;
            _debugLevel = _mComm.internalDebugLevel;
            string pref;

            if (prefix == "")
            {
                pref = IntesisProtocols.GetProtocolPrefix(_internalProtocol);
            }
            else
            {
                pref = prefix;
            }

            if (_mComm.internalCommsEnabled)
            {
                _mComm.SendString("0" + pref + ":COMMS=0", true);
            }

            if (_mComm.internalDebugLevel > 0)
            {
                _mComm.SendString("0" + pref + ":DEBUG=0", true);
            }
        }

        /*  Puede ocurrir que se pierda alguna trama siendo aceptada inesperadamente por BacnetExplorer.
            Al no mantenerse la conexión ciertas tramas pueden llegar por TCP por un lado y ser aceptadas
            sin intención por otro diálogo. Para evitar esto se cambiará la estructura de ask, pasando a modo 
            síncrono. Es decir, el diálogo genera la pregunta y hasta que no obtiene una respuesta no continua.
         */

        internal bool AskProperty(int devInstance, string address, int netNumber, int objectID, BacProperty propertyID, out string value)
        {
            // The request key is stored before sending so that DataReceived can match the reply,
            // and the call blocks for up to TOUT_ASKPROPERTY.
            value = "";
            propertyValue = "";
            propertyInstance = devInstance;
            propertyObjID = objectID;
            propertyParam = propertyID;
            DiscoveringMAC = address;
            DiscoveringNetNumber = netNumber;

            // The object id is sent in hexadecimal and the property as its enum number. For
            // example, object id 31 and property 77 end in ",1F,77".
            var sendString = _prefix + @":CMD:DISCOVER,O," + devInstance + "," + address + "," + netNumber + "," +
                            objectID.ToString("X") + "," + (int)propertyID;
            // The flag is raised before sending so that a reply arriving immediately is not
            // missed.
            askingProperty = true;
            _mComm.SendString(sendString, true);
            int flag=0;
            int delay=100;
            // Polls every 100 ms for at most 100 rounds, and the loop ends early once END or an
            // ERR line clears askingProperty.
            for (; askingProperty && flag < TOUT_ASKPROPERTY/delay; flag++)
            {
                Thread.Sleep(delay);
            }

            // A timeout logs an error and gives an empty value; otherwise the value is whatever
            // matched, which is empty if no line matched before END. True is returned in both
            // cases, so callers must test the value.
            if (flag >= TOUT_ASKPROPERTY/delay)
            {
                JalvirixLog.WriteError(string.Format("Unable to retrieve object name. DevInstance={0}, Address={1}", devInstance, address), 0);
                value = "";
            }
            else
            {
                value = propertyValue;
            }
            return true;
        }

        /// <summary>
        /// Accepts the line only when the device instance (field 3), the hex object id (field 4)
        /// and the property number (field 5) all equal the request, and field 6 is then the value.
        /// A mismatch returns false without logging, while a malformed line is logged.
        /// </summary>
        public bool GetPropertyValue(string line, BacProperty propertyID, int propertyInstance, int propertyObjID, out string value)
        {
            value = "";

            try
            {
                if (!ValidateLine(line, 7, new[] { 3, 5 }, new[] {4}))
                {
                    JalvirixLog.WriteError(Resources.error_parsingLine + line, 0);
                    return false;
                }

                var s = line.Split(':');

                #region Matching decisions

                var objectid = TypeUtils.ParseParameter(s[4]);
                if (propertyInstance != Convert.ToInt32(TypeUtils.ParseParameter(s[3])))
                {
                    return false;
                }
                if (propertyObjID != Convert.ToInt32(objectid, 16))
                {
                    return false;
                }
                if ((int)propertyID != Convert.ToInt32(TypeUtils.ParseParameter(s[5])))
                {
                    return false;
                }

                #endregion

                value = TypeUtils.ParseParameter(s[6]);
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(Resources.error_parsingLine + line, ex);
                return false;
            }
        }

        /// <summary>
        /// Returns false for a null or empty line or for fewer than totalLenght fields. Each index
        /// in intParams must parse as an integer after ParseParameter. Fields beyond the minimum
        /// count are not examined.
        /// </summary>
        private bool ValidateLine(string line, int totalLenght, int[] intParams = null, int[] hexParams = null)
        {
            if (string.IsNullOrEmpty(line))
            {
                return false;
            }

            int aux;
            var s = line.Split(':');
            if (s.Length < totalLenght) // At least c0 and sequences
            {
                return false;
            }

            if (intParams != null)
            {
                foreach(int i in intParams)
                {
                    if (!Int32.TryParse(TypeUtils.ParseParameter(s[i]), out aux))
                    {
                        return false;
                    }
                }
            }

            if (hexParams != null)
            {
                foreach (int i in hexParams)
                {
                    if (!Int32.TryParse(TypeUtils.ParseParameter(s[4]), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out aux))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The thread is neither kept nor joined. It ends only when it sees _stopTimer after a
        /// sleep, or when the comm object is missing or disconnected.
        /// </summary>
        private void EnableListeningThread()
        {
            _stopTimer = false;
            var t = new Thread(ListeningThread);
            t.Start();
        }

        private void DisableListeningThread()
        {
            _stopTimer = true;
        }

        // Thread sending STARTLISTENING messages. As serial communications can loose frames, must repeat message.
        private void ListeningThread()
        {
            // The sleep comes first, so the first resend is 40 s after listening starts. The stop
            // flag is checked again afterwards so that a stop during the sleep sends nothing.
            while (!_stopTimer)
            {
                Thread.Sleep(MILISECONDS_LISTENINGMODE);
                if (!_stopTimer)
                {
                    if (_mComm != null)
                    {
                        // A lost connection ends the thread for good, and resends resume only
                        // after a new listening start is acknowledged.
                        if (!_mComm.Connected)
                        {
                            return;
                        }
                        _mComm.SendString(_prefix + ":CMD:STARTLISTENING", true);
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Only the running flag is cleared and no stop command is sent, so a pending
        /// _startingDiscover can still accept a later OK.
        /// </summary>
        internal void StopDiscover()
        {
            _isDiscovering = false;
        }
    }
}
