/*
 * Pairs a list of KNX communication objects with a list of M-Bus objects, position for position,
 * so that index i in mInternal._knxObjects and in mExternal._mbusObjects is one signal. Every edit
 * (append, insert, delete, move, clone, template, bus scan, import) changes both lists and both
 * objectsCount values together to keep that pairing. In the grid, the KNX side fills its columns
 * first and the M-Bus side follows, so any column below mInternal.columnsCount is a KNX column and
 * later ones are offset by that count. Before the configuration is written, PreXBLActions copies
 * the enabled pairs into separate tables, routes error signals to meter or bus indexes, links the
 * KNX objects to the sorted M-Bus table and builds the conversion table. Objects are handled as
 * values throughout: a change copies the object, edits the copy and stores it back at the same
 * index.
 */
using System;
using System.Xml;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using MetroFramework;

using QuameTix.Protocols;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.KNX.Internal;
using QuameTix.Protocols.MBUS;
using QuameTix.Protocols.MBUS.External;
using QuameTix.Common;
using QuameTix.JalvirixUtils;

namespace QuameTix.Projects
{
    /// <summary>
    /// KNX to M-Bus gateway project: each signal is a KNX communication object (mInternal) and an
    /// M-Bus object (mExternal) at the same position. Besides the meter registers, every meter has
    /// its error signals (comm error, force reading, status), virtual and fixed, and the bus has its
    /// general signals.
    /// </summary>
    public class ProjectKnxMbus : ProjectMbusMaster
    {
        /// <summary>
        /// KNX side of every signal; built in the constructor after the base constructor has run.
        /// </summary>
        public InternalKnx mInternal;
        /// <summary>
        /// Raised, with the same sender and arguments, whenever the KNX side raises
        /// AutoEnumKNXGroupAddress.
        /// </summary>
        public override event EventHandler AutoEnumKNXColMainHandler;

        public override CompId CompatibilityID
        {
            get
            {
                return CompId.IBOX_KNX_MBUS;
            }
        }

        public ProjectKnxMbus(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, initializeForm)
        {
            // Built with the common DPT selection; its grid events go to this project's
            // UpdateSignals and UpdateThisSignal, so an edit on either side refreshes the same
            // row.
            mInternal = new InternalKnx(initializeForm, DPTSpecificSelection.COMMON);
            mInternal.UpdateSignalsGridViewInternal += new EventHandler(UpdateSignals);
            mInternal.UpdateObjectInDataGridView += new EventHandler(UpdateThisSignal);
            mInternal.AutoEnumKNXGroupAddress += new EventHandler(AutoEnumKNXGroupAddress);

            // The M-Bus side gets this project as its owner and reports row changes through the
            // same UpdateThisSignal handler as the KNX side.
            mExternal = new ExternalMbus(this, initializeForm);
            mExternal.UpdateObjectInDataGridView += new EventHandler(UpdateThisSignal);
            mExternal.AutoEnumRegistersHandler += new EventHandler(AutoEnumRegistersHandler);

            OemCodes.Add(0);
        }

        protected override int InternalColumnsCount
        {
            // Other methods use this count as the index of the first M-Bus column.
            get { return mInternal.columnsCount; }
        }

        #region [ Parse XML Files ]
        public override void ParseInternalProtocol(XmlNode node)
        {
            mInternal.ParseProtocolXML(node);
        }

        public override XmlElement GetInternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mInternal.GetXMLProtocol(node, xDoc);
        }
        #endregion [ Parse XML Files ]

        #region [ Create XBL Nodes ]

