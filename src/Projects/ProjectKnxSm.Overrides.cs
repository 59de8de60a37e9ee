/*
 * Adapts a project that pairs KNX communication objects with SM signals to the grid-based editor.
 * The lists mInternal._knxObjects and mExternal._smObjects are parallel: index i in each describes
 * one row, so deletes, imports and unit changes touch both lists and then resync each side's
 * objectsCount. Grid rows are built from both sides plus optional conversion cells, and edited
 * rows are split back into the two sides by column count. Project checks run in a fixed order and
 * end with per-object checks. Parser and line builders route to one side by column or prefix, and
 * unit events from the SM form delete and recreate the signals tied to a unit.
 */
namespace QuameTix.Projects
{
    using QuameTix.Protocols.KNX;
    using QuameTix.Protocols.KNX.Internal;
    using QuameTix.Protocols.KNX.Internal.HVAC;
    using QuameTix.Protocols.SM;
    using MetroFramework;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public partial class ProjectKnxSm : Project
    {
        #region PopulateSignalsGridView

        /// <summary>
        /// Builds one grid row per object index while holding updateSignalsMutex. The row's cells
        /// are added in a fixed order: internal columns, then external columns, then the two
        /// conversion cells when conversions are enabled. Column positions depend on that order, so
        /// it must not change. On any exception, rows is null, errorMessage carries the exception
        /// text, and false is returned.
        /// </summary>
        public override bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {
            // Every return path below releases this mutex. The catch releases it before returning,
            // so a failed build does not leave it held.
            updateSignalsMutex.WaitOne();
            List<string[]> rowString = new List<string[]>();
            List<DataGridViewRow> resultRows = new List<DataGridViewRow>();
            string[] columnName = new string[mInternal.columnsCount];
            string[] externalName = new string[mExternal.columnsCount];
            try
            {
                for (int i = 0; i < mInternal.objectsCount; i++)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    //InternalIC
                    mInternal.PopulateRow(ref row, i);

                    //ExternalIC
                    mExternal.PopulateRow(ref row, i);

                    // The conversion cells are added only when conversions are enabled. With
                    // conversions off, the row ends at the last external column.
                    if (ConversionsEnabled())
                    {
                        PopulateExtraParameters(ref row, i);
                    }

                    //Coloring
                    Color row_color = GetRowBackColor(i);
                    Color row_color_fore = GetRowForeColor(i);
                    // Both colours go onto each cell's own style, for every cell the row has at
                    // this point.
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        cell.Style.BackColor = row_color;
                        cell.Style.ForeColor = row_color_fore;
                    }
                    resultRows.Add(row);
                    // Visualization runs after the row colours are set and after the row is added
                    // to the list.
                    ApplyRowVisualization(row, i);
                    row = CheckThisRowSpecific(row, -1, resultRows.Count - 1);
                }
            }
            catch (Exception exception)
            {
                errorMessage = Properties.Resources.message_errorDataGrid + exception.Message;
                rows = null;
                updateSignalsMutex.ReleaseMutex();
                return false;
            }
            rows = resultRows;
            errorMessage = "";
            updateSignalsMutex.ReleaseMutex();
            return true;
        }

        /// <summary>
        /// Appends two cells to the row. The first is a text cell showing a summary of the object's
        /// conversions, built from the KNX and SM filter and operation lists. The second is a
        /// text-button cell showing "Enabled" when any of the four lists is non-empty, or "-"
        /// otherwise. Clicking the button opens the conversion dialog.
        /// </summary>
        private void PopulateExtraParameters(ref DataGridViewRow row, int i)
        {
            DataGridViewTextButtonCell twoStates2 = new DataGridViewTextButtonCell();
            DataGridViewTextBoxCell opTextBox = new DataGridViewTextBoxCell();
            opTextBox.Value = "";
            twoStates2 = new DataGridViewTextButtonCell()
            {
                ButtonClickHandler = delegate (Object o, TextButton.TextButtonEventArgs e)
                {
                    Control btn = (Control)o;
                    // The button is hosted two levels below the grid, so Parent.Parent is the
                    // DataGridView. The first selected cell identifies the row that was clicked.
                    DataGridViewCell cell = ((DataGridView)btn.Parent.Parent).SelectedCells[0];
                    // The handler does not trust the captured index. It recomputes i from the
                    // row's first cell, which holds a 1-based number. For example, a value of 4
                    // addresses object 3 in both lists.
                    i = Convert.ToInt32(cell.OwningRow.Cells[0].Value) - 1;
                    // The summary text cell sits directly left of the button cell, as added at the
                    // end of PopulateExtraParameters.
                    DataGridViewCell opCell = ((DataGridView)btn.Parent.Parent).Rows[cell.RowIndex].Cells[cell.ColumnIndex - 1];
                    ConversionObject internalObject = JalvirixConversion.GetConversionObject(this.mInternal._knxObjects[i]);
                    ConversionObject externalObject = JalvirixConversion.GetConversionObject(this.mExternal._smObjects[i]);
                    using (frmSelectConversion frm = new frmSelectConversion(mFilters, mOperations, internalObject, externalObject, Internal_Protocol.KNX, External_Protocol.SM))
                    {
                        frm.ShowDialog();
                        if (frm.saveResults)
                        {
                            // Only the conversion lists are replaced, and only when the dialog is
                            // closed with saving. Both the KNX and SM objects at index i are
                            // rewritten so the two sides stay in step.
                            this.mInternal._knxObjects[i] = JalvirixConversion.ReplaceConversions(this.mInternal._knxObjects[i], frm.InternalObject);
                            this.mExternal._smObjects[i] = JalvirixConversion.ReplaceConversions(this.mExternal._smObjects[i], frm.ExternalObject);
                            // This is the same emptiness rule used when the cells are first built:
                            // if any of the four lists has an entry, the row shows a summary and
                            // "Enabled". Otherwise the summary is cleared and the button shows
                            // "-".
                            if (frm.InternalObject.filterIDs.Count != 0 || frm.InternalObject.operationIDs.Count != 0 || frm.ExternalObject.filterIDs.Count != 0 || frm.ExternalObject.operationIDs.Count != 0)
                            {
                                opCell.Value = JalvirixConversion.CreateStringFromConversions(frm.InternalObject.filterIDs, frm.InternalObject.operationIDs, frm.ExternalObject.filterIDs, frm.ExternalObject.operationIDs, -1);
                                twoStates2.Text = "Enabled";
                            }
                            else
                            {
                                opCell.Value = "";
                                twoStates2.Text = "-";
                            }
                            UpdateNeedSave("", e);
                        }
                    }
                    // Marks the click as handled, whether or not the dialog result was saved.
                    e.Handled = true;
                    return;
                }
            };
            if (mInternal._knxObjects[i].FilterIDs.Count != 0 || mInternal._knxObjects[i].OperationIDs.Count != 0 || mExternal._smObjects[i].filterIDs.Count != 0 || mExternal._smObjects[i].operationIDs.Count != 0)
            {
                opTextBox.Value = JalvirixConversion.CreateStringFromConversions(mInternal._knxObjects[i].FilterIDs, mInternal._knxObjects[i].OperationIDs, this.mExternal._smObjects[i].filterIDs, this.mExternal._smObjects[i].operationIDs, -1);
                twoStates2.Value = "Enabled";
            }
            else
            {
                twoStates2.Value = "-";
            }
            row.Cells.Add(opTextBox);
            row.Cells.Add(twoStates2);
            // On a virtual object the button is read-only, so the conversion dialog cannot be
            // opened for it.
            if (this.mInternal._knxObjects[i].IsVirtual)
            {
                twoStates2.ReadOnly = true;
            }
        }

        #endregion PopulateSignalsGridView

        #region Update Objects

        /// <summary>
        /// Writes an edited grid row back to both object lists. The object index comes from the
        /// first cell as its 1-based number minus one. Cells [0, internal column count) go to the
        /// KNX side, and the next external-column-count cells go to the SM side. For example, with
        /// 5 internal and 7 external columns, cells 0–4 are internal and cells 5–11 are external.
        /// </summary>
        public override void UpdateObjectsFromRowInfo(DataGridViewRow oldDataRow, int rowIndex)
        {
            DataGridViewRow newDataRow = new DataGridViewRow();
            int i = Convert.ToInt32(oldDataRow.Cells[0].Value) - 1;
            for (int j = 0; j < mInternal.GetInternalCols().Count; j++)
            {
                // A cell that already belongs to a row cannot be added to another row, so each
                // cell is cloned and its value copied onto the clone.
                DataGridViewCell cell = (DataGridViewCell)oldDataRow.Cells[j].Clone();
                cell.Value = oldDataRow.Cells[j].Value;
                newDataRow.Cells.Add(cell);
            }
            mInternal.SaveThisRow(newDataRow, i);
            newDataRow = new DataGridViewRow();
            for (int j = mInternal.GetInternalCols().Count; j < mInternal.GetInternalCols().Count + mExternal.GetExternalCols().Count; j++)
            {
                DataGridViewCell cell = (DataGridViewCell)oldDataRow.Cells[j].Clone();
                cell.Value = oldDataRow.Cells[j].Value;
                newDataRow.Cells.Add(cell);
            }
            mExternal.SaveThisRow(newDataRow, i);
            // After both sides are saved, the row's addressing is recorded from the updated
            // objects.
            StoreUserAddress(i);
        }

        /// <summary>
        /// Passes the SM side's signal spec index, unit and outdoor-unit ids, together with the KNX
        /// sending address, enabled state, listening-address string and flag string, to
        /// AddressesStorer as one entry.
        /// </summary>
        private void StoreUserAddress(int idxConfig)
        {
            string list = JalvirixKnx.GetListeningGAString(this.mInternal._knxObjects[idxConfig].ListeningGAList);
            string flags = JalvirixKnx.GetFlagsStringFromObject(this.mInternal._knxObjects[idxConfig]);
            AddressesStorer.AddItem(this.mExternal._smObjects[idxConfig].signalSpecIndex, this.mInternal._knxObjects[idxConfig].SendingGA.AddressString, this.mInternal._knxObjects[idxConfig].Enabled,
                this.mExternal._smObjects[idxConfig].unitID, mExternal._smObjects[idxConfig].OUid, -1, false, list, flags);
        }

        /// <summary>
        /// Removes the pair at index from both lists, then renumbers every remaining object on each
        /// side so that its ConfigID and ExternalID equal its new position. For example, deleting
        /// index 1 from four objects leaves IDs 0, 1 and 2. Because IDs shift, callers deleting
        /// several objects must go from the highest index down.
        /// </summary>
        public override void DeleteObject(int index)
        {
            mInternal._knxObjects.RemoveAt(index);
            mExternal._smObjects.RemoveAt(index);
            mInternal.objectsCount = mInternal._knxObjects.Count;
            mExternal.objectsCount = mExternal._smObjects.Count;
            for (int i = 0; i < mInternal._knxObjects.Count; i++)
            {
                // Each entry is replaced by a copy that carries the new IDs, instead of being
                // edited where it sits.
                KnxComObject newC = new KnxComObject(mInternal._knxObjects[i]);
                newC.ConfigID = (short)i;
                newC.ExternalID = (short)i;
                mInternal._knxObjects[i] = newC;
            }
            for (int i = 0; i < mExternal._smObjects.Count; i++)
            {
                SMObject newC = new SMObject(mExternal._smObjects[i]);
                newC.configID = (short)i;
                newC.externalID = (short)i;
                mExternal._smObjects[i] = newC;
            }
        }

        public override bool IsRemovableRow(int index)
        {
            return false;
        }

        public override bool IsVirtualRow(int index)
        {
            if (mInternal._knxObjects[index].IsVirtual)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A row counts as a control row when its SM object is not a status signal.
        /// </summary>
        internal bool IsControl(int index)
        {
            if (!this.mExternal._smObjects[index].isStatus)
            {
                return true;
            }
            return false;
        }

        public override bool IsGeneralRow(int index)
        {
            if (mInternal._knxObjects[index].IsGeneral)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Alternates the KNX base colour by group: even group ids get the non-dark variant and odd
        /// ids the dark one.
        /// </summary>
        private Color GetColorTemplate(int groupID, bool dark)
        {
            if (groupID % 2 == 0)
            {
                return JalvirixColors.GetBaseColor(JalvirixColors.COLORS.BLUE_2_KNX, false);
            }
            return JalvirixColors.GetBaseColor(JalvirixColors.COLORS.BLUE_2_KNX, true);
        }

        /// <summary>
        /// Rows whose SM device is not enabled get the disabled fore colour. All other rows use
        /// black.
        /// </summary>
        public override Color GetRowForeColor(int objectIndex)
        {
            if (!this.mExternal.IsEnabledDevice(this.mExternal._smObjects[objectIndex]))
            {
                return JalvirixColors.FORE_CELL_DISABLED;
            }
            return Color.Black;
        }

        #endregion Update Objects

        #region CheckProject

        /// <summary>
        /// Runs the checks in order and stops at the first failure: at least one enabled object,
        /// KNX parameters, SM parameters (whose message is passed through), the capacity limits in
        /// CheckLicense, and finally the per-object checks. Success depends on firstError being -1
        /// after the object checks. A value other than -1 left there is reported as a SIGNAL error.
        /// </summary>
        public override bool CheckProject(ref int firstError, bool isDHCP, out ErrorCheckProject error, out string errorMessage)
        {
            errorMessage = "";

            if (!mInternal.CheckMinimumObjectEnabled())
            {
                error = ErrorCheckProject.NO_SIGNALS;
                return false;
            }


            if (!CheckKNXParams())
            {
                error = ErrorCheckProject.GENERAL;
                errorMessage = "Error checking KNX parameters";
                return false;
            }
            if (!mExternal.CheckSMParams(out errorMessage))
            {
                error = ErrorCheckProject.GENERAL;

                return false;
            }

            //Load Lists (Enabled).
            if (!CheckLicense(out errorMessage))
            {
                error = ErrorCheckProject.LICENSE;
                return false;
            }

            // The returned text is "0" when every enabled object passes. Otherwise it is the first
            // failing object's message.
            errorMessage = CheckObjects(ref firstError);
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

        private bool CheckKNXParams()
        {
            return true;
        }

        #endregion

        #region Other Checks

        /// <summary>
        /// Removes filter and operation references that point past the current end of mFilters or
        /// mOperations on both sides. For example, with 3 filters, indexes 0–2 are kept and 3 or
        /// above is removed. Each list is walked from the end so that RemoveAt does not shift
        /// entries that have not been visited yet. Each object is replaced by an edited copy.
        /// </summary>
        public override void UpdateConversionIndexes()
        {
            for (int i = 0; i < mInternal._knxObjects.Count; i++)
            {
                KnxComObject newObject = new KnxComObject(mInternal._knxObjects[i]);
                for (int k = newObject.FilterIDs.Count; k > 0; k--)
                {
                    if (newObject.FilterIDs[k - 1].ConversionIndex > mFilters.Count - 1)
                    {
                        newObject.FilterIDs.RemoveAt(k - 1);
                    }
                }

                for (int k = newObject.OperationIDs.Count; k > 0; k--)
                {
                    if (newObject.OperationIDs[k - 1].ConversionIndex > mOperations.Count - 1)
                    {
                        newObject.OperationIDs.RemoveAt(k - 1);
                    }
                }

                mInternal._knxObjects[i] = newObject;
            }
            for (int i = 0; i < mExternal._smObjects.Count; i++)
            {
                SMObject newObject = new SMObject(mExternal._smObjects[i]);
                for (int k = newObject.filterIDs.Count; k > 0; k--)
                {
                    if (newObject.filterIDs[k - 1].ConversionIndex > mFilters.Count - 1)
                    {
                        newObject.filterIDs.RemoveAt(k - 1);
                    }
                }

                for (int k = newObject.operationIDs.Count; k > 0; k--)
                {
                    if (newObject.operationIDs[k - 1].ConversionIndex > mOperations.Count - 1)
                    {
                        newObject.operationIDs.RemoveAt(k - 1);
                    }
                }

                mExternal._smObjects[i] = newObject;
            }
        }

        #endregion

        #region FormLoads

        /// <summary>
        /// Embeds the KNX form as a child control. It needs TopLevel false to be hosted inside
        /// another control, and it fills its host. Its change events are wired to this project's
        /// handlers before it is returned.
        /// </summary>
        public override Form LoadInternalForm()
        {
            frmInternalKNX_HVAC myfrm = (frmInternalKNX_HVAC)GetInternalForm();
            myfrm.UpdateInfo += UpdateInfoInternal;
            myfrm.TopLevel = false;
            myfrm.AutoScroll = true;
            myfrm.Dock = DockStyle.Fill;
            myfrm.SetVanesPosition(false);
            myfrm.UpdateOpMode += this.UpdateOpMode;
            myfrm.UpdateFanSpeed += this.UpdateFanSpeed;
            myfrm.UpdateVanePos += this.UpdateVanePos;
            myfrm.UpdateTempSensor += this.UpdateTempSensor;
            return myfrm;
        }

        /// <summary>
        /// Same hosting setup as the internal form. The SM form's unit events are wired to the unit
        /// handlers below.
        /// </summary>
        public override Form LoadExternalForm()
        {
            frmExternalSM myfrm = (frmExternalSM)GetExternalForm();
            myfrm.ModifyUnitNoUpdate += ModifyUnitNoUpdate;
            myfrm.AddRemoveUnit += AddRemoveUnit;
            myfrm.ModifyUnit += ModifyUnit;
            myfrm.InitializeUnits += InitializeUnits;
            myfrm.UpdateTemperatureMode += this.UpdateTemperatureMode;
            myfrm.TopLevel = false;
            myfrm.AutoScroll = true;
            myfrm.Dock = DockStyle.Fill;
            return myfrm;
        }

        #endregion

        #region Auxiliar

        /// <summary>
        /// Checks only enabled objects, in list order, and returns the first result that is not
        /// "0". It returns "0" when all pass or when no object is enabled.
        /// </summary>
        private string CheckObjects(ref int firstError)
        {
            List<KnxComObject> ENABLED_OBJECTS = mInternal._knxObjects.Where(x => x.Enabled).ToList();
            for (int i = 0; i < ENABLED_OBJECTS.Count; i++)
            {
                string result = mInternal.CheckProjectObjects(ENABLED_OBJECTS[i], ref firstError);
                if (result != "0")
                {
                    return result;
                }
            }
            return "0";
        }

        /// <summary>
        /// Fills temporary enabled lists and measures them against three limits: group addresses,
        /// associations and enabled objects. A limit of -1 means no limit. Each enabled KNX object
        /// is copied with ExternalID set to its position among enabled objects, and its SM partner
        /// is added at the same position, so the two enabled lists stay parallel. The lists are
        /// cleared only after all three limits pass.
        /// </summary>
        private bool CheckLicense(out string errorMessage)
        {
            mInternal._enabledKnxObjects = new List<KnxComObject>();
            mExternal._enabledSMObjects = new List<SMObject>();

            //Load the lists
            for (int i = 0; i < mInternal._knxObjects.Count; i++)
            {
                if (mInternal._knxObjects[i].Enabled)
                {
                    KnxComObject o = new KnxComObject(mInternal._knxObjects[i]);
                    o.ExternalID = (short)mInternal._enabledKnxObjects.Count;
                    mInternal._enabledKnxObjects.Add(o);
                    mExternal._enabledSMObjects.Add(mExternal._smObjects[i]);
                }
            }

            //General Addresses
            mInternal.MountGroupAddressesObject();
            GroupAddressObject ga = mInternal._groupAddresses;
            if (mInternal.maxGAddress != -1 && ga.Count > mInternal.maxGAddress)
            {
                errorMessage = Properties.Resources.error_maxGA + mInternal.maxGAddress;
                return false;
            }

            //Association Table
            mInternal.MountAssociationsObject();
            AssociationObject assoc = mInternal._associations;
            if (mInternal.maxAssociations != -1 && assoc.Count > mInternal.maxAssociations)
            {
                errorMessage = Properties.Resources.error_maxAssociations + mInternal.maxAssociations;
                return false;
            }

            //Signals
            if (mInternal.maxObjects != -1 && mInternal._enabledKnxObjects.Count > mInternal.maxObjects)
            {
                errorMessage = Properties.Resources.error_maxObjects + mInternal.maxObjects;
                return false;
            }


            //Clear the lists
            mExternal._enabledSMObjects.Clear();
            mInternal._enabledKnxObjects.Clear();
            errorMessage = "";
            return true;
        }

        #endregion Auxiliar

        #region Parser

        /// <summary>
        /// A line starting with "0" is parsed as a KNX change of value, and any other line as an SM
        /// one. If parsing throws, the error is logged and both id and value become -1. idProtocol
        /// and optParam1 are not read.
        /// </summary>
        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam1)
        {
            try
            {
                //Internal KNX is in Configuration Mode (New Protocol)
                if (line.StartsWith("0"))
                {
                    mInternal.ParseInternalChangeOfValue(line, ref value, ref id);
                    return;
                }
                //External SM is in Configuration Mode (New Protocol)
                else
                {
                    mExternal.ParseExternalChangeOfValue(line, ref value, ref id, true);
                    return;
                }
            }
            catch (Exception _ex)
            {

                JalvirixLog.WriteError("Error Parsing console COV. Error: " + _ex.Message, 0);
                id = -1;
                value = -1;
            }
        }

        /// <summary>
        /// Column 1 builds a KNX update line and any other column builds an SM one. Any exception
        /// is logged and yields an empty string.
        /// </summary>
        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int id, string priority = "16")
        {
            string line = "";
            try
            {
                if (columnIndex == 1)
                {
                    //Internal Line
                    line += mInternal.CreateInternalUpdateValueLine(value, id, rowIndex);
                    return line;
                }
                else
                {
                    //External Line
                    line += mExternal.CreateExternalUpdateValueLine(value, id);
                    return line;
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateUpdateValueLine: " + ex.Message, 0);
                return "";
            }
        }

        /// <summary>
        /// Follows the same column rule as CreateUpdateValueLine: column 1 asks the KNX side,
        /// otherwise the SM side. Returns an empty string on failure.
        /// </summary>
        public override string CreateAskValueLine(int columnIndex, int objConfigID)
        {
            try
            {
                string line;
                if (columnIndex == 1)
                {
                    line = mInternal.CreateInternalAskValueLine(objConfigID);
                }
                else
                {
                    line = mExternal.CreateExternalAskValueLine(objConfigID);
                }
                return line;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message, 0);
                return "";
            }

        }

        /// <summary>
        /// Returns the KNX ask line first and the SM ask line second. If either builder throws,
        /// both entries come back empty.
        /// </summary>
        public override string[] CreateAskValueLines(int objConfigID)
        {
            try
            {
                return new string[] {
                    mInternal.CreateInternalAskValueLine(objConfigID),
                    mExternal.CreateExternalAskValueLine(objConfigID)
                };
            }
            catch (Exception ex)
            {
                string[] lines = new string[2]
                {
                    "",
                    ""
                };
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message, 0);
                return lines;
            }
        }

        #endregion

        #region Excel

        /// <summary>
        /// Loads objects from imported grid rows. With addSignals the rows are appended; otherwise
        /// both lists are cleared first. List copies are taken beforehand so that any failure
        /// restores both sides to their previous contents. Each row is read from column 0 for the
        /// KNX side and from the internal column count onward for the SM side.
        /// </summary>
        public override void PopulateProjectFromDataGridView(DataGridView dgv_excel, bool addSignals)
        {
            mInternal._knxObjectsForRestore = new List<KnxComObject>();
            mInternal._knxObjectsForRestore = mInternal._knxObjects.ToList();

            mExternal._smObjectsForRestore = new List<SMObject>();
            mExternal._smObjectsForRestore = mExternal._smObjects.ToList();

            int i = -1;
            try
            {
                if (addSignals)
                {
                    for (i = 0; i < dgv_excel.Rows.Count; i++)
                    {
                        bool isVirtual = false;
                        //verify if the row is virtual
                        if (dgv_excel.Rows[i].Cells[mInternal.columnsCount + mExternal.COL_UNIT].Value.ToString() == "-")
                            isVirtual = true;
                        //Internal
                        KnxComObject e = mInternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], 0, mInternal.objectsCount, isVirtual);
                        mInternal._knxObjects.Add(e);
                        mInternal.objectsCount += 1;

                        //External
                        SMObject extObject = new SMObject(mExternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], mInternal.columnsCount, mExternal.objectsCount, isVirtual));
                        mExternal._smObjects.Add(extObject);
                        mExternal.objectsCount += 1;
                    }
                }
                else
                {
                    mInternal._knxObjects.Clear();
                    mExternal._smObjects.Clear();
                    mInternal.objectsCount = 0;
                    mExternal.objectsCount = 0;
                    for (i = 0; i < dgv_excel.Rows.Count; i++)
                    {
                        bool isVirtual = false;
                        //verify if the row is virtual
                        if (dgv_excel.Rows[i].Cells[mInternal.columnsCount + mExternal.COL_UNIT].Value.ToString() == "-")
                            isVirtual = true;
                        //Internal
                        KnxComObject e = mInternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], 0, mInternal.objectsCount, isVirtual);
                        mInternal._knxObjects.Add(e);
                        mInternal.objectsCount += 1;

                        //External
                        SMObject extObject = new SMObject(mExternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], mInternal.columnsCount, mExternal.objectsCount, isVirtual));
                        mExternal._smObjects.Add(extObject);
                        mExternal.objectsCount += 1;
                    }
                }

                mInternal.objectsCount = mInternal._knxObjects.Count;
                mExternal.objectsCount = mExternal._smObjects.Count;

                mInternal._knxObjectsForRestore.Clear();
                mExternal._smObjectsForRestore.Clear();
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                // i stays -1 only if the failure happened before the loop began. Otherwise the
                // message names the row index that failed, and the first open form is used as the
                // message box owner.
                if (i == -1)
                {
                    MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], Properties.Resources.message_unableUpdate, "",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], Properties.Resources.message_unableUpdateIndex + i, "",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                //restore the objects
                mInternal._knxObjects = this.mInternal._knxObjectsForRestore.ToList();
                mExternal._smObjects = this.mExternal._smObjectsForRestore.ToList();

                mInternal.objectsCount = mInternal._knxObjects.Count;
                mExternal.objectsCount = mExternal._smObjects.Count;

                mInternal._knxObjectsForRestore.Clear();
                mExternal._smObjectsForRestore.Clear();
            }
        }

        /// <summary>
        /// Validates an imported row in three steps: internal columns, then external columns, then
        /// conversions. RowValidation values are compared as ranked severities. If the internal
        /// check gives ERROR, that result is returned without running the other checks. An external
        /// result ranked above the internal one is returned with its own message. Otherwise the
        /// conversion result is returned when it ranks above the external one, and in every
        /// remaining case the internal result is returned.
        /// </summary>
        public override RowValidation CheckExcelRowIntegrity(DataGridViewRow row, out string errorMessage)
        {
            RowValidation result = RowValidation.OK;
            //Internal
            DataGridViewRow newDataRow = new DataGridViewRow();
            for (int j = 0; j < mInternal.GetInternalCols().Count; j++)
            {
                DataGridViewCell cell = (DataGridViewCell)row.Cells[j].Clone();
                cell.Value = row.Cells[j].Value;
                newDataRow.Cells.Add(cell);
                // Cloned cells are made editable so that the side's row check works on them
                // regardless of the source cell's read-only state.
                cell.ReadOnly = false;
            }
            result = mInternal.CheckThisExcelRow(newDataRow, out errorMessage);
            if (result != RowValidation.ERROR)
            {
                newDataRow = new DataGridViewRow();
                for (int j = mInternal.GetInternalCols().Count; j < mExternal.GetExternalCols().Count + mInternal.GetInternalCols().Count; j++)
                {
                    DataGridViewCell cell = (DataGridViewCell)row.Cells[j].Clone();
                    cell.Value = row.Cells[j].Value;
                    newDataRow.Cells.Add(cell);
                    cell.ReadOnly = false;
                }
                string errorMessage2 = "";
                RowValidation r2 = mExternal.CheckThisExcelRow(newDataRow, out errorMessage2);
                if (r2 > result)
                {
                    errorMessage = errorMessage2;
                    return r2;
                }
                else
                {
                    RowValidation r3 = CheckConversionRowIntegrity(row, null);
                    if (r3 > r2)
                    {
                        return r3;
                    }
                }
            }
            return result;
        }

        #endregion

        #region NotifyMessages

        /// <summary>
        /// Handles edits on the KNX form by control name. The new value is always stored, but the
        /// save flag is raised only when it differs from the stored one. Controls with other names
        /// are ignored.
        /// </summary>
        private void UpdateInfoInternal(object sender, EventArgs e)
        {
            Control ctr = (Control)sender;
            bool changes = false;
            switch (ctr.Name)
            {
                case "tb_physicalAddress":
                    int newAdd = JalvirixKnx.ConvertStringToPhysicalKNXAddress(ctr.Text);
                    if (mInternal.physicalAddress != newAdd) { changes = true; }
                    mInternal.physicalAddress = newAdd;
                    break;

                case "cb_useExtAddresses":
                    CheckBox bt = (CheckBox)ctr;
                    if (mInternal.useExtendedAddresses != bt.Checked) { changes = true; }
                    mInternal.useExtendedAddresses = bt.Checked;
                    break;
            }
            if (changes)
            {
                UpdateNeedSave(sender, e);
            }
        }

        /// <summary>
        /// Args hold the unit index, whether to refresh the grid, and whether a packet was sent. If
        /// the unit changed and is now disabled, its signals are deleted before the outdoor-unit
        /// signals are updated. If it has just become enabled, the outdoor-unit signals are updated
        /// first and then its signals are created. A unit that was enabled and stays enabled is
        /// only stored.
        /// </summary>
        private void AddRemoveUnit(object sender, EventArgs e)
        {
            MyEventArgs mye = (MyEventArgs)e;
            SMUnit newUnit = new SMUnit((SMUnit)sender);
            int unitIndex = (int)mye.Args[0];
            bool updateRows = (bool)mye.Args[1];
            bool packetSend = (bool)mye.Args[2];
            int newOU = newUnit.outdoorUnit; int oldOU = mExternal._unitList[unitIndex].outdoorUnit;
            bool newEnabled = newUnit.enabled; bool oldEnabled = mExternal._unitList[unitIndex].enabled;

            if (!JalvirixSM.SMUnitsEqual(newUnit, mExternal._unitList[unitIndex]))
            {
                mExternal._unitList[unitIndex] = newUnit;
                if (!mExternal._unitList[unitIndex].enabled)
                {
                    DeleteUnitSignals(mExternal._unitList[unitIndex]);
                    UpdateOUSignals(oldOU, newOU, unitIndex);
                }
                else if(newEnabled && !oldEnabled)
                {
                    UpdateOUSignals(oldOU, newOU, unitIndex);
                    CreateUnitSignals(mExternal._unitList[unitIndex]);
                }

                mInternal.objectsCount = mInternal._knxObjects.Count;
                mExternal.objectsCount = mExternal._smObjects.Count;

                if (updateRows)
                {
                    UpdateSignalsGridView("", e);
                    UpdateNeedSave("", e);
                }
            }
            else
            {
                // An unchanged unit still refreshes the grid and save flag, but only when both
                // flags are set.
                if (updateRows && packetSend)
                {
                    UpdateSignalsGridView("", e);
                    UpdateNeedSave("", e);
                }
            }
        }

        /// <summary>
        /// Args hold the unit index and whether a packet was sent. A changed, enabled unit has its
        /// signals deleted, outdoor-unit signals updated and signals recreated, in that order. A
        /// changed but disabled unit is stored without touching any signals and without raising the
        /// save flag.
        /// </summary>
        private void ModifyUnit(object sender, EventArgs e)
        {
            MyEventArgs mye = (MyEventArgs)e;
            SMUnit newUnit = new SMUnit((SMUnit)sender);
            int unitIndex = (int)mye.Args[0];
            bool packetSend = (bool)mye.Args[1];
            int newOU = newUnit.outdoorUnit; int oldOU = mExternal._unitList[unitIndex].outdoorUnit;

            if (!JalvirixSM.SMUnitsEqual(newUnit, mExternal._unitList[unitIndex]))
            {
                mExternal._unitList[unitIndex] = newUnit;
                if (newUnit.enabled)
                {
                    DeleteUnitSignals(mExternal._unitList[unitIndex]);
                    UpdateOUSignals(oldOU, newOU, unitIndex);
                    CreateUnitSignals(mExternal._unitList[unitIndex]);
                    mInternal.objectsCount = mInternal._knxObjects.Count;
                    mExternal.objectsCount = mExternal._smObjects.Count;

                    // The grid is refreshed only when a packet was sent, but the save flag is
                    // raised either way.
                    if (packetSend)
                    {
                        UpdateSignalsGridView("", e);
                    }
                    UpdateNeedSave("", e);
                }
            }
        }

        /// <summary>
        /// Replaces the unit list with a copy of the sender's list, removes every SM object tied to
        /// a unit or outdoor unit along with its KNX partner, and then rebuilds signals for the
        /// outdoor units and for each enabled unit.
        /// </summary>
        private void InitializeUnits(object sender, EventArgs e)
        {
            List<SMUnit> newUnits = (List<SMUnit>)sender;
            mExternal._unitList = newUnits.ToList();

            //Now we create (or delete) all necessary rows.
            foreach (SMObject obj in mExternal._smObjects.Where(x => x.unitID != -1 || x.OUid != -1).ToList().OrderByDescending(x => x.configID).ToList())
            {
                DeleteObject(obj.configID);
            }

            InitializeOUSignals();
            foreach (SMUnit unit in mExternal._unitList)
            {
                if (unit.enabled)
                {
                    CreateUnitSignals(unit);
                    mInternal.objectsCount = mInternal._knxObjects.Count;
                    mExternal.objectsCount = mExternal._smObjects.Count;
                }
            }
            UpdateSignalsGridView("", e);
            UpdateNeedSave("", e);
        }

        /// <summary>
        /// Stores a changed unit and raises the save flag, but leaves every signal and the grid
        /// untouched.
        /// </summary>
        private void ModifyUnitNoUpdate(object sender, EventArgs e)
        {
            MyEventArgs mye = (MyEventArgs)e;
            SMUnit newUnit = new SMUnit((SMUnit)sender);
            int unitIndex = (int)mye.Args[0];
            if (!JalvirixSM.SMUnitsEqual(newUnit, mExternal._unitList[unitIndex]))
            {
                mExternal._unitList[unitIndex] = newUnit;
                UpdateNeedSave("", e);
            }
        }

        #endregion NotifyMessages
    }
}
