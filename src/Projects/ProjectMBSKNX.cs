/*
 * Keeps a list of Modbus registers and a list of KNX objects in step, so that position i of each
 * list is one gateway signal, and runs the grid, import, licence, project check and configuration
 * build over that pairing. In every grid row the Modbus columns come first, the KNX columns start
 * at the Modbus column count, and the conversion cells come last. Creating, inserting, deleting
 * and importing signals always change both lists at the same index, then renumber or re-sort by
 * configID so that configID keeps matching list position. Before the configuration is written,
 * PreXBLActions copies the enabled pairs into separate lists with matching external IDs and
 * conversion indexes. Diagnostic lines are sent to the Modbus or the KNX side by a line prefix or
 * by the grid column.
 */
using System;
using System.Xml;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

using MetroFramework;

using QuameTix.Protocols;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.KNX.External;
using QuameTix.Protocols.KNX.Internal;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.MB.Internal;

namespace QuameTix.Projects
{
    /// <summary>
    /// Modbus slave to KNX: each register of the gateway is tied to one KNX communication object,
    /// row by row. The KNX objects can be imported from an ESF file or an ETS project.
    /// </summary>
    public class ProjectMBSKNX : ProjectExternalKnx
    {
        /// <summary>
        /// Modbus side of every signal; its MbsObjects list runs in step with
        /// mExternal._knxObjects, index for index.
        /// </summary>
        public InternalMbs mInternal;
        public override event EventHandler AutoEnumColMainHandler;

        public override CompId CompatibilityID
        {
            get { return CompId.IBOX_MBS_KNX; }
        }

        public ProjectMBSKNX(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, initializeForm)
        {
            // Both sides are built here rather than in the base, and their grid and
            // auto-enumeration events are wired to this project before any rows exist.
            mInternal = new InternalMbs(false, initializeForm);
            mInternal.UpdateSignalsGridViewInternal += UpdateSignals;
            mInternal.UpdateObjectInDataGridView += UpdateThisSignal;
            // The Modbus auto-enumeration event is passed on as this project's own event; the
            // null-conditional call means it does nothing while no one is subscribed.
            mInternal.AutoEnumRegistersHandler += (s, e) => AutoEnumColMainHandler?.Invoke(s, e);

            mExternal = new ExternalKnx(initializeForm);
            mExternal.AutoEnumKNXGroupAddress += AutoEnumKNXGroupAddress;

            OemCodes.Add(0);
        }

        /// <summary>
        /// The Modbus columns come first in each row, so this count is also the index of the first
        /// KNX column.
        /// </summary>
        protected override int InternalColumnsCount
        {
            get { return mInternal.columnsCount; }
        }

        #region Project file

        public override void ParseInternalProtocol(XmlNode node)
        {
            mInternal.ParseProtocolXML(node);
        }

        public override XmlElement GetInternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mInternal.GetXMLProtocol(node, xDoc);
        }

        #endregion Project file

        #region Gateway configuration

