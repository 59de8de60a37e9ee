/*
 * Builds and keeps the KNX communication objects of an air-conditioner project in
 * mInternal._knxObjects, one for each signal of each unit. Positions in that list match
 * mExternal._objects, so one index reaches both halves of a row. CreateInternalObject makes each
 * object from the values AddressesStorer keeps for that unit and signal, falling back to computed
 * defaults, and StoreUserAddress writes the current values back so they survive the objects being
 * rebuilt. PreXBLActions turns the edited lists into the enabled lists sent with the
 * configuration. The settings page writes its values straight into mInternal and raises the
 * need-save event, and console value lines go to mInternal.
 */
using QuameTix.Protocols;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.KNX.Internal.HVAC;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Projects
{
    /// <summary>
    /// A KNX project of an air-conditioner bus: one communication object for each signal of each
    /// enabled unit, written and transmitted for the signals the bus takes, transmitted only for
    /// the others. Its default sending address is main group 1 + unit / 8, middle group unit % 8
    /// and the signal index + 1; the addresses, flags and enabled state the user sets are kept.
    /// </summary>
    public abstract class ProjectKnxAc : ProjectAc
    {
        /// <summary>
        /// Text of the datapoint type given to each new object; GetDPTString picks one by the kind
        /// of the signal.
        /// </summary>
        private const string DPT_SWITCH = "1.001: switch";
        private const string DPT_ALARM = "1.005: alarm";
        private const string DPT_COUNTER = "5.010: counter pulses (0..255)";
        private const string DPT_ERROR_CODE = "7.001: pulses";
        private const string DPT_TEMPERATURE = "9.001: temperature (ºC)";

        /// <summary>
        /// Holds the KNX objects; an object's position in _knxObjects is its grid row and its index
        /// in mExternal._objects.
        /// </summary>
        public InternalKnx_Hvac mInternal;

        public override event EventHandler AutoEnumKNXColMainHandler;

        protected ProjectKnxAc(Internal_Protocol _internal, External_Protocol _external, ExternalAc external, bool initializeForm = true)
            : base(_internal, _external, external, initializeForm)
        {
            mInternal = new InternalKnx_Hvac(initializeForm, DPTSpecificSelection.COMMON);
            // Changes on the KNX side reach the grid through the base class handlers; the group
            // address enumeration request is passed on and does nothing when no one has
            // subscribed.
            mInternal.UpdateSignalsGridViewInternal += OnUpdateSignalsGridView;
            mInternal.UpdateObjectInDataGridView += OnUpdateThisSignalGridView;
            mInternal.AutoEnumKNXGroupAddress += (s, e) => AutoEnumKNXColMainHandler?.Invoke(s, e);
        }

        public override InternalProtocol GetInternalProtocol()
        {
            return mInternal;
        }

        #region Internal objects

        protected override int InternalObjectsCount
        {
            // Counts the list itself rather than the objectsCount field, which this class
            // refreshes only after sorts and deletes.
            get { return mInternal._knxObjects.Count; }
        }

        protected override int InternalColumnsCount
        {
            get { return mInternal.columnsCount; }
        }

        private static string GetDPTString(AcSignal signal)
        {
            // Any kind not named here gets DPT_ERROR_CODE.
            switch (signal.kind)
            {
                case AcSignalKind.SWITCH: return DPT_SWITCH;
                case AcSignalKind.ALARM: return DPT_ALARM;
                case AcSignalKind.ENUM: return DPT_COUNTER;
                case AcSignalKind.TEMPERATURE: return DPT_TEMPERATURE;
                default: return DPT_ERROR_CODE;
            }
        }

        protected override void CreateInternalObject(int idxConfig, int unitIdx, AcSignal signal)
        {
            // The enabled state, addresses and flags a user set for this unit and signal are
            // looked up first, keyed by the signal index and the unit.
            bool enabled = AddressesStorer.GetActiveFromUnit(true, signal.signalIndex, unitIdx, -1);
            // Unit 10 with signal index 4 gives 2/2/5, and unit 0 with signal 0 gives 1/0/1; units
            // 0 to 7 share main group 1 and unit 8 starts main group 2.
            string defaultGA = (1 + unitIdx / 8).ToString() + "/" + (unitIdx % 8).ToString() + "/" + (signal.signalIndex + 1).ToString();
            string sendingGA = AddressesStorer.GetAddressFromUnit(defaultGA, signal.signalIndex, unitIdx, -1, -1, false);
            string listeningGA = AddressesStorer.GetAddressExtraFromUnit("", signal.signalIndex, unitIdx, -1, -1, false);
            string flags = AddressesStorer.GetAddressFlagsFromUnit("", signal.signalIndex, unitIdx, -1, -1, false);
            // Defaults used when no flags were stored: t and r start true, u and ri false, and w
            // follows whether the signal can be written.
            bool u = false, t = true, ri = false, w = signal.writable, r = true;
            // A stored flags string replaces all five defaults at once, since out parameters are
            // always assigned.
            if (!string.IsNullOrEmpty(flags))
            {
                JalvirixKnx.GetFlagsFromString(flags, out u, out t, out ri, out w, out r);
            }
            // Priority 3 (low), communication active.
            mInternal.CreateKNXObject(idxConfig, idxConfig, GetDPTString(signal), GetSignalName(unitIdx, signal), u, t, ri, w, r, enabled,
                3, 0, sendingGA, listeningGA, true, false, false, GetAllowedValues(signal));
        }

        protected override void IncrementInternalIdxConfig(int offset, int increment)
        {
            mInternal.IncrementIdxConfig(offset, increment);
        }

        protected override void SortInternalObjects()
        {
            // OrderBy returns a new list, so the result is assigned back, and objectsCount is
            // refreshed to match after inserts.
            mInternal._knxObjects = mInternal._knxObjects.OrderBy(x => x.ConfigID).ToList();
            mInternal.objectsCount = mInternal._knxObjects.Count;
        }

        protected override void DeleteInternalObject(int index)
        {
            // After the removal, ConfigID and ExternalID are renumbered to the new positions:
            // deleting index 1 of four objects turns the old indexes 2 and 3 into 1 and 2. Only
            // the KNX list is touched here.
            mInternal._knxObjects.RemoveAt(index);
            for (int i = 0; i < mInternal._knxObjects.Count; i++)
            {
                mInternal._knxObjects[i].ConfigID = (short)i;
                mInternal._knxObjects[i].ExternalID = i;
            }
            mInternal.objectsCount = mInternal._knxObjects.Count;
        }

        protected override void PopulateInternalRow(ref DataGridViewRow row, int index)
        {
            mInternal.PopulateRow(ref row, index);
        }

        /// <summary>
        /// The group addresses and the enabled flag can change; what the signal is cannot.
        /// </summary>
        protected override void SetInternalReadOnlyCells(DataGridViewRow row)
        {
            row.Cells[mInternal.COL_DESCRIPTION].ReadOnly = true;
            row.Cells[mInternal.COL_VALUES].ReadOnly = true;
            row.Cells[mInternal.COL_DPT].ReadOnly = true;
            row.Cells[mInternal.COL_SENDING].ReadOnly = false;
            row.Cells[mInternal.COL_LISTENING].ReadOnly = false;
        }

        protected override bool IsInternalVirtual(int index)
        {
            return mInternal._knxObjects[index].IsVirtual;
        }

        protected override ConversionObject GetInternalConversionObject(int index)
        {
            return JalvirixConversion.GetConversionObject(mInternal._knxObjects[index]);
        }

        protected override void ReplaceInternalConversions(int index, ConversionObject conversions, int mapIndex)
        {
            // The returned object replaces the list entry; mapIndex is not used on this side.
            mInternal._knxObjects[index] = JalvirixConversion.ReplaceConversions(mInternal._knxObjects[index], conversions);
        }

        protected override List<ConversionId> GetInternalFilters(int index)
        {
            return mInternal._knxObjects[index].FilterIDs;
        }

        protected override List<ConversionId> GetInternalOperations(int index)
        {
            return mInternal._knxObjects[index].OperationIDs;
        }

        protected override void StoreUserAddress(int idxConfig)
        {
            // Reads both lists at the same index, so they must stay aligned. The saved address,
            // enabled state, listening addresses and flags are what CreateInternalObject restores
            // the next time this unit's signal is built.
            KnxComObject knxObject = mInternal._knxObjects[idxConfig];
            AcObject acObject = mExternal._objects[idxConfig];
            AddressesStorer.AddItem(acObject.signalIndex, knxObject.SendingGA.AddressString, knxObject.Enabled, acObject.unitID, -1, -1, false,
                JalvirixKnx.GetListeningGAString(knxObject.ListeningGAList), JalvirixKnx.GetFlagsStringFromObject(knxObject));
        }

        protected override void AddInternalVisibleColumns(List<int> columns)
        {
            mInternal.GetVisibleColumns(columns, 0);
        }

        protected override bool CheckInternalParams(bool isDHCP, out string errorMessage)
        {
            // The KNX side has no project-level parameters to check here, so it always passes.
            errorMessage = "";
            return true;
        }

        protected override bool InternalHasEnabledObjects()
        {
            return mInternal.CheckMinimumObjectEnabled();
        }

        protected override int InternalMaxObjects
        {
            get { return mInternal.maxObjects; }
        }

        public override int GetActiveSignals()
        {
            return mInternal._knxObjects.Count(x => x.Enabled);
        }

        protected override string CheckInternalObjects(ref int firstError)
        {
            // Only enabled objects are checked, and the first message other than "0" is returned
            // at once; "0" means every object passed.
            foreach (KnxComObject knxObject in mInternal._knxObjects.Where(x => x.Enabled && IsEnabledObject(x.ConfigID)))
            {
                string errorMessage = mInternal.CheckProjectObjects(knxObject, ref firstError);
                if (errorMessage != "0")
                    return errorMessage;
            }
            return "0";
        }

        protected override void UpdateInternalConversionIndexes()
        {
            foreach (KnxComObject knxObject in mInternal._knxObjects)
            {
                // Drops references to conversions that no longer exist: with 3 filters left, any
                // filter reference with index 3 or higher is removed.
                knxObject.FilterIDs.RemoveAll(x => x.ConversionIndex > mFilters.Count - 1);
                knxObject.OperationIDs.RemoveAll(x => x.ConversionIndex > mOperations.Count - 1);
            }
        }

        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            // Columns from mInternal.columnsCount on always allow a multi-change; a KNX column
            // asks mInternal.
            return columnIndex >= mInternal.columnsCount || mInternal.CheckColumnMultiselect(columnIndex);
        }

        public override bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            return mInternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex);
        }

        public override string GetButtonValue(object value, int columnIndex)
        {
            // Flag columns cycle to their next value; outside the KNX columns two spaces are
            // returned.
            if (columnIndex < mInternal.columnsCount)
                return mInternal.GetNextFlagValue((string)value, columnIndex);
            return "  ";
        }

        public override string GetInternalDiagnosticTooltip(int objIndex)
        {
            return mInternal._knxObjects[objIndex].AllowedValues;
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
        /// The enabled objects of enabled units, each with the ID the bus knows its signal by;
        /// the bus objects get the number of their KNX object.
        /// </summary>
        public override bool PreXBLActions(out string messageError)
        {
            messageError = "";
            try
            {
                // Everything sent with the configuration is rebuilt on each call: a new link
                // table, the units array and empty enabled lists, with conversions collected
                // afresh and the remappings taken as they are.
                mLinkTable = new LinkTable();
                mExternal.MountUnitsArray();
                mInternal._enabledKnxObjects = new List<KnxComObject>();
                mExternal._enabledObjects = new List<AcObject>();
                activeConversions = new List<Conversion>();
                activeMappings = mRemappings;
                for (int i = 0; i < mInternal._knxObjects.Count; i++)
                {
                    // A pair is sent only when its KNX object is enabled and mExternal reports
                    // index i as enabled.
                    if (!mInternal._knxObjects[i].Enabled || !mExternal.IsEnabledDevice(i))
                        continue;
                    // New objects are built from the edited ones, and the IDs below are set on
                    // those.
                    KnxComObject knxObj = new KnxComObject(mInternal._knxObjects[i]);
                    AcObject acObj = new AcObject(mExternal._objects[i]);
                    // 255 stands for no conversion; only an object with filters or operations gets
                    // a position in activeConversions.
                    knxObj.ConversionID = 255;
                    if (knxObj.FilterIDs.Count > 0 || knxObj.OperationIDs.Count > 0)
                        knxObj.ConversionID = (short)JalvirixConversion.CreateConversionList(knxObj.FilterIDs, knxObj.OperationIDs, mFilters, mOperations, activeConversions);
                    // The KNX object carries the ID the bus side builds for its signal. The
                    // air-conditioner object gets the position its KNX object takes in the enabled
                    // list: if objects 0 and 2 are enabled and 1 is not, they get 0 and 1.
                    knxObj.ExternalID = mExternal.ConstructExternalID(acObj);
                    acObj.externalID = (short)mInternal._enabledKnxObjects.Count;
                    mInternal._enabledKnxObjects.Add(knxObj);
                    mExternal._enabledObjects.Add(acObj);
                }
                // Runs after the loop so it sees the complete enabled lists.
                CreateExternalConversionsTable();
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported through messageError; lists built up to
                // that point are left as they are.
                JalvirixLog.WriteError(ex);
                messageError = Properties.Resources.error_preXBLActions;
                return false;
            }
            return true;
        }

        #endregion

        #region Forms

        /// <summary>
        /// The HVAC settings of the page are kept with the project.
        /// </summary>
        public override Form LoadInternalForm()
        {
            frmInternalKNX_HVAC form = (frmInternalKNX_HVAC)GetInternalForm();
            form.UpdateInfo += UpdateInfoInternal;
            // Each HVAC event carries the new setting in its sender, cast to the setting's type;
            // UpdateHvacSetting stores it and marks the project as needing a save.
            form.UpdateOpMode += (s, e) => UpdateHvacSetting(() => mInternal.operatingModeConfig = (OperatingMode)s, e);
            form.UpdateFanSpeed += (s, e) => UpdateHvacSetting(() => mInternal.fanSpeedConfig = (FanSpeed)s, e);
            form.UpdateVanePos += (s, e) => UpdateHvacSetting(() => mInternal.vanePositionConfig = (VanePosition)s, e);
            form.UpdateTempSensor += (s, e) => UpdateHvacSetting(() => mInternal.tempSensorConfig = (KnxTempSensor)s, e);
            form.TopLevel = false;
            form.AutoScroll = true;
            form.Dock = DockStyle.Fill;
            return form;
        }

        private void UpdateHvacSetting(Action setSetting, EventArgs e)
        {
            // The project is marked as needing a save on every call, whether or not the value
            // changed.
            setSetting();
            OnUpdateNeedSave("", e);
        }

        public override void LoadInternalConfigOptions(Control _form)
        {
            frmInternalKNX_HVAC form = (frmInternalKNX_HVAC)_form;
            // autocheckNode is true only while the controls are filled from the stored settings.
            form.autocheckNode = true;
            form.tb_physicalAddress.Text = JalvirixKnx.ConvertKNXPhysicalAddressToString(mInternal.physicalAddress);
            form.cb_useExtAddresses.Checked = mInternal.useExtendedAddresses;
            // Combo boxes are set by the numeric value of each enum, so the item order of each
            // list must match the enum order.
            form.cb_opModeBaseDPT.SelectedIndex = (int)mInternal.operatingModeConfig.OpmodeDpt;
            form.cb_opModeDPT1001.Checked = mInternal.operatingModeConfig.Dpt1100Enabled;
            form.cb_opModeDPT5001.Checked = mInternal.operatingModeConfig.Dpt5001Enabled;
            form.cb_opModeSetback.Checked = mInternal.operatingModeConfig.EnableSetback;
            form.cb_opModeBitControl.Checked = mInternal.operatingModeConfig.BitControlEnabled;
            form.cb_opModeBitStatus.Checked = mInternal.operatingModeConfig.BitStatusEnabled;
            form.cb_tempSensorEnabled.Checked = mInternal.tempSensorConfig.Enabled;
            form.cb_fanSpeedDPT.SelectedIndex = (int)mInternal.fanSpeedConfig.DptValue;
            form.cb_fanSpeedAutoEnabled.Checked = mInternal.fanSpeedConfig.AutoEnabled;
            form.cb_fanSpeedBitControl.Checked = mInternal.fanSpeedConfig.BitControlEnabled;
            form.cb_fanSpeedBitStatus.Checked = mInternal.fanSpeedConfig.BitStatusEnabled;
            form.cb_vanePositionDPT.SelectedIndex = (int)mInternal.vanePositionConfig.DptValue;
            form.cb_vanePosAutoEnabled.Checked = mInternal.vanePositionConfig.AutoEnabled;
            form.cb_vanePositionBitControl.Checked = mInternal.vanePositionConfig.BitControlEnabled;
            form.cb_vanePositionBitStatus.Checked = mInternal.vanePositionConfig.BitStatusEnabled;
            form.autocheckNode = false;
        }

        private void UpdateInfoInternal(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            bool changes = false;
            // Controls are told apart by Name; any other control changes nothing and raises no
            // save request.
            switch (control.Name)
            {
                case "tb_physicalAddress":
                    int address = JalvirixKnx.ConvertStringToPhysicalKNXAddress(control.Text);
                    // The old value is compared before the assignment so a save is requested only
                    // on a real change.
                    changes = mInternal.physicalAddress != address;
                    mInternal.physicalAddress = address;
                    break;
                case "cb_useExtAddresses":
                    bool extended = ((CheckBox)control).Checked;
                    changes = mInternal.useExtendedAddresses != extended;
                    mInternal.useExtendedAddresses = extended;
                    break;
            }
            if (changes)
                OnUpdateNeedSave(sender, e);
        }

        public override Signals_Tab_Utils GetSpecificSignalsHandlers(Signals_Tab_Utils control)
        {
            // The BACnet naming and instance numbering controls are hidden for this project, and
            // KNX address numbering is wired to AutoEnumKNX.
            control.cb_autoBacName.Visible = false;
            control.b_autoEnumBacInstance.Visible = false;
            control.AutoEnumKNX += AutoEnumKNX;
            return control;
        }

        public void AutoEnumKNX(object sender, MyEventArgs e)
        {
            KnxAutoEnumStruct autoEnumKnxData = (KnxAutoEnumStruct)sender;
            DataGridViewSelectedCellCollection cells = (DataGridViewSelectedCellCollection)e.Args[0];
            if (!mInternal.AutoEnumGroupAddresses(autoEnumKnxData.StartAddress, autoEnumKnxData.Increment, autoEnumKnxData.Level, cells, mInternal.columnsCount))
                return;
            foreach (DataGridViewCell cell in cells)
            {
                StoreUserAddress(Convert.ToInt32(cell.OwningRow.Cells[0].Value) - 1);
            }
            OnUpdateNeedSave(sender, e);
        }

        #endregion

        #region Console lines

        protected override void ParseInternalChangeOfValue(string line, ref int id, ref double value, ref int optParam)
        {
            // mInternal takes value before id, and optParam is left unchanged.
            mInternal.ParseInternalChangeOfValue(line, ref value, ref id);
        }

        protected override string CreateInternalUpdateValueLine(string value, int rowIndex, int objConfigId, string priority)
        {
            // The priority is not used for KNX writes; object ID and row index are passed in the
            // order mInternal takes them.
            return mInternal.CreateInternalUpdateValueLine(value, objConfigId, rowIndex);
        }

        protected override string CreateInternalAskValueLine(int objConfigID)
        {
            return mInternal.CreateInternalAskValueLine(objConfigID);
        }

        #endregion
    }
}
