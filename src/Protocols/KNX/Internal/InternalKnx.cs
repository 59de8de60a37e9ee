using QuameTix.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols.KNX.Internal
{
    /// <summary>
    /// The KNX side of a project: its communication objects, the physical address of the gateway
    /// and whether group addresses use the extended main groups 16..31.
    /// </summary>
    public class InternalKnx : InternalProtocol
    {
        #region Constants

        /// <summary>
        /// Column indexes of the signals grid. The first three are the common columns, and the KNX
        /// cells that KnxComObject adds follow them from _COL_DPT to _COL_PRIORITY.
        /// </summary>
        public const int _COL_CONFIGID = 0;
        public const int _COL_ENABLED = 1;
        public const int _COL_DESCRIPTION = 2;
        public const int _COL_DPT = 3;
        public const int _COL_SENDING = 4;
        public const int _COL_LISTENING = 5;
        public const int _COL_U = 6;
        public const int _COL_T = 7;
        public const int _COL_RI = 8;
        public const int _COL_W = 9;
        public const int _COL_R = 10;
        public const int _COL_PRIORITY = 11;
        public const int _COL_VALUES = 12;

        /// <summary>
        /// Tags of the KNX block of the device file.
        /// </summary>
        private const uint TAG_KNX = 10;
        private const uint TAG_PHYSICAL_ADDRESS = 1;
        private const uint TAG_EXTENDED_ADDRESSES = 2;
        private const uint TAG_GROUP_ADDRESSES = 3;
        private const uint TAG_ASSOCIATIONS = 4;

        /// <summary>
        /// 15.15.255, the address of a device that has not been given one yet.
        /// </summary>
        public const int DEFAULT_PHYSICAL_ADDRESS = 0xFFFF;

        #endregion Constants

        #region Fields

        protected Form _myForm;
        protected string _myTabName = "KNX";
        protected string _myPrefix = "KX";

        public List<KnxComObject> _knxObjects;
        public List<KnxComObject> _enabledKnxObjects;
        public List<KnxComObject> _knxObjectsForRestore;
        public GroupAddressObject _groupAddresses;
        public AssociationObject _associations;

        public int objectsCount;
        public int columnsCount = 13;
        public int physicalAddress = DEFAULT_PHYSICAL_ADDRESS;
        public bool useExtendedAddresses;

        /// <summary>
        /// License limits; -1 means no limit.
        /// </summary>
        public int maxObjects = -1;
        public int maxGAddress = -1;
        public int maxAssociations = -1;

        private DataGridViewColumn ch_number;
        private DataGridViewColumn ch_active;
        private DataGridViewColumn ch_description;
        private DataGridViewColumn ch_dpt;
        private DataGridViewColumn ch_sending;
        private DataGridViewColumn ch_listening;
        private DataGridViewColumn ch_u;
        private DataGridViewColumn ch_t;
        private DataGridViewColumn ch_ri;
        private DataGridViewColumn ch_w;
        private DataGridViewColumn ch_r;
        private DataGridViewColumn ch_priority;
        private DataGridViewColumn ch_values;

        #endregion Fields

        #region Properties

        public int COL_CONFIGID { get { return _COL_CONFIGID; } }
        public int COL_ENABLED { get { return _COL_ENABLED; } }
        public int COL_DESCRIPTION { get { return _COL_DESCRIPTION; } }
        public int COL_DPT { get { return _COL_DPT; } }
        public int COL_SENDING { get { return _COL_SENDING; } }
        public int COL_LISTENING { get { return _COL_LISTENING; } }
        public int COL_U { get { return _COL_U; } }
        public int COL_T { get { return _COL_T; } }
        public int COL_RI { get { return _COL_RI; } }
        public int COL_W { get { return _COL_W; } }
        public int COL_R { get { return _COL_R; } }
        public int COL_PRIORITY { get { return _COL_PRIORITY; } }
        public int COL_VALUES { get { return _COL_VALUES; } }

        #endregion Properties

        #region Events

        public event EventHandler UpdateObjectInDataGridView;
        /// <summary>
        /// Raised by the button of a sending address cell; the project opens the group address
        /// enumeration for the selected cells.
        /// </summary>
        public event EventHandler AutoEnumKNXGroupAddress;
        /// <summary>
        /// Raised while parsing with the DefaultGA node of the project file as sender.
        /// </summary>
        public event EventHandler ParseDefaultGANode;

        #endregion Events

        #region Constructor

        /// <summary>
        /// dptSelection sets which datapoint types the combos offer, for every KNX list of the
        /// program.
        /// </summary>
        public InternalKnx(bool initializeForm = true, DPTSpecificSelection dptSelection = DPTSpecificSelection.COMMON)
        {
            JalvirixKnx.dptSpecificSelection = dptSelection;
            if (initializeForm)
            {
                _myForm = CreateForm();
            }
            _knxObjects = new List<KnxComObject>();
            _enabledKnxObjects = new List<KnxComObject>();
            _knxObjectsForRestore = new List<KnxComObject>();
            InitializeDataColumns();
        }

        protected virtual Form CreateForm()
        {
            return new frmInternalKNX();
        }

        #endregion Constructor

        #region Form and columns

        public override Form GetMyForm()
        {
            _myForm = CreateForm();
            return _myForm;
        }

        public override string GetTabName() { return _myTabName; }

        public override string GetPrefix() { return _myPrefix; }

        /// <summary>
        /// The order of this list must match the _COL_ constants.
        /// </summary>
        public override List<DataGridViewColumn> GetInternalCols()
        {
            return new List<DataGridViewColumn>
            {
                ch_number, ch_active, ch_description, ch_dpt, ch_sending, ch_listening,
                ch_u, ch_t, ch_ri, ch_w, ch_r, ch_priority, ch_values
            };
        }

        public void InitializeDataColumns()
        {
            ch_number = CreateColumn(new DataGridViewColumn(new DataGridViewTextBoxCell()), "KNX #", 45, true, "Number of the communication object");
            ch_active = CreateColumn(new DataGridViewCheckBoxColumn(), "Active", 50, false, "The object is sent to the gateway");
            ch_description = CreateColumn(new DataGridViewColumn(new DataGridViewTextBoxCell()), "Description", 250, false, "Description of the object");
            ch_dpt = CreateColumn(new DataGridViewComboBoxColumn(), "DPT", 200, false, "Datapoint type of the object");
            ch_sending = CreateColumn(new DataGridViewTextButtonColumn(), "Sending GA", 100, false, "Group address the object sends on. The button enumerates the selected cells");
            ch_listening = CreateColumn(new DataGridViewColumn(new DataGridViewTextBoxCell()), "Listening GA", 120, false, "Group addresses the object listens to, separated by commas");
            ch_u = CreateColumn(new DataGridViewButtonColumn(), "U", 30, false, "Update flag");
            ch_t = CreateColumn(new DataGridViewButtonColumn(), "T", 30, false, "Transmit flag");
            ch_ri = CreateColumn(new DataGridViewButtonColumn(), "Ri", 30, false, "Read on init flag");
            ch_w = CreateColumn(new DataGridViewButtonColumn(), "W", 30, false, "Write flag");
            ch_r = CreateColumn(new DataGridViewButtonColumn(), "R", 30, false, "Read flag");
            ch_priority = CreateColumn(new DataGridViewComboBoxColumn(), "Priority", 90, false, "Priority of the telegrams the object sends");
            ch_values = CreateColumn(new DataGridViewColumn(new DataGridViewTextBoxCell()), "Values", 150, true, "Values the object takes");
        }

        internal static DataGridViewColumn CreateColumn(DataGridViewColumn column, string name, int width, bool readOnly, string toolTip)
        {
            column.Name = name;
            column.HeaderText = name;
            column.Width = width;
            column.ReadOnly = readOnly;
            column.SortMode = DataGridViewColumnSortMode.Automatic;
            column.ToolTipText = toolTip;
            return column;
        }

        internal void GetVisibleColumns(List<int> visibleCols, int offset)
        {
            visibleCols.Add(COL_CONFIGID + offset);
            visibleCols.Add(COL_DPT + offset);
            visibleCols.Add(COL_SENDING + offset);
            visibleCols.Add(COL_LISTENING + offset);
        }

        internal bool CheckColumnMultiselect(int columnIndex)
        {
            // Every object has its own number, so that column never takes one value for many rows.
            return columnIndex != COL_CONFIGID;
        }

        public override bool SortByNumber(int index)
        {
            return index == COL_CONFIGID;
        }

        #endregion Form and columns

        #region Objects

        /// <summary>
        /// dpt is a combo label or a "main.sub" text; one that is not valid leaves the DPT unset.
        /// communication is the state of the communication flag, where 0, the value every caller
        /// passes, is active. Every enabled object is sent with that flag set. sendingGA and
        /// listeningGA are address texts as typed, listeningGA separated by commas.
        /// </summary>
        public void CreateKNXObject(int idxConfig, int idxExternal, string dpt, string description, bool u, bool t, bool ri, bool w, bool r,
            bool enabled, int priority, int communication, int updateTime, string sendingGA, string listeningGA, bool isFixed, bool isVirtual,
            bool isGeneral, string allowedValues, int conversionID = -1, bool conversionInverted = false)
        {
            KnxComObject knxObject = new KnxComObject();
            knxObject.ConfigID = (short)idxConfig;
            knxObject.ExternalID = idxExternal;
            knxObject.Dpt = JalvirixKnx.ConvertStringToDPTValue(dpt);
            knxObject.Description = description;
            knxObject.U = u;
            knxObject.T = t;
            knxObject.Ri = ri;
            knxObject.W = w;
            knxObject.R = r;
            knxObject.Enabled = enabled;
            knxObject.Priority = priority;
            knxObject.UpdateTime = updateTime;
            List<GroupAddress> sending = JalvirixKnx.ExtractGroupAddress(sendingGA);
            if (sending.Count > 0)
            {
                knxObject.SendingGA = sending[0];
            }
            knxObject.ListeningGAList = JalvirixKnx.ExtractGroupAddress(listeningGA);
            knxObject.IsFixed = isFixed;
            knxObject.IsVirtual = isVirtual;
            knxObject.IsGeneral = isGeneral;
            knxObject.AllowedValues = allowedValues;
            if (conversionID != -1)
            {
                knxObject.OperationIDs.Add(new ConversionId() { ConversionIndex = (short)conversionID, IsInverted = conversionInverted });
            }
            _knxObjects.Add(knxObject);
        }

        /// <summary>
        /// Same as above for objects read only on change.
        /// </summary>
        public void CreateKNXObject(int idxConfig, int idxExternal, string dpt, string description, bool u, bool t, bool ri, bool w, bool r,
            bool enabled, int priority, int communication, string sendingGA, string listeningGA, bool isFixed, bool isVirtual,
            bool isGeneral, string allowedValues, int conversionID = -1, bool conversionInverted = false)
        {
            CreateKNXObject(idxConfig, idxExternal, dpt, description, u, t, ri, w, r, enabled, priority, communication, 0, sendingGA, listeningGA,
                isFixed, isVirtual, isGeneral, allowedValues, conversionID, conversionInverted);
        }

        /// <summary>
        /// Shifts every object after offset by increment, keeping ExternalID equal to ConfigID, to
        /// make room for new objects.
        /// </summary>
        internal void IncrementIdxConfig(int offset, int increment = 1)
        {
            for (int i = offset + 1; i < _knxObjects.Count; i++)
            {
                KnxComObject knxObject = new KnxComObject(_knxObjects[i]);
                knxObject.ConfigID = (short)(knxObject.ConfigID + increment);
                knxObject.ExternalID = knxObject.ConfigID;
                _knxObjects[i] = knxObject;
            }
        }

        internal bool CheckMinimumObjectEnabled()
        {
            return _knxObjects.Exists(x => x.Enabled);
        }

        /// <summary>
        /// "0" when the object can be written to the device. Otherwise the message, with firstError
        /// set to the object's ConfigID.
        /// </summary>
        internal string CheckProjectObjects(KnxComObject checkObject, ref int firstError)
        {
            if (JalvirixKnx.ConvertKNXFlagsToByte(checkObject) == null)
            {
                firstError = checkObject.ConfigID;
                return "Set a valid DPT";
            }
            if (checkObject.SendingGA.Address == 0 && checkObject.ListeningGAList.Count == 0)
            {
                firstError = checkObject.ConfigID;
                return "Set a group address";
            }
            return "0";
        }

        /// <summary>
        /// A KNX object can be written from the signals view when its write flag is set.
        /// </summary>
        public override bool GetWriteEnabled(int index)
        {
            return _knxObjects[index].W && !_knxObjects[index].IsVirtual;
        }

        internal void MountGroupAddressesObject()
        {
            _groupAddresses = new GroupAddressObject(_enabledKnxObjects);
        }

        internal void MountAssociationsObject()
        {
            if (_groupAddresses == null)
            {
                MountGroupAddressesObject();
            }
            _associations = new AssociationObject(_enabledKnxObjects, _groupAddresses);
        }

        #endregion Objects

        #region DataGridView

        internal void PopulateRow(ref DataGridViewRow row, int i)
        {
            KnxComObject knxObject = _knxObjects[i];
            row.Cells.Add(new DataGridViewTextBoxCell() { Value = (knxObject.ConfigID + 1).ToString() });
            row.Cells.Add(new DataGridViewCheckBoxCell() { Value = knxObject.Enabled });
            row.Cells.Add(new DataGridViewTextBoxCell() { Value = knxObject.Description });
            knxObject.AddKnxCells(row, SendingGAButtonClick);
            row.Cells.Add(new DataGridViewTextBoxCell() { Value = knxObject.AllowedValues });
            row.Cells[COL_CONFIGID].ReadOnly = true;
            row.Cells[COL_VALUES].ReadOnly = true;
            if (knxObject.IsFixed)
            {
                row.Cells[COL_DPT].ReadOnly = true;
            }
        }

        /// <summary>
        /// The button of a sending address cell asks the project to enumerate the addresses of the
        /// selected cells.
        /// </summary>
        private void SendingGAButtonClick(object sender, TextButton.TextButtonEventArgs e)
        {
            AutoEnumKNXGroupAddress?.Invoke(this, new EventArgs());
            // The numbering writes the cells; the text left here is the edited cell's, so ending
            // its edit keeps the address it was given.
            e.Text = Convert.ToString(((DataGridView)((Control)sender).Parent.Parent).CurrentCell.Value);
            e.Handled = true;
        }

        public override void SaveThisRow(DataGridViewRow tempDataRow, int rowIndex)
        {
            KnxComObject knxObject = new KnxComObject(_knxObjects[rowIndex]);
            knxObject.Enabled = Convert.ToBoolean(tempDataRow.Cells[COL_ENABLED].Value);
            knxObject.Description = Convert.ToString(tempDataRow.Cells[COL_DESCRIPTION].Value);
            knxObject.ReadKnxCells(tempDataRow, COL_DPT);
            _knxObjects[rowIndex] = knxObject;
        }

        /// <summary>
        /// Marks the row incorrect when the edited cell is an address cell that does not hold
        /// valid addresses, or the DPT cell without a valid DPT.
        /// </summary>
        public override DataGridViewRow CheckThisRow(DataGridViewRow oldDataRow, int indexChanged, ref bool isCorrect)
        {
            oldDataRow.Cells[COL_CONFIGID].ReadOnly = true;
            if (indexChanged >= 0 && indexChanged < oldDataRow.Cells.Count &&
                !CheckKnxCell(indexChanged, oldDataRow.Cells[indexChanged].Value, COL_DPT, COL_SENDING, COL_LISTENING))
            {
                isCorrect = false;
            }
            return oldDataRow;
        }

        /// <summary>
        /// Checks value as the content of column when that is the DPT, sending or listening column;
        /// any other column passes. "" is no address.
        /// </summary>
        internal static bool CheckKnxCell(int column, object value, int colDpt, int colSending, int colListening)
        {
            string text = Convert.ToString(value).Trim();
            if (column == colDpt)
            {
                return JalvirixKnx.IsValidDPT(text);
            }
            if (column == colSending)
            {
                return !text.Contains(",") && JalvirixKnx.CheckKNXAddresses(text);
            }
            if (column == colListening)
            {
                return JalvirixKnx.ValidKNXAddresses(text.Replace(" ", ""));
            }
            return true;
        }

        /// <summary>
        /// The sending address takes one address and the listening column a comma-separated list.
        /// Addresses are "main/middle/sub", "main/middle" or a plain number.
        /// </summary>
        public override bool CheckAllowedValue(int colIndex, object value, out string errorMessage, out RowValidation error, List<object> args = null)
        {
            errorMessage = "";
            error = RowValidation.OK;
            if (!CheckKnxCell(colIndex, value, -1, COL_SENDING, COL_LISTENING))
            {
                errorMessage = "Please, select a valid value Group Address Value";
                error = RowValidation.ERROR_FORMAT;
                return false;
            }
            return true;
        }

        /// <summary>
        /// One value typed over several rows may not change the DPT of a fixed object.
        /// </summary>
        internal bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            return !(columnIndex == COL_DPT && _knxObjects[rowIndex].IsFixed);
        }

        /// <summary>
        /// A flag cell toggles between its letter and blank; other columns have no button.
        /// </summary>
        internal string GetNextFlagValue(string cellValue, int columnIndex)
        {
            string flag;
            switch (columnIndex)
            {
                case _COL_U: flag = "U"; break;
                case _COL_T: flag = "T"; break;
                case _COL_RI: flag = "Ri"; break;
                case _COL_W: flag = "W"; break;
                case _COL_R: flag = "R"; break;
                default: return KnxComObject.FLAG_OFF;
            }
            return (cellValue != null && cellValue.Trim() == flag) ? KnxComObject.FLAG_OFF : flag;
        }

        /// <summary>
        /// Gives the selected sending address cells consecutive addresses, from startAddress in
        /// steps of increment, in row order, written with level levels. Only cells of the sending
        /// column below columnsCount are numbered. Returns false when the dialog was cancelled or
        /// an address would pass 65535.
        /// </summary>
        internal bool AutoEnumGroupAddresses(int startAddress, int increment, int level, DataGridViewSelectedCellCollection selectedCells, int columnsCount)
        {
            if (startAddress <= 0 || increment < 0)
            {
                return false;
            }
            List<DataGridViewCell> cells = selectedCells.Cast<DataGridViewCell>()
                .Where(x => x.ColumnIndex == COL_SENDING && x.ColumnIndex < columnsCount)
                .OrderBy(x => x.RowIndex).ToList();
            if (cells.Count == 0 || startAddress + (long)increment * (cells.Count - 1) > UInt16.MaxValue)
            {
                return false;
            }
            for (int i = 0; i < cells.Count; i++)
            {
                int address = startAddress + increment * i;
                string addressString = JalvirixKnx.ConvertKNXAddressToString(address, level, useExtendedAddresses);
                if (addressString == "")
                {
                    return false;
                }
                int objectIndex = Convert.ToInt32(cells[i].OwningRow.Cells[COL_CONFIGID].Value) - 1;
                KnxComObject knxObject = new KnxComObject(_knxObjects[objectIndex]);
                knxObject.SendingGA = new GroupAddress() { Address = (UInt16)address, AddressString = addressString };
                _knxObjects[objectIndex] = knxObject;
                cells[i].Value = addressString;
            }
            return true;
        }

        /// <summary>
        /// Builds an object from an imported row whose KNX cells start at offsetColumn. The
        /// conversions are read from the second-to-last cell.
        /// </summary>
        internal KnxComObject ExtractObjectInfoFromRow(DataGridViewRow row, int offsetColumn = 0, int offsetCfgId = 0, bool isVirtual = false)
        {
            KnxComObject knxObject = new KnxComObject();
            knxObject.ConfigID = (short)offsetCfgId;
            knxObject.ExternalID = offsetCfgId;
            bool enabled;
            knxObject.Enabled = !bool.TryParse(Convert.ToString(row.Cells[offsetColumn + COL_ENABLED].Value), out enabled) || enabled;
            knxObject.Description = Convert.ToString(row.Cells[offsetColumn + COL_DESCRIPTION].Value);
            knxObject.ReadKnxCells(row, offsetColumn + COL_DPT);
            knxObject.AllowedValues = Convert.ToString(row.Cells[offsetColumn + COL_VALUES].Value);
            knxObject.IsVirtual = isVirtual;
            knxObject.IsFixed = isVirtual;
            string conversions = Convert.ToString(row.Cells[row.Cells.Count - 2].Value);
            knxObject.FilterIDs = JalvirixConversion.ConvertStringToConversion(true, true, conversions);
            knxObject.OperationIDs = JalvirixConversion.ConvertStringToConversion(true, false, conversions);
            return knxObject;
        }

        internal RowValidation CheckThisExcelRow(DataGridViewRow tempRow, out string errorMessage)
        {
            errorMessage = "";
            if (!JalvirixKnx.IsValidDPT(Convert.ToString(tempRow.Cells[COL_DPT].Value)))
            {
                errorMessage = "Invalid DPT";
                return RowValidation.ERROR_FORMAT;
            }
            string message;
            RowValidation error;
            if (!CheckAllowedValue(COL_SENDING, tempRow.Cells[COL_SENDING].Value, out message, out error) ||
                !CheckAllowedValue(COL_LISTENING, tempRow.Cells[COL_LISTENING].Value, out message, out error))
            {
                errorMessage = message;
                return error;
            }
            return RowValidation.OK;
        }

        #endregion DataGridView

        #region XBL

        /// <summary>
        /// Needs _enabledKnxObjects filled. The block holds the physical address, the extended
        /// address flag, the group address table, the association table and the objects.
        /// </summary>
        public override bool CreateInternalXBLNode(out XblNode internalNode, out string messageError)
        {
            messageError = "";
            try
            {
                internalNode = CreateKnxXBLNode(TAG_KNX, _enabledKnxObjects, physicalAddress, useExtendedAddresses);
                if (internalNode == null)
                {
                    messageError = Resources.error_createInternalXBLNode;
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                internalNode = null;
                messageError = Resources.error_createInternalXBLNode;
                return false;
            }
        }

        /// <summary>
        /// Null when an object cannot be encoded, as CreateComObjectsNode gives.
        /// </summary>
        internal static XblNode CreateKnxXBLNode(uint tagId, List<KnxComObject> enabledObjects, int physicalAddress, bool useExtendedAddresses)
        {
            XblNode comObjectsNode = JalvirixKnx.CreateComObjectsNode(enabledObjects);
            if (comObjectsNode == null)
            {
                return null;
            }
            GroupAddressObject groupAddresses = new GroupAddressObject(enabledObjects);
            AssociationObject associations = new AssociationObject(enabledObjects, groupAddresses);

            XblNode knxNode = new XblNode(tagId, 0, null, true);
            knxNode.Items.Add(new XblNode(TAG_PHYSICAL_ADDRESS, 2, BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)physicalAddress)), false));
            knxNode.Items.Add(new XblNode(TAG_EXTENDED_ADDRESSES, 1, new byte[] { Convert.ToByte(useExtendedAddresses) }, false));
            knxNode.Items.Add(groupAddresses.ToXblNode(TAG_GROUP_ADDRESSES));
            knxNode.Items.Add(associations.ToXblNode(TAG_ASSOCIATIONS));
            knxNode.Items.Add(comObjectsNode);
            XBLParser.UpdateNodeLenghtAndData(ref knxNode);
            return knxNode;
        }

        #endregion XBL

        #region Read/Write XML

        internal virtual void ParseProtocolXML(XmlNode node)
        {
            physicalAddress = JalvirixXML.GetInnerTextWithDefault(node, "PhysicalAddress", DEFAULT_PHYSICAL_ADDRESS);
            useExtendedAddresses = JalvirixXML.GetInnerTextWithDefault(node, "UseExtendedAddresses", false);
            _knxObjects = new List<KnxComObject>();
            XmlNode signalsNode = node.SelectSingleNode("Signals");
            if (signalsNode != null)
            {
                foreach (XmlNode signalNode in signalsNode.SelectNodes("Signal"))
                {
                    _knxObjects.Add(new KnxComObject(signalNode));
                }
            }
            objectsCount = _knxObjects.Count;
            XmlNode defaultGANode = node.SelectSingleNode("DefaultGA");
            if (defaultGANode != null)
            {
                ParseDefaultGANode?.Invoke(defaultGANode, new EventArgs());
            }
        }

        internal virtual XmlElement GetXMLProtocol(XmlElement node, XmlDocument xDoc)
        {
            node = JalvirixXML.CreateInnerTextElement(node, "PhysicalAddress", physicalAddress.ToString(), xDoc);
            node = JalvirixXML.CreateInnerTextElement(node, "UseExtendedAddresses", useExtendedAddresses.ToString(), xDoc);
            XmlElement signalsNode = xDoc.CreateElement("Signals");
            foreach (KnxComObject knxObject in _knxObjects)
            {
                signalsNode.AppendChild(knxObject.ToXMLNode(xDoc));
            }
            node.AppendChild(signalsNode);
            return node;
        }

        #endregion Read/Write XML

        #region Signals view

        /// <summary>
        /// objConfigID selects the object among the enabled ones; its number on the device is its
        /// position there. rowIndex is the grid row and is not needed for the line.
        /// </summary>
        internal string CreateInternalUpdateValueLine(string value, int objConfigID, int rowIndex)
        {
            int index = _enabledKnxObjects.FindIndex(x => x.ConfigID == objConfigID);
            if (index == -1)
            {
                return "";
            }
            string errorMessage;
            string line = JalvirixKnx.CreateSignalViewerLineNoPrefix(_enabledKnxObjects[index], index, value, out errorMessage);
            if (line == "")
            {
                if (errorMessage != "")
                {
                    JalvirixLog.WriteError(errorMessage);
                }
                return "";
            }
            return "0" + _myPrefix + ":" + line;
        }

        /// <summary>
        /// "0KX:" followed by the object number and the sending address, four hex digits each,
        /// and '?'.
        /// </summary>
        internal string CreateInternalAskValueLine(int objConfigID)
        {
            int index = _enabledKnxObjects.FindIndex(x => x.ConfigID == objConfigID);
            if (index == -1)
            {
                return "";
            }
            return "0" + _myPrefix + ":" + (index + 1).ToString("X").PadLeft(4, '0') +
                _enabledKnxObjects[index].SendingGA.Address.ToString("X").PadLeft(4, '0') + "?";
        }

        /// <summary>
        /// The line is "0KX:IIIIGGGG=value": the object number, one-based, then the group address.
        /// value is read with a '.' decimal separator; "f" gives 255.
        /// </summary>
        internal void ParseInternalChangeOfValue(string line, ref double value, ref int id)
        {
            string[] fullValue = line.Split('=');
            string identifier = fullValue[0].Split(':')[1];
            int objectNumber = int.Parse(identifier.Substring(0, 4), NumberStyles.HexNumber);
            id = _enabledKnxObjects[objectNumber - 1].ConfigID;
            if (fullValue[1] == "f")
            {
                value = 255;
            }
            else
            {
                value = double.Parse(fullValue[1].Split(';')[0], CultureInfo.InvariantCulture);
            }
        }

        #endregion Signals view
    }
}
