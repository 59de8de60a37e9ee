/*
 * Keeps the project's controller side: a fixed list of four controllers, each with its groups, and
 * the list of signal objects made from them, plus a list of enabled objects that console-line
 * parsing and communication-error lookups search. ParseProtocolXML fills controllers and signals
 * from the project XML, and GetXMLProtocol writes them back. CreateExternalXBLNode packs the
 * timing values and the controllers that have at least one enabled group into the gateway's binary
 * node. Controllers and groups are structs, so each edit reads a copy, changes it and stores it
 * back at the same list position.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols.ME
{
    /// <summary>
    /// The ME bus side of a project: its central controllers with their groups and the signals
    /// made from them, with their project file node, their configuration node and the console
    /// lines that read and write them.
    /// </summary>
    public class ExternalME : ExternalProtocol
    {
        #region Global Variables

        /// <summary>
        /// Length of _g50List, set by the constructor; ParseProtocolXML keeps a loaded controller
        /// only when its index is below this count, so indices always stay 0 to 3.
        /// </summary>
        public const int MAX_CONTROLLERS = 4;

        /// <summary>
        /// Positions of the external columns within the list GetExternalCols returns; COL_INDEX is
        /// the hidden numeric index column.
        /// </summary>
        private const int _COL_INDEX = 0;
        private const int _COL_CONTROLLER = 1;
        private const int _COL_GROUP = 2;

        public int COL_INDEX { get { return _COL_INDEX; } }
        public int COL_CONTROLLER { get { return _COL_CONTROLLER; } }
        public int COL_GROUP { get { return _COL_GROUP; } }

        /// <summary>
        /// Number of columns GetExternalCols returns.
        /// </summary>
        public int columnsCount = 3;

        private frmExternalMe _myForm;
        private string _myTabName = "Mitsubishi Electric";
        private string _myPrefix = "ME";

        /// <summary>
        /// Holds one controller for each index 0 to MAX_CONTROLLERS-1, at the list position equal
        /// to its index; IsEnabledDevice, PopulateRow and UpdateG50CommError read it by g50ID.
        /// </summary>
        public List<MeController> _g50List;
        /// <summary>
        /// All signals in project order; GetSortedObject falls back to reading this list at
        /// position configID, so position and configID must stay equal, which IncrementIdxConfig
        /// keeps by shifting both.
        /// </summary>
        public List<MeObject> _meObjects;
        /// <summary>
        /// Searched by configID in GetSortedObject, by controller, group and signal index in
        /// ParseExternalChangeOfValue, and by position for idxCommErr.
        /// </summary>
        public List<MeObject> _enabledMEObjects;
        public List<MeObject> _meObjectsForRestore;

        /// <summary>
        /// Set to the number of signals read by ParseProtocolXML.
        /// </summary>
        public int objectsCount;

        /// <summary>
        /// The controller poll period and its timeouts, in ms.
        /// </summary>
        public int pollPeriod = 1000;
        public int answerTimeout = 2000;
        public int connectionTimeout = 5000;

        /// <summary>
        /// License values; -1 means no limit.
        /// </summary>
        public int maxObjects = -1;
        /// <summary>
        /// Checked only against controllers with at least one enabled group and their enabled
        /// groups, in CheckMEParams.
        /// </summary>
        public int maxGroups = -1;
        public int maxControllers = -1;

        /// <summary>
        /// Built once by InitializeDataColumns and returned by GetExternalCols in the order of the
        /// COL_ constants.
        /// </summary>
        private DataGridViewColumn ch_index;
        private DataGridViewColumn ch_controller;
        private DataGridViewColumn ch_group;

        #endregion

        #region Constructor

        /// <summary>
        /// With initializeForm false no form is built until GetMyForm is called. Four default
        /// controllers are always created, so loading a project only overwrites entries and never
        /// changes the list length.
        /// </summary>
        public ExternalME(bool initializeForm = true)
        {
            if (initializeForm)
            {
                _myForm = new frmExternalMe();
            }
            _g50List = new List<MeController>();
            for (int i = 0; i < MAX_CONTROLLERS; i++)
            {
                _g50List.Add(MeController.CreateDefault(i));
            }
            _meObjects = new List<MeObject>();
            _enabledMEObjects = new List<MeObject>();
            _meObjectsForRestore = new List<MeObject>();
            InitializeDataColumns();
        }

        public override Form GetMyForm()
        {
            // Every call builds a new form and replaces the stored one.
            _myForm = new frmExternalMe();
            return _myForm;
        }

        #endregion

        #region Columns

        public override List<DataGridViewColumn> GetExternalCols()
        {
            // The order here must match COL_INDEX, COL_CONTROLLER and COL_GROUP, and the order in
            // which MeObject.PopulateRow adds cells.
            return new List<DataGridViewColumn>() { ch_index, ch_controller, ch_group };
        }

        private void InitializeDataColumns()
        {
            // One text cell serves as the template of all three columns.
            DataGridViewCell cell = new DataGridViewTextBoxCell();

            ch_index = new DataGridViewColumn();
            ch_index.Name = "Index";
            ch_index.ReadOnly = true;
            ch_index.Width = 55;
            // The UInt32 value type, together with SortByNumber, lets the hidden index column sort
            // as numbers, so 10 comes after 9 rather than after 1.
            ch_index.ValueType = typeof(UInt32);
            ch_index.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_index.Visible = false;
            ch_index.CellTemplate = cell;

            ch_controller = new DataGridViewColumn();
            ch_controller.Name = "Controller";
            ch_controller.Width = 100;
            ch_controller.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_controller.CellTemplate = cell;

            ch_group = new DataGridViewColumn();
            ch_group.Name = "Group";
            ch_group.Width = 120;
            ch_group.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_group.CellTemplate = cell;
        }

        /// <summary>
        /// offset is the position of the first external column in the whole grid; only controller
        /// and group are listed, so the index column stays hidden. Example: offset 10 adds 11 and
        /// 12.
        /// </summary>
        internal void GetVisibleColumns(List<int> visibleCols, int offset)
        {
            visibleCols.Add(COL_CONTROLLER + offset);
            visibleCols.Add(COL_GROUP + offset);
        }

        /// <summary>
        /// True only for the index column; the other two sort as text.
        /// </summary>
        public override bool SortByNumber(int index)
        {
            return index == COL_INDEX;
        }

        #endregion

        #region XBL

        /// <summary>
        /// The configuration node of the bus:
        /// 16 ME
        ///   1 controllers: one item a controller with an enabled group: 1 index, 2 IP (4 bytes),
        ///     3 port, 4 connection type, 5 model, 6 compatibility, 7 groups: one item an enabled
        ///     group: 1 group, 2 M-NET address, 3 type, 4 fan speed, 5 dual setpoint and URC bits
        ///   2 poll period, answer and connection timeouts (2 bytes each)
        /// The gateway builds each signal's address as JalvirixMe.ConstructMEExternalID does.
        /// </summary>
        public override bool CreateExternalXBLNode(out XblNode externalNode, out string messageError)
        {
            messageError = "";
            try
            {
                externalNode = new XblNode(16, 0, null, true);
                // Only controllers with at least one enabled group are written, so array positions
                // need not match controller indices; each item carries its own index byte for that
                // reason.
                List<MeController> controllers = _g50List.Where(c => c.groups.Any(g => g.enabled)).ToList();
                XblNode controllersNode = new XblNode(1, 0, null, true);
                XblArray controllersArray = new XblArray(1, 0, null, true, controllers.Count);
                for (int i = 0; i < controllers.Count; i++)
                {
                    MeController controller = controllers[i];
                    List<XblElement> items = new List<XblElement>();
                    items.Add(new XblNode(1, 1, new byte[] { (byte)controller.index }, false));
                    System.Net.IPAddress ip;
                    // An IP that does not parse is written as four zero bytes; a parsed address
                    // supplies its own byte length.
                    byte[] ipBytes = System.Net.IPAddress.TryParse(controller.IP, out ip) ? ip.GetAddressBytes() : new byte[4];
                    items.Add(new XblNode(2, (uint)ipBytes.Length, ipBytes, false));
                    // Port as two bytes, high byte first: 80 gives 0x00, 0x50; bits above the low
                    // 16 are dropped by the casts.
                    items.Add(new XblNode(3, 2, new byte[] { (byte)(controller.port >> 8), (byte)controller.port }, false));
                    items.Add(new XblNode(4, 1, new byte[] { (byte)controller.type }, false));
                    items.Add(new XblNode(5, 1, new byte[] { (byte)controller.model }, false));
                    items.Add(new XblNode(6, 1, new byte[] { (byte)controller.compatibility }, false));
                    // Only enabled groups are written, each with its own group number, so gaps
                    // between enabled groups are kept.
                    List<MeGroup> groups = controller.groups.Where(g => g.enabled).ToList();
                    XblNode groupsNode = new XblNode(7, 0, null, true);
                    XblArray groupsArray = new XblArray(1, 0, null, true, groups.Count);
                    for (int j = 0; j < groups.Count; j++)
                    {
                        MeGroup group = groups[j];
                        // The last item is a flag byte: bit 0 dual setpoint, bit 1 URC, so both
                        // set gives 3 and neither gives 0.
                        groupsArray.items[j] = new List<XblElement>()
                        {
                            new XblNode(1, 1, new byte[] { (byte)group.idx }, false),
                            new XblNode(2, 1, new byte[] { (byte)group.mnetAddr }, false),
                            new XblNode(3, 1, new byte[] { (byte)group.type }, false),
                            new XblNode(4, 1, new byte[] { (byte)group.fanSpeed }, false),
                            new XblNode(5, 1, new byte[] { (byte)((group.dualSetPoint ? 1 : 0) | (group.urc ? 2 : 0)) }, false)
                        };
                        // Called after each item is placed, so the array's length and data include
                        // that item before the next one is added; the controllers array and the
                        // groups node get the same update below.
                        XBLParser.UpdateArrayLenghtAndData(ref groupsArray, j);
                    }
                    groupsNode.Items.Add(groupsArray);
                    XBLParser.UpdateNodeLenghtAndData(ref groupsNode);
                    items.Add(groupsNode);
                    controllersArray.items[i] = items;
                    XBLParser.UpdateArrayLenghtAndData(ref controllersArray, i);
                }
                controllersNode.Items.Add(controllersArray);
                externalNode.Items.Add(controllersNode);

                // Three values of two bytes each, high byte first, in the order poll period,
                // answer timeout, connection timeout: pollPeriod 1000 becomes 0x03, 0xE8.
                byte[] timing = new byte[6];
                int[] values = { pollPeriod, answerTimeout, connectionTimeout };
                for (int i = 0; i < values.Length; i++)
                {
                    timing[i * 2] = (byte)(values[i] >> 8);
                    timing[i * 2 + 1] = (byte)values[i];
                }
                externalNode.Items.Add(new XblNode(2, (uint)timing.Length, timing, false));
                return true;
            }
            catch (Exception ex)
            {
                // On any exception the node is null, the error is logged, and the resource error
                // text is returned with false.
                JalvirixLog.WriteError(ex);
                externalNode = null;
                messageError = Properties.Resources.error_createExternalXBLNode;
                return false;
            }
        }

        /// <summary>
        /// Each controller keeps the position of its communication error signal (its controller
        /// signal 0) among the enabled signals, -1 when it has none.
        /// </summary>
        internal void UpdateG50CommError()
        {
            for (int i = 0; i < _g50List.Count; i++)
            {
                MeController controller = _g50List[i];
                // A controller's communication error signal is its object with groupID -1 and
                // signalSpecIndex 0; FindIndex gives -1 when the enabled list holds none.
                controller.idxCommErr = _enabledMEObjects.FindIndex(x => x.g50ID == controller.index && x.groupID == -1 && x.signalSpecIndex == 0);
                // MeController is a struct, so the changed copy must be stored back or the new
                // idxCommErr is lost.
                _g50List[i] = controller;
            }
        }

        #endregion

        #region Read/Write XML

        internal void ParseProtocolXML(XmlNode node)
        {
            // A missing element keeps the current value, so defaults or earlier values remain.
            pollPeriod = JalvirixXML.GetInnerTextWithDefault(node, "PollPeriod", pollPeriod);
            answerTimeout = JalvirixXML.GetInnerTextWithDefault(node, "AnswerTimeout", answerTimeout);
            connectionTimeout = JalvirixXML.GetInnerTextWithDefault(node, "ConnectionTimeout", connectionTimeout);
            XmlNode controllersNode = node.SelectSingleNode("Controllers");
            if (controllersNode != null)
            {
                foreach (XmlNode controllerNode in controllersNode.SelectNodes("Controller"))
                {
                    MeController controller = new MeController(controllerNode);
                    // Controllers with an index outside 0 to 3 are skipped; controllers absent
                    // from the file keep their current entry.
                    if (controller.index >= 0 && controller.index < _g50List.Count)
                        _g50List[controller.index] = controller;
                }
            }
            // The signal list is rebuilt from scratch, while controllers are only overwritten in
            // place.
            _meObjects = new List<MeObject>();
            XmlNode signalsNode = node.SelectSingleNode("Signals");
            if (signalsNode != null)
            {
                foreach (XmlNode signalNode in signalsNode.SelectNodes("Signal"))
                {
                    _meObjects.Add(new MeObject(signalNode));
                }
            }
            objectsCount = _meObjects.Count;
        }

        internal XmlElement GetXMLProtocol(XmlElement node, XmlDocument xDoc)
        {
            node = JalvirixXML.CreateInnerTextElement(node, "PollPeriod", pollPeriod.ToString(), xDoc);
            node = JalvirixXML.CreateInnerTextElement(node, "AnswerTimeout", answerTimeout.ToString(), xDoc);
            node = JalvirixXML.CreateInnerTextElement(node, "ConnectionTimeout", connectionTimeout.ToString(), xDoc);
            XmlElement controllersNode = xDoc.CreateElement("Controllers");
            // All four controllers are saved, including those with no enabled group, unlike in the
            // binary node.
            foreach (MeController controller in _g50List)
            {
                controllersNode.AppendChild(controller.ToXML(xDoc));
            }
            node.AppendChild(controllersNode);
            XmlElement signalsNode = xDoc.CreateElement("Signals");
            foreach (MeObject signal in _meObjects)
            {
                signalsNode.AppendChild(signal.ToXML(xDoc));
            }
            node.AppendChild(signalsNode);
            return node;
        }

        #endregion

        #region Objects

        /// <summary>
        /// actual: the index of the pair's operation the signal goes through (-1 none),
        /// defaultValue: that operation inverted. The KNX pair's table of operations is not in the
        /// code (see ProjectKnxMe.CreateKNXMEObject), so the object gets no operation.
        /// </summary>
        public void CreateMEObject(int idxConfig, int idxExternal, int groupID, int g50ID, bool isVirtual, bool isFixed, bool isStatus, int signalIndex, int signalSpecIndex, int actual = -1, bool defaultValue = false)
        {
            // groupID -1 marks a controller signal. The object is appended at the end of
            // _meObjects, where GetSortedObject's fallback expects to find it at position
            // configID.
            MeObject meObj = new MeObject()
            {
                configID = idxConfig,
                externalID = (short)idxExternal,
                groupID = groupID,
                g50ID = g50ID,
                isVirtual = isVirtual,
                isFixed = isFixed,
                isStatus = isStatus,
                signalIndex = signalIndex,
                signalSpecIndex = signalSpecIndex
            };
            _meObjects.Add(meObj);
        }

        /// <summary>
        /// Shifts the IDs of the objects after offset, making room for new objects.
        /// </summary>
        internal void IncrementIdxConfig(int offset, int increment = 1)
        {
            // Starts after offset, so the object at offset keeps its ID. Example: offset 2 and
            // increment 1 turn configIDs 3, 4, ... into 4, 5, ..., with externalID following.
            for (int i = offset + 1; i < _meObjects.Count; i++)
            {
                // Each object is replaced by a changed copy, so any other list holding the old
                // instance keeps the old IDs.
                MeObject obj = new MeObject(_meObjects[i]);
                obj.configID = obj.configID + increment;
                obj.externalID = (short)obj.configID;
                _meObjects[i] = obj;
            }
        }

        internal void PopulateRow(ref DataGridViewRow row, int objectIndex)
        {
            MeObject obj = _meObjects[objectIndex];
            // Stays null when g50ID is outside the controller list; MeObject.PopulateRow then
            // shows "-" as the group.
            MeController? controller = null;
            if (obj.g50ID >= 0 && obj.g50ID < _g50List.Count)
                controller = _g50List[obj.g50ID];
            obj.PopulateRow(row, controller);
        }

        /// <summary>
        /// A group signal belongs to an enabled group; a controller signal to a controller with an
        /// enabled group.
        /// </summary>
        internal bool IsEnabledDevice(MeObject meObject)
        {
            // A controller index outside the list counts as not enabled.
            if (meObject.g50ID < 0 || meObject.g50ID >= _g50List.Count)
                return false;
            MeController controller = _g50List[meObject.g50ID];
            if (meObject.groupID == -1)
                return controller.groups.Any(g => g.enabled);
            // A group number beyond the controller's groups also counts as not enabled.
            return meObject.groupID < controller.groups.Count && controller.groups[meObject.groupID].enabled;
        }

        public override DataGridViewRow CheckThisRow(DataGridViewRow oldDataRow, int indexChanged, ref bool isCorrect)
        {
            // Rows pass through unchanged, and isCorrect is left as it was.
            return oldDataRow;
        }

        /// <summary>
        /// Every external cell is made from the controllers, so a row edit changes nothing here.
        /// </summary>
        public override void SaveThisRow(DataGridViewRow tempDataRow, int rowIndex)
        {
        }

        public override bool GetWriteEnabled(int index)
        {
            // Writing is allowed for an object exactly when isStatus is set.
            return _meObjects[index].isStatus;
        }

        public override bool CheckAllowedValue(int colIndex, object value, out string errorMessage, out RowValidation error, List<object> args = null)
        {
            // Every value is accepted, with no message.
            errorMessage = "";
            error = RowValidation.OK;
            return true;
        }

        /// <summary>
        /// The license's controller and group counts, and one M-NET address for each group of a
        /// controller.
        /// </summary>
        internal bool CheckMEParams(out string errorMessage)
        {
            // Only controllers with an enabled group count toward the limit and are checked,
            // matching those written into the binary node.
            List<MeController> used = _g50List.Where(c => c.groups.Any(g => g.enabled)).ToList();
            if (maxControllers != -1 && used.Count > maxControllers)
            {
                errorMessage = "Max Number of controllers reached. Max = " + maxControllers;
                return false;
            }
            // Example: two used controllers with 3 and 5 enabled groups give 8, which fails only
            // if maxGroups is set and is below 8.
            int groups = used.Sum(c => c.groups.Count(g => g.enabled));
            if (maxGroups != -1 && groups > maxGroups)
            {
                errorMessage = "Max Number of groups reached. Max = " + maxGroups;
                return false;
            }
            // The first controller whose IP does not parse stops the check; the message numbers
            // controllers from 1, so index 2 shows "Controller 3".
            foreach (MeController controller in used)
            {
                System.Net.IPAddress ip;
                if (!System.Net.IPAddress.TryParse(controller.IP, out ip))
                {
                    errorMessage = "Controller " + (controller.index + 1) + ": IP address not valid";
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

        internal void LoadFormOptions(frmExternalMe externalForm, JalvirixComm.V6CommObject mComm)
        {
            externalForm.InitializeUnitsArray(_g50List);
            externalForm.InitializeComms(mComm);
            externalForm.InitializeLicense(maxControllers, maxGroups);
            // autoCheckNode is set only while RefreshTreeView builds the tree from the
            // controllers, and it is cleared afterwards.
            externalForm.autoCheckNode = true;
            externalForm.nb_pollPeriod.Text = pollPeriod.ToString();
            externalForm.nb_ansTout.Text = answerTimeout.ToString();
            externalForm.nb_conTout.Text = connectionTimeout.ToString();
            externalForm.RefreshTreeView();
            externalForm.autoCheckNode = false;
        }

        #endregion

        #region Console lines

        internal MeObject GetSortedObject(int objConfigID)
        {
            // Prefers the enabled object with that configID. When there is none, or the enabled
            // list is null, it reads _meObjects at position objConfigID, which throws if out of
            // range.
            MeObject enabled = _enabledMEObjects == null ? null : _enabledMEObjects.Find(x => x.configID == objConfigID);
            return enabled ?? _meObjects[objConfigID];
        }

        internal string CreateExternalAskValueLine(int objConfigID)
        {
            MeObject obj = GetSortedObject(objConfigID);
            // The line is "1ME:" followed by the address as eight upper-case hex digits and "?";
            // address 0x2085 gives "1ME:00002085?".
            return "1" + _myPrefix + ":" + JalvirixMe.ConstructMEExternalID(obj).ToString("X").PadLeft(8, '0') + "?";
        }

        internal string CreateExternalUpdateValueLine(string value, int objConfigID)
        {
            MeObject obj = GetSortedObject(objConfigID);
            float number;
            // The value is parsed with the invariant culture; text that does not parse yields an
            // empty line.
            if (!float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return "";
            // Example: value "21.5" for address 0x2085 gives "1ME:00002085=21.5".
            return "1" + _myPrefix + ":" + JalvirixMe.ConstructMEExternalID(obj).ToString("X").PadLeft(8, '0') + "=" + number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads "1ME:XXXXXXXX=value" with the address of ConstructMEExternalID; with
        /// useReadDistinction a status signal answers.
        /// </summary>
        internal void ParseExternalChangeOfValue(string line, ref double value, ref int id, bool useReadDistinction = false)
        {
            string[] fullValue = line.Split('=');
            // The text between ':' and '=' is read as hex.
            int address = int.Parse(fullValue[0].Split(':')[1], NumberStyles.HexNumber);
            // Bits 12 to 14 give the controller. A set bit 15 marks a controller signal (group
            // -1); otherwise bits 6 to 11 give the group, and bits 0 to 5 give the signal index.
            // For example, 0x2085 gives controller 2, group 2, signal 5, and 0x9003 gives
            // controller 1, group -1, signal 3.
            int controller = (address >> 12) & 0x7;
            int group = (address & 0x8000) != 0 ? -1 : (address >> 6) & 0x3F;
            int signalIndex = address & 0x3F;
            // When a command and a status object share an address, useReadDistinction makes the
            // status object match; without it the first match in the enabled list is taken.
            MeObject obj = _enabledMEObjects.Find(x => x.g50ID == controller && x.groupID == group && x.signalIndex == signalIndex && (!useReadDistinction || x.isStatus));
            id = obj.configID;
            // Anything after ';' in the value is ignored, and the number is parsed with the
            // invariant culture.
            value = Single.Parse(fullValue[1].Split(';')[0], CultureInfo.InvariantCulture.NumberFormat);
        }

        #endregion
    }
}
