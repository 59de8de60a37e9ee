/*
 * Builds and maintains the per-object rows of the internal BACnet configuration grid. Each
 * PopulateCell method creates one cell for a BACNetSrvObject, appends it to the given row and
 * decides editability from the object's kind and the AutoBacName, ForceName, IsFixed or forced
 * flags, so a row's cell order is the order in which these methods are called. The
 * notification-class and state-text cells carry buttons that open selection dialogs and rewrite
 * the cell text; the notification one also writes its result into BacObjects. The remaining
 * methods keep notification and state-table indexes in BacObjects consistent after deletions,
 * recompute state counts, build an object-ID table sorted by objectID and create the grid columns.
 */
using FileDlgExtenders;
using QuameTix.Forms;
using QuameTix.Forms.Controls;
using Ookii.Dialogs;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;

namespace QuameTix.Protocols.BAC.Internal
{
    public partial class InternalBacNet : InternalProtocol
    {
        /// <summary>
        /// Populates the bacnet object enabled cell
        /// </summary>
        void PopulateCellEnabled(BACNetSrvObject bacObject, DataGridViewRow row)
        {
            DataGridViewCheckBoxCell cellEnabled = new DataGridViewCheckBoxCell();
            // The check box shows whether the object is active, taken straight from
            // bacObject.Active.
            cellEnabled.Value = bacObject.Active;
            cellEnabled.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            row.Cells.Add(cellEnabled);
        }

        /// <summary>
        /// Populates the bacnet object description cell
        /// </summary>
        void PopulateCellDescription(BACNetSrvObject bacObject, DataGridViewRow row, int maxLength = InternalBacNet.MAX_TOTAL_BYTES_DESCRIPTION)
        {
            DataGridViewTextBoxCell cellDescription = new DataGridViewTextBoxCell();
            cellDescription.Value = bacObject.Description;
            // MaxInputLength limits how many characters the user can type into the cell; callers
            // that pass nothing get MAX_TOTAL_BYTES_DESCRIPTION.
            cellDescription.MaxInputLength = maxLength;
            row.Cells.Add(cellDescription);
            // With automatic naming on, the description cannot be edited by hand.
            cellDescription.ReadOnly = this.AutoBacName;
        }

        /// <summary>
        /// Populates the bacnet object name cell
        /// </summary>
        void PopulateCellBACName(BACNetSrvObject bacObject, DataGridViewRow row, string forcedName)
        {
            DataGridViewTextBoxCell cellBACname = new DataGridViewTextBoxCell();
            // Precedence: a non-empty forcedName wins, then ForceName shows the plain Name, then
            // AutoBacName shows Prefix followed by Name (Prefix "P" and Name "T1" give "PT1"),
            // otherwise the plain Name. A null forcedName is not equal to "" and so is used as the
            // value.
            if (forcedName != "")
                cellBACname.Value = forcedName;
            else if (ForceName)
                cellBACname.Value = bacObject.Name;
            else if (AutoBacName)
                cellBACname.Value = bacObject.Prefix + bacObject.Name; //autoname 
            else
                cellBACname.Value = bacObject.Name;
            cellBACname.MaxInputLength = InternalBacNet.MAX_BACNAME_LENGTH;
            row.Cells.Add(cellBACname);
            cellBACname.ReadOnly = this.AutoBacName;
        }

        /// <summary>
        /// Populates the bacnet object type cell
        /// </summary>
        void PopulateCellBACType(BACNetSrvObject bacObject, DataGridViewRow row, bool forceType, List<BacnetType> types = null)
        {
            DataGridViewComboBoxCell cellBACtype = new DataGridViewComboBoxCell();
            // Fills the cell's item list with the BACnet types, restricted to the given list when
            // one is passed, before the value is set so the value can match an item.
            cellBACtype = JalvirixBACnet.PopulateTypesComboBox(cellBACtype, false, types);
            cellBACtype.FlatStyle = FlatStyle.Flat;
            // DisplayStyle Nothing hides the drop-down button until the cell is edited.
            cellBACtype.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            cellBACtype.Value = JalvirixBACnet.ParseBacTypeString(bacObject.TypeIndex);
            row.Cells.Add(cellBACtype);
            // Fixed objects and callers that force the type both lock the type cell.
            cellBACtype.ReadOnly = bacObject.IsFixed || forceType;
        }

        /// <summary>
        /// Populates the bacnet object instance (ID) cell
        /// </summary>
        void PopulateCellBACInstance(BACNetSrvObject bacObject, DataGridViewRow row, bool forceInstance)
        {
            DataGridViewTextBoxCell cellBACinstance = new DataGridViewTextBoxCell();
            // The instance is stored as text, so whatever reads it back must parse it to a number.
            cellBACinstance.Value = bacObject.BacInstance.ToString();
            cellBACinstance.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            row.Cells.Add(cellBACinstance);
            // Forced instances cannot be edited here.
            cellBACinstance.ReadOnly = forceInstance;
        }

