using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using QuameTix.Protocols.DALI;
using QuameTix.Protocols.DALI.External;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.MB.Internal;
using QuameTix.Protocols.DALI.Inputs;
using QuameTix.Properties;

namespace QuameTix.Projects
{
    /// <summary>
    /// This class represents the certain project based in the MBS and DALI protocols. 
    /// MBS is the internal protocol for this project. It extends the Project.
    /// MBS is the internal protocol for this project. MBS Protocol extendes the InternalProtocol.
    /// DALI is the external protocol for this project. DALI Protocol extends the ExternalProtocol.
    /// </summary>
    public partial class ProjectMbsDali : Project
    {
        /// <summary>
        /// Internal MBS protocol.
        /// </summary>
        private InternalMbs mInternal;

        /// <summary>
        /// External DALI protocol.
        /// </summary>
        private ExternalDali mExternal;

        #region "MBS DALI CODES"

        public const int SIG_DALI_ERR = 0x0001; //Status including possible DALI errors (failures)
        public const int SIG_DALI_TRIGGER_MULTISTATUS = 0x0004; //Virtual control command for emergency lamps to update all the DALI lamp statuses.
        public const int SIG_DALI_STATUS = 0x0005; //Current DALI status
        public const int SIG_DALI_ACTUAL_LVL = 0x0006; //Current DALI level of the lamps
        public const int SIG_DALI_DEVICE_TYPE = 0x0007; //Current gear type (device type) used in device.
        public const int SIG_DALI_PHYSICAL_MINIMUM = 0x0008; //(physical minimum) of the real device
        public const int SIG_DALI_MIN_LVL = 0x0009; //Current minimum DALI level
        public const int SIG_DALI_MAX_LVL = 0x000A; //Current maximum DALI level
        public const int SIG_DALI_POWERON_LVL = 0x000B; //Current power on DALI level.
        public const int SIG_DALI_SYSFAILURE_LVL = 0x000C; //Current system failure DALI level
        public const int SIG_DALI_FADETIME = 0x000D; //Current value for the length of time that it takes to fade  from one light level to another.
        public const int SIG_DALI_FADERATE = 0x000E; //Current value for how fast the light level of a  lighting-element ramps up or down.
        public const int SIG_DALI_ARC_POWERLVL = 0x000F; //Used to change the light level.
        public const int SIG_DALI_ARC_POWERONOFF = 0x0010; //Used to control light status on or off.
        public const int SIG_DALI_STEP_UPDOWN = 0x0011; //Used to control the light level changes step by step.
        public const int SIG_DALI_RECALL_MINLEVEL = 0x0012; //Used to recall minimum light level.
        public const int SIG_DALI_RECALL_MAXLEVEL = 0x0013; //Used to recall maximum light level.
        public const int SIG_DALI_GOTO_SCENE = 0x0014; //Used to set a light level that is stored in a Scene.
        public const int SIG_DALI_STORE_CURRLEVEL_ASSCENE = 0x0015; //Used to store current light levels as a scene.
        public const int SIG_DALI_CLEARREMOVE_SCENE = 0x0016; //Used to clear a stored scene levels.
        public const int SIG_DALI_SET_FADETIME = 0x0017; //Used to set scene fade time value (in seconds).
        public const int SIG_DALI_SET_FADERATE = 0x0018; //Used to set scene fade raterate value (in steps/second).
        public const int SIG_DALI_SET_MINLVL = 0x0019; //Used to set minimum DALI level value.
        public const int SIG_DALI_SET_MAXLVL = 0x001A; //Used to set maximum DALI level value.
        public const int SIG_DALI_SET_POWERON_LVL = 0x001B; //Used to set power on DALI level value.
        public const int SIG_DALI_SET_SYSFAILURE_LVL = 0x001C; //Used to set system failure DALI level value.
        public const int SIG_DALI_ADD_GROUP = 0x001D; //Used to set a specific device in to a Group.
        public const int SIG_DALI_DEL_GROUP = 0x001E; //Used to remove a specific device from a Group.
        public const int SIG_DALI_V4MULTICMD = 0x001F; //Used to control wether MBTCP version 4 compatible commands should be sent.
        public const int SIG_DALI_BURNINTIME_PERIOD = 0x0023; //Used to set the period of burningtime measurement is performed. (in seconds)
        public const int SIG_DALI_EMG_FAIL_STATUS = 0x002A; //Status including possible failure and pending battery duration test indications of an emergency device.
        public const int SIG_DALI_EMG_MODE = 0x002B; //Emergency mode shows the current operational duty of an emergency device.
        public const int SIG_DALI_EMG_STATUS = 0x002C; //Status of an emergency gear.
        public const int SIG_DALI_EMG_BATTCHARGE = 0x002D; //Shows the actual percentual of battery charge.
        public const int SIG_DALI_EMG_FUNCTEST_TIMING = 0x002E; //Time left until next automatically initiated function test execution.
        public const int SIG_DALI_EMG_DURTEST_TIMING = 0x002F; //Time left until next automatically initiated battery duration test execution.
        public const int SIG_DALI_EMG_FUNCTEST_INTERVAL = 0x0030; //The interval (number of weeks) between executing of two automatically initiated function tests.
        public const int SIG_DALI_EMG_DURTEST_INTERVAL = 0x0031; //The interval (number of weeks) between executing of two automatically initiated battery duration tests.
        public const int SIG_DALI_EMG_TESTEXEC_TOUT = 0x0032; //The time in seconds how often automatic testing process shall check whether a test execution can take place.
        public const int SIG_DALI_EMG_PROLONGTIME = 0x0033; //Shows the actual and maximum possible prolong time of an emergency device.
        public const int SIG_DALI_EMG_DURATIONTEST_RES = 0x0034; //Result of the last battery duration test.
        public const int SIG_DALI_EMG_OPERATIONTIME = 0x0035; //Shows how long the device has been in actual mode. The mode can be emergency or prolong mode.
        public const int SIG_DALI_EMG_EMERGENCY_LEVEL = 0x0036; //Shows the actual emergency level.
        public const int SIG_DALI_EMG_EMERGENCY_MINLEVEL = 0x0037; //Minimum possible emergency level.
        public const int SIG_DALI_EMG_EMERGENCY_MAXLEVEL = 0x0038; //Maximum possible emergency level.
        public const int SIG_DALI_EMG_RATED_DURATION = 0x0039; //Normal duration of an emergency device in hours.
        public const int SIG_DALI_EMG_FEATURES = 0x003A; //Optional features of an emergency device.
        public const int SIG_DALI_EMG_EMERGENCY_TIME = 0x003B; //Duration of the emergency mode in minutes and 10 seconds.
        public const int SIG_DALI_EMG_REST = 0x003C; //Switches the emergency device into normal mode.
        public const int SIG_DALI_EMG_INHIBIT = 0x003D; //Activates/deactivates the inhibit mode of an emergency device.
        public const int SIG_DALI_EMG_RESET_INHIBIT = 0x003E; //Switches off the inhibit mode.
        public const int SIG_DALI_EMG_START_FUNC_TEST = 0x003F; //Starts a function test.
        public const int SIG_DALI_EMG_START_DURATION_TEST = 0x0040; //Starts a duration test.
        public const int SIG_DALI_EMG_STOP_TEST = 0x0041; //Stops a currently executed test.
        public const int SIG_DALI_EMG_RESET_FUNC_TEST = 0x0042; //If there was a function failure inside an emergency device it will be revealed by a pending flag.
        public const int SIG_DALI_EMG_RESET_DURATION_TEST = 0x0043; //Clears the test result that has been revealed through the status command.
        public const int SIG_DALI_EMG_RESET_LAMPTIME = 0x0044; //Resets the counter of the lamp failure times.
        public const int SIG_DALI_EMG_STORE_TEST_TOUT = 0x0045; //Stores in the NVM the time period between two consecutive testing.
        public const int SIG_DALI_EMG_STORE_PROLONGTIME = 0x0046; //Writes the permanently the prolong time of an emergency device.
        public const int SIG_DALI_EMG_STORE_FUNCTEST_INTERVAL = 0x0047; //Writes the permanently the interval of function tests in weeks.
        public const int SIG_DALI_EMG_STORE_FUNCDUR_INTERVAL = 0x0048; //Writes the permanently the interval in weeks between two sequential test.
        public const int SIG_DALI_EMG_STORE_EMG_LEVEL = 0x0049; //Writes permanently the actual emergency light level into the device’s non-volatile memory.

