/*
 * Holds the LON side of a gateway project and carries it through the signals grid, the project
 * XML, the binary XBL block, the signal-viewer text lines and the settings form. _lonDevices and
 * _lonObjects are the shared state, and a signal refers to its device by its position in
 * _lonDevices, so any change to device order changes what each deviceIndex means. Grid rows are
 * built by PopulateRow, checked cell by cell through CheckAllowedValue and written back by
 * SaveThisRow. The XBL block and the viewer lines both use _enabledLonObjects, which must be
 * filled before CreateExternalXBLNode runs. A signal's position in that list is the index used by
 * the XBL array and by the viewer lines alike.
 */
using QuameTix.JalvirixUtils;
using QuameTix.Protocols.MB;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols.LON.External
{
    /// <summary>
    /// LON side of a project: the gateway's own address in the LON domain, how it addresses the
    /// devices and how often it polls them, the devices, and their network variables (LonObject),
    /// each device with a virtual communication error signal.
    /// </summary>
    public class ExternalLon : ExternalProtocol
    {
        #region Constants

        /// <summary>
        /// Positions of the external cells within a row; they must match the order of
        /// GetExternalCols and the order in which PopulateRow adds cells.
        /// </summary>
        public const int _COL_INDEX = 0;
        public const int _COL_DEVICE = 1;
        public const int _COL_NVNAME = 2;
        public const int _COL_NVINDEX = 3;
        public const int _COL_SNVT = 4;
        public const int _COL_READWRITE = 5;

        /// <summary>
        /// Upper bounds checked by CheckAllowedValue; an NV index up to 4095 fits the two bytes it
        /// takes in the XBL block.
        /// </summary>
        public const int MAX_NVINDEX = 4095;
        public const int MAX_LENGTH_NVNAME = 16;
        /// <summary>
        /// The string at position n stands for the LonReadWrite value n: PopulateRow reads
        /// ReadWriteStrings[(int)rwMode], and SaveThisRow and ExtractObjectInfoFromRow store the
        /// Array.IndexOf result as the mode.
        /// </summary>
        public static readonly string[] ReadWriteStrings = { "R", "W" };

        #endregion

        #region Fields

        private readonly string _myTabName = "LON";
        /// <summary>
        /// Part of every signal-viewer line, after the leading "1", and returned by GetPrefix.
        /// </summary>
        private readonly string _myPrefix = "LN";

        /// <summary>
        /// Built once by InitializeDataColumns, and the same instances are handed out by
        /// GetExternalCols.
        /// </summary>
        private DataGridViewColumn ch_index;
        private DataGridViewColumn ch_device;
        private DataGridViewColumn ch_nvName;
        private DataGridViewColumn ch_nvIndex;
        private DataGridViewColumn ch_snvt;
        private DataGridViewColumn ch_readWrite;

        /// <summary>
        /// The number of external columns; CheckThisRow, GetVisibleColumns and CheckThisExcelRow
        /// stop at it.
        /// </summary>
        public int columnsCount = 6;

        /// <summary>
        /// A device's index field equals its position in this list; ParseProtocolXML sets it that
        /// way and DeleteDevice restores it after a removal.
        /// </summary>
        public List<LonDevice> _lonDevices;
        /// <summary>
        /// All signals in grid order; GetWriteEnabled, PopulateRow and SaveThisRow index this list
        /// by row.
        /// </summary>
        public List<LonObject> _lonObjects;
        /// <summary>
        /// Only the signals sent to the gateway; both the XBL objects array and the viewer line
        /// indexes follow the order of this list.
        /// </summary>
        public List<LonObject> _enabledLonObjects;
        public List<LonObject> _lonObjectsForRestore;
        /// <summary>
        /// Set by ParseProtocolXML to the number of signals loaded.
        /// </summary>
        public int objectsCount;
        public int maxObjects;

        /// <summary>
        /// The domain ID in hex, two characters for each of its domainLength bytes.
        /// </summary>
        public string domain;
        public int domainLength;
        /// <summary>
        /// Subnet and node of the gateway in the domain.
        /// </summary>
        public int subnet;
        public int node;
        /// <summary>
        /// Seconds between two reads of the output variables of a device.
        /// </summary>
        public int pollPeriod;
        /// <summary>
        /// The devices are addressed by neuron ID (otherwise by subnet and node).
        /// </summary>
        public bool addressByNeuronID;

        #endregion

        #region Properties

        public int COL_INDEX { get { return _COL_INDEX; } }
        public int COL_DEVICE { get { return _COL_DEVICE; } }
        public int COL_NVNAME { get { return _COL_NVNAME; } }
        public int COL_NVINDEX { get { return _COL_NVINDEX; } }
        public int COL_SNVT { get { return _COL_SNVT; } }
        public int COL_READWRITE { get { return _COL_READWRITE; } }

        #endregion

        #region Constructor

        public ExternalLon()
        {
            _lonDevices = new List<LonDevice>();
            _lonObjects = new List<LonObject>();
            _enabledLonObjects = new List<LonObject>();
            _lonObjectsForRestore = new List<LonObject>();
            // Defaults for a new project: a one-byte domain "00", the gateway at subnet 1 node
            // 127, polling every 10 seconds, and devices addressed by neuron ID.
            maxObjects = -1;
            domain = "00";
            domainLength = 1;
            subnet = 1;
            node = 127;
            pollPeriod = 10;
            addressByNeuronID = true;
            // Built here so that GetExternalCols never hands out null columns.
            InitializeDataColumns();
        }

        #endregion

        #region Objects

        /// <summary>
        /// Appends at the end without renumbering anything, so the caller chooses both IDs; they
        /// are cast to short, so a value above 32767 wraps to a negative number.
        /// </summary>
        public void CreateLONObject(int configID, int externalID, int deviceIndex, string nvName, int nvIndex, int snvtNumber, LonReadWrite rwMode,
                                    bool isVirtual = false, bool isFixed = false)
        {
            _lonObjects.Add(new LonObject()
            {
                configID = (short)configID,
                externalID = (short)externalID,
                deviceIndex = deviceIndex,
                nvName = nvName,
                nvIndex = nvIndex,
                snvtNumber = snvtNumber,
                rwMode = rwMode,
                isVirtual = isVirtual,
                isFixed = isFixed
            });
        }

        /// <summary>
        /// Shifts configID and externalID of every signal after position offset, and leaves offset
        /// itself unchanged. Example: offset 2 and increment 1 turn signals 3 and 4, with IDs 3 and
        /// 4, into IDs 4 and 5.
        /// </summary>
        internal void IncrementIdxConfig(int offset, int increment = 1)
        {
            for (int i = offset + 1; i < _lonObjects.Count; i++)
            {
                _lonObjects[i].configID += (short)increment;
                _lonObjects[i].externalID += (short)increment;
            }
        }

        /// <summary>
        /// Swaps a signal with its neighbour and exchanges their IDs. Example: moving index 4 down
        /// gives other 5 and step +1, so signal 4 gains 1, signal 5 loses 1, and after the swap
        /// each ID still matches the signal's new position. Both positions must exist, or the list
        /// indexer throws.
        /// </summary>
        internal void MoveRowByOne(int index, SignalsMove move)
        {
            int other = move == SignalsMove.MOVE_DOWN ? index + 1 : index - 1;
            short step = (short)(other - index);
            _lonObjects[index].configID += step;
            _lonObjects[index].externalID += step;
            _lonObjects[other].configID -= step;
            _lonObjects[other].externalID -= step;
            _lonObjects.SwapListItems(index, other);
        }

        /// <summary>
        /// False for a signal of a disabled device; a signal without device counts as enabled.
        /// </summary>
        internal bool IsEnabledDevice(LonObject lonObject)
        {
            // An index past the end of the device list is treated the same way as a negative one.
            return lonObject.deviceIndex < 0 || lonObject.deviceIndex >= _lonDevices.Count || _lonDevices[lonObject.deviceIndex].enabled;
        }

        /// <summary>
        /// Removes device and renumbers the devices after it.
        /// </summary>
        internal void DeleteDevice(LonDevice device)
        {
            // device.index must be the device's current position. Only the device list changes;
            // the deviceIndex a signal holds keeps its number.
            _lonDevices.RemoveAt(device.index);
            for (int i = device.index; i < _lonDevices.Count; i++)
            {
                // Each later device is replaced by a copy carrying its new position. Example:
                // deleting index 1 of four devices turns old indexes 2 and 3 into 1 and 2.
                _lonDevices[i] = new LonDevice(_lonDevices[i]) { index = i };
            }
        }

        internal string GetDeviceName(int deviceIndex)
        {
            // "-" is also the extra item of the grid's device combo, so a row without a device
            // shows "-", and GetDeviceIndex turns it back into -1 as long as no device is named
            // "-".
            return deviceIndex < 0 || deviceIndex >= _lonDevices.Count ? "-" : _lonDevices[deviceIndex].name;
        }

        internal int GetDeviceIndex(string deviceName)
        {
            // Returns -1 for an unknown name; with duplicate names the first match wins, which is
            // why CheckLONParams requires unique names.
            return _lonDevices.FindIndex(x => x.name == deviceName);
        }

        /// <summary>
        /// "0" when the signal can be sent to the gateway; otherwise the message, with firstError
        /// set to its configID.
        /// </summary>
        internal string CheckProjectObjects(LonObject lonObject, ref int firstError)
        {
            if (lonObject.isVirtual)
            {
                // Error signals have no network variable of their own, so they always pass.
                return "0";
            }
            string errorMessage = "0";
            if (lonObject.deviceIndex < 0 || lonObject.deviceIndex >= _lonDevices.Count)
            {
                errorMessage = "LON signal without device";
            }
            else if (!CheckAllowedValue(_COL_NVINDEX, lonObject.nvIndex, out string message, out RowValidation result) ||
                     !CheckAllowedValue(_COL_SNVT, lonObject.snvtNumber, out message, out result))
            {
                errorMessage = message;
            }
            if (errorMessage != "0")
            {
                // firstError is left untouched when the signal passes.
                firstError = lonObject.configID;
            }
            return errorMessage;
        }

        /// <summary>
        /// The domain must have domainLength bytes in hex, and the devices unique names.
        /// </summary>
        internal bool CheckLONParams()
        {
            // Example: domainLength 2 needs four hex characters such as "0A1B". Comparing the
            // count of distinct names with the device count catches any repeated name.
            return TypeUtils.OnlyHexInString(domain, -1) && domain.Length == domainLength * 2 &&
                   _lonDevices.Select(x => x.name).Distinct().Count() == _lonDevices.Count;
        }

        public override bool GetWriteEnabled(int index)
        {
            // index is a position in _lonObjects, not in the enabled list.
            return _lonObjects[index].rwMode == LonReadWrite.WRITE;
        }

        #endregion

        #region XML

        /// <summary>
        /// Every element read here must be present: SelectSingleNode returns null for a missing one
        /// and reading InnerText then throws, so no setting has a default.
        /// </summary>
        internal void ParseProtocolXML(XmlNode node)
        {
            domain = node.SelectSingleNode("Domain").InnerText;
            domainLength = Convert.ToInt32(node.SelectSingleNode("DomainLength").InnerText);
            subnet = Convert.ToInt32(node.SelectSingleNode("Subnet").InnerText);
            // this is needed because the parameter node hides the field node.
            this.node = Convert.ToInt32(node.SelectSingleNode("Node").InnerText);
            pollPeriod = Convert.ToInt32(node.SelectSingleNode("PollPeriod").InnerText);
            addressByNeuronID = Convert.ToBoolean(node.SelectSingleNode("AddressByNeuronID").InnerText);

            // Each device gets the index of its position in the file, which matches the
            // deviceIndex numbers saved with the signals.
            _lonDevices = new List<LonDevice>();
            foreach (XmlNode device in node.SelectNodes("Devices/Device"))
            {
                _lonDevices.Add(new LonDevice()
                {
                    index = _lonDevices.Count,
                    name = device.SelectSingleNode("Name").InnerText,
                    enabled = Convert.ToBoolean(device.SelectSingleNode("Enabled").InnerText),
                    neuronID = TypeUtils.StringToByteArray(device.SelectSingleNode("NeuronID").InnerText),
                    subnet = Convert.ToInt32(device.SelectSingleNode("Subnet").InnerText),
                    node = Convert.ToInt32(device.SelectSingleNode("Node").InnerText)
                });
            }

            _lonObjects = new List<LonObject>();
            foreach (XmlNode signal in node.SelectNodes("Signals/Signal"))
            {
                // The virtual and fixed flags are attributes of a Virtual child element rather
                // than child elements.
                XmlNode flags = signal.SelectSingleNode("Virtual");
                _lonObjects.Add(new LonObject()
                {
                    configID = Convert.ToInt16(signal.SelectSingleNode("idxConfig").InnerText),
                    externalID = Convert.ToInt16(signal.SelectSingleNode("idxExternal").InnerText),
                    deviceIndex = Convert.ToInt32(signal.SelectSingleNode("Device").InnerText),
                    nvName = signal.SelectSingleNode("NvName").InnerText,
                    nvIndex = Convert.ToInt32(signal.SelectSingleNode("NvIndex").InnerText),
                    snvtNumber = Convert.ToInt32(signal.SelectSingleNode("SNVT").InnerText),
                    rwMode = (LonReadWrite)Convert.ToInt32(signal.SelectSingleNode("ReadWrite").InnerText),
                    filterIDs = JalvirixConversion.ParseConversionIDs(signal.SelectSingleNode("IdxFilters").InnerText),
                    operationIDs = JalvirixConversion.ParseConversionIDs(signal.SelectSingleNode("IdxOperations").InnerText),
                    isVirtual = Convert.ToBoolean(flags.Attributes["Status"].Value),
                    isFixed = Convert.ToBoolean(flags.Attributes["Fixed"].Value)
                });
            }
            objectsCount = _lonObjects.Count;
        }

        /// <summary>
        /// Writes the element names ParseProtocolXML reads. Devices are written in list order, so
        /// the saved deviceIndex values still point at the right devices after a reload.
        /// </summary>
        internal XmlElement GetXMLProtocol(XmlElement node, XmlDocument xDoc)
        {
            MbsObject.AddElement(xDoc, node, "Domain", domain);
            MbsObject.AddElement(xDoc, node, "DomainLength", domainLength.ToString());
            MbsObject.AddElement(xDoc, node, "Subnet", subnet.ToString());
            MbsObject.AddElement(xDoc, node, "Node", this.node.ToString());
            MbsObject.AddElement(xDoc, node, "PollPeriod", pollPeriod.ToString());
            MbsObject.AddElement(xDoc, node, "AddressByNeuronID", addressByNeuronID.ToString());

            XmlElement devices = xDoc.CreateElement("Devices");
            foreach (LonDevice device in _lonDevices)
            {
                XmlElement deviceNode = xDoc.CreateElement("Device");
                MbsObject.AddElement(xDoc, deviceNode, "Name", device.name);
                MbsObject.AddElement(xDoc, deviceNode, "Enabled", device.enabled.ToString());
                // The neuron ID is written as text that ParseProtocolXML reads back with
                // StringToByteArray.
                MbsObject.AddElement(xDoc, deviceNode, "NeuronID", device.neuronID.ByteArrayToString());
                MbsObject.AddElement(xDoc, deviceNode, "Subnet", device.subnet.ToString());
                MbsObject.AddElement(xDoc, deviceNode, "Node", device.node.ToString());
                devices.AppendChild(deviceNode);
            }
            node.AppendChild(devices);

            XmlElement signals = xDoc.CreateElement("Signals");
            foreach (LonObject lonObject in _lonObjects)
            {
                XmlElement signal = xDoc.CreateElement("Signal");
                // The ID attribute repeats configID; ParseProtocolXML reads idxConfig instead.
                signal.SetAttribute("ID", lonObject.configID.ToString());
                MbsObject.AddElement(xDoc, signal, "idxConfig", lonObject.configID.ToString());
                MbsObject.AddElement(xDoc, signal, "idxExternal", lonObject.externalID.ToString());
                MbsObject.AddElement(xDoc, signal, "Device", lonObject.deviceIndex.ToString());
                MbsObject.AddElement(xDoc, signal, "NvName", lonObject.nvName);
                MbsObject.AddElement(xDoc, signal, "NvIndex", lonObject.nvIndex.ToString());
                MbsObject.AddElement(xDoc, signal, "SNVT", lonObject.snvtNumber.ToString());
                // The mode is stored as its integer value, matching the cast in ParseProtocolXML.
                MbsObject.AddElement(xDoc, signal, "ReadWrite", ((int)lonObject.rwMode).ToString());
                MbsObject.AddElement(xDoc, signal, "IdxFilters", MbsObject.ConversionIDsToString(lonObject.filterIDs));
                MbsObject.AddElement(xDoc, signal, "IdxOperations", MbsObject.ConversionIDsToString(lonObject.operationIDs));
                XmlElement flags = xDoc.CreateElement("Virtual");
                flags.SetAttribute("Status", lonObject.isVirtual.ToString());
                flags.SetAttribute("Fixed", lonObject.isFixed.ToString());
                signal.AppendChild(flags);
                signals.AppendChild(signal);
            }
            node.AppendChild(signals);
            return node;
        }

        #endregion

        #region XBL

        /// <summary>
        /// Builds the LON block as node tag 17: 1 domain ID, 2 subnet and node of the gateway, 3
        /// poll period (2 bytes), 4 addressing by neuron ID, 5 the devices, 6 the signals.
        /// _enabledLonObjects must be filled (by the project's PreXBLActions) before this runs;
        /// their device indexes point into the device list as it is.
        /// </summary>
        public override bool CreateExternalXBLNode(out XblNode externalNode, out string messageError)
        {
            messageError = "";
            try
            {
                externalNode = new XblNode(17, 0, null, true);
                // The length of node 1 is taken from the converted bytes, not from domainLength.
                byte[] domainBytes = TypeUtils.StringToByteArray(domain);
                externalNode.Items.Add(new XblNode(1, (uint)domainBytes.Length, domainBytes));
                // Subnet and node are cut to one byte each.
                externalNode.Items.Add(new XblNode(2, 2, new byte[] { (byte)subnet, (byte)node }));
                // The poll period is cast to ushort before it is written, so 70000 would wrap to
                // 4464.
                externalNode.Items.Add(new XblNode(3, 2, BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)pollPeriod))));
                // Convert.ToByte turns true into 1 and false into 0.
                externalNode.Items.Add(new XblNode(4, 1, new byte[] { Convert.ToByte(addressByNeuronID) }));

                XblNode devicesNode = new XblNode(5, 0, null, true);
                // The array gets one item per device. Each item is completed before
                // UpdateArrayLenghtAndData is called with its position, and each node is updated
                // only after all of its children are added, innermost first.
                XblArray devicesArray = new XblArray(1, 0, null, true, _lonDevices.Count);
                for (int i = 0; i < _lonDevices.Count; i++)
                {
                    LonDevice device = _lonDevices[i];
                    devicesArray.items[i] = new List<XblElement>();
                    // Encoding.ASCII replaces any non-ASCII character with '?'.
                    byte[] name = Encoding.ASCII.GetBytes(device.name);
                    devicesArray.items[i].Add(new XblNode(1, (uint)name.Length, name));
                    devicesArray.items[i].Add(new XblNode(2, 1, new byte[] { Convert.ToByte(device.enabled) }));
                    // The node length follows the neuron ID array as stored.
                    devicesArray.items[i].Add(new XblNode(3, (uint)device.neuronID.Length, device.neuronID));
                    devicesArray.items[i].Add(new XblNode(4, 2, new byte[] { (byte)device.subnet, (byte)device.node }));
                    XBLParser.UpdateArrayLenghtAndData(ref devicesArray, i);
                }
                devicesNode.Items.Add(devicesArray);
                XBLParser.UpdateNodeLenghtAndData(ref devicesNode);
                externalNode.Items.Add(devicesNode);

                externalNode.Items.Add(CreateObjectsXBLNode());
                XBLParser.UpdateNodeLenghtAndData(ref externalNode);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure while building is logged, and the caller gets a null node, false and
                // the resource message.
                JalvirixLog.WriteError(ex);
                externalNode = null;
                messageError = Properties.Resources.error_createExternalXBLNode;
                return false;
            }
        }

        /// <summary>
        /// One array item per enabled signal: 1 device index (255 for none), 2 variable index (2
        /// bytes, 0xFFFF for the error signal), 3 SNVT number (2 bytes) and access, 4 external id,
        /// 5 config id, 6 conversion id when there is one.
        /// </summary>
        private XblNode CreateObjectsXBLNode()
        {
            XblNode objectsNode = new XblNode(6, 0, null, true);
            XblArray objectsArray = new XblArray(1, 0, null, true, _enabledLonObjects.Count);
            for (int i = 0; i < _enabledLonObjects.Count; i++)
            {
                LonObject lonObject = _enabledLonObjects[i];
                objectsArray.items[i] = new List<XblElement>();
                // The cast keeps the low byte, so deviceIndex -1 is written as 255.
                objectsArray.items[i].Add(new XblNode(1, 1, new byte[] { (byte)lonObject.deviceIndex }));
                // The cast to ushort turns -1 into 0xFFFF.
                objectsArray.items[i].Add(new XblNode(2, 2, BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)lonObject.nvIndex))));
                byte[] type = new byte[3];
                // Node 3 packs the SNVT number into its first two bytes and the access mode into
                // the third.
                Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)lonObject.snvtNumber)), 0, type, 0, 2);
                type[2] = (byte)lonObject.rwMode;
                objectsArray.items[i].Add(new XblNode(3, 3, type));
                byte[] externalID = JalvirixBinaryOps.GetExternalIdBytes(lonObject.externalID, false);
                objectsArray.items[i].Add(new XblNode(4, (uint)externalID.Length, externalID));
                objectsArray.items[i].Add(new XblNode(5, 2, BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)lonObject.configID))));
                // Both -1 and 255 mean no conversion, and in that case node 6 is left out.
                if (lonObject.conversionID != -1 && lonObject.conversionID != 255)
                {
                    objectsArray.items[i].Add(new XblNode(6, 1, new byte[] { (byte)lonObject.conversionID }));
                }
                // Every item is finished before its array entry is updated, as for the devices.
                XBLParser.UpdateArrayLenghtAndData(ref objectsArray, i);
            }
            objectsNode.Items.Add(objectsArray);
            XBLParser.UpdateNodeLenghtAndData(ref objectsNode);
            return objectsNode;
        }

        #endregion

        #region Signals viewer

        /// <summary>
        /// Lines read "1LN:&lt;index&gt;=&lt;value&gt;", the index being the signal's position among
        /// the enabled signals in 8 hex digits.
        /// </summary>
        internal void ParseExternalChangeOfValue(string line, ref double value, ref int id)
        {
            // Example: "1LN:0000000A=21.5;x" gives index 10 and value 21.5, and the ID becomes the
            // configID of enabled signal 10. Anything after ';' is dropped. A malformed line or an
            // index past the enabled list throws.
            string[] parts = line.Split('=');
            int index = int.Parse(parts[0].Split(':')[1], NumberStyles.HexNumber);
            id = _enabledLonObjects[index].configID;
            // The invariant culture means the decimal separator is always '.'.
            value = double.Parse(parts[1].Split(';')[0], CultureInfo.InvariantCulture);
        }

        internal string CreateExternalAskValueLine(int objConfigID)
        {
            // Example: a signal at position 26 of the enabled list gives "1LN:0000001A?". An empty
            // string means the signal is not among the enabled ones.
            int index = _enabledLonObjects.FindIndex(x => x.configID == objConfigID);
            if (index == -1)
            {
                return "";
            }
            return "1" + _myPrefix + ":" + index.ToString("X").PadLeft(8, '0') + "?";
        }

        internal string CreateExternalUpdateValueLine(string value, int objConfigID)
        {
            int index = _enabledLonObjects.FindIndex(x => x.configID == objConfigID);
            // Only enabled write signals can be updated; the value text is passed on unchanged.
            if (index == -1 || _enabledLonObjects[index].rwMode != LonReadWrite.WRITE)
            {
                return "";
            }
            return "1" + _myPrefix + ":" + index.ToString("X").PadLeft(8, '0') + "=" + value;
        }

        #endregion

        #region Grid

        public override Form GetMyForm()
        {
            return new frmExternalLon();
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
            // The order here must match the _COL_ constants.
            return new List<DataGridViewColumn>() { ch_index, ch_device, ch_nvName, ch_nvIndex, ch_snvt, ch_readWrite };
        }

        public void InitializeDataColumns()
        {
            ch_index = NewColumn("#", 35, new DataGridViewTextBoxCell(), true);
            // The template combo has no items; PopulateRow gives each row's device cell the
            // current device names.
            ch_device = NewColumn("Device", 130, new DataGridViewComboBoxCell() { FlatStyle = FlatStyle.Flat }, false);
            ch_nvName = NewColumn("NV name", 130, new DataGridViewTextBoxCell(), false);
            ch_nvIndex = NewColumn("NV index", 60, new DataGridViewTextBoxCell(), false);
            ch_snvt = NewColumn("SNVT", 50, new DataGridViewTextBoxCell(), false);
            DataGridViewComboBoxCell rwCell = new DataGridViewComboBoxCell() { FlatStyle = FlatStyle.Flat };
            rwCell.Items.AddRange(ReadWriteStrings);
            ch_readWrite = NewColumn("R/W", 50, rwCell, false);
        }

        private static DataGridViewColumn NewColumn(string name, int width, DataGridViewCell template, bool readOnly)
        {
            DataGridViewColumn column = new DataGridViewColumn();
            column.Name = name;
            column.Width = width;
            column.ReadOnly = readOnly;
            column.SortMode = DataGridViewColumnSortMode.Automatic;
            column.CellTemplate = template;
            return column;
        }

        /// <summary>
        /// Adds the cells of signal i; the error signal of a device shows "-" for its variable and
        /// can only change its device.
        /// </summary>
        internal void PopulateRow(ref DataGridViewRow row, int i)
        {
            LonObject lonObject = _lonObjects[i];
            // The # cell shows configID plus one; CheckThisRow subtracts one to find the signal
            // again.
            row.Cells.Add(new DataGridViewTextBoxCell() { Value = (lonObject.configID + 1).ToString(), ReadOnly = true });
            DataGridViewComboBoxCell deviceCell = new DataGridViewComboBoxCell() { FlatStyle = FlatStyle.Flat };
            deviceCell.Items.AddRange(_lonDevices.Select(x => (object)x.name).ToArray());
            // "-" is added so that the value GetDeviceName returns for a signal without a device
            // is always one of the combo's items.
            deviceCell.Items.Add("-");
            deviceCell.Value = GetDeviceName(lonObject.deviceIndex);
            // Fixed signals cannot be moved to another device.
            deviceCell.ReadOnly = lonObject.isFixed;
            row.Cells.Add(deviceCell);
            row.Cells.Add(new DataGridViewTextBoxCell() { Value = lonObject.isVirtual ? "Comm Error" : lonObject.nvName, ReadOnly = lonObject.isVirtual });
            row.Cells.Add(new DataGridViewTextBoxCell() { Value = lonObject.isVirtual ? "-" : lonObject.nvIndex.ToString(), ReadOnly = lonObject.isVirtual });
            row.Cells.Add(new DataGridViewTextBoxCell() { Value = lonObject.isVirtual ? "-" : lonObject.snvtNumber.ToString(), ReadOnly = lonObject.isVirtual });
            DataGridViewComboBoxCell rwCell = new DataGridViewComboBoxCell() { FlatStyle = FlatStyle.Flat };
            rwCell.Items.AddRange(ReadWriteStrings);
            // rwMode must be 0 or 1, or the array index throws.
            rwCell.Value = ReadWriteStrings[(int)lonObject.rwMode];
            rwCell.ReadOnly = lonObject.isVirtual;
            row.Cells.Add(rwCell);
        }

        public override void SaveThisRow(DataGridViewRow tempDataRow, int rowIndex)
        {
            // Starts from a copy of the stored signal, so its IDs, flags and conversions are kept
            // and only the edited cells are taken from the row.
            LonObject newObject = new LonObject(_lonObjects[rowIndex]);
            // An unknown name or "-" gives deviceIndex -1.
            newObject.deviceIndex = GetDeviceIndex(Convert.ToString(tempDataRow.Cells[_COL_DEVICE].Value));
            if (!newObject.isVirtual)
            {
                newObject.nvName = Convert.ToString(tempDataRow.Cells[_COL_NVNAME].Value);
                newObject.nvIndex = Convert.ToInt32(tempDataRow.Cells[_COL_NVINDEX].Value);
                newObject.snvtNumber = Convert.ToInt32(tempDataRow.Cells[_COL_SNVT].Value);
                // A text that is neither "R" nor "W" gives IndexOf -1 as the mode.
                newObject.rwMode = (LonReadWrite)Array.IndexOf(ReadWriteStrings, Convert.ToString(tempDataRow.Cells[_COL_READWRITE].Value));
            }
            _lonObjects[rowIndex] = newObject;
        }

        /// <summary>
        /// Checks the cell that changed; a wrong value is put back to the one the signal holds and
        /// isCorrect is cleared.
        /// </summary>
        public override DataGridViewRow CheckThisRow(DataGridViewRow oldDataRow, int indexChanged, ref bool isCorrect)
        {
            // The # and device cells are never checked here, and neither is any column past the
            // external ones.
            if (indexChanged < _COL_NVNAME || indexChanged >= columnsCount)
            {
                return oldDataRow;
            }
            if (!CheckAllowedValue(indexChanged, oldDataRow.Cells[indexChanged].Value, out string errorMessage, out RowValidation result))
            {
                isCorrect = false;
                // The # cell is one-based. Example: a row showing "5" is signal 4, and the
                // rejected cell gets signal 4's stored value back from a freshly populated row.
                int index = Convert.ToInt32(oldDataRow.Cells[_COL_INDEX].Value) - 1;
                if (index >= 0 && index < _lonObjects.Count)
                {
                    DataGridViewRow restored = new DataGridViewRow();
                    PopulateRow(ref restored, index);
                    oldDataRow.Cells[indexChanged].Value = restored.Cells[indexChanged].Value;
                }
            }
            return oldDataRow;
        }

        /// <summary>
        /// "-" is allowed in the variable cells of the error signals.
        /// </summary>
        public override bool CheckAllowedValue(int colIndex, object value, out string errorMessage, out RowValidation error, List<object> args = null)
        {
            errorMessage = "";
            error = RowValidation.OK;
            string text = Convert.ToString(value);
            switch (colIndex)
            {
                case _COL_NVNAME:
                    // Example: a 17-character name fails, and so does an empty one.
                    if (text.Length == 0 || text.Length > MAX_LENGTH_NVNAME)
                    {
                        errorMessage = "NV name must have 1 to " + MAX_LENGTH_NVNAME.ToString() + " characters";
                    }
                    break;
                case _COL_NVINDEX:
                    // "-" is the text an error signal shows in this cell.
                    if (text != "-" && !TypeUtils.CheckInteger(text, out int nvIndex, 0, MAX_NVINDEX))
                    {
                        errorMessage = "NV index must be a number from 0 to " + MAX_NVINDEX.ToString();
                    }
                    break;
                case _COL_SNVT:
                    // The upper bound 65535 is the largest value that fits the two bytes the SNVT
                    // number takes in the XBL block.
                    if (text != "-" && !TypeUtils.CheckInteger(text, out int snvt, 1, 65535))
                    {
                        errorMessage = "SNVT must be a number from 1 to 65535";
                    }
                    break;
                case _COL_READWRITE:
                    if (!ReadWriteStrings.Contains(text))
                    {
                        errorMessage = "R/W must be R or W";
                    }
                    break;
            }
            // The device and # columns, like any column not listed, always pass.
            if (errorMessage != "")
            {
                error = RowValidation.ERROR;
                return false;
            }
            return true;
        }

        internal bool CheckColumnMultiselect(int columnIndex)
        {
            // The # and NV index columns are the only ones excluded.
            return columnIndex != _COL_INDEX && columnIndex != _COL_NVINDEX;
        }

        internal bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            // An error signal accepts values only in the # and device columns.
            return columnIndex < _COL_NVNAME || !_lonObjects[rowIndex].isVirtual;
        }

        internal void GetVisibleColumns(List<int> visibleCols, int offset)
        {
            for (int c = _COL_INDEX; c < columnsCount; c++)
            {
                // All six columns are visible; offset is where the external columns start in the
                // grid.
                visibleCols.Add(c + offset);
            }
        }

        public override bool SortByNumber(int index)
        {
            // These columns hold numbers, so they are compared as numbers when sorting.
            return index == _COL_INDEX || index == _COL_NVINDEX || index == _COL_SNVT;
        }

        #endregion

        #region Excel

        /// <summary>
        /// Builds a signal from the external cells of an imported row; a row whose variable index
        /// is "-" is the error signal of its device.
        /// </summary>
        internal LonObject ExtractObjectInfoFromRow(DataGridViewRow row, int offsetColumn, int offsetCfgId)
        {
            // An error signal is also marked fixed, so its device cannot be changed in the grid
            // afterwards.
            bool isVirtual = Convert.ToString(row.Cells[offsetColumn + _COL_NVINDEX].Value) == "-";
            LonObject newObject = new LonObject()
            {
                configID = (short)offsetCfgId,
                externalID = (short)offsetCfgId,
                deviceIndex = GetDeviceIndex(Convert.ToString(row.Cells[offsetColumn + _COL_DEVICE].Value)),
                isVirtual = isVirtual,
                isFixed = isVirtual
            };
            if (!isVirtual)
            {
                newObject.nvName = Convert.ToString(row.Cells[offsetColumn + _COL_NVNAME].Value);
                newObject.nvIndex = Convert.ToInt32(row.Cells[offsetColumn + _COL_NVINDEX].Value);
                newObject.snvtNumber = Convert.ToInt32(row.Cells[offsetColumn + _COL_SNVT].Value);
                // As in SaveThisRow, a text that is neither "R" nor "W" gives mode -1.
                newObject.rwMode = (LonReadWrite)Array.IndexOf(ReadWriteStrings, Convert.ToString(row.Cells[offsetColumn + _COL_READWRITE].Value));
            }
            return newObject;
        }

        /// <summary>
        /// Checks every external cell of an imported row; the device must be one of the project.
        /// </summary>
        internal RowValidation CheckThisExcelRow(DataGridViewRow tempRow, out string errorMessage)
        {
            errorMessage = "";
            // The device is checked first, so even an error signal row fails when its device is
            // unknown.
            if (GetDeviceIndex(Convert.ToString(tempRow.Cells[_COL_DEVICE].Value)) == -1)
            {
                errorMessage = "Unknown LON device";
                return RowValidation.ERROR;
            }
            if (Convert.ToString(tempRow.Cells[_COL_NVINDEX].Value) == "-")
            {
                // An error signal row needs no further checks because its other cells hold no
                // variable data.
                return RowValidation.OK;
            }
            for (int c = _COL_NVNAME; c < columnsCount; c++)
            {
                // The first failing cell stops the loop, and its message is returned through
                // errorMessage.
                if (!CheckAllowedValue(c, tempRow.Cells[c].Value, out errorMessage, out RowValidation result))
                {
                    return result;
                }
            }
            return RowValidation.OK;
        }

        #endregion

        #region Form

        /// <summary>
        /// Fills the form with the network settings and the device tree: one network node with a
        /// node for each device.
        /// </summary>
        internal void LoadFormOptions(frmExternalLon form, Internal_Protocol internalProtocol)
        {
            form.InitializeInternalProtocol(internalProtocol);
            form.InitializeDevicesArray(_lonDevices);
            // autoCheckNode is true only while the tree is being rebuilt.
            form.autoCheckNode = true;
            form.tv_devices.Nodes.Clear();
            TreeNode network = new TreeNode("LON network") { Name = "LON network" };
            foreach (LonDevice device in _lonDevices)
            {
                network.Nodes.Add(form.GetDeviceTreeNode(device));
            }
            form.tv_devices.Nodes.Add(network);
            network.Expand();
            form.autoCheckNode = false;
            form.tv_devices.SelectedNode = network;
            // The domain goes first: a new length pads or cuts the text the box holds.
            form.tb_domain.Text = domain;
            form.cb_domainLength.Text = domainLength.ToString();
            form.nb_subnet.Value = subnet;
            form.nb_node.Value = node;
            form.nb_pollPeriod.Value = pollPeriod;
            // Both radio buttons are set explicitly, so the form shows exactly one addressing
            // mode.
            form.rb_typeNeuronID.Checked = addressByNeuronID;
            form.rb_typeSubnet.Checked = !addressByNeuronID;
        }

        /// <summary>
        /// Stores the network setting of the form control that raised the change; changed tells
        /// whether the project must be saved.
        /// </summary>
        internal void UpdateInfoExternal(object sender, EventArgs e, ref bool changed)
        {
            // sender must be one of the named form controls; any other name changes nothing.
            Control control = (Control)sender;
            switch (control.Name)
            {
                case "tb_domain":
                    // changed is only ever OR-ed, so once a change is recorded it stays true
                    // across later calls.
                    changed |= domain != control.Text;
                    domain = control.Text;
                    break;
                case "cb_domainLength":
                    // The combo text must be a whole number, or Convert.ToInt32 throws.
                    int length = Convert.ToInt32(control.Text);
                    changed |= domainLength != length;
                    domainLength = length;
                    break;
                case "nb_subnet":
                    changed |= subnet != (int)((NumericUpDown)control).Value;
                    subnet = (int)((NumericUpDown)control).Value;
                    break;
                case "nb_node":
                    changed |= node != (int)((NumericUpDown)control).Value;
                    node = (int)((NumericUpDown)control).Value;
                    break;
                case "nb_pollPeriod":
                    changed |= pollPeriod != (int)((NumericUpDown)control).Value;
                    pollPeriod = (int)((NumericUpDown)control).Value;
                    break;
                case "rb_typeNeuronID":
                case "rb_typeSubnet":
                    // Either button gives the same setting: checking the neuron ID button, or
                    // unchecking the subnet button, both mean addressing by neuron ID.
                    bool byNeuronID = control.Name == "rb_typeNeuronID" ? ((RadioButton)control).Checked : !((RadioButton)control).Checked;
                    changed |= addressByNeuronID != byNeuronID;
                    addressByNeuronID = byNeuronID;
                    break;
            }
        }

        #endregion
    }
}
