/*
 * Pairs a Modbus slave register list with a BACnet client object list, keeping both lists in the
 * same order so that each grid row is one pair. Discovery, EDE import, grid inserts and workbook
 * imports all add pairs through CreateSignal, which puts each new register on the next free
 * address. Every BACnet device also gets one virtual communication error pair, kept among the
 * virtual rows at the top. CheckProject validates the project, and the licence sets one cap on
 * enabled signals for both sides. PreXBLActions builds the enabled, sorted and cross-linked lists
 * that are sent, and value lines from the gateway are routed to the Modbus or BACnet side.
 */
using JalvirixComm;
using MetroFramework;
using QuameTix.Common;
using QuameTix.Protocols;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.External;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.MB.Internal;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Projects
{
    /// <summary>
    /// Project that pairs a Modbus slave internal protocol with a BACnet client external protocol:
    /// each register of the slave stands for one object of a BACnet device that the gateway reads
    /// or writes. Row i of the signals grid is mInternal.MbsObjects[i] joined with
    /// mExternal._bacObjects[i], so every insert, delete or move touches both lists the same way.
    /// Each BACnet device has a virtual communication error signal at the top of the list.
    /// </summary>
    public class ProjectMbsBacnet : ProjectBacnetClient
    {
        /// <summary>
        /// Private to this class; outside code reaches it through GetInternalProtocol.
        /// </summary>
        private InternalMbs mInternal;

        public override CompId CompatibilityID { get { return CompId.IBOX_MBS_BAC; } }

        public ProjectMbsBacnet(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, initializeForm)
        {
            // This project creates its own InternalMbs; the grid and numbering events of both
            // sides go to UpdateThisSignal and AutoEnumRegistersHandler.
            mInternal = new InternalMbs(false, initializeForm);
            mInternal.UpdateObjectInDataGridView += UpdateThisSignal;
            mInternal.AutoEnumRegistersHandler += AutoEnumRegistersHandler;
            // mExternal is replaced after the base constructor has run, with a BACnet client told
            // that its internal side is Modbus. The handlers below attach to this new instance.
            mExternal = new ExternalBacNet(Internal_Protocol.MBS, initializeForm);
            mExternal.UpdateObjectInDataGridView += UpdateThisSignal;
            mExternal.AutoEnumRegistersHandler += AutoEnumRegistersHandler;
            OemCodes.Add(0);
        }

        /// <summary>
        /// In every grid row the BACnet columns follow this many Modbus columns, so external column
        /// indexes are offset by it throughout this class.
        /// </summary>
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
        /// Builds the enabled lists that go to the gateway: the pairs whose register is enabled and
        /// whose BACnet device is enabled, the registers in order of address and bit, linked both
        /// ways once the BACnet side is sorted, and each device pointed at the register of its
        /// communication error signal.
        /// </summary>
        public override bool PreXBLActions(out string messageError)
        {
            messageError = "";
            try
            {
                mInternal.EnabledMbsObjects = new List<MbsObject>();
                mExternal._enabledBacObjects = new List<BACNetClientObject>();
                mExternal._enabledVirtualBacObjects = new List<BACNetClientObject>();
                mExternal._enabledBacDevices = new List<BACnetDevice>();
                // A pair joins only if its register is enabled and its BACnet object's device is
                // enabled. Virtual and real BACnet objects go to separate enabled lists.
                for (int i = 0; i < mInternal.MbsObjects.Count; i++)
                {
                    if (!mInternal.MbsObjects[i].isEnabled || !mExternal.IsEnabledDevice(mExternal._bacObjects[i]))
                    {
                        continue;
                    }
                    MbsObject mbsObject = new MbsObject(mInternal.MbsObjects[i]);
                    BACNetClientObject bacObject = new BACNetClientObject(mExternal._bacObjects[i]);
                    // For now ExternalID holds the register's position in the unsorted enabled
                    // list.
                    bacObject.ExternalID = (short)mInternal.EnabledMbsObjects.Count;
                    if (mInternal.MbsObjects[i].isVirtual)
                    {
                        // A communication error signal has no BACnet object on the device: the
                        // gateway sets it from the device's state.
                        mbsObject.externalID = (short)-1;
                        mExternal._enabledVirtualBacObjects.Add(bacObject);
                    }
                    else
                    {
                        // For now externalID is the position in the real BACnet list; it is reset
                        // below once that list is sorted.
                        mbsObject.externalID = (short)mExternal._enabledBacObjects.Count;
                        mExternal._enabledBacObjects.Add(bacObject);
                    }
                    mInternal.EnabledMbsObjects.Add(mbsObject);
                }

                // The registers go in order of address and bit; the BACnet objects follow their
                // register to its new position.
                List<MbsObject> unsorted = mInternal.EnabledMbsObjects;
                // ThenBy puts registers with the same address in bit order.
                mInternal.EnabledMbsObjects = unsorted.OrderBy(x => x.address).ThenBy(x => x.bit).ToList();
                foreach (List<BACNetClientObject> bacObjects in new[] { mExternal._enabledBacObjects, mExternal._enabledVirtualBacObjects })
                {
                    for (int i = 0; i < bacObjects.Count; i++)
                    {
                        BACNetClientObject bacObject = new BACNetClientObject(bacObjects[i]);
                        // unsorted still holds the registers in gathering order, so
                        // unsorted[ExternalID] finds the register and IndexOf finds its new place.
                        // Example: V at address 0, A at 10 and B at 2 are gathered as 0, 1, 2 and
                        // sorted as V, B, A; the BACnet IDs become 0 for V, 2 for A and 1 for B.
                        bacObject.ExternalID = (short)mInternal.EnabledMbsObjects.IndexOf(unsorted[bacObject.ExternalID]);
                        bacObjects[i] = bacObject;
                    }
                }

                // _enabledBacDevices starts this method empty and is indexed by DeviceIndex
                // further down, so it must be mounted before that loop.
                mExternal.MountDevicesArray();
                // After this call the positions in _enabledBacObjects may no longer match the
                // externalIDs set in the first loop, which the next loop corrects.
                mExternal.SortBACObjectsArray();

                // After the BACnet side is sorted, each register points at its object's position.
                for (int i = 0; i < mExternal._enabledBacObjects.Count; i++)
                {
                    // ExternalID here already holds the sorted register position from the relink
                    // above.
                    int mbsIndex = mExternal._enabledBacObjects[i].ExternalID;
                    MbsObject mbsObject = new MbsObject(mInternal.EnabledMbsObjects[mbsIndex]);
                    mbsObject.externalID = (short)i;
                    mInternal.EnabledMbsObjects[mbsIndex] = mbsObject;
                }

                for (int i = 0; i < mExternal._enabledVirtualBacObjects.Count; i++)
                {
                    // DeviceIndex is used as a position in _enabledBacDevices, so it must match
                    // the order in which the devices were mounted.
                    int deviceIndex = mExternal._enabledVirtualBacObjects[i].DeviceIndex;
                    BACnetDevice device = new BACnetDevice(mExternal._enabledBacDevices[deviceIndex]);
                    // The device takes the sorted register position of its communication error
                    // signal.
                    device.ErrExternalID = mExternal._enabledVirtualBacObjects[i].ExternalID;
                    mExternal._enabledBacDevices[deviceIndex] = device;
                }

                // Runs last, on the final sorted and linked lists.
                CreateConversionsTable();
            }
            catch (Exception ex)
            {
                // Logged; the caller gets false and the resource message.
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
            activeConversions = new List<Conversion>();
            // No remappings are sent from this project: activeMappings starts empty.
            activeMappings = new List<RemapLut>();
            for (int i = 0; i < mInternal.EnabledMbsObjects.Count; i++)
            {
                int convPos = 0xFF;
                MbsObject mbsObject = new MbsObject(mInternal.EnabledMbsObjects[i]);
                // Both sides add to the same activeConversions list, and each ID stored is the
                // position that CreateConversionList returns in it.
                if (mbsObject.filterIDs.Count > 0 || mbsObject.operationIDs.Count > 0)
                {
                    convPos = JalvirixConversion.CreateConversionList(mbsObject.filterIDs, mbsObject.operationIDs, mFilters, mOperations, activeConversions);
                }
                mbsObject.conversionID = (short)convPos;
                mInternal.EnabledMbsObjects[i] = mbsObject;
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
            errorMessage = "";
            // Checks run in a fixed order and the first failure ends the check: enabled signals,
            // Modbus parameters, BACnet parameters, licence, each BACnet object, then register
            // overlap.
            if (!mInternal.CheckMinimumObjectEnabled())
            {
                error = ErrorCheckProject.NO_SIGNALS;
                return false;
            }
            if (!mInternal.CheckMBSParams)
            {
                error = ErrorCheckProject.GENERAL;
                errorMessage = "Error checking Modbus parameters";
                return false;
            }
            if (!mExternal.CheckBACnetParams(isDHCP))
            {
                error = ErrorCheckProject.GENERAL;
                errorMessage = "Error checking BACnet parameters";
                return false;
            }
            // -1 means no limit. Example: with MaxObjects 100 and 101 enabled registers the result
            // is LICENSE, with the resource text followed by 100.
            if (mInternal.MaxObjects != -1 && mInternal.MbsObjects.Count(x => x.isEnabled) > mInternal.MaxObjects)
            {
                error = ErrorCheckProject.LICENSE;
                errorMessage = Properties.Resources.error_maxObjects + mInternal.MaxObjects;
                return false;
            }
            for (int i = 0; i < mInternal.MbsObjects.Count; i++)
            {
                // Disabled registers and rows rejected by IsEnabledObject are skipped.
                if (!mInternal.MbsObjects[i].isEnabled || !IsEnabledObject(i))
                {
                    continue;
                }
                // Virtual rows have no BACnet object on a device to check.
                if (!mInternal.MbsObjects[i].isVirtual)
                {
                    errorMessage = mExternal.CheckProjectObjects(mExternal._bacObjects[i], ref firstError);
                    // "0" is the success value of CheckProjectObjects; anything else is the error
                    // message.
                    if (errorMessage != "0")
                    {
                        error = ErrorCheckProject.SIGNAL;
                        return false;
                    }
                }
            }
            // Two enabled registers may not overlap.
            errorMessage = mInternal.CheckProjectObjects(mInternal.MbsObjects.Where((x, i) => x.isEnabled && IsEnabledObject(i)).ToList(), ref firstError);
            if (errorMessage != "0")
            {
                error = ErrorCheckProject.SIGNAL;
                return false;
            }
            // The message is cleared, because the last check left "0" in it.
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
            // Convert.ToInt32 throws on text that is not a number, and null gives 0. Zero, like
            // any count not in the list, leaves both sides unlimited. Example: "600" sets 600, and
            // "500" sets -1.
            int license = Convert.ToInt32(appLicense);
            int max = new[] { 100, 250, 600, 1200, 3000 }.Contains(license) ? license : -1;
            mInternal.MaxObjects = max;
            // Both sides always get the same cap.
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
                    mInternal.MaxObjects = mExternal.maxObjects = 100;
                    break;
                case 2:
                    mInternal.MaxObjects = mExternal.maxObjects = 500;
                    break;
                case 3:
                    mInternal.MaxObjects = mExternal.maxObjects = 3000;
                    break;
                default:
                    // The cap is cleared first, so with no device licence both sides stay
                    // unlimited. This branch also handles any index other than 1 to 3.
                    mInternal.MaxObjects = mExternal.maxObjects = -1;
                    if (!string.IsNullOrEmpty(deviceLicense))
                        UpdateProjectLicense(deviceLicense);
                    break;
            }
        }

        /// <summary>
        /// Counts every enabled register, virtual ones included.
        /// </summary>
        public override int GetActiveSignals()
        {
            return mInternal.MbsObjects.Count(x => x.isEnabled);
        }

        public override int GetMaxSignals()
        {
            return mInternal.MaxObjects;
        }

        #endregion

        #region Windows

        public override InternalProtocol GetInternalProtocol()
        {
            return mInternal;
        }

        public override Form LoadInternalForm()
        {
            // The cast requires GetInternalForm to return a frmInternalMBS.
            frmInternalMBS form = (frmInternalMBS)GetInternalForm();
            form.UpdateInfo += UpdateInfoInternal;
            // The address mode choice is switched off on this project.
            form.SetAddressModeEnabled(false, false);
            form.TopLevel = false;
            form.AutoScroll = true;
            form.Dock = DockStyle.Fill;
            return form;
        }

        public override void LoadInternalConfigOptions(Control _form)
        {
            mInternal.LoadFormOptions((frmInternalMBS)_form);
        }

        private void UpdateInfoInternal(object sender, EventArgs e)
        {
            bool changed = false;
            bool signalsChanged = false;
            // changed marks the project as needing a save; signalsChanged redraws the signals
            // grid.
            mInternal.UpdateInfoInternal(sender, e, ref changed, ref signalsChanged);
            if (changed)
                UpdateNeedSaveProtocol(sender, e);
            if (signalsChanged)
                UpdateSignals("", e);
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
            // The devices arrive as the sender, the objects as the first event argument and the
            // import mode as the second.
            List<BACnetDevice> allDevices = (List<BACnetDevice>)sender;
            MyEventArgs myEvent = (MyEventArgs)e;
            List<BACNetClientObject> newObjects = (List<BACNetClientObject>)myEvent.Args[0];
            BacnetDiscoverImportMode mode = (BacnetDiscoverImportMode)myEvent.Args[1];
            // The device list is always rebuilt from the window's list. Signals are cleared only
            // in REPLACE mode, so other modes keep the existing pairs and append to them.
            mExternal._bacDevices.Clear();
            if (mode == BacnetDiscoverImportMode.REPLACE)
            {
                mInternal.MbsObjects.Clear();
                mExternal._bacObjects.Clear();
            }
            foreach (BACnetDevice device in allDevices)
            {
                mExternal._bacDevices.Add(device);
                DeleteDeviceVirtualSignals(device);
                CreateDeviceVirtualSignals(device);
                // Objects are matched to a device by DeviceIndex against device.Index. Each is
                // created at the current register count, so it becomes the last row.
                foreach (BACNetClientObject obj in newObjects.Where(x => x.DeviceIndex == device.Index).OrderBy(x => x.BacInstance))
                {
                    CreateSignal(mInternal.MbsObjects.Count, obj.Description, obj.DeviceIndex, obj.Type, obj.BacInstance);
                }
            }
            // Counts are refreshed once, after all devices have been added.
            UpdateCounts();
            UpdateNeedSaveProtocol("", e);
            UpdateSignals("", e);
        }

        /// <summary>
        /// Adds the objects of an EDE file, in order of instance.
        /// </summary>
        protected override void AddObjects(object sender, EventArgs e)
        {
            // Each object is appended as the last row; the grid is not redrawn here, only the save
            // flag is set.
            foreach (EdeObject obj in ((List<EdeObject>)sender).OrderBy(x => x.Instance))
            {
                CreateSignal(mInternal.MbsObjects.Count, obj.Name, obj.DeviceIndex, obj.Type, obj.Instance);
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
            // A device with a negative index gets no signal.
            if (device.Index < 0)
                return;
            List<BACNetClientObject> virtualObjects = mExternal._bacObjects.Where(x => x.IsVirtual).ToList();
            // Example: virtual rows with ConfigIDs 0 and 1 put the new pair at 2; with no virtual
            // rows it goes to 0.
            int index = virtualObjects.Count == 0 ? 0 : virtualObjects.Max(x => x.ConfigID) + 1;
            // Both lists get the same IncrementIdxConfig call, so their config IDs stay paired.
            mInternal.IncrementIdxConfig(index - 1);
            mExternal.IncrementIdxConfig(index - 1);
            // The register is read-only and placed on the next free address; its partner is a
            // binary input on the device.
            mInternal.CreateMBSObject(index, index, "Comm Error " + device.Name, true, 16, 0, GetNextFreeAddress(), InternalMbs.NO_BIT,
                (int)MbsReadWrite.READ, true, true);
            mExternal.CreateBACnetObject(index, index, device.Index, BacnetType.BI, -1, true, true, true);
            // Sorting by config ID moves the new pair from the end of the lists to its numbered
            // position.
            mInternal.MbsObjects = mInternal.MbsObjects.OrderBy(x => x.configID).ToList();
            mExternal._bacObjects = mExternal._bacObjects.OrderBy(x => x.ConfigID).ToList();
            UpdateCounts();
        }

        #endregion

        #region Signals

        /// <summary>
        /// The first register after the last one that a signal takes.
        /// </summary>
        private int GetNextFreeAddress()
        {
            // Example: a register at 0 that takes one register and one at 5 that takes two give 7.
            // The highest end wins even if lower addresses are free, and an empty list starts at
            // 0.
            return mInternal.MbsObjects.Count == 0 ? 0 : mInternal.MbsObjects.Max(x => x.address + x.RegistersCount());
        }

        /// <summary>
        /// Adds the pair for one BACnet object at the position index, on the next free register:
        /// a 16-bit register, signed for an analog and unsigned for a binary or a multistate, that
        /// the Modbus master only reads for an input and also writes for any other object.
        /// </summary>
        private void CreateSignal(int index, string description, int devIndex, BacnetType type, int bacInstance)
        {
            // The new-row methods pass -1 as device index and instance for a pair not yet bound to
            // a device.
            int format = JalvirixBACnet.TypeIsAnalog(type) ? 1 : 0;
            MbsReadWrite readWrite = JalvirixBACnet.TypeIsInput(type) ? MbsReadWrite.READ : MbsReadWrite.READWRITE;
            // configID and externalID both start as index, as on the BACnet side.
            mInternal.CreateMBSObject(index, index, description, true, 16, format, GetNextFreeAddress(), InternalMbs.NO_BIT, (int)readWrite);
            mExternal.CreateBACnetObject(index, index, devIndex, type, bacInstance);
        }

        private void UpdateCounts()
        {
            // Both counts are kept equal to their lists; every method that changes the number of
            // pairs ends by calling this.
            mInternal.ObjectsCount = mInternal.MbsObjects.Count;
            mExternal.objectsCount = mExternal._bacObjects.Count;
        }

        public override bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {
            rows = new List<DataGridViewRow>();
            try
            {
                // Each row is built from the Modbus cells, then the BACnet cells, then the
                // conversions text and button. A BACnet column therefore sits at the Modbus column
                // count plus its own index.
                for (int i = 0; i < mInternal.MbsObjects.Count; i++)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    mInternal.PopulateRow(ref row, i);
                    mExternal.PopulateRow(ref row, i);
                    PopulateExtraParameters(ref row, i);
                    // Rows of a disabled device are greyed out; virtual rows also get their own
                    // background.
                    Color foreColor = mExternal.IsEnabledDevice(mExternal._bacObjects[i]) ? JalvirixColors.FORE_CELL_ENABLED : JalvirixColors.FORE_CELL_DISABLED;
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        if (mInternal.MbsObjects[i].isVirtual)
                            cell.Style.BackColor = JalvirixColors.BACK_CELL_VIRTUAL;
                        cell.Style.ForeColor = foreColor;
                    }
                    rows.Add(row);
                    ApplyRowVisualization(row, i);
                    // The new row's position is passed so that virtual rows are locked as they are
                    // built.
                    CheckThisRowSpecific(row, -1, rows.Count - 1);
                }
            }
            catch (Exception ex)
            {
                // Any failure returns no rows and a message ending in the exception text.
                errorMessage = Properties.Resources.message_errorDataGrid + ex.Message;
                rows = null;
                return false;
            }
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// The communication error rows keep their register format and BACnet device; their BACnet
        /// columns cannot change.
        /// </summary>
        public override DataGridViewRow CheckThisRowSpecific(DataGridViewRow row, int indexChanged, int rowIndex = -1)
        {
            // Column 0 holds the 1-based row number, so the value 3 means index 2.
            int index = Convert.ToInt32(row.Cells[0].Value) - 1;
            if (mInternal.MbsObjects[index].isVirtual)
            {
                row.Cells[mInternal.COL_LENBITS].ReadOnly = true;
                row.Cells[mInternal.COL_FORMAT].ReadOnly = true;
                row.Cells[mInternal.COL_BIT].ReadOnly = true;
                row.Cells[mInternal.COL_RW].ReadOnly = true;
                row.Cells[mInternal.columnsCount + mExternal.COL_DEVINDEX].ReadOnly = true;
                row.Cells[mInternal.columnsCount + mExternal.COL_TYPE].ReadOnly = true;
                row.Cells[mInternal.columnsCount + mExternal.COL_INSTANCE].ReadOnly = true;
                // The cells run Modbus columns, BACnet columns, the text cell, then the
                // conversions button, so this index is the button.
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
            buttonCell.ButtonClickHandler = delegate (object o, TextButton.TextButtonEventArgs e)
            {
                // The button control sits two parents below the grid, and the grid's first
                // selected cell is taken as the clicked one.
                DataGridView grid = (DataGridView)((Control)o).Parent.Parent;
                DataGridViewCell cell = grid.SelectedCells[0];
                int index = Convert.ToInt32(cell.OwningRow.Cells[0].Value) - 1;
                // The conversions text cell is the column just left of the button.
                DataGridViewCell conversionsCell = grid.Rows[cell.RowIndex].Cells[cell.ColumnIndex - 1];
                ConversionObject internalObject = JalvirixConversion.GetConversionObject(mInternal.MbsObjects[index]);
                ConversionObject externalObject = JalvirixConversion.GetConversionObject(mExternal._bacObjects[index]);
                using (frmSelectConversion form = new frmSelectConversion(mFilters, mOperations, internalObject, externalObject, Internal_Protocol.MBS, External_Protocol.BACNET))
                {
                    form.ShowDialog();
                    // Nothing changes unless the dialog was saved; then both halves take their new
                    // conversions and the cells are refreshed.
                    if (form.saveResults)
                    {
                        mInternal.MbsObjects[index] = JalvirixConversion.ReplaceConversions(mInternal.MbsObjects[index], form.InternalObject);
                        mExternal._bacObjects[index] = JalvirixConversion.ReplaceConversions(mExternal._bacObjects[index], form.ExternalObject);
                        SetConversionsCells(conversionsCell, e, index);
                        UpdateNeedSaveProtocol("", e);
                    }
                }
                // Marked as handled whether or not the dialog saved.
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
            // Virtual rows get a read-only button, so no conversions can be set on them from the
            // grid.
            buttonCell.ReadOnly = mInternal.MbsObjects[i].isVirtual;
        }

        private bool HasConversions(int i)
        {
            return mInternal.MbsObjects[i].filterIDs.Count != 0 || mInternal.MbsObjects[i].operationIDs.Count != 0 ||
                   mExternal._bacObjects[i].FilterIDs.Count != 0 || mExternal._bacObjects[i].OperationIDs.Count != 0;
        }

        private string GetConversionsText(int i)
        {
            return JalvirixConversion.CreateStringFromConversions(mInternal.MbsObjects[i].filterIDs, mInternal.MbsObjects[i].operationIDs,
                mExternal._bacObjects[i].FilterIDs, mExternal._bacObjects[i].OperationIDs, -1);
        }

        private void SetConversionsCells(DataGridViewCell textCell, TextButton.TextButtonEventArgs e, int i)
        {
            textCell.Value = HasConversions(i) ? GetConversionsText(i) : "";
            // The button text is set through the event rather than through the cell value.
            e.Text = HasConversions(i) ? "Enabled" : "-";
        }

        /// <summary>
        /// A new row: an analog input of no device, or after the row indexRow.
        /// </summary>
        public override DataGridViewRow CreateNewRow(int indexRow = -1)
        {
            // Example: inserting after a row with configID 4 gives index 5. With -1 the pair goes
            // last, with index equal to the count.
            int index = indexRow == -1 ? mInternal.MbsObjects.Count : mInternal.MbsObjects[indexRow].configID + 1;
            if (indexRow != -1)
            {
                // Both lists shift with the same call, keeping their config IDs paired.
                mInternal.IncrementIdxConfig(indexRow);
                mExternal.IncrementIdxConfig(indexRow);
            }
            CreateSignal(index, "Obj_" + index, -1, BacnetType.AI, -1);
            mInternal.MbsObjects = mInternal.MbsObjects.OrderBy(x => x.configID).ToList();
            mExternal._bacObjects = mExternal._bacObjects.OrderBy(x => x.ConfigID).ToList();
            UpdateCounts();
            DataGridViewRow row = new DataGridViewRow();
            // Only an appended row is filled; for an insertion the row comes back empty.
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
            // Only an insertion after a row is handled; with -1 nothing is created.
            if (indexRow == -1)
                return;
            mInternal.IncrementIdxConfig(indexRow, count);
            mExternal.IncrementIdxConfig(indexRow, count);
            // Example: after a row with configID 3 and a count of 2, pairs 4 and 5 are created,
            // then sorted into place.
            int first = mInternal.MbsObjects[indexRow].configID + 1;
            for (int i = first; i < first + count; i++)
            {
                CreateSignal(i, "Obj_" + i, -1, BacnetType.AI, -1);
            }
            mInternal.MbsObjects = mInternal.MbsObjects.OrderBy(x => x.configID).ToList();
            mExternal._bacObjects = mExternal._bacObjects.OrderBy(x => x.ConfigID).ToList();
            UpdateCounts();
        }

        /// <summary>
        /// Removes the pair at index and numbers the rest by their position.
        /// </summary>
        public override void DeleteObject(int index)
        {
            // Both lists lose the same index, so the rows stay paired.
            mInternal.MbsObjects.RemoveAt(index);
            mExternal._bacObjects.RemoveAt(index);
            for (int i = 0; i < mInternal.MbsObjects.Count; i++)
            {
                MbsObject mbsObject = new MbsObject(mInternal.MbsObjects[i]);
                mbsObject.configID = (short)i;
                // externalID also goes back to the position; PreXBLActions sets the values that
                // are sent.
                mbsObject.externalID = (short)i;
                mInternal.MbsObjects[i] = mbsObject;
                BACNetClientObject bacObject = new BACNetClientObject(mExternal._bacObjects[i]);
                bacObject.ConfigID = (short)i;
                bacObject.ExternalID = (short)i;
                mExternal._bacObjects[i] = bacObject;
            }
            UpdateCounts();
        }

        public override bool IsRemovableRow(int index)
        {
            // A row is removable unless its register is fixed.
            return !mInternal.MbsObjects[index].isFixed;
        }

        public override bool IsVirtualRow(int index)
        {
            return mInternal.MbsObjects[index].isVirtual;
        }

        public override int ModifyObjectsPosition(int index, SignalsMove move)
        {
            // Example: index 0 with MOVE_UP gives -1, so nothing moves and 0 is returned; a
            // completed swap returns 1.
            int other = move == SignalsMove.MOVE_UP ? index - 1 : index + 1;
            if (other < 0 || other >= mInternal.MbsObjects.Count)
                return 0;
            MbsObject mbsObject = mInternal.MbsObjects[index];
            mInternal.MbsObjects[index] = mInternal.MbsObjects[other];
            mInternal.MbsObjects[other] = mbsObject;
            // The registers are swapped and renumbered by position; the BACnet side moves itself
            // through MoveRowByOne.
            mInternal.MbsObjects[index].configID = (short)index;
            mInternal.MbsObjects[index].externalID = (short)index;
            mInternal.MbsObjects[other].configID = (short)other;
            mInternal.MbsObjects[other].externalID = (short)other;
            mExternal.MoveRowByOne(index, move);
            return 1;
        }

        /// <summary>
        /// Drops the conversion references that point past the project's filters and operations.
        /// </summary>
        public override void UpdateConversionIndexes()
        {
            for (int i = 0; i < mInternal.MbsObjects.Count; i++)
            {
                MbsObject mbsObject = new MbsObject(mInternal.MbsObjects[i]);
                // With two operations, indexes 0 and 1 are kept and 2 or more are removed; filters
                // follow the same rule.
                mbsObject.filterIDs.RemoveAll(x => x.ConversionIndex > mFilters.Count - 1);
                mbsObject.operationIDs.RemoveAll(x => x.ConversionIndex > mOperations.Count - 1);
                mInternal.MbsObjects[i] = mbsObject;
            }
            // The BACnet objects are pruned against the same lists, since both sides use the
            // project's filters and operations.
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
            // BACnet column indexes are shifted past the Modbus ones.
            mExternal.GetVisibleColumns(visibleCols, mInternal.columnsCount);
            return visibleCols;
        }

        public override Signals_Tab_Utils GetSpecificSignalsHandlers(Signals_Tab_Utils control)
        {
            control.cb_autoBacName.Visible = false;
            control.b_autoEnumBacInstance.Visible = false;
            control.AutoEnumRegister += AutoEnumRegister;
            return control;
        }

        /// <summary>
        /// Numbers the selected register addresses, or the selected BACnet instances.
        /// </summary>
        private void AutoEnumRegister(object sender, MyEventArgs e)
        {
            AutoEnumStruct numbering = (AutoEnumStruct)sender;
            DataGridViewSelectedCellCollection selectedCells = (DataGridViewSelectedCellCollection)e.Args[0];
            // The || stops at the first side that numbers something, so the BACnet side is tried
            // only when the Modbus side numbered nothing.
            if (mInternal.AutoEnumRegisters(numbering.StartIndex, numbering.Increment, selectedCells) ||
                mExternal.AutoEnumRegisters(numbering.StartIndex, numbering.Increment, selectedCells, mInternal.columnsCount))
            {
                UpdateNeedSaveProtocol(sender, e);
            }
        }

        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            if (columnIndex < mInternal.columnsCount)
                return mInternal.CheckColumnMultiselect(columnIndex);
            if (columnIndex < mInternal.columnsCount + mExternal.columnsCount)
                return mExternal.CheckColumnMultiselect(columnIndex);
            // Columns past both sides, the conversions cells, always allow multi-edit.
            return true;
        }

        public override bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            // Both sides must accept. The BACnet side gets the column shifted back by the Modbus
            // column count, which is negative for a Modbus column.
            return mInternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex) &&
                   mExternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex - mInternal.columnsCount);
        }

        /// <summary>
        /// Imports the signals of a workbook: added after the present ones, or in place of all but
        /// the communication error signals. Any failure restores the signals as they were.
        /// </summary>
        public override void PopulateProjectFromDataGridView(DataGridView dgv_excel, bool addSignals)
        {
            // ToList copies the lists, so the catch can put the old lists back.
            List<MbsObject> mbsBackup = mInternal.MbsObjects.ToList();
            List<BACNetClientObject> bacBackup = mExternal._bacObjects.ToList();
            int error = -1;
            try
            {
                if (!addSignals)
                {
                    // Replacing keeps only the virtual rows, so each device keeps its
                    // communication error signal.
                    mInternal.MbsObjects = mInternal.MbsObjects.Where(x => x.isVirtual).ToList();
                    mExternal._bacObjects = mExternal._bacObjects.Where(x => x.IsVirtual).ToList();
                }
                for (int y = 0; y < dgv_excel.Rows.Count; y++)
                {
                    error = addSignals ? y : y + 1;
                    DataGridViewRow row = dgv_excel.Rows[y];
                    // A row whose BACnet instance cell reads "-" is skipped; a null cell value
                    // throws and ends in the catch.
                    if (row.Cells[mInternal.columnsCount + mExternal.COL_INSTANCE].Value.ToString() == "-")
                        continue;
                    // index is the append position, passed to both sides for the new pair.
                    int index = mInternal.MbsObjects.Count;
                    mInternal.MbsObjects.Add(mInternal.ExtractObjectInfoFromRow(row, 0, index));
                    mExternal._bacObjects.Add(mExternal.ExtractObjectInfoFromRow(row, mInternal.columnsCount, index));
                }
                // Every pair is renumbered by position, so the virtual rows kept above come first.
                for (int i = 0; i < mInternal.MbsObjects.Count; i++)
                {
                    mInternal.MbsObjects[i].configID = (short)i;
                    mInternal.MbsObjects[i].externalID = (short)i;
                    mExternal._bacObjects[i].ConfigID = (short)i;
                    mExternal._bacObjects[i].ExternalID = (short)i;
                }
                UpdateCounts();
                UpdateSignals("", new EventArgs());
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                // error stays -1 only if the row loop was never reached; otherwise the message
                // ends with the row counter.
                MetroMessageBox.Show(Application.OpenForms[0], error == -1 ? Properties.Resources.message_unableUpdate : Properties.Resources.message_unableUpdateIndex + error,
                    "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                mInternal.MbsObjects = mbsBackup;
                mExternal._bacObjects = bacBackup;
                UpdateCounts();
            }
        }

        /// <summary>
        /// The worse of the Modbus half's and the BACnet half's results.
        /// </summary>
        public override RowValidation CheckExcelRowIntegrity(DataGridViewRow row, out string errorMessage)
        {
            int errorColumn;
            // The workbook row is split the same way as the grid: Modbus cells from 0, BACnet
            // cells after them.
            RowValidation result = mInternal.CheckThisExcelRow(CopyCells(row, 0, mInternal.columnsCount), out errorMessage, out errorColumn);
            // An error on the Modbus half ends the check before the BACnet half is read.
            if (result == RowValidation.ERROR)
                return result;
            string externalMessage;
            RowValidation externalResult = mExternal.CheckThisExcelRow(CopyCells(row, mInternal.columnsCount, mExternal.columnsCount), out externalMessage);
            // The comparison treats the enum's numeric order as the order of severity and keeps
            // the message of the worse half.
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
        /// A line starting with "0" is the Modbus side's; any other the BACnet side's.
        /// </summary>
        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam)
        {
            try
            {
                // Line ends are trimmed before the prefix test and the parse.
                line = line.TrimEnd('\r', '\n');
                if (line.StartsWith("0"))
                    mInternal.ParseInternalChangeOfValue(line, ref value, ref id);
                else
                    mExternal.ParseExternalChangeOfValue(line, ref value, ref id, ref optParam);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                // On any failure, id and value are both -1 for the caller.
                id = -1;
                value = -1;
            }
        }

        /// <summary>
        /// Column 1 of the diagnostic signals grid (the Modbus value) writes through Modbus; the others
        /// through BACnet with the given priority.
        /// </summary>
        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int objConfigId, string priority = "16")
        {
            try
            {
                // rowIndex is not used. Any column other than 1 goes to BACnet, with priority 16
                // when none is given.
                if (columnIndex == 1)
                    return mInternal.CreateInternalUpdateValueLine(value, objConfigId);
                return mExternal.CreateExternalUpdateValueLine(value, objConfigId, priority);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                // An empty line comes back on failure.
                return "";
            }
        }

        public override string CreateAskValueLine(int columnIndex, int objConfigID)
        {
            try
            {
                // The same column split as in CreateUpdateValueLine.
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
                // The Modbus line comes first, then the BACnet line; if either throws, both come
                // back empty.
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
