/*
 * Implements the KNX–DALI project's part of the generic Project contract. The signals grid pairs
 * mInternal._knxObjects[i] with mExternal._dlObjects[i] row by row, so both lists must stay the
 * same length and in the same order; DeleteObject and the enable/remove handlers keep that true.
 * Grid edits flow back through UpdateObjectsFromRowInfo, which splits a row into its KNX cell
 * block and its DALI cell block. LoadExternalForm wires the DALI configuration form's events to
 * handlers that create or delete signals and then raise UpdateNeedSave and UpdateSignalsGridView.
 * Runtime text lines are parsed and built by routing them to either the KNX side or the DALI side.
 */
using QuameTix.Common;
using QuameTix.Protocols.DALI;
using QuameTix.Protocols.DALI.External;
using QuameTix.Protocols.DALI.Inputs;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.KNX.Internal;
using QuameTix.Protocols;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuameTix.Properties;
using JalvirixComm;
using JalvirixComm.Enums;

namespace QuameTix.Projects
{
    public partial class ProjectKnxDali : Project
    {
        /// <summary>
        /// Adjusts the KNX flag cells of a row according to the matching DALI object. Cell 0 holds
        /// the 1-based ID, so ID 5 reads _dlObjects[4]. Signal index 1 only has W set. Any other
        /// non-status signal has T cleared and W set. A status signal has W, U and RI cleared and R
        /// set. A cleared flag is written as two spaces.
        /// </summary>
        public override DataGridViewRow CheckThisRowSpecific(DataGridViewRow dataGridViewRow, int indexChanged, int rowIndex = -1)
        {
            int objID = Convert.ToInt32(dataGridViewRow.Cells[0].Value) - 1;
            DaliObject daliObj = new DaliObject(mExternal._dlObjects[objID]);

            if (daliObj.SignalIndex == 1)
            {
                dataGridViewRow.Cells[mInternal.COL_W].Value = "W";
            }
            else
            {
                if (!daliObj.IsStatus)
                {
                    dataGridViewRow.Cells[mInternal.COL_T].Value = "  ";
                    dataGridViewRow.Cells[mInternal.COL_W].Value = "W";
                }
                else
                {
                    dataGridViewRow.Cells[mInternal.COL_W].Value = "  ";
                    dataGridViewRow.Cells[mInternal.COL_U].Value = "  ";
                    dataGridViewRow.Cells[mInternal.COL_RI].Value = "  ";
                    dataGridViewRow.Cells[mInternal.COL_R].Value = "R";
                }
            }

            //To surpass the onChange Update event disabling ReadOnly
            dataGridViewRow.Cells[mInternal.COL_CONFIGID].ReadOnly = true;
            // Description, DPT, priority and the DALI index, ECG and trigger/poll columns are
            // locked on every pass. DALI columns are addressed by offsetting their external column
            // index by mInternal.columnsCount, because the KNX block comes first in the row.
            dataGridViewRow.Cells[mInternal.COL_DESCRIPTION].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_DPT].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_PRIORITY].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_INDEX].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_ECG].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_TRIGPOLL].ReadOnly = true;

            return dataGridViewRow;
        }

        /// <summary>
        /// Builds one grid row per object index. It loops up to mInternal.objectsCount but also
        /// indexes _dlObjects[i], so the DALI list must hold at least as many objects as the KNX
        /// list. If any step throws, rows is null, the method returns false, and the resource error
        /// text is prefixed to the exception message.
        /// </summary>
        public override bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {
            List<DataGridViewRow> rowList = new List<DataGridViewRow>();

            try
            {
                for (int i = 0; i < mInternal.objectsCount; i++)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    mInternal.PopulateRow(ref row, i);
                    // The KNX cells are added first and the DALI cells after them. That order
                    // produces the layout in which external columns start at
                    // mInternal.columnsCount.
                    mExternal.PopulateRow(ref row, i);

                    if (ConversionsEnabled())
                    {
                        PopulateExtraParameters(ref row, i);
                    }

                    // The text colour depends only on whether the DALI device is enabled. It is
                    // applied to every cell, whatever background the cell gets.
                    Color rowForeColor;
                    if (!mExternal.IsEnabledDevice(mExternal._dlObjects[i]))
                        rowForeColor = JalvirixColors.FORE_CELL_DISABLED;
                    else
                        rowForeColor = JalvirixColors.FORE_CELL_ENABLED;
                    for (int j = 0; j < row.Cells.Count; j++)
                    {
                        // Background priority is general, then virtual, then an enabled signal. A
                        // non-general, non-virtual row whose enable cell is false keeps its
                        // default cell style.
                        if (mInternal._knxObjects[i].IsGeneral)
                        {
                            row.Cells[j].Style.BackColor = JalvirixColors.BACK_CELL_GENERAL;
                        }
                        else if (mInternal._knxObjects[i].IsVirtual)
                        {
                            row.Cells[j].Style.BackColor = JalvirixColors.BACK_CELL_VIRTUAL;
                        }
                        else
                        {
                            if (Convert.ToBoolean(row.Cells[(int)SignalsGridViewCols.col_signalEnable].Value))
                            {
                                row.Cells[j].Style.BackColor = JalvirixColors.BACK_CELL_DEFAULT;
                            }
                        }
                        row.Cells[j].Style.ForeColor = rowForeColor;
                    }

                    // The row is added to the list before its final styling and flag adjustment.
                    // The list holds the same row object, so those later changes still show in the
                    // returned rows.
                    rowList.Add(row);
                    ApplyRowVisualization(row, i);
                    CheckThisRowSpecific(row, i);
                }
            }
            catch (Exception ex)
            {
                errorMessage = (Resources.message_errorDataGrid + ex.Message);
                rows = null;
                return false;
            }

            rows = rowList;
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// Appends a conversion text cell and a conversion button cell to the row. The text cell
        /// must be added first, because the click handler finds it at the button's ColumnIndex - 1.
        /// The button reads "Enabled" when either object has any filter or operation IDs, and "-"
        /// otherwise. It is made read-only for virtual rows.
        /// </summary>
        private void PopulateExtraParameters(ref DataGridViewRow row, int i)
        {
            DataGridViewTextButtonCell conversionEnabled = new DataGridViewTextButtonCell();
            DataGridViewTextBoxCell conversionTextbox = new DataGridViewTextBoxCell();
            conversionTextbox.Value = "";
            conversionEnabled = new DataGridViewTextButtonCell()
            {
                ButtonClickHandler = (o, e) =>
                {
                    Control b = (Control)o;
                    // The DataGridView is reached as the button control's grandparent, and the
                    // target cell is taken as the first selected cell. The click therefore acts on
                    // the current selection rather than on the row the handler was built for.
                    DataGridViewCell thisCell = ((DataGridView)b.Parent.Parent).SelectedCells[0];

                    // The captured i is overwritten with the clicked row's 1-based ID minus one.
                    // The edit therefore follows the row's ID, not the index that was current when
                    // the cell was created.
                    i = Convert.ToInt32(thisCell.OwningRow.Cells[0].Value) - 1;

                    DataGridViewCell textboxCell = ((DataGridView)b.Parent.Parent).Rows[thisCell.RowIndex].Cells[thisCell.ColumnIndex - 1];
                    //Conversions
                    ConversionObject internalConversion = JalvirixConversion.GetConversionObject(mInternal._knxObjects[i]);
                    ConversionObject externalConversion = JalvirixConversion.GetConversionObject(mExternal._dlObjects[i]);
                    using (frmSelectConversion frm = new frmSelectConversion(
                             mFilters, mOperations, internalConversion, externalConversion, Internal_Protocol.KNX, External_Protocol.DALI))
                    {
                        frm.ShowDialog();

                        // Objects and cells change only if the dialog reports saveResults. Either
                        // way, e.Handled is set afterwards.
                        if (frm.saveResults)
                        {
                            mInternal._knxObjects[i] = JalvirixConversion.ReplaceConversions(mInternal._knxObjects[i], frm.InternalObject);
                            mExternal._dlObjects[i] = JalvirixConversion.ReplaceConversions(mExternal._dlObjects[i], frm.ExternalObject);
                            // The button label shows "Enabled" as soon as any one of the four ID
                            // lists (filters or operations, on either side) is non-empty. Only
                            // when all four are empty is the text cleared and the label set to
                            // "-".
                            if (frm.InternalObject.filterIDs.Count != 0 ||
                                frm.InternalObject.operationIDs.Count != 0 ||
                                frm.ExternalObject.filterIDs.Count != 0 ||
                                frm.ExternalObject.operationIDs.Count != 0)
                            {
                                textboxCell.Value = JalvirixConversion.CreateStringFromConversions
                                    (frm.InternalObject.filterIDs, frm.InternalObject.operationIDs, frm.ExternalObject.filterIDs, frm.ExternalObject.operationIDs, -1);
                                e.Text = "Enabled";
                            }
                            else
                            {
                                textboxCell.Value = "";
                                e.Text = "-";
                            }
                            UpdateNeedSave?.Invoke("", e);
                        }
                    }
                    e.Handled = true;
                }
            };

            if (mInternal._knxObjects[i].FilterIDs.Count != 0 ||
               mInternal._knxObjects[i].OperationIDs.Count != 0 ||
               mExternal._dlObjects[i].FilterIDs.Count != 0 ||
               mExternal._dlObjects[i].OperationIDs.Count != 0)
            {
                conversionTextbox.Value = JalvirixConversion.CreateStringFromConversions
                    (mInternal._knxObjects[i].FilterIDs, mInternal._knxObjects[i].OperationIDs, mExternal._dlObjects[i].FilterIDs, mExternal._dlObjects[i].OperationIDs, -1);
                conversionEnabled.Value = "Enabled";
            }
            else
            {
                conversionEnabled.Value = "-";
            }

            row.Cells.Add(conversionTextbox);
            row.Cells.Add(conversionEnabled);
            if (mInternal._knxObjects[i].IsVirtual)
            {
                conversionEnabled.ReadOnly = true;
            }
        }

        /// <summary>
        /// Writes an edited grid row back into both protocols. The grid's ID cell is 1-based, so ID
        /// 1 maps to object 0. The first GetInternalCols().Count cells go to mInternal.SaveThisRow.
        /// The next GetExternalCols().Count cells go to mExternal.SaveThisRow, each in a fresh row
        /// so both sides see their own columns starting at 0.
        /// </summary>
        public override void UpdateObjectsFromRowInfo(DataGridViewRow oldDataRow, int rowIndex)
        {
            DataGridViewRow row = new DataGridViewRow();

            int configIdGridview = Convert.ToInt32(oldDataRow.Cells[(int)SignalsGridViewCols.col_id].Value) - 1;
            List<DataGridViewColumn> internalStringVariables = mInternal.GetInternalCols();
            for (int i = 0; i < internalStringVariables.Count; i++)
            {
                DataGridViewCell clonedCell = (DataGridViewCell)oldDataRow.Cells[i].Clone();
                clonedCell.Value = oldDataRow.Cells[i].Value;
                row.Cells.Add(clonedCell);
            }
            mInternal.SaveThisRow(row, configIdGridview);
            //Second Protocol
            row = new DataGridViewRow();
            // For example, with 10 internal and 6 external columns, cells 10–15 are copied here.
            // Any cells after that, such as conversion cells, are not passed to either protocol.
            for (int i = mInternal.GetInternalCols().Count; i < mInternal.GetInternalCols().Count + mExternal.GetExternalCols().Count; i++)
            {
                DataGridViewCell clonedCell = (DataGridViewCell)oldDataRow.Cells[i].Clone();
                clonedCell.Value = oldDataRow.Cells[i].Value;
                row.Cells.Add(clonedCell);
            }
            mExternal.SaveThisRow(row, configIdGridview);
        }

        /// <summary>
        /// Removes the object at the same index from both lists and then renumbers the rest.
        /// ConfigID and ExternalID are set to the object's new position. For example, deleting
        /// index 2 of five objects turns the old 3 and 4 into 2 and 3. Each object is rebuilt with
        /// its copy constructor, changed, and stored back. The IDs are cast to short.
        /// </summary>
        public override void DeleteObject(int index)
        {
            mInternal._knxObjects.RemoveAt(index);
            mExternal._dlObjects.RemoveAt(index);
            mInternal.objectsCount = mInternal._knxObjects.Count;
            mExternal.objectsCount = mExternal._dlObjects.Count;

            for (int index_i = 0; index_i < mInternal._knxObjects.Count; index_i++)
            {
                KnxComObject internalObject = new KnxComObject(mInternal._knxObjects[index_i]);
                internalObject.ConfigID = (short)index_i;
                internalObject.ExternalID = (short)index_i;
                mInternal._knxObjects[index_i] = internalObject;
            }
            for (int index_i = 0; index_i < mExternal._dlObjects.Count; index_i++)
            {
                DaliObject externalObject = new DaliObject(mExternal._dlObjects[index_i]);
                externalObject.ConfigID = (short)index_i;
                externalObject.ExternalID = (short)index_i;
                mExternal._dlObjects[index_i] = externalObject;
            }
        }

        /// <summary>
        /// Rows in this project can never be removed one by one through the grid.
        /// </summary>
        public override bool IsRemovableRow(int index)
        {
            return false;
        }

        public override bool IsVirtualRow(int index)
        {
            if (mInternal._knxObjects[index].IsVirtual)
                return true;
            else
                return false;
        }

        public override bool IsGeneralRow(int index)
        {
            if (mInternal._knxObjects[index].IsGeneral)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns the disabled colour for rows whose DALI device is not enabled, and plain black
        /// otherwise.
        /// </summary>
        public override Color GetRowForeColor(int objectIndex)
        {
            if (!mExternal.IsEnabledDevice(mExternal._dlObjects[objectIndex]))
                return JalvirixColors.FORE_CELL_DISABLED;

            return Color.Black;
        }

        /// <summary>
        /// Returns NO_SIGNALS when no KNX object is enabled, leaving errorMessage empty. Otherwise
        /// errorMessage is whatever CheckObjects returns, which is "0" when all checks pass.
        /// Success is decided only by firstError being -1 afterwards. firstError travels by ref
        /// through CheckObjects into mInternal.CheckProjectObjects, so the outcome depends on what
        /// that call writes to it.
        /// </summary>
        public override bool CheckProject(ref int firstError, bool isDHCP, out ErrorCheckProject error, out string errorMessage)
        {
            errorMessage = "";
            if (!mInternal.CheckMinimumObjectEnabled())
            {
                error = ErrorCheckProject.NO_SIGNALS;
                return false;
            }

            //CheckEnableObjects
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

        /// <summary>
        /// Drops filter and operation references that point beyond the current mFilters or
        /// mOperations lists, on both the KNX and the DALI side. For example, if mFilters.Count is
        /// 3, any filter reference with ConversionIndex 3 or higher is removed. References still in
        /// range are kept unchanged, with no renumbering.
        /// </summary>
        public override void UpdateConversionIndexes()
        {
            //KNX
            for (int index_i = 0; index_i < mInternal._knxObjects.Count; index_i++)
            {
                KnxComObject knxObj = new KnxComObject(mInternal._knxObjects[index_i]);
                // The loop walks backwards, so RemoveAt never shifts an entry that has not been
                // checked yet.
                for (int index_j = knxObj.FilterIDs.Count; index_j > 0; index_j--)
                {
                    if (knxObj.FilterIDs[index_j - 1].ConversionIndex > (mFilters.Count - 1))
                    {
                        knxObj.FilterIDs.RemoveAt(index_j - 1);
                    }
                }
                for (int index_j = knxObj.OperationIDs.Count; index_j > 0; index_j--)
                {
                    if (knxObj.OperationIDs[index_j - 1].ConversionIndex > (mOperations.Count - 1))
                    {
                        knxObj.OperationIDs.RemoveAt(index_j - 1);
                    }
                }
                mInternal._knxObjects[index_i] = knxObj;
            }
            //DALI
            for (int index_i = 0; index_i < mExternal._dlObjects.Count; index_i++)
            {
                DaliObject daliObj = mExternal._dlObjects[index_i];
                for (int index_j = daliObj.FilterIDs.Count; index_j > 0; index_j--)
                {
                    if (daliObj.FilterIDs[index_j - 1].ConversionIndex > (mFilters.Count - 1))
                    {
                        daliObj.FilterIDs.RemoveAt(index_j - 1);
                    }
                }
                for (int index_j = daliObj.OperationIDs.Count; index_j > 0; index_j--)
                {
                    if (daliObj.OperationIDs[index_j - 1].ConversionIndex >(mOperations.Count - 1))
                    {
                        daliObj.OperationIDs.RemoveAt(index_j - 1);
                    }
                }
                mExternal._dlObjects[index_i] = daliObj;
            }
        }

        /// <summary>
        /// Attaches UpdateInfoInternal to the KNX settings form. TopLevel is set to false so the
        /// Form can be hosted as a child control, filling its container.
        /// </summary>
        public override Form LoadInternalForm()
        {
            frmInternalKNX _form = (frmInternalKNX)GetInternalForm();
            _form.UpdateInfo += UpdateInfoInternal;
            _form.TopLevel = false;
            _form.AutoScroll = true;
            _form.Dock = DockStyle.Fill;

            return _form;
        }

        /// <summary>
        /// Subscribes the DALI form's ECG, input-device, instance, group and port events to this
        /// project's handlers. Each handler changes the port model and its signals, and most then
        /// notify the host to save and refresh the grid.
        /// </summary>
        public override Form LoadExternalForm()
        {
            frmExternalDali _form = (frmExternalDali)GetExternalForm();
            _form.ModifyECG += ModifyDevice;
            _form.ModifyPort += ModifyPort;
            //Instances
            _form.ModifyInstance += ModifyInstance;
            //DALI
            _form.CreateECG += CreateECG;
            _form.EnableECG += EnableECG;
            _form.RemoveECG += RemoveECG;
            _form.ModifyECGUpdate += ModifyDeviceUpdate;
            _form.CloneECG += CloneECG;
            //Input Devices
            _form.CreateInputDevice += CreateInputDevice;
            _form.EnableInputDevice += EnableInputDevice;
            _form.RemoveInputDevice += RemoveInputDevice;
            _form.CloneInputDevice += CloneInputDevice;
            _form.ModifyInputDeviceUpdate += ModifyInputDeviceUpdate;
            //Instances
            _form.CreateInstance += CreateInstance;
            _form.EnableInstance += EnableInstance;
            _form.RemoveInstance += RemoveInstance;
            _form.ModifyInstanceUpdate += ModifyInstanceUpdate;
            _form.CloneInstance += CloneInstance;
            //Group
            _form.EnableGroup += EnableGroup;
            //DALI Ports
            _form.InitializePorts += InitializePorts;
            _form.InitializeSinglePort += InitializeSinglePort;

            _form.StopUpdate += StopUpdate;
            _form.FailSignalModeChanged += UpdateFailSignalMode;
            _form.TopLevel = false;
            _form.AutoScroll = true;
            _form.Dock = DockStyle.Fill;

            return _form;
        }

        /// <summary>
        /// Checks only the enabled KNX objects, in list order. It stops at the first object whose
        /// check returns something other than "0" and returns that text. "0" means every enabled
        /// object passed.
        /// </summary>
        private string CheckObjects(ref int firstError)
        {
            List<KnxComObject> enabledObjects = mInternal._knxObjects.Where(x => x.Enabled == true).ToList();
            string protocol = null;
            for (int i = 0; i < enabledObjects.Count; i++)
            {
                protocol = mInternal.CheckProjectObjects(enabledObjects[i], ref firstError);
                if (protocol != "0")
                {
                    return protocol;
                }
            }

            return "0";
        }

        /// <summary>
        /// Strips up to two trailing CR or LF characters, so a "\r\n" ending is fully removed. A
        /// line starting with "0" is parsed by the KNX side; any other line goes to the DALI side.
        /// On any exception the error is logged and id and value are both set to -1.
        /// </summary>
        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam)
        {
            try
            {
                if (line.EndsWith("\n") || line.EndsWith("\r"))
                    line = line.Substring(0, line.Length - 1);
                if (line.EndsWith("\n") || line.EndsWith("\r"))
                    line = line.Substring(0, line.Length - 1);

                if (line.StartsWith("0"))
                {
                    mInternal.ParseInternalChangeOfValue(line, ref value, ref id);
                }
                else
                {
                    mExternal.ParseExternalChangeOfValue(line, ref value, ref id);
                }
            }
            catch (Exception _ex)
            {
                JalvirixLog.WriteError(_ex);
                id = -1;
                value = -1;
            }
        }


        /// <summary>
        /// Column index 1 builds a KNX update line. Any other column index builds a DALI line. Any
        /// exception is logged and gives an empty string.
        /// </summary>
        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int objectIndex, string priority = "16")
        {
            string line = "";
            try
            {
                if (columnIndex == 1)
                {
                    line = mInternal.CreateInternalUpdateValueLine(value, objectIndex, rowIndex);
                }
                else
                {
                    line = mExternal.CreateExternalUpdateValueLine(value, objectIndex);
                }

                return line;
            }
            catch (Exception _ex)
            {
                JalvirixLog.WriteError("Unable to CreateUpdateValueLine: " + _ex.Message, 0);
                return "";
            }
        }

        public override string CreateAskValueLine(int columnIndex, int objConfigID)
        {
            try
            {
                string line = "";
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
            catch (Exception _ex)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + _ex.Message, 0);
                return "";
            }
        }

        /// <summary>
        /// Returns the KNX line first and the DALI line second. If either call throws, both entries
        /// come back empty, even one that had already been built.
        /// </summary>
        public override string[] CreateAskValueLines(int objConfigID)
        {
            try
            {
                return new string[] {
                    mInternal.CreateInternalAskValueLine(objConfigID),
                    mExternal.CreateExternalAskValueLine(objConfigID) };
            }
            catch (Exception _ex)
            {
                string[] lines = new string[] { "", "" };
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + _ex.Message, 0);
                return lines;
            }
        }

        /// <summary>
        /// Responds only to the two controls named tb_physicalAddress and cb_useExtAddresses. The
        /// new value is stored either way, but UpdateNeedSave is raised only when it differs from
        /// the stored one. Re-entering the same address therefore does not mark the project dirty.
        /// </summary>
        private void UpdateInfoInternal(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            bool updateProject = false;

            switch (c.Name)
            {
                case "tb_physicalAddress":
                    int physicalAddress = JalvirixKnx.ConvertStringToPhysicalKNXAddress(c.Text);
                    if (mInternal.physicalAddress != physicalAddress)
                        updateProject = true;
                    mInternal.physicalAddress = physicalAddress;
                    break;
                case "cb_useExtAddresses":
                    CheckBox cb = (CheckBox)c;
                    if (mInternal.useExtendedAddresses != cb.Checked)
                        updateProject = true;
                    mInternal.useExtendedAddresses = cb.Checked;
                    break;
            }

            if (updateProject)
            {
                UpdateNeedSave?.Invoke(sender, e);
            }
        }

        /// <summary>
        /// Collects visible column indexes for the combined grid. The KNX ones start at 0, and the
        /// DALI ones are offset by mInternal.columnsCount, so they number after the KNX block.
        /// </summary>
        public override List<int> GetListVisibleCols()
        {
            List<int> visibleCols = new List<int>();
            int visibleCols_index = 0;
            mInternal.GetVisibleColumns(visibleCols, visibleCols_index);
            visibleCols_index += mInternal.columnsCount;
            mExternal.GetVisibleColumns(visibleCols, visibleCols_index);

            return visibleCols;
        }

        public override List<DataGridViewColumn> GetSpecificColumnHeaders()
        {
            List<DataGridViewColumn> specificColumnHeaders = new List<DataGridViewColumn>();
            if (ConversionsEnabled())
            {
                specificColumnHeaders.AddRange(JalvirixConversion.GetColumnHeaders());
            }

            return specificColumnHeaders;
        }

        public override void LoadInternalConfigOptions(Control _form)
        {
            frmInternalKNX internalInterface = (frmInternalKNX)_form;
            internalInterface.tb_physicalAddress.Text = JalvirixKnx.ConvertKNXPhysicalAddressToString(mInternal.physicalAddress);
            internalInterface.cb_useExtAddresses.Checked = mInternal.useExtendedAddresses;
        }

        public override void LoadExternalConfigOptions(Control _form)
        {
            frmExternalDali externalInterface = (frmExternalDali)_form;
            mExternal.LoadFormOptions(externalInterface, _mComm);
        }

        /// <summary>
        /// Only KNX flag columns cycle to a next value. Any column index at or beyond
        /// mInternal.columnsCount gets two spaces, the same empty-flag text used elsewhere in the
        /// grid.
        /// </summary>
        public override string GetButtonValue(object value, int columnIndex)
        {
            string nextValue = "  ";
            string cellValue = (string)value;

            //KNX
            if (columnIndex < mInternal.columnsCount)
            {
                nextValue = mInternal.GetNextFlagValue(cellValue, columnIndex);
            }
            return nextValue;
        }

        /// <summary>
        /// The comm object is stored before the form uses it, and the same _mComm is later passed
        /// to mExternal.LoadFormOptions. The form then receives the ECG, port and input-device
        /// limits held by mExternal.
        /// </summary>
        public override void InitializeExternalComms(V6CommObject commObject, Control _form)
        {
            frmExternalDali externalInterface = (frmExternalDali)_form;
            _mComm = commObject;
            externalInterface.InitializeComms(_mComm);
            externalInterface.InitializeLicense(mExternal.maxECG, mExternal._portsCount, mExternal.maxPorts, mExternal.maxInputDevices);
        }

        public override bool CheckWriteEnabledInternal(int index)
        {
            return mInternal.GetWriteEnabled(index);
        }

        public override bool CheckWriteEnabledExternal(int index)
        {
            return mExternal.GetWriteEnabled(index);
        }

        public override Signals_Tab_Utils GetSpecificSignalsHandlers(Signals_Tab_Utils control)
        {
            control.cb_autoBacName.Visible = false;
            control.b_autoEnumBacInstance.Visible = false;
            control.AutoEnumKNX += AutoEnumKNX;
            return control;
        }

        /// <summary>
        /// sender carries the start address, increment and level, and e.Args[0] holds the selected
        /// cells. The project is marked as needing a save only when
        /// mInternal.AutoEnumGroupAddresses returns true.
        /// </summary>
        public void AutoEnumKNX(object sender, MyEventArgs e)
        {
            KnxAutoEnumStruct autoEnumStruct = (KnxAutoEnumStruct)sender;
            DataGridViewSelectedCellCollection selectedCells = (DataGridViewSelectedCellCollection)e.Args[0];

            //Autoenumerate
            if (!mInternal.AutoEnumGroupAddresses(autoEnumStruct.StartAddress,
                                                        autoEnumStruct.Increment,
                                                        autoEnumStruct.Level,
                                                        selectedCells,
                                                        mInternal.columnsCount))
                return;

            UpdateNeedSave?.Invoke(sender, e);
        }

        public void AutoEnumRegister(object sender, MyEventArgs e)
        {
            AutoEnumStruct autoEnumStruct = (AutoEnumStruct)sender;
            DataGridViewSelectedCellCollection selectedCells = (DataGridViewSelectedCellCollection)e.Args[0];

            UpdateNeedSave?.Invoke(sender, e);
        }

        /// <summary>
        /// Accepts a device only if its application name is "IBOX-KNX-DALI" and its license value,
        /// integer-divided by SIG_KNX_DALI_EMG_START_DURATION_TEST, is either 0 or equal to
        /// mExternal._portsCount. For example, a quotient of 2 matches a project with 2 ports. Any
        /// exception is logged and the device is treated as a match.
        /// </summary>
        public override bool CheckDeviceMatches(List<DiscoveredDevice> devices, ConnMode connMode, string connectDevice)
        {
            try
            {
                if (connMode == ConnMode.TCP)
                {
                    // connectDevice is split on ':' and only the part before the first ':' is
                    // kept. The device list is then searched for an entry with that exact ip.
                    string connectIP = connectDevice.Split(':')[0];

                    string appName = devices.Find(x => x.ip == connectIP).appName;
                    Int32 appLicense = Convert.ToInt32(devices.Find(x => x.ip == connectIP).appLicense);

                    appLicense /= SIG_KNX_DALI_EMG_START_DURATION_TEST;

                    //Compare Permissions and Application
                    if ((appName != "IBOX-KNX-DALI") || (appLicense != mExternal._portsCount && appLicense != 0))
                        return false;
                }
                else
                {
                    // Outside TCP mode only the first discovered device is checked, and a trailing
                    // '\r' is trimmed from its name. A null or empty list counts as a match.
                    if (devices != null && devices.Count > 0)
                    {
                        string appName = devices[0].appName;
                        Int32 appLicense = Convert.ToInt32(devices[0].appLicense);

                        appLicense /= SIG_KNX_DALI_EMG_START_DURATION_TEST;

                        //Compare Permissions and Application
                        if ((appName.Trim('\r') != "IBOX-KNX-DALI") ||
                            (appLicense != mExternal._portsCount && appLicense != 0))
                            return false;
                    }
                }
                return true;
            }
            catch (Exception _ex)
            {
                JalvirixLog.WriteError(_ex);
                return true;
            }
        }

        /// <summary>
        /// Columns before mInternal.columnsCount are checked by KNX. The next
        /// mExternal.columnsCount columns are checked by DALI, which receives the unadjusted grid
        /// index. Any column after both blocks allows multi-change.
        /// </summary>
        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            bool result = true;
            if (columnIndex < mInternal.columnsCount)
            {
                result = mInternal.CheckColumnMultiselect(columnIndex);
            }
            else if (columnIndex < mInternal.columnsCount + mExternal.columnsCount)
            {
                result = mExternal.CheckColumnMultiselect(columnIndex);
            }
            return result;
        }

        /// <summary>
        /// configID is used directly as a position in _dlObjects. The answer is whether the DALI
        /// layer considers that object's device valid.
        /// </summary>
        public override bool IsEnabledObject(int configID)
        {
            if (mExternal.IsValidDevice(mExternal._dlObjects[configID]))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            if (!mInternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex))
                return false;

            return true;
        }

        public override bool IsFixedRows()
        {
            return true;
        }

        public override bool ImportAvailable()
        {
            return false;
        }

        public override bool ConversionsEnabled()
        {
            return false;
        }

        public override InternalProtocol GetInternalProtocol()
        {
            return mInternal;
        }

        public override bool CheckBWCompatibility(DiscoveredDevice connectedDevice)
        {
            try
            {
                if (new Version(connectedDevice.appVersion) < new Version("1.0.1.0"))
                    return false;

                return true;
            }
            catch (Exception _ex)
            {
                JalvirixLog.WriteError("Unable to execute CheckBWCompatibility: Error -> " + _ex.Message, 0);
                return true;
            }
        }

        private void StopUpdate(object sender, EventArgs e)
        {
            StopUpdateSignalsGridView?.Invoke("", e);
        }
        /// <summary>
        /// Args holds the port index, the ECG position in that port's EcgList, and the modified
        /// flag. A copy of the sent ECG replaces the list entry. Its signals are then created or
        /// deleted according to its Enabled state. The host is notified only when the flag is true.
        /// </summary>
        private void EnableECG(object sender, EventArgs e)
        {
            MyEventArgs args = (MyEventArgs)e;
            int configID = (int)args.Args[0];
            int index = (int)args.Args[1];
            bool modifiedSth = (bool)args.Args[2];
            DaliEcg daliEcg = new DaliEcg((DaliEcg)sender);
            mExternal._portsList[configID].EcgList[index] = daliEcg;
            if (daliEcg.Enabled)
            {
                CreateDeviceSignals(configID, daliEcg, index);
                mInternal.objectsCount = mInternal._knxObjects.Count;
                mExternal.objectsCount = mExternal._dlObjects.Count;
            }
            else
            {
                DeleteECGSignals(configID, daliEcg);
            }

            if (modifiedSth)
            {
                UpdateNeedSave?.Invoke("", e);
                UpdateSignalsGridView?.Invoke("", e);
            }
        }
        private void EnableInputDevice(object sender, EventArgs e)
        {
            mExternal.EnableInputDevice(sender, e);

        }
        /// <summary>
        /// Works like EnableECG one level deeper. Args holds the port index, the input-device
        /// index, the instance position and the modified flag. The copied instance replaces the
        /// entry in that device's Instances before its signals are created or deleted.
        /// </summary>
        private void EnableInstance(object sender, EventArgs e)
        {
            MyEventArgs args = (MyEventArgs)e;
            int configID = (int)args.Args[0];
            int inputIndex = (int)args.Args[1];
            int index = (int)args.Args[2];
            bool modifiedSth = (bool)args.Args[3];

            DaliInstance daliInstance = new DaliInstance((DaliInstance)sender);
            mExternal._portsList[configID].InputDeviceList[inputIndex].Instances[index] = daliInstance;
            if (daliInstance.Enabled)
            {
                CreateInstanceSignals(configID, inputIndex, daliInstance);
                mInternal.objectsCount = mInternal._knxObjects.Count;
                mExternal.objectsCount = mExternal._dlObjects.Count;
            }
            else
            {
                DeleteInstanceSignals(configID, inputIndex, daliInstance);
            }

            if (modifiedSth)
            {
                UpdateNeedSave?.Invoke("", e);
                UpdateSignalsGridView?.Invoke("", e);
            }
        }
        /// <summary>
        /// Deletes the removed ECG's signals and then removes the ECG from its port. Every
        /// remaining enabled ECG whose Index is at or above the removed one's then has its signals
        /// deleted, with Index + 1 as the extra argument. Those signals are rebuilt with
        /// CreateDeviceSignals at the ECG's current list position i, and the counts are refreshed
        /// after each rebuild.
        /// </summary>
        private void RemoveECG(object sender, MyEventArgs e)
        {
            DaliEcg daliEcg = new DaliEcg((DaliEcg)sender);
            MyEventArgs args = e;
            int configID = (int)args.Args[0];
            bool modifiedSth = (bool)args.Args[1];
            //Delete Current Eccg
            DeleteECGSignals(configID, daliEcg);
            mExternal.DeleteECG(configID, daliEcg);
            //Adjust Rest Ecg if any above
            for (int i = 0; i < mExternal._portsList[configID].EcgList.Count; i++)
            {
                if (mExternal._portsList[configID].EcgList[i].Index >= daliEcg.Index && mExternal._portsList[configID].EcgList[i].Enabled)
                {
                    DeleteECGSignals(configID, mExternal._portsList[configID].EcgList[i], mExternal._portsList[configID].EcgList[i].Index + 1);
                    CreateDeviceSignals(configID, mExternal._portsList[configID].EcgList[i], i);
                    mInternal.objectsCount = mInternal._knxObjects.Count;
                    mExternal.objectsCount = mExternal._dlObjects.Count;
                }
            }
            //UpdateTxt and SignalsGrid with new Index
            if (modifiedSth)
            {
                UpdateNeedSave?.Invoke("", e);
                UpdateSignalsGridView?.Invoke("", e);
            }
        }
        /// <summary>
        /// Signals are deleted while the device is still in the port model, and the device is
        /// removed only after that. The cached counts are refreshed once both steps are done.
        /// </summary>
        private void RemoveInputDevice(object sender, MyEventArgs e)
        {
            DaliInputDevice daliInput = new DaliInputDevice((DaliInputDevice)sender);
            MyEventArgs args = e;
            int configID = (int)args.Args[0];
            bool modifiedSth = (bool)args.Args[1];
            DeleteInputDeviceSignals(configID, daliInput);
            mExternal.DeleteInputDevice(configID, daliInput);
            mInternal.objectsCount = mInternal._knxObjects.Count;
            mExternal.objectsCount = mExternal._dlObjects.Count;

            if (modifiedSth)
            {
                UpdateNeedSave?.Invoke("", e);
                UpdateSignalsGridView?.Invoke("", e);
            }
        }
        /// <summary>
        /// Same order as for input devices: the instance's signals go first, then the instance is
        /// removed from its device, then both object counts are refreshed.
        /// </summary>
        private void RemoveInstance(object sender, MyEventArgs e)
        {
            DaliInstance daliInstance = new DaliInstance((DaliInstance)sender);
            MyEventArgs args = e;
            int portIndex = (int)args.Args[0];
            int deviceIndex = (int)args.Args[1];
            bool modifiedSth = (bool)args.Args[2];
            //Delete Current Instance
            DeleteInstanceSignals(portIndex, deviceIndex, daliInstance);

            mExternal.DeleteInstance(portIndex, deviceIndex, daliInstance);
            mInternal.objectsCount = mInternal._knxObjects.Count;
            mExternal.objectsCount = mExternal._dlObjects.Count;

            if (modifiedSth)
            {
                UpdateNeedSave?.Invoke("", e);
                UpdateSignalsGridView?.Invoke("", e);
            }
        }
    }
}