        /// <summary>
        /// Populates the bacnet object units cell
        /// </summary>
        void PopulateCellUnits(BACNetSrvObject bacObject, DataGridViewRow row)
        {
            // Each row gets its own clone of the shared unitsComboBox prototype, so all unit cells
            // share the same grouped item list without sharing one cell instance.
            GroupedComboBoxCell cellBACUnits = (GroupedComboBoxCell)this.unitsComboBox.Clone();
            // The cell value is the unit's index, not its text.
            cellBACUnits.Value = bacObject.BacUnits.index;
            row.Cells.Add(cellBACUnits);
            // Units only mean something for analog objects, so only those are editable.
            if (JalvirixBACnet.ObjectIsAnalog(bacObject))
            {
                cellBACUnits.ReadOnly = false;
            }
            else
            {
                cellBACUnits.ReadOnly = true;
            }

            // IsFixed is checked last so it overrides the analog rule and locks units for fixed
            // objects.
            if (bacObject.IsFixed)
            {
                cellBACUnits.ReadOnly = true;
            }

        }

        /// <summary>
        /// Populates the bacnet object notification class cell
        /// </summary>
        void PopulateCellNC(int cfgId, DataGridViewRow row)
        {
            // cfgId is the zero-based position of this row's object in BacObjects; it sets the
            // initial text and is reassigned inside the handler when the button is clicked.
            DataGridViewTextButtonCell ncCell = new DataGridViewTextButtonCell();
            ncCell.ButtonClickHandler += delegate (object o, TextButton.TextButtonEventArgs e)
            {
                // The code expects the button control's grandparent to be the DataGridView; any
                // other parent chain makes the cast throw.
                var c = (Control)o;
                var cell = ((DataGridView)c.Parent.Parent).SelectedCells[0];
                var r = ((DataGridView)c.Parent.Parent).Rows[cell.RowIndex];
                // Column 0 holds the one-based row number, so a number cell holding "5" maps to
                // BacObjects index 4.
                cfgId = Convert.ToInt32(r.Cells[0].Value.ToString()) - 1;
                BACNetSrvObject currentEditedObject = BacObjects[cfgId];
                List<BACNetSrvObject> selectedRows = new List<BACNetSrvObject>();
                // Bulk edit: every selected cell must be in the notification column, otherwise the
                // handler returns without opening the dialog and without setting e.Handled.
                foreach (var item in ((DataGridView)c.Parent.Parent).SelectedCells)
                {
                    if (((DataGridViewCell)item).ColumnIndex != this.COL_NC)
                        return;
                    // Each selected row is resolved to its object through the same one-based
                    // number in column 0.
                    selectedRows.Add(BacObjects[Convert.ToInt32(((DataGridView)c.Parent.Parent).Rows[((DataGridViewCell)item).RowIndex].Cells[0].Value.ToString()) - 1]);
                }
                foreach (BACNetSrvObject item in selectedRows)
                {
                    // All selected objects must share the clicked object's TypeIndex; a mixed
                    // selection leaves everything unchanged.
                    if (item.TypeIndex != currentEditedObject.TypeIndex)
                        return;
                }

                // The dialog is seeded with the clicked object and the current notification-class
                // list, and disposed when the block ends.
                using (frmNCSelection frmNotif = new frmNCSelection(currentEditedObject, NcList))
                {
                    frmNotif.ShowDialog();
                    if (frmNotif.DialogResult == DialogResult.OK)
                    {
                        // Only an OK result changes data; the clicked object is replaced by the
                        // dialog's edited copy.
                        BacObjects[cfgId] = frmNotif.ModifiedObject;

                        for (int iCount = 0; iCount < selectedRows.Count; iCount++)
                        {
                            // Selected objects are indexed by ConfigID here, while the row lookup
                            // above used the row number, so the code relies on each object's
                            // ConfigID matching its position in BacObjects.
                            int intIndex = selectedRows[iCount].ConfigID;
                            BacObjects[intIndex].NcConfig = frmNotif.ModifiedObject.NcConfig;
                        }

                        // -1 marks no notification class and is shown as "-".
                        if (frmNotif.ModifiedObject.NcConfig.NotificationIndex == -1)
                        {
                            e.Text = "-";
                        }
                        else
                        {
                            e.Text = frmNotif.ModifiedObject.NcConfig.NotificationIndex.ToString();
                        }
                        // Flags the configuration as changed so it will be offered for saving.
                        UpdateNeedSave(string.Empty,e);
                    }
                }
                // Marked handled whenever the dialog was shown, whether the user confirmed or
                // cancelled.
                e.Handled = true;
            };

            // Initial text: "-" for no notification class, otherwise the stored NotificationIndex.
            if (BacObjects[cfgId].NcConfig.NotificationIndex == -1)
            {
                ncCell.Value = "-";
            }
            else
            {
                ncCell.Value = BacObjects[cfgId].NcConfig.NotificationIndex.ToString();
            }

            row.Cells.Add(ncCell);
        }

