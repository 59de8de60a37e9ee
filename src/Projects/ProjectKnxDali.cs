/*
 * Connects a KNX model (mInternal) to a DALI model (mExternal) and treats KNX object i and DALI
 * object i as one signal pair, matched by list position. Events from both models are passed on to
 * this project's own events. A list of changed default group addresses is read from the project
 * XML, updated per row and written back into it, and GetDefaultGAValue derives each default
 * address from ECG, group, instance and signal indices. PreXBLActions must run before the XBL
 * nodes are built: it filters the enabled pairs, builds the conversions table, renumbers ECG
 * indexes per port and then rewrites the KNX external IDs. Each of these steps reads what the step
 * before it produced. The license methods set object, ECG and port limits on both models.
 */
using QuameTix.Properties;
using QuameTix.Protocols.DALI;
using QuameTix.Protocols.DALI.External;
using QuameTix.Protocols.DALI.Inputs;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.KNX.Internal;
using JalvirixComm;
using System;
using System.Collections.Generic;
using System.Xml;

namespace QuameTix.Projects
{
    public partial class ProjectKnxDali : Project
    {
        #region Constants

        /// <summary>
        /// Signal index blocks: per-ECG signals are 0–35, emergency signals 42–73, LED signals
        /// 80–94, group signals from 6400, broadcast signals from 6800 and input values from 14000.
        /// GetDefaultGAValue shifts the emergency, LED, group and broadcast blocks down before it
        /// builds an address.
        /// </summary>
        public const int SIG_KNX_DALI_ERR = 0;
        public const int SIG_KNX_DALI_TRIGGER_MULTISTATUS = 4;
        public const int SIG_KNX_DALI_STATUS = 5;
        public const int SIG_KNX_DALI_ACTUAL_LVL = 6;
        public const int SIG_KNX_DALI_DEVICE_TYPE = 7;
        public const int SIG_KNX_DALI_PHYSICAL_MINIMUM = 8;
        public const int SIG_KNX_DALI_MIN_LVL = 9;
        public const int SIG_KNX_DALI_MAX_LVL = 10;
        public const int SIG_KNX_DALI_POWERON_LVL = 11;
        public const int SIG_KNX_DALI_SYSFAILURE_LVL = 12;
        public const int SIG_KNX_DALI_FADETIME = 13;
        public const int SIG_KNX_DALI_FADERATE = 14;
        public const int SIG_KNX_DALI_ARC_POWERLVL = 15;
        public const int SIG_KNX_DALI_ARC_POWERONOFF = 16;
        public const int SIG_KNX_DALI_STEP_UPDOWN = 17;
        public const int SIG_KNX_DALI_RECALL_MINLEVEL = 18;
        public const int SIG_KNX_DALI_RECALL_MAXLEVEL = 19;
        public const int SIG_KNX_DALI_GOTO_SCENE = 20;
        public const int SIG_KNX_DALI_STORE_CURRLEVEL_ASSCENE = 21;
        public const int SIG_KNX_DALI_CLEARREMOVE_SCENE = 22;
        public const int SIG_KNX_DALI_ADD_GROUP = 23;
        public const int SIG_KNX_DALI_DEL_GROUP = 24;
        public const int SIG_KNX_DALI_SET_FADETIME = 25;
        public const int SIG_KNX_DALI_SET_FADERATE = 26;
        public const int SIG_KNX_DALI_SET_MINLVL = 27;
        public const int SIG_KNX_DALI_SET_MAXLVL = 28;
        public const int SIG_KNX_DALI_SET_POWERON_LVL = 29;
        public const int SIG_KNX_DALI_SET_SYSFAILURE_LVL = 30;
        public const int SIG_KNX_DALI_BURNINTIME_PERIOD = 35;
        /// <summary>
        /// GetDefaultGAValue subtracts 11 from the emergency block 42–73, so these signals use
        /// sub-addresses 31–62; for example, EMG_STATUS 44 becomes 33.
        /// </summary>
        public const int SIG_KNX_DALI_EMG_FAIL_STATUS = 42;
        public const int SIG_KNX_DALI_EMG_MODE = 43;
        public const int SIG_KNX_DALI_EMG_STATUS = 44;
        public const int SIG_KNX_DALI_EMG_BATTCHARGE = 45;
        public const int SIG_KNX_DALI_EMG_FUNCTEST_TIMING = 46;
        public const int SIG_KNX_DALI_EMG_DURTEST_TIMING = 47;
        public const int SIG_KNX_DALI_EMG_FUNCTEST_INTERVAL = 48;
        public const int SIG_KNX_DALI_EMG_DURTEST_INTERVAL = 49;
        public const int SIG_KNX_DALI_EMG_TESTEXEC_TOUT = 50;
        public const int SIG_KNX_DALI_EMG_PROLONGTIME = 51;
        public const int SIG_KNX_DALI_EMG_DURATIONTEST_RES = 52;
        public const int SIG_KNX_DALI_EMG_OPERATIONTIME = 53;
        public const int SIG_KNX_DALI_EMG_EMERGENCY_LEVEL = 54;
        public const int SIG_KNX_DALI_EMG_EMERGENCY_MINLEVEL = 55;
        public const int SIG_KNX_DALI_EMG_EMERGENCY_MAXLEVEL = 56;
        public const int SIG_KNX_DALI_EMG_RATED_DURATION = 57;
        public const int SIG_KNX_DALI_EMG_FEATURES = 58;
        public const int SIG_KNX_DALI_EMG_EMERGENCY_TIME = 59;
        public const int SIG_KNX_DALI_EMG_REST = 60;
        public const int SIG_KNX_DALI_EMG_INHIBIT = 61;
        public const int SIG_KNX_DALI_EMG_RESET_INHIBIT = 62;
        public const int SIG_KNX_DALI_EMG_START_FUNC_TEST = 63;
        public const int SIG_KNX_DALI_EMG_START_DURATION_TEST = 64;
        public const int SIG_KNX_DALI_EMG_STOP_TEST = 65;
        public const int SIG_KNX_DALI_EMG_RESET_FUNC_TEST = 66;
        public const int SIG_KNX_DALI_EMG_RESET_DURATION_TEST = 67;
        public const int SIG_KNX_DALI_EMG_RESET_LAMPTIME = 68;
        public const int SIG_KNX_DALI_EMG_STORE_TEST_TOUT = 69;
        public const int SIG_KNX_DALI_EMG_STORE_PROLONGTIME = 70;
        public const int SIG_KNX_DALI_EMG_STORE_FUNCTEST_INTERVAL = 71;
        public const int SIG_KNX_DALI_EMG_STORE_FUNCDUR_INTERVAL = 72;
        public const int SIG_KNX_DALI_EMG_STORE_EMG_LEVEL = 73;

