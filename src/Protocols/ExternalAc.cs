using JalvirixComm;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols
{
    /// <summary>
    /// The bus side of an air-conditioner project (Fujitsu VRF, Hisense or Hitachi, Panasonic):
    /// its units, the signals each enabled unit gives, their columns in the signals grid, their
    /// node in the project file and in the configuration, and the console lines that read and
    /// write them. The project keeps the object of each signal at the same position as its
    /// internal object, in unit order. The configuration form of the bus changes the units; the
    /// bus then raises InitializeUnits (every unit changed), ModifyUnit (the signals of one unit
    /// change) or RemoveUnit (one unit left the list), and the project makes the signals again.
    /// </summary>
    public abstract class ExternalAc : ExternalProtocol
    {
        #region Global Variables

        private const int _COL_INDEX = 0;
        private const int _COL_UNIT = 1;
        private const int _COL_ADDRESS = 2;

        public int COL_INDEX { get { return _COL_INDEX; } }
        public int COL_UNIT { get { return _COL_UNIT; } }
        public int COL_ADDRESS { get { return _COL_ADDRESS; } }

        public int columnsCount = 3;

        public List<AcObject> _objects;
        public List<AcObject> _enabledObjects;
        public int objectsCount;

        /// <summary>
        /// The enabled units in list order, as the configuration numbers them.
        /// </summary>
        public List<int> _enabledUnits;

        /// <summary>
        /// License values; -1 means no limit.
        /// </summary>
        public int maxObjects = -1;
        public int maxUnits = -1;

        protected V6CommObject _mComm;

        private DataGridViewColumn ch_index;
        private DataGridViewColumn ch_unit;
        private DataGridViewColumn ch_address;

        /// <summary>
        /// Every unit changed: the signals of all of them are made again.
        /// </summary>
        public event EventHandler InitializeUnits;

        /// <summary>
        /// Args[0]: the index of the unit whose signals are made again (none when it is disabled).
        /// </summary>
        public event EventHandler<MyEventArgs> ModifyUnit;

        /// <summary>
        /// Args[0]: the index the removed unit had; the units after it moved down one place.
        /// </summary>
        public event EventHandler<MyEventArgs> RemoveUnit;

        /// <summary>
        /// A setting of the bus changed; the signals stay.
        /// </summary>
        public event EventHandler UpdateInfo;

        public event EventHandler<MyEventArgs> StopUpdate;

        #endregion

        protected ExternalAc()
        {
            _objects = new List<AcObject>();
            _enabledObjects = new List<AcObject>();
            _enabledUnits = new List<int>();
            InitializeDataColumns();
        }

        #region Bus

        public abstract int UnitsCount { get; }

        public abstract bool IsEnabledUnit(int unitIdx);

        /// <summary>
        /// The unit as the Unit column and the names of its signals show it.
        /// </summary>
        public abstract string GetUnitName(int unitIdx);

        /// <summary>
        /// The bus address of the unit as the address column shows it.
        /// </summary>
        protected abstract string GetUnitAddress(int unitIdx);

        protected abstract string AddressHeader { get; }

        /// <summary>
        /// The signals the unit gives, in the order the grid shows them.
        /// </summary>
        public abstract List<AcSignal> GetUnitSignals(int unitIdx);

        /// <summary>
        /// The items that give the bus address of an enabled unit in the configuration.
        /// </summary>
        protected abstract List<XblElement> GetUnitXBLAddress(int unitIdx);

        /// <summary>
        /// Tag of the bus node in the configuration.
        /// </summary>
        protected abstract uint XblTag { get; }

        /// <summary>
        /// True when the temperatures of the bus are in degrees Fahrenheit.
        /// </summary>
        public virtual bool IsFahrenheit
        {
            get { return false; }
        }

        /// <summary>
        /// The units table against the license and the bus addresses.
        /// </summary>
        public abstract bool CheckUnitsParams(out string errorMessage);

        /// <summary>
        /// Sets the limits of a license of that many units (-1: no limit).
        /// </summary>
        public virtual void SetLicense(int units)
        {
            maxUnits = units;
        }

        protected abstract AcObject NewObject();

        protected abstract AcObject NewObject(XmlNode node);

        public abstract ConversionObject GetConversionObject(int index);

        public abstract void ReplaceConversions(int index, ConversionObject conversions);

        protected abstract void ParseUnitsXML(XmlNode node);

        protected abstract void GetUnitsXML(XmlElement node, XmlDocument xDoc);

        /// <summary>
        /// Fills the configuration form with the units and settings of the bus.
        /// </summary>
        public abstract void LoadFormOptions(Form externalForm);

        /// <summary>
        /// Hands the gateway connection to the form (unit discovery).
        /// </summary>
        public virtual void InitializeComms(Form externalForm, V6CommObject mComm)
        {
            _mComm = mComm;
        }

        protected void OnInitializeUnits()
        {
            InitializeUnits?.Invoke(this, EventArgs.Empty);
        }

        protected void OnModifyUnit(int unitIdx)
        {
            ModifyUnit?.Invoke(this, new MyEventArgs(unitIdx));
        }

        protected void OnRemoveUnit(int unitIdx)
        {
            RemoveUnit?.Invoke(this, new MyEventArgs(unitIdx));
        }

        protected void OnUpdateInfo(object sender)
        {
            UpdateInfo?.Invoke(sender, EventArgs.Empty);
        }

        protected void OnStopUpdate()
        {
            StopUpdate?.Invoke(this, new MyEventArgs());
        }

        /// <summary>
        /// The signal of the table of its unit that an object stands for; null when the unit no
        /// longer gives it.
        /// </summary>
        public AcSignal GetSignal(AcObject obj)
        {
            if (obj.unitID < 0 || obj.unitID >= UnitsCount)
            {
                return null;
            }
            return GetUnitSignals(obj.unitID).Find(x => x.signalIndex == obj.signalIndex);
        }

        #endregion

        #region Objects

        /// <summary>
        /// Adds the object of a signal of a unit; the gateway reads the unit's value (a status).
        /// </summary>
        internal void CreateObject(int idxConfig, int unitIdx, AcSignal signal)
        {
            AcObject obj = NewObject();
            obj.configID = idxConfig;
            obj.externalID = (short)idxConfig;
            obj.unitID = unitIdx;
            obj.signalIndex = signal.signalIndex;
            obj.isStatus = true;
            obj.isFixed = true;
            _objects.Add(obj);
        }

        /// <summary>
        /// Shifts the IDs of the objects after offset, making room for new objects.
        /// </summary>
        internal void IncrementIdxConfig(int offset, int increment = 1)
        {
            for (int i = offset + 1; i < _objects.Count; i++)
            {
                _objects[i].configID += increment;
                _objects[i].externalID = (short)_objects[i].configID;
            }
        }

        /// <summary>
        /// The position the signals of a unit start at: after the signals of the units before it.
        /// </summary>
        internal int CalculteIdToInsert(int unitIdx)
        {
            return _objects.Count(x => x.unitID < unitIdx);
        }

        internal void SortObjects()
        {
            _objects = _objects.OrderBy(x => x.configID).ToList();
            objectsCount = _objects.Count;
        }

        /// <summary>
        /// Removes the object and numbers the rest by their position again.
        /// </summary>
        internal void DeleteObject(int index)
        {
            _objects.RemoveAt(index);
            for (int i = 0; i < _objects.Count; i++)
            {
                _objects[i].configID = i;
                _objects[i].externalID = (short)i;
            }
            objectsCount = _objects.Count;
        }

        /// <summary>
        /// A unit left the list: the signals of the units after it follow them one place down.
        /// </summary>
        internal void ShiftUnitIndexes(int removedIdx)
        {
            foreach (AcObject obj in _objects.Where(x => x.unitID > removedIdx))
            {
                obj.unitID--;
            }
        }

        internal bool IsEnabledDevice(int objectIndex)
        {
            int unitIdx = _objects[objectIndex].unitID;
            return unitIdx == -1 || (unitIdx < UnitsCount && IsEnabledUnit(unitIdx));
        }

        /// <summary>
        /// The name of an object's signal as the internal side shows it: its unit and its signal.
        /// </summary>
        internal string GetSignalName(int unitIdx, AcSignal signal)
        {
            return GetUnitName(unitIdx) + " " + signal.name;
        }

        #endregion

        #region Columns

        public override List<DataGridViewColumn> GetExternalCols()
        {
            return new List<DataGridViewColumn>() { ch_index, ch_unit, ch_address };
        }

        private void InitializeDataColumns()
        {
            DataGridViewCell cell = new DataGridViewTextBoxCell();

            ch_index = new DataGridViewColumn();
            ch_index.Name = "Index";
            ch_index.ReadOnly = true;
            ch_index.Width = 55;
            ch_index.ValueType = typeof(UInt32);
            ch_index.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_index.Visible = false;
            ch_index.CellTemplate = cell;

            ch_unit = new DataGridViewColumn();
            ch_unit.Name = "Unit";
            ch_unit.Width = 150;
            ch_unit.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_unit.CellTemplate = cell;

            ch_address = new DataGridViewColumn();
            ch_address.Name = AddressHeader;
            ch_address.Width = 95;
            ch_address.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_address.CellTemplate = cell;
        }

        internal void GetVisibleColumns(List<int> visibleCols, int offset)
        {
            visibleCols.Add(COL_UNIT + offset);
            visibleCols.Add(COL_ADDRESS + offset);
        }

        /// <summary>
        /// Cells in the order of the external columns: index, unit, address.
        /// </summary>
        internal void PopulateRow(ref DataGridViewRow row, int objectIndex)
        {
            AcObject obj = _objects[objectIndex];
            bool hasUnit = obj.unitID != -1 && obj.unitID < UnitsCount;

            DataGridViewCell cell = new DataGridViewTextBoxCell();
            cell.Value = (obj.configID + 1).ToString();
            cell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            row.Cells.Add(cell);
            cell.ReadOnly = true;

            cell = new DataGridViewTextBoxCell();
            cell.Value = hasUnit ? GetUnitName(obj.unitID) : "-";
            row.Cells.Add(cell);
            cell.ReadOnly = true;

            cell = new DataGridViewTextBoxCell();
            cell.Value = hasUnit ? GetUnitAddress(obj.unitID) : "-";
            row.Cells.Add(cell);
            cell.ReadOnly = true;
        }

        public override bool SortByNumber(int index)
        {
            return index == COL_INDEX;
        }

        /// <summary>
        /// Every external cell is made from the units, so a row edit changes nothing here.
        /// </summary>
        public override DataGridViewRow CheckThisRow(DataGridViewRow oldDataRow, int indexChanged, ref bool isCorrect)
        {
            return oldDataRow;
        }

        public override void SaveThisRow(DataGridViewRow tempDataRow, int rowIndex)
        {
        }

        public override bool GetWriteEnabled(int index)
        {
            return _objects[index].IsWriteable();
        }

        public override bool CheckAllowedValue(int colIndex, object value, out string errorMessage, out RowValidation error, List<object> args = null)
        {
            errorMessage = "";
            error = RowValidation.OK;
            return true;
        }

        #endregion

        #region Read/Write XML

        internal void ParseProtocolXML(XmlNode node)
        {
            ParseUnitsXML(node);
            _objects = new List<AcObject>();
            XmlNode signalsNode = node.SelectSingleNode("Signals");
            if (signalsNode != null)
            {
                foreach (XmlNode signalNode in signalsNode.SelectNodes("Signal"))
                {
                    _objects.Add(NewObject(signalNode));
                }
            }
            objectsCount = _objects.Count;
        }

        internal XmlElement GetXMLProtocol(XmlElement node, XmlDocument xDoc)
        {
            GetUnitsXML(node, xDoc);
            XmlElement signalsNode = xDoc.CreateElement("Signals");
            foreach (AcObject signal in _objects)
            {
                signalsNode.AppendChild(signal.ToXML(xDoc));
            }
            node.AppendChild(signalsNode);
            return node;
        }

        #endregion

        #region XBL

        /// <summary>
        /// The enabled units in list order.
        /// </summary>
        internal void MountUnitsArray()
        {
            _enabledUnits = new List<int>();
            for (int i = 0; i < UnitsCount; i++)
            {
                if (IsEnabledUnit(i))
                    _enabledUnits.Add(i);
            }
        }

        /// <summary>
        /// The ID the gateway knows a signal by: its unit's place among the enabled units from bit
        /// 6, its signal index in bits 0-5. MountUnitsArray must have run.
        /// </summary>
        internal int ConstructExternalID(AcObject obj)
        {
            return (_enabledUnits.IndexOf(obj.unitID) << 6) | (obj.signalIndex & 0x3F);
        }

        /// <summary>
        /// The configuration node of the bus (tag XblTag):
        ///   1 units: one item an enabled unit: its address items (from 1), then 10 the external
        ///     IDs and 11 the conversions of its signals, by signal node (signal index + 1)
        /// MountUnitsArray and the enabled objects must be ready before it is built.
        /// </summary>
        public override bool CreateExternalXBLNode(out XblNode externalNode, out string messageError)
        {
            messageError = "";
            try
            {
                externalNode = new XblNode(XblTag, 0, null, true);
                XblNode unitsNode = new XblNode(1, 0, null, true);
                XblArray unitsArray = new XblArray(1, 0, null, true, _enabledUnits.Count);
                for (int i = 0; i < _enabledUnits.Count; i++)
                {
                    List<XblElement> items = GetUnitXBLAddress(_enabledUnits[i]);
                    List<AcObject> signals = _enabledObjects.Where(x => x.unitID == _enabledUnits[i]).OrderBy(x => x.signalIndex).ToList();
                    XblNode ids = new XblNode(10, 0, null, true);
                    XblNode conversions = new XblNode(11, 0, null, true);
                    foreach (AcObject obj in signals)
                    {
                        byte[] bytes = JalvirixBinaryOps.GetExternalIdBytes(obj.externalID, false);
                        ids.Items.Add(new XblNode((uint)obj.signalIndex + 1, (uint)bytes.Length, bytes, false));
                        XBLParser.UpdateNodeLenghtAndData(ref ids);
                        if (obj.conversionID != 0xFF)
                        {
                            conversions.Items.Add(new XblNode((uint)obj.signalIndex + 1, 1, new byte[] { (byte)obj.conversionID }, false));
                            XBLParser.UpdateNodeLenghtAndData(ref conversions);
                        }
                    }
                    if (ids.Items.Count > 0)
                        items.Add(ids);
                    if (conversions.Items.Count > 0)
                        items.Add(conversions);
                    unitsArray.items[i] = items;
                    XBLParser.UpdateArrayLenghtAndData(ref unitsArray, i);
                }
                unitsNode.Items.Add(unitsArray);
                externalNode.Items.Add(unitsNode);
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                externalNode = null;
                messageError = Properties.Resources.error_createExternalXBLNode;
                return false;
            }
        }

        #endregion

        #region Console lines

        /// <summary>
        /// The enabled object of that config ID, as the configuration numbers it; the object
        /// itself when it is not enabled.
        /// </summary>
        private AcObject GetSortedObject(int objConfigID)
        {
            AcObject enabled = _enabledObjects.Find(x => x.configID == objConfigID);
            return enabled ?? _objects[objConfigID];
        }

        internal string CreateExternalAskValueLine(int objConfigID)
        {
            MountUnitsArray();
            return "1" + GetPrefix() + ":" + ConstructExternalID(GetSortedObject(objConfigID)).ToString("X").PadLeft(8, '0') + "?";
        }

        /// <summary>
        /// "1XX:XXXXXXXX=value" for a value the signal takes (a state of it, a number for the
        /// others); "" for a value it does not take.
        /// </summary>
        internal string CreateExternalUpdateValueLine(string value, int objConfigID)
        {
            AcObject obj = GetSortedObject(objConfigID);
            AcSignal signal = GetSignal(obj);
            double number;
            if (signal == null || !double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return "";
            }
            if (signal.states.Length > 0 && (number < 0 || number >= signal.states.Length || number != Math.Floor(number)))
            {
                return "";
            }
            MountUnitsArray();
            return "1" + GetPrefix() + ":" + ConstructExternalID(obj).ToString("X").PadLeft(8, '0') + "=" + number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads "1XX:XXXXXXXX=value", the ID as ConstructExternalID makes it.
        /// </summary>
        internal void ParseExternalChangeOfValue(string line, ref double value, ref int id)
        {
            string[] fullValue = line.Split('=');
            int address = int.Parse(fullValue[0].Split(':')[1], NumberStyles.HexNumber);
            MountUnitsArray();
            int unitIdx = _enabledUnits[address >> 6];
            AcObject obj = _objects.Find(x => x.unitID == unitIdx && x.signalIndex == (address & 0x3F));
            id = obj.configID;
            value = double.Parse(fullValue[1].Split(';')[0], CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