        /// <summary>
        /// Populates the bacnet object state text cell
        /// </summary>
        void PopulateCellStateText(int cfgId, DataGridViewRow row)
        {
            DataGridViewTextButtonCell mapValueCell = new DataGridViewTextButtonCell();
            mapValueCell.ButtonClickHandler += delegate (object o, TextButton.TextButtonEventArgs e)
            {
                var c = (Control)o;
                var cell = ((DataGridView)c.Parent.Parent).SelectedCells[0];
                var r = ((DataGridView)c.Parent.Parent).Rows[cell.RowIndex];
                // Same row lookup as the notification handler: column 0 holds the one-based
                // number, so subtract 1 to get the BacObjects index.
                cfgId = Convert.ToInt32(r.Cells[0].Value.ToString()) - 1;
                BACNetSrvObject currentEditedObject = BacObjects[cfgId];
                if (JalvirixBACnet.ObjectIsMultistate(currentEditedObject))
                {
                    // The selector is seeded with the index parsed from the cell's current text,
                    // so the current entry can be preselected.
                    using (frmMultiStateSelectorText frmMapping = new frmMultiStateSelectorText(MultiStateValues.ToList(), ParseLutIndex(e.Text)))
                    {
                        frmMapping.ShowDialog();
                        // A SelectedIndex of -1 leaves the cell text unchanged.
                        if (frmMapping.SelectedIndex != -1)
                        {
                            // A SelectedIndex equal to MAX_TOTAL_BYTES_DESCRIPTION is shown as
                            // "-".
                            if (frmMapping.SelectedIndex == InternalBacNet.MAX_TOTAL_BYTES_DESCRIPTION)
                            {
                                e.Text = "-";
                            }
                            else
                            {
                                // Text format is "index: first text; second text", with "(...)"
                                // added when the entry has more than two texts; index 2 with texts
                                // Off, On, Auto gives "2: Off; On(...)".
                                e.Text = frmMapping.SelectedIndex.ToString() + ": " + this.MultiStateValues[frmMapping.SelectedIndex].TextsList[0] + "; " + this.MultiStateValues[frmMapping.SelectedIndex].TextsList[1];
                                if (MultiStateValues[frmMapping.SelectedIndex].ElementsCount > 2)
                                {
                                    e.Text += "(...)";
                                }

                            }

                        }
                        // Set for multistate objects even when nothing was chosen; for objects
                        // that are neither multistate nor binary the handler does nothing and
                        // e.Handled stays as it was.
                        e.Handled = true;
                    }


                }
                else if (JalvirixBACnet.ObjectIsBinary(currentEditedObject))
                {
                    using (frmBinaryStateSelector frmBinary = new frmBinaryStateSelector(this.BinaryStateValues.ToList(), ParseLutIndex(e.Text)))
                    {
                        frmBinary.ShowDialog();
                        if (frmBinary.SelectedIndex != -1)
                        {
                            if (frmBinary.SelectedIndex == InternalBacNet.MAX_TOTAL_BYTES_DESCRIPTION)
                            {
                                e.Text = "-";
                            }
                            else
                            {
                                // Binary entries show "index: active text; inactive text", e.g.
                                // "0: On; Off".
                                e.Text = frmBinary.SelectedIndex.ToString() + ": " + this.BinaryStateValues[frmBinary.SelectedIndex].ActiveText + "; " + this.BinaryStateValues[frmBinary.SelectedIndex].InactiveText;

                            }
                        }
                        e.Handled = true;

                    }
                }
            };
            // Initial text uses the same formats as the handler; a LutIndex other than -1 on an
            // object that is neither multistate nor binary leaves the cell value unset.
            if (BacObjects[cfgId].LutIndex == -1)
            {
                mapValueCell.Value = "-";
            }
            else if (JalvirixBACnet.ObjectIsMultistate(BacObjects[cfgId]))
            {
                mapValueCell.Value = BacObjects[cfgId].LutIndex.ToString() + ": " + MultiStateValues[BacObjects[cfgId].LutIndex].TextsList[0] + "; " + MultiStateValues[BacObjects[cfgId].LutIndex].TextsList[1];
                if (MultiStateValues[BacObjects[cfgId].LutIndex].ElementsCount > 2)
                {
                    mapValueCell.Value += "(...)";
                }
            }
            else if (JalvirixBACnet.ObjectIsBinary(BacObjects[cfgId]))
            {
                mapValueCell.Value = BacObjects[cfgId].LutIndex.ToString() + ": " + BinaryStateValues[BacObjects[cfgId].LutIndex].ActiveText + "; " + BinaryStateValues[BacObjects[cfgId].LutIndex].InactiveText;
            }
            row.Cells.Add(mapValueCell);
            // Analog objects have no state texts, so their cell is locked.
            if (JalvirixBACnet.ObjectIsAnalog(BacObjects[cfgId]))
            {
                mapValueCell.ReadOnly = true;
            }
            else
            {
                mapValueCell.ReadOnly = false;
            }

            // ForceName locks the state-text cell whatever the object kind, and is applied last so
            // it overrides the analog rule.
            if (this.ForceName)
            {
                mapValueCell.ReadOnly = true;
            }
        }