        /// <summary>
        /// Builds the tables the configuration is written from: the enabled KNX objects, and for
        /// each of them its M-Bus twin, a meter register (whose ExternalID is the KNX object's
        /// position) or an error signal (whose position goes to its meter or to the bus indexes).
        /// The KNX object of a register then takes 0x8000 plus the register's position in the
        /// sorted M-Bus table, and that of an error signal its fixed M-Bus id.
        /// </summary>
        public override bool PreXBLActions(out string messageError)
        {
            messageError = "";
            try
            {
                // Link table and the four use flags are reset at the start of every build; nothing
                // in this method sets the flags back to true.
                mLinkTable.ClearTable();
                mExternal.useLinkTables_idxBusActivity = false;
                mExternal.useLinkTables_idxCommErr = false;
                mExternal.useLinkTables_idxContPolling = false;
                mExternal.useLinkTables_idxForceBusReading = false;

                // New enabled tables on every run, so repeated builds never add to the tables of
                // an earlier one.
                mInternal._enabledKnxObjects = new List<KnxComObject>();
                mExternal._enabledMbusObjects = new List<MbusObject>();
                mExternal._enabledMbusErrorObjects = new List<MbusObject>();

                // Walks both lists with the same index, which relies on them staying paired; a
                // pair is taken only when the KNX object is enabled and IsEnabledDevice accepts
                // the M-Bus object.
                for (int i = 0; i < mInternal._knxObjects.Count; i++)
                {
                    if (mInternal._knxObjects[i].Enabled && mExternal.IsEnabledDevice(mExternal._mbusObjects[i]))
                    {
                        MbusObject tempMbusObject = new MbusObject(mExternal._mbusObjects[i]);
                        // ExternalID temporarily holds the position the KNX twin is about to take
                        // in _enabledKnxObjects (its Count before the Add below); the third
                        // enabled pair gets 2. Both loops after this one use that back-link to
                        // reach the KNX object.
                        tempMbusObject.ExternalID = mInternal._enabledKnxObjects.Count;
                        // Virtual objects are the error signals and go to their own table; only
                        // the register table is sorted and numbered later.
                        if (tempMbusObject.IsVirtual)
                            mExternal._enabledMbusErrorObjects.Add(tempMbusObject);
                        else
                            mExternal._enabledMbusObjects.Add(tempMbusObject);

                        mInternal._enabledKnxObjects.Add(new KnxComObject(mInternal._knxObjects[i]));
                    }
                }

                // Must run before the error loop, because that loop looks meters up in
                // _enabledDevices.
                mExternal.CreateEnabledDevicesList();

                foreach (MbusObject errorObject in mExternal._enabledMbusErrorObjects)
                {
                    int knxIndex = errorObject.ExternalID;
                    // General signals have no meter; for the others FindIndex also yields -1 when
                    // no enabled meter has that Index, and such a signal is then handled as if it
                    // had no meter.
                    int devIdx = errorObject.IsGeneral ? -1 : mExternal._enabledDevices.FindIndex(x => x.Index == errorObject.DeviceIndex);
                    // A copy of the meter is edited and written back after the switch.
                    MbusDevice device = devIdx == -1 ? null : new MbusDevice(mExternal._enabledDevices[devIdx]);
                    switch (errorObject.Code)
                    {
                        // The comm error goes to the bus index when there is no meter, otherwise
                        // to that meter.
                        case MbusCode.COMM_ERR:
                            if (device == null)
                                mExternal.idxCommErr = knxIndex;
                            else
                                device.IdxCommError = knxIndex;
                            break;
                        // Force bus reading, continuous polling and bus activity always go to
                        // bus-level indexes, with or without a meter.
                        case MbusCode.FORCE_BUS_READ:
                            mExternal.idxForceBusReading = knxIndex;
                            break;
                        case MbusCode.CONT_POLLING:
                            mExternal.idxContPolling = knxIndex;
                            break;
                        case MbusCode.BUS_ACTIVITY:
                            mExternal.idxBusActivity = knxIndex;
                            break;
                        // Meter-only codes are dropped when no meter was found, but the KNX object
                        // still gets an ExternalID below.
                        case MbusCode.DEV_FORCE_READ:
                            if (device != null)
                                device.IdxForceDevReading = knxIndex;
                            break;
                        case MbusCode.DEV_STATUS:
                            if (device != null)
                                device.IdxStatus = knxIndex;
                            break;
                    }
                    if (device != null)
                        mExternal._enabledDevices[devIdx] = device;

                    KnxComObject knxObject = new KnxComObject(mInternal._enabledKnxObjects[knxIndex]);
                    // The KNX object now points at the fixed M-Bus id built from the code and the
                    // meter's position in the enabled list, or from -1 for the bus.
                    knxObject.ExternalID = JalvirixMbus.GetExternalIdx(errorObject.Code, device == null ? -1 : devIdx);
                    mInternal._enabledKnxObjects[knxIndex] = knxObject;
                }

                // Sorting comes before numbering, because each KNX object must take the register's
                // position in the sorted table.
                mExternal.SortMBUSArray();
                for (int i = 0; i < mExternal._enabledMbusObjects.Count; i++)
                {
                    // ExternalID is still the back-link set in the first loop, so it finds the KNX
                    // twin.
                    int knxIndex = mExternal._enabledMbusObjects[i].ExternalID;
                    KnxComObject knxObject = new KnxComObject(mInternal._enabledKnxObjects[knxIndex]);
                    // The register at sorted position 3 gives its KNX object 0x8000 + 3 = 32771.
                    knxObject.ExternalID = 0x8000 + i;
                    mInternal._enabledKnxObjects[knxIndex] = knxObject;
                }

                // Group address and association tables are built only after every ExternalID is
                // final.
                mInternal.MountGroupAddressesObject();
                mInternal.MountAssociationsObject();

                // Runs last, since it reads the finished enabled tables on both sides.
                CreateConversionsTable();
            }
            catch (Exception ex)
            {
                // Any exception ends the build with false and a resource message; the tables may
                // then be partly built.
                JalvirixLog.WriteError(ex);
                messageError = Properties.Resources.error_preXBLActions;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gives each enabled object a conversion index, or 0xFF (255) when it has none.
        /// </summary>
        private void CreateConversionsTable()
        {
            // Rebuilt on every call; each index handed out points into activeConversions.
            // activeMappings is only emptied here.
            activeConversions = new List<Conversion>();
            activeMappings = new List<RemapLut>();

            for (int i = 0; i < mInternal._enabledKnxObjects.Count; i++)
            {
                int conversionIdx = 0xFF;
                // Only objects with a filter or operation get an index; CreateConversionList
                // receives the shared activeConversions list, so KNX and M-Bus objects index the
                // same list.
                if (mInternal._enabledKnxObjects[i].FilterIDs.Count > 0 || mInternal._enabledKnxObjects[i].OperationIDs.Count > 0)
                {
                    conversionIdx = JalvirixConversion.CreateConversionList(mInternal._enabledKnxObjects[i].FilterIDs, mInternal._enabledKnxObjects[i].OperationIDs,
                        mFilters, mOperations, activeConversions);
                }
                KnxComObject tempObject = new KnxComObject(mInternal._enabledKnxObjects[i]);
                // The KNX ConversionID is a short; 0xFF (255) and the returned indexes are
                // narrowed by this cast, while the M-Bus side below keeps an int.
                tempObject.ConversionID = (short)conversionIdx;
                mInternal._enabledKnxObjects[i] = tempObject;
            }

            for (int i = 0; i < mExternal._enabledMbusObjects.Count; i++)
            {
                int conversionIdx = 0xFF;
                if (mExternal._enabledMbusObjects[i].FilterIDs.Count > 0 || mExternal._enabledMbusObjects[i].OperationIDs.Count > 0)
                {
                    conversionIdx = JalvirixConversion.CreateConversionList(mExternal._enabledMbusObjects[i].FilterIDs, mExternal._enabledMbusObjects[i].OperationIDs,
                        mFilters, mOperations, activeConversions);
                }
                MbusObject tempObject = new MbusObject(mExternal._enabledMbusObjects[i]);
                tempObject.ConversionID = conversionIdx;
                mExternal._enabledMbusObjects[i] = tempObject;
            }
        }
        #endregion [ Create XBL Nodes ]

        #region [ License ]

        protected override void SetLicenseLimits(int license)
        {
            switch (license)
            {
                // Only these licence values set limits: meters equal the licence and objects are
                // 25 per meter, so 20 gives 20 meters and 500 objects on each side.
                case 10:
                case 20:
                case 50:
                case 60:
                case 120:
                    mExternal.maxDevices = license;
                    mInternal.maxObjects = license * 25;
                    mExternal.maxObjects = license * 25;
                    break;
                default:
                    // Any other value sets -1, which CheckLicense reads as no limit.
                    mExternal.maxDevices = -1;
                    mInternal.maxObjects = -1;
                    mExternal.maxObjects = -1;
                    break;
            }
        }

        public override int GetActiveSignals()
        {
            // Counts enabled KNX objects whatever the state of their meter, whereas CheckLicense
            // also requires IsEnabledDevice.
            return mInternal._knxObjects.Count(x => x.Enabled);
        }

        public override int GetMaxSignals()
        {
            return mInternal.maxObjects;
        }
        #endregion [ License ]

        #region [ Events ]

        private void AutoEnumKNXGroupAddress(object sender, EventArgs e)
        {
            // Re-raises the KNX side's event as this project's event, keeping sender and
            // arguments.
            AutoEnumKNXColMainHandler(sender, e);
        }
        #endregion [ Events ]

        #region [ Signals grid ]

        override public bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {
            List<DataGridViewRow> mRows = new List<DataGridViewRow>();
            try
            {
                // One row per signal: KNX cells, then M-Bus cells, then the two conversion cells,
                // in the order the column offsets elsewhere assume.
                for (int i = 0; i < mInternal.objectsCount; i++)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    mInternal.PopulateRow(ref row, i);
                    mExternal.PopulateRow(ref row, i);
                    PopulateExtraParameters(ref row, i);
                    CheckThisRowSpecific(row, -1);

                    // Text colour of every cell follows whether the row's meter is enabled.
                    Color colorExternalRow = mExternal.IsEnabledDevice(mExternal._mbusObjects[i]) ? JalvirixColors.FORE_CELL_ENABLED : JalvirixColors.FORE_CELL_DISABLED;
                    foreach (DataGridViewCell c in row.Cells)
                    {
                        // Back colour precedence is general, then virtual, then default only when
                        // the value in cell 1 converts to true; otherwise the cell keeps the
                        // colour it was given.
                        if (mExternal._mbusObjects[i].IsGeneral)
                            c.Style.BackColor = JalvirixColors.BACK_CELL_GENERAL;
                        else if (mExternal._mbusObjects[i].IsVirtual)
                            c.Style.BackColor = JalvirixColors.BACK_CELL_VIRTUAL;
                        else if (Convert.ToBoolean(row.Cells[1].Value)) c.Style.BackColor = JalvirixColors.BACK_CELL_DEFAULT;
                        c.Style.ForeColor = colorExternalRow;
                    }
                    mRows.Add(row);
                    // Applied after the row is added, to the same row object held in the list.
                    ApplyRowVisualization(row, i);
                }
            }
            catch (Exception ex)
            {
                // On any exception no rows are returned and the exception text is appended to the
                // resource message.
                errorMessage = Properties.Resources.message_errorDataGrid + ex.Message;
                rows = null;
                return false;
            }
            rows = mRows;
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// Adds the conversion text cell and the button that opens the conversion dialog for the
        /// row.
        /// </summary>
        private void PopulateExtraParameters(ref DataGridViewRow row, int i)
        {
            // The text cell sits directly left of the button cell; the click handler finds it
            // through that column offset.
            DataGridViewTextBoxCell cellConversionsText = new DataGridViewTextBoxCell();
            cellConversionsText.Value = "";

            DataGridViewTextButtonCell cellConversions = new DataGridViewTextButtonCell()
            {
                ButtonClickHandler = delegate (object o, TextButton.TextButtonEventArgs e)
                {
                    Control btn = (Control)o;
                    // Works from the grid's first selected cell rather than the row this cell was
                    // built for; cell 0 holds a one-based number, so a value of 5 gives index 4.
                    DataGridViewCell selectedCell = ((DataGridView)btn.Parent.Parent).SelectedCells[0];
                    int index = Convert.ToInt32(selectedCell.OwningRow.Cells[0].Value) - 1;
                    // Conversion text cell of the clicked row, one column left of the button.
                    DataGridViewCell conversions = ((DataGridView)btn.Parent.Parent).Rows[selectedCell.RowIndex].Cells[selectedCell.ColumnIndex - 1];

                    // The dialog gets both sides of the signal and may change filters and
                    // operations on each.
                    ConversionObject internalObject = JalvirixConversion.GetConversionObject(mInternal._knxObjects[index]);
                    ConversionObject externalObject = JalvirixConversion.GetConversionObject(mExternal._mbusObjects[index]);

                    using (frmSelectConversion frm = new frmSelectConversion(mFilters, mOperations, internalObject, externalObject, Internal_Protocol.KNX, External_Protocol.MBUS))
                    {
                        frm.ShowDialog();
                        // Lists and cells change only when the dialog reports saved results.
                        if (frm.saveResults)
                        {
                            mInternal._knxObjects[index] = JalvirixConversion.ReplaceConversions(mInternal._knxObjects[index], frm.InternalObject);
                            mExternal._mbusObjects[index] = JalvirixConversion.ReplaceConversions(mExternal._mbusObjects[index], frm.ExternalObject);
                            if (frm.InternalObject.filterIDs.Count != 0 || frm.InternalObject.operationIDs.Count != 0 ||
                                frm.ExternalObject.filterIDs.Count != 0 || frm.ExternalObject.operationIDs.Count != 0)
                            {
                                conversions.Value = JalvirixConversion.CreateStringFromConversions(frm.InternalObject.filterIDs, frm.InternalObject.operationIDs,
                                    frm.ExternalObject.filterIDs, frm.ExternalObject.operationIDs, -1);
                                // Same button texts as the initial values set further down, so a
                                // refreshed row and an edited row look alike.
                                e.Text = "Enabled";
                            }
                            else
                            {
                                conversions.Value = "";
                                e.Text = "-";
                            }
                            // Marks the project as needing save only after a saved dialog.
                            OnUpdateNeedSave(String.Empty, e);
                        }
                    }
                    // The click counts as handled whether or not the dialog saved.
                    e.Handled = true;
                }
            };
            if (mInternal._knxObjects[i].FilterIDs.Count != 0 || mInternal._knxObjects[i].OperationIDs.Count != 0 ||
                mExternal._mbusObjects[i].FilterIDs.Count != 0 || mExternal._mbusObjects[i].OperationIDs.Count != 0)
            {
                // The shown text combines both sides' filters and operations.
                cellConversionsText.Value = JalvirixConversion.CreateStringFromConversions(mInternal._knxObjects[i].FilterIDs, mInternal._knxObjects[i].OperationIDs,
                    mExternal._mbusObjects[i].FilterIDs, mExternal._mbusObjects[i].OperationIDs, -1);
                cellConversions.Value = "Enabled";
            }
            else
            {
                cellConversions.Value = "-";
            }

            row.Cells.Add(cellConversionsText);
            row.Cells.Add(cellConversions);
            // Error signals are virtual, so their conversion button cannot be used.
            if (mExternal._mbusObjects[i].IsVirtual)
            {
                cellConversions.ReadOnly = true;
            }
        }

        /// <summary>
        /// A register signal read from no meter yet (255): a 2-byte float KNX object that is sent
        /// and can be read.
        /// </summary>
        private void CreateMeasureSignal(int configID, string description = "", string dpt = "9.x: (2-byte, Float Value)", int deviceIndex = ExternalMbus.NO_DEVICE, int register = 0, int conversionID = -1)
        {
            // configID is used both as ConfigID and as ExternalID of the KNX object, matching the
            // position rule kept by DeleteObject.
            mInternal.CreateKNXObject(configID, configID, dpt, description, false, true, false, false, true, true, 2, 0, "", "", false, false, false, "");
            // Each side's objectsCount is raised here, right after its Create call, to keep both
            // counts equal to the list lengths.
            mInternal.objectsCount++;
            // The M-Bus twin is a MEASURE object on the given meter and register; conversionID
            // stays -1 unless a caller gives one.
            mExternal.CreateMBUSObject(configID, configID, deviceIndex, MbusCode.MEASURE, register, false, false, false, conversionID);
            mExternal.objectsCount++;
        }

        public override DataGridViewRow CreateNewRow(int indexRow = -1)
        {
            DataGridViewRow row = new DataGridViewRow();
            // Appends when no position is given or the list is empty; the row is then filled from
            // the last index on both sides.
            if (indexRow == -1 || mInternal._knxObjects.Count == 0)
            {
                CreateMeasureSignal(mInternal._knxObjects.Count);
                mInternal.PopulateRow(ref row, mInternal.objectsCount - 1);
                mExternal.PopulateRow(ref row, mExternal.objectsCount - 1);
                PopulateExtraParameters(ref row, mInternal.objectsCount - 1);
            }
            else
            {
                // Insert: IncrementIdxConfig runs on both sides with the same arguments before the
                // new signal takes the ConfigID one above that of indexRow, and SortObjects moves
                // it into place. In this branch the returned row gets no cells.
                mInternal.IncrementIdxConfig(indexRow, 1);
                mExternal.IncrementIdxConfig(indexRow, 1);
                CreateMeasureSignal(mInternal._knxObjects[indexRow].ConfigID + 1);
                SortObjects();
            }
            return row;
        }

        public override void CreateRows(int count, int indexRow = -1)
        {
            // Only inserts; with indexRow -1 nothing is created. After a row with ConfigID 2 and
            // count 3 the new ConfigIDs are 3, 4 and 5.
            if (indexRow != -1)
            {
                mInternal.IncrementIdxConfig(indexRow, count);
                mExternal.IncrementIdxConfig(indexRow, count);
                int firstConfigID = mInternal._knxObjects[indexRow].ConfigID + 1;
                for (int i = firstConfigID; i < firstConfigID + count; i++)
                {
                    CreateMeasureSignal(i);
                }
                SortObjects();
            }
        }

        private void SortObjects()
        {
            // Both lists are sorted by ConfigID so the pairs line up again; this needs equal
            // ConfigIDs on both sides for each signal.
            mInternal._knxObjects = mInternal._knxObjects.OrderBy(x => x.ConfigID).ToList();
            mExternal._mbusObjects = mExternal._mbusObjects.OrderBy(x => x.ConfigID).ToList();
        }

        /// <summary>
        /// Removes the signal at index from both lists and numbers every signal again by its
        /// position.
        /// </summary>
        public override void DeleteObject(int index)
        {
            // The same index is removed from both lists so the pairing holds.
            mInternal._knxObjects.RemoveAt(index);
            mExternal._mbusObjects.RemoveAt(index);
            mInternal.objectsCount = mInternal._knxObjects.Count;
            mExternal.objectsCount = mExternal._mbusObjects.Count;

            // After renumbering, ConfigID and ExternalID equal the position: deleting index 1 from
            // three signals turns the old index 2 into 1. Callers deleting several signals
            // therefore go from the highest ConfigID down.
            for (int i = 0; i < mInternal._knxObjects.Count; i++)
            {
                KnxComObject tempObject = new KnxComObject(mInternal._knxObjects[i]);
                tempObject.ConfigID = (short)i;
                tempObject.ExternalID = i;
                mInternal._knxObjects[i] = tempObject;
            }
            for (int j = 0; j < mExternal._mbusObjects.Count; j++)
            {
                MbusObject tempObject = new MbusObject(mExternal._mbusObjects[j]);
                tempObject.ConfigID = j;
                tempObject.ExternalID = j;
                mExternal._mbusObjects[j] = tempObject;
            }
        }

        /// <summary>
        /// Moves the signal one row, swapping it with its neighbour in both lists.
        /// </summary>
        public override int ModifyObjectsPosition(int index, SignalsMove move)
        {
            // The caller must give an index that has a neighbour in that direction; index 0 moving
            // up would give -1.
            int other = move == SignalsMove.MOVE_DOWN ? index + 1 : index - 1;
            KnxComObject moved = new KnxComObject(mInternal._knxObjects[index]);
            KnxComObject displaced = new KnxComObject(mInternal._knxObjects[other]);
            // Numbers are swapped with the objects, so ConfigID and ExternalID still equal the
            // position afterwards.
            moved.ConfigID = (short)other;
            moved.ExternalID = other;
            displaced.ConfigID = (short)index;
            displaced.ExternalID = index;
            mInternal._knxObjects[index] = displaced;
            mInternal._knxObjects[other] = moved;
            // The M-Bus side makes the same move with its own method; 1 is returned in every case.
            mExternal.MoveRowByOne(index, move);
            return 1;
        }

        public override List<int> GetListVisibleCols()
        {
            List<int> visibleCols = new List<int>();
            mInternal.GetVisibleColumns(visibleCols, 0);
            // M-Bus visible columns are numbered after the KNX columns.
            mExternal.GetVisibleColumns(visibleCols, mInternal.columnsCount);
            return visibleCols;
        }

        public override string GetButtonValue(object value, int columnIndex)
        {
            // Only KNX columns step to a next flag value; any other column gets two spaces.
            if (columnIndex < mInternal.columnsCount)
                return mInternal.GetNextFlagValue((string)value, columnIndex);
            return "  ";
        }

        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            if (columnIndex < mInternal.columnsCount)
                return mInternal.CheckColumnMultiselect(columnIndex);
            // Columns past both sides, such as the conversion cells, always allow changing several
            // rows at once.
            if (columnIndex < mInternal.columnsCount + mExternal.columnsCount)
                return mExternal.CheckColumnMultiselect(columnIndex);
            return true;
        }

        public override bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            if (!mInternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex)) return false;
            // The M-Bus check gets the column relative to the first M-Bus column; the KNX check
            // runs first and both must pass.
            if (!mExternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex - mInternal.columnsCount)) return false;
            return true;
        }

        public override InternalProtocol GetInternalProtocol()
        {
            return mInternal;
        }

        /// <summary>
        /// Drops filter and operation references past the end of the project lists.
        /// </summary>
        public override void UpdateConversionIndexes()
        {
            for (int i = 0; i < mInternal._knxObjects.Count; i++)
            {
                KnxComObject knxObject = new KnxComObject(mInternal._knxObjects[i]);
                // Keeps references whose index is at most Count - 1: with 3 filters, indexes 0 to
                // 2 stay and 3 goes; with no filters every reference goes.
                knxObject.FilterIDs = knxObject.FilterIDs.Where(x => x.ConversionIndex <= mFilters.Count - 1).ToList();
                knxObject.OperationIDs = knxObject.OperationIDs.Where(x => x.ConversionIndex <= mOperations.Count - 1).ToList();
                mInternal._knxObjects[i] = knxObject;
            }
            for (int i = 0; i < mExternal._mbusObjects.Count; i++)
            {
                MbusObject mbusObject = new MbusObject(mExternal._mbusObjects[i]);
                mbusObject.FilterIDs = mbusObject.FilterIDs.Where(x => x.ConversionIndex <= mFilters.Count - 1).ToList();
                mbusObject.OperationIDs = mbusObject.OperationIDs.Where(x => x.ConversionIndex <= mOperations.Count - 1).ToList();
                mExternal._mbusObjects[i] = mbusObject;
            }
        }

        public override Signals_Tab_Utils GetSpecificSignalsHandlers(Signals_Tab_Utils control)
        {
            // Hides the two controls this project does not use and hooks the KNX group address and
            // register auto-numbering.
            control.cb_autoBacName.Visible = false;
            control.b_autoEnumBacInstance.Visible = false;
            control.AutoEnumKNX += new EventHandler<MyEventArgs>(AutoEnumKNX);
            control.AutoEnumRegister += new EventHandler<MyEventArgs>(AutoEnumRegister);
            return control;
        }

        public void AutoEnumKNX(object sender, MyEventArgs e)
        {
            // The sender is the numbering settings, not a control; Args[0] carries the selected
            // cells. The project is marked only when the KNX side reports a change.
            KnxAutoEnumStruct autoEnumKnxData = (KnxAutoEnumStruct)sender;
            DataGridViewSelectedCellCollection listCells = (DataGridViewSelectedCellCollection)e.Args[0];
            if (mInternal.AutoEnumGroupAddresses(autoEnumKnxData.StartAddress, autoEnumKnxData.Increment, autoEnumKnxData.Level, listCells, mInternal.columnsCount))
                OnUpdateNeedSave(sender, e);
        }

        public void AutoEnumRegister(object sender, MyEventArgs e)
        {
            AutoEnumStruct autoEnum = (AutoEnumStruct)sender;
            DataGridViewSelectedCellCollection selection = (DataGridViewSelectedCellCollection)e.Args[0];
            // Same pattern for registers, with the KNX column count given so the M-Bus side can
            // place its columns.
            if (mExternal.AutoEnumRegisters(autoEnum.StartIndex, autoEnum.Increment, selection, mInternal.columnsCount))
                OnUpdateNeedSave(sender, e);
        }
        #endregion [ Signals grid ]

        #region [ Check project ]
        public override bool CheckProject(ref int firstError, bool isDHCP, out ErrorCheckProject error, out string errorMessage)
        {
            errorMessage = String.Empty;
            // Order of checks: at least one enabled KNX object, then the licence, then each
            // enabled signal.
            if (!mInternal.CheckMinimumObjectEnabled())
            {
                error = ErrorCheckProject.NO_SIGNALS;
                return false;
            }
            if (!CheckLicense(out errorMessage))
            {
                error = ErrorCheckProject.LICENSE;
                return false;
            }
            for (int i = 0; i < mInternal._knxObjects.Count; i++)
            {
                if (!mInternal._knxObjects[i].Enabled)
                    continue;
                // "0" means no error, any other text is the error; the M-Bus check is skipped for
                // virtual signals and the loop stops at the first failing signal, with firstError
                // set by the callee.
                errorMessage = mInternal.CheckProjectObjects(mInternal._knxObjects[i], ref firstError);
                if (errorMessage == "0" && !mExternal._mbusObjects[i].IsVirtual)
                    errorMessage = mExternal.CheckProjectObjects(mExternal._mbusObjects[i], ref firstError);
                if (errorMessage != "0")
                {
                    error = ErrorCheckProject.SIGNAL;
                    return false;
                }
            }
            errorMessage = "";
            error = ErrorCheckProject.NO_ERROR;
            return true;
        }

        /// <summary>
        /// Counts the enabled signals of enabled meters, and the meters they read, against the
        /// licence limits (-1 is no limit).
        /// </summary>
        private bool CheckLicense(out string errorMessage)
        {
            errorMessage = "";
            // The indexed Where pairs M-Bus object i with KNX object i, so a signal counts only
            // when both its KNX object and its meter are enabled.
            List<MbusObject> enabledObjects = mExternal._mbusObjects.Where((x, i) => mInternal._knxObjects[i].Enabled && mExternal.IsEnabledDevice(x)).ToList();
            // General signals have no meter; 4 signals on meters 1, 1 and 2 plus a general one
            // count as 2 meters.
            int enabledDevices = enabledObjects.Where(x => !x.IsGeneral).Select(x => x.DeviceIndex).Distinct().Count();
            if (mInternal.maxObjects != -1 && enabledObjects.Count > mInternal.maxObjects)
            {
                errorMessage = Properties.Resources.error_maxObjects + mInternal.maxObjects.ToString();
                return false;
            }
            if (mExternal.maxDevices != -1 && enabledDevices > mExternal.maxDevices)
            {
                errorMessage = Properties.Resources.error_mbus_maxDevices + mExternal.maxDevices.ToString();
                return false;
            }
            return true;
        }
        #endregion [ Check project ]

        #region [ Forms ]
        public override Form LoadInternalForm()
        {
            frmInternalKNX form = (frmInternalKNX)GetInternalForm();
            // The form is embedded as a child that fills its host, and its changes come back
            // through UpdateInfoInternal.
            form.UpdateInfo += new EventHandler(UpdateInfoInternal);
            form.TopLevel = false;
            form.AutoScroll = true;
            form.Dock = DockStyle.Fill;
            return form;
        }

        public override void LoadInternalConfigOptions(Control _form)
        {
            frmInternalKNX form = (frmInternalKNX)_form;
            // The stored number is shown as text and read back through the matching conversion in
            // UpdateInfoInternal.
            form.tb_physicalAddress.Text = JalvirixKnx.ConvertKNXPhysicalAddressToString(mInternal.physicalAddress);
            form.cb_useExtAddresses.Checked = mInternal.useExtendedAddresses;
        }

        void UpdateInfoInternal(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            bool somethingChanged = false;
            // Dispatches on the control's name; the value is always written but the project is
            // marked only when it differed.
            switch (c.Name)
            {
                case "tb_physicalAddress":
                    int physicalAddress = JalvirixKnx.ConvertStringToPhysicalKNXAddress(c.Text);
                    if (mInternal.physicalAddress != physicalAddress) somethingChanged = true;
                    mInternal.physicalAddress = physicalAddress;
                    break;
                case "cb_useExtAddresses":
                    CheckBox cb = (CheckBox)c;
                    if (mInternal.useExtendedAddresses != cb.Checked) somethingChanged = true;
                    mInternal.useExtendedAddresses = cb.Checked;
                    break;
            }
            if (somethingChanged) OnUpdateNeedSave(sender, e);
        }
        #endregion [ Forms ]

        #region [ Meters ]

        protected override void CreateTemplate(object sender, EventArgs e)
        {
            MbusDevice originalDevice = new MbusDevice((MbusDevice)sender);
            MbusTemplate templateToCreate = new MbusTemplate();
            // The template gets copies of the project lists; the success message shows only when
            // GenerateTemplate returns true.
            if (templateToCreate.GenerateTemplate(this, originalDevice, mInternal._knxObjects.ToList(), mExternal._mbusObjects.ToList(), mFilters.ToList(), mOperations.ToList()))
            {
                MetroMessageBox.Show(Application.OpenForms[0], Protocols.MB.External.Resources.export_template_success, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// The sender is the new meter and Args[1] the meter copied: each of its register signals
        /// is appended, with the same settings and conversions, for the new meter.
        /// </summary>
        protected override void CloneDevice(object sender, EventArgs e)
        {
            // The sender is the new meter and Args[0] tells whether the project should be marked
            // at the end.
            MbusDevice newDevice = new MbusDevice((MbusDevice)sender);
            MyEventArgs myArgs = (MyEventArgs)e;
            bool somethingChanged = (bool)myArgs.Args[0];
            MbusDevice clonedDevice = new MbusDevice((MbusDevice)myArgs.Args[1]);

            mExternal._mbusDevices.Add(newDevice);
            // The new meter's error signals are appended before the copied register signals.
            CreateVirtualErrorSignals(newDevice.Index);

            // Only register signals of the copied meter; its error signals were just created fresh
            // for the new one.
            List<MbusObject> clonedObjects = mExternal._mbusObjects.Where(x => x.DeviceIndex == clonedDevice.Index && !x.IsVirtual).ToList();
            foreach (MbusObject cloneOriginal in clonedObjects)
            {
                int newIndex = mInternal._knxObjects.Count;
                // Finds the KNX twin by using ConfigID as a position, which relies on ConfigID
                // being equal to the index.
                KnxComObject knxObject = new KnxComObject(mInternal._knxObjects[cloneOriginal.ConfigID]);
                knxObject.ConfigID = (short)newIndex;
                knxObject.ExternalID = newIndex;
                // The ToList calls give the copy its own filter and operation lists, so editing
                // one signal's conversions leaves the other's alone.
                knxObject.FilterIDs = knxObject.FilterIDs.ToList();
                knxObject.OperationIDs = knxObject.OperationIDs.ToList();
                mInternal._knxObjects.Add(knxObject);
                mInternal.objectsCount++;

                // Code and register come from the copied signal; conversions are then set on a
                // copy of the last M-Bus object and stored back.
                mExternal.CreateMBUSObject(newIndex, newIndex, newDevice.Index, cloneOriginal.Code, cloneOriginal.Register, false, false, false);
                MbusObject mbusObject = new MbusObject(mExternal._mbusObjects.Last());
                mbusObject.FilterIDs = cloneOriginal.FilterIDs.ToList();
                mbusObject.OperationIDs = cloneOriginal.OperationIDs.ToList();
                mExternal._mbusObjects[mExternal._mbusObjects.Count - 1] = mbusObject;
                mExternal.objectsCount++;
            }

            // Only when Args[0] is true is the project marked and the grid refreshed.
            if (somethingChanged)
            {
                OnUpdateNeedSave(String.Empty, e);
                UpdateSignals(String.Empty, e);
            }
        }

        /// <summary>
        /// Adds the template's meter and its error signals, then the template's conversions (an
        /// equal one of the project is used again) and its signals. Disabled template signals are
        /// left out unless ImportDisabled is set.
        /// </summary>
        public override void AddTemplate(object sender, EventArgs e)
        {
            MbusTemplate templateToImport = (MbusTemplate)sender;
            MbusDevice newDevice = new MbusDevice((MbusDevice)((MyEventArgs)e).Args[0]);

            mExternal._mbusDevices.Add(newDevice);
            CreateVirtualErrorSignals(newDevice.Index);

            // Each map turns a template conversion index into the project index, an equal existing
            // conversion being used again; RemapConversions applies it to every signal.
            List<int> filtersMap = AddTemplateConversions(templateToImport.Filters, mFilters);
            List<int> operationsMap = AddTemplateConversions(templateToImport.Operations, mOperations);
            List<MbusObject> templateMbusObjects = templateToImport.MBUSObjects();
            List<KnxComObject> templateKnxObjects = templateToImport.KNXObjects;

            for (int i = 0; i < templateMbusObjects.Count; i++)
            {
                // Template KNX and M-Bus lists are paired by index, like the project lists.
                if (!templateKnxObjects[i].Enabled && !templateToImport.ImportDisabled)
                    continue;
                int newIndex = mInternal._knxObjects.Count;
                KnxComObject knxObject = new KnxComObject(templateKnxObjects[i]);
                knxObject.ConfigID = (short)newIndex;
                knxObject.ExternalID = newIndex;
                knxObject.FilterIDs = RemapConversions(knxObject.FilterIDs, filtersMap);
                knxObject.OperationIDs = RemapConversions(knxObject.OperationIDs, operationsMap);
                mInternal._knxObjects.Add(knxObject);
                mInternal.objectsCount++;

                // Always created with the MEASURE code; only the register and conversions are
                // taken from the template's M-Bus object.
                mExternal.CreateMBUSObject(newIndex, newIndex, newDevice.Index, MbusCode.MEASURE, templateMbusObjects[i].Register, false, false, false);
                MbusObject mbusObject = new MbusObject(mExternal._mbusObjects.Last());
                mbusObject.FilterIDs = RemapConversions(templateMbusObjects[i].FilterIDs, filtersMap);
                mbusObject.OperationIDs = RemapConversions(templateMbusObjects[i].OperationIDs, operationsMap);
                mExternal._mbusObjects[mExternal._mbusObjects.Count - 1] = mbusObject;
                mExternal.objectsCount++;
            }

            // The project is always marked and refreshed after a template import.
            OnUpdateNeedSave(String.Empty, e);
            UpdateSignals(String.Empty, e);
        }

        /// <summary>
        /// Appends the comm error, force reading and status signals of a meter, virtual and fixed.
        /// </summary>
        protected override void CreateVirtualErrorSignals(int idxCreated)
        {
            // Comm error and status are read signals sent to KNX, force reading is written from
            // KNX; 1-bit for the first two and an 8-bit unsigned value for the status.
            CreateErrorSignal("Comm Error Device " + idxCreated, "1.x: (1-bit)", true, false, idxCreated, MbusCode.COMM_ERR);
            CreateErrorSignal("Force reading Device " + idxCreated, "1.x: (1-bit)", false, true, idxCreated, MbusCode.DEV_FORCE_READ);
            CreateErrorSignal("Status M-BUS Device " + idxCreated, "5.x: (8-bit, Unsigned Value)", true, false, idxCreated, MbusCode.DEV_STATUS);
        }

        /// <summary>
        /// A status signal (read) is sent and can be read from KNX; a command (write) is written
        /// from KNX.
        /// </summary>
        private void CreateErrorSignal(string description, string dpt, bool read, bool write, int deviceIndex, MbusCode code)
        {
            // The KNX count becomes ConfigID and ExternalID, and the M-Bus side takes its own
            // count, which is the same number while the lists stay paired.
            int index = mInternal._knxObjects.Count;
            mInternal.CreateKNXObject(index, index, dpt, description, false, read, false, write, read, true, 2, 0, "", "", true, true, false, "");
            mInternal.objectsCount++;
            // Error signals use register 0 and are created with the two flags that
            // CreateMeasureSignal leaves false.
            mExternal.CreateMBUSObject(mExternal._mbusObjects.Count, mExternal._mbusObjects.Count, deviceIndex, code, 0, true, true, false);
            mExternal.objectsCount++;
        }

        /// <summary>
        /// Replaces the meter list after a bus scan: the old error signals go, the old register
        /// signals are deleted when asked or else unbound, then every meter gets its error signals
        /// and each discovered register a signal, with the KNX type and the conversion of its unit.
        /// </summary>
        public override void InitializeDevices(object sender, EventArgs e)
        {
            List<MbusDevice> devices = (List<MbusDevice>)sender;
            MyEventArgs args = (MyEventArgs)e;
            bool deleteCurrentDevices = (bool)args.Args[0];
            List<MbusRegister> registers = (List<MbusRegister>)args.Args[1];
            int memoryBank = (int)args.Args[2];

            // Args[0] asks to delete the old register signals, Args[1] holds the discovered
            // registers and Args[2] the memory bank.
            mExternal._mbusDevices = devices.ToList();

            // Meter error signals are deleted from the highest ConfigID down, so the positions
            // still to delete stay valid while DeleteObject renumbers.
            List<MbusObject> deleteObjects = mExternal._mbusObjects.Where(x => x.DeviceIndex != -1 && x.IsVirtual && !x.IsGeneral).OrderByDescending(x => x.ConfigID).ToList();
            foreach (MbusObject d in deleteObjects)
            {
                DeleteObject(d.ConfigID);
            }

            // Recomputed after the first deletions, since those changed every later ConfigID.
            deleteObjects = mExternal._mbusObjects.Where(x => x.DeviceIndex != -1 && !x.IsVirtual && !x.IsGeneral).OrderByDescending(x => x.ConfigID).ToList();
            if (deleteCurrentDevices)
            {
                foreach (MbusObject d in deleteObjects)
                {
                    DeleteObject(d.ConfigID);
                }
            }
            else if (memoryBank == 0)
            {
                // When kept and the memory bank is 0, old register signals lose their meter
                // (DeviceIndex -1) but stay; with any other bank they keep their meter.
                foreach (MbusObject d in deleteObjects)
                {
                    MbusObject temp = new MbusObject(mExternal._mbusObjects[d.ConfigID]);
                    temp.DeviceIndex = -1;
                    mExternal._mbusObjects[d.ConfigID] = temp;
                }
            }

            for (int i = 0; i < mExternal._mbusDevices.Count; i++)
            {
                // Error signals are created for each meter by its position in the new list.
                CreateVirtualErrorSignals(i);
            }

            foreach (MbusRegister reg in registers)
            {
                float exponent, weight;
                int convIdx = -1;
                // The unit gives the DPT text and an exponent and weight; a resulting conversion
                // is added to the operations or an equal one is used again, and convIdx stays -1
                // when there is none.
                string dpt = JalvirixKnx.GetUnitsFromRegister(reg.Units, out exponent, out weight);
                Conversion conversion = reg.GetConversion(exponent, weight);
                if (conversion != null)
                {
                    JalvirixConversion.AddConversionIfNotContained(conversion, mOperations, out convIdx, "(" + reg.Units + ") Operation_");
                }
                // The meter index is offset by the memory bank: meter 2 in bank 10 becomes 12.
                CreateMeasureSignal(mInternal._knxObjects.Count, reg.Description, dpt, reg.MeterIndex + memoryBank, reg.RegNum, convIdx);
            }

            OnUpdateNeedSave(String.Empty, e);
            UpdateSignals(String.Empty, e);
        }
        #endregion [ Meters ]

        #region [ Signals viewer ]
        /// <summary>
        /// Lines starting with "0" are KNX values and the others M-Bus values; on a parse failure
        /// id and value are -1.
        /// </summary>
        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam)
        {
            try
            {
                line = line.TrimEnd('\r', '\n');
                // Line endings are trimmed first so parsing sees only the payload.
                if (line.StartsWith("0"))
                    mInternal.ParseInternalChangeOfValue(line, ref value, ref id);
                else
                    mExternal.ParseExternalChangeOfValue(line, ref value, ref id);
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError("ParseChangeOfValue", e);
                id = -1;
                value = -1;
            }
        }

        /// <summary>
        /// A value of an internal column goes to KNX, any other to M-Bus.
        /// </summary>
        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int id, string priority = "16")
        {
            try
            {
                // Columns below the KNX count build a KNX line with the row index; any other
                // column builds an M-Bus line. An empty string is returned on failure.
                if (columnIndex < mInternal.columnsCount)
                    return mInternal.CreateInternalUpdateValueLine(value, id, rowIndex);
                return mExternal.CreateExternalUpdateValueLine(value, id);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateUpdateValueLine: " + ex.Message, 0);
                return "";
            }
        }

        public override string CreateAskValueLine(int columnIndex, int objConfigID)
        {
            try
            {
                if (columnIndex < mInternal.columnsCount)
                    return mInternal.CreateInternalAskValueLine(objConfigID);
                return mExternal.CreateExternalAskValueLine(objConfigID);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message, 0);
                return String.Empty;
            }
        }

        public override string[] CreateAskValueLines(int objConfigID)
        {
            try
            {
                // KNX line first, M-Bus second, both for the same objConfigID; on failure both are
                // empty.
                return new string[] { mInternal.CreateInternalAskValueLine(objConfigID), mExternal.CreateExternalAskValueLine(objConfigID) };
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message, 0);
                return new string[] { "", "" };
            }
        }
        #endregion [ Signals viewer ]

        #region [ Import ]
        /// <summary>
        /// Imports signals from the spreadsheet grid, appending them or replacing all of them; the
        /// lists are put back as they were if a row fails.
        /// </summary>
        public override void PopulateProjectFromDataGridView(DataGridView dgv_excel, bool addSignals)
        {
            // Copies are kept so the lists can be put back if any row fails.
            mInternal._knxObjectsForRestore = mInternal._knxObjects.ToList();
            mExternal._mbusObjectsForRestore = mExternal._mbusObjects.ToList();
            int rowIndex = -1;
            try
            {
                if (!addSignals)
                {
                    mInternal._knxObjects.Clear();
                    mExternal._mbusObjects.Clear();
                }
                for (int i = 0; i < dgv_excel.Rows.Count; i++)
                {
                    // The reported row is i when appending and i + 1 when replacing.
                    rowIndex = addSignals ? i : i + 1;
                    bool isFixed, isGeneral;
                    // The row kind comes from the M-Bus code and device cells, found past the KNX
                    // columns.
                    ExternalMbus.GetImportedRowKind(Convert.ToString(dgv_excel.Rows[i].Cells[mInternal.columnsCount + mExternal.COL_CODE].Value),
                        Convert.ToString(dgv_excel.Rows[i].Cells[mInternal.columnsCount + mExternal.COL_DEVICE].Value), out isFixed, out isGeneral);

                    // Each new object is numbered by the current list length; the KNX object is
                    // told whether the row is fixed or general.
                    mInternal._knxObjects.Add(mInternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], 0, mInternal._knxObjects.Count, isFixed || isGeneral));
                    mExternal._mbusObjects.Add(mExternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], mInternal.columnsCount, mExternal._mbusObjects.Count, isFixed, isGeneral));
                }
                mInternal.objectsCount = mInternal._knxObjects.Count;
                mExternal.objectsCount = mExternal._mbusObjects.Count;
                UpdateSignals(String.Empty, new EventArgs());
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                if (rowIndex == -1)
                    MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_unableUpdate, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                    MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_unableUpdateIndex + rowIndex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Both lists and counts are restored from the copies on any failure.
                mInternal._knxObjects = mInternal._knxObjectsForRestore.ToList();
                mExternal._mbusObjects = mExternal._mbusObjectsForRestore.ToList();
                mInternal.objectsCount = mInternal._knxObjects.Count;
                mExternal.objectsCount = mExternal._mbusObjects.Count;
            }
            // The copies are cleared on both paths.
            mInternal._knxObjectsForRestore.Clear();
            mExternal._mbusObjectsForRestore.Clear();
        }

        public override RowValidation CheckExcelRowIntegrity(DataGridViewRow row, out string errorMessage)
        {
            // A KNX error ends the check at once, with the KNX message.
            RowValidation returnValue = mInternal.CheckThisExcelRow(CopyCells(row, 0, mInternal.columnsCount), out errorMessage);
            if (returnValue == RowValidation.ERROR)
                return returnValue;

            string externalErrorMessage;
            RowValidation externalValue = mExternal.CheckThisExcelRow(CopyCells(row, mInternal.columnsCount, mExternal.columnsCount), out externalErrorMessage);
            // RowValidation values are compared by size, larger meaning worse, so the worse result
            // and its message are kept.
            if (externalValue > returnValue)
            {
                errorMessage = externalErrorMessage;
                return externalValue;
            }
            RowValidation conversionsValue = CheckConversionRowIntegrity(row, null);
            // A worse conversion result is returned while errorMessage keeps the KNX message.
            if (conversionsValue > returnValue)
                return conversionsValue;
            return returnValue;
        }
        #endregion [ Import ]
    }
}
