/*
 * Serialises a BACnet server configuration into a tree of XBL nodes, and also holds the
 * DataGridView column indexes and column objects used to edit that configuration.
 * CreateInternalXBLNode is the entry point. It encodes the device fields, asks the private helpers
 * for the IP, MS/TP, object table, state-text, map and alarm/fault sub-nodes, and attaches them
 * under one parent node. The optional sub-nodes are attached only when a helper returns non-null.
 * The helpers read the public list properties directly. The constructor does not create
 * EnabledBacObjects, EnabledMultiStateValues, EnabledBinaryStateValues or BacObjectIdTable, so
 * they must be assigned before serialising. Any exception raised while building is logged and
 * reported as a false return with a resource error message.
 */
using QuameTix.JalvirixUtils;
using QuameTix.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using QuameTix.Forms.Controls;

namespace QuameTix.Protocols.BAC.Internal
{
    public partial class InternalBacNet : InternalProtocol
    {
        /// <summary>
        /// Column indexes for the signal grid, numbered 0 to 11 with no gaps; that is twelve
        /// columns, matching columnsCount.
        /// </summary>
        public const int _COL_CONFIGID = 0;
        public const int _COL_ENABLED = 1;
        public const int _COL_DESCRIPTION = 2;
        public const int _COL_BACNAME = 3;
        public const int _COL_BACTYPE = 4;
        public const int _COL_BACID = 5;
        public const int _COL_UNITS = 6;
        public const int _COL_NC = 7;
        public const int _COL_MAPVALUE = 8;
        public const int _COL_NUMSTATES = 9;
        public const int _COL_RELDEFAULT = 10;
        public const int _COL_COVINCREMENT = 11;

        /// <summary>
        /// Length limits passed to the XBLParser string converters: state texts 24, password 20,
        /// object names 64, descriptions 255. They also bound how much of each string is encoded.
        /// </summary>
        public const int MAX_LENGTH_STATETEXT = 24;
        public const int MAX_LENGTH_PWD = 20;
        public const int MAX_TIMEVALUES = 12;
        public const int MAX_EXCEPTIONS = 16;
        public const int MAX_BACINSTANCE = 4194302;
        public const int MAX_BACNAME_LENGTH = 64;
        public const int MAX_TOTAL_BYTES_DESCRIPTION = 255;

        #region Private Fields

        private frmInternalBacnet _myForm;
        /// <summary>
        /// One column object per index constant. Units uses a grouped combo box column, and the
        /// notification-class and map columns are text-button columns.
        /// </summary>
        private DataGridViewColumn ch_number;
        private DataGridViewColumn ch_active;
        private DataGridViewColumn ch_description;
        private DataGridViewColumn ch_bacName;
        private DataGridViewColumn ch_bacType;
        private DataGridViewColumn ch_bacID;
        private GroupedComboBoxColumn ch_units;
        private DataGridViewTextButtonColumn ch_nc;
        private DataGridViewTextButtonColumn ch_map;
        private DataGridViewColumn ch_numStates;
        private DataGridViewColumn ch_relDefault;
        private DataGridViewColumn ch_covIncrement;

        #endregion

