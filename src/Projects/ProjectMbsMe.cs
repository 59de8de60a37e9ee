/*
 * Keeps a Modbus register table and a table of ME controller signals as two parallel lists, where
 * row i of one always belongs to row i of the other, and turns them into the enabled,
 * address-sorted lists that PreXBLActions builds. Rows are built in blocks: each controller with
 * an enabled group gets a fixed set of controller-wide rows, and then each enabled group gets the
 * rows its type supports. Form events replace a controller or group, delete its rows with
 * DeleteSignals and insert them again with InsertRows. Both of those renumber configIDs so that
 * configID always equals list position. Register addresses come from block arithmetic in
 * GetAddress, unless custom mode finds a user address in AddressesStorer. The rebuild and the grid
 * population are serialized through updateSignalsMutex.
 */
using QuameTix.Common;
using QuameTix.Properties;
using QuameTix.Protocols;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.MB.Internal;
using QuameTix.Protocols.ME;
using JalvirixComm;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Projects
{
    /// <summary>
    /// Project with Modbus slave as internal protocol and the Mitsubishi Electric controllers as
    /// external protocol. mInternal.MbsObjects and mExternal._meObjects are parallel lists: the
    /// register at index i reads or writes the ME signal at index i. Each controller that has an
    /// enabled group gets its controller-wide registers, and each enabled group its own block.
    /// </summary>
    public class ProjectMbsMe : Project
    {
        #region Signal lists

        // Controller signals (all its groups at once)
        public const int SIG_MBS_ME_ALL_COMMERR = 0;
        /// <summary>
        /// Each value is also the register's offset inside its controller's block of
        /// CONTROLLER_BLOCK addresses, so the values must stay below 10. For controller index 1,
        /// the setpoint register lands at 1 * 10 + 9 = 19.
        /// </summary>
        public const int SIG_MBS_ME_ALL_RESET = 1;
        public const int SIG_MBS_ME_ALL_ONOFF = 2;
        public const int SIG_MBS_ME_ALL_MODE_IC = 3;
        public const int SIG_MBS_ME_ALL_MODE_LS = 4;
        public const int SIG_MBS_ME_ALL_MODE_ATW = 5;
        public const int SIG_MBS_ME_ALL_FANSPEED_IC = 6;
        public const int SIG_MBS_ME_ALL_FANSPEED_LS = 7;
        public const int SIG_MBS_ME_ALL_VANEPOS = 8;
        public const int SIG_MBS_ME_ALL_SETPOINT = 9;

        // Group signals
        public const int SIG_MBS_ME_ONOFF = 0;
        /// <summary>
        /// Each value is also the register's offset inside its group's block of GROUP_BLOCK
        /// addresses. For controller 0, group 2, the setpoint register lands at 100 + (0 + 2) * 25
        /// + 4 = 154. The same value is the key under which stored addresses and enabled states are
        /// kept, and under which RecreateSignals matches old rows.
        /// </summary>
        public const int SIG_MBS_ME_MODE = 1;
        public const int SIG_MBS_ME_FANSPEED = 2;
        public const int SIG_MBS_ME_VANEPOS = 3;
        public const int SIG_MBS_ME_SETPOINT = 4;
        public const int SIG_MBS_ME_AMBTEMP = 5;
        public const int SIG_MBS_ME_OPSTATUS = 6;
        public const int SIG_MBS_ME_ONOFF_DIS = 7;
        public const int SIG_MBS_ME_OPMODE_DIS = 8;
        public const int SIG_MBS_ME_SPOINT_DIS = 9;
        public const int SIG_MBS_ME_FILTER_DIS = 10;
        public const int SIG_MBS_ME_OPTIME = 11;
        public const int SIG_MBS_ME_GROUPERR = 12;
        public const int SIG_MBS_ME_GROUPERRCODE = 13;
        public const int SIG_MBS_ME_GROUPERRRST = 14;
        public const int SIG_MBS_ME_MODEL = 15;
        public const int SIG_MBS_ME_SPOINT_UPPER = 16;
        public const int SIG_MBS_ME_SPOINT_LOWER = 17;
        public const int SIG_MBS_ME_SPOINT_AUTO = 18;
        public const int SIG_MBS_ME_OUTDOOR_TEMP = 19;
        public const int SIG_MBS_ME_FILTER = 20;
        public const int SIG_MBS_ME_FILTER_RST = 21;

        /// <summary>
        /// Registers of the controller signals start at controller * CONTROLLER_BLOCK; those of
        /// a group at GROUPS_START + (controller * groups a controller + group) * GROUP_BLOCK.
        /// </summary>
        public const int CONTROLLER_BLOCK = 10;
        /// <summary>
        /// Controller blocks take addresses 0 to 10 * controllers - 1. With up to ten controllers
        /// they stay below this start of the group area.
        /// </summary>
        public const int GROUPS_START = 100;
        /// <summary>
        /// Offsets 0 to 21 are used, so each group block has three spare addresses before the next
        /// group begins.
        /// </summary>
        public const int GROUP_BLOCK = 25;

        /// <summary>
        /// These values are passed on as the register's access mode. MBS_WRITE also makes
        /// CreateMbsMeObject create the ME signal as not readable.
        /// </summary>
        private const int MBS_READ = 0;
        private const int MBS_WRITE = 1;
        private const int MBS_READWRITE = 2;

        /// <summary>
        /// One register for each signal: its ME signal index, its Modbus access, whether it is
        /// signed, its name and the groups that have it.
        /// </summary>
        private class MeRegister
        {
            /// <summary>
            /// This is the register's offset within its block and the key for AddressesStorer
            /// lookups. It is one of the SIG_MBS_ME_* constants of the matching list.
            /// </summary>
            public int SignalSpecIndex;
            /// <summary>
            /// The signal number passed to CreateMEObject for the external side of the row.
            /// </summary>
            public int MeSignal;
            public int ReadWrite;
            /// <summary>
            /// Selects format 1 instead of 0 when the register is created.
            /// </summary>
            public bool Signed;
            public string Name;
            /// <summary>
            /// Left null in ControllerRegisters. GetGroupRegisters calls it only on GroupRegisters
            /// entries, so a null here is never invoked.
            /// </summary>
            public Func<MeController, MeGroup, bool> Applies;
        }

        /// <summary>
        /// Types AU and FU count as air units. Several GroupRegisters filters combine this with LC.
        /// </summary>
        private static bool IsAirUnit(MeGroup g) { return g.type == MEGroupType.AU || g.type == MEGroupType.FU; }
        private static bool IsAirToWater(MeGroup g) { return g.type == MEGroupType.BU || g.type == MEGroupType.WH || g.type == MEGroupType.CEH; }
        /// <summary>
        /// All three conditions must hold: the group's dualSetPoint flag, a controller in OLD_MODEL
        /// compatibility, and an air or air-to-water group type. Three setpoint registers depend on
        /// this.
        /// </summary>
        private static bool HasDualSetpoints(MeController c, MeGroup g) { return g.dualSetPoint && c.compatibility == CompatibilityMode.OLD_MODEL && (IsAirUnit(g) || IsAirToWater(g)); }

        /// <summary>
        /// Every controller that has an enabled group gets all of these rows, in this order. The
        /// order fixes their configIDs inside the controller's run of rows.
        /// </summary>
        private static readonly MeRegister[] ControllerRegisters =
        {
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_ALL_COMMERR, MeSignal = 9, ReadWrite = MBS_READ, Name = "Communication error" },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_ALL_RESET, MeSignal = 11, ReadWrite = MBS_WRITE, Name = "Error reset" },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_ALL_ONOFF, MeSignal = 0, ReadWrite = MBS_WRITE, Name = "On/Off" },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_ALL_MODE_IC, MeSignal = 41, ReadWrite = MBS_WRITE, Name = "Mode (indoor units)" },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_ALL_MODE_LS, MeSignal = 42, ReadWrite = MBS_WRITE, Name = "Mode (ventilation)" },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_ALL_MODE_ATW, MeSignal = 43, ReadWrite = MBS_WRITE, Name = "Mode (air to water)" },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_ALL_FANSPEED_IC, MeSignal = 44, ReadWrite = MBS_WRITE, Name = "Fan speed (indoor units)" },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_ALL_FANSPEED_LS, MeSignal = 45, ReadWrite = MBS_WRITE, Name = "Fan speed (ventilation)" },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_ALL_VANEPOS, MeSignal = 3, ReadWrite = MBS_WRITE, Name = "Vane position" },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_ALL_SETPOINT, MeSignal = 4, ReadWrite = MBS_WRITE, Signed = true, Name = "Setpoint" },
        };

        /// <summary>
        /// Filtered per controller and group by Applies, in array order, so a group's rows always
        /// follow signal order. Traced through the filters, an LC group with fanSpeed 0 gets 11
        /// rows: On/Off, Mode, the two disable flags, operation time, error, error code, error
        /// reset, model, filter and filter reset. A non-zero fanSpeed adds Fan speed, for 12 rows.
        /// </summary>
        private static readonly MeRegister[] GroupRegisters =
        {
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_ONOFF, MeSignal = 0, ReadWrite = MBS_READWRITE, Name = "On/Off", Applies = (c, g) => true },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_MODE, MeSignal = 1, ReadWrite = MBS_READWRITE, Name = "Mode", Applies = (c, g) => IsAirUnit(g) || g.type == MEGroupType.LC || IsAirToWater(g) },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_FANSPEED, MeSignal = 2, ReadWrite = MBS_READWRITE, Name = "Fan speed", Applies = (c, g) => (IsAirUnit(g) || g.type == MEGroupType.LC) && g.fanSpeed != 0 },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_VANEPOS, MeSignal = 3, ReadWrite = MBS_READWRITE, Name = "Vane position", Applies = (c, g) => g.type == MEGroupType.AU },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_SETPOINT, MeSignal = 4, ReadWrite = MBS_READWRITE, Signed = true, Name = "Setpoint", Applies = (c, g) => IsAirUnit(g) || IsAirToWater(g) },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_AMBTEMP, MeSignal = 5, ReadWrite = MBS_READ, Signed = true, Name = "Ambient temperature", Applies = (c, g) => g.type != MEGroupType.LC },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_OPSTATUS, MeSignal = 6, ReadWrite = MBS_READWRITE, Name = "Operation status", Applies = (c, g) => g.type == MEGroupType.AU },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_ONOFF_DIS, MeSignal = 13, ReadWrite = MBS_READWRITE, Name = "On/Off disable", Applies = (c, g) => true },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_OPMODE_DIS, MeSignal = 14, ReadWrite = MBS_READWRITE, Name = "Mode disable", Applies = (c, g) => true },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_SPOINT_DIS, MeSignal = 15, ReadWrite = MBS_READWRITE, Name = "Setpoint disable", Applies = (c, g) => g.type != MEGroupType.LC },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_FILTER_DIS, MeSignal = 16, ReadWrite = MBS_READWRITE, Name = "Filter reset disable", Applies = (c, g) => IsAirUnit(g) },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_OPTIME, MeSignal = 8, ReadWrite = MBS_READ, Name = "Operation time", Applies = (c, g) => true },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_GROUPERR, MeSignal = 9, ReadWrite = MBS_READ, Name = "Error", Applies = (c, g) => true },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_GROUPERRCODE, MeSignal = 10, ReadWrite = MBS_READ, Name = "Error code", Applies = (c, g) => true },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_GROUPERRRST, MeSignal = 11, ReadWrite = MBS_WRITE, Name = "Error reset", Applies = (c, g) => true },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_MODEL, MeSignal = 12, ReadWrite = MBS_READ, Name = "Model", Applies = (c, g) => true },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_SPOINT_UPPER, MeSignal = 27, ReadWrite = MBS_READWRITE, Signed = true, Name = "Upper / heating setpoint", Applies = HasDualSetpoints },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_SPOINT_LOWER, MeSignal = 28, ReadWrite = MBS_READWRITE, Signed = true, Name = "Lower / eco setpoint", Applies = HasDualSetpoints },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_SPOINT_AUTO, MeSignal = 29, ReadWrite = MBS_READWRITE, Signed = true, Name = "Auto / hot water setpoint", Applies = HasDualSetpoints },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_OUTDOOR_TEMP, MeSignal = 35, ReadWrite = MBS_READ, Signed = true, Name = "Outdoor temperature", Applies = (c, g) => g.type == MEGroupType.CEH && c.model == ControllerModel.AE_200 },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_FILTER, MeSignal = 36, ReadWrite = MBS_READ, Name = "Filter", Applies = (c, g) => IsAirUnit(g) || g.type == MEGroupType.LC },
            new MeRegister { SignalSpecIndex = SIG_MBS_ME_FILTER_RST, MeSignal = 37, ReadWrite = MBS_WRITE, Name = "Filter reset", Applies = (c, g) => IsAirUnit(g) || g.type == MEGroupType.LC },
        };

        #endregion

        #region Atributes

        /// <summary>
        /// MbsObjects is kept parallel to mExternal._meObjects. Every method that adds, removes or
        /// reorders rows touches both lists together.
        /// </summary>
        public InternalMbs mInternal;
        public ExternalME mExternal;

        /// <summary>
        /// Set only by InitializeExternalComms and passed to LoadFormOptions, so it is null until
        /// comms are initialized.
        /// </summary>
        private JalvirixComm.V6CommObject _mComm;

        #endregion

        #region Events

        public override event EventHandler UpdateSignalsGridView;
        public override event EventHandler UpdateThisSignalGridView;
        public override event EventHandler UpdateNeedSave;
        public override event EventHandler AutoEnumColMainHandler;
        public override event EventHandler StopUpdateSignalsGridView;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an empty address store, subscribes the internal protocol's events so they are
        /// forwarded as this project's events, and creates the external protocol. The external
        /// form's events are wired later, in LoadExternalForm.
        /// </summary>
        public ProjectMbsMe(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true) : base(_internal, _external, initializeForm)
        {
            AddressesStorer = new StoredHvacAddresses();
            mInternal = new InternalMbs(false, initializeForm);
            mInternal.UpdateSignalsGridViewInternal += UpdateSignals;
            mInternal.UpdateObjectInDataGridView += UpdateThisSignal;
            mInternal.AutoEnumRegistersHandler += AutoEnumRegistersHandler;

            mExternal = new ExternalME(initializeForm);

            OemCodes.Add(0);
        }

        #endregion

        #region Abstract Methods

        public override CompId CompatibilityID => CompId.ME_AC_MBS;

        public override void ParseInternalProtocol(XmlNode node)
        {
            mInternal.ParseProtocolXML(node);
        }

        public override void ParseExternalProtocol(XmlNode node)
        {
            mExternal.ParseProtocolXML(node);
        }

        public override XmlElement GetInternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mInternal.GetXMLProtocol(node, xDoc);
        }

        public override XmlElement GetExternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mExternal.GetXMLProtocol(node, xDoc);
        }

        /// <summary>
        /// Builds the enabled lists: the registers sorted by address, each ME signal pointing at
        /// its register's place, and each register at the ME address of its signal.
        /// </summary>
        public override bool PreXBLActions(out string messageError)
        {
            // Success returns an empty message. Failure returns the resource text, and the
            // exception goes to the log.
            messageError = "";
            try
            {
                // Each call starts a new link table and new enabled lists, so calling this again
                // rebuilds everything from the current rows.
                mLinkTable = new LinkTable();
                mInternal.EnabledMbsObjects = new List<MbsObject>();
                mExternal._enabledMEObjects = new List<MeObject>();
                // Walks the full lists by position. This relies on the register at index i and the
                // ME signal at index i being the same row.
                for (int i = 0; i < mInternal.MbsObjects.Count; i++)
                {
                    if (mInternal.MbsObjects[i].isEnabled)
                    {
                        // Until the loop below, externalID is the place of the ME signal in the
                        // enabled list, which is filled in step.
                        MbsObject mbsObj = new MbsObject(mInternal.MbsObjects[i]);
                        // The enabled ME list grows by one entry for every entry added here, so
                        // its count before the add is the index the matching ME signal is about to
                        // get.
                        mbsObj.externalID = (short)mInternal.EnabledMbsObjects.Count;
                        mInternal.EnabledMbsObjects.Add(mbsObj);
                        mExternal._enabledMEObjects.Add(new MeObject(mExternal._meObjects[i]));
                    }
                }
                // After this sort, positions in EnabledMbsObjects no longer match
                // _enabledMEObjects, and only externalID links the two. Example: enabled rows with
                // addresses 100 and 9 end up with address 9 first, carrying externalID 1.
                mInternal.EnabledMbsObjects = mInternal.EnabledMbsObjects.OrderBy(x => x.address).ThenBy(x => x.bit).ToList();

                // Back-links every ME signal to its register's sorted position. Continuing the
                // example, the register at position 0 has externalID 1, so
                // _enabledMEObjects[1].externalID becomes 0.
                for (int i = 0; i < mInternal.EnabledMbsObjects.Count; i++)
                {
                    int indexMe = mInternal.EnabledMbsObjects[i].externalID;
                    MeObject meObj = new MeObject(mExternal._enabledMEObjects[indexMe]);
                    meObj.externalID = (short)i;
                    mExternal._enabledMEObjects[indexMe] = meObj;
                }

                // Conversion indexes are attached after sorting, so they sit on the final order of
                // both enabled lists. This step does not read externalID.
                CreateConversionsTable();
                mExternal.UpdateG50CommError();

                // Must come last: it reads each register's externalID as an index into the enabled
                // ME list and then overwrites it with the id that ConstructMEExternalID builds
                // from that ME signal.
                for (int i = 0; i < mInternal.EnabledMbsObjects.Count; i++)
                {
                    MbsObject mbsObj = new MbsObject(mInternal.EnabledMbsObjects[i]);
                    mbsObj.externalID = (short)JalvirixMe.ConstructMEExternalID(mExternal._enabledMEObjects[mbsObj.externalID]);
                    mInternal.EnabledMbsObjects[i] = mbsObj;
                }
            }
            catch (Exception ex)
            {
                // Any exception aborts the build. The enabled lists and the link table keep
                // whatever state they had reached.
                JalvirixLog.WriteError(ex);
                messageError = Resources.error_preXBLActions;
                return false;
            }
            return true;
        }

        private void CreateConversionsTable()
        {
            // Registers and ME signals add to one shared activeConversions list, which is rebuilt
            // on every call. activeMappings takes the project's remappings as they are.
            activeConversions = new List<Conversion>();
            activeMappings = mRemappings;
            for (int i = 0; i < mInternal.EnabledMbsObjects.Count; i++)
            {
                // An object with no filter and no operation keeps 255 as its conversionID.
                int conversionIndex = 255;
                if (mInternal.EnabledMbsObjects[i].filterIDs.Count > 0 || mInternal.EnabledMbsObjects[i].operationIDs.Count > 0)
                {
                    // The index returned by CreateConversionList is stored as the register's
                    // conversionID.
                    conversionIndex = JalvirixConversion.CreateConversionList(mInternal.EnabledMbsObjects[i].filterIDs, mInternal.EnabledMbsObjects[i].operationIDs, mFilters, mOperations, activeConversions);
                }
                MbsObject mbsObj = new MbsObject(mInternal.EnabledMbsObjects[i]);
                mbsObj.conversionID = (short)conversionIndex;
                mInternal.EnabledMbsObjects[i] = mbsObj;
            }
            // Runs after the registers, so ME signals get conversion indexes into the same list
            // that the registers already filled.
            for (int i = 0; i < mExternal._enabledMEObjects.Count; i++)
            {
                int conversionIndex = 255;
                if (mExternal._enabledMEObjects[i].filterIDs.Count > 0 || mExternal._enabledMEObjects[i].operationIDs.Count > 0)
                {
                    conversionIndex = JalvirixConversion.CreateConversionList(mExternal._enabledMEObjects[i].filterIDs, mExternal._enabledMEObjects[i].operationIDs, mFilters, mOperations, activeConversions);
                }
                MeObject meObj = new MeObject(mExternal._enabledMEObjects[i]);
                meObj.conversionID = (short)conversionIndex;
                mExternal._enabledMEObjects[i] = meObj;
            }
        }

        #endregion

        #region License

        public override bool UpdateProjectParametersFromXBL(List<XblElement> XBLInfo)
        {
            // Nothing from the XBL info is applied; this always reports success.
            return true;
        }

        /// <summary>
        /// The device licence is the number of groups: 50 for one controller, 100 for two.
        /// </summary>
        public override void UpdateProjectLicense(string appLicense)
        {
            // A numeric licence of 50 or 100 sets both the object limits and the controller and
            // group limits. A null string converts to 0 and falls to default. A non-numeric string
            // makes Convert.ToInt32 throw.
            switch (Convert.ToInt32(appLicense))
            {
                case 50:
                    mInternal.MaxObjects = 10000;
                    mExternal.maxObjects = 10000;
                    mExternal.maxControllers = 1;
                    mExternal.maxGroups = 50;
                    break;
                case 100:
                    mInternal.MaxObjects = 10000;
                    mExternal.maxObjects = 10000;
                    mExternal.maxControllers = 2;
                    mExternal.maxGroups = 100;
                    break;
                // A limit of -1 turns off the licence check in CheckProject. maxControllers and
                // maxGroups keep their previous values.
                default:
                    mInternal.MaxObjects = -1;
                    mExternal.maxObjects = -1;
                    break;
            }
        }

        public override void SetManualLicense(int selectedIndex, string deviceLicense)
        {
            // Resets both limits first, so a null licence leaves the project without a limit. Any
            // other licence is handled as in UpdateProjectLicense.
            mInternal.MaxObjects = -1;
            mExternal.maxObjects = -1;
            if (deviceLicense != null)
            {
                UpdateProjectLicense(deviceLicense);
            }
        }

        public override int GetActiveSignals()
        {
            // Counts every enabled register, including rows whose device is disabled. CheckProject
            // compares this count with the licence limit.
            return mInternal.MbsObjects.Count(x => x.isEnabled);
        }

        public override int GetMaxSignals()
        {
            return mInternal.MaxObjects;
        }

        internal static string GetLicenseComment(string appLicense)
        {
            return "-";
        }

        #endregion

        #region Signals

        private int GetAddress(int signalSpecIndex, int groupIdx, int g50Index)
        {
            // In custom mode a stored address wins over the computed one. The stored address is
            // kept as a string, since StoreUserAddress saves it with ToString, and it is converted
            // back here.
            if (mInternal.AddressMode == MBSAddressMode.CUSTOM && AddressesStorer.Contains(signalSpecIndex, groupIdx, g50Index, -1, true))
            {
                return Convert.ToInt32(AddressesStorer.GetAddress(signalSpecIndex, groupIdx, g50Index, -1, true));
            }
            // Group -1 marks a controller-wide register throughout this class.
            if (groupIdx == -1)
            {
                return g50Index * CONTROLLER_BLOCK + signalSpecIndex;
            }
            // Example: controller 0, group 3, On/Off (offset 0) gives 100 + 3 * 25 + 0 = 175. The
            // groups of controller 1 start after all GROUPS_COUNT blocks of controller 0.
            return GROUPS_START + (g50Index * MeController.GROUPS_COUNT + groupIdx) * GROUP_BLOCK + signalSpecIndex;
        }

        private static string GetSignalName(int groupIdx, int g50Index, MeRegister register)
        {
            // Numbers are shown one-based. Controller 0, group 2 gives "C1 G3 Setpoint", and a
            // controller-wide row of controller 1 gives "C2 All groups On/Off".
            return "C" + (g50Index + 1) + (groupIdx == -1 ? " All groups " : " G" + (groupIdx + 1) + " ") + register.Name;
        }

        /// <summary>
        /// Creates the register and the ME signal of one row, both at configID.
        /// </summary>
        private void CreateMbsMeObject(int configID, int groupIdx, int g50Index, MeRegister register)
        {
            // Controller-wide rows pass true for both of the last two flags of CreateMBSObject.
            // Group rows pass false.
            bool general = groupIdx == -1;
            // The enabled state comes from the store, so a row that is built again takes back what
            // StoreUserAddress saved for the same signal, group and controller.
            bool enabled = AddressesStorer.GetActiveFromUnit(true, register.SignalSpecIndex, groupIdx, g50Index);
            // configID is used as both identifiers, which keeps the register's identifier equal to
            // its list position.
            mInternal.CreateMBSObject(configID, configID, GetSignalName(groupIdx, g50Index, register), enabled, 16, register.Signed ? 1 : 0,
                GetAddress(register.SignalSpecIndex, groupIdx, g50Index), 255, register.ReadWrite, true, general, general);
            // The ME signal is created readable unless the register is write-only. It gets the
            // same configID, group and controller as its register.
            mExternal.CreateMEObject(configID, configID, groupIdx, g50Index, general, true, register.ReadWrite != MBS_WRITE, register.MeSignal, register.SignalSpecIndex);
        }

        private static List<MeRegister> GetGroupRegisters(MeController g50, MeGroup group)
        {
            // System-component groups get no rows, so enabling one inserts zero rows.
            if (group.type == MEGroupType.SYS_COMPONENT)
            {
                return new List<MeRegister>();
            }
            return GroupRegisters.Where(x => x.Applies(g50, group)).ToList();
        }

        /// <summary>
        /// Opens room at configID for count rows in both lists, the rows after it moving up.
        /// </summary>
        private void InsertRows(int configID, int count, Action<int> create)
        {
            // Shifts the configIDs after configID - 1 by count on both sides, leaving a gap for
            // create to fill. A count of zero shifts nothing.
            mInternal.IncrementIdxConfig(configID - 1, count);
            mExternal.IncrementIdxConfig(configID - 1, count);
            create(configID);
            // Sorting by configID moves the new rows into the gap in both lists, which restores
            // the rule that list position equals configID. The counts are then refreshed to match.
            mInternal.MbsObjects = mInternal.MbsObjects.OrderBy(x => x.configID).ToList();
            mExternal._meObjects = mExternal._meObjects.OrderBy(x => x.configID).ToList();
            mInternal.ObjectsCount = mInternal.MbsObjects.Count;
            mExternal.objectsCount = mExternal._meObjects.Count;
        }

        /// <summary>
        /// The controller's own registers, made once, ahead of its groups.
        /// </summary>
        private void CreateControllerSignals(MeController g50)
        {
            // An existing row of this controller means its controller rows are already there.
            // Those rows are created before any group rows and are deleted only with the last
            // group, so returning here keeps a second group from duplicating them.
            if (mExternal._meObjects.Any(x => x.g50ID == g50.index))
            {
                return;
            }
            // With group -1 only the rows of earlier controllers lie before the insert point, so
            // the block goes right after them. id++ gives the ten rows consecutive configIDs.
            InsertRows(CalculteIdToInsert(g50.index, -1), ControllerRegisters.Length, id =>
            {
                foreach (MeRegister register in ControllerRegisters)
                {
                    CreateMbsMeObject(id++, -1, g50.index, register);
                }
            });
        }

        private void CreateGroupSignals(MeController g50, int groupIndex)
        {
            // groupIndex is the group's position in g50.groups, while its rows are stored under
            // group.idx.
            MeGroup group = g50.groups[groupIndex];
            List<MeRegister> registers = GetGroupRegisters(g50, group);
            InsertRows(CalculteIdToInsert(g50.index, groupIndex), registers.Count, id =>
            {
                foreach (MeRegister register in registers)
                {
                    // Consecutive configIDs from the insert point, in the filtered register order.
                    CreateMbsMeObject(id++, group.idx, g50.index, register);
                }
            });
        }

        private void DeleteSignals(Func<MeObject, bool> which)
        {
            // ToList takes a snapshot before the lists change. Deleting in descending configID
            // order means the renumbering in DeleteObject never moves a row that is still to be
            // deleted: removing rows 6 then 5 leaves row 5 at position 5 for the second call.
            foreach (MeObject meObject in mExternal._meObjects.Where(which).OrderByDescending(x => x.configID).ToList())
            {
                DeleteObject(meObject.configID);
            }
        }

        /// <summary>
        /// The ConfigID a block starts at: after the rows of the controllers before it, of its
        /// controller and of the groups before it (the controller's own rows have group -1).
        /// </summary>
        private int CalculteIdToInsert(int g50Index, int groupIndex)
        {
            // This relies on the rows being ordered by controller and then group. Example:
            // controller 0 has rows 0-9 (group -1) and group 0 has rows 10-21. Inserting group 1
            // collects every row with groupID below 1, so the maximum is 21 and the block starts
            // at 22. An empty list returns 0.
            List<MeObject> before = mExternal._meObjects.Where(x => x.g50ID < g50Index || (x.g50ID == g50Index && x.groupID < groupIndex)).ToList();
            if (before.Count == 0)
            {
                return 0;
            }
            return before.Max(x => x.configID) + 1;
        }

        /// <summary>
        /// Makes every row again from the controllers' enabled groups.
        /// </summary>
        private void InitializeControllersConfig()
        {
            // The mutex keeps PopulateSignalsGridView from reading the lists while they are
            // cleared and rebuilt. The grid and save events are raised only after it is released.
            updateSignalsMutex.WaitOne();
            mInternal.MbsObjects.Clear();
            mExternal._meObjects.Clear();
            foreach (MeController g50 in mExternal._g50List)
            {
                // A controller without an enabled group gets no rows at all, not even its
                // controller-wide rows. Because the lists were cleared, CreateControllerSignals
                // always builds the rows of each remaining controller.
                if (!g50.groups.Any(g => g.enabled))
                {
                    continue;
                }
                CreateControllerSignals(g50);
                for (int i = 0; i < g50.groups.Count; i++)
                {
                    if (g50.groups[i].enabled)
                    {
                        CreateGroupSignals(g50, i);
                    }
                }
            }
            mInternal.ObjectsCount = mInternal.MbsObjects.Count;
            mExternal.objectsCount = mExternal._meObjects.Count;
            updateSignalsMutex.ReleaseMutex();
            UpdateSignalsGridView?.Invoke("", new EventArgs());
            UpdateNeedSave?.Invoke("", new EventArgs());
        }

        public override bool NeedRecreateSignals(Version projVersion)
        {
            return projVersion == new Version("0.0.0.0") || projVersion < new Version(Application.ProductVersion);
        }

        public override void RecreateSignals(Version projVersion)
        {
            // The old rows are copied before InitializeControllersConfig clears both lists.
            List<MbsObject> userMbsObjects = mInternal.MbsObjects.ToList();
            List<MeObject> userMeObjects = mExternal._meObjects.ToList();
            InitializeControllersConfig();
            // A register made again keeps whether the user enabled it.
            for (int i = 0; i < userMbsObjects.Count && i < userMeObjects.Count; i++)
            {
                // Rows are matched by controller, group, signal index and signal spec index. An
                // old row with no match is dropped, and a new row with no match keeps the enabled
                // state it got from the store. The index found in the ME list is used on
                // MbsObjects because the lists are parallel.
                int index = mExternal._meObjects.FindIndex(x => x.g50ID == userMeObjects[i].g50ID && x.groupID == userMeObjects[i].groupID
                    && x.signalSpecIndex == userMeObjects[i].signalSpecIndex && x.signalIndex == userMeObjects[i].signalIndex);
                if (index != -1)
                {
                    MbsObject mbsObject = new MbsObject(mInternal.MbsObjects[index]);
                    mbsObject.isEnabled = userMbsObjects[i].isEnabled;
                    mInternal.MbsObjects[index] = mbsObject;
                }
            }
        }

        #endregion

        #region Signals grid

        public override bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {
            // Each grid row joins the register and the ME signal at the same index. The loop runs
            // to ObjectsCount, which InsertRows and DeleteObject keep equal to the list length.
            updateSignalsMutex.WaitOne();
            List<DataGridViewRow> listRows = new List<DataGridViewRow>();
            try
            {
                for (int i = 0; i < mInternal.ObjectsCount; i++)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    mInternal.PopulateRow(ref row, i, false);
                    mExternal.PopulateRow(ref row, i);
                    // Both colours depend only on whether the row's device is enabled.
                    Color backColor = GetRowBackColor(i);
                    Color foreColor = GetRowForeColor(i);
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        cell.Style.BackColor = backColor;
                        cell.Style.ForeColor = foreColor;
                    }
                    listRows.Add(row);
                    ApplyRowVisualization(row, i);
                    // The row is modified in place, so the returned value is not needed.
                    CheckThisRowSpecific(row, -1);
                }
            }
            catch (Exception e)
            {
                // On failure, rows is null and the mutex is released before returning, as on the
                // success path.
                errorMessage = Resources.message_errorDataGrid + e.Message;
                rows = null;
                updateSignalsMutex.ReleaseMutex();
                return false;
            }
            rows = listRows;
            errorMessage = "";
            updateSignalsMutex.ReleaseMutex();
            return true;
        }

        /// <summary>
        /// Only the register's enabled state and, in custom address mode, its address can be
        /// changed by the user.
        /// </summary>
        public override DataGridViewRow CheckThisRowSpecific(DataGridViewRow newDataRow, int indexChanged, int rowIndex = -1)
        {
            // External columns follow the internal ones in each row, so their indexes are offset
            // by mInternal.columnsCount.
            newDataRow.Cells[mInternal.COL_DESCRIPTION].ReadOnly = true;
            newDataRow.Cells[mInternal.COL_LENBITS].ReadOnly = true;
            newDataRow.Cells[mInternal.COL_FORMAT].ReadOnly = true;
            newDataRow.Cells[mInternal.COL_BIT].ReadOnly = true;
            newDataRow.Cells[mInternal.COL_RW].ReadOnly = true;
            // The address cell can be edited only in custom address mode.
            newDataRow.Cells[mInternal.COL_ADDRESS].ReadOnly = mInternal.AddressMode == MBSAddressMode.FIXED;
            newDataRow.Cells[mInternal.columnsCount + mExternal.COL_INDEX].ReadOnly = true;
            newDataRow.Cells[mInternal.columnsCount + mExternal.COL_CONTROLLER].ReadOnly = true;
            newDataRow.Cells[mInternal.columnsCount + mExternal.COL_GROUP].ReadOnly = true;
            return newDataRow;
        }

        public override void UpdateObjectsFromRowInfo(DataGridViewRow oldDataRow, int rowIndex)
        {
            // Cell 0 holds the one-based row number. Subtracting 1 gives the configID, which is
            // also the row's position in both lists.
            int id = Convert.ToInt32(oldDataRow.Cells[0].Value) - 1;
            DataGridViewRow newDataRow = new DataGridViewRow();
            // Only the internal columns are copied, because only the register side takes user
            // edits.
            for (int j = 0; j < mInternal.GetInternalCols().Count; j++)
            {
                DataGridViewCell cell = (DataGridViewCell)oldDataRow.Cells[j].Clone();
                cell.Value = oldDataRow.Cells[j].Value;
                newDataRow.Cells.Add(cell);
            }
            mInternal.SaveThisRow(newDataRow, id);
            // Stores the saved state, so a later rebuild or RecreateSignals keeps it.
            StoreUserAddress(id);
        }

        /// <summary>
        /// Keeps what the user set on a register, so that it survives its signals being made
        /// again; in custom mode the address too.
        /// </summary>
        private void StoreUserAddress(int idxConfig)
        {
            MbsObject mbsObject = mInternal.MbsObjects[idxConfig];
            MeObject meObject = mExternal._meObjects[idxConfig];
            // Stored under the same signal spec index, group and controller keys that
            // CreateMbsMeObject uses to read back the enabled state.
            AddressesStorer.AddItem(meObject.signalSpecIndex, mbsObject.address.ToString(), mbsObject.isEnabled, meObject.groupID, meObject.g50ID, -1);
            if (mInternal.AddressMode == MBSAddressMode.CUSTOM)
            {
                // The entry with the extra flag is the one GetAddress looks up. It is written only
                // in custom mode, so addresses typed earlier are reused only while custom mode is
                // on.
                AddressesStorer.AddItem(meObject.signalSpecIndex, mbsObject.address.ToString(), mbsObject.isEnabled, meObject.groupID, meObject.g50ID, -1, true);
            }
        }

        /// <summary>
        /// Removes the row from both lists and numbers the rest by their position again.
        /// </summary>
        public override void DeleteObject(int index)
        {
            // index must be the row's position, which equals its configID. The same index is
            // removed from both lists so they stay parallel.
            mInternal.MbsObjects.RemoveAt(index);
            mExternal._meObjects.RemoveAt(index);
            mInternal.ObjectsCount = mInternal.MbsObjects.Count;
            mExternal.objectsCount = mExternal._meObjects.Count;
            // Renumbers configID and externalID to the new positions on both sides. Example:
            // deleting row 3 of 10 turns rows 4-9 into 3-8.
            for (int i = 0; i < mInternal.MbsObjects.Count; i++)
            {
                MbsObject mbsObject = new MbsObject(mInternal.MbsObjects[i]);
                mbsObject.configID = (short)i;
                mbsObject.externalID = (short)i;
                mInternal.MbsObjects[i] = mbsObject;
            }
            for (int i = 0; i < mExternal._meObjects.Count; i++)
            {
                MeObject meObject = new MeObject(mExternal._meObjects[i]);
                meObject.configID = i;
                meObject.externalID = (short)i;
                mExternal._meObjects[i] = meObject;
            }
        }

        public override bool IsRemovableRow(int index)
        {
            // Users cannot remove rows from the grid. Rows change only through the controller and
            // group events.
            return false;
        }

        public override bool IsVirtualRow(int index)
        {
            return mInternal.MbsObjects[index].isVirtual;
        }

        public override bool IsGeneralRow(int index)
        {
            return mInternal.MbsObjects[index].isGeneral;
        }

        public override Color GetRowForeColor(int objectIndex)
        {
            // Rows whose device is disabled are drawn with the disabled colour. All other rows are
            // drawn in black.
            if (!mExternal.IsEnabledDevice(mExternal._meObjects[objectIndex]))
            {
                return JalvirixColors.FORE_CELL_DISABLED;
            }
            return Color.Black;
        }

        internal override void ApplyRowVisualization(DataGridViewRow row, int objCfgId)
        {
            // A row is hidden only when disabled rows are set to be hidden and its device is
            // disabled.
            row.Visible = !HideDisabledRows || mExternal.IsEnabledDevice(mExternal._meObjects[objCfgId]);
        }

        public override bool IncludeTableBorder(int cfgID, int lastIndex)
        {
            // An out-of-range row or a negative previous index gives no border.
            if (cfgID >= mExternal._meObjects.Count || lastIndex < 0)
            {
                return false;
            }
            // Draws a border where the controller or group changes. Example: row 9 (a
            // controller-wide row, group -1) followed by row 10 (group 0) gives true.
            return mExternal._meObjects[cfgID].groupID != mExternal._meObjects[lastIndex].groupID
                || mExternal._meObjects[cfgID].g50ID != mExternal._meObjects[lastIndex].g50ID;
        }

        public override List<int> GetListVisibleCols()
        {
            List<int> columns = new List<int>();
            // Internal columns are numbered from 0 and external ones from mInternal.columnsCount,
            // the same layout used by CheckThisRowSpecific and ValidateCell.
            mInternal.GetVisibleColumns(columns, 0);
            mExternal.GetVisibleColumns(columns, mInternal.columnsCount);
            return columns;
        }

        public override List<DataGridViewColumn> GetSpecificColumnHeaders()
        {
            return new List<DataGridViewColumn>();
        }

        public override Signals_Tab_Utils GetSpecificSignalsHandlers(Signals_Tab_Utils dgv)
        {
            // Hides two controls and routes the grid's auto-enumeration request to
            // AutoEnumRegister.
            dgv.cb_autoBacName.Visible = false;
            dgv.b_autoEnumBacInstance.Visible = false;
            dgv.AutoEnumRegister += AutoEnumRegister;
            return dgv;
        }

        public void AutoEnumRegister(object sender, MyEventArgs e)
        {
            // sender carries the start value and increment, and Args[0] holds the selected cells.
            AutoEnumStruct autoEnum = (AutoEnumStruct)sender;
            DataGridViewSelectedCellCollection cells = (DataGridViewSelectedCellCollection)e.Args[0];
            // If the renumbering is refused, nothing is stored and the project is not marked as
            // changed.
            if (!mInternal.AutoEnumRegisters(autoEnum.StartIndex, autoEnum.Increment, cells, 0))
            {
                return;
            }
            foreach (DataGridViewCell cell in cells)
            {
                // Every selected cell's row is stored, so a row with several selected cells is
                // stored more than once with the same values.
                StoreUserAddress(Convert.ToInt32(cell.OwningRow.Cells[0].Value) - 1);
            }
            UpdateNeedSave?.Invoke(sender, e);
        }

        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            // Internal columns ask the internal protocol. External columns always allow changing
            // several cells at once.
            if (columnIndex < mInternal.columnsCount)
            {
                return mInternal.CheckColumnMultiselect(columnIndex);
            }
            return true;
        }

        public override bool IsEnabledObject(int objectID)
        {
            return mExternal.IsEnabledDevice(mExternal._meObjects[objectID]);
        }

        public override bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            return mInternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex);
        }

        public override bool IsFixedRows()
        {
            return true;
        }

        public override bool ImportAvailable()
        {
            return false;
        }

        public override bool ConversionsEnabled()
        {
            return false;
        }

        public override InternalProtocol GetInternalProtocol()
        {
            return mInternal;
        }

        public override bool ValidateCell(int colIndex, object formattedValue, out string errorMessage)
        {
            RowValidation validation;
            // Example: with 8 internal columns, column 9 is checked as external column 1. A column
            // beyond both sets is accepted.
            if (colIndex < mInternal.columnsCount)
            {
                return mInternal.CheckAllowedValue(colIndex, formattedValue, out errorMessage, out validation);
            }
            if (colIndex < mInternal.columnsCount + mExternal.columnsCount)
            {
                return mExternal.CheckAllowedValue(colIndex - mInternal.columnsCount, formattedValue, out errorMessage, out validation);
            }
            errorMessage = "";
            return true;
        }

        public override void UpdateConversionIndexes()
        {
            for (int i = 0; i < mInternal.MbsObjects.Count; i++)
            {
                MbsObject mbsObject = new MbsObject(mInternal.MbsObjects[i]);
                // Drops filter references whose index lies past the end of mFilters. With 3
                // filters, any index of 3 or more is removed; with no filters the bound is -1, so
                // every reference goes.
                mbsObject.filterIDs.RemoveAll(x => x.ConversionIndex > mFilters.Count - 1);
                mbsObject.operationIDs.RemoveAll(x => x.ConversionIndex > mOperations.Count - 1);
                mInternal.MbsObjects[i] = mbsObject;
            }
            for (int i = 0; i < mExternal._meObjects.Count; i++)
            {
                // The same pruning on the ME side, against mFilters and mOperations.
                MeObject meObject = new MeObject(mExternal._meObjects[i]);
                meObject.filterIDs.RemoveAll(x => x.ConversionIndex > mFilters.Count - 1);
                meObject.operationIDs.RemoveAll(x => x.ConversionIndex > mOperations.Count - 1);
                mExternal._meObjects[i] = meObject;
            }
        }

        #endregion

        #region Check project

        public override bool CheckProject(ref int firstError, bool isDHCP, out ErrorCheckProject error, out string errorMessage)
        {
            errorMessage = "";
            // Checks run in order, and the first failure decides the error: no enabled signal,
            // then ME parameters, then the licence, then the rows themselves.
            if (!mInternal.CheckMinimumObjectEnabled())
            {
                error = ErrorCheckProject.NO_SIGNALS;
                return false;
            }
            if (!mExternal.CheckMEParams(out errorMessage))
            {
                error = ErrorCheckProject.GENERAL;
                return false;
            }
            // A limit of -1 skips the licence check.
            if (mInternal.MaxObjects != -1 && GetActiveSignals() > mInternal.MaxObjects)
            {
                error = ErrorCheckProject.LICENSE;
                errorMessage = Resources.error_maxObjects + mInternal.MaxObjects;
                return false;
            }
            // Only enabled registers whose device is enabled are checked. A firstError other than
            // -1 afterwards marks the row that failed.
            errorMessage = mInternal.CheckProjectObjects(mInternal.MbsObjects.Where(x => x.isEnabled && IsEnabledObject(x.configID)).ToList(), ref firstError);
            if (firstError != -1)
            {
                error = ErrorCheckProject.SIGNAL;
                return false;
            }
            error = ErrorCheckProject.NO_ERROR;
            return true;
        }

        #endregion

        #region Forms

        public override Form LoadInternalForm()
        {
            frmInternalMBS form = (frmInternalMBS)GetInternalForm();
            // Changes in the internal form are handled by UpdateInfoInternal and
            // AddressModeChanged. Byte order and update mode stay disabled, while address mode can
            // be changed.
            form.UpdateInfo += UpdateInfoInternal;
            form.AddressModeChanged += AddressModeChanged;
            form.SetByteOrderEnabled(false);
            form.SetUpdateModeEnabled(false);
            form.SetAddressModeEnabled(true, false);
            return form;
        }

        public override Form LoadExternalForm()
        {
            frmExternalMe form = (frmExternalMe)GetExternalForm();
            // ModifyGroupUpdate and ModifyGroup go to the same handler, so both rebuild the
            // group's rows and refresh the grid.
            form.ModifyController += ModifyController;
            form.ModifyControllerNoUpdate += ModifyControllerNoUpdate;
            form.EnableGroup += EnableGroup;
            form.ModifyGroupUpdate += ModifyGroup;
            form.ModifyGroup += ModifyGroup;
            form.UpdateInfo += UpdateInfoExternal;
            form.StopUpdate += StopUpdate;
            // TopLevel must be false for a WinForms Form to be placed inside another control,
            // where it fills its host.
            form.TopLevel = false;
            form.AutoScroll = true;
            form.Dock = DockStyle.Fill;
            return form;
        }

        public override void LoadInternalConfigOptions(Control _form)
        {
            mInternal.LoadFormOptions((frmInternalMBS)_form);
        }

        public override void LoadExternalConfigOptions(Control _form)
        {
            // Passes _mComm, which is still null if InitializeExternalComms has not run yet.
            mExternal.LoadFormOptions((frmExternalMe)_form, _mComm);
        }

        public override void InitializeExternalComms(V6CommObject commObject, Control _form)
        {
            frmExternalMe form = (frmExternalMe)_form;
            // The comm object is stored before the form uses it. The form gets the controller and
            // group limits that UpdateProjectLicense last set.
            _mComm = commObject;
            form.InitializeComms(_mComm);
            form.InitializeLicense(mExternal.maxControllers, mExternal.maxGroups);
        }

        #endregion

        #region Event handlers

        private void UpdateSignals(object sender, EventArgs e)
        {
            UpdateSignalsGridView?.Invoke("", e);
        }

        private void UpdateThisSignal(object sender, EventArgs e)
        {
            // The sender must be a CellModificationModel; any other type makes the cast throw.
            UpdateThisSignalGridView?.Invoke((CellModificationModel)sender, e);
        }

        private void AutoEnumRegistersHandler(object sender, EventArgs e)
        {
            AutoEnumColMainHandler?.Invoke(sender, e);
        }

        private void UpdateInfoInternal(object sender, EventArgs e)
        {
            bool changed = false;
            bool updateGridView = false;
            // The internal protocol decides through the two flags whether to mark a save and
            // whether to redraw the grid.
            mInternal.UpdateInfoInternal(sender, e, ref changed, ref updateGridView);
            if (changed)
            {
                UpdateNeedSave?.Invoke(sender, e);
            }
            if (updateGridView)
            {
                UpdateSignalsGridView?.Invoke("", e);
            }
        }

        /// <summary>
        /// Back to fixed addresses the registers take their computed address again, and the
        /// addresses the user stored are dropped.
        /// </summary>
        private void AddressModeChanged(object sender, EventArgs e)
        {
            // sender carries the new mode.
            mInternal.AddressMode = (MBSAddressMode)sender;
            if (mInternal.AddressMode == MBSAddressMode.FIXED)
            {
                // Replacing the store drops the stored enabled states as well as the custom
                // addresses.
                AddressesStorer = new StoredHvacAddresses();
                for (int i = 0; i < mInternal.MbsObjects.Count; i++)
                {
                    MbsObject mbsObject = new MbsObject(mInternal.MbsObjects[i]);
                    // With the new, empty store and fixed mode, GetAddress always computes the
                    // block address from the signal, group and controller.
                    mbsObject.address = GetAddress(mExternal._meObjects[i].signalSpecIndex, mExternal._meObjects[i].groupID, mExternal._meObjects[i].g50ID);
                    mInternal.MbsObjects[i] = mbsObject;
                }
            }
            UpdateSignalsGridView?.Invoke("", e);
            UpdateNeedSave?.Invoke(sender, e);
        }

        /// <summary>
        /// The poll period and timeouts of the controllers.
        /// </summary>
        private void UpdateInfoExternal(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            int value;
            // Text that is not an integer is ignored without marking the project as changed.
            if (!int.TryParse(control.Text, out value))
            {
                return;
            }
            switch (control.Name)
            {
                case "nb_pollPeriod":
                    mExternal.pollPeriod = value;
                    break;
                case "nb_ansTout":
                    mExternal.answerTimeout = value;
                    break;
                case "nb_conTout":
                    mExternal.connectionTimeout = value;
                    break;
                // An unknown control name changes nothing and does not mark a save.
                default:
                    return;
            }
            UpdateNeedSave?.Invoke(sender, e);
        }

        private void StopUpdate(object sender, MyEventArgs e)
        {
            StopUpdateSignalsGridView?.Invoke(sender, e);
        }

        /// <summary>
        /// Args[0] the controller: its rows are made again from its enabled groups.
        /// </summary>
        private void ModifyController(object sender, EventArgs e)
        {
            // Args[0] is the controller's position in _g50List. The edited controller from sender
            // replaces the whole entry.
            int selectedController = (int)((MyEventArgs)e).Args[0];
            MeController controller = (MeController)sender;
            mExternal._g50List[selectedController] = controller;
            // Deletes every row of the controller, so CreateControllerSignals then finds none and
            // builds the controller rows again. Groups enabled or disabled by the edit are covered
            // this way too.
            DeleteSignals(x => x.g50ID == controller.index);
            if (controller.groups.Any(g => g.enabled))
            {
                CreateControllerSignals(controller);
                for (int i = 0; i < controller.groups.Count; i++)
                {
                    if (controller.groups[i].enabled)
                    {
                        CreateGroupSignals(controller, i);
                    }
                }
            }
            UpdateSignalsGridView?.Invoke("", e);
            UpdateNeedSave?.Invoke("", e);
        }

        private void ModifyControllerNoUpdate(object sender, EventArgs e)
        {
            // Replaces the controller without touching any rows, for edits that do not change
            // signals.
            mExternal._g50List[(int)((MyEventArgs)e).Args[0]] = (MeController)sender;
            UpdateNeedSave?.Invoke("", e);
        }

        /// <summary>
        /// Args[0] the controller, Args[1] the group, Args[2] whether the grid is shown again. A
        /// group enabled gets its controller's rows (the first time) and its own; a group
        /// disabled loses its rows, and the controller's with its last group.
        /// </summary>
        private void EnableGroup(object sender, EventArgs e)
        {
            MyEventArgs args = (MyEventArgs)e;
            MeController controller = (MeController)sender;
            int selectedController = (int)args.Args[0];
            int selectedGroup = (int)args.Args[1];
            mExternal._g50List[selectedController] = controller;
            // The group's rows are deleted first, so enabling a group that already has rows does
            // not duplicate them.
            DeleteSignals(x => x.g50ID == controller.index && x.groupID == controller.groups[selectedGroup].idx);
            if (controller.groups[selectedGroup].enabled)
            {
                // This adds nothing if the controller already has rows, so only the first enabled
                // group creates the controller-wide block.
                CreateControllerSignals(controller);
                CreateGroupSignals(controller, selectedGroup);
            }
            else if (!controller.groups.Any(g => g.enabled))
            {
                // Only the controller-wide rows can remain at this point, so they are removed
                // along with the last group.
                DeleteSignals(x => x.g50ID == controller.index);
            }
            // A missing Args[2] refreshes the grid. A false value skips the refresh and the save
            // event.
            if (args.Args.Length < 3 || (bool)args.Args[2])
            {
                UpdateSignalsGridView?.Invoke("", e);
                UpdateNeedSave?.Invoke("", e);
            }
        }

        /// <summary>
        /// Args[0] the controller, Args[1] the group: the group's rows are made again for its
        /// new settings.
        /// </summary>
        private void ModifyGroup(object sender, EventArgs e)
        {
            MyEventArgs args = (MyEventArgs)e;
            int selectedController = (int)args.Args[0];
            int selectedGroup = (int)args.Args[1];
            // The controller comes from the list, not from sender. The edited group from sender
            // replaces the group in that controller.
            MeController controller = mExternal._g50List[selectedController];
            controller.groups[selectedGroup] = (MeGroup)sender;
            // The rows are deleted under the new group's idx. Only this group's rows are rebuilt,
            // and the controller-wide rows are left as they are.
            DeleteSignals(x => x.g50ID == controller.index && x.groupID == controller.groups[selectedGroup].idx);
            if (controller.groups[selectedGroup].enabled)
            {
                CreateGroupSignals(controller, selectedGroup);
            }
            UpdateSignalsGridView?.Invoke("", e);
            UpdateNeedSave?.Invoke("", e);
        }

        #endregion

        #region Console lines

        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam)
        {
            try
            {
                // Trailing CR and LF are removed first. A line starting with "0" goes to the
                // internal parser and any other line to the external one.
                line = line.TrimEnd('\r', '\n');
                if (line.StartsWith("0"))
                {
                    mInternal.ParseInternalChangeOfValue(line, ref value, ref id);
                }
                else
                {
                    mExternal.ParseExternalChangeOfValue(line, ref value, ref id, true);
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Error Parsing console COV. Error: " + ex.Message);
                // On any parse error, id and value are both set to -1 after the error is logged.
                id = -1;
                value = -1;
            }
        }

        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int objectId, string priority = "16")
        {
            try
            {
                // Column 1 goes to the register side. Every other column goes to the ME side.
                if (columnIndex == 1)
                {
                    return mInternal.CreateInternalUpdateValueLine(value, objectId);
                }
                return mExternal.CreateExternalUpdateValueLine(value, objectId);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateUpdateValueLine: " + ex.Message);
                // An empty string means no line could be built.
                return "";
            }
        }

        public override string CreateAskValueLine(int columnIndex, int objConfigID)
        {
            try
            {
                if (columnIndex == 1)
                {
                    return mInternal.CreateInternalAskValueLine(objConfigID);
                }
                return mExternal.CreateExternalAskValueLine(objConfigID);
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
                // The internal line comes first. If either call throws, both entries are empty.
                return new string[] { mInternal.CreateInternalAskValueLine(objConfigID), mExternal.CreateExternalAskValueLine(objConfigID) };
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message);
                return new string[] { "", "" };
            }
        }

        public override string GetExternalDiagnosticTooltip(int objIndex)
        {
            // Shows the same id that PreXBLActions gives the register, as eight upper-case hex
            // digits; 0x1A3 shows as "000001A3".
            return JalvirixMe.ConstructMEExternalID(mExternal._meObjects[objIndex]).ToString("X").PadLeft(8, '0');
        }

        public override string GetInternalDiagnosticTooltip(int objIndex)
        {
            // The description set by GetSignalName when the row was created, for example "C1 G3
            // Setpoint".
            return mInternal.MbsObjects[objIndex].description;
        }

        #endregion
    }
}