        /// <summary>
        /// GetDefaultGAValue subtracts 49 from the LED block 80–94, so these signals use
        /// sub-addresses 31–45 and share that range with the shifted emergency signals. Because
        /// emergency and LED signals sit under the same per-unit middle group, they can derive the
        /// same default address.
        /// </summary>
        public const int SIG_KNX_DALI_LED_FAIL_STATUS = 80;
        public const int SIG_KNX_DALI_LED_GEARTYPE = 81;
        public const int SIG_KNX_DALI_LED_DIMCURVE = 82;
        public const int SIG_KNX_DALI_LED_ALLOWED_OPMODES = 83;
        public const int SIG_KNX_DALI_LED_FEATURES = 84;
        public const int SIG_KNX_DALI_LED_REFRUNNING = 85;
        public const int SIG_KNX_DALI_LED_CURPROTECTOR = 86;
        public const int SIG_KNX_DALI_LED_OPMODE = 87;
        public const int SIG_KNX_DALI_LED_FAST_FADETIME = 88;
        public const int SIG_KNX_DALI_LED_MINFAST_FADETIME = 89;
        public const int SIG_KNX_DALI_LED_REF_SYSPOWER = 90;
        public const int SIG_KNX_DALI_LED_ENABLE_DISABLE_CURRPROTECT = 91;
        public const int SIG_KNX_DALI_LED_SELECT_DIMCURVE = 92;
        public const int SIG_KNX_DALI_LED_STORE_FASTFADETIME = 93;

        /// <summary>
        /// Group signals lose their 6400 base in GetDefaultGAValue, so 6400–6415 become
        /// sub-addresses 0–15 under main group 9 or 10.
        /// </summary>
        public const int SIG_KNX_DALI_GROUP_ARCPOWER_LVL = 6400;
        public const int SIG_KNX_DALI_GROUP_ARC_POWERONOFF = 6401;
        public const int SIG_KNX_DALI_GROUP_STEP_UPDOWN = 6402;
        public const int SIG_KNX_DALI_GROUP_RECALL_MINLEVEL = 6403;
        public const int SIG_KNX_DALI_GROUP_RECALL_MAXLEVEL = 6404;
        public const int SIG_KNX_DALI_GROUP_GOTO_SCENE = 6405;
        public const int SIG_KNX_DALI_GROUP_STORE_CURRLEVAN_ASSCENE = 6406;
        public const int SIG_KNX_DALI_GROUP_CLEARREMOVE_SCENE = 6407;
        public const int SIG_KNX_DALI_GROUP_SET_FADETIME = 6408;
        public const int SIG_KNX_DALI_GROUP_SET_FADERATE = 6409;
        public const int SIG_KNX_DALI_GROUP_SET_MINLVL = 6410;
        public const int SIG_KNX_DALI_GROUP_SET_MAXLVL = 6411;
        public const int SIG_KNX_DALI_GROUP_SET_POWERON_LVLTIME = 6412;
        public const int SIG_KNX_DALI_GROUP_SET_SYSFAILURE_LVL = 6413;
        public const int SIG_KNX_DALI_GROUP_BURNINTIME_STATUS = 6414;
        public const int SIG_KNX_DALI_GROUP_BURNINTIME = 6415;

