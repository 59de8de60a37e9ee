using QuameTix.Protocols.KNX;
using QuameTix.Protocols.KNX.Internal.HVAC;
using QuameTix.Protocols.ME;
using QuameTix.Properties;
using JalvirixComm;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;

namespace QuameTix.Projects
{
    /// <summary>
    /// Base KNX HVAC IP project
    /// </summary>
    public partial class ProjectKnxMe : Project
    {
        #region Constants

        /// <summary>
        /// The ALL signal indexes restart at 0 and overlap the per-group indexes below. The two
        /// sets are separate numberings.
        /// </summary>
        public const int SIG_KNX_ME_ALL_COMMERR = 0;
        public const int SIG_KNX_ME_ALL_RESET = 1;
        public const int SIG_KNX_ME_ALL_ONOFF = 2;
        public const int SIG_KNX_ME_ALL_OPMODE_IC = 3;
        public const int SIG_KNX_ME_ALL_OPMODE_IC2 = 4;
        public const int SIG_KNX_ME_ALL_OPMODE_ICLEG = 5;
        public const int SIG_KNX_ME_ALL_OPMODE_LS = 6;
        public const int SIG_KNX_ME_ALL_OPMODE_ATW = 7;
        public const int SIG_KNX_ME_ALL_FS_IC = 8;
        public const int SIG_KNX_ME_ALL_FS_LS = 9;
        public const int SIG_KNX_ME_ALL_FS_AUTO = 10;
        public const int SIG_KNX_ME_ALL_VP = 11;
        public const int SIG_KNX_ME_ALL_VP_AUTO = 12;
        public const int SIG_KNX_ME_ALL_VP_SWING = 13;
        public const int SIG_KNX_ME_ALL_SETPOINT = 14;
        public const int SIG_KNX_ME_C_ONOFF = 0;
        public const int SIG_KNX_ME_S_ONOFF = 1;
        public const int SIG_KNX_ME_C_MODE_IC_HVAC = 2;
        public const int SIG_KNX_ME_S_MODE_IC_HVAC = 3;
        public const int SIG_KNX_ME_C_MODE_IC_ENUM = 4;
        public const int SIG_KNX_ME_S_MODE_IC_ENUM = 5;
        public const int SIG_KNX_ME_C_MODE_IC_LEGACY = 6;
        public const int SIG_KNX_ME_S_MODE_IC_LEGACY = 7;
        public const int SIG_KNX_ME_C_HCMODE_IC = 8;
        public const int SIG_KNX_ME_S_HCMODE_IC = 9;
        public const int SIG_KNX_ME_C_HEAT_MODEON_IC = 10;
        public const int SIG_KNX_ME_C_COOL_MODEON_IC = 11;
        public const int SIG_KNX_ME_C_AUTO_MODE_IC = 12;
        public const int SIG_KNX_ME_S_AUTO_MODE_IC = 13;
        public const int SIG_KNX_ME_C_HEATMODE_IC = 14;
        public const int SIG_KNX_ME_S_HEATMODE_IC = 15;
        public const int SIG_KNX_ME_C_COOLMODE_IC = 16;
        public const int SIG_KNX_ME_S_COOLMODE_IC = 17;
        public const int SIG_KNX_ME_C_FANMODE_IC = 18;
        public const int SIG_KNX_ME_S_FANMODE_IC = 19;
        public const int SIG_KNX_ME_C_DRYMODE_IC = 20;
        public const int SIG_KNX_ME_S_DRYMODE_IC = 21;
        public const int SIG_KNX_ME_S_AUTOHEATMODE_IC = 22;
        public const int SIG_KNX_ME_S_AUTOCOOLMODE_IC = 23;
        public const int SIG_KNX_ME_C_SBACKMODE_IC = 24;
        public const int SIG_KNX_ME_S_SBACKMODE_IC = 25;
        public const int SIG_KNX_ME_S_SBACK_HEATMODE_IC = 26;
        public const int SIG_KNX_ME_S_SBACK_COOLMODE_IC = 27;
        public const int SIG_KNX_ME_C_MODE_LS = 28;
        public const int SIG_KNX_ME_S_MODE_LS = 29;
        public const int SIG_KNX_ME_C_AUTOMODE_LS = 30;
        public const int SIG_KNX_ME_S_AUTOMODE_LS = 31;
        public const int SIG_KNX_ME_C_RECOVMODE_LS = 32;
        public const int SIG_KNX_ME_S_RECOVMODE_LS = 33;
        public const int SIG_KNX_ME_C_BYPASSMODE_LS = 34;
        public const int SIG_KNX_ME_S_BYPASSMODE_LS = 35;
        public const int SIG_KNX_ME_C_MODE_ATW = 36;
        public const int SIG_KNX_ME_S_MODE_ATW = 37;
        public const int SIG_KNX_ME_C_HWATERMODE_ATW = 38;
        public const int SIG_KNX_ME_S_HWATERMODE_ATW = 39;
        public const int SIG_KNX_ME_C_HEATMODE_ATW = 40;
        public const int SIG_KNX_ME_S_HEATMODE_ATW = 41;
        public const int SIG_KNX_ME_C_COOLMODE_ATW = 42;
        public const int SIG_KNX_ME_S_COOLMODE_ATW = 43;
        public const int SIG_KNX_ME_C_ECOMODE_ATW = 44;
        public const int SIG_KNX_ME_S_ECOMODE_ATW = 45;
        public const int SIG_KNX_ME_C_FREEZEMODE_ATW = 46;
        public const int SIG_KNX_ME_S_FREEZEMODE_ATW = 47;
        public const int SIG_KNX_ME_C_FANSPEED_ENUM4 = 48;
        public const int SIG_KNX_ME_S_FANSPEED_ENUM4 = 49;
        public const int SIG_KNX_ME_C_FANSPEED_ENUM3 = 50;
        public const int SIG_KNX_ME_S_FANSPEED_ENUM3 = 51;
        public const int SIG_KNX_ME_C_FANSPEED_ENUM2 = 52;
        public const int SIG_KNX_ME_S_FANSPEED_ENUM2 = 53;
        public const int SIG_KNX_ME_C_FANSPEED_SCALE4 = 54;
        public const int SIG_KNX_ME_S_FANSPEED_SCALE4 = 55;
        public const int SIG_KNX_ME_C_FANSPEED_SCALE3 = 56;
        public const int SIG_KNX_ME_S_FANSPEED_SCALE3 = 57;
        public const int SIG_KNX_ME_C_FANSPEED_SCALE2 = 58;
        public const int SIG_KNX_ME_S_FANSPEED_SCALE2 = 59;
        public const int SIG_KNX_ME_C_FANSPEED_1 = 60;
        public const int SIG_KNX_ME_S_FANSPEED_1 = 61;
        public const int SIG_KNX_ME_C_FANSPEED_2 = 62;
        public const int SIG_KNX_ME_S_FANSPEED_2 = 63;
        public const int SIG_KNX_ME_C_FANSPEED_3 = 64;
        public const int SIG_KNX_ME_S_FANSPEED_3 = 65;
        public const int SIG_KNX_ME_C_FANSPEED_4 = 66;
        public const int SIG_KNX_ME_S_FANSPEED_4 = 67;
        public const int SIG_KNX_ME_C_FANSPEED_AUTO = 68;
        public const int SIG_KNX_ME_S_FANSPEED_AUTO = 69;
        public const int SIG_KNX_ME_C_VANEPOS_ENUM = 70;
        public const int SIG_KNX_ME_S_VANEPOS_ENUM = 71;
        public const int SIG_KNX_ME_C_VANEPOS_SCALE = 72;
        public const int SIG_KNX_ME_S_VANEPOS_SCALE = 73;
        public const int SIG_KNX_ME_C_VANEPOS_AUTO = 74;
        public const int SIG_KNX_ME_S_VANEPOS_AUTO = 75;
        public const int SIG_KNX_ME_C_VANEPOS_HORIZ = 76;
        public const int SIG_KNX_ME_S_VANEPOS_HORIZ = 77;
        public const int SIG_KNX_ME_C_VANEPOS_POS2 = 78;
        public const int SIG_KNX_ME_S_VANEPOS_POS2 = 79;
        public const int SIG_KNX_ME_C_VANEPOS_POS3 = 80;
        public const int SIG_KNX_ME_S_VANEPOS_POS3 = 81;
        public const int SIG_KNX_ME_C_VANEPOS_POS4 = 82;
        public const int SIG_KNX_ME_S_VANEPOS_POS4 = 83;
        public const int SIG_KNX_ME_C_VANEPOS_VERT = 84;
        public const int SIG_KNX_ME_S_VANEPOS_VERT = 85;
        public const int SIG_KNX_ME_C_VANEPOS_SWING = 86;
        public const int SIG_KNX_ME_S_VANEPOS_SWING = 87;
        public const int SIG_KNX_ME_C_SETPOINT_IC = 88;
        public const int SIG_KNX_ME_S_SETPOINT_IC = 89;
        public const int SIG_KNX_ME_C_SETPOINT = 90;
        public const int SIG_KNX_ME_S_SETPOINT = 91;
        public const int SIG_KNX_ME_S_AMBTEMP = 92;
        public const int SIG_KNX_ME_C_AMBTEMP = 93;
        public const int SIG_KNX_ME_C_OPSTATUS_LS = 94;
        public const int SIG_KNX_ME_S_OPSTATUS_LS = 95;
        public const int SIG_KNX_ME_C_ONOFF_DIS = 96;
        public const int SIG_KNX_ME_S_ONOFF_DIS = 97;
        public const int SIG_KNX_ME_C_OPMODE_DIS = 98;
        public const int SIG_KNX_ME_S_OPMODE_DIS = 99;
        public const int SIG_KNX_ME_C_SPOINT_DIS = 100;
        public const int SIG_KNX_ME_S_SPOINT_DIS = 101;
        public const int SIG_KNX_ME_C_FILTER_DIS = 102;
        public const int SIG_KNX_ME_S_FILTER_DIS = 103;
        public const int SIG_KNX_ME_S_OPTIME = 104;
        public const int SIG_KNX_ME_S_GROUPERR = 105;
        public const int SIG_KNX_ME_S_GROUPERRCODE = 106;
        public const int SIG_KNX_ME_C_GROUPERRRST = 107;
        public const int SIG_KNX_ME_S_MODEL = 108;
        public const int SIG_KNX_ME_C_SBACK = 109;
        public const int SIG_KNX_ME_S_SBACK = 110;
        public const int SIG_KNX_ME_C_SPOINT_DUAL_UPPER = 111;
        public const int SIG_KNX_ME_S_SPOINT_DUAL_UPPER = 112;
        public const int SIG_KNX_ME_C_SPOINT_HEAT_ATW = 113;
        public const int SIG_KNX_ME_S_SPOINT_HEAT_ATW = 114;
        public const int SIG_KNX_ME_C_SPOINT_DUAL_LOWER = 115;
        public const int SIG_KNX_ME_S_SPOINT_DUAL_LOWER = 116;
        public const int SIG_KNX_ME_C_SPOINT_ECO = 117;
        public const int SIG_KNX_ME_S_SPOINT_ECO = 118;
        public const int SIG_KNX_ME_C_SPOINT_AUTO = 119;
        public const int SIG_KNX_ME_S_SPOINT_AUTO = 120;
        public const int SIG_KNX_ME_C_SPOINT_HWATER = 121;
        public const int SIG_KNX_ME_S_SPOINT_HWATER = 122;
        public const int SIG_KNX_ME_C_SPOINT_SBACKU = 123;
        public const int SIG_KNX_ME_S_SPOINT_SBACKU = 124;
        public const int SIG_KNX_ME_C_SPOINT_FREEZE = 125;
        public const int SIG_KNX_ME_S_SPOINT_FREEZE = 126;
        public const int SIG_KNX_ME_C_SPOINT_SBACKL = 127;
        public const int SIG_KNX_ME_S_SPOINT_SBACKL = 128;
        public const int SIG_KNX_ME_C_SPOINT_COOLATW = 129;
        public const int SIG_KNX_ME_S_SPOINT_COOLATW = 130;