        #region Properties
        /// <summary>
        /// These instance properties only return the matching constants, so code that holds an
        /// instance can read the column layout without naming the constants.
        /// </summary>
        public int COL_CONFIGID
        {
            get
            {
                return _COL_CONFIGID;
            }
        }
        public int COL_ENABLED
        {
            get
            {
                return _COL_ENABLED;
            }
        }
        public int COL_DESCRIPTION
        {
            get
            {
                return _COL_DESCRIPTION;
            }
        }
        public int COL_BACNAME
        {
            get
            {
                return _COL_BACNAME;
            }
        }
        public int COL_BACTYPE
        {
            get
            {
                return _COL_BACTYPE;
            }
        }
        public int COL_BACID
        {
            get
            {
                return _COL_BACID;
            }
        }
        public int COL_UNITS
        {
            get
            {
                return _COL_UNITS;
            }
        }
        public int COL_NC
        {
            get
            {
                return _COL_NC;
            }
        }
        public int COL_MAPVALUE
        {
            get
            {
                return _COL_MAPVALUE;
            }
        }
        public int COL_NUMSTATES
        {
            get
            {
                return _COL_NUMSTATES;
            }
        }
        public int COL_RELDEFAULT
        {
            get
            {
                return _COL_RELDEFAULT;
            }
        }
        public int COL_COVINCREMENT
        {
            get
            {
                return _COL_COVINCREMENT;
            }
        }
        /// <summary>
        /// When true, GetBACDescriptionXBLNode adds a description node to each enabled
        /// BACNetSrvObject entry. When false, descriptions are not written at all.
        /// </summary>
        public bool IncludeBACDescription { get; set; }
        public string DeviceName { get; set; }
        public bool Media { get; set; }
        public string Password { get; set; }
        public int DeviceInstance { get; set; }
        public int ObjectsCount { get; set; }
        /// <summary>
        /// Naming flags are tested in the order ForceName, UseDefaultName, AutoBacName. Only
        /// AutoBacName changes the encoding, by prefixing Prefix to Name, and it does so only when
        /// neither earlier flag is set.
        /// </summary>
        public bool AutoBacName { get; set; }
        public bool UseDefaultName { get; set; }
        public bool ForceName { get; set; }
        public bool MstpDisabled { get; set; }
        public BACInstanceMode InstanceMode { get; set; }
        /// <summary>
        /// IP settings written by CreateBACNetIpXBLNode. BbmdIP must parse as an IP address even
        /// when the device is not a foreign device, because it is parsed unconditionally.
        /// </summary>
        public UInt16 UdpPort { get; set; }
        public bool IsForeignDevice { get; set; }
        public string BbmdIP { get; set; }
        public Int16 RegistrationTTL { get; set; }
        public bool IsBBMD { get; set; }
        /// <summary>
        /// MS/TP settings. Each one is reduced to the first byte BitConverter produces for it, so
        /// only one byte of each value is written.
        /// </summary>
        public Int16 MaxMasters { get; set; }
        public Int16 MaxInfoFrames { get; set; }
        public int MacAddress { get; set; }
        public Int16 Baudrate { get; set; }
        public List<BACNetSrvObject> BacObjects { get; set; }
        /// <summary>
        /// The Enabled lists are the ones serialised. BacObjects and the full MultiStateValues and
        /// BinaryStateValues lists are not read by the encoding code here.
        /// </summary>
        public List<BACNetSrvObject> EnabledBacObjects { get; set; }
        public List<BACNetSrvObject> BacObjectsForRestore { get; set; }
        /// <summary>
        /// BacObjectIdTable sets the order of the object table: entry i of the XBL array is built
        /// from the i-th object ID here.
        /// </summary>
        public List<BACNetObjectIDStruct> BacObjectIdTable { get; set; }
        public List<BACNetSrvObject> ErrorSignals { get; set; }
        public List<MultiStatesConfigObject> MultiStateValues { get; set; }
        public List<MultiStatesConfigObject> EnabledMultiStateValues { get; set; }
        public List<BinaryStatesConfigObject> BinaryStateValues { get; set; }
        public List<BinaryStatesConfigObject> EnabledBinaryStateValues { get; set; }
        public List<BACnetMAPState> MapTables { get; set; }
        public List<NotificationClassObject> NcList { get; set; }
        public List<string> AlarmValues { get; set; }
        public List<string> FaultValues { get; set; }
        public List<BACCalendar> Calendars { get; set; }
        public List<BacSchedule> Schedules { get; set; }
        public List<BacTrendLog> TrendLogs { get; set; }
        public int ProcIdGenerator { get; set; }
        public List<BacBDTObject> BdtTable { get; set; }
        private readonly GroupedComboBoxCell unitsComboBox;
        #endregion

        #region Events
        public event EventHandler UpdateObjectInDataGridView;
        public event EventHandler UpdateNeedSave;
        public event EventHandler UpdateSignalsGridView;
        #endregion

        #region Public Members
        /// <summary>
        /// Number of grid columns; it equals the count of _COL_ constants above.
        /// </summary>
        public int columnsCount = 12;
        #endregion

        #region Private Fields