        /// <summary>
        /// Broadcast signals lose their 6800 base in GetDefaultGAValue, so 6800–6815 become
        /// sub-addresses 0–15 under 11/0.
        /// </summary>
        public const int SIG_KNX_DALI_BDCAST_ARCPOWER_LVL = 6800;
        public const int SIG_KNX_DALI_BDCAST_ARC_POWER_ONOFF = 6801;
        public const int SIG_KNX_DALI_BDCAST_STEP_UPDOWN = 6802;
        public const int SIG_KNX_DALI_BDCAST_RECALL_MINLEVEL = 6803;
        public const int SIG_KNX_DALI_BDCAST_RECALL_MAXLEVEL = 6804;
        public const int SIG_KNX_DALI_BDCAST_GOTO_SCENE = 6805;
        public const int SIG_KNX_DALI_BDCAST_STORE_CURRLVL_ASSCENE = 6806;
        public const int SIG_KNX_DALI_BDCAST_CLEARREMOVE_SCENE = 6807;
        public const int SIG_KNX_DALI_BDCAST_SET_FADERATE = 6808;
        public const int SIG_KNX_DALI_BDCAST_SET_FADETIME = 6809;
        public const int SIG_KNX_DALI_BDCAST_SET_MINLVL = 6810;
        public const int SIG_KNX_DALI_BDCAST_SET_MAXLVL = 6811;
        public const int SIG_KNX_DALI_BDCAST_SET_POWERON_LVL = 6812;
        public const int SIG_KNX_DALI_BDCAST_SET_SYSFAILURE_LVL = 6813;
        public const int SIG_KNX_DALI_BDCAST_BURNINTIME_STATUS = 6814;
        public const int SIG_KNX_DALI_BDCAST_BURNINTIME = 6815;
        public const int SIG_KNX_DALI_OCC_INPVALUE = 14000;
        public const int SIG_KNX_DALI_LIGHT_INPVALUE = 14001;

        #endregion

        #region Attributes
        /// <summary>
        /// The KNX list (mInternal._knxObjects) and the DALI list (mExternal._dlObjects) are read
        /// by the same index i in PreXBLActions, so the DALI list must be at least as long as the
        /// KNX list.
        /// </summary>
        private InternalKnx mInternal;
        private ExternalDali mExternal;
        public override event EventHandler UpdateSignalsGridView;
        public override event EventHandler UpdateThisSignalGridView;
        public override event EventHandler UpdateNeedSave;
        public override event EventHandler StopUpdateSignalsGridView;
        public override event EventHandler AutoEnumKNXColMainHandler;
        private const string ERROR_MAXOBJECTS = "MAXOBJECTS";
        private const string ERROR_MAXGA = "MAXGA";
        private const string ERROR_MAXASSOCIATIONS = "MAXASSOCIATIONS";
        private int licenseType;
        private List<KnxComObject> knxObjectsForRestore;
        JalvirixComm.V6CommObject _mComm;
        /// <summary>
        /// Holds group addresses that differ from the derived default, keyed by ECG, port, group,
        /// signal and instance index. It is saved as DefaultGA elements by GetInternalXMLNode and
        /// replaced as a whole by ParseDefaultGANode.
        /// </summary>
        private List<GroupAddressDALI> defaultGAList;

        #endregion

        #region Public Functions

        public override CompId CompatibilityID
        {
            get { return CompId.IBOX_KNX_DALI; }
        }

        /// <summary>
        /// Routes the signal-grid refresh events of both models to UpdateSignals, so either model
        /// refreshes the same view. The KNX model also hands its default-GA XML node to
        /// ParseDefaultGANode and its auto-enumeration requests to AutoEnumKNXGroupAddress.
        /// </summary>
        public ProjectKnxDali(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true) : base(_internal, _external, initializeForm)
        {
            mInternal = new InternalKnx(initializeForm, DPTSpecificSelection.COMMON);
            mInternal.UpdateSignalsGridViewInternal += UpdateSignals;
            mInternal.UpdateObjectInDataGridView += UpdateThisSignal;
            mInternal.AutoEnumKNXGroupAddress += AutoEnumKNXGroupAddress;
            mInternal.ParseDefaultGANode += ParseDefaultGANode;
            knxObjectsForRestore = new List<KnxComObject>();
            mExternal = new ExternalDali(Internal_Protocol.KNX, initializeForm);
            mExternal.UpdateNeedSave += UpdateNeedSaveProtocol;
            mExternal.UpdateSignalsGridView += UpdateSignals;
            defaultGAList = new List<GroupAddressDALI>();
            OemCodes.Add(0);
        }
        /// <summary>
        /// This invokes AutoEnumKNXColMainHandler directly, so a handler must be attached before
        /// the KNX model raises AutoEnumKNXGroupAddress; with no subscriber the call throws
        /// NullReferenceException.
        /// </summary>
        private void AutoEnumKNXGroupAddress(Object sender, EventArgs e)
        {
            AutoEnumKNXColMainHandler(sender, e);
        }

