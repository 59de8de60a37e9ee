/*
 * Keeps a Modbus register list and an M-Bus object list index-aligned: signal i is
 * mInternal.MbsObjects[i] paired with mExternal._mbusObjects[i], and every add, delete, move, sort
 * and import changes both lists the same way. Grid rows are filled by each side in turn, Modbus
 * first, so any column index at or past mInternal.columnsCount belongs to the M-Bus side. Meter
 * creation, cloning, templates and bus scans append register signals and per-meter error signals
 * at the first free Modbus address. Before the configuration is written, PreXBLActions copies the
 * enabled pairs into separate tables linked by index, and CreateConversionsTable then numbers
 * their conversions.
 */
using System;
using System.Xml;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using MetroFramework;

using QuameTix.Protocols;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.MB.Internal;
using QuameTix.Protocols.MBUS;
using QuameTix.Protocols.MBUS.External;
using QuameTix.Common;
using QuameTix.JalvirixUtils;

namespace QuameTix.Projects
{
    /// <summary>
    /// Modbus slave to M-Bus gateway project: each signal is a Modbus register (mInternal) and an
    /// M-Bus object (mExternal) at the same position. Besides the meter registers, every meter has
    /// its error signals (comm error, force reading, status), virtual and fixed, and the bus has its
    /// general signals.
    /// </summary>
    public class ProjectMbsMbus : ProjectMbusMaster
    {
        /// <summary>
        /// Modbus side of every signal. Its entries are changed by building a new MbsObject from
        /// the old one, setting fields and storing it back at the same index, so the pairing with
        /// _mbusObjects is never disturbed.
        /// </summary>
        public InternalMbs mInternal;

        public override CompId CompatibilityID
        {
            get
            {
                return CompId.IBOX_MBS_MBUS;
            }
        }

        /// <summary>
        /// The base constructor runs first; this class then sets up both sides and subscribes to
        /// their grid events, so a whole-grid refresh from the Modbus side goes to UpdateSignals
        /// and single-object updates from either side go to UpdateThisSignal.
        /// </summary>
        public ProjectMbsMbus(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, initializeForm)
        {
            mInternal = new InternalMbs(false, initializeForm);
            mInternal.UpdateSignalsGridViewInternal += new EventHandler(UpdateSignals);
            mInternal.UpdateObjectInDataGridView += new EventHandler(UpdateThisSignal);

            mExternal = new ExternalMbus(this, initializeForm);
            mExternal.UpdateObjectInDataGridView += new EventHandler(UpdateThisSignal);
            // The M-Bus side can ask the project to auto-number registers through this handler.
            mExternal.AutoEnumRegistersHandler += new EventHandler(AutoEnumRegistersHandler);

            // Adds OEM code 0 to the list inherited from the base project.
            OemCodes.Add(0);
        }

        /// <summary>
        /// Number of grid columns filled by the Modbus side; the M-Bus columns start at this index
        /// and the conversion cells come after both.
        /// </summary>
        protected override int InternalColumnsCount
        {
            get { return mInternal.columnsCount; }
        }

