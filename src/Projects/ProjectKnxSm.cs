/*
 * Couples a KNX HVAC internal protocol with an SM external protocol, keeping a list of KNX
 * communication objects and a list of SM objects that are paired by position. The constructor
 * creates both protocols and re-raises the internal protocol's grid events as the project's own
 * events. XML parsing, XML output and XBL node creation are handed to the matching protocol.
 * Before XBL output, PreXBLActions rebuilds the enabled lists, the conversion table, the link
 * tables and the final KNX external IDs, in that order. The license methods set the object and
 * unit limits, and CheckThisRowSpecific fixes flag values and editability on grid rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

using QuameTix.Protocols.KNX;
using QuameTix.Protocols.KNX.Internal.HVAC;
using QuameTix.Properties;
using QuameTix.Protocols.SM;


namespace QuameTix.Projects
{
    /// <summary>
    /// Defines a project with Knx as internal protocol and SM as external protocol
    /// </summary>
    public partial class ProjectKnxSm : Project
    {
        #region Signal lists

        // KNX with SM combinations signal list --------------------------------------------------
        //Operating Unit
        private const int SIG_KNX_SM_OU_COMM_ERROR = 0;
        /// <summary>
        /// The two operating-unit signal indices share the value 0.
        /// </summary>
        private const int SIG_KNX_SM_OU_ADDRESSING_ERROR = 0;

        // ALL
        private const int SIG_KNX_SM_ALL_ONOFF = 1;
        /// <summary>
        /// Indices 1 to 10 of the ALL group; each of the three operating-mode constants stands for
        /// one KNX operating-mode format, as its trailing comment says.
        /// </summary>
        private const int SIG_KNX_SM_ALL_OPMODE_HVAC = 2;                                       //KNX HVAC
        private const int SIG_KNX_SM_ALL_OPMODE_1BYTE = 3;                                      //KNX ONE BYTE
        private const int SIG_KNX_SM_ALL_OPMODE_LEGACY = 4;                                     //KNX LEGACY
        private const int SIG_KNX_SM_ALL_FANSPEED = 5;
        private const int SIG_KNX_SM_ALL_FANSPEED_AUTO = 6;
        private const int SIG_KNX_SM_ALL_VANEPOSITION = 7;
        private const int SIG_KNX_SM_ALL_SETPOINT = 8;

        private const int SIG_KNX_SM_ALL_VENT_ONOFF = 9;
        private const int SIG_KNX_SM_ALL_HOTWATER_ONOFF = 10;



        // IU
        private const int SIG_KNX_SM_IU_C_ONOFF = 0;                                            //SM CHILDREN
        /// <summary>
        /// In the IU group the C and S constants mostly come in adjacent pairs, with C even and S
        /// odd up to 41. Some signals have only one member, such as 10 and 11, or 42 and 43.
        /// </summary>
        private const int SIG_KNX_SM_IU_S_ONOFF = 1;                                            //SM STANDALONE

        private const int SIG_KNX_SM_IU_C_OPMODE_HVAC = 2;                                      //KNX HVAC SM CHILDREN
        private const int SIG_KNX_SM_IU_S_OPMODE_HVAC = 3;                                      //KNX HVAC SM STANDALONE

        private const int SIG_KNX_SM_IU_C_OPMODE_1BYTE = 4;                                     //KNX ONE BYTE SM CHILDREN
        private const int SIG_KNX_SM_IU_S_OPMODE_1BYTE = 5;                                     //KNX ONE BYTE SM STANDALONE

        private const int SIG_KNX_SM_IU_C_OPMODE_LEGACY = 6;                                    //KNX LEGACY SM CHILDREN
        private const int SIG_KNX_SM_IU_S_OPMODE_LEGACY = 7;                                    //KNX LEGACY SM STANDALONE

        // Change modes
        private const int SIG_KNX_SM_IU_C_MODE_COOLHEAT = 8;
        private const int SIG_KNX_SM_IU_S_MODE_COOLHEAT = 9;

        private const int SIG_KNX_SM_IU_C_MODEON_HEAT = 10;
        private const int SIG_KNX_SM_IU_C_MODEON_COOL = 11;

        private const int SIG_KNX_SM_IU_C_MODE_AUTO = 12;
        private const int SIG_KNX_SM_IU_S_MODE_AUTO = 13;
        private const int SIG_KNX_SM_IU_C_MODE_HEAT = 14;
        private const int SIG_KNX_SM_IU_S_MODE_HEAT = 15;
        private const int SIG_KNX_SM_IU_C_MODE_COOL = 16;
        private const int SIG_KNX_SM_IU_S_MODE_COOL = 17;
        private const int SIG_KNX_SM_IU_C_MODE_FAN = 18;
        private const int SIG_KNX_SM_IU_S_MODE_FAN = 19;
        private const int SIG_KNX_SM_IU_C_MODE_DRY = 20;
        private const int SIG_KNX_SM_IU_S_MODE_DRY = 21;
        private const int SIG_KNX_SM_IU_C_MODE_COOLSTORAGE = 22;
        private const int SIG_KNX_SM_IU_S_MODE_COOLSTORAGE = 23;
        private const int SIG_KNX_SM_IU_C_MODE_HEATSTORAGE = 24;
        private const int SIG_KNX_SM_IU_S_MODE_HEATSTORAGE = 25;


        // Fan Speed

        private const int SIG_KNX_SM_IU_C_FANSPEED_ENUM = 26;
        private const int SIG_KNX_SM_IU_S_FANSPEED_ENUM = 27;
        private const int SIG_KNX_SM_IU_C_FANSPEED_SCALE = 28;
        private const int SIG_KNX_SM_IU_S_FANSPEED_SCALE = 29;
        private const int SIG_KNX_SM_IU_C_FANSPEED_LOW = 30;
        private const int SIG_KNX_SM_IU_S_FANSPEED_LOW = 31;
        private const int SIG_KNX_SM_IU_C_FANSPEED_MID = 32;
        private const int SIG_KNX_SM_IU_S_FANSPEED_MID = 33;
        private const int SIG_KNX_SM_IU_C_FANSPEED_HIGH = 34;
        private const int SIG_KNX_SM_IU_S_FANSPEED_HIGH = 35;
        private const int SIG_KNX_SM_IU_C_FANSPEED_MANAUTO = 36;
        private const int SIG_KNX_SM_IU_S_FANSPEED_MANAUTO = 37;

        private const int SIG_KNX_SM_IU_C_VANES_SWING = 38;
        private const int SIG_KNX_SM_IU_S_VANES_SWING = 39;

        private const int SIG_KNX_SM_IU_C_SETPOINT = 40;
        private const int SIG_KNX_SM_IU_S_SETPOINT = 41;

        private const int SIG_KNX_SM_IU_S_AC_TEMP = 42;

        private const int SIG_KNX_SM_IU_C_KNX_TEMP = 43;

        private const int SIG_KNX_SM_IU_C_DISCH_SETPOINT_COOL_IU = 44;
        private const int SIG_KNX_SM_IU_S_DISCH_SETPOINT_COOL_IU = 45;
        private const int SIG_KNX_SM_IU_C_DISCH_SETPOINT_COOL_AHU = 46;
        private const int SIG_KNX_SM_IU_S_DISCH_SETPOINT_COOL_AHU = 47;
        private const int SIG_KNX_SM_IU_C_DISCH_SETPOINT_HEAT_IU = 48;
        private const int SIG_KNX_SM_IU_S_DISCH_SETPOINT_HEAT_IU = 49;
        private const int SIG_KNX_SM_IU_C_DISCH_SETPOINT_HEAT_AHU = 50;
        private const int SIG_KNX_SM_IU_S_DISCH_SETPOINT_HEAT_AHU = 51; 
        private const int SIG_KNX_SM_IU_S_DISCH_CURRTEMP = 52;

        private const int SIG_KNX_SM_IU_S_ERROR_CODE = 53;
        private const int SIG_KNX_SM_IU_S_ERROR_CHILLERERROR = 54;

        private const int SIG_KNX_SM_IU_S_ERROR_CHILLERNUM = 55;

        private const int SIG_KNX_SM_IU_S_FILTER_SIGN = 56;
        private const int SIG_KNX_SM_IU_C_FILTER_RESET = 57;

        private const int SIG_KNX_SM_IU_S_COMM_STATUS = 58;
        private const int SIG_KNX_SM_IU_C_RC_DISABLED = 59;
        private const int SIG_KNX_SM_IU_S_RC_DISABLED = 60;
        private const int SIG_KNX_SM_IU_C_BUZZERSOUND = 61;

        private const int SIG_KNX_SM_IU_S_TYPE = 62;

        //Send / Receive HW com Objects

        private const int SIG_KNX_SM_IU_C_HW_ONOFF = 63;
        private const int SIG_KNX_SM_IU_S_HW_ONOFF = 64;
        private const int SIG_KNX_SM_IU_C_HW_MODE_HEHT = 65;
        private const int SIG_KNX_SM_IU_S_HW_MODE_HEHT = 66;
        private const int SIG_KNX_SM_IU_C_HW_MODE_EHS = 67;
        private const int SIG_KNX_SM_IU_S_HW_MODE_EHS = 68;
        private const int SIG_KNX_SM_IU_C_HW_ECOMODE = 69;
        private const int SIG_KNX_SM_IU_S_HW_ECOMODE = 70;
        private const int SIG_KNX_SM_IU_C_HW_STANDBYMODE = 71;
        private const int SIG_KNX_SM_IU_S_HW_STANDBYMODE = 72;

        private const int SIG_KNX_SM_IU_C_HW_POWERMODE = 73;
        private const int SIG_KNX_SM_IU_S_HW_POWERMODE = 74;
        private const int SIG_KNX_SM_IU_C_HW_FORCEMODE = 75;
        private const int SIG_KNX_SM_IU_S_HW_FORCEMODE = 76;

        private const int SIG_KNX_SM_IU_C_HW_SETPOINT_HE = 77;
        private const int SIG_KNX_SM_IU_S_HW_SETPOINT_HE = 78;
        private const int SIG_KNX_SM_IU_C_HW_SETPOINT_HT = 79;
        private const int SIG_KNX_SM_IU_S_HW_SETPOINT_HT = 80;
        private const int SIG_KNX_SM_IU_C_HW_SETPOINT_EHS = 81;
        private const int SIG_KNX_SM_IU_S_HW_SETPOINT_EHS = 82;
        private const int SIG_KNX_SM_IU_S_HW_CURRTEMP = 83;
        private const int SIG_KNX_SM_IU_S_WI_TEMP = 84;
        private const int SIG_KNX_SM_IU_S_WO_TEMP = 85;
        private const int SIG_KNX_SM_IU_C_WO_SETPOINT_HE = 86;
        private const int SIG_KNX_SM_IU_S_WO_SETPOINT_HE = 87;
        private const int SIG_KNX_SM_IU_C_WO_SETPOINT_HT = 88;
        private const int SIG_KNX_SM_IU_S_WO_SETPOINT_HT = 89;
        private const int SIG_KNX_SM_IU_C_WO_SETPOINT_EHS = 90;
        private const int SIG_KNX_SM_IU_S_WO_SETPOINT_EHS = 91;
        private const int SIG_KNX_SM_IU_C_WO_SETPOINT_CHILLER = 92;
        private const int SIG_KNX_SM_IU_S_WO_SETPOINT_CHILLER = 93;
        private const int SIG_KNX_SM_IU_S_WO_SETPOINT_AVGTEMP = 94;


        //Send / Receive VENT com Objects
        private const int SIG_KNX_SM_IU_C_VENT_ONOFF = 95;
        private const int SIG_KNX_SM_IU_S_VENT_ONOFF = 96;
        private const int SIG_KNX_SM_IU_C_VENT_OPMODE = 97;
        private const int SIG_KNX_SM_IU_S_VENT_OPMODE = 98;
        private const int SIG_KNX_SM_IU_C_VENT_BYPASSMODE = 99;
        private const int SIG_KNX_SM_IU_S_VENT_BYPASSMODE = 100;
        private const int SIG_KNX_SM_IU_C_VENT_HEATEXMODE = 101;
        private const int SIG_KNX_SM_IU_S_VENT_HEATEXMODE = 102;
        private const int SIG_KNX_SM_IU_C_VENT_SLEEPMODE = 103;
        private const int SIG_KNX_SM_IU_S_VENT_SLEEPMODE = 104;
        private const int SIG_KNX_SM_IU_C_VENT_AUTOMODE = 105;
        private const int SIG_KNX_SM_IU_S_VENT_AUTOMODE = 106;
        private const int SIG_KNX_SM_IU_C_VENT_FS_ENUM = 107;
        private const int SIG_KNX_SM_IU_S_VENT_FS_ENUM = 108;
        private const int SIG_KNX_SM_IU_C_VENT_FS_SCALING = 109;
        private const int SIG_KNX_SM_IU_S_VENT_FS_SCALING = 110;
        private const int SIG_KNX_SM_IU_C_VENT_FS_LOW = 111;
        private const int SIG_KNX_SM_IU_S_VENT_FS_LOW = 112;
        private const int SIG_KNX_SM_IU_C_VENT_FS_HIGH = 113;
        private const int SIG_KNX_SM_IU_S_VENT_FS_HIGH = 114;
        private const int SIG_KNX_SM_IU_C_VENT_FS_TURBO = 115;
        private const int SIG_KNX_SM_IU_S_VENT_FS_TURBO = 116;

        //WindFree
        private const int SIG_KNX_SM_IU_C_WINDFREE = 117;
        private const int SIG_KNX_SM_IU_S_WINDFREE = 118;

        private const int SIG_KNX_SM_IU_C_AIRCLEAN = 119;
        private const int SIG_KNX_SM_IU_S_AIRCLEAN = 120;

        private const int SIG_KNX_SM_IU_C_360CST = 121;
        private const int SIG_KNX_SM_IU_S_360CST = 122;

        #endregion

        #region Protocol object

        /// <summary>
        /// Holds the KNX objects in _knxObjects; entry i is paired with entry i of
        /// mExternal._smObjects.
        /// </summary>
        public InternalKnx_Hvac mInternal;

        /// <summary>
        /// Holds the SM objects in _smObjects plus the unit, OU and enabled lists that
        /// PreXBLActions rebuilds.
        /// </summary>
        public ExternalSM mExternal;

        #endregion Protocol object

        private const string ERROR_MAXOBJECTS = "MAXOBJECTS";
        private const string ERROR_MAXDEVICES = "MAXDEVICES";
        private const string ERROR_MAXGA = "MAXGA";
        private const string ERROR_MAXASSOCIATIONS = "MAXASSOCIATIONS";

        private int licenseType;

        public const int MAX_LENGTH_STATETEXT = 24;
        public const int MAX_LENGTH_STRING = 32;
        public const int MAX_LENGTH_PWD = 20;

        private JalvirixComm.V6CommObject _mComm;

        /// <summary>
        /// Constructor - It's used for initialization
        /// </summary>
        /// <param name="_internal">Defines the internal protocol</param>
        /// <param name="_external">Defines the external protocol</param>
        /// <param name="initializeForm">Defines if the project will be created with it linked to a form or not</param>
        public ProjectKnxSm(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true) : base(_internal, _external, initializeForm)
        {
            // Create the address storage
            AddressesStorer = new StoredHvacAddresses();

            // Create the protocols
            mInternal = new InternalKnx_Hvac(initializeForm, DPTSpecificSelection.COMMON);
            // The internal protocol's grid, single-cell and auto-enumeration events are forwarded
            // through the handlers below to the project's own events.
            mInternal.UpdateSignalsGridViewInternal += UpdateSignals;
            mInternal.UpdateObjectInDataGridView += UpdateThisSignal;
            mInternal.AutoEnumKNXGroupAddress += AutoEnumKNXGroupAddress;
            mInternal.ParseDefaultGANode += ParseDefaultGANode;

            mExternal = new ExternalSM(initializeForm);

            // Add OEM codes            
            OemCodes.Add(0);
        }

        // signal handlers
        public override event EventHandler UpdateSignalsGridView;
        public override event EventHandler UpdateThisSignalGridView;
        public override event EventHandler UpdateNeedSave;
        public override event EventHandler AutoEnumKNXColMainHandler;

        /// <summary>
        /// Relays the internal protocol's auto-enumeration request to subscribers of
        /// AutoEnumKNXColMainHandler, passing sender and arguments unchanged.
        /// </summary>
        private void AutoEnumKNXGroupAddress(object sender, EventArgs e)
        {
            AutoEnumKNXColMainHandler.Invoke(sender, e);
        }

        private void ParseDefaultGANode(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds a default three-level group address string. With unitIndex and ou both -1, the
        /// address is the raw number signalIdx+1. With only ou set, it is 0/1/(ou+1). Otherwise
        /// unitIndex is split into bands at 15, 30, 45 and 60, which are the values of the signal
        /// constants used as thresholds. The band picks the middle group 1 to 5, and the main group
        /// counts from 1 within the band. Example: unitIndex 17 and signalIdx 4 give 3/2/5.
        /// </summary>
        private String GetDefaultGAValue(int unitIndex, int ou, int signalIdx)
        {
            // Turns the zero-based signal index into the one-based value used in every address
            // form below.
            signalIdx++;
            UInt16 group_address;

            if (unitIndex == -1)
            {
                if (ou == -1)
                {
                    group_address = (UInt16)(signalIdx);
                }
                else
                {
                    // The OU form ignores signalIdx, so every signal of one OU gets the same
                    // address.
                    JalvirixKnx.ConvertStringToKNXAddress("0/1/" + (ou + 1).ToString(), out group_address);
                }
            }
            else if (unitIndex < SIG_KNX_SM_IU_S_MODE_HEAT)
            {
                JalvirixKnx.ConvertStringToKNXAddress(((unitIndex + 1)).ToString() + "/1/" + (signalIdx).ToString(), out group_address);
            }
            else if (unitIndex < SIG_KNX_SM_IU_C_FANSPEED_LOW)
            {
                JalvirixKnx.ConvertStringToKNXAddress(((unitIndex + 1 - SIG_KNX_SM_IU_S_MODE_HEAT)).ToString() + "/2/" + (signalIdx).ToString(), out group_address);
            }
            else if (unitIndex < SIG_KNX_SM_IU_S_DISCH_SETPOINT_COOL_IU)
            {
                JalvirixKnx.ConvertStringToKNXAddress(((unitIndex + 1 - SIG_KNX_SM_IU_C_FANSPEED_LOW)).ToString() + "/3/" + (signalIdx).ToString(), out group_address);
            }
            else if (unitIndex < SIG_KNX_SM_IU_S_RC_DISABLED)
            {
                JalvirixKnx.ConvertStringToKNXAddress(((unitIndex + 1 - SIG_KNX_SM_IU_S_DISCH_SETPOINT_COOL_IU)).ToString() + "/4/" + (signalIdx).ToString(), out group_address);
            }
            else
            {
                JalvirixKnx.ConvertStringToKNXAddress(((unitIndex + 1 - SIG_KNX_SM_IU_S_RC_DISABLED)).ToString() + "/5/" + (signalIdx).ToString(), out group_address);
            }

            // Renders the numeric address back as a three-level string, honouring the internal
            // protocol's extended-address setting.
            return JalvirixKnx.ConvertKNXAddressToString(group_address, 3, mInternal.useExtendedAddresses);
        }

        public override CompId CompatibilityID
        {
            // Identifies this project as the SM to KNX combination.
            get { return CompId.SM_ACN_KNX; }
        }

        public override void ParseInternalProtocol(XmlNode node)
        {
            mInternal.ParseProtocolXML(node);
        }

        public override XmlElement GetInternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            // The node passed by ref is handed on as is; the protocol's returned element is the
            // result.
            return mInternal.GetXMLProtocol(node, xDoc);
        }

        public override void ParseExternalProtocol(XmlNode node)
        {
            mExternal.ParseProtocolXML(node);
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
        /// Prepares both protocols for XBL output. The order matters: the enabled lists are built
        /// first, then the conversions, which look up KNX objects by SM externalID while it is
        /// still a position. Next come the link tables, which overwrite SM externalIDs, and last
        /// the KNX external IDs, which overwrite the positional KNX ExternalID. Returns false with
        /// a localized message if anything throws.
        /// </summary>
        public override bool PreXBLActions(out string messageError)
        {
            messageError = "";

            try
            {
                // A fresh link table and fresh enabled lists on every call keep repeated XBL
                // builds from accumulating entries.
                mLinkTable = new LinkTable();

                //Before mapping recreate enabled lists
                mInternal._enabledKnxObjects = new List<KnxComObject>();

                mExternal._enabledUnitList = new List<SMUnit>();
                mExternal._enabledOUUnits = new List<SM_OUUnit>();
                mExternal._enabledSMObjects = new List<SMObject>();

                // Pairs by position. Each enabled KNX object at index i is copied together with
                // the SM object at the same index, and both copies get their position in the
                // enabled lists as their ID. Example: with object 1 of 0..2 disabled, objects 0
                // and 2 become enabled entries 0 and 1 on both sides. This needs _smObjects to
                // have at least as many entries as _knxObjects.
                for (int i = 0; i < mInternal._knxObjects.Count; i++)
                {
                    if (mInternal._knxObjects[i].Enabled)
                    {
                        // Copies are stored so the rewritten IDs land in the enabled lists rather
                        // than in the source objects.
                        KnxComObject comObj = new KnxComObject(mInternal._knxObjects[i]);
                        comObj.ExternalID = (short)mInternal._enabledKnxObjects.Count;
                        mInternal._enabledKnxObjects.Add(comObj);

                        SMObject smObj = new SMObject(mExternal._smObjects[i]);
                        smObj.externalID = (short)mExternal._enabledSMObjects.Count;
                        mExternal._enabledSMObjects.Add(smObj);
                    }
                }

                //Conversions done with the enabled objs lists
                CreateConversionsTable();

                //create link tables
                foreach (SMUnit unit in mExternal._unitList)
                {                           
                    // Groups each unit's enabled status objects by signalIndex; only signal
                    // indexes shared by two or more objects get a link table.
                    List<SMObject> statusObjs = mExternal._enabledSMObjects.Where(x => x.isStatus && x.unitID == unit.idx).ToList();
                    foreach (int signalIndex in statusObjs.Select(x => x.signalIndex).Distinct().ToList())
                    {                       
                        List<SMObject> grouppedObjects = statusObjs.Where(x => x.signalIndex == signalIndex && x.isStatus && x.signalIndex != -1).ToList();
                        if (grouppedObjects.Count > 1)
                        {
                            // The IDs and conversions are collected before the loop below replaces
                            // them, so the link table receives each object's original external and
                            // conversion IDs.
                            List<int> externalIDs = new List<int>();
                            List<int> conversionIds = new List<int>();
                            foreach (SMObject obj in grouppedObjects)
                            {
                                externalIDs.Add(obj.externalID);
                                conversionIds.Add(obj.conversionID);
                            }

                            //first parameter defines the internal object that has the link table logic
                            //0 only if the link table source is the signal index (always the case for knxsm)
                            int linkTableIndex = mLinkTable.CreateLinkTableCollection(0, externalIDs, conversionIds);

                            for (int i = 0; i < grouppedObjects.Count; i++)
                            {
                                if (grouppedObjects[i].signalIndex == signalIndex && grouppedObjects[i].isStatus)
                                {                                    
                                    // The object is found again by configID because
                                    // grouppedObjects holds the same elements as
                                    // _enabledSMObjects, and the replacement copy must go back at
                                    // the right index.
                                    int index = mExternal._enabledSMObjects.FindIndex(x => x.configID == grouppedObjects[i].configID);
                                    if (index != -1)
                                    {
                                        SMObject _smObj = new SMObject(mExternal._enabledSMObjects[index]);
                                        _smObj.useLinkTable = true;
                                        // A linked object's externalID becomes the link table
                                        // index, and its conversion is set to 255, the value
                                        // CreateConversionsTable uses for no conversion.
                                        _smObj.externalID = (short)linkTableIndex;
                                        _smObj.conversionID = (short)255;
                                        mExternal._enabledSMObjects[index] = _smObj;
                                    }
                                }
                            }
                        }
                    }
                }

                // The loop below reads _enabledUnitList and _enabledOUUnits, which were emptied
                // above, so this call has to come before it.
                mExternal.MountUnitsArray();

                for (int i = 0; i < mInternal._enabledKnxObjects.Count; i++)
                {
                    KnxComObject knxObj = new KnxComObject(mInternal._enabledKnxObjects[i]);
                    // The KNX ExternalID still holds the SM partner's position here, since only
                    // the SM side was renumbered by the link tables.
                    SMObject smObj = new SMObject(mExternal._enabledSMObjects[knxObj.ExternalID]);
                    int unitID = -1;
                    int ouID = -1;
                    // Unit objects take a relative IU index and OU objects a relative OU index; an
                    // object with neither keeps both at -1.
                    if (smObj.unitID != -1)
                    {
                        unitID = JalvirixSM.GetRelativeIUIndex(smObj, mExternal._enabledUnitList);
                    }
                    else if (smObj.OUid != -1)
                    {
                        ouID = JalvirixSM.GetRelativeOUIndex(smObj, mExternal._enabledOUUnits);
                    }
                    // From here on, the KNX ExternalID is the constructed SM ID instead of a list
                    // position.
                    knxObj.ExternalID = (short)JalvirixSM.ConstructSMExternalID(smObj, unitID, ouID, false);                
                    mInternal._enabledKnxObjects[i] = knxObj;
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                // Lists and tables built before the exception stay as they are; only the result
                // and message report the failure.
                messageError = Resources.error_preXBLActions;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Assigns a conversion ID to every enabled object on both sides. Objects with filters or
        /// operations get the index returned by CreateConversionList, which builds entries in
        /// activeConversions. All other objects get 255.
        /// </summary>
        private void CreateConversionsTable()
        {
            activeConversions = new List<Conversion>();
            activeMappings = mRemappings;

            for (int i = 0; i < mInternal._enabledKnxObjects.Count; i++)
            {
                int conversionIndex = 255;
                if (mInternal._enabledKnxObjects[i].FilterIDs.Count > 0 || mInternal._enabledKnxObjects[i].OperationIDs.Count > 0)
                {
                    conversionIndex = JalvirixConversion.CreateConversionList(mInternal._enabledKnxObjects[i].FilterIDs, mInternal._enabledKnxObjects[i].OperationIDs, mFilters, mOperations, activeConversions);
                }

                KnxComObject knxObj = new KnxComObject(mInternal._enabledKnxObjects[i]);
                knxObj.ConversionID = (short)conversionIndex;
                mInternal._enabledKnxObjects[i] = knxObj;
            }

            for (int i = 0; i < mExternal._enabledSMObjects.Count; i++)
            {
                int conversionIndex = 255;

                int knxExtID = mExternal._enabledSMObjects[i].externalID;

                // An SM object also gets a conversion list when its KNX partner, found through
                // externalID (still a position here), has filters. The list is still built from
                // the SM object's own filter and operation IDs.
                if (mExternal._enabledSMObjects[i].filterIDs.Count > 0 || mExternal._enabledSMObjects[i].operationIDs.Count > 0 || mInternal._enabledKnxObjects[knxExtID].FilterIDs.Count > 0)
                {
                    conversionIndex = JalvirixConversion.CreateConversionList(mExternal._enabledSMObjects[i].filterIDs, mExternal._enabledSMObjects[i].operationIDs, mFilters, mOperations, activeConversions);
                }

                SMObject smObj = new SMObject(mExternal._enabledSMObjects[i]);
                smObj.conversionID = (short)conversionIndex;
                mExternal._enabledSMObjects[i] = smObj;
            }
        }

        public override bool PostXBLActions(out string messageError)
        {
            messageError = "";
            return true;
        }

        public override bool UpdateProjectParametersFromXBL(List<XblElement> XBLInfo)
        {

            return true;
        }

        /// <summary>
        /// Only acts when licenseType is 0. The license string must be numeric, or Convert.ToInt32
        /// throws. Codes 4, 8, 32 and 64 allow 10000 objects and that many units. Code 16 allows
        /// 1500 objects and 16 units. Any other value marks the license as missing with -1 objects
        /// and 64 units.
        /// </summary>
        public override void UpdateProjectLicense(string appLicense)
        {
            int licenseMaxSignals = Convert.ToInt32(appLicense);

            if (licenseType == 0)
            {
                switch (licenseMaxSignals)
                {
                    case 4:
                        mInternal.maxObjects = 10000;
                        mExternal.maxObjects = 10000;
                        mExternal.maxUnits = 4;
                        break;
                    case 8:
                        mInternal.maxObjects = 10000;
                        mExternal.maxObjects = 10000;
                        mExternal.maxUnits = 8;
                        break;
                    case 16:
                        mExternal.maxUnits = 16;
                        mInternal.maxObjects = 1500;
                        mExternal.maxObjects = 1500;
                        break;
                    case 32:
                        mInternal.maxObjects = 10000;
                        mExternal.maxObjects = 10000;
                        mExternal.maxUnits = 32;
                        break;
                    case 64:
                        mInternal.maxObjects = 10000;
                        mExternal.maxObjects = 10000;
                        mExternal.maxUnits = 64;
                        break;
                    default:
                        // Not license found
                        mInternal.maxObjects = -1;
                        mExternal.maxObjects = -1;
                        mExternal.maxUnits = 64;
                        break;
                }

                // If the license is right
                if (mInternal.maxObjects != -1)
                {
                    mInternal.maxGAddress = mInternal.maxObjects;
                    mInternal.maxAssociations = mInternal.maxObjects * 2;
                }
            }
        }

        /// <summary>
        /// Choices 1 to 3 fix the object limit at 100, 500 or 3000 and leave the unit, group
        /// address and association limits unchanged. Any other choice clears the limit to -1 and,
        /// when a device license string is given, derives the limits from it instead.
        /// </summary>
        public override void SetManualLicense(int selectedIndex, string deviceLicense)
        {
            switch (selectedIndex)
            {
                case 1:
                    {
                        mInternal.maxObjects = 100;
                        mExternal.maxObjects = 100;
                        break;
                    }
                case 2:
                    {
                        mInternal.maxObjects = 500;
                        mExternal.maxObjects = 500;
                        break;
                    }
                case 3:
                    {
                        mInternal.maxObjects = 3000;
                        mExternal.maxObjects = 3000;
                        break;
                    }
                default:
                    {
                        mInternal.maxObjects = -1;
                        mExternal.maxObjects = -1;

                        if (deviceLicense != null)
                        {
                            UpdateProjectLicense(deviceLicense);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Counts the numbers of enabled signals
        /// </summary>
        /// <returns>Number of enabled signals</returns>
        public override int GetActiveSignals()
        {
            int num_Signals = 0;
            foreach (KnxComObject obj in mInternal._knxObjects)
            {
                if (obj.Enabled)
                    num_Signals++;
            }
            return num_Signals;
        }

        /// <summary>
        /// Gets the max signals allowed in the actual project
        /// </summary>
        /// <returns>Number of max available signals</returns>
        public override int GetMaxSignals()
        {
            // Returns -1 when no valid license has been applied.
            return mInternal.maxObjects;
        }

        /// <summary>
        /// This method gets a comment for the license
        /// </summary>
        /// <param name="appLicense">Defines the license code</param>
        /// <returns>The comment of the license code</returns>
        internal static string GetLicenseComment(string appLicense)
        {
            return "-";
        }

        // signal handlers
        private void UpdateSignals(object sender, EventArgs e)
        {
            // The empty string is sent as sender for every signal-grid refresh.
            UpdateSignalsGridView("", e);
        }

        private void UpdateThisSignal(object sender, EventArgs e)
        {
            // The sender must be a CellModificationModel, or the cast throws InvalidCastException.
            CellModificationModel values = (CellModificationModel)sender;

            UpdateThisSignalGridView(values, e);
        }

        private void UpdateNeedSaveProtocol(object sender, EventArgs e)
        {
            UpdateNeedSave("", e);
        }


        /// <summary>
        /// This method assure that a KNX row creation has all its fields as some restrictions need
        /// </summary>
        /// <param name="dataGridViewRow">Row to be checked</param>
        /// <param name="indexChanged">Column that has changed</param>
        public override DataGridViewRow CheckThisRowSpecific(DataGridViewRow dataGridViewRow, int indexChanged, int rowIndex = -1)
        {
            // The first cell holds the row's one-based position, which is used as an index into
            // _smObjects.
            int smIndex = Convert.ToInt32(dataGridViewRow.Cells[0].Value) - 1;

            // Command rows show only the W flag. Status rows show R and T and clear W, U and RI; U
            // and RI are left as they are on command rows.
            if (!mExternal._smObjects[smIndex].isStatus)
            {
                //Command
                dataGridViewRow.Cells[mInternal.COL_R].Value = "  ";
                dataGridViewRow.Cells[mInternal.COL_T].Value = "  ";
                dataGridViewRow.Cells[mInternal.COL_W].Value = "W";
            }
            else
            {
                //Status
                dataGridViewRow.Cells[mInternal.COL_W].Value = "  ";
                dataGridViewRow.Cells[mInternal.COL_U].Value = "  ";
                dataGridViewRow.Cells[mInternal.COL_RI].Value = "  ";
                dataGridViewRow.Cells[mInternal.COL_R].Value = "R";
                dataGridViewRow.Cells[mInternal.COL_T].Value = "T";
            }

            // All flag and descriptive cells are locked, so listening and sending are the only
            // editable KNX cells.
            dataGridViewRow.Cells[mInternal.COL_DESCRIPTION].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_VALUES].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_DPT].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_U].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_T].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_RI].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_W].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_R].ReadOnly = true;
            

            dataGridViewRow.Cells[mInternal.COL_LISTENING].ReadOnly = false;
            dataGridViewRow.Cells[mInternal.COL_SENDING].ReadOnly = false;

            // External columns come after all internal ones, so their indexes are offset by the
            // internal column count.
            dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_INDEX].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_UNIT].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_IU].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_OU].ReadOnly = true;

            return dataGridViewRow;
        }
    }
}
