/*
 * Holds the unit slots and signal objects of one bus and turns them into three outputs: XML for
 * the project file (GetXMLProtocol and ParseProtocolXML), the binary configuration node
 * (CreateExternalXBLNode), and console text lines for asking, writing and reading values.
 * MountUnitsArray rebuilds the derived lists _enabledUnitList and _enabledOUUnits from the unit
 * slots. The relative indexes in the binary node and in console addresses are positions in those
 * lists, so both must come from the same unit state. _enabledSMObjects is only read in this class,
 * and it must be set before the node is built or console lines are parsed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols.SM
{
    /// <summary>
    /// The SM bus side of a project: the table of units, the signals made from them and the
    /// temperature unit, with their project file node, their configuration node and the console
    /// lines that read and write them.
    /// </summary>
    public class ExternalSM : ExternalProtocol
    {
        #region Signal specifications

        /// <summary>
        /// Signals of the whole bus (unitID and OUid -1), as the projects number them.
        /// </summary>
        public enum SignalSpecificationIndexAll
        {
            ouAddressOK = 0,
            onoff = 1,
            opmode = 2,
            opmodeEnum14 = 3,
            opmodeEnum7 = 4,
            fanspeedEnum = 5,
            fanspeedMan = 6,
            vaneSwing = 7,
            setpoint = 8,
            ventOnoff = 9,
            hotWateronoff = 10
        }

        /// <summary>
        /// Signals of an outdoor unit.
        /// </summary>
        public enum SignalSpecificationIndexPerOU
        {
            commErrOU = 0
        }

        /// <summary>
        /// Signals of a unit, as the projects number them: each control is followed by its
        /// status where both exist.
        /// </summary>
        public enum SignalSpecificationIndexPerUnit
        {
            onoff, onoffAuto, opmode, opmodeAuto, opmodeEnum14, opmodeEnum14Auto, opmodeEnum7, opmodeEnum7Auto,
            modeWrite, modeRead, onoffHeater, onoffCooler, auto, AutoFb, heat, HeatFb, cool, CoolFb, fan, FanFb,
            dry, DryFb, coolS, CoolSFb, heatS, HeatSFb, fanspeedEnum, fanspeedEnumAuto, fanspeedScal, fanspeedScalAuto,
            low, LowFb, mid, MidFb, high, HighFb, speedAuto, AutoFanFb, vaneSwing, SwingFb, setpoint, setpointRead,
            IoTemp, ioTempMode, slpAutDisCool, slpAutSTCool, slpAutDisCoolAhu, slpAutSTCoolAhu, slpAutDisHeat,
            slpAutSTHeat, slpAutDisHeatAhu, slpAutSTHeatAhu, slpAutSumIn, ErrorCode, ErrorCodeChi, ErrorSubUnit,
            filterSign, filterReset, comStatus, remCtrlDisOnOffModesUnitSettings, remCtrlDisAll, buzzer, UnitType,
            hwo_onoff, hwo_onoffAuto, hw_OpmodeEnumHeHt, hw_OpmodeEnumHeHtAuto, hw_OpmodeEnumEHS, hw_OpmodeEnumEHSAuto,
            hw_eco, hw_ecoFb, hw_standby, hw_standbyFb, hw_power, hw_powerFb, hw_forcing, hw_forcingFb,
            hwo_tsetHfEco, hwo_tsetHfEcoAuto, hwo_tsetHfPow, hwo_tsetHfPowAuto, hwo_tsetHtEco, hwo_tsetHtEcoAuto,
            hwo_tempMode, hwo_Tout1, hwo_Tout2, hwo_tsetHE, hwo_tsetHEAuto, hwo_tsetHT, hwo_tsetHTAuto, hwo_tsetEhs,
            hwo_tsetEhsAuto, hwo_tsetChilHt, hwo_tsetChilHtAuto, hwo_TempHotWAvgSum, ventOnoff, ventOnoffAuto,
            ventOpmodeEnum, ventOpmodeEnumAuto, ventOpmodeB, ventOpmodeBFb, ventOpmodeH, ventOpmodeHFb, ventOpmodeS,
            ventOpmodeSFb, ventOpmodeA, ventOpmodeAFb, ventfanspeedEnum, ventfanspeedEnumAuto, ventfanspeedScal,
            ventfanspeedScalAuto, ventlow, ventLowFb, venthigh, ventHighFb, ventturbo, ventTurboFb, wdFreeOnoff,
            wdFreeOnoffAuto, airCleanOnoff, airCleanOnoffAuto, airflowdirection360, airflowdirectionAuto360
        }

        #endregion

        #region Global Variables

        /// <summary>
        /// Number of unit slots; the units table and every loaded unit index are bounded by it,
        /// from 0 to 63.
        /// </summary>
        private const int MAX_UNITS = 64;

        /// <summary>
        /// Column positions within this protocol's external columns, in the order GetExternalCols
        /// returns them; callers add their own offset.
        /// </summary>
        private const int _COL_INDEX = 0;
        private const int _COL_UNIT = 1;
        private const int _COL_IU = 2;
        private const int _COL_OU = 3;

        public int COL_INDEX { get { return _COL_INDEX; } }
        public int COL_UNIT { get { return _COL_UNIT; } }
        public int COL_IU { get { return _COL_IU; } }
        public int COL_OU { get { return _COL_OU; } }

        /// <summary>
        /// Matches the four columns that GetExternalCols returns.
        /// </summary>
        public int columnsCount = 4;

        private frmExternalSM _myForm;
        private string _myTabName = "Samsung";
        private string _myPrefix = "SM";

        /// <summary>
        /// _smObjects is indexed by config ID in several places (GetSortedObject, PopulateRow,
        /// ExtractObjectInfoFromRow), so its order is the config order.
        /// </summary>
        public List<SMObject> _smObjects;
        public List<SMObject> _enabledSMObjects;
        public List<SMObject> _smObjectsForRestore;
        public List<SMUnit> _unitList;
        public List<SMUnit> _enabledUnitList;
        public List<SM_OUUnit> _enabledOUUnits;
        public SMTemperatureMode temperatureMode;

        /// <summary>
        /// Set to the signal count after the project XML is loaded.
        /// </summary>
        public int objectsCount;

        /// <summary>
        /// License values; -1 means no limit.
        /// </summary>
        public int maxObjects = -1;
        public int maxUnits = -1;

        private DataGridViewColumn ch_index;
        private DataGridViewColumn ch_unit;
        private DataGridViewColumn ch_iu;
        private DataGridViewColumn ch_ou;

        #endregion

        #region Constructor

        /// <summary>
        /// With initializeForm false no form is created, and _myForm stays null until GetMyForm is
        /// called; the lists and columns are always built.
        /// </summary>
        public ExternalSM(bool initializeForm = true)
        {
            if (initializeForm)
            {
                _myForm = new frmExternalSM();
            }
            _smObjects = new List<SMObject>();
            _enabledSMObjects = new List<SMObject>();
            _smObjectsForRestore = new List<SMObject>();
            _unitList = CreateDefaultUnits();
            _enabledUnitList = new List<SMUnit>();
            _enabledOUUnits = new List<SM_OUUnit>();
            temperatureMode = SMTemperatureMode.CELSIUS;
            InitializeDataColumns();
        }

        /// <summary>
        /// One disabled IU a slot, as the units table shows them.
        /// </summary>
        private static List<SMUnit> CreateDefaultUnits()
        {
            List<SMUnit> units = new List<SMUnit>();
            for (int i = 0; i < MAX_UNITS; i++)
            {
                units.Add(new SMUnit() { idx = i, enabled = false });
            }
            return units;
        }

        /// <summary>
        /// Each call replaces _myForm with a new form, so a form obtained earlier is no longer the
        /// one this object refers to.
        /// </summary>
        public override Form GetMyForm()
        {
            _myForm = new frmExternalSM();
            return _myForm;
        }

        #endregion

        #region Columns

        public override List<DataGridViewColumn> GetExternalCols()
        {
            // Returns the same column objects on every call, in COL_INDEX, COL_UNIT, COL_IU,
            // COL_OU order.
            return new List<DataGridViewColumn>() { ch_index, ch_unit, ch_iu, ch_ou };
        }

        private void InitializeDataColumns()
        {
            // All four columns share one cell template; the grid clones the template for each new
            // cell.
            DataGridViewCell cell = new DataGridViewTextBoxCell();

            ch_index = new DataGridViewColumn();
            ch_index.Name = "Index";
            ch_index.ReadOnly = true;
            ch_index.Width = 55;
            // The index column is read-only, hidden and typed as an unsigned number, so it sorts
            // numerically.
            ch_index.ValueType = typeof(UInt32);
            ch_index.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_index.Visible = false;
            ch_index.CellTemplate = cell;

            ch_unit = new DataGridViewColumn();
            ch_unit.Name = "Unit";
            ch_unit.Width = 120;
            ch_unit.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_unit.CellTemplate = cell;
            ch_unit.ToolTipText = Properties.Resources.sm_unitTooltip;

            ch_iu = new DataGridViewColumn();
            ch_iu.Name = "IU";
            ch_iu.Width = 55;
            ch_iu.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_iu.CellTemplate = cell;
            ch_iu.ToolTipText = Properties.Resources.sm_IUTooltip;

            ch_ou = new DataGridViewColumn();
            ch_ou.Name = "OU";
            ch_ou.Width = 55;
            ch_ou.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_ou.CellTemplate = cell;
            ch_ou.ToolTipText = Properties.Resources.sm_OUTooltip;
        }

        /// <summary>
        /// Adds the three shown columns, shifted by offset; the index column stays out because it
        /// is hidden.
        /// </summary>
        internal void GetVisibleColumns(List<int> visibleCols, int offset)
        {
            visibleCols.Add(COL_UNIT + offset);
            visibleCols.Add(COL_IU + offset);
            visibleCols.Add(COL_OU + offset);
        }

        internal bool CheckColumnMultiselect(int columnIndex)
        {
            return true;
        }

        public override bool SortByNumber(int index)
        {
            // Index, IU and OU hold numbers, while the Unit column holds names and sorts as text.
            // The index is compared without any offset.
            return index == COL_INDEX || index == COL_IU || index == COL_OU;
        }

        #endregion

        #region XBL

        /// <summary>
        /// The configuration node of the bus:
        /// 19 SM
        ///   1 units: one item an enabled unit: 1 type, 2 outdoor unit, 3 indoor unit, 4 temperature
        ///     sensor, 5 the external IDs and 6 the conversions of its status signals, by signal node
        ///   2 outdoor units: one item an outdoor unit in use: 1 address, 5 the external IDs of its signals
        ///   3 the external IDs of the bus signals, by signal node
        ///   4 temperature mode, only when Fahrenheit (1)
        /// MountUnitsArray and the enabled objects must be ready before it is built.
        /// </summary>
        public override bool CreateExternalXBLNode(out XblNode externalNode, out string messageError)
        {
            messageError = "";
            try
            {
                // Tag 19 is the top node, and its sub-nodes are added in tag order 1 to 4. Node 3
                // is left out when there are no bus signals, and node 4 is left out for Celsius.
                externalNode = new XblNode(19, 0, null, true);

                XblNode unitsNode = new XblNode(1, 0, null, true);
                XblArray unitsArray = new XblArray(1, 0, null, true, _enabledUnitList.Count);
                for (int i = 0; i < _enabledUnitList.Count; i++)
                {
                    SMUnit unit = _enabledUnitList[i];
                    List<XblElement> items = new List<XblElement>();
                    // Each value is cast to one byte, so only the low 8 bits of type, outdoorUnit,
                    // indoorUnit and tempSensor are kept.
                    items.Add(new XblNode(1, 1, new byte[] { (byte)unit.type }, false));
                    items.Add(new XblNode(2, 1, new byte[] { (byte)unit.outdoorUnit }, false));
                    items.Add(new XblNode(3, 1, new byte[] { (byte)unit.indoorUnit }, false));
                    items.Add(new XblNode(4, 1, new byte[] { (byte)unit.tempSensor }, false));
                    // Only status signals go into the node; a unit with none still gets its four
                    // address items.
                    List<SMObject> status = _enabledSMObjects.Where(x => x.isStatus && x.unitID == unit.idx).ToList();
                    AddSignalsNodes(items, status, true);
                    unitsArray.items[i] = items;
                    XBLParser.UpdateArrayLenghtAndData(ref unitsArray, i);
                }
                unitsNode.Items.Add(unitsArray);
                externalNode.Items.Add(unitsNode);

                XblNode ouNode = new XblNode(2, 0, null, true);
                XblArray ouArray = new XblArray(1, 0, null, true, _enabledOUUnits.Count);
                for (int i = 0; i < _enabledOUUnits.Count; i++)
                {
                    List<XblElement> items = new List<XblElement>();
                    items.Add(new XblNode(1, 1, new byte[] { (byte)_enabledOUUnits[i].address }, false));
                    // Outdoor unit signals have no unit (unitID -1) and match by address; position
                    // i in this array is the relative OU index that console lines use.
                    List<SMObject> ouSignals = _enabledSMObjects.Where(x => x.isStatus && x.unitID == -1 && x.OUid == _enabledOUUnits[i].address).ToList();
                    AddSignalsNodes(items, ouSignals, false);
                    ouArray.items[i] = items;
                    XBLParser.UpdateArrayLenghtAndData(ref ouArray, i);
                }
                ouNode.Items.Add(ouArray);
                externalNode.Items.Add(ouNode);

                // Bus signals have neither a unit nor an outdoor unit.
                List<SMObject> globals = _enabledSMObjects.Where(x => x.isStatus && x.unitID == -1 && x.OUid == -1).ToList();
                XblNode globalsNode = CreateExternalIDsNode(3, globals);
                if (globalsNode != null)
                    externalNode.Items.Add(globalsNode);

                if (temperatureMode == SMTemperatureMode.FAHRENHEIT)
                {
                    externalNode.Items.Add(new XblNode(4, 1, new byte[] { 1 }, false));
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception during the build is logged and reported as one message, with a
                // null node.
                JalvirixLog.WriteError(ex);
                externalNode = null;
                messageError = Properties.Resources.error_createExternalXBLNode;
                return false;
            }
        }

        /// <summary>
        /// Outdoor units pass withConversions false, so only unit items carry node 6.
        /// </summary>
        private static void AddSignalsNodes(List<XblElement> items, List<SMObject> status, bool withConversions)
        {
            XblNode ids = CreateExternalIDsNode(5, status);
            if (ids != null)
                items.Add(ids);
            if (!withConversions)
                return;
            XblNode conversions = new XblNode(6, 0, null, true);
            // A conversionID of 0xFF means none and is skipped. Signals are taken in signalIndex
            // order, so when several signals map to the same node number, the lowest signalIndex
            // sets the conversion; if indexes 4 and 5 share a node, the conversion of 4 is kept.
            foreach (SMObject obj in status.Where(x => x.conversionID != 0xFF).OrderBy(x => x.signalIndex))
            {
                uint node = (uint)JalvirixSM.GetSignalNodeNumber(obj.signalIndex);
                if (conversions.Items.Cast<XblNode>().Any(n => n.tagId == node))
                    continue;
                conversions.Items.Add(new XblNode(node, 1, new byte[] { (byte)obj.conversionID }, false));
                XBLParser.UpdateNodeLenghtAndData(ref conversions);
            }
            // Node 6 is added only when at least one conversion was written.
            if (conversions.Items.Count > 0)
                items.Add(conversions);
        }

        /// <summary>
        /// One item a signal node, the first signal of each node only; null when there is none.
        /// </summary>
        private static XblNode CreateExternalIDsNode(uint tag, List<SMObject> status)
        {
            XblNode idsNode = new XblNode(tag, 0, null, true);
            // Sorting by signalIndex makes the first signal of a node the lowest one; OrderBy
            // keeps list order between equal indexes.
            foreach (SMObject obj in status.OrderBy(x => x.signalIndex))
            {
                uint node = (uint)JalvirixSM.GetSignalNodeNumber(obj.signalIndex);
                if (idsNode.Items.Cast<XblNode>().Any(n => n.tagId == node))
                    continue;
                // The node's length is the byte count of the ID encoding, which depends on
                // useLinkTable.
                byte[] bytes = JalvirixBinaryOps.GetExternalIdBytes(obj.externalID, obj.useLinkTable);
                idsNode.Items.Add(new XblNode(node, (uint)bytes.Length, bytes, false));
                XBLParser.UpdateNodeLenghtAndData(ref idsNode);
            }
            return idsNode.Items.Count == 0 ? null : idsNode;
        }

        /// <summary>
        /// The enabled units in table order, and the outdoor units that they use, in address order.
        /// </summary>
        internal void MountUnitsArray()
        {
            // Rebuilt from scratch on every call; the console line methods call it first so that
            // positions match the current slots.
            _enabledUnitList = _unitList.Where(x => x.enabled).ToList();
            _enabledOUUnits = new List<SM_OUUnit>();
            // Each outdoor address appears once, in ascending order: units on OU 2, 0 and 2 give
            // outdoor units 0 and 2 at positions 0 and 1.
            foreach (int address in _enabledUnitList.Select(x => x.outdoorUnit).Distinct().OrderBy(x => x))
            {
                SM_OUUnit ou = new SM_OUUnit();
                ou.address = address;
                // idxCommErr is the position in _enabledSMObjects of the first outdoor signal of
                // that address, or -1 when there is none or the list is null.
                ou.idxCommErr = _enabledSMObjects == null ? -1 : _enabledSMObjects.FindIndex(x => x.unitID == -1 && x.OUid == address);
                _enabledOUUnits.Add(ou);
            }
        }

        #endregion

        #region Read/Write XML

        internal void ParseProtocolXML(XmlNode node)
        {
            // A missing TemperatureMode node reads as 0.
            temperatureMode = (SMTemperatureMode)Convert.ToInt32(JalvirixXML.GetInnerTextWithDefault(node, "TemperatureMode", "0"));

            XmlNode unitsNode = node.SelectSingleNode("UnitsList");
            if (unitsNode != null)
            {
                foreach (XmlNode unitNode in unitsNode.SelectNodes("Unit"))
                {
                    SMUnit unit = new SMUnit(unitNode);
                    // Each loaded unit replaces its slot by idx, and indexes outside 0 to 63 are
                    // dropped. _unitList is not reset, so slots not in the file keep their current
                    // state.
                    if (unit.idx >= 0 && unit.idx < _unitList.Count)
                        _unitList[unit.idx] = unit;
                }
            }

            // Unlike units, signals are replaced entirely, and objectsCount follows the new list.
            _smObjects = new List<SMObject>();
            XmlNode signalsNode = node.SelectSingleNode("Signals");
            if (signalsNode != null)
            {
                foreach (XmlNode signalNode in signalsNode.SelectNodes("Signal"))
                {
                    _smObjects.Add(new SMObject(signalNode));
                }
            }
            objectsCount = _smObjects.Count;
        }

        internal XmlElement GetXMLProtocol(XmlElement node, XmlDocument xDoc)
        {
            node = JalvirixXML.CreateInnerTextElement(node, "TemperatureMode", ((int)temperatureMode).ToString(), xDoc);

            XmlElement unitsNode = xDoc.CreateElement("UnitsList");
            // All 64 slots are written, disabled ones included, so a later load restores the whole
            // table.
            foreach (SMUnit unit in _unitList)
            {
                unitsNode.AppendChild(unit.ToXML(xDoc));
            }
            node.AppendChild(unitsNode);

            XmlElement signalsNode = xDoc.CreateElement("Signals");
            foreach (SMObject signal in _smObjects)
            {
                signalsNode.AppendChild(signal.ToXML(xDoc));
            }
            node.AppendChild(signalsNode);
            return node;
        }

        #endregion

        #region Objects

        /// <summary>
        /// A conversionID of -1 adds no conversion; idxExternal is cast to short, so values beyond
        /// its range wrap.
        /// </summary>
        public void CreateSMObject(int idxConfig, int idxExternal, int unitIdx, bool isVirtual, bool isFixed, bool isStatus, int signalIndex, int signalSpecIndex, int ouIndex = -1, int conversionID = -1, bool conversionInverted = false)
        {
            SMObject smObj = new SMObject()
            {
                configID = idxConfig,
                externalID = (short)idxExternal,
                unitID = unitIdx,
                OUid = ouIndex,
                isVirtual = isVirtual,
                isFixed = isFixed,
                isStatus = isStatus,
                signalIndex = signalIndex,
                signalSpecIndex = signalSpecIndex
            };
            if (conversionID != -1)
            {
                smObj.operationIDs.Add(new ConversionId() { ConversionIndex = (short)conversionID, IsInverted = conversionInverted });
            }
            _smObjects.Add(smObj);
        }

        /// <summary>
        /// Shifts the IDs of the objects after offset, making room for new objects.
        /// </summary>
        internal void IncrementIdxConfig(int offset, int increment = 1)
        {
            // Only objects after offset move. With offset 3 and increment 2, the object at
            // position 4 with configID 4 gets configID and externalID 6. Each object is replaced
            // by a copy, and its externalID is reset to match its configID.
            for (int i = offset + 1; i < _smObjects.Count; i++)
            {
                SMObject obj = new SMObject(_smObjects[i]);
                obj.configID = obj.configID + increment;
                obj.externalID = (short)obj.configID;
                _smObjects[i] = obj;
            }
        }

        internal SMUnit GetUnit(int unitID)
        {
            // Returns null when no slot has that idx.
            return _unitList.Find(x => x.idx == unitID);
        }

        internal void PopulateRow(ref DataGridViewRow row, int objectIndex)
        {
            SMObject obj = _smObjects[objectIndex];
            // Bus and outdoor signals (unitID -1) are filled with no unit.
            obj.PopulateRow(row, obj.unitID == -1 ? null : GetUnit(obj.unitID));
        }

        /// <summary>
        /// A unit signal belongs to an enabled unit, an outdoor unit signal to an outdoor unit
        /// that an enabled unit uses; the bus signals always count.
        /// </summary>
        internal bool IsEnabledDevice(SMObject smObject)
        {
            if (smObject.unitID != -1)
            {
                SMUnit unit = GetUnit(smObject.unitID);
                return unit != null && unit.enabled;
            }
            if (smObject.OUid != -1)
            {
                return _unitList.Any(x => x.enabled && x.outdoorUnit == smObject.OUid);
            }
            return true;
        }

        /// <summary>
        /// The object of an imported row: its unit from the unit cell ("Unit N - ..."), its outdoor
        /// unit from the OU cell when it has no unit, and its conversions from the conversions cell.
        /// The signal indexes come from the object at the same position, if any.
        /// </summary>
        internal SMObject ExtractObjectInfoFromRow(DataGridViewRow row, int offsetColumn = 0, int offsetCfgId = 0, bool isVirtual = false)
        {
            SMObject obj = new SMObject();
            obj.configID = offsetCfgId;
            obj.externalID = (short)offsetCfgId;
            // A cell that names no unit gives -1, and only then is the OU cell read; text that is
            // not a number leaves OUid at its default.
            obj.unitID = JalvirixSM.GetIndexFromGroupName(Convert.ToString(row.Cells[offsetColumn + COL_UNIT].Value));
            int ou;
            if (obj.unitID == -1 && int.TryParse(Convert.ToString(row.Cells[offsetColumn + COL_OU].Value), out ou))
                obj.OUid = ou;
            obj.isVirtual = isVirtual;
            // Signal indexes and flags come from the object now at that config position; past the
            // end of the list they stay at their defaults.
            if (offsetCfgId < _smObjects.Count)
            {
                SMObject previous = _smObjects[offsetCfgId];
                obj.signalIndex = previous.signalIndex;
                obj.signalSpecIndex = previous.signalSpecIndex;
                obj.isStatus = previous.isStatus;
                obj.isFixed = previous.isFixed;
            }
            // Conversions are read from the second-to-last cell, once as filters and once as
            // operations, from the same text.
            string conversions = Convert.ToString(row.Cells[row.Cells.Count - 2].Value);
            obj.filterIDs = JalvirixConversion.ConvertStringToConversion(false, true, conversions);
            obj.operationIDs = JalvirixConversion.ConvertStringToConversion(false, false, conversions);
            return obj;
        }

        internal RowValidation CheckThisExcelRow(DataGridViewRow row, out string errorMessage)
        {
            errorMessage = "";
            // A unit cell is valid as "-" (no unit) or as a name starting with the unit prefix;
            // the cell is read without a column offset.
            string unitText = Convert.ToString(row.Cells[COL_UNIT].Value);
            if (unitText != "-" && !unitText.StartsWith(JalvirixSM.NAME_UNIT))
            {
                errorMessage = "Unit not valid: " + unitText;
                return RowValidation.ERROR;
            }
            return RowValidation.OK;
        }

        public override DataGridViewRow CheckThisRow(DataGridViewRow oldDataRow, int indexChanged, ref bool isCorrect)
        {
            // Rows are returned unchanged, and isCorrect is never touched.
            return oldDataRow;
        }

        /// <summary>
        /// Every external cell is made from the units table, so a row edit changes nothing here.
        /// </summary>
        public override void SaveThisRow(DataGridViewRow tempDataRow, int rowIndex)
        {
        }

        public override bool GetWriteEnabled(int index)
        {
            // index is a position in _smObjects.
            return _smObjects[index].IsWriteable();
        }

        public override bool CheckAllowedValue(int colIndex, object value, out string errorMessage, out RowValidation error, List<object> args = null)
        {
            errorMessage = "";
            error = RowValidation.OK;
            // Every value is accepted.
            return true;
        }

        /// <summary>
        /// The units table: the license's unit count, and one indoor unit for each pair of
        /// addresses.
        /// </summary>
        internal bool CheckSMParams(out string errorMessage)
        {
            // A maxUnits of -1 turns the limit off.
            List<SMUnit> enabled = _unitList.Where(x => x.enabled).ToList();
            if (maxUnits != -1 && enabled.Count > maxUnits)
            {
                errorMessage = "Max Number of Samsung Units reached. Max = " + maxUnits;
                return false;
            }
            // Two enabled units with the same pair of indoor and outdoor addresses fail; the same
            // indoor address on different outdoor units passes.
            if (enabled.GroupBy(x => new { x.indoorUnit, x.outdoorUnit }).Any(g => g.Count() > 1))
            {
                errorMessage = "IU and OU addresses must be unique, Please, check the Units configuration";
                return false;
            }
            errorMessage = "";
            return true;
        }

        public override string GetTabName()
        {
            return _myTabName;
        }

        public override string GetPrefix()
        {
            return _myPrefix;
        }

        internal void LoadFormOptions(frmExternalSM externalForm, JalvirixComm.V6CommObject mComm)
        {
            // The form gets a new list, so adding or removing entries there leaves _unitList as it
            // is.
            externalForm.InitializeUnitsArray(_unitList.ToList());
            externalForm.InitializeComms(mComm);
            externalForm.InitializeLicense(maxUnits);
            // Both flags are set while the units table and global params are filled and cleared
            // afterwards, so those fills run with the form in loading mode.
            externalForm.autoChangeTable = true;
            externalForm.loadingForm = true;
            externalForm.FillUnitsTable();
            externalForm.LoadGlobalParams(temperatureMode);
            externalForm.loadingForm = false;
            externalForm.autoChangeTable = false;
        }

        #endregion

        #region Console lines

        /// <summary>
        /// The enabled object of that config ID, as the configuration numbers it; the object
        /// itself when it is not enabled.
        /// </summary>
        internal SMObject GetSortedObject(int objConfigID)
        {
            if (_enabledSMObjects != null)
            {
                SMObject enabled = _enabledSMObjects.Find(x => x.configID == objConfigID);
                if (enabled != null)
                    return enabled;
            }
            // When no enabled object matches, the config ID is used as a position in _smObjects.
            return _smObjects[objConfigID];
        }

        private void GetRelativeIndexes(SMObject obj, out int iuIdx, out int ouIdx)
        {
            iuIdx = -1;
            ouIdx = -1;
            // Remounting first makes the relative index match the current enabled units.
            MountUnitsArray();
            if (obj.unitID != -1)
                iuIdx = JalvirixSM.GetRelativeIUIndex(obj, _enabledUnitList);
            else if (obj.OUid != -1)
                ouIdx = JalvirixSM.GetRelativeOUIndex(obj, _enabledOUUnits);
        }

        internal string CreateExternalAskValueLine(int objConfigID)
        {
            SMObject obj = GetSortedObject(objConfigID);
            GetRelativeIndexes(obj, out int iuIdx, out int ouIdx);
            // The external ID is written as eight upper-case hex digits, so 0x8005 gives the line
            // "1SM:00008005?".
            string address = JalvirixSM.ConstructSMExternalID(obj, iuIdx, ouIdx, false).ToString("X").PadLeft(8, '0');
            return "1" + _myPrefix + ":" + address + "?";
        }

        internal string CreateExternalUpdateValueLine(string value, int objConfigID)
        {
            SMObject obj = GetSortedObject(objConfigID);
            GetRelativeIndexes(obj, out int iuIdx, out int ouIdx);
            string line = JalvirixSM.CreateSignalViewerLineNoPrefix(obj, value, iuIdx, ouIdx, temperatureMode);
            // An empty line from the builder stays empty, with no prefix.
            if (line == "")
                return "";
            return "1" + _myPrefix + ":" + line;
        }

        /// <summary>
        /// Reads "1SM:XXXXXXXX=value": bit 15 a bus signal, bit 13 an outdoor unit signal (its
        /// relative index from bit 6), else a unit signal with bit 14 clear for a status (its
        /// relative index from bit 6); the signal index in bits 0-5.
        /// </summary>
        internal void ParseExternalChangeOfValue(string line, ref double value, ref int id, bool useReadDistinction = false)
        {
            string[] fullValue = line.Split('=');
            // The text between ':' and '=' is parsed as hex.
            int address = int.Parse(fullValue[0].Split(':')[1], NumberStyles.HexNumber);
            int signalIndex = address & 0x3F;
            // Seven bits of position sit above the six-bit signal index. For example, 0x4047 gives
            // signalIndex 7 and position 1; bits 15 and 13 are clear and bit 14 is set, so it is a
            // non-status signal of the second enabled unit.
            int index = (address >> 6) & 0x7F;
            MountUnitsArray();
            SMObject obj;
            if ((address & 0x8000) != 0)
            {
                // Without useReadDistinction, a bus signal matches whatever its status flag; with
                // it, only status objects match.
                obj = _enabledSMObjects.Find(x => x.unitID == -1 && x.OUid == -1 && x.signalIndex == signalIndex && (!useReadDistinction || x.isStatus));
            }
            else if ((address & 0x2000) != 0)
            {
                int ou = _enabledOUUnits[index].address;
                obj = _enabledSMObjects.Find(x => x.unitID == -1 && x.OUid == ou && x.signalIndex == signalIndex);
            }
            else
            {
                // Unit positions use only the low six bits of the position.
                int unitID = _enabledUnitList[index & 0x3F].idx;
                bool isStatus = (address & 0x4000) == 0;
                obj = _enabledSMObjects.Find(x => x.unitID == unitID && x.signalIndex == signalIndex && (!useReadDistinction || x.isStatus == isStatus));
            }
            id = obj.configID;
            // The value "f" reads as 255. Otherwise only the text before the first ';' is parsed,
            // with invariant culture, so "21.5;x" gives 21.5.
            value = fullValue[1] == "f" ? 255 : Single.Parse(fullValue[1].Split(';')[0], CultureInfo.InvariantCulture.NumberFormat);
        }

        #endregion
    }
}
