/*
 * Gives each signal of the air-conditioner bus one Modbus server register, and keeps the two lists
 * aligned by position: mInternal.MbsObjects[i] pairs with mExternal._objects[i]. The base class
 * drives the grid through the overridden hooks, and each hook forwards to InternalMbs.
 * AddressesStorer keeps the user's enabled flags and custom addresses, keyed by signal index and
 * unit. CreateInternalObject and GetAddressFromSignal read those entries, and StoreUserAddress and
 * AutoEnumRegister write them. Before a configuration is sent, PreXBLActions builds the enabled
 * lists, sorts the registers by address and links each register to its bus object and conversion.
 */
using QuameTix.Common;
using QuameTix.Protocols;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.MB.Internal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Projects
{
    /// <summary>
    /// A Modbus server project of an air-conditioner bus: one register for each signal of each
    /// enabled unit, read-write for the signals the bus takes, read-only for the others. In fixed
    /// address mode each unit takes a block of 100 registers from (unit + 1) * 100, its signal
    /// index giving the register of the block; in custom mode the addresses the user set are kept.
    /// </summary>
    public abstract class ProjectMbsAc : ProjectAc
    {
        /// <summary>
        /// Holds the registers. Index i of MbsObjects is the same row as mExternal._objects[i], and
        /// AddressModeChanged and StoreUserAddress depend on that.
        /// </summary>
        public InternalMbs mInternal;

        /// <summary>
        /// Raised whenever InternalMbs raises AutoEnumRegistersHandler; the constructor wires the
        /// relay.
        /// </summary>
        public override event EventHandler AutoEnumColMainHandler;

        protected ProjectMbsAc(Internal_Protocol _internal, External_Protocol _external, ExternalAc external, bool initializeForm = true)
            : base(_internal, _external, external, initializeForm)
        {
            mInternal = new InternalMbs(false, initializeForm);
            // Both grid events of InternalMbs go to this project's handlers, which come from the
            // base class.
            mInternal.UpdateSignalsGridViewInternal += OnUpdateSignalsGridView;
            mInternal.UpdateObjectInDataGridView += OnUpdateThisSignalGridView;
            // The lambda reads AutoEnumColMainHandler each time it fires, so handlers attached to
            // this project after construction still get the forwarded event.
            mInternal.AutoEnumRegistersHandler += (s, e) => AutoEnumColMainHandler?.Invoke(s, e);
        }

        public override InternalProtocol GetInternalProtocol()
        {
            return mInternal;
        }

        #region Internal objects

        /// <summary>
        /// Read from the list itself rather than from ObjectsCount; the sorting and deleting
        /// methods keep ObjectsCount equal to it.
        /// </summary>
        protected override int InternalObjectsCount
        {
            get { return mInternal.MbsObjects.Count; }
        }

        /// <summary>
        /// The internal columns come first in each grid row. Columns at or past this count belong
        /// to the rest of the row, as ColumnAllowMultiChange assumes.
        /// </summary>
        protected override int InternalColumnsCount
        {
            get { return mInternal.columnsCount; }
        }

        /// <summary>
        /// A 16-bit register, signed for temperatures; its description is the signal name and its
        /// values: "Unit 1 On/Off (0-Off, 1-On)".
        /// </summary>
        protected override void CreateInternalObject(int idxConfig, int unitIdx, AcSignal signal)
        {
            // The enabled flag is looked up in AddressesStorer by signal index and unit, the same
            // pair StoreUserAddress writes under.
            bool enabled = AddressesStorer.GetActiveFromUnit(true, signal.signalIndex, unitIdx, -1);
            // Only temperatures are signed, so a reading below zero such as -5 is not read back as
            // 65531.
            int format = signal.kind == AcSignalKind.TEMPERATURE ? (int)DataFormat.SHORT : (int)DataFormat.UNSIGNED;
            int readWrite = signal.writable ? (int)MbsReadWrite.READWRITE : (int)MbsReadWrite.READ;
            // configID and externalID both start as idxConfig, the row position, and PreXBLActions
            // later overwrites externalID. The 16 is the register length in bits.
            mInternal.CreateMBSObject(idxConfig, idxConfig, GetSignalName(unitIdx, signal) + " (" + GetAllowedValues(signal) + ")", enabled, 16, format,
                GetAddressFromSignal(signal.signalIndex, unitIdx), InternalMbs.NO_BIT, readWrite, true, false);
        }

        /// <summary>
        /// In custom mode a stored address wins, converted back from its string form. With no
        /// stored entry, and always in fixed mode, the block formula applies. Example: unit 0,
        /// signal 3 gives 103, and unit 2, signal 15 gives 315. A unit therefore has signal indexes
        /// 0 to 99 before reaching the next unit's block.
        /// </summary>
        private int GetAddressFromSignal(int signalIndex, int unitIdx)
        {
            if (mInternal.AddressMode == MBSAddressMode.CUSTOM && AddressesStorer.Contains(signalIndex, unitIdx, -1, -1, true))
            {
                return Convert.ToInt32(AddressesStorer.GetAddress(signalIndex, unitIdx, -1, -1, true));
            }
            return (unitIdx + 1) * 100 + signalIndex;
        }

        protected override void IncrementInternalIdxConfig(int offset, int increment)
        {
            mInternal.IncrementIdxConfig(offset, increment);
        }

        protected override void SortInternalObjects()
        {
            // OrderBy is stable, so registers with equal configID keep their relative order;
            // ObjectsCount is then set to match the new list.
            mInternal.MbsObjects = mInternal.MbsObjects.OrderBy(x => x.configID).ToList();
            mInternal.ObjectsCount = mInternal.MbsObjects.Count;
        }

        protected override void DeleteInternalObject(int index)
        {
            // The remaining registers are renumbered by position, so configID and externalID equal
            // the row index. Example: deleting index 1 of four leaves IDs 0, 1 and 2.
            mInternal.MbsObjects.RemoveAt(index);
            for (int i = 0; i < mInternal.MbsObjects.Count; i++)
            {
                mInternal.MbsObjects[i].configID = (short)i;
                mInternal.MbsObjects[i].externalID = (short)i;
            }
            mInternal.ObjectsCount = mInternal.MbsObjects.Count;
        }

        protected override void PopulateInternalRow(ref DataGridViewRow row, int index)
        {
            mInternal.PopulateRow(ref row, index, false);
        }

        /// <summary>
        /// Only the enabled flag can change, and the address in custom mode.
        /// </summary>
        protected override void SetInternalReadOnlyCells(DataGridViewRow row)
        {
            row.Cells[mInternal.COL_DESCRIPTION].ReadOnly = true;
            row.Cells[mInternal.COL_LENBITS].ReadOnly = true;
            row.Cells[mInternal.COL_FORMAT].ReadOnly = true;
            row.Cells[mInternal.COL_BIT].ReadOnly = true;
            row.Cells[mInternal.COL_RW].ReadOnly = true;
            row.Cells[mInternal.COL_ADDRESS].ReadOnly = mInternal.AddressMode == MBSAddressMode.FIXED;
        }

        protected override bool IsInternalVirtual(int index)
        {
            return mInternal.MbsObjects[index].isVirtual;
        }

        protected override ConversionObject GetInternalConversionObject(int index)
        {
            // Conversions are read and replaced as whole objects; mapIndex is not used on this
            // side.
            return JalvirixConversion.GetConversionObject(mInternal.MbsObjects[index]);
        }

        protected override void ReplaceInternalConversions(int index, ConversionObject conversions, int mapIndex)
        {
            mInternal.MbsObjects[index] = JalvirixConversion.ReplaceConversions(mInternal.MbsObjects[index], conversions);
        }

        protected override List<ConversionId> GetInternalFilters(int index)
        {
            return mInternal.MbsObjects[index].filterIDs;
        }

        protected override List<ConversionId> GetInternalOperations(int index)
        {
            return mInternal.MbsObjects[index].operationIDs;
        }

        /// <summary>
        /// The enabled state is kept under the plain key; in custom mode the address also under
        /// the custom key, which GetAddressFromSignal reads.
        /// </summary>
        protected override void StoreUserAddress(int idxConfig)
        {
            // Both lists are read at the same index, so the bus object at idxConfig must be the
            // signal of this register.
            MbsObject mbsObject = mInternal.MbsObjects[idxConfig];
            AcObject acObject = mExternal._objects[idxConfig];
            // The address is stored as text, the form that GetAddressFromSignal converts back with
            // Convert.ToInt32.
            AddressesStorer.AddItem(acObject.signalIndex, mbsObject.address.ToString(), mbsObject.isEnabled, acObject.unitID, -1);
            if (mInternal.AddressMode == MBSAddressMode.CUSTOM)
                AddressesStorer.AddItem(acObject.signalIndex, mbsObject.address.ToString(), mbsObject.isEnabled, acObject.unitID, -1, -1, true);
        }

        protected override void AddInternalVisibleColumns(List<int> columns)
        {
            mInternal.GetVisibleColumns(columns, 0);
        }

        protected override bool CheckInternalParams(bool isDHCP, out string errorMessage)
        {
            // An empty message means success; isDHCP does not affect the Modbus check.
            errorMessage = mInternal.CheckMBSParams ? "" : "Error checking MBS parameters";
            return mInternal.CheckMBSParams;
        }

        protected override bool InternalHasEnabledObjects()
        {
            return mInternal.CheckMinimumObjectEnabled();
        }

        protected override int InternalMaxObjects
        {
            get { return mInternal.MaxObjects; }
        }

        /// <summary>
        /// Counts enabled registers only, whatever the state of their unit.
        /// </summary>
        public override int GetActiveSignals()
        {
            return mInternal.MbsObjects.Count(x => x.isEnabled);
        }

        protected override string CheckInternalObjects(ref int firstError)
        {
            // Only registers that are enabled and whose configID passes IsEnabledObject are
            // checked; CheckProjectObjects returns the message and sets firstError.
            List<MbsObject> checkObjects = mInternal.MbsObjects.Where(x => x.isEnabled && IsEnabledObject(x.configID)).ToList();
            return mInternal.CheckProjectObjects(checkObjects, ref firstError);
        }

        protected override void UpdateInternalConversionIndexes()
        {
            foreach (MbsObject obj in mInternal.MbsObjects)
            {
                // ConversionIndex must be below the count of the project's filters. With three
                // filters, indexes 0 to 2 stay and 3 or more are removed; operations follow the
                // same rule against mOperations.
                obj.filterIDs.RemoveAll(x => x.ConversionIndex > mFilters.Count - 1);
                obj.operationIDs.RemoveAll(x => x.ConversionIndex > mOperations.Count - 1);
            }
        }

        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            // Columns past the internal ones always allow multi-edit here; internal columns ask
            // InternalMbs.
            return columnIndex >= mInternal.columnsCount || mInternal.CheckColumnMultiselect(columnIndex);
        }

        public override bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            return mInternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex);
        }

        #endregion

        #region Project file

        public override void ParseInternalProtocol(XmlNode node)
        {
            mInternal.ParseProtocolXML(node);
        }

        public override XmlElement GetInternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mInternal.GetXMLProtocol(node, xDoc);
        }

        #endregion

        #region Configuration (XBL)

        /// <summary>
        /// The registers of enabled units go in address order (bit order within a register), each
        /// with the ID the bus knows its signal by; the bus objects get the position of their
        /// register.
        /// </summary>
        public override bool PreXBLActions(out string messageError)
        {
            messageError = "";
            try
            {
                // The units array is mounted before IsEnabledDevice is asked about each row below.
                mExternal.MountUnitsArray();
                mInternal.EnabledMbsObjects = new List<MbsObject>();
                mExternal._enabledObjects = new List<AcObject>();
                for (int i = 0; i < mInternal.MbsObjects.Count; i++)
                {
                    // A register joins only if it is enabled and its bus object's device is
                    // enabled; the two lists pair by the same index i.
                    if (mInternal.MbsObjects[i].isEnabled && mExternal.IsEnabledDevice(i))
                    {
                        // For now externalID holds the position of the bus object in its enabled
                        // list, which the sort below does not move.
                        MbsObject mbsObj = new MbsObject(mInternal.MbsObjects[i]);
                        mbsObj.externalID = (short)mExternal._enabledObjects.Count;
                        mInternal.EnabledMbsObjects.Add(mbsObj);
                        mExternal._enabledObjects.Add(new AcObject(mExternal._objects[i]));
                    }
                }
                // OrderBy is stable, so sorting by bit and then by address gives address order,
                // with bit order inside one address. Example: (10, bit 2), (5), (10, bit 0) come
                // out as 5, then 10 bit 0, then 10 bit 2.
                mInternal.EnabledMbsObjects = mInternal.EnabledMbsObjects.OrderBy(x => x.bit).ToList();
                mInternal.EnabledMbsObjects = mInternal.EnabledMbsObjects.OrderBy(x => x.address).ToList();

                activeConversions = new List<Conversion>();
                activeMappings = mRemappings;
                for (int i = 0; i < mInternal.EnabledMbsObjects.Count; i++)
                {
                    MbsObject mbsObj = mInternal.EnabledMbsObjects[i];
                    // externalID still holds the enabled bus position at this point, so it finds
                    // the right bus object even though the registers have been reordered.
                    AcObject acObj = mExternal._enabledObjects[mbsObj.externalID];
                    // The bus object takes the position of its register in the sorted list.
                    acObj.externalID = (short)i;
                    // 255 stays as the conversion ID unless the register has a filter or an
                    // operation.
                    mbsObj.conversionID = 255;
                    if (mbsObj.filterIDs.Count > 0 || mbsObj.operationIDs.Count > 0)
                        mbsObj.conversionID = (short)JalvirixConversion.CreateConversionList(mbsObj.filterIDs, mbsObj.operationIDs, mFilters, mOperations, activeConversions);
                    // ConstructExternalID is called only after acObj.externalID has been set just
                    // above.
                    mbsObj.externalID = (short)mExternal.ConstructExternalID(acObj);
                }
                // Called once every register has its conversion ID and every bus object its
                // register position.
                CreateExternalConversionsTable();
            }
            catch (Exception ex)
            {
                // Any exception stops the configuration: it is logged, and the caller gets false
                // with the resource message.
                JalvirixLog.WriteError(ex);
                messageError = Properties.Resources.error_preXBLActions;
                return false;
            }
            return true;
        }

        #endregion

        #region Forms

        public override Form LoadInternalForm()
        {
            // The cast requires GetInternalForm to return a frmInternalMBS and throws otherwise.
            frmInternalMBS form = (frmInternalMBS)GetInternalForm();
            form.UpdateInfo += UpdateInfoInternal;
            form.AddressModeChanged += AddressModeChanged;
            // Byte order and update mode are not offered on this project; the address mode choice
            // is.
            form.SetByteOrderEnabled(false);
            form.SetUpdateModeEnabled(false);
            form.SetAddressModeEnabled(true, false);
            // With TopLevel false the form can be hosted inside another control, which it fills,
            // scrolling if needed.
            form.TopLevel = false;
            form.AutoScroll = true;
            form.Dock = DockStyle.Fill;
            return form;
        }

        private void UpdateInfoInternal(object sender, EventArgs e)
        {
            bool internalChanged = false;
            bool updateGridView = false;
            // InternalMbs reports through the two flags whether the project must be saved and
            // whether the grid must be redrawn.
            mInternal.UpdateInfoInternal(sender, e, ref internalChanged, ref updateGridView);
            if (internalChanged)
                OnUpdateNeedSave(sender, e);
            if (updateGridView)
                OnUpdateSignalsGridView(sender, e);
        }

        /// <summary>
        /// Back to fixed mode every register takes its unit block address again, and the
        /// addresses the user set are forgotten.
        /// </summary>
        private void AddressModeChanged(object sender, EventArgs e)
        {
            // The new mode arrives as the sender, not as event data.
            mInternal.AddressMode = (MBSAddressMode)sender;
            if (mInternal.AddressMode == MBSAddressMode.FIXED)
            {
                // GetAddressFromSignal already ignores custom entries in fixed mode. Clearing them
                // also means that a later switch to custom starts from the block addresses.
                AddressesStorer.RemoveCustomItems();
                for (int i = 0; i < mInternal.MbsObjects.Count; i++)
                {
                    AcObject acObject = mExternal._objects[i];
                    // Rows pair by index with mExternal._objects, whose signal index and unit give
                    // the block address.
                    mInternal.MbsObjects[i].address = GetAddressFromSignal(acObject.signalIndex, acObject.unitID);
                }
            }
            // Runs for both modes; only the switch to fixed changes any addresses.
            OnUpdateSignalsGridView(sender, e);
            OnUpdateNeedSave(sender, e);
        }

        public override Signals_Tab_Utils GetSpecificSignalsHandlers(Signals_Tab_Utils control)
        {
            // The BACnet naming and instance numbering controls are hidden for this register list.
            control.cb_autoBacName.Visible = false;
            control.b_autoEnumBacInstance.Visible = false;
            control.AutoEnumRegister += AutoEnumRegister;
            return control;
        }

        public void AutoEnumRegister(object sender, MyEventArgs e)
        {
            // The numbering settings arrive as the sender and the selected cells as the first
            // event argument.
            AutoEnumStruct autoEnumSignal = (AutoEnumStruct)sender;
            DataGridViewSelectedCellCollection cells = (DataGridViewSelectedCellCollection)e.Args[0];
            // The 0 is the column offset of the register columns. If InternalMbs numbers nothing,
            // no address is stored and no save is requested.
            if (!mInternal.AutoEnumRegisters(autoEnumSignal.StartIndex, autoEnumSignal.Increment, cells, 0))
                return;
            foreach (DataGridViewCell cell in cells)
            {
                // Column 0 holds the 1-based row number, so row number 5 stores index 4. Each
                // selected cell triggers a store, so a row with several selected cells is stored
                // more than once.
                StoreUserAddress(Convert.ToInt32(cell.OwningRow.Cells[0].Value) - 1);
            }
            OnUpdateNeedSave(sender, e);
        }

        #endregion

        #region Console lines

        protected override void ParseInternalChangeOfValue(string line, ref int id, ref double value, ref int optParam)
        {
            // The parser takes value before id; optParam is left as it was.
            mInternal.ParseInternalChangeOfValue(line, ref value, ref id);
        }

        protected override string CreateInternalUpdateValueLine(string value, int rowIndex, int objConfigId, string priority)
        {
            // Only the value and the config ID are passed; the row index and priority are not used
            // for a register.
            return mInternal.CreateInternalUpdateValueLine(value, objConfigId);
        }

        protected override string CreateInternalAskValueLine(int objConfigID)
        {
            return mInternal.CreateInternalAskValueLine(objConfigID);
        }

        #endregion
    }
}
