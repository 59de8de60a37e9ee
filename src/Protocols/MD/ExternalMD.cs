/*
 * Holds the lines, units and signal objects of one external protocol, shows them in a form and in
 * the signals grid, and turns them into XML, into an XBL tree and into text command lines.
 * ParseProtocolXML fills the line count, TemperatureMode, _linesList and _mdObjects, and
 * GetXMLProtocol writes the same elements back in the same order. _enabledMDObjects is never
 * assigned here, so it stays null until set from outside. That must happen before XBL generation,
 * GetSortedObject or value parsing run. At runtime the Create...Line methods build command
 * strings, and ParseExternalChangeOfValue decodes replies back to a ConfigID and a value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols.MD
{
    public class ExternalMD : ExternalProtocol
    {
        #region Global Variables

        #region Constants

        //Columns IDX for Signals DataGridView
        private readonly int _COL_INDEX = 0;
        private readonly int _COL_UNIT = 1;
        private readonly int _COL_IU = 2;
        private readonly int _COL_LINE = 3;

        public const int MAX_STRING_LENGTH = 128;

        #endregion

        /// <summary>
        /// Replaced by a new form on every GetMyForm call, so any form made by the constructor is
        /// discarded then.
        /// </summary>
        private frmExternalMD _myForm;

        //objects read from the xml
        public List<MdObject> _mdObjects;
        /// <summary>
        /// Indexed directly by each object's LineIndex in PopulateRow, CheckMDParams and the
        /// command builders, so list order must match those indices.
        /// </summary>
        public List<MdLine> _linesList;
        public MdTemperatureMode TemperatureMode { get; set; }

        //number of objects added
        public int objectsCount;

        //number of lines
        public int _linesCount;

        //enabled objects
        public List<MdObject> _enabledMDObjects;

        //this object is used auxiliary to store signals items when restoring from table
        public List<MdObject> _mdObjectsForRestore;

        /// <summary>
        /// Built once by InitializeDataColumns, and these same instances are handed out on every
        /// GetExternalCols call.
        /// </summary>
        private DataGridViewColumn ch_index;
        private DataGridViewColumn ch_unit;
        private DataGridViewColumn ch_iu;
        private DataGridViewColumn ch_line;

        public int COL_INDEX { get { return _COL_INDEX; } }
        public int COL_UNIT { get { return _COL_UNIT; } }
        public int COL_IU { get { return _COL_IU; } }
        public int COL_LINE { get { return _COL_LINE; } }

        /// <summary>
        /// Upper bound for the changed column index accepted by CheckThisRow.
        /// </summary>
        public int columnsCount = 4;
        private string _myTabName = "Midea";
        private string _myPrefix = "MD";

        /// <summary>
        /// Licenses Values    
        /// </summary>
        public int maxObjects = -1;

        /// <summary>
        /// -1 means no limit. maxUnits is only checked when it is not -1, and maxLines is only
        /// enforced when it equals 1.
        /// </summary>
        public int maxUnits = -1;
        public int maxLines = -1;

        #endregion Global Variables

        #region Constructor

        /// <summary>
        /// With initializeForm false no form is created, but the lists and grid columns are still
        /// prepared.
        /// </summary>
        public ExternalMD(bool initializeForm = true)
        {
            if (initializeForm)
            {
                _myForm = new frmExternalMD();
            }

            _mdObjects = new List<MdObject>();

            _linesList = new List<MdLine>();

            InitializeDataColumns();
        }

        #region Form

        public override Form GetMyForm()
        {
            _myForm = new frmExternalMD();
            return _myForm;
        }

        #endregion Form

        #endregion Constructor

        #region XBL

        public override List<DataGridViewColumn> GetExternalCols()
        {
            return new List<DataGridViewColumn>()
            {
                ch_index, ch_unit, ch_iu, ch_line
            };
        }

        /// <summary>
        /// //Columns for the Signals DataGridView
        /// </summary>
        public void InitializeDataColumns()
        {
            // The one cell template is shared by all four columns; the grid clones a column's
            // CellTemplate for each new row.
            DataGridViewCell cel = new DataGridViewTextBoxCell();


            this.ch_index = new DataGridViewColumn();
            this.ch_index.Name = Resources.ch_index;
            this.ch_index.ReadOnly = true;
            this.ch_index.Width = 55;
            // Only the index column is typed, read-only and hidden; the other three hold untyped
            // editable text.
            this.ch_index.ValueType = typeof(UInt32);
            this.ch_index.SortMode = DataGridViewColumnSortMode.Automatic;
            this.ch_index.Visible = false;
            this.ch_index.CellTemplate = cel;
            this.ch_index.ToolTipText = Resources.ch_index_tooltip;

            this.ch_unit = new DataGridViewColumn();
            this.ch_unit.Name = Resources.ch_unit;
            this.ch_unit.Width = 95;
            this.ch_unit.SortMode = DataGridViewColumnSortMode.Automatic;
            this.ch_unit.Visible = true;
            this.ch_unit.CellTemplate = cel;
            this.ch_unit.ToolTipText = Resources.ch_unit_tooltip;

            this.ch_iu = new DataGridViewColumn();
            this.ch_iu.Name = Resources.ch_iu;
            this.ch_iu.Width = 95;
            this.ch_iu.SortMode = DataGridViewColumnSortMode.Automatic;
            this.ch_iu.Visible = true;
            this.ch_iu.CellTemplate = cel;
            this.ch_iu.ToolTipText = Resources.ch_iu_tooltip;

            this.ch_line = new DataGridViewColumn();
            this.ch_line.Name = Resources.ch_line;
            this.ch_line.Width = 95;
            this.ch_line.SortMode = DataGridViewColumnSortMode.Automatic;
            this.ch_line.Visible = true;
            this.ch_line.CellTemplate = cel;
            this.ch_line.ToolTipText = Resources.ch_line_tooltip;
        }

        /// <summary>
        /// Check if the row is correct
        /// </summary>
        /// <returns></returns>
        internal RowValidation CheckThisExcelRow(DataGridViewRow tempRow, out string errorMessage)
        {
            // Every row is accepted; no checks are made.
            errorMessage = "";
            return RowValidation.OK;
        }

        #region XBL Generation

        //CREATE XBL CODE

        /// <summary>
        /// Create the external node in XBL
        /// </summary>
        /// <returns></returns>
        public override bool CreateExternalXBLNode(out XblNode externalNode, out string messageError)
        {
            messageError = "";
            try
            {
                // <XBL_00> 21 MD Enable
                //	<XBL_01> 01 MD Lines 
                //  <XBL_01> 02 MD Temperature Mode
                // </XBL_00>
                externalNode = new XblNode(21, 0, null, true);

                // The lines node is always the first child. The temperature child (id 2, data byte
                // 1) is added only for FAHRENHEIT, so any other mode adds nothing.
                externalNode.Items.Add(CreateLinesXBLNode());
                if (TemperatureMode == MdTemperatureMode.FAHRENHEIT)
                {
                    //Temperature Mode
                    XblNode apiTempMode = new XblNode(2, 1, new byte[] { 1 }, false);
                    externalNode.Items.Add(apiTempMode);
                }
                return true;
            }
            catch (Exception ex)
            {
                // On any exception the node is null and a resource message is returned with false.
                JalvirixLog.WriteError(ex);
                externalNode = null;
                messageError = Properties.Resources.error_createExternalXBLNode;
                return false;
            }
        }

        /// <summary>
        /// Create Lines XBL Element
        /// </summary>
        /// <returns></returns>
        private XblElement CreateLinesXBLNode()
        {
            // <XBL_01> 01 Lines
            //  <XBL_02> Number of Lines 
            //   <XBL_03> Line
            // </XBL_02>
            // </XBL_01>
            XblNode linesNode = new XblNode(1, 0, null, true);

            List<MdLine> auxLinesList = _linesList.Where(x => x.EnabledUnitList.Any(o => o.Enabled)).ToList();
            XblArray lineList = new XblArray(1, 0, null, true, auxLinesList.Count);

            for (int i = 0; i < auxLinesList.Count; i++)
            {
                lineList.items[i] = auxLinesList[i].ToXBLNodeItem(_enabledMDObjects);
                XBLParser.UpdateArrayLenghtAndData(ref lineList, i);
            }

            linesNode.Items.Add(lineList);

            return linesNode;
        }

        #endregion XBL Generation

        #endregion XBL

        #region Read/Write XML

        internal void ParseProtocolXML(XmlNode node)
        {
            //Read XML
            _linesCount = Convert.ToInt32(node.SelectSingleNode("Lines").InnerText);
            // A missing TemperatureMode element reads as 0, while the Lines element must exist for
            // the line above to succeed.
            TemperatureMode = (MdTemperatureMode)Convert.ToInt32(JalvirixXML.GetInnerTextWithDefault(node, "TemperatureMode", "0"));
            //Parse Lines

            XmlNode auxNode = node.SelectSingleNode("LinesList");
            // Replaces the current line list; the LinesList element is required because
            // ParseLinesFromXML calls SelectNodes on it.
            _linesList = ParseLinesFromXML(auxNode);
            //Parse Objects
            auxNode = node.SelectSingleNode("Signals");
            // Signals are appended to the existing _mdObjects rather than replacing it, so parsing
            // twice doubles the list and objectsCount.
            ParseMDObjectsFromXML(auxNode);
        }

        private void ParseMDObjectsFromXML(XmlNode auxNode)
        {
            // A missing Signals element leaves the object list and count unchanged.
            if (auxNode == null) return;
            foreach (XmlNode xObject in auxNode.SelectNodes("Signal"))
            {
                _mdObjects.Add(new MdObject(xObject));
                objectsCount = (objectsCount + 1);
            }
        }

        private List<MdLine> ParseLinesFromXML(XmlNode auxNode)
        {
            List<MdLine> auxList = new List<MdLine>();
            foreach (XmlNode xObject in auxNode.SelectNodes("Line"))
            {
                auxList.Add(new MdLine(xObject));
            }

            return auxList;
        }

        internal void MountLinesUnitsArray()
        {
            foreach (MdLine line in _linesList)
            {
                line.MountUnitsArray();
            }
        }

        /// <summary>
        /// Writes the Lines, TemperatureMode, LinesList and Signals elements that ParseProtocolXML
        /// reads. Lines is the stored _linesCount, not _linesList.Count.
        /// </summary>
        internal XmlElement GetXMLProtocol(XmlElement node, XmlDocument xDoc)
        {
            XmlElement xmlEl = xDoc.CreateElement("Lines");
            xmlEl.InnerText = _linesCount.ToString();
            node.AppendChild(xmlEl);

            xmlEl = xDoc.CreateElement("TemperatureMode");
            xmlEl.InnerText = ((int)TemperatureMode).ToString();
            node.AppendChild(xmlEl);

            xmlEl = xDoc.CreateElement("LinesList");
            foreach (MdLine line in _linesList)
            {
                xmlEl.AppendChild(line.ToXML(xDoc));
            }
            node.AppendChild(xmlEl);

            xmlEl = xDoc.CreateElement("Signals");
            foreach (MdObject signal in _mdObjects)
            {
                xmlEl.AppendChild(signal.ToXML(xDoc));
            }

            node.AppendChild(xmlEl);

            return node;
        }

        #endregion Read/Write XML

        #region Restore

        /// <summary>
        /// ConversionID is always set to 0xFF. The conversionID argument instead adds one entry to
        /// OperationIDs, and -1 means no entry is added.
        /// </summary>
        public void CreateMDObject(int idxConfig, int idxExternal, int lineIdx, int unitIndex, bool isVirtual, bool isFixed, bool isStatus, int signalIndex, int signalSpecIndex, int conversionID = -1, bool conversionInverted = false)
        {
            var mdObj = new MdObject()
            {
                ConfigID = (short)idxConfig,
                ExternalID = (short)idxExternal,
                UnitIndex = unitIndex,
                LineIndex = lineIdx,
                ConversionID = 0xFF,
                IsVirtual = isVirtual,
                IsFixed = isFixed,
                IsStatus = isStatus,
                SignalIndex = signalIndex,
                SignalSpecIndex = signalSpecIndex
            };

            if (conversionID != -1)
            {
                var con = new ConversionId
                {
                    ConversionIndex = (short)conversionID,
                    IsInverted = conversionInverted
                };

                mdObj.OperationIDs.Add(con);
            }
            this._mdObjects.Add(mdObj);
        }

        internal void PopulateRow(ref DataGridViewRow row, int objectIndex)
        {
            int lineIdx = _mdObjects[objectIndex].LineIndex;
            int iuIdx = _mdObjects[objectIndex].UnitIndex;
            // Falls back to a null unit when the line or unit index is -1 or the unit index is
            // past that line's unit list.
            if (lineIdx == -1 || iuIdx == -1 || _linesList[lineIdx].UnitsList.Count <= iuIdx)
                _mdObjects[objectIndex].PopulateRow(row, null);
            else
                _mdObjects[objectIndex].PopulateRow(row, _linesList[lineIdx].UnitsList[iuIdx]);
        }

        #endregion Restore

        public override DataGridViewRow CheckThisRow(DataGridViewRow oldDataRow, int indexChanged, ref bool isCorrect)
        {
            int rowIndex = Convert.ToInt32(oldDataRow.Cells[COL_INDEX].Value);
            DataGridViewRow newRow = oldDataRow;
            // The row is returned unchanged and isCorrect is never touched, whatever column
            // changed.
            if (indexChanged < columnsCount && indexChanged > 0 && oldDataRow.Cells[indexChanged].Value != null)
            {
                string newValue = (string)oldDataRow.Cells[indexChanged].Value;
            }
            return newRow;
        }

        internal bool IsEnabledDevice(MdObject mdObject)
        {
            return true;
        }

        public override void SaveThisRow(DataGridViewRow tempDataRow, int rowIndex)
        {
        }

        public override bool GetWriteEnabled(int index)
        {
            return _mdObjects[index].IsWriteable();
        }

        /// <summary>
        /// Shifts the ConfigID of every object after position offset and sets ExternalID to the
        /// same value. For five objects with IDs 0 to 4, offset 2 and increment 1, objects 3 and 4
        /// become 4 and 5.
        /// </summary>
        internal void IncrementIdxConfig(int offset, int increment = 1)
        {
            for (int i = (offset + 1); i < _mdObjects.Count; i++)
            {
                int cfgId = _mdObjects[i].ConfigID + increment;
                _mdObjects[i].ConfigID = (short)cfgId;
                _mdObjects[i].ExternalID = (short)cfgId;
            }
        }

        internal MdObject ExtractObjectInfoFromRow(DataGridViewRow row, int offsetColumn = 0, int offsetCfgId = 0, bool isError = false)
        {

            // Filters and operations are both parsed from the second-to-last cell of the row, and
            // differ only in the flags passed. A null cell value throws here.
            return new MdObject()
            {
                ConfigID = offsetCfgId,
                ExternalID = (short)offsetCfgId,
                FilterIDs = JalvirixConversion.ConvertStringToConversion(false, true, row.Cells[row.Cells.Count - 2].Value.ToString()),
                OperationIDs = JalvirixConversion.ConvertStringToConversion(false, false, row.Cells[row.Cells.Count - 2].Value.ToString())
            };
        }

        internal bool CheckMDParams(out string errorMessage)
        {
            // Only a limit of exactly one line is enforced: the check fails when a second line
            // exists and is enabled.
            if(maxLines == 1 && _linesList.Count > 1 && _linesList[1].Enabled)
            {
                errorMessage = Resources.license_maxLines;
                return false;
            }
            // Counts only the first line, so _linesList must hold at least one line.
            if (_linesList[0].UnitsList.Count(x => x.Enabled) > maxUnits && maxUnits != -1)
            {
                errorMessage = string.Format(Resources.license_maxUnits, maxUnits);
                return false;
            }
            int totalIUs = 0;
            foreach (var v in _linesList)
            {
                foreach (var iu in v.UnitsList)
                {
                    if (iu.Enabled)
                    {
                        totalIUs++;
                    }
                }
            }
            if(totalIUs > maxUnits && maxUnits != -1)
            {
                errorMessage = "Max Number of Midea Units reached. Max = " + maxUnits;
                return false;
            }
            foreach (var line in _linesList)
            {
                // Groups the enabled units of one line by IUAddress, and Skip(1) keeps only the
                // extra members of each group. Any result means a duplicate. The same address on
                // two different lines is allowed.
                if (line.UnitsList.Where(x => x.Enabled).ToList().GroupBy(s => s.IUAddress).SelectMany(grp => grp.Skip(1)).ToList().Count > 0)
                {
                    errorMessage = "IU Index must be unique, Please, check the Units configuration";
                    return false;
                }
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

        internal void GetVisibleColumns(List<int> visibleCols, int offset)
        {
            // Only the unit column is reported, shifted by the position where the external columns
            // start.
            visibleCols.Add(COL_UNIT + offset);
        }

        internal bool CheckColumnMultiselect(int columnIndex)
        {
            return true;
        }

        /// <summary>
        /// Prefers an enabled object with this ConfigID. Otherwise the value is used as a position
        /// in _mdObjects, so it must be in range.
        /// </summary>
        internal MdObject GetSortedObject(int objConfigID)
        {
            if (_enabledMDObjects.FindIndex(x => x.ConfigID == objConfigID) != -1)
            {
                return _enabledMDObjects.Find(x => x.ConfigID == objConfigID);
            }
            return _mdObjects[objConfigID];
        }

        internal void LoadFormOptions(frmExternalMD externalForm, JalvirixComm.V6CommObject mComm)
        {
            // The form gets a new list, but the MdLine objects in it are the ones held here.
            externalForm.InitializeLinesArray(_linesList.ToList());
            externalForm.InitializeComms(mComm);
            externalForm.InitializeLicense(maxLines, maxUnits);
            // Both flags stay raised only while the tree and global parameters are filled, and are
            // lowered afterwards.
            externalForm.autoChangeTable = true;
            externalForm.loadingForm = true;
            externalForm.FillLinesTreeView();
            externalForm.LoadGlobalParams(TemperatureMode);
            externalForm.loadingForm = false;
            externalForm.autoChangeTable = false;
        }

        public override bool SortByNumber(int index)
        {
            // Only the index column and the IU column sort as numbers.
            if (index == 0 || index == 2)
                return true;
            else
                return false;
        }

        public override bool CheckAllowedValue(int columnIndex, object value, out string errorMessage, out RowValidation errorRow, List<object> args = null)
        {
            errorMessage = "";
            bool toReturn = true;
            errorRow = RowValidation.OK;
            return toReturn;
        }

        internal string CreateExternalAskValueLine(int objConfigID)
        {
            // objConfigID is a position in _mdObjects. The ConfigID of that object selects the
            // enabled object, while the line index is taken from the positional entry.
            MdObject auxMD = GetSortedObject(_mdObjects[objConfigID].ConfigID);
            int iuIdx = -1;
            int lineIdx = _mdObjects[objConfigID].LineIndex;

            if (auxMD.UnitIndex != -1)
            {
                // A unit-level signal is addressed by its index among the line's enabled units,
                // not by its absolute index.
                iuIdx = JalvirixMD.GetRelativeIUIndex(auxMD, _linesList[lineIdx].EnabledUnitList);
            }
            // The ID is written as uppercase hex padded to eight digits, so 0x1A2B gives
            // "1MD:00001A2B?".
            string auxID = JalvirixMD.ConstructMDExternalID(auxMD, iuIdx, false).ToString("X");
            auxID = auxID.PadLeft(8, '0');
            return "1" + _myPrefix + ":" + auxID + "?";
        }

        internal string CreateExternalUpdateValueLine(string value, int objConfigID)
        {
            string runValueToConvertToString;

            MdObject auxMD = GetSortedObject(objConfigID);
            int iuIdx = -1;
            int lineIdx = auxMD.LineIndex;

            if (auxMD.UnitIndex != -1)
            {
                iuIdx = JalvirixMD.GetRelativeIUIndex(auxMD, _linesList[lineIdx].EnabledUnitList);
            }
            runValueToConvertToString = JalvirixMD.CreateSignalViewerLineNoPrefix(auxMD, value, iuIdx, -1);
            // An empty result from the line builder is passed on as an empty string, without a
            // prefix.
            if (runValueToConvertToString == "")
            {
                return "";
            }
            return "1" + _myPrefix + ":" + runValueToConvertToString;
        }

        internal void ParseExternalChangeOfValue(string line, ref double value, ref int id, bool useReadDistinction = false)
        {
            string[] fullValue = line.Split('=');
            int hexVal = int.Parse(fullValue[0].Split(':')[1], System.Globalization.NumberStyles.HexNumber);
            bool isGlobal = ((hexVal & 0x8000) >> 15) == 1;
            bool isRead = ((hexVal & 0x4000) >> 14) == 1;
            bool isRelative = ((hexVal & 0x2000) >> 13) == 0;
            int linkNumber = (hexVal & (0x1000)) >> 12;
            int unitIndex = (hexVal & (0x0FC0)) >> 6;
            int signalIndex = (hexVal & (0x003F));
            // A relative unit index is mapped to the absolute Index of that enabled unit. An index
            // past the enabled list is left as it is.
            if (!isGlobal && unitIndex != -1 && isRelative && _linesList[linkNumber].EnabledUnitList.Count > unitIndex)
            {
                unitIndex = _linesList[linkNumber].EnabledUnitList[unitIndex].Index;
            }
            MdObject mdObj;
            if (isGlobal)
            {
                // Global signals are matched only by a UnitIndex of -1 and the signal number; line
                // and unit bits are ignored.
                mdObj = _enabledMDObjects.Find(x => x.UnitIndex == -1 && x.SignalIndex == signalIndex);
            }
            else if (useReadDistinction)
            {
                // With the read bit set only non-status objects match, and with it clear only
                // status objects match.
                mdObj = _enabledMDObjects.Find(x => x.LineIndex == linkNumber && x.UnitIndex == unitIndex && x.SignalIndex == signalIndex && x.IsStatus == !isRead);
            }
            else
            {
                mdObj = _enabledMDObjects.Find(x => x.LineIndex == linkNumber && x.UnitIndex == unitIndex && x.SignalIndex == signalIndex);
            }
            // Find returns null when nothing matches, and this line then throws.
            id = mdObj.ConfigID;
            // A value of "f" maps to 255. Other values use the text before any ';', parsed with
            // invariant culture.
            if(fullValue[1] == "f")
            {
                value = 255;
            }
            else
            {
                value = Single.Parse(fullValue[1].Split(';')[0], CultureInfo.InvariantCulture.NumberFormat);
            }
        }

        internal int GetIdToInsert(int iuIndex, int lineIdx)
        {
            if(lineIdx == -1)
            {
                return 0;
            }

            if(iuIndex != -1)
            {
                var auxtList = _mdObjects.Where(x => x.LineIndex < lineIdx || (x.LineIndex == lineIdx && x.UnitIndex < iuIndex)).ToList();
                if(auxtList.Count > 0)
                {
                    return auxtList.OrderByDescending(x => x.ConfigID).First().ConfigID + 1;
                }
                return 0;
            }
            else
            {
                return -1;
            }
        }
    }
}
