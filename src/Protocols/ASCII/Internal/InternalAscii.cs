/*
 * Keeps the ASCII server settings and the list of signals, loads them from project XML or from the
 * tab-separated signal file of the former tool, and writes them back to XML and to a binary XBL
 * node for the gateway. Grid editing goes through PopulateRow, CheckThisRow and SaveThisRow, all
 * indexing _asciiObjects by the row's 1-based number minus 1, and AutoASCIIString renumbers
 * selected string cells and reports each change through UpdateObjectInDataGridView. The XBL node
 * and the signals viewer lines work on _enabledAsciiObjects instead, addressing a signal by its
 * position in that list, so that list must be filled before either runs.
 */
using QuameTix.JalvirixUtils;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.MB;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols.ASCII.Internal
{
    /// <summary>
    /// ASCII server side of a project: the serial and TCP settings the ASCII client connects with,
    /// the read and write commands, and the signals, each reached by its ASCII string (the client
    /// sends "&lt;read command&gt;&lt;string&gt;" to read a value and "&lt;write command&gt;&lt;string&gt;,&lt;value&gt;" to
    /// write it).
    /// </summary>
    public class InternalAscii : InternalProtocol
    {
        #region Constants

        /// <summary>
        /// Positions within this protocol's cells; they must follow the order of GetInternalCols
        /// and of the cells PopulateRow adds.
        /// </summary>
        public const int _COL_CONFIGID = 0;
        public const int _COL_ENABLED = 1;
        public const int _COL_DESCRIPTION = 2;
        public const int _COL_ASCIISTRING = 3;
        public const int _COL_DIGITAL = 4;
        public const int _COL_READWRITE = 5;
        public const int _COL_SPONS = 6;

        /// <summary>
        /// Enforced by CheckAllowedValue; a description may be empty, an ASCII string may not.
        /// </summary>
        public const int MAX_LENGTH_DESCRIPTION = 255;
        public const int MAX_LENGTH_ASCIISTRING = 16;

        #endregion

        #region Fields

        private readonly bool _editableModes;
        private readonly string _myTabName = "ASCII Server";
        /// <summary>
        /// Used as the tag of the signals viewer lines, e.g. "0AS:".
        /// </summary>
        private readonly string _myPrefix = "AS";

        private DataGridViewColumn ch_number;
        private DataGridViewColumn ch_active;
        private DataGridViewColumn ch_description;
        private DataGridViewColumn ch_asciiString;
        private DataGridViewColumn ch_digital;
        private DataGridViewColumn ch_readWrite;
        private DataGridViewColumn ch_spons;

        /// <summary>
        /// Must equal the number of columns GetInternalCols returns; PopulateRow finds this
        /// protocol's cells by counting back from the row's end with it.
        /// </summary>
        public int columnsCount = 7;

        /// <summary>
        /// All signals, each at the index of its configID.
        /// </summary>
        public List<AsciiObject> _asciiObjects;
        /// <summary>
        /// The signals sent to the gateway; viewer lines index into this list, not into
        /// _asciiObjects.
        /// </summary>
        public List<AsciiObject> _enabledAsciiObjects;
        public List<AsciiObject> _asciiObjectsForRestore;
        /// <summary>
        /// Set to the list count after XML parsing and raised by one per line of an old-format
        /// file.
        /// </summary>
        public int objectsCount;
        public int maxObjects;

        /// <summary>
        /// 0 serial, 1 TCP, 2 both.
        /// </summary>
        public int media;
        /// <summary>
        /// 0 RS-485, 1 RS-232.
        /// </summary>
        public int connectionType;
        public int baudRate;
        public int dataBits;
        /// <summary>
        /// 0 none, 1 odd, 2 even.
        /// </summary>
        public int parity;
        public int stopBits;
        public int tcpPort;
        /// <summary>
        /// Minutes without a message after which the TCP connection is closed; 0 disables it.
        /// </summary>
        public int keepAlive;
        public string readCommand;
        public string writeCommand;
        /// <summary>
        /// The client uses readCommand and writeCommand instead of the default "?" and "=".
        /// </summary>
        public bool customStrings;
        /// <summary>
        /// The gateway answers every write with an acknowledgement.
        /// </summary>
        public bool answerRequired;
        /// <summary>
        /// Spontaneous values are sent only when they change (otherwise on every update).
        /// </summary>
        public bool detectCOV;
        /// <summary>
        /// The ASCII strings are numbered automatically, so the user does not edit them.
        /// </summary>
        public bool autoASCIIString;

        #endregion

        #region Properties

        /// <summary>
        /// Instance accessors for the column constants.
        /// </summary>
        public int COL_CONFIGID { get { return _COL_CONFIGID; } }
        public int COL_ENABLED { get { return _COL_ENABLED; } }
        public int COL_DESCRIPTION { get { return _COL_DESCRIPTION; } }
        public int COL_ASCIISTRING { get { return _COL_ASCIISTRING; } }
        public int COL_DIGITAL { get { return _COL_DIGITAL; } }
        public int COL_READWRITE { get { return _COL_READWRITE; } }
        public int COL_SPONS { get { return _COL_SPONS; } }

        #endregion

        #region Events

        /// <summary>
        /// Raised by AutoASCIIString once per renumbered cell, with a CellModificationModel as
        /// sender.
        /// </summary>
        public event EventHandler UpdateObjectInDataGridView;

        /// <summary>
        /// Raised, with an AsciiAutoEnumStruct as sender, by the button of an ASCII string cell:
        /// the user asks to number the ASCII strings of the selected cells.
        /// </summary>
        public event EventHandler AutoEnumASCIIString;

        #endregion

        #region Constructor

        /// <summary>
        /// editableModes: the user chooses the A/D and R/W of each signal, instead of the project
        /// deriving them from the external object.
        /// </summary>
        public InternalAscii(bool editableModes = false, bool initializeForm = true)
        {
            _editableModes = editableModes;
            _asciiObjects = new List<AsciiObject>();
            _enabledAsciiObjects = new List<AsciiObject>();
            _asciiObjectsForRestore = new List<AsciiObject>();
            maxObjects = -1;

            // Defaults: serial only over RS-485 at 9600 baud, 8 data bits, no parity, 1 stop bit,
            // TCP port 5000, 10 minutes keep alive, and the "?" and "=" commands.
            media = 0;
            connectionType = 0;
            baudRate = 9600;
            dataBits = 8;
            parity = 0;
            stopBits = 1;
            tcpPort = 5000;
            keepAlive = 10;
            readCommand = "?";
            writeCommand = "=";

            // The columns are built here, so GetInternalCols works as soon as the object exists.
            InitializeDataColumns();
        }

        #endregion

        #region Objects

        public void CreateASCIIObject(int configID, int externalID, string description, bool isEnabled, string asciiString, AsciiReadWrite rwMode, bool sponsEnabled,
                                      AsciiAdMode adMode, bool isVirtual = false, bool isFixed = false)
        {
            // externalID is narrowed to short, so it must fit in 16 bits; filters, operations and
            // conversion are not set here.
            _asciiObjects.Add(new AsciiObject()
            {
                configID = configID,
                externalID = (short)externalID,
                description = description,
                isEnabled = isEnabled,
                asciiString = asciiString,
                rwMode = rwMode,
                sponsEnabled = sponsEnabled,
                adMode = adMode,
                isVirtual = isVirtual,
                isFixed = isFixed
            });
        }

        /// <summary>
        /// Shifts configID and externalID of every object after offset by increment, to make room
        /// for signals inserted at offset + 1.
        /// </summary>
        internal void IncrementIdxConfig(int offset, int increment = 1)
        {
            // Example: offset 2 and increment 3 add 3 to the IDs of objects 3 onward; the list
            // order is unchanged, only the IDs move.
            for (int i = offset + 1; i < _asciiObjects.Count; i++)
            {
                _asciiObjects[i].configID += increment;
                _asciiObjects[i].externalID = (short)(_asciiObjects[i].externalID + increment);
            }
        }

        /// <summary>
        /// Swaps the object at index with its neighbour, keeping each object's IDs equal to its
        /// position.
        /// </summary>
        internal void MoveRowByOne(int index, SignalsMove move)
        {
            // other is the neighbour below or above, and step is +1 or -1. Example: index 4 moved
            // down swaps with 5; object 4's IDs become 5, object 5's become 4, then the two change
            // places. other must be a valid index, or the list access throws.
            int other = move == SignalsMove.MOVE_DOWN ? index + 1 : index - 1;
            int step = other - index;
            _asciiObjects[index].configID += step;
            _asciiObjects[index].externalID = (short)(_asciiObjects[index].externalID + step);
            _asciiObjects[other].configID -= step;
            _asciiObjects[other].externalID = (short)(_asciiObjects[other].externalID - step);
            _asciiObjects.SwapListItems(index, other);
        }

        internal bool CheckMinimumObjectEnabled()
        {
            // False on an empty list.
            return _asciiObjects.Exists(x => x.isEnabled);
        }

        /// <summary>
        /// "0" when the signal can be sent to the gateway; otherwise the message, with firstError
        /// set to its configID.
        /// </summary>
        internal string CheckProjectObjects(AsciiObject asciiObject, ref int firstError)
        {
            // The string is checked before the description, so when both are wrong the string's
            // message is returned.
            if (!CheckAllowedValue(_COL_ASCIISTRING, asciiObject.asciiString, out string errorMessage, out RowValidation result) ||
                !CheckAllowedValue(_COL_DESCRIPTION, asciiObject.description, out errorMessage, out result))
            {
                firstError = asciiObject.configID;
                return errorMessage;
            }
            return "0";
        }

        public override bool GetWriteEnabled(int index)
        {
            // W and R/W both allow writing.
            return _asciiObjects[index].rwMode != AsciiReadWrite.READ;
        }

        #endregion

        #region XML

        internal void ParseProtocolXML(XmlNode node)
        {
            // Every setting element must be present: for a missing one SelectSingleNode returns
            // null and reading its text throws.
            media = Convert.ToInt32(node.SelectSingleNode("Media").InnerText);
            connectionType = Convert.ToInt32(node.SelectSingleNode("ConnectionType").InnerText);
            baudRate = Convert.ToInt32(node.SelectSingleNode("BaudRate").InnerText);
            dataBits = Convert.ToInt32(node.SelectSingleNode("DataBits").InnerText);
            parity = Convert.ToInt32(node.SelectSingleNode("Parity").InnerText);
            stopBits = Convert.ToInt32(node.SelectSingleNode("StopBits").InnerText);
            tcpPort = Convert.ToInt32(node.SelectSingleNode("TcpPort").InnerText);
            keepAlive = Convert.ToInt32(node.SelectSingleNode("KeepAlive").InnerText);
            readCommand = node.SelectSingleNode("ReadCommand").InnerText;
            writeCommand = node.SelectSingleNode("WriteCommand").InnerText;
            customStrings = Convert.ToBoolean(node.SelectSingleNode("CustomStrings").InnerText);
            answerRequired = Convert.ToBoolean(node.SelectSingleNode("AnswerRequired").InnerText);
            detectCOV = Convert.ToBoolean(node.SelectSingleNode("UpdateCOV").InnerText);
            // AutoASCIIString may be absent and then counts as false.
            autoASCIIString = Convert.ToBoolean(JalvirixXML.GetInnerTextWithDefault(node, "AutoASCIIString", "False"));

            // The signals are replaced, not merged; without a Signals element the list ends empty.
            _asciiObjects = new List<AsciiObject>();
            XmlNode signals = node.SelectSingleNode("Signals");
            if (signals != null)
            {
                foreach (XmlNode signal in signals.SelectNodes("Signal"))
                {
                    _asciiObjects.Add(ParseAsciiObject(signal));
                }
            }
            objectsCount = _asciiObjects.Count;
        }

        /// <summary>
        /// Reads a "Signal" element written by AsciiObject.ToXML.
        /// </summary>
        private static AsciiObject ParseAsciiObject(XmlNode node)
        {
            // The Virtual element carries two attributes, Status for isVirtual and Fixed for
            // isFixed, and both must exist; ReadWrite and AD hold the enum values as integers.
            XmlNode flags = node.SelectSingleNode("Virtual");
            return new AsciiObject()
            {
                configID = Convert.ToInt32(node.SelectSingleNode("idxConfig").InnerText),
                externalID = Convert.ToInt16(node.SelectSingleNode("idxExternal").InnerText),
                description = node.SelectSingleNode("Description").InnerText,
                isEnabled = Convert.ToBoolean(node.SelectSingleNode("Active").InnerText),
                asciiString = node.SelectSingleNode("AsciiString").InnerText,
                rwMode = (AsciiReadWrite)Convert.ToInt32(node.SelectSingleNode("ReadWrite").InnerText),
                adMode = (AsciiAdMode)Convert.ToInt32(node.SelectSingleNode("AD").InnerText),
                sponsEnabled = Convert.ToBoolean(node.SelectSingleNode("Spontaneous").InnerText),
                filterIDs = JalvirixConversion.ParseConversionIDs(node.SelectSingleNode("IdxFilters").InnerText),
                operationIDs = JalvirixConversion.ParseConversionIDs(node.SelectSingleNode("IdxOperations").InnerText),
                isVirtual = Convert.ToBoolean(flags.Attributes["Status"].Value),
                isFixed = Convert.ToBoolean(flags.Attributes["Fixed"].Value)
            };
        }

        internal XmlElement GetXMLProtocol(XmlElement node, XmlDocument xDoc)
        {
            // Element names match what ParseProtocolXML reads back; detectCOV goes to UpdateCOV,
            // and the booleans are written as True or False, which Convert.ToBoolean accepts.
            MbsObject.AddElement(xDoc, node, "Media", media.ToString());
            MbsObject.AddElement(xDoc, node, "ConnectionType", connectionType.ToString());
            MbsObject.AddElement(xDoc, node, "BaudRate", baudRate.ToString());
            MbsObject.AddElement(xDoc, node, "DataBits", dataBits.ToString());
            MbsObject.AddElement(xDoc, node, "Parity", parity.ToString());
            MbsObject.AddElement(xDoc, node, "StopBits", stopBits.ToString());
            MbsObject.AddElement(xDoc, node, "TcpPort", tcpPort.ToString());
            MbsObject.AddElement(xDoc, node, "KeepAlive", keepAlive.ToString());
            MbsObject.AddElement(xDoc, node, "ReadCommand", readCommand);
            MbsObject.AddElement(xDoc, node, "WriteCommand", writeCommand);
            MbsObject.AddElement(xDoc, node, "CustomStrings", customStrings.ToString());
            MbsObject.AddElement(xDoc, node, "AnswerRequired", answerRequired.ToString());
            MbsObject.AddElement(xDoc, node, "UpdateCOV", detectCOV.ToString());
            MbsObject.AddElement(xDoc, node, "AutoASCIIString", autoASCIIString.ToString());

            // Signals are written in list order, disabled ones included.
            XmlElement signals = xDoc.CreateElement("Signals");
            foreach (AsciiObject asciiObject in _asciiObjects)
            {
                signals.AppendChild(asciiObject.ToXML(xDoc));
            }
            node.AppendChild(signals);
            return node;
        }

        /// <summary>
        /// Reads the signals of a project of the former configuration tool: a tab-separated list
        /// whose first four lines are headers, with the BACnet type in column 2 (a type starting
        /// with "999" is the communication error signal of the device in column 1), the
        /// description in column 3 and the ASCII string in column 4.
        /// </summary>
        internal void ParseASCIIObjectsFromV4(string signalsFile, string externalName)
        {
            string[] lines = File.ReadAllLines(signalsFile, Encoding.Default);
            for (int i = 4; i < lines.Length; i++)
            {
                string[] values = lines[i].Split('\t');
                // Each signal's configID and externalID are its position in the list.
                int index = _asciiObjects.Count;
                if (values[2].StartsWith("999"))
                {
                    // Error signals are enabled, read-only, digital, not spontaneous, virtual and
                    // fixed.
                    CreateASCIIObject(index, index, values[3], true, values[4], AsciiReadWrite.READ, false, AsciiAdMode.DIGITAL, true, true);
                }
                else
                {
                    BacnetType type = JalvirixBACnet.ParseBacTypeFromV4(values[2]);
                    // A binary BACnet type makes the signal digital, any other analog; the access
                    // is derived from the type as well.
                    AsciiAdMode adMode = JalvirixBACnet.TypeIsBinary(type) ? AsciiAdMode.DIGITAL : AsciiAdMode.ANALOG;
                    CreateASCIIObject(index, index, values[3], true, values[4], JalvirixAscii.GetRWModeFromBACnetClient(type), false, adMode);
                }
                objectsCount++;
            }
        }

        #endregion

        #region XBL

        /// <summary>
        /// Builds the ASCII server block as node tag 4: 1 media, 2 serial settings, 3 TCP
        /// settings, 4 read and write commands, 5 answer required, custom commands and update
        /// mode, 6 the signals. _enabledAsciiObjects must be filled (by the project's
        /// PreXBLActions) before this runs.
        /// </summary>
        public override bool CreateInternalXBLNode(out XblNode internalNode, out string messageError)
        {
            messageError = "";
            try
            {
                internalNode = new XblNode(4, 0, null, true);
                // Media goes out as a single byte.
                internalNode.Items.Add(new XblNode(1, 1, new byte[] { (byte)media }));

                XblNode serialNode = new XblNode(2, 0, null, true);
                // The baud rate goes out as 4 bytes after XBLParser.ReverseBytes; data bits,
                // parity, stop bits and connection type as one byte each, so their values must fit
                // in a byte.
                serialNode.Items.Add(new XblNode(1, 4, BitConverter.GetBytes(XBLParser.ReverseBytes((uint)baudRate))));
                serialNode.Items.Add(new XblNode(2, 1, new byte[] { (byte)dataBits }));
                serialNode.Items.Add(new XblNode(3, 1, new byte[] { (byte)parity }));
                serialNode.Items.Add(new XblNode(4, 1, new byte[] { (byte)stopBits }));
                serialNode.Items.Add(new XblNode(5, 1, new byte[] { (byte)connectionType }));
                // Each container's length and data are set by UpdateNodeLenghtAndData once all its
                // children are added and before it is added to its parent.
                XBLParser.UpdateNodeLenghtAndData(ref serialNode);
                internalNode.Items.Add(serialNode);

                XblNode tcpNode = new XblNode(3, 0, null, true);
                // Port and keep alive are narrowed to ushort, so values above 65535 wrap.
                tcpNode.Items.Add(new XblNode(1, 2, BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)tcpPort))));
                tcpNode.Items.Add(new XblNode(2, 2, BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)keepAlive))));
                XBLParser.UpdateNodeLenghtAndData(ref tcpNode);
                internalNode.Items.Add(tcpNode);

                XblNode commandsNode = new XblNode(4, 0, null, true);
                // Without custom strings the defaults are sent, whatever readCommand and
                // writeCommand hold; Encoding.ASCII turns characters outside ASCII into '?', and
                // each length is the byte count.
                byte[] read = Encoding.ASCII.GetBytes(customStrings ? readCommand : "?");
                byte[] write = Encoding.ASCII.GetBytes(customStrings ? writeCommand : "=");
                commandsNode.Items.Add(new XblNode(1, (uint)read.Length, read));
                commandsNode.Items.Add(new XblNode(2, (uint)write.Length, write));
                XBLParser.UpdateNodeLenghtAndData(ref commandsNode);
                internalNode.Items.Add(commandsNode);

                // Three flag bytes, 1 for true and 0 for false, in the order answer required,
                // custom commands, COV.
                internalNode.Items.Add(new XblNode(5, 3, new byte[] { Convert.ToByte(answerRequired), Convert.ToByte(customStrings), Convert.ToByte(detectCOV) }));
                internalNode.Items.Add(CreateObjectsXBLNode());
                XBLParser.UpdateNodeLenghtAndData(ref internalNode);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure leaves a null node, false and the resource message.
                JalvirixLog.WriteError(ex);
                internalNode = null;
                messageError = Properties.Resources.error_createInternalXBLNode;
                return false;
            }
        }

        /// <summary>
        /// One array item per enabled signal: 1 ASCII string, 2 access, A/D and spontaneous (1 byte
        /// each), 3 external id, 4 config id, 5 conversion id when there is one.
        /// </summary>
        private XblNode CreateObjectsXBLNode()
        {
            XblNode objectsNode = new XblNode(6, 0, null, true);
            // The item count comes from _enabledAsciiObjects, so an empty list gives an empty
            // array.
            XblArray objectsArray = new XblArray(1, 0, null, true, _enabledAsciiObjects.Count);
            for (int i = 0; i < _enabledAsciiObjects.Count; i++)
            {
                AsciiObject asciiObject = _enabledAsciiObjects[i];
                objectsArray.items[i] = new List<XblElement>();
                byte[] asciiString = Encoding.ASCII.GetBytes(asciiObject.asciiString);
                objectsArray.items[i].Add(new XblNode(1, (uint)asciiString.Length, asciiString));
                objectsArray.items[i].Add(new XblNode(2, 3, new byte[] { (byte)asciiObject.rwMode, (byte)asciiObject.adMode, Convert.ToByte(asciiObject.sponsEnabled) }));
                // The external id's byte length comes from GetExternalIdBytes, so tag 3 has no
                // fixed size.
                byte[] externalID = JalvirixBinaryOps.GetExternalIdBytes(asciiObject.externalID, false);
                objectsArray.items[i].Add(new XblNode(3, (uint)externalID.Length, externalID));
                // configID goes out as 2 bytes, so it must be below 65536.
                objectsArray.items[i].Add(new XblNode(4, 2, BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)asciiObject.configID))));
                // Both -1 and 255 mean no conversion, and tag 5 is then left out.
                if (asciiObject.conversionID != -1 && asciiObject.conversionID != 255)
                {
                    objectsArray.items[i].Add(new XblNode(5, 1, new byte[] { (byte)asciiObject.conversionID }));
                }
                // Each item's length is set as soon as the item is complete.
                XBLParser.UpdateArrayLenghtAndData(ref objectsArray, i);
            }
            objectsNode.Items.Add(objectsArray);
            XBLParser.UpdateNodeLenghtAndData(ref objectsNode);
            return objectsNode;
        }

        #endregion

        #region Signals viewer

        /// <summary>
        /// Lines read "0AS:&lt;index&gt;=&lt;value&gt;", the index being the signal's position among the
        /// enabled signals in 8 hex digits, e.g. "0AS:0000000A=21.5".
        /// </summary>
        internal void ParseInternalChangeOfValue(string line, ref double value, ref int id)
        {
            string[] parts = line.Split('=');
            // Trace: "0AS:0000000A=21.5" gives index 10, the eleventh enabled signal, whose
            // configID becomes id; an index past the list throws.
            int index = int.Parse(parts[0].Split(':')[1], NumberStyles.HexNumber);
            id = _enabledAsciiObjects[index].configID;
            // Anything after a ';' is dropped, and the value is read with the invariant culture,
            // so the decimal mark is '.'.
            value = double.Parse(parts[1].Split(';')[0], CultureInfo.InvariantCulture);
        }

        internal string CreateInternalAskValueLine(int objConfigID)
        {
            // Disabled signals are not in the list, so they give an empty line. Example: the
            // signal at enabled position 10 gives "0AS:0000000A?".
            int index = _enabledAsciiObjects.FindIndex(x => x.configID == objConfigID);
            if (index == -1)
            {
                return "";
            }
            return "0" + _myPrefix + ":" + index.ToString("X").PadLeft(8, '0') + "?";
        }

        internal string CreateInternalUpdateValueLine(string value, int objConfigID)
        {
            int index = _enabledAsciiObjects.FindIndex(x => x.configID == objConfigID);
            // Read-only signals also give an empty line; a writable one at position 10 with value
            // "1" gives "0AS:0000000A=1".
            if (index == -1 || _enabledAsciiObjects[index].rwMode == AsciiReadWrite.READ)
            {
                return "";
            }
            return "0" + _myPrefix + ":" + index.ToString("X").PadLeft(8, '0') + "=" + value;
        }

        #endregion

        #region Grid

        public override Form GetMyForm()
        {
            return new frmInternalAscii();
        }

        public override string GetTabName()
        {
            return _myTabName;
        }

        public override string GetPrefix()
        {
            return _myPrefix;
        }

        public override List<DataGridViewColumn> GetInternalCols()
        {
            // This order must match the _COL_ constants.
            return new List<DataGridViewColumn>()
            {
                ch_number, ch_active, ch_description, ch_asciiString, ch_digital, ch_readWrite, ch_spons
            };
        }

        public void InitializeDataColumns()
        {
            // Only the number column is read-only for the whole column; A/D and R/W are locked row
            // by row in PopulateRow.
            ch_number = NewColumn("#", 35, new DataGridViewTextBoxCell(), true);
            ch_active = NewColumn("Active", 50, new DataGridViewCheckBoxCell(), false);
            ch_description = NewColumn("Description", 250, new DataGridViewTextBoxCell(), false);
            ch_asciiString = NewColumn("ASCII String", 110, new DataGridViewTextButtonCell(), false);
            ch_digital = NewColumn("A/D", 70, NewComboCell(JalvirixAscii.AdStrings), false);
            ch_readWrite = NewColumn("R/W", 50, NewComboCell(JalvirixAscii.ReadWriteStrings), false);
            ch_spons = NewColumn("Spontaneous", 80, new DataGridViewCheckBoxCell(), false);
        }

        private static DataGridViewColumn NewColumn(string name, int width, DataGridViewCell template, bool readOnly)
        {
            // Check box templates get a DataGridViewCheckBoxColumn; any other template gets a
            // plain column with it as CellTemplate.
            DataGridViewColumn column = template is DataGridViewCheckBoxCell ? new DataGridViewCheckBoxColumn() : new DataGridViewColumn();
            column.Name = name;
            column.Width = width;
            column.ReadOnly = readOnly;
            column.SortMode = DataGridViewColumnSortMode.Automatic;
            column.CellTemplate = template;
            return column;
        }

        private static DataGridViewComboBoxCell NewComboCell(string[] items)
        {
            DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell();
            cell.FlatStyle = FlatStyle.Flat;
            cell.Items.AddRange(items);
            return cell;
        }

        /// <summary>
        /// Adds the cells of signal i. The button of the ASCII string cell asks for the numbering
        /// of the selected strings (AutoEnumASCIIString).
        /// </summary>
        internal void PopulateRow(ref DataGridViewRow row, int i)
        {
            // The row may already hold other cells in front, so the cells locked below are found
            // by counting back columnsCount from its end.
            AsciiObject asciiObject = _asciiObjects[i];
            // The number shown is configID + 1; every reader subtracts 1.
            row.Cells.Add(new DataGridViewTextBoxCell() { Value = (asciiObject.configID + 1).ToString() });
            row.Cells.Add(new DataGridViewCheckBoxCell() { Value = asciiObject.isEnabled });
            row.Cells.Add(new DataGridViewTextBoxCell() { Value = asciiObject.description });
            DataGridViewTextButtonCell stringCell = new DataGridViewTextButtonCell() { Value = asciiObject.asciiString };
            stringCell.ButtonClickHandler = delegate (object o, TextButton.TextButtonEventArgs e)
            {
                // The request always asks to number from 0 in steps of 1.
                AutoEnumASCIIString?.Invoke(new AsciiAutoEnumStruct() { StartIndex = 0, Increment = 1 }, e);
                // The numbering writes the cells; the text left here is the edited cell's, so ending
                // its edit keeps the string it was given.
                e.Text = Convert.ToString(((DataGridView)((Control)o).Parent.Parent).CurrentCell.Value);
                e.Handled = true;
            };
            row.Cells.Add(stringCell);
            DataGridViewComboBoxCell adCell = NewComboCell(JalvirixAscii.AdStrings);
            adCell.Value = JalvirixAscii.ConvertADToString(asciiObject.adMode);
            row.Cells.Add(adCell);
            DataGridViewComboBoxCell rwCell = NewComboCell(JalvirixAscii.ReadWriteStrings);
            rwCell.Value = JalvirixAscii.GetRWStringFromIndex(asciiObject.rwMode);
            row.Cells.Add(rwCell);
            row.Cells.Add(new DataGridViewCheckBoxCell() { Value = asciiObject.sponsEnabled });
            // The number is always read-only; A/D and R/W are read-only unless editableModes.
            row.Cells[row.Cells.Count - columnsCount + _COL_CONFIGID].ReadOnly = true;
            row.Cells[row.Cells.Count - columnsCount + _COL_DIGITAL].ReadOnly = !_editableModes;
            row.Cells[row.Cells.Count - columnsCount + _COL_READWRITE].ReadOnly = !_editableModes;
        }

        public override void SaveThisRow(DataGridViewRow tempDataRow, int rowIndex)
        {
            // A copy is changed and stored, so another list holding the old object, such as
            // _enabledAsciiObjects, keeps the old values. tempDataRow holds only this protocol's
            // cells, indexed from 0.
            AsciiObject newObject = new AsciiObject(_asciiObjects[rowIndex]);
            newObject.isEnabled = Convert.ToBoolean(tempDataRow.Cells[_COL_ENABLED].Value);
            newObject.description = Convert.ToString(tempDataRow.Cells[_COL_DESCRIPTION].Value);
            newObject.asciiString = Convert.ToString(tempDataRow.Cells[_COL_ASCIISTRING].Value);
            newObject.adMode = JalvirixAscii.ConvertStringToAD(Convert.ToString(tempDataRow.Cells[_COL_DIGITAL].Value));
            newObject.rwMode = JalvirixAscii.GetRWIndexFromString(Convert.ToString(tempDataRow.Cells[_COL_READWRITE].Value));
            newObject.sponsEnabled = Convert.ToBoolean(tempDataRow.Cells[_COL_SPONS].Value);
            _asciiObjects[rowIndex] = newObject;
        }

        /// <summary>
        /// Checks the cell that changed; a wrong value is put back to the one the signal holds and
        /// isCorrect is cleared.
        /// </summary>
        public override DataGridViewRow CheckThisRow(DataGridViewRow oldDataRow, int indexChanged, ref bool isCorrect)
        {
            // Only description and ASCII string are checked here; other columns come back
            // untouched.
            if (indexChanged != _COL_DESCRIPTION && indexChanged != _COL_ASCIISTRING)
            {
                return oldDataRow;
            }
            if (!CheckAllowedValue(indexChanged, oldDataRow.Cells[indexChanged].Value, out string errorMessage, out RowValidation result))
            {
                isCorrect = false;
                // The row number is 1-based; when it maps to no signal the wrong value stays in
                // the cell, though isCorrect is still cleared.
                int index = Convert.ToInt32(oldDataRow.Cells[_COL_CONFIGID].Value) - 1;
                if (index >= 0 && index < _asciiObjects.Count)
                {
                    oldDataRow.Cells[indexChanged].Value = indexChanged == _COL_DESCRIPTION ? _asciiObjects[index].description : _asciiObjects[index].asciiString;
                }
            }
            return oldDataRow;
        }

        /// <summary>
        /// An ASCII string is 1 to MAX_LENGTH_ASCIISTRING printable ASCII characters without
        /// spaces; the A/D and R/W cells take their own texts.
        /// </summary>
        public override bool CheckAllowedValue(int colIndex, object value, out string errorMessage, out RowValidation error, List<object> args = null)
        {
            errorMessage = "";
            error = RowValidation.OK;
            // Convert.ToString gives an empty string for null, so an empty cell fails the ASCII
            // string check but passes the description.
            string text = Convert.ToString(value);
            // Columns not listed (number, Active, Spontaneous) always pass.
            switch (colIndex)
            {
                case _COL_DESCRIPTION:
                    if (text.Length > MAX_LENGTH_DESCRIPTION)
                    {
                        errorMessage = "Description longer than " + MAX_LENGTH_DESCRIPTION.ToString() + " characters";
                    }
                    break;
                case _COL_ASCIISTRING:
                    // Allowed characters are '!' to '~'. Examples: "T_01" passes, "T 01" fails on
                    // the space, and a 17-character string fails on length.
                    if (text.Length == 0 || text.Length > MAX_LENGTH_ASCIISTRING || text.Any(x => x <= ' ' || x > '~'))
                    {
                        errorMessage = "ASCII String must have 1 to " + MAX_LENGTH_ASCIISTRING.ToString() + " ASCII characters without spaces";
                    }
                    break;
                case _COL_DIGITAL:
                    if (!JalvirixAscii.AdStrings.Contains(text))
                    {
                        errorMessage = "A/D must be Analog or Digital";
                    }
                    break;
                case _COL_READWRITE:
                    if (!JalvirixAscii.ReadWriteStrings.Contains(text))
                    {
                        errorMessage = "R/W must be R, W or R/W";
                    }
                    break;
            }
            if (errorMessage != "")
            {
                error = RowValidation.ERROR;
                return false;
            }
            return true;
        }

        internal bool CheckColumnMultiselect(int columnIndex)
        {
            // Every column but the number and the ASCII string may be set on several cells at
            // once.
            return columnIndex != _COL_CONFIGID && columnIndex != _COL_ASCIISTRING;
        }

        internal bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            return true;
        }

        internal void GetVisibleColumns(List<int> visibleCols, int offset)
        {
            // Active is left out; e.g. offset 0 gives 0, 2, 3, 4, 5, 6, and offset 7 gives 7, 9,
            // 10, 11, 12, 13.
            for (int c = _COL_CONFIGID; c < columnsCount; c++)
            {
                if (c != _COL_ENABLED)
                {
                    visibleCols.Add(c + offset);
                }
            }
        }

        public override bool SortByNumber(int index)
        {
            // Only the number column sorts numerically.
            return index == _COL_CONFIGID;
        }

        /// <summary>
        /// Gives the selected ASCII string cells the strings of start, start + increment ... in
        /// selection order, each the letter of the cell's own string (or "D") followed by the
        /// number in at least four digits, and stores them in the signals. offset is the position
        /// of the internal columns in the grid. Fails, changing nothing, when a selected cell is
        /// not an ASCII string or a number would be negative.
        /// </summary>
        internal bool AutoASCIIString(int start, int increment, DataGridViewSelectedCellCollection cells, int offset = 0)
        {
            // Cells are sorted by row index, so numbers rise down the grid whatever order they
            // were selected in.
            List<DataGridViewCell> ordered = cells.Cast<DataGridViewCell>().OrderBy(x => x.RowIndex).ToList();
            // All checks run before any change. The last number, start + increment * (count - 1),
            // must not be negative, which allows a negative increment: start 10 and increment -5
            // on three cells give 10, 5, 0, while on four cells the last would be -5 and the call
            // fails.
            if (ordered.Any(x => x.ColumnIndex != _COL_ASCIISTRING + offset) || start < 0 || start + increment * (ordered.Count - 1) < 0)
            {
                return false;
            }
            int number = start;
            foreach (DataGridViewCell cell in ordered)
            {
                // The row number is 1-based, read from the number cell shifted by offset.
                int index = Convert.ToInt32(cell.OwningRow.Cells[offset + _COL_CONFIGID].Value) - 1;
                string oldString = _asciiObjects[index].asciiString;
                // A string that starts with a letter keeps that letter; otherwise "D" is used.
                // Example: "T12" numbered 5 becomes "T0005" and "12" becomes "D0005"; five-digit
                // numbers are not cut.
                string prefix = oldString.Length > 0 && char.IsLetter(oldString[0]) ? oldString.Substring(0, 1) : "D";
                AsciiObject newObject = new AsciiObject(_asciiObjects[index]);
                newObject.asciiString = prefix + number.ToString().PadLeft(4, '0');
                _asciiObjects[index] = newObject;
                // The grid is given the signal's configID as the row index and ObjIndex -1.
                UpdateObjectInDataGridView?.Invoke(new CellModificationModel()
                {
                    ColIndex = cell.ColumnIndex,
                    NewValue = newObject.asciiString,
                    ObjIndex = -1,
                    RowIndex = newObject.configID
                }, new EventArgs());
                number += increment;
            }
            return true;
        }

        #endregion

        #region Excel

        /// <summary>
        /// Builds a signal from the internal cells of an imported row.
        /// </summary>
        internal AsciiObject ExtractObjectInfoFromRow(DataGridViewRow row, int offsetColumn, int offsetCfgId, bool isVirtual = false)
        {
            // configID and externalID both take offsetCfgId; an imported virtual signal is marked
            // fixed as well.
            return new AsciiObject()
            {
                configID = offsetCfgId,
                externalID = (short)offsetCfgId,
                isEnabled = Convert.ToBoolean(row.Cells[offsetColumn + _COL_ENABLED].Value),
                description = Convert.ToString(row.Cells[offsetColumn + _COL_DESCRIPTION].Value),
                asciiString = Convert.ToString(row.Cells[offsetColumn + _COL_ASCIISTRING].Value),
                adMode = JalvirixAscii.ConvertStringToAD(Convert.ToString(row.Cells[offsetColumn + _COL_DIGITAL].Value)),
                rwMode = JalvirixAscii.GetRWIndexFromString(Convert.ToString(row.Cells[offsetColumn + _COL_READWRITE].Value)),
                sponsEnabled = Convert.ToBoolean(row.Cells[offsetColumn + _COL_SPONS].Value),
                isVirtual = isVirtual,
                isFixed = isVirtual
            };
        }

        /// <summary>
        /// Checks every internal cell of an imported row.
        /// </summary>
        internal RowValidation CheckThisExcelRow(DataGridViewRow tempRow, out string errorMessage)
        {
            errorMessage = "";
            // Boolean.TryParse takes "True" or "False" in any letter case; any other text fails
            // the row before the other cells are checked.
            foreach (int c in new[] { _COL_ENABLED, _COL_SPONS })
            {
                if (!Boolean.TryParse(Convert.ToString(tempRow.Cells[c].Value), out bool parsed))
                {
                    errorMessage = "Active and Spontaneous must be True or False";
                    return RowValidation.ERROR;
                }
            }
            // Description, ASCII string, A/D and R/W are checked in that order, and the first
            // failure is returned with its message; tempRow holds only this protocol's cells,
            // indexed from 0.
            for (int c = _COL_DESCRIPTION; c <= _COL_READWRITE; c++)
            {
                if (!CheckAllowedValue(c, tempRow.Cells[c].Value, out errorMessage, out RowValidation result))
                {
                    return result;
                }
            }
            return RowValidation.OK;
        }

        #endregion

        #region Form

        public override void LoadFormOptions(Form internalForm)
        {
            frmInternalAscii form = (frmInternalAscii)internalForm;
            // media and connectionType are used as list indexes, so they must be within the combo
            // boxes' ranges.
            form.cb_media.SelectedIndex = media;
            form.cb_conType.SelectedIndex = connectionType;
            form.cb_baudrate.Text = baudRate.ToString();
            // The data type entry is chosen from data bits, parity and stop bits together; the
            // three single boxes are set too.
            form.cb_dataType.SelectedIndex = JalvirixMb.GetDataTypeIndex(dataBits, parity, stopBits);
            form.cb_dataBits.Text = dataBits.ToString();
            form.cb_parity.SelectedIndex = parity;
            form.cb_stopBits.Text = stopBits.ToString();
            form.nb_tcpPort.Value = tcpPort;
            form.nb_keepAlive.Value = keepAlive;
            // The two radio buttons show detectCOV and its opposite.
            form.rb_updateCOV.Checked = detectCOV;
            form.rb_updateAlways.Checked = !detectCOV;
            form.cb_ansRequired.Checked = answerRequired;
            form.cb_useCustomStrings.Checked = customStrings;
            // The command boxes are filled even when custom strings are off, but their panel is
            // then disabled.
            form.p_customStrings.Enabled = customStrings;
            form.tb_readCmd.Text = readCommand;
            form.tb_writeCmd.Text = writeCommand;
        }

        #endregion
    }
}
