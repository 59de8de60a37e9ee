/*
 * Keeps an internal BACnet router's configuration in memory and converts it between four forms: an
 * XML project section (ParseProtocolXML, GetXMLProtocol), a binary XBL tree for the device
 * (CreateInternalXBLNode, UpdateBACNetParametersFromXBL), a settings dialog (LoadFormOptions,
 * UpdateBDTValues) and one DataGridView row per server object (PopulateRow builds it, CheckThisRow
 * adjusts and validates it, SaveThisRow stores it). The constructor does not create
 * _enabledBacObjects, so it must be assigned before the table builders and signal-line methods
 * that read it. Rows reach objects by position: the ID cell shows ConfigID plus one, and handlers
 * index _bacObjects with that value minus one, so a list position must equal its ConfigID.
 */
using ClosedXML.Excel;
using QuameTix.Forms.Controls;
using JalvirixComm;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols.BAC.Internal
{
    /// <summary>
    /// Clase que define cómo se comporta el router BACnet, a nivel interno
    /// </summary>
    public class InternalBacNetRouter : InternalProtocol
    {
        #region Atributos propios
        /// <summary>
        /// Cell indices of an object row. They follow the order in which PopulateRow adds cells and
        /// GetInternalCols lists columns, so a change here must be matched in both places.
        /// CheckThisRow, SaveThisRow, SortByNumber and GetVisibleColumns all read cells through
        /// these values.
        /// </summary>
        public int COL_CONFIGID = 0;
        public int COL_ENABLED = 1;
        public int COL_DESCRIPTION = 2;
        public int COL_BACNAME = 3;
        public int COL_BACTYPE = 4;
        public int COL_BACID = 5;
        public int COL_UNITS = 6;
        public int COL_NC = 7;
        public int COL_MAPVALUE = 8;
        public int COL_NUMSTATES = 9;
        public int COL_RELDEFAULT = 10;
        public int COL_COVINCREMENT = 11;
        /// <summary>
        /// Exclusive upper bound for the changed-column index that CheckThisRow accepts; it equals
        /// the number of cells PopulateRow adds to a row.
        /// </summary>
        public int columnsCount = 12;
        /// <summary>
        /// Returned by GetTabName, while GetPrefix and GetSecondaryPrefix both return _myPrefix.
        /// </summary>
        private string _myTabName = "BACnet Router";
        private string _myPrefix = "BR";
        public const int MAX_LENGTH_STATETEXT = 24;
        /// <summary>
        /// Passed with the password to ConvertStringToByteArrayNull in CreateInternalXBLNode,
        /// together with this value plus one.
        /// </summary>
        public const int MAX_LENGTH_PWD = 20;
        public const int MAX_TIMEVALUES = 12;
        public const int MAX_EXCEPTIONS = 16;
        /// <summary>
        /// Shared limit for BACnet names: the device name is exported with it, grid name and
        /// description cells cap typed input at this many characters, and CheckAllowedValue checks
        /// names against it with CheckByteLength.
        /// </summary>
        public const int MAX_BACNAME = 64;
        /// <summary>
        /// Settings dialog. The constructor creates it only when initializeForm is true, and every
        /// GetMyForm call replaces it with a fresh instance.
        /// </summary>
        private frmInternalBacnetRouter _myForm = null;
        /// <summary>
        /// Column objects built once by InitializeDataColumns and handed out by GetInternalCols;
        /// rows built by PopulateRow bring their own cells rather than relying on these columns'
        /// templates.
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
        /// <summary>
        /// Units combo filled once in the constructor from the grouped units list; PopulateRow
        /// clones it for each row, so the item list is built only once.
        /// </summary>
        private GroupedComboBoxCell unitsComboBox;
        #endregion Atributos propios

        public event EventHandler UpdateObjectInDataGridView;

        /// <summary>
        /// Raised by a row's notification-class button after its dialog returns OK, with an empty
        /// string as sender and the button's event arguments.
        /// </summary>
        public event EventHandler UpdateNeedSave;

        /// <summary>
        /// Creates every list that the XML and XBL readers append to, so parsing can start right
        /// after construction. InitializeDataColumns runs while autoBacName still has its default
        /// of false, so the name column starts editable regardless of the setting loaded later.
        /// Passing false skips creating the dialog; GetMyForm creates one on demand.
        /// </summary>
        public InternalBacNetRouter(bool initializeForm = true)
        {
            _bacObjects = new List<BACNetSrvObject>();
            _bacObjectsForRestore = new List<BACNetSrvObject>();
            _multiStateValues = new List<MultiStatesConfigObject>();
            _binaryStateValues = new List<BinaryStatesConfigObject>();
            _MAPTables = new List<BACnetMAPState>();
            _BDTTable = new List<BacBDTObject>();
            if (initializeForm)
            {
                _myForm = new frmInternalBacnetRouter();
            }
            NcList = new List<NotificationClassObject>();
            Calendars = new List<BACCalendar>();
            Schedules = new List<BacSchedule>();
            TrendLogs = new List<BacTrendLog>();
            _errorSignals = new List<BACNetSrvObject>();
            InitializeDataColumns();
            // The returned cell replaces the freshly created one, and PopulateRow clones whichever
            // cell this leaves.
            unitsComboBox = new GroupedComboBoxCell();
            unitsComboBox = JalvirixBACnet.PopulateGroupedUnitsComboBox(unitsComboBox);
        }

        #region Métodos de import/export de la configuración local
        /// <summary>
        /// Método que se usará para convertir la configuración local a un node del XBL
        /// </summary>
        /// <param name="internalNode">Node con la configuración local a exportar</param>
        /// <param name="messageError">Mensaje en caso de error a devolver</param>
        /// <returns>true, en caso de éxito, false en caso de error</returns>
        public override bool CreateInternalXBLNode(out XblNode internalNode, out string messageError)
        {
            // Builds the INTERNAL_CONFIG tree with its children in this order: device name,
            // password, instance, then the IP, MS/TP and router subtrees. Any exception, such as
            // an unparsable BDT address, is logged and turns into a false return, a null node and
            // the localized error text.
            messageError = "";
            try
            {
                // The name goes through ConvertStringToByteArrayFixLen and the password through
                // ConvertStringToByteArrayNull; each is given its limit and that limit plus one.
                byte[] buffer = XBLParser.ConvertStringToByteArrayFixLen(devName, MAX_BACNAME, MAX_BACNAME + 1);
                // In each XblNode, the last argument is true only for the nodes that receive child
                // Items here. Leaf nodes pass false together with their own buffer length.
                XblNode devNameNode = new XblNode((byte)ODTags.BAC_BACNET_DEVNAME, (uint)buffer.Length, buffer, false);
                buffer = XBLParser.ConvertStringToByteArrayNull(password, MAX_LENGTH_PWD, MAX_LENGTH_PWD + 1);
                XblNode pwdNode = new XblNode((byte)ODTags.BAC_BACNET_PWD, (uint)buffer.Length, buffer, false);
                // The instance is cast to uint and passed through ReverseBytes before
                // BitConverter. UpdateBACNetParametersFromXBL applies Array.Reverse before
                // ToUInt32 when reading it back, so the two sides must change together.
                byte[] array = BitConverter.GetBytes(XBLParser.ReverseBytes((uint)devInstance));
                XblNode deviceInstanceNode = new XblNode((byte)ODTags.BAC_BACNET_INSTANCE, 4, array, false);
                XblNode ipNode = CreateBACNetIpXBLNode();
                XblNode mstpNode = CreateBACNetMSTPXBLNode();
                XblNode routerNode = CreateBACNetRouterXBLNode();
                // The container starts with length 0 and no data. UpdateNodeLenghtAndData fills
                // both from the children, so it has to run after the last Items.Add; the three
                // sub-builders follow the same pattern for their own nodes.
                internalNode = new XblNode((byte)ODTags.INTERNAL_CONFIG, 0, null, true);
                internalNode.Items.Add(devNameNode);
                internalNode.Items.Add(pwdNode);
                internalNode.Items.Add(deviceInstanceNode);
                internalNode.Items.Add(ipNode);
                internalNode.Items.Add(mstpNode);
                internalNode.Items.Add(routerNode);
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
        /// Crea la cabecera xbl correspondiente a los parámetros BACnet IP
        /// </summary>
        private XblNode CreateBACNetIpXBLNode()
        {
            // Holds the UDP port and a one-byte BBMD flag. The raw broadcast distribution table is
            // added only for a BBMD whose table has at least one entry.
            XblNode bacNetIpNode = new XblNode((byte)ODTags.BAC_BACNET_IP, 0, null, true);
            ///-----------UDP PORT
            XblNode udpPortNode = new XblNode((byte)IpTags.BAC_BACNET_IP_UDP_PORT, 2, BitConverter.GetBytes(XBLParser.ReverseBytes(udpPort)), false);
            ///-----------BBMD Fixed
            byte[] fixedBDT = new byte[1];
            // Convert.ToByte(bool) gives 1 for true and 0 for false.
            fixedBDT[0] = Convert.ToByte(isBBMD);
            XblNode fixedBDTNode = new XblNode((byte)IpTags.BAC_BACNET_IP_BBMD_BYTE, 1, fixedBDT, false);

            // Children are added as port, then flag, then table; the table child is left out
            // entirely when its condition is not met.
            bacNetIpNode.Items.Add(udpPortNode);
            bacNetIpNode.Items.Add(fixedBDTNode);

            ///-----------BDT Table
            if (isBBMD && _BDTTable.Count > 0)
            {
                // Each entry takes ten bytes: four for the IPv4 address, two for the port and four
                // for the mask. With three entries the buffer is 30 bytes, and the second entry's
                // port sits at offsets 14 and 15. The buffer is sized by the full entry count, so
                // a disabled entry keeps its slot as ten zero bytes instead of being dropped.
                byte[] bdtTableData = new byte[_BDTTable.Count * 10];
                // Stride of one entry in bytes. It is multiplied by the entry number to get the
                // start offset and is not a running position.
                int dataIndex = 10;
                for (int i = 0; i < _BDTTable.Count; i++)
                {
                    if (_BDTTable[i].Enabled)
                    {
                        // IPAddress.Parse throws on an empty or malformed string. The exception
                        // propagates to the catch in CreateInternalXBLNode, which makes the whole
                        // export fail.
                        Buffer.BlockCopy(IPAddress.Parse(_BDTTable[i].Ip).GetAddressBytes(), 0, bdtTableData, i * dataIndex, 4); //IP
                        // The port is narrowed to ushort, so values above 65535 keep only their
                        // low 16 bits. It then goes through ReverseBytes like the UDP port.
                        Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)_BDTTable[i].Port)), 0, bdtTableData, i * dataIndex + 4, 2); //Port
                        Buffer.BlockCopy(IPAddress.Parse(_BDTTable[i].Mask).GetAddressBytes(), 0, bdtTableData, i * dataIndex + 6, 4); //Mask
                    }
                }

                // The node carries the whole buffer, including the zero-filled slots of disabled
                // entries.
                XblNode bdtTableNode = new XblNode((byte)IpTags.BAC_BACNET_IP_BDTTABLE, (uint)bdtTableData.Length, bdtTableData, false);
                bacNetIpNode.Items.Add(bdtTableNode);
            }
            XBLParser.UpdateNodeLenghtAndData(ref bacNetIpNode);
            return bacNetIpNode;
        }

        /// <summary>
        /// Crea la cabecera xbl correspondiente a los parámetros BACnet
        /// </summary>
        private XblNode CreateBACNetMSTPXBLNode()
        {
            // Each of the four MS/TP settings is written as one byte: element 0 of
            // BitConverter.GetBytes, which is the low byte on a little-endian host, so values
            // above 255 lose their high bits. baudRate is used as the dialog's baud-rate combo
            // index. UpdateBacNetMSTPFromXBL reads each setting back from the first byte.
            XblNode bacNetMstpNode = new XblNode((byte)ODTags.BAC_BACNET_MSTP, 0, null, true);
            ///-----------LÍMITE MASTERS
            byte[] maxMas = new byte[1];
            maxMas[0] = BitConverter.GetBytes(maxMasters)[0];
            XblNode limitMastersNode = new XblNode((byte)MSTPTags.BAC_BACNET_MSTP_MASTERSLIMIT, 1, maxMas, false);
            ///-----------MAX FRAMES
            byte[] maxFrames = new byte[1];
            maxFrames[0] = BitConverter.GetBytes(maxInfoFrames)[0];
            XblNode maxFramesNode = new XblNode((byte)MSTPTags.BAC_BACNET_MSTP_MAXFRAMES, 1, maxFrames, false);
            ///-----------MAC ADDRESS
            byte[] maxMacAddress = new byte[1];
            maxMacAddress[0] = BitConverter.GetBytes(macAddress)[0];
            XblNode macAddressNode = new XblNode((byte)MSTPTags.BAC_BACNET_MSTP_MAC_ADDRESS, 1, maxMacAddress, false);
            ///--------- BAUDRATE
            byte[] baud = new byte[1];
            baud[0] = BitConverter.GetBytes(baudRate)[0];
            XblNode baudNode = new XblNode((byte)MSTPTags.BAC_BACNET_MSTP_BAUDRATE, 1, baud, false);

            bacNetMstpNode.Items.Add(limitMastersNode);
            bacNetMstpNode.Items.Add(maxFramesNode);
            bacNetMstpNode.Items.Add(macAddressNode);
            bacNetMstpNode.Items.Add(baudNode);
            XBLParser.UpdateNodeLenghtAndData(ref bacNetMstpNode);
            return bacNetMstpNode;
        }

        /// <summary>
        /// Crea la cabecera xbl correspondiente a los parámetros ROUTER
        /// </summary>
        private XblNode CreateBACNetRouterXBLNode()
        {
            // Holds two 2-byte network numbers, MS/TP first and IP second, each passed through
            // ReverseBytes. ExtractBACRouterInfoFromXBL reverses them back with Array.Reverse.
            XblNode bacnetRouterNode = new XblNode((byte)ODTags.BAC_ROUTER, 0, null, true);
            ///-----------MSTP Net Number
            byte[] array = new byte[2];
            // Only the first two bytes of the reordered value are copied into the two-byte buffer.
            Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes(mstpNetNumber)), 0, array, 0, 2);
            XblNode mstpNetNode = new XblNode((byte)RouterTags.BAC_ROUTER_MSTPNET, (uint)array.Length, array, false);
            ///-----------IP Net Number
            array = new byte[2];
            Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes(ipNetNumber)), 0, array, 0, 2);
            XblNode ipNetNode = new XblNode((byte)RouterTags.BAC_ROUTER_IPNET, (uint)array.Length, array, false);
            bacnetRouterNode.Items.Add(mstpNetNode);
            bacnetRouterNode.Items.Add(ipNetNode);
            XBLParser.UpdateNodeLenghtAndData(ref bacnetRouterNode);
            return bacnetRouterNode;
        }

        /// <summary>
        /// Rejects two combinations: a BBMD on a DHCP address, and equal IP and MS/TP network
        /// numbers. errorMessage is set only on failure. The non-short-circuit &amp; gives the same
        /// result as &amp;&amp; for two bools.
        /// </summary>
        internal bool CheckBacNetParams(bool isDHCP, ref string errorMessage)
        {
            if (isBBMD & isDHCP)
            {
                errorMessage = "Unable to configure BBMD device in DHCP mode";
                return false;
            }
            if (mstpNetNumber == ipNetNumber)
            {
                errorMessage = "Please, ensure IP / MSTP net numbers are not equal";
                return false;
            }
            return true;
        }
        #endregion Métodos de import/export de la configuración local
        #region Métodos sobreescritos de la clase  Protocol por esta clase
        /// <summary>
        /// Copies the stored settings into the dialog controls; the form must be a
        /// frmInternalBacnetRouter or the cast throws. NumericUpDown.Value throws
        /// ArgumentOutOfRangeException when a value lies outside the control's Minimum–Maximum
        /// range, so an out-of-range loaded value stops the fill partway.
        /// </summary>
        public void LoadFormOptions(Form internalForm, V6CommObject mComm)
        {
            frmInternalBacnetRouter f = (frmInternalBacnetRouter)internalForm;
            f.InitializeComms(mComm);
            f.tb_deviceName.Text = devName;
            f.tb_pwd.Text = password;
            f.tb_devInstance.Text = devInstance.ToString();
            f.nb_udpPort.Value = udpPort;
            f.nb_ipNetNumber.Value = ipNetNumber;
            // Network role index 1 stands for BBMD and 0 for a plain device; the dialog's item
            // order must keep that mapping.
            if (isBBMD)
            {
                f.cb_networkRole.SelectedIndex = 1;
            }
            else
            {
                f.cb_networkRole.SelectedIndex = 0;
            }
            // The BDT grid is cleared and rebuilt from CreateBDTRows, whose cell order matches
            // what UpdateBDTValues reads back.
            List<DataGridViewRow> list = CreateBDTRows();
            f.dgv_bdt.Rows.Clear();
            foreach (DataGridViewRow row in list)
            {
                f.dgv_bdt.Rows.Add(row);
            }
            f.nb_maxMasters.Value = (decimal)maxMasters;
            f.nb_maxFrames.Value = (decimal)maxInfoFrames;
            f.nb_macAddress.Value = (decimal)macAddress;
            // The stored baud rate is used directly as the combo index, so it must lie within the
            // combo's item count.
            f.cb_baudrate.SelectedIndex = (int)baudRate;
            f.nb_mstpNetNumber.Value = (decimal)mstpNetNumber;
        }

        /// <summary>
        /// Refresca los datos de los objetos de la BDT desde el datagridview de la interfaz local
        /// </summary>
        /// <param name="dgv">Datagridview de las bdt</param>
        internal void UpdateBDTValues(DataGridView dgv)
        {
            // Discards the current table and rebuilds it from every grid row. Cells are read by
            // position: 0 enabled, 1 IP, 2 port, 3 mask, 4 description. Null text cells become
            // empty strings and a null port becomes 0, while a non-numeric port throws
            // FormatException. Cell 0 is unboxed straight to bool, so every row needs a boolean
            // there.
            _BDTTable.Clear();
            foreach (DataGridViewRow row in (IEnumerable)dgv.Rows)
            {
                BacBDTObject newObject = new BacBDTObject();
                newObject.Enabled = (bool)row.Cells[0].Value;
                if (row.Cells[1].Value != null)
                {
                    newObject.Ip = row.Cells[1].Value.ToString();
                }
                else
                {
                    newObject.Ip = "";
                }
                newObject.Port = Convert.ToInt32((row.Cells[2].Value != null) ? row.Cells[2].Value.ToString() : "0");
                newObject.Mask = ((row.Cells[3].Value != null) ? row.Cells[3].Value.ToString() : "");
                newObject.Description = ((row.Cells[4].Value != null) ? row.Cells[4].Value.ToString() : "");
                // Only the first row becomes the fixed entry, matching ParseBDTTables;
                // CreateBDTRows locks that row's enabled, IP and port cells.
                if (_BDTTable.Count == 0)
                {
                    newObject.FixedBDT = true;
                }
                _BDTTable.Add(newObject);
            }
        }

        /// <summary>
        /// Writes only into the fixed entry 0; with an empty table the value is dropped.
        /// </summary>
        internal void UpdateBBMDIP(string ip)
        {
            if (_BDTTable.Count > 0)
            {
                _BDTTable[0].Ip = ip;
            }
        }

        /// <summary>
        /// Same rule as UpdateBBMDIP, applied to the port of entry 0.
        /// </summary>
        internal void UpdateBBMDPort(int port)
        {
            if (_BDTTable.Count > 0)
            {
                _BDTTable[0].Port = port;
            }
        }

        // Function that returns a datagridview row that includes the BDT objects
        internal List<DataGridViewRow> CreateBDTRows()
        {
            // Builds detached rows, one per BDT entry, with cells in the order UpdateBDTValues
            // reads them. For the fixed entry the enabled, IP and port cells are read-only, while
            // mask and description stay editable. An empty table yields an empty list.
            List<DataGridViewRow> list = new List<DataGridViewRow>();
            foreach (BacBDTObject bDT in _BDTTable)
            {
                DataGridViewRow dataGridViewRow = new DataGridViewRow();
                DataGridViewCheckBoxCell dataGridViewCheckBoxCell = new DataGridViewCheckBoxCell();
                DataGridViewTextBoxCell dataGridViewTextBoxCell = new DataGridViewTextBoxCell();
                dataGridViewCheckBoxCell.Value = bDT.Enabled;
                dataGridViewRow.Cells.Add(dataGridViewCheckBoxCell);
                if (bDT.FixedBDT)
                {
                    dataGridViewCheckBoxCell.ReadOnly = true;
                }
                dataGridViewTextBoxCell.Value = bDT.Ip;
                dataGridViewRow.Cells.Add(dataGridViewTextBoxCell);
                if (bDT.FixedBDT)
                {
                    dataGridViewTextBoxCell.ReadOnly = true;
                }
                dataGridViewTextBoxCell = new DataGridViewTextBoxCell();
                dataGridViewTextBoxCell.Value = bDT.Port.ToString();
                dataGridViewRow.Cells.Add(dataGridViewTextBoxCell);
                if (bDT.FixedBDT)
                {
                    dataGridViewTextBoxCell.ReadOnly = true;
                }
                dataGridViewTextBoxCell = new DataGridViewTextBoxCell();
                dataGridViewTextBoxCell.Value = bDT.Mask;
                dataGridViewRow.Cells.Add(dataGridViewTextBoxCell);
                dataGridViewTextBoxCell = new DataGridViewTextBoxCell();
                dataGridViewTextBoxCell.Value = bDT.Description;
                dataGridViewRow.Cells.Add(dataGridViewTextBoxCell);
                list.Add(dataGridViewRow);
            }
            return list;
        }

        /// <summary>
        /// Parseo de las propiedades particulares de esta clase hija
        /// </summary>
        /// <param name="node">Nodo del XML con las propiedades</param>
        internal void ParseProtocolXML(XmlNode node)
        {
            // Fills the settings and all lists from a project XML node. Every element read through
            // SelectSingleNode(...).InnerText is required, because a missing one yields null and
            // then a NullReferenceException. IPNetNumber and MSTPNetNumber go through
            // GetInnerTextWithDefault, with "1" and "2" as the fallback arguments. State tables
            // are parsed before the BACnetObject elements because ParseBACObjects looks up
            // _multiStateValues to derive state counts.
            devName = node.SelectSingleNode("DevName").InnerText;
            media = Convert.ToBoolean(node.SelectSingleNode("Media").InnerText);
            autoBacName = Convert.ToBoolean(node.SelectSingleNode("AutoBacName").InnerText);
            password = node.SelectSingleNode("Password").InnerText;
            devInstance = Convert.ToInt32(node.SelectSingleNode("DevInstance").InnerText);
            XmlNode auxNode = node.SelectSingleNode("BACnetIP");
            udpPort = Convert.ToUInt16(auxNode.SelectSingleNode("UDPPort").InnerText);
            isBBMD = Convert.ToBoolean(auxNode.SelectSingleNode("BBMD").InnerText);
            // The unchecked cast keeps only the low 16 bits, so 65537 would become 1.
            ipNetNumber = (ushort)Convert.ToInt32(JalvirixXML.GetInnerTextWithDefault(auxNode, "IPNetNumber", "1"));
            // ParseBDTTables calls SelectNodes on its argument, so a BACnetIP element without
            // BDTTables throws there.
            auxNode = auxNode.SelectSingleNode("BDTTables");
            ParseBDTTables(auxNode);
            auxNode = node.SelectSingleNode("BACnetMSTP");
            maxMasters = Convert.ToInt16(auxNode.SelectSingleNode("MaxMasters").InnerText);
            maxInfoFrames = Convert.ToInt16(auxNode.SelectSingleNode("MaxInfoFrames").InnerText);
            macAddress = Convert.ToInt32(auxNode.SelectSingleNode("MACAddress").InnerText);
            baudRate = Convert.ToInt16(auxNode.SelectSingleNode("Baudrate").InnerText);
            mstpNetNumber = (ushort)Convert.ToInt32(JalvirixXML.GetInnerTextWithDefault(auxNode, "MSTPNetNumber", "2"));
            // These sections are optional, and each parser returns at once on null. The BDT, state
            // and MAP tables are cleared first, while notification classes, calendars, schedules,
            // trend logs and objects are appended. Calling this twice on one instance therefore
            // accumulates those lists.
            auxNode = node.SelectSingleNode("MultiStateTextTables");
            ParseMultiStateTables(auxNode);
            auxNode = node.SelectSingleNode("BinaryStateTextTables");
            ParseBinaryStateTables(auxNode);
            auxNode = node.SelectSingleNode("MAPConfiguration");
            ParseMAPStateTables(auxNode);
            auxNode = node.SelectSingleNode("NotificationClasses");
            ParseNotificationClasses(auxNode);
            auxNode = node.SelectSingleNode("BACnetCalendars");
            ParseBACCalendars(auxNode);
            auxNode = node.SelectSingleNode("BACnetSchedulers");
            ParseBACSchedulers(auxNode);
            auxNode = node.SelectSingleNode("BACnetTrendLogs");
            ParseBACTrendLogs(auxNode);
            // All BACnetObject children are taken in document order, and each becomes the next
            // entry of _bacObjects.
            XmlNodeList _objects = node.SelectNodes("BACnetObject");
            ParseBACObjects(_objects);
        }

        /// <summary>
        /// Only the BACnet name column is checked, by CheckByteLength against MAX_BACNAME; the
        /// value must be a string or the cast throws. Every other column passes. error is always
        /// RowValidation.OK, so callers detect failure only by the return value and message.
        /// </summary>
        public override bool CheckAllowedValue(int colIndex, object value, out string errorMessage, out RowValidation error, List<object> args = null)
        {
            errorMessage = "";
            bool result = true;
            if (colIndex == COL_BACNAME && !QuameTix.JalvirixUtils.TypeUtils.CheckByteLength((string)value, MAX_BACNAME))
            {
                result = false;
                errorMessage = QuameTix.Properties.Resources.message_invalidTextLength;
            }
            error = RowValidation.OK;
            return result;
        }

        /// <summary>
        /// Obtiene un XMLNode con todas las propiedades de esta clase
        /// </summary>
        /// <param name="node">Nodo del XML donde hay que introducir los nodos</param>
        /// <param name="xDoc">Doc maestro del XML</param>
        /// <returns></returns>
        internal XmlElement GetXMLProtocol(XmlElement node, XmlDocument xDoc)
        {
            // Writes the same element names that ParseProtocolXML reads, so a name changed on one
            // side must change on the other. The child order differs slightly from the read order,
            // which does not matter because reading selects elements by name.
            XmlElement newXmlNode = xDoc.CreateElement("DevName");
            node.AppendChild(newXmlNode);
            newXmlNode.InnerText = devName;
            newXmlNode = xDoc.CreateElement("Media");
            newXmlNode.InnerText = media.ToString();
            node.AppendChild(newXmlNode);
            newXmlNode = xDoc.CreateElement("AutoBacName");
            node.AppendChild(newXmlNode);
            newXmlNode.InnerText = autoBacName.ToString();
            newXmlNode = xDoc.CreateElement("Password");
            node.AppendChild(newXmlNode);
            newXmlNode.InnerText = password;
            newXmlNode = xDoc.CreateElement("DevInstance");
            node.AppendChild(newXmlNode);
            newXmlNode.InnerText = devInstance.ToString();

            XmlElement newXmlNode2 = xDoc.CreateElement("BACnetIP");
            XmlElement newElem3 = xDoc.CreateElement("UDPPort");
            newElem3.InnerText = udpPort.ToString();
            newXmlNode2.AppendChild(newElem3);
            newElem3 = xDoc.CreateElement("BBMD");
            newElem3.InnerText = isBBMD.ToString();
            newXmlNode2.AppendChild(newElem3);
            newElem3 = xDoc.CreateElement("IPNetNumber");
            newElem3.InnerText = ipNetNumber.ToString();
            newXmlNode2.AppendChild(newElem3);
            // BDT entries are nested in BDTTables inside BACnetIP, the path ParseProtocolXML hands
            // to ParseBDTTables. An empty table still writes an empty BDTTables element, so the
            // read side never gets null there.
            XmlElement newXmlNode3 = xDoc.CreateElement("BDTTables");
            for (int i = 0; i < _BDTTable.Count; i++)
            {
                XmlElement newXmlNode4 = CreateBDTNode(i, xDoc);
                newXmlNode3.AppendChild(newXmlNode4);
            }
            newXmlNode2.AppendChild(newXmlNode3);
            node.AppendChild(newXmlNode2);

            newXmlNode2 = xDoc.CreateElement("BACnetMSTP");
            newElem3 = xDoc.CreateElement("MaxMasters");
            newElem3.InnerText = maxMasters.ToString();
            newXmlNode2.AppendChild(newElem3);
            newElem3 = xDoc.CreateElement("MaxInfoFrames");
            newElem3.InnerText = maxInfoFrames.ToString();
            newXmlNode2.AppendChild(newElem3);
            newElem3 = xDoc.CreateElement("MACAddress");
            newElem3.InnerText = macAddress.ToString();
            newXmlNode2.AppendChild(newElem3);
            newElem3 = xDoc.CreateElement("Baudrate");
            newElem3.InnerText = baudRate.ToString();
            newXmlNode2.AppendChild(newElem3);
            node.AppendChild(newXmlNode2);

            // This is appended after BACnetMSTP is already attached to node, but it still goes
            // into that same element, which is where ParseProtocolXML looks for MSTPNetNumber.
            newElem3 = xDoc.CreateElement("MSTPNetNumber");
            newElem3.InnerText = mstpNetNumber.ToString();
            newXmlNode2.AppendChild(newElem3);

            newXmlNode2 = xDoc.CreateElement("MultiStateTextTables");
            for (int j = 0; j < _multiStateValues.Count; j++)
            {
                newElem3 = CreateMultiStateLUTNode(_multiStateValues[j], xDoc);
                newXmlNode2.AppendChild(newElem3);
            }
            node.AppendChild(newXmlNode2);
            // CreateNode with an empty namespace produces the same plain element as the
            // CreateElement calls above.
            newXmlNode2 = (XmlElement)xDoc.CreateNode(XmlNodeType.Element, "BinaryStateTextTables", "");
            for (int k = 0; k < _binaryStateValues.Count; k++)
            {
                newElem3 = CreateBinaryLUTNode(_binaryStateValues[k], xDoc);
                newXmlNode2.AppendChild(newElem3);
            }
            node.AppendChild(newXmlNode2);
            newXmlNode2 = (XmlElement)xDoc.CreateNode(XmlNodeType.Element, "MAPConfiguration", "");
            for (int l = 0; l < _MAPTables.Count; l++)
            {
                newElem3 = CreateMAPLUTNode(_MAPTables[l], xDoc);
                newXmlNode2.AppendChild(newElem3);
            }
            node.AppendChild(newXmlNode2);

            // Each list item writes itself through ToXml, and the read side rebuilds items through
            // the matching constructors that take an XmlNode.
            newXmlNode2 = (XmlElement)xDoc.CreateNode(XmlNodeType.Element, "NotificationClasses", "");
            for (int m = 0; m < NcList.Count; m++)
            {
                newXmlNode2.AppendChild(NcList[m].ToXml(xDoc));
            }
            node.AppendChild(newXmlNode2);

            newXmlNode2 = (XmlElement)xDoc.CreateNode(XmlNodeType.Element, "BACnetCalendars", "");
            foreach (BACCalendar calendar in Calendars)
            {
                newXmlNode2.AppendChild(calendar.ToXml(xDoc));
            }
            node.AppendChild(newXmlNode2);

            newXmlNode2 = (XmlElement)xDoc.CreateNode(XmlNodeType.Element, "BACnetTrendLogs", "");
            foreach (BacTrendLog trendlog in TrendLogs)
            {
                newXmlNode2.AppendChild(trendlog.ToXml(xDoc));
            }
            node.AppendChild(newXmlNode2);

            newXmlNode2 = (XmlElement)xDoc.CreateNode(XmlNodeType.Element, "BACnetSchedulers", "");
            foreach (BacSchedule scheduler in Schedules)
            {
                newXmlNode2.AppendChild(scheduler.ToXml(xDoc));
            }
            node.AppendChild(newXmlNode2);

            // Loops up to objectsCount rather than _bacObjects.Count. CreateObjectNode indexes
            // _bacObjects, so objectsCount must not exceed the list length; ParseBACObjects keeps
            // the two in step when loading.
            for (int k = 0; k < objectsCount; k++)
            {
                newXmlNode2 = CreateObjectNode(k, xDoc);
                node.AppendChild(newXmlNode2);
            }
            return node;
        }

        /// <summary>
        /// Crea el nodo del xml dónde se guardarán las propiedades de un objeto
        /// </summary>
        /// <param name="i">Index del objeto a guardar en el XML</param>
        /// <param name="xDoc">Document maestro del XML</param>
        /// <returns></returns>
        internal XmlElement CreateObjectNode(int i, XmlDocument xDoc)
        {
            // Writes one object. ConfigID is stored twice, as the ID attribute and in idxConfig,
            // and the reader uses idxConfig. ObjectID is written, but the reader recomputes it
            // from type and instance. LUT, MAP and unit values of -1 are written as -1; the reader
            // also maps 255 to -1, so both forms load as unset.
            XmlElement newXmlNode = xDoc.CreateElement("BACnetObject");
            newXmlNode.SetAttribute("ID", _bacObjects[i].ConfigID.ToString());

            XmlElement newXmlNode2 = xDoc.CreateElement("BACName");
            newXmlNode2.InnerText = _bacObjects[i].Name;
            newXmlNode.AppendChild(newXmlNode2);

            newXmlNode2 = xDoc.CreateElement("Description");
            newXmlNode2.InnerText = _bacObjects[i].Description;
            newXmlNode.AppendChild(newXmlNode2);

            newXmlNode2 = xDoc.CreateElement("BACType");
            // The type is written as its integer value and cast back to BacnetType on read.
            newXmlNode2.InnerText = ((int)_bacObjects[i].TypeIndex).ToString();
            newXmlNode.AppendChild(newXmlNode2);

            newXmlNode2 = xDoc.CreateElement("BACInstance");
            newXmlNode2.InnerText = _bacObjects[i].BacInstance.ToString();
            newXmlNode.AppendChild(newXmlNode2);

            newXmlNode2 = xDoc.CreateElement("ObjectID");
            newXmlNode2.InnerText = _bacObjects[i].ObjectID.ToString();
            newXmlNode.AppendChild(newXmlNode2);

            newXmlNode2 = xDoc.CreateElement("Polarity");
            newXmlNode2.InnerText = _bacObjects[i].Polarity.ToString();
            newXmlNode.AppendChild(newXmlNode2);

            newXmlNode2 = xDoc.CreateElement("LUT");
            newXmlNode2.InnerText = _bacObjects[i].LutIndex.ToString();
            newXmlNode.AppendChild(newXmlNode2);

            newXmlNode2 = xDoc.CreateElement("MAP");
            newXmlNode2.InnerText = _bacObjects[i].MapIndex.ToString();
            newXmlNode.AppendChild(newXmlNode2);

            newXmlNode2 = xDoc.CreateElement("idxConfig");
            newXmlNode2.InnerText = _bacObjects[i].ConfigID.ToString();
            newXmlNode.AppendChild(newXmlNode2);

            newXmlNode2 = xDoc.CreateElement("idxExternal");
            newXmlNode2.InnerText = _bacObjects[i].ExternalID.ToString();
            newXmlNode.AppendChild(newXmlNode2);

            newXmlNode2 = xDoc.CreateElement("IdxOperations");
            // Operations are stored as index,flag pairs separated by semicolons, with flag 1 for
            // inverted. Two entries, 3 not inverted and 7 inverted, give "3,0;7,1", and an empty
            // list gives an empty string. The reader passes this text to
            // JalvirixConversion.ParseConversionIDs.
            string conversion = "";
            for (int c = 0; c < _bacObjects[i].OperationIDs.Count; c++)
            {
                conversion += _bacObjects[i].OperationIDs[c].ConversionIndex.ToString();
                if (_bacObjects[i].OperationIDs[c].IsInverted)
                {
                    conversion += ",1";
                }
                else
                {
                    conversion += ",0";
                }
                if (c != _bacObjects[i].OperationIDs.Count - 1)
                {
                    conversion += ";";
                }
            }
            newXmlNode2.InnerText = conversion;
            newXmlNode.AppendChild(newXmlNode2);

            // Filters use the same pair format as operations.
            newXmlNode2 = xDoc.CreateElement("IdxFilters");
            conversion = "";
            for (int c = 0; c < _bacObjects[i].FilterIDs.Count; c++)
            {
                conversion += _bacObjects[i].FilterIDs[c].ConversionIndex.ToString();
                if (_bacObjects[i].FilterIDs[c].IsInverted)
                {
                    conversion += ",1";
                }
                else
                {
                    conversion += ",0";
                }
                if (c != _bacObjects[i].FilterIDs.Count - 1)
                {
                    conversion += ";";
                }
            }
            newXmlNode2.InnerText = conversion;
            newXmlNode.AppendChild(newXmlNode2);

            newXmlNode2 = xDoc.CreateElement("Active");
            newXmlNode2.InnerText = _bacObjects[i].Active.ToString();
            newXmlNode.AppendChild(newXmlNode2);

            newXmlNode2 = xDoc.CreateElement("Units");
            // Units keep both index and description as attributes. The reader restores both and
            // maps an index of 255 to -1.
            newXmlNode2.SetAttribute("Value", _bacObjects[i].BacUnits.index.ToString());
            newXmlNode2.SetAttribute("Description", _bacObjects[i].BacUnits.description.ToString());
            newXmlNode.AppendChild(newXmlNode2);

            newXmlNode2 = xDoc.CreateElement("COV");
            // Invariant culture keeps '.' as the decimal separator whatever the machine locale;
            // the reader parses COV and Relinquish with the same culture.
            newXmlNode2.InnerText = _bacObjects[i].Cov.ToString(System.Globalization.CultureInfo.InvariantCulture);
            newXmlNode.AppendChild(newXmlNode2);

            newXmlNode2 = xDoc.CreateElement("Relinquish");
            newXmlNode2.InnerText = _bacObjects[i].RelinquishDefault.ToString(System.Globalization.CultureInfo.InvariantCulture);
            newXmlNode.AppendChild(newXmlNode2);

            // -1 marks an object without a state count. The reader takes this value when present
            // and otherwise derives one.
            newXmlNode2 = xDoc.CreateElement("NumOfStates");
            newXmlNode2.InnerText = _bacObjects[i].StatesCount.ToString();
            newXmlNode.AppendChild(newXmlNode2);

            newXmlNode.AppendChild(_bacObjects[i].NcConfig.ToXml(xDoc));

            // The three flags share one element as attributes, and the reader treats General as
            // optional.
            newXmlNode2 = xDoc.CreateElement("Virtual");
            newXmlNode2.SetAttribute("Status", _bacObjects[i].IsVirtual.ToString());
            newXmlNode2.SetAttribute("Fixed", _bacObjects[i].IsFixed.ToString());
            newXmlNode2.SetAttribute("General", _bacObjects[i].IsGeneral.ToString());
            newXmlNode.AppendChild(newXmlNode2);
            return newXmlNode;
        }

        /// <summary>
        /// Writes ElementsCount State children from TextsList, so TextsList must hold at least that
        /// many texts. The reader rebuilds TextsList from all State children but takes
        /// ElementsCount from the attribute, so the two can differ in a hand-edited file.
        /// </summary>
        internal XmlElement CreateMultiStateLUTNode(MultiStatesConfigObject statesObject, XmlDocument xDoc)
        {
            XmlElement newXmlNode = xDoc.CreateElement("LUT");
            newXmlNode.SetAttribute("id", statesObject.Index.ToString());
            newXmlNode.SetAttribute("NumberOfElements", statesObject.ElementsCount.ToString());
            for (int i = 0; i < statesObject.ElementsCount; i++)
            {
                XmlElement newElem4 = xDoc.CreateElement("State");
                newElem4.SetAttribute("Text", statesObject.TextsList[i]);
                newXmlNode.AppendChild(newElem4);
            }
            return newXmlNode;
        }

        /// <summary>
        /// A binary table has exactly two texts, stored as attributes with no child elements.
        /// </summary>
        internal XmlElement CreateBinaryLUTNode(BinaryStatesConfigObject binaryState, XmlDocument xDoc)
        {
            XmlElement newXmlNode = xDoc.CreateElement("LUT");
            newXmlNode.SetAttribute("id", binaryState.Index.ToString());
            newXmlNode.SetAttribute("ActiveText", binaryState.ActiveText.ToString());
            newXmlNode.SetAttribute("InactiveText", binaryState.InactiveText.ToString());
            return newXmlNode;
        }

        /// <summary>
        /// Writes numberOfElements values, so values must hold that many. DefaultState is optional
        /// on read and becomes 0 when absent. The id is written, but ParseMAPStateTables assigns
        /// each index from its position instead.
        /// </summary>
        internal XmlElement CreateMAPLUTNode(BACnetMAPState mapState, XmlDocument xDoc)
        {
            XmlElement newXmlNode = xDoc.CreateElement("LUT");
            newXmlNode.SetAttribute("id", mapState.index.ToString());
            newXmlNode.SetAttribute("NumberOfElements", mapState.numberOfElements.ToString());
            newXmlNode.SetAttribute("DefaultState", mapState.defaultState.ToString());
            for (int i = 0; i < mapState.numberOfElements; i++)
            {
                XmlElement newElem4 = xDoc.CreateElement("State");
                newElem4.SetAttribute("Value", mapState.values[i].ToString());
                newXmlNode.AppendChild(newElem4);
            }
            return newXmlNode;
        }

        /// <summary>
        /// Crea el nodo del xml dónde se guardarán las propiedades de un bdt
        /// </summary>
        /// <param name="i">Index de la BDT a guardar en el XML</param>
        /// <param name="xDoc">Document maestro del XML</param>
        /// <returns></returns>
        internal XmlElement CreateBDTNode(int i, XmlDocument xDoc)
        {
            // FixedBDT is not stored. ParseBDTTables recomputes it from position, so reordering
            // the entries changes which one is fixed.
            XmlElement newXmlNode = xDoc.CreateElement("BDTObject");
            newXmlNode.SetAttribute("Enabled", _BDTTable[i].Enabled.ToString());
            newXmlNode.SetAttribute("IP", _BDTTable[i].Ip);
            newXmlNode.SetAttribute("Port", _BDTTable[i].Port.ToString());
            newXmlNode.SetAttribute("Mask", _BDTTable[i].Mask);
            newXmlNode.SetAttribute("Description", _BDTTable[i].Description);
            return newXmlNode;
        }
        #endregion Métodos sobreescritos de la clase  Protocol por esta clase

        #region Métodos internos

        /// <summary>
        /// Metodo para crear la tabla de multiestados y binarios donde solo están los estados que se utilizan en los objetos creados
        /// </summary>
        internal void CreateStatesTable()
        {
            // Builds compacted state-text tables that hold only the tables used by an enabled
            // object or an error signal, and rewrites LutIndex to point into them. Multi-state
            // tables come first, and binary indices continue after them, so both share one index
            // space. Example: with four multi-state tables of which 1 and 3 are used, newIndex is
            // [1,3] and an object with LutIndex 3 becomes 1. If binary table 2 is the only binary
            // one used, aux is 2 and its LutIndex becomes 0 + 2 = 2.
            List<int> newIndex = new List<int>();
            // Both compacted lists are recreated on every call; the source table lists are only
            // read.
            _enabledmultiStateValues = new List<MultiStatesConfigObject>();
            _enabledBinaryStateValues = new List<BinaryStatesConfigObject>();
            for (int i = 0; i < _multiStateValues.Count; i++)
            {
                bool wasFound = false;
                // A table counts as used once any multi-state enabled object refers to it; error
                // signals are searched only when no object does. The outer loop runs in table
                // order, so newIndex is ascending and the kept tables stay in their original
                // order.
                for (int j = 0; j < _enabledBacObjects.Count; j++)
                {
                    if (JalvirixBACnet.ObjectIsMultistate(_enabledBacObjects[j]) && _enabledBacObjects[j].LutIndex == i)
                    {
                        newIndex.Add(i);
                        wasFound = true;
                        break;
                    }
                }
                if (!wasFound)
                {
                    for (int j = 0; j < _errorSignals.Count; j++)
                    {
                        if (JalvirixBACnet.ObjectIsMultistate(_errorSignals[j]) && _errorSignals[j].LutIndex == i)
                        {
                            newIndex.Add(i);
                            break;
                        }
                    }
                }
            }
            foreach (int index in newIndex)
            {
                _enabledmultiStateValues.Add(_multiStateValues[index]);
            }
            // Every object whose LutIndex appears in newIndex is rebuilt through the
            // BACNetSrvObject constructor. Only multi-state objects get a new index and replace
            // their list entry; a binary object with the same number is left alone. Because
            // entries are rewritten in place, running this method again on the same lists would
            // remap indices that are already compacted.
            for (int i = 0; i < _enabledBacObjects.Count; i++)
            {
                if (newIndex.Contains(_enabledBacObjects[i].LutIndex))
                {
                    BACNetSrvObject auxObjct = new BACNetSrvObject(_enabledBacObjects[i]);
                    if (JalvirixBACnet.ObjectIsMultistate(auxObjct))
                    {
                        auxObjct.LutIndex = newIndex.IndexOf(_enabledBacObjects[i].LutIndex);
                        _enabledBacObjects[i] = auxObjct;
                    }
                }
            }
            for (int i = 0; i < _errorSignals.Count; i++)
            {
                if (newIndex.Contains(_errorSignals[i].LutIndex))
                {
                    BACNetSrvObject auxObjct = new BACNetSrvObject(_errorSignals[i]);
                    if (JalvirixBACnet.ObjectIsMultistate(auxObjct))
                    {
                        auxObjct.LutIndex = newIndex.IndexOf(_errorSignals[i].LutIndex);
                        _errorSignals[i] = auxObjct;
                    }
                }
            }
            newIndex.Clear();
            // Number of kept multi-state tables. It is added to every binary index, so the binary
            // tables follow the multi-state ones.
            int aux = _enabledmultiStateValues.Count;
            // Same search as above, for binary tables. The multi-state objects rewritten above are
            // skipped by the ObjectIsBinary checks, even if their new index matches a binary one.
            for (int i = 0; i < _binaryStateValues.Count; i++)
            {
                bool wasFound = false;
                for (int j = 0; j < _enabledBacObjects.Count; j++)
                {
                    if (JalvirixBACnet.ObjectIsBinary(_enabledBacObjects[j]) && _enabledBacObjects[j].LutIndex == i)
                    {
                        newIndex.Add(i);
                        wasFound = true;
                        break;
                    }
                }
                if (!wasFound)
                {
                    for (int j = 0; j < _errorSignals.Count; j++)
                    {
                        if (JalvirixBACnet.ObjectIsBinary(_errorSignals[j]) && _errorSignals[j].LutIndex == i)
                        {
                            newIndex.Add(i);
                            break;
                        }
                    }
                }
            }
            foreach (int index2 in newIndex)
            {
                _enabledBinaryStateValues.Add(_binaryStateValues[index2]);
            }
            for (int i = 0; i < _enabledBacObjects.Count; i++)
            {
                if (newIndex.Contains(_enabledBacObjects[i].LutIndex))
                {
                    BACNetSrvObject auxObjct = new BACNetSrvObject(_enabledBacObjects[i]);
                    if (JalvirixBACnet.ObjectIsBinary(auxObjct))
                    {
                        auxObjct.LutIndex = newIndex.IndexOf(_enabledBacObjects[i].LutIndex) + aux;
                        _enabledBacObjects[i] = auxObjct;
                    }
                }
            }
            for (int i = 0; i < _errorSignals.Count; i++)
            {
                if (newIndex.Contains(_errorSignals[i].LutIndex))
                {
                    BACNetSrvObject auxObjct = new BACNetSrvObject(_errorSignals[i]);
                    if (JalvirixBACnet.ObjectIsBinary(auxObjct))
                    {
                        auxObjct.LutIndex = newIndex.IndexOf(_errorSignals[i].LutIndex) + aux;
                        _errorSignals[i] = auxObjct;
                    }
                }
            }
        }

        /// <summary>
        /// Metodo para crear dos listas con los respectivos estados de alarm state y fault state del objeto 124
        /// </summary>
        internal void CreateAlarmFaultTables()
        {
            // Recreates both lists and passes the same two lists to the NcConfig of every
            // multi-state object that has a notification class (-1 means none). Enabled objects
            // are processed before error signals, so whatever those calls add accumulates across
            // all objects in that order.
            _alarmValues = new List<string>();
            _faultValues = new List<string>();
            for (int i = 0; i < _enabledBacObjects.Count; i++)
            {
                if (JalvirixBACnet.ObjectIsMultistate(_enabledBacObjects[i]) && _enabledBacObjects[i].NcConfig.NotificationIndex != -1)
                {
                    _enabledBacObjects[i].NcConfig.UpdateAlarmValuesId(_alarmValues);
                    _enabledBacObjects[i].NcConfig.UpdateFaultValuesId(_faultValues);
                }
            }
            for (int i = 0; i < _errorSignals.Count; i++)
            {
                if (JalvirixBACnet.ObjectIsMultistate(_errorSignals[i]) && _errorSignals[i].NcConfig.NotificationIndex != -1)
                {
                    _errorSignals[i].NcConfig.UpdateAlarmValuesId(_alarmValues);
                    _errorSignals[i].NcConfig.UpdateFaultValuesId(_faultValues);
                }
            }
        }

        /// <summary>
        /// Carga la tabla BDT desde el XML. La primera entrada es la del propio dispositivo.
        /// </summary>
        /// <param name="auxNode">Nodo del XML con las entradas BDT</param>
        internal void ParseBDTTables(XmlNode auxNode)
        {
            // Rebuilds the table from BDTObject children; auxNode must not be null, and all five
            // attributes are required. The first child, compared by reference with bdtNodes[0],
            // becomes the fixed entry.
            _BDTTable.Clear();
            XmlNodeList bdtNodes = auxNode.SelectNodes("BDTObject");
            foreach (XmlNode bdtNode in bdtNodes)
            {
                BacBDTObject newObject = new BacBDTObject();
                newObject.FixedBDT = (bdtNode == bdtNodes[0]);
                newObject.Enabled = Convert.ToBoolean(bdtNode.Attributes["Enabled"].Value);
                newObject.Ip = bdtNode.Attributes["IP"].Value;
                newObject.Port = Convert.ToInt32(bdtNode.Attributes["Port"].Value);
                newObject.Mask = bdtNode.Attributes["Mask"].Value;
                newObject.Description = bdtNode.Attributes["Description"].Value;
                _BDTTable.Add(newObject);
            }
        }

        /// <summary>
        /// Carga las tablas de textos de multiestados desde el XML
        /// </summary>
        /// <param name="auxNode">Nodo del XML con las tablas</param>
        internal void ParseMultiStateTables(XmlNode auxNode)
        {
            // The list is cleared before the null check, so a missing section leaves it empty
            // instead of keeping the old tables.
            _multiStateValues.Clear();
            if (auxNode == null)
            {
                return;
            }
            foreach (XmlNode lutNode in auxNode.SelectNodes("LUT"))
            {
                MultiStatesConfigObject newObject = new MultiStatesConfigObject();
                // ElementsCount comes from the attribute, not from the number of State children.
                newObject.ElementsCount = Convert.ToInt32(lutNode.Attributes["NumberOfElements"].Value);
                newObject.Index = Convert.ToInt32(lutNode.Attributes["id"].Value);
                newObject.TextsList = new List<string>();
                foreach (XmlNode stateNode in lutNode.SelectNodes("State"))
                {
                    newObject.TextsList.Add(stateNode.Attributes["Text"].Value);
                }
                _multiStateValues.Add(newObject);
            }
        }

        /// <summary>
        /// Carga las tablas de textos de binarios desde el XML
        /// </summary>
        /// <param name="auxNode">Nodo del XML con las tablas</param>
        internal void ParseBinaryStateTables(XmlNode auxNode)
        {
            // Cleared first, like the multi-state tables. Each LUT needs the id, ActiveText and
            // InactiveText attributes.
            _binaryStateValues.Clear();
            if (auxNode == null)
            {
                return;
            }
            foreach (XmlNode lutNode in auxNode.SelectNodes("LUT"))
            {
                BinaryStatesConfigObject newObject = new BinaryStatesConfigObject();
                newObject.Index = Convert.ToInt32(lutNode.Attributes["id"].Value);
                newObject.ActiveText = lutNode.Attributes["ActiveText"].Value;
                newObject.InactiveText = lutNode.Attributes["InactiveText"].Value;
                _binaryStateValues.Add(newObject);
            }
        }

        /// <summary>
        /// Carga las tablas MAP desde el XML
        /// </summary>
        /// <param name="auxNode">Nodo del XML con las tablas</param>
        internal void ParseMAPStateTables(XmlNode auxNode)
        {
            // Cleared first. Each index is assigned from the list position, so the id written by
            // CreateMAPLUTNode is ignored and indices always run 0, 1, 2 in document order.
            _MAPTables.Clear();
            if (auxNode == null)
            {
                return;
            }
            foreach (XmlNode lutNode in auxNode.SelectNodes("LUT"))
            {
                BACnetMAPState newState = new BACnetMAPState();
                newState.numberOfElements = Convert.ToInt32(lutNode.Attributes["NumberOfElements"].Value);
                newState.index = _MAPTables.Count;
                if (lutNode.Attributes["DefaultState"] != null)
                {
                    newState.defaultState = Convert.ToInt32(lutNode.Attributes["DefaultState"].Value);
                }
                else
                {
                    newState.defaultState = 0;
                }
                newState.values = new List<int>();
                foreach (XmlNode stateNode in lutNode.SelectNodes("State"))
                {
                    newState.values.Add(Convert.ToInt32(stateNode.Attributes["Value"].Value));
                }
                newState.name = "";
                _MAPTables.Add(newState);
            }
        }

        /// <summary>
        /// Carga los objetos BACnet desde el XML
        /// </summary>
        /// <param name="_objects">Lista de nodos de objetos</param>
        internal void ParseBACObjects(XmlNodeList _objects)
        {
            // Appends one object per node and increments objectsCount, which GetXMLProtocol uses
            // as its export bound. BACName, Active, BACType, BACInstance, Polarity, LUT, MAP,
            // idxConfig, idxExternal, IdxFilters, IdxOperations, Units, COV and Relinquish are
            // required; Description, NumOfStates and Virtual are optional.
            foreach (XmlNode objectNode in _objects)
            {
                BACNetSrvObject newObject = new BACNetSrvObject();
                newObject.Name = objectNode.SelectSingleNode("BACName").InnerText;
                XmlNode descriptionNode = objectNode.SelectSingleNode("Description");
                newObject.Description = (descriptionNode != null) ? descriptionNode.InnerText : "";
                newObject.Active = Convert.ToBoolean(objectNode.SelectSingleNode("Active").InnerText);
                newObject.TypeIndex = (BacnetType)Convert.ToInt32(objectNode.SelectSingleNode("BACType").InnerText);
                newObject.BacInstance = Convert.ToInt32(objectNode.SelectSingleNode("BACInstance").InnerText);
                // ObjectID is recomputed from type and instance, so the ObjectID element stored in
                // the file has no effect on load.
                newObject.ObjectID = JalvirixBACnet.GetObjectID(newObject.TypeIndex, newObject.BacInstance);
                newObject.Polarity = Convert.ToBoolean(objectNode.SelectSingleNode("Polarity").InnerText);
                newObject.LutIndex = Convert.ToInt32(objectNode.SelectSingleNode("LUT").InnerText);
                newObject.MapIndex = Convert.ToInt32(objectNode.SelectSingleNode("MAP").InnerText);
                // Convert.ToInt16 limits ConfigID and ExternalID to the short range, and larger
                // values throw OverflowException.
                newObject.ConfigID = Convert.ToInt16(objectNode.SelectSingleNode("idxConfig").InnerText);
                newObject.ExternalID = Convert.ToInt16(objectNode.SelectSingleNode("idxExternal").InnerText);
                newObject.Prefix = GetPrefixFromObject(newObject);
                // Both 255 and -1 mean that no table is assigned; the same holds for MAP and for
                // units below.
                if (newObject.LutIndex == 255)
                {
                    newObject.LutIndex = -1;
                }
                if (newObject.MapIndex == 255)
                {
                    newObject.MapIndex = -1;
                }
                newObject.FilterIDs = JalvirixConversion.ParseConversionIDs(objectNode.SelectSingleNode("IdxFilters").InnerText);
                newObject.OperationIDs = JalvirixConversion.ParseConversionIDs(objectNode.SelectSingleNode("IdxOperations").InnerText);
                // ConversionID is always reset to 255 on load; only the filter and operation ID
                // lists come from the file.
                newObject.ConversionID = 255;
                XmlNode unitsNode = objectNode.SelectSingleNode("Units");
                newObject.BacUnits.index = Convert.ToInt32(unitsNode.Attributes["Value"].Value);
                if (newObject.BacUnits.index == 255)
                {
                    newObject.BacUnits.index = -1;
                }
                newObject.BacUnits.description = unitsNode.Attributes["Description"].Value;
                newObject.Cov = Convert.ToSingle(objectNode.SelectSingleNode("COV").InnerText, System.Globalization.CultureInfo.InvariantCulture);
                newObject.RelinquishDefault = Convert.ToSingle(objectNode.SelectSingleNode("Relinquish").InnerText, System.Globalization.CultureInfo.InvariantCulture);
                // The state count is chosen in this order. First, the stored value. Otherwise,
                // 65535 for a multi-state object without a table, the same value CheckThisRow
                // enters when a table is cleared. Otherwise, the element count of the object's
                // multi-state table, which needs _multiStateValues already loaded and the index in
                // range. Otherwise, -1, which the grid shows as "-".
                XmlNode statesNode = objectNode.SelectSingleNode("NumOfStates");
                if (statesNode != null)
                {
                    newObject.StatesCount = Convert.ToInt32(statesNode.InnerText);
                }
                else if (JalvirixBACnet.ObjectIsMultistate(newObject) && newObject.LutIndex == -1)
                {
                    newObject.StatesCount = 65535;
                }
                else if (JalvirixBACnet.ObjectIsMultistate(newObject))
                {
                    newObject.StatesCount = _multiStateValues[newObject.LutIndex].ElementsCount;
                }
                else
                {
                    newObject.StatesCount = -1;
                }
                newObject.NcConfig = new NotificationClassConfig(objectNode.SelectSingleNode("NotificationClass"));
                XmlNode virtualNode = objectNode.SelectSingleNode("Virtual");
                // Without a Virtual element the object is neither virtual nor fixed. When only
                // General is missing, IsGeneral keeps the value the BACNetSrvObject constructor
                // gave it.
                if (virtualNode != null)
                {
                    newObject.IsVirtual = Convert.ToBoolean(virtualNode.Attributes["Status"].Value);
                    newObject.IsFixed = Convert.ToBoolean(virtualNode.Attributes["Fixed"].Value);
                    if (virtualNode.Attributes["General"] != null)
                    {
                        newObject.IsGeneral = Convert.ToBoolean(virtualNode.Attributes["General"].Value);
                    }
                }
                else
                {
                    newObject.IsVirtual = false;
                    newObject.IsFixed = false;
                }
                _bacObjects.Add(newObject);
                objectsCount++;
            }
        }

        /// <summary>
        /// Joins the type text, an underscore, the instance and another underscore, so instance 12
        /// gives the type text followed by "_12_". PopulateRow puts this prefix in front of the
        /// stored name when autoBacName is set.
        /// </summary>
        private string GetPrefixFromObject(BACNetSrvObject newObject)
        {
            return JalvirixBACnet.GetStringFromBacType(newObject.TypeIndex) + "_" + newObject.BacInstance.ToString() + "_";
        }

        /// <summary>
        /// Appends without clearing, and a missing section adds nothing. The three parsers below
        /// follow the same rule for their own lists.
        /// </summary>
        internal void ParseNotificationClasses(XmlNode auxNode)
        {
            if (auxNode == null)
            {
                return;
            }
            foreach (XmlNode ncNode in auxNode.SelectNodes("NotificationClassObject"))
            {
                NcList.Add(new NotificationClassObject(ncNode));
            }
        }

        internal void ParseBACTrendLogs(XmlNode auxNode)
        {
            if (auxNode == null)
            {
                return;
            }
            foreach (XmlNode trendLogNode in auxNode.SelectNodes("TrendLogObject"))
            {
                TrendLogs.Add(new BacTrendLog(trendLogNode));
            }
        }

        internal void ParseBACCalendars(XmlNode auxNode)
        {
            if (auxNode == null)
            {
                return;
            }
            foreach (XmlNode calendarNode in auxNode.SelectNodes("BACnetCalendarObject"))
            {
                Calendars.Add(new BACCalendar(calendarNode));
            }
        }

        internal void ParseBACSchedulers(XmlNode auxNode)
        {
            if (auxNode == null)
            {
                return;
            }
            foreach (XmlNode schedulerNode in auxNode.SelectNodes("BACnetSchedulerObject"))
            {
                Schedules.Add(new BacSchedule(schedulerNode));
            }
        }

        /// <summary>
        /// All configured objects. SaveThisRow indexes this list by row and the row buttons index
        /// it by ConfigID, so entry i must hold ConfigID i.
        /// </summary>
        public List<BACNetSrvObject> _bacObjects;

        /// <summary>
        /// The subset used to build device tables and signal lines. ParseInternalChangeOfValue
        /// looks objects up here by ObjectID and the line builders by ConfigID. CreateStatesTable
        /// replaces entries here with remapped copies.
        /// </summary>
        public List<BACNetSrvObject> _enabledBacObjects;

        public List<BACNetSrvObject> _bacObjectsForRestore;

        /// <summary>
        /// Limited by MAX_BACNAME in the XBL export and restored from tag 1 by
        /// UpdateBACNetParametersFromXBL.
        /// </summary>
        public string devName;

        /// <summary>
        /// Indica si el router está enlazado a un Ethernet (true) o a un MSTP (false)
        /// </summary>
        public bool media;

        /// <summary>
        /// Contraseña del patrón
        /// </summary>
        public string password;

        /// <summary>
        /// Instance de BacNet de esta pasarela
        /// </summary>
        public int devInstance;

        /// <summary>
        /// Lista ordenada de los identificadores de los objetos BacNet en uso
        /// </summary>
        public List<BACNetObjectIDStruct> _bacObjectIdTable;

        /// <summary>
        /// Número de objetos añadidos por el usuario en la pasarela
        /// </summary>
        public int objectsCount;

        /// <summary>
        /// Uso del nombre por defecto de los objetos
        /// </summary>
        public bool autoBacName;

        public bool useDefaultName;

        /// <summary>
        /// Inside PopulateRow, the parameter of the same name hides this field.
        /// </summary>
        public bool forceName;

        /// <summary>
        /// Número de puerto de la interfaz UDP
        /// </summary>
        public ushort udpPort;

        /// <summary>
        /// Decides whether the BDT table goes into the XBL export, selects role index 1 in the
        /// dialog, and cannot be combined with DHCP according to CheckBacNetParams.
        /// </summary>
        public bool isBBMD;

        /// <summary>
        /// Must differ from mstpNetNumber. It falls back to "1" when absent from the XML, while
        /// mstpNetNumber falls back to "2".
        /// </summary>
        public ushort ipNetNumber;

        /// <summary>
        /// Sent to the device as a single byte, as are maxInfoFrames, macAddress and baudRate.
        /// </summary>
        public short maxMasters;

        public short maxInfoFrames;

        public int macAddress;

        /// <summary>
        /// Used as the selected index of the dialog's baud-rate combo.
        /// </summary>
        public short baudRate;

        /// <summary>
        /// Written to XML inside BACnetMSTP and to XBL as tag 1 of the router subtree.
        /// </summary>
        public ushort mstpNetNumber;
        public int maxObjects = -1;
        /// <summary>
        /// Extra objects that share the state-table compaction and alarm lists with the enabled
        /// objects; they enter the ID table marked virtual.
        /// </summary>
        public List<BACNetSrvObject> _errorSignals;

        /// <summary>
        /// Full multi-state text tables, indexed by LutIndex in the grid and the XML;
        /// CreateStatesTable derives the compacted device copy from them.
        /// </summary>
        public List<MultiStatesConfigObject> _multiStateValues;

        /// <summary>
        /// Built by CreateStatesTable. Binary LutIndex values in compacted objects start after this
        /// list's count.
        /// </summary>
        public List<MultiStatesConfigObject> _enabledmultiStateValues;

        /// <summary>
        /// Full binary text tables, with their own index range until compaction merges them after
        /// the multi-state ones.
        /// </summary>
        public List<BinaryStatesConfigObject> _binaryStateValues;

        public List<BinaryStatesConfigObject> _enabledBinaryStateValues;

        /// <summary>
        /// MAP tables, whose index equals their list position after loading from XML.
        /// </summary>
        public List<BACnetMAPState> _MAPTables;

        /// <summary>
        /// Notification classes offered by the row dialog; they enter the ID table with externalID
        /// -1.
        /// </summary>
        public List<NotificationClassObject> NcList;

        /// <summary>
        /// Filled through NcConfig calls by CreateAlarmFaultTables and recreated, together with
        /// _faultValues, on every call.
        /// </summary>
        public List<string> _alarmValues;

        public List<string> _faultValues;

        /// <summary>
        /// Calendars, schedules and trend logs are written through their own ToXml and enter the ID
        /// table with externalID -1.
        /// </summary>
        public List<BACCalendar> Calendars;

        public List<BacSchedule> Schedules;

        public List<BacTrendLog> TrendLogs;

        public int ncProcIdGenerator;

        /// <summary>
        /// Broadcast distribution table. Entry 0 is the fixed entry that the UpdateBBMD methods
        /// write into.
        /// </summary>
        public List<BacBDTObject> _BDTTable;
        #endregion Métodos internos

        #region Formulario

        /// <summary>
        /// Método que nos devuelve el Form interno que usaremos para configurar internamente el router BACnet
        /// </summary>
        /// <returns></returns>
        public override Form GetMyForm()
        {
            // Creates a new dialog on each call, and the previous instance in _myForm is simply
            // replaced.
            _myForm = new frmInternalBacnetRouter();
            return _myForm;
        }

        /// <summary>
        /// Método que nos devuelve las columnas  del datagrid propias del router BACnet
        /// </summary>
        /// <returns></returns>
        public override List<DataGridViewColumn> GetInternalCols()
        {
            // The order must match the COL_ constants and the cell order of PopulateRow.
            return new List<DataGridViewColumn>
            {
                ch_number,
                ch_active,
                ch_description,
                ch_bacName,
                ch_bacType,
                ch_bacID,
                ch_units,
                ch_nc,
                ch_map,
                ch_numStates,
                ch_relDefault,
                ch_covIncrement
            };
        }

        public void InitializeDataColumns()
        {
            // flags is a single text cell used as the CellTemplate of most columns. DataGridView
            // clones a column's template whenever it needs a new cell, so sharing one instance
            // across columns works.
            DataGridViewCell flags = new DataGridViewTextBoxCell();
            DataGridViewCell otherFlags = new DataGridViewComboBoxCell();
            DataGridViewCheckBoxCell checkCell = new DataGridViewCheckBoxCell();
            // ch_number is a plain column with the text template, so its template cells are text
            // cells.
            ch_number = new DataGridViewColumn();
            ch_number.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_number.Name = QuameTix.Properties.Resources.bacnet_index;
            ch_number.Width = 35;
            ch_number.ReadOnly = true;
            ch_number.CellTemplate = flags;
            ch_number.ToolTipText = QuameTix.Properties.Resources.bacnet_indexTooltip;

            ch_active = new DataGridViewCheckBoxColumn();
            ch_active.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_active.Name = QuameTix.Properties.Resources.bacnet_active;
            ch_active.ReadOnly = false;
            ch_active.Width = 50;
            ch_active.CellTemplate = checkCell;
            ch_active.ToolTipText = QuameTix.Properties.Resources.bacnet_activeTooltip;

            ch_description = new DataGridViewColumn();
            ch_description.Name = QuameTix.Properties.Resources.bacnet_description;
            ch_description.Width = 250;
            ch_description.SortMode = DataGridViewColumnSortMode.Automatic;
            // Description, notification class, state text, state count, relinquish default and COV
            // increment all start hidden.
            ch_description.Visible = false;
            ch_description.CellTemplate = flags;
            ch_description.ToolTipText = QuameTix.Properties.Resources.bacnet_descriptionTooltip;

            ch_bacID = new DataGridViewColumn();
            ch_bacID.Name = QuameTix.Properties.Resources.bacnet_instance;
            ch_bacID.Width = 70;
            ch_bacID.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_bacID.ReadOnly = false;
            ch_bacID.CellTemplate = flags;
            ch_bacID.ToolTipText = QuameTix.Properties.Resources.bacnet_instanceTooltip;

            ch_bacName = new DataGridViewColumn();
            ch_bacName.Name = QuameTix.Properties.Resources.bacnet_name;
            ch_bacName.Width = 120;
            ch_bacName.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_bacName.ReadOnly = false;
            ch_bacName.CellTemplate = flags;
            ch_bacName.ToolTipText = QuameTix.Properties.Resources.bacnet_nameTooltip;
            // When this runs from the constructor, autoBacName is still false, so this branch only
            // takes effect on a later call.
            if (autoBacName)
            {
                ch_bacName.ReadOnly = true;
            }

            ch_bacType = new DataGridViewColumn();
            ch_bacType.Name = QuameTix.Properties.Resources.bacnet_type;
            ch_bacType.Width = 65;
            ch_bacType.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_bacType.ReadOnly = false;
            ch_bacType.CellTemplate = flags;
            ch_bacType.ToolTipText = QuameTix.Properties.Resources.bacnet_typeTooltip;
            // The units column's template is an ordinary combo cell; rows built by PopulateRow put
            // a clone of the grouped combo cell there instead.
            ch_units = new GroupedComboBoxColumn();
            ch_units.Name = QuameTix.Properties.Resources.bacnet_units;
            ch_units.Width = 150;
            ch_units.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_units.ReadOnly = false;
            ch_units.CellTemplate = otherFlags;
            ch_units.ToolTipText = QuameTix.Properties.Resources.bacnet_unitsTooltip;

            // The notification-class and state-text columns are text-button columns, and
            // PopulateRow supplies their cells with click handlers attached.
            ch_nc = new DataGridViewTextButtonColumn();
            ch_nc.Name = QuameTix.Properties.Resources.bacnet_nc;
            ch_nc.Width = 100;
            ch_nc.Visible = false;
            ch_nc.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_nc.ReadOnly = false;
            ch_nc.CellTemplate = flags;
            ch_nc.ToolTipText = QuameTix.Properties.Resources.bacnet_ncTooltip;

            ch_map = new DataGridViewTextButtonColumn();
            ch_map.Name = QuameTix.Properties.Resources.bacnet_stateText;
            ch_map.Width = 100;
            ch_map.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_map.CellTemplate = flags;
            ch_map.ReadOnly = false;
            ch_map.Visible = false;
            ch_map.ToolTipText = QuameTix.Properties.Resources.bacnet_stateTextTooltip;

            ch_numStates = new DataGridViewColumn();
            ch_numStates.Name = QuameTix.Properties.Resources.bacnet_numStates;
            ch_numStates.Width = 80;
            ch_numStates.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_numStates.ReadOnly = false;
            ch_numStates.Visible = false;
            ch_numStates.CellTemplate = flags;
            ch_numStates.ToolTipText = QuameTix.Properties.Resources.bacnet_numStates_tooltip;

            ch_relDefault = new DataGridViewColumn();
            ch_relDefault.Name = QuameTix.Properties.Resources.bacnet_relinquish;
            ch_relDefault.Width = 80;
            ch_relDefault.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_relDefault.ReadOnly = false;
            ch_relDefault.Visible = false;
            ch_relDefault.CellTemplate = flags;
            ch_relDefault.ToolTipText = QuameTix.Properties.Resources.bacnet_relinquish_tooltip;

            ch_covIncrement = new DataGridViewColumn();
            ch_covIncrement.Name = QuameTix.Properties.Resources.bacnet_covIncrement;
            ch_covIncrement.Width = 80;
            ch_covIncrement.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_covIncrement.ReadOnly = false;
            ch_covIncrement.Visible = false;
            ch_covIncrement.CellTemplate = flags;
            ch_covIncrement.ToolTipText = QuameTix.Properties.Resources.bacnet_covIncrement_tooltip;
        }
        #endregion Formulario

        #region DataGridView
        ///---DEFINE UN NODO PARA AÑADIR A UN DataGridView solicitado
        internal void PopulateRow(ref DataGridViewRow row, int i, External_Protocol externalProtocol,
            bool forceName = false, bool forceInstance = false, bool forceType = false, string forcedName = "")
        {
            // Appends 12 cells in COL_ order for object i. Where ReadOnly is assigned twice, the
            // later assignment wins, so every cell except the enabled checkbox ends up read-only,
            // whatever autoBacName, IsFixed or forceType hold. CheckThisRow resets some of these
            // flags when the row is checked.
            DataGridViewCell otherFlags = new DataGridViewTextBoxCell();
            DataGridViewTextBoxCell auxTextCell = new DataGridViewTextBoxCell();
            DataGridViewComboBoxCell cb = new DataGridViewComboBoxCell();
            GroupedComboBoxCell gcb = new GroupedComboBoxCell();
            DataGridViewCheckBoxCell auxCheckCell = new DataGridViewCheckBoxCell();
            DataGridViewTextButtonCell button = new DataGridViewTextButtonCell();

            //---- ID
            otherFlags = new DataGridViewTextBoxCell();
            // The displayed ID is ConfigID plus one; the button handlers and SaveThisRow subtract
            // one to get back to the object.
            otherFlags.Value = (_bacObjects[i].ConfigID + 1).ToString();
            otherFlags.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            row.Cells.Add(otherFlags);
            otherFlags.ReadOnly = true;

            //---- ENABLED
            auxCheckCell = new DataGridViewCheckBoxCell();
            auxCheckCell.Value = _bacObjects[i].Active;
            auxCheckCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            row.Cells.Add(auxCheckCell);

            //---- Description
            auxTextCell = new DataGridViewTextBoxCell();
            auxTextCell.Value = _bacObjects[i].Description;
            auxTextCell.MaxInputLength = MAX_BACNAME;
            row.Cells.Add(auxTextCell);
            auxTextCell.ReadOnly = autoBacName;
            auxTextCell.ReadOnly = true;

            //---- NOMBRE BACNET
            auxTextCell = new DataGridViewTextBoxCell();
            // The name is chosen in this order: a non-empty forcedName, then the stored name when
            // forceName is set, then prefix plus name when autoBacName is set, and otherwise the
            // stored name. With prefix P and name N, autoBacName shows PN.
            if (forcedName != "")
            {
                auxTextCell.Value = forcedName;
            }
            else if (forceName)
            {
                auxTextCell.Value = _bacObjects[i].Name;
            }
            else if (autoBacName)
            {
                auxTextCell.Value = _bacObjects[i].Prefix + _bacObjects[i].Name;
            }
            else
            {
                auxTextCell.Value = _bacObjects[i].Name;
            }
            auxTextCell.MaxInputLength = MAX_BACNAME;
            row.Cells.Add(auxTextCell);
            auxTextCell.ReadOnly = autoBacName;
            auxTextCell.ReadOnly = true;

            //---- TIPO BACNET
            cb = new DataGridViewComboBoxCell();
            cb = JalvirixBACnet.PopulateTypesComboBox(cb);
            cb.FlatStyle = FlatStyle.Flat;
            cb.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            // The cell holds the type text from ParseBacTypeString. CheckThisRow compares it with
            // literals such as "2: AV" and SaveThisRow parses it back with ParseBacType, so all
            // three must agree on the format.
            cb.Value = JalvirixBACnet.ParseBacTypeString(_bacObjects[i].TypeIndex);
            row.Cells.Add(cb);
            cb.ReadOnly = false;
            if (_bacObjects[i].IsFixed || forceType)
            {
                cb.ReadOnly = true;
            }
            cb.ReadOnly = true;
            cb.FlatStyle = FlatStyle.Flat;

            //---- INSTANCIA
            otherFlags = new DataGridViewTextBoxCell();
            otherFlags.Value = _bacObjects[i].BacInstance.ToString();
            otherFlags.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            row.Cells.Add(otherFlags);
            otherFlags.ReadOnly = false;
            otherFlags.ReadOnly = true;

            //---- UNIDAD BACNET
            gcb = (GroupedComboBoxCell)unitsComboBox.Clone();
            gcb.Value = _bacObjects[i].BacUnits.index;
            row.Cells.Add(gcb);
            gcb.ReadOnly = true;

            button = new DataGridViewTextButtonCell();
            // Runs on click, not at row creation, and reassigns the captured i from the selected
            // row's ID cell, so it acts on whatever row is selected at click time. It stops
            // without action if any selected cell lies outside the notification-class column or
            // any selected object differs in type from the clicked one. Otherwise the dialog edits
            // the clicked object, and on OK its NcConfig is assigned to every selected object.
            button.ButtonClickHandler = delegate (object o, TextButton.TextButtonEventArgs e)
            {
                Control button1 = (Control)o;
                // The control's grandparent is cast to DataGridView, so the cast throws if the
                // button is hosted any other way.
                DataGridViewCell selectedCell = ((DataGridView)button1.Parent.Parent).SelectedCells[0];
                DataGridViewRow selectedRow = ((DataGridView)button1.Parent.Parent).Rows[selectedCell.RowIndex];
                // The displayed ID minus one is used as the list index, which relies on ConfigID
                // being equal to the list position.
                i = Convert.ToInt32(selectedRow.Cells[0].Value.ToString()) - 1;
                BACNetSrvObject clickedObject = new BACNetSrvObject();
                clickedObject = _bacObjects[i];
                List<BACNetSrvObject> list = new List<BACNetSrvObject>();
                foreach (DataGridViewCell item in ((DataGridView)button1.Parent.Parent).SelectedCells)
                {
                    if (item.ColumnIndex != COL_NC)
                    {
                        return;
                    }
                    // Each selected row is mapped to its object the same way, through its ID cell.
                    list.Add(_bacObjects[Convert.ToInt32(((DataGridView)button1.Parent.Parent).Rows[item.RowIndex].Cells[0].Value.ToString()) - 1]);
                }
                foreach (BACNetSrvObject selectedObject in list)
                {
                    // All selected objects must share the clicked object's type; otherwise the
                    // handler returns without opening the dialog.
                    if (selectedObject.TypeIndex != clickedObject.TypeIndex)
                    {
                        return;
                    }
                }
                using (frmNCSelection ncForm = new frmNCSelection(clickedObject, NcList))
                {
                    ncForm.ShowDialog();
                    if (ncForm.DialogResult == DialogResult.OK)
                    {
                        // The dialog's object replaces the clicked entry. Then every selected
                        // object, looked up by ConfigID, receives the dialog's NcConfig.
                        _bacObjects[i] = ncForm.ModifiedObject;
                        for (int j = 0; j < list.Count; j++)
                        {
                            int configID = list[j].ConfigID;
                            _bacObjects[configID].NcConfig = ncForm.ModifiedObject.NcConfig;
                        }
                        // -1 means no notification class and is shown as "-"; ParseNCIndex turns
                        // it back into -1 on save.
                        if (ncForm.ModifiedObject.NcConfig.NotificationIndex == -1)
                        {
                            e.Text = "-";
                        }
                        else
                        {
                            e.Text = ncForm.ModifiedObject.NcConfig.NotificationIndex.ToString();
                        }
                        UpdateNeedSave("", e);
                    }
                }
                // Reached only when neither early return fired, including when the dialog was
                // cancelled.
                e.Handled = true;
            };
            if (_bacObjects[i].NcConfig.NotificationIndex == -1)
            {
                button.Value = "-";
            }
            else
            {
                button.Value = _bacObjects[i].NcConfig.NotificationIndex.ToString();
            }
            row.Cells.Add(button);
            button.ReadOnly = true;
            button = new DataGridViewTextButtonCell();
            // Opens the multi-state or binary table picker, depending on the clicked object's
            // type, seeded with the index parsed from the current text; other types do nothing. It
            // only changes the cell text, and SaveThisRow later reads the table number back from
            // the digits before the colon.
            button.ButtonClickHandler = delegate (object o, TextButton.TextButtonEventArgs e)
            {
                Control button2 = (Control)o;
                DataGridViewCell selectedCell = ((DataGridView)button2.Parent.Parent).SelectedCells[0];
                DataGridViewRow selectedRow = ((DataGridView)button2.Parent.Parent).Rows[selectedCell.RowIndex];
                i = Convert.ToInt32(selectedRow.Cells[0].Value.ToString()) - 1;
                BACNetSrvObject clickedObject = new BACNetSrvObject();
                clickedObject = _bacObjects[i];
                if (JalvirixBACnet.ObjectIsMultistate(clickedObject))
                {
                    // ToList hands the picker a new list, so it cannot add tables to or remove
                    // tables from _multiStateValues itself.
                    using (frmMultiStateSelectorText multiStateForm = new frmMultiStateSelectorText(_multiStateValues.ToList(), ParseLutIndex(e.Text)))
                    {
                        multiStateForm.ShowDialog();
                        // -1 leaves the text unchanged, 255 clears the choice to "-", and any
                        // other value selects that table.
                        if (multiStateForm.SelectedIndex != -1)
                        {
                            if (multiStateForm.SelectedIndex == 255)
                            {
                                e.Text = "-";
                            }
                            else
                            {
                                // The text is the index, a colon, the first two state texts, and
                                // "(...)" when there are more. Table 2 with texts A, B and C shows
                                // "2: A; B(...)". The table needs at least two texts.
                                e.Text = multiStateForm.SelectedIndex + ": " + _multiStateValues[multiStateForm.SelectedIndex].TextsList[0] + "; " + _multiStateValues[multiStateForm.SelectedIndex].TextsList[1];
                                if (_multiStateValues[multiStateForm.SelectedIndex].ElementsCount > 2)
                                {
                                    e.Text += "(...)";
                                }
                            }
                        }
                        e.Handled = true;
                    }
                }
                else if (JalvirixBACnet.ObjectIsBinary(clickedObject))
                {
                    using (frmBinaryStateSelector binaryStateForm = new frmBinaryStateSelector(_binaryStateValues.ToList(), ParseLutIndex(e.Text)))
                    {
                        binaryStateForm.ShowDialog();
                        if (binaryStateForm.SelectedIndex != -1)
                        {
                            if (binaryStateForm.SelectedIndex == 255)
                            {
                                e.Text = "-";
                            }
                            else
                            {
                                // Binary text is the index, a colon, the active text and the
                                // inactive text.
                                e.Text = binaryStateForm.SelectedIndex + ": " + _binaryStateValues[binaryStateForm.SelectedIndex].ActiveText + "; " + _binaryStateValues[binaryStateForm.SelectedIndex].InactiveText;
                            }
                        }
                        e.Handled = true;
                    }
                }
            };
            // The initial text uses the same format as the handler so that ParseLutIndex reads
            // both the same way; -1 shows "-".
            if (_bacObjects[i].LutIndex == -1)
            {
                button.Value = "-";
            }
            else if (JalvirixBACnet.ObjectIsMultistate(_bacObjects[i]))
            {
                button.Value = _bacObjects[i].LutIndex + ": " + _multiStateValues[_bacObjects[i].LutIndex].TextsList[0] + "; " + _multiStateValues[_bacObjects[i].LutIndex].TextsList[1];
                if (_multiStateValues[_bacObjects[i].LutIndex].ElementsCount > 2)
                {
                    button.Value = button.Value.ToString() + "(...)";
                }
            }
            else if (JalvirixBACnet.ObjectIsBinary(_bacObjects[i]))
            {
                button.Value = _bacObjects[i].LutIndex + ": " + _binaryStateValues[_bacObjects[i].LutIndex].ActiveText + "; " + _binaryStateValues[_bacObjects[i].LutIndex].InactiveText;
            }
            row.Cells.Add(button);
            button.ReadOnly = true;
            otherFlags = new DataGridViewTextBoxCell();
            // The three numeric cells show -1 as "-" and any other value as its invariant-culture
            // text.
            otherFlags.Value = ParseNumOfstatesFromString(_bacObjects[i].StatesCount);
            otherFlags.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            row.Cells.Add(otherFlags);
            otherFlags.ReadOnly = true;

            otherFlags = new DataGridViewTextBoxCell();
            otherFlags.Value = ParseRDFromString(_bacObjects[i].RelinquishDefault);
            otherFlags.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            row.Cells.Add(otherFlags);
            otherFlags.ReadOnly = true;

            otherFlags = new DataGridViewTextBoxCell();
            otherFlags.Value = ParseCOVFromString(_bacObjects[i].Cov);
            otherFlags.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            row.Cells.Add(otherFlags);
            otherFlags.ReadOnly = true;
        }

        /// <summary>
        /// Crea o actualiza la lista "filtrada" que contiene unicamente la información de los objetos realmente en uso incluidos los virtuales
        /// </summary>
        internal void FillBacOnbjectAuxTable()
        {
            // Rebuilds the sorted ID table from enabled objects, error signals (marked virtual),
            // notification classes, calendars, schedules and trend logs; the last four groups get
            // externalID -1. isGeneral is set only for the first two groups and left at its
            // default for the rest. Duplicate IDs are kept.
            _bacObjectIdTable = new List<BACNetObjectIDStruct>();
            foreach (BACNetSrvObject bacObject in _enabledBacObjects)
            {
                BACNetObjectIDStruct objectTable = new BACNetObjectIDStruct();
                objectTable.objectID = bacObject.ObjectID;
                objectTable.externalID = bacObject.ExternalID;
                objectTable.isVirtual = false;
                objectTable.isGeneral = false;
                _bacObjectIdTable.Add(objectTable);
            }
            foreach (BACNetSrvObject bacObject in _errorSignals)
            {
                BACNetObjectIDStruct objectTable = new BACNetObjectIDStruct();
                objectTable.objectID = bacObject.ObjectID;
                objectTable.externalID = bacObject.ExternalID;
                objectTable.isVirtual = true;
                objectTable.isGeneral = false;
                _bacObjectIdTable.Add(objectTable);
            }
            foreach (NotificationClassObject notificationClassObject in NcList)
            {
                BACNetObjectIDStruct objectTable = new BACNetObjectIDStruct();
                objectTable.objectID = notificationClassObject.ObjectId;
                objectTable.externalID = -1;
                objectTable.isVirtual = false;
                _bacObjectIdTable.Add(objectTable);
            }
            foreach (BACCalendar calendar in Calendars)
            {
                BACNetObjectIDStruct objectTable = new BACNetObjectIDStruct();
                objectTable.objectID = calendar.ObjectID;
                objectTable.externalID = -1;
                objectTable.isVirtual = false;
                _bacObjectIdTable.Add(objectTable);
            }
            foreach (BacSchedule scheduler in Schedules)
            {
                BACNetObjectIDStruct objectTable = new BACNetObjectIDStruct();
                objectTable.objectID = scheduler.ObjectID;
                objectTable.externalID = -1;
                objectTable.isVirtual = false;
                _bacObjectIdTable.Add(objectTable);
            }
            foreach (BacTrendLog trendlog in TrendLogs)
            {
                BACNetObjectIDStruct objectTable = new BACNetObjectIDStruct();
                objectTable.objectID = trendlog.ObjectId;
                objectTable.externalID = -1;
                objectTable.isVirtual = false;
                _bacObjectIdTable.Add(objectTable);
            }
            // OrderBy is a stable sort, so entries with equal objectID keep their insertion order.
            _bacObjectIdTable = _bacObjectIdTable.OrderBy((BACNetObjectIDStruct x) => x.objectID).ToList();
        }

        /// <summary>
        /// -1 is the sentinel for no value and is shown as "-"; GetCOVIncrementFromString maps "-"
        /// back to -1. The exact float comparison works because -1 is stored exactly.
        /// </summary>
        private object ParseCOVFromString(float cov)
        {
            if (cov == -1f)
            {
                return "-";
            }
            return cov.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Same rule for the relinquish default; GetRDFromString is the inverse.
        /// </summary>
        private object ParseRDFromString(float rd)
        {
            if (rd == -1f)
            {
                return "-";
            }
            return rd.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Same rule for state counts; GetNumOfStatesFromString is the inverse.
        /// </summary>
        private string ParseNumOfstatesFromString(int numstates)
        {
            if (numstates == -1)
            {
                return "-";
            }
            return numstates.ToString();
        }

        public override string GetTabName()
        {
            return _myTabName;
        }

        public override string GetPrefix()
        {
            return _myPrefix;
        }

        public string GetSecondaryPrefix()
        {
            return _myPrefix;
        }

        /// <summary>
        /// Devuelve la fila introducida con las comprobaciones propias del router BACnet
        /// </summary>
        /// <param name="oldDataRow"></param>
        /// <param name="cellChanged"></param>
        /// <returns></returns>
        public override DataGridViewRow CheckThisRow(DataGridViewRow oldDataRow, int indexChanged, ref bool isCorrect)
        {
            ///--CREA Y DA VALORES POR DEFECTO A UNA FILA
            DataGridViewRow newDataRow = oldDataRow;
            // Works on the passed row itself, since newDataRow is the same instance. The ID cell
            // must hold a number or Convert.ToInt32 throws. isCorrect is only ever set to false,
            // so the caller must start it at true.
            int tempInt = Convert.ToInt32(newDataRow.Cells[COL_CONFIGID].Value.ToString());

            newDataRow.Cells[COL_CONFIGID].ReadOnly = true;
            // Name cell editability follows autoBacName and the type cell is made editable; the
            // other read-only flags depend on the type below.
            newDataRow.Cells[COL_BACNAME].ReadOnly = autoBacName;
            newDataRow.Cells[COL_BACTYPE].ReadOnly = false;
            //CHECK IF THE NEW VALUE CAN BE FILLED
            if (indexChanged > 0 && indexChanged < columnsCount)
            {
                if (oldDataRow.Cells[indexChanged].Value != null)
                {
                    string cellChanged = oldDataRow.Cells[indexChanged].Value.ToString();
                }
            }
            int instance = 0;
            // 4194303 is 2^22 − 1, the largest BACnet object instance number. Negative and
            // non-numeric instances also fail.
            if (!Int32.TryParse(oldDataRow.Cells[COL_BACID].Value.ToString(), out instance) || instance < 0 || instance > 4194303)
            {
                isCorrect = false;
            }
            // A comma typed as the decimal separator becomes a point, which the invariant-culture
            // parsing in SaveThisRow expects, so "1,5" becomes "1.5".
            newDataRow.Cells[COL_RELDEFAULT].Value = oldDataRow.Cells[COL_RELDEFAULT].Value.ToString().Replace(",", ".");
            float aux;
            // Relinquish default, COV increment and state count must each be "-" or parse as a
            // number, and a null cell fails.
            if
                    (
                    oldDataRow.Cells[COL_RELDEFAULT].Value == null
                    ||
                    (oldDataRow.Cells[COL_RELDEFAULT].Value.ToString() != "-"
                    &&
                    !float.TryParse(oldDataRow.Cells[COL_RELDEFAULT].Value.ToString(), out aux))
                    )
            {
                isCorrect = false;
            }
            if (oldDataRow.Cells[COL_COVINCREMENT].Value == null || (oldDataRow.Cells[COL_COVINCREMENT].Value.ToString() != "-" && !float.TryParse(oldDataRow.Cells[COL_COVINCREMENT].Value.ToString(), out aux)))
            {
                isCorrect = false;
            }
            int result2;
            if (oldDataRow.Cells[COL_NUMSTATES].Value == null || (oldDataRow.Cells[COL_NUMSTATES].Value.ToString() != "-" && !Int32.TryParse(oldDataRow.Cells[COL_NUMSTATES].Value.ToString(), out result2)))
            {
                isCorrect = false;
            }
            // Analog types (AI, AO, AV) use units and COV and have no state text or state count.
            // All other types lose units and COV and may have a state table.
            if (oldDataRow.Cells[COL_BACTYPE].Value.ToString() == "0: AI" || oldDataRow.Cells[COL_BACTYPE].Value.ToString() == "1: AO" || oldDataRow.Cells[COL_BACTYPE].Value.ToString() == "2: AV")
            {
                newDataRow.Cells[COL_UNITS].ReadOnly = false;
                newDataRow.Cells[COL_MAPVALUE].ReadOnly = true;
                newDataRow.Cells[COL_MAPVALUE].Value = "-";
                newDataRow.Cells[COL_COVINCREMENT].ReadOnly = false;
                newDataRow.Cells[COL_NUMSTATES].Value = "-";
                newDataRow.Cells[COL_NUMSTATES].ReadOnly = true;
            }
            else
            {
                newDataRow.Cells[COL_UNITS].ReadOnly = true;
                newDataRow.Cells[COL_UNITS].Value = -1;
                newDataRow.Cells[COL_MAPVALUE].ReadOnly = false;
                newDataRow.Cells[COL_COVINCREMENT].ReadOnly = true;
                newDataRow.Cells[COL_COVINCREMENT].Value = "-";
                newDataRow.Cells[COL_NUMSTATES].ReadOnly = false;
            }
            // AV, BV, MV, AI, BI and MI get a read-only "-". MO turns "-" or "0" into "1". Every
            // other type turns "-" into "0", and MO and those types stay editable.
            if (oldDataRow.Cells[COL_BACTYPE].Value.ToString() == "2: AV" || oldDataRow.Cells[COL_BACTYPE].Value.ToString() == "5: BV" || oldDataRow.Cells[COL_BACTYPE].Value.ToString() == "19: MV" || oldDataRow.Cells[COL_BACTYPE].Value.ToString() == "0: AI" || oldDataRow.Cells[COL_BACTYPE].Value.ToString() == "3: BI" || oldDataRow.Cells[COL_BACTYPE].Value.ToString() == "13: MI")
            {
                newDataRow.Cells[COL_RELDEFAULT].ReadOnly = true;
                newDataRow.Cells[COL_RELDEFAULT].Value = "-";
            }
            else if (oldDataRow.Cells[COL_BACTYPE].Value.ToString() == "14: MO")
            {
                if (oldDataRow.Cells[COL_RELDEFAULT].Value.ToString() == "-" || oldDataRow.Cells[COL_RELDEFAULT].Value.ToString() == "0")
                {
                    newDataRow.Cells[COL_RELDEFAULT].Value = "1";
                }
                newDataRow.Cells[COL_RELDEFAULT].ReadOnly = false;
            }
            else
            {
                if (oldDataRow.Cells[COL_RELDEFAULT].Value.ToString() == "-")
                {
                    newDataRow.Cells[COL_RELDEFAULT].Value = "0";
                }
                newDataRow.Cells[COL_RELDEFAULT].ReadOnly = false;
            }

            // Runs only on a type change. An analog type gets the no-units value if units were -1
            // and a COV of "0" if it was "-"; any other type has its units reset to -1 and its COV
            // to "-".
            if (indexChanged == COL_BACTYPE)
            {
                if (oldDataRow.Cells[COL_BACTYPE].Value.ToString() == "0: AI" || oldDataRow.Cells[COL_BACTYPE].Value.ToString() == "1: AO" || oldDataRow.Cells[COL_BACTYPE].Value.ToString() == "2: AV")
                {
                    if (Convert.ToInt32(oldDataRow.Cells[COL_UNITS].Value) == -1)
                    {
                        newDataRow.Cells[COL_UNITS].Value = (int)JalvirixBACnet.TypeUnits.noUnits;
                    }
                    newDataRow.Cells[COL_UNITS].ReadOnly = false;
                    newDataRow.Cells[COL_MAPVALUE].Value = "-";
                    if (oldDataRow.Cells[COL_COVINCREMENT].Value.ToString() == "-")
                    {
                        newDataRow.Cells[COL_COVINCREMENT].Value = "0";
                    }
                    newDataRow.Cells[COL_COVINCREMENT].ReadOnly = false;
                    newDataRow.Cells[COL_NUMSTATES].Value = "-";
                    newDataRow.Cells[COL_NUMSTATES].ReadOnly = true;
                }
                else
                {
                    newDataRow.Cells[COL_UNITS].Value = -1;
                    newDataRow.Cells[COL_UNITS].ReadOnly = true;
                    newDataRow.Cells[COL_COVINCREMENT].Value = "-";
                    newDataRow.Cells[COL_COVINCREMENT].ReadOnly = true;
                    newDataRow.Cells[COL_MAPVALUE].ReadOnly = false;
                }
            }
            // Runs only after a state-text change on a row that is still valid. A multi-state type
            // without a table gets 65535 editable states; with a table it gets that table's
            // element count, read-only, so a five-text table gives "5". A binary type gets "-" or
            // "2", read-only. The text must be "-" or start with a table index.
            if (indexChanged == COL_MAPVALUE && isCorrect)
            {
                int lutIndex = ParseLutIndex(newDataRow.Cells[COL_MAPVALUE].Value.ToString());
                if (oldDataRow.Cells[COL_BACTYPE].Value.ToString() == "13: MI" || oldDataRow.Cells[COL_BACTYPE].Value.ToString() == "14: MO" || oldDataRow.Cells[COL_BACTYPE].Value.ToString() == "19: MV")
                {
                    if (lutIndex == -1)
                    {
                        newDataRow.Cells[COL_NUMSTATES].Value = 65535;
                        newDataRow.Cells[COL_NUMSTATES].ReadOnly = false;
                    }
                    else
                    {
                        newDataRow.Cells[COL_NUMSTATES].Value = _multiStateValues[lutIndex].ElementsCount.ToString();
                        newDataRow.Cells[COL_NUMSTATES].ReadOnly = true;
                    }
                }
                else if (oldDataRow.Cells[COL_BACTYPE].Value.ToString() == "3: BI" || oldDataRow.Cells[COL_BACTYPE].Value.ToString() == "4: BO" || oldDataRow.Cells[COL_BACTYPE].Value.ToString() == "5: BV")
                {
                    if (lutIndex == -1)
                    {
                        newDataRow.Cells[COL_NUMSTATES].Value = "-";
                    }
                    else
                    {
                        newDataRow.Cells[COL_NUMSTATES].Value = 2.ToString();
                    }
                    newDataRow.Cells[COL_NUMSTATES].ReadOnly = true;
                }
            }
            return newDataRow;
        }

        /// <summary>
        /// Every column accepts multi-selection.
        /// </summary>
        internal bool CheckColumnMultiselect(int columnIndex)
        {

            return true;
        }

        /// <summary>
        /// Guarda en memoria la información obtenida en la fila del router BACnet
        /// </summary>
        /// <param name="tempDataRow"></param>
        /// <param name="rowIndex"></param>
        public override void SaveThisRow(DataGridViewRow tempDataRow, int rowIndex)
        {
            // Builds a new object from the existing entry at rowIndex, overwrites it from the row
            // cells and replaces the list entry. ExternalID is set equal to ConfigID. With
            // autoBacName set the stored name is kept, since the cell shows prefix plus name.
            // ObjectID is recomputed from the new type and instance.
            BACNetSrvObject newObject = new BACNetSrvObject(_bacObjects[rowIndex]);
            // ConfigID is taken from the displayed ID minus one, the same mapping the row buttons
            // use.
            newObject.ConfigID = (short)(Convert.ToInt32(tempDataRow.Cells[COL_CONFIGID].Value.ToString()) - 1);
            newObject.ExternalID = newObject.ConfigID;
            if (!autoBacName)
            {
                if (tempDataRow.Cells[COL_BACNAME].Value == null)
                {
                    newObject.Name = "";
                }
                else
                {
                    newObject.Name = tempDataRow.Cells[COL_BACNAME].Value.ToString();
                }
            }
            newObject.TypeIndex = (BacnetType)JalvirixBACnet.ParseBacType(tempDataRow.Cells[COL_BACTYPE].Value.ToString());
            newObject.Description = tempDataRow.Cells[COL_DESCRIPTION].Value.ToString();
            newObject.BacInstance = Convert.ToInt32(tempDataRow.Cells[COL_BACID].Value.ToString());
            newObject.Active = Convert.ToBoolean(tempDataRow.Cells[COL_ENABLED].Value);
            // The units cell must hold a boxed int, as PopulateRow and CheckThisRow put there.
            newObject.BacUnits = (BACUnits)GetUnitsFromIndex((int)tempDataRow.Cells[COL_UNITS].Value);
            // Both the notification-class and the state-text cells are parsed from their display
            // text: "-" becomes -1, and anything else becomes its leading number.
            newObject.NcConfig.NotificationIndex = ParseNCIndex(tempDataRow.Cells[COL_NC].Value.ToString());
            newObject.LutIndex = ParseLutIndex(tempDataRow.Cells[COL_MAPVALUE].Value.ToString());
            newObject.StatesCount = GetNumOfStatesFromString(tempDataRow.Cells[COL_NUMSTATES].Value.ToString());
            // Parsed as a double with invariant culture, then narrowed to float.
            newObject.RelinquishDefault = (float)GetRDFromString(tempDataRow.Cells[COL_RELDEFAULT].Value.ToString());
            newObject.Cov = GetCOVIncrementFromString(tempDataRow.Cells[COL_COVINCREMENT].Value.ToString());
            newObject.ObjectID = JalvirixBACnet.GetObjectID(newObject.TypeIndex, newObject.BacInstance);
            _bacObjects[rowIndex] = newObject;
        }

        /// <summary>
        /// Inverse of ParseRDFromString: "-" gives -1, and anything else must be an
        /// invariant-culture number or double.Parse throws.
        /// </summary>
        private double GetRDFromString(string s)
        {
            double result;
            if (s == "-")
            {
                result = -1.0;
            }
            else
            {
                result = double.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
            }
            return result;
        }

        /// <summary>
        /// Same mapping for the COV increment, through Convert.ToSingle with invariant culture.
        /// </summary>
        private float GetCOVIncrementFromString(string s)
        {
            float result;
            if (s == "-")
            {
                result = -1f;
            }
            else
            {
                result = Convert.ToSingle(s, System.Globalization.CultureInfo.InvariantCulture);
            }
            return result;
        }

        /// <summary>
        /// Same mapping for the state count, parsed as an integer with the current culture.
        /// </summary>
        private int GetNumOfStatesFromString(string s)
        {
            int result;
            if (s == "-")
            {
                result = -1;
            }
            else
            {
                result = Convert.ToInt32(s);
            }
            return result;
        }

        /// <summary>
        /// Used when a value is copied across several selected rows. The state-text column accepts
        /// it only if the first and the target objects are both multi-state or both binary; every
        /// other column accepts it.
        /// </summary>
        internal bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            if (columnIndex == COL_MAPVALUE)
            {
                if (JalvirixBACnet.ObjectIsMultistate(_bacObjects[firstRowIndex]))
                {
                    if (JalvirixBACnet.ObjectIsMultistate(_bacObjects[rowIndex]))
                    {
                        return true;
                    }
                }
                else if (JalvirixBACnet.ObjectIsBinary(_bacObjects[firstRowIndex]) && JalvirixBACnet.ObjectIsBinary(_bacObjects[rowIndex]))
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Parametro que indica si una celda es programable o no, según el tipo de objeto que se ha seleccionado
        /// </summary>
        /// <param name="index">Indice de la fila del datagrid</param>
        /// <returns></returns>
        public override bool GetWriteEnabled(int index)
        {
            // Every type that is not an input is writable.
            if (!JalvirixBACnet.ObjectIsInput(_bacObjects[index]))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Devuelve las unidades de bac en diferentes formatos dependiendo del index pasado
        /// </summary>
        /// <param name="units">int definiendo las unidades a parsear a String</param>
        /// <returns>String que indica las unidades o el objeto apropiado para el datagridview</returns>
        private object GetUnitsFromIndex(int units)
        {
            // Returns units holding only the index, with an empty description, boxed as object;
            // SaveThisRow casts the result back to BACUnits.
            BACUnits newUnit = new BACUnits();
            try
            {
                newUnit.index = units;
                newUnit.description = "";
                return newUnit;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads settings back from a device XBL node by numeric tag: 1 name, 4 instance, 5 IP, 6
        /// MS/TP, 7 router. Tags 8 and 9 and any other tag are skipped, and the password is not
        /// read. Array.Reverse works in place, so the node's raw bytes are altered and a second
        /// pass over the same node would read reversed values.
        /// </summary>
        internal void UpdateBACNetParametersFromXBL(XblNode bacXBL)
        {
            foreach (XblElement item in bacXBL.Items)
            {
                switch (item.tagId)
                {
                    case 1:
                        devName = XBLParser.ConvertByteArrayFixedToString(item.rawContent);
                        break;
                    case 4:
                        Array.Reverse(item.rawContent);
                        // The raw bytes are reversed in place, the first four are read as a uint,
                        // and the result is cast to int.
                        devInstance = (int)BitConverter.ToUInt32(item.rawContent, 0);
                        break;
                    case 5:
                        XblNode node = (XblNode)item;
                        UpdateBacNetIPFromXBL(node);
                        break;

                    case 6:
                        XblNode node2 = (XblNode)item;
                        UpdateBacNetMSTPFromXBL(node2);
                        break;

                    case 7:
                        XblNode node3 = (XblNode)item;
                        ExtractBACRouterInfoFromXBL(node3);
                        break;

                    case 8:
                        break;

                    case 9:
                        break;
                }
            }
        }

        /// <summary>
        /// From the IP subtree only tag 6, the BDT table, is read. The whole _BDTTable list is
        /// replaced by the extracted one, while udpPort and isBBMD stay unchanged.
        /// </summary>
        private void UpdateBacNetIPFromXBL(XblNode ipNode)
        {
            foreach (XblElement item in ipNode.Items)
            {
                if (item.tagId == 6)
                {
                    _BDTTable = JalvirixBACnet.ExtractBDTInfoFromXBL(item.rawContent);
                }
            }
        }

        /// <summary>
        /// Each tag carries one byte, which is stored in its field unchanged; see
        /// CreateBACNetMSTPXBLNode for the write side.
        /// </summary>
        private void UpdateBacNetMSTPFromXBL(XblNode mstpNode)
        {
            foreach (XblElement item in mstpNode.Items)
            {
                switch (item.tagId)
                {
                    case 1:
                        maxMasters = Convert.ToInt16(item.rawContent[0]);
                        break;

                    case 2:
                        maxInfoFrames = Convert.ToInt16(item.rawContent[0]);
                        break;

                    case 3:
                        macAddress = Convert.ToInt32(item.rawContent[0]);
                        break;
                    case 4:
                        baudRate = Convert.ToInt16(item.rawContent[0]);
                        break;
                }
            }
        }

        /// <summary>
        /// Tag 1 is the MS/TP network number and tag 2 the IP network number, two bytes each,
        /// reversed in place before ToUInt16.
        /// </summary>
        private void ExtractBACRouterInfoFromXBL(XblNode routerNode)
        {
            foreach (XblElement item in routerNode.Items)
            {
                switch (item.tagId)
                {
                    case 1:
                        Array.Reverse(item.rawContent);
                        mstpNetNumber = BitConverter.ToUInt16(item.rawContent, 0);
                        break;

                    case 2:
                        Array.Reverse(item.rawContent);
                        ipNetNumber = BitConverter.ToUInt16(item.rawContent, 0);
                        break;
                }
            }
        }

        /// <summary>
        /// Carga en una lista de enteros las columnas de la lista que son visibles en la pestaña BACNET de la salida
        /// </summary>
        /// <param name="visibleCols">Lista que se cargará con los indices de las columnas de interés</param>
        /// <param name="offset">Offset de la posición de las columnas de debug</param>
        internal void GetVisibleColumns(List<int> visibleCols, int offset)
        {
            // Adds the ID, name, type and instance indices shifted by offset. Entries are
            // appended, so the caller supplies the list and anything already in it stays.
            visibleCols.Add(COL_CONFIGID + offset);
            visibleCols.Add(COL_BACNAME + offset);
            visibleCols.Add(COL_BACTYPE + offset);
            visibleCols.Add(COL_BACID + offset);
        }

        /// <summary>
        /// "-" gives -1; otherwise the result is the integer before the first colon, so "3: On;
        /// Off" gives 3 and a bare "3" also gives 3. Text without a leading number throws.
        /// </summary>
        private int ParseLutIndex(string v)
        {
            if (v == "-")
            {
                return -1;
            }
            return Convert.ToInt32(v.Split(':')[0]);
        }

        /// <summary>
        /// Same parsing for notification-class cells, whose text is a bare index or "-".
        /// </summary>
        private int ParseNCIndex(string v)
        {
            if (v == "-")
            {
                return -1;
            }
            return Convert.ToInt32(v.Split(':')[0]);
        }

        /// <summary>
        /// Obtiene la hoja excel que corresponde con la hoja BACNET
        /// </summary>
        /// <param name="wb">Workbook del Excel</param>
        /// <returns>La hoja BACNET</returns>
        internal IXLWorksheet GetExcelSheet(XLWorkbook wb)
        {
            // Adds a worksheet with a bold "Units" header in A1 on a 100-wide column. It then
            // lists every unit combo item below the header, one per row starting at row 2, so
            // three items land in A2 to A4.
            IXLWorksheet bacnetSheet = wb.Worksheets.Add("BACnet Server");
            bacnetSheet.Cell(1, 1).Value = "Units";
            bacnetSheet.Cell(1, 1).Style.Font.Bold = true;
            bacnetSheet.Cell(1, 1).WorksheetColumn().Width = 100;
            DataGridViewComboBoxCell cb = new DataGridViewComboBoxCell();
            cb = JalvirixBACnet.PopulateUnitsComboBox(cb);
            for (int i = 0; i < cb.Items.Count; i++)
            {
                bacnetSheet.Cell(i + 2, 1).Value = cb.Items[i];
            }
            return bacnetSheet;
        }
        #endregion DataGridView

        /// <summary>
        /// Tells the grid which columns sort numerically: ID, instance, COV increment, relinquish
        /// default and state count. The rest sort as text.
        /// </summary>
        public override bool SortByNumber(int index)
        {
            if (index == COL_CONFIGID)
            {
                return true;
            }
            if (index == COL_BACID)
            {
                return true;
            }
            if (index == COL_COVINCREMENT)
            {
                return true;
            }
            if (index == COL_RELDEFAULT)
            {
                return true;
            }
            if (index == COL_NUMSTATES)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Parses a change line of the form prefix:hexObjectID=value[;x;param]. For
        /// "P:0000000A=21.5;a;3", object 10 is looked up among enabled objects, id gets its
        /// ConfigID, value becomes 21.5 and optParam1 becomes 3. A value of "f" yields 255.
        /// optParam1 is set only when there are exactly three semicolon fields. An object ID with
        /// no enabled match leaves changedObject null, and reading its ConfigID then throws.
        /// </summary>
        internal void ParseInternalChangeOfValue(string line, ref double value, ref int id, ref int optParam1)
        {
            string[] array = line.Split('=');
            // The text after the first colon, within the part before '=', is parsed as
            // hexadecimal.
            int objectID = int.Parse(array[0].Split(':')[1], System.Globalization.NumberStyles.HexNumber);
            BACNetSrvObject changedObject = _enabledBacObjects.Find((BACNetSrvObject x) => x.ObjectID == objectID);
            id = changedObject.ConfigID;
            if (array[1] == "f")
            {
                value = 255.0;
            }
            else
            {
                // Only the first semicolon field is the value; it is parsed as a float with
                // invariant culture and widened to double.
                value = float.Parse(array[1].Split(';')[0], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            }
            if (array[1].Split(';').Length == 3)
            {
                optParam1 = Convert.ToInt32(array[1].Split(';')[2]);
            }
        }

        internal string CreateInternalUpdateValueLine(string value, int objConfigID, string priority)
        {
            // Finds the enabled object by ConfigID and formats its line. An empty result is
            // returned as is, without the "0BR:" prefix.
            string text = JalvirixBACnet.CreateSignalViewerLineNoPrefix(_enabledBacObjects.Find((BACNetSrvObject x) => x.ConfigID == objConfigID), value, priority);
            if (text == "")
            {
                return "";
            }
            return "0BR:" + text;
        }

        internal string CreateInternalAskValueLine(int objConfigID)
        {
            // Builds a request for one object's value: its ObjectID in upper-case hex padded to
            // eight digits, with "0BR:" in front and '?' after, so ObjectID 10 gives
            // "0BR:0000000A?". The object must be in _enabledBacObjects, or Find returns null and
            // the member access throws.
            string text = _enabledBacObjects.Find((x) => x.ConfigID == objConfigID).ObjectID.ToString("X");
            text = text.PadLeft(8, '0');
            return "0BR:" + text + '?';
        }
    }
}