        /// <summary>
        /// Populates the bacnet object number of states cell
        /// </summary>
        void PopulateCellNumberOfStates(BACNetSrvObject bacObject, DataGridViewRow row)
        {
            DataGridViewTextBoxCell numberStateCell = new DataGridViewTextBoxCell();
            // A StatesCount of -1 is shown as "-".
            numberStateCell.Value = ParseNumOfstatesFromString(bacObject.StatesCount);
            numberStateCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            row.Cells.Add(numberStateCell);
            //Binary variables num of states is a fixed field
            if (JalvirixBACnet.ObjectIsBinary(bacObject) || JalvirixBACnet.ObjectIsAnalog(bacObject) || bacObject.LutIndex != -1)
            {
                numberStateCell.ReadOnly = true;
            }
            else
            {
                numberStateCell.ReadOnly = false;
            }

            // ForceName is applied last and locks the count in every case.
            if (ForceName)
            {
                numberStateCell.ReadOnly = true;
            }
        }

        /// <summary>
        /// Populates the bacnet object relinquish default cell
        /// </summary>
        void PopulateCellRelinquishDefault(BACNetSrvObject bacObject, DataGridViewRow row)
        {
            DataGridViewTextBoxCell relinquishCell = new DataGridViewTextBoxCell();
            // A RelinquishDefault of -1 is shown as "-".
            relinquishCell.Value = this.ParseRDFromString(bacObject.RelinquishDefault);
            relinquishCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            row.Cells.Add(relinquishCell);
            // Value and input objects get a read-only relinquish default; every other kind may
            // edit it.
            if (JalvirixBACnet.ObjectIsValue(bacObject) || JalvirixBACnet.ObjectIsInput(bacObject))
            {
                relinquishCell.ReadOnly = true;
            }
            else
            {
                relinquishCell.ReadOnly = false;
            }
        }

        /// <summary>
        /// Populates the bacnet object COV increment cell
        /// </summary>
        void PopulateCellCOVIncrement(BACNetSrvObject bacObject, DataGridViewRow row)
        {
            DataGridViewTextBoxCell covIncrementCell = new DataGridViewTextBoxCell();
            // A Cov of -1 is shown as "-"; only analog objects may edit the increment.
            covIncrementCell.Value = this.ParseCOVFromString(bacObject.Cov);
            covIncrementCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            row.Cells.Add(covIncrementCell);
            if (JalvirixBACnet.ObjectIsAnalog(bacObject))
            {
                covIncrementCell.ReadOnly = false;
            }
            else
            {
                covIncrementCell.ReadOnly = true;
            }
        }

        /// <summary>
        /// After deleting a notification class, updates the BACNet Objects notification indexes
        /// </summary>
        /// <param name="deletedNC"></param>
        public void DeleteNCIdx(List<int> deletedNC)
        {
            // Each object is copied, its index recomputed, the copy stored back and the grid's
            // notification cell refreshed, so the grid shows "-" for cleared links; every object
            // is refreshed even when its index did not change.
            for (int i = 0; i < BacObjects.Count; i++)
            {
                BACNetSrvObject tmpObj = new BACNetSrvObject(BacObjects[i]);
                tmpObj.NcConfig.NotificationIndex = this.CalculateNCTIndexAfterDeleting(tmpObj.NcConfig.NotificationIndex, deletedNC);
                BacObjects[i] = tmpObj;
                UpdateObjectInDataGridView(new CellModificationModel() { ColIndex = COL_NC, ObjIndex = tmpObj.ConfigID, NewValue = tmpObj.NcConfig.NotificationIndex == -1 ? "-" : tmpObj.NcConfig.NotificationIndex.ToString() }, new EventArgs());
            }
        }