        public const int SIG_KNX_ME_S_OUTDOOR_TEMP = 131;
        public const int SIG_KNX_ME_S_FILTER = 132;
        public const int SIG_KNX_ME_S_FILTER_RST = 133;

        /// <summary>
        /// Number of signals per controller that are not tied to a group.
        /// </summary>
        public const int COUNT_CONTROLLER_SIGNALS = 13;

        #endregion

        #region Atributes

        public InternalKnx_Hvac mInternal;
        public ExternalME mExternal;

        private const string ERROR_MAXOBJECTS = "MAXOBJECTS";

        private int licenseType;

        private JalvirixComm.V6CommObject _mComm;
        private List<UserGroupAddress> defaultGAList;

        #endregion

        #region Constructors

        /// <summary>
        /// Project constructor
        /// </summary>
        /// <param name="_internal">Internal protocol type</param>
        /// <param name="_external">External protocol type</param>
        public ProjectKnxMe(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, initializeForm)
        {
            AddressesStorer = new StoredHvacAddresses();

            //Create the Internal KNX signals
            mInternal = new InternalKnx_Hvac(initializeForm, DPTSpecificSelection.COMMON);
            mInternal.UpdateSignalsGridViewInternal += UpdateSignals;
            mInternal.UpdateObjectInDataGridView += UpdateThisSignal;
            mInternal.AutoEnumKNXGroupAddress += AutoEnumKNXGroupAddress;

            // Parse events for knxs import
            mInternal.ParseDefaultGANode += ParseDefaultGANode;

            // Create the external KNX to ME signals
            mExternal = new ExternalME(initializeForm);

            defaultGAList = new List<UserGroupAddress>();

            // Compatibility Codes initial configuration
            OemCodes.Add(0); // IK Devices
        }

