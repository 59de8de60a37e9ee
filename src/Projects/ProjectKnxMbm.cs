/*
 * Pairs each KNX communication object with a Modbus register at the same index of two parallel
 * lists, one per side, and every edit, import, device change and deletion adds, removes or
 * renumbers both lists together. The signals grid shows a pair as one row: internal columns first,
 * then external, then optional conversion columns. The device forms reach this class through
 * events, and each added device also gets a virtual error signal. Before a build, PreXBLActions
 * copies the enabled pairs, sorts their registers for polling and links the two sides by position,
 * then CreateConversionsTable numbers their conversions.
 */
using MetroFramework;
using QuameTix.Common;
using QuameTix.JalvirixUtils;
using QuameTix.Protocols;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.KNX.Internal;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.MB.External;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Projects
{
    /// <summary>
    /// KNX to Modbus master gateway: the communication object _knxObjects[i] is read from or
    /// written to the register _mbmObjects[i] of a Modbus slave device. Each device has a virtual
    /// communication error object.
    /// </summary>
    public class ProjectKnxMbm : Project
    {
        /// <summary>
        /// Holds the KNX objects; _knxObjects[i] is always used together with
        /// mExternal._mbmObjects[i], so both lists must keep the same length and order.
        /// </summary>
        public InternalKnx mInternal;
        /// <summary>
        /// Holds the Modbus devices, TCP nodes and registers; a register's nodeIndex and
        /// deviceIndex select its device through GetDevice.
        /// </summary>
        public ExternalMbm mExternal;

        /// <summary>
        /// These events are raised toward the hosting UI whenever the grid must be rebuilt, one
        /// cell refreshed or the project marked as changed.
        /// </summary>
        public override event EventHandler UpdateSignalsGridView;
        public override event EventHandler UpdateThisSignalGridView;
        public override event EventHandler UpdateNeedSave;
        public override event EventHandler AutoEnumColMainHandler;
        public override event EventHandler AutoEnumKNXColMainHandler;

        public override CompId CompatibilityID { get { return CompId.IBOX_KNX_MBM; } }

        public ProjectKnxMbm(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, initializeForm)
        {
            // The KNX side's own grid events are forwarded through this project, so the UI only
            // listens to the project's events.
            mInternal = new InternalKnx(initializeForm, DPTSpecificSelection.COMMON);
            mInternal.UpdateSignalsGridViewInternal += UpdateSignals;
            mInternal.UpdateObjectInDataGridView += UpdateThisSignal;
            mInternal.AutoEnumKNXGroupAddress += (s, e) => AutoEnumKNXColMainHandler?.Invoke(s, e);
            mExternal = new ExternalMbm(initializeForm);
            OemCodes.Add(0);
        }

        #region Project file

        public override void ParseInternalProtocol(XmlNode node)
        {
            mInternal.ParseProtocolXML(node);
        }

        public override void ParseExternalProtocol(XmlNode node)
        {
            mExternal.ParseProtocolXML(node);
        }

        public override XmlElement GetInternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mInternal.GetXMLProtocol(node, xDoc);
        }

        public override XmlElement GetExternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mExternal.GetXMLProtocol(node, xDoc);
        }

        #endregion

        #region XBL

        /// <summary>
        /// Builds the tables sent to the gateway. The Modbus objects are sorted as the poll records
        /// need them; each KNX object's external id is then the position of its register and each
        /// register's external id the position of its KNX object. A device's error object is not
        /// a Modbus object: the device carries the object's position.
        /// </summary>
        public override bool PreXBLActions(out string messageError)
        {
            messageError = "";
            try
            {
                // Fresh lists on every call, so objects from a previous build never stay in the
                // tables.
                mInternal._enabledKnxObjects = new List<KnxComObject>();
                mExternal._enabledMbmObjects = new List<MbmObject>();
                // Every RTU device and every device inside a TCP node starts at -1; the value
                // stays -1 for a device whose error object is disabled or whose device is
                // disabled.
                foreach (MbmDevice device in mExternal._rtuDevices.Concat(mExternal._tcpNodes.SelectMany(x => x.ContainedDevices)))
                {
                    device.ErrExternalID = -1;
                }

                for (int i = 0; i < mInternal._knxObjects.Count; i++)
                {
                    // Reads the register at the same index, which relies on both lists having the
                    // same length.
                    MbmObject mbmObject = mExternal._mbmObjects[i];
                    // A pair enters the tables only when the KNX object is enabled and its
                    // register's device is enabled.
                    if (!mInternal._knxObjects[i].Enabled || !mExternal.IsEnabledDevice(mbmObject))
                    {
                        continue;
                    }
                    // The tables hold copies, so the ids and conversion numbers set below never
                    // change the objects being edited.
                    KnxComObject knxObject = new KnxComObject(mInternal._knxObjects[i]);
                    // Stays -1 for an error object, since it has no register; for a register it is
                    // overwritten after sorting.
                    knxObject.ExternalID = -1;
                    if (mbmObject.isVirtual)
                    {
                        // The device keeps the position of its error object in the enabled KNX
                        // list instead of a register.
                        mExternal.GetDevice(mbmObject.nodeIndex, mbmObject.deviceIndex).ErrExternalID = mInternal._enabledKnxObjects.Count;
                    }
                    else
                    {
                        // For now the register points to the position its KNX object is about to
                        // take in the enabled KNX list.
                        mExternal._enabledMbmObjects.Add(new MbmObject(mbmObject) { externalID = (short)mInternal._enabledKnxObjects.Count });
                    }
                    mInternal._enabledKnxObjects.Add(knxObject);
                }

                // Sorting changes the register order, so the KNX side's links can only be set
                // after it. Example: enabled pairs A (register), E (error object) and B (register)
                // give KNX list [A, E, B] and registers [A with 0, B with 2]; if sorting puts B
                // first, B's ExternalID becomes 0 and A's becomes 1, E stays -1 and the device's
                // ErrExternalID is 1.
                mExternal._enabledMbmObjects = mExternal.SortForPolling(mExternal._enabledMbmObjects);
                for (int i = 0; i < mExternal._enabledMbmObjects.Count; i++)
                {
                    mInternal._enabledKnxObjects[mExternal._enabledMbmObjects[i].externalID].ExternalID = i;
                }
                // Must run after the enabled lists are final, because it numbers the conversions
                // of exactly those objects.
                CreateConversionsTable();
            }
            catch (Exception ex)
            {
                // Any failure is logged, and the caller gets a generic resource message together
                // with false.
                JalvirixLog.WriteError(ex);
                messageError = Properties.Resources.error_preXBLActions;
                return false;
            }
            return true;
        }

        private void CreateConversionsTable()
        {
            // Both tables are rebuilt from scratch; activeMappings takes the same list object as
            // mRemappings.
            activeConversions = new List<Conversion>();
            activeMappings = mRemappings;
            foreach (KnxComObject knxObject in mInternal._enabledKnxObjects)
            {
                // 255 is the conversion id of an object with no filters and no operations;
                // otherwise CreateConversionList adds to activeConversions and returns the index
                // to store.
                int conversionIdx = 255;
                if (knxObject.FilterIDs.Count > 0 || knxObject.OperationIDs.Count > 0)
                {
                    conversionIdx = JalvirixConversion.CreateConversionList(knxObject.FilterIDs, knxObject.OperationIDs, mFilters, mOperations, activeConversions);
                }
                knxObject.ConversionID = (short)conversionIdx;
            }
            // KNX objects are numbered first and registers after them, all into the one
            // activeConversions list.
            foreach (MbmObject mbmObject in mExternal._enabledMbmObjects)
            {
                int conversionIdx = 255;
                if (mbmObject.filterIDs.Count > 0 || mbmObject.operationIDs.Count > 0)
                {
                    conversionIdx = JalvirixConversion.CreateConversionList(mbmObject.filterIDs, mbmObject.operationIDs, mFilters, mOperations, activeConversions);
                }
                mbmObject.conversionID = (short)conversionIdx;
            }
        }

        #endregion

        #region License

        /// <summary>
        /// Licence levels give the number of Modbus devices, at 25 objects a device; any other
        /// level means no limit (-1).
        /// </summary>
        public override void UpdateProjectLicense(string appLicense)
        {
            // The application licence must hold an integer; it is then treated as a device count,
            // as in SetLimits.
            SetLimits(Convert.ToInt32(appLicense));
        }

        public override void SetManualLicense(int selectedIndex, string deviceLicense)
        {
            // The selected index is tried as a level first; when it is not one, the limits have
            // already been cleared to -1, and a device licence, if there is one, gets the last
            // word.
            if (!SetLimits(selectedIndex) && deviceLicense != null)
            {
                UpdateProjectLicense(deviceLicense);
            }
        }

        private bool SetLimits(int devices)
        {
            // Example: level 20 allows 20 devices and 20 × 25 = 500 objects on each side. The
            // return value tells whether the level was known.
            switch (devices)
            {
                case 10:
                case 20:
                case 50:
                case 60:
                case 120:
                    mExternal.maxDevices = devices;
                    mInternal.maxObjects = devices * 25;
                    mExternal.maxObjects = devices * 25;
                    return true;
                default:
                    mExternal.maxDevices = -1;
                    mInternal.maxObjects = -1;
                    mExternal.maxObjects = -1;
                    return false;
            }
        }

        internal static string GetLicenseComment(string license)
        {
            // The same licence texts are used as for the BACnet to Modbus master project.
            return ProjectBacnetMbm.GetLicenseComment(license);
        }

        public override int GetActiveSignals()
        {
            // Counts enabled KNX objects whether or not their device is enabled, unlike the
            // licence check in CheckProject.
            return mInternal._knxObjects.Count(x => x.Enabled);
        }

        public override int GetMaxSignals()
        {
            return mInternal.maxObjects;
        }

        #endregion

        #region Check

        public override bool CheckProject(ref int firstError, bool isDHCP, out ErrorCheckProject error, out string errorMessage)
        {
            errorMessage = "";
            // The checks run in this order, and the first one that fails decides the error kind:
            // no enabled object, invalid Modbus settings, licence limit, then each signal.
            if (!mInternal.CheckMinimumObjectEnabled())
            {
                error = ErrorCheckProject.NO_SIGNALS;
                return false;
            }
            if (!mExternal.CheckMBMParams(out errorMessage))
            {
                error = ErrorCheckProject.GENERAL;
                return false;
            }
            // Only pairs that would reach the gateway count toward the licence: enabled KNX object
            // and enabled device.
            int enabledObjects = mInternal._knxObjects.Where((x, i) => x.Enabled && mExternal.IsEnabledDevice(mExternal._mbmObjects[i])).Count();
            // -1 is the no-limit value set by SetLimits.
            if (mInternal.maxObjects != -1 && enabledObjects > mInternal.maxObjects)
            {
                error = ErrorCheckProject.LICENSE;
                errorMessage = Properties.Resources.error_maxObjects + mInternal.maxObjects.ToString();
                return false;
            }
            for (int i = 0; i < mInternal._knxObjects.Count; i++)
            {
                if (!mInternal._knxObjects[i].Enabled)
                {
                    continue;
                }
                // "0" means the KNX object passed; a KNX error can set firstError through the ref
                // argument.
                errorMessage = mInternal.CheckProjectObjects(mInternal._knxObjects[i], ref firstError);
                // An object that passes on the KNX side still fails when no device matches its
                // register's node and device index; firstError then takes the object's index.
                if (errorMessage == "0" && mExternal.GetDevice(mExternal._mbmObjects[i].nodeIndex, mExternal._mbmObjects[i].deviceIndex) == null)
                {
                    firstError = i;
                    errorMessage = "Signal without Modbus device";
                }
                if (errorMessage != "0")
                {
                    error = ErrorCheckProject.SIGNAL;
                    return false;
                }
            }
            // Clears the last "0" left by the per-signal loop so a passing check returns an empty
            // message.
            errorMessage = "";
            error = ErrorCheckProject.NO_ERROR;
            return true;
        }

        public override void UpdateConversionIndexes()
        {
            foreach (KnxComObject knxObject in mInternal._knxObjects)
            {
                // Removes any reference whose index is past the end of the current lists; for
                // example, with 3 filters, index 3 and above are dropped. References that are
                // still in range are kept as they are.
                knxObject.FilterIDs.RemoveAll(x => x.ConversionIndex > mFilters.Count - 1);
                knxObject.OperationIDs.RemoveAll(x => x.ConversionIndex > mOperations.Count - 1);
            }
            foreach (MbmObject mbmObject in mExternal._mbmObjects)
            {
                mbmObject.filterIDs.RemoveAll(x => x.ConversionIndex > mFilters.Count - 1);
                mbmObject.operationIDs.RemoveAll(x => x.ConversionIndex > mOperations.Count - 1);
            }
        }

        #endregion

        #region Signals grid

        private void UpdateSignals(object sender, EventArgs e)
        {
            // The UI rebuilds the whole grid; the sender is always an empty string here.
            UpdateSignalsGridView?.Invoke("", e);
        }

        private void UpdateThisSignal(object sender, EventArgs e)
        {
            // The KNX side sends a CellModificationModel as sender, which is passed on with its
            // type cast.
            UpdateThisSignalGridView?.Invoke((CellModificationModel)sender, e);
        }

        public override bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {
            List<DataGridViewRow> newRows = new List<DataGridViewRow>();
            try
            {
                // Builds one row for each object up to the KNX side's objectsCount; each side then
                // fills in its own columns of the row.
                for (int i = 0; i < mInternal.objectsCount; i++)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    mInternal.PopulateRow(ref row, i);
                    mExternal.PopulateRow(ref row, i);
                    if (ConversionsEnabled())
                    {
                        // The two conversion columns are added only when conversions are enabled,
                        // after all protocol columns.
                        PopulateExtraParameters(ref row, i);
                    }
                    // Makes the device column of virtual rows read-only.
                    CheckThisRowSpecific(row, -1);
                    // Text is greyed for every row whose device is disabled, while the row can
                    // still be seen and edited.
                    Color foreColor = mExternal.IsEnabledDevice(mExternal._mbmObjects[i]) ? JalvirixColors.FORE_CELL_ENABLED : JalvirixColors.FORE_CELL_DISABLED;
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        // Virtual rows get their own background; other rows get the default
                        // background only when their second cell converts to true.
                        if (mInternal._knxObjects[i].IsVirtual)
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
                    // Applied after the row is in the list, once its cells and colours are final.
                    ApplyRowVisualization(row, i);
                }
            }
            catch (Exception ex)
            {
                // On any failure no rows at all are returned, only the message with the exception
                // text.
                errorMessage = Properties.Resources.message_errorDataGrid + ex.Message;
                rows = null;
                return false;
            }
            rows = newRows;
            errorMessage = "";
            return true;
        }

        private void PopulateExtraParameters(ref DataGridViewRow row, int i)
        {
            // The text cell shows the conversion summary; the button next to it opens the
            // conversion dialog.
            DataGridViewTextBoxCell textCell = new DataGridViewTextBoxCell() { Value = "" };
            DataGridViewTextButtonCell buttonCell = new DataGridViewTextButtonCell();
            buttonCell.ButtonClickHandler = (object o, TextButton.TextButtonEventArgs e) =>
            {
                // The grid is found from the clicked control, and the row from the current
                // selection, so the index is read when the button is clicked and not taken from
                // the i used to build the row.
                DataGridView grid = (DataGridView)((Control)o).Parent.Parent;
                DataGridViewCell selectedCell = grid.SelectedCells[0];
                // Cell 0 holds the row number counted from 1, so 1 is subtracted to get the list
                // index.
                int index = Convert.ToInt32(selectedCell.OwningRow.Cells[0].Value) - 1;
                // The summary cell is always the column just left of the button.
                DataGridViewCell conversionsCell = grid.Rows[selectedCell.RowIndex].Cells[selectedCell.ColumnIndex - 1];
                ConversionObject internalObject = JalvirixConversion.GetConversionObject(mInternal._knxObjects[index]);
                ConversionObject externalObject = JalvirixConversion.GetConversionObject(mExternal._mbmObjects[index]);
                using (frmSelectConversion frm = new frmSelectConversion(mFilters, mOperations, internalObject, externalObject, Internal_Protocol.KNX, External_Protocol.MBM))
                {
                    frm.ShowDialog();
                    if (frm.saveResults)
                    {
                        // Both objects are replaced only when the dialog saves; cancelling leaves
                        // them, the summary and the button text unchanged.
                        mInternal._knxObjects[index] = JalvirixConversion.ReplaceConversions(mInternal._knxObjects[index], frm.InternalObject);
                        mExternal._mbmObjects[index] = JalvirixConversion.ReplaceConversions(mExternal._mbmObjects[index], frm.ExternalObject);
                        conversionsCell.Value = JalvirixConversion.CreateStringFromConversions(frm.InternalObject.filterIDs, frm.InternalObject.operationIDs,
                                                                                              frm.ExternalObject.filterIDs, frm.ExternalObject.operationIDs, -1);
                        e.Text = HasConversions(index) ? "Enabled" : "-";
                        UpdateNeedSave?.Invoke("", e);
                    }
                }
                // The click counts as handled even when the dialog was cancelled.
                e.Handled = true;
            };
            if (HasConversions(i))
            {
                textCell.Value = JalvirixConversion.CreateStringFromConversions(mInternal._knxObjects[i].FilterIDs, mInternal._knxObjects[i].OperationIDs,
                                                                               mExternal._mbmObjects[i].filterIDs, mExternal._mbmObjects[i].operationIDs, -1);
                buttonCell.Value = "Enabled";
            }
            else
            {
                buttonCell.Value = "-";
            }
            row.Cells.Add(textCell);
            row.Cells.Add(buttonCell);
            // Error signals cannot have conversions edited, but their button still shows their
            // state.
            buttonCell.ReadOnly = mInternal._knxObjects[i].IsVirtual;
        }

        private bool HasConversions(int i)
        {
            // True when either side has at least one filter or operation.
            return mInternal._knxObjects[i].FilterIDs.Count != 0 || mInternal._knxObjects[i].OperationIDs.Count != 0
                   || mExternal._mbmObjects[i].filterIDs.Count != 0 || mExternal._mbmObjects[i].operationIDs.Count != 0;
        }

        public override DataGridViewRow CheckThisRowSpecific(DataGridViewRow dataGridViewRow, int indexChanged, int rowIndex = -1)
        {
            // Cell 0 holds the row number counted from 1; indexChanged and rowIndex play no part
            // here.
            int index = Convert.ToInt32(dataGridViewRow.Cells[0].Value) - 1;
            if (mInternal._knxObjects[index].IsVirtual)
            {
                // The device column is found by offsetting the external side's COL_DEVICE by the
                // number of KNX columns, so an error signal's device cannot be changed in the
                // grid.
                dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_DEVICE].ReadOnly = true;
            }
            return dataGridViewRow;
        }

        public override void UpdateObjectsFromRowInfo(DataGridViewRow oldDataRow, int rowIndex)
        {
            int index = Convert.ToInt32(oldDataRow.Cells[0].Value) - 1;
            // The row is split by column counts: the first internalCount cells go to the KNX
            // object, the next external-count cells to the register, and conversion cells are
            // ignored.
            int internalCount = mInternal.GetInternalCols().Count;
            mInternal.SaveThisRow(ProjectBacnetMbm.CopyCells(oldDataRow, 0, internalCount), index);
            mExternal.SaveThisRow(ProjectBacnetMbm.CopyCells(oldDataRow, internalCount, mExternal.GetExternalCols().Count), index);
        }

        /// <summary>
        /// A new signal reads holding register 0 of the first device; appended when indexRow is -1,
        /// otherwise inserted after indexRow (and the grid is filled again by the caller).
        /// </summary>
        public override DataGridViewRow CreateNewRow(int indexRow = -1)
        {
            DataGridViewRow row = new DataGridViewRow();
            // An insert into an empty list is handled as an append. The insert path returns an
            // empty row, and only the lists change.
            if (indexRow == -1 || mInternal._knxObjects.Count == 0)
            {
                // Appending uses the current count as config id, so ids stay equal to positions.
                int index = mInternal._knxObjects.Count;
                CreateSignal(index, "", false, false);
                mInternal.PopulateRow(ref row, index);
                mExternal.PopulateRow(ref row, index);
                if (ConversionsEnabled())
                {
                    PopulateExtraParameters(ref row, index);
                }
            }
            else
            {
                CreateRows(1, indexRow);
            }
            return row;
        }

        public override void CreateRows(int count, int indexRow = -1)
        {
            // Without a position nothing is created.
            if (indexRow == -1)
            {
                return;
            }
            // Both sides get the same IncrementIdxConfig call before the new signals take config
            // ids indexRow + 1 to indexRow + count. The new signals are appended, and sorting both
            // lists by config id then puts them in place; for example, indexRow 4 and count 2 give
            // ids 5 and 6.
            mInternal.IncrementIdxConfig(indexRow, count);
            mExternal.IncrementIdxConfig(indexRow, count);
            for (int configID = indexRow + 1; configID < indexRow + 1 + count; configID++)
            {
                CreateSignal(configID, "", false, false);
            }
            mInternal._knxObjects = mInternal._knxObjects.OrderBy(x => x.ConfigID).ToList();
            mExternal._mbmObjects = mExternal._mbmObjects.OrderBy(x => x.configID).ToList();
        }

        /// <summary>
        /// Appends a KNX object (flags C, W, T, U for a value, C, R, T for an error) and its
        /// register, both with configID.
        /// </summary>
        private void CreateSignal(int configID, string name, bool isError, bool active, int nodeIndex = 0, int deviceIndex = 0)
        {
            // Both sides get the same config id, used as the object's id too. A value signal is
            // DPT 9.001 and inactive; an error signal is DPT 1.005 and takes the active argument.
            mInternal.CreateKNXObject(configID, configID, isError ? "1.005" : "9.001", name, !isError, true, false, !isError, isError, active,
                                      3, 0, "", "", isError, isError, false, "");
            // The counts follow the lists after each append, because grid building loops over
            // objectsCount.
            mInternal.objectsCount = mInternal._knxObjects.Count;
            // The new register is holding register 0, 16 bits, unsigned, on the given node and
            // device; an error signal's register is read-only, a value signal's is read-write.
            mExternal.CreateMBMObject(configID, configID, nodeIndex, deviceIndex, FunctionCodes.READ_HOLDING_REGISTER, 0, 16, DataFormat.UNSIGNED, -1,
                                      isError ? MbsReadWrite.READ : MbsReadWrite.READWRITE, isError, isError);
            mExternal.objectsCount = mExternal._mbmObjects.Count;
        }

        public override void DeleteObject(int index)
        {
            // Both sides lose the same index, so the pairing holds.
            mInternal._knxObjects.RemoveAt(index);
            mExternal._mbmObjects.RemoveAt(index);
            mInternal.objectsCount = mInternal._knxObjects.Count;
            mExternal.objectsCount = mExternal._mbmObjects.Count;
            // Renumbers both sides so config and external ids equal positions again; for example,
            // deleting index 1 of 3 turns the old index 2 into 1. PreXBLActions recomputes the
            // external ids at build time anyway.
            for (int i = 0; i < mInternal._knxObjects.Count; i++)
            {
                mInternal._knxObjects[i].ConfigID = (short)i;
                mInternal._knxObjects[i].ExternalID = i;
                mExternal._mbmObjects[i].configID = (short)i;
                mExternal._mbmObjects[i].externalID = (short)i;
            }
        }

        public override bool IsRemovableRow(int index)
        {
            // Error signals cannot be deleted one by one; they go only when their device or TCP
            // node is removed.
            return !mInternal._knxObjects[index].IsVirtual;
        }

        public override bool IsVirtualRow(int index)
        {
            return mInternal._knxObjects[index].IsVirtual;
        }

        public override Color GetRowForeColor(int objectIndex)
        {
            // Enabled rows get plain black here, while PopulateSignalsGridView uses
            // FORE_CELL_ENABLED.
            return mExternal.IsEnabledDevice(mExternal._mbmObjects[objectIndex]) ? Color.Black : JalvirixColors.FORE_CELL_DISABLED;
        }

        public override List<int> GetListVisibleCols()
        {
            List<int> visibleCols = new List<int>();
            mInternal.GetVisibleColumns(visibleCols, 0);
            // External column numbers are offset by the number of KNX columns, which matches the
            // row layout.
            mExternal.GetVisibleColumns(visibleCols, mInternal.columnsCount);
            return visibleCols;
        }

        public override Signals_Tab_Utils GetSpecificSignalsHandlers(Signals_Tab_Utils control)
        {
            // The BACnet naming and instance controls have no meaning for this pair of protocols
            // and are hidden.
            control.cb_autoBacName.Visible = false;
            control.b_autoEnumBacInstance.Visible = false;
            control.AutoEnumKNX += AutoEnumKNX;
            control.AutoEnumRegister += AutoEnumRegister;
            return control;
        }

        private void AutoEnumKNX(object sender, MyEventArgs e)
        {
            KnxAutoEnumStruct autoEnum = (KnxAutoEnumStruct)sender;
            // The sender carries the parameters, and e.Args[0] carries the selected cells; a
            // change is reported only when the KNX side says addresses changed.
            if (mInternal.AutoEnumGroupAddresses(autoEnum.StartAddress, autoEnum.Increment, autoEnum.Level, (DataGridViewSelectedCellCollection)e.Args[0], mInternal.columnsCount))
            {
                UpdateNeedSave?.Invoke(sender, e);
            }
        }

        private void AutoEnumRegister(object sender, MyEventArgs e)
        {
            AutoEnumStruct autoEnum = (AutoEnumStruct)sender;
            // Registers are numbered from StartIndex by Increment over the selected cells, with
            // external columns offset by the KNX column count.
            if (mExternal.AutoEnumRegisters(autoEnum.StartIndex, autoEnum.Increment, (DataGridViewSelectedCellCollection)e.Args[0], mInternal.columnsCount))
            {
                UpdateNeedSave?.Invoke(sender, e);
            }
        }

        public override string GetButtonValue(object value, int columnIndex)
        {
            if (columnIndex < mInternal.columnsCount)
            {
                // Only KNX columns have flag buttons; the next flag value is given for the clicked
                // one, and other columns get two spaces.
                return mInternal.GetNextFlagValue((string)value, columnIndex);
            }
            return "  ";
        }

        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            // The column index is mapped to the side that owns it; columns past both sides, the
            // conversion columns, always allow a change on several rows.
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
            return mExternal.IsEnabledDevice(mExternal._mbmObjects[objectID]);
        }

        public override bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            // Only the KNX side checks values in the signals viewer.
            return mInternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex);
        }

        public override bool ValidateCell(int colIndex, object formattedValue, out string errorMessage)
        {
            errorMessage = "";
            if (colIndex < mInternal.columnsCount)
            {
                // Same column mapping as in ColumnAllowMultiChange; columns past both sides are
                // never rejected.
                return mInternal.CheckAllowedValue(colIndex, formattedValue, out errorMessage, out RowValidation internalResult, null);
            }
            if (colIndex < mInternal.columnsCount + mExternal.columnsCount)
            {
                return mExternal.CheckAllowedValue(colIndex - mInternal.columnsCount, formattedValue, out errorMessage, out RowValidation externalResult);
            }
            return true;
        }

        #endregion

        #region Import

        /// <summary>
        /// Takes the signals of an imported table, after the existing ones with addSignals or in
        /// their place; a row that fails puts the signals back as they were.
        /// </summary>
        public override void PopulateProjectFromDataGridView(DataGridView dgv_excel, bool addSignals)
        {
            // Shallow copies of both lists: the same objects in new lists, kept to put back if a
            // row fails.
            List<KnxComObject> knxObjects = mInternal._knxObjects.ToList();
            List<MbmObject> mbmObjects = mExternal._mbmObjects.ToList();
            // Stays -1 if the failure happens before the first row is read.
            int rowIndex = -1;
            try
            {
                if (!addSignals)
                {
                    mInternal._knxObjects.Clear();
                    mExternal._mbmObjects.Clear();
                }
                for (int i = 0; i < dgv_excel.Rows.Count; i++)
                {
                    rowIndex = i;
                    // Config ids continue from the current count, so appended rows get ids equal
                    // to their positions.
                    int configID = mInternal._knxObjects.Count;
                    mInternal._knxObjects.Add(mInternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], 0, configID));
                    // The register's cells start right after the KNX columns.
                    mExternal._mbmObjects.Add(mExternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], mInternal.columnsCount, configID));
                }
                mInternal.objectsCount = mInternal._knxObjects.Count;
                mExternal.objectsCount = mExternal._mbmObjects.Count;
                // The grid is rebuilt only when every row was taken.
                UpdateSignalsGridView?.Invoke("", new EventArgs());
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_unableUpdateIndex + rowIndex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Puts back the earlier lists and counts, undoing any rows already added.
                mInternal._knxObjects = knxObjects;
                mExternal._mbmObjects = mbmObjects;
                mInternal.objectsCount = knxObjects.Count;
                mExternal.objectsCount = mbmObjects.Count;
            }
        }

        public override RowValidation CheckExcelRowIntegrity(DataGridViewRow row, out string errorMessage)
        {
            int internalCount = mInternal.GetInternalCols().Count;
            // A KNX error ends the check at once; the register side is not checked then.
            RowValidation result = mInternal.CheckThisExcelRow(ProjectBacnetMbm.CopyCells(row, 0, internalCount), out errorMessage);
            if (result == RowValidation.ERROR)
            {
                return result;
            }
            RowValidation externalResult = mExternal.CheckThisExcelRow(ProjectBacnetMbm.CopyCells(row, internalCount, mExternal.GetExternalCols().Count), out string externalMessage);
            // The greater RowValidation value wins, and its message goes with it.
            if (externalResult > result)
            {
                errorMessage = externalMessage;
                return externalResult;
            }
            return result;
        }

        #endregion

        #region Forms

        public override Form LoadInternalForm()
        {
            frmInternalKNX form = (frmInternalKNX)GetInternalForm();
            form.UpdateInfo += UpdateInfoInternal;
            // The form is embedded as a child that fills its container, not shown as a window.
            form.TopLevel = false;
            form.AutoScroll = true;
            form.Dock = DockStyle.Fill;
            return form;
        }

        private void UpdateInfoInternal(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            bool changed = false;
            // The control name decides which setting the edit belongs to; other names change
            // nothing.
            switch (control.Name)
            {
                case "tb_physicalAddress":
                    // The text is converted to the KNX side's integer address before comparing.
                    int physicalAddress = JalvirixKnx.ConvertStringToPhysicalKNXAddress(control.Text);
                    changed = mInternal.physicalAddress != physicalAddress;
                    mInternal.physicalAddress = physicalAddress;
                    break;
                case "cb_useExtAddresses":
                    bool useExtended = ((CheckBox)control).Checked;
                    changed = mInternal.useExtendedAddresses != useExtended;
                    mInternal.useExtendedAddresses = useExtended;
                    break;
            }
            // The project is marked changed only when a value really differs.
            if (changed)
            {
                UpdateNeedSave?.Invoke(sender, e);
            }
        }

        public override Form LoadExternalForm()
        {
            frmExternalMBM form = (frmExternalMBM)GetExternalForm();
            // Every device, node, template and poll record action on the form comes back to this
            // project so both lists stay paired.
            form.UpdateInfo += UpdateInfoExternal;
            form.ModifyMedia += ModifyMedia;
            form.AddDevice += AddDevice;
            form.ModifyDevice += ModifyDevice;
            form.RemoveDevice += RemoveDevice;
            form.CloneDevice += CloneDevice;
            form.AddTemplate += AddTemplate;
            form.CreateTemplate += CreateTemplate;
            form.AddTCPNode += AddTCPNode;
            form.ModifyTCPNode += ModifyTCPNode;
            form.DeleteTCPNode += DeleteTCPNode;
            form.ManagePollRecords += ManagePollRecords;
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

        public override void LoadExternalConfigOptions(Control _form)
        {
            // The internal protocol is passed so the form can show options that depend on it.
            mExternal.LoadFormOptions((frmExternalMBM)_form, _internalProtocol);
        }

        #endregion

        #region Devices

        internal void CreateDeviceErrorSignal(MbmDevice device)
        {
            // The error signal is appended as active, named after the device and bound to its node
            // and device index, so it shows up as a virtual row.
            CreateSignal(mInternal._knxObjects.Count, "Comm Error " + device.Name, true, true, device.NodeIndex, device.Index);
        }

        /// <summary>
        /// Appends a copy of signal sourceIndex of source bound to the given device.
        /// </summary>
        internal void CopySignal(ProjectKnxMbm source, int sourceIndex, MbmDevice device)
        {
            int index = mInternal._knxObjects.Count;
            // Copy constructors are used on both sides, so the new pair does not share objects
            // with the source; the source may be this project itself.
            KnxComObject knxObject = new KnxComObject(source.mInternal._knxObjects[sourceIndex]);
            // Both ids take the new position, as everywhere else in the list.
            knxObject.ConfigID = (short)index;
            knxObject.ExternalID = index;
            mInternal._knxObjects.Add(knxObject);
            mInternal.objectsCount = mInternal._knxObjects.Count;
            MbmObject mbmObject = new MbmObject(source.mExternal._mbmObjects[sourceIndex]);
            mbmObject.configID = (short)index;
            mbmObject.externalID = (short)index;
            // The copied register is rebound to the target device, whatever device it was on
            // before.
            mbmObject.nodeIndex = device.NodeIndex;
            mbmObject.deviceIndex = device.Index;
            mExternal._mbmObjects.Add(mbmObject);
            mExternal.objectsCount = mExternal._mbmObjects.Count;
        }

        internal ProjectKnxMbm CreateTemplateProject(MbmDevice device)
        {
            // A project built without forms, only to be saved as a template.
            ProjectKnxMbm template = new ProjectKnxMbm(_internalProtocol, _externalProtocol, false);
            // The template uses the same filter and operation lists, not copies.
            template.mFilters = mFilters;
            template.mOperations = mOperations;
            // The device copy is placed at node 0, index 0, port 0 among the RTU devices, and
            // every signal of the device, its error signal included, is rebound to it.
            MbmDevice templateDevice = new MbmDevice(device) { Index = 0, NodeIndex = 0, Port = 0 };
            template.mExternal._rtuDevices.Add(templateDevice);
            for (int i = 0; i < mExternal._mbmObjects.Count; i++)
            {
                if (mExternal._mbmObjects[i].nodeIndex == device.NodeIndex && mExternal._mbmObjects[i].deviceIndex == device.Index)
                {
                    template.CopySignal(this, i, templateDevice);
                }
            }
            return template;
        }

        public override void AddTemplate(object sender, EventArgs e)
        {
            ModbusTemplate template = (ModbusTemplate)sender;
            // The device in e.Args[0] is copied, and the template's project supplies the signals.
            MbmDevice newDevice = new MbmDevice((MbmDevice)((MyEventArgs)e).Args[0]);
            ProjectKnxMbm templateProject = (ProjectKnxMbm)template.Project;
            mExternal.AddDevice(newDevice);
            // The new device gets its own error signal here, which is why the template's virtual
            // signals are skipped below.
            CreateDeviceErrorSignal(newDevice);
            // The template's filters and operations are merged into this project's lists; each map
            // gives the new index for an old one.
            List<int> filterMap = ExternalMbm.MergeConversions(templateProject.mFilters, mFilters);
            List<int> operationMap = ExternalMbm.MergeConversions(templateProject.mOperations, mOperations);
            // Only enabled objects that GetImportedObjects returns are taken.
            foreach (int i in template.GetImportedObjects(i => templateProject.mInternal._knxObjects[i].Enabled))
            {
                if (!templateProject.mInternal._knxObjects[i].IsVirtual)
                {
                    // The conversion references are remapped in the template project's own objects
                    // before copying, so the copies point into this project's lists.
                    ExternalMbm.RemapConversionIDs(templateProject.mInternal._knxObjects[i].FilterIDs, filterMap);
                    ExternalMbm.RemapConversionIDs(templateProject.mInternal._knxObjects[i].OperationIDs, operationMap);
                    ExternalMbm.RemapConversionIDs(templateProject.mExternal._mbmObjects[i].filterIDs, filterMap);
                    ExternalMbm.RemapConversionIDs(templateProject.mExternal._mbmObjects[i].operationIDs, operationMap);
                    CopySignal(templateProject, i, newDevice);
                }
            }
            UpdateNeedSave?.Invoke("", e);
            UpdateSignalsGridView?.Invoke("", e);
        }

        private void UpdateInfoExternal(object sender, EventArgs e)
        {
            if (mExternal.UpdateInfoExternal((Control)sender))
            {
                UpdateNeedSave?.Invoke(sender, e);
            }
        }

        private void ModifyMedia(object sender, EventArgs e)
        {
            // The media type comes as the sender; the grid is rebuilt only when it changes.
            int mediaType = (int)sender;
            if (mediaType != mExternal.mediaType)
            {
                mExternal.mediaType = mediaType;
                UpdateNeedSave?.Invoke("", e);
                UpdateSignalsGridView?.Invoke("", e);
            }
        }

        private void AddDevice(object sender, MyEventArgs e)
        {
            // A copy of the form's device is stored, so later edits on the form do not change it.
            MbmDevice device = new MbmDevice((MbmDevice)sender);
            mExternal.AddDevice(device);
            CreateDeviceErrorSignal(device);
            RefreshAfterDeviceChange(e);
        }

        private void ModifyDevice(object sender, MyEventArgs e)
        {
            // Existing registers keep their node and device indexes; only the device record is
            // changed.
            mExternal.ModifyDevice((MbmDevice)sender);
            RefreshAfterDeviceChange(e);
        }

        private void RemoveDevice(object sender, MyEventArgs e)
        {
            MbmDevice device = (MbmDevice)sender;
            // Walks backwards because DeleteObject removes and renumbers, which leaves lower
            // indexes not yet visited where they were. Every signal of the device goes, the error
            // signal too, before the device itself is removed.
            for (int i = mExternal._mbmObjects.Count - 1; i >= 0; i--)
            {
                if (mExternal._mbmObjects[i].nodeIndex == device.NodeIndex && mExternal._mbmObjects[i].deviceIndex == device.Index)
                {
                    DeleteObject(i);
                }
            }
            mExternal.RemoveDevice(device);
            RefreshAfterDeviceChange(e);
        }

        private void CloneDevice(object sender, MyEventArgs e)
        {
            MbmDevice device = new MbmDevice((MbmDevice)sender);
            // The device to copy signals from comes in e.Args[1], and the new device as the
            // sender.
            MbmDevice source = (MbmDevice)e.Args[1];
            mExternal.AddDevice(device);
            CreateDeviceErrorSignal(device);
            // The count is taken before copying, so the appended copies are not copied again.
            int count = mExternal._mbmObjects.Count;
            for (int i = 0; i < count; i++)
            {
                MbmObject mbmObject = mExternal._mbmObjects[i];
                // Error signals are skipped because the clone already got its own from
                // CreateDeviceErrorSignal.
                if (!mbmObject.isVirtual && mbmObject.nodeIndex == source.NodeIndex && mbmObject.deviceIndex == source.Index)
                {
                    CopySignal(this, i, device);
                }
            }
            RefreshAfterDeviceChange(e);
        }

        private void RefreshAfterDeviceChange(MyEventArgs e)
        {
            // e.Args[0] tells whether the form wants the project marked changed and the grid
            // rebuilt.
            if ((bool)e.Args[0])
            {
                UpdateNeedSave?.Invoke("", e);
                UpdateSignalsGridView?.Invoke("", e);
            }
        }

        private void CreateTemplate(object sender, MyEventArgs e)
        {
            MbmDevice device = (MbmDevice)sender;
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                // The file name starts as the device name; the success message shows only when the
                // user confirms and the save returns true.
                dialog.Filter = "Modbus Device Template(*.knxmbm)|*.knxmbm";
                dialog.FileName = device.Name;
                if (dialog.ShowDialog() == DialogResult.OK && ModbusTemplate.Save(dialog.FileName, CreateTemplateProject(device), Internal_Protocol.KNX))
                {
                    MetroMessageBox.Show(Application.OpenForms[0], Protocols.MB.External.Resources.export_template_success, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private void AddTCPNode(object sender, EventArgs e)
        {
            // Adding a node creates no signals, so the grid is not rebuilt.
            mExternal.AddTCPNode((MbmTcpNode)sender);
            UpdateNeedSave?.Invoke("", e);
        }

        private void ModifyTCPNode(object sender, EventArgs e)
        {
            mExternal.ModifyTCPNodes((List<MbmTcpNode>)sender);
            UpdateNeedSave?.Invoke("", e);
            UpdateSignalsGridView?.Invoke("", e);
        }

        private void DeleteTCPNode(object sender, EventArgs e)
        {
            // The sender is the node's position in the node list, while registers store nodeIndex
            // counting from 1; for example, list position 0 removes registers with nodeIndex 1.
            // Node index 0 is used for RTU devices, as CreateTemplateProject shows.
            int nodeListIndex = (int)sender;
            // Walks backwards for the same reason as RemoveDevice, and removes the signals before
            // the node.
            for (int i = mExternal._mbmObjects.Count - 1; i >= 0; i--)
            {
                if (mExternal._mbmObjects[i].nodeIndex == nodeListIndex + 1)
                {
                    DeleteObject(i);
                }
            }
            mExternal.RemoveTCPNode(nodeListIndex);
            UpdateNeedSave?.Invoke("", e);
            UpdateSignalsGridView?.Invoke("", e);
        }

        private void ManagePollRecords(object sender, EventArgs e)
        {
            // The dialog gets the registers the gateway would poll: enabled KNX object, not
            // virtual, enabled device. These are the objects themselves, not the sorted copies
            // built by PreXBLActions.
            mExternal._enabledMbmObjects = mExternal._mbmObjects.Where((x, i) => mInternal._knxObjects[i].Enabled && !x.isVirtual && mExternal.IsEnabledDevice(x)).ToList();
            using (frmPollRecords form = new frmPollRecords(mExternal))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Only the two poll record limits are kept, and only on OK.
                    mExternal.pollRecordMaxReg = form.max_data;
                    mExternal.pollRecordMissReg = form.missing_registers;
                    UpdateNeedSave?.Invoke("", e);
                }
            }
        }

        #endregion

        #region Signals viewer

        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam)
        {
            try
            {
                // Line endings are removed first; a line starting with "0" is a KNX value and any
                // other line is a Modbus value.
                line = line.TrimEnd('\r', '\n');
                if (line.StartsWith("0"))
                {
                    mInternal.ParseInternalChangeOfValue(line, ref value, ref id);
                }
                else
                {
                    mExternal.ParseExternalChangeOfValue(line, ref value, ref id);
                }
            }
            catch (Exception ex)
            {
                // On any parse failure, id and value are both -1.
                JalvirixLog.WriteError("ParseChangeOfValue", ex);
                id = -1;
                value = -1;
            }
        }

        /// <summary>
        /// Column 1 of the diagnostic signals grid is the KNX value; any other column writes the Modbus side.
        /// </summary>
        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int objConfigId, string priority = "16")
        {
            try
            {
                // Any failure gives an empty line instead of an exception.
                return columnIndex == 1 ? mInternal.CreateInternalUpdateValueLine(value, objConfigId, rowIndex) : mExternal.CreateExternalUpdateValueLine(value, objConfigId);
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
                return columnIndex == 1 ? mInternal.CreateInternalAskValueLine(objConfigID) : mExternal.CreateExternalAskValueLine(objConfigID);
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
                // The KNX request comes first and the Modbus request second; both are empty if
                // either fails.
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