        public const int SIG_DALI_LED_FAIL_STATUS = 0x0050; //Status including possible LED gear module failures.
        public const int SIG_DALI_LED_GEARTYPE = 0x0051; //LED gear module type.
        public const int SIG_DALI_LED_DIMCURVE = 0x0052; //Dim curve currently selected.
        public const int SIG_DALI_LED_ALLOWED_OPMODES = 0x0053; //Shows the allowed operating mode settings of a LED gear module.
        public const int SIG_DALI_LED_FEATURES = 0x0054; //Shows the features of a LED gear module.
        public const int SIG_DALI_LED_REFRUNNING = 0x0055; //Reports whether the reference measurement is running.
        public const int SIG_DALI_LED_CURPROTECTOR = 0x0056; //Reports whether the protection of the LED module is switched on or off.
        public const int SIG_DALI_LED_OPMODE = 0x0057; //Reports the current operating mode setting,
        public const int SIG_DALI_LED_FAST_FADETIME = 0x0058; //Actual value of the fast fade time used for level changes calculated from MIN to MAX level
        public const int SIG_DALI_LED_MINFAST_FADETIME = 0x0059; //Minimum Fast Fade Time of LED Gear.
        public const int SIG_DALI_LED_REF_SYSPOWER = 0x005A; //Reports the actual measured total power of module and LED load in mW.
        public const int SIG_DALI_LED_ENABLE_DISABLE_CURRPROTECT = 0x005B; //Enables or disables current protection.
        public const int SIG_DALI_LED_SELECT_DIMCURVE = 0x005C; //Allows selecting the dim curve. Can be LINEAR or LOGARITHMIC.
        public const int SIG_DALI_LED_STORE_FASTFADETIME = 0x005D; //Allows configuring the fast fade time.

        /// <summary>
        /// The first fourteen group codes follow the device codes from SIG_DALI_ARC_POWERLVL to
        /// SIG_DALI_SET_SYSFAILURE_LVL in the same order. So group code = 0x1900 + (device code -
        /// 0x000F); for example, GOTO_SCENE 0x0014 maps to 0x1905.
        /// </summary>
        public const int SIG_DALI_GROUP_ARCPOWER_LVL = 0x1900; //Used to change the light level.
        public const int SIG_DALI_GROUP_ARC_POWERONOFF = 0x1901; //Used to control light status on or off.
        public const int SIG_DALI_GROUP_STEP_UPDOWN = 0x1902; //Used to control the light level changes step by step.
        public const int SIG_DALI_GROUP_RECALL_MINLEVEL = 0x1903; //Used to recall minimum light level.
        public const int SIG_DALI_GROUP_RECALL_MAXLEVEL = 0x1904; //Used to recall maximum light level.
        public const int SIG_DALI_GROUP_GOTO_SCENE = 0x1905; //Used to set a light level that is stored in a Scene.
        public const int SIG_DALI_GROUP_STORE_CURRLEVAN_ASSCENE = 0x1906; //Used to store current light levels as a scene.
        public const int SIG_DALI_GROUP_CLEARREMOVE_SCENE = 0x1907; //Used to clear a stored scene levels.
        public const int SIG_DALI_GROUP_SET_FADETIME = 0x1908; //Used to set scene fade time value (in seconds).
        public const int SIG_DALI_GROUP_SET_FADERATE = 0x1909; //Used to set scene fade raterate value (in steps/second).
        public const int SIG_DALI_GROUP_SET_MINLVL = 0x190A; //Used to set minimum DALI level value.
        public const int SIG_DALI_GROUP_SET_MAXLVL = 0x190B; //Used to set maximum DALI level value.
        public const int SIG_DALI_GROUP_SET_POWERON_LVLTIME = 0x190C; //Used to set power on DALI level value.
        public const int SIG_DALI_GROUP_SET_SYSFAILURE_LVL = 0x190D; //Used to set system failure DALI level value.
        public const int SIG_DALI_GROUP_SET_V4MULTICMD = 0x190E; //Used to control wether MBTCP version 4 compatible commands should be sent.
        public const int SIG_DALI_GROUP_BURNINTIME_STATUS = 0x190F; //Indicates whether the burningtime measurement is either enabled or disabled. Whenever disabled the values are not valid anymore.
        public const int SIG_DALI_GROUP_BURNINTIME = 0x1910; //Indicates the value of the burningtime counter in h (max. 65.535 h). If the burningtime measurement is disabled or if the value overflows this value gets invalid.

