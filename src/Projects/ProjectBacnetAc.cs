/*
 * Keeps the BACnet side of an air-conditioner project in mInternal, whose BacObjects list runs in
 * step, index for index, with mExternal._objects; every handler that takes a row index uses that
 * shared position in both lists. When objects are created, their activity and instance are read
 * back from AddressesStorer, and StoreUserAddress writes them there again after grid edits. Before
 * a configuration is built, PreXBLActions makes sorted copies of the active objects of enabled
 * units and links them to the bus objects, and PostXBLActions puts BacObjects back in ConfigID
 * order. Grid, file, form and console-line requests are passed on to mInternal, and its change
 * events are forwarded to the project's grid refresh and save flag.
 */
using QuameTix.Protocols;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.Internal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Projects
{
    /// <summary>
    /// A BACnet server project of an air-conditioner bus: one object for each signal of each
    /// enabled unit, a value object (BV, MV, AV) for the signals the bus takes and an input (BI,
    /// MI, AI) for the others, with the state texts of their signal. In fixed instance mode the
    /// instance is (unit + 1) * 100 plus the signal index; in custom mode the instances the user
    /// set are kept.
    /// </summary>
    public abstract class ProjectBacnetAc : ProjectAc
    {
        /// <summary>
        /// Units codes given to temperature signals, chosen by the bus's Fahrenheit setting, and to
        /// plain value signals; GetBacUnits returns -1 for every other kind.
        /// </summary>
        private const int UNITS_CELSIUS = 62;
        private const int UNITS_FAHRENHEIT = 64;
        private const int UNITS_NONE = 95;

        /// <summary>
        /// Holds the objects, state tables, instance mode and naming settings that every method
        /// below reads or changes; the constructor wires its events.
        /// </summary>
        public InternalBacNet mInternal;

        protected ProjectBacnetAc(Internal_Protocol _internal, External_Protocol _external, ExternalAc external, bool initializeForm = true)
            : base(_internal, _external, external, initializeForm)
        {
            // initializeForm is passed on; both grid-refresh events of mInternal go to the same
            // OnUpdateSignalsGridView handler.
            mInternal = new InternalBacNet(initializeForm);
            mInternal.UpdateSignalsGridViewInternal += OnUpdateSignalsGridView;
            mInternal.UpdateObjectInDataGridView += OnUpdateThisSignalGridView;
            mInternal.UpdateNeedSave += OnUpdateNeedSave;
            mInternal.UpdateSignalsGridView += OnUpdateSignalsGridView;
        }

        public override InternalProtocol GetInternalProtocol()
        {
            return mInternal;
        }

        #region Internal objects

        protected override int InternalObjectsCount
        {
            get { return mInternal.BacObjects.Count; }
        }

        protected override int InternalColumnsCount
        {
            get { return mInternal.columnsCount; }
        }

        /// <summary>
        /// The kind picks the object family and writability picks value against input; for example,
        /// a writable ENUM gives MV, and a read-only TEMPERATURE falls to the default and gives AI.
        /// </summary>
        private static BacnetType GetBacnetType(AcSignal signal)
        {
            switch (signal.kind)
            {
                case AcSignalKind.SWITCH:
                case AcSignalKind.ALARM:
                    return signal.writable ? BacnetType.BV : BacnetType.BI;
                case AcSignalKind.ENUM:
                    return signal.writable ? BacnetType.MV : BacnetType.MI;
                default:
                    return signal.writable ? BacnetType.AV : BacnetType.AI;
            }
        }

        /// <summary>
        /// The state table of the signal's texts, added to the project when no table has them;
        /// -1 for the signals without states.
        /// </summary>
        private int GetStateIndex(AcSignal signal)
        {
            // Binary signals need at least two state texts; index 0 is the inactive text and index
            // 1 the active one.
            if (signal.kind == AcSignalKind.SWITCH || signal.kind == AcSignalKind.ALARM)
            {
                int index = mInternal.BinaryStateValues.FindIndex(x => x.InactiveText == signal.states[0] && x.ActiveText == signal.states[1]);
                if (index == -1)
                {
                    // The new table's index is the list count taken before Add, so it equals its
                    // position; for example, a first switch with texts Off and On makes table 0,
                    // and later signals with the same two texts reuse 0.
                    index = mInternal.BinaryStateValues.Count;
                    mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(index, signal.states[0], signal.states[1], signal.name));
                }
                return index;
            }
            if (signal.kind == AcSignalKind.ENUM)
            {
                // SequenceEqual compares the texts in order, so the same texts in a different
                // order get a table of their own.
                int index = mInternal.MultiStateValues.FindIndex(x => x.TextsList.SequenceEqual(signal.states));
                if (index == -1)
                {
                    index = mInternal.MultiStateValues.Count;
                    mInternal.MultiStateValues.Add(JalvirixBACnet.CreateMxStateText(index, signal.states.Length, signal.states, signal.name));
                }
                return index;
            }
            return -1;
        }

        private int GetBacUnits(AcSignal signal)
        {
            if (signal.kind == AcSignalKind.TEMPERATURE)
                return mExternal.IsFahrenheit ? UNITS_FAHRENHEIT : UNITS_CELSIUS;
            if (signal.kind == AcSignalKind.VALUE)
                return UNITS_NONE;
            return -1;
        }

        /// <summary>
        /// The fixed formula also covers custom mode when no custom instance is stored; for
        /// example, unit 0 and signal 5 give 105, and unit 2 and signal 13 give 313.
        /// </summary>
        private int GetBacInstance(int signalIndex, int unitIdx)
        {
            // The custom key (the last argument true) is the one StoreUserAddress writes in custom
            // mode.
            if (mInternal.InstanceMode == BACInstanceMode.CUSTOM && AddressesStorer.Contains(signalIndex, unitIdx, -1, -1, true))
            {
                return Convert.ToInt32(AddressesStorer.GetAddress(signalIndex, unitIdx, -1, -1, true));
            }
            return (unitIdx + 1) * 100 + signalIndex;
        }

        protected override void CreateInternalObject(int idxConfig, int unitIdx, AcSignal signal)
        {
            // Activity comes from the stored user address, so re-creating objects keeps the on or
            // off state the user set.
            bool active = AddressesStorer.GetActiveFromUnit(true, signal.signalIndex, unitIdx, -1);
            mInternal.CreateBacNetObject(GetSignalName(unitIdx, signal), GetBacnetType(signal), active, GetBacUnits(signal), GetStateIndex(signal), -1, -1,
                idxConfig, idxConfig, false, true, GetBacInstance(signal.signalIndex, unitIdx), -1, false, GetAllowedValues(signal));
        }

        protected override void IncrementInternalIdxConfig(int offset, int increment)
        {
            mInternal.IncrementIdxConfig(offset, increment);
        }

        protected override void SortInternalObjects()
        {
            // ObjectsCount is set again after each reorder so that it matches the list.
            mInternal.BacObjects = mInternal.BacObjects.OrderBy(x => x.ConfigID).ToList();
            mInternal.ObjectsCount = mInternal.BacObjects.Count;
        }

        protected override void DeleteInternalObject(int index)
        {
            // After the removal, every object is renumbered so that ConfigID and ExternalID equal
            // its new position; removing index 1 from four objects leaves IDs 0, 1 and 2.
            mInternal.BacObjects.RemoveAt(index);
            for (int i = 0; i < mInternal.BacObjects.Count; i++)
            {
                mInternal.BacObjects[i].ConfigID = (short)i;
                mInternal.BacObjects[i].ExternalID = i;
            }
            mInternal.ObjectsCount = mInternal.BacObjects.Count;
        }

        /// <summary>
        /// With automatic names the object is named after its unit and signal.
        /// </summary>
        protected override void PopulateInternalRow(ref DataGridViewRow row, int index)
        {
            string forcedName = "";
            if (mInternal.AutoBacName)
            {
                // Relies on _objects and BacObjects sharing the same index.
                AcObject obj = mExternal._objects[index];
                AcSignal signal = mExternal.GetSignal(obj);
                if (signal != null)
                    forcedName = GetSignalName(obj.unitID, signal);
            }
            // forcedName stays empty when automatic names are off or the object has no signal.
            mInternal.PopulateRow(ref row, index, null, false, true, forcedName);
        }

        /// <summary>
        /// The kind of object and its states follow the signal; the instance can change in custom
        /// mode, the name without automatic names.
        /// </summary>
        protected override void SetInternalReadOnlyCells(DataGridViewRow row)
        {
            row.Cells[mInternal.COL_BACNAME].ReadOnly = mInternal.AutoBacName;
            row.Cells[mInternal.COL_DESCRIPTION].ReadOnly = true;
            row.Cells[mInternal.COL_CONFIGID].ReadOnly = true;
            row.Cells[mInternal.COL_NUMSTATES].ReadOnly = true;
            row.Cells[mInternal.COL_MAPVALUE].ReadOnly = true;
            row.Cells[mInternal.COL_BACTYPE].ReadOnly = true;
            row.Cells[mInternal.COL_UNITS].ReadOnly = true;
            // Instances can be edited only in custom mode; in fixed mode they come from
            // GetBacInstance.
            row.Cells[mInternal.COL_BACID].ReadOnly = mInternal.InstanceMode == BACInstanceMode.FIXED;
        }

        protected override bool IsInternalVirtual(int index)
        {
            return mInternal.BacObjects[index].IsVirtual;
        }

        protected override ConversionObject GetInternalConversionObject(int index)
        {
            return JalvirixConversion.GetConversionObject(mInternal.BacObjects[index]);
        }

        protected override void ReplaceInternalConversions(int index, ConversionObject conversions, int mapIndex)
        {
            mInternal.BacObjects[index] = JalvirixConversion.ReplaceConversions(mInternal.BacObjects[index], conversions, mapIndex);
        }

        protected override List<ConversionId> GetInternalFilters(int index)
        {
            return mInternal.BacObjects[index].FilterIDs;
        }

        protected override List<ConversionId> GetInternalOperations(int index)
        {
            return mInternal.BacObjects[index].OperationIDs;
        }

        protected override int GetInternalMapIndex(int index)
        {
            return mInternal.BacObjects[index].MapIndex;
        }

        /// <summary>
        /// The active state is kept under the plain key; in custom mode the instance also under
        /// the custom key, which GetBacInstance reads.
        /// </summary>
        protected override void StoreUserAddress(int idxConfig)
        {
            // The BACnet object and the bus object are taken from the same index in their two
            // lists.
            BACNetSrvObject bacObject = mInternal.BacObjects[idxConfig];
            AcObject acObject = mExternal._objects[idxConfig];
            // The plain key holds the activity that CreateInternalObject reads back through
            // GetActiveFromUnit.
            AddressesStorer.AddItem(acObject.signalIndex, bacObject.BacInstance.ToString(), bacObject.Active, acObject.unitID, -1);
            if (mInternal.InstanceMode == BACInstanceMode.CUSTOM)
                AddressesStorer.AddItem(acObject.signalIndex, bacObject.BacInstance.ToString(), bacObject.Active, acObject.unitID, -1, -1, true);
        }

        protected override void AddInternalVisibleColumns(List<int> columns)
        {
            mInternal.GetVisibleColumns(columns, 0);
        }

        protected override bool CheckInternalParams(bool isDHCP, out string errorMessage)
        {
            bool correct = mInternal.CheckBacNetParams(isDHCP);
            // The message is the same whatever check failed inside CheckBacNetParams.
            errorMessage = correct ? "" : "Error checking BACnet parameters";
            return correct;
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
            // Counts active objects whether or not their unit is enabled.
            return mInternal.BacObjects.Count(x => x.Active);
        }

        protected override string CheckInternalObjects(ref int firstError)
        {
            // Only active objects of enabled configurations are checked; the first message other
            // than "0" is returned at once, and "0" means every object passed.
            foreach (BACNetSrvObject bacObject in mInternal.BacObjects.Where(x => x.Active && IsEnabledObject(x.ConfigID)))
            {
                string errorMessage = mInternal.CheckProjectObjects(bacObject, ref firstError);
                if (errorMessage != "0")
                    return errorMessage;
            }
            return "0";
        }

        protected override void UpdateInternalConversionIndexes()
        {
            foreach (BACNetSrvObject bacObject in mInternal.BacObjects)
            {
                // Drops references past the end of the conversion lists; with three filters,
                // indexes 0 to 2 stay and 3 or more are removed, and the indexes that remain are
                // not shifted.
                bacObject.FilterIDs.RemoveAll(x => x.ConversionIndex > mFilters.Count - 1);
                bacObject.OperationIDs.RemoveAll(x => x.ConversionIndex > mOperations.Count - 1);
            }
        }

        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            // Columns at or past columnsCount belong to the non-BACnet part of the grid and always
            // allow multi-change.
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
        /// The active objects of enabled units go in object ID order, each with the ID the bus
        /// knows its signal by; the bus objects get the position of their object in the table of
        /// object IDs.
        /// </summary>
        public override bool PreXBLActions(out string messageError)
        {
            messageError = "";
            try
            {
                // MountUnitsArray runs before the loop that asks IsEnabledDevice for each object.
                mExternal.MountUnitsArray();
                // Both enabled lists are rebuilt from scratch on each run, so objects from an
                // earlier build do not stay.
                mInternal.EnabledBacObjects = new List<BACNetSrvObject>();
                mExternal._enabledObjects = new List<AcObject>();
                for (int i = 0; i < mInternal.BacObjects.Count; i++)
                {
                    if (mInternal.BacObjects[i].Active && mExternal.IsEnabledDevice(i))
                    {
                        // For now ExternalID holds the position of the bus object in its enabled
                        // list, which the sort below does not move.
                        BACNetSrvObject bacObj = new BACNetSrvObject(mInternal.BacObjects[i]);
                        bacObj.ExternalID = mExternal._enabledObjects.Count;
                        mInternal.EnabledBacObjects.Add(bacObj);
                        mExternal._enabledObjects.Add(new AcObject(mExternal._objects[i]));
                    }
                }
                // The copies are sorted by ObjectID; each keeps in ExternalID its position in
                // _enabledObjects.
                mInternal.EnabledBacObjects = mInternal.EnabledBacObjects.OrderBy(x => x.ObjectID).ToList();
                mInternal.FillBacOnbjectAuxTable();
                // Rows whose externalID is -1 have no bus object and are skipped; every other row
                // gives its own position to the bus object it names.
                for (int i = 0; i < mInternal.BacObjectIdTable.Count; i++)
                {
                    int externalIdx = mInternal.BacObjectIdTable[i].externalID;
                    if (externalIdx != -1)
                        mExternal._enabledObjects[externalIdx].externalID = (short)i;
                }

                // activeConversions starts empty on each build; CreateConversionList appends to it
                // and returns the index that goes into ConversionID.
                activeConversions = new List<Conversion>();
                activeMappings = mRemappings;
                foreach (BACNetSrvObject bacObj in mInternal.EnabledBacObjects)
                {
                    // The lookup must come before ExternalID is overwritten below, because until
                    // then ExternalID is still the position in _enabledObjects.
                    AcObject acObj = mExternal._enabledObjects[bacObj.ExternalID];
                    // 255 stays when the object has neither filters nor operations.
                    bacObj.ConversionID = 255;
                    if (bacObj.FilterIDs.Count > 0 || bacObj.OperationIDs.Count > 0)
                        bacObj.ConversionID = (short)JalvirixConversion.CreateConversionList(bacObj.FilterIDs, bacObj.OperationIDs, mFilters, mOperations, activeConversions);
                    bacObj.ExternalID = mExternal.ConstructExternalID(acObj);
                }
                // Built after the loop, so the table sees every conversion added for the enabled
                // objects.
                CreateExternalConversionsTable();

                // The generator is reset before the alarm, fault and state tables are made, so
                // every build counts from 0.
                mInternal.ProcIdGenerator = 0;
                mInternal.CreateAlarmFaultTables();
                mInternal.CreateStatesTable();
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported through the resource message, and the method
                // returns false.
                JalvirixLog.WriteError(ex);
                messageError = Properties.Resources.error_preXBLActions;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The objects go back to ConfigID order, which the grid and the bus objects follow.
        /// </summary>
        public override bool PostXBLActions(out string messageError)
        {
            messageError = "";
            // Restores the order by ConfigID that index-based calls such as DeleteInternalObject
            // and PopulateInternalRow expect.
            mInternal.BacObjects = mInternal.BacObjects.OrderBy(x => x.ConfigID).ToList();
            return true;
        }

        /// <summary>
        /// Element 2 of a received configuration holds the BACnet device node.
        /// </summary>
        public override bool UpdateProjectParametersFromXBL(List<XblElement> XBLInfo)
        {
            try
            {
                // A list with fewer than three elements, or an element 2 that is not an XblNode,
                // throws; the exception is caught and gives false.
                mInternal.UpdateBACNetParametersFromXBL((XblNode)XBLInfo[2]);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return false;
            }
            return true;
        }

        #endregion

        #region Forms

        public override Form LoadInternalForm()
        {
            // GetInternalForm must return a frmInternalBacnet, or the cast throws
            // InvalidCastException.
            frmInternalBacnet form = (frmInternalBacnet)GetInternalForm();
            form.UpdateInfo += UpdateInfoInternal;
            form.ManageMultistateValues += (s, e) => mInternal.ManageMultistateValues();
            form.ManageBinaryValues += (s, e) => mInternal.ManageBinaryValues();
            form.ManageNotificationClass += (s, e) => mInternal.ManageNotificationClass();
            form.ManageCalendars += (s, e) => mInternal.ManageCalendars();
            form.ManageSchedulers += (s, e) => mInternal.ManageSchedules();
            form.ManageTrendLogs += (s, e) => mInternal.ManageTrendLogs();
            form.ShowObjectsInfo += ShowObjectsInfo;
            form.InstanceModeChanged += InstanceModeChanged;
            // A form that is not top-level can be hosted inside another control, where it fills
            // the space and scrolls.
            form.TopLevel = false;
            form.AutoScroll = true;
            form.Dock = DockStyle.Fill;
            form.SetInstanceModeEnabled(true);
            form.enabled_stateManager = false;
            return form;
        }

        private void ShowObjectsInfo(object sender, EventArgs e)
        {
            // The info dialog is modal and is disposed when it closes.
            using (frmObjectsInfo infoFrm = new frmObjectsInfo(mInternal))
            {
                infoFrm.StartPosition = FormStartPosition.CenterParent;
                infoFrm.ShowDialog();
            }
        }

        private void UpdateInfoInternal(object sender, EventArgs e)
        {
            bool saveNeeded = false;
            bool updateNeeded = false;
            // mInternal sets the two flags; the save flag is raised before the grid is refreshed.
            mInternal.UpdateInfoInternal(sender, e, ref saveNeeded, ref updateNeeded);
            if (saveNeeded)
                OnUpdateNeedSave(sender, e);
            if (updateNeeded)
                OnUpdateSignalsGridView(sender, e);
        }

        /// <summary>
        /// Back to fixed mode every object takes its unit's instance again, and the instances the
        /// user set are forgotten.
        /// </summary>
        private void InstanceModeChanged(object sender, EventArgs e)
        {
            // The sender carries the new mode value, not the form.
            mInternal.InstanceMode = (BACInstanceMode)sender;
            if (mInternal.InstanceMode == BACInstanceMode.FIXED)
            {
                // Custom instances are removed first, so a later switch back to custom mode starts
                // without old ones; GetBacInstance then gives (unit + 1) * 100 + signal.
                AddressesStorer.RemoveCustomItems();
                for (int i = 0; i < mInternal.BacObjects.Count; i++)
                {
                    AcObject acObject = mExternal._objects[i];
                    mInternal.BacObjects[i].BacInstance = GetBacInstance(acObject.signalIndex, acObject.unitID);
                    // ObjectID is computed again because it is derived from the type and the
                    // instance.
                    mInternal.BacObjects[i].ObjectID = JalvirixBACnet.GetObjectID(mInternal.BacObjects[i].TypeIndex, mInternal.BacObjects[i].BacInstance);
                }
            }
            // In custom mode nothing is recomputed and objects keep their current instances; in
            // both modes the grid is refreshed and the project is marked as needing a save.
            OnUpdateSignalsGridView(sender, e);
            OnUpdateNeedSave(sender, e);
        }

        /// <summary>
        /// Instances follow the units, so they are not numbered from the grid.
        /// </summary>
        public override Signals_Tab_Utils GetSpecificSignalsHandlers(Signals_Tab_Utils control)
        {
            // The checkbox and UseDefaultName are set from AutoBacName when the tab is built, so
            // they match the loaded project.
            control.b_autoEnumBacInstance.Visible = false;
            control.AutoBacNameEnabledChanged += UpdateAutoBacName;
            control.cb_autoBacName.Checked = mInternal.AutoBacName;
            mInternal.UseDefaultName = mInternal.AutoBacName;
            return control;
        }

        /// <summary>
        /// Every object takes its unit and signal name again; without automatic names its type
        /// and instance prefix goes into the name.
        /// </summary>
        private void UpdateAutoBacName(object sender, EventArgs e)
        {
            // The sender must be the checkbox raising AutoBacNameEnabledChanged.
            mInternal.AutoBacName = ((CheckBox)sender).Checked;
            mInternal.UseDefaultName = mInternal.AutoBacName;
            for (int i = 0; i < mInternal.BacObjects.Count; i++)
            {
                AcObject obj = mExternal._objects[i];
                AcSignal signal = mExternal.GetSignal(obj);
                if (signal != null)
                    mInternal.SetThisBACName(i, GetSignalName(obj.unitID, signal), !mInternal.AutoBacName);
            }
            OnUpdateSignalsGridView(sender, e);
            OnUpdateNeedSave(sender, e);
        }

        #endregion

        #region Console lines

        protected override void ParseInternalChangeOfValue(string line, ref int id, ref double value, ref int optParam)
        {
            // The values come back through ref; mInternal's method takes value before id.
            mInternal.ParseInternalChangeOfValue(line, ref value, ref id, ref optParam);
        }

        protected override string CreateInternalUpdateValueLine(string value, int rowIndex, int objConfigId, string priority)
        {
            // The line is built from the object's config ID and the priority alone.
            return mInternal.CreateInternalUpdateValueLine(value, objConfigId, priority);
        }

        protected override string CreateInternalAskValueLine(int objConfigID)
        {
            // Builds the request line for the object with the given config ID.
            return mInternal.CreateInternalAskValueLine(objConfigID);
        }

        #endregion
    }
}
