/*
 * Keeps the KNX communication objects of a project. _knxObjects holds every object in grid order,
 * while _enabledKnxObjects gives the numbering used on the device and must be filled before the
 * XBL block or the signal lines are built. Grid rows are read and written through KnxComObject's
 * cell methods, with positions counted from the first of the nine KNX columns, and cell checks use
 * InternalKnx.CheckKnxCell. Every edit builds a new object from the stored one and puts it back in
 * its slot. The physical address and the extended addresses setting are saved and loaded with the
 * object list.
 */
using QuameTix.Properties;
using QuameTix.Protocols.KNX.Internal;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols.KNX.External
{
    /// <summary>
    /// KNX as the external side of a project: one communication object for each signal of the
    /// internal protocol, with its group addresses, flags and datapoint type. The settings page is
    /// the KNX page of the internal side.
    /// </summary>
    public class ExternalKnx : ExternalProtocol
    {
        #region Constants

        /// <summary>
        /// Column indexes within the KNX columns, in the order KnxComObject adds its cells.
        /// </summary>
        public const int _COL_DPT = 0;
        public const int _COL_SENDING = 1;
        public const int _COL_LISTENING = 2;
        /// <summary>
        /// The five flag columns hold their letter when set and KnxComObject.FLAG_OFF when clear;
        /// GetNextFlagValue toggles between the two.
        /// </summary>
        public const int _COL_U = 3;
        public const int _COL_T = 4;
        public const int _COL_RI = 5;
        public const int _COL_W = 6;
        public const int _COL_R = 7;
        public const int _COL_PRIORITY = 8;

        private const uint TAG_KNX = 10;

        #endregion Constants

        #region Fields

        /// <summary>
        /// Created by the constructor only when initializeForm is true, and replaced by every
        /// GetMyForm call.
        /// </summary>
        private frmInternalKNX _myForm;
        private readonly string _myTabName = "KNX";
        private readonly string _myPrefix = "KX";

        /// <summary>
        /// Every object, in the order of the grid rows; PopulateRow and SaveThisRow both treat row
        /// i as object i.
        /// </summary>
        public List<KnxComObject> _knxObjects;
        /// <summary>
        /// The objects as numbered on the device: a signal line's object number is the 1-based
        /// position in this list, not the ConfigID.
        /// </summary>
        public List<KnxComObject> _enabledKnxObjects;
        public List<KnxComObject> _knxObjectsForRestore;
        /// <summary>
        /// Set to the object count when the XML is parsed.
        /// </summary>
        public int objectsCount;
        /// <summary>
        /// Matches the nine columns that GetExternalCols returns.
        /// </summary>
        public int columnsCount = 9;
        public int physicalAddress = InternalKnx.DEFAULT_PHYSICAL_ADDRESS;
        /// <summary>
        /// Passed to the address formatting and to the XBL block, and toggled from the KNX page's
        /// check box.
        /// </summary>
        public bool useExtendedAddresses;
        /// <summary>
        /// License limit; -1 means no limit.
        /// </summary>
        public int maxObjects = -1;

        /// <summary>
        /// Created by InitializeDataColumns; GetExternalCols hands out these same instances until
        /// that method runs again.
        /// </summary>
        private DataGridViewColumn ch_dpt;
        private DataGridViewColumn ch_sending;
        private DataGridViewColumn ch_listening;
        private DataGridViewColumn ch_u;
        private DataGridViewColumn ch_t;
        private DataGridViewColumn ch_ri;
        private DataGridViewColumn ch_w;
        private DataGridViewColumn ch_r;
        private DataGridViewColumn ch_priority;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Instance access to the column constants, for code that holds an ExternalKnx.
        /// </summary>
        public int COL_DPT { get { return _COL_DPT; } }
        public int COL_SENDING { get { return _COL_SENDING; } }
        public int COL_LISTENING { get { return _COL_LISTENING; } }
        public int COL_U { get { return _COL_U; } }
        public int COL_T { get { return _COL_T; } }
        public int COL_RI { get { return _COL_RI; } }
        public int COL_W { get { return _COL_W; } }
        public int COL_R { get { return _COL_R; } }
        public int COL_PRIORITY { get { return _COL_PRIORITY; } }

        #endregion Properties

        /// <summary>
        /// Raised by the button of a sending address cell.
        /// </summary>
        public event EventHandler AutoEnumKNXGroupAddress;

        public ExternalKnx(bool initializeForm = true)
        {
            // Without initializeForm, no form is built until GetMyForm is called; the lists and
            // columns are created either way.
            if (initializeForm)
            {
                _myForm = new frmInternalKNX();
            }
            _knxObjects = new List<KnxComObject>();
            _enabledKnxObjects = new List<KnxComObject>();
            _knxObjectsForRestore = new List<KnxComObject>();
            InitializeDataColumns();
        }

        #region Form and columns

        public override Form GetMyForm()
        {
            _myForm = new frmInternalKNX();
            return _myForm;
        }

        public override string GetTabName() { return _myTabName; }

        public override string GetPrefix() { return _myPrefix; }

        public override List<DataGridViewColumn> GetExternalCols()
        {
            return new List<DataGridViewColumn>
            {
                ch_dpt, ch_sending, ch_listening, ch_u, ch_t, ch_ri, ch_w, ch_r, ch_priority
            };
        }

        public void InitializeDataColumns()
        {
            // The order of these columns, as GetExternalCols returns them, is the order of the
            // _COL_ constants.
            ch_dpt = InternalKnx.CreateColumn(new DataGridViewComboBoxColumn(), "DPT", 200, false, "Datapoint type of the object");
            ch_sending = InternalKnx.CreateColumn(new DataGridViewTextButtonColumn(), "Sending GA", 100, false, "Group address the object sends on. The button enumerates the selected cells");
            ch_listening = InternalKnx.CreateColumn(new DataGridViewColumn(new DataGridViewTextBoxCell()), "Listening GA", 120, false, "Group addresses the object listens to, separated by commas");
            ch_u = InternalKnx.CreateColumn(new DataGridViewButtonColumn(), "U", 30, false, "Update flag");
            ch_t = InternalKnx.CreateColumn(new DataGridViewButtonColumn(), "T", 30, false, "Transmit flag");
            ch_ri = InternalKnx.CreateColumn(new DataGridViewButtonColumn(), "Ri", 30, false, "Read on init flag");
            ch_w = InternalKnx.CreateColumn(new DataGridViewButtonColumn(), "W", 30, false, "Write flag");
            ch_r = InternalKnx.CreateColumn(new DataGridViewButtonColumn(), "R", 30, false, "Read flag");
            ch_priority = InternalKnx.CreateColumn(new DataGridViewComboBoxColumn(), "Priority", 90, false, "Priority of the telegrams the object sends");
        }

        internal void GetVisibleColumns(List<int> visibleCols, int offset)
        {
            // offset is the grid position of the first KNX column, so offset 5 adds columns 5, 6
            // and 7; the flag and priority columns are not listed.
            visibleCols.Add(COL_DPT + offset);
            visibleCols.Add(COL_SENDING + offset);
            visibleCols.Add(COL_LISTENING + offset);
        }

        internal bool CheckColumnMultiselect(int columnIndex)
        {
            // Every KNX column allows editing several selected cells at once, whatever the index.
            return true;
        }

        public override bool SortByNumber(int index)
        {
            // No KNX column sorts by number.
            return false;
        }

        internal void LoadFormOptions(frmInternalKNX externalForm)
        {
            // The address is stored as an integer and shown here as text.
            externalForm.tb_physicalAddress.Text = JalvirixKnx.ConvertKNXPhysicalAddressToString(physicalAddress);
            externalForm.cb_useExtAddresses.Checked = useExtendedAddresses;
        }

        /// <summary>
        /// Takes the physical address or the extended address setting from the edited control of
        /// the KNX page. Returns whether the value changed.
        /// </summary>
        internal bool UpdateInfo(Control control)
        {
            switch (control.Name)
            {
                case "tb_physicalAddress":
                    // Text that does not parse gives -1, so the old address stays and no change is
                    // reported.
                    int address = JalvirixKnx.ConvertStringToPhysicalKNXAddress(control.Text);
                    if (address == -1 || address == physicalAddress)
                    {
                        return false;
                    }
                    physicalAddress = address;
                    return true;
                case "cb_useExtAddresses":
                    bool useExtended = ((CheckBox)control).Checked;
                    if (useExtended == useExtendedAddresses)
                    {
                        return false;
                    }
                    useExtendedAddresses = useExtended;
                    return true;
            }
            // Any other control is not a setting of this side.
            return false;
        }

        #endregion Form and columns

        #region Objects

        /// <summary>
        /// dpt is a combo label or a "main.sub" text. sendingGA and listeningGA are address texts,
        /// listeningGA separated by commas.
        /// </summary>
        public void CreateKNXObject(int idxConfig, int idxExternal, string dpt, bool u, bool t, bool ri, bool w, bool r, int priority,
            string sendingGA, string listeningGA, bool isVirtual = false, bool isFixed = false, int conversionID = -1, bool conversionInverted = false)
        {
            KnxComObject knxObject = new KnxComObject();
            // ConfigID is a short, so an idxConfig above 32767 wraps.
            knxObject.ConfigID = (short)idxConfig;
            knxObject.ExternalID = idxExternal;
            knxObject.Enabled = true;
            knxObject.Dpt = JalvirixKnx.ConvertStringToDPTValue(dpt);
            knxObject.U = u;
            knxObject.T = t;
            knxObject.Ri = ri;
            knxObject.W = w;
            knxObject.R = r;
            knxObject.Priority = priority;
            List<GroupAddress> sending = JalvirixKnx.ExtractGroupAddress(sendingGA);
            // Only the first sending address is kept and further ones in the text are ignored; an
            // empty text leaves SendingGA as the new object has it.
            if (sending.Count > 0)
            {
                knxObject.SendingGA = sending[0];
            }
            knxObject.ListeningGAList = JalvirixKnx.ExtractGroupAddress(listeningGA);
            knxObject.IsVirtual = isVirtual;
            knxObject.IsFixed = isFixed;
            // -1 means no conversion; otherwise one operation is attached together with its
            // inversion flag.
            if (conversionID != -1)
            {
                knxObject.OperationIDs.Add(new ConversionId() { ConversionIndex = (short)conversionID, IsInverted = conversionInverted });
            }
            // The object is added to _knxObjects only; _enabledKnxObjects is not touched.
            _knxObjects.Add(knxObject);
        }

        /// <summary>
        /// Swaps the object at index with the next one (MOVE_DOWN) or the previous one, and swaps
        /// their numbers too, so each keeps the number of its position.
        /// </summary>
        internal void MoveRowByOne(int index, SignalsMove move)
        {
            // Any move other than MOVE_DOWN goes up; the caller must keep other inside the list,
            // so index cannot be the last when moving down or 0 when moving up.
            int other = (move == SignalsMove.MOVE_DOWN) ? index + 1 : index - 1;
            KnxComObject first = new KnxComObject(_knxObjects[index]);
            KnxComObject second = new KnxComObject(_knxObjects[other]);
            // Each object takes the other's ConfigID and ExternalID: moving A at 3 down past B at
            // 4 leaves B at 3 with the numbers of slot 3, and A at 4 with those of slot 4.
            first.ConfigID = _knxObjects[other].ConfigID;
            first.ExternalID = _knxObjects[other].ExternalID;
            second.ConfigID = _knxObjects[index].ConfigID;
            second.ExternalID = _knxObjects[index].ExternalID;
            _knxObjects[index] = second;
            _knxObjects[other] = first;
        }

        internal void IncrementIdxConfig(int offset, int increment = 1)
        {
            // Starts after offset, so the object at offset keeps its number; with offset 2 and
            // increment 1, objects 3, 4 and on each gain one, and a negative increment lowers
            // them.
            for (int i = offset + 1; i < _knxObjects.Count; i++)
            {
                KnxComObject knxObject = new KnxComObject(_knxObjects[i]);
                knxObject.ConfigID = (short)(knxObject.ConfigID + increment);
                // ExternalID is set to the new ConfigID even if the two differed before.
                knxObject.ExternalID = knxObject.ConfigID;
                _knxObjects[i] = knxObject;
            }
        }

        /// <summary>
        /// "0" when the object can be written to the device; otherwise the message, with
        /// firstError set to the object's ConfigID.
        /// </summary>
        internal string CheckProjectObjects(KnxComObject checkObject, ref int firstError)
        {
            // A null flags byte is reported as a DPT problem, and this is checked before the
            // addresses.
            if (JalvirixKnx.ConvertKNXFlagsToByte(checkObject) == null)
            {
                firstError = checkObject.ConfigID;
                return "Set a valid DPT";
            }
            // An object needs a sending address other than 0 or at least one listening address.
            if (checkObject.SendingGA.Address == 0 && checkObject.ListeningGAList.Count == 0)
            {
                firstError = checkObject.ConfigID;
                return "Set a group address";
            }
            // "0" marks success, and firstError is left unchanged.
            return "0";
        }

        public override bool GetWriteEnabled(int index)
        {
            // Virtual objects never accept writes, whatever their W flag.
            return _knxObjects[index].W && !_knxObjects[index].IsVirtual;
        }

        #endregion Objects

        #region DataGridView

        internal void PopulateRow(ref DataGridViewRow row, int i)
        {
            // The cell count before the KNX cells are appended is the position of the first KNX
            // column, which is why COL_DPT is added to it.
            int firstColumn = row.Cells.Count;
            _knxObjects[i].AddKnxCells(row, SendingGAButtonClick);
            if (_knxObjects[i].IsFixed)
            {
                // The DPT cell of a fixed object cannot be edited in the grid.
                row.Cells[firstColumn + COL_DPT].ReadOnly = true;
            }
        }

        private void SendingGAButtonClick(object sender, TextButton.TextButtonEventArgs e)
        {
            AutoEnumKNXGroupAddress?.Invoke(this, new EventArgs());
            // The numbering writes the cells; the text left here is the edited cell's, so ending
            // its edit keeps the address it was given.
            e.Text = Convert.ToString(((DataGridView)((Control)sender).Parent.Parent).CurrentCell.Value);
            e.Handled = true;
        }

        /// <summary>
        /// tempDataRow holds only the KNX cells.
        /// </summary>
        public override void SaveThisRow(DataGridViewRow tempDataRow, int rowIndex)
        {
            // The stored object is the base, so any field that ReadKnxCells does not set carries
            // over.
            KnxComObject knxObject = new KnxComObject(_knxObjects[rowIndex]);
            // Reads from cell 0 because the temporary row holds only the KNX cells.
            knxObject.ReadKnxCells(tempDataRow, 0);
            _knxObjects[rowIndex] = knxObject;
        }

        /// <summary>
        /// indexChanged is relative to the KNX columns; only the edited cell is checked.
        /// </summary>
        public override DataGridViewRow CheckThisRow(DataGridViewRow dataGridViewRow, int indexChanged, ref bool isCorrect)
        {
            // An index outside the row leaves isCorrect untouched; this method only ever sets it
            // to false, so the caller must start it as true.
            if (indexChanged >= 0 && indexChanged < dataGridViewRow.Cells.Count &&
                !InternalKnx.CheckKnxCell(indexChanged, dataGridViewRow.Cells[indexChanged].Value, COL_DPT, COL_SENDING, COL_LISTENING))
            {
                isCorrect = false;
            }
            return dataGridViewRow;
        }

        /// <summary>
        /// colIndex is relative to the KNX columns. The sending address takes one address and the
        /// listening column a comma-separated list; "" means none.
        /// </summary>
        public override bool CheckAllowedValue(int columnIndex, object value, out string errorMessage, out RowValidation error, List<object> args = null)
        {
            errorMessage = "";
            error = RowValidation.OK;
            // -1 in the DPT position means no column is checked as a DPT, so only the address
            // columns are validated here.
            if (!InternalKnx.CheckKnxCell(columnIndex, value, -1, COL_SENDING, COL_LISTENING))
            {
                errorMessage = "Please, select a valid value Group Address Value";
                error = RowValidation.ERROR_FORMAT;
                return false;
            }
            return true;
        }

        /// <summary>
        /// columnIndex is relative to the KNX columns.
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
                // Columns that are not flags always get FLAG_OFF.
                default: return KnxComObject.FLAG_OFF;
            }
            // Toggles the flag: a W cell holding "W", spaces ignored, becomes FLAG_OFF, and
            // anything else, null included, becomes "W".
            return (cellValue != null && cellValue.Trim() == flag) ? KnxComObject.FLAG_OFF : flag;
        }

        /// <summary>
        /// Gives the selected sending address cells consecutive addresses, from startAddress in
        /// steps of increment, in row order. columnOffset is the grid position of the first KNX
        /// column; the object is the one of the row number in the first cell. Returns false when
        /// the dialog was cancelled or an address would pass 65535.
        /// </summary>
        internal bool AutoEnumGroupAddresses(int startAddress, int increment, int level, DataGridViewSelectedCellCollection selectedCells, int columnOffset)
        {
            // A start of 0 or less, or a negative step, rejects the whole request; a step of 0 is
            // allowed and gives every cell the same address.
            if (startAddress <= 0 || increment < 0)
            {
                return false;
            }
            // Selected cells in other columns are ignored, and the rest are taken from top to
            // bottom whatever order they were selected in.
            List<DataGridViewCell> cells = selectedCells.Cast<DataGridViewCell>()
                .Where(x => x.ColumnIndex == columnOffset + COL_SENDING)
                .OrderBy(x => x.RowIndex).ToList();
            // The product is computed as a long so it cannot overflow an int; a start of 65000
            // with step 100 over 7 cells reaches 65600 and is refused before any cell changes.
            if (cells.Count == 0 || startAddress + (long)increment * (cells.Count - 1) > UInt16.MaxValue)
            {
                return false;
            }
            for (int i = 0; i < cells.Count; i++)
            {
                int address = startAddress + increment * i;
                string addressString = JalvirixKnx.ConvertKNXAddressToString(address, level, useExtendedAddresses);
                // An address the formatter rejects stops the loop; cells numbered before it keep
                // their new addresses.
                if (addressString == "")
                {
                    return false;
                }
                // The object comes from the row number in the grid's first cell, so a row showing
                // 5 updates object 4; that cell must hold the 1-based object number.
                int objectIndex = Convert.ToInt32(cells[i].OwningRow.Cells[0].Value) - 1;
                KnxComObject knxObject = new KnxComObject(_knxObjects[objectIndex]);
                knxObject.SendingGA = new GroupAddress() { Address = (UInt16)address, AddressString = addressString };
                _knxObjects[objectIndex] = knxObject;
                // Both the object and the cell get the address, so the grid matches without a
                // reload.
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
            // Both numbers come from offsetCfgId, which the caller sets to the position the object
            // will take.
            knxObject.ConfigID = (short)offsetCfgId;
            knxObject.ExternalID = offsetCfgId;
            knxObject.Enabled = true;
            knxObject.ReadKnxCells(row, offsetColumn);
            knxObject.IsVirtual = isVirtual;
            // Virtual objects are also marked fixed, which makes PopulateRow lock their DPT.
            knxObject.IsFixed = isVirtual;
            // The same conversions text is parsed twice, once into filters and once into
            // operations.
            string conversions = Convert.ToString(row.Cells[row.Cells.Count - 2].Value);
            knxObject.FilterIDs = JalvirixConversion.ConvertStringToConversion(false, true, conversions);
            knxObject.OperationIDs = JalvirixConversion.ConvertStringToConversion(false, false, conversions);
            return knxObject;
        }

        internal RowValidation CheckThisExcelRow(DataGridViewRow tempRow, out string errorMessage)
        {
            errorMessage = "";
            // The DPT is read at COL_DPT with no offset, so the row's KNX cells must start at
            // column 0.
            if (!JalvirixKnx.IsValidDPT(Convert.ToString(tempRow.Cells[COL_DPT].Value)))
            {
                errorMessage = "Invalid DPT";
                return RowValidation.ERROR_FORMAT;
            }
            RowValidation error;
            // Stops at the first bad address: errorMessage and the returned error come from the
            // failing check, and the listening cell is not checked when the sending one fails.
            if (!CheckAllowedValue(COL_SENDING, tempRow.Cells[COL_SENDING].Value, out errorMessage, out error) ||
                !CheckAllowedValue(COL_LISTENING, tempRow.Cells[COL_LISTENING].Value, out errorMessage, out error))
            {
                return error;
            }
            return RowValidation.OK;
        }

        #endregion DataGridView

        #region XBL

        /// <summary>
        /// Needs _enabledKnxObjects filled; the block has the layout of the internal KNX block.
        /// </summary>
        public override bool CreateExternalXBLNode(out XblNode externalNode, out string messageError)
        {
            messageError = "";
            try
            {
                // Only enabled objects go into the block, with the current physical address and
                // addressing setting.
                externalNode = InternalKnx.CreateKnxXBLNode(TAG_KNX, _enabledKnxObjects, physicalAddress, useExtendedAddresses);
                // A null result and an exception give the same resource message; an exception is
                // logged first.
                if (externalNode == null)
                {
                    messageError = Resources.error_createExternalXBLNode;
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                externalNode = null;
                messageError = Resources.error_createExternalXBLNode;
                return false;
            }
        }

        #endregion XBL

        #region Read/Write XML

        internal void ParseProtocolXML(XmlNode node)
        {
            // When the elements are missing, the default physical address is used and extended
            // addresses are off.
            physicalAddress = JalvirixXML.GetInnerTextWithDefault(node, "PhysicalAddress", InternalKnx.DEFAULT_PHYSICAL_ADDRESS);
            useExtendedAddresses = JalvirixXML.GetInnerTextWithDefault(node, "UseExtendedAddresses", false);
            // The list is replaced, not merged, and a file without Signals yields no objects;
            // _enabledKnxObjects is not rebuilt here.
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
        }

        internal XmlElement GetXMLProtocol(XmlElement node, XmlDocument xDoc)
        {
            // Written under the same element names that ParseProtocolXML reads.
            node = JalvirixXML.CreateInnerTextElement(node, "PhysicalAddress", physicalAddress.ToString(), xDoc);
            node = JalvirixXML.CreateInnerTextElement(node, "UseExtendedAddresses", useExtendedAddresses.ToString(), xDoc);
            XmlElement signalsNode = xDoc.CreateElement("Signals");
            // Every object is written in list order, enabled or not.
            foreach (KnxComObject knxObject in _knxObjects)
            {
                signalsNode.AppendChild(knxObject.ToXMLNode(xDoc));
            }
            node.AppendChild(signalsNode);
            return node;
        }

        #endregion Read/Write XML

        #region Signals view

        internal string CreateExternalUpdateValueLine(string value, int objConfigID)
        {
            // The object is looked up by ConfigID among the enabled objects; its position there,
            // not its ConfigID, numbers the line.
            int index = _enabledKnxObjects.FindIndex(x => x.ConfigID == objConfigID);
            if (index == -1)
            {
                return "";
            }
            string errorMessage;
            string line = JalvirixKnx.CreateSignalViewerLineNoPrefix(_enabledKnxObjects[index], index, value, out errorMessage);
            // An empty line means nothing is sent, and the reason is logged only when the builder
            // gave one.
            if (line == "")
            {
                if (errorMessage != "")
                {
                    JalvirixLog.WriteError(errorMessage);
                }
                return "";
            }
            // The parser below skips this "1KX:" prefix by splitting on ':'.
            return "1" + _myPrefix + ":" + line;
        }

        internal string CreateExternalAskValueLine(int objConfigID)
        {
            int index = _enabledKnxObjects.FindIndex(x => x.ConfigID == objConfigID);
            if (index == -1)
            {
                return "";
            }
            // The 1-based object number is written as four hex digits, then the sending address as
            // four hex digits, then "?"; the third enabled object with sending address 2563 gives
            // "1KX:00030A03?".
            return "1" + _myPrefix + ":" + (index + 1).ToString("X").PadLeft(4, '0') +
                _enabledKnxObjects[index].SendingGA.Address.ToString("X").PadLeft(4, '0') + "?";
        }

        /// <summary>
        /// The line is "1KX:IIIIGGGG=value", as the internal side.
        /// </summary>
        internal void ParseExternalChangeOfValue(string line, ref double value, ref int id)
        {
            string[] fullValue = line.Split('=');
            // A line without ':' or '=' throws, as does an object number past the end of the
            // enabled list.
            string identifier = fullValue[0].Split(':')[1];
            // The first four hex digits are the 1-based object number, so "000B0A03" gives 11 and
            // the ConfigID of _enabledKnxObjects[10].
            int objectNumber = int.Parse(identifier.Substring(0, 4), NumberStyles.HexNumber);
            id = _enabledKnxObjects[objectNumber - 1].ConfigID;
            // "f" alone stands for 255; any other text is a number up to the first ';', parsed
            // with the invariant culture so "21.5" reads as 21.5 in any locale.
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