        /// <summary>
        /// Broadcast codes use the same layout from base 0x1A90, so GOTO_SCENE 0x0014 maps to
        /// 0x1A95.
        /// </summary>
        public const int SIG_DALI_BDCAST_ARCPOWER_LVL = 0x1A90; //Used to change the light level.
        public const int SIG_DALI_BDCAST_ARC_POWER_ONOFF = 0x1A91; //Used to control light status on or off.
        public const int SIG_DALI_BDCAST_STEP_UPDOWN = 0x1A92; //Used to control the light level changes step by step.
        public const int SIG_DALI_BDCAST_RECALL_MINLEVEL = 0x1A93; //Used to recall minimum light level.
        public const int SIG_DALI_BDCAST_RECALL_MAXLEVEL = 0x1A94; //Used to recall maximum light level.
        public const int SIG_DALI_BDCAST_GOTO_SCENE = 0x1A95; //Used to set a light level that is stored in a Scene.
        public const int SIG_DALI_BDCAST_STORE_CURRLVL_ASSCENE = 0x1A96; //Used to store current light levels as a scene.
        public const int SIG_DALI_BDCAST_CLEARREMOVE_SCENE = 0x1A97; //Used to clear a stored scene levels.
        public const int SIG_DALI_BDCAST_SET_FADETIME = 0x1A98; //Used to set scene fade time value (in seconds).
        public const int SIG_DALI_BDCAST_SET_FADERATE = 0x1A99; //Used to set scene fade raterate value (in steps/second).
        public const int SIG_DALI_BDCAST_SET_MINLVL = 0x1A9A; //Used to set minimum DALI level value.
        public const int SIG_DALI_BDCAST_SET_MAXLEVEL = 0x1A9B; //Used to set maximum DALI level value.
        public const int SIG_DALI_BDCAST_SET_POWERON_LVL = 0x1A9C; //Used to set power on DALI level value.
        public const int SIG_DALI_BDCAST_SET_SYSFAILURE_LVL = 0x1A9D; //Used to set system failure DALI level value.
        public const int SIG_DALI_BDCAST_SET_V4MULTICMD = 0x1A9E; //Used to control wether MBTCP version 4 compatible commands should be sent.
        public const int SIG_DALI_BDCAST_BURNINTIME_STATUS = 0x1A9F; //Indicates whether the burningtime measurement is either enabled or disabled. Whenever disabled the values are not valid anymore.
        public const int SIG_DALI_BDCAST_BURNINTIME = 0x1AA0; //Indicates the value of the burningtime counter in h (max. 65.535 h). If the burningtime measurement is disabled or if the value overflows this value gets invalid.

        /// <summary>
        /// Each read code from BI_MODE to BI_TARGET_SA has a set code 9 above it. For example,
        /// BI_MODE 0x1AF5 pairs with BI_SET_MODE 0x1AFE, and BI_TARGET_SA 0x1AFD with 0x1B06.
        /// </summary>
        public const int SIG_DALI_BI_STATUS = 0x1AF4; //Indicates the current push button status
        public const int SIG_DALI_BI_MODE = 0x1AF5; //Indicates the current push button mode
        public const int SIG_DALI_BI_SWITCH_CONFIG = 0x1AF6; //Indicates the switch command will be executed when switch context triggers.
        public const int SIG_DALI_BI_SWITCH_LEVEL = 0x1AF7; //Indicates the dimming value used for the push button switching command.
        public const int SIG_DALI_BI_SWITCH_SCENE = 0x1AF8; //Indicates the scene number used for the push button switching command.
        public const int SIG_DALI_BI_DIMMER_STEPMODE = 0x1AF9; //Indicates the step mode used for the push button dimming command.
        public const int SIG_DALI_BI_DIMMER_STEPTIME = 0x1AFA; //Indicates the step time (number of steps in 6 seconds) used for the push button dimming command.
        public const int SIG_DALI_BI_TARGET_MODE = 0x1AFB; //Indicates the target mode used for push button commands
        public const int SIG_DALI_BI_TARGET_GROUP = 0x1AFC; //Indicates the target group number used for push button commands.
        public const int SIG_DALI_BI_TARGET_SA = 0x1AFD; //Indicates the target short address used for push button commands.

        //Used to Set the current push button mode.
        public const int SIG_DALI_BI_SET_MODE = 0x1AFE;
        public const int SIG_DALI_BI_SET_SWITCH_CONFIG = 0x1AFF; //Used to indicate the configuration for the action to perform when a switch event happens.
        public const int SIG_DALI_BI_SET_SWITCH_LEVEL = 0x1B00; //Used to indicate the arc power level used for the push button  switching command.
        public const int SIG_DALI_BI_SET_SWITCH_SCENE = 0x1B01; //Used to indicate the scene value used for the push button switching command.
        public const int SIG_DALI_BI_SET_DIMMER_STEPMODE = 0x1B02; //Used to indicate the step mode used for the push button dimming command.
        public const int SIG_DALI_BI_SET_DIMMER_STEPTIME = 0x1B03; //Used to indicate the step time (number of steps in 6 seconds) used for the push button dimming command.
        public const int SIG_DALI_BI_SET_TARGET_MODE = 0x1B04; //Used to indicate the target mode used for push button commands.
        public const int SIG_DALI_BI_SET_TARGET_GROUP = 0x1B05; //Used to set the target group used for push button commands.
        public const int SIG_DALI_BI_SET_TARGET_SA = 0x1B06; //Used to set the target short address used for push button commands.