        /// <summary>
        /// Checks every bacnet object in order to remove incorrect notification indexes (which aren't present at the list)
        /// </summary>
        internal void UpdateAllNCIndexes()
        {
            // Same copy, replace and refresh pattern as DeleteNCIdx, but validated against the
            // current NcList rather than a list of deleted entries.
            for (int i = 0; i < BacObjects.Count; i++)
            {
                BACNetSrvObject tmpObj = new BACNetSrvObject(BacObjects[i]);
                tmpObj.NcConfig.NotificationIndex = this.GetNCIndex(tmpObj.NcConfig.NotificationIndex);
                BacObjects[i] = tmpObj;
                UpdateObjectInDataGridView(new CellModificationModel() { ColIndex = COL_NC, ObjIndex = tmpObj.ConfigID, NewValue = tmpObj.NcConfig.NotificationIndex == -1 ? "-" : tmpObj.NcConfig.NotificationIndex.ToString() }, new EventArgs());
            }
        }

        /// <summary>
        /// NotificationIndex holds the BacInstance of a notification class, not a list position:
        /// with instances {1, 3} in NcList, 3 is kept and 2 becomes -1; -1 is returned unchanged.
        /// </summary>
        private int GetNCIndex(int currentNC)
        {
            if (currentNC == -1)
                return -1;
            if (this.NcList.FindIndex(x => x.BacInstance == currentNC) > -1)
                return currentNC;
            return -1;

        }

        /// <summary>
        /// Calculates the new notification index in a bacnet object after deleting
        /// </summary>
        /// <param name="ncIndex">Notification index</param>
        /// <param name="deletedNC">List of deleted notification indexes</param>
        private int CalculateNCTIndexAfterDeleting(int ncIndex, List<int> deletedNC)
        {
            // Notification indexes are instance numbers, so deleting a class only clears matching
            // links and never shifts the others; an empty list returns the index unchanged.
            for (int i = 0; i < deletedNC.Count; i++)
            {
                if (ncIndex == -1)
                    return -1;
                else if (ncIndex == deletedNC[i])
                    return -1;
            }
            return ncIndex;
        }

        /// <summary>
        /// Calculates the new LUT index in a bacnet object after deleting
        /// </summary>
        /// <param name="lutIndex">LutIndex</param>
        /// <param name="rowsDeleted">List of deleted LUT indexes</param>
        private int CalculateLUTIndexAfterDeleting(int lutIndex, List<int> rowsDeleted)
        {

            // LUT indexes are list positions, so each deleted row below the index shifts it down:
            // index 5 with deleted rows [1, 3] goes 5 to 4 (5 > 1), then 4 to 3 (4 > 3), and
            // returns 3. An index equal to a deleted row at its turn becomes -1.
            for (int i = 0; i < rowsDeleted.Count; i++)
            {
                if (lutIndex == -1) return -1;
                else if (lutIndex == rowsDeleted[i]) return -1;
                else if (lutIndex > rowsDeleted[i]) lutIndex--;
            }
            return lutIndex;
        }

        /// <summary>
        /// Rebuilds the object-ID table from scratch each call, so earlier contents are discarded.
        /// </summary>
        internal void FillBacOnbjectAuxTable()
        {
            this.BacObjectIdTable = new List<BACNetObjectIDStruct>();
            foreach (BACNetSrvObject obj in this.EnabledBacObjects)
            {
                BACNetObjectIDStruct objID = new BACNetObjectIDStruct();
                objID.objectID = obj.ObjectID;
                objID.externalID = obj.ExternalID;
                // Enabled objects are real entries tied to their ExternalID.
                objID.isVirtual = false;
                objID.isGeneral = false;
                this.BacObjectIdTable.Add(objID);
            }
            foreach (BACNetSrvObject item in this.ErrorSignals)
            {
                BACNetObjectIDStruct objID = new BACNetObjectIDStruct();
                objID.objectID = item.ObjectID;
                objID.externalID = item.ExternalID;
                // Error signals are the only entries marked virtual.
                objID.isVirtual = true;
                objID.isGeneral = false;
                this.BacObjectIdTable.Add(objID);
            }
            foreach (NotificationClassObject obj in this.NcList)
            {
                BACNetObjectIDStruct objID = new BACNetObjectIDStruct();
                objID.objectID = obj.ObjectId;
                // Notification classes, calendars, schedules and trend logs have no external link,
                // so externalID is -1; isGeneral is not set for them and keeps its default.
                objID.externalID = -1;
                objID.isVirtual = false;
                this.BacObjectIdTable.Add(objID);
            }

            foreach (BACCalendar obj in this.Calendars)
            {
                BACNetObjectIDStruct objID = new BACNetObjectIDStruct();
                objID.objectID = obj.ObjectID;
                objID.externalID = -1;
                objID.isVirtual = false;
                this.BacObjectIdTable.Add(objID);
            }

            foreach (BacSchedule obj in this.Schedules)
            {
                BACNetObjectIDStruct objID = new BACNetObjectIDStruct();
                objID.objectID = obj.ObjectID;
                objID.externalID = -1;
                objID.isVirtual = false;
                this.BacObjectIdTable.Add(objID);
            }

            foreach (BacTrendLog obj in this.TrendLogs)
            {
                BACNetObjectIDStruct objID = new BACNetObjectIDStruct();
                objID.objectID = obj.ObjectId;
                objID.externalID = -1;
                objID.isVirtual = false;
                this.BacObjectIdTable.Add(objID);
            }
            // OrderBy is stable, so entries with equal objectID keep the order in which they were
            // added above.
            this.BacObjectIdTable = this.BacObjectIdTable.OrderBy(x => x.objectID).ToList();
        }

