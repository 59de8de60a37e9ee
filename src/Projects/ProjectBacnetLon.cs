/*
 * Keeps two lists in lockstep: mInternal.BacObjects[i] and mExternal._lonObjects[i] are the two
 * halves of signal i, and ConfigID stays equal to that position. Every create, delete, move and
 * import changes both lists at the same place. Device events from the LON form add a device with
 * its virtual error signal, plus copied signals for XIF import or cloning; removing a device
 * deletes its signals through DeleteObject. CheckProject validates licence, parameters and
 * signals. PreXBLActions keeps only active signals of enabled devices, cross-links the external
 * ids and builds the conversion, alarm and state tables.
 */
using MetroFramework;
using QuameTix.Common;
using QuameTix.JalvirixUtils;
using QuameTix.Protocols;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.Internal;
using QuameTix.Protocols.LON;
using QuameTix.Protocols.LON.External;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Projects
{
    /// <summary>
    /// BACnet server to LON gateway: BacObjects[i] of the BACnet server is read from or written to
    /// the network variable _lonObjects[i] of a LON device. Each device has a virtual
    /// communication error signal; devices are added on the LON page, empty or from the external
    /// interface file (XIF) of the device.
    /// </summary>
    public class ProjectBacnetLon : ProjectBacnetServer
    {
        /// <summary>
        /// Every grid and table method indexes _lonObjects with the same position as
        /// mInternal.BacObjects.
        /// </summary>
        public ExternalLon mExternal;

        /// <summary>
        /// UpdateProjectLicense applies the gateway licence only while this is 0.
        /// </summary>
        private int licenseType;

        /// <summary>
        /// Raised when the LON form sends StopUpdate, with an empty string as sender.
        /// </summary>
        public override event EventHandler StopUpdateSignalsGridView;

        public override CompId CompatibilityID { get { return CompId.IBOX_BAC_LON; } }

        public ProjectBacnetLon(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, initializeForm)
        {
            mExternal = new ExternalLon();
        }

        #region Project file

        public override void ParseExternalProtocol(XmlNode node)
        {
            mExternal.ParseProtocolXML(node);
        }

        public override XmlElement GetExternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mExternal.GetXMLProtocol(node, xDoc);
        }

        #endregion

        #region XBL

        /// <summary>
        /// Builds the tables sent to the gateway: the signals whose BACnet object is active and
        /// whose device is enabled. The enabled BACnet objects are sorted by object id; the error
        /// signals of the devices follow them in the BACnet table. Each LON signal's external id
        /// is the row of its BACnet partner in that table, and each real BACnet object's external
        /// id the position of its LON partner.
        /// </summary>
        public override bool PreXBLActions(out string messageError)
        {
            messageError = "";
            try
            {
                // The three lists are rebuilt on every call, so earlier results never carry over.
                mInternal.EnabledBacObjects = new List<BACNetSrvObject>();
                mInternal.ErrorSignals = new List<BACNetSrvObject>();
                mExternal._enabledLonObjects = new List<LonObject>();
                for (int i = 0; i < mInternal.BacObjects.Count; i++)
                {
                    // Relies on _lonObjects having at least as many entries as BacObjects; a
                    // shorter list throws, and the whole call returns false.
                    if (!mInternal.BacObjects[i].Active || !mExternal.IsEnabledDevice(mExternal._lonObjects[i]))
                    {
                        continue;
                    }
                    // A new object is built from the row, so the ExternalID set below lands on the
                    // table entry rather than on mInternal.BacObjects[i].
                    BACNetSrvObject bacObject = new BACNetSrvObject(mInternal.BacObjects[i]);
                    if (bacObject.IsVirtual)
                    {
                        // Error signals have no LON position of their own, so their external id is
                        // -1.
                        bacObject.ExternalID = -1;
                        mInternal.ErrorSignals.Add(bacObject);
                    }
                    else
                    {
                        mInternal.EnabledBacObjects.Add(bacObject);
                    }
                    // Virtual and real signals both add a LON entry, so _enabledLonObjects keeps
                    // grid order, not the ObjectID order used below.
                    mExternal._enabledLonObjects.Add(new LonObject(mExternal._lonObjects[i]));
                }

                // Only the real objects are sorted; the error signals keep their grid order.
                mInternal.EnabledBacObjects = mInternal.EnabledBacObjects.OrderBy(x => x.ObjectID).ToList();
                mInternal.FillBacOnbjectAuxTable();
                for (int i = 0; i < mExternal._enabledLonObjects.Count; i++)
                {
                    LonObject lonObject = mExternal._enabledLonObjects[i];
                    // The partner is matched by configID, which is equal on both halves of a pair.
                    // First throws when none matches, and the catch turns that into false.
                    BACNetSrvObject bacObject = mInternal.EnabledBacObjects.Concat(mInternal.ErrorSignals).First(x => x.ConfigID == lonObject.configID);
                    // FindIndex gives -1 when the ObjectID is not in BacObjectIdTable. Example: a
                    // LON signal whose partner is the third table row gets externalID 2.
                    lonObject.externalID = (short)mInternal.BacObjectIdTable.FindIndex(x => x.objectID == bacObject.ObjectID);
                    if (!bacObject.IsVirtual)
                    {
                        // i is the LON signal's position in _enabledLonObjects, that is, its row
                        // in the LON table.
                        bacObject.ExternalID = i;
                    }
                }

                mInternal.ProcIdGenerator = 0;
                mInternal.CreateAlarmFaultTables();
                // Runs after the ObjectID sort, so conversions are numbered in table order.
                CreateConversionsTable();
                mInternal.CreateStatesTable();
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
        /// Each enabled object gets its conversion index, 0xFF when it has none. Filters only
        /// count on BACnet objects that are not inputs.
        /// </summary>
        private void CreateConversionsTable()
        {
            // Both lists are reset on each call. CreateConversionList adds to activeConversions,
            // and its return value becomes the object's conversion index.
            activeConversions = new List<Conversion>();
            activeMappings = new List<RemapLut>();
            foreach (BACNetSrvObject bacObject in mInternal.EnabledBacObjects)
            {
                int conversionIdx = 0xFF;
                // Example: an input with filters but no operations keeps 0xFF, while an output
                // with the same filters gets a conversion.
                if ((!JalvirixBACnet.ObjectIsInput(bacObject) && bacObject.FilterIDs.Count > 0) || bacObject.OperationIDs.Count > 0)
                {
                    conversionIdx = JalvirixConversion.CreateConversionList(bacObject.FilterIDs, bacObject.OperationIDs, mFilters, mOperations, activeConversions);
                }
                // Error signals are not in EnabledBacObjects, so their ConversionID is not set
                // here.
                bacObject.ConversionID = (short)conversionIdx;
            }
            foreach (LonObject lonObject in mExternal._enabledLonObjects)
            {
                int conversionIdx = 0xFF;
                // LON signals use their filters whatever their direction, unlike the BACnet side.
                if (lonObject.filterIDs.Count > 0 || lonObject.operationIDs.Count > 0)
                {
                    conversionIdx = JalvirixConversion.CreateConversionList(lonObject.filterIDs, lonObject.operationIDs, mFilters, mOperations, activeConversions);
                }
                lonObject.conversionID = (short)conversionIdx;
            }
        }

        #endregion

        #region License

        public override void UpdateProjectLicense(string appLicense)
        {
            // When licenseType is not 0, the gateway licence is ignored. Convert.ToInt32 throws on
            // a non-numeric string.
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
            int[] limits = { -1, 100, 500, 3000 };
            // Example: index 2 gives 500 on both sides; index 0 or 4 gives -1 and, when a device
            // licence is given, falls back to it.
            int limit = selectedIndex > 0 && selectedIndex < limits.Length ? limits[selectedIndex] : -1;
            mInternal.maxObjects = limit;
            mExternal.maxObjects = limit;
            if (limit == -1 && deviceLicense != null)
            {
                // The fallback only changes the limits while licenseType is 0; otherwise -1 stays.
                UpdateProjectLicense(deviceLicense);
            }
        }

        /// <summary>
        /// The licence levels are numbers of signals; any other level means no limit (-1).
        /// </summary>
        private void SetLimits(int signals)
        {
            // Example: 600 sets both limits to 600, while 500 is not a level and sets -1.
            bool known = IsLicenseLevel(signals);
            mInternal.maxObjects = known ? signals : -1;
            mExternal.maxObjects = known ? signals : -1;
        }

        /// <summary>
        /// The licence levels are numbers of signals.
        /// </summary>
        private static bool IsLicenseLevel(int signals)
        {
            return new[] { 100, 250, 600, 1200, 3000 }.Contains(signals);
        }

        #endregion

        #region Check

        public override bool CheckProject(ref int firstError, bool isDHCP, out ErrorCheckProject error, out string errorMessage)
        {
            errorMessage = "";
            // The checks stop at the first failure, so signal errors are only looked for once
            // parameters and licence pass.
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
            if (!mExternal.CheckLONParams())
            {
                error = ErrorCheckProject.GENERAL;
                errorMessage = "Error checking LON parameters";
                return false;
            }
            // -1 means no limit. Example: a limit of 100 with 101 active signals fails with
            // LICENSE.
            if (mInternal.maxObjects != -1 && GetActiveSignals() > mInternal.maxObjects)
            {
                error = ErrorCheckProject.LICENSE;
                errorMessage = Properties.Resources.error_maxObjects + mInternal.maxObjects.ToString();
                return false;
            }
            // firstError is tested below rather than the returned text, so the caller must pass it
            // in as -1 for a clean project to succeed.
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
            // Only active signals are checked.
            List<BACNetSrvObject> objects = mInternal.BacObjects.Where(x => x.Active).ToList();
            // Skip(1) on each group yields the second and later members, so the first repeat in
            // list order is reported. Example: names A, B, A flag the third signal.
            BACNetSrvObject duplicate = objects.GroupBy(x => x.Name).SelectMany(g => g.Skip(1)).FirstOrDefault();
            if (duplicate != null && !mInternal.AutoBacName)
            {
                firstError = duplicate.ConfigID;
                return "Duplicated BAC name";
            }
            // Duplicate ObjectIDs are an error even when names are generated automatically.
            duplicate = objects.GroupBy(x => x.ObjectID).SelectMany(g => g.Skip(1)).FirstOrDefault();
            if (duplicate != null)
            {
                firstError = duplicate.ConfigID;
                return "Duplicated ObjectId";
            }
            foreach (BACNetSrvObject bacObject in objects)
            {
                string error = mInternal.CheckProjectObjects(bacObject, ref firstError);
                if (error == "0")
                {
                    // The LON partner is found by ConfigID, which picks the pair only while
                    // ConfigID equals the position.
                    error = mExternal.CheckProjectObjects(mExternal._lonObjects[bacObject.ConfigID], ref firstError);
                }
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
                // Drops references to conversions that no longer exist. Example: with 3 filters,
                // any index of 3 or more is removed.
                bacObject.FilterIDs.RemoveAll(x => x.ConversionIndex > mFilters.Count - 1);
                bacObject.OperationIDs.RemoveAll(x => x.ConversionIndex > mOperations.Count - 1);
            }
            foreach (LonObject lonObject in mExternal._lonObjects)
            {
                lonObject.filterIDs.RemoveAll(x => x.ConversionIndex > mFilters.Count - 1);
                lonObject.operationIDs.RemoveAll(x => x.ConversionIndex > mOperations.Count - 1);
            }
        }

        #endregion

        #region Signals grid

        public override bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {
            List<DataGridViewRow> newRows = new List<DataGridViewRow>();
            try
            {
                // Each row takes its cells from both sides at the same index; the conversion cells
                // come after the protocol cells and only when conversions are enabled.
                for (int i = 0; i < mInternal.ObjectsCount; i++)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    mInternal.PopulateRow(ref row, i);
                    mExternal.PopulateRow(ref row, i);
                    if (ConversionsEnabled())
                    {
                        PopulateExtraParameters(ref row, i);
                    }
                    // Cell 0 must already hold the 1-based number for CheckThisRowSpecific to find
                    // the signal.
                    CheckThisRowSpecific(row, -1);
                    Color foreColor = mExternal.IsEnabledDevice(mExternal._lonObjects[i]) ? JalvirixColors.FORE_CELL_ENABLED : JalvirixColors.FORE_CELL_DISABLED;
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        // Virtual rows get the virtual colour. Other rows get the default back
                        // colour only when cell 1 converts to true, and keep their own colour
                        // otherwise.
                        if (mInternal.BacObjects[i].IsVirtual)
                        {
                            cell.Style.BackColor = JalvirixColors.BACK_CELL_VIRTUAL;
                        }
                        else if (Convert.ToBoolean(row.Cells[1].Value))
                        {
                            cell.Style.BackColor = JalvirixColors.BACK_CELL_DEFAULT;
                        }
                        cell.Style.ForeColor = foreColor;
                    }
                    newRows.Add(row);
                    // Hidden rows are still in the returned list.
                    ApplyRowVisualization(row, i);
                }
            }
            catch (Exception ex)
            {
                // On failure no rows are returned at all, not even the ones built so far.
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
            // The handler finds the signal from the grid's selected cell at click time, not from
            // i, so it follows row moves. It treats the column left of the clicked cell as the
            // conversion text and the control's grandparent as the grid.
            buttonCell.ButtonClickHandler = (object o, TextButton.TextButtonEventArgs e) =>
            {
                DataGridView grid = (DataGridView)((Control)o).Parent.Parent;
                DataGridViewCell selectedCell = grid.SelectedCells[0];
                // Cell 0 holds the 1-based number.
                int index = Convert.ToInt32(selectedCell.OwningRow.Cells[0].Value) - 1;
                DataGridViewCell conversionsCell = grid.Rows[selectedCell.RowIndex].Cells[selectedCell.ColumnIndex - 1];
                ConversionObject internalObject = JalvirixConversion.GetConversionObject(mInternal.BacObjects[index]);
                ConversionObject externalObject = JalvirixConversion.GetConversionObject(mExternal._lonObjects[index]);
                using (frmSelectConversion frm = new frmSelectConversion(mFilters, mOperations, internalObject, externalObject, Internal_Protocol.BACNET, External_Protocol.LON,
                                                                         mInternal.MapTables, mInternal.BacObjects[index].MapIndex, JalvirixBACnet.ObjectIsMultistate(mInternal.BacObjects[index])))
                {
                    // Nothing changes unless the dialog sets saveResults.
                    frm.ShowDialog();
                    if (frm.saveResults)
                    {
                        mInternal.BacObjects[index] = JalvirixConversion.ReplaceConversions(mInternal.BacObjects[index], frm.InternalObject, frm.MAPIndex);
                        mExternal._lonObjects[index] = JalvirixConversion.ReplaceConversions(mExternal._lonObjects[index], frm.ExternalObject);
                        conversionsCell.Value = JalvirixConversion.CreateStringFromConversions(frm.InternalObject.filterIDs, frm.InternalObject.operationIDs,
                                                                                              frm.ExternalObject.filterIDs, frm.ExternalObject.operationIDs, frm.MAPIndex);
                        e.Text = HasConversions(index) ? "Enabled" : "-";
                        UpdateNeedSaveProtocol("", e);
                    }
                }
                e.Handled = true;
            };
            if (HasConversions(i))
            {
                textCell.Value = JalvirixConversion.CreateStringFromConversions(mInternal.BacObjects[i].FilterIDs, mInternal.BacObjects[i].OperationIDs,
                                                                               mExternal._lonObjects[i].filterIDs, mExternal._lonObjects[i].operationIDs, mInternal.BacObjects[i].MapIndex);
                buttonCell.Value = "Enabled";
            }
            else
            {
                buttonCell.Value = "-";
            }
            row.Cells.Add(textCell);
            row.Cells.Add(buttonCell);
            // Virtual rows show their conversion state but cannot open the dialog.
            buttonCell.ReadOnly = mInternal.BacObjects[i].IsVirtual;
        }

        private bool HasConversions(int i)
        {
            // Only the BACnet side has a map table; -1 means none.
            return mInternal.BacObjects[i].FilterIDs.Count != 0 || mInternal.BacObjects[i].OperationIDs.Count != 0 || mInternal.BacObjects[i].MapIndex != -1
                   || mExternal._lonObjects[i].filterIDs.Count != 0 || mExternal._lonObjects[i].operationIDs.Count != 0;
        }

        public override DataGridViewRow CheckThisRowSpecific(DataGridViewRow dataGridViewRow, int indexChanged, int rowIndex = -1)
        {
            int index = Convert.ToInt32(dataGridViewRow.Cells[0].Value) - 1;
            // The name column is locked while names are generated automatically.
            dataGridViewRow.Cells[mInternal.COL_BACNAME].ReadOnly = mInternal.AutoBacName;
            // Virtual and fixed signals keep their type and device. The device column sits at its
            // external index plus mInternal.columnsCount.
            if (mInternal.BacObjects[index].IsVirtual || mInternal.BacObjects[index].IsFixed)
            {
                dataGridViewRow.Cells[mInternal.COL_BACTYPE].ReadOnly = true;
                dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_DEVICE].ReadOnly = true;
            }
            return dataGridViewRow;
        }

        /// <summary>
        /// A new signal is an analog input read from an output variable of no device yet; appended
        /// when indexRow is -1, otherwise inserted after indexRow (and the grid is filled again by
        /// the caller).
        /// </summary>
        public override DataGridViewRow CreateNewRow(int indexRow = -1)
        {
            DataGridViewRow row = new DataGridViewRow();
            // An empty list falls back to appending, since there is no row to insert after.
            if (indexRow == -1 || mInternal.BacObjects.Count == 0)
            {
                // The new ConfigID is the current count, so it stays equal to its position.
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
                // In this branch the returned row has no cells.
                CreateRows(1, indexRow);
            }
            return row;
        }

        public override void CreateRows(int count, int indexRow = -1)
        {
            if (indexRow == -1)
            {
                // With -1 nothing is created.
                return;
            }
            mInternal.IncrementIdxConfig(indexRow, count);
            mExternal.IncrementIdxConfig(indexRow, count);
            // Example: with indexRow 4 and count 2, the new signals get ids 5 and 6.
            int first = mInternal.BacObjects[indexRow].ConfigID + 1;
            for (int configID = first; configID < first + count; configID++)
            {
                CreateSignal(configID);
            }
            // CreateSignal appends at the end, so sorting by id moves the new signals into place
            // on both sides.
            mInternal.BacObjects = mInternal.BacObjects.OrderBy(x => x.ConfigID).ToList();
            mExternal._lonObjects = mExternal._lonObjects.OrderBy(x => x.configID).ToList();
        }

        private void CreateSignal(int configID)
        {
            mInternal.CreateBacNetObject(String.Empty, BacnetType.AI, false, 95, 255, -1, -1, configID, configID, false, false);
            // The counters are raised next to each create, so ObjectsCount keeps matching the list
            // lengths.
            mInternal.ObjectsCount++;
            // The LON name is built from the id; for example, id 12 gives nvo12.
            mExternal.CreateLONObject(configID, configID, -1, "nvo" + configID, 0, 105, LonReadWrite.READ);
            mExternal.objectsCount++;
        }

        /// <summary>
        /// Removes signal index from both lists and numbers the rest again from 0.
        /// </summary>
        public override void DeleteObject(int index)
        {
            // index is a position and must be valid in both lists.
            mInternal.BacObjects.RemoveAt(index);
            mExternal._lonObjects.RemoveAt(index);
            mInternal.ObjectsCount = mInternal.BacObjects.Count;
            mExternal.objectsCount = mExternal._lonObjects.Count;
            // Renumbering keeps ConfigID equal to position, which every lookup here relies on.
            // Example: deleting row 2 of 5 turns ids 3 and 4 into 2 and 3. External ids are reset
            // too and are recomputed in PreXBLActions.
            for (int i = 0; i < mInternal.BacObjects.Count; i++)
            {
                mInternal.BacObjects[i].ConfigID = (short)i;
                mInternal.BacObjects[i].ExternalID = (short)i;
                mExternal._lonObjects[i].configID = (short)i;
                mExternal._lonObjects[i].externalID = (short)i;
            }
        }

        public override bool IsRemovableRow(int index)
        {
            // Virtual signals go only with their device, and fixed ones never.
            return !mInternal.BacObjects[index].IsFixed && !mInternal.BacObjects[index].IsVirtual;
        }

        public override bool IsVirtualRow(int index)
        {
            return mInternal.BacObjects[index].IsVirtual;
        }

        public override Color GetRowForeColor(int objectIndex)
        {
            return mExternal.IsEnabledDevice(mExternal._lonObjects[objectIndex]) ? Color.Black : JalvirixColors.FORE_CELL_DISABLED;
        }

        public override int ModifyObjectsPosition(int index, SignalsMove move)
        {
            mInternal.MoveRowByOne(index, move);
            mExternal.MoveRowByOne(index, move);
            // Moves the same position in both lists and always reports one row moved.
            return 1;
        }

        public override List<int> GetListVisibleCols()
        {
            List<int> visibleCols = new List<int>();
            mInternal.GetVisibleColumns(visibleCols, 0);
            // External column numbers are offset by mInternal.columnsCount so they match the grid.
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
            return true;
        }

        public override bool IsEnabledObject(int objectID)
        {
            return mExternal.IsEnabledDevice(mExternal._lonObjects[objectID]);
        }

        internal override void ApplyRowVisualization(DataGridViewRow row, int objCfgId)
        {
            row.Visible = !HideDisabledRows || mExternal.IsEnabledDevice(mExternal._lonObjects[objCfgId]);
        }

        public override bool ValidateCell(int colIndex, object formattedValue, out string errorMessage)
        {
            errorMessage = "";
            if (colIndex < mInternal.columnsCount)
            {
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
            // ToList keeps the current lists so they can be put back if any row fails.
            List<BACNetSrvObject> bacObjects = mInternal.BacObjects.ToList();
            List<LonObject> lonObjects = mExternal._lonObjects.ToList();
            int rowIndex = -1;
            try
            {
                if (!addSignals)
                {
                    // Without addSignals the imported rows replace everything; with it they are
                    // appended after the current signals.
                    mInternal.BacObjects.Clear();
                    mExternal._lonObjects.Clear();
                }
                for (int i = 0; i < dgv_excel.Rows.Count; i++)
                {
                    rowIndex = i;
                    // Each row's ConfigID is its position after the signals already present.
                    int configID = mInternal.BacObjects.Count;
                    // A row whose NV index cell reads "-" becomes a virtual signal.
                    bool isVirtual = Convert.ToString(dgv_excel.Rows[i].Cells[mInternal.columnsCount + mExternal.COL_NVINDEX].Value) == "-";
                    mInternal.BacObjects.Add(mInternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], 0, configID, isVirtual, false));
                    mExternal._lonObjects.Add(mExternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], mInternal.columnsCount, configID));
                }
                mInternal.ObjectsCount = mInternal.BacObjects.Count;
                mExternal.objectsCount = mExternal._lonObjects.Count;
                UpdateSignals("", new EventArgs());
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_unableUpdateIndex + rowIndex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The saved lists and counters are restored; the grid is not refreshed on failure.
                mInternal.BacObjects = bacObjects;
                mExternal._lonObjects = lonObjects;
                mInternal.ObjectsCount = bacObjects.Count;
                mExternal.objectsCount = lonObjects.Count;
            }
        }

        public override RowValidation CheckExcelRowIntegrity(DataGridViewRow row, out string errorMessage)
        {
            // The row is split at the internal column count, as in the grid.
            int internalCount = mInternal.GetInternalCols().Count;
            RowValidation result = mInternal.CheckThisExcelRow(CopyCells(row, 0, internalCount), out errorMessage, out int errorColumn);
            if (result == RowValidation.ERROR)
            {
                return result;
            }
            RowValidation externalResult = mExternal.CheckThisExcelRow(CopyCells(row, internalCount, mExternal.GetExternalCols().Count), out string externalMessage);
            // An internal ERROR has already returned; otherwise the larger of the two
            // RowValidation values wins, with its message.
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
            frmExternalLon form = (frmExternalLon)GetExternalForm();
            form.UpdateInfo += UpdateInfoExternal;
            form.AddDevice += AddDevice;
            form.AddXIFFile += AddXIFFile;
            form.ModifyDevice += ModifyDevice;
            form.RemoveDevice += RemoveDevice;
            form.CloneDevice += CloneDevice;
            // Forwarded with an empty string as sender.
            form.StopUpdate += (s, e) => StopUpdateSignalsGridView?.Invoke("", e);
            form.TopLevel = false;
            form.AutoScroll = true;
            form.Dock = DockStyle.Fill;
            return form;
        }

        public override void LoadExternalConfigOptions(Control _form)
        {
            // The LON form receives the internal protocol rather than a comm object.
            mExternal.LoadFormOptions((frmExternalLon)_form, _internalProtocol);
        }

        private void UpdateInfoExternal(object sender, EventArgs e)
        {
            bool changed = false;
            // Only the save flag is reported; the grid is not refreshed from here.
            mExternal.UpdateInfoExternal(sender, e, ref changed);
            if (changed)
            {
                UpdateNeedSaveProtocol(sender, e);
            }
        }

        #endregion

        #region Devices

        /// <summary>
        /// Appends the virtual communication error signal of device.
        /// </summary>
        private void CreateDeviceErrorSignal(LonDevice device)
        {
            // Appended at the end with ConfigID equal to its position, and its LON half bound to
            // device.index.
            int index = mInternal.BacObjects.Count;
            mInternal.CreateBacNetObject("Comm Error " + device.name, BacnetType.BI, true, -1, 255, -1, -1, index, index, true, true);
            mInternal.ObjectsCount++;
            mExternal.CreateLONObject(index, index, device.index, "", -1, -1, LonReadWrite.READ, true, true);
            mExternal.objectsCount++;
        }

        /// <summary>
        /// Appends a copy of signal sourceIndex of source, bound to device.
        /// </summary>
        internal void CopySignal(ProjectBacnetLon source, int sourceIndex, LonDevice device)
        {
            // The copy gets the next free instance of its type in this project, with a matching
            // ObjectID and prefix, so it does not clash with existing objects.
            int index = mInternal.BacObjects.Count;
            BACNetSrvObject bacObject = new BACNetSrvObject(source.mInternal.BacObjects[sourceIndex]);
            bacObject.ConfigID = (short)index;
            bacObject.ExternalID = (short)index;
            bacObject.BacInstance = JalvirixBACnet.GetNextBACInstance(-1, bacObject.TypeIndex, mInternal.BacObjects);
            bacObject.ObjectID = JalvirixBACnet.GetObjectID(bacObject.TypeIndex, bacObject.BacInstance);
            bacObject.Prefix = JalvirixBACnet.GetStringFromBacType(bacObject.TypeIndex) + "_" + bacObject.BacInstance.ToString() + "_";
            mInternal.BacObjects.Add(bacObject);
            mInternal.ObjectsCount++;
            LonObject lonObject = new LonObject(source.mExternal._lonObjects[sourceIndex]);
            lonObject.configID = (short)index;
            lonObject.externalID = (short)index;
            lonObject.deviceIndex = device.index;
            mExternal._lonObjects.Add(lonObject);
            mExternal.objectsCount++;
        }

        /// <summary>
        /// Adds device and its error signal; a network variable nvo (read) becomes an input
        /// object and an nvi (written) an output object, binary for SNVT_switch.
        /// </summary>
        internal void AddDeviceWithVariables(LonDevice device, List<LonObject> variables)
        {
            // The device comes first, then its error signal, then one signal per variable, all
            // appended at the end.
            mExternal._lonDevices.Add(device);
            CreateDeviceErrorSignal(device);
            foreach (LonObject variable in variables)
            {
                int index = mInternal.BacObjects.Count;
                bool binary = variable.snvtNumber == JalvirixLon.SNVT_SWITCH;
                // Example: a read SNVT_switch becomes BI, and a written variable of another type
                // becomes AO.
                BacnetType type = variable.rwMode == LonReadWrite.READ ? (binary ? BacnetType.BI : BacnetType.AI) : (binary ? BacnetType.BO : BacnetType.AO);
                mInternal.CreateBacNetObject(variable.nvName, type, true, binary ? -1 : 95, 255, -1, -1, index, index, false, false);
                mInternal.ObjectsCount++;
                mExternal.CreateLONObject(index, index, device.index, variable.nvName, variable.nvIndex, variable.snvtNumber, variable.rwMode);
                mExternal.objectsCount++;
            }
        }

        /// <summary>
        /// Args[0] tells whether this is the last device of a batch, when the grid is refreshed.
        /// </summary>
        private void AddDevice(object sender, MyEventArgs e)
        {
            // A new LonDevice is built from the sender and stored.
            LonDevice device = new LonDevice((LonDevice)sender);
            mExternal._lonDevices.Add(device);
            CreateDeviceErrorSignal(device);
            RefreshAfterDeviceChange(e);
        }

        /// <summary>
        /// The sender is the template the user accepted and Args[0] its device with its place in
        /// the list. The template's signals are added to it: the enabled ones, or all with
        /// ImportDisabled, the disabled ones inactive.
        /// </summary>
        private void AddXIFFile(object sender, MyEventArgs e)
        {
            XifTemplate template = (XifTemplate)sender;
            LonDevice device = new LonDevice((LonDevice)e.Args[0]);
            ProjectBacnetLon templateProject = template.Project;
            mExternal._lonDevices.Add(device);
            CreateDeviceErrorSignal(device);
            // GetImportedObjects gives positions in the template project's lists, which CopySignal
            // reads from the template project.
            foreach (int i in template.GetImportedObjects())
            {
                CopySignal(templateProject, i, device);
            }
            // Save and refresh are always raised here.
            UpdateNeedSaveProtocol("", e);
            UpdateSignals("", e);
        }

        private void ModifyDevice(object sender, MyEventArgs e)
        {
            LonDevice device = new LonDevice((LonDevice)sender);
            // device.index decides which entry is replaced.
            mExternal._lonDevices[device.index] = device;
            RefreshAfterDeviceChange(e);
        }

        /// <summary>
        /// Deletes the device's signals, from the last one backwards so that the positions still
        /// to delete stay valid, then the device; the signals of the devices after it follow
        /// their device to its new index.
        /// </summary>
        private void RemoveDevice(object sender, MyEventArgs e)
        {
            LonDevice device = (LonDevice)sender;
            // Example: signals at 2 and 5 are deleted as 5, then 2; deleting 2 first would shift
            // the other one to 4.
            for (int i = mExternal._lonObjects.Count - 1; i >= 0; i--)
            {
                if (mExternal._lonObjects[i].deviceIndex == device.index)
                {
                    DeleteObject(i);
                }
            }
            // The device's error signal carries its index too, so it went in the loop above; the
            // remaining devices' indices are shifted here.
            foreach (LonObject lonObject in mExternal._lonObjects.Where(x => x.deviceIndex > device.index))
            {
                lonObject.deviceIndex--;
            }
            mExternal.DeleteDevice(device);
            RefreshAfterDeviceChange(e);
        }

        /// <summary>
        /// The sender is the new device and Args[1] the device copied: the new one gets a copy of
        /// each of its real signals.
        /// </summary>
        private void CloneDevice(object sender, MyEventArgs e)
        {
            LonDevice device = new LonDevice((LonDevice)sender);
            LonDevice source = (LonDevice)e.Args[1];
            mExternal._lonDevices.Add(device);
            CreateDeviceErrorSignal(device);
            // count is taken before the loop, so the copies that CopySignal appends are not
            // visited.
            int count = mExternal._lonObjects.Count;
            for (int i = 0; i < count; i++)
            {
                // The source's error signal is skipped because CreateDeviceErrorSignal already
                // gave the clone its own.
                if (!mExternal._lonObjects[i].isVirtual && mExternal._lonObjects[i].deviceIndex == source.index)
                {
                    CopySignal(this, i, device);
                }
            }
            RefreshAfterDeviceChange(e);
        }

        #endregion

        #region Signals viewer

        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam)
        {
            try
            {
                // Trailing CR and LF are removed; lines starting with "0" belong to the BACnet
                // side and all others to LON.
                line = line.TrimEnd('\r', '\n');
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
                // On any parse error, id and value are set to -1.
                id = -1;
                value = -1;
            }
        }

        /// <summary>
        /// Column 2 is the BACnet value; any other column writes the LON side.
        /// </summary>
        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int objConfigId, string priority = "16")
        {
            try
            {
                // Any failure is logged and gives an empty string.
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
                // The BACnet request comes first and the LON one second; on failure both are
                // empty.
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