        private readonly string _myTabName = "BACnet Server";
        private readonly string _myPrefix = "BS";
        public int maxObjects = -1;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates every list the serialiser reads except EnabledBacObjects,
        /// EnabledMultiStateValues, EnabledBinaryStateValues and BacObjectIdTable. It then builds
        /// the grid columns and the units combo cell.
        /// </summary>
        public InternalBacNet(bool initializeForm = true)
        {
            //Initialice the objects
            BacObjects = new List<BACNetSrvObject>();
            BacObjectsForRestore = new List<BACNetSrvObject>();
            MultiStateValues = new List<MultiStatesConfigObject>();
            BinaryStateValues = new List<BinaryStatesConfigObject>();
            MapTables = new List<BACnetMAPState>();
            BdtTable = new List<BacBDTObject>();
            NcList = new List<NotificationClassObject>();
            Calendars = new List<BACCalendar>();
            Schedules = new List<BacSchedule>();
            TrendLogs = new List<BacTrendLog>();
            ErrorSignals = new List<BACNetSrvObject>();

            // Initialize Data Columns
            InitializeDataColumns();

            // Bacnet Units
            unitsComboBox = new GroupedComboBoxCell();
            // The cell created on the previous line is passed in, and the value returned by
            // PopulateGroupedUnitsComboBox replaces it.
            unitsComboBox = JalvirixBACnet.PopulateGroupedUnitsComboBox(unitsComboBox);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns true with the finished node, or false with internalNode null and messageError
        /// set. Exceptions from any helper land in the catch below, for example an unparsable
        /// BbmdIP or a null Enabled list.
        /// </summary>
        public override bool CreateInternalXBLNode(out XblNode internalNode, out string messageError)
        {
            messageError = "";
            try
            {
                //BACnet Node
                byte[] temp = XBLParser.ConvertStringToByteArrayFixLen(DeviceName, MAX_BACNAME_LENGTH, MAX_BACNAME_LENGTH + 1);
                // Tag 1 holds the device name. It is converted with a fixed-length helper given 64
                // and 65, whereas the object names below use the null-terminated helper.
                XblNode deviceNameNode = new XblNode(1, (uint)temp.Length, temp);

                temp = new byte[1];
                // Convert.ToByte on a bool yields 1 for true and 0 for false, giving a single-byte
                // flag under tag 2.
                temp[0] = Convert.ToByte(Media);
                XblNode mediaNode = new XblNode(2, 1, temp);

                // Tag 3 holds the password, limited by MAX_LENGTH_PWD with 21 as the second size
                // argument.
                temp = XBLParser.ConvertStringToByteArrayNull(Password, MAX_LENGTH_PWD, MAX_LENGTH_PWD + 1);
                XblNode passwordNode = new XblNode(3, (uint)temp.Length, temp);

                // Tag 4 holds the device instance. It is cast to uint and passed through
                // ReverseBytes before BitConverter, producing four bytes.
                temp = BitConverter.GetBytes(XBLParser.ReverseBytes((uint)DeviceInstance));
                XblNode deviceInstanceNode = new XblNode(4, 4, temp);

                // All sub-nodes are built before the parent exists, so a failure in any one of
                // them aborts the whole build with nothing returned.
                XblNode bacNetIpNode = CreateBACNetIpXBLNode();
                XblNode bacNetMstpNode = CreateBACNetMSTPXBLNode();
                XblNode bacNetObjectsNode = CreateBACNetObjectsXBLNode();
                XblElement lutNode = CreateBACLUTsXBLNode();
                XblElement mapNode = CreateBACMAPSXBLNode();
                XblElement mxValuesNode = CreateBACMXAlarmValuesXBLNode();
                XblElement mxFaultsNode = CreateBACMXFaultValuesXBLNode();

                //Create the BACNet XblNode
                internalNode = new XblNode(3, 0, null, true);
                // Tags 1 to 4 and the IP, MS/TP and object nodes are always present, and they are
                // added in this fixed order.
                internalNode.Items.Add(deviceNameNode);
                internalNode.Items.Add(mediaNode);
                internalNode.Items.Add(passwordNode);
                internalNode.Items.Add(deviceInstanceNode);
                internalNode.Items.Add(bacNetIpNode);
                internalNode.Items.Add(bacNetMstpNode);
                internalNode.Items.Add(bacNetObjectsNode);
                // The state-text, map, alarm-value and fault-value nodes are optional; a null from
                // their builder means the section is left out.
                if (lutNode != null)
                {
                    internalNode.Items.Add(lutNode);
                }
                if (mapNode != null)
                {
                    internalNode.Items.Add(mapNode);
                }
                if (mxValuesNode != null)
                {
                    internalNode.Items.Add(mxValuesNode);
                }
                if (mxFaultsNode != null)
                {
                    internalNode.Items.Add(mxFaultsNode);
                }
                // The parent was created with length 0 and null data, so this update runs only
                // after the last child has been added.
                XBLParser.UpdateNodeLenghtAndData(ref internalNode);
                return true;
            }
            catch (Exception ex)
            {
                // The exception is logged and the caller receives only the generic resource
                // message.
                JalvirixLog.WriteError(ex);
                internalNode = null;
                messageError = Resources.error_createInternalXBLNode;
                return false;
            }
        }

        private XblNode CreateBACNetIpXBLNode()
        {
            // Tag 5 is a container node. Its length and data are filled in by the update call at
            // the end of the method.
            XblNode bacNetIpNode = new XblNode(5, 0, null, true);

            // Two-byte UDP port, passed through ReverseBytes like the other multi-byte integers.
            XblNode UdpPortnode = new XblNode(1, 2, BitConverter.GetBytes(XBLParser.ReverseBytes(UdpPort)));

            // BitConverter.GetBytes on a bool returns one byte, 1 or 0, matching the declared
            // length 1.
            byte[] temp = BitConverter.GetBytes(IsForeignDevice);
            XblNode isForeignDeviceNode = new XblNode(2, 1, temp);

            // IPAddress.Parse throws on a null or malformed BbmdIP. The node declares 4 bytes,
            // which is the size of an IPv4 address.
            IPAddress ip = IPAddress.Parse(BbmdIP);
            XblNode bbmdIpNode = new XblNode(3, 4, ip.GetAddressBytes());

            // RegistrationTTL is an Int16 cast to UInt16, so a negative value wraps around, for
            // example -1 becomes 65535.
            XblNode registrationTTLNode = new XblNode(4, 2, BitConverter.GetBytes(XBLParser.ReverseBytes((UInt16)RegistrationTTL)));

            temp = BitConverter.GetBytes(IsBBMD);
            XblNode isBBMDNode = new XblNode(5, 1, temp);

            bacNetIpNode.Items.Add(UdpPortnode);
            bacNetIpNode.Items.Add(isForeignDeviceNode);
            bacNetIpNode.Items.Add(bbmdIpNode);
            bacNetIpNode.Items.Add(registrationTTLNode);
            bacNetIpNode.Items.Add(isBBMDNode);


            // The broadcast distribution table is written only for a BBMD that has at least one
            // entry. Otherwise tag 6 is absent.
            if (IsBBMD && BdtTable.Count > 0)
            {
                //add BDT TABLE
                int BDTElementLen = 4 + 2 + 4; //IP(4) + PORT(2) + MASK(4)
                // The buffer holds a slot for every entry, enabled or not. For example, 3 entries
                // give 30 bytes.
                byte[] BDTStruct = new byte[BdtTable.Count * BDTElementLen];
                // BDTIndex equals the element length, so entry i starts at byte i*10.
                var BDTIndex = BDTElementLen; //10 Bytes per Element
                for (int i = 0; i < BdtTable.Count; i++)
                {                    
                    // A disabled entry keeps its slot but is left as ten zero bytes, so the
                    // positions of the entries after it do not shift.
                    if (BdtTable[i].Enabled)
                    {
                        // For i = 2 the IP goes to bytes 20 to 23, the reversed port to 24 and 25,
                        // and the mask to 26 to 29.
                        System.Buffer.BlockCopy(System.Net.IPAddress.Parse(BdtTable[i].Ip).GetAddressBytes(), 0, BDTStruct, i * BDTIndex, 4);
                        System.Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((UInt16)BdtTable[i].Port)), 0, BDTStruct, i * BDTIndex + 4, 2);
                        System.Buffer.BlockCopy(System.Net.IPAddress.Parse(BdtTable[i].Mask).GetAddressBytes(), 0, BDTStruct, i * BDTIndex + 6, 4);
                    }
                }

                XblNode BDTNode = new XblNode(6, (uint)BDTStruct.Length, BDTStruct);
                bacNetIpNode.Items.Add(BDTNode);
            }