        /// <summary>
        /// After deleting a LUT item, updates the BACNet Objects mapping indexes
        /// </summary>
        /// <param name="rowsDeleted"></param>
        public void DeleteStateIndex(List<int> rowsDeleted, bool isBinary = false)
        {
            for (int i = 0; i < this.BacObjects.Count; i++)
            {
                if (!isBinary && JalvirixBACnet.ObjectIsMultistate(BacObjects[i]))
                {
                    BACNetSrvObject tmpObj = new BACNetSrvObject(BacObjects[i]);
                    // The index is shifted or cleared by CalculateLUTIndexAfterDeleting before the
                    // new display text is built from it, so the text uses the post-deletion
                    // position.
                    tmpObj.LutIndex = this.CalculateLUTIndexAfterDeleting(tmpObj.LutIndex, rowsDeleted);
                    BacObjects[i] = tmpObj;
                    // The refreshed text uses the same "index: text; text(...)" format as
                    // PopulateCellStateText, or "-" when the link was cleared.
                    UpdateObjectInDataGridView(new CellModificationModel()
                    {
                        ColIndex = COL_MAPVALUE,
                        ObjIndex = tmpObj.ConfigID,
                        NewValue = (tmpObj.LutIndex == -1) ? "-" : tmpObj.LutIndex.ToString() + ": " + MultiStateValues[tmpObj.LutIndex].TextsList[0].ToString() + "; " + MultiStateValues[tmpObj.LutIndex].TextsList[1].ToString() + ((MultiStateValues[tmpObj.LutIndex].ElementsCount > 2) ? "(...)" : "")
                    }, new EventArgs());
                }
                else if (isBinary && JalvirixBACnet.ObjectIsBinary(BacObjects[i]))
                {
                    BACNetSrvObject tmpObj = new BACNetSrvObject(BacObjects[i]);
                    tmpObj.LutIndex = this.CalculateLUTIndexAfterDeleting(tmpObj.LutIndex, rowsDeleted);
                    BacObjects[i] = tmpObj;
                    UpdateObjectInDataGridView(new CellModificationModel()
                    {
                        ColIndex = COL_MAPVALUE,
                        ObjIndex = tmpObj.ConfigID,
                        NewValue = (tmpObj.LutIndex == -1) ? "-" : tmpObj.LutIndex.ToString() + ": " + BinaryStateValues[tmpObj.LutIndex].ActiveText + "; " + BinaryStateValues[tmpObj.LutIndex].InactiveText
                    }, new EventArgs());

                }
            }
        }

        /// <summary>
        /// Recomputes StatesCount for every object from its kind and mapping; the grid cells are
        /// not refreshed here.
        /// </summary>
        public void UpdateNumOfStates()
        {
            for (int i = 0; i < BacObjects.Count; i++)
            {
                BACNetSrvObject tmpObj = new BACNetSrvObject(BacObjects[i]);
                tmpObj.StatesCount = this.CalculateNumOfStates(tmpObj);
                BacObjects[i] = tmpObj;
            }
        }

        /// <summary>
        /// Obtains the local number of states from the bacnet model or the value mapped to a mapping index
        /// </summary>
        /// <param name="newObject">New object that will be the updated value for the local object at the index position</param>
        int CalculateNumOfStates(BACNetSrvObject newObject)
        {
            // Binary objects always have 2 states, multistate objects take the mapped entry's
            // ElementsCount, or 65535 (2^16 - 1) when unmapped, and every other kind gets -1.
            try
            {
                if (JalvirixBACnet.ObjectIsBinary(newObject))
                {
                    return 2;
                }
                else if (JalvirixBACnet.ObjectIsMultistate(newObject))
                {
                    if (newObject.LutIndex != -1)
                    {
                        return MultiStateValues[newObject.LutIndex].ElementsCount;
                    }
                    else
                    {
                        return (int)Math.Pow(2, 16) - 1;
                    }
                }
                else
                    return -1;
            }
            catch (Exception ex)
            {
                // Any exception, for example from a LutIndex with no matching entry, is logged and
                // reported as -1, which the grid shows as "-".
                JalvirixLog.WriteError("Unable to CalculateNumOfStates. ", ex);
                return -1;
            }
        }

