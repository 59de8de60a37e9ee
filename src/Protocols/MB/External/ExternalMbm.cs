/*
 * Keeps a project's Modbus master configuration and moves it between the project XML, the grid
 * rows the user edits, the settings form and a tree of XblNode items. Objects point to a device by
 * a node number (0 is the serial line, k is TCP node k - 1) and by the device's position in that
 * line. Removing a device or node therefore renumbers the devices and the objects together. The
 * enabled objects and enabled devices are addressed by their positions in _enabledMbmObjects and
 * GetEnabledDevices, and the object items, the poll records and the signals-viewer lines all rely
 * on those positions. Poll records group runs of consecutive sorted objects into shared read
 * requests.
 */
using QuameTix.JalvirixUtils;
using QuameTix.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols.MB.External
{
    /// <summary>
    /// Modbus master side of a project: the serial line and TCP nodes, the slave devices behind
    /// them and the registers read and written (_mbmObjects), each paired by position with an
    /// object of the internal protocol.
    /// </summary>
    public class ExternalMbm : ExternalProtocol
    {
        #region Constants

        /// <summary>
        /// Positions of the eight external cells within a row, counted from the first external
        /// cell. PopulateRow adds the cells in this order, and columnsCount (8) must stay equal to
        /// their number.
        /// </summary>
        private const int _COL_INDEX = 0;
        private const int _COL_DEVICE = 1;
        private const int _COL_FUNCTION = 2;
        private const int _COL_REGISTER = 3;
        private const int _COL_LENBITS = 4;
        private const int _COL_FORMAT = 5;
        private const int _COL_BIT = 6;
        private const int _COL_RW = 7;

        /// <summary>
        /// Highest register number accepted by CheckAllowedValue and AutoEnumRegisters. It is also
        /// the largest value that still fits the 2-byte register field of the object items.
        /// </summary>
        public const int MAX_REGISTER = 65535;
        /// <summary>
        /// Only lengths accepted in the length column. A value missing from this list fails
        /// CheckAllowedValue, although PopulateRow still shows it by adding it to the cell's items.
        /// </summary>
        private static readonly string[] LenBitsValues = { "16", "32", "48", "64" };

        #endregion

        #region Fields

        /// <summary>
        /// Null when the constructor runs with initializeForm false. GetMyForm replaces it with a
        /// new form on every call.
        /// </summary>
        private frmExternalMBM _myForm;
        private DataGridViewColumn ch_index;
        private DataGridViewColumn ch_device;
        private DataGridViewColumn ch_function;
        private DataGridViewColumn ch_register;
        private DataGridViewColumn ch_lenBits;
        private DataGridViewColumn ch_format;
        private DataGridViewColumn ch_bit;
        private DataGridViewColumn ch_rw;
        /// <summary>
        /// Returned by GetTabName and GetPrefix. The prefix is also the tag that follows "1" in the
        /// signals-viewer lines.
        /// </summary>
        private readonly string _myTabName = "Modbus Master";
        private readonly string _myPrefix = "MM";

        /// <summary>
        /// Every object in grid order. An object's configID and externalID are kept equal to its
        /// position by MoveRowByOne and IncrementIdxConfig.
        /// </summary>
        public List<MbmObject> _mbmObjects;
        /// <summary>
        /// Not filled in this class, and ParseProtocolXML leaves it untouched. The binary node, the
        /// poll records and the viewer lines all index objects by their position in this list.
        /// </summary>
        public List<MbmObject> _enabledMbmObjects;
        public List<MbmObject> _mbmObjectsForRestore;
        /// <summary>
        /// Devices of the serial line, which is node 0. Each device's Index must equal its position
        /// in this list, because ModifyDevice and RemoveDevice use it as a list index.
        /// </summary>
        public List<MbmDevice> _rtuDevices;
        /// <summary>
        /// TCP node i of this list is node number i + 1 for devices and objects.
        /// </summary>
        public List<MbmTcpNode> _tcpNodes;
        /// <summary>
        /// Updated only by ParseProtocolXML, to the number of objects it read.
        /// </summary>
        public int objectsCount;
        public int columnsCount = 8;

        /// <summary>
        /// 0 serial line only, 1 TCP only, 2 both, as frmExternalMBM.SelectMBMType reports it.
        /// </summary>
        public int mediaType;
        public int baudRate;
        public int dataBits;
        public int parity;
        public int stopBits;
        /// <summary>
        /// Default 10. Sent as 2 bytes, so values above 65535 wrap.
        /// </summary>
        public int timeInterFrame;
        public bool addReadSignal;
        public bool pollAfterWrite;
        /// <summary>
        /// Sent as a 2-byte value in the options item.
        /// </summary>
        public int deadband;
        public bool pollRecordsEnabled;
        /// <summary>
        /// Default 125. The binary options item carries it as one byte, so a value above 255 keeps
        /// only its low byte (300 is sent as 44).
        /// </summary>
        public int pollRecordMaxReg;
        public bool pollRecordMissReg;

        /// <summary>
        /// A value of -1 means no limit. CheckMBMParams applies maxDevices only when it is not -1.
        /// </summary>
        public int maxObjects = -1;
        public int maxDevices = -1;

        #endregion

        /// <summary>
        /// Read-only access to the column constants for code outside the class.
        /// </summary>
        public int COL_INDEX { get { return _COL_INDEX; } }
        public int COL_DEVICE { get { return _COL_DEVICE; } }
        public int COL_FUNCTION { get { return _COL_FUNCTION; } }
        public int COL_REGISTER { get { return _COL_REGISTER; } }
        public int COL_LENBITS { get { return _COL_LENBITS; } }
        public int COL_FORMAT { get { return _COL_FORMAT; } }
        public int COL_BIT { get { return _COL_BIT; } }
        public int COL_RW { get { return _COL_RW; } }

        /// <summary>
        /// Pass false to build the configuration without creating a form, for example when a
        /// project is only parsed. The columns are always created, so GetExternalCols never returns
        /// null entries.
        /// </summary>
        public ExternalMbm(bool initializeForm = true)
        {
            if (initializeForm)
            {
                _myForm = new frmExternalMBM();
            }
            _mbmObjects = new List<MbmObject>();
            _enabledMbmObjects = new List<MbmObject>();
            _mbmObjectsForRestore = new List<MbmObject>();
            _rtuDevices = new List<MbmDevice>();
            _tcpNodes = new List<MbmTcpNode>();
            // Defaults: serial line only, 9600 baud, 8 data bits, parity 0, 1 stop bit,
            // inter-frame time 10. Polling after a write is on, and poll records allow up to 125
            // registers and read the missing registers between objects.
            mediaType = 0;
            baudRate = 9600;
            dataBits = 8;
            parity = 0;
            stopBits = 1;
            timeInterFrame = 10;
            pollAfterWrite = true;
            pollRecordMaxReg = 125;
            pollRecordMissReg = true;
            InitializeDataColumns();
        }

        public override Form GetMyForm()
        {
            // A new form on each call, so whatever the previous form held is dropped.
            _myForm = new frmExternalMBM();
            return _myForm;
        }

        public override string GetTabName()
        {
            return _myTabName;
        }

        public override string GetPrefix()
        {
            return _myPrefix;
        }

        #region Devices

        /// <summary>
        /// The device an object reads, or null when its node or device no longer exists.
        /// </summary>
        public MbmDevice GetDevice(int nodeIndex, int deviceIndex)
        {
            // Example: with two TCP nodes, nodeIndex 2 returns the devices of _tcpNodes[1] and
            // nodeIndex 3 returns null. A deviceIndex beyond that list also gives null.
            List<MbmDevice> devices = GetDevicesOfNode(nodeIndex);
            if (devices == null || deviceIndex < 0 || deviceIndex >= devices.Count)
            {
                return null;
            }
            return devices[deviceIndex];
        }

        /// <summary>
        /// Node 0 is the serial line and node k the TCP node k - 1; null for any other number.
        /// </summary>
        public List<MbmDevice> GetDevicesOfNode(int nodeIndex)
        {
            if (nodeIndex == 0)
            {
                return _rtuDevices;
            }
            if (nodeIndex > 0 && nodeIndex <= _tcpNodes.Count)
            {
                return _tcpNodes[nodeIndex - 1].ContainedDevices;
            }
            return null;
        }

        /// <summary>
        /// A device takes part when it is enabled and its line is in use with the media chosen:
        /// the serial line unless the media is TCP only, the TCP nodes unless it is serial only.
        /// </summary>
        public bool IsEnabledDevice(MbmObject mbmObject)
        {
            MbmDevice device = GetDevice(mbmObject.nodeIndex, mbmObject.deviceIndex);
            if (device == null || !device.Enabled)
            {
                return false;
            }
            // Example: mediaType 2 accepts both the serial line and the TCP nodes. mediaType 0
            // rejects any nodeIndex above 0, and mediaType 1 rejects node 0.
            return mbmObject.nodeIndex == 0 ? mediaType != 1 : mediaType != 0;
        }

        /// <summary>
        /// Stores a device edited in the form at its place (NodeIndex, Index).
        /// </summary>
        public void ModifyDevice(MbmDevice device)
        {
            // device.Index must already lie inside the node's list. A nodeIndex with no list makes
            // GetDevicesOfNode return null, and the indexer then throws NullReferenceException. A
            // new MbmDevice built from the argument is stored, not the argument itself.
            GetDevicesOfNode(device.NodeIndex)[device.Index] = new MbmDevice(device);
        }

        public void AddDevice(MbmDevice device)
        {
            // The new device is appended, so its Index should equal the list's previous Count for
            // ModifyDevice and RemoveDevice to find it later.
            GetDevicesOfNode(device.NodeIndex).Add(new MbmDevice(device));
        }

        /// <summary>
        /// Removes the device and renumbers the later devices of its line, and the objects that
        /// point to them. The caller deletes the device's objects first.
        /// </summary>
        public void RemoveDevice(MbmDevice device)
        {
            List<MbmDevice> devices = GetDevicesOfNode(device.NodeIndex);
            // device.Index is used as the list position, so the two must agree before the call.
            devices.RemoveAt(device.Index);
            // All devices are renumbered to their positions. Example: removing device 1 of three
            // makes old device 2 become device 1.
            for (int i = 0; i < devices.Count; i++)
            {
                devices[i].Index = i;
            }
            // Only objects of the same node above the removed index shift down: an object on old
            // device 2 now points to device 1. Objects of the removed device itself are left as
            // they are, which is why the caller deletes them first.
            foreach (MbmObject mbmObject in _mbmObjects.Where(x => x.nodeIndex == device.NodeIndex && x.deviceIndex > device.Index))
            {
                mbmObject.deviceIndex--;
            }
        }

        /// <summary>
        /// Removes TCP node nodeListIndex (0-based in _tcpNodes) and renumbers the later nodes, their
        /// devices and the objects of those devices. The caller deletes the node's objects first.
        /// </summary>
        public void RemoveTCPNode(int nodeListIndex)
        {
            // nodeListIndex is 0-based in _tcpNodes, while node numbers on devices and objects are
            // 1-based. Removing _tcpNodes[1] removes node number 2.
            _tcpNodes.RemoveAt(nodeListIndex);
            for (int i = 0; i < _tcpNodes.Count; i++)
            {
                // Nodes get their 0-based position, while their devices get the 1-based node
                // number i + 1.
                _tcpNodes[i].Index = i;
                foreach (MbmDevice device in _tcpNodes[i].ContainedDevices)
                {
                    device.NodeIndex = i + 1;
                    device.Port = i + 1;
                }
            }
            // Objects on nodes after the removed one move down by one. Example: removing
            // _tcpNodes[1] (node 2) turns objects on node 3 into objects on node 2. Serial-line
            // objects (node 0) are never touched.
            foreach (MbmObject mbmObject in _mbmObjects.Where(x => x.nodeIndex > nodeListIndex + 1))
            {
                mbmObject.nodeIndex--;
            }
        }

        /// <summary>
        /// Takes the node settings edited in the form; the devices stay the project's own.
        /// </summary>
        public void ModifyTCPNodes(List<MbmTcpNode> nodes)
        {
            // Pairs nodes by position only up to the shorter list. Extra form nodes are not added
            // and extra project nodes are kept; adding and removing go through AddTCPNode and
            // RemoveTCPNode.
            for (int i = 0; i < nodes.Count && i < _tcpNodes.Count; i++)
            {
                MbmTcpNode node = new MbmTcpNode(nodes[i]);
                // Copies the settings from the form but keeps the project's device list, so device
                // edits made elsewhere survive the node edit.
                node.ContainedDevices = _tcpNodes[i].ContainedDevices;
                _tcpNodes[i] = node;
            }
        }

        public void AddTCPNode(MbmTcpNode node)
        {
            MbmTcpNode newNode = new MbmTcpNode(node);
            // A new node always starts with no devices, whatever the given node held.
            newNode.ContainedDevices = new List<MbmDevice>();
            _tcpNodes.Add(newNode);
        }

        /// <summary>
        /// Text of a device in the device column: "RTU: name" or "&lt;node&gt;: name".
        /// </summary>
        public string GetDeviceText(int nodeIndex, int deviceIndex)
        {
            MbmDevice device = GetDevice(nodeIndex, deviceIndex);
            if (device == null)
            {
                // "-" marks an object whose node or device no longer exists. It matches no device
                // text, so ParseDeviceText rejects it.
                return "-";
            }
            // Example: device "Pump" on the serial line gives "RTU: Pump", and on a node described
            // as "Line A" it gives "Line A: Pump". Two devices with the same text cannot be told
            // apart by ParseDeviceText.
            return (nodeIndex == 0 ? "RTU" : _tcpNodes[nodeIndex - 1].Description) + ": " + device.Name;
        }

        /// <summary>
        /// Items of every device combo cell: serial devices first, then node by node. This is the
        /// same order ParseDeviceText searches.
        /// </summary>
        private List<string> GetAllDeviceTexts()
        {
            List<string> texts = new List<string>();
            for (int node = 0; node <= _tcpNodes.Count; node++)
            {
                for (int device = 0; device < GetDevicesOfNode(node).Count; device++)
                {
                    texts.Add(GetDeviceText(node, device));
                }
            }
            return texts;
        }

        /// <summary>
        /// Finds the node and device shown as text by the device column; false when no device has
        /// that text.
        /// </summary>
        public bool ParseDeviceText(string text, out int nodeIndex, out int deviceIndex)
        {
            // Searches in the same order as GetAllDeviceTexts and returns the first match. When
            // two devices share a text, the earlier line and device win.
            for (nodeIndex = 0; nodeIndex <= _tcpNodes.Count; nodeIndex++)
            {
                for (deviceIndex = 0; deviceIndex < GetDevicesOfNode(nodeIndex).Count; deviceIndex++)
                {
                    if (GetDeviceText(nodeIndex, deviceIndex) == text)
                    {
                        return true;
                    }
                }
            }
            // Both outputs are -1 on failure, so callers that ignore the result get an object with
            // no device.
            nodeIndex = -1;
            deviceIndex = -1;
            return false;
        }

        #endregion

        #region Objects

        /// <summary>
        /// configID and externalID are cast to short, so values above 32767 wrap. A conversionID of
        /// -1 means no conversion is attached.
        /// </summary>
        public void CreateMBMObject(int configID, int externalID, int nodeIndex, int deviceIndex, FunctionCodes function, int register, int dataLength,
                                    DataFormat format, int bit, MbsReadWrite readWrite, bool isVirtual = false, bool isFixed = false, int conversionID = -1, bool conversionInverted = false)
        {
            MbmObject newObject = new MbmObject()
            {
                configID = (short)configID,
                externalID = (short)externalID,
                nodeIndex = nodeIndex,
                deviceIndex = deviceIndex,
                function = function,
                register = register,
                dataLength = dataLength,
                format = format,
                bit = bit,
                readWrite = readWrite,
                isVirtual = isVirtual,
                isFixed = isFixed
            };
            if (conversionID != -1)
            {
                newObject.operationIDs.Add(new ConversionId() { ConversionIndex = (short)conversionID, IsInverted = conversionInverted });
            }
            _mbmObjects.Add(newObject);
        }

        /// <summary>
        /// Shifts the ids of every object after position offset, for example after rows are
        /// inserted. With offset 4 and increment 2, objects 5 onward get ids 2 higher and object 4
        /// keeps its own.
        /// </summary>
        internal void IncrementIdxConfig(int offset, int increment = 1)
        {
            for (int i = offset + 1; i < _mbmObjects.Count; i++)
            {
                _mbmObjects[i].configID = (short)(_mbmObjects[i].configID + increment);
                _mbmObjects[i].externalID = (short)(_mbmObjects[i].externalID + increment);
            }
        }

        public override bool GetWriteEnabled(int index)
        {
            // An object is writable only when its function is writable and its access is not
            // read-only. A write-capable function set to READ still gives false.
            return JalvirixMb.IsWritableFunction(_mbmObjects[index].function) && _mbmObjects[index].readWrite != MbsReadWrite.READ;
        }

        /// <summary>
        /// Swaps object index with the next one (MOVE_DOWN) or the previous one, keeping each
        /// object's ids equal to its position.
        /// </summary>
        internal void MoveRowByOne(int index, SignalsMove move)
        {
            // other must be a valid position: a move down from the last row or a move up from row
            // 0 makes the List indexer throw.
            int other = move == SignalsMove.MOVE_DOWN ? index + 1 : index - 1;
            MbmObject moved = _mbmObjects[index];
            _mbmObjects[index] = _mbmObjects[other];
            _mbmObjects[other] = moved;
            // The ids are rewritten from the new positions so that they stay equal to each
            // object's row.
            _mbmObjects[index].configID = (short)index;
            _mbmObjects[index].externalID = (short)index;
            _mbmObjects[other].configID = (short)other;
            _mbmObjects[other].externalID = (short)other;
        }

        /// <summary>
        /// Gives the selected register cells start, start + increment ... in row order. offset is
        /// the position of the external columns in the grid. Fails, changing nothing, when a
        /// selected cell is not a register or a register would pass MAX_REGISTER.
        /// </summary>
        internal bool AutoEnumRegisters(int start, int increment, DataGridViewSelectedCellCollection cells, int offset)
        {
            // Rows are numbered in row order rather than the order in which the cells were
            // selected.
            List<DataGridViewCell> ordered = cells.Cast<DataGridViewCell>().OrderBy(x => x.RowIndex).ToList();
            // Every check runs before any change, so a failure leaves all objects as they were.
            // Example: start 100, increment 2 and three cells end at 104, which is within
            // MAX_REGISTER, so the cells get 100, 102 and 104.
            if (start < 0 || ordered.Any(x => x.ColumnIndex != offset + _COL_REGISTER) || start + increment * (ordered.Count - 1) > MAX_REGISTER)
            {
                return false;
            }
            int register = start;
            foreach (DataGridViewCell cell in ordered)
            {
                // The object is found from the 1-based number in the row's first cell, the index
                // PopulateRow writes as configID + 1, not from the row's grid position. Sorting
                // the grid therefore does not change which object is updated.
                int index = Convert.ToInt32(cell.OwningRow.Cells[0].Value) - 1;
                _mbmObjects[index].register = register;
                // Updates the cell as well as the object, so the grid shows the new register
                // without a reload.
                cell.Value = register.ToString();
                register += increment;
            }
            return true;
        }

        /// <summary>
        /// Adds to target the conversions of source it does not hold yet; the result gives, for
        /// each conversion of source, its index in target.
        /// </summary>
        internal static List<int> MergeConversions(List<Conversion> source, List<Conversion> target)
        {
            List<int> map = new List<int>();
            // Example: source [A, B] and target [B]. A is not found, so it is appended with Index
            // 1; B is found at 0. The map is [1, 0].
            foreach (Conversion conversion in source)
            {
                if (!JalvirixConversion.ConversionContained(conversion, target, out int index))
                {
                    // The appended conversion's Index is set to its position in target.
                    target.Add(new Conversion(conversion) { Index = target.Count });
                    index = target.Count - 1;
                }
                map.Add(index);
            }
            return map;
        }

        /// <summary>
        /// ids must hold indexes into the source list given to MergeConversions, because each is
        /// replaced by its map entry. Running it twice on the same ids would remap already remapped
        /// values.
        /// </summary>
        internal static void RemapConversionIDs(List<ConversionId> ids, List<int> map)
        {
            foreach (ConversionId id in ids)
            {
                id.ConversionIndex = (short)map[id.ConversionIndex];
            }
        }

        /// <summary>
        /// Order in which the gateway keeps the enabled objects: by node, device, read function
        /// and register, so that each poll record covers a run of consecutive objects.
        /// </summary>
        public List<MbmObject> SortForPolling(List<MbmObject> objects)
        {
            // Functions are compared by their read function number, so objects whose functions
            // read the same way sort together. Within that they sort by register, so that
            // GenerateAllPollRecords can extend a record with each next object.
            return objects.OrderBy(x => x.nodeIndex).ThenBy(x => x.deviceIndex)
                          .ThenBy(x => JalvirixMb.GetReadFunctionNumber(x.function)).ThenBy(x => x.register).ToList();
        }

        /// <summary>
        /// Groups the enabled objects into read requests of at most maxRegisters registers. Objects
        /// of one device and read function share a request while the registers stay within that
        /// size; with missingRegisters the registers between two objects are read too, without it
        /// a gap starts a new request. Write-only and virtual objects are not polled.
        /// </summary>
        public List<PollRecord> GenerateAllPollRecords(int maxRegisters, bool missingRegisters)
        {
            List<PollRecord> records = new List<PollRecord>();
            // indexFirst and indexLast are positions in this sorted order.
            // CreatePollRecordsXBLNode sorts the same list the same way to look up the first
            // object of each record.
            List<MbmObject> sorted = SortForPolling(_enabledMbmObjects);
            PollRecord current = null;
            MbmObject currentObject = null;
            for (int i = 0; i < sorted.Count; i++)
            {
                MbmObject mbmObject = sorted[i];
                // Skipped objects add no record, but they keep their positions in sorted. A
                // record's index range can therefore span a skipped object that lies between two
                // polled ones.
                if (mbmObject.isVirtual || mbmObject.readWrite == MbsReadWrite.TRIGGER)
                {
                    continue;
                }
                // Last register the object covers. Example: register 12 spanning two registers
                // gives 13.
                int last = mbmObject.register + mbmObject.RegistersCount() - 1;
                // current != null is checked before currentObject is read. currentObject is the
                // last polled object, so a skipped object never starts or ends a run.
                bool sameSource = current != null && currentObject.nodeIndex == mbmObject.nodeIndex && currentObject.deviceIndex == mbmObject.deviceIndex
                                  && JalvirixMb.GetReadFunctionNumber(currentObject.function) == JalvirixMb.GetReadFunctionNumber(mbmObject.function);
                // Example with maxRegisters 125: a record covering 10..10 followed by an object
                // covering 12..13 gives a span of 13 - 10 + 1 = 4, which fits. With
                // missingRegisters the record grows to 10..13. Without it, 12 is greater than 10 +
                // 1, so a new record starts.
                if (sameSource && Math.Max(current.regStop, last) - current.regStart + 1 <= maxRegisters
                    && (missingRegisters || mbmObject.register <= current.regStop + 1))
                {
                    // Math.Max keeps regStop from shrinking when a later object ends before an
                    // earlier, wider one.
                    current.regStop = Math.Max(current.regStop, last);
                    current.indexLast = i;
                }
                else
                {
                    MbmDevice device = GetDevice(mbmObject.nodeIndex, mbmObject.deviceIndex);
                    current = new PollRecord()
                    {
                        device = device != null ? device.SlaveIndex : -1,
                        func = mbmObject.function,
                        regStart = mbmObject.register,
                        regStop = last,
                        indexFirst = i,
                        indexLast = i
                    };
                    records.Add(current);
                }
                currentObject = mbmObject;
            }
            return records;
        }

        internal bool CheckMBMParams(out string errorMessage)
        {
            errorMessage = "";
            // Counts the enabled devices of every line, including lines the chosen media leaves
            // out.
            if (maxDevices != -1 && _rtuDevices.Count(x => x.Enabled) + _tcpNodes.Sum(x => x.ContainedDevices.Count(d => d.Enabled)) > maxDevices)
            {
                errorMessage = "Max number of Modbus devices reached. Max = " + maxDevices.ToString();
                return false;
            }
            // Nodes are compared by the text "address:port", so the same address on a different
            // port is allowed.
            if (_tcpNodes.GroupBy(x => x.IPAddress.ToString() + ":" + x.Port.ToString()).Any(g => g.Count() > 1))
            {
                errorMessage = "Two TCP nodes have the same IP address and port";
                return false;
            }
            return true;
        }

        #endregion

        #region XML

        internal void ParseProtocolXML(XmlNode node)
        {
            // Every element read here must exist. SelectSingleNode returns null for a missing one,
            // and reading InnerText then throws NullReferenceException. Convert throws
            // FormatException on text that is not a number or a boolean.
            mediaType = Convert.ToInt32(node.SelectSingleNode("MediaType").InnerText);
            baudRate = Convert.ToInt32(node.SelectSingleNode("BaudRate").InnerText);
            dataBits = Convert.ToInt32(node.SelectSingleNode("DataBits").InnerText);
            parity = Convert.ToInt32(node.SelectSingleNode("Parity").InnerText);
            stopBits = Convert.ToInt32(node.SelectSingleNode("StopBits").InnerText);
            timeInterFrame = Convert.ToInt32(node.SelectSingleNode("TimeInterFrame").InnerText);
            addReadSignal = Convert.ToBoolean(node.SelectSingleNode("AddReadSignal").InnerText);
            pollAfterWrite = Convert.ToBoolean(node.SelectSingleNode("PollAfterWrite").InnerText);
            deadband = Convert.ToInt32(node.SelectSingleNode("Deadband").InnerText);
            XmlNode pollRecords = node.SelectSingleNode("PollRecords");
            pollRecordsEnabled = Convert.ToBoolean(pollRecords.Attributes["Enabled"].Value);
            pollRecordMaxReg = Convert.ToInt32(pollRecords.Attributes["MaxRegisters"].Value);
            pollRecordMissReg = Convert.ToBoolean(pollRecords.Attributes["MissingRegisters"].Value);

            // Devices, nodes and objects are replaced rather than merged, and _enabledMbmObjects
            // is left as it was.
            _rtuDevices = new List<MbmDevice>();
            foreach (XmlNode devNode in node.SelectSingleNode("RTUDevices").SelectNodes("Device"))
            {
                _rtuDevices.Add(new MbmDevice(devNode));
            }
            _tcpNodes = new List<MbmTcpNode>();
            foreach (XmlNode tcpNode in node.SelectSingleNode("TCPNodes").SelectNodes("Node"))
            {
                _tcpNodes.Add(new MbmTcpNode(tcpNode));
            }
            _mbmObjects = new List<MbmObject>();
            foreach (XmlNode signal in node.SelectSingleNode("Signals").SelectNodes("Signal"))
            {
                _mbmObjects.Add(ParseMbmObject(signal));
            }
            objectsCount = _mbmObjects.Count;
        }

        private static MbmObject ParseMbmObject(XmlNode node)
        {
            // The flags are attributes of the Virtual element: Status gives isVirtual, and Fixed
            // and General give the other two flags.
            XmlNode flags = node.SelectSingleNode("Virtual");
            return new MbmObject()
            {
                configID = Convert.ToInt16(node.SelectSingleNode("idxConfig").InnerText),
                externalID = Convert.ToInt16(node.SelectSingleNode("idxExternal").InnerText),
                nodeIndex = Convert.ToInt32(node.SelectSingleNode("NodeIndex").InnerText),
                deviceIndex = Convert.ToInt32(node.SelectSingleNode("DeviceIndex").InnerText),
                function = (FunctionCodes)Convert.ToInt32(node.SelectSingleNode("Function").InnerText),
                register = Convert.ToInt32(node.SelectSingleNode("Register").InnerText),
                dataLength = Convert.ToInt32(node.SelectSingleNode("LenBits").InnerText),
                format = (DataFormat)Convert.ToInt32(node.SelectSingleNode("Format").InnerText),
                bit = Convert.ToInt32(node.SelectSingleNode("Bit").InnerText),
                readWrite = (MbsReadWrite)Convert.ToInt32(node.SelectSingleNode("ReadWrite").InnerText),
                filterIDs = JalvirixConversion.ParseConversionIDs(node.SelectSingleNode("IdxFilters").InnerText),
                operationIDs = JalvirixConversion.ParseConversionIDs(node.SelectSingleNode("IdxOperations").InnerText),
                isVirtual = Convert.ToBoolean(flags.Attributes["Status"].Value),
                isFixed = Convert.ToBoolean(flags.Attributes["Fixed"].Value),
                isGeneral = Convert.ToBoolean(flags.Attributes["General"].Value)
            };
        }

        internal XmlElement GetXMLProtocol(XmlElement node, XmlDocument xDoc)
        {
            // Writes the same element names that ParseProtocolXML reads, so a written project
            // reads back with the same values. Booleans are written with bool.ToString as "True"
            // or "False", which Convert.ToBoolean accepts.
            MbsObject.AddElement(xDoc, node, "MediaType", mediaType.ToString());
            MbsObject.AddElement(xDoc, node, "BaudRate", baudRate.ToString());
            MbsObject.AddElement(xDoc, node, "DataBits", dataBits.ToString());
            MbsObject.AddElement(xDoc, node, "Parity", parity.ToString());
            MbsObject.AddElement(xDoc, node, "StopBits", stopBits.ToString());
            MbsObject.AddElement(xDoc, node, "TimeInterFrame", timeInterFrame.ToString());
            MbsObject.AddElement(xDoc, node, "AddReadSignal", addReadSignal.ToString());
            MbsObject.AddElement(xDoc, node, "PollAfterWrite", pollAfterWrite.ToString());
            MbsObject.AddElement(xDoc, node, "Deadband", deadband.ToString());
            // The three poll record settings are attributes of one element, matching what
            // ParseProtocolXML reads from PollRecords.
            XmlElement pollRecords = xDoc.CreateElement("PollRecords");
            pollRecords.SetAttribute("Enabled", pollRecordsEnabled.ToString());
            pollRecords.SetAttribute("MaxRegisters", pollRecordMaxReg.ToString());
            pollRecords.SetAttribute("MissingRegisters", pollRecordMissReg.ToString());
            node.AppendChild(pollRecords);

            XmlElement element = xDoc.CreateElement("RTUDevices");
            foreach (MbmDevice device in _rtuDevices)
            {
                element.AppendChild(device.ToXML(xDoc));
            }
            node.AppendChild(element);
            element = xDoc.CreateElement("TCPNodes");
            foreach (MbmTcpNode tcpNode in _tcpNodes)
            {
                element.AppendChild(tcpNode.ToXML(xDoc));
            }
            node.AppendChild(element);
            element = xDoc.CreateElement("Signals");
            foreach (MbmObject mbmObject in _mbmObjects)
            {
                element.AppendChild(mbmObject.ToXML(xDoc));
            }
            node.AppendChild(element);
            return node;
        }

        #endregion

        #region XBL

        /// <summary>
        /// Node tag 4: 1 media, 2 serial settings, 3 TCP nodes, 4 enabled devices, 5 enabled
        /// objects, 6 polling options and, when poll records are on, 7 the poll records.
        /// _enabledMbmObjects must be filled and sorted with SortForPolling before this runs.
        /// </summary>
        public override bool CreateExternalXBLNode(out XblNode externalNode, out string messageError)
        {
            messageError = "";
            try
            {
                // The items are added in tag order 1 to 7, and each container's length and data
                // are updated only after its children are in place. The final update of
                // externalNode must come last.
                externalNode = new XblNode(4, 0, null, true);
                // mediaType fits one byte: 0, 1 or 2.
                externalNode.Items.Add(new XblNode(1, 1, new byte[] { (byte)mediaType }));

                // Nine bytes: 0..3 baud rate, 4 data bits, 5 parity, 6 stop bits, 7..8 inter-frame
                // time. The multi-byte values pass through XBLParser.ReverseBytes before
                // BitConverter gives their bytes.
                byte[] serial = new byte[9];
                Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((uint)baudRate)), 0, serial, 0, 4);
                serial[4] = (byte)dataBits;
                serial[5] = (byte)parity;
                serial[6] = (byte)stopBits;
                Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)timeInterFrame)), 0, serial, 7, 2);
                externalNode.Items.Add(new XblNode(2, (uint)serial.Length, serial));

                XblArray nodesArray = new XblArray(1, 0, null, true, _tcpNodes.Count);
                for (int i = 0; i < _tcpNodes.Count; i++)
                {
                    MbmTcpNode tcpNode = _tcpNodes[i];
                    // Sixteen bytes per node: the first 4 bytes of the address at 0..3, then port,
                    // inter-frame time, inter-frame time on slave change, connection timeout,
                    // retry timeout and receive timeout as 2 bytes each at 4..15.
                    byte[] nodeBytes = new byte[16];
                    Buffer.BlockCopy(tcpNode.IPAddress.GetAddressBytes(), 0, nodeBytes, 0, 4);
                    ushort[] values = { (ushort)tcpNode.Port, (ushort)tcpNode.TimeInterFrame, (ushort)tcpNode.TimeInterFrameOnSlvChg,
                                        (ushort)tcpNode.TimeoutConn, (ushort)tcpNode.TimeoutRetry, (ushort)tcpNode.TimeoutRx };
                    for (int v = 0; v < values.Length; v++)
                    {
                        Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes(values[v])), 0, nodeBytes, 4 + 2 * v, 2);
                    }
                    nodesArray.items[i] = new List<XblElement>() { new XblNode(1, (uint)nodeBytes.Length, nodeBytes) };
                    // Each array entry is finished before the next one starts, so the array's
                    // length covers every node added so far.
                    XBLParser.UpdateArrayLenghtAndData(ref nodesArray, i);
                }
                XblNode nodesNode = new XblNode(3, 0, null, true);
                nodesNode.Items.Add(nodesArray);
                XBLParser.UpdateNodeLenghtAndData(ref nodesNode);
                externalNode.Items.Add(nodesNode);

                // Devices are listed in GetEnabledDevices order, and objects and poll records
                // refer to a device by its position in this list. Enabling or disabling a device
                // shifts the positions of the devices after it.
                List<MbmDevice> enabledDevices = GetEnabledDevices();
                XblArray devicesArray = new XblArray(1, 0, null, true, enabledDevices.Count);
                for (int i = 0; i < enabledDevices.Count; i++)
                {
                    MbmDevice device = enabledDevices[i];
                    byte[] deviceBytes = new byte[4];
                    // Four bytes: node number, slave number and a 2-byte timeout.
                    deviceBytes[0] = (byte)device.NodeIndex;
                    deviceBytes[1] = (byte)device.SlaveIndex;
                    Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)device.Timeout)), 0, deviceBytes, 2, 2);
                    devicesArray.items[i] = new List<XblElement>() { new XblNode(1, 4, deviceBytes) };
                    // A device whose ErrExternalID is -1 has no item 2.
                    if (device.ErrExternalID != -1)
                    {
                        byte[] errID = JalvirixBinaryOps.GetExternalIdBytes(device.ErrExternalID, false);
                        devicesArray.items[i].Add(new XblNode(2, (uint)errID.Length, errID));
                    }
                    XBLParser.UpdateArrayLenghtAndData(ref devicesArray, i);
                }
                XblNode devicesNode = new XblNode(4, 0, null, true);
                devicesNode.Items.Add(devicesArray);
                XBLParser.UpdateNodeLenghtAndData(ref devicesNode);
                externalNode.Items.Add(devicesNode);

                // Objects come from _enabledMbmObjects in its current order, which must be the
                // SortForPolling order that the poll record indexes use.
                externalNode.Items.Add(CreateObjectsXBLNode(enabledDevices));

                // Seven bytes: 0 poll after write, 1 add read signal, 2..3 deadband, 4 poll
                // records on, 5 maximum registers per record, 6 read missing registers. Booleans
                // become 0 or 1.
                byte[] options = new byte[7];
                options[0] = Convert.ToByte(pollAfterWrite);
                options[1] = Convert.ToByte(addReadSignal);
                Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)deadband)), 0, options, 2, 2);
                options[4] = Convert.ToByte(pollRecordsEnabled);
                options[5] = (byte)pollRecordMaxReg;
                options[6] = Convert.ToByte(pollRecordMissReg);
                externalNode.Items.Add(new XblNode(6, (uint)options.Length, options));

                // Item 7 exists only when poll records are on. The options item carries the flag
                // either way.
                if (pollRecordsEnabled)
                {
                    externalNode.Items.Add(CreatePollRecordsXBLNode(enabledDevices));
                }
                XBLParser.UpdateNodeLenghtAndData(ref externalNode);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure while building is logged and reported with the resource message.
                // externalNode is null then, so the caller must check the result before using it.
                JalvirixLog.WriteError(ex);
                externalNode = null;
                messageError = QuameTix.Properties.Resources.error_createExternalXBLNode;
                return false;
            }
        }

        /// <summary>
        /// Enabled devices of the lines in use, serial line first and then node by node.
        /// </summary>
        public List<MbmDevice> GetEnabledDevices()
        {
            List<MbmDevice> devices = new List<MbmDevice>();
            // The same media rule as IsEnabledDevice: the serial line unless the media is TCP
            // only, and the nodes unless it is serial only.
            if (mediaType != 1)
            {
                devices.AddRange(_rtuDevices.Where(x => x.Enabled));
            }
            if (mediaType != 0)
            {
                foreach (MbmTcpNode tcpNode in _tcpNodes)
                {
                    devices.AddRange(tcpNode.ContainedDevices.Where(x => x.Enabled));
                }
            }
            return devices;
        }

        private static int GetEnabledDeviceIndex(List<MbmDevice> enabledDevices, int nodeIndex, int deviceIndex)
        {
            // -1 when the device is disabled, gone or on a line the media leaves out. The (byte)
            // cast in the callers turns that -1 into 255.
            return enabledDevices.FindIndex(x => x.NodeIndex == nodeIndex && x.Index == deviceIndex);
        }

        /// <summary>
        /// One item per enabled object: 1 device (position among the enabled devices), read and
        /// write function numbers, register (2 bytes), length, format and bit (255 for the whole
        /// value), 2 external id, 3 config id, 4 conversion id when there is one.
        /// </summary>
        private XblNode CreateObjectsXBLNode(List<MbmDevice> enabledDevices)
        {
            XblArray objectsArray = new XblArray(1, 0, null, true, _enabledMbmObjects.Count);
            for (int i = 0; i < _enabledMbmObjects.Count; i++)
            {
                MbmObject mbmObject = _enabledMbmObjects[i];
                // Eight bytes, laid out as the summary lists them. The register passes through
                // XBLParser.ReverseBytes and takes bytes 3..4.
                byte[] config = new byte[8];
                config[0] = (byte)GetEnabledDeviceIndex(enabledDevices, mbmObject.nodeIndex, mbmObject.deviceIndex);
                config[1] = JalvirixMb.GetReadFunctionNumber(mbmObject.function);
                // A read-only object gets 0 as its write function. Otherwise the write function is
                // chosen from the function and the number of registers the object spans.
                config[2] = mbmObject.readWrite == MbsReadWrite.READ ? (byte)0 : JalvirixMb.GetWriteFunctionNumber(mbmObject.function, mbmObject.RegistersCount());
                Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)mbmObject.register)), 0, config, 3, 2);
                config[5] = (byte)mbmObject.dataLength;
                config[6] = (byte)mbmObject.format;
                // A bit outside 0..254, including the -1 stored for "-", is sent as 255.
                config[7] = mbmObject.bit >= 0 && mbmObject.bit < 255 ? (byte)mbmObject.bit : (byte)255;
                objectsArray.items[i] = new List<XblElement>() { new XblNode(1, (uint)config.Length, config) };
                byte[] externalID = JalvirixBinaryOps.GetExternalIdBytes(mbmObject.externalID, mbmObject.useLinkTables);
                objectsArray.items[i].Add(new XblNode(2, (uint)externalID.Length, externalID));
                // The config id is sent as 2 bytes, taken as ushort, so the short value keeps its
                // low 16 bits.
                objectsArray.items[i].Add(new XblNode(3, 2, BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)mbmObject.configID))));
                // Both -1 and 255 mean no conversion, and then item 4 is left out.
                if (mbmObject.conversionID != -1 && mbmObject.conversionID != 255)
                {
                    objectsArray.items[i].Add(new XblNode(4, 1, new byte[] { (byte)mbmObject.conversionID }));
                }
                XBLParser.UpdateArrayLenghtAndData(ref objectsArray, i);
            }
            XblNode objectsNode = new XblNode(5, 0, null, true);
            objectsNode.Items.Add(objectsArray);
            XBLParser.UpdateNodeLenghtAndData(ref objectsNode);
            return objectsNode;
        }

        /// <summary>
        /// One 10-byte item per record: device (position among the enabled devices), function,
        /// first register, register count, first and last object (2 bytes each).
        /// </summary>
        private XblNode CreatePollRecordsXBLNode(List<MbmDevice> enabledDevices)
        {
            // Records are rebuilt from the current settings each time. Their indexes refer to the
            // sorted order computed on the next line.
            List<PollRecord> records = GenerateAllPollRecords(pollRecordMaxReg, pollRecordMissReg);
            List<MbmObject> sorted = SortForPolling(_enabledMbmObjects);
            XblArray recordsArray = new XblArray(1, 0, null, true, records.Count);
            for (int i = 0; i < records.Count; i++)
            {
                MbmObject first = sorted[records[i].indexFirst];
                byte[] record = new byte[10];
                // The device is taken from the record's first object, so it follows the enabled
                // device list like the object items do.
                record[0] = (byte)GetEnabledDeviceIndex(enabledDevices, first.nodeIndex, first.deviceIndex);
                record[1] = JalvirixMb.GetReadFunctionNumber(records[i].func);
                // The count is regStop - regStart + 1. Example: a record covering 10..13 sends
                // start 10 and count 4.
                ushort[] values = { (ushort)records[i].regStart, (ushort)(records[i].regStop - records[i].regStart + 1),
                                    (ushort)records[i].indexFirst, (ushort)records[i].indexLast };
                for (int v = 0; v < values.Length; v++)
                {
                    Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes(values[v])), 0, record, 2 + 2 * v, 2);
                }
                recordsArray.items[i] = new List<XblElement>() { new XblNode(1, (uint)record.Length, record) };
                XBLParser.UpdateArrayLenghtAndData(ref recordsArray, i);
            }
            XblNode recordsNode = new XblNode(7, 0, null, true);
            recordsNode.Items.Add(recordsArray);
            XBLParser.UpdateNodeLenghtAndData(ref recordsNode);
            return recordsNode;
        }

        #endregion

        #region Grid

        /// <summary>
        /// The columns are the ones created by InitializeDataColumns, and the order of this list
        /// must match the _COL_ constants.
        /// </summary>
        public override List<DataGridViewColumn> GetExternalCols()
        {
            return new List<DataGridViewColumn>()
            {
                ch_index, ch_device, ch_function, ch_register, ch_lenBits, ch_format, ch_bit, ch_rw
            };
        }

        public void InitializeDataColumns()
        {
            // The three text columns share one template cell. Each combo column gets its own
            // template with its own items.
            DataGridViewCell cellText = new DataGridViewTextBoxCell();
            // The index column holds configID + 1 and is hidden and read-only. AutoEnumRegisters
            // and CheckThisRow read the object position back from it.
            ch_index = NewColumn("Index", 55, cellText, true);
            ch_index.Visible = false;
            // The device combo starts with no items, because PopulateRow gives each device cell
            // the current device texts.
            ch_device = NewColumn("Device", 150, new DataGridViewComboBoxCell() { FlatStyle = FlatStyle.Flat }, false);
            ch_function = NewColumn("Function", 200, NewComboCell(JalvirixMb.FunctionDescriptions), false);
            ch_register = NewColumn("Register", 70, cellText, false);
            ch_lenBits = NewColumn("Length (bits)", 70, NewComboCell(LenBitsValues), false);
            ch_format = NewColumn("Format", 100, NewComboCell(JalvirixMb.FormatDescriptions), false);
            ch_bit = NewColumn("Bit", 45, cellText, false);
            ch_rw = NewColumn("R/W", 50, NewComboCell(JalvirixMb.ReadWriteDescriptions), false);
        }

        private static DataGridViewColumn NewColumn(string name, int width, DataGridViewCell template, bool readOnly)
        {
            return new DataGridViewColumn()
            {
                Name = name,
                Width = width,
                ReadOnly = readOnly,
                SortMode = DataGridViewColumnSortMode.Automatic,
                CellTemplate = template
            };
        }

        private static DataGridViewComboBoxCell NewComboCell(IEnumerable<string> items)
        {
            DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell();
            cell.FlatStyle = FlatStyle.Flat;
            cell.Items.AddRange(items.ToArray());
            return cell;
        }

        /// <summary>
        /// A value that is not among the items is added to them. A DataGridViewComboBoxCell whose
        /// value is not among its items raises a DataError when the grid shows it.
        /// </summary>
        private static DataGridViewComboBoxCell ComboCell(IEnumerable<string> items, string value)
        {
            DataGridViewComboBoxCell cell = NewComboCell(items);
            if (!cell.Items.Contains(value))
            {
                cell.Items.Add(value);
            }
            cell.Value = value;
            return cell;
        }

        /// <summary>
        /// Adds the eight cells of object i. The cells of virtual objects (a device's error signal)
        /// are read-only but the device.
        /// </summary>
        internal void PopulateRow(ref DataGridViewRow row, int i)
        {
            MbmObject mbmObject = _mbmObjects[i];
            // The external cells are appended after any cells the row already holds, so first is
            // their offset within the row.
            int first = row.Cells.Count;
            row.Cells.Add(new DataGridViewTextBoxCell() { Value = (mbmObject.configID + 1).ToString() });
            row.Cells.Add(ComboCell(GetAllDeviceTexts(), GetDeviceText(mbmObject.nodeIndex, mbmObject.deviceIndex)));
            // Enum values are shown through their description tables. A value with no description
            // is shown as its number (see GetItem).
            row.Cells.Add(ComboCell(JalvirixMb.FunctionDescriptions, GetItem(JalvirixMb.FunctionDescriptions, (int)mbmObject.function)));
            row.Cells.Add(new DataGridViewTextBoxCell() { Value = mbmObject.register.ToString() });
            row.Cells.Add(ComboCell(LenBitsValues, mbmObject.dataLength.ToString()));
            row.Cells.Add(ComboCell(JalvirixMb.FormatDescriptions, GetItem(JalvirixMb.FormatDescriptions, (int)mbmObject.format)));
            // Bits outside 0..254 are shown as "-". SaveThisRow and ExtractObjectInfoFromRow read
            // "-" back as -1.
            row.Cells.Add(new DataGridViewTextBoxCell() { Value = mbmObject.bit >= 0 && mbmObject.bit < 255 ? mbmObject.bit.ToString() : "-" });
            row.Cells.Add(ComboCell(JalvirixMb.ReadWriteDescriptions, GetItem(JalvirixMb.ReadWriteDescriptions, (int)mbmObject.readWrite)));
            row.Cells[first + _COL_INDEX].ReadOnly = true;
            if (mbmObject.isVirtual)
            {
                // Cells from the function column to the end of the row are locked, so a virtual
                // object can change only its device. The index cell is locked on every row.
                for (int c = first + _COL_FUNCTION; c < row.Cells.Count; c++)
                {
                    row.Cells[c].ReadOnly = true;
                }
            }
        }

        private static string GetItem(string[] items, int index)
        {
            // Example: a function value of 99 with fewer descriptions is shown as "99", and
            // ComboCell then adds "99" to that cell's items.
            return index >= 0 && index < items.Length ? items[index] : index.ToString();
        }

        public override void SaveThisRow(DataGridViewRow tempDataRow, int rowIndex)
        {
            // The edit is applied to a new object built from the stored one and stored only at the
            // end. tempDataRow is read at the column constants without an offset, so it must hold
            // only the external cells.
            MbmObject newObject = new MbmObject(_mbmObjects[rowIndex]);
            // A device text that matches no device leaves the object's node and device unchanged.
            if (ParseDeviceText(Convert.ToString(tempDataRow.Cells[_COL_DEVICE].Value), out int nodeIndex, out int deviceIndex))
            {
                newObject.nodeIndex = nodeIndex;
                newObject.deviceIndex = deviceIndex;
            }
            // Virtual objects keep every value but the device, matching the read-only cells set by
            // PopulateRow.
            if (!newObject.isVirtual)
            {
                newObject.function = (FunctionCodes)JalvirixMb.ParseDescription(JalvirixMb.FunctionDescriptions, Convert.ToString(tempDataRow.Cells[_COL_FUNCTION].Value));
                // Convert.ToInt32 throws on text that is not a number, so the cells are expected
                // to have passed CheckAllowedValue already.
                newObject.register = Convert.ToInt32(tempDataRow.Cells[_COL_REGISTER].Value);
                newObject.dataLength = Convert.ToInt32(tempDataRow.Cells[_COL_LENBITS].Value);
                newObject.format = (DataFormat)JalvirixMb.ParseDescription(JalvirixMb.FormatDescriptions, Convert.ToString(tempDataRow.Cells[_COL_FORMAT].Value));
                string bit = Convert.ToString(tempDataRow.Cells[_COL_BIT].Value);
                // "-" or an empty cell means no bit and is stored as -1.
                newObject.bit = bit == "-" || bit == "" ? -1 : Convert.ToInt32(bit);
                newObject.readWrite = (MbsReadWrite)JalvirixMb.ParseDescription(JalvirixMb.ReadWriteDescriptions, Convert.ToString(tempDataRow.Cells[_COL_RW].Value));
            }
            _mbmObjects[rowIndex] = newObject;
        }

        /// <summary>
        /// A wrong value in the changed cell is put back to the object's value and isCorrect is
        /// cleared.
        /// </summary>
        public override DataGridViewRow CheckThisRow(DataGridViewRow oldDataRow, int indexChanged, ref bool isCorrect)
        {
            // Index-column changes and columns outside the eight external ones are accepted as
            // they are.
            if (indexChanged <= _COL_INDEX || indexChanged >= columnsCount)
            {
                return oldDataRow;
            }
            if (!CheckAllowedValue(indexChanged, oldDataRow.Cells[indexChanged].Value, out string errorMessage, out RowValidation result))
            {
                isCorrect = false;
                // The object position is read from the hidden index cell (configID + 1). A number
                // outside the list leaves the wrong value in place, although isCorrect is still
                // cleared.
                int index = Convert.ToInt32(oldDataRow.Cells[_COL_INDEX].Value) - 1;
                if (index >= 0 && index < _mbmObjects.Count)
                {
                    // A row is built for the stored object only to copy the one cell back, so the
                    // other cells keep any edits made in the grid.
                    DataGridViewRow restored = new DataGridViewRow();
                    PopulateRow(ref restored, index);
                    oldDataRow.Cells[indexChanged].Value = restored.Cells[indexChanged].Value;
                }
            }
            return oldDataRow;
        }

        /// <summary>
        /// Each column's value is checked on its own. The index column and any other column number
        /// fall through with no message and pass.
        /// </summary>
        public override bool CheckAllowedValue(int columnIndex, object value, out string errorMessage, out RowValidation errorRow, List<object> args = null)
        {
            errorMessage = "";
            errorRow = RowValidation.OK;
            string text = Convert.ToString(value);
            int number;
            switch (columnIndex)
            {
                case _COL_DEVICE:
                    if (!ParseDeviceText(text, out int nodeIndex, out int deviceIndex))
                    {
                        errorMessage = "Unknown Modbus device";
                    }
                    break;
                case _COL_FUNCTION:
                    if (JalvirixMb.ParseDescription(JalvirixMb.FunctionDescriptions, text) == -1)
                    {
                        errorMessage = "Unknown Modbus function";
                    }
                    break;
                case _COL_REGISTER:
                    // Example: "70000" fails because it is greater than MAX_REGISTER, and "-1"
                    // fails as negative.
                    if (!Int32.TryParse(text, out number) || number < 0 || number > MAX_REGISTER)
                    {
                        errorMessage = "Register must be a number from 0 to " + MAX_REGISTER.ToString();
                    }
                    break;
                case _COL_LENBITS:
                    if (!LenBitsValues.Contains(text))
                    {
                        errorMessage = "Length must be 16, 32, 48 or 64 bits";
                    }
                    break;
                case _COL_FORMAT:
                    if (JalvirixMb.ParseDescription(JalvirixMb.FormatDescriptions, text) == -1)
                    {
                        errorMessage = "Unknown format";
                    }
                    break;
                case _COL_BIT:
                    // Only "-" or 0..15 pass. "-" is the text PopulateRow shows for no bit.
                    if (text != "-" && (!Int32.TryParse(text, out number) || number < 0 || number > 15))
                    {
                        errorMessage = "Bit must be '-' or a number from 0 to 15";
                    }
                    break;
                case _COL_RW:
                    if (JalvirixMb.ParseDescription(JalvirixMb.ReadWriteDescriptions, text) == -1)
                    {
                        errorMessage = "Access must be R, W or R/W";
                    }
                    break;
            }
            if (errorMessage != "")
            {
                errorRow = RowValidation.ERROR;
                return false;
            }
            return true;
        }

        internal bool CheckColumnMultiselect(int columnIndex)
        {
            // Every column but the index can be edited over a multi-cell selection.
            return columnIndex != _COL_INDEX;
        }

        internal void GetVisibleColumns(List<int> visibleCols, int offset)
        {
            // Adds offset + 1 to offset + 7, so the hidden index column is never listed as
            // visible.
            for (int c = _COL_DEVICE; c < columnsCount; c++)
            {
                visibleCols.Add(c + offset);
            }
        }

        internal bool VisibleSummaryCol(int index)
        {
            return index != _COL_INDEX;
        }

        public override bool SortByNumber(int index)
        {
            // Index and register cells sort as numbers. The other columns hold text.
            return index == _COL_INDEX || index == _COL_REGISTER;
        }

        /// <summary>
        /// Builds an object from the external cells of an imported row; offsetColumn is where they
        /// start. A device text that matches no device leaves the object without device (-1). A
        /// virtual object (a device's comm error) is fixed as well.
        /// </summary>
        internal MbmObject ExtractObjectInfoFromRow(DataGridViewRow row, int offsetColumn, int offsetCfgId, bool isVirtual = false)
        {
            // The returned flag is not checked, so a device text that matches nothing leaves
            // nodeIndex and deviceIndex at -1.
            ParseDeviceText(Convert.ToString(row.Cells[offsetColumn + _COL_DEVICE].Value), out int nodeIndex, out int deviceIndex);
            string bit = Convert.ToString(row.Cells[offsetColumn + _COL_BIT].Value);
            return new MbmObject()
            {
                configID = (short)offsetCfgId,
                externalID = (short)offsetCfgId,
                nodeIndex = nodeIndex,
                deviceIndex = deviceIndex,
                function = (FunctionCodes)JalvirixMb.ParseDescription(JalvirixMb.FunctionDescriptions, Convert.ToString(row.Cells[offsetColumn + _COL_FUNCTION].Value)),
                register = Convert.ToInt32(row.Cells[offsetColumn + _COL_REGISTER].Value),
                dataLength = Convert.ToInt32(row.Cells[offsetColumn + _COL_LENBITS].Value),
                format = (DataFormat)JalvirixMb.ParseDescription(JalvirixMb.FormatDescriptions, Convert.ToString(row.Cells[offsetColumn + _COL_FORMAT].Value)),
                bit = bit == "-" || bit == "" ? -1 : Convert.ToInt32(bit),
                readWrite = (MbsReadWrite)JalvirixMb.ParseDescription(JalvirixMb.ReadWriteDescriptions, Convert.ToString(row.Cells[offsetColumn + _COL_RW].Value)),
                isVirtual = isVirtual,
                isFixed = isVirtual
            };
        }

        internal RowValidation CheckThisExcelRow(DataGridViewRow tempRow, out string errorMessage)
        {
            errorMessage = "";
            // Stops at the first failing column and returns its result, so errorMessage names only
            // the first wrong value. The cells are read at the column constants without an offset.
            for (int c = _COL_DEVICE; c < columnsCount; c++)
            {
                if (!CheckAllowedValue(c, tempRow.Cells[c].Value, out errorMessage, out RowValidation result))
                {
                    return result;
                }
            }
            return RowValidation.OK;
        }

        #endregion

        #region Signals viewer

        /// <summary>
        /// Lines read "1MM:&lt;index&gt;=&lt;value&gt;", the index being the object's position among the
        /// enabled objects in hex.
        /// </summary>
        internal void ParseExternalChangeOfValue(string line, ref double value, ref int id)
        {
            // Example: "1MM:0000000A=3.5;x" gives index 10 and value 3.5. The text after the colon
            // is read as hex, and anything after ';' is dropped.
            string[] parts = line.Split('=');
            int index = int.Parse(parts[0].Split(':')[1], NumberStyles.HexNumber);
            // Maps the viewer's position back to the object's configID, so _enabledMbmObjects must
            // hold the same objects, in the same order, that were sent in the binary node.
            id = _enabledMbmObjects[index].configID;
            // The value is parsed with the invariant culture, so the decimal separator is always
            // '.'.
            value = double.Parse(parts[1].Split(';')[0], CultureInfo.InvariantCulture);
        }

        internal string CreateExternalAskValueLine(int objConfigID)
        {
            // An empty string is returned when the object is not among the enabled ones, because
            // the viewer cannot address it.
            int index = _enabledMbmObjects.FindIndex(x => x.configID == objConfigID);
            if (index == -1)
            {
                return "";
            }
            // Example: the object at position 10 gives "1MM:0000000A?". The hex position is padded
            // to 8 digits.
            return "1" + _myPrefix + ":" + index.ToString("X").PadLeft(8, '0') + "?";
        }

        internal string CreateExternalUpdateValueLine(string value, int objConfigID)
        {
            int index = _enabledMbmObjects.FindIndex(x => x.configID == objConfigID);
            // Read-only objects get an empty line as well, so no write is ever asked for them.
            if (index == -1 || _enabledMbmObjects[index].readWrite == MbsReadWrite.READ)
            {
                return "";
            }
            return "1" + _myPrefix + ":" + index.ToString("X").PadLeft(8, '0') + "=" + value;
        }

        #endregion

        #region Form

        public TreeNode GetDeviceTreeNode(MbmDevice device)
        {
            // The node text shows the device name with its slave number, for example "Pump (3)".
            // The check mark follows Enabled.
            return new TreeNode()
            {
                Name = device.Name,
                Text = device.Name + " (" + device.SlaveIndex.ToString() + ")",
                Checked = device.Enabled
            };
        }

        /// <summary>
        /// Fills the form: the serial settings, the options and the tree, the serial line first
        /// and one branch a TCP node after it. autoCheckNode stays set while the tree is filled, so
        /// that setting check marks is not taken for a user's click.
        /// </summary>
        internal void LoadFormOptions(frmExternalMBM form, Internal_Protocol internalProtocol)
        {
            // The form gets the device lists before the tree is built.
            form.InitializeDevicesArray(_rtuDevices, _tcpNodes);
            form.InitializeInternalProtocol(internalProtocol);
            form.autoCheckNode = true;

            form.cb_baudrate.Text = baudRate.ToString();
            form.cb_dataBits.Text = dataBits.ToString();
            form.cb_parity.SelectedIndex = parity;
            form.cb_stopBits.Text = stopBits.ToString();
            // The preset shown is chosen from all three serial settings together.
            // UpdateInfoExternal maps a chosen preset back to those settings.
            form.cb_dataType.SelectedIndex = JalvirixMb.GetDataTypeIndex(dataBits, parity, stopBits);
            form.nb_timeInterFrame.Value = timeInterFrame;
            form.cb_addReadSignal.Checked = addReadSignal;
            form.cb_pollAfterWrite.Checked = pollAfterWrite;
            form.nb_deadband.Value = deadband;
            form.cb_enablePollRecords.Checked = pollRecordsEnabled;
            form.rb_typeRTU.Checked = mediaType == 0;
            form.rb_typeTCP.Checked = mediaType == 1;
            form.rb_typeBoth.Checked = mediaType == 2;

            form.tv_devices.Nodes.Clear();
            // The serial line is always the first root, checked and in black. Node 0 of the tree
            // is the serial line, matching node number 0.
            form.tv_devices.Nodes.Add(new TreeNode("RTU") { Checked = true, ForeColor = Color.Black });
            AddDeviceNodes(form, form.tv_devices.Nodes[0], _rtuDevices);
            foreach (MbmTcpNode tcpNode in _tcpNodes)
            {
                TreeNode nodeTree = form.GetTCPNodeTreeNode(tcpNode);
                form.tv_devices.Nodes.Add(nodeTree);
                AddDeviceNodes(form, nodeTree, tcpNode.ContainedDevices);
            }
            form.tv_devices.ExpandAll();
            form.tv_devices.SelectedNode = form.tv_devices.Nodes[0];
            form.tv_devices.SelectedNodes = new List<TreeNode>() { form.tv_devices.Nodes[0] };
            // Greys out and selects the lines as the media shows them; the media it reports back
            // is the one just loaded.
            form.SelectMBMType();
            form.autoCheckNode = false;
        }

        /// <summary>
        /// Check marks are set through tv_devices.SetChecked with the tree's own states rather than
        /// through TreeNode.Checked alone.
        /// </summary>
        private void AddDeviceNodes(frmExternalMBM form, TreeNode parent, List<MbmDevice> devices)
        {
            foreach (MbmDevice device in devices)
            {
                TreeNode deviceNode = GetDeviceTreeNode(device);
                parent.Nodes.Add(deviceNode);
                form.tv_devices.SetChecked(deviceNode, device.Enabled ? TriStateTreeView.CheckState.Checked : TriStateTreeView.CheckState.Unchecked);
            }
        }

        /// <summary>
        /// Stores the value of the form control that raised the change; true when it changed.
        /// </summary>
        internal bool UpdateInfoExternal(Control control)
        {
            int oldValue;
            // The control's Name selects the setting. An unknown name changes nothing and returns
            // false.
            switch (control.Name)
            {
                case "cb_baudrate":
                    oldValue = baudRate;
                    // Convert.ToInt32 throws on text that is not a number, such as an empty combo
                    // box.
                    baudRate = Convert.ToInt32(control.Text);
                    return oldValue != baudRate;
                case "cb_dataBits":
                    oldValue = dataBits;
                    dataBits = Convert.ToInt32(control.Text);
                    return oldValue != dataBits;
                case "cb_parity":
                    oldValue = parity;
                    parity = ((ComboBox)control).SelectedIndex;
                    return oldValue != parity;
                case "cb_stopBits":
                    oldValue = stopBits;
                    stopBits = Convert.ToInt32(control.Text);
                    return oldValue != stopBits;
                case "cb_dataType":
                    // Maps a preset to its parity: presets 0 and 3 give 0, preset 1 gives 2 and
                    // preset 2 gives 1. Every preset uses 8 data bits, and preset 3 alone uses 2
                    // stop bits.
                    int[] parities = { 0, 2, 1, 0 };
                    int preset = ((ComboBox)control).SelectedIndex;
                    if (preset < 0 || preset >= parities.Length)
                    {
                        return false;
                    }
                    // changed is worked out before the fields are overwritten. Example: with 8
                    // data bits, parity 0 and 1 stop bit, choosing preset 0 returns false, and
                    // preset 3 returns true.
                    bool changed = dataBits != 8 || parity != parities[preset] || stopBits != (preset == 3 ? 2 : 1);
                    dataBits = 8;
                    parity = parities[preset];
                    stopBits = preset == 3 ? 2 : 1;
                    return changed;
                case "nb_timeInterFrame":
                    oldValue = timeInterFrame;
                    // The NumericUpDown decimal value is cut to an int.
                    timeInterFrame = (int)((NumericUpDown)control).Value;
                    return oldValue != timeInterFrame;
                case "nb_deadband":
                    oldValue = deadband;
                    deadband = (int)((NumericUpDown)control).Value;
                    return oldValue != deadband;
                case "cb_addReadSignal":
                    bool oldRead = addReadSignal;
                    addReadSignal = ((CheckBox)control).Checked;
                    return oldRead != addReadSignal;
                case "cb_pollAfterWrite":
                    bool oldPoll = pollAfterWrite;
                    pollAfterWrite = ((CheckBox)control).Checked;
                    return oldPoll != pollAfterWrite;
                case "cb_enablePollRecords":
                    bool oldRecords = pollRecordsEnabled;
                    pollRecordsEnabled = ((CheckBox)control).Checked;
                    return oldRecords != pollRecordsEnabled;
            }
            return false;
        }

        #endregion
    }
}