            XBLParser.UpdateNodeLenghtAndData(ref bacNetIpNode);
            return bacNetIpNode;
        }

        private XblElement CreateBACLUTsXBLNode()
        {
            // Both Enabled lists are replaced by copies sorted on Index. This reorders the public
            // properties themselves, not only the output.
            EnabledMultiStateValues = EnabledMultiStateValues.OrderBy(x => x.Index).ToList();
            EnabledBinaryStateValues = EnabledBinaryStateValues.OrderBy(x => x.Index).ToList();
            // The length starts at one count byte per entry. If both lists are empty, the section
            // is omitted by returning null.
            int StructLen = EnabledMultiStateValues.Count + EnabledBinaryStateValues.Count;
            if (StructLen == 0)
            {
                return null;
            }

            // Each text's length is measured by converting it with the same helper and limits used
            // when writing, so the buffer size matches what is copied later.
            foreach (MultiStatesConfigObject MVCO in EnabledMultiStateValues)
            {
                foreach (string TXT in MVCO.TextsList)
                {
                    StructLen += (XBLParser.ConvertStringToByteArrayNull(TXT, MAX_LENGTH_STATETEXT, MAX_LENGTH_STATETEXT)).Length;
                }
            }
            foreach (BinaryStatesConfigObject BVCO in EnabledBinaryStateValues)
            {
                StructLen += (XBLParser.ConvertStringToByteArrayNull(BVCO.InactiveText, MAX_LENGTH_STATETEXT, MAX_LENGTH_STATETEXT)).Length;
                StructLen += (XBLParser.ConvertStringToByteArrayNull(BVCO.ActiveText, MAX_LENGTH_STATETEXT, MAX_LENGTH_STATETEXT)).Length;
            }

            // Every multi-state entry is written before every binary entry, each as a count byte
            // followed by its encoded texts.
            byte[] temp = new byte[StructLen]; //Templete container
            int tempIndex = 0;

            for (int i = 0; i < EnabledMultiStateValues.Count; i++)
            {
                byte[] temp2 = new byte[1];
                // The count byte is the first BitConverter byte of ElementsCount. The texts that
                // follow are taken from TextsList.
                temp2[0] = BitConverter.GetBytes(EnabledMultiStateValues[i].ElementsCount)[0];
                Buffer.BlockCopy(temp2, 0, temp, tempIndex, 1);
                tempIndex++;
                foreach (string TXT in EnabledMultiStateValues[i].TextsList)
                {
                    temp2 = XBLParser.ConvertStringToByteArrayNull(TXT, MAX_LENGTH_STATETEXT, MAX_LENGTH_STATETEXT);
                    Buffer.BlockCopy(temp2, 0, temp, tempIndex, temp2.Length);
                    tempIndex += temp2.Length;
                }
            }
            for (int i = 0; i < EnabledBinaryStateValues.Count; i++)
            {
                byte[] temp2 = new byte[1];
                // Binary entries always declare two states, written as the first byte of
                // BitConverter.GetBytes(2).
                temp2[0] = BitConverter.GetBytes(2)[0];
                Buffer.BlockCopy(temp2, 0, temp, tempIndex, 1);
                tempIndex++;
                // The inactive text is written before the active text. For example, texts encoding
                // to 4 and 3 bytes make a binary entry take 1+4+3 = 8 bytes.
                temp2 = XBLParser.ConvertStringToByteArrayNull(EnabledBinaryStateValues[i].InactiveText, MAX_LENGTH_STATETEXT, MAX_LENGTH_STATETEXT);
                Buffer.BlockCopy(temp2, 0, temp, tempIndex, temp2.Length);
                tempIndex += temp2.Length;
                temp2 = XBLParser.ConvertStringToByteArrayNull(EnabledBinaryStateValues[i].ActiveText, MAX_LENGTH_STATETEXT, MAX_LENGTH_STATETEXT);
                Buffer.BlockCopy(temp2, 0, temp, tempIndex, temp2.Length);
                tempIndex += temp2.Length;
            }
            // Tag 8 carries the whole state-text block as one flat byte array.
            return new XblNode(8, (uint)temp.Length, temp);
        }