        #endregion

        #region Event

        /// <summary>
        /// Called when an item in UpdateSignalsGridView is updated
        /// </summary>
        public override event EventHandler UpdateSignalsGridView;

        /// <summary>
        /// Called when the value of cell updated in signalsGridView is corrected
        /// </summary>
        public override event EventHandler UpdateThisSignalGridView;

        /// <summary>
        /// Called when the protocol configuration needs to save
        /// </summary>
        public override event EventHandler UpdateNeedSave;

        /// <summary>
        /// Called when is required the Auo-Enum of the KNX Group Adress
        /// </summary>
        public override event EventHandler AutoEnumKNXColMainHandler;

        /// <summary>
        /// Called when the update signalGridView must be stopped
        /// </summary>
        public override event EventHandler StopUpdateSignalsGridView;
        #endregion

        #region General
        private void AutoEnumKNXGroupAddress(object sender, EventArgs e)
        {
            // Forwards the internal request to the main form's handler. It throws if nobody has
            // subscribed.
            AutoEnumKNXColMainHandler(sender, e);
        }

        #endregion

        #region Import/Export
        /// <summary>
        /// Generate default GA from knxs file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ParseDefaultGANode(object sender, EventArgs e)
        {
            // The sender is the DefaultGA XML node, with one child element per stored address.
            XmlNode node = (XmlNode)sender;
            // Replaces the previous list instead of merging, so a second import discards earlier
            // defaults.
            defaultGAList = new List<UserGroupAddress>();

            foreach (XmlNode messageNode in node)
            {
                UserGroupAddress tempGA = new UserGroupAddress();

                // A missing attribute throws NullReferenceException, and a non-numeric value
                // throws FormatException. Both stop the whole import.
                tempGA.controllerIdx = Convert.ToInt32(messageNode.Attributes["ControllerIdx"].Value);
                tempGA.groupIdx = Convert.ToInt32(messageNode.Attributes["GroupIdx"].Value);
                tempGA.signalIdx = Convert.ToInt32(messageNode.Attributes["SignalIdx"].Value);
                tempGA.groupAddress = messageNode.Attributes["GA"].Value;

                defaultGAList.Add(tempGA);
            }
        }