        /// <summary>
        /// Obtains a string that represents the COV value
        /// </summary>
        object ParseCOVFromString(float cov)
        {
            // -1 is the "not set" sentinel for COV; the exact float comparison matches only a
            // stored -1.
            if (cov == -1)
            {
                return "-";
            }
            else
            {
                return cov.ToString();
            }
        }

        /// <summary>
        /// Obtains a string that represents the Relinquish value
        /// </summary>
        object ParseRDFromString(float rd)
        {
            // -1 is the "not set" sentinel for the relinquish default and is shown as "-".
            if (rd == -1)
            {
                return "-";
            }
            else
            {
                return rd.ToString();
            }
        }

        /// <summary>
        /// Obtains a string that represents the number of states
        /// </summary>
        string ParseNumOfstatesFromString(int numstates)
        {
            // -1 marks a count that does not apply and is shown as "-".
            if (numstates == -1)
            {
                return "-";
            }
            else
            {
                return numstates.ToString();
            }
        }

        public override Form GetMyForm()
        {
            // A new form instance is created on every call.
            return new frmInternalBacnet();
        }

        public override List<DataGridViewColumn> GetInternalCols()
        {
            // Returns the column fields as they stand, so InitializeDataColumns must have run for
            // them to hold the configured columns.
            return new List<DataGridViewColumn>()
            {
                ch_number,
                ch_active,
                ch_description,
                ch_bacName,
                ch_bacType,
                ch_bacID,
                ch_units,
                ch_nc,
                ch_map,
                ch_numStates,
                ch_relDefault,
                ch_covIncrement
            };
        }

