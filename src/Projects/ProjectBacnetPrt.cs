/*
 * Pairs each BACnet server object with the PROFINET signal at the same list index, and keeps the
 * two lists in step through grid edits, inserts, deletes, moves and spreadsheet imports. Before a
 * gateway build, the PROFINET offsets are recomputed, the active pairs are copied, the BACnet
 * copies are sorted by object id, each side records its partner's position, and the alarm,
 * conversion and state tables are built. A licence level caps the signal count on both sides at
 * once. Signals-viewer lines go to the BACnet side when they start with "0" and to the PROFINET
 * side otherwise.
 */
using MetroFramework;
using QuameTix.Common;
using QuameTix.JalvirixUtils;
using QuameTix.Protocols;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.Internal;
using QuameTix.Protocols.PRT;
using QuameTix.Protocols.PRT.External;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Projects
{
    /// <summary>
    /// BACnet server to PROFINET device gateway: BacObjects[i] of the BACnet server is exchanged
    /// with the PLC as the PROFINET signal _prtObjects[i], laid out in the cyclic data blocks that
    /// the GSD file describes.
    /// </summary>
    public class ProjectBacnetPrt : ProjectBacnetServer
    {
        /// <summary>
        /// PROFINET side of the project: _prtObjects runs parallel to mInternal.BacObjects, and the
        /// same object holds the enabled copies, offsets, blob sizes and signal limit.
        /// </summary>
        public ExternalPrt mExternal;

        /// <summary>
        /// Never assigned in this class, so at its default of 0 UpdateProjectLicense always applies
        /// the licence it is given.
        /// </summary>
        private int licenseType;

        /// <summary>
        /// Raised when the signals were laid out again; the PROFINET page shows the data sizes.
        /// </summary>
        private event EventHandler OffsetsUpdated;

        /// <summary>
        /// Fixed for every instance of this project kind.
        /// </summary>
        public override CompId CompatibilityID { get { return CompId.IBOX_BAC_PRT; } }

        public ProjectBacnetPrt(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, initializeForm)
        {
            // A new ExternalPrt is built whatever _external the base received;
            // ParseExternalProtocol or the signal-creating methods fill it later.
            mExternal = new ExternalPrt();
        }

        #region Project file

        public override void ParseExternalProtocol(XmlNode node)
        {
            mExternal.ParseProtocolXML(node);
        }

        public override XmlElement GetExternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            // The ref node goes to GetXMLProtocol by value; the element it returns is the result,
            // and node itself is not reassigned here.
            return mExternal.GetXMLProtocol(node, xDoc);
        }

        #endregion

        #region XBL

        /// <summary>
        /// Builds the tables sent to the gateway. The signals are laid out in the data blocks
        /// first; the enabled BACnet objects are then sorted by object id, and each side's external
        /// id is the position of its partner on the other side.
        /// </summary>
        public override bool PreXBLActions(out string messageError)
        {
            // Set first so that callers get an empty message on success.
            messageError = "";
            try
            {
                // Offsets are laid out before the objects are built from the edited ones, so the
                // enabled PROFINET objects carry current positions.
                mExternal.UpdateOffsets();
                // New lists on every call, so repeated builds never pile up entries.
                mInternal.EnabledBacObjects = new List<BACNetSrvObject>();
                mInternal.ErrorSignals = new List<BACNetSrvObject>();
                mExternal._enabledPrtObjects = new List<PrtObject>();
                // Both lists must have the same length and order. With five signals where 1 and 3
                // are inactive, the enabled lists hold objects built from 0, 2 and 4, in that
                // order.
                for (int i = 0; i < mInternal.BacObjects.Count; i++)
                {
                    if (mInternal.BacObjects[i].Active)
                    {
                        mInternal.EnabledBacObjects.Add(new BACNetSrvObject(mInternal.BacObjects[i]));
                        mExternal._enabledPrtObjects.Add(new PrtObject(mExternal._prtObjects[i]));
                    }
                }

                // After this sort the BACnet list no longer lines up with the PROFINET list, which
                // stays in config order, so partners are found by ConfigID below.
                mInternal.EnabledBacObjects = mInternal.EnabledBacObjects.OrderBy(x => x.ObjectID).ToList();
                // Must run after the sort and before the loop, which looks up positions in
                // BacObjectIdTable.
                mInternal.FillBacOnbjectAuxTable();
                for (int i = 0; i < mInternal.EnabledBacObjects.Count; i++)
                {
                    BACNetSrvObject bacObject = mInternal.EnabledBacObjects[i];
                    // If sorted BACnet entry 0 has ConfigID 4 and the PROFINET entry with ConfigID
                    // 4 sits at position 2, then bacObject.ExternalID becomes 2.
                    int prtIndex = mExternal._enabledPrtObjects.FindIndex(x => x.configID == bacObject.ConfigID);
                    // The PROFINET side stores the position of its partner's object id in
                    // BacObjectIdTable, narrowed to short.
                    mExternal._enabledPrtObjects[prtIndex].externalID = (short)mInternal.BacObjectIdTable.FindIndex(x => x.objectID == bacObject.ObjectID);
                    bacObject.ExternalID = prtIndex;
                }

                // Reset before the table builders run, so every build starts from 0.
                mInternal.ProcIdGenerator = 0;
                mInternal.CreateAlarmFaultTables();
                // Runs on the enabled lists, so conversion indexes are stored only on the objects
                // that are sent.
                CreateConversionsTable();
                mInternal.CreateStatesTable();
            }
            catch (Exception ex)
            {
                // Any exception aborts the build. The details go only to the log, and the enabled
                // lists may be left partly filled.
                JalvirixLog.WriteError(ex);
                messageError = Properties.Resources.error_preXBLActions;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each enabled object gets its conversion index, 0xFF when it has none. Filters only
        /// count on BACnet objects that are not inputs.
        /// </summary>
        private void CreateConversionsTable()
        {
            // Rebuilt on every build. CreateConversionList appends to activeConversions and
            // returns the index it uses.
            activeConversions = new List<Conversion>();
            activeMappings = new List<RemapLut>();
            foreach (BACNetSrvObject bacObject in mInternal.EnabledBacObjects)
            {
                // 0xFF (255) marks "no conversion" and still fits after the cast to short.
                int conversionIdx = 0xFF;
                // For input objects only operations count. An input with two filters and no
                // operations therefore keeps 0xFF.
                if ((!JalvirixBACnet.ObjectIsInput(bacObject) && bacObject.FilterIDs.Count > 0) || bacObject.OperationIDs.Count > 0)
                {
                    conversionIdx = JalvirixConversion.CreateConversionList(bacObject.FilterIDs, bacObject.OperationIDs, mFilters, mOperations, activeConversions);
                }
                bacObject.ConversionID = (short)conversionIdx;
            }
            // PROFINET signals have no input check: any filter or operation creates a conversion
            // entry.
            foreach (PrtObject prtObject in mExternal._enabledPrtObjects)
            {
                int conversionIdx = 0xFF;
                if (prtObject.filterIDs.Count > 0 || prtObject.operationIDs.Count > 0)
                {
                    conversionIdx = JalvirixConversion.CreateConversionList(prtObject.filterIDs, prtObject.operationIDs, mFilters, mOperations, activeConversions);
                }
                prtObject.conversionID = (short)conversionIdx;
            }
        }

        #endregion

        #region License

        public override void UpdateProjectLicense(string appLicense)
        {
            // appLicense must be a decimal number, otherwise Convert.ToInt32 throws.
            if (licenseType == 0)
            {
                SetLimits(Convert.ToInt32(appLicense));
            }
        }

        /// <summary>
        /// Index 1 to 3 of the manual choice give 100, 500 and 3000 signals; any other index no
        /// limit, or the gateway's licence when there is one.
        /// </summary>
        public override void SetManualLicense(int selectedIndex, string deviceLicense)
        {
            // Index 0 and any out-of-range index both give -1. For example, selectedIndex 2 gives
            // a limit of 500 on both sides.
            int[] limits = { -1, 100, 500, 3000 };
            int limit = selectedIndex > 0 && selectedIndex < limits.Length ? limits[selectedIndex] : -1;
            mInternal.maxObjects = limit;
            mExternal.maxObjects = limit;
            // With no manual limit, the device licence is applied instead. For example, index 0
            // with "600" ends with a limit of 600.
            if (limit == -1 && deviceLicense != null)
            {
                UpdateProjectLicense(deviceLicense);
            }
        }

        /// <summary>
        /// The licence levels are numbers of signals; any other level means no limit (-1).
        /// </summary>
        private void SetLimits(int signals)
        {
            // GetLicenseComment returns "" only for the listed levels. So 1200 gives a limit of
            // 1200, while 500 gives -1 on this path.
            bool known = GetLicenseComment(signals.ToString()) != "-";
            mInternal.maxObjects = known ? signals : -1;
            mExternal.maxObjects = known ? signals : -1;
        }

        internal static string GetLicenseComment(string license)
        {
            // A null string converts to 0 and falls to "-"; a non-numeric string throws.
            switch (Convert.ToInt32(license))
            {
                case 100:
                case 250:
                case 600:
                case 1200:
                case 3000:
                    return "";
                default:
                    return "-";
            }
        }

        #endregion

        #region Check

        public override bool CheckProject(ref int firstError, bool isDHCP, out ErrorCheckProject error, out string errorMessage)
        {
            // The checks run in order and the first failure wins; every path assigns error.
            errorMessage = "";
            if (!mInternal.CheckMinimumObjectEnabled())
            {
                error = ErrorCheckProject.NO_SIGNALS;
                return false;
            }
            if (!mInternal.CheckBacNetParams(isDHCP))
            {
                error = ErrorCheckProject.GENERAL;
                errorMessage = "Error checking BACnet parameters";
                return false;
            }
            // -1 skips the licence check. With a limit of 100 and 101 active signals, the message
            // ends in "100".
            if (mInternal.maxObjects != -1 && GetActiveSignals() > mInternal.maxObjects)
            {
                error = ErrorCheckProject.LICENSE;
                errorMessage = Properties.Resources.error_maxObjects + mInternal.maxObjects.ToString();
                return false;
            }
            // Callers must pass firstError as -1. A leftover value would be reported as a SIGNAL
            // error even when CheckObjects returns "0".
            errorMessage = CheckObjects(ref firstError);
            if (firstError != -1)
            {
                error = ErrorCheckProject.SIGNAL;
                return false;
            }
            error = ErrorCheckProject.NO_ERROR;
            return true;
        }

        /// <summary>
        /// "0" when every active signal is valid; otherwise the error, with firstError set to the
        /// signal.
        /// </summary>
        private string CheckObjects(ref int firstError)
        {
            // Inactive signals are never checked.
            List<BACNetSrvObject> objects = mInternal.BacObjects.Where(x => x.Active).ToList();
            // Skip(1) keeps the second and later members of each name group. For names A, B, A,
            // the ConfigID of the second A is reported. The name check is skipped when names are
            // generated automatically.
            BACNetSrvObject duplicate = objects.GroupBy(x => x.Name).SelectMany(g => g.Skip(1)).FirstOrDefault();
            if (duplicate != null && !mInternal.AutoBacName)
            {
                firstError = duplicate.ConfigID;
                return "Duplicated BAC name";
            }
            // Object ids must be unique among active signals whatever the naming mode.
            duplicate = objects.GroupBy(x => x.ObjectID).SelectMany(g => g.Skip(1)).FirstOrDefault();
            if (duplicate != null)
            {
                firstError = duplicate.ConfigID;
                return "Duplicated ObjectId";
            }
            foreach (BACNetSrvObject bacObject in objects)
            {
                // Stops at the first object whose check returns anything other than "0".
                string error = mInternal.CheckProjectObjects(bacObject, ref firstError);
                if (error != "0")
                {
                    return error;
                }
            }
            return "0";
        }

        public override void UpdateConversionIndexes()
        {
            foreach (BACNetSrvObject bacObject in mInternal.BacObjects)
            {
                // Drops references past the end of the current filter and operation lists. With 3
                // filters, indexes 3 and up are removed. Inactive signals are cleaned as well.
                bacObject.FilterIDs.RemoveAll(x => x.ConversionIndex > mFilters.Count - 1);
                bacObject.OperationIDs.RemoveAll(x => x.ConversionIndex > mOperations.Count - 1);
            }
            foreach (PrtObject prtObject in mExternal._prtObjects)
            {
                prtObject.filterIDs.RemoveAll(x => x.ConversionIndex > mFilters.Count - 1);
                prtObject.operationIDs.RemoveAll(x => x.ConversionIndex > mOperations.Count - 1);
            }
        }

        #endregion

        #region Signals grid

        public override bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {
            List<DataGridViewRow> newRows = new List<DataGridViewRow>();
            try
            {
                // Offsets are recomputed first, so the PROFINET cells show current positions.
                mExternal.UpdateOffsets();
                // ObjectsCount must match the length of both lists, or the indexing below fails.
                for (int i = 0; i < mInternal.ObjectsCount; i++)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    // Column order is BACnet cells, then PROFINET cells, then the two conversion
                    // cells; UpdateObjectsFromRowInfo and ColumnAllowMultiChange split rows on
                    // this order.
                    mInternal.PopulateRow(ref row, i);
                    mExternal.PopulateRow(ref row, i);
                    if (ConversionsEnabled())
                    {
                        PopulateExtraParameters(ref row, i);
                    }
                    // -1 means no column changed; here it only locks the BACnet name cell when
                    // names are automatic.
                    CheckThisRowSpecific(row, -1);
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        // Only rows whose cell 1 converts to true get the default background;
                        // every cell gets the enabled text colour.
                        if (Convert.ToBoolean(row.Cells[1].Value))
                        {
                            cell.Style.BackColor = JalvirixColors.BACK_CELL_DEFAULT;
                        }
                        cell.Style.ForeColor = JalvirixColors.FORE_CELL_ENABLED;
                    }
                    newRows.Add(row);
                    ApplyRowVisualization(row, i);
                }
            }
            catch (Exception ex)
            {
                // On any exception no partial list is returned: rows is null.
                errorMessage = Properties.Resources.message_errorDataGrid + ex.Message;
                rows = null;
                return false;
            }
            rows = newRows;
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// The conversion text and the button that opens the conversion dialog of the row.
        /// </summary>
        private void PopulateExtraParameters(ref DataGridViewRow row, int i)
        {
            DataGridViewTextBoxCell textCell = new DataGridViewTextBoxCell() { Value = "" };
            DataGridViewTextButtonCell buttonCell = new DataGridViewTextButtonCell();
            // Runs when the button is clicked, so it reads the signal from the selected row then
            // (cell 0 holds the signal number plus 1), not from i.
            buttonCell.ButtonClickHandler = (object o, TextButton.TextButtonEventArgs e) =>
            {
                // The clicked control's grandparent is taken to be the grid.
                DataGridView grid = (DataGridView)((Control)o).Parent.Parent;
                DataGridViewCell selectedCell = grid.SelectedCells[0];
                int index = Convert.ToInt32(selectedCell.OwningRow.Cells[0].Value) - 1;
                // The conversion text cell is the column just left of the button, matching the
                // order of the cells added below.
                DataGridViewCell conversionsCell = grid.Rows[selectedCell.RowIndex].Cells[selectedCell.ColumnIndex - 1];
                ConversionObject internalObject = JalvirixConversion.GetConversionObject(mInternal.BacObjects[index]);
                ConversionObject externalObject = JalvirixConversion.GetConversionObject(mExternal._prtObjects[index]);
                using (frmSelectConversion frm = new frmSelectConversion(mFilters, mOperations, internalObject, externalObject, Internal_Protocol.BACNET, External_Protocol.PROFINET,
                                                                         mInternal.MapTables, mInternal.BacObjects[index].MapIndex, JalvirixBACnet.ObjectIsMultistate(mInternal.BacObjects[index])))
                {
                    frm.ShowDialog();
                    // Only a saved dialog replaces the conversions; cancelling leaves both objects
                    // and the cells unchanged.
                    if (frm.saveResults)
                    {
                        mInternal.BacObjects[index] = JalvirixConversion.ReplaceConversions(mInternal.BacObjects[index], frm.InternalObject, frm.MAPIndex);
                        mExternal._prtObjects[index] = JalvirixConversion.ReplaceConversions(mExternal._prtObjects[index], frm.ExternalObject);
                        conversionsCell.Value = JalvirixConversion.CreateStringFromConversions(frm.InternalObject.filterIDs, frm.InternalObject.operationIDs,
                                                                                              frm.ExternalObject.filterIDs, frm.ExternalObject.operationIDs, frm.MAPIndex);
                        e.Text = HasConversions(index) ? "Enabled" : "-";
                        // The project is marked as needing a save only when something was
                        // replaced.
                        UpdateNeedSaveProtocol("", e);
                    }
                }
                // The click counts as handled whether or not the dialog was saved.
                e.Handled = true;
            };
            // The initial text and label come from signal i.
            if (HasConversions(i))
            {
                textCell.Value = JalvirixConversion.CreateStringFromConversions(mInternal.BacObjects[i].FilterIDs, mInternal.BacObjects[i].OperationIDs,
                                                                               mExternal._prtObjects[i].filterIDs, mExternal._prtObjects[i].operationIDs, mInternal.BacObjects[i].MapIndex);
                buttonCell.Value = "Enabled";
            }
            else
            {
                buttonCell.Value = "-";
            }
            row.Cells.Add(textCell);
            row.Cells.Add(buttonCell);
        }

        private bool HasConversions(int i)
        {
            // A BACnet MapIndex of -1 means no mapping; the PROFINET side has no map to check.
            return mInternal.BacObjects[i].FilterIDs.Count != 0 || mInternal.BacObjects[i].OperationIDs.Count != 0 || mInternal.BacObjects[i].MapIndex != -1
                   || mExternal._prtObjects[i].filterIDs.Count != 0 || mExternal._prtObjects[i].operationIDs.Count != 0;
        }

        public override DataGridViewRow CheckThisRowSpecific(DataGridViewRow dataGridViewRow, int indexChanged, int rowIndex = -1)
        {
            // The same row is returned after this single change.
            dataGridViewRow.Cells[mInternal.COL_BACNAME].ReadOnly = mInternal.AutoBacName;
            return dataGridViewRow;
        }

        /// <summary>
        /// Splits a grid row at the internal column count and saves each part into signal i (cell
        /// 0 holds i + 1). The PROFINET signal takes the BACnet object's active flag and name.
        /// </summary>
        public override void UpdateObjectsFromRowInfo(DataGridViewRow oldDataRow, int rowIndex)
        {
            // For a row whose cell 0 is 7, index is 6. With 10 internal columns, cells 0 to 9 go
            // to the BACnet side and the following cells go to the PROFINET side.
            int index = Convert.ToInt32(oldDataRow.Cells[0].Value) - 1;
            int internalCount = mInternal.GetInternalCols().Count;
            mInternal.SaveThisRow(CopyCells(oldDataRow, 0, internalCount), index);
            mExternal.SaveThisRow(CopyCells(oldDataRow, internalCount, mExternal.GetExternalCols().Count), index);
            // Copied after both saves, so the BACnet values overwrite whatever the PROFINET save
            // wrote.
            mExternal._prtObjects[index].isEnabled = mInternal.BacObjects[index].Active;
            mExternal._prtObjects[index].name = mInternal.BacObjects[index].Name;
        }

        /// <summary>
        /// The offsets follow the signals edited: when they moved, the grid is filled again; the
        /// PROFINET page shows the data sizes they give.
        /// </summary>
        public override bool RowModificationPostActions(out string changeMessage, Signals_Tab_Utils control = null)
        {
            changeMessage = "";
            // A true result means the offsets changed, so the grid is refilled.
            if (mExternal.UpdateOffsets())
            {
                UpdateSignals("", new EventArgs());
            }
            // Raised on every edit, so the PROFINET page shows the sizes even when nothing moved.
            OffsetsUpdated?.Invoke(this, new EventArgs());
            // Returns false in every case.
            return false;
        }

        /// <summary>
        /// A new signal is an analog input that the PLC writes as a float; appended when indexRow
        /// is -1, otherwise inserted after indexRow (and the grid is filled again by the caller).
        /// </summary>
        public override DataGridViewRow CreateNewRow(int indexRow = -1)
        {
            DataGridViewRow row = new DataGridViewRow();
            // An empty list always takes the append path, even when indexRow is given.
            if (indexRow == -1 || mInternal.BacObjects.Count == 0)
            {
                // The new signal's ConfigID equals the list count, so it follows the last one.
                int index = mInternal.BacObjects.Count;
                CreateSignal(index);
                mInternal.PopulateRow(ref row, index);
                mExternal.PopulateRow(ref row, index);
                if (ConversionsEnabled())
                {
                    PopulateExtraParameters(ref row, index);
                }
            }
            else
            {
                // This path returns an empty row; the new signal exists only in the lists.
                CreateRows(1, indexRow);
            }
            return row;
        }

        public override void CreateRows(int count, int indexRow = -1)
        {
            if (indexRow == -1)
            {
                // Nothing is created when no position is given.
                return;
            }
            // Both sides are called with the same arguments so their config ids stay equal pair by
            // pair.
            mInternal.IncrementIdxConfig(indexRow, count);
            mExternal.IncrementIdxConfig(indexRow, count);
            // For indexRow 2 holding ConfigID 2 and count 3, signals with ConfigID 3, 4 and 5 are
            // created at the ends of the lists.
            int first = mInternal.BacObjects[indexRow].ConfigID + 1;
            for (int configID = first; configID < first + count; configID++)
            {
                CreateSignal(configID);
            }
            // Sorting both sides on the same key moves the new signals into place and restores the
            // index pairing.
            mInternal.BacObjects = mInternal.BacObjects.OrderBy(x => x.ConfigID).ToList();
            mExternal._prtObjects = mExternal._prtObjects.OrderBy(x => x.configID).ToList();
        }

        private void CreateSignal(int configID)
        {
            // configID is passed twice on each side. The counters are kept by hand because the
            // create calls do not change them here.
            mInternal.CreateBacNetObject(String.Empty, BacnetType.AI, false, 95, 255, -1, -1, configID, configID, false, false);
            mInternal.ObjectsCount++;
            // Relies on CreateBacNetObject appending, so the last entry is the new object.
            BACNetSrvObject bacObject = mInternal.BacObjects.Last();
            // The PROFINET signal takes the generated name and active flag of its BACnet partner.
            mExternal.CreatePRTObject(configID, configID, bacObject.Name, bacObject.Active, AbDataType.ABP_FLOAT, PrtDirection.OUTPUT, true);
            mExternal.objectsCount++;
        }

        /// <summary>
        /// Removes signal index from both lists and numbers the rest again from 0.
        /// </summary>
        public override void DeleteObject(int index)
        {
            // Removed at the same index on both sides to keep the pairing.
            mInternal.BacObjects.RemoveAt(index);
            mExternal._prtObjects.RemoveAt(index);
            mInternal.ObjectsCount = mInternal.BacObjects.Count;
            mExternal.objectsCount = mExternal._prtObjects.Count;
            // For example, deleting 1 from 0..3 leaves 0, 1, 2. External ids are reset as well;
            // PreXBLActions sets them again at build time.
            for (int i = 0; i < mInternal.BacObjects.Count; i++)
            {
                mInternal.BacObjects[i].ConfigID = (short)i;
                mInternal.BacObjects[i].ExternalID = (short)i;
                mExternal._prtObjects[i].configID = (short)i;
                mExternal._prtObjects[i].externalID = (short)i;
            }
        }

        public override int ModifyObjectsPosition(int index, SignalsMove move)
        {
            // Both lists move the same way, so the pairs stay together.
            mInternal.MoveRowByOne(index, move);
            mExternal.MoveRowByOne(index, move);
            return 1;
        }

        public override List<int> GetListVisibleCols()
        {
            List<int> visibleCols = new List<int>();
            mInternal.GetVisibleColumns(visibleCols, 0);
            // External columns are offset by the internal column count. With 10 internal columns,
            // external visible column 2 becomes 12.
            mExternal.GetVisibleColumns(visibleCols, mInternal.columnsCount);
            return visibleCols;
        }

        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            if (columnIndex < mInternal.columnsCount)
            {
                return mInternal.CheckColumnMultiselect(columnIndex);
            }
            if (columnIndex < mInternal.columnsCount + mExternal.columnsCount)
            {
                return mExternal.CheckColumnMultiselect(columnIndex - mInternal.columnsCount);
            }
            // Columns past both sides (the conversion cells) always allow a change to several rows
            // at once.
            return true;
        }

        /// <summary>
        /// PROFINET signals have no device to be disabled.
        /// </summary>
        public override bool IsEnabledObject(int objectID)
        {
            return true;
        }

        public override bool ValidateCell(int colIndex, object formattedValue, out string errorMessage)
        {
            errorMessage = "";
            if (colIndex < mInternal.columnsCount)
            {
                // Same column split as above; columns past both sides always pass.
                return mInternal.CheckAllowedValue(colIndex, formattedValue, out errorMessage, out RowValidation internalResult);
            }
            if (colIndex < mInternal.columnsCount + mExternal.columnsCount)
            {
                return mExternal.CheckAllowedValue(colIndex - mInternal.columnsCount, formattedValue, out errorMessage, out RowValidation externalResult);
            }
            return true;
        }

        #endregion

        #region Import

        public override void PopulateProjectFromDataGridView(DataGridView dgv_excel, bool addSignals)
        {
            // Copies of the lists are kept so a failed import can restore the project.
            List<BACNetSrvObject> bacObjects = mInternal.BacObjects.ToList();
            List<PrtObject> prtObjects = mExternal._prtObjects.ToList();
            int rowIndex = -1;
            try
            {
                // Without addSignals the import replaces all signals; with it, rows are appended.
                if (!addSignals)
                {
                    mInternal.BacObjects.Clear();
                    mExternal._prtObjects.Clear();
                }
                for (int i = 0; i < dgv_excel.Rows.Count; i++)
                {
                    rowIndex = i;
                    // The ConfigID is the current count, so appended rows get numbers that follow
                    // the existing signals.
                    int configID = mInternal.BacObjects.Count;
                    BACNetSrvObject bacObject = mInternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], 0, configID, false, false);
                    mInternal.BacObjects.Add(bacObject);
                    // PROFINET cells start at the internal column count, and the signal takes the
                    // BACnet active flag.
                    PrtObject prtObject = mExternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], mInternal.columnsCount, configID, bacObject.Active);
                    prtObject.name = bacObject.Name;
                    mExternal._prtObjects.Add(prtObject);
                }
                mInternal.ObjectsCount = mInternal.BacObjects.Count;
                mExternal.objectsCount = mExternal._prtObjects.Count;
                // The grid refreshes only when every row was read.
                UpdateSignals("", new EventArgs());
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                // rowIndex is the 0-based failing row, or -1 if the failure came before the loop.
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_unableUpdateIndex + rowIndex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The saved lists and both counters are put back together.
                mInternal.BacObjects = bacObjects;
                mExternal._prtObjects = prtObjects;
                mInternal.ObjectsCount = bacObjects.Count;
                mExternal.objectsCount = prtObjects.Count;
            }
        }

        public override RowValidation CheckExcelRowIntegrity(DataGridViewRow row, out string errorMessage)
        {
            int internalCount = mInternal.GetInternalCols().Count;
            RowValidation result = mInternal.CheckThisExcelRow(CopyCells(row, 0, internalCount), out errorMessage, out int errorColumn);
            // A BACnet error stops the check before the PROFINET cells are read.
            if (result == RowValidation.ERROR)
            {
                return result;
            }
            RowValidation externalResult = mExternal.CheckThisExcelRow(CopyCells(row, internalCount, mExternal.GetExternalCols().Count), out string externalMessage);
            // Relies on RowValidation ordering by severity: the PROFINET result and message are
            // used only when they are more severe.
            if (externalResult > result)
            {
                errorMessage = externalMessage;
                return externalResult;
            }
            return result;
        }

        #endregion

        #region Forms

        public override Form LoadExternalForm()
        {
            frmExternalPrt form = (frmExternalPrt)GetExternalForm();
            // Form events run the handlers below.
            form.UpdateInfo += UpdateInfoExternal;
            form.ExportGSD += ExportGSD;
            // Each time offsets are updated, this handler shows the current input and output blob
            // sizes.
            OffsetsUpdated += (sender, e) => form.ShowBlobSizes(mExternal.inputBlobSize, mExternal.outputBlobSize);
            // Embedded as a child control that fills its host, not as a separate window.
            form.TopLevel = false;
            form.AutoScroll = true;
            form.Dock = DockStyle.Fill;
            return form;
        }

        public override void LoadExternalConfigOptions(Control _form)
        {
            mExternal.LoadFormOptions((frmExternalPrt)_form);
        }

        /// <summary>
        /// A new alignment lays the signals out again.
        /// </summary>
        private void UpdateInfoExternal(object sender, EventArgs e)
        {
            frmExternalPrt form = (frmExternalPrt)((Control)sender).FindForm();
            // The combo index is cast directly, so the item order must match the PrtOffsetMode
            // values.
            PrtOffsetMode mode = (PrtOffsetMode)form.cb_offsetMode.SelectedIndex;
            // Choosing the same mode does nothing: no new layout, no save flag, no grid refresh.
            if (mode != mExternal.offsetMode)
            {
                mExternal.offsetMode = mode;
                mExternal.UpdateOffsets();
                form.ShowBlobSizes(mExternal.inputBlobSize, mExternal.outputBlobSize);
                UpdateNeedSaveProtocol(sender, e);
                UpdateSignals("", e);
            }
        }

        private void ExportGSD(object sender, MyEventArgs e)
        {
            // The first event argument is taken as a string and passed with the internal protocol;
            // on failure the error value's name is shown.
            if (mExternal.ExportGSD((string)e.Args[0], _internalProtocol, out GsdError error))
            {
                MetroMessageBox.Show(Application.OpenForms[0], Protocols.PRT.External.Resources.message_gsdExportOK, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MetroMessageBox.Show(Application.OpenForms[0], error.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        #endregion

        #region Signals viewer

        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam)
        {
            try
            {
                // Line endings are trimmed so they do not reach the side parsers.
                line = line.TrimEnd('\r', '\n');
                // Lines that start with "0" belong to BACnet; everything else goes to PROFINET.
                if (line.StartsWith("0"))
                {
                    mInternal.ParseInternalChangeOfValue(line, ref value, ref id, ref optParam);
                }
                else
                {
                    mExternal.ParseExternalChangeOfValue(line, ref value, ref id);
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("ParseChangeOfValue", ex);
                // On failure id and value are both -1, and optParam is left as it was.
                id = -1;
                value = -1;
            }
        }

        /// <summary>
        /// Column 2 is the BACnet value; any other column writes the PROFINET side.
        /// </summary>
        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int objConfigId, string priority = "16")
        {
            try
            {
                // priority is used only on the BACnet side; any exception gives an empty line.
                return columnIndex == 2 ? mInternal.CreateInternalUpdateValueLine(value, objConfigId, priority) : mExternal.CreateExternalUpdateValueLine(value, objConfigId);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateUpdateValueLine: " + ex.Message);
                return "";
            }
        }

        public override string CreateAskValueLine(int columnIndex, int objConfigID)
        {
            try
            {
                // Same column rule as above: column 2 is BACnet, anything else is PROFINET.
                return columnIndex == 2 ? mInternal.CreateInternalAskValueLine(objConfigID) : mExternal.CreateExternalAskValueLine(objConfigID);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message);
                return "";
            }
        }

        public override string[] CreateAskValueLines(int objConfigID)
        {
            try
            {
                // BACnet comes first, then PROFINET. If either throws, both come back empty.
                return new string[] { mInternal.CreateInternalAskValueLine(objConfigID), mExternal.CreateExternalAskValueLine(objConfigID) };
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message);
                return new string[] { "", "" };
            }
        }

        #endregion
    }
}
