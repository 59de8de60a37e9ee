/*
 * Presents a BACnet object list (mInternal) and a DALI object list (mExternal) as one signal grid,
 * where object index i in BacObjects pairs with index i in _dlObjects and each grid row holds the
 * internal columns first and the external columns after them. Building a row works by letting each
 * side append its own cells to the same row. Validating or saving a row works by splitting it into
 * two sub-rows, handing each to its side and copying the results back. Project checks, value-line
 * building and change-of-value parsing are routed to one side or the other by column index or line
 * prefix. The form loaders embed the side forms as docked children and subscribe this class's
 * handlers to their events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.Internal;
using QuameTix.Protocols.MB.Internal;
using QuameTix.Protocols.DALI.External;

namespace QuameTix.Projects
{
    public partial class ProjectBacnetDali : Project
    {
        #region Override Methods

        /// <summary>
        /// Selections 1, 2 and 3 set a fixed object cap on both sides. Any other selection sets -1
        /// on both and, when a license string is given, passes it to UpdateProjectLicense. Both
        /// sides always receive the same cap, and GetMaxSignals reports the internal copy.
        /// </summary>
        public override void SetManualLicense(int selectedIndex, string deviceLicense)
        {
            switch (selectedIndex)
            {
                case 1:
                    mInternal.maxObjects = ProjectBacnetDali.SIG_BAC_DALI_BDCAST_SET_MAXLVL;
                    mExternal.maxObjects = ProjectBacnetDali.SIG_BAC_DALI_BDCAST_SET_MAXLVL;
                    break;

                case 2:
                    mInternal.maxObjects = 500;
                    mExternal.maxObjects = 500;
                    break;

                case 3:
                    mInternal.maxObjects = 3000;
                    mExternal.maxObjects = 3000;
                    break;

                default:
                    mInternal.maxObjects = -1;
                    mExternal.maxObjects = -1;
                    if (deviceLicense!=null)
                    {
                        this.UpdateProjectLicense(deviceLicense);
                    }
                    break;
            }
        }

        /// <summary>
        /// Only BACnet objects flagged Active are counted; the DALI list is not consulted.
        /// </summary>
        public override int GetActiveSignals()
        {
            int result = 0;
            foreach (BACNetSrvObject obj in this.mInternal.BacObjects)
            {
                if (obj.Active) result++;
            }
            return result;
        }

        public override int GetMaxSignals()
        {
            return this.mInternal.maxObjects;
        }

        /// <summary>
        /// Convert.ToInt32 throws FormatException on non-numeric text; a null string converts to 0
        /// and so yields "-". For example "128" gives "Channel A + Channel B".
        /// </summary>
        internal static string GetLicenseComment(string appLicense)
        {
            switch (Convert.ToInt32(appLicense))
            {
                case 64: return "Channel A";
                case 128: return "Channel A + Channel B";
                default: return "-";
            }
        }

        /// <summary>
        /// Validates an edited row in two passes. The internal cells are copied into a scratch row
        /// and checked by mInternal.CheckThisRow, then the external cells are copied and checked by
        /// mExternal.CheckThisRow. After each pass the values and ReadOnly flags are copied back.
        /// newRow is the same object as oldDataRow, so the caller's row is changed in place. The
        /// method returns null as soon as either side clears isCorrect, and the second side is then
        /// not checked.
        /// </summary>
        public override DataGridViewRow CheckThisRow(DataGridViewRow oldDataRow, ref bool isCorrect, int indexChanged)
        {
            DataGridViewRow newRow = oldDataRow;
            DataGridViewRow tempRowA = new DataGridViewRow();
            bool auto = Convert.ToBoolean(oldDataRow.Cells[1].Value);

            // ReadOnly is cleared on both the source cell and its copy, so the side validator
            // starts from editable cells and sets the locks it wants.
            for (int i = 0; i < this.mInternal.GetInternalCols().Count; i++)
            {
                oldDataRow.Cells[i].ReadOnly = false;
                DataGridViewCell myCell = (DataGridViewCell)oldDataRow.Cells[i].Clone();
                // The value is assigned explicitly after cloning so that the scratch cell carries
                // the current value.
                myCell.Value = oldDataRow.Cells[i].Value;
                tempRowA.Cells.Add(myCell);
                myCell.ReadOnly = false;
            }

            // The scratch row's column positions match the grid's positions here, because the
            // internal cells start at column 0.
            tempRowA = this.mInternal.CheckThisRow(tempRowA, indexChanged, ref isCorrect);
            if (!isCorrect) return null;

            for (int i = 0; i < this.mInternal.GetInternalCols().Count; i++)
            {
                newRow.Cells[i].Value = tempRowA.Cells[i].Value;
                newRow.Cells[i].ReadOnly = tempRowA.Cells[i].ReadOnly;
            }

            tempRowA = new DataGridViewRow();
            // Grid columns from the internal count up to internal plus external count belong to
            // the DALI side; they are re-based to start at 0 in the scratch row.
            for (int i = this.mInternal.GetInternalCols().Count; i < (this.mExternal.GetExternalCols().Count + this.mInternal.GetInternalCols().Count); i++)
            {
                oldDataRow.Cells[i].ReadOnly = false;
                DataGridViewCell myCell = (DataGridViewCell)oldDataRow.Cells[i].Clone();
                myCell.Value = oldDataRow.Cells[i].Value;
                tempRowA.Cells.Add(myCell);
                myCell.ReadOnly = false;
            }

            // The changed column is shifted into external coordinates. With 10 internal columns,
            // an edit in grid column 12 reaches the external validator as column 2, and an edit in
            // an internal column arrives as a negative index.
            tempRowA = this.mExternal.CheckThisRow(tempRowA, indexChanged - this.mInternal.GetInternalCols().Count, ref isCorrect);
            if (!isCorrect) return null;

            for (int i = this.mInternal.GetInternalCols().Count; i < (this.mExternal.GetExternalCols().Count + this.mInternal.GetInternalCols().Count); i++)
            {
                // Subtracting the internal column count maps grid column i back to its scratch-row
                // position.
                newRow.Cells[i].Value = tempRowA.Cells[i - this.mInternal.GetInternalCols().Count].Value;
                newRow.Cells[i].ReadOnly = tempRowA.Cells[i - this.mInternal.GetInternalCols().Count].ReadOnly;
            }

            // Runs last so the fixed column locks win over whatever ReadOnly state the side
            // validators left.
            newRow = this.CheckThisRowSpecific(newRow, indexChanged);

            return newRow;
        }


        /// <summary>
        /// Adapts a plain EventHandler to the grid refresh, discarding the sender.
        /// </summary>
        private void UpdateSignals(object sender, EventArgs e)
        {
            this.UpdateSignalsGridView(String.Empty, e);
        }

        private void UpdateThisSignal(object sender, EventArgs e)
        {
            // The sender must be a CellModificationModel; any other sender throws
            // InvalidCastException.
            CellModificationModel m = (CellModificationModel)sender;
            this.UpdateThisSignalGridView(m, e);
        }

        private void UpdateNeedSaveProtocol(object sender, EventArgs e)
        {
            this.UpdateNeedSave(String.Empty, e);
        }

        /// <summary>
        /// Locks the identity and mapping columns on both sides regardless of indexChanged,
        /// rowIndex or the row's content. External columns are addressed by adding
        /// mInternal.columnsCount to the external column constant, so the lock positions depend on
        /// that count matching the internal cells actually present in the row.
        /// </summary>
        public override DataGridViewRow CheckThisRowSpecific(DataGridViewRow dataGridViewRow, int indexChanged, int rowIndex= -1)
        {
            long configId = Convert.ToInt32(dataGridViewRow.Cells[0].Value);
            dataGridViewRow.Cells[this.mInternal.COL_CONFIGID].ReadOnly = true;
            dataGridViewRow.Cells[this.mInternal.COL_DESCRIPTION].ReadOnly = true;
            dataGridViewRow.Cells[this.mInternal.COL_BACNAME].ReadOnly = true;
            dataGridViewRow.Cells[this.mInternal.COL_BACTYPE].ReadOnly = true;
            dataGridViewRow.Cells[this.mInternal.COL_BACID].ReadOnly = true;
            dataGridViewRow.Cells[this.mInternal.COL_UNITS].ReadOnly = true;
            dataGridViewRow.Cells[this.mInternal.COL_MAPVALUE].ReadOnly = true;
            dataGridViewRow.Cells[this.mInternal.COL_NUMSTATES].ReadOnly = true;
            dataGridViewRow.Cells[this.mInternal.columnsCount + this.mExternal.COL_INDEX].ReadOnly = true;
            dataGridViewRow.Cells[this.mInternal.columnsCount + this.mExternal.COL_ECG].ReadOnly = true;
            dataGridViewRow.Cells[this.mInternal.columnsCount + this.mExternal.COL_TRIGPOLL].ReadOnly = true;

            return dataGridViewRow;
        }

        /// <summary>
        /// Builds one grid row per internal object index. The internal cells are appended first,
        /// then the DALI cells, then the optional conversion cells, and afterwards colours and
        /// locks are applied. Any exception, including an index past the end of _dlObjects, makes
        /// the method return false with rows null and the exception text appended to the resource
        /// message.
        /// </summary>
        public override bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {
            List<string[]> signals = new List<string[]>();
            List<DataGridViewRow> dataGridViewRows = new List<DataGridViewRow>();

            try
            {
                for (int i = 0; i < this.mInternal.ObjectsCount; i++)
                {
                    string[] newRow = new string[this.mInternal.columnsCount];
                    string[] newRow2 = new string[this.mExternal.columnsCount];
                    DataGridViewRow dataRow = new DataGridViewRow();

                    this.mInternal.PopulateRow(ref dataRow, i, null, false, false, "");
                    // Appending the DALI cells after the internal ones gives the column layout
                    // that CheckThisRow and UpdateObjectsFromRowInfo split on.
                    this.mExternal.PopulateRow(ref dataRow, i);

                    /* CONVERSIONS */
                    if (ConversionsEnabled())
                        this.PopulateExtraParameters(ref dataRow, i);

                    Color colour;
                    // The foreground is decided once per row from whether the paired DALI device
                    // is enabled.
                    if (!this.mExternal.IsEnabledDevice(this.mExternal._dlObjects[i]))
                        colour = JalvirixColors.FORE_CELL_DISABLED;
                    else
                        colour = JalvirixColors.FORE_CELL_ENABLED;

                    foreach (DataGridViewCell cell in dataRow.Cells)
                    {
                        // The background is chosen in priority order: general, then virtual, then
                        // active (column 1 true). A row that matches none of these keeps its
                        // default style.
                        if (this.mInternal.BacObjects[i].IsGeneral)
                        {
                            cell.Style.BackColor = JalvirixColors.BACK_CELL_GENERAL;
                        }
                        else if (this.mInternal.BacObjects[i].IsVirtual)
                        {
                            cell.Style.BackColor = JalvirixColors.BACK_CELL_VIRTUAL;
                        }
                        else if (Convert.ToBoolean(dataRow.Cells[1].Value))
                        {
                            cell.Style.BackColor = JalvirixColors.BACK_CELL_DEFAULT;
                        }

                        cell.Style.ForeColor = colour;
                    }
                    // The row is listed first so that rowIndex passed below equals its position.
                    // CheckThisRowSpecific returns the same instance, so its locks apply to the
                    // row already in the list.
                    dataGridViewRows.Add(dataRow);
                    this.ApplyRowVisualization(dataRow, i);
                    dataRow = this.CheckThisRowSpecific(dataRow, -1, dataGridViewRows.Count - 1);
                }
            }
            catch (Exception e)
            {
                errorMessage = Properties.Resources.message_errorDataGrid + e.Message;
                rows = null;
                return false;
            }

            rows = dataGridViewRows;
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// Like PopulateSignalsGridView but also appends the MBS extra columns. A row whose cell
        /// count differs from the sum of the three column counts is skipped without notice. On
        /// failure the error is logged and shown, and an empty list is returned even if some rows
        /// had already been built.
        /// </summary>
        public override List<DataGridViewRow> PopulateSummaryGridView()
        {
            List<string[]> signals = new List<string[]>();
            Exception exception = null;
            
            string[] newRow = new string[this.mInternal.columnsCount];
            string[] newRow2 = new string[this.mExternal.columnsCount];
            string[] newRow3 = new string[this.mExtraMBS.columnsCount];
            
            List<DataGridViewRow> dataGridViewRows = new List<DataGridViewRow>();

            try
            {
                for (int i = 0; i < this.mInternal.ObjectsCount; i++)
                {                    
                    DataGridViewRow dataRow = new DataGridViewRow();
                    this.mInternal.PopulateRow(ref dataRow, i, null, false, false, "");
                    this.mExternal.PopulateRow(ref dataRow, i);
                    this.mExtraMBS.PopulateExtraRow(ref dataRow, i, false);

                    // Guards against a side appending more or fewer cells than its declared column
                    // count.
                    if (dataRow.Cells.Count == (this.mInternal.columnsCount + this.mExternal.columnsCount + this.mExtraMBS.columnsCount))
                    {
                        foreach (DataGridViewCell cell in dataRow.Cells)
                        {
                            // Only active rows (column 1 true) get a white background; others keep
                            // the default style.
                            if (Convert.ToBoolean(dataRow.Cells[1].Value))
                            {
                                cell.Style.BackColor = Color.White;
                            }
                        }
                        dataGridViewRows.Add(dataRow);
                    }
                }
            }
            catch (Exception e)
            {
                exception = e;
            }

            if (exception != null)
            {
                JalvirixLog.WriteError(Properties.Resources.message_errorDataGrid, exception);
                // Application.OpenForms[0] needs at least one open form; the message box uses it
                // as owner.
                MetroFramework.MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_errorDataGrid + exception.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);                
                dataGridViewRows.Clear();
            }

            return dataGridViewRows;
        }

        /// <summary>
        /// Appends two cells to the row: a text cell describing the object's conversions and, after
        /// it, a button cell showing "Enabled" or "-". The button opens the conversion dialog for
        /// both paired objects and writes the result back to both lists and to the two cells.
        /// </summary>
        private void PopulateExtraParameters(ref DataGridViewRow row, int i)
        {
            /* CONVERSIONS */
            DataGridViewTextButtonCell conversionCell = new DataGridViewTextButtonCell();
            DataGridViewTextBoxCell stateCell = new DataGridViewTextBoxCell() { Value = "" };
            conversionCell = new DataGridViewTextButtonCell()
            {
                ButtonClickHandler = (s, e) =>
                {
                    Control c = (Control)s;
                    // The grid is reached through the button control's parent chain, and the
                    // clicked cell is taken as the first selected cell.
                    DataGridViewCell cellclicked = ((DataGridView)c.Parent.Parent).SelectedCells[0];
                    // Column 0 holds a one-based identifier, so a value of 5 selects object index
                    // 4 in both lists.
                    int rowIndex = Convert.ToInt32(cellclicked.OwningRow.Cells[0].Value) - 1;
                    // The description cell is the column just left of the button, because
                    // stateCell is added immediately before conversionCell below.
                    DataGridViewCell cell = ((DataGridView)c.Parent.Parent).Rows[cellclicked.RowIndex].Cells[cellclicked.ColumnIndex - 1];
                    ConversionObject cO1 = JalvirixConversion.GetConversionObject(this.mInternal.BacObjects[rowIndex]);
                    ConversionObject cO2 = JalvirixConversion.GetConversionObject(this.mExternal._dlObjects[rowIndex]);

                    using (frmSelectConversion form = new frmSelectConversion(this.mFilters, this.mOperations, cO1, cO2, Internal_Protocol.BACNET, External_Protocol.DALI))
                    {
                        form.ShowDialog();

                        if (form.saveResults)
                        {
                            // Both paired objects are replaced only when the dialog reports
                            // saveResults; closing without saving leaves the objects and the cells
                            // unchanged.
                            this.mInternal.BacObjects[rowIndex] = JalvirixConversion.ReplaceConversions(this.mInternal.BacObjects[rowIndex], form.InternalObject, form.MAPIndex);
                            this.mExternal._dlObjects[rowIndex] = JalvirixConversion.ReplaceConversions(this.mExternal._dlObjects[rowIndex], form.ExternalObject);

                            // The row reads "Enabled" if any of the four filter or operation lists
                            // is non-empty after the edit.
                            if (form.InternalObject.filterIDs.Count > 0 || form.InternalObject.operationIDs.Count > 0 || form.ExternalObject.filterIDs.Count > 0 || form.ExternalObject.operationIDs.Count > 0)
                            {
                                cell.Value = JalvirixConversion.CreateStringFromConversions(form.InternalObject.filterIDs, form.InternalObject.operationIDs, form.ExternalObject.filterIDs, form.ExternalObject.operationIDs);
                                e.Text = "Enabled";
                            }
                            else
                            {
                                cell.Value = "";
                                e.Text = "-";
                            }

                            this.UpdateNeedSave(String.Empty, e);
                        }
                    }
                    // Marked handled whether or not the dialog saved.
                    e.Handled = true;
                }
            };

            // The initial cell text uses the same four-list test as the click handler, so a
            // freshly built row and a just-edited row show the same state.
            if (this.mInternal.BacObjects[i].FilterIDs.Count > 0 || this.mInternal.BacObjects[i].OperationIDs.Count > 0 || this.mExternal._dlObjects[i].FilterIDs.Count > 0 || this.mExternal._dlObjects[i].OperationIDs.Count > 0)
            {
                stateCell.Value = JalvirixConversion.CreateStringFromConversions(this.mInternal.BacObjects[i].FilterIDs, this.mInternal.BacObjects[i].OperationIDs, this.mExternal._dlObjects[i].FilterIDs, this.mExternal._dlObjects[i].OperationIDs);
                conversionCell.Value = "Enabled";
            }
            else
            {
                conversionCell.Value = "-";
            }

            row.Cells.Add(stateCell);
            row.Cells.Add(conversionCell);
            // Virtual rows keep their conversion state visible but the button cannot be used.
            if (this.mInternal.BacObjects[i].IsVirtual)
            {
                conversionCell.ReadOnly = true;
            }
        }

        /// <summary>
        /// Splits the row exactly as CheckThisRow does and saves each half to its side. The object
        /// index comes from column 0 minus one, not from rowIndex.
        /// </summary>
        public override void UpdateObjectsFromRowInfo(DataGridViewRow oldDataRow, int rowIndex)
        {
            DataGridViewRow tmpRow = new DataGridViewRow();
            int id = Convert.ToInt32(oldDataRow.Cells[0].Value) - 1;
            
            for (int i = 0; i < this.mInternal.GetInternalCols().Count; i++)
            {
                DataGridViewCell myCell = (DataGridViewCell)oldDataRow.Cells[i].Clone();
                myCell.Value = oldDataRow.Cells[i].Value;
                tmpRow.Cells.Add(myCell);
            }
            
            this.mInternal.SaveThisRow(tmpRow, id);

            tmpRow = new DataGridViewRow();
            for (int i = this.mInternal.GetInternalCols().Count; i < (this.mInternal.GetInternalCols().Count + this.mExternal.GetExternalCols().Count); i++)
            {
                DataGridViewCell myCell = (DataGridViewCell)oldDataRow.Cells[i].Clone();
                myCell.Value = oldDataRow.Cells[i].Value;
                tmpRow.Cells.Add(myCell);
            }

            this.mExternal.SaveThisRow(tmpRow, id);
        }

        /// <summary>
        /// Removes the pair at index from both lists, refreshes both counts, and then renumbers
        /// every remaining object so that ConfigID and ExternalID equal its position. For example,
        /// deleting index 1 from three objects leaves IDs 0 and 1. Each entry is rebuilt through
        /// the constructor that takes the existing object, and the rebuilt object is stored back at
        /// the same position.
        /// </summary>
        public override void DeleteObject(int index)
        {
            this.mInternal.BacObjects.RemoveAt(index);
            this.mExternal._dlObjects.RemoveAt(index);
            this.mInternal.ObjectsCount = this.mInternal.BacObjects.Count;
            this.mExternal.objectsCount = this.mExternal._dlObjects.Count;

            for (int i = 0; i < this.mInternal.BacObjects.Count; i++)
            {
                BACNetSrvObject aux = new BACNetSrvObject(this.mInternal.BacObjects[i]);
                aux.ConfigID = (short)i;
                aux.ExternalID = (short)i;
                this.mInternal.BacObjects[i] = aux;
            }

            for (int i = 0; i < this.mExternal._dlObjects.Count; i++)
            {
                QuameTix.Protocols.DALI.DaliObject aux = new QuameTix.Protocols.DALI.DaliObject(this.mExternal._dlObjects[i]);
                aux.ConfigID = (short)i;
                aux.ExternalID = (short)i;
                this.mExternal._dlObjects[i] = aux;
            }
        }

        /// <summary>
        /// Returns false for every index.
        /// </summary>
        public override bool IsRemovableRow(int index)
        {
            return false;
        }

        /// <summary>
        /// Row kind is taken from the BACnet object alone.
        /// </summary>
        public override bool IsVirtualRow(int index)
        {
            if (this.mInternal.BacObjects[index].IsVirtual)
                return true;
            return false;
        }

        public override bool IsGeneralRow(int index)
        {
            if (this.mInternal.BacObjects[index].IsGeneral)
                return true;
            return false;
        }
        
        /// <summary>
        /// Returns Color.Black for enabled devices, while grid population uses FORE_CELL_ENABLED
        /// for the same case.
        /// </summary>
        public override Color GetRowForeColor(int objectIndex)
        {
            if (!this.mExternal.IsEnabledDevice(this.mExternal._dlObjects[objectIndex]))
                return JalvirixColors.FORE_CELL_DISABLED;
            else
                return Color.Black;
        }


        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure: at least one enabled
        /// object, then BACnet parameters, then DALI parameters, then the license, then per-object
        /// checks. Only the last step reports a row through firstError.
        /// </summary>
        public override bool CheckProject(ref int firstError, bool isDHCP, out ErrorCheckProject error, out string errorMessage)
        {
            errorMessage = "";

            if (!this.mInternal.CheckMinimumObjectEnabled())
            {
                error = ErrorCheckProject.NO_SIGNALS;
                return false;
            }

            if (!this.mInternal.CheckBacNetParams(isDHCP))
            {
                error = ErrorCheckProject.GENERAL;
                errorMessage = "Error checking BACnet parameters";
                return false;
            }

            // CheckDaliParams is a property, read without a call.
            if (!CheckDaliParams)
            {
                error = ErrorCheckProject.GENERAL;
                errorMessage = "Max ECG number reached";
                return false;
            }

            // CheckLicense in this class returns true, so this branch is not taken here.
            if (!this.CheckLicense())
            {
                error = ErrorCheckProject.LICENSE;
                errorMessage = Properties.Resources.error_maxObjects + this.mInternal.maxObjects.ToString();
                return false;
            }

            // Success is decided by firstError alone: CheckObjects sets it only when it finds a
            // problem, so the result is NO_ERROR only if firstError is still -1 afterwards. On
            // success errorMessage holds "0".
            errorMessage = this.CheckObjects(ref firstError);

            if (firstError == -1)
            {
                error = ErrorCheckProject.NO_ERROR;
                return true;
            }
            else
            {
                error = ErrorCheckProject.SIGNAL;
                return false;
            }
        }

        /// <summary>
        /// Drops every filter or operation reference whose ConversionIndex is past the end of the
        /// current mFilters or mOperations list, on both sides. With mFilters.Count 3, indexes 0 to
        /// 2 are kept and 3 or higher are removed. When a list is empty, every reference to it with
        /// a non-negative index is removed.
        /// </summary>
        public override void UpdateConversionIndexes()
        {
            for (int i = 0; i < this.mInternal.BacObjects.Count; i++)
            {
                BACNetSrvObject auxObj = new BACNetSrvObject(this.mInternal.BacObjects[i]);
                // Walking backwards keeps RemoveAt from shifting entries that have not been
                // visited yet.
                for (int j = auxObj.FilterIDs.Count; j > 0; j--)
                {
                    if (auxObj.FilterIDs[j - 1].ConversionIndex > this.mFilters.Count - 1)
                        auxObj.FilterIDs.RemoveAt(j - 1);
                }
                for (int k = auxObj.OperationIDs.Count; k > 0; k--)
                {
                    if (auxObj.OperationIDs[k - 1].ConversionIndex > this.mOperations.Count - 1)
                        auxObj.OperationIDs.RemoveAt(k - 1);
                }
                // The rebuilt object replaces the entry at the same position.
                this.mInternal.BacObjects[i] = auxObj;
            }

            for (int i = 0; i < this.mExternal._dlObjects.Count; i++)
            {
                QuameTix.Protocols.DALI.DaliObject auxObj = new QuameTix.Protocols.DALI.DaliObject(this.mExternal._dlObjects[i]);
                for (int j = auxObj.FilterIDs.Count; j > 0; j--)
                {
                    if (auxObj.FilterIDs[j - 1].ConversionIndex > this.mFilters.Count - 1)
                        auxObj.FilterIDs.RemoveAt(j - 1);
                }
                for (int k = auxObj.OperationIDs.Count; k > 0; k--)
                {
                    if (auxObj.OperationIDs[k - 1].ConversionIndex > this.mOperations.Count - 1)
                        auxObj.OperationIDs.RemoveAt(k - 1);
                }
                this.mExternal._dlObjects[i] = auxObj;
            }
        }

        #endregion

        #region Form loading

        /// <summary>
        /// Subscribes this class's handlers to the BACnet form's events and turns the form into a
        /// docked, scrolling child control instead of a top-level window.
        /// </summary>
        public override Form LoadInternalForm()
        {
            frmInternalBacnet internalForm = (frmInternalBacnet)this.GetInternalForm();
            internalForm.UpdateInfo += new System.EventHandler(this.UpdateInfoInternal);
            internalForm.ManageMultistateValues += new System.EventHandler(this.ManageMultistateValues);
            internalForm.ManageBinaryValues += new System.EventHandler(this.ManageBinaryValues);
            internalForm.ManageNotificationClass += new System.EventHandler(this.ManageNotificationClass);
            internalForm.ManageCalendars += new System.EventHandler(this.ManageCalendars);
            internalForm.ManageSchedulers += new System.EventHandler(this.ManageSchedulers);
            internalForm.ManageTrendLogs += new System.EventHandler(this.ManageTrendLogs);
            internalForm.ShowObjectsInfo += new System.EventHandler(this.ShowObjectsInfo);
            internalForm.TopLevel = false;
            internalForm.AutoScroll = true;
            internalForm.Dock = DockStyle.Fill;
            internalForm.enabled_stateManager = false;
            return internalForm;
        }

        /// <summary>
        /// Wires every ECG, input device, instance, group and port event of the DALI form to this
        /// class and embeds the form as a docked child.
        /// </summary>
        public override Form LoadExternalForm()
        {
            frmExternalDali externalForm = (frmExternalDali)this.GetExternalForm();            
            externalForm.ModifyECG += new System.EventHandler<MyEventArgs>(this.ModifyEcg);
            externalForm.ModifyPort += new System.EventHandler<MyEventArgs>(this.ModifyPort);
            externalForm.ModifyInstance += new System.EventHandler<MyEventArgs>(this.ModifyInstance);
            externalForm.CreateECG += new System.EventHandler<MyEventArgs>(this.CreateECG);
            externalForm.EnableECG += new System.EventHandler<MyEventArgs>(this.EnableECG);
            externalForm.RemoveECG += new System.EventHandler<MyEventArgs>(this.RemoveECG);
            externalForm.ModifyECGUpdate += new System.EventHandler<MyEventArgs>(this.ModifyDeviceUpdate);
            externalForm.CloneECG += new System.EventHandler<MyEventArgs>(this.CloneECG);
            externalForm.CreateInputDevice += new System.EventHandler<MyEventArgs>(this.CreateInputDevice);
            externalForm.EnableInputDevice += new System.EventHandler<MyEventArgs>(this.EnableInputDevice);
            externalForm.RemoveInputDevice += new System.EventHandler<MyEventArgs>(this.RemoveInputDevice);
            externalForm.CloneInputDevice += new System.EventHandler<MyEventArgs>(this.CloneInputDevice);
            externalForm.ModifyInputDeviceUpdate += new System.EventHandler<MyEventArgs>(this.ModifyInputDeviceUpdate);
            externalForm.CreateInstance += new System.EventHandler<MyEventArgs>(this.CreateInstance);
            externalForm.EnableInstance += new System.EventHandler<MyEventArgs>(this.EnableInstance);
            externalForm.RemoveInstance += new System.EventHandler<MyEventArgs>(this.RemoveInstance);
            externalForm.ModifyInstanceUpdate += new System.EventHandler<MyEventArgs>(this.ModifyInstanceUpdate);
            externalForm.CloneInstance += new System.EventHandler<MyEventArgs>(this.CloneInstance);
            externalForm.EnableGroup += new System.EventHandler<MyEventArgs>(this.EnableGroup);
            externalForm.InitializePorts += new System.EventHandler(this.InitializePorts);
            externalForm.InitializeSinglePort += new System.EventHandler<MyEventArgs>(this.InitializeSinglePort);
            externalForm.StopUpdate += new System.EventHandler<MyEventArgs>(this.StopUpdate);
            externalForm.FailSignalModeChanged += new System.EventHandler<MyEventArgs>(this.UpdateFailSignalMode);
            externalForm.TopLevel = false;
            externalForm.AutoScroll = true;
            externalForm.Dock = DockStyle.Fill;

            return externalForm;
        }

        /// <summary>
        /// Same embedding for the Modbus extra form, whose options are applied from
        /// mExtraMBS.FormatExtra.
        /// </summary>
        public override Form LoadExtraMBSForm()
        {
            frmInternalMBS extraForm = (frmInternalMBS)this.GetExtraForm();
            extraForm.UpdateInfo += new System.EventHandler(this.UpdateInfoExtraMBS);
            extraForm.ViewSummary += new System.EventHandler(this.ViewMBSSummary);
            extraForm.TopLevel = false;
            extraForm.AutoScroll = true;
            extraForm.Dock = DockStyle.Fill;
            extraForm.ApplyExtraOptions(1, this.mExtraMBS.FormatExtra);
            return extraForm;
        }

        private Form GetExtraForm()
        {
            return this.mExtraMBS.GetMyForm();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Checks only active objects and returns "0" when all checks pass; otherwise it returns a
        /// message and sets firstError to the ConfigID of the offending object. Duplicate names are
        /// checked first, then duplicate object IDs, then each object through
        /// mInternal.CheckProjectObjects in list order.
        /// </summary>
        private string CheckObjects(ref int firstError)
        {   
            // Get active BACNet objects collection
            // Check for duplicated names
            // Check for duplicated objectIDs

            List<BACNetSrvObject> activeObjects = this.mInternal.BacObjects.Where(x => x.Active).ToList<BACNetSrvObject>();
            // Grouping by name and skipping the first of each group yields only the second and
            // later holders of a repeated name.
            IEnumerable<BACNetSrvObject> duplicateNames = activeObjects.GroupBy(s => s.Name).SelectMany(grp => grp.Skip(1));
            
            
            if (duplicateNames.Any())
            {
                // When names are generated automatically, a repeated name is an error only if a
                // prefix also repeats. The second grouping is by Prefix alone over all objects
                // from every repeated-name group, so two objects named "Level" with prefixes A and
                // B pass, while two with the same prefix fail.
                if (this.mInternal.AutoBacName)
                {
                    IEnumerable<BACNetSrvObject> duplicateNamesAndPrefix = activeObjects.GroupBy(s => s.Name).Where(grp => grp.Count() > 1).SelectMany(grp => grp).GroupBy(s => s.Prefix).SelectMany(grp => grp.Skip(1));

                    if (duplicateNamesAndPrefix.Any())
                    {
                        firstError = duplicateNamesAndPrefix.ElementAt(0).ConfigID;
                        return "Duplicated BAC name";
                    }
                }
                else
                {
                    firstError = duplicateNames.ElementAt(0).ConfigID;
                    return "Duplicated BAC name";
                }
                
            }

            // Take(1) keeps one object per repeated ObjectID: the second one holding it.
            IEnumerable<BACNetSrvObject> duplicateBacID = activeObjects.GroupBy(s => s.ObjectID).SelectMany(grp => grp.Skip(1).Take(1));

            if (duplicateBacID.Any())
            {
                firstError = duplicateBacID.ElementAt(0).ConfigID;
                return "Duplicated ObjectId";
            }

            try
            {
                for (int i = 0; i < activeObjects.Count; i++)
                {
                    String result = mInternal.CheckProjectObjects(activeObjects[i], ref firstError);
                    // Any result other than "0" is a message and ends the scan at that object.
                    if (result != "0")
                        return result;
                }

                return "0";
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError(e);
                return "Unable to generate enabled objects collection. Please, check indexes are properly ordered.";
            }
        }

        /// <summary>
        /// Returns true unconditionally, so CheckProject never reports a license error.
        /// </summary>
        private bool CheckLicense()
        {
            return true;
        }

        /// <summary>
        /// Strips up to two trailing line-break characters, so "...\r\n" loses both. A line
        /// starting with '0' goes to the BACnet parser, which can also set optParam; every other
        /// line goes to the DALI parser. On any exception, including a null line, id and value
        /// become -1 and optParam is left as it was.
        /// </summary>
        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam)
        {
            try
            {
                if (line.EndsWith("\n") || line.EndsWith("\r"))
                    line = line.Substring(0, line.Length - 1);
                if (line.EndsWith("\n") || line.EndsWith("\r"))
                    line = line.Substring(0, line.Length - 1);

                //BACNET
                if (line.StartsWith("0"))
                {
                    mInternal.ParseInternalChangeOfValue(line, ref value, ref id, ref optParam);
                }
                //DALI
                else
                {
                    mExternal.ParseExternalChangeOfValue(line, ref value, ref id);
                }
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError(e);
                id = -1;
                value = -1;
            }
        }

        /// <summary>
        /// Column 2 writes to the BACnet object using priority; any other column writes to the DALI
        /// object and ignores priority. Only objectIndex selects the object. Failures are logged
        /// and give an empty line.
        /// </summary>
        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int objectIndex, string priority = "16")
        {
            string line = "";
            try
            {
                //WRITE INTERNAL
                if (columnIndex == 2)
                {
                    line = mInternal.CreateInternalUpdateValueLine(value, objectIndex, priority);
                }
                //WRITE EXTERNAL
                else
                {
                    line = mExternal.CreateExternalUpdateValueLine(value, objectIndex);
                }

                return line;
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError("Unable to CreateUpdateValueLine: " + e.Message, 0);
                return "";
            }
        }

        /// <summary>
        /// Column 2 reads from the BACnet side and any other column reads from the DALI side. An
        /// exception is logged and an empty string is returned.
        /// </summary>
        public override string CreateAskValueLine(int columnIndex, int objConfigID)
        {
            try
            {
                string line;
                //READ INTERNAL
                if (columnIndex == 2)
                {
                    line = mInternal.CreateInternalAskValueLine(objConfigID);
                }
                //READ EXTERNAL
                else
                {
                    line = mExternal.CreateExternalAskValueLine(objConfigID);
                }

                return line;
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + e.Message, 0);
                return "";
            }
        }

        public override string[] CreateAskValueLines(int objConfigID)
        {
            try
            {
                // The returned array is ordered internal line first, then external line.
                string[] lines = { mInternal.CreateInternalAskValueLine(objConfigID), this.mExternal.CreateExternalAskValueLine(objConfigID) };
                return lines;
            }
            catch (Exception e)
            {
                // If either side throws, both entries are returned empty.
                string[] lines =  { "", "" };
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + e.Message, 0);
                return lines;
            }
        }
        #endregion

        #region FormsEvents

        /// <summary>
        /// mInternal decides whether its data changed and whether the grid needs rebuilding. The
        /// save flag is raised before the grid refresh.
        /// </summary>
        private void UpdateInfoInternal(object sender, EventArgs e)
        {
            bool updated = false;
            bool needRefresh = false;
            mInternal.UpdateInfoInternal(sender, e, ref updated, ref needRefresh);

            if (updated)
            {
                this.UpdateNeedSave(sender, e);
            }

            if (needRefresh)
            {
                this.UpdateSignalsGridView(String.Empty, e);
            }
        }

        #endregion
    }
}