        private string GetDefaultGAValue(int controllerIdx, int groupIdx, int signalIdx)
        {
            // The last address level starts at 1, so signal 0 becomes x/y/1.
            signalIdx++;

            ushort groupAddress = 0;

            // controller -1 (Comm-Error, Controller Reset, General on/off), groups -1, use just signalIdx as index
            if (groupIdx == -1)
            {
                // Here the result is a raw address number, not a main/middle/sub string. For
                // example, signalIdx 2 gives address 3.
                groupAddress = (ushort)signalIdx;

                // General on/off, use general OpMode index (SIG_KNX_ME_S_HEATMODE_IC) as initial
                if(controllerIdx == 1)
                {
                    // Adds 15 (the value of SIG_KNX_ME_S_HEATMODE_IC), so for controllerIdx 1,
                    // signalIdx 2 gives address 18 instead of 3.
                    groupAddress += SIG_KNX_ME_S_HEATMODE_IC;
                }
            }
            // Controller 0 and 1, special cases with no space for controllerIdx
            else
            {
                // Modify controllerIDx as it is incremental from 0 to 14
                if(controllerIdx == 1)
                {
                    // Controller index 1 jumps to 4, so its bands use middle levels 4 to 7 and do
                    // not collide with controller 0, which uses 0 to 3.
                    controllerIdx = 4;
                }

                if (groupIdx < SIG_KNX_ME_S_HEATMODE_IC)
                {
                    // Groups 0..14 use middle level controllerIdx. For example, controller 0,
                    // group 0, signal 0 gives "1/0/1".
                    JalvirixKnx.ConvertStringToKNXAddress((groupIdx + 1).ToString() + "/" + controllerIdx.ToString() + "/" + signalIdx.ToString(), out groupAddress);
                }
                // Controller 2
                else if(groupIdx < SIG_KNX_ME_C_AUTOMODE_LS)
                {
                    // Groups 15..29 use middle level controllerIdx + 1. For example, controller 0,
                    // group 20, signal 0 gives "6/1/1", and controller 1, group 20 gives "6/5/1".
                    JalvirixKnx.ConvertStringToKNXAddress((groupIdx + 1 - SIG_KNX_ME_S_HEATMODE_IC).ToString() + "/" + (controllerIdx + 1).ToString() + "/" + signalIdx.ToString(), out groupAddress);
                }
                // Controller 3
                else if(groupIdx < SIG_KNX_ME_S_ECOMODE_ATW)
                {
                    // Groups 30..44 use middle level controllerIdx + 2. For example, group 30
                    // gives main level 1.
                    JalvirixKnx.ConvertStringToKNXAddress((groupIdx + 1 - SIG_KNX_ME_C_AUTOMODE_LS).ToString() + "/" + (controllerIdx + 2).ToString() + "/" + signalIdx.ToString(), out groupAddress);
                }
                // Controller 4
                else
                {
                    // Groups 45 and above use middle level controllerIdx + 3. For example, group
                    // 47 gives main level 3. This is the last branch, so there is no upper bound
                    // check.
                    JalvirixKnx.ConvertStringToKNXAddress((groupIdx + 1 - SIG_KNX_ME_S_ECOMODE_ATW).ToString() + "/" + (controllerIdx + 3).ToString() + "/" + signalIdx.ToString(), out groupAddress);
                }
            }
            
            // The string is rebuilt with 3 levels whatever the converter returned, and it honours
            // the extended address setting.
            return JalvirixKnx.ConvertKNXAddressToString(groupAddress, 3, mInternal.useExtendedAddresses);
        }