        #region [ Parse XML Files ]
        /// <summary>
        /// Modbus settings are read from and written to the project XML by InternalMbs itself; the
        /// M-Bus side is handled by the base class.
        /// </summary>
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
        /// Builds the tables the configuration is written from: the enabled Modbus registers, and for
        /// each of them its M-Bus twin, a meter register (whose ExternalID is the Modbus register's
        /// position) or an error signal (whose position goes to its meter or to the bus indexes).
        /// The Modbus register of a register then takes 0x8000 plus the register's position in the
        /// sorted M-Bus table, and that of an error signal its fixed M-Bus id.
        /// </summary>
        public override bool PreXBLActions(out string messageError)
        {
            // messageError stays empty on success and gets the resource text only when an
            // exception is caught.
            messageError = "";
            try
            {
                // Link state starts empty so nothing from an earlier build is carried over; all
                // four link-table flags are cleared here and none is set again in this method.
                mLinkTable.ClearTable();
                mExternal.useLinkTables_idxBusActivity = false;
                mExternal.useLinkTables_idxCommErr = false;
                mExternal.useLinkTables_idxContPolling = false;
                mExternal.useLinkTables_idxForceBusReading = false;

                // The enabled lists hold new objects built from the editing ones, and only those
                // new objects are altered below, so MbsObjects and _mbusObjects keep their ids.
                mInternal.EnabledMbsObjects = new List<MbsObject>();
                mExternal._enabledMbusObjects = new List<MbusObject>();
                mExternal._enabledMbusErrorObjects = new List<MbusObject>();

                for (int i = 0; i < mInternal.MbsObjects.Count; i++)
                {
                    // A pair is enabled only when its Modbus register is enabled and its meter is
                    // enabled; disabled pairs are left out of every table written.
                    if (mInternal.MbsObjects[i].isEnabled && mExternal.IsEnabledDevice(mExternal._mbusObjects[i]))
                    {
                        MbusObject tempMbusObject = new MbusObject(mExternal._mbusObjects[i]);
                        // ExternalID records the pair's position in EnabledMbsObjects. Example: if
                        // signals 0 and 2 pass and signal 1 does not, signal 2 gets ExternalID 1.
                        tempMbusObject.ExternalID = mInternal.EnabledMbsObjects.Count;
                        // Virtual objects are the error signals and go to the error table; all
                        // others are meter registers and go to the register table.
                        if (tempMbusObject.IsVirtual)
                            mExternal._enabledMbusErrorObjects.Add(tempMbusObject);
                        else
                            mExternal._enabledMbusObjects.Add(tempMbusObject);

                        mInternal.EnabledMbsObjects.Add(new MbsObject(mInternal.MbsObjects[i]));
                    }
                }

                // Must run after the copy loop and before the error pass, which searches
                // _enabledDevices for each error signal's meter.
                mExternal.CreateEnabledDevicesList();

                // Each error signal writes its Modbus position into a bus-wide index field or into
                // an index field of its meter. General signals use devIdx -1 and so no meter; a
                // per-meter signal whose meter is not found also ends with device null, and then
                // COMM_ERR goes to the bus-wide idxCommErr while DEV_FORCE_READ and DEV_STATUS set
                // nothing.
                foreach (MbusObject errorObject in mExternal._enabledMbusErrorObjects)
                {
                    int mbsIndex = errorObject.ExternalID;
                    int devIdx = errorObject.IsGeneral ? -1 : mExternal._enabledDevices.FindIndex(x => x.Index == errorObject.DeviceIndex);
                    // The meter is rebuilt as a new object, given its index field, and written
                    // back into _enabledDevices at the same position so later error signals of the
                    // same meter see the earlier ones.
                    MbusDevice device = devIdx == -1 ? null : new MbusDevice(mExternal._enabledDevices[devIdx]);
                    switch (errorObject.Code)
                    {
                        case MbusCode.COMM_ERR:
                            if (device == null)
                                mExternal.idxCommErr = mbsIndex;
                            else
                                device.IdxCommError = mbsIndex;
                            break;
                        case MbusCode.FORCE_BUS_READ:
                            mExternal.idxForceBusReading = mbsIndex;
                            break;
                        case MbusCode.CONT_POLLING:
                            mExternal.idxContPolling = mbsIndex;
                            break;
                        case MbusCode.BUS_ACTIVITY:
                            mExternal.idxBusActivity = mbsIndex;
                            break;
                        case MbusCode.DEV_FORCE_READ:
                            if (device != null)
                                device.IdxForceDevReading = mbsIndex;
                            break;
                        case MbusCode.DEV_STATUS:
                            if (device != null)
                                device.IdxStatus = mbsIndex;
                            break;
                    }
                    if (device != null)
                        mExternal._enabledDevices[devIdx] = device;

                    // The error signal's Modbus register takes the id JalvirixMbus.GetExternalIdx
                    // returns for its code and meter position, with -1 for a bus signal.
                    MbsObject mbsObject = new MbsObject(mInternal.EnabledMbsObjects[mbsIndex]);
                    mbsObject.externalID = (short)JalvirixMbus.GetExternalIdx(errorObject.Code, device == null ? -1 : devIdx);
                    mInternal.EnabledMbsObjects[mbsIndex] = mbsObject;
                }

                // Sorting runs only after every ExternalID is set, because ExternalID is what
                // leads back to the Modbus register once positions change. Example: if a meter
                // register at Modbus position 4 lands at i = 2 after the sort,
                // EnabledMbsObjects[4].externalID becomes 0x8002.
                mExternal.SortMBUSArray();
                for (int i = 0; i < mExternal._enabledMbusObjects.Count; i++)
                {
                    int mbsIndex = mExternal._enabledMbusObjects[i].ExternalID;
                    MbsObject mbsObject = new MbsObject(mInternal.EnabledMbsObjects[mbsIndex]);
                    mbsObject.externalID = (short)(0x8000 + i);
                    mInternal.EnabledMbsObjects[mbsIndex] = mbsObject;
                }


                // Conversions are numbered last, on the final tables, so the ids stored match the
                // objects written.
                CreateConversionsTable();
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported through messageError with a false result;
                // the tables may then be only partly built.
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
            // Both lists start empty on each build, so conversion indexes count from 0 for the
            // tables being written; activeMappings is only reset here.
            activeConversions = new List<Conversion>();
            activeMappings = new List<RemapLut>();

            // Modbus and M-Bus objects share activeConversions, so an index is a position in that
            // one list; CreateConversionList returns the index for the object's filters and
            // operations.
            for (int i = 0; i < mInternal.EnabledMbsObjects.Count; i++)
            {
                int conversionIdx = 0xFF;
                if (mInternal.EnabledMbsObjects[i].filterIDs.Count > 0 || mInternal.EnabledMbsObjects[i].operationIDs.Count > 0)
                {
                    conversionIdx = JalvirixConversion.CreateConversionList(mInternal.EnabledMbsObjects[i].filterIDs, mInternal.EnabledMbsObjects[i].operationIDs,
                        mFilters, mOperations, activeConversions);
                }
                MbsObject tempObject = new MbsObject(mInternal.EnabledMbsObjects[i]);
                // Stored as short on the Modbus side and as int on the M-Bus side; 0xFF fits both.
                tempObject.conversionID = (short)conversionIdx;
                mInternal.EnabledMbsObjects[i] = tempObject;
            }

            // This loop walks only the register table, so the M-Bus side of an error signal keeps
            // whatever ConversionID it had, while its Modbus side was numbered above.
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

        /// <summary>
        /// Only licence values 10, 20, 50, 60 and 120 set limits: that many meters and 25 signals
        /// per meter on both sides, e.g. 20 gives 20 meters and 500 signals. Any other value sets
        /// -1 everywhere, which CheckLicense treats as no limit.
        /// </summary>
        protected override void SetLicenseLimits(int license)
        {
            switch (license)
            {
                case 10:
                case 20:
                case 50:
                case 60:
                case 120:
                    mExternal.maxDevices = license;
                    mInternal.MaxObjects = license * 25;
                    mExternal.maxObjects = license * 25;
                    break;
                default:
                    mExternal.maxDevices = -1;
                    mInternal.MaxObjects = -1;
                    mExternal.maxObjects = -1;
                    break;
            }
        }

        /// <summary>
        /// Counts enabled Modbus registers whatever the state of their meter, whereas CheckLicense
        /// also needs the meter enabled.
        /// </summary>
        public override int GetActiveSignals()
        {
            return mInternal.MbsObjects.Count(x => x.isEnabled);
        }

        public override int GetMaxSignals()
        {
            // -1 when the licence sets no limit.
            return mInternal.MaxObjects;
        }
        #endregion [ License ]

        #region [ Events ]

        #endregion [ Events ]

        #region [ Signals grid ]

        /// <summary>
        /// Builds one row per signal: Modbus cells, then M-Bus cells, then the two conversion
        /// cells, so the cell order matches the column layout. Any exception drops all rows and
        /// returns false with the message.
        /// </summary>
        override public bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {
            List<DataGridViewRow> mRows = new List<DataGridViewRow>();
            try
            {
                // ObjectsCount must equal the length of both lists, since _mbusObjects[i] is read
                // with the same i.
                for (int i = 0; i < mInternal.ObjectsCount; i++)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    mInternal.PopulateRow(ref row, i, false);
                    mExternal.PopulateRow(ref row, i);
                    PopulateExtraParameters(ref row, i);
                    CheckThisRowSpecific(row, -1);

                    // Text is drawn in the disabled colour when the meter is disabled. Background
                    // priority is general, then virtual, then the default colour only when cell 1
                    // of the row converts to true; otherwise the style from PopulateRow stays.
                    Color colorExternalRow = mExternal.IsEnabledDevice(mExternal._mbusObjects[i]) ? JalvirixColors.FORE_CELL_ENABLED : JalvirixColors.FORE_CELL_DISABLED;
                    foreach (DataGridViewCell c in row.Cells)
                    {
                        if (mExternal._mbusObjects[i].IsGeneral)
                            c.Style.BackColor = JalvirixColors.BACK_CELL_GENERAL;
                        else if (mExternal._mbusObjects[i].IsVirtual)
                            c.Style.BackColor = JalvirixColors.BACK_CELL_VIRTUAL;
                        else if (Convert.ToBoolean(row.Cells[1].Value)) c.Style.BackColor = JalvirixColors.BACK_CELL_DEFAULT;
                        c.Style.ForeColor = colorExternalRow;
                    }
                    mRows.Add(row);
                    // Visualization is applied after the row is in the list and its colours are
                    // set.
                    ApplyRowVisualization(row, i);
                }
            }
            catch (Exception ex)
            {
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
            DataGridViewTextBoxCell cellConversionsText = new DataGridViewTextBoxCell();
            cellConversionsText.Value = "";

            // The handler finds the grid as the button's parent's parent and takes the first
            // selected cell; cell 0 holds a 1-based row number, so row number 5 gives index 4, and
            // the text cell is the column just left of the button.
            DataGridViewTextButtonCell cellConversions = new DataGridViewTextButtonCell()
            {
                ButtonClickHandler = delegate (object o, TextButton.TextButtonEventArgs e)
                {
                    Control btn = (Control)o;
                    DataGridViewCell selectedCell = ((DataGridView)btn.Parent.Parent).SelectedCells[0];
                    int index = Convert.ToInt32(selectedCell.OwningRow.Cells[0].Value) - 1;
                    DataGridViewCell conversions = ((DataGridView)btn.Parent.Parent).Rows[selectedCell.RowIndex].Cells[selectedCell.ColumnIndex - 1];

                    ConversionObject internalObject = JalvirixConversion.GetConversionObject(mInternal.MbsObjects[index]);
                    ConversionObject externalObject = JalvirixConversion.GetConversionObject(mExternal._mbusObjects[index]);

                    // The dialog edits both sides' conversions together; only when saveResults is
                    // set are both lists updated, the text cell refreshed and the button set to
                    // "Enabled", or to "-" with empty text when no filter or operation remains on
                    // either side.
                    using (frmSelectConversion frm = new frmSelectConversion(mFilters, mOperations, internalObject, externalObject, Internal_Protocol.MBS, External_Protocol.MBUS))
                    {
                        frm.ShowDialog();
                        if (frm.saveResults)
                        {
                            mInternal.MbsObjects[index] = JalvirixConversion.ReplaceConversions(mInternal.MbsObjects[index], frm.InternalObject);
                            mExternal._mbusObjects[index] = JalvirixConversion.ReplaceConversions(mExternal._mbusObjects[index], frm.ExternalObject);
                            if (frm.InternalObject.filterIDs.Count != 0 || frm.InternalObject.operationIDs.Count != 0 ||
                                frm.ExternalObject.filterIDs.Count != 0 || frm.ExternalObject.operationIDs.Count != 0)
                            {
                                conversions.Value = JalvirixConversion.CreateStringFromConversions(frm.InternalObject.filterIDs, frm.InternalObject.operationIDs,
                                    frm.ExternalObject.filterIDs, frm.ExternalObject.operationIDs, -1);
                                e.Text = "Enabled";
                            }
                            else
                            {
                                conversions.Value = "";
                                e.Text = "-";
                            }
                            // A change is reported only after a saved dialog.
                            OnUpdateNeedSave(String.Empty, e);
                        }
                    }
                    // The click counts as handled whether or not the dialog saved.
                    e.Handled = true;
                }
            };
            // Initial state of the two cells: "Enabled" with the conversion text when either side
            // has a filter or operation, else "-" and empty text.
            if (mInternal.MbsObjects[i].filterIDs.Count != 0 || mInternal.MbsObjects[i].operationIDs.Count != 0 ||
                mExternal._mbusObjects[i].FilterIDs.Count != 0 || mExternal._mbusObjects[i].OperationIDs.Count != 0)
            {
                cellConversionsText.Value = JalvirixConversion.CreateStringFromConversions(mInternal.MbsObjects[i].filterIDs, mInternal.MbsObjects[i].operationIDs,
                    mExternal._mbusObjects[i].FilterIDs, mExternal._mbusObjects[i].OperationIDs, -1);
                cellConversions.Value = "Enabled";
            }
            else
            {
                cellConversions.Value = "-";
            }

            row.Cells.Add(cellConversionsText);
            row.Cells.Add(cellConversions);
            // The conversion cell of a virtual (error) signal is made read only.
            if (mExternal._mbusObjects[i].IsVirtual)
            {
                cellConversions.ReadOnly = true;
            }
        }

        /// <summary>
        /// A register signal read from no meter yet (255): a 32-bit float Modbus register, read
        /// only, at the first free address.
        /// </summary>
        private void CreateMeasureSignal(int configID, string description = "", int deviceIndex = ExternalMbus.NO_DEVICE, int register = 0, int conversionID = -1)
        {
            // configID is used as both config id and external id on both sides. ObjectsCount and
            // objectsCount are raised by hand after each create so they stay equal to the list
            // lengths other methods index by.
            mInternal.CreateMBSObject(configID, configID, description, true, 32, (int)DataFormat.FLOAT, GetFreeAddress(), InternalMbs.NO_BIT, (int)MbsReadWrite.READ);
            mInternal.ObjectsCount++;
            mExternal.CreateMBUSObject(configID, configID, deviceIndex, MbusCode.MEASURE, register, false, false, false, conversionID);
            mExternal.objectsCount++;
        }

        /// <summary>
        /// The address after the last register any signal takes.
        /// </summary>
        private int GetFreeAddress()
        {
            // An empty list gives 0. Example: registers at 0 taking 2 registers and at 10 taking 1
            // give max(2, 11) = 11; gaps below the highest register are not reused.
            if (mInternal.MbsObjects.Count == 0)
                return 0;
            return mInternal.MbsObjects.Max(x => x.address + x.RegistersCount());
        }

        public override DataGridViewRow CreateNewRow(int indexRow = -1)
        {
            DataGridViewRow row = new DataGridViewRow();
            // With no index or no signals the new signal is appended, its config id being the
            // current count, and a row is filled for it.
            if (indexRow == -1 || mInternal.MbsObjects.Count == 0)
            {
                CreateMeasureSignal(mInternal.MbsObjects.Count);
                mInternal.PopulateRow(ref row, mInternal.ObjectsCount - 1, false);
                mExternal.PopulateRow(ref row, mExternal.objectsCount - 1);
                PopulateExtraParameters(ref row, mInternal.ObjectsCount - 1);
            }
            else
            {
                // Otherwise IncrementIdxConfig runs on both sides with indexRow and 1, the new
                // signal takes the config id one above that of the row at indexRow, and sorting
                // both lists by config id places it; the row returned in this branch has no cells.
                mInternal.IncrementIdxConfig(indexRow, 1);
                mExternal.IncrementIdxConfig(indexRow, 1);
                CreateMeasureSignal(mInternal.MbsObjects[indexRow].configID + 1);
                SortObjects();
            }
            return row;
        }

        public override void CreateRows(int count, int indexRow = -1)
        {
            // Does nothing when indexRow is -1. Otherwise it works like the insert branch of
            // CreateNewRow for count signals, e.g. count 3 creates config ids first, first+1 and
            // first+2, then sorts once.
            if (indexRow != -1)
            {
                mInternal.IncrementIdxConfig(indexRow, count);
                mExternal.IncrementIdxConfig(indexRow, count);
                int firstConfigID = mInternal.MbsObjects[indexRow].configID + 1;
                for (int i = firstConfigID; i < firstConfigID + count; i++)
                {
                    CreateMeasureSignal(i);
                }
                SortObjects();
            }
        }

        private void SortObjects()
        {
            // Both lists are sorted by the same key so index i still pairs the two sides; OrderBy
            // is stable, so equal ids keep their order.
            mInternal.MbsObjects = mInternal.MbsObjects.OrderBy(x => x.configID).ToList();
            mExternal._mbusObjects = mExternal._mbusObjects.OrderBy(x => x.ConfigID).ToList();
        }

        /// <summary>
        /// Removes the signal at index from both lists and numbers every signal again by its
        /// position.
        /// </summary>
        public override void DeleteObject(int index)
        {
            // Afterwards the ids are renumbered by position: deleting index 1 of ids 0, 1, 2
            // leaves ids 0 and 1, the old 2 becoming 1. A caller deleting several signals must go
            // from the highest index down, as InitializeDevices does, because the indexes shift.
            mInternal.MbsObjects.RemoveAt(index);
            mExternal._mbusObjects.RemoveAt(index);
            mInternal.ObjectsCount = mInternal.MbsObjects.Count;
            mExternal.objectsCount = mExternal._mbusObjects.Count;

            for (int i = 0; i < mInternal.MbsObjects.Count; i++)
            {
                MbsObject tempObject = new MbsObject(mInternal.MbsObjects[i]);
                tempObject.configID = (short)i;
                tempObject.externalID = (short)i;
                mInternal.MbsObjects[i] = tempObject;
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
            // index must have a neighbour in the chosen direction: MOVE_DOWN needs index + 1 below
            // the count, any other move needs index of at least 1. Example: MOVE_DOWN at 2 swaps
            // rows 2 and 3, the moved signal getting ids 3 and the other ids 2.
            int other = move == SignalsMove.MOVE_DOWN ? index + 1 : index - 1;
            MbsObject moved = new MbsObject(mInternal.MbsObjects[index]);
            MbsObject displaced = new MbsObject(mInternal.MbsObjects[other]);
            moved.configID = (short)other;
            moved.externalID = (short)other;
            displaced.configID = (short)index;
            displaced.externalID = (short)index;
            mInternal.MbsObjects[index] = displaced;
            mInternal.MbsObjects[other] = moved;
            // The Modbus swap is done here with the ids exchanged, while the M-Bus side moves its
            // own row through MoveRowByOne; the result is always 1.
            mExternal.MoveRowByOne(index, move);
            return 1;
        }

        public override List<int> GetListVisibleCols()
        {
            List<int> visibleCols = new List<int>();
            mInternal.GetVisibleColumns(visibleCols, 0);
            // M-Bus column indexes are offset by the Modbus column count so they match grid
            // positions.
            mExternal.GetVisibleColumns(visibleCols, mInternal.columnsCount);
            return visibleCols;
        }


        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            if (columnIndex < mInternal.columnsCount)
                return mInternal.CheckColumnMultiselect(columnIndex);
            if (columnIndex < mInternal.columnsCount + mExternal.columnsCount)
                return mExternal.CheckColumnMultiselect(columnIndex);
            // Columns past both sides, the conversion cells, always allow a multiple change.
            return true;
        }

        public override bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            // Both sides are asked about every column, the M-Bus check getting the index shifted
            // by the Modbus column count; the value passes only if both accept it.
            if (!mInternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex)) return false;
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
            // Keeps indexes 0 to Count - 1: with 3 filters, a filter index of 3 or more is
            // dropped. The indexes kept are not shifted.
            for (int i = 0; i < mInternal.MbsObjects.Count; i++)
            {
                MbsObject mbsObject = new MbsObject(mInternal.MbsObjects[i]);
                mbsObject.filterIDs = mbsObject.filterIDs.Where(x => x.ConversionIndex <= mFilters.Count - 1).ToList();
                mbsObject.operationIDs = mbsObject.operationIDs.Where(x => x.ConversionIndex <= mOperations.Count - 1).ToList();
                mInternal.MbsObjects[i] = mbsObject;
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
            // The controls cb_autoBacName and b_autoEnumBacInstance are hidden, and the tab's
            // register auto-numbering is routed to AutoEnumRegister.
            control.cb_autoBacName.Visible = false;
            control.b_autoEnumBacInstance.Visible = false;
            control.AutoEnumRegister += new EventHandler<MyEventArgs>(AutoEnumRegister);
            return control;
        }

        /// <summary>
        /// Numbers the selected Modbus addresses, or else the selected M-Bus registers.
        /// </summary>
        public void AutoEnumRegister(object sender, MyEventArgs e)
        {
            // sender carries the start and increment and Args[0] the selected cells. The ||
            // short-circuits: the M-Bus side is asked only when the Modbus side reports nothing
            // numbered, and a save is flagged when either side does.
            AutoEnumStruct autoEnum = (AutoEnumStruct)sender;
            DataGridViewSelectedCellCollection selection = (DataGridViewSelectedCellCollection)e.Args[0];
            if (mInternal.AutoEnumRegisters(autoEnum.StartIndex, autoEnum.Increment, selection, 0) ||
                mExternal.AutoEnumRegisters(autoEnum.StartIndex, autoEnum.Increment, selection, mInternal.columnsCount))
                OnUpdateNeedSave(sender, e);
        }
        #endregion [ Signals grid ]

        #region [ Check project ]
        /// <summary>
        /// Checks run in order and stop at the first failure: at least one enabled signal, the
        /// Modbus parameters, the licence, then the signals themselves.
        /// </summary>
        public override bool CheckProject(ref int firstError, bool isDHCP, out ErrorCheckProject error, out string errorMessage)
        {
            errorMessage = String.Empty;
            if (!mInternal.CheckMinimumObjectEnabled())
            {
                error = ErrorCheckProject.NO_SIGNALS;
                return false;
            }
            if (!mInternal.CheckMBSParams)
            {
                error = ErrorCheckProject.GENERAL;
                errorMessage = "Error checking MBS parameters";
                return false;
            }
            if (!CheckLicense(out errorMessage))
            {
                error = ErrorCheckProject.LICENSE;
                return false;
            }
            // Signal checks return "0" for no error; the Modbus check sees only enabled registers,
            // and the loop then checks the M-Bus object of each enabled non-virtual signal until a
            // message other than "0" appears.
            errorMessage = mInternal.CheckProjectObjects(mInternal.MbsObjects.Where(x => x.isEnabled).ToList(), ref firstError);
            for (int i = 0; i < mInternal.MbsObjects.Count && errorMessage == "0"; i++)
            {
                if (mInternal.MbsObjects[i].isEnabled && !mExternal._mbusObjects[i].IsVirtual)
                    errorMessage = mExternal.CheckProjectObjects(mExternal._mbusObjects[i], ref firstError);
            }
            if (errorMessage != "0")
            {
                error = ErrorCheckProject.SIGNAL;
                return false;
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
            // The Where index i pairs each M-Bus object with the Modbus register at the same
            // position. Meters are counted by distinct DeviceIndex among non-general signals, e.g.
            // three signals of meter 2 and one of meter 5 count as 2 meters.
            List<MbusObject> enabledObjects = mExternal._mbusObjects.Where((x, i) => mInternal.MbsObjects[i].isEnabled && mExternal.IsEnabledDevice(x)).ToList();
            int enabledDevices = enabledObjects.Where(x => !x.IsGeneral).Select(x => x.DeviceIndex).Distinct().Count();
            if (mInternal.MaxObjects != -1 && enabledObjects.Count > mInternal.MaxObjects)
            {
                errorMessage = Properties.Resources.error_maxObjects + mInternal.MaxObjects.ToString();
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
            // The form is made a docked, scrolling child control rather than a top-level window,
            // and its edits come back through UpdateInfoInternal.
            frmInternalMBS form = (frmInternalMBS)GetInternalForm();
            form.UpdateInfo += new EventHandler(UpdateInfoInternal);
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

        void UpdateInfoInternal(object sender, EventArgs e)
        {
            // InternalMbs reports whether a value changed and whether the grid must be rebuilt;
            // each flag triggers its own action.
            bool somethingChanged = false;
            bool updateGridView = false;
            mInternal.UpdateInfoInternal(sender, e, ref somethingChanged, ref updateGridView);
            if (somethingChanged) OnUpdateNeedSave(sender, e);
            if (updateGridView) UpdateSignals(String.Empty, e);
        }
        #endregion [ Forms ]

        #region [ Meters ]

        protected override void CreateTemplate(object sender, EventArgs e)
        {
            MbusDevice originalDevice = new MbusDevice((MbusDevice)sender);
            MbusTemplate templateToCreate = new MbusTemplate();
            // The template builder gets the meter and new lists holding the project's signals and
            // conversions; a message shows only when it succeeds.
            if (templateToCreate.GenerateTemplate(this, originalDevice, mInternal.MbsObjects.ToList(), mExternal._mbusObjects.ToList(), mFilters.ToList(), mOperations.ToList()))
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
            MbusDevice newDevice = new MbusDevice((MbusDevice)sender);
            MyEventArgs myArgs = (MyEventArgs)e;
            bool somethingChanged = (bool)myArgs.Args[0];
            MbusDevice clonedDevice = new MbusDevice((MbusDevice)myArgs.Args[1]);

            // The new meter is added and gets its three error signals before its register signals,
            // so those come first in the list.
            mExternal._mbusDevices.Add(newDevice);
            CreateVirtualErrorSignals(newDevice.Index);

            // Only register (non-virtual) signals of the copied meter are cloned. ConfigID indexes
            // MbsObjects directly, which holds only while config ids equal list positions.
            List<MbusObject> clonedObjects = mExternal._mbusObjects.Where(x => x.DeviceIndex == clonedDevice.Index && !x.IsVirtual).ToList();
            foreach (MbusObject cloneOriginal in clonedObjects)
            {
                int newIndex = mInternal.MbsObjects.Count;
                MbsObject mbsObject = new MbsObject(mInternal.MbsObjects[cloneOriginal.ConfigID]);
                mbsObject.configID = (short)newIndex;
                mbsObject.externalID = (short)newIndex;
                // Each clone takes the next free address, so the clones follow one another after
                // the current highest register.
                mbsObject.address = GetFreeAddress();
                mInternal.MbsObjects.Add(mbsObject);
                mInternal.ObjectsCount++;

                // The M-Bus object is created for the new meter with the original's code and
                // register, then the original's conversion references are copied into new lists.
                mExternal.CreateMBUSObject(newIndex, newIndex, newDevice.Index, cloneOriginal.Code, cloneOriginal.Register, false, false, false);
                MbusObject mbusObject = new MbusObject(mExternal._mbusObjects.Last());
                mbusObject.FilterIDs = cloneOriginal.FilterIDs.ToList();
                mbusObject.OperationIDs = cloneOriginal.OperationIDs.ToList();
                mExternal._mbusObjects[mExternal._mbusObjects.Count - 1] = mbusObject;
                mExternal.objectsCount++;
            }

            // Save and refresh happen only when the caller's flag in Args[0] is set.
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

            // The two maps are used by RemapConversions so the template's conversion references
            // point at positions in mFilters and mOperations.
            List<int> filtersMap = AddTemplateConversions(templateToImport.Filters, mFilters);
            List<int> operationsMap = AddTemplateConversions(templateToImport.Operations, mOperations);
            // Both template lists are read with the same i, so they must be index-aligned.
            List<MbusObject> templateMbusObjects = templateToImport.MBUSObjects();
            List<MbsObject> templateMbsObjects = templateToImport.MBSObjects;

            for (int i = 0; i < templateMbusObjects.Count; i++)
            {
                if (!templateMbsObjects[i].isEnabled && !templateToImport.ImportDisabled)
                    continue;
                int newIndex = mInternal.MbsObjects.Count;
                MbsObject mbsObject = new MbsObject(templateMbsObjects[i]);
                mbsObject.configID = (short)newIndex;
                mbsObject.externalID = (short)newIndex;
                mbsObject.address = GetFreeAddress();
                mbsObject.filterIDs = RemapConversions(mbsObject.filterIDs, filtersMap);
                mbsObject.operationIDs = RemapConversions(mbsObject.operationIDs, operationsMap);
                mInternal.MbsObjects.Add(mbsObject);
                mInternal.ObjectsCount++;

                // Every imported signal is created with code MEASURE whatever the template holds;
                // the Modbus side keeps the template's settings except ids, address and
                // conversions.
                mExternal.CreateMBUSObject(newIndex, newIndex, newDevice.Index, MbusCode.MEASURE, templateMbusObjects[i].Register, false, false, false);
                MbusObject mbusObject = new MbusObject(mExternal._mbusObjects.Last());
                mbusObject.FilterIDs = RemapConversions(templateMbusObjects[i].FilterIDs, filtersMap);
                mbusObject.OperationIDs = RemapConversions(templateMbusObjects[i].OperationIDs, operationsMap);
                mExternal._mbusObjects[mExternal._mbusObjects.Count - 1] = mbusObject;
                mExternal.objectsCount++;
            }

            OnUpdateNeedSave(String.Empty, e);
            UpdateSignals(String.Empty, e);
        }

        /// <summary>
        /// Appends the comm error, force reading and status signals of a meter, virtual and fixed.
        /// </summary>
        protected override void CreateVirtualErrorSignals(int idxCreated)
        {
            // Order is fixed: comm error, force reading, status, so meter idxCreated's three
            // signals take the next three positions. Only force reading is writable from Modbus.
            CreateErrorSignal("Comm Error Device " + idxCreated, MbsReadWrite.READ, idxCreated, MbusCode.COMM_ERR);
            CreateErrorSignal("Force reading Device " + idxCreated, MbsReadWrite.READWRITE, idxCreated, MbusCode.DEV_FORCE_READ);
            CreateErrorSignal("Status M-BUS Device " + idxCreated, MbsReadWrite.READ, idxCreated, MbusCode.DEV_STATUS);
        }

        /// <summary>
        /// A 16-bit unsigned register at the first free address: read only for a status, read and
        /// written for a command.
        /// </summary>
        private void CreateErrorSignal(string description, MbsReadWrite readWrite, int deviceIndex, MbusCode code)
        {
            // The Modbus ids come from MbsObjects.Count and the M-Bus ids from _mbusObjects.Count,
            // which match while the lists stay aligned; the M-Bus register is 0.
            int index = mInternal.MbsObjects.Count;
            mInternal.CreateMBSObject(index, index, description, true, 16, (int)DataFormat.UNSIGNED, GetFreeAddress(), InternalMbs.NO_BIT, (int)readWrite, true, true, false);
            mInternal.ObjectsCount++;
            mExternal.CreateMBUSObject(mExternal._mbusObjects.Count, mExternal._mbusObjects.Count, deviceIndex, code, 0, true, true, false);
            mExternal.objectsCount++;
        }

        /// <summary>
        /// Replaces the meter list after a bus scan: the old error signals go, the old register
        /// signals are deleted when asked or else unbound, then every meter gets its error signals
        /// and each discovered register a signal, with the conversion of its unit.
        /// </summary>
        public override void InitializeDevices(object sender, EventArgs e)
        {
            // Args holds, in order, the flag to delete current register signals, the discovered
            // registers, and a memory bank offset added to each register's meter index.
            List<MbusDevice> devices = (List<MbusDevice>)sender;
            MyEventArgs args = (MyEventArgs)e;
            bool deleteCurrentDevices = (bool)args.Args[0];
            List<MbusRegister> registers = (List<MbusRegister>)args.Args[1];
            int memoryBank = (int)args.Args[2];

            mExternal._mbusDevices = devices.ToList();

            // Per-meter error signals are deleted from the highest ConfigID down, so lower indexes
            // stay valid while DeleteObject renumbers. Bus signals, with DeviceIndex -1 or
            // IsGeneral, stay.
            List<MbusObject> deleteObjects = mExternal._mbusObjects.Where(x => x.DeviceIndex != -1 && x.IsVirtual && !x.IsGeneral).OrderByDescending(x => x.ConfigID).ToList();
            foreach (MbusObject d in deleteObjects)
            {
                DeleteObject(d.ConfigID);
            }

            // The register list is taken after the error signals are gone, so its ConfigIDs are
            // current. With no delete and a non-zero memoryBank, old register signals keep their
            // meters.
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
                foreach (MbusObject d in deleteObjects)
                {
                    // d.ConfigID is used as the list position, which relies on ConfigID equalling
                    // position.
                    MbusObject temp = new MbusObject(mExternal._mbusObjects[d.ConfigID]);
                    temp.DeviceIndex = -1;
                    mExternal._mbusObjects[d.ConfigID] = temp;
                }
            }

            // Error signals are created for every meter index from 0 to Count - 1, so the order of
            // the meter list sets their numbering.
            for (int i = 0; i < mExternal._mbusDevices.Count; i++)
            {
                CreateVirtualErrorSignals(i);
            }

            foreach (MbusRegister reg in registers)
            {
                // convIdx stays -1 when the register has no conversion; otherwise
                // AddConversionIfNotContained gives convIdx, with a name prefix made from the
                // unit, e.g. unit kWh gives "(kWh) Operation_".
                int convIdx = -1;
                Conversion conversion = reg.GetConversion(0, 1);
                if (conversion != null)
                {
                    JalvirixConversion.AddConversionIfNotContained(conversion, mOperations, out convIdx, "(" + reg.Units + ") Operation_");
                }
                // The meter index is offset by the memory bank: meter 1 with memoryBank 2 binds to
                // meter 3.
                CreateMeasureSignal(mInternal.MbsObjects.Count, reg.Description, reg.MeterIndex + memoryBank, reg.RegNum, convIdx);
            }

            OnUpdateNeedSave(String.Empty, e);
            UpdateSignals(String.Empty, e);
        }
        #endregion [ Meters ]

        #region [ Signals viewer ]
        /// <summary>
        /// Lines starting with "0" are Modbus values and the others M-Bus values; on a parse failure
        /// id and value are -1.
        /// </summary>
        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam)
        {
            try
            {
                // Trailing CR and LF are removed before the line goes to either parser.
                line = line.TrimEnd('\r', '\n');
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
        /// A value of an internal column goes to Modbus, any other to M-Bus.
        /// </summary>
        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int id, string priority = "16")
        {
            try
            {
                // The column chooses the side: columns below mInternal.columnsCount go to Modbus.
                // On failure the error is logged and the empty string returned.
                if (columnIndex < mInternal.columnsCount)
                    return mInternal.CreateInternalUpdateValueLine(value, id);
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
                // Same column rule as CreateUpdateValueLine; on failure String.Empty is returned.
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
                // The Modbus line comes first and the M-Bus line second; if either throws, both
                // come back empty.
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
            // The snapshots are new lists holding the current objects, kept until the end so a
            // failed import can put both lists back.
            mInternal.MbsObjectsForRestore = mInternal.MbsObjects.ToList();
            mExternal._mbusObjectsForRestore = mExternal._mbusObjects.ToList();
            int rowIndex = -1;
            try
            {
                if (!addSignals)
                {
                    mInternal.MbsObjects.Clear();
                    mExternal._mbusObjects.Clear();
                }
                for (int i = 0; i < dgv_excel.Rows.Count; i++)
                {
                    // rowIndex, reported on failure, is i when appending and i + 1 when replacing,
                    // e.g. a failure on grid row 4 reports 4 or 5.
                    rowIndex = addSignals ? i : i + 1;
                    bool isFixed, isGeneral;
                    // The M-Bus code and device cells decide whether the row is a fixed error
                    // signal or a general one; either marks the Modbus object virtual and fixed,
                    // and only general sets isGeneral.
                    ExternalMbus.GetImportedRowKind(Convert.ToString(dgv_excel.Rows[i].Cells[mInternal.columnsCount + mExternal.COL_CODE].Value),
                        Convert.ToString(dgv_excel.Rows[i].Cells[mInternal.columnsCount + mExternal.COL_DEVICE].Value), out isFixed, out isGeneral);

                    // New ids use the current list count, so appended rows continue after the
                    // existing signals.
                    MbsObject mbsObject = mInternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], 0, mInternal.MbsObjects.Count);
                    mbsObject.isVirtual = isFixed || isGeneral;
                    mbsObject.isFixed = isFixed || isGeneral;
                    mbsObject.isGeneral = isGeneral;
                    // The conversion text is read from the second-to-last cell, and the same
                    // string gives both the filters and the operations.
                    string conversions = Convert.ToString(dgv_excel.Rows[i].Cells[dgv_excel.Rows[i].Cells.Count - 2].Value);
                    mbsObject.filterIDs = JalvirixConversion.ConvertStringToConversion(true, true, conversions);
                    mbsObject.operationIDs = JalvirixConversion.ConvertStringToConversion(true, false, conversions);
                    mInternal.MbsObjects.Add(mbsObject);
                    mExternal._mbusObjects.Add(mExternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], mInternal.columnsCount, mExternal._mbusObjects.Count, isFixed, isGeneral));
                }
                mInternal.ObjectsCount = mInternal.MbsObjects.Count;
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
                // Both lists and both counters go back to the snapshot, so the two sides stay
                // aligned after a failed row.
                mInternal.MbsObjects = mInternal.MbsObjectsForRestore.ToList();
                mExternal._mbusObjects = mExternal._mbusObjectsForRestore.ToList();
                mInternal.ObjectsCount = mInternal.MbsObjects.Count;
                mExternal.objectsCount = mExternal._mbusObjects.Count;
            }
            // The snapshots are cleared on both success and failure.
            mInternal.MbsObjectsForRestore.Clear();
            mExternal._mbusObjectsForRestore.Clear();
        }

        public override RowValidation CheckExcelRowIntegrity(DataGridViewRow row, out string errorMessage)
        {
            int errorColumn;
            // Each side checks only its own cells. An ERROR from the Modbus side returns at once;
            // otherwise the more severe result by enum order wins, the M-Bus message replacing the
            // Modbus one only when the M-Bus result is worse.
            RowValidation returnValue = mInternal.CheckThisExcelRow(CopyCells(row, 0, mInternal.columnsCount), out errorMessage, out errorColumn);
            if (returnValue == RowValidation.ERROR)
                return returnValue;

            string externalErrorMessage;
            RowValidation externalValue = mExternal.CheckThisExcelRow(CopyCells(row, mInternal.columnsCount, mExternal.columnsCount), out externalErrorMessage);
            if (externalValue > returnValue)
            {
                errorMessage = externalErrorMessage;
                return externalValue;
            }
            // A worse conversion result is returned without changing errorMessage.
            RowValidation conversionsValue = CheckConversionRowIntegrity(row, null);
            if (conversionsValue > returnValue)
                return conversionsValue;
            return returnValue;
        }
        #endregion [ Import ]
    }
}