        public const int SIG_DALI_INSTANCE_OCC_INPUTAVALUE = 0x36B0; //Mapped Occupancy Sensor Instance Input Value.
        public const int SIG_DALI_INSTANCE_LIGHT_INPUTAVALUE = 0x36B1; //Mapped Light Sensor Instance Input Value.
        #endregion

        /// <summary>
        /// Code for when the user reached the maximum number of objects assigned the license type.
        /// </summary>
        private const string ERROR_MAXOBJECTS = "MAXOBJECTS";

        /// <summary>
        /// Type of license selected.
        /// </summary>
        int licenseType;

        private JalvirixComm.V6CommObject _mComm;
        #region Events

        /// <summary>
        /// Event called to update the grid view with the signals.
        /// </summary>
        public override event EventHandler UpdateSignalsGridView;

        /// <summary>
        /// Event called to update this signal in the grid view.
        /// </summary>
        public override event EventHandler UpdateThisSignalGridView;

        /// <summary>
        /// Event called to update the form about a new change to signals that results in the need to save.
        /// </summary>
        public override event EventHandler UpdateNeedSave;

        /// <summary>
        /// Event called to cancel the actual update of the grid view with the signals.
        /// </summary>
        public override event EventHandler StopUpdateSignalsGridView;
        public override event EventHandler AutoEnumColMainHandler;
        #endregion
        /// <summary>
        /// Get the compatibility ID.
        /// </summary>
        public override CompId CompatibilityID
        {
            get
            {
                // The ID depends only on the OEM code, not on the connected device.
                if (JalvirixOem.Code == OemCode.DALLETRO)
                    return CompId.IBOX_MBTCP_DALI_i;
                else
                    return CompId.IBOX_MBS_DALI;
            }
        }

        /// <summary>
        /// Construct a new instance of the project from the MBS+DALI protocol combination.
        /// </summary>
        /// <param name="_internal">Internal protocol.</param>
        /// <param name="_external">External protocol.</param>
        public ProjectMbsDali(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true) :
            base(_internal, _external, initializeForm)
        {
            //MbsDali
            mInternal = new InternalMbs(false, initializeForm);
            // The grid refresh events of both protocols end in UpdateSignals, which replaces the
            // sender with a string.
            mInternal.UpdateSignalsGridViewInternal += UpdateSignals;
            mInternal.UpdateObjectInDataGridView += UpdateThisSignal;
            mInternal.AutoEnumRegistersHandler += AutoEnumRegistersHandler;

            _externalProtocol = _external;
            _internalProtocol = _internal;

            //Dali
            mExternal = new ExternalDali(_internal, initializeForm);
            mExternal.UpdateNeedSave += UpdateNeedSaveProtocol;
            mExternal.UpdateSignalsGridView += UpdateSignals;

            // Each construction adds the current OEM code to OemCodes.
            OemCodes.Add((int)JalvirixOem.Code);
        }

        /// <summary>
        /// Parse MBS Internal Protocol from node XML.
        /// </summary>
        /// <param name="node">Xml Node to be parsed.</param>
        public override void ParseInternalProtocol(XmlNode node)
        {
            mInternal.ParseProtocolXML(node);
        }

        /// <summary>
        /// Parse DALI External Protocol from node XML.
        /// </summary>
        /// <param name="node">Xml Node to be parsed.</param>
        public override void ParseExternalProtocol(XmlNode node)
        {
            mExternal.ParseProtocolXML(node);
        }

        /// <summary>
        /// Generate the xml element from the internal protocol.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="xDoc"></param>
        /// <returns></returns>
        public override XmlElement GetInternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mInternal.GetXMLProtocol(node, xDoc);
        }

