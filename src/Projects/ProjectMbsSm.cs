/*
 * Builds and maintains the signal table of a project that exposes SM units as Modbus server
 * registers. Each row pairs an entry of an InternalMbs object list with an entry of an ExternalSM
 * object list at the same position. Rows are generated rather than typed: 21 broadcast rows come
 * first, then one communication-error row per outdoor unit in use, then each enabled unit's block,
 * whose rows depend on the unit type. Events from the forms for units, temperature mode and
 * address mode regenerate or readdress rows, then raise the grid-reload and need-save events.
 * Before XBL output, PreXBLActions compacts the enabled rows, sorts them by address and links both
 * sides by index.
 */
using QuameTix.Common;
using QuameTix.Enums;
using QuameTix.Properties;
using QuameTix.Protocols;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.MB.Internal;
using QuameTix.Protocols.SM;
using JalvirixComm;
using MetroFramework;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Projects
{
    /// <summary>
    /// Every operation here keeps mInternal.MbsObjects and mExternal._smObjects the same length and
    /// aligned by position, and after DeleteObject each configID equals its position. For that
    /// reason, bulk deletions run in descending configID. Insertions first shift configIDs to open
    /// a gap, then create the new rows and sort both lists by configID so positions and IDs match
    /// again.
    /// </summary>
    public class ProjectMbsSm : Project
    {
        /// <summary>
        /// IDs of the 21 broadcast signals, the rows whose unitID and OUid are both -1. They double
        /// as the fixed Modbus address of those rows, because GetAddressFromSignal returns the
        /// signal ID itself when no unit or outdoor unit is set. So GLOBAL_ON sits at address 20
        /// and GLOBAL_HOTWATER_OFF at 39.
        /// </summary>
        private const int SIG_MBS_SM_GLOBAL_ON = 20;
        private const int SIG_MBS_SM_GLOBAL_OFF = 21;
        private const int SIG_MBS_SM_GLOBAL_MODE_AUTO = 22;
        private const int SIG_MBS_SM_GLOBAL_MODE_HEAT = 23;
        private const int SIG_MBS_SM_GLOBAL_MODE_DRY = 24;
        private const int SIG_MBS_SM_GLOBAL_MODE_FAN = 25;
        private const int SIG_MBS_SM_GLOBAL_MODE_COOL = 26;
        private const int SIG_MBS_SM_GLOBAL_MODE_COOLSTG = 27;
        private const int SIG_MBS_SM_GLOBAL_MODE_HEATSTG = 28;
        private const int SIG_MBS_SM_GLOBAL_FAN_AUTO = 29;
        private const int SIG_MBS_SM_GLOBAL_FAN_LOW = 30;
        private const int SIG_MBS_SM_GLOBAL_FAN_MID = 31;
        private const int SIG_MBS_SM_GLOBAL_FAN_HIGH = 32;
        private const int SIG_MBS_SM_GLOBAL_VANES_ON = 33;
        private const int SIG_MBS_SM_GLOBAL_VANES_OFF = 34;
        private const int SIG_MBS_SM_GLOBAL_SETPOINT = 35;
        private const int SIG_MBS_SM_GLOBAL_VENT_ON = 36;
        private const int SIG_MBS_SM_GLOBAL_VENT_OFF = 37;
        private const int SIG_MBS_SM_GLOBAL_HOTWATER_ON = 38;
        private const int SIG_MBS_SM_GLOBAL_HOTWATER_OFF = 39;
        /// <summary>
        /// Lowest value of the broadcast set, yet created last in CreateSignalsWithParamsBroadcast;
        /// row order comes from creation order, not from these values, and its fixed address is 16.
        /// </summary>
        private const int SIG_MBS_SM_GLOBAL_OU_ADDR_ERR = 16;

        /// <summary>
        /// Only signal of an outdoor-unit row. It shares the value 0 with SIG_MBS_SM_ONOFF; the two
        /// are told apart because an outdoor-unit row has OUid set and unitID -1.
        /// </summary>
        private const int SIG_MBS_SM_OU_COMMERR = 0;

        /// <summary>
        /// Per-unit signal IDs. The value also picks the address offset in GetAddressFromSignal and
        /// the name and allowed-values text, so changing a value moves that signal's register and
        /// label. These values overlap the broadcast IDs; rows are told apart by unitID, which is
        /// -1 only for broadcast and outdoor-unit rows.
        /// </summary>
        private const int SIG_MBS_SM_ONOFF = 0;
        private const int SIG_MBS_SM_MODE_IUAHU = 2;
        private const int SIG_MBS_SM_MODE_HE = 3;
        private const int SIG_MBS_SM_MODE_EHSERVPLUS = 4;
        private const int SIG_MBS_SM_MODE_CHL = 5;
        private const int SIG_MBS_SM_FANSPEED = 6;
        private const int SIG_MBS_SM_VANEPOSITION = 7;
        private const int SIG_MBS_SM_TEMPSETPOINT = 8;
        private const int SIG_MBS_SM_AMBTEMP = 9;
        private const int SIG_MBS_SM_DISCH_SETPOINT_COOL_IU = 10;
        private const int SIG_MBS_SM_DISCH_SETPOINT_COOL_AHU = 11;
        private const int SIG_MBS_SM_DISCH_SETPOINT_HEAT_IU = 12;
        private const int SIG_MBS_SM_DISCH_SETPOINT_HEAT_AHU = 13;
        private const int SIG_MBS_SM_DISCH_SETPOINT_CURRTEMP = 14;
        private const int SIG_MBS_SM_UNITERRORCODE = 15;
        private const int SIG_MBS_SM_ERROR_SLAVE_CHILLER = 16;
        private const int SIG_MBS_SM_SLAVE_CHILLER_INERROR = 17;
        private const int SIG_MBS_SM_FILTERALARM = 18;
        private const int SIG_MBS_SM_FILTERRESET = 19;
        private const int SIG_MBS_SM_COMMSTATUS = 20;
        private const int SIG_MBS_SM_RCDISABLEMENT = 21;
        private const int SIG_MBS_SM_BUZZERSOUND_ON = 22;
        private const int SIG_MBS_SM_BUZZERSOUND_OFF = 23;
        private const int SIG_MBS_SM_UNIT_TYPE = 24;
        private const int SIG_MBS_SM_HOTWATER_ONOFF = 25;
        private const int SIG_MBS_SM_HOTWATER_MODE_HEHT = 26;
        private const int SIG_MBS_SM_HOTWATER_MODE_EHS = 27;
        private const int SIG_MBS_SM_HOTWATER_SETPOINT_HE = 28;
        private const int SIG_MBS_SM_HOTWATER_SETPOINT_HT = 29;
        private const int SIG_MBS_SM_HOTWATER_SETPOINT_EHS = 30;
        private const int SIG_MBS_SM_HOTWATER_CURRTEMP = 31;
        private const int SIG_MBS_SM_WATERIN_TEMP = 32;
        private const int SIG_MBS_SM_WATEROUT_TEMP = 33;
        private const int SIG_MBS_SM_WATEROUT_SETPOINT_HE = 34;
        private const int SIG_MBS_SM_WATEROUT_SETPOINT_HT = 35;
        private const int SIG_MBS_SM_WATEROUT_SETPOINT_EHS = 36;
        private const int SIG_MBS_SM_WATEROUT_SETPOINT_CHILL = 37;
        private const int SIG_MBS_SM_WATEROUT_AVERAGE_TEMP = 38;
        private const int SIG_MBS_SM_VENT_ONOFF = 39;
        private const int SIG_MBS_SM_VENT_MODE = 40;
        private const int SIG_MBS_SM_VENT_FANSPEED = 41;
        private const int SIG_MBS_SM_WINDFREE = 42;
        private const int SIG_MBS_SM_AIR_CLEAN = 43;
        private const int SIG_MBS_SM_360CST_AIR_FLOW_DIRECTION = 44;

        /// <summary>
        /// Modbus half of the table. MbsObjects[i] pairs with mExternal._smObjects[i]. Code
        /// throughout indexes both lists with the same row index and replaces an element by
        /// building a new MbsObject from it, changing fields, and storing it back at that position.
        /// </summary>
        public InternalMbs mInternal;
        /// <summary>
        /// SM half of the table. It also holds the unit list _unitList, the temperature mode, and
        /// the licence limits maxUnits and maxObjects that the licence methods set.
        /// </summary>
        public ExternalSM mExternal;
        #region Events
        /// <summary>
        /// Raised with an empty string as sender after changes that add, remove or readdress rows,
        /// asking the host to reload the whole grid.
        /// </summary>
        public override event EventHandler UpdateSignalsGridView;
        /// <summary>
        /// Raised with a CellModificationModel as sender to update a single cell, as
        /// ChangeObjectAddresses does for each recomputed address.
        /// </summary>
        public override event EventHandler UpdateThisSignalGridView;
        /// <summary>
        /// Flags that the project has unsaved changes; raised after unit, mode, address, conversion
        /// and auto-numbering edits.
        /// </summary>
        public override event EventHandler UpdateNeedSave;
        /// <summary>
        /// Passes the internal protocol's register auto-numbering event on to the host with the
        /// original sender.
        /// </summary>
        public override event EventHandler AutoEnumColMainHandler;
        #endregion

        #region Error codes
        private const string ERROR_MAXOBJECTS = "MAXOBJECTS";
        private const string ERROR_MAXUNITS = "MAXUNITS";

        #endregion
        #region Properties
        /// <summary>
        /// Selects the licence table used by UpdateProjectLicense. Nothing in this class assigns
        /// it, so it keeps its default 0, and the MINIBUS branch applies.
        /// </summary>
        private int licenseType;

        /// <summary>
        /// Number of broadcast rows made by CreateSignalsWithParamsBroadcast. It is also the config
        /// position of the first outdoor-unit row when no lower-numbered outdoor-unit row exists.
        /// The broadcast creation code and this count must change together, or the gap opened by
        /// IncrementIdxConfig will not fit the rows created.
        /// </summary>
        public const int GLOBAL_SIGNALS_COUNT = 21;
        public const int MAX_LENGTH_STATETEXT = 24;
        public const int MAX_LENGTH_STRING = 32;
        public const int MAX_LENGTH_PWD = 20;

        #endregion
        #region Overrides
        public override CompId CompatibilityID => CompId.SM_ACN_MBS;
        #endregion

        public ProjectMbsSm(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true) : base(_internal, _external, initializeForm)
        {
            // AddressesStorer starts empty, so until the user stores an address, every generated
            // row gets its computed address and the enabled state the storer reports for an
            // unknown signal.
            AddressesStorer = new StoredHvacAddresses();
            // The internal half's grid events are routed through this project's handlers, which
            // re-raise them as project events.
            mInternal = new InternalMbs(false, initializeForm);
            mInternal.UpdateSignalsGridViewInternal += UpdateSignals;
            mInternal.UpdateObjectInDataGridView += UpdateThisSignal;
            mInternal.AutoEnumRegistersHandler += AutoEnumRegistersHandler;

            mExternal = new ExternalSM(initializeForm);

            OemCodes.Add(0);
        }

        #region Parse protocols
        /// <summary>
        /// Loading and saving delegate each protocol half to its own XML node; the two halves read
        /// and write independently.
        /// </summary>
        public override void ParseInternalProtocol(XmlNode node)
        {
            mInternal.ParseProtocolXML(node);
        }

        public override void ParseExternalProtocol(XmlNode node)
        {
            mExternal.ParseProtocolXML(node);
        }
        #endregion
        #region Get XML protocol

        public override XmlElement GetInternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mInternal.GetXMLProtocol(node, xDoc);
        }
        public override XmlElement GetExternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mExternal.GetXMLProtocol(node, xDoc);
        }
        #endregion

        #region Create XBL
        public override bool CreateInternalXBLNode(out XblNode internalNode, out string messageError)
        {
            return mInternal.CreateInternalXBLNode(out internalNode, out messageError);
        }

        public override bool CreateExternalXBLNode(out XblNode externalNode, out string messageError)
        {
            return mExternal.CreateExternalXBLNode(out externalNode, out messageError);
        }

        /// <summary>
        /// Prepares the compact lists used for XBL generation. Enabled rows are copied into
        /// EnabledMbsObjects and _enabledSMObjects at matching positions. The Modbus list is then
        /// sorted by address, each SM copy learns its partner's new position, conversion lists are
        /// indexed, and each Modbus entry's externalID is replaced by the packed SM reference from
        /// ConstructSMExternalID. Any exception is logged and reported through messageError with a
        /// false result.
        /// </summary>
        public override bool PreXBLActions(out string messageError)
        {
            messageError = "";
            try
            {
                // MBS Enabled signals list initialization
                mInternal.EnabledMbsObjects = new List<MbsObject>();
                // The enabled unit and outdoor-unit lists are emptied here; MountUnitsArray runs
                // before the last loop reads them for the relative index lookups.
                mExternal._enabledUnitList = new List<SMUnit>();
                mExternal._enabledOUUnits = new List<SM_OUUnit>();
                mExternal._enabledSMObjects = new List<SMObject>();
                // Enabled signals list population
                for (int i = 0; i < mInternal.MbsObjects.Count; i++)
                {
                    if (mInternal.MbsObjects[i].isEnabled)
                    {
                        MbsObject mbsObj = new MbsObject(mInternal.MbsObjects[i]);
                        // Temporarily stores the position in the enabled lists, e.g. the third
                        // enabled row gets 2, so the SM partner can be found again after the
                        // Modbus list is sorted.
                        mbsObj.externalID = (short)mInternal.EnabledMbsObjects.Count;
                        mInternal.EnabledMbsObjects.Add(mbsObj);
                        mExternal._enabledSMObjects.Add(mExternal._smObjects[i]);
                    }
                }
                // OrderBy is stable, so sorting by bit and then by address makes address the main
                // key and bit the tie-break among rows sharing an address. Example: enabled rows
                // at addresses 300, 100 and 200 with externalIDs 0, 1 and 2 end up ordered 100,
                // 200, 300.
                mInternal.EnabledMbsObjects = mInternal.EnabledMbsObjects.OrderBy(x => x.bit).ToList();
                mInternal.EnabledMbsObjects = mInternal.EnabledMbsObjects.OrderBy(x => x.address).ToList();

                // Indexes update
                for (int i = 0; i < mInternal.EnabledMbsObjects.Count; i++)
                {
                    int indexProt = mInternal.EnabledMbsObjects[i].externalID;
                    if (indexProt != -1)
                    {
                        SMObject smObjTemp = new SMObject(mExternal._enabledSMObjects[indexProt]);
                        smObjTemp.externalID = (short)i;
                        mExternal._enabledSMObjects[indexProt] = smObjTemp;
                    }
                }
                // Must run after the index update: CreateConversionsTable looks up each SM entry's
                // Modbus partner through that entry's externalID.
                CreateConversionsTable();
                mExternal.MountUnitsArray();
                for (int i = 0; i < mInternal.EnabledMbsObjects.Count; i++)
                {
                    MbsObject mbsObj = new MbsObject(mInternal.EnabledMbsObjects[i]);
                    // The Modbus entry's externalID still holds the enabled position written in
                    // the first loop, since only the SM copies were renumbered, so it still finds
                    // the partner SM entry.
                    SMObject smObj = new SMObject(mExternal._enabledSMObjects[mbsObj.externalID]);
                    int iuIdx = -1;
                    int ouIdx = -1;
                    // A unit row uses its index relative to the enabled units and an outdoor-unit
                    // row its index relative to the enabled outdoor units; broadcast rows pass -1
                    // for both.
                    if (smObj.unitID != -1)
                    {
                        iuIdx = JalvirixSM.GetRelativeIUIndex(smObj, mExternal._enabledUnitList);
                    }
                    else if (smObj.OUid != -1)
                    {
                        ouIdx = JalvirixSM.GetRelativeOUIndex(smObj, mExternal._enabledOUUnits);
                    }
                    // The final argument tells ConstructSMExternalID whether the Modbus side is
                    // read-write.
                    mbsObj.externalID = (short)JalvirixSM.ConstructSMExternalID(smObj, iuIdx, ouIdx, (mbsObj.readWrite == MbsReadWrite.READWRITE));
                    mInternal.EnabledMbsObjects[i] = mbsObj;
                }
            }
            catch (Exception ex)
            {
                // A failure anywhere above, including an out-of-range index, becomes the generic
                // pre-XBL error with result false; the enabled lists may be partly filled at that
                // point.
                JalvirixLog.WriteError(ex);
                messageError = Resources.error_preXBLActions;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fills activeConversions with one conversion list for each Modbus or SM entry that needs
        /// one, and stores the returned index in conversionID. Entries without a list keep 255.
        /// activeMappings takes the project's remapping list as it stands.
        /// </summary>
        private void CreateConversionsTable()
        {
            activeConversions = new List<Conversion>();
            activeMappings = mRemappings;
            for (int i = 0; i < mInternal.EnabledMbsObjects.Count; i++)
            {
                int conversionIndex = 255;
                // On the Modbus side, only the entry's own filters and operations decide whether a
                // list is built.
                if (mInternal.EnabledMbsObjects[i].filterIDs.Count > 0 || mInternal.EnabledMbsObjects[i].operationIDs.Count > 0)
                {
                    int index = mInternal.EnabledMbsObjects[i].externalID;
                    conversionIndex = JalvirixConversion.CreateConversionList(mInternal.EnabledMbsObjects[i].filterIDs, mInternal.EnabledMbsObjects[i].operationIDs, mFilters, mOperations, activeConversions);
                }


                MbsObject objTemp = new MbsObject(mInternal.EnabledMbsObjects[i]);
                objTemp.conversionID = (short)conversionIndex;
                mInternal.EnabledMbsObjects[i] = objTemp;
            }

            // An SM entry gets a list when it has its own filters or operations, or when its
            // Modbus partner has filters. The partner is found through externalID, which
            // PreXBLActions has set to the partner's sorted position. The list itself is built
            // from the SM entry's own filter and operation IDs.
            for (int i = 0; i < mExternal._enabledSMObjects.Count; i++)
            {
                int conversionIndex = 255;
                int index = mExternal._enabledSMObjects[i].externalID;
                if ((mExternal._enabledSMObjects[i].filterIDs.Count > 0) ||
                     (mExternal._enabledSMObjects[i].operationIDs.Count > 0) ||
                     (mInternal.EnabledMbsObjects[index].filterIDs.Count > 0))
                {
                    conversionIndex = JalvirixConversion.CreateConversionList(mExternal._enabledSMObjects[i].filterIDs, mExternal._enabledSMObjects[i].operationIDs, mFilters, mOperations, activeConversions);
                }

                SMObject newConfigSM = new SMObject(mExternal._enabledSMObjects[i]);
                newConfigSM.conversionID = (short)conversionIndex;
                mExternal._enabledSMObjects[i] = newConfigSM;
            }
        }

        public override bool PostXBLActions(out string messageError)
        {
            messageError = "";
            return true;
        }


        #endregion

        /// <summary>
        /// Decodes update_project_xbl messages response and updates internal project
        /// parameters which are not contained in internal an external objecs (i.e. RS232 baudrate)
        /// </summary>
        /// <param name="xblInfo"></param>
        /// <returns></returns>
        public override bool UpdateProjectParametersFromXBL(List<XblElement> xblInfo)
        {
            // Not needed
            return true;
        }

        /// <summary>
        /// Maps a numeric device licence to a unit limit and the matching object limit on both
        /// halves, e.g. licence 16 gives 16 units and 1500 objects. An unknown number sets all
        /// three limits to -1. Convert.ToInt32 throws on text that is not an integer, and that
        /// exception is not caught here.
        /// </summary>
        public override void UpdateProjectLicense(string appLicense)
        {
            int device_license = Convert.ToInt32(appLicense);

            // Only licenseType 0 has a table; any other value leaves the limits as they were.
            switch (licenseType)
            {
                case 0: //MINIBUS
                    switch (device_license)
                    {
                        case 4:
                            mExternal.maxUnits = 4;
                            mInternal.MaxObjects = 250;
                            mExternal.maxObjects = 250;
                            break;
                        case 8:
                            mExternal.maxUnits = 8;
                            mInternal.MaxObjects = 500;
                            mExternal.maxObjects = 500;
                            break;
                        case 16:
                            mExternal.maxUnits = 16;
                            mInternal.MaxObjects = 1500;
                            mExternal.maxObjects = 1500;
                            break;
                        case 32:
                            mExternal.maxUnits = 32;
                            mInternal.MaxObjects = 1500;
                            mExternal.maxObjects = 1500;
                            break;
                        case 64:
                            mExternal.maxUnits = 64;
                            mInternal.MaxObjects = 3000;
                            mExternal.maxObjects = 3000;
                            break;
                        default:
                            mExternal.maxUnits = -1;
                            mInternal.MaxObjects = -1;
                            mExternal.maxObjects = -1;
                            break;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Manual selection uses the same table, except that 16 has no case of its own. It, and any
        /// other unlisted value, first sets the limits to -1 and then, if a device licence string
        /// is given, applies UpdateProjectLicense to it. Example: selectedIndex 16 with
        /// deviceLicense "16" ends at 16 units and 1500 objects; with a null licence it stays at
        /// -1.
        /// </summary>
        public override void SetManualLicense(int selectedIndex, string deviceLicense)
        {
            switch (selectedIndex)
            {
                case 4:
                    mExternal.maxUnits = 4;
                    mInternal.MaxObjects = 250;
                    mExternal.maxObjects = 250;
                    break;
                case 8:
                    mExternal.maxUnits = 8;
                    mInternal.MaxObjects = 500;
                    mExternal.maxObjects = 500;
                    break;
                case 32:
                    mExternal.maxUnits = 32;
                    mInternal.MaxObjects = 1500;
                    mExternal.maxObjects = 1500;
                    break;
                case 64:
                    mExternal.maxUnits = 64;
                    mInternal.MaxObjects = 3000;
                    mExternal.maxObjects = 3000;
                    break;
                default:
                    mExternal.maxUnits = -1;
                    mInternal.MaxObjects = -1;
                    mExternal.maxObjects = -1;
                    if (deviceLicense != null)
                    {
                        UpdateProjectLicense(deviceLicense);
                    }
                    break;
            }
        }

        /// <summary>
        /// Counts enabled rows in the full Modbus list, whether or not their SM device is enabled.
        /// GetMaxSignals reports the licence object limit, which is -1 until a licence is applied.
        /// </summary>
        public override int GetActiveSignals()
        {
            int activeSignals = 0;
            foreach (MbsObject currentObject in mInternal.MbsObjects)
            {
                if (currentObject.isEnabled)
                {
                    activeSignals++;
                }
            }
            return activeSignals;
        }

        public override int GetMaxSignals()
        {
            return mInternal.MaxObjects;
        }

        internal static string GetLicenseComment(string license)
        {
            return "-";
        }


        /// <summary>
        /// Communication object handed over by InitializeExternalComms. It is null until then, and
        /// it is what LoadExternalConfigOptions passes on to the SM half.
        /// </summary>
        private JalvirixComm.V6CommObject _mComm;

        #region Event Handlers

        /// <summary>
        /// Re-raises the internal protocol's reload request as the project event, replacing the
        /// original sender with an empty string.
        /// </summary>
        private void UpdateSignals(object sender, EventArgs e)
        {
            UpdateSignalsGridView.Invoke("", e);
        }
        private void UpdateThisSignal(object sender, EventArgs e)
        {
            // The internal protocol raises this with the changed-cell model as sender; any other
            // sender type makes the cast throw.
            CellModificationModel cellChanged = (CellModificationModel)sender;

            UpdateThisSignalGridView.Invoke(cellChanged, e);
        }
        private void AutoEnumRegistersHandler(object sender, EventArgs e)
        {
            AutoEnumColMainHandler.Invoke(sender, e);
        }
        private void UpdateNeedSaveProtocol(object sender, EventArgs e)
        {
            UpdateNeedSave.Invoke("", e);
        }
        #endregion



        /// <summary>
        /// Sets the read-only state of the cells of a row
        /// </summary>
        /// <param name="newDataRow">Row containing all the info</param>
        /// <returns></returns>
        public override DataGridViewRow CheckThisRowSpecific(DataGridViewRow newDataRow, int indexChanged, int rowIndex = -1)
        {
            // Locks the columns that follow from the generated signal: description, length,
            // format, bit, access, and the external index, unit, indoor-unit and outdoor-unit
            // columns. The address stays editable only outside FIXED mode, because in FIXED mode
            // addresses come from GetAddressFromSignal. External column indexes are offset by the
            // internal column count, because both halves share one grid row.
            int rowidx = Convert.ToInt32(newDataRow.Cells[0].Value);

            newDataRow.Cells[mInternal.COL_DESCRIPTION].ReadOnly = true;
            newDataRow.Cells[mInternal.COL_LENBITS].ReadOnly = true;
            newDataRow.Cells[mInternal.COL_FORMAT].ReadOnly = true;
            newDataRow.Cells[mInternal.COL_BIT].ReadOnly = true;
            newDataRow.Cells[mInternal.COL_RW].ReadOnly = true;
            if (mInternal.AddressMode == MBSAddressMode.FIXED)
            {
                newDataRow.Cells[mInternal.COL_ADDRESS].ReadOnly = true;
            }
            else
            {
                newDataRow.Cells[mInternal.COL_ADDRESS].ReadOnly = false;
            }

            newDataRow.Cells[mInternal.columnsCount + mExternal.COL_INDEX].ReadOnly = true;
            newDataRow.Cells[mInternal.columnsCount + mExternal.COL_UNIT].ReadOnly = true;
            newDataRow.Cells[mInternal.columnsCount + mExternal.COL_IU].ReadOnly = true;
            newDataRow.Cells[mInternal.columnsCount + mExternal.COL_OU].ReadOnly = true;

            return newDataRow;
        }

        /// <summary>
        /// Builds one grid row per Modbus object: internal cells first, then external cells, then
        /// the two conversion cells when ConversionsEnabled returns true. Any exception discards
        /// the rows built so far and returns false with the message.
        /// </summary>
        public override bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {
            List<string[]> listRowValue = new List<string[]>();
            List<DataGridViewRow> listRows = new List<DataGridViewRow>();

            try
            {
                for (int idxConfig = 0; idxConfig < mInternal.ObjectsCount; idxConfig++)
                {

                    string[] rowValue = new string[mInternal.columnsCount];
                    string[] rowValueEx = new string[mExternal.columnsCount];
                    DataGridViewRow tempRow = new DataGridViewRow();
                    mInternal.PopulateRow(ref tempRow, idxConfig, false);
                    mExternal.PopulateRow(ref tempRow, idxConfig);
                    if (ConversionsEnabled())
                    {
                        PopulateExtraParameters(ref tempRow, idxConfig);
                    }

                    // Fore color greys rows whose SM device is disabled. Back color goes by
                    // priority: general rows first, then virtual rows, then rows whose cell 1
                    // converts to true; other rows keep the grid's default style.
                    Color BackColor = GetRowBackColor(idxConfig);
                    Color ForeColor = GetRowForeColor(idxConfig);
                    foreach (DataGridViewCell cell in tempRow.Cells)
                    {
                        if (mInternal.MbsObjects[idxConfig].isGeneral)
                        {
                            cell.Style.BackColor = JalvirixColors.BACK_CELL_GENERAL;
                        }
                        else if (mInternal.MbsObjects[idxConfig].isVirtual)
                        {
                            cell.Style.BackColor = JalvirixColors.BACK_CELL_VIRTUAL;
                        }
                        else if (Convert.ToBoolean(tempRow.Cells[1].Value))
                        {
                            cell.Style.BackColor = JalvirixColors.BACK_CELL_DEFAULT;
                        }
                        cell.Style.ForeColor = ForeColor;
                    }
                    // The row is added before its visibility and read-only flags are set.
                    // CheckThisRowSpecific returns the same row object, so those later changes
                    // still reach the listed row.
                    listRows.Add(tempRow);
                    ApplyRowVisualization(tempRow, idxConfig);
                    tempRow = CheckThisRowSpecific(tempRow, -1);
                }
            }
            catch (Exception e)
            {
                errorMessage = Resources.message_errorDataGrid + e.Message;
                rows = null;
                return false;
            }
            rows = listRows;
            errorMessage = "";
            return true;
        }
        /// <summary>
        /// Appends a text cell holding the conversion summary and a button cell that opens the
        /// conversion dialog. The button shows "Enabled" when either side has any filter or
        /// operation and "-" otherwise, and it is read-only on virtual rows.
        /// </summary>
        private void PopulateExtraParameters(ref DataGridViewRow row, int i)
        {
            DataGridViewTextButtonCell textButton = new DataGridViewTextButtonCell();
            DataGridViewTextBoxCell textBox = new DataGridViewTextBoxCell();

            textBox.Value = "";

            textButton = new DataGridViewTextButtonCell();
            // The handler does not rely on the i captured when the cell was made. It recomputes i
            // from the selected row's ID cell, which is 1-based, so ID 5 becomes index 4. It
            // writes the summary to the cell just left of the selected cell, taking
            // c.Parent.Parent as the grid.
            textButton.ButtonClickHandler += ((object o, TextButton.TextButtonEventArgs e) =>
            {
                var c = (Control)o;
                DataGridViewCell firstCell = ((DataGridView)c.Parent.Parent).SelectedCells[0];
                i = Convert.ToInt32(firstCell.OwningRow.Cells[0].Value) - 1;
                DataGridViewCell actualCell = ((DataGridView)c.Parent.Parent).Rows[firstCell.RowIndex].Cells[firstCell.ColumnIndex - 1];
                ConversionObject obj = JalvirixConversion.GetConversionObject(mInternal.MbsObjects[i]);
                ConversionObject objAlt = JalvirixConversion.GetConversionObject(mExternal._smObjects[i]);
                using (frmSelectConversion newFrm = new frmSelectConversion(mFilters, mOperations, obj, objAlt, Internal_Protocol.MBS, External_Protocol.SM))
                {
                    newFrm.ShowDialog();
                    // Only a confirmed dialog changes anything. The conversions of both sides are
                    // replaced, the summary cell and button text are refreshed by the same rule as
                    // at creation, and the project is flagged for saving.
                    if (newFrm.saveResults)
                    {

                        mInternal.MbsObjects[i] = JalvirixConversion.ReplaceConversions(mInternal.MbsObjects[i], newFrm.InternalObject);
                        mExternal._smObjects[i] = JalvirixConversion.ReplaceConversions(mExternal._smObjects[i], newFrm.ExternalObject);

                        if (newFrm.InternalObject.filterIDs.Count != 0 ||
                            newFrm.InternalObject.operationIDs.Count != 0 ||
                            newFrm.ExternalObject.filterIDs.Count != 0 ||
                            newFrm.ExternalObject.operationIDs.Count != 0)
                        {
                            actualCell.Value = JalvirixConversion.CreateStringFromConversions(newFrm.InternalObject.filterIDs, newFrm.InternalObject.operationIDs,
                                                                                              newFrm.ExternalObject.filterIDs, newFrm.ExternalObject.operationIDs, -1);
                            e.Text = "Enabled";
                        }
                        else
                        {

                            actualCell.Value = "";
                            e.Text = "-";
                        }
                        UpdateNeedSave.Invoke("", e);
                    }
                }
                // Marks the click as handled for every outcome, including a cancelled dialog.
                e.Handled = true;
            });


            // Initial state: the summary text appears only when at least one of the four filter or
            // operation lists is non-empty; otherwise the text cell stays empty.
            if (mInternal.MbsObjects[i].filterIDs.Count != 0 ||
                mInternal.MbsObjects[i].operationIDs.Count != 0 ||
                mExternal._smObjects[i].filterIDs.Count != 0 ||
                mExternal._smObjects[i].operationIDs.Count != 0)
            {

                textBox.Value = JalvirixConversion.CreateStringFromConversions(mInternal.MbsObjects[i].filterIDs, mInternal.MbsObjects[i].operationIDs,
                                                                              mExternal._smObjects[i].filterIDs, mExternal._smObjects[i].operationIDs, -1);
                textButton.Value = "Enabled";
            }
            else
            {
                textButton.Value = "-";
            }


            row.Cells.Add(textBox);
            row.Cells.Add(textButton);
            if (mInternal.MbsObjects[i].isVirtual)
            {
                textButton.ReadOnly = true;
            }
        }
        /// <summary>
        /// Updates the objects from the elements in a row
        /// </summary>
        /// <param name="oldDataRow">Row to be converted</param>
        public override void UpdateObjectsFromRowInfo(DataGridViewRow oldDataRow, int rowIndex)
        {
            // Writes an edited grid row back into both halves. Cell 0 holds the 1-based row ID, so
            // ID 1 maps to object 0. Cells are split at the internal column count into two fresh
            // rows, and each half saves its own slice. The address is then recorded in
            // AddressesStorer, so CUSTOM mode can reuse it when signals are regenerated.
            DataGridViewRow tempDataRow = new DataGridViewRow();

            int id = Convert.ToInt32(oldDataRow.Cells[0].Value) - 1;
            for (int j = 0; j < mInternal.GetInternalCols().Count; j++)
            {
                // A cell already owned by one row cannot be added to another, so each cell is
                // cloned and its value set on the clone.
                DataGridViewCell oldCell = (DataGridViewCell)oldDataRow.Cells[j].Clone();
                oldCell.Value = oldDataRow.Cells[j].Value;
                tempDataRow.Cells.Add(oldCell);
            }
            mInternal.SaveThisRow(tempDataRow, id);

            tempDataRow = new DataGridViewRow();
            for (int j = mInternal.GetInternalCols().Count; j < mInternal.GetInternalCols().Count + mExternal.GetExternalCols().Count; j++)
            {
                DataGridViewCell oldCell = (DataGridViewCell)oldDataRow.Cells[j].Clone();
                oldCell.Value = oldDataRow.Cells[j].Value;
                tempDataRow.Cells.Add(oldCell);
            }
            mExternal.SaveThisRow(tempDataRow, id);


            StoreUserAddress(id);
        }

        /// <summary>
        /// Records the row's current address and enabled state under its signal spec index, unit
        /// and outdoor unit. In CUSTOM mode the same item is added a second time with an extra true
        /// argument. GetAddressFromSignal queries the store with a matching trailing true, while
        /// CreateSMMBSObject reads the enabled state through GetActiveFromUnit.
        /// </summary>
        private void StoreUserAddress(int idxConfig)
        {
            AddressesStorer.AddItem(mExternal._smObjects[idxConfig].signalSpecIndex, mInternal.MbsObjects[idxConfig].address.ToString(), mInternal.MbsObjects[idxConfig].isEnabled, mExternal._smObjects[idxConfig].unitID, mExternal._smObjects[idxConfig].OUid, -1);
            if (mInternal.AddressMode == MBSAddressMode.CUSTOM)
            {
                AddressesStorer.AddItem(mExternal._smObjects[idxConfig].signalSpecIndex, mInternal.MbsObjects[idxConfig].address.ToString(), mInternal.MbsObjects[idxConfig].isEnabled, mExternal._smObjects[idxConfig].unitID, mExternal._smObjects[idxConfig].OUid, -1, true);
            }
        }

        /// <summary>
        /// Deletes an object from the list
        /// </summary>
        /// <param name="index">Index in the list</param>
        public override void DeleteObject(int index)
        {
            // Removes the row from both lists, then renumbers every remaining object so that its
            // configID and externalID equal its new position; e.g. deleting row 3 of 10 turns old
            // rows 4..9 into 3..8. Because positions shift, callers that delete several rows go in
            // descending configID, so the IDs they still hold stay valid.
            mInternal.MbsObjects.RemoveAt(index);
            mExternal._smObjects.RemoveAt(index);

            mInternal.ObjectsCount = mInternal.MbsObjects.Count;
            mExternal.objectsCount = mExternal._smObjects.Count;

            for (int i = 0; i < mInternal.MbsObjects.Count; i++)
            {
                MbsObject tempObject = new MbsObject(mInternal.MbsObjects[i]);
                tempObject.configID = (short)i;
                tempObject.externalID = (short)i;
                mInternal.MbsObjects[i] = tempObject;
            }
            for (int i = 0; i < mExternal._smObjects.Count; i++)
            {
                SMObject tempObject = new SMObject(mExternal._smObjects[i]);
                tempObject.configID = (short)i;
                tempObject.externalID = (short)i;
                mExternal._smObjects[i] = tempObject;
            }
        }

        public override bool IsRemovableRow(int index)
        {
            // Every row created in this class passes isFixed true to CreateMBSObject and so
            // reports false here.
            if (mInternal.MbsObjects[index].isFixed)
            {
                return false;
            }
            return true;
        }

        public override bool IsVirtualRow(int index)
        {
            if (mInternal.MbsObjects[index].isVirtual)
            {
                return true;
            }
            return false;
        }


        public override bool IsGeneralRow(int index)
        {
            if (mInternal.MbsObjects[index].isGeneral)
            {
                return true;
            }
            return false;
        }


        public override Color GetRowForeColor(int objectIndex)
        {
            // Rows whose SM device is disabled are drawn in the disabled fore color; all others in
            // black.
            if (!mExternal.IsEnabledDevice(mExternal._smObjects[objectIndex]))
            {
                return JalvirixColors.FORE_CELL_DISABLED;
            }
            return Color.Black;

        }

        /// <summary>
        /// Checks global project params
        /// </summary>
        /// <param name="firstError">index value of the first error occurred in csv</param>
        /// <param name="error">Kind of error found</param>
        /// <param name="errorMessage">Description of the error found</param>
        /// <returns></returns>
        public override bool CheckProject(ref int firstError, bool isDHCP, out ErrorCheckProject error, out string errorMessage)
        {
            // Runs the checks in order and stops at the first failure: at least one enabled
            // object, the Modbus parameters, the SM parameters (which supply their own message),
            // the licence limit, then the per-object checks. Only the object check uses
            // firstError, and a value other than -1 after it means a row failed.
            errorMessage = "";

            if (!mInternal.CheckMinimumObjectEnabled())
            {
                error = ErrorCheckProject.NO_SIGNALS;
                return false;
            }
            if (!mInternal.CheckMBSParams)
            {
                error = ErrorCheckProject.GENERAL;
                errorMessage = "Error checking MBS parameters";
                return false;
            }
            if (!mExternal.CheckSMParams(out errorMessage))
            {
                error = ErrorCheckProject.GENERAL;
                return false;
            }
            if (!CheckLicense())
            {
                error = ErrorCheckProject.LICENSE;
                errorMessage = Resources.error_maxObjects + (mInternal.MaxObjects).ToString();
                return false;
            }
            errorMessage = CheckObjects(ref firstError);
            if (firstError != -1)
            {
                error = ErrorCheckProject.SIGNAL;
                return false;
            }
            error = ErrorCheckProject.NO_ERROR;
            return true;
        }
        /// <summary>
        /// Only rows that are enabled and whose SM device is enabled are checked. IsEnabledObject
        /// indexes _smObjects by configID, which equals the position after DeleteObject
        /// renumbering. The internal check returns "0" for no error, and that value is passed back
        /// unchanged.
        /// </summary>
        private string CheckObjects(ref int firstError)
        {
            List<MbsObject> checkObjects = mInternal.MbsObjects.Where(x => x.isEnabled && IsEnabledObject(x.configID)).ToList();

            string errorObjects = mInternal.CheckProjectObjects(checkObjects, ref firstError);
            if (errorObjects != "0")
            {
                return errorObjects;
            }
            return "0";
        }

        /// <summary>
        /// Updates conversion indexes of the protocol if the libray has been updated and there are less provided conversions. 
        /// This function prevents a crash when a conversion of a previous version is not included in the new lib
        /// </summary>
        public override void UpdateConversionIndexes()
        {
            // Removes, on both halves, every filter or operation whose index no longer exists in
            // mFilters or mOperations. Lists are walked from the end, so RemoveAt never shifts an
            // entry that has not been checked yet. Example: with three filters loaded, a stored
            // index 3 is dropped while 0..2 stay; with an empty mFilters, every stored filter is
            // dropped.
            for (int i = 0; i < mInternal.MbsObjects.Count; i++)
            {
                MbsObject obj = new MbsObject(mInternal.MbsObjects[i]);
                for (int j = obj.filterIDs.Count; j > 0; j--)
                {
                    if (obj.filterIDs[j - 1].ConversionIndex > (mFilters.Count - 1))
                    {
                        obj.filterIDs.RemoveAt(j - 1);
                    }
                }
                for (int j = obj.operationIDs.Count; j > 0; j--)
                {
                    if (obj.operationIDs[j - 1].ConversionIndex > (mOperations.Count - 1))
                    {
                        obj.operationIDs.RemoveAt(j - 1);
                    }
                }
                mInternal.MbsObjects[i] = obj;
            }
            for (int i = 0; i < mExternal._smObjects.Count; i++)
            {
                SMObject obj = new SMObject(mExternal._smObjects[i]);
                for (int j = obj.filterIDs.Count; j > 0; j--)
                {
                    if (obj.filterIDs[j - 1].ConversionIndex > (mFilters.Count - 1))
                    {
                        obj.filterIDs.RemoveAt(j - 1);
                    }
                }
                for (int j = obj.operationIDs.Count; j > 0; j--)
                {
                    if (obj.operationIDs[j - 1].ConversionIndex > (mOperations.Count - 1))
                    {
                        obj.operationIDs.RemoveAt(j - 1);
                    }
                }
                mExternal._smObjects[i] = obj;
            }
        }

        private bool CheckLicense()
        {

            return true;
        }


        /// <summary>
        /// Returns an object containing own protocol event handlers for the signals grid view
        /// </summary>
        /// <param name="dgv"></param>
        /// <returns></returns>
        public override Signals_Tab_Utils GetSpecificSignalsHandlers(Signals_Tab_Utils dgv)
        {
            // Hides cb_autoBacName and b_autoEnumBacInstance and hooks only register
            // auto-numbering to this project.
            dgv.cb_autoBacName.Visible = false;
            dgv.b_autoEnumBacInstance.Visible = false;

            dgv.AutoEnumRegister += AutoEnumRegister;

            return dgv;
        }


        public void AutoEnumRegister(object sender, MyEventArgs e)
        {
            // sender carries the start value and increment, and e.Args[0] carries the selected
            // cells. If the internal renumbering reports failure, nothing is stored or flagged.
            // Otherwise each selected cell's row address is recorded, once per selected cell, and
            // a save is flagged.
            AutoEnumStruct autoenumSignal = ((AutoEnumStruct)sender);
            DataGridViewSelectedCellCollection itemsToAutoEnum = ((DataGridViewSelectedCellCollection)e.Args[0]);

            if (!mInternal.AutoEnumRegisters(autoenumSignal.StartIndex, autoenumSignal.Increment, itemsToAutoEnum, 0))
            {
                return;
            }
            foreach (DataGridViewCell currentCell in itemsToAutoEnum)
            {
                StoreUserAddress(Convert.ToInt32(currentCell.OwningRow.Cells[0].Value) - 1);
            }
            UpdateNeedSave.Invoke(sender, e);
        }

        /// <summary>
        /// Interchange values and index/id of a row and the one above it
        /// </summary>
        /// <param name="dataGridViewRow">Values to assign to the prevRow</param>
        /// <param name="prevRow">Row which take the values of the dataGridViewRow param</param>
        public override void ModifyMoveRow(DataGridViewRow dataGridViewRow, DataGridViewRow prevRow)
        {
            // Swaps the IDs of two adjacent rows, both in cell 0 and in the first external column,
            // which receives the same ID. Example: moving row 5 above row 4 leaves the moved row
            // showing 4 and the other 5. Only cell values change here; neither object list is
            // reordered by this method.
            int dataGridViewRowId = Convert.ToInt32(dataGridViewRow.Cells[0].Value);
            dataGridViewRow.Cells[0].Value = prevRow.Cells[0].Value;
            dataGridViewRow.Cells[mInternal.columnsCount].Value = prevRow.Cells[0].Value;
            prevRow.Cells[0].Value = dataGridViewRowId.ToString();
            prevRow.Cells[mInternal.columnsCount].Value = dataGridViewRowId.ToString();
        }

        public override Form LoadInternalForm()
        {
            // Sets up the shared Modbus form for this project: byte order and update mode are
            // disabled, the address mode selector is enabled, and its change event reaches
            // AddressModeChanged.
            frmInternalMBS formMbsSm = (frmInternalMBS)GetInternalForm();
            formMbsSm.UpdateInfo += UpdateInfoInternal;
            formMbsSm.AddressModeChanged += AddressModeChanged;
            formMbsSm.SetByteOrderEnabled(false);
            formMbsSm.SetUpdateModeEnabled(false);
            formMbsSm.SetAddressModeEnabled(true, false);

            return formMbsSm;
        }

        public override Form LoadExternalForm()
        {
            // The SM form is embedded in its host rather than shown as a top-level window. Its
            // unit and temperature-mode events drive the row regeneration handlers in this class.
            frmExternalSM formSm = (frmExternalSM)GetExternalForm();
            formSm.ModifyUnitNoUpdate += ModifyUnitNoUpdate;
            formSm.AddRemoveUnit += AddRemoveUnit;
            formSm.ModifyUnit += ModifyUnit;
            formSm.InitializeUnits += InitializeUnits;
            formSm.UpdateTemperatureMode += UpdateTemperatureMode;
            formSm.TopLevel = false;
            formSm.AutoScroll = true;
            formSm.Dock = DockStyle.Fill;
            return formSm;
        }

        public override void LoadInternalConfigOptions(Control _formInternal)
        {
            frmInternalMBS control = (frmInternalMBS)_formInternal;
            mInternal.LoadFormOptions(control);
        }

        public override void LoadExternalConfigOptions(Control _formExternal)
        {
            frmExternalSM control = (frmExternalSM)_formExternal;
            // Passes _mComm, which stays null until InitializeExternalComms has run.
            mExternal.LoadFormOptions(control, _mComm);
        }

        public override void InitializeExternalComms(V6CommObject commObject, Control frmExternal)
        {
            frmExternalSM control = (frmExternalSM)frmExternal;
            // The comm object is stored before the form uses it. The form's licence display
            // receives maxUnits, which is -1 until a licence has been applied.
            _mComm = commObject;
            control.InitializeComms(_mComm);
            control.InitializeLicense(mExternal.maxUnits);
        }


        /// <summary>
        /// Parses a line read from console in a Change of Value message and extracts value and ID. It's used when receiving an unsolicited message from a connected device
        /// </summary>
        /// <param name="line">unparsed message</param>
        /// <param name="id">ID of the parameter extracted used to validate the message</param>
        /// <param name="value">value of the parameter extracted</param>
        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam)
        {
            // Strips up to two trailing line-end characters, so lines ending in CR, LF or CR LF
            // all reach the parsers bare; a line ending in CR LF loses both. A leading '0' routes
            // the line to the Modbus parser, anything else to the SM parser. On any exception, id
            // and value are both set to -1.
            try
            {
                /*(A) When using EOL as `\r` <CR>: */
                if (line.EndsWith("\n") || line.EndsWith("\r"))
                {
                    line = line.Substring(0, line.Length - 1);
                }
                /*(B) When using EOL as both `\r\n` <CR> <LF>: */
                if (line.EndsWith("\n") || line.EndsWith("\r"))
                {
                    line = line.Substring(0, line.Length - 1);
                }

                if (line.StartsWith("0"))  // It's internal
                {
                    //SET,[<place-holder-1>],NUM:VALUE<CR>
                    mInternal.ParseInternalChangeOfValue(line, ref value, ref id);
                }
                else
                {
                    //[<place-holder-1>],NUM:VALUE<CR>
                    mExternal.ParseExternalChangeOfValue(line, ref value, ref id, false);
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Error Parsing console COV. Error: " + ex.Message);
                id = -1;
                value = -1;
            }

        }

        /// <summary>
        /// Creates a command to update a parameter
        /// </summary>
        /// <param name="value">Value to be written in the register</param>
        /// <param name="rowIndex">DataGridView row index, same as configId for the Control Grid View</param>
        /// <param name="columnIndex">DataGridView column which has to be written</param>
        /// <param name="objectId">Used to get the actual config of the parameter</param>
        /// <param name="priority">Communication priority for Jalvirix command</param>
        /// <returns></returns>
        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int objectId, string priority = "16")
        {
            // Column 1 of the control grid selects the Modbus side and every other column the SM
            // side; objectId identifies the object within that side. A failure is logged and
            // yields an empty command.
            string cmd = "";
            try
            {
                if (columnIndex == 1)
                {
                    cmd = mInternal.CreateInternalUpdateValueLine(value, objectId);
                }
                else
                {
                    cmd = mExternal.CreateExternalUpdateValueLine(value, objectId);
                }
                return cmd;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateUpdateValueLine: " + ex.Message);
                return "";
            }

        }

        /// <summary>
        /// Creates an ask command for a parameter
        /// </summary>
        /// <param name="columnIndex">Used to select internal or external object</param>
        /// <param name="objConfigID">Used to get the actual config of the parameter</param>
        /// <returns></returns>
        public override string CreateAskValueLine(int columnIndex, int objConfigID)
        {
            // Same column rule as CreateUpdateValueLine: column 1 asks the Modbus side, any other
            // column the SM side, and a failure gives an empty string.
            try
            {
                string cmd;
                if (columnIndex == 1)
                {
                    cmd = mInternal.CreateInternalAskValueLine(objConfigID);
                }
                else
                {
                    cmd = mExternal.CreateExternalAskValueLine(objConfigID);
                }
                return cmd;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message);
                return "";
            }
        }

        public override string[] CreateAskValueLines(int objConfigID)
        {
            // Returns the Modbus and then the SM ask command for the same object; if either
            // throws, both entries come back empty.
            try
            {
                return new string[2]
                { mInternal.CreateInternalAskValueLine(objConfigID),
                mExternal.CreateExternalAskValueLine(objConfigID)};
            }
            catch (Exception ex)
            {
                string[] cmds = new string[2] { "", "" };
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message);
                return cmds;
            }
        }

        public override bool CheckWriteEnabledInternal(int index)
        {
            return mInternal.GetWriteEnabled(index);
        }

        public override bool CheckWriteEnabledExternal(int index)
        {
            return mExternal.GetWriteEnabled(index);
        }

        /// <summary>
        /// Parses a datagridview and updates the protocol with the contents
        /// </summary>
        /// <param name="dgv_excel"> DataGridView with Excel data loaded</param>
        /// <param name="addSignals">Boolean to decide if we want to add new signals or override</param>
        public override void PopulateProjectFromDataGridView(DataGridView dgv_excel, bool addSignals)
        {
            // Imports sheet rows, either appended after the current rows (addSignals) or replacing
            // them all. Both lists are snapshotted first. Any exception is logged, a message shows
            // the row counter reached, and the snapshots are restored, so a failed import leaves
            // the rows as they were before.
            mInternal.MbsObjectsForRestore = new List<MbsObject>();
            mInternal.MbsObjectsForRestore = mInternal.MbsObjects.ToList();

            mExternal._smObjectsForRestore = new List<SMObject>();
            mExternal._smObjectsForRestore = mExternal._smObjects.ToList();

            int i = -1;

            try
            {
                if (addSignals)
                {
                    for (int j = 0; j < dgv_excel.Rows.Count; j++)
                    {
                        i = j;
                        bool isDeviceEnabled = false;

                        // A unit cell of "-" sets isDeviceEnabled for both extracted objects. A
                        // null cell value throws here and triggers the restore.
                        if (dgv_excel.Rows[j].Cells[mInternal.columnsCount + mExternal.COL_UNIT].Value.ToString().Equals("-"))
                        {
                            isDeviceEnabled = true;
                        }

                        // Each new object takes the current ObjectsCount as its config index, so
                        // appended rows continue the existing numbering.
                        MbsObject tempJalvirixObject = mInternal.ExtractObjectInfoFromRow(dgv_excel.Rows[j], 0, mInternal.ObjectsCount, isDeviceEnabled);
                        mInternal.MbsObjects.Add(tempJalvirixObject);
                        mInternal.ObjectsCount++;

                        SMObject tempExternalObject = new SMObject(mExternal.ExtractObjectInfoFromRow(dgv_excel.Rows[j], mInternal.columnsCount, mExternal.objectsCount, isDeviceEnabled));
                        mExternal._smObjects.Add(tempExternalObject);
                        mExternal.objectsCount = mExternal.objectsCount + 1;

                    }
                }
                else
                {

                    // Replace mode numbers from 0. Here the counter i is j + 1, so a failure on
                    // the third sheet row reports 3, while add mode, which stores j, reports 2 for
                    // the same row.
                    mInternal.MbsObjects.Clear();
                    mExternal._smObjects.Clear();
                    mInternal.ObjectsCount = 0;
                    mExternal.objectsCount = 0;
                    //Adding new extracted signals to objects list
                    for (int j = 0; j < dgv_excel.Rows.Count; j++)
                    {
                        i = j + 1;
                        bool isDeviceEnabled = false;
                        if (dgv_excel.Rows[j].Cells[mInternal.columnsCount + mExternal.COL_UNIT].Value.ToString().Equals("-"))
                        {
                            isDeviceEnabled = true;
                        }

                        MbsObject tempObject = mInternal.ExtractObjectInfoFromRow(dgv_excel.Rows[j], 0, mInternal.ObjectsCount, isDeviceEnabled);
                        mInternal.MbsObjects.Add(tempObject);
                        mInternal.ObjectsCount++;

                        SMObject tempObjectEx = new SMObject(mExternal.ExtractObjectInfoFromRow(dgv_excel.Rows[j], mInternal.columnsCount, mExternal.objectsCount, isDeviceEnabled));
                        mExternal._smObjects.Add(tempObjectEx);
                        mExternal.objectsCount = mExternal.objectsCount + 1;

                    }

                }
                // Counts are set from the real list lengths before the snapshots are dropped.
                mInternal.ObjectsCount = mInternal.MbsObjects.Count;
                mExternal.objectsCount = mExternal._smObjects.Count;

                mInternal.MbsObjectsForRestore.Clear();
                mExternal._smObjectsForRestore.Clear();
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError(e);

                // i is still -1 only when the failure happens before the first sheet row is
                // processed.
                if (i == -1)
                {
                    MetroMessageBox.Show(Application.OpenForms[0], Resources.message_unableUpdate, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                }
                else
                {
                    MetroMessageBox.Show(Application.OpenForms[0], Resources.message_unableUpdateIndex + (i).ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                }

                //Restoring old configuration
                mInternal.MbsObjects = mInternal.MbsObjectsForRestore.ToList();
                // Both lists and both counts return to their pre-import state, and the snapshots
                // are then emptied.
                mExternal._smObjects = mExternal._smObjectsForRestore.ToList();
                mInternal.ObjectsCount = mInternal.MbsObjects.Count;
                mExternal.objectsCount = mExternal._smObjects.Count;
                mInternal.MbsObjectsForRestore.Clear();
                mExternal._smObjectsForRestore.Clear();
            }
        }

        public override RowValidation CheckExcelRowIntegrity(DataGridViewRow row, out string errorMessage)
        {
            // Validates one imported row in stages: internal columns first, then, if that is not
            // an error, the external columns, then the conversion columns. The external result
            // replaces the internal one only when its RowValidation value is larger; the
            // conversion result is compared with the external one. Otherwise the internal result
            // and message are returned. Cells are cloned and made editable before checking.
            RowValidation check = RowValidation.OK;

            DataGridViewRow rowInternal = new DataGridViewRow();
            for (int j = 0; j < mInternal.GetInternalCols().Count; j++)
            {
                DataGridViewCell oldCell = (DataGridViewCell)row.Cells[j].Clone();
                oldCell.Value = row.Cells[j].Value;
                rowInternal.Cells.Add(oldCell);
                oldCell.ReadOnly = false;
            }
            check = mInternal.CheckThisExcelRow(rowInternal, out errorMessage, out int correctValue);

            if (check != RowValidation.ERROR)
            {
                DataGridViewRow rowExternal = new DataGridViewRow();
                for (int j = mInternal.GetInternalCols().Count; j < (mExternal.GetExternalCols().Count + mInternal.GetInternalCols().Count); j++)
                {
                    DataGridViewCell oldCell = (DataGridViewCell)row.Cells[j].Clone();
                    oldCell.Value = row.Cells[j].Value;
                    rowExternal.Cells.Add(oldCell);
                    oldCell.ReadOnly = false;
                }
                RowValidation check2 = mExternal.CheckThisExcelRow(rowExternal, out string errorMessage2);
                if (check2 > check)
                {
                    errorMessage = errorMessage2;
                    return check2;
                }
                RowValidation check3 = CheckConversionRowIntegrity(row, null);
                if (check3 > check2)
                {
                    return check3;
                }
            }

            return check;
        }
        /// <summary>
        /// Updates config info from a form
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">event args</param>
        private void UpdateInfoInternal(object sender, EventArgs e)
        {
            // The internal protocol reports through two flags whether the change needs saving and
            // whether the grid must be rebuilt; each flag triggers its own event.
            bool internalChanged = false;
            bool updateGridView = false;

            mInternal.UpdateInfoInternal(sender, e, ref internalChanged, ref updateGridView);
            if (internalChanged)
            {
                UpdateNeedSave.Invoke(sender, e);
            }
            if (updateGridView)
            {
                UpdateSignalsGridView.Invoke("", e);
            }
        }

        private void AddressModeChanged(object sender, EventArgs e)
        {
            // sender is the new MBSAddressMode. The mode is stored before
            // UpdateSignalsWithReadMode runs, because GetAddressFromSignal reads it when
            // recomputing addresses.
            MBSAddressMode readMode = (MBSAddressMode)sender;
            mInternal.AddressMode = readMode;
            UpdateSignalsWithReadMode();
            UpdateNeedSave.Invoke(sender, e);
        }
        /// <summary>
        /// Changes the address of the signals depending
        /// on the address mode chosen
        /// </summary>
        private void UpdateSignalsWithReadMode()
        {
            // Switching to FIXED discards every stored user address and rewrites all rows from the
            // fixed layout, so a later switch back to CUSTOM starts from those fixed values.
            // Switching to CUSTOM keeps the current addresses. In both cases the whole grid is
            // reloaded.
            switch (mInternal.AddressMode)
            {
                case MBSAddressMode.FIXED:
                    AddressesStorer = new StoredHvacAddresses();
                    ChangeObjectAddresses();
                    break;
                case MBSAddressMode.CUSTOM:
                    break;
            }
            UpdateSignals(null, new EventArgs());
        }

        /// <summary>
        /// Change the address from whatever it is to a new one based on the unit number and the signal spec index
        /// </summary>
        private void ChangeObjectAddresses()
        {
            // Recomputes each row's address from its SM signal spec index, unit and outdoor unit,
            // and pushes each new value as a single-cell update whose RowIndex is the configID.
            // Example in FIXED mode: unit 2's temperature setpoint becomes 304.
            for (int i = 0; i < mInternal.MbsObjects.Count; i++)
            {
                MbsObject mbsObject = new MbsObject(mInternal.MbsObjects[i]);
                SMObject smObject = new SMObject(mExternal._smObjects[i]);
                mbsObject.address = GetAddressFromSignal(smObject.signalSpecIndex, smObject.unitID, smObject.OUid);
                mInternal.MbsObjects[i] = mbsObject;

                UpdateThisSignalGridView.Invoke(new CellModificationModel()
                {
                    ColIndex = mInternal.COL_ADDRESS,
                    NewValue = mbsObject.address.ToString(),
                    ObjIndex = -1,
                    RowIndex = mbsObject.configID
                }, new EventArgs());
            }
        }
        /// <summary>
        /// Updates the list of units
        /// </summary>
        /// <param name="sender">Modified unit</param>
        /// <param name="e"></param>
        private void AddRemoveUnit(object sender, EventArgs e)
        {

            // Handles the enable switch of one unit. Args hold the unit's list position, whether
            // to reload the grid, and whether to save. Disabling removes the unit's rows and, if
            // no other enabled unit uses its outdoor unit, that outdoor unit's row. Enabling adds
            // the outdoor-unit row when needed and then the unit's rows. Any other change to an
            // enabled unit is only stored, with no rows regenerated.
            MyEventArgs args = (MyEventArgs)e;
            SMUnit newUnit = new SMUnit((SMUnit)sender);
            int unitIndex = (int)args.Args[0];
            bool updateGridView = (bool)args.Args[1];
            bool updateSaveRow = (bool)args.Args[2];
            // The old outdoor unit and enabled state are read before the list entry is replaced,
            // because UpdateOUSignals needs the old outdoor unit to decide which row to delete.
            int prevOUIndex = mExternal._unitList[unitIndex].outdoorUnit;
            int newOUIndex = newUnit.outdoorUnit;
            bool prevUnitEnable = mExternal._unitList[unitIndex].enabled;
            bool newUnitEnable = newUnit.enabled;
            // An unchanged unit still reloads the grid and flags a save, but only when both flags
            // are set.
            if (JalvirixSM.SMUnitsEqual(newUnit, mExternal._unitList[unitIndex]))
            {
                if (updateGridView && updateSaveRow)
                {
                    UpdateSignalsGridView.Invoke("", e);
                    UpdateNeedSave.Invoke("", e);
                }
                return;
            }

            // The list must hold the new unit before UpdateOUSignals runs, since that method reads
            // the enabled state at this position.
            mExternal._unitList[unitIndex] = newUnit;
            if (!mExternal._unitList[unitIndex].enabled)
            {
                DeleteUnitSignals(mExternal._unitList[unitIndex]);
                UpdateOUSignals(prevOUIndex, newOUIndex, unitIndex);
            }
            else if (newUnitEnable && !prevUnitEnable)
            {
                // The outdoor-unit row comes first: CalculteIdToInsert then counts it among the
                // rows with unitID -1 and places the unit's block after it.
                UpdateOUSignals(prevOUIndex, newOUIndex, unitIndex);
                CreateUnitSignals(mExternal._unitList[unitIndex]);
            }


            // Counts are refreshed from the real list lengths after rows were added or removed.
            mInternal.ObjectsCount = mInternal.MbsObjects.Count;
            mExternal.objectsCount = mExternal._smObjects.Count;

            if (updateGridView)
            {
                UpdateSignalsGridView.Invoke("", e);
            }

            UpdateNeedSave.Invoke("", e);

        }
        private void ModifyUnit(object sender, EventArgs e)
        {
            // Handles edits to a unit such as a type or outdoor-unit change. The new definition is
            // always stored, but a disabled unit stops there without a save flag. For an enabled
            // unit, its rows are deleted, the outdoor-unit rows are adjusted for the old and new
            // outdoor unit, and the rows are rebuilt for the new type, with enabled states taken
            // from AddressesStorer.
            MyEventArgs args = (MyEventArgs)e;
            SMUnit newUnit = new SMUnit((SMUnit)sender);
            int unitIndex = (int)args.Args[0];
            bool updateGridView = (bool)args.Args[1];
            int prevOUIndex = mExternal._unitList[unitIndex].outdoorUnit;
            int newOUIndex = newUnit.outdoorUnit;

            if (JalvirixSM.SMUnitsEqual(newUnit, mExternal._unitList[unitIndex]))
            {
                return;
            }

            mExternal._unitList[unitIndex] = newUnit;
            if (!newUnit.enabled)
            {
                return;
            }
            DeleteUnitSignals(mExternal._unitList[unitIndex]);
            UpdateOUSignals(prevOUIndex, newOUIndex, unitIndex);
            CreateUnitSignals(mExternal._unitList[unitIndex]);


            mInternal.ObjectsCount = mInternal.MbsObjects.Count;
            mExternal.objectsCount = mExternal._smObjects.Count;

            if (updateGridView)
            {
                UpdateSignalsGridView.Invoke("", e);
            }

            UpdateNeedSave.Invoke("", e);

        }

        private void UpdateTemperatureMode(object sender, EventArgs e)
        {
            // Changing the temperature unit rebuilds every row so that names and allowed-value
            // texts show the new unit. Both row lists are snapshotted first, and after the rebuild
            // each enabled flag is copied back onto the matching new row.
            mExternal.temperatureMode = (SMTemperatureMode)sender;
            List<MbsObject> _userMBSObjects = mInternal.MbsObjects.ToList();
            List<SMObject> _userSMObjects = mExternal._smObjects.ToList();
            // InitializeUnits already reloads the grid and flags a save. The broadcast rows are
            // rebuilt too, because the broadcast setpoint name also depends on the temperature
            // unit.
            InitializeUnits(mExternal._unitList, new EventArgs());
            InitializeBroadcastSignals();
            // Restore user selection
            RestoreUserConfig(_userMBSObjects, _userSMObjects);
            UpdateNeedSave.Invoke("", e);
        }


        /// <summary>
        /// Reinitializes the units and their signals
        /// </summary>
        /// <param name="sender">List of units to be initialized</param>
        /// <param name="e"></param>
        private void InitializeUnits(object sender, EventArgs e)
        {
            // Rebuilds all unit and outdoor-unit rows from the given list and leaves the broadcast
            // rows in place. Rows with a unit or an outdoor unit are deleted in descending
            // configID. Outdoor-unit rows are then recreated for the distinct outdoor units of
            // enabled units, and finally each enabled unit's block is inserted.
            List<SMUnit> newUnitList = (List<SMUnit>)sender;
            mExternal._unitList = newUnitList.ToList();
            foreach (SMObject currentObject in mExternal._smObjects.Where(x => x.unitID != -1 || x.OUid != -1).ToList().OrderByDescending((SMObject x) => x.configID).ToList())
            {
                DeleteObject(currentObject.configID);
            }
            InitializeOUSignals();
            foreach (SMUnit currentUnit in mExternal._unitList)
            {
                if (currentUnit.enabled)
                {
                    CreateUnitSignals(currentUnit);
                    mInternal.ObjectsCount = mInternal.MbsObjects.Count;
                    mExternal.objectsCount = mExternal._smObjects.Count;
                }
            }

            UpdateSignalsGridView.Invoke("", e);
            UpdateNeedSave.Invoke("", e);
        }

        private void InitializeBroadcastSignals()
        {
            // Replaces the broadcast rows, those with neither unit nor outdoor unit, with a fresh
            // set of 21 at the head of the table, then flags a save and reloads the grid.
            DeleteBroadcastSignals();
            CreateBroadcastSignals();
            mInternal.ObjectsCount = mInternal.MbsObjects.Count;
            mExternal.objectsCount = mExternal._smObjects.Count;
            UpdateNeedSave.Invoke("", new EventArgs());
            UpdateSignalsGridView.Invoke("", new EventArgs());
        }
        /// <summary>
        /// Creates the broadcast signals, updates the offset in the others, and orders the list
        /// </summary>
        public void CreateBroadcastSignals()
        {
            // Inserts the broadcast block at config position 0. Both protocols get
            // IncrementIdxConfig with the position just before the insertion point and the row
            // count. The new rows are created with IDs 0..20, and both lists are then sorted by
            // configID so positions match IDs again.
            int configOffset = CalculteIdToInsertBroadcast();
            int signalsToAdd = GetSignalsToAddBroadcast();
            mInternal.IncrementIdxConfig(configOffset - 1, signalsToAdd);
            mExternal.IncrementIdxConfig(configOffset - 1, signalsToAdd);
            CreateSignalsWithParamsBroadcast(configOffset);
            mInternal.MbsObjects = mInternal.MbsObjects.OrderBy(x => x.configID).ToList();
            mExternal._smObjects = mExternal._smObjects.OrderBy(x => x.configID).ToList();
        }
        /// <summary>
        /// Must equal the number of rows CreateSignalsWithParamsBroadcast creates, which is 21.
        /// </summary>
        private int GetSignalsToAddBroadcast()
        {
            return GLOBAL_SIGNALS_COUNT;
        }

        /// <summary>
        /// The broadcast block always starts at position 0.
        /// </summary>
        private int CalculteIdToInsertBroadcast()
        {
            return 0;
        }
        /// <summary>
        /// Deletes the broadcast signals
        /// </summary>
        private void DeleteBroadcastSignals()
        {
            // Deleting in descending configID keeps the remaining IDs valid while DeleteObject
            // renumbers after each removal.
            foreach (SMObject currentObject in mExternal._smObjects.Where(x => x.unitID == -1 && x.OUid == -1).ToList().OrderByDescending((SMObject x) => x.configID).ToList())
            {
                DeleteObject(currentObject.configID);
            }

        }



        private void ModifyUnitNoUpdate(object sender, EventArgs e)
        {
            // Stores a changed unit definition without touching any row or reloading the grid; it
            // only flags a save, and only when the unit actually differs.
            MyEventArgs args = (MyEventArgs)e;
            SMUnit newUnit = new SMUnit((SMUnit)sender);
            int unitIndex = (int)args.Args[0];
            if (JalvirixSM.SMUnitsEqual(newUnit, mExternal._unitList[unitIndex]))
            {
                return;
            }
            mExternal._unitList[unitIndex] = newUnit;
            UpdateNeedSave.Invoke("", e);
        }

        private void DeleteUnitSignals(SMUnit unit)
        {
            // Deletes every row whose unitID equals the unit's idx, highest configID first.
            int unitIndex = unit.idx;
            foreach (SMObject currentObject in mExternal._smObjects.Where(x => x.unitID == unitIndex).ToList().OrderByDescending((SMObject x) => x.configID).ToList())
            {
                DeleteObject(currentObject.configID);
            }
        }

        public void CreateUnitSignals(SMUnit unit)
        {
            // Inserts a unit's block after the last row of any lower-numbered unit; broadcast and
            // outdoor-unit rows count as lower because their unitID is -1. GetSignalsToAdd sizes
            // the gap and CreateSignalsWithParams fills it, so the two must agree for every unit
            // type. Example: with 21 broadcast rows, one outdoor-unit row and unit 0's 20 rows at
            // 0..41, unit 1 starts at 42.
            int configOffset = CalculteIdToInsert(unit.idx);
            int signalsToAdd = GetSignalsToAdd(unit);
            mInternal.IncrementIdxConfig(configOffset - 1, signalsToAdd);
            mExternal.IncrementIdxConfig(configOffset - 1, signalsToAdd);
            CreateSignalsWithParams(unit, configOffset);
            mInternal.MbsObjects = mInternal.MbsObjects.OrderBy(x => x.configID).ToList();
            mExternal._smObjects = mExternal._smObjects.OrderBy(x => x.configID).ToList();
        }

        private void CreateSignalsWithParams(SMUnit unit, int configID = -1)
        {
            // Creates the Modbus rows first and the SM rows second, both starting at the same
            // config position, so each pair shares a configID. The type tests and their order must
            // match between the two passes and GetSignalsToAdd. An IU gets 20 rows, an AHU 12, a
            // CHILLER 10 and an ERV 9. With no position given (-1), each pass appends at the end
            // of its own list.
            int i;
            if (configID == -1)
            {
                i = mInternal.MbsObjects.Count;
            }
            else
            {
                i = configID;
            }
            if (unit.type != SmUnitType.ERV)
            {
                // Arguments after the config position: length 16 bits, format, bit 255, the
                // readWrite code, fixed, not virtual, a conversion ID (-1 for none) and not
                // inverted. Setpoint rows use format 1 and conversion ID 7.
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_ONOFF, i++, 16, 0, 255, 2, true, false, -1, false);

                if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU)
                {
                    CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_MODE_IUAHU, i++, 16, 0, 255, 2, true, false, -1, false);
                }
                else if (unit.type == SmUnitType.HE)
                {
                    CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_MODE_HE, i++, 16, 0, 255, 2, true, false, -1, false);
                }
                else if (unit.type == SmUnitType.EHS || unit.type == SmUnitType.ERV_PLUS)
                {
                    CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_MODE_EHSERVPLUS, i++, 16, 0, 255, 2, true, false, -1, false);
                }
                else if (unit.type == SmUnitType.CHILLER)
                {
                    CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_MODE_CHL, i++, 16, 0, 255, 2, true, false, -1, false);
                }

            }
            if (unit.type == SmUnitType.IU)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_FANSPEED, i++, 16, 0, 255, 2, true, false, -1, false);
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_VANEPOSITION, i++, 16, 0, 255, 2, true, false, -1, false);
            }
            // EHS units get the setpoint and ambient rows only when their temperature sensor is
            // enabled; IU and AHU always get them.
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU || (unit.type == SmUnitType.EHS && unit.tempSensor == SmTempSensor.ENABLED))
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_TEMPSETPOINT, i++, 16, 1, 255, 2, true, false, 7, false);
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_AMBTEMP, i++, 16, 1, 255, 0, true, false, -1, false);
            }
            if (unit.type == SmUnitType.IU)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_DISCH_SETPOINT_COOL_IU, i++, 16, 1, 255, 2, true, false, 7, false);
            }
            else if (unit.type == SmUnitType.AHU)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_DISCH_SETPOINT_COOL_AHU, i++, 16, 1, 255, 2, true, false, 7, false);
            }
            if (unit.type == SmUnitType.IU)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_DISCH_SETPOINT_HEAT_IU, i++, 16, 1, 255, 2, true, false, 7, false);
            }
            else if (unit.type == SmUnitType.AHU)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_DISCH_SETPOINT_HEAT_AHU, i++, 16, 1, 255, 2, true, false, 7, false);
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_DISCH_SETPOINT_CURRTEMP, i++, 16, 1, 255, 0, true, false, -1, false);
            }
            // The error code, communication status, remote-control disablement and unit type rows
            // are created for every unit type.
            CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_UNITERRORCODE, i++, 16, 1, 255, 0, true, false, -1, false);
            if (unit.type == SmUnitType.CHILLER)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_ERROR_SLAVE_CHILLER, i++, 16, 0, 255, 0, true, false, -1, false);
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_SLAVE_CHILLER_INERROR, i++, 16, 0, 255, 0, true, false, -1, false);
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU || unit.type == SmUnitType.ERV || unit.type == SmUnitType.ERV_PLUS)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_FILTERALARM, i++, 16, 0, 255, 0, true, false, -1, false);
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.ERV || unit.type == SmUnitType.ERV_PLUS)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_FILTERRESET, i++, 16, 0, 255, 1, true, false, 1, false);
            }
            CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_COMMSTATUS, i++, 16, 0, 255, 0, true, false, -1, false);
            CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_RCDISABLEMENT, i++, 16, 0, 255, 2, true, false, -1, false);
            if (unit.type == SmUnitType.IU)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_BUZZERSOUND_ON, i++, 16, 0, 255, 1, true, false, 0, false);
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_BUZZERSOUND_OFF, i++, 16, 0, 255, 1, true, false, 1, false);
            }
            CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_UNIT_TYPE, i++, 16, 0, 255, 0, true, false, -1, false);
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_HOTWATER_ONOFF, i++, 16, 0, 255, 2, true, false, -1, false);
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_HOTWATER_MODE_HEHT, i++, 16, 0, 255, 2, true, false, -1, false);
            }
            else if (unit.type == SmUnitType.EHS)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_HOTWATER_MODE_EHS, i++, 16, 0, 255, 2, true, false, -1, false);
            }
            if (unit.type == SmUnitType.HE)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_HOTWATER_SETPOINT_HE, i++, 16, 1, 255, 2, true, false, 7, false);
            }
            else if (unit.type == SmUnitType.HT)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_HOTWATER_SETPOINT_HT, i++, 16, 1, 255, 2, true, false, 7, false);
            }
            else if (unit.type == SmUnitType.EHS)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_HOTWATER_SETPOINT_EHS, i++, 16, 1, 255, 2, true, false, 7, false);
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_HOTWATER_CURRTEMP, i++, 16, 1, 255, 0, true, false, -1, false);
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_WATERIN_TEMP, i++, 16, 1, 255, 0, true, false, -1, false);
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_WATEROUT_TEMP, i++, 16, 1, 255, 0, true, false, -1, false);
            }
            if (unit.type == SmUnitType.HE)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_WATEROUT_SETPOINT_HE, i++, 16, 1, 255, 2, true, false, 7, false);
            }
            else if (unit.type == SmUnitType.HT)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_WATEROUT_SETPOINT_HT, i++, 16, 1, 255, 2, true, false, 7, false);
            }
            else if (unit.type == SmUnitType.EHS)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_WATEROUT_SETPOINT_EHS, i++, 16, 1, 255, 2, true, false, 7, false);
            }
            else if (unit.type == SmUnitType.CHILLER)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_WATEROUT_SETPOINT_CHILL, i++, 16, 1, 255, 2, true, false, 7, false);
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_WATEROUT_AVERAGE_TEMP, i++, 16, 1, 255, 0, true, false, -1, false);
            }
            if (unit.type == SmUnitType.ERV || unit.type == SmUnitType.ERV_PLUS)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_VENT_ONOFF, i++, 16, 0, 255, 2, true, false, -1, false);

                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_VENT_MODE, i++, 16, 0, 255, 2, true, false, -1, false);
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_VENT_FANSPEED, i++, 16, 0, 255, 2, true, false, -1, false);
            }

            if (unit.type == SmUnitType.IU)
            {
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_WINDFREE, i++, 16, 0, 255, 2, true, false, -1, false);
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_AIR_CLEAN, i++, 16, 0, 255, 2, true, false, -1, false);
                CreateSMMBSObject(unit.idx, -1, SIG_MBS_SM_360CST_AIR_FLOW_DIRECTION, i++, 16, 0, 255, 2, true, false, -1, false);
            }


            // Second pass: the counter restarts so the SM rows reuse the config positions of the
            // Modbus rows just created.
            if (configID == -1)
            {
                i = mExternal._smObjects.Count;
            }
            else
            {
                i = configID;
            }
            if (unit.type != SmUnitType.ERV)
            {
                // Arguments are evaluated left to right, so the first two receive the same
                // position and i advances once per call. In each call the eighth argument is the
                // signal constant of the Modbus row created at that position; for On/Off both
                // numeric arguments are 0.
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, SIG_MBS_SM_ONOFF, 0);
                if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU)
                {
                    mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, 1, SIG_MBS_SM_MODE_IUAHU);
                }
                else if (unit.type == SmUnitType.HE)
                {
                    mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, 1, SIG_MBS_SM_MODE_HE);
                }
                else if (unit.type == SmUnitType.EHS || unit.type == SmUnitType.ERV_PLUS)
                {
                    mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, 1, SIG_MBS_SM_MODE_EHSERVPLUS);
                }
                else if (unit.type == SmUnitType.CHILLER)
                {
                    mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, 1, SIG_MBS_SM_MODE_CHL);
                }

            }
            if (unit.type == SmUnitType.IU)
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, 3, SIG_MBS_SM_FANSPEED);
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, 4, SIG_MBS_SM_VANEPOSITION);
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU || (unit.type == SmUnitType.EHS && unit.tempSensor == SmTempSensor.ENABLED))
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, SIG_MBS_SM_MODE_IUAHU, SIG_MBS_SM_TEMPSETPOINT, -1, 7, true);
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, 5, SIG_MBS_SM_AMBTEMP, -1, 7, true);
            }
            if (unit.type == SmUnitType.IU)
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, 6, SIG_MBS_SM_DISCH_SETPOINT_COOL_IU, -1, 7, true);
            }
            else if (unit.type == SmUnitType.AHU)
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, 6, SIG_MBS_SM_DISCH_SETPOINT_COOL_AHU, -1, 7, true);
            }
            if (unit.type == SmUnitType.IU)
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, SIG_MBS_SM_VANEPOSITION, SIG_MBS_SM_DISCH_SETPOINT_HEAT_IU, -1, 7, true);
            }
            else if (unit.type == SmUnitType.AHU)
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, SIG_MBS_SM_VANEPOSITION, SIG_MBS_SM_DISCH_SETPOINT_HEAT_AHU, -1, 7, true);
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU)
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, 8, SIG_MBS_SM_DISCH_SETPOINT_CURRTEMP, -1, 7, true);
            }
            mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, 9, SIG_MBS_SM_UNITERRORCODE);
            if (unit.type == SmUnitType.CHILLER)
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, SIG_MBS_SM_DISCH_SETPOINT_COOL_IU, SIG_MBS_SM_ERROR_SLAVE_CHILLER);
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, SIG_MBS_SM_DISCH_SETPOINT_COOL_AHU, SIG_MBS_SM_SLAVE_CHILLER_INERROR);
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU || unit.type == SmUnitType.ERV || unit.type == SmUnitType.ERV_PLUS)
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, SIG_MBS_SM_DISCH_SETPOINT_HEAT_IU, SIG_MBS_SM_FILTERALARM);
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.ERV || unit.type == SmUnitType.ERV_PLUS)
            {
                // Filter reset passes false as the sixth argument, as the two buzzer rows do;
                // every other unit row passes true.
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, false, SIG_MBS_SM_DISCH_SETPOINT_HEAT_AHU, SIG_MBS_SM_FILTERRESET, -1, 1, true);
            }
            mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, SIG_MBS_SM_DISCH_SETPOINT_CURRTEMP, SIG_MBS_SM_COMMSTATUS);
            mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, SIG_MBS_SM_UNITERRORCODE, SIG_MBS_SM_RCDISABLEMENT);
            if (unit.type == SmUnitType.IU)
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, false, 16, SIG_MBS_SM_BUZZERSOUND_ON);
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, false, 16, SIG_MBS_SM_BUZZERSOUND_OFF);
            }
            mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, SIG_MBS_SM_SLAVE_CHILLER_INERROR, SIG_MBS_SM_UNIT_TYPE);
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, SIG_MBS_SM_FILTERALARM, SIG_MBS_SM_HOTWATER_ONOFF);
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT)
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, SIG_MBS_SM_FILTERRESET, SIG_MBS_SM_HOTWATER_MODE_HEHT);
            }
            else if (unit.type == SmUnitType.EHS)
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, SIG_MBS_SM_FILTERRESET, SIG_MBS_SM_HOTWATER_MODE_EHS);
            }
            if (unit.type == SmUnitType.HE)
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, SIG_MBS_SM_COMMSTATUS, SIG_MBS_SM_HOTWATER_SETPOINT_HE, -1, 7, true);
            }
            else if (unit.type == SmUnitType.HT)
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, SIG_MBS_SM_COMMSTATUS, SIG_MBS_SM_HOTWATER_SETPOINT_HT, -1, 7, true);
            }
            else if (unit.type == SmUnitType.EHS)
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, SIG_MBS_SM_COMMSTATUS, SIG_MBS_SM_HOTWATER_SETPOINT_EHS, -1, 7, true);
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, SIG_MBS_SM_RCDISABLEMENT, SIG_MBS_SM_HOTWATER_CURRTEMP, -1, 7, true);
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, SIG_MBS_SM_BUZZERSOUND_ON, SIG_MBS_SM_WATERIN_TEMP, -1, 7, true);
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, SIG_MBS_SM_BUZZERSOUND_OFF, SIG_MBS_SM_WATEROUT_TEMP, -1, 7, true);
            }
            if (unit.type == SmUnitType.HE)
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, 24, SIG_MBS_SM_WATEROUT_SETPOINT_HE, -1, 7, true);
            }
            else if (unit.type == SmUnitType.HT)
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, 24, SIG_MBS_SM_WATEROUT_SETPOINT_HT, -1, 7, true);
            }
            else if (unit.type == SmUnitType.EHS)
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, 24, SIG_MBS_SM_WATEROUT_SETPOINT_EHS, -1, 7, true);
            }
            else if (unit.type == SmUnitType.CHILLER)
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, 24, SIG_MBS_SM_WATEROUT_SETPOINT_CHILL, -1, 7, true);
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, 25, SIG_MBS_SM_WATEROUT_AVERAGE_TEMP, -1, 7, true);
            }
            if (unit.type == SmUnitType.ERV || unit.type == SmUnitType.ERV_PLUS)
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, 26, SIG_MBS_SM_VENT_ONOFF);
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, 27, SIG_MBS_SM_VENT_MODE);
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, 28, SIG_MBS_SM_VENT_FANSPEED);
            }

            if (unit.type == SmUnitType.IU)
            {
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, 33, SIG_MBS_SM_WINDFREE);
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, 32, SIG_MBS_SM_AIR_CLEAN);
                mExternal.CreateSMObject(i, i++, unit.idx, false, true, true, 34, SIG_MBS_SM_360CST_AIR_FLOW_DIRECTION);
            }

        }
        /// <summary>
        /// Creates the 21 broadcast rows in a fixed order, Modbus side first and then the SM side
        /// at the same positions. All of them are fixed and virtual. Command rows use readWrite 2,
        /// each with its own conversion ID.
        /// </summary>
        private void CreateSignalsWithParamsBroadcast(int position)
        {
            int i;
            if (position == -1)
            {
                i = mInternal.MbsObjects.Count;
            }
            else
            {
                i = position;
            }
            CreateSMMBSObject(-1, -1, SIG_MBS_SM_GLOBAL_ON, i++, 16, 0, 255, 2, true, true, 1, false);
            CreateSMMBSObject(-1, -1, SIG_MBS_SM_GLOBAL_OFF, i++, 16, 0, 255, 2, true, true, 0, false);
            CreateSMMBSObject(-1, -1, SIG_MBS_SM_GLOBAL_MODE_AUTO, i++, 16, 0, 255, 2, true, true, 0, false);
            CreateSMMBSObject(-1, -1, SIG_MBS_SM_GLOBAL_MODE_HEAT, i++, 16, 0, 255, 2, true, true, 1, false);
            CreateSMMBSObject(-1, -1, SIG_MBS_SM_GLOBAL_MODE_DRY, i++, 16, 0, 255, 2, true, true, 2, false);
            CreateSMMBSObject(-1, -1, SIG_MBS_SM_GLOBAL_MODE_FAN, i++, 16, 0, 255, 2, true, true, 3, false);
            CreateSMMBSObject(-1, -1, SIG_MBS_SM_GLOBAL_MODE_COOL, i++, 16, 0, 255, 2, true, true, 4, false);
            CreateSMMBSObject(-1, -1, SIG_MBS_SM_GLOBAL_MODE_COOLSTG, i++, 16, 0, 255, 2, true, true, 5, false);
            CreateSMMBSObject(-1, -1, SIG_MBS_SM_GLOBAL_MODE_HEATSTG, i++, 16, 0, 255, 2, true, true, 6, false);
            CreateSMMBSObject(-1, -1, SIG_MBS_SM_GLOBAL_FAN_AUTO, i++, 16, 0, 255, 2, true, true, 0, false);
            CreateSMMBSObject(-1, -1, SIG_MBS_SM_GLOBAL_FAN_LOW, i++, 16, 0, 255, 2, true, true, 1, false);
            CreateSMMBSObject(-1, -1, SIG_MBS_SM_GLOBAL_FAN_MID, i++, 16, 0, 255, 2, true, true, 2, false);
            CreateSMMBSObject(-1, -1, SIG_MBS_SM_GLOBAL_FAN_HIGH, i++, 16, 0, 255, 2, true, true, 3, false);
            CreateSMMBSObject(-1, -1, SIG_MBS_SM_GLOBAL_VANES_ON, i++, 16, 0, 255, 2, true, true, 1, false);
            CreateSMMBSObject(-1, -1, SIG_MBS_SM_GLOBAL_VANES_OFF, i++, 16, 0, 255, 2, true, true, 0, false);
            CreateSMMBSObject(-1, -1, SIG_MBS_SM_GLOBAL_SETPOINT, i++, 16, 0, 255, 2, true, true, 7, false);
            CreateSMMBSObject(-1, -1, SIG_MBS_SM_GLOBAL_VENT_ON, i++, 16, 0, 255, 2, true, true, 1, false);
            CreateSMMBSObject(-1, -1, SIG_MBS_SM_GLOBAL_VENT_OFF, i++, 16, 0, 255, 2, true, true, 0, false);
            CreateSMMBSObject(-1, -1, SIG_MBS_SM_GLOBAL_HOTWATER_ON, i++, 16, 0, 255, 2, true, true, 1, false);
            CreateSMMBSObject(-1, -1, SIG_MBS_SM_GLOBAL_HOTWATER_OFF, i++, 16, 0, 255, 2, true, true, 0, false);
            // Created last, and the only broadcast row with readWrite 0 and no conversion; its SM
            // partner is the only broadcast SM row whose sixth argument is true.
            CreateSMMBSObject(-1, -1, SIG_MBS_SM_GLOBAL_OU_ADDR_ERR, i++, 16, 0, 255, 0, true, true, -1, false);


            if (position == -1)
            {
                i = mInternal.MbsObjects.Count;
            }
            else
            {
                i = position;
            }

            // SM partners of the broadcast rows in the same order, each with unit -1 and the
            // fourth argument true. Commands of one kind share the seventh argument; e.g. the four
            // fan-speed rows all pass 3.
            mExternal.CreateSMObject(i, i++, -1, true, true, false, 1, SIG_MBS_SM_GLOBAL_ON);
            mExternal.CreateSMObject(i, i++, -1, true, true, false, 1, SIG_MBS_SM_GLOBAL_OFF);
            mExternal.CreateSMObject(i, i++, -1, true, true, false, SIG_MBS_SM_MODE_IUAHU, SIG_MBS_SM_GLOBAL_MODE_AUTO);
            mExternal.CreateSMObject(i, i++, -1, true, true, false, SIG_MBS_SM_MODE_IUAHU, SIG_MBS_SM_GLOBAL_MODE_HEAT);
            mExternal.CreateSMObject(i, i++, -1, true, true, false, SIG_MBS_SM_MODE_IUAHU, SIG_MBS_SM_GLOBAL_MODE_DRY);
            mExternal.CreateSMObject(i, i++, -1, true, true, false, SIG_MBS_SM_MODE_IUAHU, SIG_MBS_SM_GLOBAL_MODE_FAN);
            mExternal.CreateSMObject(i, i++, -1, true, true, false, SIG_MBS_SM_MODE_IUAHU, SIG_MBS_SM_GLOBAL_MODE_COOL);
            mExternal.CreateSMObject(i, i++, -1, true, true, false, 2, SIG_MBS_SM_GLOBAL_MODE_COOLSTG);
            mExternal.CreateSMObject(i, i++, -1, true, true, false, 2, SIG_MBS_SM_GLOBAL_MODE_HEATSTG);
            mExternal.CreateSMObject(i, i++, -1, true, true, false, 3, SIG_MBS_SM_GLOBAL_FAN_AUTO);
            mExternal.CreateSMObject(i, i++, -1, true, true, false, 3, SIG_MBS_SM_GLOBAL_FAN_LOW);
            mExternal.CreateSMObject(i, i++, -1, true, true, false, 3, SIG_MBS_SM_GLOBAL_FAN_MID);
            mExternal.CreateSMObject(i, i++, -1, true, true, false, 3, SIG_MBS_SM_GLOBAL_FAN_HIGH);
            mExternal.CreateSMObject(i, i++, -1, true, true, false, 4, SIG_MBS_SM_GLOBAL_VANES_ON);
            mExternal.CreateSMObject(i, i++, -1, true, true, false, 4, SIG_MBS_SM_GLOBAL_VANES_OFF);
            mExternal.CreateSMObject(i, i++, -1, true, true, false, 5, SIG_MBS_SM_GLOBAL_SETPOINT);
            mExternal.CreateSMObject(i, i++, -1, true, true, false, 6, SIG_MBS_SM_GLOBAL_VENT_ON);
            mExternal.CreateSMObject(i, i++, -1, true, true, false, 6, SIG_MBS_SM_GLOBAL_VENT_OFF);
            mExternal.CreateSMObject(i, i++, -1, true, true, false, 7, SIG_MBS_SM_GLOBAL_HOTWATER_ON);
            mExternal.CreateSMObject(i, i++, -1, true, true, false, 7, SIG_MBS_SM_GLOBAL_HOTWATER_OFF);
            mExternal.CreateSMObject(i, i++, -1, true, true, true, SIG_MBS_SM_ONOFF, SIG_MBS_SM_GLOBAL_OU_ADDR_ERR);
        }

        /// <summary>
        /// Creates one Modbus row at the given config position and uses that position for both IDs.
        /// Its enabled state comes from AddressesStorer.GetActiveFromUnit for that signal, unit and
        /// outdoor unit, and its address from GetAddressFromSignal. The description is the signal
        /// name followed by the allowed values in brackets, e.g. "On/Off (On/Off: 0-Off, 1-On)".
        /// </summary>
        private void CreateSMMBSObject(int unitIdx, int OUIndex, int idxSignal, int idxConfigOffset, int lenBits, int format, int bit, int readWrite, bool isFixed, bool isVirtual, int conversionID = -1, bool conversionInverted = false)
        {
            bool activeAddress = AddressesStorer.GetActiveFromUnit(true, idxSignal, unitIdx, OUIndex);
            mInternal.CreateMBSObject(idxConfigOffset, idxConfigOffset, GetSignalName(unitIdx, OUIndex, idxSignal, mExternal.temperatureMode) + " (" + GetAllowedValues(unitIdx, OUIndex, idxSignal, mExternal.temperatureMode) + ")", activeAddress, lenBits, format, GetAddressFromSignal(idxSignal, unitIdx, OUIndex), bit, readWrite, isFixed, isVirtual, false, conversionID, conversionInverted);
        }

        /// <summary>
        /// In CUSTOM mode, a stored user address for this signal, unit and outdoor unit wins.
        /// Otherwise a unit signal gets (unit index + 1) * 100 plus a per-signal offset from 0 to
        /// 40, so unit 0 uses 100..140 and unit 4 uses 500..540. An outdoor-unit row gets its
        /// outdoor unit index, and a broadcast row gets its own signal ID.
        /// </summary>
        private int GetAddressFromSignal(int signalIndex, int unitIdx, int ouIndex)
        {
            if ((mInternal.AddressMode == MBSAddressMode.CUSTOM) && AddressesStorer.Contains(signalIndex, unitIdx, ouIndex, -1, true))
            {
                return Convert.ToInt32(AddressesStorer.GetAddress(signalIndex, unitIdx, ouIndex, -1, true));
            }
            int address;
            if (unitIdx != -1)
            {
                // Example: unit 2's ambient temperature is 300 + 5 = 305, and its On/Off row sits
                // at the base 300.
                address = (unitIdx + 1) * 100;
                switch (signalIndex)
                {
                    case SIG_MBS_SM_ONOFF:
                        address = address;
                        break;
                    // The four mode signals share offset 1; a unit only ever gets one of them,
                    // chosen by type in CreateSignalsWithParams.
                    case SIG_MBS_SM_MODE_IUAHU:
                        address += 1;
                        break;
                    case SIG_MBS_SM_MODE_HE:
                        address += 1;
                        break;
                    case SIG_MBS_SM_MODE_EHSERVPLUS:
                        address += 1;
                        break;
                    case SIG_MBS_SM_MODE_CHL:
                        address += 1;
                        break;
                    case SIG_MBS_SM_FANSPEED:
                        address += 2;
                        break;
                    case SIG_MBS_SM_VANEPOSITION:
                        address += 3;
                        break;
                    case SIG_MBS_SM_TEMPSETPOINT:
                        address += 4;
                        break;
                    case SIG_MBS_SM_AMBTEMP:
                        address += 5;
                        break;
                    case SIG_MBS_SM_DISCH_SETPOINT_COOL_IU:
                        address += 6;
                        break;
                    case SIG_MBS_SM_DISCH_SETPOINT_COOL_AHU:
                        address += 7;
                        break;
                    case SIG_MBS_SM_DISCH_SETPOINT_HEAT_IU:
                        address += 8;
                        break;
                    case SIG_MBS_SM_DISCH_SETPOINT_HEAT_AHU:
                        address += 9;
                        break;
                    case SIG_MBS_SM_DISCH_SETPOINT_CURRTEMP:
                        address += 10;
                        break;
                    case SIG_MBS_SM_UNITERRORCODE:
                        address += 11;
                        break;
                    case SIG_MBS_SM_ERROR_SLAVE_CHILLER:
                        address += 12;
                        break;
                    case SIG_MBS_SM_SLAVE_CHILLER_INERROR:
                        address += 13;
                        break;
                    case SIG_MBS_SM_FILTERALARM:
                        address += 14;
                        break;
                    case SIG_MBS_SM_FILTERRESET:
                        address += 15;
                        break;
                    case SIG_MBS_SM_COMMSTATUS:
                        address += 16;
                        break;
                    case SIG_MBS_SM_RCDISABLEMENT:
                        address += 17;
                        break;
                    case SIG_MBS_SM_BUZZERSOUND_ON:
                        address += 18;
                        break;
                    case SIG_MBS_SM_BUZZERSOUND_OFF:
                        address += 19;
                        break;
                    case SIG_MBS_SM_UNIT_TYPE:
                        address += 20;
                        break;
                    case SIG_MBS_SM_HOTWATER_ONOFF:
                        address += 21;
                        break;
                    case SIG_MBS_SM_HOTWATER_MODE_HEHT:
                        address += 22;
                        break;
                    case SIG_MBS_SM_HOTWATER_MODE_EHS:
                        address += 23;
                        break;
                    case SIG_MBS_SM_HOTWATER_SETPOINT_HE:
                        address += 24;
                        break;
                    case SIG_MBS_SM_HOTWATER_SETPOINT_HT:
                        address += 25;
                        break;
                    case SIG_MBS_SM_HOTWATER_SETPOINT_EHS:
                        address += 26;
                        break;
                    case SIG_MBS_SM_HOTWATER_CURRTEMP:
                        address += 27;
                        break;
                    case SIG_MBS_SM_WATERIN_TEMP:
                        address += 28;
                        break;
                    case SIG_MBS_SM_WATEROUT_TEMP:
                        address += 29;
                        break;
                    case SIG_MBS_SM_WATEROUT_SETPOINT_HE:
                        address += 30;
                        break;
                    case SIG_MBS_SM_WATEROUT_SETPOINT_HT:
                        address += 31;
                        break;
                    case SIG_MBS_SM_WATEROUT_SETPOINT_EHS:
                        address += 32;
                        break;
                    case SIG_MBS_SM_WATEROUT_SETPOINT_CHILL:
                        address += 33;
                        break;
                    case SIG_MBS_SM_WATEROUT_AVERAGE_TEMP:
                        address += 34;
                        break;
                    case SIG_MBS_SM_VENT_ONOFF:
                        address += 35;
                        break;
                    case SIG_MBS_SM_VENT_MODE:
                        address += 36;
                        break;
                    case SIG_MBS_SM_VENT_FANSPEED:
                        address += 37;
                        break;
                    case SIG_MBS_SM_WINDFREE:
                        address += 38;
                        break;
                    case SIG_MBS_SM_AIR_CLEAN:
                        address += 39;
                        break;
                    case SIG_MBS_SM_360CST_AIR_FLOW_DIRECTION:
                        // Adds the value of SIG_MBS_SM_VENT_MODE, 40, giving offset 40, e.g.
                        // address 140 for unit 0.
                        address += SIG_MBS_SM_VENT_MODE;
                        break;
                }
            }
            else if ((ouIndex != -1))
            {
                address = ouIndex;
            }
            else
            {
                address = signalIndex;
            }
            return address;
        }

        /// <summary>
        /// Returns the number of signals to be created for a unit
        /// </summary>
        /// <param name="unit">Unit whose signals are created</param>
        private int GetSignalsToAdd(SMUnit unit)
        {
            // Counts rows with the same type tests, in the same order, as CreateSignalsWithParams,
            // one increment per row created there. The result is the gap opened by
            // IncrementIdxConfig, so a row added to one method has to be added to the other.
            // Worked counts: IU 20, AHU 12, CHILLER 10, ERV 9.
            int toAdd = 0;
            if (unit.type != SmUnitType.ERV)
            {
                toAdd++;

                if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU)
                {
                    toAdd++;
                }
                else if (unit.type == SmUnitType.HE)
                {
                    toAdd++;
                }
                else if (unit.type == SmUnitType.EHS || unit.type == SmUnitType.ERV_PLUS)
                {
                    toAdd++;
                }
                else if (unit.type == SmUnitType.CHILLER)
                {
                    toAdd++;
                }

            }
            if (unit.type == SmUnitType.IU)
            {
                toAdd++;
                toAdd++;
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU || (unit.type == SmUnitType.EHS && unit.tempSensor == SmTempSensor.ENABLED))
            {
                toAdd++;
                toAdd++;
            }
            if (unit.type == SmUnitType.IU)
            {
                toAdd++;
            }
            else if (unit.type == SmUnitType.AHU)
            {
                toAdd++;
            }
            if (unit.type == SmUnitType.IU)
            {
                toAdd++;
            }
            else if (unit.type == SmUnitType.AHU)
            {
                toAdd++;
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU)
            {
                toAdd++;
            }
            toAdd++;
            if (unit.type == SmUnitType.CHILLER)
            {
                toAdd++;
                toAdd++;
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU || unit.type == SmUnitType.ERV || unit.type == SmUnitType.ERV_PLUS)
            {
                toAdd++;
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.ERV || unit.type == SmUnitType.ERV_PLUS)
            {
                toAdd++;
            }
            toAdd++;
            toAdd++;
            if (unit.type == SmUnitType.IU)
            {
                toAdd++;
                toAdd++;
            }
            toAdd++;
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                toAdd++;
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT)
            {
                toAdd++;
            }
            else if (unit.type == SmUnitType.EHS)
            {
                toAdd++;
            }
            if (unit.type == SmUnitType.HE)
            {
                toAdd++;
            }
            else if (unit.type == SmUnitType.HT)
            {
                toAdd++;
            }
            else if (unit.type == SmUnitType.EHS)
            {
                toAdd++;
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                toAdd++;
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                toAdd++;
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                toAdd++;
            }
            if (unit.type == SmUnitType.HE)
            {
                toAdd++;
            }
            else if (unit.type == SmUnitType.HT)
            {
                toAdd++;
            }
            else if (unit.type == SmUnitType.EHS)
            {
                toAdd++;
            }
            else if (unit.type == SmUnitType.CHILLER)
            {
                toAdd++;
                toAdd++;
            }
            if (unit.type == SmUnitType.ERV || unit.type == SmUnitType.ERV_PLUS)
            {
                toAdd++;
                toAdd++;
                toAdd++;
            }
            if (unit.type == SmUnitType.IU)
            {
                toAdd++;
                toAdd++;
                toAdd++;
            }
            return toAdd;
        }

        /// <summary>
        /// Calculates if the signals should be appended in the middle (same unit), at the end 
        /// or at the beginning (different unit position)
        /// </summary>
        /// <param name="selectedUnit">Unit of signals to add</param>
        private int CalculteIdToInsert(int selectedUnit)
        {
            // Returns the position right after the highest configID among rows whose unitID is
            // below the selected unit. Broadcast and outdoor-unit rows, with unitID -1, always
            // qualify, so 0 comes back only when there are no rows like that. Example: if rows
            // 0..41 hold broadcast, one outdoor unit and unit 0, then selecting unit 3 while units
            // 1 and 2 are absent yields 42.
            List<SMObject> checkSignalsWithLowerUnits = mExternal._smObjects.Where(x => x.unitID < selectedUnit).ToList();
            if (checkSignalsWithLowerUnits.Count == 0)
            {
                return 0;
            }
            return new SMObject(checkSignalsWithLowerUnits.OrderByDescending(x => x.configID).First()).configID + 1;
        }



        private void UpdateOUSignals(int oldOUIndex, int newOUIndex, int currentUnit)
        {
            // Keeps outdoor-unit rows in step with a unit whose outdoor unit or enabled state
            // changed. The old outdoor unit's row is removed unless another enabled unit still
            // uses it. A row for the new outdoor unit is added only if this unit is enabled and no
            // other enabled unit already uses it. Other units are recognised by comparing their
            // idx with currentUnit, a list position, so idx and position are expected to match.
            // Example: moving the only unit on outdoor unit 1 to outdoor unit 2 deletes O01 and
            // creates O02.
            bool removeOldOU = true;
            bool addNewOU = true;
            if (!mExternal._unitList[currentUnit].enabled)
            { //No va a tener mas ou
                addNewOU = false;
            }
            foreach (SMUnit currentUnitSignal in mExternal._unitList)
            {
                if (currentUnitSignal.idx != currentUnit && currentUnitSignal.enabled)
                {
                    if (currentUnitSignal.outdoorUnit == oldOUIndex)
                    {
                        removeOldOU = false;
                    }
                    if (currentUnitSignal.outdoorUnit == newOUIndex)
                    {
                        addNewOU = false;
                    }
                }
            }
            if (removeOldOU)
            {
                foreach (SMObject currentObject in mExternal._smObjects.Where(x => x.unitID == -1 && x.OUid == oldOUIndex).ToList().OrderByDescending((SMObject x) => x.configID).ToList())
                {
                    DeleteObject(currentObject.configID);
                }
            }
            if (addNewOU)
            {
                // The new row goes right after the last outdoor-unit row with a lower index, or at
                // position 21, just after the broadcast block, when there is none. Example: with
                // rows for outdoor units 0 and 3 at 21 and 22, adding outdoor unit 2 inserts at 22
                // and pushes outdoor unit 3 to 23.
                List<SMObject> commErrorsPrevious = mExternal._smObjects.Where(x => x.unitID == -1 && x.OUid != -1 && x.OUid < newOUIndex).ToList();
                if (commErrorsPrevious.Count > 0)
                {
                    SMObject previousCommunicationError = new SMObject(commErrorsPrevious.OrderByDescending(x => x.configID).First());
                    CreateOUSignals(newOUIndex, previousCommunicationError.configID + 1);
                }
                else
                {
                    CreateOUSignals(newOUIndex, GLOBAL_SIGNALS_COUNT);
                }
            }
        }

        /// <summary>
        /// Opens a one-row gap at configIDOffset, creates the outdoor-unit pair there, and re-sorts
        /// both lists by configID.
        /// </summary>
        public void CreateOUSignals(int ouIndex, int configIDOffset)
        {
            int signalsToAdd = 1;
            mInternal.IncrementIdxConfig(configIDOffset - 1, signalsToAdd);
            mExternal.IncrementIdxConfig(configIDOffset - 1, signalsToAdd);
            CreateThisOUSignals(ouIndex, configIDOffset);
            mInternal.MbsObjects = mInternal.MbsObjects.OrderBy(x => x.configID).ToList();
            mExternal._smObjects = mExternal._smObjects.OrderBy(x => x.configID).ToList();
        }

        private void InitializeOUSignals()
        {
            // Creates one row per distinct outdoor unit used by an enabled unit, in the order
            // those units appear in _unitList. Each insert finds its place among the outdoor-unit
            // rows already created, so the block ends up ordered by outdoor unit index; e.g.
            // outdoor units 3, then 1, end as 1 at 21 and 3 at 22.
            List<int> ouIndexes = mExternal._unitList.Where(x => x.enabled).Select(x => x.outdoorUnit).Distinct().ToList();
            for (int i = 0; i < ouIndexes.Count; i++)
            {
                List<SMObject> commErrorsPrevious = mExternal._smObjects.Where(x => x.unitID == -1 && x.OUid != -1 && x.OUid < ouIndexes[i]).ToList();
                SMObject previousCommunicationError;
                if (commErrorsPrevious.Count > 0)
                {
                    previousCommunicationError = new SMObject(commErrorsPrevious.OrderByDescending(x => x.configID).First());
                    CreateOUSignals(ouIndexes[i], previousCommunicationError.configID + 1);
                }
                else
                {
                    CreateOUSignals(ouIndexes[i], GLOBAL_SIGNALS_COUNT);
                }
            }
        }

        /// <summary>
        /// Creates the single outdoor-unit row on both sides: a fixed, virtual Modbus row with
        /// unitID -1, addressed at the outdoor unit index, and its SM partner at the same position
        /// carrying that index.
        /// </summary>
        private void CreateThisOUSignals(int ouIndex, int configID = -1)
        {
            int i;
            if (configID == -1)
            {
                i = mInternal.MbsObjects.Count;
            }
            else
            {
                i = configID;
            }

            CreateSMMBSObject(-1, ouIndex, SIG_MBS_SM_OU_COMMERR, i++, 16, 0, 255, 0, true, true, -1, false);

            if (configID == -1)
            {
                i = mExternal._smObjects.Count;
            }
            else
            {
                i = configID;
            }

            mExternal.CreateSMObject(i, i++, -1, true, true, true, SIG_MBS_SM_OU_COMMERR, SIG_MBS_SM_OU_COMMERR, ouIndex);
        }

        public override List<int> GetListVisibleCols()
        {
            // Internal visible columns are listed from 0 and external ones offset by the internal
            // column count, matching the combined row layout.
            List<int> visibleIndexes = new List<int>();
            int startIndex = 0;
            mInternal.GetVisibleColumns(visibleIndexes, startIndex);
            startIndex += mInternal.columnsCount;
            mExternal.GetVisibleColumns(visibleIndexes, startIndex);
            return visibleIndexes;
        }



        /// <summary>
        /// Gets the col header of the external columns
        /// </summary>
        /// <returns>List of col headers</returns>
        public override List<DataGridViewColumn> GetSpecificColumnHeaders()
        {
            List<DataGridViewColumn> columnDefinitions = new List<DataGridViewColumn>();
            if (ConversionsEnabled())
            {
                columnDefinitions.AddRange(JalvirixConversion.GetColumnHeaders());
            }
            return columnDefinitions;
        }
        /// <summary>
        /// Indicates if a column allows changing the value of several rows at once
        /// </summary>
        /// <param name="columnIndex">Column changed</param>
        /// <returns></returns>
        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            // Internal columns ask the Modbus half. Columns in the external range ask the SM half,
            // with the grid column index passed as given. Columns past both ranges allow
            // multi-change.
            bool ret = true;
            if (columnIndex < mInternal.columnsCount)
            {
                ret = mInternal.CheckColumnMultiselect(columnIndex);
            }
            else if (columnIndex < (mInternal.columnsCount + mExternal.columnsCount))
            {
                ret = mExternal.CheckColumnMultiselect(columnIndex);
            }
            return ret;
        }

        public override bool IsEnabledObject(int objectId)
        {
            // Indexes _smObjects directly, so objectId must be a list position, which is the
            // configID after renumbering.
            if (mExternal.IsEnabledDevice(mExternal._smObjects[objectId]))
            {
                return true;
            }
            return false;
        }

        //These functions are used to check if the values are correct
        public override bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            // Only the Modbus half validates values on this path.
            if (!mInternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Indicates if the devices always has fixed objects
        /// </summary>
        /// <returns>False if the only available objects are those added manually</returns>
        public override bool IsFixedRows()
        {
            return true;
        }


        /// <summary>
        /// Indicates when import can be used
        /// </summary>
        /// <returns></returns>
        public override bool ImportAvailable()
        {
            return false;
        }
        public override bool ConversionsEnabled()
        {
            // Returning false keeps GetSpecificColumnHeaders empty and skips
            // PopulateExtraParameters when grid rows are built.
            return false;
        }
        public override InternalProtocol GetInternalProtocol()
        {
            return mInternal;
        }





        public override bool CheckBWCompatibility(DiscoveredDevice connectedDevice)
        {
            try
            {
                //Some params are not compatibles with this version
                if (new Version(connectedDevice.appVersion) < (new Version("1.0.6.0")))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to execute CheckBWCompatibility: Error -> " + ex.Message);
                return true;
            }
        }

        public override string GetExternalDiagnosticTooltip(int objIndex)
        {
            // The SM tooltip uses the SM signal index; the internal tooltip uses the signal spec
            // index with this class's own allowed-value texts. Both pick the row by list position.
            SMObject thisSM = new SMObject(mExternal._smObjects[objIndex]);
            return JalvirixSM.GetSignalAllowedValues(thisSM.signalIndex, thisSM.OUid, thisSM.unitID, mExternal.temperatureMode);
        }
        public override string GetInternalDiagnosticTooltip(int objIndex)
        {
            SMObject thisSM = new SMObject(mExternal._smObjects[objIndex]);
            return GetAllowedValues(thisSM.unitID, thisSM.OUid, thisSM.signalSpecIndex, mExternal.temperatureMode);
        }

        /// <summary>
        /// Picks the text by row kind: broadcast rows (no unit, no outdoor unit) by their global
        /// ID, outdoor-unit rows all with one shared text, unit rows by their per-unit ID.
        /// Temperature texts depend on the mode. A mode other than Celsius or Fahrenheit, or an
        /// unknown ID, gives an empty string.
        /// </summary>
        private string GetAllowedValues(int iuIndex, int ouIndex, int signalSpecIndex, SMTemperatureMode tempMode)
        {
            if (iuIndex == -1 && ouIndex == -1)
            {
                switch (signalSpecIndex)
                {
                    case SIG_MBS_SM_GLOBAL_ON: return "1-Set the units On";
                    case SIG_MBS_SM_GLOBAL_OFF: return "1-Set the units Off";
                    case SIG_MBS_SM_GLOBAL_MODE_AUTO: return "1-Set Auto Mode";
                    case SIG_MBS_SM_GLOBAL_MODE_HEAT: return "1-Set Heat Mode";
                    case SIG_MBS_SM_GLOBAL_MODE_DRY: return "1-Set Dry Mode";
                    case SIG_MBS_SM_GLOBAL_MODE_FAN: return "1-Set Fan Mode";
                    case SIG_MBS_SM_GLOBAL_MODE_COOL: return "1-Set Cool Mode";
                    case SIG_MBS_SM_GLOBAL_MODE_COOLSTG: return "1-Set Cool Storage Mode";
                    case SIG_MBS_SM_GLOBAL_MODE_HEATSTG: return "1-Set Heat Storage Mode";
                    case SIG_MBS_SM_GLOBAL_FAN_AUTO: return "1-Set Fan Speed Auto";
                    case SIG_MBS_SM_GLOBAL_FAN_LOW: return "1-Set Fan Speed Low";
                    case SIG_MBS_SM_GLOBAL_FAN_MID: return "1-Set Fan Speed Mid ";
                    case SIG_MBS_SM_GLOBAL_FAN_HIGH: return "1-Set Fan Speed High";
                    case SIG_MBS_SM_GLOBAL_VANES_ON: return "1-Set Swing On ";
                    case SIG_MBS_SM_GLOBAL_VANES_OFF: return "1-Set Swing Off";
                    case SIG_MBS_SM_GLOBAL_SETPOINT:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "Cool:18..30 ºC; Heat:16..30 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "Cool:64,4..86 ºF; Heat:60,8..86 ºF";
                        }
                        break;
                    case SIG_MBS_SM_GLOBAL_VENT_ON: return "1-Set Vent. On";
                    case SIG_MBS_SM_GLOBAL_VENT_OFF: return "1-Set Vent. Off";
                    case SIG_MBS_SM_GLOBAL_HOTWATER_ON: return "1-Set Hot Water On";
                    case SIG_MBS_SM_GLOBAL_HOTWATER_OFF: return "1-Set Hot Water Off";
                    case SIG_MBS_SM_GLOBAL_OU_ADDR_ERR: return "0-OU Addressing OK; 1-Manual Addr in OU required";
                    default: return "";
                }
            }
            else if (ouIndex != -1)
            {
                return "0-No error,1-Error";
            }
            else
            {
                switch (signalSpecIndex)
                {
                    case SIG_MBS_SM_ONOFF: return "On/Off: 0-Off, 1-On";
                    case SIG_MBS_SM_MODE_IUAHU: return "0-Auto, 1-Heat, 2-Dry, 3-Fan, 4-Cool";
                    case SIG_MBS_SM_MODE_HE: return "1-Heat, 4-Cool";
                    case SIG_MBS_SM_MODE_EHSERVPLUS: return "0-Auto, 1-Heat, 4-Cool";
                    case SIG_MBS_SM_MODE_CHL: return "1-Heat, 4-Cool, 5-Cool Storage, 6-Hot Water";
                    case SIG_MBS_SM_WINDFREE: return "0-Disable, 1-Enable";
                    case SIG_MBS_SM_AIR_CLEAN: return "0-Disable, 1-Enable";
                    case SIG_MBS_SM_FANSPEED: return "0-Auto, 1-Low, 2-Mid 3-High";
                    case SIG_MBS_SM_VANEPOSITION: return "0-Swing Off, 1-Swing On ";
                    case SIG_MBS_SM_360CST_AIR_FLOW_DIRECTION: return "1-Pos1, 2-Pos2, 3-Pos3, 10-Swing";
                    case SIG_MBS_SM_TEMPSETPOINT:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "Cool:18..30 ºC; Heat:16..30 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "Cool:64,4..86 ºF; Heat:60,8..86 ºF";
                        }
                        break;
                    case SIG_MBS_SM_AMBTEMP:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "-41..100 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "-41,8..212 ºF";
                        }
                        break;
                    case SIG_MBS_SM_DISCH_SETPOINT_COOL_IU:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "8..18 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "46,4..64,4 ºF";
                        }
                        break;
                    case SIG_MBS_SM_DISCH_SETPOINT_COOL_AHU:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "8..25 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "46,4..77 ºF";
                        }
                        break;
                    case SIG_MBS_SM_DISCH_SETPOINT_HEAT_IU:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "30..43 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "86..109,4 ºF";
                        }
                        break;
                    case SIG_MBS_SM_DISCH_SETPOINT_HEAT_AHU:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "18..43 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "64,4..109,4 ºF";
                        }
                        break;
                    case SIG_MBS_SM_DISCH_SETPOINT_CURRTEMP:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "ºF";
                        }
                        break;
                    case SIG_MBS_SM_UNITERRORCODE: return "0-No Error, X-Error (100..999)";
                    case SIG_MBS_SM_ERROR_SLAVE_CHILLER: return "0-No error, X-Error (100 to 999)";
                    case SIG_MBS_SM_SLAVE_CHILLER_INERROR: return "b0: 1-Error in Unit 0, ... b7: 1-Error in Unit 7; b8: 1-Error in Unit 8, ... b15: 1-Error in Unit 15";
                    case SIG_MBS_SM_FILTERALARM: return "0-Normal, 1-Alarm";
                    case SIG_MBS_SM_FILTERRESET: return "0-No reset, 1-Reset";
                    case SIG_MBS_SM_COMMSTATUS: return "b0-Exist, b1-Ready, b2-Data updated, b3-Type OK";
                    case SIG_MBS_SM_RCDISABLEMENT: return "0-No disabled, 1-Disabled";
                    case SIG_MBS_SM_BUZZERSOUND_ON: return "1-Set buzzer sound On";
                    case SIG_MBS_SM_BUZZERSOUND_OFF: return "1-Set buzzer sound Off";
                    case SIG_MBS_SM_UNIT_TYPE: return "0-Not Defined, 1-IU, 2-HE, 3-HT, 4-AHU, 5-ERV, 6-ERV+, 7-EHS, 8-MASTER CHILLER";
                    case SIG_MBS_SM_HOTWATER_ONOFF: return "0-Off, 1-On";
                    case SIG_MBS_SM_HOTWATER_MODE_HEHT: return "0-Eco; 1-Standby; 2-Power";
                    case SIG_MBS_SM_HOTWATER_MODE_EHS: return "0-Eco; 1-Standby; 2-Power; 3-Force";
                    case SIG_MBS_SM_HOTWATER_SETPOINT_HE:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "30..75 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "86..167 ºF";
                        }
                        break;
                    case SIG_MBS_SM_HOTWATER_SETPOINT_HT:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "35..75 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "35..167 ºF";
                        }
                        break;
                    case SIG_MBS_SM_HOTWATER_SETPOINT_EHS:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "30..70 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "86..158 ºF";
                        }
                        break;
                    case SIG_MBS_SM_HOTWATER_CURRTEMP:
                    case SIG_MBS_SM_WATERIN_TEMP:
                    case SIG_MBS_SM_WATEROUT_TEMP:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "ºF";
                        }
                        break;
                    case SIG_MBS_SM_WATEROUT_SETPOINT_HE:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "Cool (5..25 ºC) Heat(15..50 ºC)";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "Cool (41..77 ºF) Heat(59..122 ºF)";
                        }
                        break;
                    case SIG_MBS_SM_WATEROUT_SETPOINT_HT:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "25..80 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "77..176 ºF";
                        }
                        break;
                    case SIG_MBS_SM_WATEROUT_SETPOINT_EHS:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "Cool(5..25 ºC) Heat(15..55 ºC) ";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "Cool(41..77 ºF) Heat(59..131 ºF) ";
                        }
                        break;
                    case SIG_MBS_SM_WATEROUT_SETPOINT_CHILL:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "CHILLER-Cool/Cool Storage (-10..25 ºC) CHILLER-Heat/Hot Water (25..55 ºC)";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "CHILLER-Cool/Cool Storage (14..77 ºF) CHILLER-Heat/Hot Water (77..131 ºF)";
                        }
                        break;
                    case SIG_MBS_SM_WATEROUT_AVERAGE_TEMP:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "ºF";
                        }
                        break;
                    case SIG_MBS_SM_VENT_ONOFF: return "0-Off, 1-On";
                    case SIG_MBS_SM_VENT_MODE: return "0-Bypass, 1-HeatEx, 2-Sleep, 3-Auto";
                    case SIG_MBS_SM_VENT_FANSPEED: return "0-Low, 1-High, 2-Turbo";
                    default: return "";
                }
            }
            return "";
        }
        private string GetSignalName(int iuIndex, int ouIndex, int signalSpecIndex, SMTemperatureMode tempMode)
        {
            // Temperature names carry a "(x10ºC)" or "(x10ºF)" suffix; any mode other than
            // Fahrenheit gives C. Outdoor-unit rows are named from a two-digit index, e.g. outdoor
            // unit 3 gives "O03_Communication Error OU". Unit row names carry no unit number.
            string umd = "C";
            if (tempMode == SMTemperatureMode.FAHRENHEIT)
            {
                umd = "F";
            }
            if (iuIndex == -1 && ouIndex == -1)
            {
                switch (signalSpecIndex)
                {
                    case SIG_MBS_SM_GLOBAL_ON: return "On (all the units)";
                    case SIG_MBS_SM_GLOBAL_OFF: return "Off (all the units)";
                    case SIG_MBS_SM_GLOBAL_MODE_AUTO: return "Operation Mode Auto (all the units)";
                    case SIG_MBS_SM_GLOBAL_MODE_HEAT: return "Operation Mode Heat (all the units)";
                    case SIG_MBS_SM_GLOBAL_MODE_DRY: return "Operation Mode Dry (all the units)";
                    case SIG_MBS_SM_GLOBAL_MODE_FAN: return "Operation Mode Fan (all the units)";
                    case SIG_MBS_SM_GLOBAL_MODE_COOL: return "Operation Mode Cool (all the units)";
                    case SIG_MBS_SM_GLOBAL_MODE_COOLSTG: return "Operation Mode Cool Storage (all the units)";
                    case SIG_MBS_SM_GLOBAL_MODE_HEATSTG: return "Operation Mode Heat Storage (all the units)";
                    case SIG_MBS_SM_GLOBAL_FAN_AUTO: return "Fan Speed Auto (all the units)";
                    case SIG_MBS_SM_GLOBAL_FAN_LOW: return "Fan Speed Low (all the units)";
                    case SIG_MBS_SM_GLOBAL_FAN_MID: return "Fan Speed Mid (all the units)";
                    case SIG_MBS_SM_GLOBAL_FAN_HIGH: return "Fan Speed High (all the units)";
                    case SIG_MBS_SM_GLOBAL_VANES_ON: return "Vane Position Swing On (all the units)";
                    case SIG_MBS_SM_GLOBAL_VANES_OFF: return "Vane Position Swing Off (all the units)";
                    case SIG_MBS_SM_GLOBAL_SETPOINT: return string.Format("Temperature Setpoint (all the units) (x10º{0})", umd);
                    case SIG_MBS_SM_GLOBAL_VENT_ON: return "Vent. On (all the units)";
                    case SIG_MBS_SM_GLOBAL_VENT_OFF: return "Vent. Off (all the units)";
                    case SIG_MBS_SM_GLOBAL_HOTWATER_ON: return "Hot Water On (all the units)";
                    case SIG_MBS_SM_GLOBAL_HOTWATER_OFF: return "Hot Water Off (all the units)";
                    case SIG_MBS_SM_GLOBAL_OU_ADDR_ERR: return "OU Addressing Error";
                    default: return "";
                }
            }
            else if (ouIndex != -1)
            {
                return "O" + ouIndex.ToString("00") + "_Communication Error OU";
            }
            else
            {
                switch (signalSpecIndex)
                {
                    case SIG_MBS_SM_ONOFF: return "On/Off";
                    case SIG_MBS_SM_MODE_IUAHU: return "Operation Mode IU/AHU ";
                    case SIG_MBS_SM_MODE_HE: return "Operation Mode HE";
                    case SIG_MBS_SM_MODE_EHSERVPLUS: return "Operation Mode EHS/ERV+";
                    case SIG_MBS_SM_MODE_CHL: return "Operation Mode CHILLER";
                    case SIG_MBS_SM_WINDFREE: return "WindFree";
                    case SIG_MBS_SM_AIR_CLEAN: return "Air Clean";
                    case SIG_MBS_SM_FANSPEED: return "Fan Speed";
                    case SIG_MBS_SM_VANEPOSITION: return "Vane position swing";
                    case SIG_MBS_SM_360CST_AIR_FLOW_DIRECTION: return "360 CST Air Flow Direction";
                    case SIG_MBS_SM_TEMPSETPOINT: return string.Format("Temperature Setpoint (x10º{0})", umd);
                    case SIG_MBS_SM_AMBTEMP: return string.Format("Ambient Temperature (x10º{0})", umd);
                    case SIG_MBS_SM_DISCH_SETPOINT_COOL_IU: return string.Format("Discharge Setpoint Temp. Cool IU (x10º{0})", umd);
                    case SIG_MBS_SM_DISCH_SETPOINT_COOL_AHU: return string.Format("Discharge Setpoint Temp.. Cool AHU (x10º{0})", umd);
                    case SIG_MBS_SM_DISCH_SETPOINT_HEAT_IU: return string.Format("Discharge Setpoint Temp. Heat IU (x10º{0})", umd);
                    case SIG_MBS_SM_DISCH_SETPOINT_HEAT_AHU: return string.Format("Discharge Setpoint Temp. Heat AHU (x10º{0})", umd);
                    case SIG_MBS_SM_DISCH_SETPOINT_CURRTEMP: return string.Format("Discharge Current Temp. (x10º{0})", umd);
                    case SIG_MBS_SM_UNITERRORCODE: return "Unit Error code";
                    case SIG_MBS_SM_ERROR_SLAVE_CHILLER: return "Error of Slave Chiller Unit";
                    case SIG_MBS_SM_SLAVE_CHILLER_INERROR: return "Slave Chiller Unit in Error";
                    case SIG_MBS_SM_FILTERALARM: return "Filter Alarm";
                    case SIG_MBS_SM_FILTERRESET: return "Filter Alarm Reset";
                    case SIG_MBS_SM_COMMSTATUS: return "Communication Status";
                    case SIG_MBS_SM_RCDISABLEMENT: return "Remote controll disablement";
                    case SIG_MBS_SM_BUZZERSOUND_ON: return "Buzzer Sound On";
                    case SIG_MBS_SM_BUZZERSOUND_OFF: return "Buzzer Sound Off";
                    case SIG_MBS_SM_UNIT_TYPE: return "Unit type";
                    case SIG_MBS_SM_HOTWATER_ONOFF: return "Hot Water On/Off";
                    case SIG_MBS_SM_HOTWATER_MODE_HEHT: return "Hot Water Mode HE/HT";
                    case SIG_MBS_SM_HOTWATER_MODE_EHS: return "Hot Water Mode EHS";
                    case SIG_MBS_SM_HOTWATER_SETPOINT_HE: return string.Format("Hot Water Setpoint Temp. HE (x10º{0})", umd);
                    case SIG_MBS_SM_HOTWATER_SETPOINT_HT: return string.Format("Hot Water Setpoint Temp. HT (x10º{0})", umd);
                    case SIG_MBS_SM_HOTWATER_SETPOINT_EHS: return string.Format("Hot Water Setpoint Temp. EHS (x10º{0})", umd);
                    case SIG_MBS_SM_HOTWATER_CURRTEMP: return string.Format("Hot Water Current Temp. (x10º{0})", umd);
                    case SIG_MBS_SM_WATERIN_TEMP: return string.Format("Water In Temp (x10º{0})", umd);
                    case SIG_MBS_SM_WATEROUT_TEMP: return string.Format("Water Out Temp (x10º{0})", umd);
                    case SIG_MBS_SM_WATEROUT_SETPOINT_HE: return string.Format("Water Out Setpoint Temp. HE (x10º{0})", umd);
                    case SIG_MBS_SM_WATEROUT_SETPOINT_HT: return string.Format("Water Out Setpoint Temp. HT (x10º{0})", umd);
                    case SIG_MBS_SM_WATEROUT_SETPOINT_EHS: return string.Format("Water Out Setpoint Temp. EHS (x10º{0})", umd);
                    case SIG_MBS_SM_WATEROUT_SETPOINT_CHILL: return string.Format("Water Out Setpoint Temp. CHILLER (x10º{0})", umd);
                    case SIG_MBS_SM_WATEROUT_AVERAGE_TEMP: return string.Format("Water Out Average Temp. (x10º{0})", umd);
                    case SIG_MBS_SM_VENT_ONOFF: return "Vent. On/Off";
                    case SIG_MBS_SM_VENT_MODE: return "Vent. Operating Mode";
                    case SIG_MBS_SM_VENT_FANSPEED: return "Vent. Fan Speed";
                    default: return "";
                }
            }
        }

        /// <summary>
        /// Checks if is needed to recreate data after update
        /// </summary>
        /// <param name="projVersion">version of the file loaded</param>
        /// <returns>true if needs recreation</returns>
        public override bool NeedRecreateSignals(Version projVersion)
        {
            // True if Lib version is higher than current app version
            if (projVersion == new Version("0.0.0.0") || projVersion < new Version(Application.ProductVersion))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Recreates devices depending on updated values of extra signals
        /// </summary>
        /// <param name="projVersion">version of the file loaded</param>
        public override void RecreateSignals(Version projVersion)
        {
            // FOR MINOR VERSIONS OF RESET TO DEFAULT
            InitializeConversions();
            // Backup info to keep user values
            List<MbsObject> _userMBSObjects = mInternal.MbsObjects.ToList();
            // Both row lists are snapshotted after the conversion tables are reset. Unit,
            // outdoor-unit and broadcast rows are then rebuilt, with addresses recomputed and
            // stored ones used only in CUSTOM mode, and the enable flags are copied back onto
            // matching rows.
            List<SMObject> _userSMObjects = mExternal._smObjects.ToList();
            // Relaunch initialization to update values
            InitializeUnits(mExternal._unitList, new EventArgs());
            // Broadcast rows are rebuilt after the units. InitializeUnits leaves the old broadcast
            // rows in place; they are deleted here, and the new set is inserted at position 0, in
            // front of the regenerated unit and outdoor-unit rows.
            InitializeBroadcastSignals();
            // Restore user selection
            RestoreUserConfig(_userMBSObjects, _userSMObjects);
        }

        /// <summary>
        /// Restore the user selected objects after the project has been recreated
        /// </summary>
        /// <param name="_userMBSObjects">list of internal objects</param>
        /// <param name="_userSMObjects">list of external objects</param>
        private void RestoreUserConfig(List<MbsObject> _userMBSObjects, List<SMObject> _userSMObjects)
        {
            // For each saved row, finds the new SM row with the same unit, outdoor unit, signal
            // spec index and signal index, and copies only the enabled flag to the Modbus row at
            // that position. The two saved lists are read in parallel by index. Saved rows with no
            // match, such as signals a unit's new type no longer has, are not restored.
            for (int i = 0; i < _userMBSObjects.Count; i++)
            {
                int index = mExternal._smObjects.FindIndex(x => x.unitID == _userSMObjects[i].unitID && x.OUid == _userSMObjects[i].OUid && x.signalSpecIndex == _userSMObjects[i].signalSpecIndex && x.signalIndex == _userSMObjects[i].signalIndex);
                if (index != -1)
                {
                    MbsObject tempObject = new MbsObject(mInternal.MbsObjects[index]);
                    tempObject.isEnabled = _userMBSObjects[i].isEnabled;
                    mInternal.MbsObjects[index] = tempObject;
                }
            }
        }

        private void InitializeConversions()
        {
            // Replaces the conversion tables with a fixed set: eight operations (LUT remaps with
            // IDs 0..6 and one ARITH operation with ID 7) and seven remappings with IDs 0..6, each
            // given the one-element arrays {1} and one of {0}..{6}. mFilters is cleared and left
            // empty.
            mOperations.Clear();
            mFilters.Clear();
            mOperations.Add(JalvirixConversion.CreateConversion(0, ConversionType.LUT_REMAP, 0, 0f, 0f, 0f));//AUTO
            mOperations.Add(JalvirixConversion.CreateConversion(1, ConversionType.LUT_REMAP, 1, 0f, 0f, 0f));//HEAT
            mOperations.Add(JalvirixConversion.CreateConversion(2, ConversionType.LUT_REMAP, 2, 0f, 0f, 0f));//DRY
            mOperations.Add(JalvirixConversion.CreateConversion(3, ConversionType.LUT_REMAP, 3, 0f, 0f, 0f));//FAN
            mOperations.Add(JalvirixConversion.CreateConversion(4, ConversionType.LUT_REMAP, 4, 0f, 0f, 0f));//COOL
            mOperations.Add(JalvirixConversion.CreateConversion(5, ConversionType.LUT_REMAP, 5, 0f, 0f, 0f));//COOLSTG
            mOperations.Add(JalvirixConversion.CreateConversion(6, ConversionType.LUT_REMAP, 6, 0f, 0f, 0f));//HEATSTG
            mOperations.Add(JalvirixConversion.CreateConversion(7, ConversionType.ARITH, -1f, 1f, 0f, 0f));
            mRemappings.Clear();
            mRemappings.Add(JalvirixConversion.CreateRemapping(0, 1, 0f, 0f, new float[1] { 1f }, new float[1] { 0f })); //LUT_0_1
            mRemappings.Add(JalvirixConversion.CreateRemapping(1, 1, 0f, 0f, new float[1] { 1f }, new float[1] { 1f })); //AUTO
            mRemappings.Add(JalvirixConversion.CreateRemapping(2, 1, 0f, 0f, new float[1] { 1f }, new float[1] { 2f })); //HEAT
            mRemappings.Add(JalvirixConversion.CreateRemapping(3, 1, 0f, 0f, new float[1] { 1f }, new float[1] { 3f })); //DRY
            mRemappings.Add(JalvirixConversion.CreateRemapping(4, 1, 0f, 0f, new float[1] { 1f }, new float[1] { 4f })); //FAN
            mRemappings.Add(JalvirixConversion.CreateRemapping(5, 1, 0f, 0f, new float[1] { 1f }, new float[1] { 5f })); //COOL
            mRemappings.Add(JalvirixConversion.CreateRemapping(6, 1, 0f, 0f, new float[1] { 1f }, new float[1] { 6f })); //HEATSTG
        }

        public override bool IncludeTableBorder(int objIndex, int lastIndex)
        {
            // Returns true where a row's unit or outdoor unit differs from the row at lastIndex,
            // which separates the broadcast, outdoor-unit and per-unit blocks. objIndex equal to
            // the list length returns false; any other out-of-range index throws, is logged, and
            // also returns false.
            try
            {
                if (objIndex == mExternal._smObjects.Count)
                {
                    return false;
                }
                if ((mExternal._smObjects[objIndex].unitID != mExternal._smObjects[lastIndex].unitID) ||
                    (mExternal._smObjects[objIndex].OUid != mExternal._smObjects[lastIndex].OUid))
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return false;
            }
        }

        public override DataGridViewRow CheckInternalRow(DataGridViewRow tempDataRow, int indexChanged, ref bool isCorrect)
        {
            return mInternal.CheckThisRow(tempDataRow, indexChanged, ref isCorrect);
        }
        public override DataGridViewRow CheckExternalRow(DataGridViewRow tempDataRow, int indexChanged, ref bool isCorrect)
        {
            return mExternal.CheckThisRow(tempDataRow, indexChanged, ref isCorrect);
        }

        public override bool ValidateCell(int colIndex, object formattedValue, out string errorMessage)
        {
            // Internal columns are checked with their grid index, external ones with the index
            // relative to the external block; e.g. grid column internal count + 2 becomes 2.
            // Columns beyond both ranges are accepted.
            errorMessage = "";
            if (colIndex < mInternal.columnsCount)
            {
                return mInternal.CheckAllowedValue(colIndex, formattedValue, out errorMessage, out RowValidation dummy);
            }
            else if (colIndex >= mInternal.columnsCount && colIndex < (mInternal.columnsCount + mExternal.columnsCount))
            {
                return mExternal.CheckAllowedValue(colIndex - mInternal.columnsCount, formattedValue, out errorMessage, out RowValidation dummy);
            }
            return true;
        }
        internal override void ApplyRowVisualization(System.Windows.Forms.DataGridViewRow row, int objCfgId)
        {
            // When HideDisabledRows is set, rows whose SM device is disabled are hidden. Otherwise
            // every row is made visible again, so turning the option off restores rows hidden
            // earlier.
            if (HideDisabledRows)
            {
                row.Visible = mExternal.IsEnabledDevice(mExternal._smObjects[objCfgId]);
            }
            else
            {
                row.Visible = true;
            }
        }
    }

}