        /// <summary>
        /// The sender must be the DefaultGA XmlNode, and its children are read as elements that
        /// carry the same attributes GetInternalXMLNode writes. Each call starts a new list, so
        /// entries from an earlier load are dropped.
        /// </summary>
        private void ParseDefaultGANode(Object sender, EventArgs e)
        {
            defaultGAList = new List<GroupAddressDALI>();
            XmlNode node = (XmlNode)sender;
            foreach (XmlNode gadNode in node)
            {
                GroupAddressDALI groupAddress = new GroupAddressDALI();
                // ECGIdx, GroupIdx, PortIdx, SignalIdx and GA are required; a missing attribute
                // throws NullReferenceException, and a non-numeric index throws FormatException
                // from Convert.ToInt32.
                groupAddress.ecgIdx = Convert.ToInt32(gadNode.Attributes["ECGIdx"].Value);
                groupAddress.groupIdx = Convert.ToInt32(gadNode.Attributes["GroupIdx"].Value);
                groupAddress.portIdx = Convert.ToInt32(gadNode.Attributes["PortIdx"].Value);
                groupAddress.signalIdx = Convert.ToInt32(gadNode.Attributes["SignalIdx"].Value);
                // InstanceIdx is optional and defaults to -1 when absent, which GetDefaultGAValue
                // treats as a non-instance signal.
                groupAddress.instanceIndex = JalvirixXML.GetAttributeWithDefault(gadNode, "InstanceIdx", -1);
                groupAddress.groupAddress = gadNode.Attributes["GA"].Value;
                defaultGAList.Add(groupAddress);
            }
        }
        /// <summary>
        /// The sender is the new group address text, and Args[0] of the MyEventArgs is the row
        /// index into mExternal._dlObjects. The row's port, ECG, group, signal and instance indices
        /// form the key that identifies the entry.
        /// </summary>
        private void UpdateGADefaultCollection(Object sender, EventArgs e)
        {
            string GA = (string)sender;
            int rowIndex = (int)((MyEventArgs)e).Args[0];
            int port = mExternal._dlObjects[rowIndex].PortIndex;
            int ecgIdx = mExternal._dlObjects[rowIndex].EcgIndex;
            int group = mExternal._dlObjects[rowIndex].GroupIndex;
            int signalIdx = mExternal._dlObjects[rowIndex].SignalIndex;
            int instanceIdx = mExternal._dlObjects[rowIndex].InstanceIndex;

            String defaultGA = GetDefaultGAValue(ecgIdx, group, signalIdx, instanceIdx);

            // A value is stored only when it differs from the derived default. Setting a row back
            // to its default leaves any existing entry in place, holding the earlier value.
            if (GA != defaultGA)
            {
                // Port is part of the match key even though GetDefaultGAValue ignores it, so the
                // same ECG and signal on two ports are kept as separate entries.
                int gaIndex = defaultGAList.FindIndex(x => (x.ecgIdx == ecgIdx
                                                                && x.portIdx == port
                                                                && x.signalIdx == signalIdx
                                                                && x.groupIdx == group
                                                                && x.instanceIndex == instanceIdx));
                {
                    if (gaIndex != -1)
                    {
                        // The entry is read, changed and stored back by index, which updates the
                        // list whether GroupAddressDALI has value or reference semantics.
                        GroupAddressDALI gaToUpdate = defaultGAList[gaIndex];
                        gaToUpdate.groupAddress = GA;
                        defaultGAList[gaIndex] = gaToUpdate;
                    }
                    else
                    {
                        GroupAddressDALI gaToAdd = new GroupAddressDALI();
                        gaToAdd.ecgIdx = ecgIdx;
                        gaToAdd.portIdx = port;
                        gaToAdd.groupIdx = group;
                        gaToAdd.signalIdx = signalIdx;
                        gaToAdd.instanceIndex = instanceIdx;
                        gaToAdd.groupAddress = GA;
                        defaultGAList.Add(gaToAdd);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a three-level address as main/middle/sub and formats it with
        /// mInternal.useExtendedAddresses. A unit index that is not -1 while the instance is -1
        /// selects a DALI ECG signal. An instance index that is not -1 selects an input instance.
        /// Both at -1 selects a group signal, or a broadcast signal when groupIdx is also -1.
        /// </summary>
        private string GetDefaultGAValue(int unitIdx, int groupIdx, int signalIdx, int instanceIdx)
        {
            ushort gaValue;
            if ((unitIdx != -1) && (instanceIdx == -1))     //For DALI
            {
                if (signalIdx >= SIG_KNX_DALI_EMG_FAIL_STATUS && signalIdx <= SIG_KNX_DALI_EMG_STORE_EMG_LEVEL)
                {
                    signalIdx = signalIdx - 11;
                }
                else if ((signalIdx >= SIG_KNX_DALI_LED_FAIL_STATUS && signalIdx <= SIG_KNX_DALI_LED_STORE_FASTFADETIME))
                {
                    signalIdx = signalIdx - 49;
                }

                // Each block of eight ECGs gets its own main group, and the middle group is the
                // ECG's position within that block. For example, unit 10 with signal 44 becomes
                // 44-11=33, lands in the 8–15 block and gives "2/2/33".
                if (unitIdx < 8)
                {
                    JalvirixKnx.ConvertStringToKNXAddress("1/" + unitIdx + "/" + signalIdx, out gaValue);
                }
                else if (unitIdx >= 8 && unitIdx < 16)
                {
                    JalvirixKnx.ConvertStringToKNXAddress("2/" + (unitIdx - 8) + "/" + signalIdx, out gaValue);
                }
                else if (unitIdx >= 16 && unitIdx < 24)
                {
                    JalvirixKnx.ConvertStringToKNXAddress("3/" + (unitIdx - 16) + "/" + signalIdx, out gaValue);
                }
                else if (unitIdx >= 24 && unitIdx < 32)
                {
                    JalvirixKnx.ConvertStringToKNXAddress("4/" + (unitIdx - 24) + "/" + signalIdx, out gaValue);
                }
                else if (unitIdx >= 32 && unitIdx < 40)
                {
                    JalvirixKnx.ConvertStringToKNXAddress("5/" + (unitIdx - 32) + "/" + signalIdx, out gaValue);
                }
                else if (unitIdx >= 40 && unitIdx < 48)
                {
                    JalvirixKnx.ConvertStringToKNXAddress("6/" + (unitIdx - 40) + "/" + signalIdx, out gaValue);
                }
                else if (unitIdx >= 48 && unitIdx < 56)
                {
                    JalvirixKnx.ConvertStringToKNXAddress("7/" + (unitIdx - 48) + "/" + signalIdx, out gaValue);
                }
                else if (unitIdx >= 56 && unitIdx < 64)
                {
                    JalvirixKnx.ConvertStringToKNXAddress("8/" + (unitIdx - 56) + "/" + signalIdx, out gaValue);
                }
                else
                    gaValue = 1;
            }
            else if (instanceIdx != -1)
            {
                // Each block of 16 units shares one middle group under main group 12, with ten
                // sub-addresses per unit. For example, unit 20 with instance 3 gives 10*(20%16)+3
                // = 43 and falls in 16–31, giving "12/1/43".
                int instanceGA = 10 * (unitIdx % 16) + instanceIdx;

                if (unitIdx < 16)
                {
                    JalvirixKnx.ConvertStringToKNXAddress("12/0/" + instanceGA, out gaValue);
                }
                else if (unitIdx >= 16 && unitIdx < 32)
                {
                    JalvirixKnx.ConvertStringToKNXAddress("12/1/" + instanceGA, out gaValue);
                }
                else if (unitIdx >= 32 && unitIdx < 48)
                {
                    JalvirixKnx.ConvertStringToKNXAddress("12/2/" + instanceGA, out gaValue);
                }
                else if (unitIdx >= 48 && unitIdx < 64)
                {
                    JalvirixKnx.ConvertStringToKNXAddress("12/3/" + instanceGA, out gaValue);
                }
                else
                {
                    // Units of 64 or more fall back to the address value 0, which the final return
                    // formats.
                    gaValue = 0;
                    JalvirixKnx.ConvertKNXAddressToString(gaValue, 3, mInternal.useExtendedAddresses);
                }
            }
            else
            {
                // Group signals use main group 9 for groups 0–7 and main group 10 for groups 8 and
                // up. For example, group 9 with signal 6402 gives sub-address 2 and "10/1/2".
                if (groupIdx != -1)
                {
                    signalIdx = signalIdx - 6400;
                    if (groupIdx < 8)
                    {
                        JalvirixKnx.ConvertStringToKNXAddress("9/" + groupIdx + "/" + signalIdx, out gaValue);
                    }
                    else
                    {
                        JalvirixKnx.ConvertStringToKNXAddress("10/" + (groupIdx - 8) + "/" + signalIdx, out gaValue);
                    }
                }
                else
                {
                    // Broadcast signals all sit under 11/0; for example, signal 6805 gives
                    // "11/0/5".
                    signalIdx = signalIdx - 6800;
                    JalvirixKnx.ConvertStringToKNXAddress("11/0/" + (signalIdx), out gaValue);
                }
            }
            return (JalvirixKnx.ConvertKNXAddressToString(gaValue, 3, mInternal.useExtendedAddresses));
        }

        public override void ParseInternalProtocol(XmlNode node)
        {
            mInternal.ParseProtocolXML(node);
        }

        public override void ParseExternalProtocol(XmlNode node)
        {
            mExternal.ParseProtocolXML(node);
        }

        /// <summary>
        /// The protocol element comes from the KNX model. The DefaultGA element is appended to the
        /// node passed in, not to the returned element, and only when at least one override exists.
        /// Its attribute names must match those ParseDefaultGANode reads back.
        /// </summary>
        public override XmlElement GetInternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            XmlElement node_Protocol = mInternal.GetXMLProtocol(node, xDoc);

            if (defaultGAList.Count != 0)
            {
                XmlElement node_defaultGA = xDoc.CreateElement("DefaultGA");

                foreach (GroupAddressDALI gad in defaultGAList)
                {
                    XmlElement node_defaultGAElement = xDoc.CreateElement("DefaultGAElement");
                    node_defaultGAElement.SetAttribute("ECGIdx", gad.ecgIdx.ToString());
                    node_defaultGAElement.SetAttribute("GroupIdx", gad.groupIdx.ToString());
                    node_defaultGAElement.SetAttribute("PortIdx", gad.portIdx.ToString());
                    node_defaultGAElement.SetAttribute("SignalIdx", gad.signalIdx.ToString());
                    node_defaultGAElement.SetAttribute("InstanceIdx", gad.instanceIndex.ToString());
                    node_defaultGAElement.SetAttribute("GA", gad.groupAddress);
                    node_defaultGA.AppendChild(node_defaultGAElement);
                }

                node.AppendChild(node_defaultGA);
            }
            return node_Protocol;
        }

        public override XmlElement GetExternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mExternal.GetXMLProtocol(node, xDoc);
        }

        public override bool CreateInternalXBLNode(out XblNode internalNode, out string messageError)
        {
            return mInternal.CreateInternalXBLNode(out internalNode, out messageError);
        }

        public override bool CreateExternalXBLNode(out XblNode externalNode, out string messageError)
        {
            return mExternal.CreateExternalXBLNode(out externalNode, out messageError);
        }

        /// <summary>
        /// Prepares the enabled KNX and DALI lists that the XBL node builders consume. It returns
        /// false with Resources.error_preXBLActions when any step throws.
        /// </summary>
        public override bool PreXBLActions(out string messageError)
        {

            messageError = "";

            try
            {
                // The enabled lists are rebuilt on every call, so running this again does not
                // duplicate entries from an earlier run.
                mInternal._enabledKnxObjects = new List<KnxComObject>();
                mExternal._enabledDlbjects = new List<DaliObject>();
                mExternal._enabledDLECG = new List<List<DaliEcg>>();
                mExternal._enabledInstances = new List<List<DaliInstance>>();

                // A pair is exported only if the KNX object is enabled and the DALI object at the
                // same index passes IsValidDevice. Both copies receive the same sequential
                // ExternalID, which for now is their position in the enabled lists. For example,
                // if pairs 0 and 2 qualify, the copy of pair 2 gets ExternalID 1.
                for (int i = 0; i < mInternal._knxObjects.Count; i++)
                {
                    var daliIndex = i;
                    if (mInternal._knxObjects[i].Enabled && mExternal.IsValidDevice(mExternal._dlObjects[daliIndex]))
                    {
                        var knxObject = new KnxComObject(mInternal._knxObjects[i]);
                        knxObject.ExternalID = (short)mInternal._enabledKnxObjects.Count; // Set easier tracking indexes 
                        mInternal._enabledKnxObjects.Add(knxObject);

                        var daliObject = new DaliObject(mExternal._dlObjects[daliIndex]);
                        daliObject.ExternalID = (short)mExternal._enabledDlbjects.Count; // Set easier tracking indexes 
                        mExternal._enabledDlbjects.Add(daliObject);
                    }
                }

                // Conversions are assigned once the enabled lists exist, so only exported objects
                // get conversion IDs.
                CreateConversionsTable();

                // For each port, in _portsList order, ECGs that are enabled and have a short
                // address other than -1 are collected into a compacted list. Every enabled DALI
                // object on that ECG has its EcgIndex rewritten to the ECG's position in that
                // list. For example, if ECG Index 1 on a port is skipped, objects on ECG Index 2
                // get EcgIndex 1. A port with no qualifying ECG still adds an empty list, so
                // _enabledDLECG keeps one entry per port.
                for (int j = 0; j < mExternal._portsList.Count; j++)
                {
                    List<DaliEcg> ecgList = new List<DaliEcg>();
                    for (int k = 0; k < mExternal._portsList[j].EcgList.Count; k++)
                    {
                        if (mExternal._portsList[j].EcgList[k].Enabled && mExternal._portsList[j].EcgList[k].ShortAddress != -1)
                        {
                            for (int x = 0; x < mExternal._enabledDlbjects.Count; x++)
                            {
                                if (mExternal._enabledDlbjects[x].EcgIndex == mExternal._portsList[j].EcgList[k].Index
                                    && mExternal._enabledDlbjects[x].PortIndex == mExternal._portsList[j].Index)
                                {
                                    DaliObject _dlObject = new DaliObject(mExternal._enabledDlbjects[x]);
                                    _dlObject.EcgIndex = ecgList.Count;
                                    mExternal._enabledDlbjects[x] = _dlObject;
                                }
                            }
                            ecgList.Add(mExternal._portsList[j].EcgList[k]);
                        }
                    }
                    mExternal._enabledDLECG.Add(ecgList);
                }

                // This pass runs after ECG renumbering so the external ID is built from the
                // compacted EcgIndex. The temporary ExternalID set above picks the paired DALI
                // object, and that object's PortIndex must be a valid position in _portsList,
                // whose ChannelID is used.
                for (int i = 0; i < mInternal._enabledKnxObjects.Count; i++) //Recalculate knx external ID
                {
                    KnxComObject knxObj = new KnxComObject(mInternal._enabledKnxObjects[i]);
                    DaliObject daliObj = new DaliObject(mExternal._enabledDlbjects[knxObj.ExternalID]);
                    knxObj.ExternalID = JalvirixDali.ConstructDaliExternalID(daliObj, mExternal._portsList[daliObj.PortIndex].ChannelID);

                    mInternal._enabledKnxObjects[i] = knxObj;
                }

            }
            catch (Exception E)
            {
                JalvirixLog.WriteError(E);
                messageError = Resources.error_preXBLActions;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rebuilds activeConversions from nothing and points activeMappings at mRemappings. KNX
        /// objects are processed first and DALI objects second, and both append to the same
        /// conversions list.
        /// </summary>
        private void CreateConversionsTable()
        {
            activeConversions = new List<Conversion>();
            activeMappings = mRemappings;

            for (int i = 0; i < mInternal._enabledKnxObjects.Count; i++)
            {
                // 255 is the ID kept by objects with no filters and no operations. Otherwise the
                // ID comes from CreateConversionList, which receives activeConversions along with
                // the object's filter and operation IDs. The result is stored as a short.
                int convID = 255;
                if (mInternal._enabledKnxObjects[i].FilterIDs.Count > 0 ||
                    mInternal._enabledKnxObjects[i].OperationIDs.Count > 0)
                {
                    convID = JalvirixConversion.CreateConversionList(mInternal._enabledKnxObjects[i].FilterIDs,
                        mInternal._enabledKnxObjects[i].OperationIDs, mFilters, mOperations, activeConversions);

                }
                KnxComObject knxObject = new KnxComObject(mInternal._enabledKnxObjects[i]);
                knxObject.ConversionID = (short)convID;
                mInternal._enabledKnxObjects[i] = knxObject;
            }

            for (int i = 0; i < mExternal._enabledDlbjects.Count; i++)
            {
                int convID = 255;
                if (mExternal._enabledDlbjects[i].FilterIDs.Count > 0 ||
                    mExternal._enabledDlbjects[i].OperationIDs.Count > 0)
                {
                    convID = JalvirixConversion.CreateConversionList(mExternal._enabledDlbjects[i].FilterIDs,
                        mExternal._enabledDlbjects[i].OperationIDs, mFilters, mOperations, activeConversions);

                }
                DaliObject daliObject = new DaliObject(mExternal._enabledDlbjects[i]);
                daliObject.ConversionID = (short)convID;
                mExternal._enabledDlbjects[i] = daliObject;
            }

        }

        /// <summary>
        /// Needs no work after XBL generation and always reports success with an empty message.
        /// </summary>
        public override bool PostXBLActions(out string messageError)
        {
            messageError = "";
            return true;
        }

        /// <summary>
        /// Ignores the XBL information and always reports success.
        /// </summary>
        public override bool UpdateProjectParametersFromXBL(List<XblElement> XBLInfo)
        {
            return true;
        }

        /// <summary>
        /// The license code is parsed with Convert.ToInt32, so non-numeric text throws
        /// FormatException. Limits are set only when licenseType is 0; any other type leaves them
        /// unchanged.
        /// </summary>
        public override void UpdateProjectLicense(string appLicense)
        {
            int license = Convert.ToInt32(appLicense);

            if (licenseType == 0) //IBOX
            {
                switch (license)
                {
                    // Code 64 allows one port and code 128 allows two, matching the channel texts
                    // from GetLicenseComment.
                    case 64:
                        mInternal.maxObjects = 10000;
                        mInternal.maxGAddress = 10000;
                        mInternal.maxAssociations = 10000;
                        mExternal.maxObjects = 10000;
                        mExternal.maxECG = 64;
                        mExternal.maxPorts = 1;
                        break;
                    case 128:
                        mInternal.maxObjects = 10000;
                        mInternal.maxGAddress = 10000;
                        mInternal.maxAssociations = 10000;
                        mExternal.maxObjects = 10000;
                        mExternal.maxECG = 64;
                        mExternal.maxPorts = 2;
                        break;
                    // Other codes set the object, association and ECG limits but leave maxPorts at
                    // its previous value.
                    default:
                        mInternal.maxObjects = 10000;
                        mInternal.maxGAddress = 10000;
                        mInternal.maxAssociations = 10000;
                        mExternal.maxObjects = 10000;
                        mExternal.maxECG = 64;
                        break;
                }
            }
        }

        /// <summary>
        /// Selections 1–3 set only maxObjects, to 100, 500 or 3000 on both models, and leave every
        /// other limit as it was.
        /// </summary>
        public override void SetManualLicense(int selectedIndex, string deviceLicense)
        {
            switch (selectedIndex)
            {
                case 1: //License Pre56
                    mInternal.maxObjects = 100;
                    mExternal.maxObjects = 100;
                    break;
                case 2: //License Pro
                    mInternal.maxObjects = 500;
                    mExternal.maxObjects = 500;
                    break;
                case 3: //License Pro +
                    mInternal.maxObjects = 3000;
                    mExternal.maxObjects = 3000;
                    break;
                default:
                    // Any other selection first sets maxObjects to -1 on both models. If a device
                    // license is given, UpdateProjectLicense then replaces the limits; when
                    // deviceLicense is null they stay at -1.
                    mInternal.maxObjects = -1;
                    mExternal.maxObjects = -1;
                    if (deviceLicense != null)
                    {
                        UpdateProjectLicense(deviceLicense);
                    }
                    break;
            }
        }
        /// <summary>
        /// Counts enabled KNX objects in the full list without checking the paired DALI object. The
        /// result can therefore be larger than the number of pairs PreXBLActions exports.
        /// </summary>
        public override int GetActiveSignals()
        {
            int count = 0;
            foreach (KnxComObject knx in mInternal._knxObjects)
            {
                if (knx.Enabled)
                    count++;
            }
            return count;
        }

        /// <summary>
        /// Reports only the KNX model's object limit, which SetManualLicense and
        /// UpdateProjectLicense keep equal to the DALI limit in every branch they set.
        /// </summary>
        public override int GetMaxSignals()
        {
            return mInternal.maxObjects;
        }


        /// <summary>
        /// Uses the same license codes as UpdateProjectLicense; a non-numeric string throws
        /// FormatException.
        /// </summary>
        internal static string GetLicenseComment(string appLicense)
        {
            switch (Convert.ToInt32(appLicense))
            {
                case 64:
                    return "Channel B";
                case 128:
                    return "Channel A + Channel B";
                default:
                    return "-";
            }
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Both models raise this handler, and it forwards with an empty-string sender. A
        /// subscriber to UpdateSignalsGridView must be attached, or the call throws
        /// NullReferenceException.
        /// </summary>
        private void UpdateSignals(Object sender, EventArgs e)
        {
            UpdateSignalsGridView("", e);
        }

        /// <summary>
        /// The sender must be a CellModificationModel, otherwise the cast throws
        /// InvalidCastException; the model is passed on as the sender of UpdateThisSignalGridView.
        /// </summary>
        private void UpdateThisSignal(Object sender, EventArgs e)
        {
            CellModificationModel cellModification = (CellModificationModel)sender;
            UpdateThisSignalGridView(cellModification, e);
        }

        /// <summary>
        /// Passes the DALI model's save-needed notice on with an empty-string sender;
        /// UpdateNeedSave must have a subscriber.
        /// </summary>
        private void UpdateNeedSaveProtocol(Object sender, EventArgs e)
        {
            UpdateNeedSave("", e);
        }

        #endregion
    }
}