        /// <summary>
        /// Builds the enabled register and KNX object tables: an enabled register and its KNX
        /// object take the same position, which each records as its partner's.
        /// </summary>
        public override bool PreXBLActions(out string messageError)
        {
            messageError = "";
            try
            {
                // Both enabled lists are rebuilt from scratch on every call, so no entry from an
                // earlier build is left behind.
                mInternal.EnabledMbsObjects = new List<MbsObject>();
                mExternal._enabledKnxObjects = new List<KnxComObject>();
                // The KNX object at the same index i is taken with each enabled register, which
                // only pairs them correctly while both lists are kept at the same length and
                // order.
                for (int i = 0; i < mInternal.MbsObjects.Count; i++)
                {
                    if (mInternal.MbsObjects[i].isEnabled)
                    {
                        // Copies are stored, so setting externalID here does not change the
                        // objects being edited in the grid.
                        MbsObject mbsObject = new MbsObject(mInternal.MbsObjects[i]);
                        // externalID is the position in the enabled list, not in the full list;
                        // with registers 0, 1 and 2 where 1 is disabled, register 2 gets
                        // externalID 1.
                        mbsObject.externalID = (short)mInternal.EnabledMbsObjects.Count;
                        mInternal.EnabledMbsObjects.Add(mbsObject);

                        // The KNX object gets the same position number as its register, so each
                        // side can find its partner in the built tables.
                        KnxComObject knxObject = new KnxComObject(mExternal._knxObjects[i]);
                        knxObject.Enabled = true;
                        knxObject.ExternalID = mExternal._enabledKnxObjects.Count;
                        mExternal._enabledKnxObjects.Add(knxObject);
                    }
                }
                // Conversion indexes are taken only after both enabled lists are complete, because
                // they are stored on the enabled copies.
                CreateConversionsTable();
            }
            catch (Exception ex)
            {
                // Any failure while building the tables is logged and turned into one fixed
                // message with a false result, so the caller gets no exception.
                JalvirixLog.WriteError(ex);
                messageError = Properties.Resources.error_preXBLActions;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gives each enabled object a conversion index, or 0xFF when it has none.
        /// </summary>
        private void CreateConversionsTable()
        {
            // The active conversion and mapping lists are emptied first, so the indexes handed out
            // below start again from the beginning on every build.
            activeConversions = new List<Conversion>();
            activeMappings = new List<RemapLut>();
            for (int i = 0; i < mInternal.EnabledMbsObjects.Count; i++)
            {
                MbsObject mbsObject = mInternal.EnabledMbsObjects[i];
                // 0xFF marks an object with no filter and no operation; it is set before the check
                // so an object that lost its conversions does not keep an old index.
                mbsObject.conversionID = 0xFF;
                if (mbsObject.filterIDs.Count > 0 || mbsObject.operationIDs.Count > 0)
                {
                    // CreateConversionList adds the object's filters and operations to
                    // activeConversions and returns an index, which is stored as a short.
                    mbsObject.conversionID = (short)JalvirixConversion.CreateConversionList(mbsObject.filterIDs, mbsObject.operationIDs, mFilters, mOperations, activeConversions);
                }
            }
            for (int i = 0; i < mExternal._enabledKnxObjects.Count; i++)
            {
                // The KNX entry is changed on a fresh copy that is then put back at position i, so
                // the list holds the updated object.
                KnxComObject knxObject = new KnxComObject(mExternal._enabledKnxObjects[i]);
                knxObject.ConversionID = 0xFF;
                if (knxObject.FilterIDs.Count > 0 || knxObject.OperationIDs.Count > 0)
                {
                    knxObject.ConversionID = (short)JalvirixConversion.CreateConversionList(knxObject.FilterIDs, knxObject.OperationIDs, mFilters, mOperations, activeConversions);
                }
                mExternal._enabledKnxObjects[i] = knxObject;
            }
        }

        #endregion Gateway configuration

        #region License

        /// <summary>
        /// The licence of a gateway is its number of objects: 100, 250, 600, 1200 or 3000. Any
        /// other value leaves no limit.
        /// </summary>
        public override void UpdateProjectLicense(string appLicense)
        {
            // A null licence string converts to 0, which is not a valid count and so gives no
            // limit; a non-numeric string throws a FormatException to the caller.
            int license = Convert.ToInt32(appLicense);
            // Only the exact listed counts are accepted; for example 600 sets the limit to 600,
            // while 500 gives -1, which means no limit.
            int max = new[] { 100, 250, 600, 1200, 3000 }.Contains(license) ? license : -1;
            mInternal.MaxObjects = max;
            mExternal.maxObjects = max;
        }

        /// <summary>
        /// The licence chosen by hand: 1 is 100 signals, 2 is 500, 3 is 3000; 0 takes the connected
        /// device's licence, or none.
        /// </summary>
        public override void SetManualLicense(int selectedIndex, string deviceLicense)
        {
            switch (selectedIndex)
            {
                case 1:
                    mInternal.MaxObjects = mExternal.maxObjects = 100;
                    break;
                case 2:
                    mInternal.MaxObjects = mExternal.maxObjects = 500;
                    break;
                case 3:
                    mInternal.MaxObjects = mExternal.maxObjects = 3000;
                    break;
                default:
                    // Index 0 and any index not listed clear the limit first; the device licence,
                    // when given, may then set it again through UpdateProjectLicense.
                    mInternal.MaxObjects = mExternal.maxObjects = -1;
                    if (!string.IsNullOrEmpty(deviceLicense))
                        UpdateProjectLicense(deviceLicense);
                    break;
            }
        }

        public override int GetActiveSignals()
        {
            // Only enabled Modbus rows count against the licence; disabled rows are free.
            return mInternal.MbsObjects.Count(x => x.isEnabled);
        }

        public override int GetMaxSignals()
        {
            return mInternal.MaxObjects;
        }

        #endregion License

        #region Check project

        public override bool CheckProject(ref int firstError, bool isDHCP, out ErrorCheckProject error, out string errorMessage)
        {
            errorMessage = "";
            // The checks run in a fixed order and stop at the first failure: no enabled signal,
            // bad Modbus parameters, licence limit, then each object.
            if (!mInternal.CheckMinimumObjectEnabled())
            {
                error = ErrorCheckProject.NO_SIGNALS;
                return false;
            }
            if (!mInternal.CheckMBSParams)
            {
                error = ErrorCheckProject.GENERAL;
                errorMessage = "Error checking Modbus parameters";
                return false;
            }
            // -1 is the no-limit value, so the licence check is skipped when it is set.
            if (mInternal.MaxObjects != -1 && GetActiveSignals() > mInternal.MaxObjects)
            {
                error = ErrorCheckProject.LICENSE;
                errorMessage = Properties.Resources.error_maxObjects + mInternal.MaxObjects.ToString();
                return false;
            }
            // Only enabled signals are checked, and the string "0" from a check means that the
            // object passed.
            List<MbsObject> enabled = mInternal.MbsObjects.Where(x => x.isEnabled).ToList();
            errorMessage = mInternal.CheckProjectObjects(enabled, ref firstError);
            if (errorMessage == "0")
            {
                foreach (MbsObject mbsObject in enabled)
                {
                    // configID is used as the index into the KNX list, which relies on configID
                    // matching list position; DeleteObject and CreateRows keep it that way.
                    errorMessage = mExternal.CheckProjectObjects(mExternal._knxObjects[mbsObject.configID], ref firstError);
                    if (errorMessage != "0") break;
                }
            }
            // The result depends on firstError, not on the message: any value other than -1 left
            // by the object checks reports a failing signal.
            if (firstError != -1)
            {
                error = ErrorCheckProject.SIGNAL;
                return false;
            }
            error = ErrorCheckProject.NO_ERROR;
            return true;
        }

        public override void UpdateConversionIndexes()
        {
            foreach (MbsObject mbsObject in mInternal.MbsObjects)
            {
                // References to filters or operations that no longer exist are dropped; with 3
                // filters, any filter index of 3 or more is removed.
                mbsObject.filterIDs.RemoveAll(x => x.ConversionIndex > mFilters.Count - 1);
                mbsObject.operationIDs.RemoveAll(x => x.ConversionIndex > mOperations.Count - 1);
            }
            for (int i = 0; i < mExternal._knxObjects.Count; i++)
            {
                // As in CreateConversionsTable, the KNX entry is edited on a copy that replaces
                // the list item.
                KnxComObject knxObject = new KnxComObject(mExternal._knxObjects[i]);
                knxObject.FilterIDs.RemoveAll(x => x.ConversionIndex > mFilters.Count - 1);
                knxObject.OperationIDs.RemoveAll(x => x.ConversionIndex > mOperations.Count - 1);
                mExternal._knxObjects[i] = knxObject;
            }
        }

        #endregion Check project

        #region Forms

        public override Form LoadInternalForm()
        {
            frmInternalMBS form = (frmInternalMBS)GetInternalForm();
            form.UpdateInfo += UpdateInfoInternal;
            form.SetAddressModeEnabled(false, false);
            // TopLevel is turned off so that the form can be placed inside another control and
            // filled by docking.
            form.TopLevel = false;
            form.AutoScroll = true;
            form.Dock = DockStyle.Fill;
            return form;
        }

        private void UpdateInfoInternal(object sender, EventArgs e)
        {
            bool changed = false;
            bool updateGridView = false;
            // The Modbus side reports through two flags whether the project has to be saved and
            // whether the grid has to be rebuilt.
            mInternal.UpdateInfoInternal(sender, e, ref changed, ref updateGridView);
            if (changed) OnUpdateNeedSave(sender, e);
            if (updateGridView) UpdateSignals(String.Empty, e);
        }

        #endregion Forms

        #region Signals grid

        public override bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {
            rows = new List<DataGridViewRow>();
            try
            {
                // One grid row per signal; row i takes the Modbus cells and then the KNX cells of
                // index i, which matches the column layout used everywhere else.
                for (int i = 0; i < mInternal.MbsObjects.Count; i++)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    mInternal.PopulateRow(ref row, i);
                    mExternal.PopulateRow(ref row, i);
                    // The conversion cells are added only when conversions are enabled, after all
                    // protocol cells.
                    if (ConversionsEnabled())
                    {
                        PopulateExtraParameters(ref row, i);
                    }
                    rows.Add(row);
                }
            }
            catch (Exception ex)
            {
                // On any failure no partial row list is returned: rows is null and the message
                // carries the exception text.
                errorMessage = Properties.Resources.message_errorDataGrid + ex.Message;
                rows = null;
                return false;
            }
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// Adds the conversion text cell and the button that opens the conversion dialog of the
        /// row.
        /// </summary>
        private void PopulateExtraParameters(ref DataGridViewRow row, int i)
        {
            DataGridViewTextBoxCell cellConversionsText = new DataGridViewTextBoxCell() { Value = "" };
            DataGridViewTextButtonCell cellConversions = new DataGridViewTextButtonCell();
            // The click handler finds its row from the grid rather than from i, so it still points
            // at the right signal after rows are inserted or deleted.
            cellConversions.ButtonClickHandler += delegate (object o, TextButton.TextButtonEventArgs e)
            {
                Control btn = (Control)o;
                // The button lives two parents below the DataGridView, and the grid's first
                // selected cell is taken as the clicked button cell.
                DataGridViewCell selectedCell = ((DataGridView)btn.Parent.Parent).SelectedCells[0];
                // The first column holds a 1-based row number, so subtracting 1 gives the index
                // into both signal lists.
                int index = Convert.ToInt32(selectedCell.OwningRow.Cells[0].Value) - 1;
                // The conversion text cell is the one to the left of the button cell, matching the
                // order in which both cells are added at the end of this method.
                DataGridViewCell conversionsCell = ((DataGridView)btn.Parent.Parent).Rows[selectedCell.RowIndex].Cells[selectedCell.ColumnIndex - 1];

                ConversionObject internalObject = JalvirixConversion.GetConversionObject(mInternal.MbsObjects[index]);
                ConversionObject externalObject = JalvirixConversion.GetConversionObject(mExternal._knxObjects[index]);
                using (frmSelectConversion frm = new frmSelectConversion(mFilters, mOperations, internalObject, externalObject, Internal_Protocol.MBS, External_Protocol.KNX))
                {
                    frm.ShowDialog();
                    // The lists and cells change only when the dialog reports that its results
                    // should be saved.
                    if (frm.saveResults)
                    {
                        mInternal.MbsObjects[index] = JalvirixConversion.ReplaceConversions(mInternal.MbsObjects[index], frm.InternalObject);
                        mExternal._knxObjects[index] = JalvirixConversion.ReplaceConversions(mExternal._knxObjects[index], frm.ExternalObject);
                        // The text lists the conversions of both sides; when neither side has any,
                        // the text is cleared and the button shows "-".
                        if (frm.InternalObject.filterIDs.Count != 0 || frm.InternalObject.operationIDs.Count != 0 ||
                            frm.ExternalObject.filterIDs.Count != 0 || frm.ExternalObject.operationIDs.Count != 0)
                        {
                            conversionsCell.Value = JalvirixConversion.CreateStringFromConversions(frm.InternalObject.filterIDs, frm.InternalObject.operationIDs,
                                frm.ExternalObject.filterIDs, frm.ExternalObject.operationIDs, -1);
                            e.Text = "Enabled";
                        }
                        else
                        {
                            conversionsCell.Value = "";
                            e.Text = "-";
                        }
                        // Changing conversions marks the project as needing a save.
                        OnUpdateNeedSave(String.Empty, e);
                    }
                }
                // The click is marked handled whether or not the dialog was saved.
                e.Handled = true;
            };

            // The initial cell state follows the same rule as the click handler: "Enabled" when
            // either side has a filter or operation.
            if (mInternal.MbsObjects[i].filterIDs.Count != 0 || mInternal.MbsObjects[i].operationIDs.Count != 0 ||
                mExternal._knxObjects[i].FilterIDs.Count != 0 || mExternal._knxObjects[i].OperationIDs.Count != 0)
            {
                cellConversionsText.Value = JalvirixConversion.CreateStringFromConversions(mInternal.MbsObjects[i].filterIDs, mInternal.MbsObjects[i].operationIDs,
                    mExternal._knxObjects[i].FilterIDs, mExternal._knxObjects[i].OperationIDs, -1);
                cellConversions.Value = "Enabled";
            }
            else
            {
                cellConversions.Value = "-";
            }
            row.Cells.Add(cellConversionsText);
            row.Cells.Add(cellConversions);
        }

        /// <summary>
        /// First free register after the registers of the project.
        /// </summary>
        private int GetNextFreeAddress()
        {
            // With an empty list the first address is 0; otherwise it is the highest end among all
            // registers, so a register at 10 that spans 2 registers gives 12 even if lower gaps
            // exist.
            return mInternal.MbsObjects.Count == 0 ? 0 : mInternal.MbsObjects.Max(x => x.address + x.RegistersCount());
        }

        /// <summary>
        /// A new signal is a read and write 16-bit register with a 2-byte float KNX object that is
        /// written, read, sent and updated; the user gives its addresses.
        /// </summary>
        private void CreateSignal(int configID, int address)
        {
            // configID and the ID that follows it are given the same value, so a new signal's IDs
            // match its position in the list.
            mInternal.CreateMBSObject(configID, configID, "", false, 16, (int)DataFormat.SHORT, address, -1, (int)MbsReadWrite.READWRITE);
            // The object counters are increased by hand after each creation; later code sets them
            // from the list lengths.
            mInternal.ObjectsCount++;
            mExternal.CreateKNXObject(configID, configID, "9.x: (2-byte, Float Value)", true, true, false, true, true, 3, "", "");
            mExternal.objectsCount++;
        }

        public override DataGridViewRow CreateNewRow(int indexRow = -1)
        {
            DataGridViewRow row = new DataGridViewRow();
            // With no row given, or an empty project, the signal is appended at the end with
            // configID equal to the current count and the returned row is filled from it.
            if (indexRow == -1 || mInternal.MbsObjects.Count == 0)
            {
                CreateSignal(mInternal.MbsObjects.Count, GetNextFreeAddress());
                mInternal.PopulateRow(ref row, mInternal.MbsObjects.Count - 1);
                mExternal.PopulateRow(ref row, mExternal._knxObjects.Count - 1);
                if (ConversionsEnabled())
                {
                    PopulateExtraParameters(ref row, mInternal.MbsObjects.Count - 1);
                }
            }
            else
            {
                // With a row given the signal is inserted through CreateRows, and the row returned
                // by this method is left without cells.
                CreateRows(1, indexRow);
            }
            return row;
        }

        public override void CreateRows(int count, int indexRow = -1)
        {
            if (indexRow != -1)
            {
                // Both sides are told about the insertion at the same row with the same count, so
                // their IDs stay in step.
                mInternal.IncrementIdxConfig(indexRow, count);
                mExternal.IncrementIdxConfig(indexRow, count);
                // New IDs start just after the selected row; for a row with configID 2 and a count
                // of 3, the new signals get 3, 4 and 5.
                int firstConfigID = mInternal.MbsObjects[indexRow].configID + 1;
                for (int i = firstConfigID; i < firstConfigID + count; i++)
                {
                    // Inserted signals still take the next free address after all registers, not
                    // an address next to the selected row.
                    CreateSignal(i, GetNextFreeAddress());
                }
                // Sorting both lists by configID puts the new signals at their intended positions,
                // so that index i again means the same signal on both sides.
                mInternal.MbsObjects = mInternal.MbsObjects.OrderBy(x => x.configID).ToList();
                mExternal._knxObjects = mExternal._knxObjects.OrderBy(x => x.ConfigID).ToList();
            }
        }

        public override void DeleteObject(int index)
        {
            // Removing the same index from both lists keeps the pairing.
            mInternal.MbsObjects.RemoveAt(index);
            mExternal._knxObjects.RemoveAt(index);
            mInternal.ObjectsCount = mInternal.MbsObjects.Count;
            mExternal.objectsCount = mExternal._knxObjects.Count;
            // After a removal every later signal moves down one place, so configID and externalID
            // are renumbered to match the new positions on both sides.
            for (int i = 0; i < mInternal.MbsObjects.Count; i++)
            {
                mInternal.MbsObjects[i].configID = (short)i;
                mInternal.MbsObjects[i].externalID = (short)i;
                KnxComObject knxObject = new KnxComObject(mExternal._knxObjects[i]);
                knxObject.ConfigID = (short)i;
                knxObject.ExternalID = i;
                mExternal._knxObjects[i] = knxObject;
            }
        }

        public override List<int> GetListVisibleCols()
        {
            List<int> visibleCols = new List<int>();
            mInternal.GetVisibleColumns(visibleCols, 0);
            // The KNX visible columns are shifted by the Modbus column count, because those
            // columns come first in the grid.
            mExternal.GetVisibleColumns(visibleCols, mInternal.columnsCount);
            return visibleCols;
        }

        public override Signals_Tab_Utils GetSpecificSignalsHandlers(Signals_Tab_Utils control)
        {
            // The BACnet auto-naming and instance controls do not apply to this project and are
            // hidden.
            control.cb_autoBacName.Visible = false;
            control.b_autoEnumBacInstance.Visible = false;
            control.AutoEnumRegister += AutoEnumRegister;
            control.AutoEnumKNX += AutoEnumKNX;
            return control;
        }

        private void AutoEnumRegister(object sender, MyEventArgs e)
        {
            QuameTix.Common.AutoEnumStruct autoEnumStruct = (QuameTix.Common.AutoEnumStruct)sender;
            // The selected cells come in as the first event argument; offset 0 is given because
            // the Modbus columns start the row, and a save is flagged only when something changed.
            if (mInternal.AutoEnumRegisters(autoEnumStruct.StartIndex, autoEnumStruct.Increment, (DataGridViewSelectedCellCollection)e.Args[0], 0))
            {
                OnUpdateNeedSave(sender, e);
            }
        }

        private void AutoEnumKNX(object sender, MyEventArgs e)
        {
            KnxAutoEnumStruct autoEnumStruct = (KnxAutoEnumStruct)sender;
            // The Modbus column count is passed as the offset at which the KNX columns begin.
            if (mExternal.AutoEnumGroupAddresses(autoEnumStruct.StartAddress, autoEnumStruct.Increment, autoEnumStruct.Level,
                (DataGridViewSelectedCellCollection)e.Args[0], mInternal.columnsCount))
            {
                OnUpdateNeedSave(sender, e);
            }
        }

        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            // A grid column index is mapped to the side that owns it; with 8 Modbus and 10 KNX
            // columns, column 5 is Modbus column 5 and column 12 is KNX column 2.
            if (columnIndex < mInternal.columnsCount)
            {
                return mInternal.CheckColumnMultiselect(columnIndex);
            }
            if (columnIndex < mInternal.columnsCount + mExternal.columnsCount)
            {
                return mExternal.CheckColumnMultiselect(columnIndex - mInternal.columnsCount);
            }
            // Columns past both protocols, such as the conversion cells, always allow multiple
            // changes.
            return true;
        }

        public override bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            // Only the Modbus side checks values in this project.
            return mInternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex);
        }

        public override InternalProtocol GetInternalProtocol()
        {
            return mInternal;
        }

        #endregion Signals grid

        #region Import

        /// <summary>
        /// Takes the rows of an imported table: the Modbus columns first, then the KNX columns.
        /// With addSignals the signals are added after the existing ones, otherwise they replace
        /// them. On an error the project is left as it was.
        /// </summary>
        public override void PopulateProjectFromDataGridView(DataGridView dgv_excel, bool addSignals)
        {
            // Copies of both lists are taken first, so that a failing row can put the project back
            // as it was.
            List<MbsObject> mbsObjectsForRestore = mInternal.MbsObjects.ToList();
            List<KnxComObject> knxObjectsForRestore = mExternal._knxObjects.ToList();
            int rowIndex = -1;
            try
            {
                // Without addSignals the current signals are cleared first, and the imported rows
                // take configIDs from 0.
                if (!addSignals)
                {
                    mInternal.MbsObjects.Clear();
                    mExternal._knxObjects.Clear();
                }
                for (int i = 0; i < dgv_excel.Rows.Count; i++)
                {
                    // rowIndex is 1-based so that the error message names the row as the user sees
                    // it.
                    rowIndex = i + 1;
                    // configID is the count before this row is added, so imported signals continue
                    // the numbering without gaps.
                    int configID = mInternal.MbsObjects.Count;
                    MbsObject mbsObject = mInternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], 0, configID);
                    // The conversions are read from the second-to-last cell of the row, after the
                    // protocol columns.
                    string conversions = Convert.ToString(dgv_excel.Rows[i].Cells[dgv_excel.Rows[i].Cells.Count - 2].Value);
                    mbsObject.filterIDs = JalvirixConversion.ConvertStringToConversion(true, true, conversions);
                    mbsObject.operationIDs = JalvirixConversion.ConvertStringToConversion(true, false, conversions);
                    mInternal.MbsObjects.Add(mbsObject);
                    // The KNX object is read from the same row starting at the first KNX column
                    // and gets the same configID as its register.
                    mExternal._knxObjects.Add(mExternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], mInternal.columnsCount, configID));
                }
                // The counters are set from the list lengths only after every row is read, and the
                // grid is refreshed once.
                mInternal.ObjectsCount = mInternal.MbsObjects.Count;
                mExternal.objectsCount = mExternal._knxObjects.Count;
                UpdateSignals(String.Empty, new EventArgs());
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_unableUpdateIndex + rowIndex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // On failure the saved lists are put back and the counters are reset from them, so
                // a partly imported table leaves nothing behind.
                mInternal.MbsObjects = mbsObjectsForRestore;
                mExternal._knxObjects = knxObjectsForRestore;
                mInternal.ObjectsCount = mInternal.MbsObjects.Count;
                mExternal.objectsCount = mExternal._knxObjects.Count;
            }
        }

        public override RowValidation CheckExcelRowIntegrity(DataGridViewRow row, out string errorMessage)
        {
            int internalCount = mInternal.GetInternalCols().Count;
            DataGridViewRow internalRow = new DataGridViewRow();
            DataGridViewRow externalRow = new DataGridViewRow();
            // Cells are split by position: the first internalCount go to the Modbus check, the
            // next KNX column count to the KNX check, and any later cells are not checked.
            for (int i = 0; i < row.Cells.Count; i++)
            {
                // The value is set on the clone explicitly, so the checks see the imported value.
                DataGridViewCell cloneCell = (DataGridViewCell)row.Cells[i].Clone();
                cloneCell.Value = row.Cells[i].Value;
                if (i < internalCount)
                    internalRow.Cells.Add(cloneCell);
                else if (i < internalCount + mExternal.columnsCount)
                    externalRow.Cells.Add(cloneCell);
            }
            int errorColumn;
            RowValidation result = mInternal.CheckThisExcelRow(internalRow, out errorMessage, out errorColumn);
            // A Modbus error ends the check at once; the KNX side is checked only when the Modbus
            // part is not an error.
            if (result == RowValidation.ERROR)
            {
                return result;
            }
            string externalMessage;
            RowValidation externalResult = mExternal.CheckThisExcelRow(externalRow, out externalMessage);
            // The result with the higher enum value wins and brings its own message; for equal
            // results the Modbus one is kept.
            if (externalResult > result)
            {
                errorMessage = externalMessage;
                return externalResult;
            }
            return result;
        }

        /// <summary>
        /// Takes the selected rows of an ESF or ETS project import grid as new signals: a register
        /// at the next free address, sized and formatted for the DPT of the row, read by the
        /// Modbus master when KNX writes or updates the object and written by it when the object
        /// transmits or is read. exportMode 0 replaces the signals, 1 adds them.
        /// </summary>
        public override void PopulateProjectFromKNXDataGridView(DataGridView dgv_knx, int exportMode, bool useGPName, bool useGSName, bool useGAName,
            bool useObjectName, string separator, bool isESF)
        {
            // As in the table import, both lists are saved first, so a failure can restore the
            // project.
            List<MbsObject> mbsObjectsForRestore = mInternal.MbsObjects.ToList();
            List<KnxComObject> knxObjectsForRestore = mExternal._knxObjects.ToList();
            int rowIndex = -1;
            try
            {
                if (exportMode == 0)
                {
                    mInternal.MbsObjects.Clear();
                    mExternal._knxObjects.Clear();
                }
                foreach (DataGridViewRow row in dgv_knx.Rows)
                {
                    rowIndex = row.Index + 1;
                    // Unselected rows are skipped, but rowIndex still counts them so that the
                    // error message names the right grid row.
                    if (!Convert.ToBoolean(row.Cells[EsfProjectParser.IMPORT_COL_SELECT].Value))
                    {
                        continue;
                    }
                    // Only selected rows take configIDs, so the new signals are numbered in
                    // sequence even when rows are skipped.
                    int configID = mInternal.MbsObjects.Count;
                    string dpt = Convert.ToString(row.Cells[EsfProjectParser.IMPORT_COL_DPT].Value);
                    bool u = JalvirixKnx.IsImportedFlagSet(row, EsfProjectParser.IMPORT_COL_U, "U");
                    bool t = JalvirixKnx.IsImportedFlagSet(row, EsfProjectParser.IMPORT_COL_U + 1, "T");
                    bool ri = JalvirixKnx.IsImportedFlagSet(row, EsfProjectParser.IMPORT_COL_U + 2, "Ri");
                    bool w = JalvirixKnx.IsImportedFlagSet(row, EsfProjectParser.IMPORT_COL_U + 3, "W");
                    bool r = JalvirixKnx.IsImportedFlagSet(row, EsfProjectParser.IMPORT_COL_U + 4, "R");
                    // A register is READWRITE when the object can both be written (U or W) and
                    // send (T or R), READ when it can only be written, and TRIGGER otherwise; W
                    // with T gives READWRITE, W alone gives READ.
                    MbsReadWrite readWrite = (u || w) && (t || r) ? MbsReadWrite.READWRITE : (u || w) ? MbsReadWrite.READ : MbsReadWrite.TRIGGER;
                    int lenBits, format;
                    GetRegisterFromDPT(dpt, out lenBits, out format);
                    string name = JalvirixKnx.GetImportedSignalName(row, useGPName, useGSName, useGAName, useObjectName, separator);
                    // Each imported register is placed at the next free address, so registers are
                    // laid out one after another in import order.
                    mInternal.CreateMBSObject(configID, configID, name, true, lenBits, format, GetNextFreeAddress(), -1, (int)readWrite);

                    // The listening addresses are taken only from an ETS import whose grid has
                    // that column; an ESF import leaves them empty.
                    string listening = (!isESF && row.Cells.Count > EsfProjectParser.IMPORT_COL_LISTENING) ? Convert.ToString(row.Cells[EsfProjectParser.IMPORT_COL_LISTENING].Value) : "";
                    mExternal.CreateKNXObject(configID, configID, dpt, u, t, ri, w, r, 3, Convert.ToString(row.Cells[EsfProjectParser.IMPORT_COL_GA].Value), listening.Replace(" ", ""));
                    // Indexing by configID reaches the object just created, because both lists
                    // have the same length before each row.
                    mExternal._knxObjects[configID].Description = Convert.ToString(row.Cells[EsfProjectParser.IMPORT_COL_DESCRIPTION].Value);
                }
                // The counters and the grid are updated once, after all selected rows have been
                // taken.
                mInternal.ObjectsCount = mInternal.MbsObjects.Count;
                mExternal.objectsCount = mExternal._knxObjects.Count;
                UpdateSignals(String.Empty, new EventArgs());
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_unableUpdateIndex + rowIndex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                mInternal.MbsObjects = mbsObjectsForRestore;
                mExternal._knxObjects = knxObjectsForRestore;
                mInternal.ObjectsCount = mInternal.MbsObjects.Count;
                mExternal.objectsCount = mExternal._knxObjects.Count;
            }
        }

        /// <summary>
        /// Register size and format that hold a value of the DPT: 4-byte types take 32 bits (14.x
        /// as float, 13.x signed), signed types and 2-byte floats a signed 16-bit register, and the
        /// others an unsigned 16-bit register.
        /// </summary>
        internal static void GetRegisterFromDPT(string dpt, out int lenBits, out int format)
        {
            // Any DPT not listed below keeps the default of an unsigned 16-bit register.
            lenBits = 16;
            format = (int)DataFormat.UNSIGNED;
            // The DPT text is turned into a value and then into an index; for example an index of
            // 13 gives 32 bits with the signed format.
            switch (JalvirixKnx.GetDPTIndexFromDPTValue(JalvirixKnx.ConvertStringToDPTValue(dpt)))
            {
                case 6:
                case 8:
                case 9:
                    format = (int)DataFormat.SHORT;
                    break;
                case 12:
                    lenBits = 32;
                    break;
                case 13:
                    lenBits = 32;
                    format = (int)DataFormat.SHORT;
                    break;
                case 14:
                    lenBits = 32;
                    format = (int)DataFormat.FLOAT;
                    break;
            }
        }

        #endregion Import

        #region Gateway diagnostics

        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam)
        {
            try
            {
                // Line endings are removed first, so they do not reach the prefix test or the
                // parsers.
                line = line.TrimEnd('\r', '\n');
                // A line that starts with "0" belongs to the Modbus side; any other line is passed
                // to the KNX side.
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
                JalvirixLog.WriteError("ParseChangeOfValue", ex);
                // On a parse failure the error is logged and id and value are both set to -1.
                id = -1;
                value = -1;
            }
        }

        /// <summary>
        /// Column 1 is the Modbus value column; any other column is sent to the KNX side.
        /// </summary>
        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int objConfigId, string priority = "16")
        {
            try
            {
                // Column 1 is the Modbus value column; any other column goes to the KNX side, and
                // a failure gives an empty line.
                if (columnIndex == 1)
                {
                    return mInternal.CreateInternalUpdateValueLine(value, objConfigId);
                }
                return mExternal.CreateExternalUpdateValueLine(value, objConfigId);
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
                if (columnIndex == 1)
                {
                    return mInternal.CreateInternalAskValueLine(objConfigID);
                }
                return mExternal.CreateExternalAskValueLine(objConfigID);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message, 0);
                return "";
            }
        }

        public override string[] CreateAskValueLines(int objConfigID)
        {
            try
            {
                // The Modbus request is always first and the KNX request second; if either fails,
                // both come back empty.
                return new string[] { mInternal.CreateInternalAskValueLine(objConfigID), mExternal.CreateExternalAskValueLine(objConfigID) };
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message, 0);
                return new string[] { "", "" };
            }
        }

        #endregion Gateway diagnostics

        #region Event forwarders

        #endregion Event forwarders
    }
}
