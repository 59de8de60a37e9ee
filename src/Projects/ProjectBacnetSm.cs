/*
 * Configures a gateway project that pairs each BACnet server object in mInternal with one SM-side
 * object in mExternal. The two objects live in parallel lists where the list position, ConfigID
 * and configID are kept equal. Enabling, editing or re-initialising units in the external form
 * regenerates per-unit, per-outdoor-unit and broadcast signal blocks, shifting configuration
 * indexes and re-sorting both lists so the pairing holds. Grid rows, Excel import, monitoring
 * lines and tooltips read both lists at the same index. Before XBL generation PreXBLActions builds
 * enabled-object lists, conversion IDs and packed external IDs, and PostXBLActions restores
 * ConfigID order.
 */
using QuameTix.Enums;
using QuameTix.Protocols;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.Internal;
using QuameTix.Protocols.SM;
using JalvirixComm;
using MetroFramework;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Resources = QuameTix.Properties.Resources;

namespace QuameTix.Projects
{
    /// <summary>
    /// Overrides of the Project hooks for grid, license, XBL, checks and monitoring. Overrides that
    /// take an object index, such as IsEnabledObject, GetInternalDiagnosticTooltip or
    /// IncludeTableBorder, read mExternal._smObjects and, where needed, mInternal.BacObjects at
    /// that same index. Every method that adds or removes objects has to keep the two lists the
    /// same length and in the same order.
    /// </summary>
    public class ProjectBacnetSm : Project
    {
        #region CONSTANTS

        /// <summary>
        /// Signal indexes of the eight broadcast signals that act on all units.
        /// CreateSignalsWithParamsBroadcast creates them in this order, and GetBACNameFromIndex,
        /// GetBACInstanceFromSMUnit and GetAllowedValues interpret these values when no unit is
        /// given and the object is general. GetSignalsToAddBroadcast returns 8 to match this set.
        /// </summary>
        private const int SIG_BAC_SM_GLOBAL_ONOFF = 0;
        private const int SIG_BAC_SM_GLOBAL_MODE = 1;
        private const int SIG_BAC_SM_GLOBAL_FANSPEED = 2;
        private const int SIG_BAC_SM_GLOBAL_VANEPOS = 3;
        private const int SIG_BAC_SM_GLOBAL_SETPOINT = 4;
        private const int SIG_BAC_SM_GLOBAL_VENT = 5;
        private const int SIG_BAC_SM_GLOBAL_HOTWATER = 6;
        private const int SIG_BAC_SM_GLOBAL_OU_ADDR_ERR = 7;

        /// <summary>
        /// Only signal index used for outdoor-unit objects. CreateThisOUSignals passes it, and
        /// GetBACNameFromIndex names it only when no unit is given but an outdoor index is.
        /// </summary>
        private const int SIG_BAC_SM_OU_COMMERR = 0;

        /// <summary>
        /// Per-unit signal indexes. They reuse the values of the global and OU sets, so the unit,
        /// OU and general arguments passed with a value decide which switch reads it. The _S and _C
        /// pairs are the status and command halves that the creation comments describe, for example
        /// Ventilation on off status and command.
        /// </summary>
        private const int SIG_BAC_SM_ONOFF_S = 0;
        private const int SIG_BAC_SM_ONOFF_C = 1;
        /// <summary>
        /// Mode has one status and one command index per unit family. CreateSignalsWithParams picks
        /// the pair for the unit type, so IU and AHU share the IU/AHU pair, while EHS and ERV_PLUS
        /// share the EHS/ERV+ pair.
        /// </summary>
        private const int SIG_BAC_SM_MODE_IUAHU_S = 2;
        private const int SIG_BAC_SM_MODE_HE_S = 3;
        private const int SIG_BAC_SM_MODE_EHSERVPLUS_S = 4;
        private const int SIG_BAC_SM_MODE_CHL_S = 5;
        private const int SIG_BAC_SM_MODE_IUAHU_C = 6;
        private const int SIG_BAC_SM_MODE_HE_C = 7;
        private const int SIG_BAC_SM_MODE_EHSERVPLUS_C = 8;
        private const int SIG_BAC_SM_MODE_CHL_C = 9;
        private const int SIG_BAC_SM_SETPOINT_S = 10;
        private const int SIG_BAC_SM_SETPOINT_C = 11;
        private const int SIG_BAC_SM_FANSPEED_S = 12;
        private const int SIG_BAC_SM_FANSPEED_C = 13;
        private const int SIG_BAC_SM_AIRDIRECTIONUD_S = 14;
        private const int SIG_BAC_SM_AIRDIRECTIONUD_C = 15;
        private const int SIG_BAC_SM_ROOMTEMP = 16;
        private const int SIG_BAC_SM_DISCH_SETPOINT_COOL_IU_S = 17;
        private const int SIG_BAC_SM_DISCH_SETPOINT_COOL_IU_C = 18;
        private const int SIG_BAC_SM_DISCH_SETPOINT_COOL_AHU_S = 19;
        private const int SIG_BAC_SM_DISCH_SETPOINT_COOL_AHU_C = 20;
        private const int SIG_BAC_SM_DISCH_SETPOINT_HEAT_IU_S = 21;
        private const int SIG_BAC_SM_DISCH_SETPOINT_HEAT_IU_C = 22;
        private const int SIG_BAC_SM_DISCH_SETPOINT_HEAT_AHU_S = 23;
        private const int SIG_BAC_SM_DISCH_SETPOINT_HEAT_AHU_C = 24;
        private const int SIG_BAC_SM_DISCH_SETPOINT_CURRTEMP = 25;
        private const int SIG_BAC_SM_UNITERRORCODE = 26;
        private const int SIG_BAC_SM_ERROR_SLAVE_CHILLER = 27;
        private const int SIG_BAC_SM_SLAVE_CHILLER_INERROR = 28;
        private const int SIG_BAC_SM_FILTERSIGN = 29;
        private const int SIG_BAC_SM_FILTERRESET = 30;
        private const int SIG_BAC_SM_COMMSTATUS = 31;
        private const int SIG_BAC_SM_RCRESTRICTION_S = 32;
        private const int SIG_BAC_SM_RCRESTRICTION_C = 33;
        private const int SIG_BAC_SM_BUZZERSOUND = 34;
        private const int SIG_BAC_SM_UNIT_TYPE = 35;
        private const int SIG_BAC_SM_HOTWATER_ONOFF_S = 36;
        private const int SIG_BAC_SM_HOTWATER_ONOFF_C = 37;
        private const int SIG_BAC_SM_HOTWATER_MODE_HEHT_S = 38;
        private const int SIG_BAC_SM_HOTWATER_MODE_EHS_S = 39;
        private const int SIG_BAC_SM_HOTWATER_MODE_HEHT_C = 40;
        private const int SIG_BAC_SM_HOTWATER_MODE_EHT_C = 41;
        private const int SIG_BAC_SM_HOTWATER_SETPOINT_HE_S = 42;
        private const int SIG_BAC_SM_HOTWATER_SETPOINT_HT_S = 43;
        private const int SIG_BAC_SM_HOTWATER_SETPOINT_EHS_S = 44;
        private const int SIG_BAC_SM_HOTWATER_SETPOINT_HE_C = 45;
        private const int SIG_BAC_SM_HOTWATER_SETPOINT_HT_C = 46;
        private const int SIG_BAC_SM_HOTWATER_SETPOINT_EHS_C = 47;
        private const int SIG_BAC_SM_HOTWATER_CURRTEMP = 48;
        private const int SIG_BAC_SM_WATERIN_TEMP = 49;
        private const int SIG_BAC_SM_WATEROUT_TEMP = 50;
        private const int SIG_BAC_SM_WATEROUT_SETPOINT_HE_S = 51;
        private const int SIG_BAC_SM_WATEROUT_SETPOINT_HT_S = 52;
        private const int SIG_BAC_SM_WATEROUT_SETPOINT_EHS_S = 53;
        private const int SIG_BAC_SM_WATEROUT_SETPOINT_CHILL_S = 54;
        private const int SIG_BAC_SM_WATEROUT_SETPOINT_HE_C = 55;
        private const int SIG_BAC_SM_WATEROUT_SETPOINT_HT_C = 56;
        private const int SIG_BAC_SM_WATEROUT_SETPOINT_EHS_C = 57;
        private const int SIG_BAC_SM_WATEROUT_SETPOINT_CHILL_C = 58;
        private const int SIG_BAC_SM_WATEROUT_AVERAGE_TEMP = 59;
        private const int SIG_BAC_SM_VENT_ONOFF_S = 60;
        private const int SIG_BAC_SM_VENT_ONOFF_C = 61;
        private const int SIG_BAC_SM_VENT_MODE_S = 62;
        private const int SIG_BAC_SM_VENT_MODE_C = 63;
        private const int SIG_BAC_SM_VENT_FANSPEED_S = 64;
        private const int SIG_BAC_SM_VENT_FANSPEED_C = 65;
        private const int SIG_BAC_SM_WINDFREE_S = 66;
        private const int SIG_BAC_SM_WINDFREE_C = 67;
        private const int SIG_BAC_SM_AIRCLEAN_S = 68;
        private const int SIG_BAC_SM_AIRCLEAN_C = 69;
        private const int SIG_BAC_SM_360CST_S = 70;
        private const int SIG_BAC_SM_360CST_C = 71;
        #endregion

        #region COMM POINTERS
        /// <summary>
        /// mInternal owns the BACnet objects and their grid columns; mExternal owns the unit list,
        /// the SM objects and its own columns. Their object lists are paired by index, so anything
        /// that adds, removes or reorders one list must do the same to the other, as DeleteObject
        /// and the Create*Signals methods do.
        /// </summary>
        public InternalBacNet mInternal;
        public ExternalSM mExternal;
        #endregion

        #region Events
        /// <summary>
        /// These events are invoked directly, without null checks, by the handlers below. The host
        /// therefore has to subscribe before any of those handlers can run. UpdateSignalsGridView
        /// and UpdateNeedSave are usually raised with an empty string as sender.
        /// </summary>
        public override event EventHandler UpdateSignalsGridView;
        public override event EventHandler UpdateThisSignalGridView;
        public override event EventHandler UpdateNeedSave;
        public override event EventHandler AutoEnumColMainHandler;
        #endregion

        /// <summary>
        /// Global parameters
        /// </summary>
        private const string ERROR_MAXOBJECTS = "MAXOBJECTS";

        private const string ERROR_MAXUNITS = "MAXUNITS";

        /// <summary>
        /// Gate for UpdateProjectLicense: the license-to-limit mapping only applies while this
        /// holds 0, which is its default value.
        /// </summary>
        private int licenseType;

        public const int MAX_LENGTH_STATETEXT = 24;

        public const int MAX_LENGTH_STRING = 32;

        public const int MAX_LENGTH_PWD = 20;

        /// <summary>
        /// Communication object stored by InitializeExternalComms and handed to
        /// mExternal.LoadFormOptions in LoadExternalConfigOptions. InitializeExternalComms must run
        /// first, otherwise the field is still null when it is passed on.
        /// </summary>
        private V6CommObject _mComm;

        /// <summary>
        /// Configuration position at which CreateBroadcastSignals inserts the broadcast block. No
        /// code in this class assigns it, so it keeps its default of 0. The eight broadcast objects
        /// therefore take configIDs 0 to 7, which is why OU signals default to position 8.
        /// </summary>
        private int CalculteIdToInsertBroadcast;

        /// <summary>
        /// Main constructor
        /// </summary>
        public ProjectBacnetSm(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, initializeForm)
        {
            // The address store holds user-entered instances and active flags keyed by signal,
            // unit and OU. CreateSMBacNetObject and GetBACInstanceFromSMUnit read it when signals
            // are regenerated. Switching to fixed instance mode replaces it with an empty store.
            AddressesStorer = new StoredHvacAddresses();

            // Events from the BACnet side are routed into this project's own events, so grid
            // refreshes and the need-save flag go through one place. UpdateSignalsGridViewInternal
            // and UpdateSignalsGridView both end in the same full grid refresh.
            mInternal = new InternalBacNet(initializeForm);
            mInternal.UpdateSignalsGridViewInternal += UpdateSignals;
            mInternal.UpdateObjectInDataGridView += UpdateThisSignal;
            mInternal.UpdateNeedSave += UpdateNeedSaveProtocol;
            mInternal.UpdateSignalsGridView += UpdateSignals;

            mExternal = new ExternalSM(initializeForm);

            OemCodes.Add(0);
        }

        public override CompId CompatibilityID { get { return CompId.SM_ACN_BAC; } }

        #region XML RELATED

        /// <summary>
        /// Parses XML node internal protocol
        /// </summary>
        /// <param name="node">Node with XML</param>
        public override void ParseInternalProtocol(XmlNode node)
        {
            mInternal.ParseProtocolXML(node);
        }

        /// <summary>
        /// Parses XML node external protocol
        /// </summary>
        /// <param name="node">Node with XML</param>
        public override void ParseExternalProtocol(XmlNode node)
        {
            mExternal.ParseProtocolXML(node);
        }

        /// <summary>
        /// Parse internal protocol to XML
        /// </summary>
        /// <param name="node">Node with XML</param>
        /// <param name="xDoc">Document with XBL structure</param>
        /// <returns>Node with XML</returns>
        public override XmlElement GetInternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mInternal.GetXMLProtocol(node, xDoc);
        }