        #endregion

        #region Abstract Methods
        /// <summary>
        /// Return the compatibility code, to convert a KNX HVAC file
        /// </summary>
        public override CompId CompatibilityID
        {
            get
            {
                return CompId.ME_AC_KNX;
            }
        }

        /// <summary>
        /// XML parser for the internal KNX project
        /// </summary>
        /// <param name="node"></param>
        public override void ParseInternalProtocol(XmlNode node)
        {
            mInternal.ParseProtocolXML(node);
        }

        /// <summary>
        /// XML parser for the external KNX to ME project
        /// </summary>
        /// <param name="node"></param>
        public override void ParseExternalProtocol(XmlNode node)
        {
            mExternal.ParseProtocolXML(node);
        }

        /// <summary>
        /// Get XML protocol node for internal KNX protocol configuration
        /// </summary>
        /// <param name="node"></param>
        /// <param name="xDoc"></param>
        /// <returns></returns>
        public override XmlElement GetInternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            // Create the XML main elements
            XmlElement xmlProtocol = mInternal.GetXMLProtocol(node, xDoc);

            // Add default GAS if needed
            if (defaultGAList.Count != 0)
            {
                // The DefaultGA block is written only when defaults exist, so the element is
                // absent when the list is empty.
                XmlElement elementDefaultGA = xDoc.CreateElement("DefaultGA");
                foreach (UserGroupAddress defaultGA in defaultGAList)
                {
                    XmlElement newElement = xDoc.CreateElement("DefaultGAElement");
                    newElement.SetAttribute("ControllerIdx", defaultGA.controllerIdx.ToString());
                    newElement.SetAttribute("GroupIdx", defaultGA.groupIdx.ToString());
                    newElement.SetAttribute("SignalIdx", defaultGA.signalIdx.ToString());
                    newElement.SetAttribute("GA", defaultGA.groupAddress);

                    elementDefaultGA.AppendChild(newElement);
                }
                // The element goes under the caller's node, not under the returned protocol
                // element.
                node.AppendChild(elementDefaultGA);
            }

            return xmlProtocol;
        }

