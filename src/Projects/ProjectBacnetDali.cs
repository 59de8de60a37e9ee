/*
 * Binds a BACnet server (mInternal), a DALI side (mExternal) and an optional Modbus server
 * (mExtraMBS) into one project. The constructor wires the protocol objects' change events, and the
 * parse, XML and XBL methods delegate to the side they name. PreXBLActions prepares an export: it
 * pairs BacObjects[i] with _dlObjects[i], keeps active and valid pairs, sorts them by BACnet
 * ObjectID, and rewrites external IDs, conversion indices and ECG tables. When the extra protocol
 * is MBS, PreXBLActionsWithExtra does this work instead and also routes every signal through
 * mLinkTable. UpdateProjectLicense sets the object, ECG and port limits.
 */
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.Internal;
using QuameTix.Protocols.DALI;
using QuameTix.Protocols.DALI.External;
using QuameTix.Protocols.MB.Internal;
using JalvirixComm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Projects
{
    public partial class ProjectBacnetDali : Project
    {

        #region SignalConstants

        /// <summary>
        /// Signal codes 0 to 108 are passed as the signal argument when the BACnet and DALI objects
        /// are created. A few also serve as counts in GetSignalsToAddECG and GetSignalsToAddGroup,
        /// so changing their values changes those counts.
        /// </summary>
        public const int SIG_BAC_DALI_ERR = 0;
        public const int SIG_BAC_DALI_TRIGGER_MULTISTATUS = 1;
        public const int SIG_BAC_DALI_STATUS = 2;
        public const int SIG_BAC_DALI_ACTUAL_LVL = 3;
        public const int SIG_BAC_DALI_DEVICE_TYPE = 4;
        public const int SIG_BAC_DALI_PHYSICAL_MINIMUM = 5;
        public const int SIG_BAC_DALI_MIN_LVL = 6;
        public const int SIG_BAC_DALI_MAX_LVL = 7;
        public const int SIG_BAC_DALI_POWERON_LVL = 8;
        public const int SIG_BAC_DALI_SYSFAILURE_LVL = 9;
        public const int SIG_BAC_DALI_FADETIME = 10;
        public const int SIG_BAC_DALI_FADERATE = 11;

        public const int SIG_BAC_DALI_ARC_POWERLVL = 12;
        public const int SIG_BAC_DALI_ARC_POWERONOFF = 13;
        /// <summary>
        /// Besides being a signal code, 14 is read as the size of a group block and is added to the
        /// count for LED ECGs.
        /// </summary>
        public const int SIG_BAC_DALI_STEP_UPDOWN = 14;
        public const int SIG_BAC_DALI_RECALL_MINLEVEL = 15;
        public const int SIG_BAC_DALI_RECALL_MAXLEVEL = 16;
        public const int SIG_BAC_DALI_GOTO_SCENE = 17;
        public const int SIG_BAC_DALI_STORE_CURRLEVEL_ASSCENE = 18;
        public const int SIG_BAC_DALI_CLEARREMOVE_SCENE = 19;
        public const int SIG_BAC_DALI_SET_FADETIME = 20;
        public const int SIG_BAC_DALI_SET_FADERATE = 21;
        public const int SIG_BAC_DALI_SET_MINLVL = 22;
        public const int SIG_BAC_DALI_SET_MAXLVL = 23;
        public const int SIG_BAC_DALI_SET_POWERON_LVL = 24;
        public const int SIG_BAC_DALI_SET_SYSFAILURE_LVL = 25;
        public const int SIG_BAC_DALI_BURNINTIME_PERIOD = 26;
        public const int SIG_BAC_DALI_EMG_FAIL_STATUS = 27;
        /// <summary>
        /// 28 is also the base signal count of every ECG in GetSignalsToAddECG.
        /// </summary>
        public const int SIG_BAC_DALI_EMG_MODE = 28;
        public const int SIG_BAC_DALI_EMG_STATUS = 29;
        public const int SIG_BAC_DALI_EMG_BATTCHARGE = 30;
        public const int SIG_BAC_DALI_EMG_FUNCTEST_TIMING = 31;
        public const int SIG_BAC_DALI_EMG_DURTEST_TIMING = 32;
        public const int SIG_BAC_DALI_EMG_FUNCTEST_INTERVAL = 33;
        public const int SIG_BAC_DALI_EMG_DURTEST_INTERVAL = 34;
        public const int SIG_BAC_DALI_EMG_TESTEXEC_TOUT = 35;
        public const int SIG_BAC_DALI_EMG_PROLONGTIME = 36;
        public const int SIG_BAC_DALI_EMG_DURATIONTEST_RES = 37;
        public const int SIG_BAC_DALI_EMG_OPERATIONTIME = 38;
        public const int SIG_BAC_DALI_EMG_EMERGENCY_LEVEL = 39;
        public const int SIG_BAC_DALI_EMG_EMERGENCY_MINLEVEL = 40;
        public const int SIG_BAC_DALI_EMG_EMERGENCY_MAXLEVEL = 41;
        public const int SIG_BAC_DALI_EMG_RATED_DURATION = 42;
        public const int SIG_BAC_DALI_EMG_FEATURES = 43;
        public const int SIG_BAC_DALI_EMG_EMERGENCY_TIME = 44;
        public const int SIG_BAC_DALI_EMG_REST = 45;
        public const int SIG_BAC_DALI_EMG_INHIBIT = 46;
        public const int SIG_BAC_DALI_EMG_RESET_INHIBIT = 47;
        public const int SIG_BAC_DALI_EMG_START_FUNC_TEST = 48;
        public const int SIG_BAC_DALI_EMG_START_DURATION_TEST = 49;
        public const int SIG_BAC_DALI_EMG_STOP_TEST = 50;
        public const int SIG_BAC_DALI_EMG_RESET_FUNC_TEST = 51;
        public const int SIG_BAC_DALI_EMG_RESET_DURATION_TEST = 52;
        public const int SIG_BAC_DALI_EMG_RESET_LAMPTIME = 53;
        public const int SIG_BAC_DALI_EMG_STORE_TEST_TOUT = 54;
        public const int SIG_BAC_DALI_EMG_STORE_PROLONGTIME = 55;
        public const int SIG_BAC_DALI_EMG_STORE_FUNCTEST_INTERVAL = 56;
        public const int SIG_BAC_DALI_EMG_STORE_FUNCDUR_INTERVAL = 57;
        public const int SIG_BAC_DALI_EMG_STORE_EMG_LEVEL = 58;
        public const int SIG_BAC_DALI_LED_FAIL_STATUS = 59;
        public const int SIG_BAC_DALI_LED_GEARTYPE = 60;
        public const int SIG_BAC_DALI_LED_DIMCURVE = 61;
        public const int SIG_BAC_DALI_LED_ALLOWED_OPMODES = 62;
        public const int SIG_BAC_DALI_LED_FEATURES = 63;
        public const int SIG_BAC_DALI_LED_REFRUNNING = 64;
        public const int SIG_BAC_DALI_LED_CURPROTECTOR = 65;
        public const int SIG_BAC_DALI_LED_OPMODE = 66;
        public const int SIG_BAC_DALI_LED_FAST_FADETIME = 67;
        public const int SIG_BAC_DALI_LED_MINFAST_FADETIME = 68;
        public const int SIG_BAC_DALI_LED_REF_SYSPOWER = 69;
        public const int SIG_BAC_DALI_LED_ENABLE_DISABLE_CURRPROTECT = 70;
        public const int SIG_BAC_DALI_LED_SELECT_DIMCURVE = 71;
        public const int SIG_BAC_DALI_LED_STORE_FASTFADETIME = 72;
        public const int SIG_BAC_DALI_GROUP_ARCPOWER_LVL = 73;
        public const int SIG_BAC_DALI_GROUP_ARC_POWERONOFF = 74;
        public const int SIG_BAC_DALI_GROUP_STEP_UPDOWN = 75;
        public const int SIG_BAC_DALI_GROUP_RECALL_MINLEVEL = 76;
        public const int SIG_BAC_DALI_GROUP_RECALL_MAXLEVEL = 77;
        public const int SIG_BAC_DALI_GROUP_GOTO_SCENE = 78;
        public const int SIG_BAC_DALI_GROUP_STORE_CURRLEVAN_ASSCENE = 79;
        public const int SIG_BAC_DALI_GROUP_CLEARREMOVE_SCENE = 80;
        public const int SIG_BAC_DALI_GROUP_SET_FADETIME = 81;
        public const int SIG_BAC_DALI_GROUP_SET_FADERATE = 82;
        public const int SIG_BAC_DALI_GROUP_SET_MINLVL = 83;
        public const int SIG_BAC_DALI_GROUP_SET_MAXLVL = 84;
        public const int SIG_BAC_DALI_GROUP_SET_POWERON_LVLTIME = 85;
        public const int SIG_BAC_DALI_GROUP_SET_SYSFAILURE_LVL = 86;

        public const int SIG_BAC_DALI_GROUP_BURNINTIME_STATUS = 87;
        public const int SIG_BAC_DALI_GROUP_BURNINTIME = 88;
        /// <summary>
        /// Codes 89 to 102 are the 14 signals that CreateSignalsWithParamsBroadcast creates for
        /// each port.
        /// </summary>
        public const int SIG_BAC_DALI_BDCAST_ARCPOWER_LVL = 89;
        public const int SIG_BAC_DALI_BDCAST_ARC_POWER_ONOFF = 90;
        public const int SIG_BAC_DALI_BDCAST_STEP_UPDOWN = 91;
        public const int SIG_BAC_DALI_BDCAST_RECALL_MINLEVEL = 92;
        public const int SIG_BAC_DALI_BDCAST_RECALL_MAXLEVEL = 93;
        public const int SIG_BAC_DALI_BDCAST_GOTO_SCENE = 94;
        public const int SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE = 95;
        public const int SIG_BAC_DALI_BDCAST_CLEARREMOVE_SCENE = 96;
        public const int SIG_BAC_DALI_BDCAST_SET_FADERATE = 97;
        public const int SIG_BAC_DALI_BDCAST_SET_FADETIME = 98;
        public const int SIG_BAC_DALI_BDCAST_SET_MINLVL = 99;
        public const int SIG_BAC_DALI_BDCAST_SET_MAXLVL = 100;
        public const int SIG_BAC_DALI_BDCAST_SET_POWERON_LVL = 101;
        public const int SIG_BAC_DALI_BDCAST_SET_SYSFAILURE_LVL = 102;
        public const int SIG_BAC_DALI_BDCAST_BURNINTIME_STATUS = 103;
        public const int SIG_BAC_DALI_BDCAST_BURNINTIME = 104;
        public const int SIG_BAC_DALI_ADDTOGROUP = 105;
        public const int SIG_BAC_DALI_REMOVEFROMGROUP = 106;
        /// <summary>
        /// CreateSignalsWithParamsInstance creates at most one of these two codes per instance: 107
        /// for occupancy, 108 for light.
        /// </summary>
        public const int SIG_BAC_DALI_OCC_INPVALUE = 107;
        public const int SIG_BAC_DALI_LIGHT_INPVALUE = 108;

        #endregion SignalConstants

        public override event EventHandler UpdateSignalsGridView;

        public override event EventHandler UpdateThisSignalGridView;

        public override event EventHandler UpdateNeedSave;

        public override event EventHandler StopUpdateSignalsGridView;

        public override CompId CompatibilityID
        {
            get
            {
                // BRARETIX builds report the two-port ID when more than one DALI port exists: 2
                // ports give SCY_2DALI, 1 gives SCY_1DALI. Any other OEM code gets IBOX_BAC_DALI
                // whatever the port count.
                if (JalvirixOem.Code == OemCode.BRARETIX)
                {
                    if (mExternal._portsCount > 1)
                    {
                        return CompId.SCY_2DALI;
                    }
                    else
                    {
                        return CompId.SCY_1DALI;
                    }
                }
                else
                {
                    return CompId.IBOX_BAC_DALI;
                }
            }
        }

        /// <summary>
        /// BACnet server side. Its BacObjects list runs parallel to mExternal._dlObjects by
        /// position.
        /// </summary>
        private InternalBacNet mInternal;

        /// <summary>
        /// DALI side. It holds _dlObjects, the port list and the enabled lists built for export.
        /// </summary>
        private ExternalDali mExternal;

        /// <summary>
        /// Modbus extra protocol. It is created in the constructor and replaced by a new instance
        /// when an MBS extra node is parsed.
        /// </summary>
        private InternalMbs mExtraMBS;

        private const string ERROR_MAXOBJECTS = "MAXOBJECTS";

        public const int MAX_LENGTH_STATETEXT = 24;

        public const int MAX_LENGTH_STRING = 32;

        public const int MAX_LENGTH_PWD = 20;

        private V6CommObject _mComm;

        private bool CheckDaliParams = true;

        public ProjectBacnetDali(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, initializeForm)
        {
            //Internal protocol
            mInternal = new InternalBacNet(initializeForm);
            // The internal-only grid event and the general grid event both go to the same handler.
            mInternal.UpdateSignalsGridViewInternal += new EventHandler(UpdateSignals);
            mInternal.UpdateObjectInDataGridView += new EventHandler(UpdateThisSignal);
            mInternal.UpdateNeedSave += new EventHandler(UpdateNeedSaveProtocol);
            mInternal.UpdateSignalsGridView += new EventHandler(UpdateSignals);

            _internalProtocol = _internal;

            //External protocol
            _externalProtocol = _external;
            // The DALI side is created with BACnet as its internal counterpart.
            mExternal = new ExternalDali(Internal_Protocol.BACNET, initializeForm);
            mExternal.UpdateNeedSave += new EventHandler(UpdateNeedSaveProtocol);
            mExternal.UpdateSignalsGridView += new EventHandler(UpdateSignals);

            //Optional protocol
            mExtraMBS = new InternalMbs(true, initializeForm);

            //OEMs codes
            OemCodes.Add((int)JalvirixOem.Code);
        }

        /// <summary>
        /// Parse internal bacnet protocol parameters
        /// </summary>
        /// <param name="node"></param>
        public override void ParseInternalProtocol(XmlNode node)
        {
            mInternal.ParseProtocolXML(node);
        }

        /// <summary>
        /// Parse external dali protocol parameters
        /// </summary>
        /// <param name="node"></param>
        public override void ParseExternalProtocol(XmlNode node)
        {
            mExternal.ParseProtocolXML(node);
        }

        /// <summary>
        /// Parses the MBS/ASCII extra protocol
        /// </summary>
        /// <param name="node"></param>
        public override void ParseExtraProtocol(XmlNode node)
        {
            // ProtocolType must be present; if the attribute is missing, the indexer returns null
            // and reading Value throws. Only MBS changes state; ASCII and unknown values leave the
            // current mExtraMBS as it is.
            var protocol = node.Attributes["ProtocolType"].Value.ToString();
            switch (protocol)
            {
                case "MBS":
                    // A new server instance replaces the constructor's instance before the node is
                    // parsed into it.
                    mExtraMBS = new InternalMbs(isServer: true, initializeForm: true);
                    mExtraMBS.ParseProtocolXML(node);
                    break;
                case "ASCII":
                default:
                    break;

            }
        }

        public override XmlElement GetInternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mInternal.GetXMLProtocol(node, xDoc);
        }

        public override XmlElement GetExternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mExternal.GetXMLProtocol(node, xDoc);
        }

        public override XmlElement GetExtraXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mExtraMBS.GetXMLProtocol(node, xDoc);
        }

        public override bool CreateInternalXBLNode(out XblNode internalNode, out string messageError)
        {
            return mInternal.CreateInternalXBLNode(out internalNode, out messageError);
        }

        public override bool CreateExternalXBLNode(out XblNode externalNode, out string messageError)
        {
            return mExternal.CreateExternalXBLNode(out externalNode, out messageError);
        }

        public override bool CreateExtraXBLNode(out XblNode internalNode, out string messageError)
        {
            return mExtraMBS.CreateInternalXBLNode(out internalNode, out messageError);
        }

        public override bool ExtraProtocolEnabled()
        {
            // This project type always offers the extra protocol; PreXBLActions decides whether it
            // is used by checking ExtraProtocol.
            return true;
        }

        public override bool PreXBLActions(out string messageError)
        {
            messageError = "";

            try
            {
                // The link table is cleared on every export, even when no extra protocol is in
                // use.
                mLinkTable.ClearTable();

                // With MBS the whole preparation runs in PreXBLActionsWithExtra. An exception
                // there is still caught below and turns into false.
                if (ExtraProtocol == Extra_Protocol.MBS)
                {
                    PreXBLActionsWithExtra();
                    return true;
                }

                // The enabled lists are rebuilt from scratch, so repeated exports do not
                // accumulate entries.
                mInternal.EnabledBacObjects = new List<BACNetSrvObject>();
                mInternal.ErrorSignals = new List<BACNetSrvObject>();
                mExternal._enabledDlbjects = new List<DaliObject>();
                mExternal._enabledDLECG = new List<List<DaliEcg>>();

                // BacObjects[i] and _dlObjects[i] form one signal, so _dlObjects needs at least as
                // many entries as BacObjects. A shorter list throws, and the export fails through
                // the catch.
                for (int i = 0; i < mInternal.BacObjects.Count; i++)
                {
                    //Signal in use and valid DALI signal
                    if (mInternal.BacObjects[i].Active && mExternal.IsValidDevice(mExternal._dlObjects[i]))
                    {
                        BACNetSrvObject objBac = new BACNetSrvObject(mInternal.BacObjects[i]);

                        // Before sorting, ExternalID holds the pair's position in the enabled
                        // lists. If entries 0 and 2 qualify, they get ExternalID 0 and 1, and
                        // _enabledDlbjects holds their DALI objects at positions 0 and 1.
                        objBac.ExternalID = (short)mInternal.EnabledBacObjects.Count;
                        mInternal.EnabledBacObjects.Add(objBac);

                        mExternal._enabledDlbjects.Add(mExternal._dlObjects[i]);
                    }
                }

                //Sort by ObjectID ascending order
                mInternal.EnabledBacObjects = mInternal.EnabledBacObjects.OrderBy(x => x.ObjectID).ToList();

                //Create aux table
                mInternal.FillBacOnbjectAuxTable();

                //Set Dali external based on bacnet external order
                for (int i = 0; i < mInternal.BacObjectIdTable.Count; i++)
                {
                    // Each aux-table row refers by externalID to a position in _enabledDlbjects,
                    // which still matches the positions set above. That DALI object takes the row
                    // index as its ExternalID. Rows holding -1 are skipped.
                    int bacNetIndex = mInternal.BacObjectIdTable[i].externalID;

                    if (bacNetIndex != -1)
                    {
                        DaliObject objDl = new DaliObject(mExternal._enabledDlbjects[bacNetIndex]);
                        objDl.ExternalID = (short)i;
                        mExternal._enabledDlbjects[bacNetIndex] = objDl;
                    }
                }

                // Runs on the sorted BACnet list and the enabled DALI list, giving each object a
                // conversion index or 255.
                CreateConversionsTable();

                mExternal.MountEnabledECGArray();

                //Modify some dali params
                for (int e = 0; e < mInternal.EnabledBacObjects.Count; e++)
                {
                    // objB.ExternalID still holds the pre-sort position, so it finds the DALI
                    // pair. It is then overwritten with the DALI external ID built from that
                    // object and its port's ChannelID. This loop must stay after the aux-table
                    // loop, which reads the position values.
                    BACNetSrvObject objB = new BACNetSrvObject(mInternal.EnabledBacObjects[e]);
                    DaliObject objDl = new DaliObject(mExternal._enabledDlbjects[objB.ExternalID]); //Dali object ID(we need to move them and adjunt the dali index)

                    objB.ExternalID = JalvirixDali.ConstructDaliExternalID(objDl, mExternal._portsList[objDl.PortIndex].ChannelID);

                    mInternal.EnabledBacObjects[e] = objB;
                }

                // The generator is reset to 0 before the alarm/fault tables and the states table
                // are created.
                mInternal.ProcIdGenerator = 0;

                mInternal.CreateAlarmFaultTables();

                mInternal.CreateStatesTable();
            }
            catch (Exception e)
            {
                // Any failure is logged and reported through a resource message; the enabled lists
                // may be left partly built.
                JalvirixLog.WriteError(e);
                messageError = Properties.Resources.error_preXBLActions;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Do the preXBL actions with extra mbs protocol
        /// </summary>
        public void PreXBLActionsWithExtra()
        {
            // Unlike PreXBLActions, this path replaces the link table with a new one. It also
            // resets the instance list and both Modbus lists.
            mLinkTable = new LinkTable();

            mInternal.EnabledBacObjects = new List<BACNetSrvObject>();
            mExternal._enabledDlbjects = new List<DaliObject>();
            mExternal._enabledDLECG = new List<List<DaliEcg>>();
            mInternal.ErrorSignals = new List<BACNetSrvObject>();
            mExternal._enabledInstances = new List<List<QuameTix.Protocols.DALI.Inputs.DaliInstance>>();

            mExtraMBS.MbsObjects = new List<Protocols.MB.MbsObject>();
            mExtraMBS.EnabledMbsObjects = new List<Protocols.MB.MbsObject>();

            // extIndex is the next Modbus slot. It advances by 2 per signal when FormatExtra is 1
            // and by 1 otherwise, so three signals in report mode start at 0, 2 and 4.
            int extIndex = 0;
            for (int i = 0; i < mInternal.BacObjects.Count; i++)
            {
                //Signal in use and valid DALI signal
                if (mInternal.BacObjects[i].Active && mExternal.IsValidDevice(mExternal._dlObjects[i]))
                {
                    BACNetSrvObject objBac = new BACNetSrvObject(mInternal.BacObjects[i]);
                    // As in PreXBLActions, ExternalID starts as the position in the enabled lists;
                    // CreateLinkTables later replaces it.
                    objBac.ExternalID = mInternal.EnabledBacObjects.Count;
                    mInternal.EnabledBacObjects.Add(objBac);

                    mExternal._enabledDlbjects.Add(mExternal._dlObjects[i]);

                    //Create a extra mbs object
                    var extraObj = mExtraMBS.CreateMBSObjectExtra(mInternal.BacObjects[i], extIndex);
                    // The Modbus list grows in the same loop, so EnabledMbsObjects[i] matches
                    // EnabledBacObjects[i] until the sort below.
                    mExtraMBS.EnabledMbsObjects.Add(extraObj);

                    if (mExtraMBS.FormatExtra == 1)
                    {
                        //Report mode
                        extIndex++;
                    }
                    extIndex++;
                }
            }

            CreateConversionsTable();

            for (int i = 0; i < mInternal.EnabledBacObjects.Count; i++)
            {
                // Relies on that matching order: each Modbus object takes the conversion index of
                // the BACnet object at the same position.
                mExtraMBS.EnabledMbsObjects[i].conversionID = mInternal.EnabledBacObjects[i].ConversionID;
            }

            // After this call, the ExternalID of every BACnet, DALI and Modbus object refers to
            // its own link-table entry.
            CreateLinkTables();

            for (int i = 0; i < mInternal.EnabledBacObjects.Count; i++)
            {
                // Pairs are found by ConfigID, which must exist in each list; otherwise FindIndex
                // returns -1 and the indexer throws. Before the sort, the DALI and Modbus entries
                // are updated with the BACnet ObjectID.
                var indexExtra = mExternal._enabledDlbjects.FindIndex(x => x.ConfigID == mInternal.EnabledBacObjects[i].ConfigID);
                var irIndex = mExternal._enabledDlbjects[indexExtra].ExternalID;
                mLinkTable.UpdateLinkTable(irIndex, mInternal.EnabledBacObjects[i].ObjectID);

                indexExtra = mExtraMBS.EnabledMbsObjects.FindIndex(x => x.configID == mInternal.EnabledBacObjects[i].ConfigID);
                irIndex = mExtraMBS.EnabledMbsObjects[indexExtra].externalID;
                mLinkTable.UpdateLinkTable(irIndex, mInternal.EnabledBacObjects[i].ObjectID);
            }

            //Sort by ObjectID ascending order
            mInternal.EnabledBacObjects = mInternal.EnabledBacObjects.OrderBy(x => x.ObjectID).ToList();

            //Create aux table
            mInternal.FillBacOnbjectAuxTable();

            // After the sort and the aux table, the same DALI and Modbus entries are updated
            // again, this time with the object's position in the sorted list.
            for (int i = 0; i < mInternal.EnabledBacObjects.Count; i++)
            {
                var indexExternal = mExternal._enabledDlbjects.FindIndex(x => x.ConfigID == mInternal.EnabledBacObjects[i].ConfigID);
                var irIndex = mExternal._enabledDlbjects[indexExternal].ExternalID;
                mLinkTable.UpdateLinkTable(irIndex, i);

                indexExternal = mExtraMBS.EnabledMbsObjects.FindIndex(x => x.configID == mInternal.EnabledBacObjects[i].ConfigID);
                irIndex = mExtraMBS.EnabledMbsObjects[indexExternal].externalID;
                mLinkTable.UpdateLinkTable(irIndex, i);
            }

            // ECG indices are renumbered here, before the loop below builds DALI external IDs from
            // these objects.
            CreateEnabledECGList();

            //Already created links (we only need the dali info)
            for (int i = 0; i < mExternal._enabledDlbjects.Count; i++)
            {
                var tmp = mExternal._enabledDlbjects[i];
                // ConstructDaliExternalID receives the DALI object, with its renumbered ECG index,
                // and the ChannelID of its port.
                var daliExt = JalvirixDali.ConstructDaliExternalID(tmp, mExternal._portsList[tmp.PortIndex].ChannelID);
                var indexInternal = mInternal.EnabledBacObjects.FindIndex(x => x.ConfigID == mExternal._enabledDlbjects[i].ConfigID);
                var irInt = mInternal.EnabledBacObjects[indexInternal].ExternalID;
                // The BACnet object's link entry is pointed at the DALI external ID. For Modbus,
                // the entry after its recorded externalID is used instead; CreateLinkTables makes
                // two entries per object, the second flagged as output.
                mLinkTable.UpdateLinkTable(irInt, daliExt);

                indexInternal = mExtraMBS.EnabledMbsObjects.FindIndex(x => x.configID == mExternal._enabledDlbjects[i].ConfigID);
                irInt = mExtraMBS.EnabledMbsObjects[indexInternal].externalID;
                mLinkTable.UpdateLinkTable(irInt + 1, daliExt);
            }

            //[MBS]->[DALI]
            for (int i = 0; i < mExtraMBS.EnabledMbsObjects.Count; i++)
            {
                // For each Modbus position i, the entries following the BACnet and DALI link IDs
                // are both pointed at i.
                var indexInternal = mInternal.EnabledBacObjects.FindIndex(x => x.ConfigID == mExtraMBS.EnabledMbsObjects[i].configID);
                var irInt = mInternal.EnabledBacObjects[indexInternal].ExternalID;
                mLinkTable.UpdateLinkTable(irInt + 1, i);

                var indexExternal = mExternal._enabledDlbjects.FindIndex(x => x.ConfigID == mExtraMBS.EnabledMbsObjects[i].configID);
                irInt = mExternal._enabledDlbjects[indexExternal].ExternalID;
                mLinkTable.UpdateLinkTable(irInt + 1, i);
            }

            // Reset to 0 before the alarm/fault and states tables are created, as in
            // PreXBLActions.
            mInternal.ProcIdGenerator = 0;

            mInternal.CreateAlarmFaultTables();

            mInternal.CreateStatesTable();
        }

        /// <summary>
        /// With extra protocol, it's need to create the link tables and sync it
        /// </summary>
        private void CreateLinkTables()
        {
            // Each object gets two link entries in a fixed pair of tables, and both entries
            // receive its previous ExternalID. The object then takes the ID returned for the first
            // entry as its new ExternalID.
            mLinkTable.ClearTable();

            for (int i = 0; i < mInternal.EnabledBacObjects.Count; i++)
            {
                BACNetSrvObject objBac = new BACNetSrvObject(mInternal.EnabledBacObjects[i]);
                objBac.UseLinkTables = true;

                // BACnet objects: the first entry goes in table 1 with the object's conversion;
                // the second goes in table 2 as output with conversion 255.
                int TabExternalID = mLinkTable.CreateNewLinkItem(1, objBac.ExternalID, objBac.ConversionID, false);

                mLinkTable.CreateNewLinkItem(2, objBac.ExternalID, (short)255, true);

                objBac.ExternalID = TabExternalID;

                mInternal.EnabledBacObjects[i] = objBac;
            }

            for (int i = 0; i < mExternal._enabledDlbjects.Count; i++)
            {
                DaliObject objDl = new DaliObject(mExternal._enabledDlbjects[i]);
                objDl.UseLinkTable = true;

                // DALI objects: entries go in tables 0 and 2, both carrying the object's
                // conversion index.
                int TabExternalID = mLinkTable.CreateNewLinkItem(0, objDl.ExternalID, objDl.ConversionID, false);

                mLinkTable.CreateNewLinkItem(2, objDl.ExternalID, objDl.ConversionID, true);

                objDl.ExternalID = TabExternalID;

                mExternal._enabledDlbjects[i] = objDl;
            }

            for (int i = 0; i < mExtraMBS.EnabledMbsObjects.Count; i++)
            {
                Protocols.MB.MbsObject objMB = new Protocols.MB.MbsObject(mExtraMBS.EnabledMbsObjects[i]);
                objMB.useLinkTables = true;

                // Modbus objects: table 0 with 255, then table 1 as output with the object's
                // conversion index. The returned ID is narrowed to short.
                var TabExternalID = mLinkTable.CreateNewLinkItem(0, objMB.externalID, (short)255, false);

                mLinkTable.CreateNewLinkItem(1, objMB.externalID, objMB.conversionID, outputSignal: true);

                objMB.externalID = (short)TabExternalID;

                mExtraMBS.EnabledMbsObjects[i] = objMB;
            }
        }

        /// <summary>
        /// Create the ECGs list
        /// </summary>
        private void CreateEnabledECGList()
        {
            // Builds one list per port, in port order, holding the ECGs that are enabled and have
            // a short address. Each enabled DALI object's EcgIndex is renumbered to its ECG's
            // position in that list. Example: with ECGs 0, 1 and 2 on a port and ECG 1 disabled,
            // objects of ECG 0 keep 0 and objects of ECG 2 become 1.
            for (int i = 0; i < mExternal._portsList.Count; i++)
            {
                List<DaliEcg> enabledDlECG = new List<DaliEcg>();

                for (int j = 0; j < mExternal._portsList[i].EcgList.Count; ++j)
                {
                    if (mExternal._portsList[i].EcgList[j].Enabled && mExternal._portsList[i].EcgList[j].ShortAddress != -1)
                    {//The ecg is enabled and has a short address associated

                        for (int k = 0; k < mExternal._enabledDlbjects.Count; k++)
                        {
                            if (mExternal._enabledDlbjects[k].EcgIndex == mExternal._portsList[i].EcgList[j].Index && mExternal._enabledDlbjects[k].PortIndex == mExternal._portsList[i].Index)
                            {
                                DaliObject objDl = new DaliObject(mExternal._enabledDlbjects[k]);
                                objDl.EcgIndex = enabledDlECG.Count;
                                mExternal._enabledDlbjects[k] = objDl;
                            }

                        }

                        enabledDlECG.Add(mExternal._portsList[i].EcgList[j]);
                    }
                }

                // A port with no qualifying ECG still adds an empty list, so _enabledDLECG stays
                // indexed like _portsList.
                mExternal._enabledDLECG.Add(enabledDlECG);
            }
        }

        private void CreateConversionsTable()
        {
            // activeConversions starts empty on each export and receives only the conversions that
            // enabled objects use. activeMappings takes mRemappings as it is.
            activeConversions = new List<Conversion>();
            activeMappings = mRemappings;

            for (int i = 0; i < mInternal.EnabledBacObjects.Count; i++)
            {
                // 255 is kept when the object has nothing to build a conversion from.
                int conversionIndex = 255;

                // For BACnet objects, filters count only on non-input objects, so an input object
                // gets a conversion only through operations. For example, an input with two
                // filters and no operations keeps 255.
                if ((!JalvirixBACnet.ObjectIsInput(mInternal.EnabledBacObjects[i]) && mInternal.EnabledBacObjects[i].FilterIDs.Count > 0) || mInternal.EnabledBacObjects[i].OperationIDs.Count > 0)
                {
                    conversionIndex = JalvirixConversion.CreateConversionList(mInternal.EnabledBacObjects[i].FilterIDs, mInternal.EnabledBacObjects[i].OperationIDs, mFilters, mOperations, activeConversions);
                }

                BACNetSrvObject obj = new BACNetSrvObject(mInternal.EnabledBacObjects[i]);
                obj.ConversionID = (short)conversionIndex;
                mInternal.EnabledBacObjects[i] = obj;
            }

            for (int i = 0; i < mExternal._enabledDlbjects.Count; i++)
            {
                int conversionIndex = 255;

                // DALI objects get a conversion whenever they have any filter or operation.
                if (mExternal._enabledDlbjects[i].FilterIDs.Count > 0 || mExternal._enabledDlbjects[i].OperationIDs.Count > 0)
                {
                    conversionIndex = JalvirixConversion.CreateConversionList(mExternal._enabledDlbjects[i].FilterIDs, mExternal._enabledDlbjects[i].OperationIDs, mFilters, mOperations, activeConversions);
                }

                DaliObject daliObj = new DaliObject(mExternal._enabledDlbjects[i]);
                daliObj.ConversionID = (short)conversionIndex;
                mExternal._enabledDlbjects[i] = daliObj;
            }
        }

        public override bool PostXBLActions(out string messageError)
        {
            messageError = "";
            return true;
        }

        public override bool UpdateProjectParametersFromXBL(List<XblElement> XBLInfo)
        {
            try
            {
                // The BACnet parameters are read from the third XBL element. A list with fewer
                // than three elements, or a third item that is not an XblNode, throws, and the
                // method returns false.
                mInternal.UpdateBACNetParametersFromXBL((XblNode)(object)XBLInfo[2]);
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError(e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Update project parameters according to license
        /// </summary>
        /// <param name="appLicense"></param>
        public override void UpdateProjectLicense(string appLicense)
        {
            // The license is a numeric string. A non-numeric value makes Convert.ToInt32 throw,
            // and this method does not catch it. 64 allows one port and 128 allows two; any other
            // value sets the same object and ECG limits but leaves maxPorts unchanged.
            switch (Convert.ToInt32(appLicense))
            {
                case 64: // 64
                    mInternal.maxObjects = 10000;
                    mExternal.maxObjects = 10000;
                    mExternal.maxECG = 64;
                    mExternal.maxPorts = 1;
                    break;
                case 128: // 128
                    mInternal.maxObjects = 10000;
                    mExternal.maxObjects = 10000;
                    mExternal.maxECG = 64;
                    mExternal.maxPorts = 2;
                    break;
                default:
                    mInternal.maxObjects = 10000;
                    mExternal.maxObjects = 10000;
                    mExternal.maxECG = 64;
                    break;
            }
        }
    }
}