        /// <summary>
        /// Parse external protocol to XML
        /// </summary>
        /// <param name="node">Node with XML</param>
        /// <param name="xDoc">Document with XBL structure</param>
        /// <returns>Node with XML</returns>
        public override XmlElement GetExternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mExternal.GetXMLProtocol(node, xDoc);
        }

        /// <summary>
        /// Create XBL node for Internal from all objects with all the config
        /// </summary>
        /// <param name="internalNode">Returned node with internal config</param>
        /// <param name="messageError">Returned error message when problem appears</param>
        /// <returns></returns>
        public override bool CreateInternalXBLNode(out XblNode internalNode, out string messageError)
        {
            return mInternal.CreateInternalXBLNode(out internalNode, out messageError);
        }

        /// <summary>
        /// Create XBL node for External(A) from all objects with all the config
        /// </summary>
        /// <param name="externalNode">Returned node with external config</param>
        /// <param name="messageError">Returned error message when problem appears</param>
        /// <returns></returns>
        public override bool CreateExternalXBLNode(out XblNode externalNode, out string messageError)
        {
            return mExternal.CreateExternalXBLNode(out externalNode, out messageError);
        }

        /// <summary>
        /// Actions to do before generate the XBL file
        /// </summary>
        /// <param name="messageError">Error message</param>
        /// <returns>Status of the operation</returns>
        public override bool PreXBLActions(out string messageError)
        {
            messageError = "";
            try
            {
                //inicializamos los objetos habilitados
                mInternal.EnabledBacObjects = new List<BACNetSrvObject>();
                // All five enabled lists are rebuilt from scratch on every call. If an exception
                // stops the passes below, they are left partly filled.
                mInternal.ErrorSignals = new List<BACNetSrvObject>();
                mExternal._enabledUnitList = new List<SMUnit>();
                mExternal._enabledOUUnits = new List<SM_OUUnit>();
                mExternal._enabledSMObjects = new List<SMObject>();

                // First pass: each active object is copied, gets as ExternalID its position in
                // EnabledBacObjects, and its paired SM object is appended to _enabledSMObjects.
                // This keeps the two enabled lists paired by position. Index i is used on both
                // BacObjects and _smObjects, which relies on the two lists being parallel.
                for (int i = 0; i < mInternal.BacObjects.Count; i++)
                {
                    if (mInternal.BacObjects[i].Active)
                    {
                        var bacnetObj = new BACNetSrvObject(mInternal.BacObjects[i]);
                        bacnetObj.ExternalID = (short)mInternal.EnabledBacObjects.Count;
                        // When no unit has an idx equal to the object's unitID, Find returns null.
                        // GetBACNameFromIndex then falls back to the OU name or the broadcast
                        // name, using OUid.
                        SMUnit unit = mExternal._unitList.Find(x => x.idx == mExternal._smObjects[i].unitID);

                        // Auto naming only renames the copy that goes into EnabledBacObjects for
                        // the XBL output; the object kept in BacObjects keeps its stored name.
                        if (mInternal.AutoBacName)
                        {
                            bacnetObj.Name = GetBACNameFromIndex(unit, mExternal._smObjects[i].signalSpecIndex,
                                mExternal._smObjects[i].OUid);
                        }

                        //guardamos los objetos habilitados
                        mInternal.EnabledBacObjects.Add(bacnetObj);
                        mExternal._enabledSMObjects.Add(mExternal._smObjects[i]);
                    }
                }

                // Sorting by ObjectID reorders EnabledBacObjects but does not touch ExternalID.
                // Each object's ExternalID therefore still points at its paired entry in
                // _enabledSMObjects, which the last loop below depends on.
                mInternal.EnabledBacObjects = mInternal.EnabledBacObjects.OrderBy(x => x.ObjectID).ToList();

                /* Fill BacnetIdTable List
                 * Result for each index:
                    * -> externalID: Position in mExternal._enabledSMObjects
                 * */
                mInternal.FillBacOnbjectAuxTable();

                    // Each referenced SM entry gets as externalID the table row i that points to
                    // it. Rows whose externalID is -1 have no SM object and are skipped. Example:
                    // if table row 3 holds externalID 0, _enabledSMObjects[0].externalID becomes
                    // 3. Each entry is copied, changed and written back into its slot.
                    for (int i = 0; i < mInternal.BacObjectIdTable.Count; i++)
                    {
                        int externalID = mInternal.BacObjectIdTable[i].externalID;
                        if (externalID != -1)
                        {
                            var smObjectEntity = new SMObject(mExternal._enabledSMObjects[externalID]);
                            smObjectEntity.externalID = (short)i;
                            mExternal._enabledSMObjects[externalID] = smObjectEntity;
                        }
                    }

                    // MountUnitsArray runs after the externalIDs are set and before the last loop.
                    // That loop reads _enabledUnitList and _enabledOUUnits to work out relative IU
                    // and OU indexes.
                    mExternal.MountUnitsArray();

                // Conversion IDs are assigned to both enabled lists before the ExternalIDs below
                // are replaced. CreateConversionsTable only reads filter and operation lists, not
                // ExternalID.
                CreateConversionsTable();

                // Last pass: ExternalID is still a position in _enabledSMObjects. It is used once
                // to fetch the paired SM object and is then replaced by the ID that
                // ConstructSMExternalID packs from that object and its relative IU or OU index.
                // The pass must run exactly once; a second run would index _enabledSMObjects with
                // packed IDs.
                for (int i = 0; i < mInternal.EnabledBacObjects.Count; i++)
                {
                    var bacnetObj = new BACNetSrvObject(mInternal.EnabledBacObjects[i]);
                    var externalEntity = new SMObject(mExternal._enabledSMObjects[bacnetObj.ExternalID]);

                    int iuIndex = -1, ouIndex = -1;
                    // Unit objects get a relative IU index and OU objects a relative OU index.
                    // Broadcast objects have both unitID and OUid at -1 and keep both indexes at
                    // -1. When an object has a unit, its OU index is not looked up.
                    if (externalEntity.unitID != -1)
                        iuIndex = JalvirixSM.GetRelativeIUIndex(externalEntity, mExternal._enabledUnitList);
                    else if (externalEntity.OUid != -1)
                        ouIndex = JalvirixSM.GetRelativeOUIndex(externalEntity, mExternal._enabledOUUnits);

                    bacnetObj.ExternalID = JalvirixSM.ConstructSMExternalID(externalEntity, iuIndex, ouIndex, false);

                    mInternal.EnabledBacObjects[i] = bacnetObj;
                }

                // The generator is zeroed just before the alarm/fault tables and state tables are
                // built, so each generation starts the counter from the same value.
                mInternal.ProcIdGenerator = 0;
                mInternal.CreateAlarmFaultTables();
                mInternal.CreateStatesTable();
            }
            catch (Exception ex)
            {
                // Any exception in the passes above is logged, and a generic resource message is
                // returned instead of the exception text.
                JalvirixLog.WriteError(ex);
                messageError = Resources.error_preXBLActions;
                return false;
            }
            return true;
        }

        private void CreateConversionsTable()
        {
            // Every enabled BACnet and SM object gets a ConversionID. Objects without filters or
            // operations get 255; otherwise the ID comes from CreateConversionList, which adds
            // entries to activeConversions. Both loops feed that same list, so internal and
            // external objects draw their IDs from one shared table, and the list is emptied at
            // the start of each call.
            activeConversions = new List<Conversion>();
            activeMappings = mRemappings;
            
            for (int i = 0; i < mInternal.EnabledBacObjects.Count; i++)
            {
                int convID = 255;
                if (mInternal.EnabledBacObjects[i].FilterIDs.Count > 0 || mInternal.EnabledBacObjects[i].OperationIDs.Count > 0)
                {
                    convID = JalvirixConversion.CreateConversionList(mInternal.EnabledBacObjects[i].FilterIDs,
                        mInternal.EnabledBacObjects[i].OperationIDs, mFilters, mOperations, activeConversions);
                }
                var bacnetObj = new BACNetSrvObject(mInternal.EnabledBacObjects[i]);
                bacnetObj.ConversionID = (short)convID;
                mInternal.EnabledBacObjects[i] = bacnetObj;
            }

            // SM objects use the lower-case filterIDs and operationIDs lists but the same mFilters
            // and mOperations pools as the BACnet side. Each entry is copied, given its ID and
            // written back into its slot.
            for (int i = 0; i < mExternal._enabledSMObjects.Count; i++)
            {
                int convID = 255;
                if (mExternal._enabledSMObjects[i].filterIDs.Count > 0 || mExternal._enabledSMObjects[i].operationIDs.Count > 0)
                {

                    convID = JalvirixConversion.CreateConversionList(mExternal._enabledSMObjects[i].filterIDs,
                        mExternal._enabledSMObjects[i].operationIDs, mFilters, mOperations, activeConversions);
                }
                var smExternalObj = new SMObject(mExternal._enabledSMObjects[i]);
                smExternalObj.conversionID = (short)convID;
                mExternal._enabledSMObjects[i] = smExternalObj;
            }
        }

        /// <summary>
        /// Actions to do after generate the XBL file
        /// </summary>
        /// <param name="messageError">Error message</param>
        /// <returns>Status of the operation</returns>
        public override bool PostXBLActions(out string messageError)
        {
            messageError = "";
            try
            {
                // Re-sorting by ConfigID makes list position equal ConfigID again. DeleteObject,
                // the grid and the index pairing with _smObjects all rely on that.
                mInternal.BacObjects = mInternal.BacObjects.OrderBy(x => x.ConfigID).ToList();
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                messageError = Resources.error_postXBLActions;
                return false;
            }
        }

        /// <summary>
        /// Updates project parameters form XBL File
        /// </summary>
        /// <param name="XBLInfo">List of XML nodes of the XBL</param>
        /// <returns>Status of the operation</returns>
        public override bool UpdateProjectParametersFromXBL(List<XblElement> XBLInfo)
        {
            try
            {

                // Element 2 of the XBL list is taken as the BACnet node. A list with fewer than
                // three elements, or a different element type there, throws; the exception is
                // logged and the method returns false.
                mInternal.UpdateBACNetParametersFromXBL((XblNode)XBLInfo[2]);

            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return false;
            }
            return true;
        }

        #endregion

        #region GLOBAL FUNCTIONS

        public override void UpdateProjectLicense(string appLicense)
        {
            // The license text is parsed as an integer unit count. Convert.ToInt32 throws on
            // non-numeric text, and nothing in this method catches it.
            int license = Convert.ToInt32(appLicense);

            // Worked case: "16" allows 16 units and 1500 objects on both sides, and "32" raises
            // units to 32 with the same 1500 objects. Any number other than 4, 8, 16, 32 or 64
            // sets all three limits to -1. GetMaxSignals then returns -1 as well.
            if (licenseType == 0)
            {
                switch (license)
                {
                    case 4:
                        mExternal.maxUnits = 4;
                        mInternal.maxObjects = 250;
                        mExternal.maxObjects = 250;
                        break;
                    case 8:
                        mExternal.maxUnits = 8;
                        mInternal.maxObjects = 500;
                        mExternal.maxObjects = 500;
                        break;
                    case 16:
                        mExternal.maxUnits = 16;
                        mInternal.maxObjects = 1500;
                        mExternal.maxObjects = 1500;
                        break;
                    case 32:
                        mExternal.maxUnits = 32;
                        mInternal.maxObjects = 1500;
                        mExternal.maxObjects = 1500;
                        break;
                    case 64:
                        mExternal.maxUnits = 64;
                        mInternal.maxObjects = 3000;
                        mExternal.maxObjects = 3000;
                        break;
                    default:
                        mExternal.maxUnits = -1;
                        mInternal.maxObjects = -1;
                        mExternal.maxObjects = -1;
                        break;
                }
            }
        }

        public override void SetManualLicense(int selectedIndex, string deviceLicense)
        {
            // selectedIndex is compared with unit counts, not list positions, and sets the same
            // limits as UpdateProjectLicense. Any other value first clears the limits to -1. When
            // deviceLicense is not null, that license is then applied through
            // UpdateProjectLicense. Example: selectedIndex 0 with deviceLicense "8" ends with 8
            // units and 500 objects.
            switch (selectedIndex)
            {
                case 4:
                    mExternal.maxUnits = 4;
                    mInternal.maxObjects = 250;
                    mExternal.maxObjects = 250;
                    break;
                case 8:
                    mExternal.maxUnits = 8;
                    mInternal.maxObjects = 500;
                    mExternal.maxObjects = 500;
                    break;
                case 16:
                    mExternal.maxUnits = 16;
                    mInternal.maxObjects = 1500;
                    mExternal.maxObjects = 1500;
                    break;
                case 32:
                    mExternal.maxUnits = 32;
                    mInternal.maxObjects = 1500;
                    mExternal.maxObjects = 1500;
                    break;
                case 64:
                    mExternal.maxUnits = 64;
                    mInternal.maxObjects = 3000;
                    mExternal.maxObjects = 3000;
                    break;
                default:
                    mExternal.maxUnits = -1;
                    mInternal.maxObjects = -1;
                    mExternal.maxObjects = -1;
                    if (deviceLicense != null)
                        UpdateProjectLicense(deviceLicense);
                    break;
            }
        }

        /// <summary>
        /// Obtains the number of enabled signals that are configured at this moment
        /// </summary>
        /// <returns>Number of enabled signals</returns>
        public override int GetActiveSignals()
        {
            // Counts every object whose Active flag is set, whether it belongs to a unit, an
            // outdoor unit or the broadcast block.
            int total = 0;
            foreach (BACNetSrvObject obj in mInternal.BacObjects)
            {
                if (obj.Active)
                    total += 1;
            }
            return total;
        }

        /// <summary>
        /// Obtains the maximum number of signals of the this protocol with current license
        /// </summary>
        /// <returns>Integer with the maximum number of signals</returns>
        public override int GetMaxSignals()
        {
            // Holds -1 after an unrecognised license has been applied; otherwise it is the object
            // limit set by the license mapping.
            return mInternal.maxObjects;
        }

        internal static string GetLicenseComment(string license)
        {
            return "-";
        }

        #endregion

        #region EXCEL HANDLING

        private void UpdateSignals(object sender, EventArgs e)
        {
            UpdateSignalsGridView("", e);
        }

        private void UpdateThisSignal(object sender, EventArgs e)
        {
            // The BACnet side passes the changed cell description as sender. The cast throws if
            // the sender is anything other than a CellModificationModel.
            CellModificationModel tmp = (CellModificationModel)sender;
            UpdateThisSignalGridView(tmp, e);
        }

        private void UpdateNeedSaveProtocol(object sender, EventArgs e)
        {
            UpdateNeedSave("", e);
        }
        
        private void AutoEnumRegistersHandler(object sender, EventArgs e)
        {
            AutoEnumColMainHandler(sender, e);
        }

        /// <summary>
        /// Checks parameters of a Datagridview row. Overrides the base function
        /// </summary>
        /// <param name="dataGridViewRow">Represents a row of the grid</param>
        /// <param name="indexChanged">Index of the modified cell of the row (-1 when all are changed)</param>
        /// <returns>Datagridview row checked</returns>
        public override DataGridViewRow CheckThisRowSpecific(DataGridViewRow dataGridViewRow, int indexChanged, int rowIndex = -1)
        {
            Convert.ToInt32(dataGridViewRow.Cells[0].Value);
            // The BAC name cell is editable only when auto naming is off, because auto names are
            // regenerated from the unit and signal whenever auto naming is switched on or rows are
            // repopulated.
            if (mInternal.AutoBacName)
                dataGridViewRow.Cells[mInternal.COL_BACNAME].ReadOnly = true;
            else
                dataGridViewRow.Cells[mInternal.COL_BACNAME].ReadOnly = false;

            //internal
            dataGridViewRow.Cells[mInternal.COL_DESCRIPTION].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_CONFIGID].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_NUMSTATES].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_MAPVALUE].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_BACTYPE].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_UNITS].ReadOnly = true;
            // The instance column is locked in fixed mode, where GetBACInstanceFromSMUnit computes
            // every instance. In custom mode users may type instances, and StoreUserAddress keeps
            // them.
            if (mInternal.InstanceMode == BACInstanceMode.FIXED)
                dataGridViewRow.Cells[mInternal.COL_BACID].ReadOnly = true;
            else
                dataGridViewRow.Cells[mInternal.COL_BACID].ReadOnly = false;

            //external
            dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_INDEX].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_UNIT].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_IU].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_OU].ReadOnly = true;
            return dataGridViewRow;
        }

        /// <summary>
        /// Paints the datagridview using the information of the object list
        /// </summary>
        /// <param name="rows">List of the rows in the DataGridview</param>
        /// <param name="errorMessage">Text of the appeared error</param>
        /// <returns>Operation status</returns>
        public override bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {
            List<DataGridViewRow> rowList = new List<DataGridViewRow>();

            try
            {
                // Builds one row per configuration index. Row i joins BacObjects[i] with
                // _smObjects[i], so an _smObjects list shorter than ObjectsCount throws. The
                // exception is caught below and reported through errorMessage with rows set to
                // null.
                for (int i = 0; i < mInternal.ObjectsCount; i++)
                {
                    //dataRow contain the row to add
                    DataGridViewRow dataRow = new DataGridViewRow();

                    var externalObject = mExternal._smObjects[i];

                    // Broadcast and OU objects find no unit here. Their auto name then comes from
                    // the OU or general branch of GetBACNameFromIndex, based on OUid.
                    SMUnit unit = mExternal._unitList.Find(x => x.idx == externalObject.unitID);
                    if (mInternal.AutoBacName)
                        mInternal.PopulateRow(ref dataRow, i, null, false, true, GetBACNameFromIndex(unit, externalObject.signalSpecIndex, externalObject.OUid));
                    else
                        mInternal.PopulateRow(ref dataRow, i, null, false, true, "");

                    mExternal.PopulateRow(ref dataRow, i);

                    // Conversion cells are appended only when ConversionsEnabled returns true. In
                    // this project it returns false, so rows carry only the two protocol parts.
                    if (ConversionsEnabled())
                    {
                        PopulateExtraParameters(ref dataRow, i);
                    }
                    // Cell locking is applied once both protocol parts are in the row, so the
                    // external column offsets used by CheckThisRowSpecific exist.
                    CheckThisRowSpecific(dataRow, -1);

                    GetRowBackColor(i);
                    Color foreCol = GetRowForeColor(i);

                    // Background priority is general first, then virtual, then rows whose second
                    // cell reads true, which get the default color. Other rows keep their current
                    // background. The fore color, gray for disabled devices, is applied to every
                    // cell regardless.
                    foreach (var cell in dataRow.Cells)
                    {
                        if (mInternal.BacObjects[i].IsGeneral)
                            ((DataGridViewCell)cell).Style.BackColor = JalvirixColors.BACK_CELL_GENERAL;
                        else if (mInternal.BacObjects[i].IsVirtual)
                            ((DataGridViewCell)cell).Style.BackColor = JalvirixColors.BACK_CELL_VIRTUAL;
                        else if(Convert.ToBoolean(dataRow.Cells[1].Value))
                            ((DataGridViewCell)cell).Style.BackColor = JalvirixColors.BACK_CELL_DEFAULT;

                        ((DataGridViewCell)cell).Style.ForeColor = foreCol;
                    }

                    rowList.Add(dataRow);
                    // Visibility is set after the row joins the list. ApplyRowVisualization can
                    // hide rows of disabled devices without removing them from the list.
                    ApplyRowVisualization(dataRow, i);
                }
            }
            catch (Exception a)
            {
                errorMessage = Resources.message_errorDataGrid + a.Message;
                rows = null;
                return false;
            }
            rows = rowList;
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// Fills the information of a row of the grid with the appropiate cell configurations
        /// </summary>
        /// <param name="row">Row to change</param>
        /// <param name="i">Row information index</param>
        private void PopulateExtraParameters(ref DataGridViewRow row, int i)
        {
            // Appends two cells to the row: a text cell summarising conversions and a button cell.
            // The button opens the conversion dialog for whichever row is selected when it is
            // clicked.
            DataGridViewTextButtonCell buttonCell = new DataGridViewTextButtonCell();
            DataGridViewTextBoxCell textBoxCell = new DataGridViewTextBoxCell();
            textBoxCell.Value = "";

            //cell info

            buttonCell = new DataGridViewTextButtonCell
            {
                ButtonClickHandler = (o, e) =>
                {
                    var control = (Control)o;
                    // The handler expects the clicked control's grandparent to be the DataGridView
                    // and uses the grid's first selected cell as the clicked one; the casts throw
                    // if the layout differs.
                    var dataGrid = (DataGridView)control.Parent.Parent;
                    var cell1 = dataGrid.SelectedCells[0];

                    // The captured i is overwritten from the selected row's first cell, which
                    // holds the 1-based configuration number. The dialog therefore edits the row
                    // that was clicked, even after rows have moved since the button was built.
                    // Example: a first cell of 12 edits index 11 on both sides.
                    i = Convert.ToInt32(cell1.OwningRow.Cells[0].Value) - 1;

                    // cell2 is the cell directly left of the button, which is the summary text
                    // cell added just before it in PopulateExtraParameters.
                    var cell2 = dataGrid.Rows[cell1.RowIndex].Cells[cell1.ColumnIndex - 1];
                    ConversionObject internalConversions = JalvirixConversion.GetConversionObject(mInternal.BacObjects[i]);
                    ConversionObject externalConversions = JalvirixConversion.GetConversionObject(mExternal._smObjects[i]);

                    using (frmSelectConversion dlg = new frmSelectConversion(
                        mFilters, mOperations, internalConversions, externalConversions,
                        Internal_Protocol.BACNET, External_Protocol.SM,
                        mInternal.MapTables, mInternal.BacObjects[i].MapIndex,
                        JalvirixBACnet.ObjectIsMultistate(mInternal.BacObjects[i])))
                    {
                        dlg.ShowDialog();
                        if (dlg.saveResults)
                        {
                            mInternal.BacObjects[i] = JalvirixConversion.ReplaceConversions(mInternal.BacObjects[i], dlg.InternalObject, dlg.MAPIndex);
                            mExternal._smObjects[i] = JalvirixConversion.ReplaceConversions(mExternal._smObjects[i], dlg.ExternalObject);

                            // A map index counts as a conversion only when it is neither -1 nor
                            // 255 and the BACnet object is multistate. When nothing counts, the
                            // summary is cleared and the button shows a dash.
                            if (dlg.InternalObject.filterIDs.Count > 0 ||
                                dlg.InternalObject.operationIDs.Count > 0 ||
                                dlg.ExternalObject.filterIDs.Count > 0 ||
                                dlg.ExternalObject.operationIDs.Count > 0 ||
                                (dlg.MAPIndex != -1 && dlg.MAPIndex != 255 &&
                                JalvirixBACnet.ObjectIsMultistate(mInternal.BacObjects[i])))
                            {
                                // Some conversion applied -> change label of buttons
                                cell2.Value = JalvirixConversion.CreateStringFromConversions(dlg.InternalObject.filterIDs,
                                    dlg.InternalObject.operationIDs, dlg.ExternalObject.filterIDs,
                                    dlg.ExternalObject.operationIDs, dlg.MAPIndex);
                                e.Text = "Enabled";
                            }
                            else
                            {
                                // No conversion -> remove conversions from the grid
                                cell2.Value = "";
                                e.Text = "-";
                            }

                            // The need-save event is raised only when the dialog reports saved
                            // results. Cancelling leaves both objects and the grid as they were.
                            UpdateNeedSave("", e);
                        }
                    }
                    // The click is marked handled whether or not results were saved, so the grid
                    // does not process it further.
                    e.Handled = true;
                }
            };

            // Initial label: Enabled, with a summary text, when any filter or operation exists on
            // either side or the BACnet MapIndex is not -1. Otherwise the button shows a dash and
            // the text stays empty.
            if (mInternal.BacObjects[i].FilterIDs.Count > 0 || mInternal.BacObjects[i].OperationIDs.Count > 0 ||
                mExternal._smObjects[i].filterIDs.Count > 0 || mExternal._smObjects[i].operationIDs.Count > 0 ||
                mInternal.BacObjects[i].MapIndex != -1)
            {
                textBoxCell.Value = JalvirixConversion.CreateStringFromConversions(mInternal.BacObjects[i].FilterIDs, 
                    mInternal.BacObjects[i].OperationIDs, mExternal._smObjects[i].filterIDs,
                    mExternal._smObjects[i].operationIDs, mInternal.BacObjects[i].MapIndex);
                buttonCell.Value = "Enabled";
            }
            else
            {
                buttonCell.Value = "-";
            }

            row.Cells.Add(textBoxCell);
            row.Cells.Add(buttonCell);

            // Virtual rows keep their summary but their button is read-only, so their conversions
            // cannot be opened from the grid.
            if (mInternal.BacObjects[i].IsVirtual)
            {
                buttonCell.ReadOnly = true;
            }
        }
	


        public override void UpdateObjectsFromRowInfo(DataGridViewRow oldDataRow, int rowIndex)
        {
            //Gets the internal portion
            DataGridViewRow tmp = new DataGridViewRow();
            // The first cell holds the 1-based configuration number, and subtracting 1 gives the
            // list index used on both sides. Example: a row numbered 1 saves into index 0.
            int id = Convert.ToInt32(oldDataRow.Cells[0].Value) - 1;

            // The first GetInternalCols().Count cells belong to the BACnet side. Each cell is
            // cloned into a detached row and its value is set explicitly, so SaveThisRow reads
            // values without touching the grid's own row.
            for (int j = 0; j < mInternal.GetInternalCols().Count; j++)
            {
                DataGridViewCell tBoxCell = (DataGridViewCell)oldDataRow.Cells[j].Clone();
                tBoxCell.Value = oldDataRow.Cells[j].Value;
                tmp.Cells.Add(tBoxCell);
            }
            mInternal.SaveThisRow(tmp, id);

            //Gets the extra portion
            tmp = new DataGridViewRow();

            // External cells follow straight after the internal ones, so this slice starts where
            // the internal count ends and covers GetExternalCols().Count cells.
            for (int j = mInternal.GetInternalCols().Count; j < mInternal.GetInternalCols().Count+ mExternal.GetExternalCols().Count; j++)
            {
                DataGridViewCell tBoxCell = (DataGridViewCell)oldDataRow.Cells[j].Clone();
                tBoxCell.Value = oldDataRow.Cells[j].Value;
                tmp.Cells.Add(tBoxCell);
            }
            mExternal.SaveThisRow(tmp, id);

            // The edited instance and active flag are stored last. CreateSMBacNetObject and, in
            // custom mode, GetBACInstanceFromSMUnit can then reuse them when signals are
            // regenerated.
            StoreUserAddress(id);
        }

        private void StoreUserAddress(int idxConfig)
        {
            // Entries are keyed by the SM object's signalSpecIndex, unitID and OUid, with the
            // instance kept as text. In custom mode a second entry with the extra arguments -1 and
            // true is added for the same key.
            AddressesStorer.AddItem(mExternal._smObjects[idxConfig].signalSpecIndex,
                mInternal.BacObjects[idxConfig].BacInstance.ToString(), mInternal.BacObjects[idxConfig].Active,
                mExternal._smObjects[idxConfig].unitID, mExternal._smObjects[idxConfig].OUid);

            if (mInternal.InstanceMode == BACInstanceMode.CUSTOM)
                AddressesStorer.AddItem(mExternal._smObjects[idxConfig].signalSpecIndex,
                    mInternal.BacObjects[idxConfig].BacInstance.ToString(), 
                    mInternal.BacObjects[idxConfig].Active,
                    mExternal._smObjects[idxConfig].unitID, mExternal._smObjects[idxConfig].OUid, -1, true);
        }

        #endregion

        #region SIGNAL HANDLING

        /// <summary>
        /// Deletes from all the data collections a determinate position
        /// </summary>
        /// <param name="index">Position of the object to delete</param>
        public override void DeleteObject(int index)
        {
            // Removes the pair at the same index from both lists. The index is a list position, so
            // it must equal the object's ConfigID, which every renumbering below keeps true.
            mInternal.BacObjects.RemoveAt(index);
            mExternal._smObjects.RemoveAt(index);

            mInternal.ObjectsCount = mInternal.BacObjects.Count;
            mExternal.objectsCount = mExternal._smObjects.Count;

            // Every remaining object gets ConfigID and ExternalID equal to its new position.
            // Because positions shift down, callers that delete several objects go from the
            // highest configID to the lowest, so the IDs still to delete stay valid.
            for (int i = 0; i < mInternal.BacObjects.Count; i++)
            {
                var bacnetObj = new BACNetSrvObject(mInternal.BacObjects[i]);
                bacnetObj.ConfigID = (short)i;
                bacnetObj.ExternalID = (short)i;
                mInternal.BacObjects[i] = bacnetObj;
            }

            for (int i = 0; i < mExternal._smObjects.Count; i++)
            {
                var extObj = new SMObject(mExternal._smObjects[i]);
                extObj.configID = (short)i;
                extObj.externalID = (short)i;
                mExternal._smObjects[i] = extObj;
            }
        }

        /// <summary>
        /// Checks if a row is allowed to be removed
        /// </summary>
        /// <param name="index">Configuration index</param>
        /// <returns>Removability of the signal</returns>
        public override bool IsRemovableRow(int index)
        {
            // Only the IsFixed flag decides; a virtual or general object can be removed unless it
            // is also fixed.
            if (mInternal.BacObjects[index].IsFixed)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks if a row is virtual for GUI
        /// </summary>
        /// <param name="index">Configuration index</param>
        /// <returns>Virtuality of the signal</returns>
        public override bool IsVirtualRow(int index)
        {
            return mInternal.BacObjects[index].IsVirtual;
        }

        /// <summary>
        /// Checks if a row is general for GUI
        /// </summary>
        /// <param name="index">Configuration index</param>
        /// <returns>If the signal is general</returns>
        public override bool IsGeneralRow(int index)
        {
            return mInternal.BacObjects[index].IsGeneral;
        }

        public override Color GetRowForeColor(int objectIndex)
        {
            // Rows whose SM object belongs to a device that IsEnabledDevice rejects are drawn in
            // the disabled color; every other row is black.
            if (!mExternal.IsEnabledDevice(mExternal._smObjects[objectIndex]))
            {
                return JalvirixColors.FORE_CELL_DISABLED;
            }
            return Color.Black;
        }

        #endregion

        #region CHECK

        /// <summary>
        /// Checks errors of the project before generate the XBL file
        /// </summary>
        /// <param name="firstError">Object config of the first error found</param>
        /// <param name="error">Number of error</param>
        /// <param name="errorMessage">Error string</param>
        /// <returns>Status of the check</returns>
        public override bool CheckProject(ref int firstError, bool isDHCP, out ErrorCheckProject error, out string errorMessage)
        {
            // Checks run in a fixed order and stop at the first failure: at least one enabled
            // object, BACnet parameters, SM parameters, license, then per-object duplicates.
            // firstError must be -1 on entry. CheckObjects only writes it when it finds a
            // duplicate, and success is judged by it still being -1.
            errorMessage = "";
            if (!mInternal.CheckMinimumObjectEnabled())
            {
                error = ErrorCheckProject.NO_SIGNALS;
                return false;
            }

            if (!mInternal.CheckBacNetParams(isDHCP))
            {
                error = ErrorCheckProject.GENERAL;
                errorMessage = "Error checking BACnet parameters";
                return false;
            }

            // The SM check fills errorMessage itself, so its text reaches the caller unchanged.
            if (!mExternal.CheckSMParams(out errorMessage))
            {
                error = ErrorCheckProject.GENERAL;
                return false;
            }

            if (!CheckLicense())
            {
                error = ErrorCheckProject.LICENSE;
                errorMessage = Resources.error_maxObjects + mInternal.maxObjects.ToString();
                return false;
            }

            // When CheckObjects finds nothing it returns "0", and that text is passed on as
            // errorMessage even on success.
            errorMessage = CheckObjects(ref firstError);

            if (firstError == -1)
            {
                error = ErrorCheckProject.NO_ERROR;
                return true;
            }
            error = ErrorCheckProject.SIGNAL;
            return false;
        }

        /// <summary>
        /// Internal check objects function
        /// </summary>
        /// <param name="firstError">Object config of the first error found</param>
        /// <returns>String of the error</returns>
        private string CheckObjects(ref int firstError)
        {

            // Only active objects are compared, so an inactive object may share a name or object
            // ID with an active one without any error.
            var rentObj = mInternal.BacObjects.Where(x => x.Active).ToList();
            // In each name group, Skip(1) yields the second and later holders of a name, so any
            // element means some active name repeats.
            var dupObj = rentObj.GroupBy(s => s.Name).SelectMany(grp => grp.Skip(1));

            if (dupObj.Any())
            {
                if (mInternal.AutoBacName == true)
                {
                    // auto names assigned are checked if duplicated
                    var dupObjPrefix = rentObj.GroupBy(s => s.Name).Where(grp => grp.Count() > 1).SelectMany(grp => grp).GroupBy(s => s.Prefix).SelectMany(grp => grp.Skip(1));
                    // With auto names, repeats only count when objects share both name and Prefix.
                    // Example: two active objects named O01U02_On/Off_S with prefixes A and B
                    // pass; with equal prefixes, the ConfigID of the second one is reported.
                    if (dupObjPrefix.Any())
                    {
                        // at this level every object in dupObjPrefix are duplicated
                        firstError = dupObjPrefix.ElementAt(0).ConfigID;
                        return "Duplicated BAC name";
                    }
                }
                else
                {
                    //manual names are checked if duplicated. Eventually every object in dupObj are duplicated
                    firstError = dupObj.ElementAt(0).ConfigID;
                    return "Duplicated BAC name";
                }
            }

            // Skip(1).Take(1) keeps only the second holder of each object ID. The reported one
            // comes from the earliest group, and GroupBy orders groups by first appearance in
            // BacObjects.
            dupObj = rentObj.GroupBy(s => s.ObjectID).SelectMany(grp => grp.Skip(1).Take(1));
            if (dupObj.Any())
            {
                firstError = (dupObj.ElementAt(0).ConfigID);
                return "Duplicated ObjectId";
            }

            return "0";
        }

        /// <summary>
        /// Removes from all the objects the filter and operation ids that no longer exist
        /// </summary>
        public override void UpdateConversionIndexes()
        {
            // Each ID list is walked from its end, so RemoveAt never shifts an item not yet
            // visited. An ID is dropped when its ConversionIndex lies past the last filter or
            // operation. Example: with 3 filters, indexes 0 to 2 stay and 3 is removed.
            for (int i = 0; i < mInternal.BacObjects.Count; i++)
            {
                var bacnetObj = new BACNetSrvObject(mInternal.BacObjects[i]);
                for (int j = bacnetObj.FilterIDs.Count; j > 0; j--)
                {
                    if (bacnetObj.FilterIDs[j - 1].ConversionIndex > mFilters.Count - 1)
                        bacnetObj.FilterIDs.RemoveAt(j - 1);
                }
                for (int j = bacnetObj.OperationIDs.Count; j > 0; j--)
                {
                    if (bacnetObj.OperationIDs[j - 1].ConversionIndex > (mOperations.Count) - 1)
                        bacnetObj.OperationIDs.RemoveAt(j - 1);
                }
                mInternal.BacObjects[i] = bacnetObj;
            }

            // SM objects are pruned against the same mFilters and mOperations counts. Each object
            // is copied, pruned and written back into its slot.
            for (int i = 0; i < mExternal._smObjects.Count; i++)
            {
                var smExternalObj = new SMObject(mExternal._smObjects[i]);
                for (int j = smExternalObj.filterIDs.Count; j > 0; j--)
                {
                    if (smExternalObj.filterIDs[j - 1].ConversionIndex > (mFilters.Count) - 1)
                        smExternalObj.filterIDs.RemoveAt(j - 1);
                }
                for (int j = smExternalObj.operationIDs.Count; j > 0; j--)
                {
                    if (smExternalObj.operationIDs[j - 1].ConversionIndex > (mOperations.Count) - 1)
                        smExternalObj.operationIDs.RemoveAt(j - 1);
                }
                mExternal._smObjects[i] = smExternalObj;
            }
        }

        /// <summary>
        /// Check internal project license depending of the license established
        /// </summary>
        /// <returns>Status of the check</returns>
        private bool CheckLicense()
        {
            return true;
        }

        #endregion Check
        #region USER CONTROL
        /// <summary>
        /// Return internal signal tab patameters. Allow signal tab to modify them.
        /// </summary>
        /// <returns>User Control with Signal TAB controls and properties</returns>
        public override Signals_Tab_Utils GetSpecificSignalsHandlers(Signals_Tab_Utils control)
        {
            // The auto-enumerate instance button is hidden for this project, because instances
            // come either from GetBACInstanceFromSMUnit or from values the user typed.
            control.b_autoEnumBacInstance.Visible = false;
            control.AutoBacNameEnabledChanged += UpdateAutoBacName;

            control.cb_autoBacName.Checked = mInternal.AutoBacName;
            // Within this class, UseDefaultName is only ever set to the value of AutoBacName, here
            // and in UpdateAutoBacName.
            mInternal.UseDefaultName = mInternal.AutoBacName;

            return control;
        }

        public override bool RowModificationPostActions(out string changeMessage, Signals_Tab_Utils control = null)
        {

            changeMessage = "";
            // Trend logs are checked first. When UpdateTrendLogsConfig reports a change, schedules
            // are not checked in this call. Each update runs only when its list is not empty, and
            // the message returned names the one that changed.
            if (mInternal.TrendLogs.Count > 0 && mInternal.UpdateTrendLogsConfig(mInternal.TrendLogs, mInternal.BacObjects))
            {
                changeMessage = QuameTix.Protocols.BAC.Internal.Resources.message_trendLogsModified;
                return true;
            }
            else if (mInternal.Schedules.Count > 0 && mInternal.UpdateSchedulesConfig(mInternal.Schedules, mInternal.BacObjects))
            {
                changeMessage = QuameTix.Protocols.BAC.Internal.Resources.message_schedulesModified;
                return true;
            }

            return false;
        }

        public void UpdateAutoBacName(object sender, EventArgs e)
        {
            // The sender must be the auto-name CheckBox; its Checked state becomes the new
            // AutoBacName value.
            CheckBox cb = (CheckBox)sender;
            mInternal.AutoBacName = cb.Checked;
            mInternal.UseDefaultName = mInternal.AutoBacName;
            // Every object is renamed from its unit, signalSpecIndex and OUid in both states. Only
            // the flag passed to SetThisBACName follows the checkbox: false when auto naming turns
            // on, true when it turns off.
            for (int i = 0; i < mInternal.BacObjects.Count; i++)
            {
                SMUnit unit = mExternal._unitList.Find(x => x.idx == mExternal._smObjects[i].unitID);
                if (cb.Checked)
                    mInternal.SetThisBACName(i, GetBACNameFromIndex(unit, mExternal._smObjects[i].signalSpecIndex, mExternal._smObjects[i].OUid), false);
                else
                    mInternal.SetThisBACName(i, GetBACNameFromIndex(unit, mExternal._smObjects[i].signalSpecIndex, mExternal._smObjects[i].OUid), true);
            }
            UpdateSignalsGridView("", e);
            UpdateNeedSave(sender, e);
        }

        /// <summary>
        /// Make a row modification. Overriden function from Base.
        /// </summary>
        /// <param name="dataGridViewRow">Row who is moved</param>
        /// <param name="prevRow">Nenext or next row</param>
        public override void ModifyMoveRow(DataGridViewRow dataGridViewRow, DataGridViewRow prevRow)
        {
            // Swaps the configuration number between the moved row and its neighbour. The swap is
            // done both in the first cell and in the first external cell at
            // mInternal.columnsCount, so internal and external numbering stay equal. Example: rows
            // numbered 5 and 4 end up numbered 4 and 5.
            int tempSignalParamId = Convert.ToInt32(dataGridViewRow.Cells[0].Value);
            dataGridViewRow.Cells[0].Value = prevRow.Cells[0].Value;
            dataGridViewRow.Cells[mInternal.columnsCount].Value = prevRow.Cells[0].Value;
            prevRow.Cells[0].Value = tempSignalParamId.ToString();
            prevRow.Cells[mInternal.columnsCount].Value = tempSignalParamId.ToString();
        }

        #endregion
        #region PROTOCOL FORM

        /// <summary>
        /// Call internalForm load to intialize internal buttons handler 
        /// </summary>
        public override Form LoadInternalForm()
        {
            // GetInternalForm must return a frmInternalBacnet, or the cast throws. The handlers
            // wired below route form buttons to mInternal and to this project's refresh logic.
            frmInternalBacnet frmIBac = ((frmInternalBacnet)GetInternalForm());

            frmIBac.UpdateInfo += UpdateInfoInternal;
            frmIBac.ManageMultistateValues += ManageMultistateValues;
            frmIBac.ManageBinaryValues += ManageBinaryValues;
            frmIBac.ManageNotificationClass += ManageNotificationClass;
            frmIBac.ManageCalendars += ManageCalendars;
            frmIBac.ManageSchedulers += ManageSchedulers;
            frmIBac.ManageTrendLogs += ManageTrendLogs;
            frmIBac.ShowObjectsInfo += ShowObjectsInfo;
            frmIBac.InstanceModeChanged += InstanceModeChanged;
            frmIBac.SetInstanceModeEnabled(true);
            // With TopLevel off and Dock set to Fill, the form can be hosted inside another
            // container and fill it, scrolling when its content is larger.
            frmIBac.TopLevel = false;
            frmIBac.AutoScroll = true;
            frmIBac.Dock = DockStyle.Fill;
            frmIBac.enabled_stateManager = false;


            return frmIBac;
        }

        /// <summary>
        /// Call externalForm load to intialize external buttons handler 
        /// </summary>
        public override Form LoadExternalForm()
        {
            /* Control generalProtocolParams */
            frmExternalSM genForm = ((frmExternalSM)GetExternalForm());

            // Unit editor events drive signal regeneration. AddRemoveUnit, ModifyUnit and
            // InitializeUnits rebuild signal blocks, ModifyUnitNoUpdate only stores the unit, and
            // UpdateTemperatureMode rebuilds everything while keeping user settings.
            genForm.ModifyUnitNoUpdate += ModifyUnitNoUpdate;
            genForm.AddRemoveUnit += AddRemoveUnit;
            genForm.ModifyUnit += ModifyUnit;
            genForm.InitializeUnits += InitializeUnits;
            genForm.UpdateTemperatureMode += UpdateTemperatureMode;
            genForm.TopLevel = false;
            genForm.AutoScroll = true;
            genForm.Dock = DockStyle.Fill;


            return genForm;
        }

        public override void LoadInternalConfigOptions(Control _form)
        {
            mInternal.LoadFormOptions((Form)_form);
        }

        public override void LoadExternalConfigOptions(Control _form)
        {
            var genForm = (frmExternalSM)_form;
            // Hands over the comm object stored by InitializeExternalComms, which is null if comms
            // have not been initialised yet.
            mExternal.LoadFormOptions(genForm, _mComm);
        }

        public override void InitializeExternalComms(V6CommObject commObject, Control _form)
        {
            var genForm = (frmExternalSM)_form;
            // The comm object is kept for later LoadExternalConfigOptions calls. The form is then
            // given the current unit limit, which is -1 when no recognised license is set.
            _mComm = commObject;
            genForm.InitializeComms(_mComm);
            genForm.InitializeLicense(mExternal.maxUnits);
        }
        #endregion

        #region TIMER
        /// <summary>
        /// Parse the line received for Change Of Value management.
        /// </summary>
        /// <param name="line">The line with the raw data.</param>
        /// <param name="id">The referenced bacnet id.</param>
        /// <param name="value">The value of this bacnet object.</param>
        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam)
        {
            try
            {
                // Strips up to two trailing line-end characters, one at a time.
                if (line.EndsWith("\n") || line.EndsWith("\r"))
                    line = line.Substring(0, line.Length - 1);
                if (line.EndsWith("\n") || line.EndsWith("\r"))
                    line = line.Substring(0, line.Length - 1);

                // Lines starting with 0 are parsed by the BACnet side, which may also set
                // optParam. Any other line is parsed by the SM side, which is not given optParam,
                // so optParam keeps its incoming value.
                if (line.StartsWith("0"))
                {
                    //check if is a alarm id (configID points to the alarm id)
                    mInternal.ParseInternalChangeOfValue(line, ref value, ref id, ref optParam);
                }
                else
                {
                    //is a external signal
                    mExternal.ParseExternalChangeOfValue(line, ref value, ref id, true);
                }
            }
            catch (Exception ex)
            {
                // On any parse failure, id and value both come back as -1 and optParam is left
                // untouched.
                JalvirixLog.WriteError(ex);
                id = -1;
                value = -1;
            }
        }

        /// <summary>
        /// Creates the line needed to write a value
        /// </summary>
        /// <param name="value">Value to write</param>
        /// <param name="rowIndex">Row index in the grid</param>
        /// <param name="columnIndex">Column index in the grid</param>
        /// <param name="id">Index of the object row</param>
        /// <param name="priority">New: Priority Array index to write (default = 16)</param>
        /// <returns>Line with the request to write the register</returns>
        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int id, string priority = "16")
        {
            string writeLine = "";
            try
            {
                // Column 2 routes to the BACnet side together with the priority. Any other column
                // routes to the SM side, which takes no priority. Exceptions are logged and give
                // an empty line.
                if (columnIndex == 2)
                    writeLine = mInternal.CreateInternalUpdateValueLine(value, id, priority);
                else
                    writeLine = mExternal.CreateExternalUpdateValueLine(value, id);

                return writeLine;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateUpdateValueLine: " + ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Creates the line needed to ask about a value
        /// </summary>
        /// <param name="columnIndex">Column index in the grid</param>
        /// <param name="objConfigID">Index of the configobject</param>
        /// <returns></returns>
        public override string CreateAskValueLine(int columnIndex, int objConfigID)
        {
            try
            {
                string writeLine;
                if (columnIndex == 2)
                {
                    writeLine = mInternal.CreateInternalAskValueLine(objConfigID);
                }
                else
                { //is a external signal
                    writeLine = mExternal.CreateExternalAskValueLine(objConfigID);
                }
                return writeLine;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message);
                return "";
            }
        }
        public override string[] CreateAskValueLines(int objConfigID)
        {
            try
            {
                // Returns the internal request first and the external request second for one
                // object. If either builder throws, both entries come back empty, so a failure on
                // one side also drops the other side's line.
                string[] writeLine = {
                mInternal.CreateInternalAskValueLine(objConfigID), mExternal.CreateExternalAskValueLine(objConfigID)
                };
                return writeLine;
            }
            catch (Exception ex)
            {
                string[] writeLine = { "", "" };
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message);
                return writeLine;
            }
        }
        #endregion

        #region MONITOR

        public override bool CheckWriteEnabledInternal(int index)
        {
            return mInternal.GetWriteEnabled(index);
        }

        public override bool CheckWriteEnabledExternal(int index)
        {
            return mExternal.GetWriteEnabled(index);
        }

        #endregion

        #region IMPORT EXCEL TO SIGNALS
        /// <summary>
        /// Populate Project from a DataGridView (Excel File)
        /// </summary>
        /// <param name="dgv_excel">DataGridView from where get the information</param>
        public override void PopulateProjectFromDataGridView(DataGridView dgv_excel, bool addSignals)
        {
            // Snapshots of both lists are taken first so that a failure partway through can roll
            // both sides back to the same state. ToList builds new lists, so later Add or Clear
            // calls on the live lists do not alter the snapshots.
            mInternal.BacObjectsForRestore = new List<BACNetSrvObject>();
            mInternal.BacObjectsForRestore = mInternal.BacObjects.ToList();

            mExternal._smObjectsForRestore = new List<SMObject>();
            mExternal._smObjectsForRestore = mExternal._smObjects.ToList();

            int errorIndex = -1;

            try
            {
                //AddLines
                if (addSignals == true)
                {
                    // Append mode adds each Excel row after the current objects. New objects take
                    // their configuration numbers from the running ObjectsCount and objectsCount.
                    for (int i = 0; i < dgv_excel.Rows.Count; i++)
                    {
                        errorIndex = i;
                        // A dash in the unit column marks a virtual row. A null value in that cell
                        // throws on ToString, and the catch below then rolls back the whole
                        // import.
                        bool isVirtualRow = false;
                        bool isGeneral = false;

                        //Check if non editable cells in internal table
                        if (dgv_excel.Rows[i].Cells[mInternal.columnsCount + mExternal.COL_UNIT].Value.ToString() == "-")
                        {
                            isVirtualRow = true;
                        }

                        // Internal cells start at column 0 and external cells at
                        // mInternal.columnsCount, so the Excel grid must use the same column
                        // layout as the signals grid.
                        BACNetSrvObject obj = mInternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], 0, mInternal.ObjectsCount, isVirtualRow, isGeneral);
                        mInternal.BacObjects.Add(obj);
                        mInternal.ObjectsCount++;

                        var extObject = new SMObject(mExternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i],
                            mInternal.columnsCount, mExternal.objectsCount, isVirtualRow));
                        mExternal._smObjects.Add(extObject);
                        mExternal.objectsCount += 1;
                    }
                }
                //Update whole App
                else
                {
                    // Replace mode empties both lists and counters before reading. If a row fails,
                    // the catch restores the snapshot, so the project is never left half-imported.
                    mInternal.BacObjects.Clear();
                    mExternal._smObjects.Clear();

                    mInternal.ObjectsCount = 0;
                    mExternal.objectsCount = 0;

                    for (int i = 0; i < dgv_excel.Rows.Count; i++)
                    {
                        // Replace mode reports the failing row as i + 1; append mode reports the
                        // index i.
                        errorIndex = i + 1;
                        bool isVirtualRow = false;
                        bool isGeneral = false;

                        //Check if non editable cells in internal table
                        if (dgv_excel.Rows[i].Cells[mInternal.columnsCount + mExternal.COL_UNIT].Value.ToString() == "-")
                        {
                            isVirtualRow = true;
                        }


                        BACNetSrvObject obj = mInternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], 0, mInternal.ObjectsCount, isVirtualRow, isGeneral);
                        mInternal.BacObjects.Add(obj);
                        mInternal.ObjectsCount++;
                        var extObject = new SMObject(mExternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], mInternal.columnsCount,
                            mExternal.objectsCount, isVirtualRow));
                        mExternal._smObjects.Add(extObject);
                        mExternal.objectsCount += 1;
                    }
                }

                //Loads an array  of the information of the Datagrid to update the main screen
                mInternal.ObjectsCount = mInternal.BacObjects.Count;
                mExternal.objectsCount = mExternal._smObjects.Count;
                // After both branches the counters are reset from the list sizes, and the grid is
                // rebuilt before the snapshots are discarded.
                UpdateSignalsGridView("", new EventArgs());

                mInternal.BacObjectsForRestore.Clear();
                mExternal._smObjectsForRestore.Clear();
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError(e);
                // errorIndex is still -1 only when the failure happens before the first row is
                // read. The message box is parented on Application.OpenForms[0], so at least one
                // form must be open.
                if(errorIndex == -1)
                 MetroMessageBox.Show((IWin32Window)Application.OpenForms[0], Resources.message_unableUpdate, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                    MetroMessageBox.Show((IWin32Window)Application.OpenForms[0], Resources.message_unableUpdateIndex + (errorIndex).ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                // Rollback replaces both live lists with copies of the snapshots, resets both
                // counters from them, then empties the snapshots.
                mInternal.BacObjects = mInternal.BacObjectsForRestore.ToList();
                mExternal._smObjects = mExternal._smObjectsForRestore.ToList();
                mInternal.ObjectsCount = mInternal.BacObjects.Count;
                mExternal.objectsCount = mExternal._smObjectsForRestore.Count;
                mInternal.BacObjectsForRestore.Clear();
                mExternal._smObjectsForRestore.Clear();

            }
        }

        /// <summary>
        /// Checks the integrity of the information of a row before the excel import
        /// </summary>
        /// <param name="row">Row to check</param>
        /// <param name="errorMessage">Error getting the data from the datagridview</param>
        /// <returns>2 -> all changeable parameters must be checked, 1 -> all non editable cells must be checked, 0 -> no need to check nothing</returns>
        public override RowValidation CheckExcelRowIntegrity(DataGridViewRow row, out string errorMessage)
        {
            // Results are ranked by the numeric order of RowValidation. An internal ERROR returns
            // at once, without checking the external part. Otherwise a higher external result is
            // returned with the external message, then a conversion result is returned if it ranks
            // above the external one, and if neither applies the internal result stands.
            RowValidation checkStatus = RowValidation.OK;
            DataGridViewRow tmpRow = new DataGridViewRow();
            // Internal cells are cloned into a detached row with ReadOnly cleared, so the checker
            // works on copies of the values without changing the import grid.
            for (int i = 0; i < mInternal.GetInternalCols().Count; i++)
            {
                DataGridViewCell cell = (DataGridViewCell)row.Cells[i].Clone();
                cell.Value = row.Cells[i].Value;
                tmpRow.Cells.Add(cell);
                cell.ReadOnly = false;
            }
            int index = 0;
            checkStatus = mInternal.CheckThisExcelRow(tmpRow, out errorMessage, out index);

            if (checkStatus != RowValidation.ERROR)
            {
                tmpRow = new DataGridViewRow();
                for (int i = mInternal.GetInternalCols().Count; i < mExternal.GetExternalCols().Count + mInternal.GetInternalCols().Count; i++)
                {
                    DataGridViewCell cell = (DataGridViewCell)row.Cells[i].Clone();
                    cell.Value = row.Cells[i].Value;
                    tmpRow.Cells.Add(cell);
                    cell.ReadOnly = false;
                }

                RowValidation external_check = mExternal.CheckThisExcelRow(tmpRow, out string errorMessageExt);

                if (external_check > checkStatus)
                {
                    errorMessage = errorMessageExt;
                    return external_check;
                }

                // The conversion check reads the full row and the BACnet map tables, not just one
                // of the two slices.
                RowValidation conversion_check = CheckConversionRowIntegrity(row, mInternal.MapTables);

                if (conversion_check > external_check)
                {
                    return conversion_check;
                }
            }
            return checkStatus;
        }

        #endregion

        #region PROTOCOL CONTROL

        private void UpdateInfoInternal(object sender, EventArgs e)
        {
            bool updateNeedSave = false;
            bool updateSignalsGridView = false;
            // The BACnet side reports through two ref flags whether the form change needs saving
            // and whether the grid must be rebuilt. Only the flagged events are raised.
            mInternal.UpdateInfoInternal(sender, e, ref updateNeedSave, ref updateSignalsGridView);

            if (updateNeedSave)
                UpdateNeedSave(sender, e);
            if (updateSignalsGridView)
                UpdateSignalsGridView("", e);
        }

        /// <summary>
        /// Call correct method when manage Multistate button is pressed
        /// </summary>
        private void ManageMultistateValues(object sender, EventArgs e)
        {
            mInternal.ManageMultistateValues();
        }

        /// <summary>
        /// Call correct method when manage Binary button is pressed
        /// </summary>
        private void ManageBinaryValues(object sender, EventArgs e)
        {
            mInternal.ManageBinaryValues();
        }

        /// <summary>
        /// Call correct method when manage Notification Class button is pressed
        /// </summary>
        private void ManageNotificationClass(object sender, EventArgs e)
        {
            mInternal.ManageNotificationClass();
        }

        /// <summary>
        /// Call correct method when manage Calendars button is pressed
        /// </summary>
        private void ManageCalendars(object sender, EventArgs e)
        {
            mInternal.ManageCalendars();
        }

        /// <summary>
        /// Call correct method when manage Schedulers button is pressed
        /// </summary>
        private void ManageSchedulers(object sender, EventArgs e)
        {
            mInternal.ManageSchedules();
        }

        /// <summary>
        /// Call correct method when manage Trendlogs button is pressed
        /// </summary>
        private void ManageTrendLogs(object sender, EventArgs e)
        {
            mInternal.ManageTrendLogs();
        }

        /// <summary>
        /// Call correct method when the objects info button is pressed
        /// </summary>
        private void ShowObjectsInfo(object sender, EventArgs e)
        {
            using (frmObjectsInfo infoFrm = new frmObjectsInfo(mInternal))
            {
                infoFrm.StartPosition = FormStartPosition.CenterParent;
                infoFrm.ShowDialog();
            }
        }

        private void InstanceModeChanged(object sender, EventArgs e)
        {
            // The sender carries the new instance mode as a boxed BACInstanceMode. The mode is
            // stored before UpdateSignalsWithReadMode reads it.
            BACInstanceMode mode = (BACInstanceMode)sender;
            mInternal.InstanceMode = mode;
            UpdateSignalsWithReadMode();
            UpdateNeedSave(sender, e);
        }

        private void UpdateSignalsWithReadMode()
        {
            // Switching to fixed mode discards every stored user address and recomputes all
            // instances. Custom mode leaves the current instances in place. Both paths end with a
            // full grid refresh.
            switch (mInternal.InstanceMode)
            {
                case BACInstanceMode.FIXED:
                    AddressesStorer = new StoredHvacAddresses();
                    ChangeObjectAddresses();
                    break;
                case BACInstanceMode.CUSTOM:
                    break;
                default:
                    break;
            }
            UpdateSignals(null, new EventArgs());
        }

        private void ChangeObjectAddresses()
        {
            for (int i = 0; i < mInternal.BacObjects.Count; i++)
            {
                var bacnetObj = new BACNetSrvObject(mInternal.BacObjects[i]);
                var extObj = new SMObject(mExternal._smObjects[i]);
                // In fixed mode the stored-address branch of GetBACInstanceFromSMUnit is skipped,
                // so each instance comes from its formulas. The call uses the SM object's
                // signalSpecIndex and OUid.
                SMUnit smUnit = mExternal._unitList.Find(x => x.idx == mExternal._smObjects[i].unitID);

                bacnetObj.BacInstance = GetBACInstanceFromSMUnit(smUnit, extObj.signalSpecIndex, extObj.OUid);
                mInternal.BacObjects[i] = bacnetObj;
                // Each new instance is sent to the grid one at a time through
                // UpdateThisSignalGridView. The update uses the object's ConfigID as row and
                // COL_BACID as column.
                var tmp = new CellModificationModel
                {
                    ColIndex = mInternal.COL_BACID,
                    NewValue = bacnetObj.BacInstance.ToString(),
                    ObjIndex = -1,
                    RowIndex = bacnetObj.ConfigID
                };
                UpdateThisSignalGridView(tmp, new EventArgs());
            }
        }

        #endregion
        #region UNIT HANDLING

        private void AddRemoveUnit(object sender, EventArgs e)
        {
            // The sender is the edited unit. Args[0] is its row in _unitList, Args[1] says whether
            // to refresh the UI, and Args[2] says whether an unchanged unit should still trigger a
            // refresh and a save.
            MyEventArgs arguments = (MyEventArgs)e;
            SMUnit newUnit = new SMUnit(sender as SMUnit);
            int rowIndexToChange = (int)arguments.Args[0];
            bool UIupdate = (bool)arguments.Args[1];
            bool needSave = (bool)arguments.Args[2];

            // The old OU and enabled state are read before the list entry is replaced, because
            // UpdateOUSignals needs the previous OU and the branches below compare old and new
            // state.
            int oldOU = mExternal._unitList[rowIndexToChange].outdoorUnit;
            int newOU = newUnit.outdoorUnit;

            bool oldState = mExternal._unitList[rowIndexToChange].enabled;
            bool newState = newUnit.enabled;

            //if nothing has changed, dont change anything
            if (JalvirixSM.SMUnitsEqual(newUnit, mExternal._unitList[rowIndexToChange]))
            {
                if (UIupdate && needSave)
                {
                    UpdateSignalsGridView("", e);
                    UpdateNeedSave("", e);
                }
                return;
            }

            // A disabled unit loses its signals and, if no other enabled unit uses its old OU,
            // that OU's signal too. A newly enabled unit gets its OU signal first, so
            // CalculteIdToInsert sees it and places the unit block after it. A unit that stays
            // enabled only has its record replaced.
            mExternal._unitList[rowIndexToChange] = newUnit;
            if (!mExternal._unitList[rowIndexToChange].enabled)
            {
                DeleteUnitSignals(mExternal._unitList[rowIndexToChange]);
                UpdateOUSignals(oldOU, newOU, rowIndexToChange);
            }
            else if (newState && !oldState)
            {
                UpdateOUSignals(oldOU, newOU, rowIndexToChange);
                CreateUnitSignals(mExternal._unitList[rowIndexToChange]);
            }

            mInternal.ObjectsCount = mInternal.BacObjects.Count;
            mExternal.objectsCount = mExternal._smObjects.Count;

            if (UIupdate)
            {
                UpdateSignalsGridView("", e);
                UpdateNeedSave("", e);
            }
        }

        private void ModifyUnit(object sender, EventArgs e)
        {
            MyEventArgs arguments = (MyEventArgs)e;
            SMUnit newUnit = new SMUnit(sender as SMUnit);
            int rowIndexToChange = (int)arguments.Args[0];
            bool UIupdate = (bool)arguments.Args[1];

            int oldOU = mExternal._unitList[rowIndexToChange].outdoorUnit;
            int newOU = newUnit.outdoorUnit;

            //if nothing has changed, dont change anything
            if (JalvirixSM.SMUnitsEqual(newUnit, mExternal._unitList[rowIndexToChange]))
            {
                return;
            }

            mExternal._unitList[rowIndexToChange] = newUnit;

            // A disabled unit is stored without touching any signals and without raising
            // need-save.
            if (!newUnit.enabled)
                return;

            // An enabled unit's block is rebuilt from scratch: its objects are deleted, its OU
            // signal adjusted, and fresh defaults created. Names, active flags and other
            // per-object edits for that unit are not carried over.
            DeleteUnitSignals(mExternal._unitList[rowIndexToChange]);
            UpdateOUSignals(oldOU, newOU, rowIndexToChange);
            CreateUnitSignals(mExternal._unitList[rowIndexToChange]);

            mInternal.ObjectsCount = mInternal.BacObjects.Count;
            mExternal.objectsCount = mExternal._smObjects.Count;

            if (UIupdate)
                UpdateSignalsGridView("", e);

            UpdateNeedSave("", e);
        }

        private void InitializeUnits(object sender, EventArgs e)
        {
            // The sender must be the complete unit list. _unitList becomes a new list built from
            // it with ToList.
            List<SMUnit> arrayUnits = (List<SMUnit>)sender;
            mExternal._unitList = arrayUnits.ToList();

            //delete all units signals
            foreach (SMObject obj in mExternal._smObjects.Where(x => x.unitID != -1 || x.OUid != -1).ToList().OrderByDescending(x => x.configID).ToList())
            {
                // Every unit and OU object is removed, from the highest configID down, so indexes
                // stay valid. Broadcast objects, whose unitID and OUid are both -1, are kept.
                DeleteObject(obj.configID);
            }

            // OU signals are created before any unit block, so CalculteIdToInsert places each unit
            // block after the OU objects.
            InitializeOUSignals();

            //for all units
            foreach (SMUnit unit in mExternal._unitList)
            {
                // Only enabled units get signals. The counters are resynced after each block
                // because CreateUnitSignals does not update them.
                if (unit.enabled)
                {
                    CreateUnitSignals(unit);

                    mInternal.ObjectsCount = mInternal.BacObjects.Count;
                    mExternal.objectsCount = mExternal._smObjects.Count;
                }
            }

            UpdateSignalsGridView("", e);
            UpdateNeedSave("", e);
        }
        
        private void UpdateTemperatureMode(object sender, EventArgs e)
        {
            // A new temperature mode changes the units and allowed-value texts of analog objects,
            // so every signal is rebuilt. The lists are snapshotted first, units and broadcast
            // signals are recreated under the new mode, and names, active flags and similar
            // settings are then restored by matching signal identity.
            mExternal.temperatureMode = (SMTemperatureMode)sender;
            List<BACNetSrvObject> userBACObjects = mInternal.BacObjects.ToList();
            List<SMObject> userSMObjects = mExternal._smObjects.ToList();
            InitializeUnits(mExternal._unitList, new EventArgs());
            InitializeBroadcastSignals();
            RestoreUserConfig(userBACObjects, userSMObjects);
            UpdateNeedSave("", e);
        }

        private void InitializeBroadcastSignals()
        {
            // Deleting before creating keeps exactly one broadcast block. The counters are
            // resynced afterwards because CreateBroadcastSignals does not update them.
            DeleteBroadcastSignals();
            CreateBroadcastSignals();

            mInternal.ObjectsCount = mInternal.BacObjects.Count;
            mExternal.objectsCount = mExternal._smObjects.Count;

            UpdateNeedSave("", new EventArgs());
            UpdateSignalsGridView("", new EventArgs());
        }

        public void CreateBroadcastSignals()
        {
            int position = CalculteIdToInsertBroadcast;

            //number of current signals
            int numSignals = GetSignalsToAddBroadcast();

            //increment the current configIndex of all objects, depending of the numSignals
            mInternal.IncrementIdxConfig(position - 1, numSignals);
            // Both sides are shifted by the same count from the same position, so existing pairs
            // keep matching configuration numbers around the gap the new block fills.
            mExternal.IncrementIdxConfig(position - 1, numSignals);

            //create the signals
            CreateSignalsWithParamsBroadcast(position);

            // Sorting by configID moves the new block into list order. Without it, list position
            // and configID would differ, and DeleteObject would remove the wrong pair.
            mInternal.BacObjects = mInternal.BacObjects.OrderBy(x => x.ConfigID).ToList();
            mExternal._smObjects = mExternal._smObjects.OrderBy(x => x.configID).ToList();
        }

        /// <summary>
        /// Calculates the number of broadcast signals that will be added
        /// </summary>
        /// <returns>All the signals that we have to add</returns>
        private int GetSignalsToAddBroadcast()
        {
            // Must equal the number of objects CreateSignalsWithParamsBroadcast creates on each
            // side, which is eight.
            return 8;
        }

        private void DeleteBroadcastSignals()
        {
            // Broadcast objects are the SM objects with neither unit nor OU. They are deleted from
            // the highest configID down, so earlier deletions do not shift later targets.
            List<SMObject> CurrentSignals = mExternal._smObjects.Where(x => x.unitID == -1 && x.OUid == -1).ToList().OrderByDescending(x => x.configID).ToList();

            foreach (SMObject obj in CurrentSignals)
            {
                DeleteObject(obj.configID);
            }
        }

        private void ModifyUnitNoUpdate(object sender, EventArgs e)
        {
            MyEventArgs arguments = (MyEventArgs)e;
            SMUnit newUnit = new SMUnit(sender as SMUnit);
            int rowIndexToChange = (int)arguments.Args[0];

            //if nothing has changed, dont change anything
            if (JalvirixSM.SMUnitsEqual(newUnit, mExternal._unitList[rowIndexToChange]))
            {
                return;
            }

            // Only the stored unit record changes. No signal is created or removed, whatever
            // changed in the unit.
            mExternal._unitList[rowIndexToChange] = newUnit;

            UpdateNeedSave("", e);
        }

        /// <summary>
        /// Deletes the signals of an unit
        /// </summary>
        /// <param name="unit">Unit whose signals are deleted</param>
        private void DeleteUnitSignals(SMUnit unit)
        {
            //Find all signals with unit
            foreach (SMObject obj in mExternal._smObjects.Where(x => x.unitID == unit.idx).ToList().OrderByDescending(x => x.configID).ToList())
            {
                // Deleting in descending configID order keeps the remaining targets' positions
                // valid after each RemoveAt in DeleteObject.
                DeleteObject(obj.configID);
            }
        }

        /// <summary>
        /// Creates the signals of a new unit
        /// </summary>
        /// <param name="unit">Unit with the attributes of the new Unit</param>
        public void CreateUnitSignals(SMUnit unit)
        {
            // Example: with the eight broadcast objects and two OU objects at configIDs 0 to 9,
            // unit idx 0 starts at 10. A later unit starts after the last object of any lower unit
            // index.
            int position = CalculteIdToInsert(unit.idx);

            //number of current signals
            int numSignals = GetSignalsToAdd(unit);

            //increment the current configIndex of all objects, depending of the numSignals
            mInternal.IncrementIdxConfig(position - 1, numSignals);
            // The shift count must match what CreateSignalsWithParams creates for the same unit
            // type, because the shift opens exactly that gap. Both give 30 for an IU, 18 for an
            // AHU or HT, 14 for a CHILLER and 13 for an ERV.
            mExternal.IncrementIdxConfig(position - 1, numSignals);

            //create the signals
            CreateSignalsWithParams(unit, position);

            // Re-sorting by configID puts the newly created objects into the opened gap, keeping
            // list position equal to configuration number.
            mInternal.BacObjects = mInternal.BacObjects.OrderBy(x => x.ConfigID).ToList();
            mExternal._smObjects = mExternal._smObjects.OrderBy(x => x.configID).ToList();
        }

        /// <summary>
        /// Creates the signals of new unit
        /// </summary>
        /// <param name="unit">Unit with the information</param>
        private void CreateSignalsWithParams(SMUnit unit, int configID = -1)
        {
            // configID is the first free position opened by CreateUnitSignals; -1 appends at the
            // end instead. The BACnet and SM halves each start again from this position, so the
            // n-th BACnet object and the n-th SM object of the block share a configuration index.
            int position;
            if (configID == -1)
                position = mInternal.BacObjects.Count;
            else
                position = configID;

            // analogUnits takes the integer value of a signal constant: 62 normally, or 64 when
            // the temperature mode is Fahrenheit. It is passed as the units of every
            // temperature-type analog object below.
            int analogUnits = SIG_BAC_SM_VENT_MODE_S;
            if (mExternal.temperatureMode == SMTemperatureMode.FAHRENHEIT)
                analogUnits = SIG_BAC_SM_VENT_FANSPEED_S;

            // ERV units skip On/Off and mode. Every other type gets On/Off plus a mode status and
            // command chosen by type. HT has no mode branch, so an HT gets On/Off only.
            if (unit.type != SmUnitType.ERV)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_ONOFF_S, -1, position++, BacnetType.BI, true, -1, 2, false, false);   // bool On / Off
                CreateSMBacNetObject(unit, SIG_BAC_SM_ONOFF_C, -1, position++, BacnetType.BO, true, -1, 2, false, false);   // bool On / Off

                if (unit.type == SmUnitType.IU)
                {
                    CreateSMBacNetObject(unit, SIG_BAC_SM_MODE_IUAHU_S, -1, position++, BacnetType.MI, true, -1, 0, false, false); // mode
                }
                else if (unit.type == SmUnitType.AHU)
                {
                    CreateSMBacNetObject(unit, SIG_BAC_SM_MODE_IUAHU_S, -1, position++, BacnetType.MI, true, -1, 0, false, false); // mode
                }
                else if (unit.type == SmUnitType.HE)
                {
                    //hotwater
                    CreateSMBacNetObject(unit, SIG_BAC_SM_MODE_HE_S, -1, position++, BacnetType.MI, true, -1, 0, false, false); // mode
                }
                else if (unit.type == SmUnitType.EHS)
                {
                    //hotwater
                    CreateSMBacNetObject(unit, SIG_BAC_SM_MODE_EHSERVPLUS_S, -1, position++, BacnetType.MI, true, -1, 0, false, false); // mode
                }
                else if (unit.type == SmUnitType.ERV_PLUS)
                {
                    CreateSMBacNetObject(unit, SIG_BAC_SM_MODE_EHSERVPLUS_S, -1, position++, BacnetType.MI, true, -1, 0, false, false); // mode
                }
                else if (unit.type == SmUnitType.CHILLER)
                {
                    CreateSMBacNetObject(unit, SIG_BAC_SM_MODE_CHL_S, -1, position++, BacnetType.MI, true, -1, 0, false, false); // mode
                }

                if (unit.type == SmUnitType.IU)
                {
                    // Mode commands pass conversionID 0, and the fan speed command below passes 1.
                    // InitializeConversions creates operations with these same ids, 0 and 1.
                    CreateSMBacNetObject(unit, SIG_BAC_SM_MODE_IUAHU_C, -1, position++, BacnetType.MO, true, -1, 0, false, false, 0); // mode
                }
                else if (unit.type == SmUnitType.AHU)
                {
                    CreateSMBacNetObject(unit, SIG_BAC_SM_MODE_IUAHU_C, -1, position++, BacnetType.MO, true, -1, 0, false, false, 0); // mode
                }
                else if (unit.type == SmUnitType.HE)
                {
                    //hotwater
                    CreateSMBacNetObject(unit, SIG_BAC_SM_MODE_HE_C, -1, position++, BacnetType.MO, true, -1, 0, false, false, 0); // mode
                }
                else if (unit.type == SmUnitType.EHS)
                {
                    //hotwater
                    CreateSMBacNetObject(unit, SIG_BAC_SM_MODE_EHSERVPLUS_C, -1, position++, BacnetType.MO, true, -1, 0, false, false, 0); // mode
                }
                else if (unit.type == SmUnitType.ERV_PLUS)
                {
                    CreateSMBacNetObject(unit, SIG_BAC_SM_MODE_EHSERVPLUS_C, -1, position++, BacnetType.MO, true, -1, 0, false, false, 0); // mode
                }
                else if (unit.type == SmUnitType.CHILLER)
                {
                    CreateSMBacNetObject(unit, SIG_BAC_SM_MODE_CHL_C, -1, position++, BacnetType.MO, true, -1, 0, false, false, 0); // mode
                }
            }
            // Setpoint and room temperature exist for IU and AHU, and for EHS only when its
            // temperature sensor is enabled. GetSignalsToAdd applies the same condition.
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU || (unit.type == SmUnitType.EHS && unit.tempSensor == SmTempSensor.ENABLED))
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_SETPOINT_S, -1, position++, BacnetType.AI, true, analogUnits, 255, false, false); //Setpoint
                CreateSMBacNetObject(unit, SIG_BAC_SM_SETPOINT_C, -1, position++, BacnetType.AO, true, analogUnits, 255, false, false); //Setpoint
            }
            if (unit.type == SmUnitType.IU)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_FANSPEED_S, -1, position++, BacnetType.MI, true, -1, 1, false, false); //Fan Speed
                CreateSMBacNetObject(unit, SIG_BAC_SM_FANSPEED_C, -1, position++, BacnetType.MO, true, -1, 1, false, false, 1); //Fan Speed

                CreateSMBacNetObject(unit, SIG_BAC_SM_AIRDIRECTIONUD_S, -1, position++, BacnetType.BI, true, -1, 3, false, false); //Air direction up down
                CreateSMBacNetObject(unit, SIG_BAC_SM_AIRDIRECTIONUD_C, -1, position++, BacnetType.BO, true, -1, 3, false, false); //Air direction up down
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU || (unit.type == SmUnitType.EHS && unit.tempSensor == SmTempSensor.ENABLED))
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_ROOMTEMP, -1, position++, BacnetType.AI, true, analogUnits, 255, false, false); //Room Temperature
            }
            if (unit.type == SmUnitType.IU)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_DISCH_SETPOINT_COOL_IU_S, -1, position++, BacnetType.AI, true, analogUnits, 255, false, false); //Disch.Setpoint Cool IU
                CreateSMBacNetObject(unit, SIG_BAC_SM_DISCH_SETPOINT_COOL_IU_C, -1, position++, BacnetType.AO, true, analogUnits, 255, false, false); //Disch.Setpoint Cool IU
            }
            else if (unit.type == SmUnitType.AHU)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_DISCH_SETPOINT_COOL_AHU_S, -1, position++, BacnetType.AI, true, analogUnits, 255, false, false); //Disch.Setpoint Cool AHU
                CreateSMBacNetObject(unit, SIG_BAC_SM_DISCH_SETPOINT_COOL_AHU_C, -1, position++, BacnetType.AO, true, analogUnits, 255, false, false); //Disch.Setpoint Cool AHU
            }
            if (unit.type == SmUnitType.IU)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_DISCH_SETPOINT_HEAT_IU_S, -1, position++, BacnetType.AI, true, analogUnits, 255, false, false); //Disch.Setpoint Heat IU
                CreateSMBacNetObject(unit, SIG_BAC_SM_DISCH_SETPOINT_HEAT_IU_C, -1, position++, BacnetType.AO, true, analogUnits, 255, false, false); //Disch.Setpoint Heat IU
            }
            else if (unit.type == SmUnitType.AHU)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_DISCH_SETPOINT_HEAT_AHU_S, -1, position++, BacnetType.AI, true, analogUnits, 255, false, false); //Disch.Setpoint Heat AHU
                CreateSMBacNetObject(unit, SIG_BAC_SM_DISCH_SETPOINT_HEAT_AHU_C, -1, position++, BacnetType.AO, true, analogUnits, 255, false, false); //Disch.Setpoint Heat AHU
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_DISCH_SETPOINT_CURRTEMP, -1, position++, BacnetType.AI, true, analogUnits, 255, false, false); //Disch. Current Temp
            }

            // The unit error code and both slave-chiller values pass the fixed units value 95, not
            // the temperature units used by other analog objects.
            CreateSMBacNetObject(unit, SIG_BAC_SM_UNITERRORCODE, -1, position++, BacnetType.AI, true, 95, 255, false, false); //Unit Error code

            if (unit.type == SmUnitType.CHILLER)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_ERROR_SLAVE_CHILLER, -1, position++, BacnetType.AI, true, 95, 255, false, false); //Error Slave Chiller Unit
                CreateSMBacNetObject(unit, SIG_BAC_SM_SLAVE_CHILLER_INERROR, -1, position++, BacnetType.AI, true, 95, 255, false, false); //Slave Chiller in Error
            }

            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU || unit.type == SmUnitType.ERV || unit.type == SmUnitType.ERV_PLUS)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_FILTERSIGN, -1, position++, BacnetType.BI, true, -1, 4, false, false); //FilterSign
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.ERV || unit.type == SmUnitType.ERV_PLUS)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_FILTERRESET, -1, position++, BacnetType.BO, true, -1, 5, false, false); //FilterReset
            }

            // Communication status uses multistate table 7, whose sixteen texts list the four
            // status bits. RC restriction uses binary table 6.
            CreateSMBacNetObject(unit, SIG_BAC_SM_COMMSTATUS, -1, position++, BacnetType.MI, true, -1, 7, false, false); //Communication Status
            CreateSMBacNetObject(unit, SIG_BAC_SM_RCRESTRICTION_S, -1, position++, BacnetType.BI, true, -1, 6, false, false); // RC Restriction_S
            CreateSMBacNetObject(unit, SIG_BAC_SM_RCRESTRICTION_C, -1, position++, BacnetType.BO, true, -1, 6, false, false); // RC Restriction_C

            if (unit.type == SmUnitType.IU)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_BUZZERSOUND, -1, position++, BacnetType.BO, true, -1, 7, false, false); //BuzzerSound
            }

            // Unit type uses multistate table 2, which holds the unit type names, while binary
            // objects with index 2 use the Off/On binary table.
            CreateSMBacNetObject(unit, SIG_BAC_SM_UNIT_TYPE, -1, position++, BacnetType.MI, true, -1, 2, false, false); //Unit type

            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_HOTWATER_ONOFF_S, -1, position++, BacnetType.BI, true, -1, 2, false, false); //HotWater On/Off
                CreateSMBacNetObject(unit, SIG_BAC_SM_HOTWATER_ONOFF_C, -1, position++, BacnetType.BO, true, -1, 2, false, false); //HotWater On/Off
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_HOTWATER_MODE_HEHT_S, -1, position++, BacnetType.MI, true, -1, 3, false, false); //HotWater Mode
            }
            else if (unit.type == SmUnitType.EHS)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_HOTWATER_MODE_EHS_S, -1, position++, BacnetType.MI, true, -1, 4, false, false); //HotWater Mode
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_HOTWATER_MODE_HEHT_C, -1, position++, BacnetType.MO, true, -1, 3, false, false); //HotWater Mode
            }
            else if (unit.type == SmUnitType.EHS)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_HOTWATER_MODE_EHT_C, -1, position++, BacnetType.MO, true, -1, 4, false, false); //HotWater Mode
            }
            if (unit.type == SmUnitType.HE)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_HOTWATER_SETPOINT_HE_S, -1, position++, BacnetType.AI, true, analogUnits, 255, false, false); //HotWater Setpoint
            }
            else if (unit.type == SmUnitType.HT)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_HOTWATER_SETPOINT_HT_S, -1, position++, BacnetType.AI, true, analogUnits, 255, false, false); //HotWater Setpoint
            }
            else if (unit.type == SmUnitType.EHS)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_HOTWATER_SETPOINT_EHS_S, -1, position++, BacnetType.AI, true, analogUnits, 255, false, false); //HotWater Setpoint
            }
            if (unit.type == SmUnitType.HE)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_HOTWATER_SETPOINT_HE_C, -1, position++, BacnetType.AO, true, analogUnits, 255, false, false); //HotWater Setpoint
            }
            else if (unit.type == SmUnitType.HT)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_HOTWATER_SETPOINT_HT_C, -1, position++, BacnetType.AO, true, analogUnits, 255, false, false); //HotWater Setpoint
            }
            else if (unit.type == SmUnitType.EHS)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_HOTWATER_SETPOINT_EHS_C, -1, position++, BacnetType.AO, true, analogUnits, 255, false, false); //HotWater Setpoint
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_HOTWATER_CURRTEMP, -1, position++, BacnetType.AI, true, analogUnits, 255, false, false); //HotWater Current Temp.
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_WATERIN_TEMP, -1, position++, BacnetType.AI, true, analogUnits, 255, false, false); //WaterIn Temperature
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_WATEROUT_TEMP, -1, position++, BacnetType.AI, true, analogUnits, 255, false, false); //WaterOut Temperature
            }
            if (unit.type == SmUnitType.HE)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_WATEROUT_SETPOINT_HE_S, -1, position++, BacnetType.AI, true, analogUnits, 255, false, false); //WaterOut Setpoint
            }
            else if (unit.type == SmUnitType.HT)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_WATEROUT_SETPOINT_HT_S, -1, position++, BacnetType.AI, true, analogUnits, 255, false, false); //WaterOut Setpoint
            }
            else if (unit.type == SmUnitType.EHS)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_WATEROUT_SETPOINT_EHS_S, -1, position++, BacnetType.AI, true, analogUnits, 255, false, false); //WaterOut Setpoint
            }
            else if (unit.type == SmUnitType.CHILLER)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_WATEROUT_SETPOINT_CHILL_S, -1, position++, BacnetType.AI, true, analogUnits, 255, false, false); //WaterOut Setpoint
            }
            if (unit.type == SmUnitType.HE)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_WATEROUT_SETPOINT_HE_C, -1, position++, BacnetType.AO, true, analogUnits, 255, false, false); //WaterOut Setpoint
            }
            else if (unit.type == SmUnitType.HT)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_WATEROUT_SETPOINT_HT_C, -1, position++, BacnetType.AO, true, analogUnits, 255, false, false); //WaterOut Setpoint
            }
            else if (unit.type == SmUnitType.EHS)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_WATEROUT_SETPOINT_EHS_C, -1, position++, BacnetType.AO, true, analogUnits, 255, false, false); //WaterOut Setpoint
            }
            else if (unit.type == SmUnitType.CHILLER)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_WATEROUT_SETPOINT_CHILL_C, -1, position++, BacnetType.AO, true, analogUnits, 255, false, false); //WaterOut Setpoint
                CreateSMBacNetObject(unit, SIG_BAC_SM_WATEROUT_AVERAGE_TEMP, -1, position++, BacnetType.AI, true, analogUnits, 255, false, false); //Water Out Average Temp.                
            }

            if (unit.type == SmUnitType.ERV || unit.type == SmUnitType.ERV_PLUS)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_VENT_ONOFF_S, -1, position++, BacnetType.BI, true, -1, 2, false, false); //Ventilation on off status
                CreateSMBacNetObject(unit, SIG_BAC_SM_VENT_ONOFF_C, -1, position++, BacnetType.BO, true, -1, 2, false, false); //Ventilation on off command
                CreateSMBacNetObject(unit, SIG_BAC_SM_VENT_MODE_S, -1, position++, BacnetType.MI, true, -1, 5, false, false); //Ventilation mode status
                CreateSMBacNetObject(unit, SIG_BAC_SM_VENT_MODE_C, -1, position++, BacnetType.MO, true, -1, 5, false, false); //Ventilation mode command
                CreateSMBacNetObject(unit, SIG_BAC_SM_VENT_FANSPEED_S, -1, position++, BacnetType.MI, true, -1, 6, false, false); //Ventilation FanSpeed status
                CreateSMBacNetObject(unit, SIG_BAC_SM_VENT_FANSPEED_C, -1, position++, BacnetType.MO, true, -1, 6, false, false); //Ventilation FanSpeed command
            }

            if (unit.type == SmUnitType.IU)
            {
                CreateSMBacNetObject(unit, SIG_BAC_SM_WINDFREE_S, -1, position++, BacnetType.BI, true, -1, 2, false, false); //IU WindFree Status
                CreateSMBacNetObject(unit, SIG_BAC_SM_WINDFREE_C, -1, position++, BacnetType.BO, true, -1, 2, false, false); //IU WindFree Command
                CreateSMBacNetObject(unit, SIG_BAC_SM_AIRCLEAN_S, -1, position++, BacnetType.BI, true, -1, 2, false, false); //IU Air Clean Status
                CreateSMBacNetObject(unit, SIG_BAC_SM_AIRCLEAN_C, -1, position++, BacnetType.BO, true, -1, 2, false, false); //IU Air Clean Command
                CreateSMBacNetObject(unit, SIG_BAC_SM_360CST_S, -1, position++, BacnetType.MI, true, -1, 8, false, false); //IU 360 CST Air Flow Status
                CreateSMBacNetObject(unit, SIG_BAC_SM_360CST_C, -1, position++, BacnetType.MO, true, -1, 8, false, false); //IU 360 CST Air Flow Command
            }

            // The SM half restarts at the same first position, so each SM object pairs with the
            // BACnet object created in the same order. Every branch below must mirror the
            // conditions and order of the BACnet branches above, or the pairs slip out of step.
            if (configID == -1)
                position = mExternal._smObjects.Count;
            else
                position = configID;

            if(unit.type != SmUnitType.ERV)
            {
                // C# evaluates arguments left to right, so both position arguments receive the
                // same value, and the increment only takes effect for the next call.
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, 0, 0, -1, -1); //On/Off
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, 0, 1, -1, -1); //On/Off

                if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU)
                {
                    mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, 1, 2, -1, 0, true); //Mode
                }
                else if (unit.type == SmUnitType.HE)
                {
                    mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, 1, 3, -1, 0, true); //Mode HotWater heating mode;
                }
                else if (unit.type == SmUnitType.EHS || unit.type == SmUnitType.ERV_PLUS)
                {
                    mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, 1, 4, -1, 0, true); //Mode
                }
                else if (unit.type == SmUnitType.CHILLER)
                {
                    mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, 1, 5, -1, 0, true); //Mode HotWater Mode
                }

                if (unit.type != SmUnitType.HT)
                {
                    if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU)
                    {
                        mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, 1, 6, -1, -1); //Mode
                    }
                    else if (unit.type == SmUnitType.HE)
                    {
                        mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, 1, 7, -1, -1); //Mode HotWater heating mode;
                    }
                    else if (unit.type == SmUnitType.EHS || unit.type == SmUnitType.ERV_PLUS)
                    {
                        mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, 1, 8, -1, -1); //Mode
                    }
                    else if (unit.type == SmUnitType.CHILLER)
                    {
                        mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, 1, 9, -1, -1); //Mode HotWater Mode
                    }
                }
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU || (unit.type == SmUnitType.EHS && unit.tempSensor == SmTempSensor.ENABLED))
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, 2, SIG_BAC_SM_SETPOINT_S, -1, -1); //Setpoint
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, 2, SIG_BAC_SM_SETPOINT_C, -1, -1); //Setpoint
            }
            if (unit.type == SmUnitType.IU)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, 3, SIG_BAC_SM_FANSPEED_S, -1, 1, true); //Fan Speed
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, 3, SIG_BAC_SM_FANSPEED_C, -1, -1); //Fan Speed
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, 4, SIG_BAC_SM_AIRDIRECTIONUD_S, -1, -1); //Air direction up down
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, 4, SIG_BAC_SM_AIRDIRECTIONUD_C, -1, -1); //Air direction up down
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU || (unit.type == SmUnitType.EHS && unit.tempSensor == SmTempSensor.ENABLED))
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, 5, SIG_BAC_SM_ROOMTEMP, -1, -1); //Room Temperature
            }
            if (unit.type == SmUnitType.IU)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, 6, SIG_BAC_SM_DISCH_SETPOINT_COOL_IU_S, -1, -1); //Disch.Setpoint Cool IU
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, 6, SIG_BAC_SM_DISCH_SETPOINT_COOL_IU_C, -1, -1); //Disch.Setpoint Cool IU
            }
            else if (unit.type == SmUnitType.AHU)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, 6, SIG_BAC_SM_DISCH_SETPOINT_COOL_AHU_S, -1, -1); //Disch.Setpoint Cool AHU
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, 6, SIG_BAC_SM_DISCH_SETPOINT_COOL_AHU_C, -1, -1); //Disch.Setpoint Cool AHU
            }
            if (unit.type == SmUnitType.IU)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, 7, SIG_BAC_SM_DISCH_SETPOINT_HEAT_IU_S, -1, -1); //Disch.Setpoint Heat IU
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, 7, SIG_BAC_SM_DISCH_SETPOINT_HEAT_IU_C, -1, -1); //Disch.Setpoint Heat IU
            }
            else if (unit.type == SmUnitType.AHU)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, 7, SIG_BAC_SM_DISCH_SETPOINT_HEAT_AHU_S, -1, -1); //Disch.Setpoint Heat AHU
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, 7, SIG_BAC_SM_DISCH_SETPOINT_HEAT_AHU_C, -1, -1); //Disch.Setpoint Heat AHU
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, 8, SIG_BAC_SM_DISCH_SETPOINT_CURRTEMP, -1, -1); //Disch. Current Temp
            }

            mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, 9, SIG_BAC_SM_UNITERRORCODE, -1, -1); //Unit Error code

            if (unit.type == SmUnitType.CHILLER)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, SIG_BAC_SM_SETPOINT_S, SIG_BAC_SM_ERROR_SLAVE_CHILLER, -1, -1); //Error Slave Chiller Unit
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, SIG_BAC_SM_SETPOINT_C, SIG_BAC_SM_SLAVE_CHILLER_INERROR, -1, -1); //Slave Chiller in Error
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU || unit.type == SmUnitType.ERV || unit.type == SmUnitType.ERV_PLUS)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, SIG_BAC_SM_FANSPEED_S, SIG_BAC_SM_FILTERSIGN, -1, -1); //FilterSign
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.ERV || unit.type == SmUnitType.ERV_PLUS)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, SIG_BAC_SM_FANSPEED_C, SIG_BAC_SM_FILTERRESET, -1, -1); //FilterReset
            }

            mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, SIG_BAC_SM_AIRDIRECTIONUD_S, SIG_BAC_SM_COMMSTATUS, -1, -1); //Communication Status

            mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, SIG_BAC_SM_AIRDIRECTIONUD_C, 32, -1, -1); // RC Restriction_S
            mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, SIG_BAC_SM_AIRDIRECTIONUD_C, SIG_BAC_SM_RCRESTRICTION_C, -1, -1); // RC Restriction_C

            if (unit.type == SmUnitType.IU)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, SIG_BAC_SM_ROOMTEMP, SIG_BAC_SM_BUZZERSOUND, -1, -1); //BuzzerSound
            }

            mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, SIG_BAC_SM_DISCH_SETPOINT_COOL_IU_S, SIG_BAC_SM_UNIT_TYPE, -1, -1); //Unit type

            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, SIG_BAC_SM_DISCH_SETPOINT_COOL_IU_C, SIG_BAC_SM_HOTWATER_ONOFF_S, -1, -1); //HotWater On/Off
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, SIG_BAC_SM_DISCH_SETPOINT_COOL_IU_C, SIG_BAC_SM_HOTWATER_ONOFF_C, -1, -1); //HotWater On/Off
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, SIG_BAC_SM_DISCH_SETPOINT_COOL_AHU_S, SIG_BAC_SM_HOTWATER_MODE_HEHT_S, -1, -1); //HotWater Mode
            }
            else if (unit.type == SmUnitType.EHS)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, SIG_BAC_SM_DISCH_SETPOINT_COOL_AHU_S, SIG_BAC_SM_HOTWATER_MODE_EHS_S, -1, -1); //HotWater Mode
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, SIG_BAC_SM_DISCH_SETPOINT_COOL_AHU_S, SIG_BAC_SM_HOTWATER_MODE_HEHT_C, -1, -1); //HotWater Mode
            }
            else if (unit.type == SmUnitType.EHS)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, SIG_BAC_SM_DISCH_SETPOINT_COOL_AHU_S, SIG_BAC_SM_HOTWATER_MODE_EHT_C, -1, -1); //HotWater Mode
            }
            if (unit.type == SmUnitType.HE)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, 20, SIG_BAC_SM_HOTWATER_SETPOINT_HE_S, -1, -1); //HotWater Setpoint
            }
            else if (unit.type == SmUnitType.HT)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, 20, SIG_BAC_SM_HOTWATER_SETPOINT_HT_S, -1, -1); //HotWater Setpoint
            }
            else if (unit.type == SmUnitType.EHS)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, 20, SIG_BAC_SM_HOTWATER_SETPOINT_EHS_S, -1, -1); //HotWater Setpoint
            }
            if (unit.type == SmUnitType.HE)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, 20, SIG_BAC_SM_HOTWATER_SETPOINT_HE_C, -1, -1); //HotWater Setpoint
            }
            else if (unit.type == SmUnitType.HT)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, 20, SIG_BAC_SM_HOTWATER_SETPOINT_HT_C, -1, -1); //HotWater Setpoint
            }
            else if (unit.type == SmUnitType.EHS)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, 20, SIG_BAC_SM_HOTWATER_SETPOINT_EHS_C, -1, -1); //HotWater Setpoint
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, SIG_BAC_SM_DISCH_SETPOINT_HEAT_IU_S, SIG_BAC_SM_HOTWATER_CURRTEMP, -1, -1); //HotWater Current Temp.
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, SIG_BAC_SM_DISCH_SETPOINT_HEAT_IU_C, SIG_BAC_SM_WATERIN_TEMP, -1, -1); //WaterIn Temperature
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, SIG_BAC_SM_DISCH_SETPOINT_HEAT_AHU_S, SIG_BAC_SM_WATEROUT_TEMP, -1, -1); //WaterOut Temperature
            }
            if (unit.type == SmUnitType.HE)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, 24, SIG_BAC_SM_WATEROUT_SETPOINT_HE_S, -1, -1); //WaterOut Setpoint
            }
            else if (unit.type == SmUnitType.HT)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, 24, SIG_BAC_SM_WATEROUT_SETPOINT_HT_S, -1, -1); //WaterOut Setpoint
            }
            else if (unit.type == SmUnitType.EHS)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, 24, SIG_BAC_SM_WATEROUT_SETPOINT_EHS_S, -1, -1); //WaterOut Setpoint
            }
            else if (unit.type == SmUnitType.CHILLER)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, 24, SIG_BAC_SM_WATEROUT_SETPOINT_CHILL_S, -1, -1); //WaterOut Setpoint
            }
            if (unit.type == SmUnitType.HE)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, 24, SIG_BAC_SM_WATEROUT_SETPOINT_HE_C, -1, -1); //WaterOut Setpoint
            }
            else if (unit.type == SmUnitType.HT)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, 24, SIG_BAC_SM_WATEROUT_SETPOINT_HT_C, -1, -1); //WaterOut Setpoint
            }
            else if (unit.type == SmUnitType.EHS)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, 24, SIG_BAC_SM_WATEROUT_SETPOINT_EHS_C, -1, -1); //WaterOut Setpoint
            }
            else if (unit.type == SmUnitType.CHILLER)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, 24, SIG_BAC_SM_WATEROUT_SETPOINT_CHILL_C, -1, -1); //WaterOut Setpoint
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, SIG_BAC_SM_DISCH_SETPOINT_CURRTEMP, SIG_BAC_SM_WATEROUT_AVERAGE_TEMP, -1, -1); //Water Out Average Temp.                
            }

            if (unit.type == SmUnitType.ERV || unit.type == SmUnitType.ERV_PLUS)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, SIG_BAC_SM_UNITERRORCODE, SIG_BAC_SM_VENT_ONOFF_S, -1, -1); //Ventilation on off status
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, SIG_BAC_SM_UNITERRORCODE, SIG_BAC_SM_VENT_ONOFF_C, -1, -1); //Ventilation on off command
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, SIG_BAC_SM_ERROR_SLAVE_CHILLER, SIG_BAC_SM_VENT_MODE_S, -1, -1); //Ventilation mode status
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, SIG_BAC_SM_ERROR_SLAVE_CHILLER, SIG_BAC_SM_VENT_MODE_C, -1, -1); //Ventilation mode command
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, SIG_BAC_SM_SLAVE_CHILLER_INERROR, SIG_BAC_SM_VENT_FANSPEED_S, -1, -1); //Ventilation FanSpeed status
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, SIG_BAC_SM_SLAVE_CHILLER_INERROR, SIG_BAC_SM_VENT_FANSPEED_C, -1, -1); //Ventilation FanSpeed command
            }

            if (unit.type == SmUnitType.IU)
            {
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, SIG_BAC_SM_RCRESTRICTION_C, SIG_BAC_SM_WINDFREE_S, -1, -1); //IU WindFree Status
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, SIG_BAC_SM_RCRESTRICTION_C, SIG_BAC_SM_WINDFREE_C, -1, -1); //IU WindFree Command
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, 32, SIG_BAC_SM_AIRCLEAN_S, -1, -1); //IU Air Clean Status
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, 32, SIG_BAC_SM_AIRCLEAN_C, -1, -1); //IU Air Clean Command
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, true, SIG_BAC_SM_BUZZERSOUND, SIG_BAC_SM_360CST_S, -1, -1); //IU 360 CST Air Flow Status
                mExternal.CreateSMObject(position, position++, unit.idx, false, true, false, SIG_BAC_SM_BUZZERSOUND, SIG_BAC_SM_360CST_C, -1, -1); //IU 360 CST Air Flow Command
            }
        }

        /// <summary>
        /// Creates the broadcast signals
        /// </summary>
        /// <param name="position">Configuration position of the first broadcast signal</param>
        private void CreateSignalsWithParamsBroadcast(int position)
        {
            // With position -1 both halves append at the end. Otherwise both start at position,
            // giving eight pairs at position through position + 7.
            int forIndex;
            if (position == -1)
                forIndex = mInternal.BacObjects.Count;
            else
                forIndex = position;

            int analogUnits = SIG_BAC_SM_VENT_MODE_S;
            if (mExternal.temperatureMode == SMTemperatureMode.FAHRENHEIT)
                analogUnits = SIG_BAC_SM_VENT_FANSPEED_S;

            // Broadcast objects are created with isVirtual and isGeneral both true. The grid
            // colors them as general, and GetAllowedValues answers them from its general branch.
            CreateSMBacNetObject(null, SIG_BAC_SM_GLOBAL_ONOFF, -1, forIndex++, BacnetType.BO, true, -1, 2, true, true); // Global onoff
            CreateSMBacNetObject(null, SIG_BAC_SM_GLOBAL_MODE, -1, forIndex++, BacnetType.MO, true, -1, 0, true, true, 0); // Global mode
            CreateSMBacNetObject(null, SIG_BAC_SM_GLOBAL_FANSPEED, -1, forIndex++, BacnetType.MO, true, -1, 1, true, true, 1); // Global fanspeed
            CreateSMBacNetObject(null, SIG_BAC_SM_GLOBAL_VANEPOS, -1, forIndex++, BacnetType.BO, true, -1, 3, true, true); // Global vanepos
            CreateSMBacNetObject(null, SIG_BAC_SM_GLOBAL_SETPOINT, -1, forIndex++, BacnetType.AO, true, analogUnits, 255, true, true); // Global setpoint
            CreateSMBacNetObject(null, SIG_BAC_SM_GLOBAL_VENT, -1, forIndex++, BacnetType.BO, true, -1, 2, true, true); // Global ventilation
            CreateSMBacNetObject(null, SIG_BAC_SM_GLOBAL_HOTWATER, -1, forIndex++, BacnetType.BO, true, -1, 2, true, true); // Global hotwateronoff
            CreateSMBacNetObject(null, SIG_BAC_SM_GLOBAL_OU_ADDR_ERR, -1, forIndex++, BacnetType.BI, true, -1, -1, true, true); // Global OU addressing error

            // The SM half restarts from the same position so each SM object pairs with its BACnet
            // counterpart.
            if (position == -1)
                forIndex = mInternal.BacObjects.Count;
            else
                forIndex = position;

            // SM broadcast objects carry unit -1 and OU -1, which is how DeleteBroadcastSignals
            // and IncludeTableBorder tell them apart from unit and OU objects.
            mExternal.CreateSMObject(forIndex, forIndex++, -1, true, true, false, 1, SIG_BAC_SM_GLOBAL_ONOFF, -1, -1); //Global On/Off
            mExternal.CreateSMObject(forIndex, forIndex++, -1, true, true, false, 2, SIG_BAC_SM_GLOBAL_MODE, -1, -1); //Global Mode
            mExternal.CreateSMObject(forIndex, forIndex++, -1, true, true, false, 3, SIG_BAC_SM_GLOBAL_FANSPEED, -1, -1); //Global Fan speed
            mExternal.CreateSMObject(forIndex, forIndex++, -1, true, true, false, 4, SIG_BAC_SM_GLOBAL_VANEPOS, -1, -1); //Global Vane position
            mExternal.CreateSMObject(forIndex, forIndex++, -1, true, true, false, 5, SIG_BAC_SM_GLOBAL_SETPOINT, -1, -1); //Global Setpoint
            mExternal.CreateSMObject(forIndex, forIndex++, -1, true, true, false, 6, SIG_BAC_SM_GLOBAL_VENT, -1, -1); //Global Ventilation
            mExternal.CreateSMObject(forIndex, forIndex++, -1, true, true, false, 7, SIG_BAC_SM_GLOBAL_HOTWATER, -1, -1); //Global hotwateronoff
            mExternal.CreateSMObject(forIndex, forIndex++, -1, true, true, true, 0, SIG_BAC_SM_GLOBAL_OU_ADDR_ERR, -1, -1); // Global OU Addressing Error
        }

        /// <summary>
        /// Creates an object that belongs to a unit with all parameters
        /// </summary>
        /// <param name="unit">Unit Parent. May be null if is a broadcast object</param>
        /// <param name="idxSignal">Signal index</param>
        /// <param name="ouIndex">Outdoor unit index (-1 if the object does not belong to an OU)</param>
        /// <param name="idxConfigOffset">Configuration position of the object</param>
        /// <param name="type">BacNet signal type</param>
        /// <param name="enabled">Default visibility of the bacnet object</param>
        /// <param name="units">BacNet analog units</param>
        /// <param name="stateIndex">If object is based in states, this parameter determines its state table</param>
        /// <param name="isVirtual">If the object is virtual</param>
        /// <param name="isGeneral">If the object is general</param>
        /// <param name="conversionID">Conversion applied to the object</param>
        /// <param name="conversionInverted">If the conversion is inverted</param>
        private void CreateSMBacNetObject(SMUnit unit, int idxSignal, int ouIndex, int idxConfigOffset, BacnetType type, bool enabled, int units, int stateIndex, bool isVirtual, bool isGeneral, int conversionID = -1, bool conversionInverted = false)
        {
            // A null unit means a broadcast object and gives unitIdx -1. The active flag is
            // decided by AddressesStorer.GetActiveFromUnit from enabled and the signal key, so
            // stored user choices can affect it.
            int unitIdx = unit != null ? unit.idx : -1;
            bool activeSignal = AddressesStorer.GetActiveFromUnit(enabled, idxSignal, unitIdx, ouIndex);
            // The name and the instance are computed without the OU index; ouIndex only feeds the
            // active lookup and the allowed-values text.
            mInternal.CreateBacNetObject(
                GetBACNameFromIndex(unit, idxSignal),
                type, activeSignal,
                units, stateIndex, -1, -1, idxConfigOffset, idxConfigOffset,
                isVirtual, true,
                GetBACInstanceFromSMUnit(unit, idxSignal),
                -1, isGeneral, GetAllowedValues(isGeneral, ouIndex != -1, idxSignal, mExternal.temperatureMode),
                conversionID, conversionInverted);
        }

        #region  USEFUL METHODS
        private int GetBACInstanceFromSMUnit(SMUnit unit, int signalIndex = 0, int ouIndex = -1)
        {
            int unitIdx = unit == null ? -1 : unit.idx;
            // In custom mode, a stored address for the same signal, unit and OU wins over any
            // computed value. The stored text is converted with Convert.ToInt32, which throws if
            // it is not numeric.
            if (mInternal.InstanceMode == BACInstanceMode.CUSTOM && AddressesStorer.Contains(signalIndex, unitIdx, ouIndex))
                return Convert.ToInt32(AddressesStorer.GetAddress(signalIndex, unitIdx, ouIndex));
            if (unit != null)
            {
                int signalSpecIndex;
                // Within one unit, spec indexes are numbered per object type. For an IU, On/Off_S
                // (BI), Mode_S (MI) and Setpoint_S (AI) all get 0, while within each type the IU's
                // indexes are all distinct. Unknown values fall to 0.
                switch (signalIndex)
                {
                    //  ONOFF
                    case SIG_BAC_SM_ONOFF_S: signalSpecIndex = 0; break;
                    case SIG_BAC_SM_ONOFF_C: signalSpecIndex = 0; break;
                    //  MODE
                    case SIG_BAC_SM_MODE_IUAHU_S: signalSpecIndex = 0; break;
                    case SIG_BAC_SM_MODE_HE_S: signalSpecIndex = 0; break;
                    case SIG_BAC_SM_MODE_EHSERVPLUS_S: signalSpecIndex = 0; break;
                    case SIG_BAC_SM_MODE_CHL_S: signalSpecIndex = 0; break;
                    case SIG_BAC_SM_MODE_IUAHU_C: signalSpecIndex = 0; break;
                    case SIG_BAC_SM_MODE_HE_C: signalSpecIndex = 0; break;
                    case SIG_BAC_SM_MODE_EHSERVPLUS_C: signalSpecIndex = 0; break;
                    case SIG_BAC_SM_MODE_CHL_C: signalSpecIndex = 0; break;
                    //  SETPOINT
                    case SIG_BAC_SM_SETPOINT_S: signalSpecIndex = 0; break;
                    case SIG_BAC_SM_SETPOINT_C: signalSpecIndex = 0; break;
                    //  FANSPEED
                    case SIG_BAC_SM_FANSPEED_S: signalSpecIndex = 1; break;
                    case SIG_BAC_SM_FANSPEED_C: signalSpecIndex = 1; break;
                    //  AIR_DIR
                    case SIG_BAC_SM_AIRDIRECTIONUD_S: signalSpecIndex = 1; break;
                    case SIG_BAC_SM_AIRDIRECTIONUD_C: signalSpecIndex = 1; break;
                    //  ROOM TEMPERATURE
                    case SIG_BAC_SM_ROOMTEMP: signalSpecIndex = 1; break;
                    //  DISCH SETPOINT COOL IU
                    case SIG_BAC_SM_DISCH_SETPOINT_COOL_IU_S: signalSpecIndex = 2; break;
                    case SIG_BAC_SM_DISCH_SETPOINT_COOL_IU_C: signalSpecIndex = 1; break;
                    //  DISCH SETPOINT COOL AHU
                    case SIG_BAC_SM_DISCH_SETPOINT_COOL_AHU_S: signalSpecIndex = 2; break;
                    case SIG_BAC_SM_DISCH_SETPOINT_COOL_AHU_C: signalSpecIndex = 1; break;
                    //  DISCH SETPOINT HEAT IU
                    case SIG_BAC_SM_DISCH_SETPOINT_HEAT_IU_S: signalSpecIndex = 3; break;
                    case SIG_BAC_SM_DISCH_SETPOINT_HEAT_IU_C: signalSpecIndex = 2; break;
                    //  DISCH SETPOINT HEAT AHU
                    case SIG_BAC_SM_DISCH_SETPOINT_HEAT_AHU_S: signalSpecIndex = 3; break;
                    case SIG_BAC_SM_DISCH_SETPOINT_HEAT_AHU_C: signalSpecIndex = 2; break;
                    //  DISCH TEMP
                    case SIG_BAC_SM_DISCH_SETPOINT_CURRTEMP: signalSpecIndex = 4; break;
                    //  ERROR CODE
                    case SIG_BAC_SM_UNITERRORCODE: signalSpecIndex = 5; break;
                    case SIG_BAC_SM_ERROR_SLAVE_CHILLER: signalSpecIndex = 6; break;
                    case SIG_BAC_SM_SLAVE_CHILLER_INERROR: signalSpecIndex = 7; break;
                    //  FILTER SIGN RESET
                    case SIG_BAC_SM_FILTERSIGN: signalSpecIndex = 2; break;
                    case SIG_BAC_SM_FILTERRESET: signalSpecIndex = 2; break;
                    //  COMM STATUS
                    case SIG_BAC_SM_COMMSTATUS: signalSpecIndex = 2; break;
                    //  RC RESTRICTION
                    case SIG_BAC_SM_RCRESTRICTION_S: signalSpecIndex = 3; break;
                    case SIG_BAC_SM_RCRESTRICTION_C: signalSpecIndex = 3; break;
                    //  BUZZER
                    case SIG_BAC_SM_BUZZERSOUND: signalSpecIndex = 4; break;
                    //  UNIT TYPE
                    case SIG_BAC_SM_UNIT_TYPE: signalSpecIndex = 3; break;
                    //  HOTWATER
                    case SIG_BAC_SM_HOTWATER_ONOFF_S: signalSpecIndex = 4; break;
                    case SIG_BAC_SM_HOTWATER_ONOFF_C: signalSpecIndex = 5; break;
                    case SIG_BAC_SM_HOTWATER_MODE_HEHT_S: signalSpecIndex = 4; break;
                    case SIG_BAC_SM_HOTWATER_MODE_EHS_S: signalSpecIndex = 4; break;
                    case SIG_BAC_SM_HOTWATER_MODE_HEHT_C: signalSpecIndex = 2; break;
                    case SIG_BAC_SM_HOTWATER_MODE_EHT_C: signalSpecIndex = 2; break;
                    case SIG_BAC_SM_HOTWATER_SETPOINT_HE_S: signalSpecIndex = 8; break;
                    case SIG_BAC_SM_HOTWATER_SETPOINT_HT_S: signalSpecIndex = 8; break;
                    case SIG_BAC_SM_HOTWATER_SETPOINT_EHS_S: signalSpecIndex = 8; break;
                    case SIG_BAC_SM_HOTWATER_SETPOINT_HE_C: signalSpecIndex = 3; break;
                    case SIG_BAC_SM_HOTWATER_SETPOINT_HT_C: signalSpecIndex = 3; break;
                    case SIG_BAC_SM_HOTWATER_SETPOINT_EHS_C: signalSpecIndex = 3; break;
                    case SIG_BAC_SM_HOTWATER_CURRTEMP: signalSpecIndex = 9; break;
                    case SIG_BAC_SM_WATERIN_TEMP: signalSpecIndex = 10; break;
                    case SIG_BAC_SM_WATEROUT_TEMP: signalSpecIndex = 11; break;
                    case SIG_BAC_SM_WATEROUT_SETPOINT_HE_S: signalSpecIndex = 12; break;
                    case SIG_BAC_SM_WATEROUT_SETPOINT_HT_S: signalSpecIndex = 12; break;
                    case SIG_BAC_SM_WATEROUT_SETPOINT_EHS_S: signalSpecIndex = 12; break;
                    case SIG_BAC_SM_WATEROUT_SETPOINT_CHILL_S: signalSpecIndex = 12; break;
                    case SIG_BAC_SM_WATEROUT_SETPOINT_HE_C: signalSpecIndex = 4; break;
                    case SIG_BAC_SM_WATEROUT_SETPOINT_HT_C: signalSpecIndex = 4; break;
                    case SIG_BAC_SM_WATEROUT_SETPOINT_EHS_C: signalSpecIndex = 4; break;
                    case SIG_BAC_SM_WATEROUT_SETPOINT_CHILL_C: signalSpecIndex = 4; break;
                    case SIG_BAC_SM_WATEROUT_AVERAGE_TEMP: signalSpecIndex = 13; break;
                    //  VENTILATION
                    case SIG_BAC_SM_VENT_ONOFF_S: signalSpecIndex = 5; break;
                    case SIG_BAC_SM_VENT_ONOFF_C: signalSpecIndex = 6; break;
                    case SIG_BAC_SM_VENT_MODE_S: signalSpecIndex = 5; break;
                    case SIG_BAC_SM_VENT_MODE_C: signalSpecIndex = 3; break;
                    case SIG_BAC_SM_VENT_FANSPEED_S: signalSpecIndex = 6; break;
                    case SIG_BAC_SM_VENT_FANSPEED_C: signalSpecIndex = 4; break;
                    //  IU OTHER PARAMS
                    case SIG_BAC_SM_WINDFREE_S: signalSpecIndex = 6; break;
                    case SIG_BAC_SM_WINDFREE_C: signalSpecIndex = 7; break;
                    case SIG_BAC_SM_AIRCLEAN_S: signalSpecIndex = 7; break;
                    case SIG_BAC_SM_AIRCLEAN_C: signalSpecIndex = 8; break;
                    case SIG_BAC_SM_360CST_S: signalSpecIndex = 7; break;
                    case SIG_BAC_SM_360CST_C: signalSpecIndex = 5; break;
                    default: signalSpecIndex = 0; break;
                }

                // Example: unit idx 2 with SIG_BAC_SM_FANSPEED_S gives spec 1 and instance 301,
                // and unit idx 0 uses instances from 100 up. Spec indexes stay below 100, so
                // different units' blocks never overlap.
                return (unit.idx + 1) * 100 + signalSpecIndex;
            }
            // Without a unit, an OU object's instance is simply its OU index, so OU 3 gives 3.
            if (ouIndex != -1)
                return ouIndex;

            // Broadcast instances repeat only between different object types. On/Off is a BO with
            // 0, Mode an MO with 0 and Setpoint an AO with 0, while the BOs among themselves use 0
            // to 3.
            switch (signalIndex)
            {
                case SIG_BAC_SM_GLOBAL_ONOFF: return 0;
                case SIG_BAC_SM_GLOBAL_MODE: return 0;
                case SIG_BAC_SM_GLOBAL_FANSPEED: return 1;
                case SIG_BAC_SM_GLOBAL_VANEPOS: return 1;
                case SIG_BAC_SM_GLOBAL_SETPOINT: return 0;
                case SIG_BAC_SM_GLOBAL_VENT: return 2;
                case SIG_BAC_SM_GLOBAL_HOTWATER: return 3;
                case SIG_BAC_SM_GLOBAL_OU_ADDR_ERR: return 16;
                default: return 0;
            }
        }

        private string GetBACNameFromIndex(SMUnit unit, int signalSpecIndex, int outdoorIndex = -1)
        {
            if (unit != null)
            {
                // The prefix is O plus the outdoor unit and U plus the indoor unit, each padded to
                // two digits. Outdoor 1 and indoor 5 give O01U05, so fan speed status becomes
                // O01U05_FanSpeed_S. Numbers of 100 or more print with three digits.
                string unitPrefix = "O" + (unit.outdoorUnit).ToString("00") + "U" + (unit.indoorUnit).ToString("00");

                // The switch expects SIG_BAC_SM constant values. Any value without a case falls
                // out of it, and the method returns an empty name.
                switch (signalSpecIndex)
                {
                    //  ONOFF
                    case SIG_BAC_SM_ONOFF_S: return unitPrefix + "_On/Off_S";
                    case SIG_BAC_SM_ONOFF_C: return unitPrefix + "_On/Off_C";
                    //  MODE
                    case SIG_BAC_SM_MODE_IUAHU_S: return unitPrefix + "_Mode IU/AHU_S";
                    case SIG_BAC_SM_MODE_HE_S: return unitPrefix + "_Mode HE_S";
                    case SIG_BAC_SM_MODE_EHSERVPLUS_S: return unitPrefix + "_Mode EHS/ERV+_S";
                    case SIG_BAC_SM_MODE_CHL_S: return unitPrefix + "_Mode CHILLER_S";
                    case SIG_BAC_SM_MODE_IUAHU_C: return unitPrefix + "_Mode IU/AHU_C";
                    case SIG_BAC_SM_MODE_HE_C: return unitPrefix + "_Mode HE_C";
                    case SIG_BAC_SM_MODE_EHSERVPLUS_C: return unitPrefix + "_Mode EHS/ERV+_C";
                    case SIG_BAC_SM_MODE_CHL_C: return unitPrefix + "_Mode CHILLER_C";
                    //  SETPOINT
                    case SIG_BAC_SM_SETPOINT_S: return unitPrefix + "_Setpoint_S";
                    case SIG_BAC_SM_SETPOINT_C: return unitPrefix + "_Setpoint_C";
                    //  FANSPEED
                    case SIG_BAC_SM_FANSPEED_S: return unitPrefix + "_FanSpeed_S";
                    case SIG_BAC_SM_FANSPEED_C: return unitPrefix + "_FanSpeed_C";
                    //  AIR_DIR
                    case SIG_BAC_SM_AIRDIRECTIONUD_S: return unitPrefix + "_Vane position swing_S";
                    case SIG_BAC_SM_AIRDIRECTIONUD_C: return unitPrefix + "_Vane position swing_C";
                    //  ROOM TEMPERATURE
                    case SIG_BAC_SM_ROOMTEMP: return unitPrefix + "_Room_Temperature";
                    //  DISCH SETPOINT COOL IU
                    case SIG_BAC_SM_DISCH_SETPOINT_COOL_IU_S: return unitPrefix + "_Disch.Setpoint Cool IU_S";
                    case SIG_BAC_SM_DISCH_SETPOINT_COOL_IU_C: return unitPrefix + "_Disch.Setpoint Cool IU_C";
                    //  DISCH SETPOINT COOL AHU
                    case SIG_BAC_SM_DISCH_SETPOINT_COOL_AHU_S: return unitPrefix + "_Disch.Setpoint Cool AHU_S";
                    case SIG_BAC_SM_DISCH_SETPOINT_COOL_AHU_C: return unitPrefix + "_Disch.Setpoint Cool AHU_C";
                    //  DISCH SETPOINT HEAT IU
                    case SIG_BAC_SM_DISCH_SETPOINT_HEAT_IU_S: return unitPrefix + "_Disch.Setpoint Heat IU_S";
                    case SIG_BAC_SM_DISCH_SETPOINT_HEAT_IU_C: return unitPrefix + "_Disch.Setpoint Heat IU_C";
                    //  DISCH SETPOINT HEAT AHU
                    case SIG_BAC_SM_DISCH_SETPOINT_HEAT_AHU_S: return unitPrefix + "_Disch.Setpoint Heat AHU_S";
                    case SIG_BAC_SM_DISCH_SETPOINT_HEAT_AHU_C: return unitPrefix + "_Disch.Setpoint Heat AHU_C";
                    //  DISCH TEMP
                    case SIG_BAC_SM_DISCH_SETPOINT_CURRTEMP: return unitPrefix + "_Disch. Current Temp.";
                    //  ERROR CODE
                    case SIG_BAC_SM_UNITERRORCODE: return unitPrefix + "_Unit Error code";
                    case SIG_BAC_SM_ERROR_SLAVE_CHILLER: return unitPrefix + "_Error Slave Chiller Unit";
                    case SIG_BAC_SM_SLAVE_CHILLER_INERROR: return unitPrefix + "_Slave Chiller in Error";
                    //  FILTER SIGN RESET
                    case SIG_BAC_SM_FILTERSIGN: return unitPrefix + "_FilterSign";
                    case SIG_BAC_SM_FILTERRESET: return unitPrefix + "_FilterReset";
                    //  COMM STATUS
                    case SIG_BAC_SM_COMMSTATUS: return unitPrefix + "_Communication Status";
                    //  RC RESTRICTION
                    case SIG_BAC_SM_RCRESTRICTION_S: return unitPrefix + "_RC Restriction_S";
                    case SIG_BAC_SM_RCRESTRICTION_C: return unitPrefix + "_RC Restriction_C";
                    //  BUZZER
                    case SIG_BAC_SM_BUZZERSOUND: return unitPrefix + "_Buzzer Sound";
                    //  UNIT TYPE
                    case SIG_BAC_SM_UNIT_TYPE: return unitPrefix + "_Unit type";
                    //  HOTWATER
                    case SIG_BAC_SM_HOTWATER_ONOFF_S: return unitPrefix + "_HotWater On/Off_S";
                    case SIG_BAC_SM_HOTWATER_ONOFF_C: return unitPrefix + "_HotWater On/Off_C";
                    case SIG_BAC_SM_HOTWATER_MODE_HEHT_S: return unitPrefix + "_HotWater Mode HE/HT_S";
                    case SIG_BAC_SM_HOTWATER_MODE_EHS_S: return unitPrefix + "_HotWater Mode EHS_S";
                    case SIG_BAC_SM_HOTWATER_MODE_HEHT_C: return unitPrefix + "_HotWater Mode HE/HT_C";
                    case SIG_BAC_SM_HOTWATER_MODE_EHT_C: return unitPrefix + "_HotWater Mode EHS_C";
                    case SIG_BAC_SM_HOTWATER_SETPOINT_HE_S: return unitPrefix + "_HotWater Setpoint HE_S";
                    case SIG_BAC_SM_HOTWATER_SETPOINT_HT_S: return unitPrefix + "_HotWater Setpoint HT_S";
                    case SIG_BAC_SM_HOTWATER_SETPOINT_EHS_S: return unitPrefix + "_HotWater Setpoint EHS_S";
                    case SIG_BAC_SM_HOTWATER_SETPOINT_HE_C: return unitPrefix + "_HotWater Setpoint HE_C";
                    case SIG_BAC_SM_HOTWATER_SETPOINT_HT_C: return unitPrefix + "_HotWater Setpoint HT_C";
                    case SIG_BAC_SM_HOTWATER_SETPOINT_EHS_C: return unitPrefix + "_HotWater Setpoint EHS_C";
                    case SIG_BAC_SM_HOTWATER_CURRTEMP: return unitPrefix + "_HotWater Current Temp.";
                    case SIG_BAC_SM_WATERIN_TEMP: return unitPrefix + "_WaterIn Temperature";
                    case SIG_BAC_SM_WATEROUT_TEMP: return unitPrefix + "_WaterOut Temperature";
                    case SIG_BAC_SM_WATEROUT_SETPOINT_HE_S: return unitPrefix + "_WaterOut Setpoint HE_S";
                    case SIG_BAC_SM_WATEROUT_SETPOINT_HT_S: return unitPrefix + "_WaterOut Setpoint HT_S";
                    case SIG_BAC_SM_WATEROUT_SETPOINT_EHS_S: return unitPrefix + "_WaterOut Setpoint EHS_S";
                    case SIG_BAC_SM_WATEROUT_SETPOINT_CHILL_S: return unitPrefix + "_WaterOut Setpoint CHILL_S";
                    case SIG_BAC_SM_WATEROUT_SETPOINT_HE_C: return unitPrefix + "_WaterOut Setpoint HE_C";
                    case SIG_BAC_SM_WATEROUT_SETPOINT_HT_C: return unitPrefix + "_WaterOut Setpoint HT_C";
                    case SIG_BAC_SM_WATEROUT_SETPOINT_EHS_C: return unitPrefix + "_WaterOut Setpoint EHS_C";
                    case SIG_BAC_SM_WATEROUT_SETPOINT_CHILL_C: return unitPrefix + "_WaterOut Setpoint CHILL_C";
                    case SIG_BAC_SM_WATEROUT_AVERAGE_TEMP: return unitPrefix + "_Water Out Average Temp.";
                    //  VENTILATION
                    case SIG_BAC_SM_VENT_ONOFF_S: return unitPrefix + "_Vent. On/Off_S";
                    case SIG_BAC_SM_VENT_ONOFF_C: return unitPrefix + "_Vent. On/Off_C";
                    case SIG_BAC_SM_VENT_MODE_S: return unitPrefix + "_Vent. Mode_S";
                    case SIG_BAC_SM_VENT_MODE_C: return unitPrefix + "_Vent. Mode_C";
                    case SIG_BAC_SM_VENT_FANSPEED_S: return unitPrefix + "_Vent. FanSpeed_S";
                    case SIG_BAC_SM_VENT_FANSPEED_C: return unitPrefix + "_Vent. FanSpeed_C";
                    //  IU OTHER PARAMS
                    case SIG_BAC_SM_WINDFREE_S: return unitPrefix + "_WindFree_S";
                    case SIG_BAC_SM_WINDFREE_C: return unitPrefix + "_WindFree_C";
                    case SIG_BAC_SM_AIRCLEAN_S: return unitPrefix + "_Air Clean_S";
                    case SIG_BAC_SM_AIRCLEAN_C: return unitPrefix + "_Air Clean_C";
                    case SIG_BAC_SM_360CST_S: return unitPrefix + "_360 CST Air Flow_S";
                    case SIG_BAC_SM_360CST_C: return unitPrefix + "_360 CST Air Flow_C";
                }
            }
            else if (outdoorIndex != -1)
            {
                // This branch runs only when no unit is given. Only the OU communication-error
                // signal has a name here; any other index gives an empty string.
                string unitPrefix = "O" + (outdoorIndex).ToString("00");
                if (signalSpecIndex == SIG_BAC_SM_OU_COMMERR)
                    return unitPrefix + "_Communication Error OU";
            }
            else
            {
                // The general names are used for broadcast objects, which have neither unit nor
                // outdoor index.
                switch (signalSpecIndex)
                {
                    case SIG_BAC_SM_GLOBAL_ONOFF: return "On/Off (all units)";
                    case SIG_BAC_SM_GLOBAL_MODE: return "Mode (all units)";
                    case SIG_BAC_SM_GLOBAL_FANSPEED: return "FanSpeed (all units)";
                    case SIG_BAC_SM_GLOBAL_VANEPOS: return "Vane position swing (all units)";
                    case SIG_BAC_SM_GLOBAL_SETPOINT: return "Temperature Setpoint (all units)";
                    case SIG_BAC_SM_GLOBAL_VENT: return "Vent. On/Off (all units)";
                    case SIG_BAC_SM_GLOBAL_HOTWATER: return "Hot Water On/Off (all units)";
                    case SIG_BAC_SM_GLOBAL_OU_ADDR_ERR: return "OU Addressing Error";
                }
            }
            return "";
        }

        /// <summary>
        /// Calculates the number of signals that will be added when an unit is added
        /// </summary>
        /// <param name="unit">Unit that will be added</param>
        /// <returns>All the signals that we have to add</returns>
        private int GetSignalsToAdd(SMUnit unit)
        {
            // The terms are added in a different order from CreateSignalsWithParams, but must
            // match it condition by condition. Traced totals: IU 30, AHU 18, HT 18, HE 20, EHS
            // with sensor 23, CHILLER 14, ERV 13.
            int toAdd = 0;

            // ERV skips On/Off and mode. Every other type adds two On/Off objects, plus one mode
            // status and one mode command when it has a mode branch; HT has none, so it adds only
            // the two.
            if (unit.type != SmUnitType.ERV)
            {
                toAdd += 1 + 1;
                if (unit.type == SmUnitType.IU)
                    toAdd += 1;
                else if (unit.type == SmUnitType.AHU)
                    toAdd += 1;
                else if (unit.type == SmUnitType.HE)
                    toAdd += 1;
                else if (unit.type == SmUnitType.EHS)
                    toAdd += 1;
                else if (unit.type == SmUnitType.ERV_PLUS)
                    toAdd += 1;
                else if (unit.type == SmUnitType.CHILLER)
                    toAdd += 1;
                if (unit.type == SmUnitType.IU)
                    toAdd += 1;
                else if (unit.type == SmUnitType.AHU)
                    toAdd += 1;
                else if (unit.type == SmUnitType.HE)
                    toAdd += 1;
                else if (unit.type == SmUnitType.EHS)
                    toAdd += 1;
                else if (unit.type == SmUnitType.ERV_PLUS)
                    toAdd += 1;
                else if (unit.type == SmUnitType.CHILLER)
                    toAdd += 1;
            }
            if (unit.type == SmUnitType.IU)
            {
                toAdd += 1; // FanSpeed S/C
                toAdd += 1; // FanSpeed S/C
                toAdd += 1; // Air direction up down S/C
                toAdd += 1; // Air direction up down S/C
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU || (unit.type == SmUnitType.EHS && unit.tempSensor == SmTempSensor.ENABLED))
            {
                toAdd += 1; // Setpoint S/C
                toAdd += 1; // Setpoint S/C
            }
            if (unit.type == SmUnitType.IU)
            {
                toAdd += 1; // IU WindFree S
                toAdd += 1; // IU WindFree C
                toAdd += 1; // IU Air Clean S
                toAdd += 1; // IU Air Clean C
                toAdd += 1; // IU 360 CST Air Flow S
                toAdd += 1; // IU 360 CST Air Flow C
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU || (unit.type == SmUnitType.EHS && unit.tempSensor == SmTempSensor.ENABLED))
            {
                toAdd += 1; // Room Temperature S/C
            }
            if (unit.type == SmUnitType.IU)
            {
                toAdd += 1; // Disch.Setpoint Cool IU S/C
                toAdd += 1; // Disch.Setpoint Cool IU S/C
            }
            else if (unit.type == SmUnitType.AHU)
            {
                toAdd += 1; // Disch.Setpoint Cool AHU S/C
                toAdd += 1; // Disch.Setpoint Cool AHU S/C
            }
            if (unit.type == SmUnitType.IU)
            {
                toAdd += 1; // Disch.Setpoint Heat IU S/C
                toAdd += 1; // Disch.Setpoint Heat IU S/C
            }
            else if (unit.type == SmUnitType.AHU)
            {
                toAdd += 1; // Disch.Setpoint Heat AHU S/C
                toAdd += 1; // Disch.Setpoint Heat AHU S/C
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU)
            {
                toAdd += 1; // Disch. Current Temp
            }
            toAdd += 1; // Unit Error code
            if (unit.type == SmUnitType.CHILLER)
            {
                toAdd += 1; // Error Slave Chiller Unit
                toAdd += 1; // Slave Chiller in Error
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU || unit.type == SmUnitType.ERV || unit.type == SmUnitType.ERV_PLUS)
            {
                toAdd += 1; // FilterSign
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.ERV || unit.type == SmUnitType.ERV_PLUS)
            {
                toAdd += 1; // FilterReset
            }
            toAdd += 1; // Communication Status                
            toAdd += 1; // RC Restriction_S
            toAdd += 1; // RC Restriction_C
            if (unit.type == SmUnitType.IU)
            {
                toAdd += 1; // BuzzerSound
            }
            toAdd += 1; // Unit type
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                toAdd += 1;// HotWater On/Off
                toAdd += 1; // HotWater On/Off
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT) // HotWater Mode
            {
                toAdd += 1; // HotWater Mode HE/HT S
            }
            else if (unit.type == SmUnitType.EHS)
            {
                toAdd += 1; // HotWater Mode S
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT) // HotWater Mode
            {
                toAdd += 1; // HotWater Mode HEHT C
            }
            else if (unit.type == SmUnitType.EHS)
            {
                toAdd += 1; // HotWater Mode C
            }
            if (unit.type == SmUnitType.HE) // HotWater Setpoint
            {
                toAdd += 1;
            }
            else if (unit.type == SmUnitType.HT) // HotWater Setpoint
            {
                toAdd += 1;
            }
            else if (unit.type == SmUnitType.EHS) // HotWater Setpoint
            {
                toAdd += 1;
            }
            if (unit.type == SmUnitType.HE) // HotWater Setpoint
            {
                toAdd += 1;
            }
            else if (unit.type == SmUnitType.HT) // HotWater Setpoint
            {
                toAdd += 1;
            }
            else if (unit.type == SmUnitType.EHS) // HotWater Setpoint
            {
                toAdd += 1;
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                toAdd += 1; // HotWater Current Temp
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                toAdd += 1; // WaterIn Temperature
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                toAdd += 1; // WaterOut Temperature
            }
            if (unit.type == SmUnitType.HE) // WaterOut Setpoint
            {
                toAdd += 1;
            }
            else if (unit.type == SmUnitType.HT) // WaterOut Setpoint
            {
                toAdd += 1;
            }
            else if (unit.type == SmUnitType.EHS) // WaterOut Setpoint
            {
                toAdd += 1;
            }
            else if (unit.type == SmUnitType.CHILLER)  // WaterOut Setpoint
            {
                toAdd += 1;
            }
            if (unit.type == SmUnitType.HE) // WaterOut Setpoint
            {
                toAdd += 1;
            }
            else if (unit.type == SmUnitType.HT) // WaterOut Setpoint
            {
                toAdd += 1;
            }
            else if (unit.type == SmUnitType.EHS) // WaterOut Setpoint
            {
                toAdd += 1;
            }
            else if (unit.type == SmUnitType.CHILLER)  // WaterOut Setpoint
            {
                toAdd += 1;
                toAdd += 1; // Water Out Average Temp.
            }
            if (unit.type == SmUnitType.ERV || unit.type == SmUnitType.ERV_PLUS)
            {
                toAdd += 1; // Ventilation on off status
                toAdd += 1; // Ventilation on off command
                toAdd += 1; // Ventilation mode status
                toAdd += 1; // Ventilation mode command
                toAdd += 1; // Ventilation FanSpeed status
                toAdd += 1; // Ventilation FanSpeed command
            }
            return toAdd;
        }

        /// <summary>
        /// Calculates the id of the object to insert in case of an addition
        /// </summary>
        /// <param name="selectedUnit">Unit that will be added</param>
        /// <returns>Value to use as next position to insert the signals</returns>
        private int CalculteIdToInsert(int selectedUnit)
        {
            // Objects with a smaller unitID, including broadcast and OU objects whose unitID is
            // -1, come before the new block. The block starts right after the highest of their
            // configIDs, or at 0 when no such object exists.
            List<SMObject> prev = mExternal._smObjects.Where(x => x.unitID < selectedUnit).ToList();
            if (prev.Count == 0)
                return 0;
            return new SMObject(prev.OrderByDescending(x => x.configID).ToList().First()).configID + 1;
        }

        private void UpdateOUSignals(int oldOUIndex, int newOUIndex, int currentUnit)
        {
            //select if last unit use this outdoor unit and this ou is enabled
            bool delOUSignals = true;
            // Decides per call whether the old OU loses its communication-error signal and whether
            // the new OU gets one. currentUnit is a position in _unitList but is compared with
            // each unit's idx, so the two are expected to coincide.
            bool addOUSignals = true;

            if (!mExternal._unitList[currentUnit].enabled)
                addOUSignals = false;

            // Another enabled unit on the old OU keeps that OU's signal alive. Another enabled
            // unit already on the new OU means the new OU already has its signal.
            foreach (SMUnit unit in mExternal._unitList)
            {
                if (unit.idx != currentUnit && unit.enabled)
                {
                    if (unit.outdoorUnit == oldOUIndex)
                        delOUSignals = false;
                    if (unit.outdoorUnit == newOUIndex)
                        addOUSignals = false;
                }
            }
            // When old and new OU are equal and no other enabled unit uses it, the signal is
            // deleted here and created again below.
            if (delOUSignals)
            {
                List<SMObject> toDelete = mExternal._smObjects.Where(x => x.unitID == -1 && x.OUid == oldOUIndex).ToList().OrderByDescending(x => x.configID).ToList();
                foreach (SMObject obj in toDelete)
                {
                    DeleteObject(obj.configID);
                }
            }
            if (addOUSignals)
            {
                // The new signal goes right after the last OU object whose OUid is below
                // oldOUIndex. If there is none, it goes to configID 8, just after the broadcast
                // block.
                List<SMObject> prevObjects = mExternal._smObjects.Where(x => x.unitID == -1 && x.OUid != -1 && x.OUid < oldOUIndex).ToList();
                if (prevObjects.Count > 0)
                {
                    var lastObj = new SMObject(prevObjects.OrderByDescending(x => x.configID).First());
                    CreateOUSignals(newOUIndex, lastObj.configID + 1);
                }
                else
                    CreateOUSignals(newOUIndex, 8);
            }
        }

        public int CreateOUSignals(int ouIndex, int configIDOffset)
        {
            // Opens a one-slot gap at configIDOffset on both sides, creates the pair there,
            // re-sorts, and returns the next free position. Example: offset 8 returns 9.
            int offset = 1;
            mInternal.IncrementIdxConfig(configIDOffset - 1, offset);
            mExternal.IncrementIdxConfig(configIDOffset - 1, offset);

            //create the signals
            CreateThisOUSignals(ouIndex, configIDOffset);

            mInternal.BacObjects = mInternal.BacObjects.OrderBy(x => x.ConfigID).ToList();
            mExternal._smObjects = mExternal._smObjects.OrderBy(x => x.configID).ToList();

            return configIDOffset + offset;
        }

        /// <summary>
        /// Initialize the signals of every outdoor unit used by an enabled unit
        /// </summary>
        private void InitializeOUSignals()
        {
            // Each distinct OU index used by an enabled unit gets one signal. Each is inserted
            // after the last existing OU object with a smaller OUid, or at 8, so the OU block ends
            // up ordered by OUid. Example: OU 2 listed before OU 0: OU 2 goes to 8, then OU 0 goes
            // to 8 and pushes OU 2 to 9.
            List<int> ouIndexes = mExternal._unitList.Where(x => x.enabled).Select(x => x.outdoorUnit).Distinct().ToList();

            for (int i = 0; i < ouIndexes.Count; i++)
            {
                List<SMObject> prevObjects = mExternal._smObjects.Where(x => x.unitID == -1 && x.OUid != -1 && x.OUid < ouIndexes[i]).ToList();
                if (prevObjects.Count > 0)
                {
                    var lastObj = new SMObject(prevObjects.OrderByDescending(x => x.configID).First());
                    CreateOUSignals(ouIndexes[i], lastObj.configID + 1);
                }
                else
                    CreateOUSignals(ouIndexes[i], 8);
            }
        }

        /// <summary>
        /// Creates the signals of a new OU
        /// </summary>
        /// <param name="ouIndex">OU Index that will be added</param>
        /// <param name="configID">Configuration index for the OU Signals</param>
        private void CreateThisOUSignals(int ouIndex, int configID = -1)
        {
            int position;
            // The BACnet object and the SM object are created at the same configuration position.
            // The BI is named O<nn>_Communication Error OU, its instance equals the OU index, and
            // the SM object carries the OU index.
            if (configID == -1)
                position = mInternal.BacObjects.Count;
            else
                position = configID;

            // The BI uses state index 255, is created virtual and not general, and gets the OU
            // error text from GetAllowedValues.
            mInternal.CreateBacNetObject("O" + (ouIndex).ToString("00") + "_Communication Error OU", BacnetType.BI, true, -1, 255, -1, -1, position, position, true, true, GetBACInstanceFromSMUnit(null, 
            SIG_BAC_SM_OU_COMMERR, ouIndex), -1, false, GetAllowedValues(false, true, SIG_BAC_SM_OU_COMMERR, mExternal.temperatureMode));
            position++;

            if (configID == -1)
                position = mExternal._smObjects.Count;
            else
                position = configID;

            mExternal.CreateSMObject(position, position, -1, true, true, true, 0, 0, ouIndex, -1);
            position++;
        }

        public override List<int> GetListVisibleCols()
        {
            List<int> cols = new List<int>();
            int currentPos = 0;

            // External column numbers continue after all internal columns, counted by
            // columnsCount, whether or not the internal columns themselves are visible.
            mInternal.GetVisibleColumns(cols, currentPos);
            currentPos = mInternal.columnsCount;

            mExternal.GetVisibleColumns(cols, currentPos);
            return cols;
        }

        #endregion
        #endregion

        /// <summary>
        /// Return the column headers needed for the excel export
        /// </summary>
        /// <returns>Array of strings with all the column strings, if null it's ignored</returns>
        public override List<DataGridViewColumn> GetSpecificColumnHeaders()
        {
            List<DataGridViewColumn> cols = new List<DataGridViewColumn>();
            // Conversion headers are only added when ConversionsEnabled returns true, which never
            // happens in this project, so the list stays empty.
            if (ConversionsEnabled())
                cols.AddRange(JalvirixConversion.GetColumnHeaders());

            return cols;
        }

        /// <summary>
        /// Checks if a column can be multiselected
        /// </summary>
        /// <param name="columnIndex">Selected column index</param>
        /// <returns>If multi select is allowed</returns>
        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            bool isMulti = true;
            // Columns beyond both protocol parts allow multi-change by default.
            if (columnIndex < mInternal.columnsCount)
                isMulti = mInternal.CheckColumnMultiselect(columnIndex);
            else if (columnIndex < mInternal.columnsCount + mExternal.columnsCount)
                isMulti = mExternal.CheckColumnMultiselect(columnIndex);
            return isMulti;
        }

        public override bool IsEnabledObject(int objectID)
        {
            if (mExternal.IsEnabledDevice(mExternal._smObjects[objectID]))
                return true;
            return false;
        }

        /// <summary>
        /// Checks a multirow change
        /// </summary>
        /// <param name="firstRowIndex">Index of the firt selected row</param>
        /// <param name="rowIndex">Index of the row to check</param>
        /// <param name="columnIndex">Index of the column to check</param>
        /// <returns>Check status of the row</returns>
        public override bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            if (!mInternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex))
                return false;
            return true;
        }

        #region CHECKS
        /// <summary>
        /// Checks if rows are fixed or virtual
        /// </summary>
        /// <returns>If rows are fixed or virtual</returns>
        public override bool IsFixedRows()
        {
            return true;
        }

        /// <summary>
        /// Checks if addresses can be imported
        /// </summary>
        /// <returns>If the protocol is able to import addresses</returns>
        public override bool ImportAvailable()
        {
            return false;
        }
        public override bool ConversionsEnabled()
        {
            // Returning false keeps conversion cells out of the grid rows, because
            // PopulateExtraParameters is skipped, and keeps conversion headers out of the Excel
            // export.
            return false;
        }
        #endregion

        #region INTERNAL COMM
        /// <summary>
        /// Obtains the associate internal protocol linked to current project
        /// </summary>
        /// <returns>Internal protocol object</returns>
        public override InternalProtocol GetInternalProtocol()
        {
            return mInternal;
        }

        /// <summary>
        /// Stores the detected IP in the protocol
        /// </summary>
        /// <param name="ip">Detected IP String</param>
        /// <returns>If the IP has changed. Storing of the new IP</returns>
        public override bool ChangedIPDetected(string ip)
        {
            // Reports a change on every call, whether or not the IP actually differs.
            mInternal.UpdateBBMDIP(ip);
            return true;
        }

        /// <summary>
        /// Checks if the projec is compatible with the firmware and host app versions.
        /// </summary>
        /// <param name="connectedDevice">Device from discover UDP process</param>
        /// <returns>Bool representing status of compatibility (Success, problem)</returns>
        public override bool CheckBWCompatibility(DiscoveredDevice connectedDevice)
        {
            try
            {
                if (new Version(connectedDevice.appVersion) < new Version("1.0.9.0"))
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to execute CheckBWCompatibility: Error -> " + ex.Message);
                // A version string that System.Version cannot parse, or a missing one, is logged
                // and treated as compatible.
                return true;
            }
        }

        #endregion

        #region DIAGNOSTIC TOOLTIP

        public override string GetExternalDiagnosticTooltip(int objIndex)
        {
            SMObject smObj = new SMObject(mExternal._smObjects[objIndex]);
            return JalvirixSM.GetSignalAllowedValues(smObj.signalIndex, smObj.OUid, smObj.unitID, mExternal.temperatureMode);
        }

        public override string GetInternalDiagnosticTooltip(int objIndex)
        {
            SMObject smObj = new SMObject(mExternal._smObjects[objIndex]);
            BACNetSrvObject tmpObj = new BACNetSrvObject(mInternal.BacObjects[objIndex]);
            // The internal tooltip is built from the BACnet object's general flag and the SM
            // object's OU and spec index, with the current temperature mode choosing the units.
            return GetAllowedValues(tmpObj.IsGeneral, smObj.OUid != -1, smObj.signalSpecIndex, mExternal.temperatureMode);
        }

        private string GetAllowedValues(bool isGeneral, bool isOU, int signalSpecIndex, SMTemperatureMode tempMode)
        {
            // General objects are answered first, then any OU object gets the single error text,
            // then unit signals by index.
            if (isGeneral)
            {
                switch (signalSpecIndex)
                {
                    case SIG_BAC_SM_GLOBAL_ONOFF: return "0-Off,1-On";
                    case SIG_BAC_SM_GLOBAL_MODE: return "1-Heat,2-Cool,3-Fan,4-Dry,5-Auto,6-Cool Storage,7-Hot Water";
                    case SIG_BAC_SM_GLOBAL_FANSPEED: return "1-Low,2-Mid,3-High,4-Auto";
                    case SIG_BAC_SM_GLOBAL_VANEPOS: return "0-Swing Off, 1-Swing On";
                    case SIG_BAC_SM_GLOBAL_SETPOINT:
                        // Temperature cases switch on the mode. A mode other than Celsius or
                        // Fahrenheit breaks out and ends with an empty string, as does any index
                        // without a case.
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "Cool:18..30 ºC; Heat:16..30 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "Cool:64,4..86 ºF; Heat:60,8..86 ºF";
                        }
                        break;
                    case SIG_BAC_SM_GLOBAL_VENT: return "0-Off, 1-On";
                    case SIG_BAC_SM_GLOBAL_HOTWATER: return "0-Off, 1-On";
                    case SIG_BAC_SM_GLOBAL_OU_ADDR_ERR: return "0-OU Addressing OK; 1-Manual Addr in OU required";
                }
            }
            else if (isOU)
            {
                // Every OU object gets this text, whatever its signal index.
                return "0-No error,1-Error";
            }
            else
            {
                switch (signalSpecIndex)
                {
                    //  ONOFF
                    case SIG_BAC_SM_ONOFF_S: return "0-Off,1-On";
                    case SIG_BAC_SM_ONOFF_C: return "0-Off,1-On";
                    //  MODE
                    case SIG_BAC_SM_MODE_IUAHU_S: return "1-Heat,2-Cool,3-Fan,4-Dry,5-Auto";
                    case SIG_BAC_SM_MODE_HE_S: return "1-Heat,4-Dry";
                    case SIG_BAC_SM_MODE_EHSERVPLUS_S: return "1-Heat,2-Cool,5-Auto";
                    case SIG_BAC_SM_MODE_CHL_S: return "1-Heat,4-Dry,6-Cool Storage,7-Heat Storage";
                    case SIG_BAC_SM_MODE_IUAHU_C: return "1-Heat,2-Cool,3-Fan,4-Dry,5-Auto";
                    case SIG_BAC_SM_MODE_HE_C: return "1-Heat,4-Dry";
                    case SIG_BAC_SM_MODE_EHSERVPLUS_C: return "1-Heat,2-Cool,5-Auto";
                    case SIG_BAC_SM_MODE_CHL_C: return "1-Heat,4-Dry,6-Cool Storage,7-Heat Storage";
                    //  SETPOINT
                    case SIG_BAC_SM_SETPOINT_S:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "Cool: 18..30 ºC; Heat: 16..30 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "Cool: 64,4..86 ºF; Heat: 60,8..86 ºF";
                        }
                        break;
                    case SIG_BAC_SM_SETPOINT_C:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "Cool: 18..30 ºC; Heat: 16..30 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "Cool: 64,4..86 ºF; Heat: 60,8..86 ºF";
                        }
                        break;
                    //  FANSPEED
                    case SIG_BAC_SM_FANSPEED_S: return "1-Low,2-Mid,3-High,4-Auto";
                    case SIG_BAC_SM_FANSPEED_C: return "1-Low,2-Mid,3-High,4-Auto";
                    //  AIR_DIR_UD
                    case SIG_BAC_SM_AIRDIRECTIONUD_S: return "0-Swing Off, 1-Swing On";
                    case SIG_BAC_SM_AIRDIRECTIONUD_C: return "0-Swing Off, 1-Swing On";
                    //  ROOM TEMPERATURE
                    case SIG_BAC_SM_ROOMTEMP:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return " -41..100 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return " -41,8..212 ºF";
                        }
                        break;
                    //  DISCH SETPOINT COOL IU
                    case SIG_BAC_SM_DISCH_SETPOINT_COOL_IU_S:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "8..18 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "46,4..64,4 ºF";
                        }
                        break;
                    //  DISCH SETPOINT COOL IU
                    case SIG_BAC_SM_DISCH_SETPOINT_COOL_IU_C:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "8..18 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "46,4..64,4 ºF";
                        }
                        break;
                    //  DISCH SETPOINT COOL AHU
                    case SIG_BAC_SM_DISCH_SETPOINT_COOL_AHU_S:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "8..25 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "46,4..77 ºF";
                        }
                        break;
                    //  DISCH SETPOINT COOL AHU
                    case SIG_BAC_SM_DISCH_SETPOINT_COOL_AHU_C:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "8..25 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "46,4..77 ºF";
                        }
                        break;
                    //  DISCH SETPOINT HEAT IU
                    case SIG_BAC_SM_DISCH_SETPOINT_HEAT_IU_S:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "30..43 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "86..109,4 ºF";
                        }
                        break;
                    //  DISCH SETPOINT HEAT IU
                    case SIG_BAC_SM_DISCH_SETPOINT_HEAT_IU_C:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "30..43 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "86..109,4 ºF";
                        }
                        break;
                    //  DISCH SETPOINT HEAT AHU
                    case SIG_BAC_SM_DISCH_SETPOINT_HEAT_AHU_S:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "18..43 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "64,4..109,4 ºF";
                        }
                        break;
                    //  DISCH SETPOINT HEAT AHU
                    case SIG_BAC_SM_DISCH_SETPOINT_HEAT_AHU_C:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "18..43 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "64,4..109,4 ºF";
                        }
                        break;
                    //  DISCH TEMP
                    case SIG_BAC_SM_DISCH_SETPOINT_CURRTEMP:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "ºF";
                        }
                        break;
                    //  ERROR CODE
                    case SIG_BAC_SM_UNITERRORCODE: return "0-No Error,X-Error (100..999)";
                    case SIG_BAC_SM_ERROR_SLAVE_CHILLER: return "0-No error,X-Error (100..999)";
                    case SIG_BAC_SM_SLAVE_CHILLER_INERROR: return "bX: 1-Error in Unit X (b15..b0)";
                    //  FILTER SIGN RESET
                    case SIG_BAC_SM_FILTERSIGN: return "0-Normal, 1-Alarm";
                    case SIG_BAC_SM_FILTERRESET: return "0-No reset,1-Reset";
                    //  COMM STATUS
                    case SIG_BAC_SM_COMMSTATUS: return "b0-Exist,b1-Ready,b2-Data updated,b3-Type OK";
                    //  RC RESTRICTION
                    case SIG_BAC_SM_RCRESTRICTION_S: return "0-No restriction,1-Restriction";
                    case SIG_BAC_SM_RCRESTRICTION_C: return "0-No restriction,1-Restriction";
                    //  BUZZER
                    case SIG_BAC_SM_BUZZERSOUND: return "0-Buzzer On,1-Buzzer Off";
                    //  UNIT TYPE
                    case SIG_BAC_SM_UNIT_TYPE: return "1:Not Defined,2-IU,3-HE,4-HT,5-AHU,6-ERV,7-ERV+,8-EHS,9-CHILLER";
                    //  HOTWATER
                    case SIG_BAC_SM_HOTWATER_ONOFF_S: return "0-Off,1-On";
                    case SIG_BAC_SM_HOTWATER_ONOFF_C: return "0-Off,1-On";
                    case SIG_BAC_SM_HOTWATER_MODE_HEHT_S: return "1-Eco;2-Standb.;3-Power";
                    case SIG_BAC_SM_HOTWATER_MODE_EHS_S: return "1-Eco;2-Standb.;3-Power;4-Force";
                    case SIG_BAC_SM_HOTWATER_MODE_HEHT_C: return "1-Eco;2-Standb.;3-Power";
                    case SIG_BAC_SM_HOTWATER_MODE_EHT_C: return "1-Eco;2-Standb.;3-Power;4-Force";
                    case SIG_BAC_SM_HOTWATER_SETPOINT_HE_S:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "30..75 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "86..167 ºF";
                        }
                        break;
                    case SIG_BAC_SM_HOTWATER_SETPOINT_HT_S:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "35..75 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "95..167 ºF";
                        }
                        break;
                    case SIG_BAC_SM_HOTWATER_SETPOINT_EHS_S:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "30..70 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "86..158 ºF";
                        }
                        break;
                    case SIG_BAC_SM_HOTWATER_SETPOINT_HE_C:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "30..75 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "86..167 ºF";
                        }
                        break;
                    case SIG_BAC_SM_HOTWATER_SETPOINT_HT_C:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "35..75 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "95..167 ºF";
                        }
                        break;
                    case SIG_BAC_SM_HOTWATER_SETPOINT_EHS_C:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "30..70 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "86..158 ºF";
                        }
                        break;
                    case SIG_BAC_SM_HOTWATER_CURRTEMP:
                    case SIG_BAC_SM_WATERIN_TEMP:
                    case SIG_BAC_SM_WATEROUT_TEMP:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "ºF";
                        }
                        break;
                    case SIG_BAC_SM_WATEROUT_SETPOINT_HE_S:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "Cool (5..25 ºC) Heat(15..50 ºC)";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "Cool (41..77 ºF) Heat(59..122 ºF)";
                        }
                        break;
                    case SIG_BAC_SM_WATEROUT_SETPOINT_HT_S:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "25..80 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "77..176 ºF";
                        }
                        break;
                    case SIG_BAC_SM_WATEROUT_SETPOINT_EHS_S:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "Cool(5..25 ºC) Heat(15..55ºC) ";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "Cool(41..77 ºF) Heat(59..131ºF) ";
                        }
                        break;
                    case SIG_BAC_SM_WATEROUT_SETPOINT_CHILL_S:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "CHILLER-Cool/Cool Storage (-10..25ºC) CHILLER-Heat/Hot Water (25..55ºC)";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "CHILLER-Cool/Cool Storage (14..77ºF) CHILLER-Heat/Hot Water (77..131ºF)";
                        }
                        break;
                    case SIG_BAC_SM_WATEROUT_SETPOINT_HE_C:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "Cool (5..25 ºC) Heat(15..50 ºC)";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "Cool (41..77 ºF) Heat(59..122 ºF)";
                        }
                        break;
                    case SIG_BAC_SM_WATEROUT_SETPOINT_HT_C:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "25..80 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "77..176 ºF";
                        }
                        break;
                    case SIG_BAC_SM_WATEROUT_SETPOINT_EHS_C:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "Cool(5..25 ºC) Heat(15..55ºC)";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "Cool(41..77 ºF) Heat(59..131ºF)";
                        }
                        break;
                    case SIG_BAC_SM_WATEROUT_SETPOINT_CHILL_C:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "CHILLER-Cool/Cool Storage (-10..25ºC) CHILLER-Heat/Hot Water (25..55ºC)";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "CHILLER-Cool/Cool Storage (14..77ºF) CHILLER-Heat/Hot Water (77..131ºF)";
                        }
                        break;
                    case SIG_BAC_SM_WATEROUT_AVERAGE_TEMP:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "ºF";
                        }
                        break;
                    //  VENTILATION
                    case SIG_BAC_SM_VENT_ONOFF_S: return "0-Off,1-On";
                    case SIG_BAC_SM_VENT_ONOFF_C: return "0-Off,1-On";
                    case SIG_BAC_SM_VENT_MODE_S: return "1-Bypass,2-HeatEx,3-Sleep,4-Auto";
                    case SIG_BAC_SM_VENT_MODE_C: return "1-Bypass,2-HeatEx,3-Sleep,4-Auto";
                    case SIG_BAC_SM_VENT_FANSPEED_S: return "1-Low,2-High,3-Turbo";
                    case SIG_BAC_SM_VENT_FANSPEED_C: return "1-Low,2-High,3-Turbo";
                    //  IU OTHER PARAMS
                    case SIG_BAC_SM_WINDFREE_S: return "0-Disable,1-Enable";
                    case SIG_BAC_SM_WINDFREE_C: return "0-Disable,1-Enable";
                    case SIG_BAC_SM_AIRCLEAN_S: return "0-Disable,1-Enable";
                    case SIG_BAC_SM_AIRCLEAN_C: return "0-Disable,1-Enable";
                    case SIG_BAC_SM_360CST_S: return "1-Spot,2-Mid,3-Wide,4-Swing";
                    case SIG_BAC_SM_360CST_C: return "1-Spot,2-Mid,3-Wide,4-Swing";
                }
            }
            return "";
        }
        #endregion DIAGNOSTIC TOOLTIP

        #region  UPDATE FUNCTIONS
        /// <summary>
        /// Function to propose if the project needs to recreate signals
        /// (When projectVersion is lower than current app version)
        /// </summary>
        /// <param name="projVersion">Project Version obtained from XML</param>
        /// <returns>Flag to propose to recreate signals or not</returns>
        public override bool NeedRecreateSignals(Version projVersion)
        {
            if (projVersion == new Version("0.0.0.0") || (projVersion < new Version(Application.ProductVersion)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Function to make the Recreation of Signals.
        /// </summary>
        /// <param name="projVersion">Project Version obtained from XML</param>
        public override void RecreateSignals(Version projVersion)
        {
            // Conversions and state tables are reset to their defaults before signals are rebuilt.
            // The conversion ids and state indexes given to the new objects then refer to these
            // default entries.
            InitializeConversions();
            InitializeStateTexts();
            //Backup addresses and signal names in order to preserve user actions
            List<BACNetSrvObject> userBACObjects = mInternal.BacObjects.ToList();
            List<SMObject> userSMObjects = mExternal._smObjects.ToList();
            //Fill the projects with default unit signals
            InitializeUnits(mExternal._unitList, new EventArgs());
            // The broadcast block is rebuilt after the units, because InitializeUnits keeps
            // broadcast objects while this call deletes and recreates them.
            InitializeBroadcastSignals();
            //Restore the original user signals and addresses
            RestoreUserConfig(userBACObjects, userSMObjects);
        }

        /// <summary>
        /// Restore the user configuration (BAC names and addresses) for a given project configuration
        /// </summary>
        /// <param name="_userBACObjects">User Backup for BacNet Objects list</param>
        /// <param name="_userSMObjects">User Backup for SM Signals list</param>
        private void RestoreUserConfig(List<BACNetSrvObject> _userBACObjects, List<SMObject> _userSMObjects)
        {
            // The backups are paired by index, so _userSMObjects must be at least as long as
            // _userBACObjects. Each backed-up signal is matched to the rebuilt one with the same
            // unit, OU, spec index and signal index. Signals missing after the rebuild are
            // dropped.
            for (int i = 0; i < _userBACObjects.Count; i++)
            {
                // FindIndex returns the first match only, so if the rebuilt lists held two objects
                // with the same identity, only the first would receive the user's settings.
                int selIdx = mExternal._smObjects.FindIndex(x => x.unitID == _userSMObjects[i].unitID
                                        && x.OUid == _userSMObjects[i].OUid
                                        && x.signalSpecIndex == _userSMObjects[i].signalSpecIndex
                                        && x.signalIndex == _userSMObjects[i].signalIndex);
                if (selIdx != -1)
                {
                    // Only the active flag, name, relinquish default, COV and NC configuration are
                    // carried over. The instance, object type and configuration position stay as
                    // the rebuild made them.
                    var tmp = new BACNetSrvObject(mInternal.BacObjects[selIdx])
                    {
                        Active = _userBACObjects[i].Active,
                        Name = _userBACObjects[i].Name,
                        RelinquishDefault = _userBACObjects[i].RelinquishDefault,
                        Cov = _userBACObjects[i].Cov,
                        NcConfig = _userBACObjects[i].NcConfig
                    };
                    mInternal.BacObjects[selIdx] = tmp;
                }
            }
        }

        /// <summary>
        /// Initialize the needed elements for conversions
        /// </summary>
        private void InitializeConversions()
        {
            // The operation and remap lists are emptied before being refilled, so any user-defined
            // conversions are replaced by the two defaults.
            mOperations.Clear();
            mFilters.Clear();
            // Operation ids 0 and 1 are created as LUT remaps. They match the conversionID values
            // passed for mode objects (0) and fan speed objects (1).
            mOperations.Add(JalvirixConversion.CreateConversion(
                0, ConversionType.LUT_REMAP, 0.0f, 0.0f, 0.0f, 0.0f));
            mOperations.Add(JalvirixConversion.CreateConversion(
                1, ConversionType.LUT_REMAP, 1.0f, 0.0f, 0.0f, 0.0f));

            // In each remap, the first array lists the input values and the second the value each
            // one maps to, by position. In map 0, input 1 becomes 4 and input 4 becomes 0. In map
            // 1, input 3 becomes 0 and input 0 becomes 1.
            mRemappings.Clear();
            // Map 0 --> Convert 7 states (Heat, Dry, Fan, Cool, Auto, Cool Storage, Hot Water) to State_text
            mRemappings.Add(JalvirixConversion.CreateRemapping(0, 7, 0.0f, 0.0f,
                new float[] { 0.0f, 1.0f, 2.0f, 3.0f, 4.0f, 5.0f, 6.0f },
                new float[] { 1.0f, 4.0f, 3.0f, 2.0f, 0.0f, 5.0f, 6.0f }));
            // Map 1 --> Convert 4 states (Low, Mid, High, Auto) to State_text
            mRemappings.Add(JalvirixConversion.CreateRemapping(1, 4, 0.0f, 0.0f,
                new float[] { 0.0f, 1.0f, 2.0f, 3.0f },
                new float[] { 1.0f, 2.0f, 3.0f, 0.0f }));
        }

        /// <summary>
        /// Initialite all the data setted into the ManageStateText dialog
        /// </summary>
        private void InitializeStateTexts()
        {
            // State table indexes must match the stateIndex values given at object creation:
            // multistate 0 mode, 1 fan, 2 unit type, 3 and 4 hot water mode, 5 vent mode, 6 vent
            // fan, 7 comm status, 8 360 CST air flow.
            mInternal.MultiStateValues.Clear();
            mInternal.BinaryStateValues.Clear();

            // The count argument equals the number of texts in each table: 7 for modes, 4 for fan
            // speeds, 9 for unit types.
            mInternal.MultiStateValues.Add(JalvirixBACnet.CreateMxStateText(
                    0, 7, new string[] { "Heat", "Dry", "Fan", "Cool", "Auto", "Cool Storage", "Hot Water" }, ""));
            mInternal.MultiStateValues.Add(JalvirixBACnet.CreateMxStateText(
                    1, 4, new string[] { "Low", "Mid", "High", "Auto" }, ""));
            mInternal.MultiStateValues.Add(JalvirixBACnet.CreateMxStateText(
                    2, 9, new string[] { "Not Defined", "IU", "HE", "HT", "AHU", "ERV", "ERV+", "EHS", "CHILLER" }, ""));
            mInternal.MultiStateValues.Add(JalvirixBACnet.CreateMxStateText(
                    3, 3, new string[] { "Eco", "Standby", "Power" }, ""));
            mInternal.MultiStateValues.Add(JalvirixBACnet.CreateMxStateText(
                    4, 4, new string[] { "Eco", "Standby", "Power", "Force" }, ""));
            mInternal.MultiStateValues.Add(JalvirixBACnet.CreateMxStateText(
                    5, 4, new string[] { "Bypass", "HeatEx", "Sleep", "Auto" }, ""));
            mInternal.MultiStateValues.Add(JalvirixBACnet.CreateMxStateText(
                    6, 3, new string[] { "Low", "High", "Turbo" }, ""));
            // Comm status texts follow the bit list in GetAllowedValues: entry k shows bits b3
            // down to b0 of k. Entry 5 (binary 0101) reads /-/DTUP/-/EXST, and entry 8 reads
            // /TPOK/-/-/-.
            mInternal.MultiStateValues.Add(JalvirixBACnet.CreateMxStateText(
                    7, 16, new string[] { "/-/-/-/-", "/-/-/-/EXST", "/-/-/RDY/-", "/-/-/RDY/EXST",
					"/-/DTUP/-/-", "/-/DTUP/-/EXST", "/-/DTUP/RDY/-", "/-/DTUP/RDY/EXST",
					"/TPOK/-/-/-", "/TPOK/-/-/EXST", "/TPOK/-/RDY/-", "/TPOK/-/RDY/EXST",
					"/TPOK/DTUP/-/-", "/TPOK/DTUP/-/EXST", "/TPOK/DTUP/RDY/-", "/TPOK/DTUP/RDY/EXST" }, ""));

            mInternal.MultiStateValues.Add(JalvirixBACnet.CreateMxStateText(
                    8, 4, new string[] { "Spot", "Mid", "Wide", "Swing" }, ""));

            // Binary tables 2 to 7 are the ones referenced by the unit and broadcast creators:
            // on/off, swing, filter sign, filter reset, RC restriction and buzzer.
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(
                    0, "No Error", "Error", ""));
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(
                    1, "OU Addressing OK", "Man. Addr in OU required", ""));
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(
                    2, "Off", "On", ""));
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(
                    3, "Swing Off", "Swing On", ""));
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(
                    4, "Normal", "Alarm", ""));
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(
                    5, "No Reset", "Reset", ""));
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(
                    6, "No Restriction", "Restriction", ""));
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(
                    7, "Buzzer On", "Buzzer OFF", ""));
        }
        #endregion

        public override bool IncludeTableBorder(int cfgID, int lastIndex)
        {
            try
            {
                // A cfgID equal to the object count is one past the last row and gets no border.
                if (cfgID == mExternal._smObjects.Count)
                    return false;
                // A border goes where the unit or OU of this row differs from that of lastIndex,
                // separating each unit's block and each OU's block. Any index out of range is
                // caught, logged and gives false.
                if (mExternal._smObjects[cfgID].unitID != mExternal._smObjects[lastIndex].unitID
                    || mExternal._smObjects[cfgID].OUid != mExternal._smObjects[lastIndex].OUid)
                    return true;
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
            errorMessage = "";
            // Internal columns are checked with their grid index. External columns are rebased by
            // subtracting mInternal.columnsCount: with 20 internal columns, grid column 23 is
            // external column 3. Columns past both parts always pass.
            if (colIndex < mInternal.columnsCount)
                return mInternal.CheckAllowedValue(colIndex, formattedValue, out errorMessage, out RowValidation checkStatus, null);
            if (colIndex >= mInternal.columnsCount && colIndex < mInternal.columnsCount + mExternal.columnsCount)
                return mExternal.CheckAllowedValue(colIndex - mInternal.columnsCount, formattedValue, out errorMessage, out RowValidation checkStatus, null);
            return true;
        }

        internal override void AddSpecificExcelWorksheets(ClosedXML.Excel.XLWorkbook _workBookClosed)
        {
            mInternal.GetExcelSheet(_workBookClosed);
        }

        internal override void ApplyRowVisualization(DataGridViewRow row, int objCfgId)
        {
            // With HideDisabledRows set, rows whose SM object belongs to a device that
            // IsEnabledDevice rejects are hidden; otherwise every row is shown.
            if (HideDisabledRows)
                row.Visible = mExternal.IsEnabledDevice(mExternal._smObjects[objCfgId]);
            else
                row.Visible = true;
        }
    }
}