        /// <summary>
        /// Generate the datagridview columns and initialize them
        /// </summary>
        public void InitializeDataColumns()
        {
            // These three template cells are shared by several columns rather than created per
            // column.
            DataGridViewCell cellText = new DataGridViewTextBoxCell();
            DataGridViewCell cellCombo = new DataGridViewComboBoxCell();
            DataGridViewCheckBoxCell cellCheck = new DataGridViewCheckBoxCell();

            this.ch_number = new DataGridViewColumn();
            this.ch_number.SortMode = DataGridViewColumnSortMode.Automatic;
            this.ch_number.Name = QuameTix.Properties.Resources.bacnet_index;
            this.ch_number.Width = 35;
            this.ch_number.ReadOnly = true;
            // The number column is read-only; its one-based value is what the button handlers use
            // to find an object in BacObjects.
            this.ch_number.CellTemplate = cellText;
            this.ch_number.ToolTipText = QuameTix.Properties.Resources.bacnet_indexTooltip;

            this.ch_active = new DataGridViewCheckBoxColumn();
            this.ch_active.SortMode = DataGridViewColumnSortMode.Automatic;
            this.ch_active.Name = QuameTix.Properties.Resources.bacnet_active;
            this.ch_active.ReadOnly = false;
            this.ch_active.Width = 50;
            this.ch_active.CellTemplate = cellCheck;
            this.ch_active.ToolTipText = QuameTix.Properties.Resources.bacnet_activeTooltip;

            this.ch_description = new DataGridViewColumn();
            this.ch_description.Name = QuameTix.Properties.Resources.bacnet_description;
            this.ch_description.Width = 250;
            this.ch_description.SortMode = DataGridViewColumnSortMode.Automatic;
            this.ch_description.Visible = true;
            this.ch_description.CellTemplate = cellText;
            this.ch_description.ToolTipText = QuameTix.Properties.Resources.bacnet_descriptionTooltip;

            this.ch_bacID = new DataGridViewColumn();
            this.ch_bacID.Name = QuameTix.Properties.Resources.bacnet_instance;
            this.ch_bacID.Width = 70;
            this.ch_bacID.SortMode = DataGridViewColumnSortMode.Automatic;
            this.ch_bacID.ReadOnly = false;
            this.ch_bacID.CellTemplate = cellText;
            this.ch_bacID.ToolTipText = QuameTix.Properties.Resources.bacnet_instanceTooltip;

            this.ch_bacName = new DataGridViewColumn();
            this.ch_bacName.Name = QuameTix.Properties.Resources.bacnet_name;
            this.ch_bacName.Width = 120;
            this.ch_bacName.SortMode = DataGridViewColumnSortMode.Automatic;
            this.ch_bacName.CellTemplate = cellText;
            this.ch_bacName.ReadOnly = false;
            this.ch_bacName.ToolTipText = QuameTix.Properties.Resources.bacnet_nameTooltip;

            // Under automatic naming the whole name column is locked, matching the per-cell lock
            // in PopulateCellBACName.
            if (AutoBacName)
            {
                ch_bacName.ReadOnly = true;
            }

            this.ch_bacType = new DataGridViewColumn();
            this.ch_bacType.Name = QuameTix.Properties.Resources.bacnet_type;
            this.ch_bacType.Width = 65;
            this.ch_bacType.SortMode = DataGridViewColumnSortMode.Automatic;
            // The type column uses a text template, although PopulateCellBACType adds combo cells
            // to each row directly.
            this.ch_bacType.CellTemplate = cellText;
            this.ch_bacType.ReadOnly = false;
            this.ch_bacType.ToolTipText = QuameTix.Properties.Resources.bacnet_typeTooltip;

            // Units use a grouped combo column, matching the GroupedComboBoxCell clones added by
            // PopulateCellUnits.
            this.ch_units = new GroupedComboBoxColumn();
            this.ch_units.Name = QuameTix.Properties.Resources.bacnet_units;
            this.ch_units.Width = 150;
            this.ch_units.SortMode = DataGridViewColumnSortMode.Automatic;
            this.ch_units.CellTemplate = cellCombo;
            this.ch_units.ReadOnly = false;
            this.ch_units.ToolTipText = QuameTix.Properties.Resources.bacnet_unitsTooltip;

            this.ch_nc = new DataGridViewTextButtonColumn();
            this.ch_nc.Name = QuameTix.Properties.Resources.bacnet_nc;
            this.ch_nc.Width = 100;
            // The notification, state-text, number-of-states, relinquish-default and COV columns
            // start hidden, so something outside this method must make them visible.
            this.ch_nc.Visible = false;
            this.ch_nc.SortMode = DataGridViewColumnSortMode.Automatic;
            this.ch_nc.ReadOnly = false;
            this.ch_nc.CellTemplate = cellText;
            this.ch_nc.ToolTipText = QuameTix.Properties.Resources.bacnet_ncTooltip;


            // Text-button column, matching the DataGridViewTextButtonCell whose button opens the
            // state selector.
            this.ch_map = new DataGridViewTextButtonColumn();
            this.ch_map.Name = QuameTix.Properties.Resources.bacnet_stateText;
            this.ch_map.Width = 100;
            this.ch_map.SortMode = DataGridViewColumnSortMode.Automatic;
            this.ch_map.CellTemplate = cellText;
            this.ch_map.ReadOnly = false;
            this.ch_map.Visible = false;
            this.ch_map.ToolTipText = QuameTix.Properties.Resources.bacnet_stateTextTooltip;

            this.ch_numStates = new DataGridViewColumn();
            this.ch_numStates.Name = QuameTix.Properties.Resources.bacnet_numStates;
            this.ch_numStates.Width = 80;
            this.ch_numStates.SortMode = DataGridViewColumnSortMode.Automatic;
            this.ch_numStates.ReadOnly = false;
            this.ch_numStates.CellTemplate = cellText;
            this.ch_numStates.Visible = false;
            this.ch_numStates.ToolTipText = QuameTix.Properties.Resources.bacnet_numStates_tooltip;

            this.ch_relDefault = new DataGridViewColumn();
            this.ch_relDefault.Name = QuameTix.Properties.Resources.bacnet_relinquish;
            this.ch_relDefault.Width = 80;
            this.ch_relDefault.SortMode = DataGridViewColumnSortMode.Automatic;
            this.ch_relDefault.ReadOnly = false;
            this.ch_relDefault.CellTemplate = cellText;
            this.ch_relDefault.Visible = false;
            this.ch_relDefault.ToolTipText = QuameTix.Properties.Resources.bacnet_relinquish_tooltip;


            this.ch_covIncrement = new DataGridViewColumn();
            this.ch_covIncrement.Name = QuameTix.Properties.Resources.bacnet_covIncrement;
            this.ch_covIncrement.Width = 80;
            this.ch_covIncrement.SortMode = DataGridViewColumnSortMode.Automatic;
            this.ch_covIncrement.ReadOnly = false;
            this.ch_covIncrement.CellTemplate = cellText;
            this.ch_covIncrement.Visible = false;
            this.ch_covIncrement.ToolTipText = QuameTix.Properties.Resources.bacnet_covIncrement_tooltip;
        }

        /// <summary>
        /// Returns the frmName of the tab that shows the internal format
        /// </summary>
        public override string GetTabName() { return _myTabName; }

        /// <summary>
        /// Returns the configuration files prefix of this protocol file
        /// </summary>
        public override string GetPrefix() { return _myPrefix; }
    }
}
