/*
 * Keeps the ordered list of signals the PLC exchanges with the gateway, and keeps each signal's
 * configID and externalID in step with its list position as signals are inserted or moved.
 * UpdateOffsets hands the list to JalvirixPrt.CalculateOffsets, which sets the byte and bit
 * offsets and the two block sizes. Offsets are never stored, so loading, opening the form and
 * exporting recompute them. The same list is written to and read from project XML, shown in eleven
 * grid columns with type-dependent checks, and built into binary XBL nodes. The XBL block and the
 * signals viewer lines index _enabledPrtObjects, which must be filled before they run.
 */
using QuameTix.JalvirixUtils;
using QuameTix.Protocols.MB;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols.PRT.External
{
    /// <summary>
    /// PROFINET device side of a project: the signals the PLC exchanges with the gateway
    /// (PrtObject), laid out in the cyclic input and output data blocks by the offset mode, and
    /// the GSD file that describes those blocks to the PLC's engineering tool.
    /// </summary>
    public class ExternalPrt : ExternalProtocol
    {
        #region Constants

        /// <summary>
        /// Positions of this protocol's cells within its own block of grid columns, in the order of
        /// GetExternalCols and of the cells PopulateRow adds; callers add an offset where other
        /// columns come first.
        /// </summary>
        public const int _COL_INDEX = 0;
        public const int _COL_DATATYPE = 1;
        public const int _COL_DIRECTION = 2;
        public const int _COL_CYCLIC = 3;
        public const int _COL_I_BYTEOFFSET = 4;
        public const int _COL_I_BITOFFSET = 5;
        public const int _COL_O_BYTEOFFSET = 6;
        public const int _COL_O_BITOFFSET = 7;
        public const int _COL_DEFAULT = 8;
        public const int _COL_MIN = 9;
        public const int _COL_MAX = 10;

        #endregion

        #region Fields

        private readonly string _myTabName = "PROFINET";
        private readonly string _myPrefix = "PR";

        private DataGridViewColumn ch_index;
        private DataGridViewColumn ch_dataType;
        private DataGridViewColumn ch_direction;
        private DataGridViewColumn ch_cyclic;
        private DataGridViewColumn ch_i_byteoffset;
        private DataGridViewColumn ch_i_bitoffset;
        private DataGridViewColumn ch_o_byteoffset;
        private DataGridViewColumn ch_o_bitoffset;
        private DataGridViewColumn ch_default;
        private DataGridViewColumn ch_min;
        private DataGridViewColumn ch_max;

        /// <summary>
        /// Number of external columns, equal to the eleven constants above; PopulateRow and
        /// GetVisibleColumns count with it.
        /// </summary>
        public int columnsCount = 11;

        /// <summary>
        /// Every signal in configuration order; IncrementIdxConfig and MoveRowByOne shift IDs along
        /// with positions.
        /// </summary>
        public List<PrtObject> _prtObjects;
        /// <summary>
        /// The signals sent to the gateway. Both the XBL block and the signals viewer use positions
        /// in this list, not configIDs, as gateway indexes.
        /// </summary>
        public List<PrtObject> _enabledPrtObjects;
        public List<PrtObject> _prtObjectsForRestore;
        /// <summary>
        /// Signal count as of the last ParseProtocolXML.
        /// </summary>
        public int objectsCount;
        public int maxObjects;

        /// <summary>
        /// Passed to CalculateOffsets and written to XML and XBL as its int value; the form's combo
        /// index equals it.
        /// </summary>
        public PrtOffsetMode offsetMode;
        /// <summary>
        /// Sizes in bytes of the cyclic input and output data blocks, as UpdateOffsets last laid
        /// them out.
        /// </summary>
        public int inputBlobSize;
        public int outputBlobSize;

        #endregion

        #region Properties

        /// <summary>
        /// Instance accessors for the column constants above.
        /// </summary>
        public int COL_INDEX { get { return _COL_INDEX; } }
        public int COL_DATATYPE { get { return _COL_DATATYPE; } }
        public int COL_DIRECTION { get { return _COL_DIRECTION; } }
        public int COL_CYCLIC { get { return _COL_CYCLIC; } }

        #endregion

        #region Constructor

        public ExternalPrt()
        {
            _prtObjects = new List<PrtObject>();
            _enabledPrtObjects = new List<PrtObject>();
            _prtObjectsForRestore = new List<PrtObject>();
            maxObjects = -1;
            // The mode a new project keeps until ParseProtocolXML reads one.
            offsetMode = PrtOffsetMode.NOT_ALIGNMENT;
            // Columns are built once here and handed out again by GetExternalCols.
            InitializeDataColumns();
        }

        #endregion

        #region Objects

        public void CreatePRTObject(int configID, int externalID, string name, bool isEnabled, AbDataType dataType, PrtDirection direction, bool isCyclic,
                                    bool isVirtual = false, bool isFixed = false, bool isGeneral = false)
        {
            PrtObject newObject = NewPrtObject(configID, name, isEnabled, dataType, direction, isCyclic);
            // The external ID may differ from configID, which NewPrtObject sets for both.
            newObject.externalID = (short)externalID;
            newObject.isVirtual = isVirtual;
            newObject.isFixed = isFixed;
            newObject.isGeneral = isGeneral;
            _prtObjects.Add(newObject);
        }

        /// <summary>
        /// A signal that takes no offset yet and has no conversions.
        /// </summary>
        private static PrtObject NewPrtObject(int configID, string name, bool isEnabled, AbDataType dataType, PrtDirection direction, bool isCyclic)
        {
            // Offsets of -1 mean none laid out yet, until UpdateOffsets sets them. conversionID
            // 255 is the no-conversion value that CreateObjectsXBLNode leaves out.
            return new PrtObject()
            {
                configID = (short)configID,
                externalID = (short)configID,
                name = name,
                isEnabled = isEnabled,
                dataType = dataType,
                direction = direction,
                isCyclic = isCyclic,
                inputByteOffset = -1,
                inputBitOffset = -1,
                outputByteOffset = -1,
                outputBitOffset = -1,
                conversionID = 255,
                filterIDs = new List<ConversionId>(),
                operationIDs = new List<ConversionId>()
            };
        }

        /// <summary>
        /// Shifts configID and externalID of every object after offset by increment, to make room
        /// for signals inserted at offset + 1.
        /// </summary>
        internal void IncrementIdxConfig(int offset, int increment = 1)
        {
            // The object at offset keeps its IDs. For example, offset 4 with increment 2 turns IDs
            // 5 and 6 at positions 5 and 6 into 7 and 8, leaving 5 and 6 for the two signals the
            // caller inserts.
            for (int i = offset + 1; i < _prtObjects.Count; i++)
            {
                _prtObjects[i].configID += (short)increment;
                _prtObjects[i].externalID += (short)increment;
            }
        }

        /// <summary>
        /// Swaps the object at index with its neighbour, keeping each object's IDs equal to its
        /// position.
        /// </summary>
        internal void MoveRowByOne(int index, SignalsMove move)
        {
            // index must have a neighbour in the chosen direction; moving the first row up or the
            // last row down indexes outside the list and throws.
            int other = move == SignalsMove.MOVE_DOWN ? index + 1 : index - 1;
            // step is +1 for down and -1 for up. Moving index 3 down gives object 3 IDs 4 and
            // object 4 IDs 3, then the swap puts each at the position its IDs name.
            short step = (short)(other - index);
            _prtObjects[index].configID += step;
            _prtObjects[index].externalID += step;
            _prtObjects[other].configID -= step;
            _prtObjects[other].externalID -= step;
            _prtObjects.SwapListItems(index, other);
        }

        /// <summary>
        /// Lays out the enabled cyclic signals in the input and output data blocks again, by the
        /// offset mode. True when an offset or a block size changed.
        /// </summary>
        public bool UpdateOffsets()
        {
            // Takes a text snapshot of all four offsets of each signal, in list order, so it can
            // be compared with the one taken after recalculation.
            List<string> before = _prtObjects.Select(x => x.inputByteOffset + "." + x.inputBitOffset + "." + x.outputByteOffset + "." + x.outputBitOffset).ToList();
            int oldInput = inputBlobSize;
            int oldOutput = outputBlobSize;
            // Sets the offsets of every object in place, along with both block sizes.
            JalvirixPrt.CalculateOffsets(_prtObjects, offsetMode, out inputBlobSize, out outputBlobSize);
            List<string> after = _prtObjects.Select(x => x.inputByteOffset + "." + x.inputBitOffset + "." + x.outputByteOffset + "." + x.outputBitOffset).ToList();
            // Signals are compared position by position. If one signal's input byte offset moves
            // from 2 to 4, or the output block grows from 8 to 10 bytes, the result is true.
            return oldInput != inputBlobSize || oldOutput != outputBlobSize || !before.SequenceEqual(after);
        }

        /// <summary>
        /// Writes the GSD file of the current layout to filePath.
        /// </summary>
        public bool ExportGSD(string filePath, Internal_Protocol internalProtocol, out GsdError error)
        {
            // The layout is recomputed first so the file matches the current signals; whether
            // anything changed is not needed here.
            UpdateOffsets();
            return new GsdCreator(this, internalProtocol, filePath).GenerateGSDFile(out error);
        }

        public override bool GetWriteEnabled(int index)
        {
            // True only for signals whose direction is OUTPUT.
            return _prtObjects[index].direction == PrtDirection.OUTPUT;
        }

        #endregion

        #region XML

        internal void ParseProtocolXML(XmlNode node)
        {
            // OffsetMode must be present: SelectSingleNode returns null without it, and InnerText
            // then throws.
            offsetMode = (PrtOffsetMode)Convert.ToInt32(node.SelectSingleNode("OffsetMode").InnerText);
            _prtObjects = new List<PrtObject>();
            // A project without a Signals element loads with no signals instead of failing.
            XmlNode signals = node.SelectSingleNode("Signals");
            if (signals != null)
            {
                foreach (XmlNode signal in signals.SelectNodes("Signal"))
                {
                    _prtObjects.Add(ParsePrtObject(signal));
                }
            }
            objectsCount = _prtObjects.Count;
            // Offsets are not kept in the XML, so they are laid out again after loading.
            UpdateOffsets();
        }

        private static PrtObject ParsePrtObject(XmlNode node)
        {
            // The Virtual element carries three flags as attributes: Status, Fixed and General.
            XmlNode flags = node.SelectSingleNode("Virtual");
            XmlNode defaultNode = node.SelectSingleNode("Default");
            XmlNode minNode = node.SelectSingleNode("Min");
            XmlNode maxNode = node.SelectSingleNode("Max");
            // Every child read here must exist; the names mirror GetXMLProtocol. Floats are parsed
            // with the invariant culture because AddLimitElement writes them that way, so "1.5"
            // reads the same on any locale.
            return new PrtObject()
            {
                configID = Convert.ToInt16(node.SelectSingleNode("idxConfig").InnerText),
                externalID = Convert.ToInt16(node.SelectSingleNode("idxExternal").InnerText),
                name = node.SelectSingleNode("Name").InnerText,
                isEnabled = Convert.ToBoolean(node.SelectSingleNode("Active").InnerText),
                dataType = (AbDataType)Convert.ToInt32(node.SelectSingleNode("DataType").InnerText),
                direction = (PrtDirection)Convert.ToInt32(node.SelectSingleNode("Direction").InnerText),
                isCyclic = Convert.ToBoolean(node.SelectSingleNode("Cyclic").InnerText),
                inputByteOffset = -1,
                inputBitOffset = -1,
                outputByteOffset = -1,
                outputBitOffset = -1,
                useDefValue = Convert.ToBoolean(defaultNode.Attributes["Enabled"].Value),
                defValue = float.Parse(defaultNode.InnerText, CultureInfo.InvariantCulture),
                useMinValue = Convert.ToBoolean(minNode.Attributes["Enabled"].Value),
                minValue = float.Parse(minNode.InnerText, CultureInfo.InvariantCulture),
                useMaxValue = Convert.ToBoolean(maxNode.Attributes["Enabled"].Value),
                maxValue = float.Parse(maxNode.InnerText, CultureInfo.InvariantCulture),
                conversionID = 255,
                filterIDs = JalvirixConversion.ParseConversionIDs(node.SelectSingleNode("IdxFilters").InnerText),
                operationIDs = JalvirixConversion.ParseConversionIDs(node.SelectSingleNode("IdxOperations").InnerText),
                isVirtual = Convert.ToBoolean(flags.Attributes["Status"].Value),
                isFixed = Convert.ToBoolean(flags.Attributes["Fixed"].Value),
                isGeneral = Convert.ToBoolean(flags.Attributes["General"].Value)
            };
        }

        internal XmlElement GetXMLProtocol(XmlElement node, XmlDocument xDoc)
        {
            // Offsets are left out because ParseProtocolXML recomputes them.
            MbsObject.AddElement(xDoc, node, "OffsetMode", ((int)offsetMode).ToString());
            XmlElement signals = xDoc.CreateElement("Signals");
            foreach (PrtObject prtObject in _prtObjects)
            {
                XmlElement signal = xDoc.CreateElement("Signal");
                // The ID attribute repeats idxConfig; ParsePrtObject reads only idxConfig.
                signal.SetAttribute("ID", prtObject.configID.ToString());
                MbsObject.AddElement(xDoc, signal, "idxConfig", prtObject.configID.ToString());
                MbsObject.AddElement(xDoc, signal, "idxExternal", prtObject.externalID.ToString());
                MbsObject.AddElement(xDoc, signal, "Name", prtObject.name ?? "");
                // bool.ToString writes "True" or "False", which Convert.ToBoolean reads back.
                MbsObject.AddElement(xDoc, signal, "Active", prtObject.isEnabled.ToString());
                MbsObject.AddElement(xDoc, signal, "DataType", ((int)prtObject.dataType).ToString());
                MbsObject.AddElement(xDoc, signal, "Direction", ((int)prtObject.direction).ToString());
                MbsObject.AddElement(xDoc, signal, "Cyclic", prtObject.isCyclic.ToString());
                AddLimitElement(xDoc, signal, "Default", prtObject.useDefValue, prtObject.defValue);
                AddLimitElement(xDoc, signal, "Min", prtObject.useMinValue, prtObject.minValue);
                AddLimitElement(xDoc, signal, "Max", prtObject.useMaxValue, prtObject.maxValue);
                MbsObject.AddElement(xDoc, signal, "IdxFilters", MbsObject.ConversionIDsToString(prtObject.filterIDs));
                MbsObject.AddElement(xDoc, signal, "IdxOperations", MbsObject.ConversionIDsToString(prtObject.operationIDs));
                XmlElement flags = xDoc.CreateElement("Virtual");
                flags.SetAttribute("Status", prtObject.isVirtual.ToString());
                flags.SetAttribute("Fixed", prtObject.isFixed.ToString());
                flags.SetAttribute("General", prtObject.isGeneral.ToString());
                signal.AppendChild(flags);
                signals.AppendChild(signal);
            }
            node.AppendChild(signals);
            return node;
        }

        private static void AddLimitElement(XmlDocument xDoc, XmlElement parent, string name, bool enabled, float value)
        {
            XmlElement element = xDoc.CreateElement(name);
            element.SetAttribute("Enabled", enabled.ToString());
            // The invariant culture writes "2.5", not "2,5", on comma-decimal locales, matching
            // the float.Parse in ParsePrtObject. The value is written even when Enabled is False.
            element.InnerText = value.ToString(CultureInfo.InvariantCulture);
            parent.AppendChild(element);
        }

        #endregion

        #region XBL

        /// <summary>
        /// Builds the PROFINET block as node tag 16: 1 offset mode, 2 sizes of the input and output
        /// data blocks (2 bytes each), 3 the signals. _enabledPrtObjects must be filled (by the
        /// project's PreXBLActions) before this runs.
        /// </summary>
        public override bool CreateExternalXBLNode(out XblNode externalNode, out string messageError)
        {
            messageError = "";
            try
            {
                // Container node whose length and data UpdateNodeLenghtAndData fills once all
                // children are added.
                externalNode = new XblNode(16, 0, null, true);
                externalNode.Items.Add(new XblNode(1, 1, new byte[] { (byte)offsetMode }));
                // Bytes 0-1 hold the input block size and bytes 2-3 the output size. Each goes
                // through a ushort cast, so a size above 65535 wraps, then through
                // XBLParser.ReverseBytes before BitConverter.GetBytes, as every 2-byte field of
                // this block does. The sizes come from the last UpdateOffsets; this method does
                // not recompute them.
                byte[] sizes = new byte[4];
                Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)inputBlobSize)), 0, sizes, 0, 2);
                Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)outputBlobSize)), 0, sizes, 2, 2);
                externalNode.Items.Add(new XblNode(2, 4, sizes));
                externalNode.Items.Add(CreateObjectsXBLNode());
                // Must run after all children are added so the container's length covers them.
                XBLParser.UpdateNodeLenghtAndData(ref externalNode);
                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged, the node is set to null and the caller gets the
                // resource message.
                JalvirixLog.WriteError(ex);
                externalNode = null;
                messageError = Properties.Resources.error_createExternalXBLNode;
                return false;
            }
        }

        /// <summary>
        /// One array item per enabled signal: 1 data type, direction and cyclic (1 byte each), 2
        /// input byte (2 bytes) and bit offset, output byte (2 bytes) and bit offset (255 when
        /// unused), 3 default, minimum and maximum (a use flag and a float each), 4 external id, 5
        /// config id, 6 conversion id when there is one.
        /// </summary>
        private XblNode CreateObjectsXBLNode()
        {
            XblNode objectsNode = new XblNode(3, 0, null, true);
            // Item i is signal i of _enabledPrtObjects, the same index the signals viewer lines
            // carry.
            XblArray objectsArray = new XblArray(1, 0, null, true, _enabledPrtObjects.Count);
            for (int i = 0; i < _enabledPrtObjects.Count; i++)
            {
                PrtObject prtObject = _enabledPrtObjects[i];
                objectsArray.items[i] = new List<XblElement>();
                objectsArray.items[i].Add(new XblNode(1, 3, new byte[] { (byte)prtObject.dataType, (byte)prtObject.direction, Convert.ToByte(prtObject.isCyclic) }));

                // Bytes 0-1 hold the input byte offset, 2 the input bit, 3-4 the output byte
                // offset and 5 the output bit. An unused -1 becomes 0xFFFF as a ushort and 255 as
                // a byte. For example, input byte 10, bit 3 fills bytes 0-1 from ReverseBytes(10)
                // and byte 2 with 3.
                byte[] offsets = new byte[6];
                Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)prtObject.inputByteOffset)), 0, offsets, 0, 2);
                offsets[2] = (byte)prtObject.inputBitOffset;
                Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)prtObject.outputByteOffset)), 0, offsets, 3, 2);
                offsets[5] = (byte)prtObject.outputBitOffset;
                objectsArray.items[i].Add(new XblNode(2, 6, offsets));

                // Three 5-byte groups at 0, 5 and 10, for default, minimum and maximum: a use-flag
                // byte followed by four float bytes.
                byte[] limits = new byte[15];
                AddLimitBytes(limits, 0, prtObject.useDefValue, prtObject.defValue);
                AddLimitBytes(limits, 5, prtObject.useMinValue, prtObject.minValue);
                AddLimitBytes(limits, 10, prtObject.useMaxValue, prtObject.maxValue);
                objectsArray.items[i].Add(new XblNode(3, 15, limits));

                // The length of this array depends on useLinkTables, so the node size is taken
                // from the array itself.
                byte[] externalID = JalvirixBinaryOps.GetExternalIdBytes(prtObject.externalID, prtObject.useLinkTables);
                objectsArray.items[i].Add(new XblNode(4, (uint)externalID.Length, externalID));
                objectsArray.items[i].Add(new XblNode(5, 2, BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)prtObject.configID))));
                // Both -1 and 255 mean no conversion; tag 6 is then left out.
                if (prtObject.conversionID != -1 && prtObject.conversionID != 255)
                {
                    objectsArray.items[i].Add(new XblNode(6, 1, new byte[] { (byte)prtObject.conversionID }));
                }
                // Sets the length and data of item i once all its nodes are in.
                XBLParser.UpdateArrayLenghtAndData(ref objectsArray, i);
            }
            objectsNode.Items.Add(objectsArray);
            XBLParser.UpdateNodeLenghtAndData(ref objectsNode);
            return objectsNode;
        }

        private static void AddLimitBytes(byte[] buffer, int offset, bool enabled, float value)
        {
            // 1 for a used limit, 0 otherwise.
            buffer[offset] = Convert.ToByte(enabled);
            byte[] valueBytes = BitConverter.GetBytes(value);
            // BitConverter gives the host's order, little-endian on the usual x86 and x64 hosts;
            // reversing sends the float most significant byte first.
            Array.Reverse(valueBytes);
            // With offset 5, the flag lands at byte 5 and the float at bytes 6-9.
            Buffer.BlockCopy(valueBytes, 0, buffer, offset + 1, 4);
        }

        #endregion

        #region Signals viewer

        /// <summary>
        /// Lines read "1PR:&lt;index&gt;=&lt;value&gt;", the index being the signal's position among
        /// the enabled signals in 8 hex digits.
        /// </summary>
        internal void ParseExternalChangeOfValue(string line, ref double value, ref int id)
        {
            // "1PR:0000000A=23.5;x" splits into "1PR:0000000A" and "23.5;x". The hex after ':'
            // gives index 10 and the text before ';' gives 23.5. A malformed line, or an index
            // past the enabled list, throws.
            string[] parts = line.Split('=');
            int index = int.Parse(parts[0].Split(':')[1], NumberStyles.HexNumber);
            // The index refers to the enabled list, so it is turned into the signal's configID for
            // the caller.
            id = _enabledPrtObjects[index].configID;
            value = double.Parse(parts[1].Split(';')[0], CultureInfo.InvariantCulture);
        }

        internal string CreateExternalAskValueLine(int objConfigID)
        {
            // A signal missing from the enabled list has no gateway index, so no line is built.
            int index = _enabledPrtObjects.FindIndex(x => x.configID == objConfigID);
            if (index == -1)
            {
                return "";
            }
            // Index 10 gives "1PR:0000000A?".
            return "1" + _myPrefix + ":" + index.ToString("X").PadLeft(8, '0') + "?";
        }

        /// <summary>
        /// Empty when the signal is not sent to the gateway or the value does not fit its type.
        /// </summary>
        internal string CreateExternalUpdateValueLine(string value, int objConfigID)
        {
            int index = _enabledPrtObjects.FindIndex(x => x.configID == objConfigID);
            if (index == -1)
            {
                return "";
            }
            string line = JalvirixPrt.CreateSignalViewerLineNoPrefix(_enabledPrtObjects[index], index, value);
            // A real line gets the same prefix as in CreateExternalAskValueLine.
            return line == "" ? "" : "1" + _myPrefix + ":" + line;
        }

        #endregion

        #region Grid

        public override Form GetMyForm()
        {
            return new frmExternalPrt();
        }

        public override string GetTabName()
        {
            return _myTabName;
        }

        public override string GetPrefix()
        {
            return _myPrefix;
        }

        public override List<DataGridViewColumn> GetExternalCols()
        {
            return new List<DataGridViewColumn>()
            {
                ch_index, ch_dataType, ch_direction, ch_cyclic, ch_i_byteoffset, ch_i_bitoffset, ch_o_byteoffset, ch_o_bitoffset,
                ch_default, ch_min, ch_max
            };
        }

        public void InitializeDataColumns()
        {
            // Index and the four offset columns are read-only: the index comes from configID and
            // the offsets from UpdateOffsets.
            ch_index = NewColumn(Resources.ch_index, 35, new DataGridViewTextBoxCell(), true);
            ch_dataType = NewColumn(Resources.ch_dataType, 170, JalvirixPrt.AddPRTTypesToCombo(NewComboCell()), false);
            ch_direction = NewColumn(Resources.ch_direction, 80, JalvirixPrt.AddPRTDirectionToCombo(NewComboCell()), false);
            ch_cyclic = NewColumn(Resources.ch_cyclic, 50, new DataGridViewCheckBoxCell(), false);
            ch_i_byteoffset = NewColumn(Resources.ch_i_byteoffset, 70, new DataGridViewTextBoxCell(), true);
            ch_i_bitoffset = NewColumn(Resources.ch_i_bitoffset, 70, new DataGridViewTextBoxCell(), true);
            ch_o_byteoffset = NewColumn(Resources.ch_o_byteoffset, 70, new DataGridViewTextBoxCell(), true);
            ch_o_bitoffset = NewColumn(Resources.ch_o_bitoffset, 70, new DataGridViewTextBoxCell(), true);
            ch_default = NewColumn(Resources.ch_default, 60, new DataGridViewTextBoxCell(), false);
            ch_min = NewColumn(Resources.ch_min, 60, new DataGridViewTextBoxCell(), false);
            ch_max = NewColumn(Resources.ch_max, 60, new DataGridViewTextBoxCell(), false);
        }

        private static DataGridViewColumn NewColumn(string name, int width, DataGridViewCell template, bool readOnly)
        {
            // A check box template needs a DataGridViewCheckBoxColumn; every other template goes
            // into a plain column.
            DataGridViewColumn column = template is DataGridViewCheckBoxCell ? new DataGridViewCheckBoxColumn() : new DataGridViewColumn();
            column.Name = name;
            column.Width = width;
            column.ReadOnly = readOnly;
            column.SortMode = DataGridViewColumnSortMode.Automatic;
            column.CellTemplate = template;
            return column;
        }

        private static DataGridViewComboBoxCell NewComboCell()
        {
            return new DataGridViewComboBoxCell() { FlatStyle = FlatStyle.Flat };
        }

        /// <summary>
        /// Adds the cells of signal i; the offsets are "-" where the signal takes none.
        /// </summary>
        internal void PopulateRow(ref DataGridViewRow row, int i)
        {
            PrtObject prtObject = _prtObjects[i];
            // The index is shown 1-based, so configID 0 shows "1"; CheckThisRow reads it back and
            // subtracts 1.
            row.Cells.Add(new DataGridViewTextBoxCell() { Value = (prtObject.configID + 1).ToString(), ReadOnly = true });
            DataGridViewComboBoxCell typeCell = JalvirixPrt.AddPRTTypesToCombo(NewComboCell());
            typeCell.Value = JalvirixAb.ConvertDataTypeToString(prtObject.dataType);
            row.Cells.Add(typeCell);
            DataGridViewComboBoxCell directionCell = JalvirixPrt.AddPRTDirectionToCombo(NewComboCell());
            directionCell.Value = JalvirixPrt.ConvertDirectionToString(prtObject.direction);
            row.Cells.Add(directionCell);
            row.Cells.Add(new DataGridViewCheckBoxCell() { Value = prtObject.isCyclic });
            foreach (int offset in new[] { prtObject.inputByteOffset, prtObject.inputBitOffset, prtObject.outputByteOffset, prtObject.outputBitOffset })
            {
                row.Cells.Add(new DataGridViewTextBoxCell() { Value = JalvirixPrt.GetStringFromValue(offset), ReadOnly = true });
            }
            row.Cells.Add(new DataGridViewTextBoxCell() { Value = GetLimitString(prtObject.useDefValue, prtObject.defValue) });
            row.Cells.Add(new DataGridViewTextBoxCell() { Value = GetLimitString(prtObject.useMinValue, prtObject.minValue) });
            row.Cells.Add(new DataGridViewTextBoxCell() { Value = GetLimitString(prtObject.useMaxValue, prtObject.maxValue) });
            // Fixed signals get all their cells made read-only.
            if (prtObject.isFixed)
            {
                // Only the last columnsCount cells are locked, which are the eleven just added;
                // cells the row held before this call are left alone.
                for (int c = row.Cells.Count - columnsCount; c < row.Cells.Count; c++)
                {
                    row.Cells[c].ReadOnly = true;
                }
            }
        }

        private static string GetLimitString(bool used, float value)
        {
            // An unused limit shows "-", which ParseLimit and CheckAllowedValue accept back.
            return used ? value.ToString(CultureInfo.InvariantCulture) : "-";
        }

        public override void SaveThisRow(DataGridViewRow tempDataRow, int rowIndex)
        {
            // The new object is built from the stored signal, so fields without a cell (name, IDs,
            // offsets, flags) carry over; it then replaces the stored one in the list.
            PrtObject newObject = new PrtObject(_prtObjects[rowIndex]);
            newObject.dataType = (AbDataType)JalvirixPrt.GetIndexFromString(Convert.ToString(tempDataRow.Cells[_COL_DATATYPE].Value));
            // Direction text that is not recognised keeps the previous direction.
            newObject.direction = JalvirixPrt.GetIndexFromDirectionString(Convert.ToString(tempDataRow.Cells[_COL_DIRECTION].Value)) ?? newObject.direction;
            newObject.isCyclic = Convert.ToBoolean(tempDataRow.Cells[_COL_CYCLIC].Value);
            // A "-" or non-numeric cell clears the use flag and keeps the previous value.
            newObject.useDefValue = ParseLimit(tempDataRow.Cells[_COL_DEFAULT].Value, ref newObject.defValue);
            newObject.useMinValue = ParseLimit(tempDataRow.Cells[_COL_MIN].Value, ref newObject.minValue);
            newObject.useMaxValue = ParseLimit(tempDataRow.Cells[_COL_MAX].Value, ref newObject.maxValue);
            _prtObjects[rowIndex] = newObject;
        }

        /// <summary>
        /// False, keeping value, for "-".
        /// </summary>
        private static bool ParseLimit(object cellValue, ref float value)
        {
            string text = Convert.ToString(cellValue);
            // "-" returns false and leaves value unchanged, while "2.5" sets value to 2.5 and
            // returns true.
            if (text == "-" || !text.CheckFloat(out float result, float.MinValue, float.MaxValue))
            {
                return false;
            }
            value = result;
            return true;
        }

        /// <summary>
        /// Checks the cell that changed and the default, minimum and maximum against the data
        /// type; a wrong value is put back to the one the signal holds and isCorrect is cleared.
        /// </summary>
        public override DataGridViewRow CheckThisRow(DataGridViewRow oldDataRow, int indexChanged, ref bool isCorrect)
        {
            // Column 0 (the index) and columns past the eleven are not checked here.
            if (indexChanged < _COL_DATATYPE || indexChanged >= columnsCount)
            {
                return oldDataRow;
            }
            // The row's data type text is passed on so the limits are checked against it.
            List<object> dataType = new List<object>() { oldDataRow.Cells[_COL_DATATYPE].Value };
            // A data type change rechecks all three limits, because the allowed range depends on
            // the type; switching to a bit type makes a maximum of 100 invalid.
            int[] checkedColumns = indexChanged == _COL_DATATYPE ? new[] { _COL_DATATYPE, _COL_DEFAULT, _COL_MIN, _COL_MAX } : new[] { indexChanged };
            foreach (int column in checkedColumns)
            {
                if (!CheckAllowedValue(column, oldDataRow.Cells[column].Value, out string errorMessage, out RowValidation result, dataType))
                {
                    isCorrect = false;
                    // The index cell is 1-based. An index outside the list skips the restore, but
                    // isCorrect stays false.
                    int index = Convert.ToInt32(oldDataRow.Cells[_COL_INDEX].Value) - 1;
                    if (index >= 0 && index < _prtObjects.Count)
                    {
                        DataGridViewRow restored = new DataGridViewRow();
                        PopulateRow(ref restored, index);
                        // Only the changed cell is put back, from a row rebuilt out of the stored
                        // signal; when a data type change made a limit invalid, it is the data
                        // type that reverts.
                        oldDataRow.Cells[indexChanged].Value = restored.Cells[indexChanged].Value;
                    }
                    return oldDataRow;
                }
            }
            return oldDataRow;
        }

        /// <summary>
        /// A default, minimum or maximum is "-" or a number that the data type can hold; args may
        /// give the data type text of the row (otherwise the float type is assumed).
        /// </summary>
        public override bool CheckAllowedValue(int colIndex, object value, out string errorMessage, out RowValidation error, List<object> args = null)
        {
            errorMessage = "";
            error = RowValidation.OK;
            string text = Convert.ToString(value);
            switch (colIndex)
            {
                case _COL_DATATYPE:
                    // The text is mapped to its index, which must be a defined AbDataType value.
                    if (!Enum.IsDefined(typeof(AbDataType), (int)JalvirixPrt.GetIndexFromString(text)))
                    {
                        errorMessage = "Unknown data type";
                    }
                    break;
                case _COL_DIRECTION:
                    if (JalvirixPrt.GetIndexFromDirectionString(text) == null)
                    {
                        errorMessage = "Direction must be Input or Output";
                    }
                    break;
                case _COL_DEFAULT:
                case _COL_MIN:
                case _COL_MAX:
                    // Without args, the float type's range applies.
                    AbDataType dataType = AbDataType.ABP_FLOAT;
                    if (args != null && args.Count > 0)
                    {
                        dataType = (AbDataType)JalvirixPrt.GetIndexFromString(Convert.ToString(args[0]));
                    }
                    // Ranges: float accepts any value, bit 0..1, UINT16 0..65535, and other types
                    // 0 up to float.MaxValue. Every type but float needs a whole number, so for
                    // UINT16 3.5 fails as a fraction and 70000 fails by range.
                    float min = dataType == AbDataType.ABP_FLOAT ? float.MinValue : 0;
                    float max = dataType == AbDataType.ABP_BIT1 ? 1 : dataType == AbDataType.ABP_UINT16 ? ushort.MaxValue : float.MaxValue;
                    if (!text.CheckFloatAndDash(out float result, min, max) || (dataType != AbDataType.ABP_FLOAT && result != Math.Floor(result)))
                    {
                        errorMessage = "Value must be '-' or a number the data type holds";
                    }
                    break;
            }
            // Columns without a case pass with RowValidation.OK.
            if (errorMessage != "")
            {
                error = RowValidation.ERROR;
                return false;
            }
            return true;
        }

        internal bool CheckColumnMultiselect(int columnIndex)
        {
            // Every column but the index can be set on several rows at once.
            return columnIndex != _COL_INDEX;
        }

        internal bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            return true;
        }

        internal void GetVisibleColumns(List<int> visibleCols, int offset)
        {
            for (int c = _COL_INDEX; c < columnsCount; c++)
            {
                // Offset 3 gives columns 3 to 13.
                visibleCols.Add(c + offset);
            }
        }

        public override bool SortByNumber(int index)
        {
            // The index and the four offsets sort as numbers; the rest sort as text.
            return index == _COL_INDEX || (index >= _COL_I_BYTEOFFSET && index <= _COL_O_BITOFFSET);
        }

        #endregion

        #region Excel

        /// <summary>
        /// Builds a signal from the external cells of an imported row.
        /// </summary>
        internal PrtObject ExtractObjectInfoFromRow(DataGridViewRow row, int offsetColumn, int offsetCfgId, bool isEnabled)
        {
            // offsetColumn shifts every read to this protocol's cells in the imported row.
            // offsetCfgId becomes both configID and externalID, the name is empty, offsets stay -1
            // until laid out, and unreadable direction text becomes INPUT.
            PrtObject newObject = NewPrtObject(offsetCfgId, "", isEnabled,
                (AbDataType)JalvirixPrt.GetIndexFromString(Convert.ToString(row.Cells[offsetColumn + _COL_DATATYPE].Value)),
                JalvirixPrt.GetIndexFromDirectionString(Convert.ToString(row.Cells[offsetColumn + _COL_DIRECTION].Value)) ?? PrtDirection.INPUT,
                Convert.ToBoolean(row.Cells[offsetColumn + _COL_CYCLIC].Value));
            newObject.useDefValue = ParseLimit(row.Cells[offsetColumn + _COL_DEFAULT].Value, ref newObject.defValue);
            newObject.useMinValue = ParseLimit(row.Cells[offsetColumn + _COL_MIN].Value, ref newObject.minValue);
            newObject.useMaxValue = ParseLimit(row.Cells[offsetColumn + _COL_MAX].Value, ref newObject.maxValue);
            return newObject;
        }

        /// <summary>
        /// Checks every external cell of an imported row.
        /// </summary>
        internal RowValidation CheckThisExcelRow(DataGridViewRow tempRow, out string errorMessage)
        {
            errorMessage = "";
            // Cyclic is checked first, with Boolean.TryParse; the remaining columns go through
            // CheckAllowedValue with the row's data type.
            if (!Boolean.TryParse(Convert.ToString(tempRow.Cells[_COL_CYCLIC].Value), out bool parsed))
            {
                errorMessage = "Cyclic must be True or False";
                return RowValidation.ERROR;
            }
            List<object> dataType = new List<object>() { tempRow.Cells[_COL_DATATYPE].Value };
            foreach (int c in new[] { _COL_DATATYPE, _COL_DIRECTION, _COL_DEFAULT, _COL_MIN, _COL_MAX })
            {
                // The first failing column decides the result, and errorMessage carries its text.
                if (!CheckAllowedValue(c, tempRow.Cells[c].Value, out errorMessage, out RowValidation result, dataType))
                {
                    return result;
                }
            }
            return RowValidation.OK;
        }

        #endregion

        #region Form

        internal void LoadFormOptions(frmExternalPrt form)
        {
            // Recomputed before showing, so the block sizes on the form match the current signals.
            UpdateOffsets();
            // The combo's item order must follow the PrtOffsetMode values, since the enum's int is
            // used as the index.
            form.cb_offsetMode.SelectedIndex = (int)offsetMode;
            form.ShowBlobSizes(inputBlobSize, outputBlobSize);
        }

        #endregion
    }
}
