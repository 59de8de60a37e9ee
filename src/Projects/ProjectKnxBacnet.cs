/*
 * Keeps a two-sided signal list: each KNX communication object in mInternal._knxObjects is paired
 * by position with the BACnet object in mExternal._bacObjects that the gateway reads or writes.
 * Every create, delete, move and import changes both lists at the same index and renumbers
 * ConfigID and ExternalID to match. Signals come from device discovery, from EDE objects, from
 * blank grid rows or from a workbook, and each BACnet device gets a virtual communication error
 * pair kept ahead of the ordinary ones. Before the configuration is written, PreXBLActions builds
 * the enabled lists, links both sides and assigns conversion positions; console lines are split
 * between the two sides by prefix or column.
 */
using JalvirixComm;
using MetroFramework;
using QuameTix.Common;
using QuameTix.Protocols;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.External;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.KNX.Internal;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Projects
{
    /// <summary>
    /// Project that pairs a KNX internal protocol with a BACnet client external protocol: each KNX
    /// communication object stands for one object of a BACnet device that the gateway reads or
    /// writes. Row i of the signals grid is mInternal._knxObjects[i] joined with
    /// mExternal._bacObjects[i], so every insert, delete or move touches both lists the same way.
    /// Each BACnet device has a virtual communication error signal at the top of the list.
    /// </summary>
    public class ProjectKnxBacnet : ProjectBacnetClient
    {
        /// <summary>
        /// KNX half of every row; the base class's external half is replaced with a BACnet client
        /// in the constructor.
        /// </summary>
        private InternalKnx mInternal;

        public override CompId CompatibilityID { get { return CompId.IBOX_KNX_BAC; } }
        public override event EventHandler AutoEnumKNXColMainHandler;

        public ProjectKnxBacnet(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, initializeForm)
        {
            mInternal = new InternalKnx(initializeForm);
            // Both halves report single-row changes through UpdateThisSignal, and register
            // numbering on the BACnet side goes to AutoEnumRegistersHandler.
            mInternal.UpdateObjectInDataGridView += UpdateThisSignal;
            mInternal.AutoEnumKNXGroupAddress += (s, e) => AutoEnumKNXColMainHandler?.Invoke(s, e);
            mExternal = new ExternalBacNet(Internal_Protocol.KNX, initializeForm);
            mExternal.UpdateObjectInDataGridView += UpdateThisSignal;
            mExternal.AutoEnumRegistersHandler += AutoEnumRegistersHandler;
            OemCodes.Add(0);
        }

        protected override int InternalColumnsCount
        {
            get { return mInternal.columnsCount; }
        }

        #region Project file and configuration

        public override void ParseInternalProtocol(XmlNode node)
        {
            mInternal.ParseProtocolXML(node);
        }

        public override XmlElement GetInternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mInternal.GetXMLProtocol(node, xDoc);
        }

        /// <summary>
        /// Builds the enabled lists that go to the gateway: the pairs whose KNX object is enabled and
        /// whose BACnet device is enabled, linked both ways once the BACnet side is sorted, and each
        /// device pointed at the KNX object of its communication error signal.
        /// </summary>
        public override bool PreXBLActions(out string messageError)
        {
            messageError = "";
            try
            {
                // All four enabled lists are rebuilt from scratch on every call.
                mInternal._enabledKnxObjects = new List<KnxComObject>();
                mExternal._enabledBacObjects = new List<BACNetClientObject>();
                mExternal._enabledVirtualBacObjects = new List<BACNetClientObject>();
                mExternal._enabledBacDevices = new List<BACnetDevice>();
                for (int i = 0; i < mInternal._knxObjects.Count; i++)
                {
                    // A pair is left out when its KNX object is disabled or its BACnet object's
                    // device is not enabled.
                    if (!mInternal._knxObjects[i].Enabled || !mExternal.IsEnabledDevice(mExternal._bacObjects[i]))
                    {
                        continue;
                    }
                    KnxComObject knxObject = new KnxComObject(mInternal._knxObjects[i]);
                    BACNetClientObject bacObject = new BACNetClientObject(mExternal._bacObjects[i]);
                    // Until the BACnet side is sorted, each BACnet object's ExternalID holds the
                    // position of its KNX object in _enabledKnxObjects, which the passes below use
                    // to find it again.
                    bacObject.ExternalID = (short)mInternal._enabledKnxObjects.Count;
                    if (mInternal._knxObjects[i].IsVirtual)
                    {
                        // A communication error signal has no BACnet object on the device: the
                        // gateway sets it from the device's state.
                        knxObject.ExternalID = -1;
                        mExternal._enabledVirtualBacObjects.Add(bacObject);
                    }
                    else
                    {
                        // A provisional position in _enabledBacObjects, corrected once that list
                        // is sorted.
                        knxObject.ExternalID = mExternal._enabledBacObjects.Count;
                        mExternal._enabledBacObjects.Add(bacObject);
                    }
                    mInternal._enabledKnxObjects.Add(knxObject);
                }

                // The devices array is mounted and the BACnet objects sorted only after every pair
                // is collected, since sorting moves the objects away from the positions recorded
                // above.
                mExternal.MountDevicesArray();
                mExternal.SortBACObjectsArray();

                // After the BACnet side is sorted, each KNX object points at its object's position.
                for (int i = 0; i < mExternal._enabledBacObjects.Count; i++)
                {
                    // Example: enabled KNX objects A, B, C pair with BACnet objects a, b, c
                    // holding ExternalID 0, 1, 2. If sorting gives c, a, b, then C gets ExternalID
                    // 0, A gets 1 and B gets 2. The KNX entry is rebuilt and put back in its
                    // place.
                    int knxIndex = mExternal._enabledBacObjects[i].ExternalID;
                    KnxComObject knxObject = new KnxComObject(mInternal._enabledKnxObjects[knxIndex]);
                    knxObject.ExternalID = i;
                    mInternal._enabledKnxObjects[knxIndex] = knxObject;
                }

                for (int i = 0; i < mExternal._enabledVirtualBacObjects.Count; i++)
                {
                    // A virtual object's ExternalID is the position of its KNX error signal, which
                    // becomes the device's ErrExternalID; DeviceIndex picks the device in
                    // _enabledBacDevices.
                    int deviceIndex = mExternal._enabledVirtualBacObjects[i].DeviceIndex;
                    BACnetDevice device = new BACnetDevice(mExternal._enabledBacDevices[deviceIndex]);
                    device.ErrExternalID = mExternal._enabledVirtualBacObjects[i].ExternalID;
                    mExternal._enabledBacDevices[deviceIndex] = device;
                }

                // Runs last, on the final enabled lists.
                CreateConversionsTable();
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                messageError = Properties.Resources.error_preXBLActions;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gives each enabled object the index of its conversion in activeConversions; 255 is none.
        /// </summary>
        private void CreateConversionsTable()
        {
            // Both halves add to the same activeConversions list, so the positions from either
            // half index one shared list; the remapping list is emptied for this project.
            activeConversions = new List<Conversion>();
            activeMappings = new List<RemapLut>();
            for (int i = 0; i < mInternal._enabledKnxObjects.Count; i++)
            {
                // 0xFF (255) is stored when the object has neither filters nor operations.
                int convPos = 0xFF;
                KnxComObject knxObject = new KnxComObject(mInternal._enabledKnxObjects[i]);
                if (knxObject.FilterIDs.Count > 0 || knxObject.OperationIDs.Count > 0)
                {
                    convPos = JalvirixConversion.CreateConversionList(knxObject.FilterIDs, knxObject.OperationIDs, mFilters, mOperations, activeConversions);
                }
                knxObject.ConversionID = (short)convPos;
                mInternal._enabledKnxObjects[i] = knxObject;
            }
            for (int i = 0; i < mExternal._enabledBacObjects.Count; i++)
            {
                int convPos = 0xFF;
                BACNetClientObject bacObject = new BACNetClientObject(mExternal._enabledBacObjects[i]);
                if (bacObject.FilterIDs.Count > 0 || bacObject.OperationIDs.Count > 0)
                {
                    convPos = JalvirixConversion.CreateConversionList(bacObject.FilterIDs, bacObject.OperationIDs, mFilters, mOperations, activeConversions);
                }
                bacObject.ConversionId = (short)convPos;
                mExternal._enabledBacObjects[i] = bacObject;
            }
        }

        public override bool CheckProject(ref int firstError, bool isDHCP, out ErrorCheckProject error, out string errorMessage)
        {
            // Checks run in order and the first failure is returned: no enabled KNX object, then
            // BACnet parameters, then the licence count, then each enabled pair.
            errorMessage = "";
            if (!mInternal.CheckMinimumObjectEnabled())
            {
                error = ErrorCheckProject.NO_SIGNALS;
                return false;
            }
            if (!mExternal.CheckBACnetParams(isDHCP))
            {
                error = ErrorCheckProject.GENERAL;
                errorMessage = "Error checking BACnet parameters";
                return false;
            }
            // maxObjects of -1 means no limit; with a limit of 100, 101 enabled KNX objects fail,
            // and the limit is appended to the message.
            if (mInternal.maxObjects != -1 && mInternal._knxObjects.Count(x => x.Enabled) > mInternal.maxObjects)
            {
                error = ErrorCheckProject.LICENSE;
                errorMessage = Properties.Resources.error_maxObjects + mInternal.maxObjects;
                return false;
            }
            for (int i = 0; i < mInternal._knxObjects.Count; i++)
            {
                if (!mInternal._knxObjects[i].Enabled || !IsEnabledObject(i))
                {
                    continue;
                }
                errorMessage = mInternal.CheckProjectObjects(mInternal._knxObjects[i], ref firstError);
                // A communication error row has no BACnet object on a device, so only its KNX half
                // is checked; "0" from a check means no error.
                if (errorMessage == "0" && !mInternal._knxObjects[i].IsVirtual)
                {
                    errorMessage = mExternal.CheckProjectObjects(mExternal._bacObjects[i], ref firstError);
                }
                if (errorMessage != "0")
                {
                    error = ErrorCheckProject.SIGNAL;
                    return false;
                }
            }
            // errorMessage holds "0" after a passing loop, so it is cleared before success is
            // returned.
            errorMessage = "";
            error = ErrorCheckProject.NO_ERROR;
            return true;
        }

        #endregion

        #region License

        /// <summary>
        /// The licence gives the count of signals: 100, 250, 600, 1200 or 3000; any other leaves
        /// them unlimited (-1).
        /// </summary>
        public override void UpdateProjectLicense(string appLicense)
        {
            // Convert.ToInt32 throws on text that is not a number. "600" sets both limits to 600,
            // and "500" sets both to -1; both sides always get the same limit.
            int license = Convert.ToInt32(appLicense);
            int max = new[] { 100, 250, 600, 1200, 3000 }.Contains(license) ? license : -1;
            mInternal.maxObjects = max;
            mExternal.maxObjects = max;
        }

        /// <summary>
        /// The licence chosen by hand: 1 is 100 signals, 2 is 500, 3 is 3000; 0 takes the connected
        /// device's licence, or none.
        /// </summary>
        public override void SetManualLicense(int selectedIndex, string deviceLicense)
        {
            switch (selectedIndex)
            {
                case 1:
                    mInternal.maxObjects = mExternal.maxObjects = 100;
                    break;
                case 2:
                    mInternal.maxObjects = mExternal.maxObjects = 500;
                    break;
                case 3:
                    mInternal.maxObjects = mExternal.maxObjects = 3000;
                    break;
                default:
                    // Any other selection, 0 included, first clears the limit and then applies the
                    // device's licence when one was given.
                    mInternal.maxObjects = mExternal.maxObjects = -1;
                    if (!string.IsNullOrEmpty(deviceLicense))
                        UpdateProjectLicense(deviceLicense);
                    break;
            }
        }

        public override int GetActiveSignals()
        {
            return mInternal._knxObjects.Count(x => x.Enabled);
        }

        public override int GetMaxSignals()
        {
            return mInternal.maxObjects;
        }

        #endregion

        #region Windows

        public override InternalProtocol GetInternalProtocol()
        {
            return mInternal;
        }

        public override Form LoadInternalForm()
        {
            // TopLevel must be false before the form can sit inside the settings panel, which it
            // fills.
            frmInternalKNX form = (frmInternalKNX)GetInternalForm();
            form.UpdateInfo += UpdateInfoInternal;
            form.TopLevel = false;
            form.AutoScroll = true;
            form.Dock = DockStyle.Fill;
            return form;
        }

        public override void LoadInternalConfigOptions(Control _form)
        {
            frmInternalKNX form = (frmInternalKNX)_form;
            form.tb_physicalAddress.Text = JalvirixKnx.ConvertKNXPhysicalAddressToString(mInternal.physicalAddress);
            form.cb_useExtAddresses.Checked = mInternal.useExtendedAddresses;
        }

        private void UpdateInfoInternal(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            bool changed = false;
            switch (c.Name)
            {
                case "tb_physicalAddress":
                    int physicalAddress = JalvirixKnx.ConvertStringToPhysicalKNXAddress(c.Text);
                    // Compared before the assignment so a save is requested only on a real change;
                    // other control names change nothing.
                    changed = mInternal.physicalAddress != physicalAddress;
                    mInternal.physicalAddress = physicalAddress;
                    break;
                case "cb_useExtAddresses":
                    bool extended = ((CheckBox)c).Checked;
                    changed = mInternal.useExtendedAddresses != extended;
                    mInternal.useExtendedAddresses = extended;
                    break;
            }
            if (changed)
            {
                UpdateNeedSaveProtocol(sender, e);
            }
        }

        #endregion

        #region Devices

        /// <summary>
        /// Takes the devices and objects of the discovery window: the devices replace the list, each
        /// with its communication error signal, and the objects of each device are added in order
        /// of instance. REPLACE clears all the signals first.
        /// </summary>
        protected override void IntializeAllDevices(object sender, EventArgs e)
        {
            // The sender is the discovered device list, Args[0] holds the discovered objects and
            // Args[1] the import mode; the casts throw if they carry anything else.
            List<BACnetDevice> allDevices = (List<BACnetDevice>)sender;
            MyEventArgs myEvent = (MyEventArgs)e;
            List<BACNetClientObject> newObjects = (List<BACNetClientObject>)myEvent.Args[0];
            BacnetDiscoverImportMode mode = (BacnetDiscoverImportMode)myEvent.Args[1];
            // The device list is always replaced, while the signals are cleared only in REPLACE
            // mode; in any other mode the discovered objects are appended to the present ones.
            mExternal._bacDevices.Clear();
            if (mode == BacnetDiscoverImportMode.REPLACE)
            {
                mInternal._knxObjects.Clear();
                mExternal._bacObjects.Clear();
            }
            foreach (BACnetDevice device in allDevices)
            {
                mExternal._bacDevices.Add(device);
                DeleteDeviceVirtualSignals(device);
                CreateDeviceVirtualSignals(device);
                // Only objects of this device are added, lowest instance first, each appended at
                // the end of the list, so instances 7, 3 and 5 become rows in the order 3, 5, 7.
                foreach (BACNetClientObject obj in newObjects.Where(x => x.DeviceIndex == device.Index).OrderBy(x => x.BacInstance))
                {
                    CreateSignal(mInternal._knxObjects.Count, obj.Description, obj.DeviceIndex, obj.Type, obj.BacInstance);
                }
            }
            // Counts are refreshed before the save request and the grid rebuild, so both read the
            // new lists.
            UpdateCounts();
            UpdateNeedSaveProtocol("", e);
            UpdateSignals("", e);
        }

        /// <summary>
        /// Adds the objects of an EDE file, in order of instance.
        /// </summary>
        protected override void AddObjects(object sender, EventArgs e)
        {
            // Each object is appended at the end, its position being the current count; the grid
            // is not refreshed here.
            foreach (EdeObject obj in ((List<EdeObject>)sender).OrderBy(x => x.Instance))
            {
                CreateSignal(mInternal._knxObjects.Count, obj.Name, obj.DeviceIndex, obj.Type, obj.Instance);
            }
            UpdateCounts();
            UpdateNeedSaveProtocol("", e);
        }

        /// <summary>
        /// The device's communication error signal goes right after the last virtual signal, so
        /// the virtual rows stay together at the top.
        /// </summary>
        protected override void CreateDeviceVirtualSignals(BACnetDevice device)
        {
            // A device with a negative index gets no error signal.
            if (device.Index < 0)
                return;
            List<BACNetClientObject> virtualObjects = mExternal._bacObjects.Where(x => x.IsVirtual).ToList();
            // The new pair goes right after the highest virtual ConfigID: with virtual rows 0, 1
            // and 2 it gets 3, and with none it gets 0.
            int index = virtualObjects.Count == 0 ? 0 : virtualObjects.Max(x => x.ConfigID) + 1;
            // Both lists are shifted with the same argument so they stay aligned. The new pair is
            // then created with ConfigID index, and sorting by ConfigID afterwards puts it in its
            // place.
            mInternal.IncrementIdxConfig(index - 1);
            mExternal.IncrementIdxConfig(index - 1);
            mInternal.CreateKNXObject(index, index, "1.005", "Comm Error " + device.Name, false, true, false, false, true, true, 0, 0,
                GetDefaultGroupAddress(index), "", true, true, false, "0 - 1");
            mExternal.CreateBACnetObject(index, index, device.Index, BacnetType.BI, -1, true, true, true);
            // OrderBy returns new lists, which are assigned back; UpdateCounts keeps objectsCount
            // equal to the list sizes.
            mInternal._knxObjects = mInternal._knxObjects.OrderBy(x => x.ConfigID).ToList();
            mExternal._bacObjects = mExternal._bacObjects.OrderBy(x => x.ConfigID).ToList();
            UpdateCounts();
        }

        #endregion

        #region Signals

        /// <summary>
        /// A group address of main group 1 that follows the signal's position.
        /// </summary>
        private static string GetDefaultGroupAddress(int index)
        {
            // The sub group is the position plus one, carried into the middle group every 256:
            // index 0 gives 1/0/1, index 255 gives 1/1/0 and index 300 gives 1/1/45.
            return "1/" + ((index + 1) / 256) + "/" + ((index + 1) % 256);
        }

        /// <summary>
        /// The datapoint type that carries the value of a BACnet object: 1.001 (switch) for a
        /// binary, 5.010 (counter) for a multistate, 9.001 (temperature) for an analog.
        /// </summary>
        private static string GetDefaultDpt(BacnetType type)
        {
            // The binary test comes first, then multistate; every other type, analog included,
            // gets 9.001.
            if (JalvirixBACnet.TypeIsBinary(type))
                return "1.001";
            if (JalvirixBACnet.TypeIsMultistate(type))
                return "5.010";
            return "9.001";
        }

        /// <summary>
        /// Adds the pair for one BACnet object at the position index, its KNX object sending and
        /// answering what the gateway reads and receiving what it writes.
        /// </summary>
        private void CreateSignal(int index, string description, int devIndex, BacnetType type, int bacInstance)
        {
            // An input type gets only the positions given read set, an output type only those
            // given write, and a type that is neither gets both.
            bool write = !JalvirixBACnet.TypeIsInput(type);
            bool read = !JalvirixBACnet.TypeIsOutput(type);
            mInternal.CreateKNXObject(index, index, GetDefaultDpt(type), description, write, read, false, write, read, true, 0, 0,
                GetDefaultGroupAddress(index), "", false, false, false, "");
            // Both halves are created with the same ConfigID so they stay paired; callers sort or
            // append so that ConfigID equals the list position.
            mExternal.CreateBACnetObject(index, index, devIndex, type, bacInstance);
        }

        private void UpdateCounts()
        {
            // Called after each change to the lists in this class, so each objectsCount matches
            // its list.
            mInternal.objectsCount = mInternal._knxObjects.Count;
            mExternal.objectsCount = mExternal._bacObjects.Count;
        }

        public override bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {
            rows = new List<DataGridViewRow>();
            try
            {
                for (int i = 0; i < mInternal._knxObjects.Count; i++)
                {
                    // Each row holds the KNX columns, then the BACnet columns, then the conversion
                    // text and button cells, in that order, which the column offsets elsewhere
                    // rely on.
                    DataGridViewRow row = new DataGridViewRow();
                    mInternal.PopulateRow(ref row, i);
                    mExternal.PopulateRow(ref row, i);
                    PopulateExtraParameters(ref row, i);
                    // Rows of a disabled device are drawn in the disabled text colour, and virtual
                    // rows also get the virtual background.
                    Color foreColor = mExternal.IsEnabledDevice(mExternal._bacObjects[i]) ? JalvirixColors.FORE_CELL_ENABLED : JalvirixColors.FORE_CELL_DISABLED;
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        if (mInternal._knxObjects[i].IsVirtual)
                            cell.Style.BackColor = JalvirixColors.BACK_CELL_VIRTUAL;
                        cell.Style.ForeColor = foreColor;
                    }
                    rows.Add(row);
                    ApplyRowVisualization(row, i);
                    CheckThisRowSpecific(row, -1, rows.Count - 1);
                }
            }
            catch (Exception ex)
            {
                // On any failure no partial rows are returned: rows is null and the message
                // includes the exception text.
                errorMessage = Properties.Resources.message_errorDataGrid + ex.Message;
                rows = null;
                return false;
            }
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// The communication error rows keep their KNX object and BACnet device; their BACnet
        /// columns cannot change.
        /// </summary>
        public override DataGridViewRow CheckThisRowSpecific(DataGridViewRow row, int indexChanged, int rowIndex = -1)
        {
            // Cell 0 holds the 1-based row number, so the number 3 reads object 2.
            int index = Convert.ToInt32(row.Cells[0].Value) - 1;
            if (mInternal._knxObjects[index].IsVirtual)
            {
                row.Cells[mInternal.COL_DPT].ReadOnly = true;
                row.Cells[mInternal.columnsCount + mExternal.COL_DEVINDEX].ReadOnly = true;
                row.Cells[mInternal.columnsCount + mExternal.COL_TYPE].ReadOnly = true;
                row.Cells[mInternal.columnsCount + mExternal.COL_INSTANCE].ReadOnly = true;
                // The cell one past both halves' columns is the conversions button that
                // PopulateExtraParameters adds after the conversions text.
                row.Cells[mInternal.columnsCount + mExternal.columnsCount + 1].ReadOnly = true;
            }
            return row;
        }

        /// <summary>
        /// The conversions of the pair: their text and the button that opens their editor.
        /// </summary>
        private void PopulateExtraParameters(ref DataGridViewRow row, int i)
        {
            DataGridViewTextBoxCell textCell = new DataGridViewTextBoxCell();
            DataGridViewTextButtonCell buttonCell = new DataGridViewTextButtonCell();
            // The button's control sits two parents below the grid. The first selected cell gives
            // the pair by its row number, and the conversions text is the cell just left of the
            // button.
            buttonCell.ButtonClickHandler = delegate (object o, TextButton.TextButtonEventArgs e)
            {
                DataGridView grid = (DataGridView)((Control)o).Parent.Parent;
                DataGridViewCell cell = grid.SelectedCells[0];
                int index = Convert.ToInt32(cell.OwningRow.Cells[0].Value) - 1;
                DataGridViewCell conversionsCell = grid.Rows[cell.RowIndex].Cells[cell.ColumnIndex - 1];
                ConversionObject internalObject = JalvirixConversion.GetConversionObject(mInternal._knxObjects[index]);
                ConversionObject externalObject = JalvirixConversion.GetConversionObject(mExternal._bacObjects[index]);
                using (frmSelectConversion form = new frmSelectConversion(mFilters, mOperations, internalObject, externalObject, Internal_Protocol.KNX, External_Protocol.BACNET))
                {
                    form.ShowDialog();
                    // Both halves are replaced only when the dialog reports saveResults; otherwise
                    // they are left unchanged.
                    if (form.saveResults)
                    {
                        mInternal._knxObjects[index] = JalvirixConversion.ReplaceConversions(mInternal._knxObjects[index], form.InternalObject);
                        mExternal._bacObjects[index] = JalvirixConversion.ReplaceConversions(mExternal._bacObjects[index], form.ExternalObject);
                        SetConversionsCells(conversionsCell, e, index);
                        UpdateNeedSaveProtocol("", e);
                    }
                }
                // The click is marked handled whether or not anything was saved.
                e.Handled = true;
            };
            row.Cells.Add(textCell);
            row.Cells.Add(buttonCell);
            if (HasConversions(i))
            {
                textCell.Value = GetConversionsText(i);
                buttonCell.Value = "Enabled";
            }
            else
            {
                textCell.Value = "";
                buttonCell.Value = "-";
            }
            // A communication error row cannot open the conversions editor.
            buttonCell.ReadOnly = mInternal._knxObjects[i].IsVirtual;
        }

        private bool HasConversions(int i)
        {
            // True when either half has at least one filter or operation.
            return mInternal._knxObjects[i].FilterIDs.Count != 0 || mInternal._knxObjects[i].OperationIDs.Count != 0 ||
                   mExternal._bacObjects[i].FilterIDs.Count != 0 || mExternal._bacObjects[i].OperationIDs.Count != 0;
        }

        private string GetConversionsText(int i)
        {
            return JalvirixConversion.CreateStringFromConversions(mInternal._knxObjects[i].FilterIDs, mInternal._knxObjects[i].OperationIDs,
                mExternal._bacObjects[i].FilterIDs, mExternal._bacObjects[i].OperationIDs, -1);
        }

        private void SetConversionsCells(DataGridViewCell textCell, TextButton.TextButtonEventArgs e, int i)
        {
            textCell.Value = HasConversions(i) ? GetConversionsText(i) : "";
            // The button's new text goes back through e.Text rather than through the cell value.
            e.Text = HasConversions(i) ? "Enabled" : "-";
        }

        /// <summary>
        /// A new row: an analog input of no device, or after the row indexRow.
        /// </summary>
        public override DataGridViewRow CreateNewRow(int indexRow = -1)
        {
            // Appending gives the pair position Count. Inserting after row indexRow gives it that
            // row's ConfigID + 1, so after a row with ConfigID 4 the new pair gets 5 once both
            // lists are shifted.
            int index = indexRow == -1 ? mInternal._knxObjects.Count : mInternal._knxObjects[indexRow].ConfigID + 1;
            if (indexRow != -1)
            {
                mInternal.IncrementIdxConfig(indexRow);
                mExternal.IncrementIdxConfig(indexRow);
            }
            // A new pair is an analog input with no device (-1) and instance -1, named Obj_ plus
            // its ConfigID.
            CreateSignal(index, "Obj_" + index, -1, BacnetType.AI, -1);
            mInternal._knxObjects = mInternal._knxObjects.OrderBy(x => x.ConfigID).ToList();
            mExternal._bacObjects = mExternal._bacObjects.OrderBy(x => x.ConfigID).ToList();
            UpdateCounts();
            DataGridViewRow row = new DataGridViewRow();
            // Only an appended row is filled here; for an insert an empty row is returned.
            if (indexRow == -1)
            {
                mInternal.PopulateRow(ref row, index);
                mExternal.PopulateRow(ref row, index);
                PopulateExtraParameters(ref row, index);
            }
            return row;
        }

        public override void CreateRows(int count, int indexRow = -1)
        {
            // Without indexRow nothing is created.
            if (indexRow == -1)
                return;
            mInternal.IncrementIdxConfig(indexRow, count);
            mExternal.IncrementIdxConfig(indexRow, count);
            // Read after the shift, as ConfigID + 1 of the row at indexRow: with ConfigID 4 and
            // count 3, the new pairs get 5, 6 and 7.
            int first = mInternal._knxObjects[indexRow].ConfigID + 1;
            for (int i = first; i < first + count; i++)
            {
                CreateSignal(i, "Obj_" + i, -1, BacnetType.AI, -1);
            }
            mInternal._knxObjects = mInternal._knxObjects.OrderBy(x => x.ConfigID).ToList();
            mExternal._bacObjects = mExternal._bacObjects.OrderBy(x => x.ConfigID).ToList();
            UpdateCounts();
        }

        /// <summary>
        /// Removes the pair at index and numbers the rest by their position.
        /// </summary>
        public override void DeleteObject(int index)
        {
            // Both lists lose the same position, then every pair is renumbered so ConfigID and
            // ExternalID equal the new position; deleting position 1 of 4 turns 2 and 3 into 1 and
            // 2.
            mInternal._knxObjects.RemoveAt(index);
            mExternal._bacObjects.RemoveAt(index);
            for (int i = 0; i < mInternal._knxObjects.Count; i++)
            {
                KnxComObject knxObject = new KnxComObject(mInternal._knxObjects[i]);
                knxObject.ConfigID = (short)i;
                knxObject.ExternalID = i;
                mInternal._knxObjects[i] = knxObject;
                BACNetClientObject bacObject = new BACNetClientObject(mExternal._bacObjects[i]);
                bacObject.ConfigID = (short)i;
                bacObject.ExternalID = (short)i;
                mExternal._bacObjects[i] = bacObject;
            }
            UpdateCounts();
        }

        public override bool IsRemovableRow(int index)
        {
            // Fixed rows cannot be removed, and the KNX side decides for both halves.
            return !mInternal._knxObjects[index].IsFixed;
        }

        public override bool IsVirtualRow(int index)
        {
            return mInternal._knxObjects[index].IsVirtual;
        }

        public override int ModifyObjectsPosition(int index, SignalsMove move)
        {
            // Moving the first row up or the last row down does nothing and returns 0. Otherwise
            // the two KNX entries swap places and take the IDs of their new positions, mExternal
            // moves its row by one the same way, and 1 is returned.
            int other = move == SignalsMove.MOVE_UP ? index - 1 : index + 1;
            if (other < 0 || other >= mInternal._knxObjects.Count)
                return 0;
            KnxComObject knxObject = mInternal._knxObjects[index];
            mInternal._knxObjects[index] = mInternal._knxObjects[other];
            mInternal._knxObjects[other] = knxObject;
            mInternal._knxObjects[index].ConfigID = (short)index;
            mInternal._knxObjects[index].ExternalID = index;
            mInternal._knxObjects[other].ConfigID = (short)other;
            mInternal._knxObjects[other].ExternalID = other;
            mExternal.MoveRowByOne(index, move);
            return 1;
        }

        /// <summary>
        /// Drops the conversion references that point past the project's filters and operations.
        /// </summary>
        public override void UpdateConversionIndexes()
        {
            // References at or past the number of filters or operations are dropped on both
            // halves: with 2 operations left, any operation reference with index 2 or more goes.
            for (int i = 0; i < mInternal._knxObjects.Count; i++)
            {
                KnxComObject knxObject = new KnxComObject(mInternal._knxObjects[i]);
                knxObject.FilterIDs.RemoveAll(x => x.ConversionIndex > mFilters.Count - 1);
                knxObject.OperationIDs.RemoveAll(x => x.ConversionIndex > mOperations.Count - 1);
                mInternal._knxObjects[i] = knxObject;
            }
            for (int i = 0; i < mExternal._bacObjects.Count; i++)
            {
                BACNetClientObject bacObject = new BACNetClientObject(mExternal._bacObjects[i]);
                bacObject.FilterIDs.RemoveAll(x => x.ConversionIndex > mFilters.Count - 1);
                bacObject.OperationIDs.RemoveAll(x => x.ConversionIndex > mOperations.Count - 1);
                mExternal._bacObjects[i] = bacObject;
            }
        }

        public override List<int> GetListVisibleCols()
        {
            List<int> visibleCols = new List<int>();
            mInternal.GetVisibleColumns(visibleCols, 0);
            // BACnet column indexes are offset by the KNX column count, so the list matches the
            // row layout.
            mExternal.GetVisibleColumns(visibleCols, mInternal.columnsCount);
            return visibleCols;
        }

        public override Signals_Tab_Utils GetSpecificSignalsHandlers(Signals_Tab_Utils control)
        {
            // The BACnet naming and instance numbering controls are hidden; KNX group address
            // numbering and BACnet register numbering are wired instead.
            control.cb_autoBacName.Visible = false;
            control.b_autoEnumBacInstance.Visible = false;
            control.AutoEnumKNX += AutoEnumKNX;
            control.AutoEnumRegister += AutoEnumRegister;
            return control;
        }

        private void AutoEnumKNX(object sender, MyEventArgs e)
        {
            KnxAutoEnumStruct numbering = (KnxAutoEnumStruct)sender;
            DataGridViewSelectedCellCollection selectedCells = (DataGridViewSelectedCellCollection)e.Args[0];
            // A save is requested only when the numbering was applied.
            if (mInternal.AutoEnumGroupAddresses(numbering.StartAddress, numbering.Increment, numbering.Level, selectedCells, mInternal.columnsCount))
            {
                UpdateNeedSaveProtocol(sender, e);
            }
        }

        private void AutoEnumRegister(object sender, MyEventArgs e)
        {
            AutoEnumStruct numbering = (AutoEnumStruct)sender;
            DataGridViewSelectedCellCollection selectedCells = (DataGridViewSelectedCellCollection)e.Args[0];
            // The KNX column count tells mExternal where its columns start in the selection.
            if (mExternal.AutoEnumRegisters(numbering.StartIndex, numbering.Increment, selectedCells, mInternal.columnsCount))
            {
                UpdateNeedSaveProtocol(sender, e);
            }
        }

        public override string GetButtonValue(object value, int columnIndex)
        {
            // KNX flag cells cycle to their next value; any other cell keeps its value, as text.
            if (columnIndex < mInternal.columnsCount)
            {
                return mInternal.GetNextFlagValue(Convert.ToString(value), columnIndex);
            }
            return Convert.ToString(value);
        }

        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            if (columnIndex < mInternal.columnsCount)
                return mInternal.CheckColumnMultiselect(columnIndex);
            if (columnIndex < mInternal.columnsCount + mExternal.columnsCount)
                return mExternal.CheckColumnMultiselect(columnIndex);
            // Columns past both halves, which are the conversion cells, accept a multi-change.
            return true;
        }

        public override bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            // A value is accepted only when both halves accept it; the BACnet half gets the column
            // shifted by the KNX column count.
            return mInternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex) &&
                   mExternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex - mInternal.columnsCount);
        }

        /// <summary>
        /// Imports the signals of a workbook: added after the present ones, or in place of all but
        /// the communication error signals. Any failure restores the signals as they were.
        /// </summary>
        public override void PopulateProjectFromDataGridView(DataGridView dgv_excel, bool addSignals)
        {
            // ToList makes new lists holding the same objects, so the backups keep the former
            // membership and order of both halves.
            List<KnxComObject> knxBackup = mInternal._knxObjects.ToList();
            List<BACNetClientObject> bacBackup = mExternal._bacObjects.ToList();
            int error = -1;
            try
            {
                if (!addSignals)
                {
                    // In replace mode only the virtual communication error pairs are kept.
                    mInternal._knxObjects = mInternal._knxObjects.Where(x => x.IsVirtual).ToList();
                    mExternal._bacObjects = mExternal._bacObjects.Where(x => x.IsVirtual).ToList();
                }
                for (int y = 0; y < dgv_excel.Rows.Count; y++)
                {
                    // The row number reported on failure is y when adding and y + 1 when
                    // replacing.
                    error = addSignals ? y : y + 1;
                    DataGridViewRow row = dgv_excel.Rows[y];
                    // Rows whose BACnet instance cell shows "-" are skipped; an empty cell makes
                    // ToString throw, which restores the backup.
                    if (row.Cells[mInternal.columnsCount + mExternal.COL_INSTANCE].Value.ToString() == "-")
                        continue;
                    // Each imported pair is appended, both halves taking the same position as
                    // their index.
                    int index = mInternal._knxObjects.Count;
                    mInternal._knxObjects.Add(mInternal.ExtractObjectInfoFromRow(row, 0, index));
                    mExternal._bacObjects.Add(mExternal.ExtractObjectInfoFromRow(row, mInternal.columnsCount, index));
                }
                // Renumbers every pair, kept and imported, so ConfigID and ExternalID equal its
                // position.
                for (int i = 0; i < mInternal._knxObjects.Count; i++)
                {
                    mInternal._knxObjects[i].ConfigID = (short)i;
                    mInternal._knxObjects[i].ExternalID = i;
                    mExternal._bacObjects[i].ConfigID = (short)i;
                    mExternal._bacObjects[i].ExternalID = (short)i;
                }
                UpdateCounts();
                UpdateSignals("", new EventArgs());
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                // error is still -1 when the failure came before the first workbook row, and the
                // general message is then shown without a row number.
                MetroMessageBox.Show(Application.OpenForms[0], error == -1 ? Properties.Resources.message_unableUpdate : Properties.Resources.message_unableUpdateIndex + error,
                    "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The lists present before the import are put back, and the counts are refreshed.
                mInternal._knxObjects = knxBackup;
                mExternal._bacObjects = bacBackup;
                UpdateCounts();
            }
        }

        /// <summary>
        /// The worse of the KNX half's and the BACnet half's results.
        /// </summary>
        public override RowValidation CheckExcelRowIntegrity(DataGridViewRow row, out string errorMessage)
        {
            // An ERROR from the KNX half is returned at once; otherwise the BACnet result wins
            // when its value is higher in RowValidation, and its message comes with it.
            RowValidation result = mInternal.CheckThisExcelRow(CopyCells(row, 0, mInternal.columnsCount), out errorMessage);
            if (result == RowValidation.ERROR)
                return result;
            string externalMessage;
            RowValidation externalResult = mExternal.CheckThisExcelRow(CopyCells(row, mInternal.columnsCount, mExternal.columnsCount), out externalMessage);
            if (externalResult > result)
            {
                errorMessage = externalMessage;
                return externalResult;
            }
            return result;
        }

        #endregion

        #region Gateway values

        /// <summary>
        /// A line starting with "0" is the KNX side's; any other the BACnet side's.
        /// </summary>
        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam)
        {
            try
            {
                // Trailing CR and LF are removed before the prefix test and before either side
                // parses the text.
                line = line.TrimEnd('\r', '\n');
                if (line.StartsWith("0"))
                    mInternal.ParseInternalChangeOfValue(line, ref value, ref id);
                else
                    mExternal.ParseExternalChangeOfValue(line, ref value, ref id, ref optParam);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                // On a failure, id and value are both set to -1.
                id = -1;
                value = -1;
            }
        }

        /// <summary>
        /// Column 1 of the diagnostic signals grid (the KNX value) writes through KNX; the others through
        /// BACnet with the given priority.
        /// </summary>
        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int objConfigId, string priority = "16")
        {
            try
            {
                // The priority is passed only to the BACnet side; by default it is "16".
                if (columnIndex == 1)
                    return mInternal.CreateInternalUpdateValueLine(value, objConfigId, rowIndex);
                return mExternal.CreateExternalUpdateValueLine(value, objConfigId, priority);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return "";
            }
        }

        public override string CreateAskValueLine(int columnIndex, int objConfigID)
        {
            try
            {
                // Column 1 asks the KNX side for its value; any other column asks the BACnet side.
                if (columnIndex == 1)
                    return mInternal.CreateInternalAskValueLine(objConfigID);
                return mExternal.CreateExternalAskValueLine(objConfigID);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return "";
            }
        }

        public override string[] CreateAskValueLines(int objConfigID)
        {
            try
            {
                // The KNX request comes first, then the BACnet one; a failure of either gives two
                // empty strings.
                return new[] { mInternal.CreateInternalAskValueLine(objConfigID), mExternal.CreateExternalAskValueLine(objConfigID) };
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return new[] { "", "" };
            }
        }

        #endregion
    }
}