        /// <summary>
        /// Generate the xml element from the external protocol.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="xDoc"></param>
        /// <returns></returns>
        public override XmlElement GetExternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mExternal.GetXMLProtocol(node, xDoc);
        }

        /// <summary>
        /// Create internal xbl node.
        /// </summary>
        /// <param name="internalNode">Out internal xbl node.</param>
        /// <param name="messageError">Out error message.</param>
        /// <returns>True if the internal xbl node was created successfully, false otherwise.</returns>
        public override bool CreateInternalXBLNode(out XblNode internalNode, out string messageError)
        {
            return mInternal.CreateInternalXBLNode(out internalNode, out messageError);
        }

        /// <summary>
        /// Create external xbl node.
        /// </summary>
        /// <param name="externalNode">Out extrnal xbl node.</param>
        /// <param name="messageError">Out error message.</param>
        /// <returns>True if the external xbl node was created successfully, false otherwise.</returns>
        public override bool CreateExternalXBLNode(out XblNode externalNode, out string messageError)
        {
            return mExternal.CreateExternalXBLNode(out externalNode, out messageError);
        }

        /// <summary>
        /// Actions before creating the internal and external xbl nodes.
        /// </summary>
        /// <param name="messageError">Out error string with the inner exception details.</param>
        /// <returns></returns>
        public override bool PreXBLActions(out string messageError)
        {
            messageError = "";

            try
            {
                // The enabled lists are rebuilt from scratch on every call, so repeated uploads do
                // not stack up objects from earlier runs.
                mInternal.EnabledMbsObjects = new List<MbsObject>();
                mExternal._enabledDlbjects = new List<DaliObject>();
                mExternal._enabledDLECG = new List<List<DaliEcg>>();
                mExternal._enabledInstances = new List<List<DaliInstance>>();

                for (int i = 0; i < mInternal.MbsObjects.Count; i++)
                {
                    // MbsObjects and _dlObjects are parallel lists indexed alike. An object goes
                    // to upload only when its MBS side is enabled and its DALI side passes
                    // IsValidDevice.
                    if (mInternal.MbsObjects[i].isEnabled &&
                        mExternal.IsValidDevice(mExternal._dlObjects[i]))
                    {
                        MbsObject MbsObject = new MbsObject(mInternal.MbsObjects[i]);
                        // Until the last loop, externalID holds the object's position in
                        // _enabledDlbjects, so the third accepted object gets 2. The sorts below
                        // reorder only the MBS list and leave the DALI list as it was, so this
                        // value is the only link between the two.
                        MbsObject.externalID = (short)mInternal.EnabledMbsObjects.Count;
                        mInternal.EnabledMbsObjects.Add(MbsObject);
                        mExternal._enabledDlbjects.Add(mExternal._dlObjects[i]);
                    }
                }

                // OrderBy is a stable sort, so sorting by bit and then by address gives address
                // order, with bit order kept inside each address. Example: (address 5, bit 3), (2,
                // 0), (5, 1) become (2, 0), (5, 1), (5, 3). Swapping these two lines would make
                // bit the main key.
                mInternal.EnabledMbsObjects = mInternal.EnabledMbsObjects.OrderBy(x => x.bit).ToList();
                mInternal.EnabledMbsObjects = mInternal.EnabledMbsObjects.OrderBy(x => x.address).ToList();
                // After sorting, each DALI object's ExternalID is set to its MBS partner's new
                // position. Example: an object accepted first (externalID 0) that sorts to
                // position 4 leaves _enabledDlbjects[0].ExternalID equal to 4.
                for (int i = 0; i < mInternal.EnabledMbsObjects.Count; i++)
                {
                    // A value of -1 is treated as having no linked DALI object and is left alone.
                    int aux = mInternal.EnabledMbsObjects[i].externalID;
                    if (aux != -1)
                    {
                        DaliObject aux2 = new DaliObject(mExternal._enabledDlbjects[aux]);
                        aux2.ExternalID = (short)i;
                        mExternal._enabledDlbjects[aux] = aux2;
                    }
                }

                // Needs the enabled lists already filled and sorted, because it writes conversion
                // IDs into them by position.
                CreateConversionsTable();

                mExternal.MountEnabledECGArray();

                // This loop has to come last. It replaces externalID, which until now indexed
                // _enabledDlbjects, with the ID built from the DALI object and its port's
                // ChannelID, so nothing after it can use externalID as a list index.
                for (int i = 0; i < mInternal.EnabledMbsObjects.Count; i++)
                {
                    MbsObject MbsObject = new MbsObject(mInternal.EnabledMbsObjects[i]);
                    // The old externalID is read as a list index here, before the next line
                    // overwrites it.
                    DaliObject DaliObject = new DaliObject(mExternal._enabledDlbjects[MbsObject.externalID]);
                    MbsObject.externalID = JalvirixDali.ConstructDaliExternalID(DaliObject, mExternal._portsList[DaliObject.PortIndex].ChannelID);
                    mInternal.EnabledMbsObjects[i] = MbsObject;
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported with one generic resource message. Lists
                // built before the failure are left as they were.
                JalvirixLog.WriteError(ex);
                messageError = Resources.error_preXBLActions;

                return false;
            }
            return true;
        }

        /// <summary>
        /// Create conversion table while mounting xbl nodes.
        /// </summary>
        private void CreateConversionsTable()
        {
            // Both loops below pass this same activeConversions list to CreateConversionList, for
            // MBS and DALI objects alike.
            activeConversions = new List<Conversion>();
            activeMappings = mRemappings;

            for (int i = 0; i < mInternal.EnabledMbsObjects.Count; i++)
            {
                // 255 is stored when the object has neither filters nor operations. Otherwise the
                // ID comes from CreateConversionList.
                int conversionID = 255;

                if (mInternal.EnabledMbsObjects[i].filterIDs.Count > 0 ||
                    mInternal.EnabledMbsObjects[i].operationIDs.Count > 0)
                {
                    conversionID = JalvirixConversion.CreateConversionList(
                            mInternal.EnabledMbsObjects[i].filterIDs,
                            mInternal.EnabledMbsObjects[i].operationIDs,
                            mFilters,
                            mOperations,
                            activeConversions);
                }

                // The updated object goes back into its list slot as a new object built from the
                // current one, not changed through the indexer.
                MbsObject newObj = new MbsObject(mInternal.EnabledMbsObjects[i]);

                newObj.conversionID = (short)conversionID;

                mInternal.EnabledMbsObjects[i] = newObj;
            }

            for (int i = 0; i < mExternal._enabledDlbjects.Count; i++)
            {
                int conversionID = 255;

                if (mExternal._enabledDlbjects[i].FilterIDs.Count > 0 ||
                    mExternal._enabledDlbjects[i].OperationIDs.Count > 0)
                {
                    conversionID = JalvirixConversion.CreateConversionList(
                           mExternal._enabledDlbjects[i].FilterIDs,
                           mExternal._enabledDlbjects[i].OperationIDs,
                           mFilters,
                           mOperations,
                           activeConversions);
                }

                DaliObject newObj = new DaliObject(mExternal._enabledDlbjects[i]);
                newObj.ConversionID = (short)conversionID;
                mExternal._enabledDlbjects[i] = newObj;
            }
        }

        /// <summary>
        /// Actions after creating the internal and external xbl nodes.
        /// </summary>
        /// <returns>Always true, post actions not used in this project.</returns>
        public override bool PostXBLActions(out string messageError)
        {
            messageError = "";
            return true;
        }

        /// <summary>
        /// Create Project parameters from XBL
        /// </summary>
        /// <param name="XBLInfo"></param>
        /// <returns></returns>
        public override bool UpdateProjectParametersFromXBL(List<XblElement> XBLInfo)
        {
            try
            {
                // Index 2 of XBLInfo must be the XblNode holding the Modbus parameters and index 3
                // the DALI ones. A shorter list or another element type throws, which is logged and
                // returns false.
                mInternal.UpdateParametersFromXBL((XblNode)XBLInfo[2]);
                mExternal.UpdateParametersFromXBL((XblNode)XBLInfo[3]);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Check if this is a low limitations project.
        /// For MBS+DALI projects return true if the connected device is a V4 gateway and the media is not 1.
        /// </summary>
        /// <param name="connectedDevice">Connected gateway.</param>
        /// <param name="message">Out message.</param>
        /// <returns></returns>
        internal override bool CheckLowLimitations(DiscoveredDevice connectedDevice, ref string message)
        {
            if (connectedDevice != null)
            {
                // True only for a device whose compID converts to 39 while the MBS media is not
                // 0x01. A null device never reports low limitations.
                if ((Convert.ToInt32(connectedDevice.compID) == 39) && mInternal.Media != 0x01)
                {
                    message = Resources.message_low_mbs;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Update the project license being MBS + DALI.
        /// </summary>
        /// <param name="appLicense">Application license.</param>
        public override void UpdateProjectLicense(string appLicense)
        {
            // Convert.ToInt32 gives 0 for a null string, which lands in the last branch, and
            // throws FormatException for text that is not a number.
            int license = Convert.ToInt32(appLicense);

            // Limits change only while licenseType is 0. In every branch both object caps are -1
            // and the ECG and input device caps are 64. Code 64 allows one port, 128 allows two,
            // and any other code leaves maxPorts as it was.
            if (licenseType == 0)
            {
                if (license == 64)
                {
                    mInternal.MaxObjects = -1;
                    mExternal.maxObjects = -1;
                    mExternal.maxECG = 64;
                    mExternal.maxPorts = 1;
                    mExternal.maxInputDevices = 64;
                }
                else if (license == 128)
                {
                    mInternal.MaxObjects = -1;
                    mExternal.maxObjects = -1;
                    mExternal.maxECG = 64;
                    mExternal.maxPorts = 2;
                    mExternal.maxInputDevices = 64;
                }
                else
                {
                    mInternal.MaxObjects = -1;
                    mExternal.maxObjects = -1;
                    mExternal.maxECG = 64;
                    mExternal.maxInputDevices = 64;
                }
            }
        }
        public override void SetManualLicense(int selectedIndex, string deviceLicense)
        {
            // Indexes 1 to 3 set the same cap on both sides, so MBS and DALI counts are checked
            // against one number. These cases leave port, ECG and input device limits unchanged.
            switch (selectedIndex)
            {
                case 1:
                    mInternal.MaxObjects = 100;
                    mExternal.maxObjects = 100;
                    break;
                case 2:
                    mInternal.MaxObjects = 500;
                    mExternal.maxObjects = 500;
                    break;
                case 3:
                    mInternal.MaxObjects = 3000;
                    mExternal.maxObjects = 3000;
                    break;
                // Any other index sets both object caps to -1 and re-applies the device license
                // when one is given. With a null license the earlier port and ECG limits stay.
                default:
                    mInternal.MaxObjects = -1;
                    mExternal.maxObjects = -1;

                    if (deviceLicense != null)
                        UpdateProjectLicense(deviceLicense);
                    break;
            }
        }

        /// <summary>
        /// Returns the number of signals enabled.
        /// </summary>
        /// <returns>Number of signals enabled.</returns>
        public override int GetActiveSignals()
        {
            int cont = 0;
            // Only the MBS enabled flag is counted. PreXBLActions also requires a valid DALI
            // device, so the upload can hold fewer objects than this number.
            foreach (MbsObject obj in mInternal.MbsObjects)
                if (obj.isEnabled)
                    cont++;
            return cont;
        }

        /// <summary>
        /// Returns the maximum number of signals allowed.
        /// </summary>
        /// <returns>Maximum number of signals allowed.</returns>
        public override int GetMaxSignals()
        {
            // Only the MBS cap is returned; the license methods always set the DALI cap to the
            // same value.
            return mInternal.MaxObjects;
        }

        /// <summary>
        /// Get license comment from license code.
        /// </summary>
        /// <param name="appLicense">Application license code.</param>
        /// <returns>License comment.</returns>
        internal static string GetLicenseComment(string appLicense)
        {
            // These codes match the branches of UpdateProjectLicense: 64 is one channel and 128 is
            // two.
            switch (Convert.ToInt32(appLicense))
            {
                case 64:
                    return "Channel A";
                case 128:
                    return "Channel A + Channel B";
                default:
                    return "-";
            }
        }

        #region Events and Handlers

        /// <summary>
        /// Event to update the signals in the grid view.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">Event that launched this method.</param>
        private void UpdateSignals(object sender, EventArgs e)
        {
            // The sender passed on is a string, not the protocol object, so subscribers cannot
            // tell which side asked for the refresh.
            UpdateSignalsGridView(@"", e);
        }

        /// <summary>
        /// Event to update this signals in the grid view.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">Event that launched this method.</param>
        private void UpdateThisSignal(object sender, EventArgs e)
        {
            // The sender must be a CellModificationModel. Any other sender throws
            // InvalidCastException here.
            CellModificationModel thisCell = (CellModificationModel)sender;
            UpdateThisSignalGridView(thisCell, e);
        }

        private void AutoEnumRegistersHandler(object sender, EventArgs e)
        {
            // Unlike the other forwarders, this one passes the original sender through.
            AutoEnumColMainHandler(sender, e);
        }

        /// <summary>
        /// Event to update the project as needed to save.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">Event that launched this method.</param>
        private void UpdateNeedSaveProtocol(object sender, EventArgs e)
        {
            UpdateNeedSave(@"", e);
        }
        #endregion

        /// <summary>
        /// Check if the Row object is valid.
        /// </summary>
        /// <param name="dataGridViewRow">Data Grid View Row to be checked.</param>
        /// <param name="indexChanged">Index of the column changed (for specific methades of each protocol), -1 for all the columns.</param>
        /// <param name="rowIndex">The index of the datagridview row (-1 for not known).</param>
        /// <returns></returns>
        public override DataGridViewRow CheckThisRowSpecific(DataGridViewRow dataGridViewRow, int indexChanged, int rowIndex = -1)
        {
            // Cell 0 holds the 1-based object number, so row number 12 maps to MbsObjects[11].
            // indexChanged and rowIndex are not used.
            int i = Convert.ToInt32(dataGridViewRow.Cells[0].Value) - 1;

            if (mInternal.MbsObjects[i].isFixed)
            {
                dataGridViewRow.Cells[mInternal.COL_DESCRIPTION].ReadOnly = true;
                dataGridViewRow.Cells[mInternal.COL_LENBITS].ReadOnly = true;
                dataGridViewRow.Cells[mInternal.COL_FORMAT].ReadOnly = true;
                // A fixed row keeps its address editable only when the address mode is neither
                // DECIMAL nor V4_COMP.
                if (mInternal.AddressMode == MBSAddressMode.DECIMAL || mInternal.AddressMode == MBSAddressMode.V4_COMP)
                {
                    dataGridViewRow.Cells[mInternal.COL_ADDRESS].ReadOnly = true;
                }
                else
                {
                    dataGridViewRow.Cells[mInternal.COL_ADDRESS].ReadOnly = false;
                }
                dataGridViewRow.Cells[mInternal.COL_BIT].ReadOnly = true;
                dataGridViewRow.Cells[mInternal.COL_RW].ReadOnly = true;
                // DALI columns come after all MBS columns in the row, so their indexes are offset
                // by columnsCount.
                dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_INDEX].ReadOnly = true;
                dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_PORT].ReadOnly = true;
                dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_ECG].ReadOnly = true;
                dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_TRIGPOLL].ReadOnly = true;
            }
            return dataGridViewRow;
        }

        /// <summary>
        /// Add a new Row set-up to the grid view.
        /// </summary>
        /// <param name="rows">Rows to be populated.</param>
        /// <param name="errorMessage">Message with the error information to show to the user.</param>
        /// <returns>True if the rows were populated successfully, false otherwise.</returns>
        public override bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {
            List<DataGridViewRow> rowsAux = new List<DataGridViewRow>();
            try
            {
                for (int i = 0; i < mInternal.ObjectsCount; i++)
                {
                    DataGridViewRow row = new DataGridViewRow();

                    #region Added fill the columns in the row with the lists
                    // Cell order is MBS columns, then DALI columns, then the two conversion cells.
                    // CheckThisRowSpecific and UpdateObjectsFromRowInfo both rely on this order.
                    mInternal.PopulateRow(ref row, i, false);
                    mExternal.PopulateRow(ref row, i);
                    if (ConversionsEnabled())
                        PopulateExtraParameters(ref row, i);
                    #endregion

                    Color foreColor;

                    // Text color follows the DALI side's IsEnabledDevice, not the MBS enabled
                    // flag.
                    if (mExternal.IsEnabledDevice(mExternal._dlObjects[i]))
                        foreColor = JalvirixColors.FORE_CELL_ENABLED;
                    else
                        foreColor = JalvirixColors.FORE_CELL_DISABLED;

                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        // General wins over virtual, and virtual wins over the default color taken
                        // from cell 1. When none applies, the back color is left unset.
                        if (mInternal.MbsObjects[i].isGeneral)
                            cell.Style.BackColor = JalvirixColors.BACK_CELL_GENERAL;
                        else if (mInternal.MbsObjects[i].isVirtual)
                            cell.Style.BackColor = JalvirixColors.BACK_CELL_VIRTUAL;
                        else if (Convert.ToBoolean(row.Cells[1].Value))
                            cell.Style.BackColor = JalvirixColors.BACK_CELL_DEFAULT;

                        cell.Style.ForeColor = foreColor;
                    }

                    rowsAux.Add(row);

                    //Mark enabled and active row
                    ApplyRowVisualization(row, i);

                    // The row is already in rowsAux. The call changes the cells of that same row
                    // object, so the stored row carries the read-only flags.
                    row = CheckThisRowSpecific(row, -1, rowsAux.Count - 1);
                }
            }
            catch (Exception ex)
            {
                // On failure rows is null and no partial list is returned.
                errorMessage = Resources.message_errorDataGrid + ex.Message;
                rows = null;
                return false;
            }
            rows = rowsAux;
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// Populate extra DG parameters for the given row.
        /// </summary>
        /// <param name="row">Data grid view row.</param>
        /// <param name="i">Signal index.</param>
        private void PopulateExtraParameters(ref DataGridViewRow row, int i)
        {
            DataGridViewTextButtonCell conversionButtonCell = new DataGridViewTextButtonCell();
            DataGridViewTextBoxCell conversionCell = new DataGridViewTextBoxCell();
            conversionCell.Value = "";

            conversionButtonCell = new DataGridViewTextButtonCell
            {
                ButtonClickHandler = delegate (object o, TextButton.TextButtonEventArgs e)
                {
                    Control processO = (Control)o;
                    // The button control is expected to sit two parents below the DataGridView,
                    // and SelectedCells[0] is taken as the clicked cell.
                    DataGridViewCell selectedCell = ((DataGridView)processO.Parent.Parent).SelectedCells[0];
                    // The index is read again from the selected row at click time. The object
                    // edited is the one shown in that row when clicked, not the i the cell was
                    // built with.
                    i = Convert.ToInt32(selectedCell.OwningRow.Cells[0].Value) - 1;

                    // The summary cell is taken from the column just left of the button. This
                    // holds only because conversionCell is added right before
                    // conversionButtonCell.
                    DataGridViewCell selectedConversionCell = ((DataGridView)processO.Parent.Parent).Rows[selectedCell.RowIndex].Cells[selectedCell.ColumnIndex - 1];
                    ConversionObject internalConvObj = JalvirixConversion.GetConversionObject(mInternal.MbsObjects[i]);
                    ConversionObject externalConvObj = JalvirixConversion.GetConversionObject(mExternal._dlObjects[i]);

                    using (frmSelectConversion frm = new frmSelectConversion(mFilters,
                                                                             mOperations,
                                                                             internalConvObj,
                                                                             externalConvObj,
                                                                             Internal_Protocol.MBS,
                                                                             External_Protocol.DALI))
                    {
                        frm.ShowDialog();

                        // Both objects are replaced and UpdateNeedSave is raised only when the
                        // dialog saved. Closing it any other way changes nothing.
                        if (frm.saveResults)
                        {
                            mInternal.MbsObjects[i] = JalvirixConversion.ReplaceConversions(mInternal.MbsObjects[i], frm.InternalObject);
                            mExternal._dlObjects[i] = JalvirixConversion.ReplaceConversions(mExternal._dlObjects[i], frm.ExternalObject);
                            if (frm.InternalObject.filterIDs.Count != 0 || frm.InternalObject.operationIDs.Count != 0 ||
                                frm.ExternalObject.filterIDs.Count != 0 || frm.ExternalObject.operationIDs.Count != 0)
                            {
                                selectedConversionCell.Value = JalvirixConversion.CreateStringFromConversions(frm.InternalObject.filterIDs, frm.InternalObject.operationIDs, frm.ExternalObject.filterIDs, frm.ExternalObject.operationIDs);
                                e.Text = "Enabled";
                            }
                            else
                            {
                                selectedConversionCell.Value = "";
                                e.Text = "-";
                            }

                            UpdateNeedSave(@"", e);
                        }
                    }

                    //Mark event as handled so the event doesn't call the base
                    e.Handled = true;
                }
            };

            if (mInternal.MbsObjects[i].filterIDs.Count != 0 || mInternal.MbsObjects[i].operationIDs.Count != 0 ||
                mExternal._dlObjects[i].FilterIDs.Count != 0 || mExternal._dlObjects[i].OperationIDs.Count != 0)
            {
                conversionCell.Value = JalvirixConversion.CreateStringFromConversions(mInternal.MbsObjects[i].filterIDs, mInternal.MbsObjects[i].operationIDs, mExternal._dlObjects[i].FilterIDs, mExternal._dlObjects[i].OperationIDs);
                conversionButtonCell.Value = "Enabled";
            }
            else
            {
                conversionButtonCell.Value = "-";
            }

            // The add order matters, because the button handler finds the summary cell one column
            // to its left.
            row.Cells.Add(conversionCell);
            row.Cells.Add(conversionButtonCell);

            if (mInternal.MbsObjects[i].isVirtual)
            {
                // Virtual rows show their conversion state but cannot open the dialog.
                conversionButtonCell.ReadOnly = true;
            }
        }

        /// <summary>
        /// Updates the objects internal_protocol and external_protocol from the rows lists.
        /// </summary>
        /// <param name="oldDataRow">The row with the old data.</param>
        /// <param name="rowIndex">Index of the modified row.</param>
        public override void UpdateObjectsFromRowInfo(DataGridViewRow oldDataRow, int rowIndex)
        {
            DataGridViewRow row = new DataGridViewRow();
            // The object index comes from cell 0 of the row, not from rowIndex, which is not used.
            int i = Convert.ToInt32(oldDataRow.Cells[0].Value) - 1;

            for (int j = 0; j < mInternal.GetInternalCols().Count; j++)
            {
                // A DataGridViewCell can belong to only one row, so each cell is cloned. Value is
                // set explicitly after Clone.
                DataGridViewCell cell = (DataGridViewCell)oldDataRow.Cells[j].Clone();
                cell.Value = oldDataRow.Cells[j].Value;
                row.Cells.Add(cell);
            }
            mInternal.SaveThisRow(row, i);

            // Fill row for external protocol
            row = new DataGridViewRow();
            // External cells start right after the internal ones, matching the order PopulateRow
            // built.
            for (int j = mInternal.GetInternalCols().Count; j < mInternal.GetInternalCols().Count + mExternal.GetExternalCols().Count; j++)
            {
                DataGridViewCell cell = (DataGridViewCell)oldDataRow.Cells[j].Clone();
                cell.Value = oldDataRow.Cells[j].Value;
                row.Cells.Add(cell);
            }
            mExternal.SaveThisRow(row, i);
        }

        /// <summary>
        /// Deletes the selected object.
        /// </summary>
        /// <param name="index">Index of the object to be deleted.</param>
        public override void DeleteObject(int index)
        {
            // Both lists are cut at the same index to stay parallel. The loops below renumber
            // configID and externalID to the new positions. Example: deleting index 1 of four
            // objects turns the former 2 and 3 into 1 and 2.
            mInternal.MbsObjects.RemoveAt(index);
            mExternal._dlObjects.RemoveAt(index);
            mInternal.ObjectsCount = mInternal.MbsObjects.Count;
            mExternal.objectsCount = mExternal._dlObjects.Count;

            for (int i = 0; i < mInternal.MbsObjects.Count; i++)
            {
                MbsObject newObj = new MbsObject(mInternal.MbsObjects[i]);

                newObj.configID = (short)i;
                newObj.externalID = (short)i;

                mInternal.MbsObjects[i] = newObj;
            }

            for (int i = 0; i < mExternal._dlObjects.Count; i++)
            {
                DaliObject newObj = new DaliObject(mExternal._dlObjects[i]);

                newObj.ConfigID = (short)i;
                newObj.ExternalID = (short)i;

                mExternal._dlObjects[i] = newObj;
            }
        }

        /// <summary>
        /// False if objects cannot be removed.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override bool IsRemovableRow(int index)
        {
            // No row of this project is ever reported as removable.
            return false;
        }

        public override bool IsVirtualRow(int index)
        {
            if (mInternal.MbsObjects[index].isVirtual)
                return true;

            return false;
        }

        public override bool IsGeneralRow(int index)
        {
            if (mInternal.MbsObjects[index].isGeneral)
                return true;

            return false;
        }

    }
}
