/*
 * Shows a modal window that lists BACnet devices reported by a scan through a BacComm wrapper,
 * lets the user discover each device's objects and pick what to import, and exposes the result
 * through its getters after it closes with OK. Load subscribes to the wrapper's events, turns
 * internal traffic off and starts listening and scanning. ScannedDevice events append device rows,
 * and a Discover cell or the massive-discover thread calls PerformDiscover. DiscoveredObject
 * events then collect objects, and DiscoverFinished starts a thread that reads object names. Save
 * validates for the chosen import mode (add, replace or assign), builds the device and object
 * lists or edits the caller's devices, then tears everything down in order. Grid row indexes and
 * _scannedDevices indexes are used interchangeably, and worker threads reach the controls through
 * the Invoke-based helpers and three mutexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using QuameTix;
using JalvirixComm;
using QuameTix.JalvirixUtils;
using QuameTix.Protocols.BAC.Internal;

namespace QuameTix.Protocols.BAC.External
{
    public partial class frmDiscoverBacnet : MetroFramework.Forms.MetroForm
    {
        #region Control Constants

        /// <summary>
        /// COL_OBJ_CHECK: Constant index for Column of AutoDiscover bacnet objects
        /// </summary>
        private const int COL_OBJ_CHECK = 0;

        /// <summary>
        /// COL_DEV_ASSIGN: Constant index for assign column of listdevices
        /// </summary>
        private const int COL_DEV_ASSIGN = 5;

        /// <summary>
        /// COL_DEV_DISCOVER: Constant index for discover cell of listdevices
        /// </summary>
        private const int COL_DEV_DISCOVER = 6;
        
        /// <summary>
        /// COL_DEV_OBJCOUNT: Constant index for objects count cell of listdevices
        /// </summary>
        private const int COL_DEV_OBJCOUNT = 7;

        /// <summary>
        /// MAX_DEVICES: Constant of predefined maximum discoverable devices
        /// </summary>
        private const int MAX_DEVICES = 256;

        /// <summary>
        /// MAX_OBJECTS: Constant of predefined maximum discoverable objects
        /// </summary>
        private const int MAX_OBJECTS = 5000;

        #endregion

        #region Private fields

        /// <summary>
        /// formModified: True if user adds or removes new bacnet objects manually
        /// </summary>
        private bool formModified;

        /// <summary>
        /// _isRouter: Flag for ModBac mode (router / slave / coordinator)
        /// </summary>
        private bool _isRouter;

        /// <summary>
        /// _explorerConfig: Object with configuration for explore devices
        /// </summary>
        private BACNetExplorerConfig _explorerConfig;

        /// <summary>
        /// Written only by UpdateImportModeFlags. InitializeComponent checks rb_saveReplace before
        /// it attaches the CheckedChanged handlers, so this keeps the enum's default value until a
        /// radio button changes.
        /// </summary>
        private BacnetDiscoverImportMode _importMode;

        /// <summary>
        /// _bacComm: Bacnet wrapper for V6CommObject of bacnet
        /// </summary>
        private BacComm _bacComm;

        /// <summary>
        /// Devices reported by ScannedDevice, in the same order their rows were appended to
        /// dgv_bacDevices. Each row index is used directly as an index into this list, and each
        /// device carries its own discovered objects list.
        /// </summary>
        private List<BACnetScannedDevice> _scannedDevices;

        /// <summary>
        /// Replaced by a new list on every save. It is filled only in Add and Replace modes, so
        /// after an Assign save it stays empty.
        /// </summary>
        private List<BACnetDevice> _devices;

        /// <summary>
        /// The caller's list, held by reference. Assign mode writes into its elements, Add mode
        /// offsets new device indexes by its count, and the assign validation checks indexes
        /// against it.
        /// </summary>
        private List<BACnetDevice> _userDevices;

        /// <summary>
        /// Objects of the checked, unassigned devices that have a supported type and are enabled,
        /// each with DeviceIndex pointing at its device's final index. Rebuilt on every save.
        /// </summary>
        private List<BACNetClientObject> _bacObjects;

        /// <summary>
        /// Row of the device whose discovery PerformDiscover started last. DiscoverFinished reads
        /// it to know which device's object names and count to update.
        /// </summary>
        private int _currentSelectedIndex;

        /// <summary>
        /// Set by CreateDevicesObjectsCollection: true after an Add or Replace save, false after an
        /// Assign save.
        /// </summary>
        private bool _needInitializeSignals;

        /// <summary>
        /// Checked by the name-reading loop before each object and by UpdateDeviceObjectName before
        /// it writes to the table. It is set by StopDiscover and Cancel, and cleared again when a
        /// name phase ends and before a single discover starts.
        /// </summary>
        private bool _forceStop;

        /// <summary>
        /// Makes PerformMassiveDiscover leave its loop at the next checked device, once the wrapper
        /// is idle and the previous name phase has finished.
        /// </summary>
        private bool _forceMassiveStop;

        // The discovery of the checked devices and the reading of a device's object names run on
        // these threads, which call into the window.
        private Thread _massiveDiscoverThread;

        /// <summary>
        /// Created anew by each DiscoverFinished. Only the latest one is kept, so
        /// WaitDiscoverThreads joins only that thread.
        /// </summary>
        private Thread _objectNamesThread;

        /// <summary>
        /// True when a discover starts from a row's Discover cell and false during massive
        /// discovery. UpdateDeviceObjectName writes names into dgv_bacObjects only when it is true.
        /// </summary>
        private bool _needUpdateTable;

        /// <summary>
        /// Tracks whether StartListening has run without a matching StopListening. b_scan_Click,
        /// save and cancel use it to decide whether to stop.
        /// </summary>
        private bool _isListening;

        /// <summary>
        /// False from DiscoverFinished until UpdateDeviceObjectsNames ends. PerformMassiveDiscover
        /// polls it so the next device's discovery never overlaps the previous device's name reads.
        /// </summary>
        private bool _canDiscoverNext = true;

        private bool _isFirstTableRow;

        /// <summary>
        /// True while AddItemInListbox appends a row, so the SelectionChanged raised by that append
        /// clears the selection instead of loading a device.
        /// </summary>
        private bool _isAutomaticRowUpdate;

        private bool _updatingObjects;

        /// <summary>
        /// Both values are filled by DisableInternalTraffic when the window loads and handed back
        /// to EnableInternalTraffic on save or cancel, restoring the earlier traffic state and
        /// debug level.
        /// </summary>
        private bool _commsEnabled;

        private int _debugLevel;
        
        /// <summary>
        /// Serialises UpdateDeviceName and the whole object-name loop of UpdateDeviceObjectsNames.
        /// Being a Mutex, it is owned per thread and may be re-entered by the thread that holds it.
        /// </summary>
        private readonly Mutex _mutex = new Mutex();

        /// <summary>
        /// Held around each single object-name request and the write-back of that object.
        /// </summary>
        private readonly Mutex _mutexObj = new Mutex();

        /// <summary>
        /// Makes the duplicate check and the add in ScannedDevice one step, so two reports of the
        /// same device cannot both be added.
        /// </summary>
        private readonly Mutex _mutexReceive = new Mutex();

        /// <summary>
        /// Snapshot of the selected object cells, taken at mouse down only when every selected cell
        /// lies in the check column. The next dirty-state change consumes it and then clears it.
        /// </summary>
        private DataGridViewSelectedCellCollection selected;

        /// <summary>
        /// Same snapshot as selected, but for the device grid. It is consumed by
        /// dgv_bacDevices_CurrentCellDirtyStateChanged.
        /// </summary>
        private DataGridViewSelectedCellCollection selectedDevs;

        #endregion

        #region Getters

        /// <summary>
        /// NeedInitializeSignals: True if we need to initialize mapping signals after discover
        /// </summary>
        public bool NeedInitializeSignals {
            get { return _needInitializeSignals; }
        }

        /// <summary>
        /// DiscoverDevices: Returns list of discoverd devices
        /// </summary>
        public List<BACnetDevice> DiscoveredDevices {
            // Returns whatever list the last save built, so a caller reads it after the window
            // closes with OK.
            get { return _devices; }
        }
        
        /// <summary>
        /// UserDevices: Returns list of current user devices
        /// </summary>
        public List<BACnetDevice> UserDevices {
            // The same list that was passed to the constructor; after an Assign save its elements
            // hold the assigned addresses.
            get { return _userDevices; }
        }

        /// <summary>
        /// DiscoverObjects: Returns list of discovered objects
        /// </summary>
        public List<BACNetClientObject> DiscoveredObjects {
            get { return _bacObjects; }
        }

        /// <summary>
        /// ImportMode: Returns selected import mode
        /// </summary>
        public BacnetDiscoverImportMode ImportMode
        {
            get { return _importMode; }
        }

        #endregion --> Getters

        #region UI Delegates

        /// <summary>
        /// Each helper below checks InvokeRequired and, if needed, re-invokes itself on the
        /// window's thread through one of these delegate types, then does the work there.
        /// </summary>
        private delegate void AddItemInListboxCallback(DataGridView dgv, DataGridViewRow row);

        private delegate void AddRowInDataGridViewCallback(DataGridView dgv, DataGridViewRow dgvRow);

        private delegate void ClearDataGridViewRowsCallback(DataGridView dgv);

        private delegate void ClearListBoxCallback(CheckedListBox clb);

        private delegate void ClearRowsInDatagridviewCallback(DataGridView dgv);

        private delegate void SetControlPropertiesCallback(Control ctrl, bool enabled, bool visible);

        private delegate void SetProgressBarModeCallback(MetroFramework.Controls.MetroProgressBar pb, int max, ProgressBarStyle style);

        private delegate void SetProgressBarValueCallback(MetroFramework.Controls.MetroProgressBar pb, int value);

        private delegate void SetTextInLabelCallback(Control ctrl, string text);

        /// <summary>
        /// SetProgressBarValue: Update content of progress bar in safe thread
        /// </summary>
        /// <param name="pb">Progress bar object to update</param>
        /// <param name="value">Value of progress bar</param>
        private void SetProgressBarValue(MetroFramework.Controls.MetroProgressBar pb, int value)
        {
            // Errors, including a zero Maximum in the percentage division, are logged rather than
            // thrown to the worker thread that called this.
            try
            {
                if (pb.InvokeRequired)
                {
                    SetProgressBarValueCallback d = new SetProgressBarValueCallback(SetProgressBarValue);
                    Invoke(d, new object[] { pb, value });
                }
                else
                {
                    l_scanInfo.Text = "Scanning...";
                    pb.Value = value;
                    // The percentage uses integer division and always reads pb_scan's maximum. For
                    // example, value 37 with Maximum 150 gives 3700 / 150 = 24, shown as "24 %".
                    l_percentScan.Text = ((value * 100) / pb_scan.Maximum).ToString() + " %";
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                JalvirixLog.WriteError("Unable to update progress bar in", 0);
            }

        }

        /// <summary>
        /// SetProgressBarMode: Update progress bar to determinated or indeterminated
        /// </summary>
        /// <param name="pb">Progress bar object to update</param>
        /// <param name="max">Maximum value of progress bar</param>
        /// <param name="style">Style of progress bar (Determinated / indeterminated)</param>
        private void SetProgressBarMode(MetroFramework.Controls.MetroProgressBar pb, int max, ProgressBarStyle style)
        {
            if (pb != null)
            {
                if (pb.InvokeRequired)
                {
                    SetProgressBarModeCallback d = new SetProgressBarModeCallback(SetProgressBarMode);
                    Invoke(d, new object[] { pb, max, style });
                }
                else
                {
                    // Always applies to pb_scan, whatever bar was passed. The value is reset to 0
                    // so a new phase starts from an empty bar.
                    pb_scan.ProgressBarStyle = style;
                    pb_scan.Maximum = max;
                    pb_scan.Value = 0;
                }
            }
        }

        /// <summary>
        /// AddItemInListbox: Add an item to the listview of explorer in a safe thread
        /// </summary>
        /// <param name="dgv">Listview where to add datagridview row</param>
        /// <param name="row"></param>
        public void AddItemInListbox(DataGridView dgv, DataGridViewRow row)
        {
            if (dgv != null && row != null && dgv_bacDevices != null)
            {
                // The thread check is made on dgv_bacDevices, not on the grid passed in.
                if (dgv_bacDevices.InvokeRequired)
                {
                    AddItemInListboxCallback d = new AddItemInListboxCallback(AddItemInListbox);
                    Invoke(d, new object[] { dgv, row });
                }
                else
                {
                    _isFirstTableRow = dgv.Rows.Count == 0;
                    // The flag is raised before Rows.Add because adding a row can raise
                    // SelectionChanged, and that handler must clear the selection instead of
                    // loading a device.
                    _isAutomaticRowUpdate = true;
                    if (dgv.ColumnCount != 0)
                    {
                        dgv.Rows.Add(row);
                    }
                    _isAutomaticRowUpdate = false;

                    // The discover-all button becomes usable as soon as any device row has
                    // arrived.
                    SetControlProperties(b_discoverAll, true, true);
                }
            }
        }

        /// <summary>
        /// SetTextInLabel: Set text to label control in safe thread
        /// </summary>
        /// <param name="ctrl">Label control to update</param>
        /// <param name="text">Text to write in label control</param>
        private void SetTextInLabel(Control ctrl, string text)
        {
            // Used for buttons as well as labels, since it only sets Text. b_discoverAll_Click
            // reads that button text back as its state.
            if (ctrl.InvokeRequired)
            {
                SetTextInLabelCallback d = new SetTextInLabelCallback(SetTextInLabel);
                Invoke(d, new object[] { ctrl, text });
            }
            else
            {
                ctrl.Text = text;
            }
        }

        /// <summary>
        /// ClearDataGridViewRows: Clear all rows from datagridview rows
        /// </summary>
        /// <param name="dgv"> Datagridview to clear rows</param>
        public void ClearDataGridViewRows(DataGridView dgv)
        {
            if (dgv != null)
            {
                if (dgv.InvokeRequired)
                {
                    ClearDataGridViewRowsCallback d = new ClearDataGridViewRowsCallback(ClearDataGridViewRows);
                    Invoke(d, new object[] { dgv });
                    return;
                }
                else
                {
                    // Clearing is skipped when the grid has no rows. ClearRowsInDatagridview below
                    // does the same.
                    if (dgv.Rows != null && dgv.Rows.Count > 0)
                    {
                        dgv.Rows.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// SetControlProperties: Update enabled and visibility control properties
        /// </summary>
        /// <param name="ctrl">Control to update</param>
        /// <param name="enabled">Enable / Disable control</param>
        /// <param name="visible">Show / Hide control</param>
        private void SetControlProperties(Control ctrl, bool enabled, bool visible)
        {
            if (ctrl != null)
            {
                if (ctrl.InvokeRequired)
                {
                    if (!ctrl.IsDisposed)
                    {
                        SetControlPropertiesCallback d = new SetControlPropertiesCallback(SetControlProperties);
                        Invoke(d, new object[] { ctrl, enabled, visible });
                    }
                }
                else
                {
                    ctrl.Enabled = enabled;
                    ctrl.Visible = visible;
                }
            }
        }

        /// <summary>
        /// AddRowInDataGridView: Add row in one datagridview in a safe thread
        /// </summary>
        /// <param name="dgv">Datagridview object</param>
        /// <param name="dgvRow">Row to add</param>
        public void AddRowInDataGridView(DataGridView dgv, DataGridViewRow dgvRow)
        {
            if (dgv != null && dgvRow != null)
            {
                if (dgv.InvokeRequired)
                {
                    AddRowInDataGridViewCallback d = new AddRowInDataGridViewCallback(AddRowInDataGridView);
                    Invoke(d, new object[] { dgv, dgvRow });
                }
                else
                {
                    if(dgv.ColumnCount > 0)
                        dgv.Rows.Add(dgvRow);
                }
            }
        }

        /// <summary>
        /// ClearRowsInDatagridview: Clear all rows in datagridview
        /// </summary>
        /// <param name="dgv">Datagridview object</param>
        public void ClearRowsInDatagridview(DataGridView dgv)
        {
            if (dgv != null)
            {
                if (dgv.InvokeRequired)
                {
                    ClearRowsInDatagridviewCallback d = new ClearRowsInDatagridviewCallback(ClearRowsInDatagridview);
                    Invoke(d, new object[] { dgv });
                    return;
                }
                else
                {
                    if (dgv.Rows != null && dgv.Rows.Count > 0)
                    {
                        dgv.Rows.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// ClearListBox: Clear all items of listbox object
        /// </summary>
        /// <param name="clb">Listbox / CheckedListBox to clear</param>
        public void ClearListBox(CheckedListBox clb)
        {
            if (clb != null)
            {
                if (clb.InvokeRequired)
                {
                    ClearListBoxCallback d = new ClearListBoxCallback(ClearListBox);
                    Invoke(d, new object[] { clb });
                    return;
                }
                else
                {
                    if (clb.Items != null && clb.Items.Count > 0)
                        clb.Items.Clear();

                    // Besides the list box, this also clears every device row.
                    if (dgv_bacDevices != null && dgv_bacDevices.Rows != null && dgv_bacDevices.Rows.Count > 0)
                        dgv_bacDevices.Rows.Clear();
                }
            }
        }

        private delegate void UpdateCellWithValueCallback(DataGridView dgv, int rowIndex, int cellIndex, string value);

        public void UpdateCellWithValue(DataGridView dgv, int rowIndex, int cellIndex, string value)
        {
            if (dgv != null)
            {
                if (dgv.InvokeRequired)
                {
                    // A grid that has already been disposed is skipped instead of being invoked.
                    if (!dgv.IsDisposed)
                    {
                        UpdateCellWithValueCallback d = new UpdateCellWithValueCallback(UpdateCellWithValue);
                        Invoke(d, new object[] { dgv, rowIndex, cellIndex, value });
                    }
                }
                else
                {
                    // A row or cell index past the end is ignored silently. This covers rows
                    // removed between the request and its arrival on the window's thread.
                    if (dgv.Rows != null && dgv.Rows.Count > rowIndex && dgv.Rows[rowIndex].Cells != null && cellIndex < dgv.Rows[rowIndex].Cells.Count)
                    {
                        dgv.Rows[rowIndex].Cells[cellIndex].Value = value;
                    }
                }
            }
        }
        #endregion --> UI Delegates

        #region Constructor & Loading

        /// <summary>
        /// frmDiscoverBacnet: Constructor of form
        /// </summary>
        /// <param name="mComm">JalvirixComm.V6CommObject</param>
        /// <param name="intProt">Current object of internal protocol</param>
        /// <param name="userDevices">List of current user devices</param>
        /// <param name="prefix">Information of device</param>
        public frmDiscoverBacnet(JalvirixComm.V6CommObject mComm, Internal_Protocol intProt, List<BACnetDevice> userDevices, string prefix)
        {
            // The main form becomes the owner before any control is created.
            this.Owner = (Form) Program.GetMainForm(null);
            _scannedDevices = new List<BACnetScannedDevice>();
            _devices = new List<BACnetDevice>();
            _userDevices = userDevices;
            _bacObjects = new List<BACNetClientObject>();
            // The explorer configuration starts from defaults. StartListening fills in its mode,
            // and the advanced dialog can replace the whole configuration.
            _explorerConfig = JalvirixBACnet.InitDefaultExplorerConfig();

            // The wrapper gets the communication object and prefix here, and the internal protocol
            // right after, before any handler is attached in Load.
            _bacComm = new BacComm(mComm, prefix);
            _bacComm.SetInternalProtocol(intProt);

            InitializeComponent();
            JalvirixAnalytics.TrackScreen(this.Name);
            SetOEMResources();

            // When the prefix equals this literal, the window is put into its restricted mode
            // after the controls exist, because that mode hides controls.
            if (prefix == "0BR")
                ApplyModeRestriction();
        }

        private void ApplyModeRestriction()
        {
            // In this mode the window can only close through Cancel, now labelled Close.
            // StartListening also skips the media query when _isRouter is set.
            this._isRouter = true;
            rb_saveAdd.Visible = false;
            rb_saveAssign.Visible = false;
            rb_saveReplace.Visible = false;
            b_save.Visible = false;
            b_cancel.Text = "Close";
            p_explorerMode.Visible = false;
        }

        /// <summary>
        /// SetOEMResources: Function to change corporative Jalvirix colors (if OEM)
        /// </summary>
        private void SetOEMResources()
        {
            // Selection colours are set both on rows and on the grid default, so selected cells in
            // both grids use the OEM colour.
            dgv_bacDevices.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            dgv_bacDevices.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;

            dgv_bacObjects.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            dgv_bacObjects.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
        }

        private void EnableDisableComms(bool disableTraffic)
        {
            // Disabling stores the current traffic flag and debug level through the out
            // parameters. Enabling later passes those same values back, so the two calls must come
            // in that order.
            if (disableTraffic)
            {
                _commsEnabled = false;
                _debugLevel = 0;
                _bacComm.DisableInternalTraffic(out _commsEnabled, out _debugLevel, "");
            }
            else
            {
                _bacComm.EnableInternalTraffic(_commsEnabled, _debugLevel, "");
            }
        }

        /// <summary>
        /// SetCustomTooltips: Load custom tooltips for control views
        /// </summary>
        private void SetCustomTooltips()
        {
            tt_discoverBACnet.SetToolTip(b_advConfig, QuameTix.Properties.Resources.tooltip_bacdisc_b_scan);
            tt_discoverBACnet.SetToolTip(b_scan, QuameTix.Properties.Resources.tooltip_bacdisc_b_scan);
            tt_discoverBACnet.SetToolTip(b_discoverAll, QuameTix.Properties.Resources.tooltip_bacdisc_b_discoverAll);
            tt_discoverBACnet.SetToolTip(b_save, QuameTix.Properties.Resources.tooltip_b_save);
            tt_discoverBACnet.SetToolTip(b_cancel, QuameTix.Properties.Resources.tooltip_b_cancel);
            tt_discoverBACnet.SetToolTip(rb_saveReplace, QuameTix.Properties.Resources.tooltip_bacdisc_rb_saveReplace);
            tt_discoverBACnet.SetToolTip(rb_saveAdd, QuameTix.Properties.Resources.tooltip_bacdisc_rb_saveAdd);
        }

        /// <summary>
        /// CreateHandlers: Creates all internal handles for discover
        /// </summary>
        private void CreateHandlers()
        {
            // Communications are initialised before the events are hooked. DeleteHandlers stops
            // them and unhooks the same four events; save and cancel call it before the window
            // closes, after the discovery threads have ended.
            _bacComm.InitializeComms();
            _bacComm.ScannedDevice += ScannedDevice;
            _bacComm.DiscoverFinished += DiscoverFinished;
            _bacComm.DiscoverFailed += DiscoverFailed;
            _bacComm.DiscoveredObject += DiscoveredObject;
        }

        /// <summary>
        /// DeleteHandlers: Clear and unsubscribe from events
        /// </summary>
        private void DeleteHandlers()
        {
            _bacComm.StopComms();
            _bacComm.ScannedDevice -= ScannedDevice;
            _bacComm.DiscoverFinished -= DiscoverFinished;
            _bacComm.DiscoverFailed -= DiscoverFailed;
            _bacComm.DiscoveredObject -= DiscoveredObject;
        }

        /// <summary>
        /// ScannedDevice: Triggers when a device is scanned
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Event arguments</param>
        private void ScannedDevice(object sender, EventArgs e)
        {
            _mutexReceive.WaitOne();
            try
            {
                // A copy of the reported device is stored, not the sender itself.
                BACnetScannedDevice dev = new BACnetScannedDevice((BACnetScannedDevice)sender);
                // A device already in the list is dropped, so repeated scan replies add no second
                // row.
                if (!JalvirixBACnet.IsDeviceContained(_scannedDevices, dev))
                {
                    _scannedDevices.Add(dev);
                    // The row is built against the user devices before AddItemInListbox marshals
                    // it to the window's thread.
                    AddItemInListbox(dgv_bacDevices, dev.GetScannedRow(_userDevices));
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
            }
            finally
            {
                _mutexReceive.ReleaseMutex();
            }
        }

        /// <summary>
        /// UpdateDeviceObjectsNames: Update bacnet object names and update table
        /// </summary>
        /// <param name="selectedIndex">Index of selected device in scanned device table</param>
        private void UpdateDeviceObjectsNames(int selectedIndex)
        {
            // Runs on _objectNamesThread. It asks for one OBJECT_NAME per discovered object and
            // updates the progress bar as it goes.
            _mutex.WaitOne();
            try
            {
                _updatingObjects = true;
                // The bar switches from marquee to continuous, with one step per object.
                SetProgressBarMode(pb_scan, _scannedDevices[selectedIndex].objects.Count, ProgressBarStyle.Continuous);
                System.Windows.Forms.Application.DoEvents();
                // DiscoverFinished cleared the wrapper's current MAC and network number; they are
                // set back to this device's values while its objects' names are read.
                _bacComm.DiscoveringMAC = _scannedDevices[selectedIndex].MacAddress;
                _bacComm.DiscoveringNetNumber = _scannedDevices[selectedIndex].NetNumber;
                for (int i = 0; i < _scannedDevices[selectedIndex].objects.Count; i++)
                {
                    // A stop ends the loop between objects. The objects read so far keep their new
                    // names.
                    if (_forceStop)
                    {
                        break;
                    }
                    SetProgressBarValue(pb_scan, i);
                    UpdateDeviceObjectName(selectedIndex, i);
                }
                // Cleanup that lets the massive loop go on: the grid is re-enabled, the button
                // label goes back to its start state, and _forceStop and _canDiscoverNext are
                // reset.
                SetControlProperties(dgv_bacDevices, true, true);
                SetTextInLabel(b_discoverAll, "Discover Selected Devices");
                _forceStop = false;
                _canDiscoverNext = true;
                ArrangeControls(false);
            }
            finally
            {
                _mutex.ReleaseMutex();
                // The flag is cleared after the mutex is released, even if the loop threw.
                _updatingObjects = false;
            }
        }

        /// <summary>
        /// DiscoveredObject: Triggers when an object is discovered
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Event arguments (with device index)</param>
        private void DiscoveredObject(object sender, MyEventArgs e)
        {
            BACNetClientObject obj = new BACNetClientObject((BACNetClientObject)sender);
            // The first event argument is compared with DevInstance, so it carries the device
            // instance.
            int devIndex = (int)e.Args[0];
            var macAddress = _bacComm.DiscoveringMAC;
            var netNumber = _bacComm.DiscoveringNetNumber;
            // The device is matched on instance, MAC and network number together. For example, two
            // devices with instance 5 on networks 1 and 2 are told apart by the wrapper's current
            // network number.
            int listIndex = _scannedDevices.FindIndex(x => ((x.DevInstance == devIndex) && (x.MacAddress == macAddress) && (x.NetNumber == netNumber)));

            if (listIndex != -1)
            {
                _scannedDevices[listIndex].objects.Add(obj);
                // The object is always stored, but it is shown only if its device is the single
                // selected row. The description cell gets the running object count until the name
                // phase replaces it.
                if (dgv_bacDevices.SelectedRows.Count == 1 && listIndex == dgv_bacDevices.SelectedRows[0].Index)
                {
                    AddRowInDataGridView(dgv_bacObjects, CreateBACObjectRow(obj, (_scannedDevices[listIndex].objects.Count).ToString()));
                }
            }
        }

        private void DiscoverFailed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// DiscoverFinished: Triggers when external discover is finished
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Event arguments</param>
        private void DiscoverFinished(object sender, EventArgs e)
        {
            _canDiscoverNext = false; // lock other devices until updating objects is finished
            // The wrapper's current device is cleared here; UpdateDeviceObjectsNames sets it again
            // for the name requests.
            _bacComm.DiscoveringMAC = "";
            _bacComm.DiscoveringNetNumber = 0;
            // The lambda reads _currentSelectedIndex when the thread runs, not when it is created.
            _objectNamesThread = new Thread(() => UpdateDeviceObjectsNames(_currentSelectedIndex));
            _objectNamesThread.Start();
            // The object-count column is updated right away, before the name reads finish.
            UpdateCellWithValue(dgv_bacDevices, _currentSelectedIndex, COL_DEV_OBJCOUNT, _scannedDevices[_currentSelectedIndex].objects.Count.ToString());
        }

        private void InputControls_OnChange(object sender, EventArgs e)
        {
            // Hooked to every input control by CommonUtils.EventsChangedOnForm in Load. The Escape
            // key asks for confirmation only when this is set.
            formModified = true;
        }
        
        #endregion --> Constructor & Loading

        #region Device Discovery & Handling

        /// <summary>
        /// PerformDiscover: Perform discover in one device
        /// </summary>
        /// <param name="selectedIndex">Index of selected device</param>
        /// <param name="needUpdateTable">True if we need to update table</param>
        private void PerformDiscover(int selectedIndex, bool needUpdateTable)
        {
            // Called on the window's thread from a Discover cell and on _massiveDiscoverThread
            // from PerformMassiveDiscover; that is why it goes through the thread-safe helpers.
            Cursor.Current = Cursors.WaitCursor;
            System.Windows.Forms.Application.DoEvents();
            _needUpdateTable = needUpdateTable;
            // The bar runs as a marquee while objects arrive, because their number is not known
            // yet.
            SetProgressBarMode(pb_scan, 100, ProgressBarStyle.Marquee);
            // An index past the list shows a message and returns without starting discovery.
            if (selectedIndex >= _scannedDevices.Count)
            {
                MetroFramework.MetroMessageBox.Show(Application.OpenForms[0], Resources.invalid_Device, String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // The device's earlier objects are dropped so a second discovery does not append
            // duplicates.
            _scannedDevices[selectedIndex].objects.Clear();
            ClearDataGridViewRows(dgv_bacObjects);
            // The device grid is disabled while discovery runs, which keeps the selected row, and
            // so the displayed objects, fixed.
            SetControlProperties(dgv_bacDevices, false, true);
            SetTextInLabel(b_discoverAll, "Stop discover devices");
            SetControlProperties(b_cancel, false, true);
            // Save is disabled but keeps its current visibility, so in restricted mode it stays
            // hidden.
            SetControlProperties(b_save, false, b_save.Visible);
            SetTextInLabel(l_percentScan, "0 %");
            SetTextInLabel(l_scanInfo, "Initializing Discover on DevInstace: " + _scannedDevices[selectedIndex].DevInstance);
            ArrangeControls(true);

            // Results come back through DiscoveredObject and DiscoverFinished.
            _bacComm.StartDiscoverDevice(_scannedDevices[selectedIndex].DevInstance, _scannedDevices[selectedIndex].MacAddress, _scannedDevices[selectedIndex].NetNumber);
            _currentSelectedIndex = selectedIndex; // Store current value for updates
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// ArrangeControls: Manage controls visibility for device explore
        /// </summary>
        /// <param name="scan">True if scan is launched</param>
        private void ArrangeControls(bool scan)
        {
            if (scan)
            {
                SetControlProperties(b_scan, false, true);
                SetControlProperties(l_scanInfo, true, true);
                SetControlProperties(pb_scan, true, true);
                SetControlProperties(l_percentScan, true, true);
            }
            else
            {
                // Save is enabled again only when the objects grid has at least one row.
                if (dgv_bacObjects.Rows.Count > 0)
                {
                    SetControlProperties(b_save, true, b_save.Visible);
                }
                SetControlProperties(b_cancel, true, true);
                SetControlProperties(b_scan, true, true);
                // Taken together, these calls leave the bar, the percentage and the scan info
                // hidden but enabled.
                SetControlProperties(pb_scan, false, false);
                SetControlProperties(l_percentScan, false, false);
                SetControlProperties(l_scanInfo, true, false);
                SetControlProperties(pb_scan, true, false);
                SetControlProperties(l_percentScan, true, false);
            }
        }

        #endregion --> Device Discovery & Handling

        #region Button events

        // b_save: Save config in current configuration
        private void b_save_Click(object sender, EventArgs e)
        {
            // Validation and collection building come first, so a failure shows a message and
            // leaves discovery and listening running with the window still open.
            string errorMessage;
            if (!CheckValidConfiguration(out errorMessage))
            {
                MetroFramework.MetroMessageBox.Show(Application.OpenForms[0], errorMessage, String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (!CreateDevicesObjectsCollection())
            {
                MetroFramework.MetroMessageBox.Show(Application.OpenForms[0], "Unable to create Device / Objects collection", String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // The massive loop is told to stop before its thread is joined. The handlers are
            // removed only after the threads have ended, and traffic is restored before the window
            // closes with OK.
            _forceMassiveStop = true;
            WaitDiscoverThreads();
            DeleteHandlers();
            EnableDisableComms(false);
            if (_isListening)
            {
                StopListening();
            }

            StopDiscover();
            Thread.Sleep(200);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// CheckValidConfiguration: Checks if current configuration in discover is valid
        /// </summary>
        /// <param name="errorMessage">String containing description of invalid error</param>
        /// <returns>True if configuration is valid</returns>
        private bool CheckValidConfiguration(out string errorMessage)
        {
            errorMessage = "";

            // Assign mode checks every scanned device, checked or not, because an unassigned
            // device has AssignIndex -1.
            if (_importMode == BacnetDiscoverImportMode.ASSIGN) // Assign mode
            {
                // An index equal to or past the number of user devices points at no device.
                if (_scannedDevices.Any(x => x.AssignIndex >= _userDevices.Count))
                {
                    errorMessage = Resources.message_discoverInvalidAssign;
                    return false;
                }

                //Check for duplicates
                if (_scannedDevices.Where(x => x.AssignIndex != -1).GroupBy(s => s.AssignIndex).SelectMany(grp => grp.Skip(1)).Any())
                {
                    errorMessage = Resources.message_discoverInvalidAssign;
                    return false;
                }
            }
            else // Add or Replace Objects
            {
                // A device counts as enabled when the check cell of its row is ticked; the Enabled
                // field on the device is not read here.
                List<BACnetScannedDevice> enabledDevices = _scannedDevices.Where(x => (bool)dgv_bacDevices[0, _scannedDevices.IndexOf(x)].Value).ToList();

                int countObjects = 0;
                foreach (BACnetScannedDevice device in enabledDevices)
                {
                    // Only objects of a supported type that are still enabled count toward the
                    // limit.
                    countObjects += device.objects.Where(x =>
                            JalvirixBACnet.TypeSupportedBACnetClient(x.Type) && 
                            x.Enabled).ToList().Count;
                }

                // For example, three checked devices with 2000 counted objects each make 6000,
                // which is over 5000 and rejects the save.
                if (countObjects > MAX_OBJECTS)
                {
                    errorMessage = string.Format(Resources.limitDiscover_objects, MAX_OBJECTS);
                    return false;
                }

                switch (_importMode)
                {
                    case BacnetDiscoverImportMode.ADD:
                        // Add mode keeps the existing devices, so they count toward the limit. For
                        // example, 250 existing plus 7 checked devices make 257 and fail.
                        if (_userDevices.Count + enabledDevices.Count > MAX_DEVICES)
                        {
                            errorMessage = string.Format(Resources.limitDiscover_devices, MAX_DEVICES);
                            return false;
                        }
                        break;
                    case BacnetDiscoverImportMode.REPLACE:
                        // Replace mode counts only the checked devices, because the existing ones
                        // will not be kept.
                        if (enabledDevices.Count > MAX_DEVICES)
                        {
                            errorMessage = string.Format(Resources.limitDiscover_devices, MAX_DEVICES);
                            return false;
                        }
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// CreateDeviceObjectCollection: Create List of BacnetDevice and another BacnetObject with indexes
        /// </summary>
        /// <returns>Returns true if create has been successful</returns>
        private bool CreateDevicesObjectsCollection()
        {
            // New lists are created on each call, so the getters never return stale data from an
            // earlier attempt.
            _devices = new List<BACnetDevice>();
            _bacObjects = new List<BACNetClientObject>();
            // Assign mode
            if (_importMode == BacnetDiscoverImportMode.ASSIGN)
            {
                _needInitializeSignals = false;
                return AssignSelectedDevices();
            }
            else // Add or Replace mode
            {
                _needInitializeSignals = true;
                // In Add mode, new device indexes and object DeviceIndex values start after the
                // existing user devices.
                int listConst = _userDevices.Count;
                foreach (BACnetScannedDevice dev in _scannedDevices)
                {
                    // Only checked devices with no assignment become new devices.
                    if ((bool)dgv_bacDevices[COL_OBJ_CHECK, _scannedDevices.IndexOf(dev)].Value && dev.AssignIndex == -1)
                    {
                        if (_importMode == BacnetDiscoverImportMode.ADD)
                        {
                            // For example, with 4 user devices the first added device gets index 4
                            // and the second gets 5; Replace mode would give them 0 and 1.
                            _devices.Add(CreateDeviceFromScanned(dev, (_devices.Count + listConst), _importMode));
                        }
                        else
                        {
                            _devices.Add(CreateDeviceFromScanned(dev, (_devices.Count), _importMode));
                        }

                        foreach (BACNetClientObject obj in dev.objects)
                        {
                            if (JalvirixBACnet.TypeSupportedBACnetClient(obj.Type) && obj.Enabled)
                            {
                                // The object points at its device's index in _devices. In Add mode
                                // that is offset by the user device count, so it equals the
                                // device's Index.
                                obj.DeviceIndex = _devices.Count - 1;
                                if (_importMode == BacnetDiscoverImportMode.ADD)
                                    obj.DeviceIndex += listConst;
                                _bacObjects.Add(obj);
                            }
                        }
                    }
                }

                // Add and Replace always report success once the loop ends.
                return true;
            }
        }

        /// <summary>
        /// AssignSelectedDevices: Assign all selected devices with scanned devices
        /// </summary>
        /// <returns>Returns true if all devices has been successfully assigned.</returns>
        private bool AssignSelectedDevices()
        {
            foreach (BACnetScannedDevice dev in _scannedDevices)
            {
                // Because of && short-circuiting, PerformDeviceAssignment runs only for checked
                // devices that have an assignment. The first failure stops the loop with false.
                if ((bool)dgv_bacDevices[COL_OBJ_CHECK, _scannedDevices.IndexOf(dev)].Value &&
                    dev.AssignIndex != -1 && !PerformDeviceAssignment(dev))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// PerformDeviceAssignment: Performs device assignment in existing device
        /// </summary>
        /// <param name="exploredDevice">Explored device to assign</param>
        /// <returns></returns>
        private bool PerformDeviceAssignment(BACnetScannedDevice exploredDevice)
        {
            // The existing user device is changed in place: its instance, MS/TP and IP addresses,
            // port and network number. No device is added.
            BACnetDevice assignedDevice = _userDevices[exploredDevice.AssignIndex];
            assignedDevice.RecipientInstance = exploredDevice.DevInstance;
            assignedDevice.RecipientAddressMSTP = exploredDevice.GetMSTPAddress(assignedDevice.RecipientAddressMSTP);
            assignedDevice.RecipientAddressIP = exploredDevice.GetIPAddress(assignedDevice.RecipientAddressIP);
            assignedDevice.RecipientAddressPort = exploredDevice.GetPort();
            assignedDevice.RecipientNetworkNumber = exploredDevice.NetNumber;
            return true;
        }

        /// <summary>
        /// CreateDeviceObject: Creates all devices with an index from a scanned device
        /// </summary>
        /// <param name="scanDev">Device scanned</param>
        /// <param name="index">Current index of device</param>
        /// <returns>Returns new created device</returns>
        private BACnetDevice CreateDeviceFromScanned(BACnetScannedDevice scanDev, int index, BacnetDiscoverImportMode importMode)
        {
            // Starts from a copy of the default device and overwrites the recipient fields with
            // the scanned ones.
            BACnetDevice dev = new BACnetDevice(JalvirixBACnet.CreateDefaultDevice());
            if (importMode == BacnetDiscoverImportMode.ADD)
            {
                // Add mode picks a name that does not clash with the user devices. Replace mode
                // keeps the scanned name unchanged.
                dev.Name = JalvirixBACnet.GetFirstFreeScannedDeviceName(scanDev.Name, _userDevices);
            }
            else
            {
                dev.Name = scanDev.Name;
            }
            dev.RecipientInstance = scanDev.DevInstance;
            dev.RecipientNetworkNumber = scanDev.NetNumber;
            dev.Index = index;
            switch (scanDev.ExplorerMode)
            {
                case BacnetExplorerMode.IP:
                    dev.RecipientType = BacRecipientType.DEVICE;
                    break;
                case BacnetExplorerMode.MSTP:
                    dev.RecipientType = BacRecipientType.ADDRESS_MSTP;
                    break;
                default:
                    dev.RecipientType = BacRecipientType.DEVICE;
                    break;
            }

            // The MAC string is turned into bytes. One byte is used as an MS/TP address, six bytes
            // as an IPv4 address plus port, and any other length keeps the default's addresses.
            byte[] addressBytes = TypeUtils.StringToByteArray(scanDev.MacAddress);
            if (addressBytes.Length == 1) // MSTP
            {
                dev.RecipientAddressMSTP = Convert.ToInt32(addressBytes[0]);
            }
            else if (addressBytes.Length == 6) // IP
            {
                dev.RecipientAddressIP = addressBytes[0] + "." + addressBytes[1] + "." + addressBytes[2] + "." + addressBytes[3];
                byte[] portBytes = { addressBytes[5], addressBytes[4] };
                dev.RecipientAddressPort = BitConverter.ToUInt16(portBytes, 0);
            }
            return dev;
        }

        // b_cancel: Cancels current configuration
        private void b_cancel_Click(object sender, EventArgs e)
        {
            // Both stop flags are raised before anything else, so the name loop and the massive
            // loop end at their next check. Messages are pumped and the threads joined before the
            // handlers are removed and traffic is restored.
            _forceStop = true;
            _forceMassiveStop = true;
            StopDiscover();
            if (_isListening)
            {
                StopListening();
            }
            _bacComm.InitializeFlags();
            System.Windows.Forms.Application.DoEvents();
            WaitDiscoverThreads();
            DeleteHandlers();
            this.DialogResult = DialogResult.Cancel;
            EnableDisableComms(false);
            this.Close();
        }
        #endregion --> Button events

        #region ListView & DataGridView handling

        /// <summary>
        /// CreateBACObjectRow: Create a new row item for bacnet datagridview
        /// </summary>
        /// <param name="bacObject">BACNetClientObject information</param>
        /// <param name="description">Description of bacnet object</param>
        /// <returns></returns>
        private DataGridViewRow CreateBACObjectRow(BACNetClientObject bacObject, string description)
        {
            // The four cells follow the object grid's columns: enabled check, description,
            // instance and type text.
            DataGridViewRow row = new DataGridViewRow()
            {
                Cells =
                {
                    new DataGridViewCheckBoxCell { Value = bacObject.Enabled },
                    new DataGridViewTextBoxCell { Value = description },
                    new DataGridViewTextBoxCell { Value = bacObject.BacInstance },
                    new DataGridViewTextBoxCell { Value = JalvirixBACnet.GetStringFromBacType(bacObject.Type)}
                }
            };
            return row;
        }

        /// <summary>
        /// LoadScannedDevices: Load scanned devices into listbox component
        /// </summary>
        private void LoadScannedDevices()
        {
            // Rebuilds both grids from _scannedDevices, one check-and-text cell per device row.
            ClearRowsInDatagridview(dgv_bacObjects);
            ClearRowsInDatagridview(dgv_bacDevices);

            foreach (BACnetScannedDevice dev in _scannedDevices)
            {
                DataGridViewRow row = new DataGridViewRow();
                row.Cells.Add(new DataGridViewCheckAndTextCell() { Value = dev.Enabled, Text = dev.Name + " (" + dev.DevInstance + ")" });
                AddItemInListbox(dgv_bacDevices, row);
                SetControlProperties(b_discoverAll, true, true);
            }
        }

        private void UpdateScannedDevice(BACnetScannedDevice dev, int devIndex)
        {
            // Invoke blocks until the window's thread has updated the row's check state and label.
            // From that thread itself it runs directly.
            this.Invoke(new Action(() =>
            {
                DataGridViewCheckAndTextCell cell = ((DataGridViewCheckAndTextCell)dgv_bacDevices.Rows[devIndex].Cells[COL_OBJ_CHECK]);
                cell.Value = dev.Enabled;
                cell.Text = dev.Name + " (" + dev.DevInstance + ")";
                System.Windows.Forms.Application.DoEvents();
            }));
        }
        #endregion --> ListView handling

        #region Discover handling

        private void b_discoverAll_Click(object sender, EventArgs e)
        {
            // The button's label holds the state: both stop labels set elsewhere contain "Stop",
            // and the start label does not.
            if (b_discoverAll.Text.Contains("Stop"))
            {
                _forceMassiveStop = true;
                StopDiscover();
            }
            else
            {
                _forceMassiveStop = false;
                _forceStop = false;
                // A new thread is created on every start; WaitDiscoverThreads joins the latest
                // one.
                _massiveDiscoverThread = new Thread(PerformMassiveDiscover);
                _massiveDiscoverThread.Start();
            }
        }
        /// <summary>
        /// PerformMassiveDiscover: Discover all devices that are checked on checkedlistbox
        /// </summary>
        private void PerformMassiveDiscover()
        {
            this.SetTextInLabel(b_discoverAll, "Stop Discover");
            // Walks the device rows in order and discovers every checked one, one after the other.
            for (int i = 0; i < dgv_bacDevices.Rows.Count; i++)
            {
                if ((bool)dgv_bacDevices[0, i].Value)
                {
                    // Polls every 10 ms until the wrapper is idle and the previous device's name
                    // phase has ended; only then is the stop flag checked.
                    while (_bacComm.IsWaitingInfo() || !_canDiscoverNext)
                    {
                        Thread.Sleep(10);
                    }
                    if (_forceMassiveStop) break;

                    // A device with no name yet has it read before its objects are discovered.
                    if (_scannedDevices[i].Name == "")
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        UpdateDeviceName(_scannedDevices[i], i);
                        Cursor.Current = Cursors.Default;
                    }
                    // False keeps the name phase from writing into the objects table while many
                    // devices are processed in turn.
                    PerformDiscover(i, false);
                }
            }
            // Waits for the last device's name phase before the controls are reset.
            while (_bacComm.IsWaitingInfo() || !_canDiscoverNext)
            {
                Thread.Sleep(10);
            }
            StopDiscover();
        }

        /// <summary>
        /// Runs the messages until the discovery threads, which call into the window, have ended:
        /// the window does not go before them.
        /// </summary>
        private void WaitDiscoverThreads()
        {
            // Join(20) alternates with DoEvents because the threads block in Invoke calls that
            // only complete while this thread pumps messages; a plain Join would never return.
            while ((_massiveDiscoverThread != null && !_massiveDiscoverThread.Join(20)) || (_objectNamesThread != null && !_objectNamesThread.Join(20)))
                System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// StopDiscover: Handles control to Stop discover
        /// </summary>
        private void StopDiscover()
        {
            // Raising _forceStop ends any name loop, and that loop's cleanup sets _canDiscoverNext
            // again. The bar is reset to continuous 0 to 100 and hidden.
            _forceStop = true;
            _bacComm.StopDiscover();
            SetControlProperties(pb_scan, true, false);
            SetProgressBarMode(pb_scan, 100, ProgressBarStyle.Continuous);
            SetControlProperties(dgv_bacDevices, true, true);

            SetControlProperties(b_cancel, true, true);
            SetControlProperties(b_save, true, b_save.Visible);
            // This label lacks "Stop", so the next click on the button starts a new discovery.
            SetTextInLabel(b_discoverAll, "Discover Selected Devices");
            ArrangeControls(false);
        }

        /// <summary>
        /// UpdateDeviceName: Update device with correct bacnet name
        /// </summary>
        /// <param name="dev">Device to update</param>
        /// <param name="devIndex">Position of device to update</param>
        private void UpdateDeviceName(BACnetScannedDevice dev, int devIndex)
        {
            _mutex.WaitOne();
            try
            {
                string value;
                // Reads the OBJECT_NAME of the device's own device object. The answer is turned
                // into bytes by StringToByteArray and decoded as UTF-8.
                if (_bacComm.AskProperty(dev.DevInstance, dev.MacAddress, dev.NetNumber, JalvirixBACnet.GetObjectID(BacnetType.DEV, dev.DevInstance), BacProperty.OBJECT_NAME, out value))
                {
                    string oldValue = dev.Name;
                    dev.Name = System.Text.Encoding.UTF8.GetString(TypeUtils.StringToByteArray(value));
                    _scannedDevices[devIndex] = dev;
                    // The row is redrawn only when the name actually changed. A failed request
                    // leaves the name empty, so the next selection tries again.
                    if (oldValue != dev.Name)
                    {
                        UpdateScannedDevice(dev, devIndex);
                    }
                }
            }
            finally
            {
                _mutex.ReleaseMutex();
            }
        }


        /// <summary>
        /// UpdateDeviceObjectName: Update object item with correct bacnet name
        /// </summary>
        /// <param name="devIndex">Index of monitored device</param>
        /// <param name="objectIndex">Index of object to update name</param>
        private void UpdateDeviceObjectName(int devIndex, int objectIndex)
        {
            _mutexObj.WaitOne();
            try
            {
                // The object is copied, named and written back in place of the original list
                // entry.
                BACNetClientObject obj = new BACNetClientObject(_scannedDevices[devIndex].objects[objectIndex]);
                string value;
                if (_bacComm.AskProperty(_scannedDevices[devIndex].DevInstance, _scannedDevices[devIndex].MacAddress, _scannedDevices[devIndex].NetNumber, obj.ObjectId, BacProperty.OBJECT_NAME, out value))
                {
                    obj.Description = System.Text.Encoding.UTF8.GetString(TypeUtils.StringToByteArray(value));
                    _scannedDevices[devIndex].objects[objectIndex] = obj;
                    // The object's index is used as the table row because, for a discover started
                    // from its Discover cell, the rows were added in discovery order for the
                    // selected device.
                    if (_needUpdateTable && !_forceStop)
                    {
                        UpdateCellWithValue(dgv_bacObjects, objectIndex, 1, obj.Description);
                    }
                }
            }
            finally
            {
                _mutexObj.ReleaseMutex();
            }

        }
        #endregion --> Discover handling

        #region BACnet information handling
        /// <summary>
        /// LoadDeviceInformation: Load bacnet objects of a monitored device 
        /// </summary>
        /// <param name="selectedIndex"></param>
        private void LoadDeviceInformation(int selectedIndex)
        {
            // -1 and indexes past the list are ignored, leaving the objects grid as it was.
            if (selectedIndex != -1 && _scannedDevices.Count > selectedIndex)
            {
                LoadDeviceObjects(_scannedDevices[selectedIndex].objects);
            }
        }

        /// <summary>
        /// LoadDeviceObjects: Load objects of some monitored device
        /// </summary>
        /// <param name="objects">List of objects which to create item list of bacnet objects</param>
        private void LoadDeviceObjects(List<BACNetClientObject> objects)
        {
            // Clears and refills the grid with each object's current description instead of its
            // discovery count.
            dgv_bacObjects.Rows.Clear();
            foreach (BACNetClientObject obj in objects)
            {
                AddRowInDataGridView(dgv_bacObjects, CreateBACObjectRow(obj, obj.Description));
            }
        }
        #endregion --> BACnet information handling

        #region AutoDiscovered objects events

        private void dgv_bacObjects_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The snapshot is kept only when every selected cell is a check cell. Otherwise the
            // dirty-state handler does nothing.
            if (dgv_bacObjects.SelectedCells.Count > 0)
            {
                foreach (var cell in dgv_bacObjects.SelectedCells)
                {
                    if (((DataGridViewCell)cell).ColumnIndex != COL_OBJ_CHECK)
                    {
                        selected = null;
                        return;
                    }
                }

                selected = dgv_bacObjects.SelectedCells;
            }
            else
            {
                selected = null;
            }
        }

        private void dgv_bacObjects_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (selected != null)
            {
                if (selected.Count < 1)
                {
                    return;
                }
                else if (selected.Count == 1)
                {
                    // The device is taken from the single selected device row.
                    SaveObjectInformation(dgv_bacDevices.SelectedRows[0].Index, selected[0].RowIndex, Convert.ToBoolean(dgv_bacObjects.CurrentCell.Value));
                }
                else
                {
                    // With several check cells selected, every one is set to the inverse of the
                    // current cell's stored value. For example, if the clicked box was unticked,
                    // all selected boxes become ticked and each object is saved as enabled.
                    bool action = false;
                    if (selected[0].ColumnIndex == COL_OBJ_CHECK)
                    {
                        if (Convert.ToBoolean(dgv_bacObjects.CurrentCell.Value))
                        {
                            action = false;
                        }
                        else
                        {
                            action = true;
                        }
                    }

                    for (int i = 0; i < selected.Count; i++)
                    {
                        selected[i].Value = action;
                        SaveObjectInformation(dgv_bacDevices.SelectedRows[0].Index, selected[i].RowIndex, action);
                    }
                }

                // Clearing the snapshot means one mouse down leads to at most one bulk change.
                selected = null;
            }
        }

        private void dgv_bacObjects_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (DeviceUtils.IsANonHeaderLinkCell(e) && (e.ColumnIndex == COL_OBJ_CHECK))
            {
                // Mono's DataGridView raises no CurrentCellDirtyStateChanged, and validates a cell
                // before it commits its edit: a box that the user ticked or unticked (its edited value
                // not yet its value) reaches the selected device's object here.
                DataGridViewCell cell = dgv_bacObjects[e.ColumnIndex, e.RowIndex];
                if (!cell.EditedFormattedValue.Equals(cell.Value))
                    SaveObjectInformation(dgv_bacDevices.SelectedRows[0].Index, e.RowIndex, Convert.ToBoolean(cell.EditedFormattedValue));
            }
        }

        /// <summary>
        /// SaveObjectInformation: Save changes in enabled mode
        /// </summary>
        /// <param name="devIndex">Index of device selected</param>
        /// <param name="objectIndex">Index of object in datagridview to know what object we want to save</param>
        /// <param name="enabled">True if we want object to be enabled</param>
        private void SaveObjectInformation(int devIndex, int objectIndex, bool enabled)
        {
            // A copy with the new flag replaces the list entry; the earlier object instance is not
            // changed.
            BACNetClientObject obj = new BACNetClientObject(_scannedDevices[devIndex].objects[objectIndex]);
            obj.Enabled = enabled;
            _scannedDevices[devIndex].objects[objectIndex] = obj;
        }
        #endregion --> AutoDiscovered objects events

        #region AutoDiscovered device events

        private void dgv_bacDevices_SelectionChanged(object sender, EventArgs e)
        {
            // Selection caused by an appended row is cleared and ignored.
            if (_isAutomaticRowUpdate)
            {
                dgv_bacDevices.ClearSelection();
                _isAutomaticRowUpdate = false;
                return;
            }

            if (dgv_bacDevices.SelectedRows.Count == 1)
            {
                dgv_bacObjects.Visible = true;
                int currentIndex = dgv_bacDevices.SelectedRows[0].Index;
                // A device still without a name has it read here, on the window's thread, before
                // its objects are shown.
                if (_scannedDevices[currentIndex].Name == "")
                {
                    Cursor.Current = Cursors.WaitCursor;
                    UpdateDeviceName(_scannedDevices[currentIndex], currentIndex);
                    Cursor.Current = Cursors.Default;
                }
                LoadDeviceInformation(currentIndex);
            }
            else if (dgv_bacDevices.SelectedRows.Count > 1)
            {
                // With several device rows selected, the objects grid is hidden because it can
                // show only one device.
                dgv_bacObjects.Visible = false;
            }
            _isAutomaticRowUpdate = false;
        }

        private void dgv_bacDevices_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Same rule as the objects grid: the snapshot is kept only when every selected cell is
            // in the check column.
            if (dgv_bacDevices.SelectedCells.Count > 0)
            {
                foreach (var cell in dgv_bacDevices.SelectedCells)
                {
                    if (((DataGridViewCell)cell).ColumnIndex != COL_OBJ_CHECK)
                    {
                        selectedDevs = null;
                        return;
                    }
                }

                selectedDevs = dgv_bacDevices.SelectedCells;
            }
            else
            {
                selectedDevs = null;
            }
        }

        private void dgv_bacDevices_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (selectedDevs != null)
            {
                if (selectedDevs.Count < 1)
                {
                    return;
                }
                else if (selectedDevs.Count == 1)
                {
                    // The single case saves to the selected row, while the bulk case below saves
                    // to each cell's own row.
                    SaveDeviceEnabled(dgv_bacDevices.SelectedRows[0].Index, Convert.ToBoolean(dgv_bacDevices.CurrentCell.Value));
                }
                else
                {
                    bool action = false;
                    if (selectedDevs[0].ColumnIndex == COL_OBJ_CHECK)
                    {
                        if (Convert.ToBoolean(dgv_bacDevices.CurrentCell.Value))
                        {
                            action = false;
                        }
                        else
                        {
                            action = true;
                        }
                    }

                    for (int i = 0; i < selectedDevs.Count; i++)
                    {
                        selectedDevs[i].Value = action;
                        SaveDeviceEnabled(selectedDevs[i].RowIndex, action);
                    }
                }

                selectedDevs = null;
            }
        }

        private void SaveDeviceEnabled(int index, bool value)
        {
            // Only the device's Enabled field changes. Validation and saving read the check cell
            // instead.
            _scannedDevices[index].Enabled = value;
        }

        #endregion AutoDiscovered device events

        #region Other events

        /// <summary>
        /// b_advConfig_Click: Open advanced config window to check timeouts and retries of bacnet comms
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void b_advConfig_Click(object sender, EventArgs e)
        {
            // Opens the advanced dialog with the current configuration. On OK, the new one is
            // stored and a scan is started with it, whether or not listening is on.
            using (frmAdvDiscoverBACnet np = new frmAdvDiscoverBACnet(_explorerConfig, false))
            {
                np.ShowDialog();
                if (np.DialogResult == DialogResult.OK)
                {
                    _explorerConfig = np.ExplorerConfig;
                    _bacComm.StartScan(_explorerConfig);
                }
            }
        }

        /// <summary>
        /// Each radio change, including the unchecking of the previous button, recomputes the mode
        /// from the checked buttons, so repeated calls give the same result.
        /// </summary>
        private void rb_saveAdd_CheckedChanged(object sender, EventArgs e)
        {
            UpdateImportModeFlags();
        }

        private void rb_saveReplace_CheckedChanged(object sender, EventArgs e)
        {
            UpdateImportModeFlags();
        }

        private void rb_saveAssign_CheckedChanged(object sender, EventArgs e)
        {
            UpdateImportModeFlags();
        }

        /// <summary>
        /// UpdateImportModeFlags: Update import mode and handles visibility for control for scanned devices
        /// </summary>
        private void UpdateImportModeFlags()
        {
            if (rb_saveAdd.Checked)
            {
                _importMode = BacnetDiscoverImportMode.ADD;
            }
            else if (rb_saveReplace.Checked)
            {
                _importMode = BacnetDiscoverImportMode.REPLACE;
            }
            else if (rb_saveAssign.Checked)
            {
                _importMode = BacnetDiscoverImportMode.ASSIGN;
            }

            // The assign column appears only in Assign mode; the discover and object-count columns
            // only in the other two.
            dgv_bacDevices.Columns[COL_DEV_ASSIGN].Visible = rb_saveAssign.Checked;
            dgv_bacDevices.Columns[COL_DEV_DISCOVER].Visible = !rb_saveAssign.Checked;
            dgv_bacDevices.Columns[COL_DEV_OBJCOUNT].Visible = !rb_saveAssign.Checked;
        }

        /// <summary>
        /// frmDiscoverBacnet_Load: Load event handler for form
        /// </summary>
        private void frmDiscoverBacnet_Load(object sender, EventArgs e)
        {
            // Order matters: handlers exist before the grids are loaded and before listening
            // starts, and traffic is turned off before scanning.
            TabOrderManager tom = new TabOrderManager(this);
            tom.SetTabOrder();
            SetCustomTooltips();
            CreateHandlers();
            LoadScannedDevices();
            EnableDisableComms(true);
            if (_bacComm.GetConnection)
            {
                StartListening();
            }
            else
            {
                // With no connection there is no scan, so save stays disabled.
                b_save.Enabled = false;
            }
            CommonUtils.EventsChangedOnForm(this, InputControls_OnChange);
            // The flag is cleared after the hooks are attached, so the window starts unmodified
            // whatever happened during setup.
            formModified = false;
        }

        #endregion --> Other events

        #region Explorer Events

        /// <summary>
        /// StartListening: Check if network media is correct and start listening and scan
        /// </summary>
        private void StartListening()
        {
            if (_bacComm.GetConnection)
            {
                // Outside restricted mode, the network media is asked first and stored in the
                // configuration's mode, which then goes to StartScan.
                if (!_isRouter)
                {
                    _bacComm.AskMedia(out _explorerConfig.mode);
                    SetTextInLabel(l_exploreMode, JalvirixBACnet.GetExplorerModeString(_explorerConfig.mode));
                }

                // Listening starts before scanning, and both set the button and status labels and
                // the flag.
                _bacComm.StartListening();
                SetTextInLabel(b_scan, "Stop");
                SetTextInLabel(l_exploreStatus, "Exploring...");
                _isListening = true;

                _bacComm.StartScan(_explorerConfig);
                SetTextInLabel(b_scan, "Stop");
                SetTextInLabel(l_exploreStatus, "Exploring...");
                _isListening = true;
            }
            else
            {
                MetroFramework.MetroMessageBox.Show(Application.OpenForms[0],
                    QuameTix.Properties.Resources.warning_startExploreNotConnected, String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// StopListening: Stop listener and scanner
        /// </summary>
        private void StopListening()
        {
            _bacComm.StopListening();
            _isListening = false;
            SetTextInLabel(b_scan, "Start explore");
            SetTextInLabel(l_exploreStatus, "");
            // The scan is stopped only if the wrapper reports one running.
            if (_bacComm.IsScanning())
            {
                _bacComm.StopScan();
            }
        }

        private void b_scan_Click(object sender, EventArgs e)
        {
            // Toggles between starting and stopping, based on the flag and not on the button text.
            if (_isListening)
            {
                StopListening();
            }
            else
            {
                StartListening();
            }
        }

        #endregion

        private void frmDiscoverBacnet_KeyDown(object sender, KeyEventArgs e)
        {
            // Only a bare Escape counts. The designer sets KeyPreview, so the form sees the key
            // before the focused control.
            if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None)
            {
                if (formModified == true)
                {
                    if (MetroFramework.MetroMessageBox.Show(this.TopLevelControl, QuameTix.Properties.Resources.message_closeForm, String.Empty, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.OK)
                    {
                        // Both branches go through the cancel path, which stops discovery and
                        // closes the window.
                        b_cancel_Click(null, null);
                    }
                }
                else b_cancel_Click(null, null);
            }
        }

        private void dgv_bacDevices_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (DeviceUtils.IsANonHeaderLinkCell(e))
            {
                // Only enabled button cells in the discover column react. An assigned row holds a
                // text cell there and is skipped.
                if (dgv_bacDevices[e.ColumnIndex, e.RowIndex] is DataGridViewButtonCell)
                {
                    if ((e.RowIndex >= 0) && (e.ColumnIndex == COL_DEV_DISCOVER))
                    {
                        if (((DataGridViewDisableButtonCell)dgv_bacDevices[COL_DEV_DISCOVER, e.RowIndex]).Enabled)
                        {
                            _forceStop = false;
                            // Discovers the selected row rather than the clicked one, with table
                            // updates on. With full-row selection, the click has normally selected
                            // that row.
                            PerformDiscover(dgv_bacDevices.SelectedRows[0].Index, true);
                        }
                    }
                }
            }
        }

        private void dgv_bacDevices_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (DeviceUtils.IsANonHeaderLinkCell(e))
            {
                if (dgv_bacDevices[e.ColumnIndex, e.RowIndex] is DataGridViewComboBoxCell)
                {
                    if ((e.RowIndex >= 0) && (e.ColumnIndex == COL_DEV_ASSIGN))
                    {
                        // The combo text is turned into an index into the user devices, or -1 when
                        // none matches.
                        _scannedDevices[e.RowIndex].SetAssignIndexFromCell((string)dgv_bacDevices[COL_DEV_ASSIGN, e.RowIndex].Value, _userDevices);

                        if (_scannedDevices[e.RowIndex].AssignIndex != -1)
                        {
                            // An assigned row gets a read-only "-" cell in place of its Discover
                            // button, so that device cannot be discovered.
                            DataGridViewCell newCell = new DataGridViewTextBoxCell();
                            newCell.Value = "-";
                            dgv_bacDevices[COL_DEV_DISCOVER, e.RowIndex] = newCell;
                            newCell.ReadOnly = true;
                        }
                        else
                        {
                            // Clearing the assignment restores an enabled Discover button in that
                            // cell.
                            DataGridViewDisableButtonCell newCell = new DataGridViewDisableButtonCell();
                            newCell.Value = "Discover";
                            newCell.Enabled = true;
                            dgv_bacDevices[COL_DEV_DISCOVER, e.RowIndex] = newCell;
                        }
                    }
                }
            }
        }
    }
}