        private XblElement CreateBACMAPSXBLNode()
        {
            // Map tables are replaced by a copy sorted on index. If the list is empty there is
            // nothing to write and null is returned.
            MapTables = MapTables.OrderBy(x => x.index).ToList();
            if (MapTables.Count == 0)
            {
                return null;
            }
            // Each table has a two-byte header: the element count byte and the default state byte.
            int StructLen = (MapTables.Count) * 2; //Number of Elements + DefaultState

            foreach (BACnetMAPState MS in MapTables)
            {
                // Each element takes four bytes, so a table with 3 elements occupies 2 + 12 = 14
                // bytes.
                StructLen += 4 * (MS.numberOfElements);
            }

            byte[] temp = new byte[StructLen]; //Template container
            int tempIndex = 0;

            for (int i = 0; i < MapTables.Count; i++)
            {
                // Both header values are cut down to their first BitConverter byte.
                Buffer.BlockCopy(new byte[] { BitConverter.GetBytes(MapTables[i].numberOfElements)[0] }, 0, temp, tempIndex, 1);
                tempIndex++;
                Buffer.BlockCopy(new byte[] { BitConverter.GetBytes(MapTables[i].defaultState)[0] }, 0, temp, tempIndex, 1);
                tempIndex++;
                // Values are copied as raw BitConverter output without ReverseBytes, so they use
                // the host byte order, unlike the IDs and ports.
                foreach (int VAL in MapTables[i].values)
                {
                    Buffer.BlockCopy(BitConverter.GetBytes(VAL), 0, temp, tempIndex, 4);
                    tempIndex += 4;
                }
            }
            // Tag 9 carries all map tables back to back.
            return new XblNode(9, (uint)temp.Length, temp);
        }

        private XblNode CreateBACNetMSTPXBLNode()
        {
            // Tag 6 is the MS/TP container; the four one-byte children below fill it.
            XblNode bacNetMSTPNode = new XblNode(6, 0, null, true);

            byte[] temp = new byte[1];
            // Only byte 0 of the BitConverter output is kept, so each MS/TP value is written as a
            // single byte.
            temp[0] = BitConverter.GetBytes(MaxMasters)[0];
            XblNode MaxMastersNode = new XblNode(1, 1, temp);

            temp = new byte[1];
            temp[0] = BitConverter.GetBytes(MaxInfoFrames)[0];
            XblNode MaxInfoFramesNode = new XblNode(2, 1, temp);

            temp = new byte[1];
            temp[0] = BitConverter.GetBytes(MacAddress)[0];
            XblNode MacAddressNode = new XblNode(3, 1, temp);

            temp = new byte[1];
            temp[0] = BitConverter.GetBytes(Baudrate)[0];
            XblNode BaudrateNode = new XblNode(4, 1, temp);

            bacNetMSTPNode.Items.Add(MaxMastersNode);
            bacNetMSTPNode.Items.Add(MaxInfoFramesNode);
            bacNetMSTPNode.Items.Add(MacAddressNode);
            bacNetMSTPNode.Items.Add(BaudrateNode);
            XBLParser.UpdateNodeLenghtAndData(ref bacNetMSTPNode);
            return bacNetMSTPNode;
        }

