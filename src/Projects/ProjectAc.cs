using JalvirixComm;
using QuameTix.Protocols;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Projects
{
    /// <summary>
    /// A project whose external side is an air-conditioner bus (Fujitsu VRF, Hisense or Hitachi,
    /// Panasonic). Its signals are made from the bus's enabled units: each signal of each unit is
    /// one internal object and one bus object at the same position, in unit order, so the rows are
    /// fixed and follow the units table. The subclasses for each internal protocol (Modbus server,
    /// BACnet server, KNX) make and check the internal objects.
    /// </summary>
    public abstract class ProjectAc : Project
    {
        public ExternalAc mExternal;
        protected V6CommObject _mComm;

        public override event EventHandler UpdateSignalsGridView;
        public override event EventHandler UpdateThisSignalGridView;
        public override event EventHandler UpdateNeedSave;
        public override event EventHandler StopUpdateSignalsGridView;

        protected ProjectAc(Internal_Protocol _internal, External_Protocol _external, ExternalAc external, bool initializeForm = true)
            : base(_internal, _external, initializeForm)
        {
            AddressesStorer = new StoredHvacAddresses();
            mExternal = external;
            mExternal.InitializeUnits += InitializeUnits;
            mExternal.ModifyUnit += ModifyUnit;
            mExternal.RemoveUnit += RemoveUnit;
            mExternal.UpdateInfo += UpdateInfoExternal;
            mExternal.StopUpdate += StopUpdate;

            OemCodes.Add(0);
        }

        public override ExternalProtocol GetExternalProtocol()
        {
            return mExternal;
        }

        internal static string GetLicenseComment(string license)
        {
            return "-";
        }

        #region Internal objects

        protected abstract int InternalObjectsCount { get; }

        protected abstract int InternalColumnsCount { get; }

        /// <summary>
        /// Adds the internal object of a signal of a unit at the end of the list.
        /// </summary>
        protected abstract void CreateInternalObject(int idxConfig, int unitIdx, AcSignal signal);

        protected abstract void IncrementInternalIdxConfig(int offset, int increment);

        /// <summary>
        /// Puts the internal objects in ConfigID order again, and counts them.
        /// </summary>
        protected abstract void SortInternalObjects();

        /// <summary>
        /// Removes the internal object and numbers the rest by their position again.
        /// </summary>
        protected abstract void DeleteInternalObject(int index);

        protected abstract void PopulateInternalRow(ref DataGridViewRow row, int index);

        /// <summary>
        /// Locks the internal cells that the units decide.
        /// </summary>
        protected abstract void SetInternalReadOnlyCells(DataGridViewRow row);

        protected abstract bool IsInternalVirtual(int index);

        protected abstract ConversionObject GetInternalConversionObject(int index);

        protected abstract void ReplaceInternalConversions(int index, ConversionObject conversions, int mapIndex);

        protected abstract List<ConversionId> GetInternalFilters(int index);

        protected abstract List<ConversionId> GetInternalOperations(int index);

        /// <summary>
        /// The BACnet state map of the internal object; -1 for the protocols without maps.
        /// </summary>
        protected virtual int GetInternalMapIndex(int index)
        {
            return -1;
        }

        /// <summary>
        /// Keeps what the user set on the internal object (its enabled state and address), so
        /// that it survives when the signals of its unit are made again.
        /// </summary>
        protected abstract void StoreUserAddress(int idxConfig);

        protected abstract void AddInternalVisibleColumns(List<int> columns);

        protected abstract bool CheckInternalParams(bool isDHCP, out string errorMessage);

        protected abstract bool InternalHasEnabledObjects();

        protected abstract int InternalMaxObjects { get; }

        /// <summary>
        /// "0" when the enabled objects of enabled units can go to the gateway; otherwise the
        /// message, with firstError set to the first wrong object.
        /// </summary>
        protected abstract string CheckInternalObjects(ref int firstError);

        protected abstract void ParseInternalChangeOfValue(string line, ref int id, ref double value, ref int optParam);

        protected abstract string CreateInternalUpdateValueLine(string value, int rowIndex, int objConfigId, string priority);

        protected abstract string CreateInternalAskValueLine(int objConfigID);

        protected abstract void UpdateInternalConversionIndexes();

        /// <summary>
        /// The internal object's name: the unit and the signal.
        /// </summary>
        protected string GetSignalName(int unitIdx, AcSignal signal)
        {
            return mExternal.GetSignalName(unitIdx, signal);
        }

        protected string GetAllowedValues(AcSignal signal)
        {
            return signal.GetAllowedValues(mExternal.IsFahrenheit);
        }

        protected void OnUpdateSignalsGridView(object sender, EventArgs e)
        {
            UpdateSignalsGridView?.Invoke("", e);
        }

        protected void OnUpdateThisSignalGridView(object sender, EventArgs e)
        {
            UpdateThisSignalGridView?.Invoke(sender, e);
        }

        protected void OnUpdateNeedSave(object sender, EventArgs e)
        {
            UpdateNeedSave?.Invoke("", e);
        }

        #endregion

        #region Units

        /// <summary>
        /// Every unit changed (a discovery, a new temperature unit): the signals of all enabled
        /// units are made again.
        /// </summary>
        private void InitializeUnits(object sender, EventArgs e)
        {
            for (int i = InternalObjectsCount - 1; i >= 0; i--)
            {
                DeleteObject(i);
            }
            for (int unitIdx = 0; unitIdx < mExternal.UnitsCount; unitIdx++)
            {
                if (mExternal.IsEnabledUnit(unitIdx))
                    CreateUnitSignals(unitIdx);
            }
            OnUpdateSignalsGridView(sender, e);
            OnUpdateNeedSave(sender, e);
        }

        /// <summary>
        /// Args[0]: the unit whose signals are made again; a disabled unit has none.
        /// </summary>
        private void ModifyUnit(object sender, MyEventArgs e)
        {
            int unitIdx = (int)e.Args[0];
            DeleteUnitSignals(unitIdx);
            if (mExternal.IsEnabledUnit(unitIdx))
                CreateUnitSignals(unitIdx);
            OnUpdateSignalsGridView(sender, e);
            OnUpdateNeedSave(sender, e);
        }

        /// <summary>
        /// Args[0]: the index the removed unit had. Its signals go, and the signals of the units
        /// after it follow them one place down.
        /// </summary>
        private void RemoveUnit(object sender, MyEventArgs e)
        {
            int unitIdx = (int)e.Args[0];
            DeleteUnitSignals(unitIdx);
            mExternal.ShiftUnitIndexes(unitIdx);
            OnUpdateSignalsGridView(sender, e);
            OnUpdateNeedSave(sender, e);
        }

        private void UpdateInfoExternal(object sender, EventArgs e)
        {
            OnUpdateNeedSave(sender, e);
        }

        private void StopUpdate(object sender, MyEventArgs e)
        {
            StopUpdateSignalsGridView?.Invoke(sender, e);
        }

        /// <summary>
        /// Inserts the signals of the unit after those of the units before it, shifting the IDs
        /// of the objects after them on both sides.
        /// </summary>
        public void CreateUnitSignals(int unitIdx)
        {
            List<AcSignal> signals = mExternal.GetUnitSignals(unitIdx);
            int configOffset = mExternal.CalculteIdToInsert(unitIdx);
            IncrementInternalIdxConfig(configOffset - 1, signals.Count);
            mExternal.IncrementIdxConfig(configOffset - 1, signals.Count);
            int i = configOffset;
            foreach (AcSignal signal in signals)
            {
                CreateInternalObject(i, unitIdx, signal);
                mExternal.CreateObject(i, unitIdx, signal);
                i++;
            }
            SortInternalObjects();
            mExternal.SortObjects();
        }

        /// <summary>
        /// Removes every signal of the unit, highest ConfigID first, because each removal numbers
        /// the objects after it again.
        /// </summary>
        private void DeleteUnitSignals(int unitIdx)
        {
            foreach (AcObject obj in mExternal._objects.Where(x => x.unitID == unitIdx).OrderByDescending(x => x.configID).ToList())
            {
                DeleteObject(obj.configID);
            }
        }

        #endregion

        #region Signals grid

        public override bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {
            updateSignalsMutex.WaitOne();
            List<DataGridViewRow> listRows = new List<DataGridViewRow>();
            try
            {
                for (int i = 0; i < InternalObjectsCount; i++)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    PopulateInternalRow(ref row, i);
                    mExternal.PopulateRow(ref row, i);
                    if (ConversionsEnabled())
                        PopulateExtraParameters(ref row, i);
                    Color backColor = GetRowBackColor(i);
                    Color foreColor = GetRowForeColor(i);
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        cell.Style.BackColor = backColor;
                        cell.Style.ForeColor = foreColor;
                    }
                    listRows.Add(row);
                    ApplyRowVisualization(row, i);
                    CheckThisRowSpecific(row, -1);
                }
            }
            catch (Exception ex)
            {
                errorMessage = Properties.Resources.message_errorDataGrid + ex.Message;
                rows = null;
                return false;
            }
            finally
            {
                updateSignalsMutex.ReleaseMutex();
            }
            rows = listRows;
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// The conversions of a row: their text, and the button that opens the conversion window
        /// for the object of the clicked row.
        /// </summary>
        private void PopulateExtraParameters(ref DataGridViewRow row, int i)
        {
            DataGridViewTextBoxCell textBox = new DataGridViewTextBoxCell();
            textBox.Value = "";
            DataGridViewTextButtonCell textButton = new DataGridViewTextButtonCell();
            textButton.ButtonClickHandler += (o, e) =>
            {
                Control control = (Control)o;
                DataGridViewCell firstCell = ((DataGridView)control.Parent.Parent).SelectedCells[0];
                // Row IDs are 1-based; the conversion text is the cell left of the button.
                int index = Convert.ToInt32(firstCell.OwningRow.Cells[0].Value) - 1;
                DataGridViewCell textCell = ((DataGridView)control.Parent.Parent).Rows[firstCell.RowIndex].Cells[firstCell.ColumnIndex - 1];
                using (frmSelectConversion form = new frmSelectConversion(mFilters, mOperations, GetInternalConversionObject(index), mExternal.GetConversionObject(index), _internalProtocol, _externalProtocol))
                {
                    form.ShowDialog();
                    if (form.saveResults)
                    {
                        ReplaceInternalConversions(index, form.InternalObject, form.MAPIndex);
                        mExternal.ReplaceConversions(index, form.ExternalObject);
                        string text = GetConversionsText(index);
                        textCell.Value = text;
                        e.Text = text == "" ? "-" : "Enabled";
                        OnUpdateNeedSave("", e);
                    }
                }
                e.Handled = true;
            };
            textBox.Value = GetConversionsText(i);
            textButton.Value = (string)textBox.Value == "" ? "-" : "Enabled";
            row.Cells.Add(textBox);
            row.Cells.Add(textButton);
            textButton.ReadOnly = IsInternalVirtual(i);
        }

        /// <summary>
        /// "" when neither side of the signal has conversions.
        /// </summary>
        private string GetConversionsText(int index)
        {
            AcObject external = mExternal._objects[index];
            int mapIndex = GetInternalMapIndex(index);
            if (GetInternalFilters(index).Count == 0 && GetInternalOperations(index).Count == 0 && external.filterIDs.Count == 0 && external.operationIDs.Count == 0 && mapIndex == -1)
                return "";
            return JalvirixConversion.CreateStringFromConversions(GetInternalFilters(index), GetInternalOperations(index), external.filterIDs, external.operationIDs, mapIndex);
        }

        /// <summary>
        /// The external cells are made from the units and cannot be edited.
        /// </summary>
        public override DataGridViewRow CheckThisRowSpecific(DataGridViewRow dataGridViewRow, int indexChanged, int rowIndex = -1)
        {
            SetInternalReadOnlyCells(dataGridViewRow);
            dataGridViewRow.Cells[InternalColumnsCount + mExternal.COL_INDEX].ReadOnly = true;
            dataGridViewRow.Cells[InternalColumnsCount + mExternal.COL_UNIT].ReadOnly = true;
            dataGridViewRow.Cells[InternalColumnsCount + mExternal.COL_ADDRESS].ReadOnly = true;
            return dataGridViewRow;
        }

        /// <summary>
        /// Only the internal columns of a row can change; what the user set is kept for the
        /// signal's unit.
        /// </summary>
        public override void UpdateObjectsFromRowInfo(DataGridViewRow oldDataRow, int rowIndex)
        {
            int id = Convert.ToInt32(oldDataRow.Cells[0].Value) - 1;
            DataGridViewRow internalRow = new DataGridViewRow();
            for (int j = 0; j < InternalColumnsCount; j++)
            {
                DataGridViewCell cell = (DataGridViewCell)oldDataRow.Cells[j].Clone();
                cell.Value = oldDataRow.Cells[j].Value;
                internalRow.Cells.Add(cell);
            }
            mInternal.SaveThisRow(internalRow, id);
            StoreUserAddress(id);
        }

        public override void DeleteObject(int index)
        {
            DeleteInternalObject(index);
            mExternal.DeleteObject(index);
        }

        public override bool IsFixedRows()
        {
            return true;
        }

        public override bool IsRemovableRow(int index)
        {
            return false;
        }

        public override bool IsVirtualRow(int index)
        {
            return IsInternalVirtual(index);
        }

        public override bool ImportAvailable()
        {
            return false;
        }

        public override bool IsEnabledObject(int objectID)
        {
            return objectID < mExternal._objects.Count && mExternal.IsEnabledDevice(objectID);
        }

        public override Color GetRowForeColor(int objectIndex)
        {
            return IsEnabledObject(objectIndex) ? Color.Black : JalvirixColors.FORE_CELL_DISABLED;
        }

        /// <summary>
        /// A border above the first signal of each unit.
        /// </summary>
        public override bool IncludeTableBorder(int cfgID, int lastIndex)
        {
            if (cfgID >= mExternal._objects.Count || lastIndex < 0)
                return false;
            return mExternal._objects[cfgID].unitID != mExternal._objects[lastIndex].unitID;
        }

        public override List<int> GetListVisibleCols()
        {
            List<int> columns = new List<int>();
            AddInternalVisibleColumns(columns);
            mExternal.GetVisibleColumns(columns, InternalColumnsCount);
            return columns;
        }

        public override List<DataGridViewColumn> GetSpecificColumnHeaders()
        {
            List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
            if (ConversionsEnabled())
                columns.AddRange(JalvirixConversion.GetColumnHeaders());
            return columns;
        }

        public override bool ValidateCell(int colIndex, object formattedValue, out string errorMessage)
        {
            RowValidation validation;
            if (colIndex < InternalColumnsCount)
                return mInternal.CheckAllowedValue(colIndex, formattedValue, out errorMessage, out validation);
            if (colIndex < InternalColumnsCount + mExternal.columnsCount)
                return mExternal.CheckAllowedValue(colIndex - InternalColumnsCount, formattedValue, out errorMessage, out validation);
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// Drops the conversions that the project's lists no longer hold.
        /// </summary>
        public override void UpdateConversionIndexes()
        {
            UpdateInternalConversionIndexes();
            foreach (AcObject obj in mExternal._objects)
            {
                obj.filterIDs.RemoveAll(x => x.ConversionIndex > mFilters.Count - 1);
                obj.operationIDs.RemoveAll(x => x.ConversionIndex > mOperations.Count - 1);
            }
        }

        #endregion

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

        #region Configuration (XBL)

        /// <summary>
        /// The conversion list of each enabled bus object (255: none), added to the active
        /// conversions after the internal objects' ones.
        /// </summary>
        protected void CreateExternalConversionsTable()
        {
            foreach (AcObject obj in mExternal._enabledObjects)
            {
                int conversionIndex = 255;
                if (obj.filterIDs.Count > 0 || obj.operationIDs.Count > 0)
                    conversionIndex = JalvirixConversion.CreateConversionList(obj.filterIDs, obj.operationIDs, mFilters, mOperations, activeConversions);
                obj.conversionID = (short)conversionIndex;
            }
        }

        #endregion

        #region License

        /// <summary>
        /// The device's license is its number of units.
        /// </summary>
        public override void UpdateProjectLicense(string appLicense)
        {
            mExternal.SetLicense(Convert.ToInt32(appLicense));
        }

        /// <summary>
        /// Selections 1 to 3 take 16, 64 and 128 units; any other takes the connected device's
        /// license, or none.
        /// </summary>
        public override void SetManualLicense(int selectedIndex, string deviceLicense)
        {
            switch (selectedIndex)
            {
                case 1:
                    mExternal.SetLicense(16);
                    break;
                case 2:
                    mExternal.SetLicense(64);
                    break;
                case 3:
                    mExternal.SetLicense(128);
                    break;
                default:
                    mExternal.SetLicense(-1);
                    if (deviceLicense != null)
                        UpdateProjectLicense(deviceLicense);
                    break;
            }
        }

        public override int GetMaxSignals()
        {
            return InternalMaxObjects;
        }

        #endregion

        #region Check project

        public override bool CheckProject(ref int firstError, bool isDHCP, out ErrorCheckProject error, out string errorMessage)
        {
            errorMessage = "";
            if (!InternalHasEnabledObjects())
            {
                error = ErrorCheckProject.NO_SIGNALS;
                return false;
            }
            if (!CheckInternalParams(isDHCP, out errorMessage))
            {
                error = ErrorCheckProject.GENERAL;
                return false;
            }
            if (!mExternal.CheckUnitsParams(out errorMessage))
            {
                error = ErrorCheckProject.GENERAL;
                return false;
            }
            if (InternalMaxObjects != -1 && GetActiveSignals() > InternalMaxObjects)
            {
                error = ErrorCheckProject.LICENSE;
                errorMessage = Properties.Resources.error_maxObjects + InternalMaxObjects.ToString();
                return false;
            }
            errorMessage = CheckInternalObjects(ref firstError);
            if (errorMessage != "0")
            {
                error = ErrorCheckProject.SIGNAL;
                return false;
            }
            errorMessage = "";
            error = ErrorCheckProject.NO_ERROR;
            return true;
        }

        #endregion

        #region Forms

        public override Form LoadExternalForm()
        {
            Form form = GetExternalForm();
            form.TopLevel = false;
            form.AutoScroll = true;
            form.Dock = DockStyle.Fill;
            return form;
        }

        public override void LoadExternalConfigOptions(Control _form)
        {
            mExternal.LoadFormOptions((Form)_form);
        }

        public override void InitializeExternalComms(V6CommObject commObject, Control _form)
        {
            _mComm = commObject;
            mExternal.InitializeComms((Form)_form, commObject);
        }

        #endregion

        #region Console lines

        /// <summary>
        /// A line that starts with "0" is the internal protocol's; any other the bus's.
        /// </summary>
        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam)
        {
            try
            {
                line = line.TrimEnd('\r', '\n');
                if (line.StartsWith("0"))
                    ParseInternalChangeOfValue(line, ref id, ref value, ref optParam);
                else
                    mExternal.ParseExternalChangeOfValue(line, ref value, ref id);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Error Parsing console COV. Error: " + ex.Message, 0);
                id = -1;
                value = -1;
            }
        }

        /// <summary>
        /// Grid column 1 is the internal value (2, after the priority, for a BACnet server); any other column the bus's.
        /// </summary>
        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int objConfigId, string priority = "16")
        {
            try
            {
                if (columnIndex == (_internalProtocol == Internal_Protocol.BACNET ? 2 : 1))
                    return CreateInternalUpdateValueLine(value, rowIndex, objConfigId, priority);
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
                if (columnIndex == (_internalProtocol == Internal_Protocol.BACNET ? 2 : 1))
                    return CreateInternalAskValueLine(objConfigID);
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
                return new string[] { CreateInternalAskValueLine(objConfigID), mExternal.CreateExternalAskValueLine(objConfigID) };
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message, 0);
                return new string[] { "", "" };
            }
        }

        #endregion
    }
}
