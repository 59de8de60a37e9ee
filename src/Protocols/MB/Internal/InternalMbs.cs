/*
 * Holds the Modbus slave settings and register map of a project and moves them between the project
 * XML (ParseProtocolXML, GetXMLProtocol), the binary XBL block sent to the device
 * (CreateInternalXBLNode, read back by UpdateParametersFromXBL), the signals grid and the settings
 * form. MbsObjects is the full map that is edited in the grid and saved to XML. EnabledMbsObjects
 * is the subset sent to the device. The XBL register array and the viewer lines both address a
 * register by its position in EnabledMbsObjects, so that list must be filled before the block is
 * built and kept unchanged while values are viewed. Grid rows carry a register's cells in _COL_
 * order, and the shown row number is configID + 1, which the restore and auto-numbering paths turn
 * back into a list index.
 */
using QuameTix.JalvirixUtils;
using QuameTix.Protocols.BAC;
using QuameTix.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols.MB.Internal
{
    /// <summary>
    /// Modbus slave side of a project: the serial and TCP settings of the slave and its register
    /// map (MbsObjects). As the extra protocol of a BACnet project (isServer) it publishes the
    /// BACnet objects as registers, one or two a signal depending on FormatExtra.
    /// </summary>
    public partial class InternalMbs : InternalProtocol
    {
        #region Constants

        /// <summary>
        /// Positions of a register's cells inside its own block of grid cells. AddObjectCells adds
        /// cells in this order and GetInternalCols returns columns in it, so the three must change
        /// together; grids that show other columns first pass an offset.
        /// </summary>
        public const int _COL_CONFIGID = 0;
        public const int _COL_ENABLED = 1;
        public const int _COL_DESCRIPTION = 2;
        public const int _COL_ADDRESS = 3;
        public const int _COL_LENBITS = 4;
        public const int _COL_FORMAT = 5;
        public const int _COL_BIT = 6;
        public const int _COL_RW = 7;

        /// <summary>
        /// Highest Modbus register address. It bounds addresses typed in the grid, auto-numbered
        /// ranges and the last register a signal spans in CheckProjectObjects.
        /// </summary>
        public const int MAX_ADDRESS = 65535;
        public const int MAX_LENGTH_DESCRIPTION = 255;
        /// <summary>
        /// Bit value meaning "the whole register"; 255 and -1 are both taken as no bit.
        /// </summary>
        public const int NO_BIT = -1;

        /// <summary>
        /// Allowed lengths, shared by the length combo cells and by the length check in
        /// CheckAllowedValue.
        /// </summary>
        private static readonly string[] LenBitsValues = { "1", "16", "32" };

        #endregion

        #region Fields

        /// <summary>
        /// Set only by the constructor; when true, the XBL block also carries FormatExtra as tag 9.
        /// </summary>
        private readonly bool _isServer;
        private readonly string _myTabName = "Modbus Slave";
        private readonly string _myPrefix = "MS";

        private DataGridViewColumn ch_number;
        private DataGridViewColumn ch_active;
        private DataGridViewColumn ch_description;
        private DataGridViewColumn ch_address;
        private DataGridViewColumn ch_lenBits;
        private DataGridViewColumn ch_format;
        private DataGridViewColumn ch_bit;
        private DataGridViewColumn ch_rw;

        /// <summary>
        /// Number of register cells per row. PopulateRow and PopulateExtraRow count back from the
        /// row end by this number, and CheckThisExcelRow loops up to it, so it must equal the
        /// number of _COL_ constants and of cells AddObjectCells adds.
        /// </summary>
        public int columnsCount = 8;

        #endregion

        #region Properties

        /// <summary>
        /// Instance access to the column constants, for callers that hold the protocol as an
        /// object.
        /// </summary>
        public int COL_CONFIGID { get { return _COL_CONFIGID; } }
        public int COL_ENABLED { get { return _COL_ENABLED; } }
        public int COL_DESCRIPTION { get { return _COL_DESCRIPTION; } }
        public int COL_ADDRESS { get { return _COL_ADDRESS; } }
        public int COL_LENBITS { get { return _COL_LENBITS; } }
        public int COL_FORMAT { get { return _COL_FORMAT; } }
        public int COL_BIT { get { return _COL_BIT; } }
        public int COL_RW { get { return _COL_RW; } }

        /// <summary>
        /// Full register map saved to XML and edited in the grid; ParseProtocolXML replaces the
        /// list instead of clearing it.
        /// </summary>
        public List<MbsObject> MbsObjects { get; set; }
        /// <summary>
        /// Registers that reach the device: the XBL array, the viewer lines and PopulateExtraRow
        /// all index or search this list.
        /// </summary>
        public List<MbsObject> EnabledMbsObjects { get; set; }
        public List<MbsObject> MbsObjectsForRestore { get; set; }
        /// <summary>
        /// Set to the number of parsed signals by ParseProtocolXML.
        /// </summary>
        public int ObjectsCount { get; set; }
        public int MaxObjects { get; set; }

        public int SlaveNumber { get; set; }
        /// <summary>
        /// 0 serial (RTU), 1 TCP, 2 both.
        /// </summary>
        public short Media { get; set; }
        /// <summary>
        /// 0 RS-485, 1 RS-232.
        /// </summary>
        public short ConnectionType { get; set; }
        public int BaudRate { get; set; }
        public int DataBits { get; set; }
        /// <summary>
        /// 0 none, 1 odd, 2 even.
        /// </summary>
        public int Parity { get; set; }
        public int StopBits { get; set; }
        public int TcpPort { get; set; }
        /// <summary>
        /// Minutes without a request after which the TCP connection is closed; 0 disables it.
        /// </summary>
        public int KeepAlive { get; set; }
        /// <summary>
        /// 0 big endian, 1 little endian, 2 word swapped.
        /// </summary>
        public short ByteOrder { get; set; }
        public bool IsUpdateCOV { get; set; }
        public MBSAddressMode AddressMode { get; set; }
        public bool CommLossEnabled { get; set; }
        /// <summary>
        /// Seconds without a Modbus request after which the communication is reported lost.
        /// </summary>
        public int CommLossTimeout { get; set; }
        /// <summary>
        /// Register format of the published BACnet objects: 0 one 16-bit register, 1 a 32-bit
        /// float in two registers.
        /// </summary>
        public int FormatExtra { get; set; }
        /// <summary>
        /// False when the gateway has no serial port for the slave: the media is then TCP only.
        /// </summary>
        public bool RtuEnabled { get; set; }

        /// <summary>
        /// The serial settings must be a valid frame and the slave number a valid Modbus address.
        /// </summary>
        public bool CheckMBSParams
        {
            get
            {
                // 1 to 247 is the range a Modbus slave may answer to; 0 is the broadcast address
                // and higher numbers are reserved.
                if (SlaveNumber < 1 || SlaveNumber > 247)
                {
                    return false;
                }
                if (DataBits != 7 && DataBits != 8)
                {
                    return false;
                }
                if (StopBits != 1 && StopBits != 2)
                {
                    return false;
                }
                // Parity and baud rate are not examined; a port of 0 or one above 65535 fails.
                return TcpPort > 0 && TcpPort <= 65535;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// AutoEnumRegisters raises UpdateObjectInDataGridView with a CellModificationModel as the
        /// sender.
        /// </summary>
        public event EventHandler UpdateObjectInDataGridView;
        public event EventHandler AutoEnumRegistersHandler;

        #endregion

        #region Constructor

        /// <summary>
        /// The defaults describe a TCP slave with number 1 on port 502, serial settings of 9600
        /// baud, 8 data bits, no parity and 1 stop bit, a 10-minute keep alive and a 60-second loss
        /// timeout.
        /// </summary>
        public InternalMbs(bool isServer = false, bool initializeForm = true)
        {
            _isServer = isServer;
            MbsObjects = new List<MbsObject>();
            EnabledMbsObjects = new List<MbsObject>();
            MbsObjectsForRestore = new List<MbsObject>();
            MaxObjects = -1;

            SlaveNumber = 1;
            Media = 1;
            ConnectionType = 0;
            BaudRate = 9600;
            DataBits = 8;
            Parity = 0;
            StopBits = 1;
            TcpPort = 502;
            KeepAlive = 10;
            ByteOrder = 0;
            IsUpdateCOV = false;
            AddressMode = MBSAddressMode.FIXED;
            CommLossTimeout = 60;
            RtuEnabled = true;

            // Builds the column objects once; GetInternalCols hands out these same instances.
            InitializeDataColumns();
        }

        #endregion

        #region Objects

        /// <summary>
        /// Appends a register to MbsObjects. conversionID, when not -1, is added as the object's
        /// first operation.
        /// </summary>
        public void CreateMBSObject(int configID, int externalID, string description, bool isEnabled, int lenBits, int format, int address, int bit, int readWrite,
                                    bool isFixed = false, bool isVirtual = false, bool isGeneral = false, int conversionID = -1, bool conversionInverted = false)
        {
            // configID is narrowed to short, so values beyond 32767 wrap; readWrite is taken as
            // the raw enum number without a range check.
            MbsObject newObject = new MbsObject()
            {
                configID = (short)configID,
                externalID = externalID,
                description = description,
                isEnabled = isEnabled,
                lenBits = lenBits,
                format = format,
                address = address,
                bit = bit,
                readWrite = (MbsReadWrite)readWrite,
                isFixed = isFixed,
                isVirtual = isVirtual,
                isGeneral = isGeneral
            };
            // -1 means no conversion; any other id becomes an entry appended to the new object's
            // operation list.
            if (conversionID != -1)
            {
                newObject.operationIDs.Add(new ConversionId() { ConversionIndex = (short)conversionID, IsInverted = conversionInverted });
            }
            MbsObjects.Add(newObject);
        }

        /// <summary>
        /// Publishes a BACnet object as a register at the given address: an input is only read, any
        /// other object is also written; FormatExtra decides between one 16-bit register and a
        /// 32-bit float in two. The register keeps the object's ids and flags, and a copy of it is
        /// returned.
        /// </summary>
        internal MbsObject CreateMBSObjectExtra(BACNetSrvObject bacObject, int register)
        {
            // Inputs are published with the read function and all other objects with the write
            // one; the FunctionCodes value is passed on as the register's access number.
            FunctionCodes function = JalvirixBACnet.ObjectIsInput(bacObject) ? FunctionCodes.READ_HOLDING_REGISTER : FunctionCodes.WRITE_HOLDING_REGISTER;
            // Example: FormatExtra 0 gives lenBits 16 and SHORT; any other value, such as 1, gives
            // 32 and FLOAT.
            int length = FormatExtra == 0 ? 16 : 32;
            DataFormat format = FormatExtra == 0 ? DataFormat.SHORT : DataFormat.FLOAT;
            CreateMBSObject(bacObject.ConfigID, bacObject.ExternalID, "", bacObject.Active, length, (int)format, register, NO_BIT, (int)function,
                            bacObject.IsFixed, bacObject.IsVirtual, bacObject.IsGeneral, bacObject.ConversionID);
            // Returns a new object built from the appended entry, not the list entry itself, so
            // the caller gets its own instance.
            return new MbsObject(MbsObjects.Last());
        }

        /// <summary>
        /// Shifts configID and externalID of every object after offset by increment, to make room
        /// for signals inserted at offset + 1.
        /// </summary>
        internal void IncrementIdxConfig(int offset, int increment = 1)
        {
            // Entries are chosen by list position (i > offset), not by their configID value.
            // Example: offset 4 with increment 2 moves the entry at position 5 from configID 5 to
            // 7 and leaves positions 0 to 4 alone.
            for (int i = offset + 1; i < MbsObjects.Count; i++)
            {
                MbsObjects[i].configID = (short)(MbsObjects[i].configID + increment);
                MbsObjects[i].externalID += increment;
            }
        }

        internal bool CheckMinimumObjectEnabled()
        {
            // False for a null list, an empty list or one in which every register is disabled.
            return MbsObjects != null && MbsObjects.Exists(x => x.isEnabled);
        }

        /// <summary>
        /// Two enabled signals may not share a register unless each takes its own bit of it. A
        /// 32-bit signal takes its address and the next one. Returns "0" when the map is valid;
        /// otherwise the message, with firstError set to the configID of the second signal of the
        /// first clash.
        /// </summary>
        internal string CheckProjectObjects(List<MbsObject> objects, ref int firstError)
        {
            // Sorting by address, then by configID, places overlapping registers next to each
            // other. Each register is then compared only with the ones that follow it and start
            // inside its span, and on a tie the later-numbered signal is the one reported.
            List<MbsObject> sorted = objects.OrderBy(x => x.address).ThenBy(x => x.configID).ToList();
            for (int i = 0; i < sorted.Count; i++)
            {
                // A register spans address to address + RegistersCount() - 1, and the whole span
                // must lie in 0..MAX_ADDRESS. Example: with RegistersCount() returning 2 at
                // address 65535, the span ends at 65536 and is rejected.
                if (sorted[i].address < 0 || sorted[i].address + sorted[i].RegistersCount() - 1 > MAX_ADDRESS)
                {
                    firstError = sorted[i].configID;
                    return "Register address out of range";
                }
                // The inner loop stops at the first register that starts past the span end; the
                // sort makes every later one start past it too.
                for (int j = i + 1; j < sorted.Count && sorted[j].address <= sorted[i].address + sorted[i].RegistersCount() - 1; j++)
                {
                    // Sharing is allowed only when both signals use a single bit of the same
                    // register and the bits differ. Example: two signals at 10 with bits 3 and 5
                    // pass; bit 3 next to a whole-register signal at 10, or bit 3 twice, is a
                    // clash.
                    bool bothBits = HasBit(sorted[i]) && HasBit(sorted[j]) && sorted[i].address == sorted[j].address;
                    if (!bothBits || sorted[i].bit == sorted[j].bit)
                    {
                        firstError = sorted[j].configID;
                        return "Register address " + sorted[j].address.ToString() + " repeated";
                    }
                }
            }
            // Success is signalled by the text "0", not by an empty string.
            return "0";
        }

        private static bool HasBit(MbsObject mbsObject)
        {
            // Bits 0 to 254 count as a bit; -1 (NO_BIT) and 255 both mean the whole register,
            // which matches the 255 written to the device in CreateObjectsXBLNode.
            return mbsObject.bit >= 0 && mbsObject.bit < 255;
        }

        public override bool GetWriteEnabled(int index)
        {
            // Any access other than read-only counts as writable.
            return MbsObjects[index].readWrite != MbsReadWrite.READ;
        }

        #endregion

        #region XML

        internal void ParseProtocolXML(XmlNode node)
        {
            // These elements are required: SelectSingleNode returns null for a missing one, and
            // reading InnerText then throws. Booleans go through Convert.ToBoolean, which accepts
            // the "True"/"False" text that GetXMLProtocol writes.
            SlaveNumber = Convert.ToInt32(node.SelectSingleNode("SlaveNumber").InnerText);
            Media = Convert.ToInt16(node.SelectSingleNode("Media").InnerText);
            ConnectionType = Convert.ToInt16(node.SelectSingleNode("ConnectionType").InnerText);
            BaudRate = Convert.ToInt32(node.SelectSingleNode("BaudRate").InnerText);
            DataBits = Convert.ToInt32(node.SelectSingleNode("DataBits").InnerText);
            Parity = Convert.ToInt32(node.SelectSingleNode("Parity").InnerText);
            StopBits = Convert.ToInt32(node.SelectSingleNode("StopBits").InnerText);
            TcpPort = Convert.ToInt32(node.SelectSingleNode("TcpPort").InnerText);
            KeepAlive = Convert.ToInt32(node.SelectSingleNode("KeepAlive").InnerText);
            ByteOrder = Convert.ToInt16(node.SelectSingleNode("ByteOrder").InnerText);
            IsUpdateCOV = Convert.ToBoolean(node.SelectSingleNode("UpdateCOV").InnerText);
            // The last four settings may be absent from the file, and then they take the given
            // defaults.
            AddressMode = (MBSAddressMode)Convert.ToInt32(JalvirixXML.GetInnerTextWithDefault(node, "AddressMode", "0"));
            CommLossEnabled = Convert.ToBoolean(JalvirixXML.GetInnerTextWithDefault(node, "CommLossEnabled", "False"));
            CommLossTimeout = Convert.ToInt32(JalvirixXML.GetInnerTextWithDefault(node, "CommLossTimeout", "60"));
            FormatExtra = Convert.ToInt32(JalvirixXML.GetInnerTextWithDefault(node, "FormatExtra", "0"));

            // The register list is replaced, not added to; without a Signals element it ends up
            // empty.
            MbsObjects = new List<MbsObject>();
            XmlNode signals = node.SelectSingleNode("Signals");
            if (signals != null)
            {
                foreach (XmlNode signal in signals.SelectNodes("Signal"))
                {
                    MbsObjects.Add(ParseMbsObject(signal));
                }
            }
            ObjectsCount = MbsObjects.Count;
        }

        /// <summary>
        /// Reads a "Signal" element written by MbsObject.ToXML.
        /// </summary>
        private static MbsObject ParseMbsObject(XmlNode node)
        {
            // The Virtual element carries three flags as attributes; its Status attribute is the
            // one that becomes isVirtual.
            XmlNode flags = node.SelectSingleNode("Virtual");
            return new MbsObject()
            {
                configID = Convert.ToInt16(node.SelectSingleNode("idxConfig").InnerText),
                externalID = Convert.ToInt32(node.SelectSingleNode("idxExternal").InnerText),
                description = node.SelectSingleNode("Description").InnerText,
                isEnabled = Convert.ToBoolean(node.SelectSingleNode("Active").InnerText),
                lenBits = Convert.ToInt32(node.SelectSingleNode("LenBits").InnerText),
                format = Convert.ToInt32(node.SelectSingleNode("Format").InnerText),
                address = Convert.ToInt32(node.SelectSingleNode("Address").InnerText),
                bit = Convert.ToInt32(node.SelectSingleNode("Bit").InnerText),
                readWrite = (MbsReadWrite)Convert.ToInt32(node.SelectSingleNode("ReadWrite").InnerText),
                filterIDs = JalvirixConversion.ParseConversionIDs(node.SelectSingleNode("IdxFilters").InnerText),
                operationIDs = JalvirixConversion.ParseConversionIDs(node.SelectSingleNode("IdxOperations").InnerText),
                isVirtual = Convert.ToBoolean(flags.Attributes["Status"].Value),
                isFixed = Convert.ToBoolean(flags.Attributes["Fixed"].Value),
                isGeneral = Convert.ToBoolean(flags.Attributes["General"].Value)
            };
        }

        /// <summary>
        /// Writes the same element names that ParseProtocolXML reads, in the forms it reads them:
        /// numbers as integers, AddressMode as its number and booleans as "True"/"False". The
        /// elements are appended to the node passed in, and that node is returned.
        /// </summary>
        internal XmlElement GetXMLProtocol(XmlElement node, XmlDocument xDoc)
        {
            MbsObject.AddElement(xDoc, node, "SlaveNumber", SlaveNumber.ToString());
            MbsObject.AddElement(xDoc, node, "Media", Media.ToString());
            MbsObject.AddElement(xDoc, node, "ConnectionType", ConnectionType.ToString());
            MbsObject.AddElement(xDoc, node, "BaudRate", BaudRate.ToString());
            MbsObject.AddElement(xDoc, node, "DataBits", DataBits.ToString());
            MbsObject.AddElement(xDoc, node, "Parity", Parity.ToString());
            MbsObject.AddElement(xDoc, node, "StopBits", StopBits.ToString());
            MbsObject.AddElement(xDoc, node, "TcpPort", TcpPort.ToString());
            MbsObject.AddElement(xDoc, node, "KeepAlive", KeepAlive.ToString());
            MbsObject.AddElement(xDoc, node, "ByteOrder", ByteOrder.ToString());
            MbsObject.AddElement(xDoc, node, "UpdateCOV", IsUpdateCOV.ToString());
            MbsObject.AddElement(xDoc, node, "AddressMode", ((int)AddressMode).ToString());
            MbsObject.AddElement(xDoc, node, "CommLossEnabled", CommLossEnabled.ToString());
            MbsObject.AddElement(xDoc, node, "CommLossTimeout", CommLossTimeout.ToString());
            MbsObject.AddElement(xDoc, node, "FormatExtra", FormatExtra.ToString());

            // Every register is saved, enabled or not, as one Signal element.
            XmlElement signals = xDoc.CreateElement("Signals");
            foreach (MbsObject mbsObject in MbsObjects)
            {
                signals.AppendChild(mbsObject.ToXML(xDoc));
            }
            node.AppendChild(signals);
            return node;
        }

        #endregion

        #region XBL

        /// <summary>
        /// Builds the slave block as node tag 2: 1 slave number, 2 media, 3 serial settings, 4 TCP
        /// settings, 5 byte order, 6 update mode, 7 communication loss, 8 the registers and, for
        /// the published BACnet objects, 9 their format. EnabledMbsObjects must be filled (by the
        /// project's PreXBLActions) before this runs.
        /// </summary>
        public override bool CreateInternalXBLNode(out XblNode internalNode, out string messageError)
        {
            messageError = "";
            try
            {
                // Each leaf is built from a tag, a byte count and its bytes. Container nodes start
                // empty and get their size from UpdateNodeLenghtAndData, which is called only
                // after their last child is added. The byte casts keep only the low eight bits.
                internalNode = new XblNode(2, 0, null, true);
                internalNode.Items.Add(new XblNode(1, 1, new byte[] { (byte)SlaveNumber }));
                internalNode.Items.Add(new XblNode(2, 1, new byte[] { (byte)Media }));

                XblNode rtuNode = new XblNode(3, 0, null, true);
                // Multi-byte numbers go through ReverseBytes before BitConverter.GetBytes.
                // UpdateParametersFromXBL applies ReverseBytes again after BitConverter.ToUInt32
                // or ToUInt16, so writer and reader must keep the same width and the same
                // treatment.
                rtuNode.Items.Add(new XblNode(1, 4, BitConverter.GetBytes(XBLParser.ReverseBytes((uint)BaudRate))));
                rtuNode.Items.Add(new XblNode(2, 1, new byte[] { (byte)DataBits }));
                rtuNode.Items.Add(new XblNode(3, 1, new byte[] { (byte)Parity }));
                rtuNode.Items.Add(new XblNode(4, 1, new byte[] { (byte)StopBits }));
                rtuNode.Items.Add(new XblNode(5, 1, new byte[] { (byte)ConnectionType }));
                XBLParser.UpdateNodeLenghtAndData(ref rtuNode);
                internalNode.Items.Add(rtuNode);

                XblNode tcpNode = new XblNode(4, 0, null, true);
                // Port and keep alive are cut to 16 bits; CheckMBSParams keeps the port within 1
                // to 65535.
                tcpNode.Items.Add(new XblNode(1, 2, BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)TcpPort))));
                tcpNode.Items.Add(new XblNode(2, 2, BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)KeepAlive))));
                XBLParser.UpdateNodeLenghtAndData(ref tcpNode);
                internalNode.Items.Add(tcpNode);

                internalNode.Items.Add(new XblNode(5, 1, new byte[] { (byte)ByteOrder }));
                internalNode.Items.Add(new XblNode(6, 1, BitConverter.GetBytes(IsUpdateCOV)));

                // Tag 7 packs three bytes: byte 0 holds the enabled flag as 1 or 0, and bytes 1
                // and 2 hold the timeout. Example: enabled with 60 seconds gives 1 followed by the
                // two bytes of 60, and the reader takes the timeout from offset 1.
                byte[] commLoss = new byte[3];
                commLoss[0] = Convert.ToByte(CommLossEnabled);
                Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)CommLossTimeout)), 0, commLoss, 1, 2);
                internalNode.Items.Add(new XblNode(7, 3, commLoss));

                internalNode.Items.Add(CreateObjectsXBLNode());
                // Only the BACnet server variant sends the format of its published registers.
                if (_isServer)
                {
                    internalNode.Items.Add(new XblNode(9, 1, new byte[] { (byte)FormatExtra }));
                }
                // The outer node is sized last, once the register array and the optional tag 9 are
                // in place.
                XBLParser.UpdateNodeLenghtAndData(ref internalNode);
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                internalNode = null;
                messageError = QuameTix.Properties.Resources.error_createInternalXBLNode;
                return false;
            }
        }

        /// <summary>
        /// Takes the settings back from the node written by CreateInternalXBLNode: slave number,
        /// media, serial and TCP parameters, byte order, update mode, communication loss and the
        /// format for servers. The registers are left as they are.
        /// </summary>
        internal void UpdateParametersFromXBL(XblNode mbsXBL)
        {
            // Tags not listed here, including the register array under tag 8, are skipped, so only
            // settings change. Tags 3 and 4 must be nested nodes, because their items are cast to
            // XblNode.
            foreach (XblElement item in mbsXBL.Items)
            {
                switch (item.tagId)
                {
                    case 1:
                        // Single-byte values are widened as they are, from 0 to 255, with no range
                        // check here.
                        SlaveNumber = item.rawContent[0];
                        break;
                    case 2:
                        Media = item.rawContent[0];
                        break;
                    case 3:
                        foreach (XblElement rtuItem in ((XblNode)item).Items)
                        {
                            switch (rtuItem.tagId)
                            {
                                case 1:
                                    BaudRate = (int)XBLParser.ReverseBytes(BitConverter.ToUInt32(rtuItem.rawContent, 0));
                                    break;
                                case 2:
                                    DataBits = rtuItem.rawContent[0];
                                    break;
                                case 3:
                                    Parity = rtuItem.rawContent[0];
                                    break;
                                case 4:
                                    StopBits = rtuItem.rawContent[0];
                                    break;
                                case 5:
                                    ConnectionType = rtuItem.rawContent[0];
                                    break;
                            }
                        }
                        break;
                    case 4:
                        foreach (XblElement tcpItem in ((XblNode)item).Items)
                        {
                            switch (tcpItem.tagId)
                            {
                                case 1:
                                    TcpPort = XBLParser.ReverseBytes(BitConverter.ToUInt16(tcpItem.rawContent, 0));
                                    break;
                                case 2:
                                    KeepAlive = XBLParser.ReverseBytes(BitConverter.ToUInt16(tcpItem.rawContent, 0));
                                    break;
                            }
                        }
                        break;
                    case 5:
                        ByteOrder = item.rawContent[0];
                        break;
                    case 6:
                        IsUpdateCOV = item.rawContent[0] != 0;
                        break;
                    case 7:
                        CommLossEnabled = item.rawContent[0] != 0;
                        // Same layout as written: the flag at byte 0 and the timeout from offset
                        // 1.
                        CommLossTimeout = XBLParser.ReverseBytes(BitConverter.ToUInt16(item.rawContent, 1));
                        break;
                    // Read whenever it is present, whether or not this instance is the server
                    // variant.
                    case 9:
                        FormatExtra = item.rawContent[0];
                        break;
                }
            }
        }

        /// <summary>
        /// One array item per enabled register: 1 address (2 bytes) and bit (1 byte, 255 for the
        /// whole register), 2 length in bits, format and access (1 byte each), 3 external id, 4
        /// config id, 5 conversion id when there is one.
        /// </summary>
        private XblNode CreateObjectsXBLNode()
        {
            // Tag 8 holds one array of EnabledMbsObjects.Count items. Each item is a list of the
            // tagged elements below, and it is sized right after it is filled.
            XblNode objectsNode = new XblNode(8, 0, null, true);
            XblArray objectsArray = new XblArray(1, 0, null, true, EnabledMbsObjects.Count);
            for (int i = 0; i < EnabledMbsObjects.Count; i++)
            {
                MbsObject mbsObject = EnabledMbsObjects[i];
                objectsArray.items[i] = new List<XblElement>();

                byte[] addressBytes = new byte[3];
                // Example: address 300 with bit 4 gives the two bytes of 300 as prepared by
                // ReverseBytes, followed by 4; a whole-register signal ends in 255 instead.
                Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)mbsObject.address)), 0, addressBytes, 0, 2);
                addressBytes[2] = HasBit(mbsObject) ? (byte)mbsObject.bit : (byte)255;
                objectsArray.items[i].Add(new XblNode(1, 3, addressBytes));

                // Each of the three values is cut to one byte.
                objectsArray.items[i].Add(new XblNode(2, 3, new byte[] { (byte)mbsObject.lenBits, (byte)mbsObject.format, (byte)mbsObject.readWrite }));

                // The external id's bytes, and so this element's length, come from
                // GetExternalIdBytes.
                byte[] externalID = JalvirixBinaryOps.GetExternalIdBytes(mbsObject.externalID, mbsObject.useLinkTables);
                objectsArray.items[i].Add(new XblNode(3, (uint)externalID.Length, externalID));

                objectsArray.items[i].Add(new XblNode(4, 2, BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)mbsObject.configID))));

                // Both -1 and 255 mean no conversion, and then tag 5 is left out of the item.
                if (mbsObject.conversionID != -1 && mbsObject.conversionID != 255)
                {
                    objectsArray.items[i].Add(new XblNode(5, 1, new byte[] { (byte)mbsObject.conversionID }));
                }
                XBLParser.UpdateArrayLenghtAndData(ref objectsArray, i);
            }
            objectsNode.Items.Add(objectsArray);
            XBLParser.UpdateNodeLenghtAndData(ref objectsNode);
            return objectsNode;
        }

        #endregion

        #region Signals viewer

        /// <summary>
        /// Lines read "0MS:&lt;index&gt;=&lt;value&gt;", the index being the register's position among
        /// the enabled registers in 8 hex digits, e.g. "0MS:0000000A=21.5".
        /// </summary>
        internal void ParseInternalChangeOfValue(string line, ref double value, ref int id)
        {
            // Text after the first ';' in the value part is dropped, and the value is parsed with
            // the invariant culture, so a dot is the decimal mark. Example: "0MS:0000000A=21.5;x"
            // gives index 10, the configID of the eleventh enabled register, and the value 21.5.
            string[] parts = line.Split('=');
            // The index is the same position used for the register array in CreateObjectsXBLNode,
            // so EnabledMbsObjects must be the list that was sent; an index outside it throws.
            int index = int.Parse(parts[0].Split(':')[1], NumberStyles.HexNumber);
            id = EnabledMbsObjects[index].configID;
            value = double.Parse(parts[1].Split(';')[0], CultureInfo.InvariantCulture);
        }

        internal string CreateInternalAskValueLine(int objConfigID)
        {
            // A signal that is not among the enabled registers gives an empty string instead of a
            // request.
            int index = EnabledMbsObjects.FindIndex(x => x.configID == objConfigID);
            if (index == -1)
            {
                return "";
            }
            // Example: the register at position 26 gives "0MS:0000001A?".
            return "0" + _myPrefix + ":" + index.ToString("X").PadLeft(8, '0') + "?";
        }

        internal string CreateInternalUpdateValueLine(string value, int objConfigID)
        {
            int index = EnabledMbsObjects.FindIndex(x => x.configID == objConfigID);
            // Read-only registers, like unknown ones, give an empty string, so no write is built
            // for them. The value is appended as given, with no formatting or check.
            if (index == -1 || EnabledMbsObjects[index].readWrite == MbsReadWrite.READ)
            {
                return "";
            }
            return "0" + _myPrefix + ":" + index.ToString("X").PadLeft(8, '0') + "=" + value;
        }

        #endregion

        #region Grid

        /// <summary>
        /// Returns a new form on each call; LoadFormOptions fills it.
        /// </summary>
        public override Form GetMyForm()
        {
            return new frmInternalMBS();
        }

        public override string GetTabName()
        {
            return _myTabName;
        }

        public override string GetPrefix()
        {
            return _myPrefix;
        }

        /// <summary>
        /// The columns come in _COL_ order and are the instances built by InitializeDataColumns.
        /// </summary>
        public override List<DataGridViewColumn> GetInternalCols()
        {
            return new List<DataGridViewColumn>()
            {
                ch_number, ch_active, ch_description, ch_address, ch_lenBits, ch_format, ch_bit, ch_rw
            };
        }

        public void InitializeDataColumns()
        {
            // The two plain cells are shared as templates by several columns, while each combo
            // column gets its own cell with its item list.
            DataGridViewCell cellText = new DataGridViewTextBoxCell();
            DataGridViewCell cellCheck = new DataGridViewCheckBoxCell();

            ch_number = NewColumn("#", 35, cellText, true);
            ch_active = NewColumn("Active", 50, cellCheck, false);
            ch_description = NewColumn("Description", 250, cellText, false);
            ch_address = NewColumn("Address", 70, cellText, false);
            ch_lenBits = NewColumn("Length (bits)", 70, NewComboCell(LenBitsValues), false);
            ch_format = NewColumn("Format", 100, NewComboCell(JalvirixMb.FormatDescriptions), false);
            ch_bit = NewColumn("Bit", 45, cellText, false);
            ch_rw = NewColumn("R/W", 50, NewComboCell(JalvirixMb.ReadWriteDescriptions), false);
        }

        private static DataGridViewColumn NewColumn(string name, int width, DataGridViewCell template, bool readOnly)
        {
            // A check box template gets a check box column; every other template goes into a
            // generic column.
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
        /// Adds the eight cells of register i. readOnlyFixed locks every cell but the active flag
        /// of fixed registers.
        /// </summary>
        internal void PopulateRow(ref DataGridViewRow row, int i, bool readOnlyFixed = false)
        {
            // The shown number is configID + 1; CheckThisRow and AutoEnumRegisters subtract 1 from
            // it to find the register in MbsObjects again.
            AddObjectCells(row, MbsObjects[i], (MbsObjects[i].configID + 1).ToString());
            if (readOnlyFixed && MbsObjects[i].isFixed)
            {
                // The register's cells are the last columnsCount cells of the row. Starting at
                // _COL_DESCRIPTION within them leaves the number, which is already read-only, and
                // the active flag editable. Example: a row with 3 cells before them has 11 cells,
                // so cells 5 to 10 are locked.
                for (int c = row.Cells.Count - columnsCount + _COL_DESCRIPTION; c < row.Cells.Count; c++)
                {
                    row.Cells[c].ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Adds the register cells of the published twin of signal configID. When the signal is
        /// not published (not enabled) the cells are filled with "-", unless fillUnpublished is
        /// false, in which case nothing is added and the row is left incomplete.
        /// </summary>
        internal void PopulateExtraRow(ref DataGridViewRow row, int configID, bool fillUnpublished = true)
        {
            // The twin is looked up by configID among the enabled registers only, so a disabled
            // register counts as unpublished.
            MbsObject mbsObject = EnabledMbsObjects.Find(x => x.configID == configID);
            if (mbsObject == null)
            {
                if (!fillUnpublished)
                {
                    return;
                }
                // Eight placeholder cells keep the row as wide as a published row.
                for (int c = 0; c < columnsCount; c++)
                {
                    row.Cells.Add(new DataGridViewTextBoxCell() { Value = "-", ReadOnly = true });
                }
                return;
            }
            AddObjectCells(row, mbsObject, (mbsObject.configID + 1).ToString());
            // Every cell of a published twin is locked, the number and the active flag included.
            for (int c = row.Cells.Count - columnsCount; c < row.Cells.Count; c++)
            {
                row.Cells[c].ReadOnly = true;
            }
        }

        private void AddObjectCells(DataGridViewRow row, MbsObject mbsObject, string number)
        {
            // The cells must go in _COL_ order, because CheckThisRow reads a restored value back
            // by column index from a row built here.
            row.Cells.Add(new DataGridViewTextBoxCell() { Value = number, ReadOnly = true });
            row.Cells.Add(new DataGridViewCheckBoxCell() { Value = mbsObject.isEnabled });
            row.Cells.Add(new DataGridViewTextBoxCell() { Value = mbsObject.description });
            row.Cells.Add(new DataGridViewTextBoxCell() { Value = mbsObject.address.ToString() });
            row.Cells.Add(ComboCell(LenBitsValues, mbsObject.lenBits.ToString()));
            row.Cells.Add(ComboCell(JalvirixMb.FormatDescriptions, GetItem(JalvirixMb.FormatDescriptions, mbsObject.format)));
            // A register without a bit shows "-", which ParseBit turns back into NO_BIT. Example:
            // a stored 255 shows "-" and is saved back as -1.
            row.Cells.Add(new DataGridViewTextBoxCell() { Value = HasBit(mbsObject) ? mbsObject.bit.ToString() : "-" });
            row.Cells.Add(ComboCell(JalvirixMb.ReadWriteDescriptions, GetItem(JalvirixMb.ReadWriteDescriptions, (int)mbsObject.readWrite)));
        }

        private static string GetItem(string[] items, int index)
        {
            // An out-of-range number shows as its own digits; for example, format 99 shows "99",
            // which ComboCell then adds to the cell's items.
            return index >= 0 && index < items.Length ? items[index] : index.ToString();
        }

        /// <summary>
        /// A value that is not one of the items is added to the cell's own list, so that the cell
        /// shows it instead of failing.
        /// </summary>
        private static DataGridViewComboBoxCell ComboCell(string[] items, string value)
        {
            DataGridViewComboBoxCell cell = NewComboCell(items);
            // The extra item goes into this cell's own list only; the shared arrays stay as they
            // are.
            if (!cell.Items.Contains(value))
            {
                cell.Items.Add(value);
            }
            cell.Value = value;
            return cell;
        }

        public override void SaveThisRow(DataGridViewRow tempDataRow, int rowIndex)
        {
            // Builds a new register from a copy of the stored one and swaps it into the list
            // instead of editing the stored object. Cells are read at their _COL_ positions with
            // no offset. CheckAllowedValue treats a -1 from ParseDescription as unknown text.
            MbsObject newObject = new MbsObject(MbsObjects[rowIndex]);
            newObject.isEnabled = Convert.ToBoolean(tempDataRow.Cells[_COL_ENABLED].Value);
            newObject.description = Convert.ToString(tempDataRow.Cells[_COL_DESCRIPTION].Value);
            newObject.address = Convert.ToInt32(tempDataRow.Cells[_COL_ADDRESS].Value);
            newObject.lenBits = Convert.ToInt32(tempDataRow.Cells[_COL_LENBITS].Value);
            newObject.format = JalvirixMb.ParseDescription(JalvirixMb.FormatDescriptions, Convert.ToString(tempDataRow.Cells[_COL_FORMAT].Value));
            newObject.bit = ParseBit(Convert.ToString(tempDataRow.Cells[_COL_BIT].Value));
            newObject.readWrite = (MbsReadWrite)JalvirixMb.ParseDescription(JalvirixMb.ReadWriteDescriptions, Convert.ToString(tempDataRow.Cells[_COL_RW].Value));
            MbsObjects[rowIndex] = newObject;
        }

        private static int ParseBit(string text)
        {
            // An empty cell also counts as no bit; any other text must be a whole number, or
            // Convert.ToInt32 throws.
            if (text == "-" || text == "")
            {
                return NO_BIT;
            }
            return Convert.ToInt32(text);
        }

        /// <summary>
        /// Checks the cell that changed; a wrong value is put back to the one the register holds
        /// and isCorrect is cleared.
        /// </summary>
        public override DataGridViewRow CheckThisRow(DataGridViewRow oldDataRow, int indexChanged, ref bool isCorrect)
        {
            // The number and active columns, and indexes past the register's cells, are returned
            // unchecked.
            if (indexChanged <= _COL_ENABLED || indexChanged >= columnsCount)
            {
                return oldDataRow;
            }
            // The shown number minus one is the register's position in MbsObjects.
            int index = Convert.ToInt32(oldDataRow.Cells[_COL_CONFIGID].Value) - 1;
            // Example: typing 70000 in the address cell fails the range check, so the cell gets
            // back the stored address, such as "100", and isCorrect becomes false; errorMessage is
            // not passed on.
            if (!CheckAllowedValue(indexChanged, oldDataRow.Cells[indexChanged].Value, out string errorMessage, out RowValidation result))
            {
                isCorrect = false;
                // When the number matches no register, the wrong value stays in the cell and only
                // isCorrect reports it.
                if (index >= 0 && index < MbsObjects.Count)
                {
                    // A scratch row built by AddObjectCells supplies the stored value in the same
                    // display form the grid uses.
                    DataGridViewRow restored = new DataGridViewRow();
                    AddObjectCells(restored, MbsObjects[index], "");
                    oldDataRow.Cells[indexChanged].Value = restored.Cells[indexChanged].Value;
                }
            }
            return oldDataRow;
        }

        public override bool CheckAllowedValue(int colIndex, object value, out string errorMessage, out RowValidation error, List<object> args = null)
        {
            errorMessage = "";
            error = RowValidation.OK;
            // Every value is checked as text; Convert.ToString turns null into an empty string.
            string text = Convert.ToString(value);
            int number;
            switch (colIndex)
            {
                case _COL_DESCRIPTION:
                    if (text.Length > MAX_LENGTH_DESCRIPTION)
                    {
                        errorMessage = "Description longer than " + MAX_LENGTH_DESCRIPTION.ToString() + " characters";
                    }
                    break;
                case _COL_ADDRESS:
                    if (!Int32.TryParse(text, out number) || number < 0 || number > MAX_ADDRESS)
                    {
                        errorMessage = "Address must be a number from 0 to " + MAX_ADDRESS.ToString();
                    }
                    break;
                case _COL_LENBITS:
                    if (!LenBitsValues.Contains(text))
                    {
                        errorMessage = "Length must be 1, 16 or 32 bits";
                    }
                    break;
                case _COL_FORMAT:
                    if (JalvirixMb.ParseDescription(JalvirixMb.FormatDescriptions, text) == -1)
                    {
                        errorMessage = "Unknown format";
                    }
                    break;
                case _COL_BIT:
                    // A bit is "-" or a number from 0 to 15, one of the 16 bits of a register.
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
            // Columns outside the switch, such as the number and the active flag, always pass.
            if (errorMessage != "")
            {
                error = RowValidation.ERROR;
                return false;
            }
            return true;
        }

        internal bool CheckColumnMultiselect(int columnIndex)
        {
            // Every column but the number may be changed across several selected rows at once.
            return columnIndex != _COL_CONFIGID;
        }

        internal bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            return true;
        }

        internal void GetVisibleColumns(List<int> visibleCols, int offset)
        {
            // offset places the internal columns within the full grid; the active and description
            // columns are left out.
            visibleCols.Add(_COL_CONFIGID + offset);
            visibleCols.Add(_COL_ADDRESS + offset);
            visibleCols.Add(_COL_LENBITS + offset);
            visibleCols.Add(_COL_FORMAT + offset);
            visibleCols.Add(_COL_BIT + offset);
            visibleCols.Add(_COL_RW + offset);
        }

        internal bool VisibleSummaryCol(int index)
        {
            // Takes a bare column index, with no offset.
            return index == _COL_ADDRESS || index == _COL_LENBITS || index == _COL_FORMAT || index == _COL_BIT || index == _COL_RW;
        }

        public override bool SortByNumber(int index)
        {
            // These columns sort by numeric value instead of by text.
            return index == _COL_CONFIGID || index == _COL_ADDRESS || index == _COL_LENBITS;
        }

        /// <summary>
        /// Gives the selected address cells start, start + increment ... in selection order, and
        /// stores each address in its register. offset is the position of the internal columns in
        /// the grid. Fails, changing nothing, when a selected cell is not an address or an address
        /// would pass MAX_ADDRESS.
        /// </summary>
        internal bool AutoEnumRegisters(int start, int increment, DataGridViewSelectedCellCollection cells, int offset = 0)
        {
            // Cells are numbered top to bottom by row index, whatever order they were selected in.
            List<DataGridViewCell> ordered = cells.Cast<DataGridViewCell>().OrderBy(x => x.RowIndex).ToList();
            // Every selected cell must be in the address column, and both the first and the last
            // address must be in range before anything changes. Example: start 100 with increment
            // 2 over three cells gives 100, 102 and 104, and 104 is within 65535, so the call
            // passes.
            if (ordered.Any(x => x.ColumnIndex != _COL_ADDRESS + offset) || start + increment * (ordered.Count - 1) > MAX_ADDRESS || start < 0)
            {
                return false;
            }
            int address = start;
            foreach (DataGridViewCell cell in ordered)
            {
                // The row's shown number minus one finds the register, which is then replaced by
                // an updated copy rather than changed in place.
                int index = Convert.ToInt32(cell.OwningRow.Cells[offset + _COL_CONFIGID].Value) - 1;
                MbsObject newObject = new MbsObject(MbsObjects[index]);
                newObject.address = address;
                MbsObjects[index] = newObject;
                // Each new address is announced with the column index, the address as text and the
                // register's configID as RowIndex; ObjIndex is always -1.
                UpdateObjectInDataGridView?.Invoke(new CellModificationModel()
                {
                    ColIndex = cell.ColumnIndex,
                    NewValue = address.ToString(),
                    ObjIndex = -1,
                    RowIndex = newObject.configID
                }, new EventArgs());
                address += increment;
            }
            return true;
        }

        #endregion

        #region Excel

        /// <summary>
        /// Builds a register from the internal cells of an imported row. isEnabledDevice false
        /// imports it disabled.
        /// </summary>
        internal MbsObject ExtractObjectInfoFromRow(DataGridViewRow row, int offsetColumn, int offsetCfgId, bool isEnabledDevice = true)
        {
            // configID and externalID both take offsetCfgId. Nothing is validated here: a
            // non-numeric address, length or bit text makes Convert throw.
            MbsObject newObject = new MbsObject()
            {
                configID = (short)offsetCfgId,
                externalID = offsetCfgId,
                isEnabled = isEnabledDevice && Convert.ToBoolean(row.Cells[offsetColumn + _COL_ENABLED].Value),
                description = Convert.ToString(row.Cells[offsetColumn + _COL_DESCRIPTION].Value),
                address = Convert.ToInt32(row.Cells[offsetColumn + _COL_ADDRESS].Value),
                lenBits = Convert.ToInt32(row.Cells[offsetColumn + _COL_LENBITS].Value),
                format = JalvirixMb.ParseDescription(JalvirixMb.FormatDescriptions, Convert.ToString(row.Cells[offsetColumn + _COL_FORMAT].Value)),
                bit = ParseBit(Convert.ToString(row.Cells[offsetColumn + _COL_BIT].Value)),
                readWrite = (MbsReadWrite)JalvirixMb.ParseDescription(JalvirixMb.ReadWriteDescriptions, Convert.ToString(row.Cells[offsetColumn + _COL_RW].Value))
            };
            return newObject;
        }

        /// <summary>
        /// Checks every internal cell of an imported row; errorColumn is the first wrong one, or
        /// -1.
        /// </summary>
        internal RowValidation CheckThisExcelRow(DataGridViewRow tempRow, out string errorMessage, out int errorColumn)
        {
            errorMessage = "";
            errorColumn = -1;
            // Cells are read from column 0 with no offset, so the row must hold only the
            // register's cells. Boolean.TryParse accepts "True" or "False" in any letter case.
            string enabled = Convert.ToString(tempRow.Cells[_COL_ENABLED].Value);
            if (!Boolean.TryParse(enabled, out bool parsed))
            {
                errorMessage = "Active must be True or False";
                errorColumn = _COL_ENABLED;
                return RowValidation.ERROR;
            }
            // Description through access are then checked in column order, and the first failing
            // column is returned with its message.
            for (int c = _COL_DESCRIPTION; c < columnsCount; c++)
            {
                if (!CheckAllowedValue(c, tempRow.Cells[c].Value, out errorMessage, out RowValidation result))
                {
                    errorColumn = c;
                    return result;
                }
            }
            return RowValidation.OK;
        }

        #endregion

        #region Form

        public override void LoadFormOptions(Form internalForm)
        {
            // Any form other than frmInternalMBS makes the cast throw.
            frmInternalMBS form = (frmInternalMBS)internalForm;
            // isLoadingParams stays set while the controls are filled and is cleared only after
            // the last one, so any new control must be set between the two assignments.
            form.isLoadingParams = true;
            // Without a serial port, the media is forced to TCP in the settings themselves, not
            // only on screen, and the media choice is locked.
            if (!RtuEnabled)
            {
                Media = 1;
            }
            form.cb_media.SelectedIndex = Media;
            form.cb_media.Enabled = RtuEnabled;
            form.cb_conType.SelectedIndex = ConnectionType;
            form.cb_baudrate.Text = BaudRate.ToString();
            // The preset list and the separate data bits, parity and stop bits controls are all
            // filled from the same three values.
            form.cb_dataType.SelectedIndex = JalvirixMb.GetDataTypeIndex(DataBits, Parity, StopBits);
            form.cb_dataBits.Text = DataBits.ToString();
            form.cb_parity.SelectedIndex = Parity;
            form.cb_stopBits.Text = StopBits.ToString();
            form.nb_slaveNumber.Value = SlaveNumber;
            form.nb_tcpPort.Value = TcpPort;
            form.nb_keepAlive.Value = KeepAlive;
            form.cb_byteOrder.SelectedIndex = ByteOrder;
            form.cb_addressMode.SelectedIndex = (int)AddressMode;
            // Both radio buttons are set, so exactly one of them is checked.
            form.rb_updateCOV.Checked = IsUpdateCOV;
            form.rb_updateAlways.Checked = !IsUpdateCOV;
            form.cb_commLoss.Checked = CommLossEnabled;
            form.nb_commLossTimeout.Value = CommLossTimeout;
            form.cb_analogFormat.SelectedIndex = FormatExtra;
            form.isLoadingParams = false;
        }

        /// <summary>
        /// Stores the value of the form control that raised the change. changed tells whether the
        /// project must be saved, updateGridView whether the signals grid shows something that
        /// changed.
        /// </summary>
        internal void UpdateInfoInternal(object sender, EventArgs e, ref bool changed, ref bool updateGridView)
        {
            // Dispatch is by the control's Name, so renaming a control means changing its case
            // label too; names not listed are ignored.
            Control control = (Control)sender;
            int oldValue;
            switch (control.Name)
            {
                case "cb_media":
                    oldValue = Media;
                    Media = (short)((ComboBox)control).SelectedIndex;
                    // changed is only ever OR-ed, so a true set by an earlier call is kept.
                    changed |= oldValue != Media;
                    break;
                case "cb_conType":
                    oldValue = ConnectionType;
                    ConnectionType = (short)((ComboBox)control).SelectedIndex;
                    changed |= oldValue != ConnectionType;
                    break;
                case "cb_baudrate":
                    oldValue = BaudRate;
                    BaudRate = Convert.ToInt32(control.Text);
                    changed |= oldValue != BaudRate;
                    break;
                case "cb_dataBits":
                    oldValue = DataBits;
                    DataBits = Convert.ToInt32(control.Text);
                    changed |= oldValue != DataBits;
                    break;
                case "cb_parity":
                    oldValue = Parity;
                    Parity = ((ComboBox)control).SelectedIndex;
                    changed |= oldValue != Parity;
                    break;
                case "cb_stopBits":
                    oldValue = StopBits;
                    StopBits = Convert.ToInt32(control.Text);
                    changed |= oldValue != StopBits;
                    break;
                case "cb_dataType":
                    // Each preset sets eight data bits; 0 no parity, 1 even, 2 odd, 3 no parity
                    // and two stop bits.
                    int[] parities = { 0, 2, 1, 0 };
                    // Example: preset 3 sets 8 data bits, parity 0 and 2 stop bits, and preset 1
                    // sets parity 2. An index outside 0..3, such as -1 when nothing is selected,
                    // changes nothing.
                    int preset = ((ComboBox)control).SelectedIndex;
                    if (preset >= 0 && preset < parities.Length)
                    {
                        // changed is worked out from the old values, before the three assignments.
                        changed |= DataBits != 8 || Parity != parities[preset] || StopBits != (preset == 3 ? 2 : 1);
                        DataBits = 8;
                        Parity = parities[preset];
                        StopBits = preset == 3 ? 2 : 1;
                    }
                    break;
                case "nb_slaveNumber":
                    oldValue = SlaveNumber;
                    SlaveNumber = (int)((NumericUpDown)control).Value;
                    changed |= oldValue != SlaveNumber;
                    break;
                case "nb_tcpPort":
                    oldValue = TcpPort;
                    TcpPort = (int)((NumericUpDown)control).Value;
                    changed |= oldValue != TcpPort;
                    break;
                case "nb_keepAlive":
                    oldValue = KeepAlive;
                    KeepAlive = (int)((NumericUpDown)control).Value;
                    changed |= oldValue != KeepAlive;
                    break;
                case "cb_byteOrder":
                    oldValue = ByteOrder;
                    ByteOrder = (short)((ComboBox)control).SelectedIndex;
                    changed |= oldValue != ByteOrder;
                    break;
                case "rb_updateCOV":
                case "rb_updateAlways":
                    bool oldCOV = IsUpdateCOV;
                    // Both buttons land here, and each reports COV mode from its own side. When
                    // the pair toggles, both events give the same value, so the second event does
                    // not flag another change.
                    IsUpdateCOV = control.Name == "rb_updateCOV" ? ((RadioButton)control).Checked : !((RadioButton)control).Checked;
                    changed |= oldCOV != IsUpdateCOV;
                    break;
                case "cb_commLoss":
                    bool oldCommLoss = CommLossEnabled;
                    CommLossEnabled = ((CheckBox)control).Checked;
                    changed |= oldCommLoss != CommLossEnabled;
                    break;
                case "nb_commLossTimeout":
                    oldValue = CommLossTimeout;
                    CommLossTimeout = (int)((NumericUpDown)control).Value;
                    changed |= oldValue != CommLossTimeout;
                    break;
                case "cb_analogFormat":
                    oldValue = FormatExtra;
                    FormatExtra = ((ComboBox)control).SelectedIndex;
                    changed |= oldValue != FormatExtra;
                    // The format decides the length and format given to published registers in
                    // CreateMBSObjectExtra, so a change also asks for the grid to be redrawn
                    // through updateGridView.
                    updateGridView |= oldValue != FormatExtra;
                    break;
            }
        }

        #endregion
    }
}