        private XblNode CreateBACNetObjectsXBLNode()
        {
            // The array capacity is the total size of all six object lists. The loop below fills
            // the slots by position in BacObjectIdTable.
            var bacObjsCount = EnabledBacObjects.Count + NcList.Count + Calendars.Count + Schedules.Count + ErrorSignals.Count + TrendLogs.Count;

            XblNode BacNetObjectsNode = new XblNode(7, 0, null, true);
            XblArray tableArray = new XblArray(1, 0, null, true, bacObjsCount);

            // Each ID is looked up in the lists in this order: enabled objects, error signals,
            // notification classes, calendars, schedules, trend logs. The first list containing
            // the ID decides how the entry is encoded. An ID found in none of them leaves items[i]
            // unset.
            for (int i = 0; i < BacObjectIdTable.Count; i++)
            {
                int BacObjectID = BacObjectIdTable[i].objectID;
                // FindIndex is run once to test membership and again to get the index. Both runs
                // use the same predicate, so they agree.
                if (EnabledBacObjects.FindIndex(new Predicate<BACNetSrvObject>(x => x.ObjectID == BacObjectID)) != -1)  //BacObject
                {
                    #region BacObject
                    int searchIndex = EnabledBacObjects.FindIndex(new Predicate<BACNetSrvObject>(x => x.ObjectID == BacObjectID));
                    tableArray.items[i] = new List<XblElement>();

                    byte[] tempBACName;
                    // ForceName, UseDefaultName and the final else all encode Name alone. Only
                    // AutoBacName, reached when both earlier flags are false, prepends Prefix.
                    if (ForceName)
                    {
                        tempBACName = XBLParser.ConvertStringToByteArrayNull(EnabledBacObjects[searchIndex].Name, MAX_BACNAME_LENGTH, MAX_BACNAME_LENGTH);
                    }
                    else if (UseDefaultName)
                    {
                        tempBACName = XBLParser.ConvertStringToByteArrayNull(EnabledBacObjects[searchIndex].Name, MAX_BACNAME_LENGTH, MAX_BACNAME_LENGTH);
                    }
                    else if (AutoBacName)
                    {
                        tempBACName = XBLParser.ConvertStringToByteArrayNull(EnabledBacObjects[searchIndex].Prefix + EnabledBacObjects[searchIndex].Name, MAX_BACNAME_LENGTH, MAX_BACNAME_LENGTH);
                    }
                    else
                    {
                        tempBACName = XBLParser.ConvertStringToByteArrayNull(EnabledBacObjects[searchIndex].Name, MAX_BACNAME_LENGTH, MAX_BACNAME_LENGTH);
                    }

                    // Element tag 1 joins the four-byte object ID, after ReverseBytes, with the
                    // encoded name. It opens every entry type.
                    int IDPlusBACNameLen = 4 + tempBACName.Length;
                    byte[] IDPlusBACName = new byte[IDPlusBACNameLen];
                    System.Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((UInt32)EnabledBacObjects[searchIndex].ObjectID)), 0, IDPlusBACName, 0, 4);
                    System.Buffer.BlockCopy(tempBACName, 0, IDPlusBACName, 4, tempBACName.Length);
                    XblNode bacNumBACName = new XblNode(1, (uint)IDPlusBACNameLen, IDPlusBACName);
                    tableArray.items[i].Add(bacNumBACName);

                    // Tag 2 is the type-specific configuration from GetSpecialConfigStruct. It is
                    // added for every entry type.
                    XblNode SpecialNode = GetSpecialConfigStruct(EnabledBacObjects[searchIndex]);
                    tableArray.items[i].Add(SpecialNode);

                    // For regular objects the external ID bytes come from JalvirixBinaryOps, which
                    // also receives UseLinkTables.
                    byte[] ExtID = JalvirixBinaryOps.GetExternalIdBytes(EnabledBacObjects[searchIndex].ExternalID, EnabledBacObjects[searchIndex].UseLinkTables);

                    XblNode ExternalIDNode = new XblNode(3, (uint)ExtID.Length, ExtID);
                    tableArray.items[i].Add(ExternalIDNode);

                    // ConfigID is made into two bytes. If the first is zero it is dropped, leaving
                    // a one-byte field. If the first byte is the high byte, ConfigID 7 becomes the
                    // single byte 7 and 300 keeps both bytes.
                    ExtID = new byte[2];
                    System.Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((UInt16)EnabledBacObjects[searchIndex].ConfigID)), 0, ExtID, 0, 2);
                    if (ExtID[0] == 0)
                    {
                        ExtID[0] = ExtID[1];
                        Array.Resize(ref ExtID, 1);
                    }
                    XblNode ConfigIDNode = new XblNode(4, (uint)ExtID.Length, ExtID);
                    tableArray.items[i].Add(ConfigIDNode);

                    // A ConversionID of -1 means tag 5 is omitted. Any other value is written as
                    // its first byte.
                    if (EnabledBacObjects[searchIndex].ConversionID != -1)
                    {
                        ExtID = new byte[1];
                        ExtID[0] = BitConverter.GetBytes(EnabledBacObjects[searchIndex].ConversionID)[0];
                        XblNode ConversionIDNode = new XblNode(5, 1, ExtID);
                        tableArray.items[i].Add(ConversionIDNode);
                    }

                    // The alarm configuration node may be null, in which case the entry has no
                    // notification data.
                    XblNode ncNode = EnabledBacObjects[searchIndex].NcConfig.GetAlarmConfigStruct(EnabledBacObjects[searchIndex].TypeIndex, NcList);
                    if (ncNode != null)
                    {
                        tableArray.items[i].Add(ncNode);
                    }

                    // Added only when IncludeBACDescription is set.
                    XblNode descriptionNode = GetBACDescriptionXBLNode(EnabledBacObjects[searchIndex]);
                    if (descriptionNode != null)
                    {
                        tableArray.items[i].Add(descriptionNode);
                    }

                    // Recomputes slot i after all of its elements are added, so this call must
                    // stay the last step of each branch.
                    XBLParser.UpdateArrayLenghtAndData(ref tableArray, i);
                    #endregion
                }
                else if (ErrorSignals.FindIndex(new Predicate<BACNetSrvObject>(x => x.ObjectID == BacObjectID)) != -1) //Jalvirix Signal
                {
                    #region Jalvirix Signal
                    // Error signals follow the same layout as regular objects, with three
                    // differences. Their naming skips the UseDefaultName test. The external ID is
                    // trimmed here like ConfigID rather than built by JalvirixBinaryOps. Tag 5 is
                    // always written. They never get a description node.
                    int searchIndex = ErrorSignals.FindIndex(new Predicate<BACNetSrvObject>(x => x.ObjectID == BacObjectID));
                    tableArray.items[i] = new List<XblElement>();
                    
                    byte[] tempBACName;
                    if (ForceName)
                    {
                        tempBACName = XBLParser.ConvertStringToByteArrayNull(ErrorSignals[searchIndex].Name, MAX_BACNAME_LENGTH, MAX_BACNAME_LENGTH);
                    }
                    else if (AutoBacName)
                    {
                        tempBACName = XBLParser.ConvertStringToByteArrayNull(ErrorSignals[searchIndex].Prefix + ErrorSignals[searchIndex].Name, MAX_BACNAME_LENGTH, MAX_BACNAME_LENGTH);
                    }
                    else
                    {
                        tempBACName = XBLParser.ConvertStringToByteArrayNull(ErrorSignals[searchIndex].Name, MAX_BACNAME_LENGTH, MAX_BACNAME_LENGTH);
                    }

                    int IDPlusBACNameLen = 4 + tempBACName.Length;
                    byte[] IDPlusBACName = new byte[IDPlusBACNameLen];
                    System.Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((UInt32)ErrorSignals[searchIndex].ObjectID)), 0, IDPlusBACName, 0, 4);
                    System.Buffer.BlockCopy(tempBACName, 0, IDPlusBACName, 4, tempBACName.Length);
                    XblNode bacNumBACName = new XblNode(1, (uint)IDPlusBACNameLen, IDPlusBACName);
                    tableArray.items[i].Add(bacNumBACName);

                    XblNode SpecialNode = GetSpecialConfigStruct(ErrorSignals[searchIndex]);
                    tableArray.items[i].Add(SpecialNode);

                    // ExternalID is cast to UInt16 and gets the same leading-zero trim as
                    // ConfigID.
                    byte[] ExtID = new byte[2];
                    System.Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((UInt16)ErrorSignals[searchIndex].ExternalID)), 0, ExtID, 0, 2);
                    if (ExtID[0] == 0)
                    {
                        ExtID[0] = ExtID[1];
                        Array.Resize(ref ExtID, 1);
                    }
                    XblNode ExternalIDNode = new XblNode(3, (uint)ExtID.Length, ExtID);
                    tableArray.items[i].Add(ExternalIDNode);

                    ExtID = new byte[2];
                    System.Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((UInt16)ErrorSignals[searchIndex].ConfigID)), 0, ExtID, 0, 2);
                    if (ExtID[0] == 0)
                    {
                        ExtID[0] = ExtID[1];
                        Array.Resize(ref ExtID, 1);
                    }
                    XblNode ConfigIDNode = new XblNode(4, (uint)ExtID.Length, ExtID);
                    tableArray.items[i].Add(ConfigIDNode);

                    // There is no -1 check here, so a ConversionID of -1 is still written, as its
                    // first byte.
                    ExtID = new byte[1];
                    ExtID[0] = BitConverter.GetBytes(ErrorSignals[searchIndex].ConversionID)[0];
                    XblNode ConversionIDNode = new XblNode(5, 1, ExtID);
                    tableArray.items[i].Add(ConversionIDNode);

                    XblNode ncNode = ErrorSignals[searchIndex].NcConfig.GetAlarmConfigStruct(ErrorSignals[searchIndex].TypeIndex, NcList);
                    if (ncNode != null)
                    {
                        tableArray.items[i].Add(ncNode);
                    }

                    XBLParser.UpdateArrayLenghtAndData(ref tableArray, i);
                    #endregion
                }
                else if (NcList.FindIndex(new Predicate<NotificationClassObject>(x => x.ObjectId == BacObjectID)) != -1) //NotificationClass
                {
                    #region NotificationClass
                    // Notification classes carry only the ID-plus-name element and their special
                    // configuration, and their Name is used as is.
                    int searchIndex = NcList.FindIndex(new Predicate<NotificationClassObject>(x => x.ObjectId == BacObjectID));
                    tableArray.items[i] = new List<XblElement>();
                    
                    byte[] tempBACName = XBLParser.ConvertStringToByteArrayNull(NcList[searchIndex].Name, MAX_BACNAME_LENGTH, MAX_BACNAME_LENGTH);
                    int IDPlusBACNameLen = 4 + tempBACName.Length;
                    byte[] IDPlusBACName = new byte[IDPlusBACNameLen];
                    System.Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((UInt32)NcList[searchIndex].ObjectId)), 0, IDPlusBACName, 0, 4);
                    System.Buffer.BlockCopy(tempBACName, 0, IDPlusBACName, 4, tempBACName.Length);
                    XblNode bacNumBACName = new XblNode(1, (uint)IDPlusBACNameLen, IDPlusBACName);
                    tableArray.items[i].Add(bacNumBACName);

                    XblNode SpecialNode = GetSpecialConfigStruct(NcList[searchIndex]);
                    tableArray.items[i].Add(SpecialNode);

                    XBLParser.UpdateArrayLenghtAndData(ref tableArray, i);
                    #endregion
                }
                else if (Calendars.FindIndex(new Predicate<BACCalendar>(x => x.ObjectID == BacObjectID)) != -1)  //Calendar
                {
                    #region Calendar
                    // Calendars are encoded the same way as notification classes: the name element
                    // plus the special configuration.
                    int searchIndex = Calendars.FindIndex(new Predicate<BACCalendar>(x => x.ObjectID == BacObjectID));
                    tableArray.items[i] = new List<XblElement>();
                    
                    byte[] tempBACName = XBLParser.ConvertStringToByteArrayNull(Calendars[searchIndex].Name, MAX_BACNAME_LENGTH, MAX_BACNAME_LENGTH);
                    int IDPlusBACNameLen = 4 + tempBACName.Length;
                    byte[] IDPlusBACName = new byte[IDPlusBACNameLen];
                    System.Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((UInt32)Calendars[searchIndex].ObjectID)), 0, IDPlusBACName, 0, 4);
                    System.Buffer.BlockCopy(tempBACName, 0, IDPlusBACName, 4, tempBACName.Length);
                    XblNode bacNumBACName = new XblNode(1, (uint)IDPlusBACNameLen, IDPlusBACName);
                    tableArray.items[i].Add(bacNumBACName);

                    XblNode SpecialNode = GetSpecialConfigStruct(Calendars[searchIndex]);
                    tableArray.items[i].Add(SpecialNode);

                    XBLParser.UpdateArrayLenghtAndData(ref tableArray, i);
                    #endregion
                }
                else if (Schedules.FindIndex(new Predicate<BacSchedule>(x => x.ObjectID == BacObjectID)) != -1)  //Schedule
                {
                    #region Schedule
                    // Schedules add a LOPR node only when ObjIds has at least one entry.
                    int searchIndex = Schedules.FindIndex(new Predicate<BacSchedule>(x => x.ObjectID == BacObjectID));
                    tableArray.items[i] = new List<XblElement>();
                    
                    byte[] tempBACName = XBLParser.ConvertStringToByteArrayNull(Schedules[searchIndex].Name, MAX_BACNAME_LENGTH, MAX_BACNAME_LENGTH);
                    int IDPlusBACNameLen = 4 + tempBACName.Length;
                    byte[] IDPlusBACName = new byte[IDPlusBACNameLen];
                    System.Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((UInt32)Schedules[searchIndex].ObjectID)), 0, IDPlusBACName, 0, 4);
                    System.Buffer.BlockCopy(tempBACName, 0, IDPlusBACName, 4, tempBACName.Length);
                    XblNode bacNumBACName = new XblNode(1, (uint)IDPlusBACNameLen, IDPlusBACName);
                    tableArray.items[i].Add(bacNumBACName);

                    XblNode specialNode = GetSpecialConfigStruct(Schedules[searchIndex]);
                    tableArray.items[i].Add(specialNode);

                    if (Schedules[searchIndex].ObjIds.Count > 0)
                    {
                        XblNode objIdNodeTypeLopr = GetLOPRXBLNode(Schedules[searchIndex]);
                        tableArray.items[i].Add(objIdNodeTypeLopr);
                    }
                    XBLParser.UpdateArrayLenghtAndData(ref tableArray, i);
                    #endregion
                }
                else if (TrendLogs.FindIndex(new Predicate<BacTrendLog>(x => x.ObjectId == BacObjectID)) != -1)  //Trend
                {
                    #region TrendLog
                    // Trend logs add a LOPR node only when ObjectIdList is non-empty, as schedules
                    // do.
                    int searchIndex = TrendLogs.FindIndex(new Predicate<BacTrendLog>(x => x.ObjectId == BacObjectID));
                    tableArray.items[i] = new List<XblElement>();
                    
                    byte[] tempBACName = XBLParser.ConvertStringToByteArrayNull(TrendLogs[searchIndex].Name, MAX_BACNAME_LENGTH, MAX_BACNAME_LENGTH);
                    int IDPlusBACNameLen = 4 + tempBACName.Length;
                    byte[] IDPlusBACName = new byte[IDPlusBACNameLen];
                    System.Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((UInt32)TrendLogs[searchIndex].ObjectId)), 0, IDPlusBACName, 0, 4);
                    System.Buffer.BlockCopy(tempBACName, 0, IDPlusBACName, 4, tempBACName.Length);
                    XblNode bacNumBACName = new XblNode(1, (uint)IDPlusBACNameLen, IDPlusBACName);
                    tableArray.items[i].Add(bacNumBACName);

                    XblNode SpecialNode = GetSpecialConfigStruct(TrendLogs[searchIndex]);
                    tableArray.items[i].Add(SpecialNode);

                    if (TrendLogs[searchIndex].ObjectIdList.Count > 0)
                    {
                        XblNode objIdNodeTypeLopr = GetLOPRXBLNode(TrendLogs[searchIndex]);
                        tableArray.items[i].Add(objIdNodeTypeLopr);
                    }
                    XBLParser.UpdateArrayLenghtAndData(ref tableArray, i);
                    #endregion
                }
            }

            // The filled array becomes the only child of tag 7, whose length is then recomputed.
            BacNetObjectsNode.Items.Add(tableArray);
            XBLParser.UpdateNodeLenghtAndData(ref BacNetObjectsNode);

            return BacNetObjectsNode;
        }

        private XblNode GetBACDescriptionXBLNode(BACNetSrvObject bacObject)
        {
            // When descriptions are disabled, null is returned and the caller adds nothing.
            if (IncludeBACDescription)
            {
                // A null or empty description becomes an empty string. Anything longer is
                // truncated by TypeUtils to 255 before conversion.
                string description = string.IsNullOrEmpty(bacObject.Description)
                    ? ""
                    : TypeUtils.GetStringWithTruncate(bacObject.Description, MAX_TOTAL_BYTES_DESCRIPTION);
                // The description is converted with 255 as both limits and written under element
                // tag 8.
                byte[] temp = XBLParser.ConvertStringToByteArrayNull(description, MAX_TOTAL_BYTES_DESCRIPTION, MAX_TOTAL_BYTES_DESCRIPTION);
                return new XblNode(8, (uint)temp.Length, temp);
            }
            return null;
        }
        #endregion
    }
}