        /// <summary>
        /// Get XML protocol node for external project configuration
        /// </summary>
        /// <param name="node"></param>
        /// <param name="xDoc"></param>
        /// <returns></returns>
        public override XmlElement GetExternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            // Create the XML main elements
            return mExternal.GetXMLProtocol(node, xDoc);
        }

        /// <summary>
        /// Create XBL node for internal KNX configuration
        /// </summary>
        /// <param name="internalNode"></param>
        /// <param name="messageError"></param>
        /// <returns></returns>
        public override bool CreateInternalXBLNode(out XblNode internalNode, out string messageError)
        {
            return mInternal.CreateInternalXBLNode(out internalNode, out messageError);
        }

        /// <summary>
        /// Create XBL node for external project configuration
        /// </summary>
        /// <param name="externalNode"></param>
        /// <param name="messageError"></param>
        /// <returns></returns>
        public override bool CreateExternalXBLNode(out XblNode externalNode, out string messageError)
        {
            return mExternal.CreateExternalXBLNode(out externalNode, out messageError);

        }

        /// <summary>
        /// External and Internal actions before Convert XBL (to add signals or changes depend protocol)
        /// </summary>
        /// <returns>False in case of error</returns>
        public override bool PreXBLActions(out string messageError)
        {
            messageError = "";

            try
            {
                // mLinkTable reset
                mLinkTable = new LinkTable();

                // clear/initialize enabled KNX objects
                mInternal._enabledKnxObjects = new List<KnxComObject>();

                // clear/initialize enabled ME objects
                mExternal._enabledMEObjects = new List<MeObject>();

                //enabled objects from internal and external protocols

                // For all Knx Objects
                for (int i = 0; i < mInternal._knxObjects.Count; i++)
                {
                    // enabled
                    if (mInternal._knxObjects[i].Enabled)
                    {
                        KnxComObject tempKnx = new KnxComObject(mInternal._knxObjects[i]);
                        // For now ExternalID is the object's position in the enabled ME list. The
                        // final loop below reads it as an index before replacing it with the ME
                        // external ID, so these two lists must stay the same length and order.
                        tempKnx.ExternalID = (short)mInternal._enabledKnxObjects.Count;
                        mInternal._enabledKnxObjects.Add(tempKnx);

                        // The internal and external lists are read at the same index i. This
                        // relies on _knxObjects and _meObjects being parallel lists of equal
                        // length.
                        MeObject tempMe = new MeObject(mExternal._meObjects[i]);
                        // The same position is used as the external ID, so KNX and ME entries at
                        // one index refer to each other.
                        tempMe.externalID = (short)mExternal._enabledMEObjects.Count; ;
                        mExternal._enabledMEObjects.Add(tempMe);
                    }
                }

                // Create the conversion Table to convert and map between protocols
                CreateConversionsTable();

                // Create the link table for the right behaviour of grouped signals
                // Iterate over all controllers and group
                foreach (MeController cont in mExternal._g50List)
                {
                    foreach (MeGroup group in cont.groups)
                    {
                        // Only status objects of this controller and group are linked. Commands
                        // keep their own conversion.
                        List<MeObject> grouppedObjects = mExternal._enabledMEObjects.Where(x => x.isStatus && x.g50ID == cont.index && x.groupID == group.idx).ToList(); ;

                        List<int> difsignalindex = grouppedObjects.Select(x => x.signalIndex).Distinct().ToList();
                        // Iterate over same signals index to creat a link table for it
                        foreach (int signalIndex in difsignalindex)
                        {
                            // Get a list of grouped objects from all linked objects in protocol, no External Comm-Error (-1)
                            List<MeObject> meObjects = grouppedObjects.Where(x => x.signalIndex == signalIndex && x.isStatus && x.signalIndex != -1).ToList();
                            //if the list is big enough 
                            if (meObjects.Count > 1)
                            {
                                // Create the links IDs list and the conversion IDs list
                                List<int> linkedIDs = new List<int>();
                                List<int> meConvertIDs = new List<int>();
                                foreach (MeObject obj in meObjects)
                                {
                                    linkedIDs.Add(obj.externalID);
                                    meConvertIDs.Add(obj.conversionID);
                                }
                                // Create the link list in the link talbe
                                int tableIndex = mLinkTable.CreateLinkTableCollection((ushort)0, linkedIDs, meConvertIDs);

                                // Update the enabled external objects list, link them and assign the link table and avoid assigning a conversion
                                for (int index = 0; index < meObjects.Count; index++)
                                {
                                    if (meObjects[index].signalIndex == signalIndex)
                                    {
                                        // find the index of the object configId asigned by te ME object builder
                                        int objectIndex = mExternal._enabledMEObjects.FindIndex(x => x.configID == meObjects[index].configID);
                                        if (objectIndex != -1)
                                        {
                                            // Modify the properties of the object
                                            MeObject tempMe = new MeObject(mExternal._enabledMEObjects[objectIndex]);

                                            tempMe.useLinkTable = true;
                                            tempMe.externalID = (short)tableIndex;
                                            // 255 marks "no conversion". The conversion is applied
                                            // through the link table entry instead.
                                            tempMe.conversionID = 255;

                                            // Asign again the object in the enabled list 
                                            mExternal._enabledMEObjects[objectIndex] = tempMe;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Update the communications error 
                mExternal.UpdateG50CommError();

                // Now for all objects we need to replace the extended External ID with the correct External ID
                for (int index = 0; index < mInternal._enabledKnxObjects.Count; index++)
                {
                    KnxComObject tempKnx = new KnxComObject(mInternal._enabledKnxObjects[index]);
                    // ExternalID here is still the enabled-list position set in the first loop.
                    // Link table changes only touched ME objects, not the KNX ExternalID.
                    MeObject tempMe = new MeObject(mExternal._enabledMEObjects[tempKnx.ExternalID]);
                            
                    // After this line ExternalID no longer indexes _enabledMEObjects. The
                    // replacement must run exactly once, after all link and comm-error updates.
                    tempKnx.ExternalID = (short)JalvirixMe.ConstructMEExternalID(tempMe);
                            
                    mInternal._enabledKnxObjects[index] = tempKnx;
                }
            }
            catch (Exception e)
            {
                // Any exception leaves the tables partly built. The caller gets false and a
                // generic resource message, and the exception goes only to the log.
                JalvirixLog.WriteError(e);
                messageError = Resources.error_preXBLActions;
                return false;
            }

            return true;
        }

        private void CreateConversionsTable()
        {
            // Create the occurtences list from the marcaras
            activeConversions = new List<Conversion>();
            // The mappings are shared by reference with mRemappings, not copied.
            activeMappings = mRemappings;

            // Find the internal - KNX to ME objects
            for (int knxIndex = 0; knxIndex < mInternal._enabledKnxObjects.Count; knxIndex++)
            {
                // 255 means no conversion for objects without filters or operations.
                int convID = 255;
                if (mInternal._enabledKnxObjects[knxIndex].FilterIDs.Count > 0 || mInternal._enabledKnxObjects[knxIndex].OperationIDs.Count > 0)
                {
                    // A conversion ID is cast to short when stored, and 255 is the sentinel, so
                    // IDs are expected to stay below that.
                    convID = JalvirixConversion.CreateConversionList(mInternal._enabledKnxObjects[knxIndex].FilterIDs,
                        mInternal._enabledKnxObjects[knxIndex].OperationIDs, mFilters, mOperations, activeConversions);
                }

                KnxComObject tempKnx = new KnxComObject(mInternal._enabledKnxObjects[knxIndex]);
                tempKnx.ConversionID = (short)convID;

                mInternal._enabledKnxObjects[knxIndex] = tempKnx;
            }

            // Find the external ME to KNX objects
            for (int meIndex = 0; meIndex < mExternal._enabledMEObjects.Count; meIndex++)
            {
                int convID = 255;
                // At this point externalID is the enabled-list position shared with the KNX
                // object, so it indexes _enabledKnxObjects.
                int knxIndex = mExternal._enabledMEObjects[meIndex].externalID;
                // A conversion is also created when only the paired KNX object has filters. In
                // that case the ME side builds from its own lists, which may be empty.
                if (mExternal._enabledMEObjects[meIndex].filterIDs.Count > 0 || mExternal._enabledMEObjects[meIndex].operationIDs.Count > 0 || mInternal._enabledKnxObjects[knxIndex].FilterIDs.Count > 0)
                {
                    convID = JalvirixConversion.CreateConversionList(mExternal._enabledMEObjects[meIndex].filterIDs,
                        mExternal._enabledMEObjects[meIndex].operationIDs, mFilters, mOperations, activeConversions);
                }

                // Modify the properties of the object
                MeObject tempMe = new MeObject(mExternal._enabledMEObjects[meIndex]);
                tempMe.conversionID = (short)convID;

                // Asign again the object in the enabled list 
                mExternal._enabledMEObjects[meIndex] = tempMe;
            }
        }

        /// <summary>
        /// External and Internal actions after Convert XBL
        /// </summary>
        /// <returns>False in case of error</returns>
        public override bool PostXBLActions(out string messageError)
        {
            messageError = "";

            return true;
        }

        #endregion

        #region License
        /// <summary>
        /// Called in TEST mode en central panel to update the number of signals available
        /// </summary>
        public override bool UpdateProjectParametersFromXBL(List<XblElement> XBLInfo)
        {
            return true;
        }

        /// <summary>
        /// Called by MBUilder application to update the license from device license data
        /// </summary>
        /// <param name="appLicense"></param>
        public override void UpdateProjectLicense(string appLicense)
        {
            // A non-numeric licence string throws FormatException here. A null string converts to
            // 0, which falls to the undefined branch.
            int licenseId = System.Convert.ToInt32(appLicense);

            // Limits follow the device licence only when licenseType is 0. Otherwise this call
            // changes nothing.
            if (licenseType == 0)  // Use device license
            {
                switch (licenseId)
                {
                    // Licence 50 allows one controller. maxGroups reuses the value of
                    // SIG_KNX_ME_C_FANSPEED_ENUM3, which is 50.
                    case 50:  // 50OD
                        mInternal.maxObjects = 10000;
                        mExternal.maxObjects = 10000;
                        mExternal.maxControllers = 1;
                        mExternal.maxGroups = SIG_KNX_ME_C_FANSPEED_ENUM3;
                        break;
                    // Licence 100 allows two controllers. maxGroups reuses the value of
                    // SIG_KNX_ME_C_SPOINT_DIS, which is 100.
                    case 100:  // 100OD
                        mInternal.maxObjects = 10000;
                        mExternal.maxObjects = 10000;
                        mExternal.maxControllers = 2;
                        mExternal.maxGroups = SIG_KNX_ME_C_SPOINT_DIS;
                        break;
                    default:
                        // Undefined
                        mInternal.maxObjects = -1;
                        mExternal.maxObjects = -1;
                        break;
                }
            }
        }

        /// <summary>
        /// Establish the licese to free access (empty profile)
        /// </summary>
        public override void SetManualLicense(int selectedIndex, string deviceLicense)
        {
            // Manual selections 1 to 3 set only the object limits. Controller and group limits are
            // left unchanged.
            switch (selectedIndex)
            {
                case 1:
                    mInternal.maxObjects = 100;
                    mExternal.maxObjects = 100;
                    break;

                case 2:
                    mInternal.maxObjects = 500;
                    mExternal.maxObjects = 500;
                    break;

                case 3:
                    mInternal.maxObjects = 3000;
                    mExternal.maxObjects = 3000;
                    break;

                default:
                    // Undefined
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
        /// Returns the number of signals enabled with a valid KNX Group Address
        /// </summary>
        /// <returns></returns>
        public override int GetActiveSignals()
        {
            int result = 0;

            // This counts enabled objects only. It does not check whether a group address is
            // filled in.
            foreach (KnxComObject knxObj in mInternal._knxObjects)
            {
                if (knxObj.Enabled)
                {
                    result++;
                }
            }
            return result;
        }

        public override int GetMaxSignals()
        {
            // -1 is returned when the licence is undefined.
            return mInternal.maxObjects;
        }

        /// <summary>
        /// Policy license comment
        /// </summary>
        /// <param name="appLicense"></param>
        /// <returns></returns>
        internal static string GetLicenseComment(string appLicense)
        {
            // Every licence gets "-", because only the default case exists.
            string result = "";
            switch (appLicense)
            {
                default:  // Undefined
                    result = "-";
                    break;
            }

            return result;
        }
        #endregion

        #region Eventos llamadas por signals internas y externas
        /// <summary>
        /// Called when internal signals change
        /// </summary>
        private void UpdateSignals(object sender, EventArgs e)
        {
            this.UpdateSignalsGridView("", e);
        }

        private void UpdateThisSignal(object sender, EventArgs e)
        {
            CellModificationModel celmodsender = (CellModificationModel)sender;
            UpdateThisSignalGridView(celmodsender, e);
        }

        /// <summary>
        /// Called when an external signal is modified
        /// </summary>
        private void UpdateNeedSaveProtocol(object sender, EventArgs e)
        {
            UpdateNeedSave("", e);
        }

        #endregion

        #region Data Grid View

        /// <summary>
        /// This method is used to perform actions while validating a row in DataGrivView
        /// based on the values entered by user or after importing a knxproj file
        /// </summary>
        /// <param name="dataGridViewRow">Row related to currentcell's row that is being validated</param>
        /// <param name="indexChanged">Index of the changed cell</param>
        /// <param name="rowIndex">Index of the current row being validated</param>
        /// <returns></returns>
        public override DataGridViewRow CheckThisRowSpecific(DataGridViewRow dataGridViewRow, int indexChanged, int rowIndex = -1)
        {
            // This is the ideal position for the signalsGridView
            int indexExt = Convert.ToInt32(dataGridViewRow.Cells[0].Value) - 1;

            // R W (be carefull with this 2) --> Change direction
            if (!mExternal._meObjects[indexExt].isStatus)
            {
                dataGridViewRow.Cells[mInternal.COL_R].Value = "  ";
                dataGridViewRow.Cells[mInternal.COL_T].Value = "  ";
                dataGridViewRow.Cells[mInternal.COL_W].Value = "W";
            }
            else
            {
                // Status objects are readable and transmitted, so the write, update and
                // read-on-init flags are cleared.
                dataGridViewRow.Cells[mInternal.COL_W].Value = "  ";
                dataGridViewRow.Cells[mInternal.COL_U].Value = "  ";
                dataGridViewRow.Cells[mInternal.COL_RI].Value = "  ";
                dataGridViewRow.Cells[mInternal.COL_R].Value = "R";
                dataGridViewRow.Cells[mInternal.COL_T].Value = "T";
            }

            // If the object is fixed, disable the ME signal cells
            if (mInternal._knxObjects[indexExt].IsFixed)
            {
                // ReadOnly is only ever set to true here, never cleared, for rows that are not
                // fixed.
                dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_INDEX].ReadOnly = true;
                dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_GROUP].ReadOnly = true;
                dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_CONTROLLER].ReadOnly = true;
            }

            // All cells from KNX that are readonly
            dataGridViewRow.Cells[mInternal.COL_DESCRIPTION].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_VALUES].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_DPT].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_U].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_T].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_RI].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_W].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_R].ReadOnly = true;

            // These needs to be changed every other time, not only the firt one, they are ReadOnly to user but MEBuilder, so... user can write them but they will not be writtable in MEBuilder
            dataGridViewRow.Cells[mInternal.COL_LISTENING].ReadOnly = false;
            dataGridViewRow.Cells[mInternal.COL_SENDING].ReadOnly = false;


            return dataGridViewRow;
        }

        #endregion
    }
}
