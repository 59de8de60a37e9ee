/*
 * Builds the KNX-side and DALI-side signal records for a KNX/DALI project, and supplies the
 * helpers that name, address, count and position those records. Each CreateSignalsWithParams*
 * method appends or inserts KNX objects through CreateDALIKNXObject into mInternal._knxObjects. It
 * then adds matching DALI objects through mExternal.CreateDaliObject into mExternal._dlObjects,
 * and light instances can also register a Conversion in mOperations. The CalculteIdToInsert*
 * helpers read only mExternal._dlObjects to find the configID where a new ECG, group, broadcast or
 * instance block belongs. That configID is then passed as the configID argument, so one insertion
 * position is shared by both lists. GetSignalName and GetKNXAddressInOrder give per-signal display
 * names and default group addresses, falling back to an empty string or GetDefaultGAValue.
 */
using QuameTix.Protocols.DALI.Inputs;
using System.Collections.Generic;
using System.Linq;
using QuameTix.Protocols.DALI;

namespace QuameTix.Projects
{
    /// <summary>
    /// Esta clase implementa todos los metodos y enumerados necesarios
    /// </summary>
    public partial class ProjectKnxDali : Project
    {
        #region Operations with CreateDaliObject(x) for Configurator UI

        /// <summary>
        ///  Here are created the knxObjects necessary for the DALI GROUP signals
        /// </summary>
        /// <param name="portIndex"> The number of port</param>
        /// <param name="group"> The object DaliGroup with all parameters</param>
        /// <param name="configID"> To insert in a context or -1 to add in end list</param>
        private void CreateSignalsWithParamsGroup(int portIndex, DaliGroup group, int configID)
        {
            // The running position i starts at the end of the KNX list when configID is -1, so the
            // block is appended; any other value is taken as the position for the first of the new
            // objects.
            int i;
            if (configID == -1)
                i = mInternal._knxObjects.Count;
            else
                i = configID;
            // Every DALI object built below is tagged with the GROUP signal type, which
            // CalculteIdToInsertInstance later checks when placing instance signals after a port's
            // group signals.
            var eType = DaliSignalType.GROUP;

            //Se crean los knxObjects
            CreateDALIKNXObject(-1, group.Index, -1, SIG_KNX_DALI_GROUP_ARCPOWER_LVL, portIndex, i++, true, true, false, false, true, false, false, false, -1);
            // All the group calls share the same flags; the first and third arguments stay -1 and
            // only the second carries group.Index, so each object is tied to the group and to
            // portIndex.
            CreateDALIKNXObject(-1, group.Index, -1, SIG_KNX_DALI_GROUP_ARC_POWERONOFF, portIndex, i++, true, true, false, false, true, false, false, false, -1);
            CreateDALIKNXObject(-1, group.Index, -1, SIG_KNX_DALI_GROUP_STEP_UPDOWN, portIndex, i++, true, true, false, false, true, false, false, false, -1);
            CreateDALIKNXObject(-1, group.Index, -1, SIG_KNX_DALI_GROUP_RECALL_MINLEVEL, portIndex, i++, true, true, false, false, true, false, false, false, -1);
            CreateDALIKNXObject(-1, group.Index, -1, SIG_KNX_DALI_GROUP_RECALL_MAXLEVEL, portIndex, i++, true, true, false, false, true, false, false, false, -1);
            CreateDALIKNXObject(-1, group.Index, -1, SIG_KNX_DALI_GROUP_GOTO_SCENE, portIndex, i++, true, true, false, false, true, false, false, false, -1);
            CreateDALIKNXObject(-1, group.Index, -1, SIG_KNX_DALI_GROUP_STORE_CURRLEVAN_ASSCENE, portIndex, i++, true, true, false, false, true, false, false, false, -1);
            CreateDALIKNXObject(-1, group.Index, -1, SIG_KNX_DALI_GROUP_CLEARREMOVE_SCENE, portIndex, i++, true, true, false, false, true, false, false, false, -1);
            CreateDALIKNXObject(-1, group.Index, -1, SIG_KNX_DALI_GROUP_SET_FADETIME, portIndex, i++, true, true, false, false, true, false, false, false, -1);
            CreateDALIKNXObject(-1, group.Index, -1, SIG_KNX_DALI_GROUP_SET_FADERATE, portIndex, i++, true, true, false, false, true, false, false, false, -1);
            CreateDALIKNXObject(-1, group.Index, -1, SIG_KNX_DALI_GROUP_SET_MINLVL, portIndex, i++, true, true, false, false, true, false, false, false, -1);
            CreateDALIKNXObject(-1, group.Index, -1, SIG_KNX_DALI_GROUP_SET_MAXLVL, portIndex, i++, true, true, false, false, true, false, false, false, -1);
            CreateDALIKNXObject(-1, group.Index, -1, SIG_KNX_DALI_GROUP_SET_POWERON_LVLTIME, portIndex, i++, true, true, false, false, true, false, false, false, -1);
            // The last call uses i without a post-increment, so the fourteen KNX objects occupy
            // positions i through i+13; for example configID 20 gives positions 20 to 33, and an
            // append onto a list of 50 gives 50 to 63.
            CreateDALIKNXObject(-1, group.Index, -1, SIG_KNX_DALI_GROUP_SET_SYSFAILURE_LVL, portIndex, i, true, true, false, false, true, false, false, false, -1);

            // The position is recomputed for the DALI list: on append it uses that list's own
            // count, which can differ from the KNX count, while an explicit configID is reused
            // unchanged so both lists receive the block at the same index.
            if (configID == -1)
                i = mExternal._dlObjects.Count;
            else
                i = configID;
            //Se crean los daliObjects
            mExternal.CreateDaliObject(i++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 128, SIG_KNX_DALI_GROUP_ARCPOWER_LVL, eType, DaliReadType.NONE);
            // The DALI objects follow the same signal order as the KNX objects above, with
            // group.Index in the fourth argument and the numeric argument rising by one per call
            // from 128 to 141.
            mExternal.CreateDaliObject(i++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 129, SIG_KNX_DALI_GROUP_ARC_POWERONOFF, eType, DaliReadType.NONE);
            mExternal.CreateDaliObject(i++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 130, SIG_KNX_DALI_GROUP_STEP_UPDOWN, eType, DaliReadType.NONE);
            mExternal.CreateDaliObject(i++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 131, SIG_KNX_DALI_GROUP_RECALL_MINLEVEL, eType, DaliReadType.NONE);
            mExternal.CreateDaliObject(i++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 132, SIG_KNX_DALI_GROUP_RECALL_MAXLEVEL, eType, DaliReadType.NONE);
            mExternal.CreateDaliObject(i++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 133, SIG_KNX_DALI_GROUP_GOTO_SCENE, eType, DaliReadType.NONE);
            mExternal.CreateDaliObject(i++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 134, SIG_KNX_DALI_GROUP_STORE_CURRLEVAN_ASSCENE, eType, DaliReadType.NONE);
            mExternal.CreateDaliObject(i++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 135, SIG_KNX_DALI_GROUP_CLEARREMOVE_SCENE, eType, DaliReadType.NONE);
            mExternal.CreateDaliObject(i++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 136, SIG_KNX_DALI_GROUP_SET_FADETIME, eType, DaliReadType.NONE);
            mExternal.CreateDaliObject(i++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 137, SIG_KNX_DALI_GROUP_SET_FADERATE, eType, DaliReadType.NONE);
            mExternal.CreateDaliObject(i++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 138, SIG_KNX_DALI_GROUP_SET_MINLVL, eType, DaliReadType.NONE);
            mExternal.CreateDaliObject(i++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 139, SIG_KNX_DALI_GROUP_SET_MAXLVL, eType, DaliReadType.NONE);
            mExternal.CreateDaliObject(i++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 140, SIG_KNX_DALI_GROUP_SET_POWERON_LVLTIME, eType, DaliReadType.NONE);
            // As on the KNX side, the final call keeps i as is, so exactly fourteen DALI objects
            // are created for the group, one per KNX object.
            mExternal.CreateDaliObject(i, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 141, SIG_KNX_DALI_GROUP_SET_SYSFAILURE_LVL, eType, DaliReadType.NONE);
        }

        /// <summary>
        ///  Here are created the knxObjects necessary for the DALI BROADCAST signals
        /// </summary>
        /// <param name="portIndex"> The number of port</param>
        /// <param name="configID"> To insert in a context or -1 to add in end list</param>
        private void CreateSignalsWithParamsBroadcast(int portIndex, int configID)
        {
            // Same positioning rule as for groups: -1 appends at the end of the KNX list, any
            // other value is the insertion index for the first object.
            int i;
            // Tagging these DALI objects as BDCAST lets CalculteIdToInsertInstance treat them as
            // objects that come before a port's instances.
            var eType = DaliSignalType.BDCAST;
            if (configID == -1)
                i = mInternal._knxObjects.Count;
            else
                i = configID;

            //Se crean los knxObjects
            CreateDALIKNXObject(-1, -1, -1, SIG_KNX_DALI_BDCAST_ARCPOWER_LVL, portIndex, i++, true, true, false, false, true, false, true, true, -1);
            // Broadcast KNX objects pass -1 for all three index arguments, because no single
            // group, device or instance is addressed, and they differ from the group calls by
            // setting the last two booleans to true.
            CreateDALIKNXObject(-1, -1, -1, SIG_KNX_DALI_BDCAST_ARC_POWER_ONOFF, portIndex, i++, true, true, false, false, true, false, true, true, -1);
            CreateDALIKNXObject(-1, -1, -1, SIG_KNX_DALI_BDCAST_STEP_UPDOWN, portIndex, i++, true, true, false, false, true, false, true, true, -1);
            CreateDALIKNXObject(-1, -1, -1, SIG_KNX_DALI_BDCAST_RECALL_MINLEVEL, portIndex, i++, true, true, false, false, true, false, true, true, -1);
            CreateDALIKNXObject(-1, -1, -1, SIG_KNX_DALI_BDCAST_RECALL_MAXLEVEL, portIndex, i++, true, true, false, false, true, false, true, true, -1);
            CreateDALIKNXObject(-1, -1, -1, SIG_KNX_DALI_BDCAST_GOTO_SCENE, portIndex, i++, true, true, false, false, true, false, true, true, -1);
            CreateDALIKNXObject(-1, -1, -1, SIG_KNX_DALI_BDCAST_STORE_CURRLVL_ASSCENE, portIndex, i++, true, true, false, false, true, false, true, true, -1);
            CreateDALIKNXObject(-1, -1, -1, SIG_KNX_DALI_BDCAST_CLEARREMOVE_SCENE, portIndex, i++, true, true, false, false, true, false, true, true, -1);
            CreateDALIKNXObject(-1, -1, -1, SIG_KNX_DALI_BDCAST_SET_FADETIME, portIndex, i++, true, true, false, false, true, false, true, true, -1);
            CreateDALIKNXObject(-1, -1, -1, SIG_KNX_DALI_BDCAST_SET_FADERATE, portIndex, i++, true, true, false, false, true, false, true, true, -1);
            CreateDALIKNXObject(-1, -1, -1, SIG_KNX_DALI_BDCAST_SET_MINLVL, portIndex, i++, true, true, false, false, true, false, true, true, -1);
            CreateDALIKNXObject(-1, -1, -1, SIG_KNX_DALI_BDCAST_SET_MAXLVL, portIndex, i++, true, true, false, false, true, false, true, true, -1);
            CreateDALIKNXObject(-1, -1, -1, SIG_KNX_DALI_BDCAST_SET_POWERON_LVL, portIndex, i++, true, true, false, false, true, false, true, true, -1);
            // The final call uses i without incrementing, so the fourteen broadcast KNX objects
            // fill positions i through i+13.
            CreateDALIKNXObject(-1, -1, -1, SIG_KNX_DALI_BDCAST_SET_SYSFAILURE_LVL, portIndex, i, true, true, false, false, true, false, true, true, -1);

            //Se crean los daliObjects
            if (configID == -1)
                i = mExternal._dlObjects.Count;
            else
                i = configID;
            // DALI broadcast objects carry -1 in every index slot except portIndex, and reuse the
            // 128 to 141 numeric sequence in the same signal order as the group block.
            mExternal.CreateDaliObject(i++, portIndex, -1, -1, -1, -1, -1, false, true, false, 128, SIG_KNX_DALI_BDCAST_ARCPOWER_LVL, eType, DaliReadType.NONE);
            mExternal.CreateDaliObject(i++, portIndex, -1, -1, -1, -1, -1, false, true, false, 129, SIG_KNX_DALI_BDCAST_ARC_POWER_ONOFF, eType, DaliReadType.NONE);
            mExternal.CreateDaliObject(i++, portIndex, -1, -1, -1, -1, -1, false, true, false, 130, SIG_KNX_DALI_BDCAST_STEP_UPDOWN, eType, DaliReadType.NONE);
            mExternal.CreateDaliObject(i++, portIndex, -1, -1, -1, -1, -1, false, true, false, 131, SIG_KNX_DALI_BDCAST_RECALL_MINLEVEL, eType, DaliReadType.NONE);
            mExternal.CreateDaliObject(i++, portIndex, -1, -1, -1, -1, -1, false, true, false, 132, SIG_KNX_DALI_BDCAST_RECALL_MAXLEVEL, eType, DaliReadType.NONE);
            mExternal.CreateDaliObject(i++, portIndex, -1, -1, -1, -1, -1, false, true, false, 133, SIG_KNX_DALI_BDCAST_GOTO_SCENE, eType, DaliReadType.NONE);
            mExternal.CreateDaliObject(i++, portIndex, -1, -1, -1, -1, -1, false, true, false, 134, SIG_KNX_DALI_BDCAST_STORE_CURRLVL_ASSCENE, eType, DaliReadType.NONE);
            mExternal.CreateDaliObject(i++, portIndex, -1, -1, -1, -1, -1, false, true, false, 135, SIG_KNX_DALI_BDCAST_CLEARREMOVE_SCENE, eType, DaliReadType.NONE);
            mExternal.CreateDaliObject(i++, portIndex, -1, -1, -1, -1, -1, false, true, false, 136, SIG_KNX_DALI_BDCAST_SET_FADETIME, eType, DaliReadType.NONE);
            mExternal.CreateDaliObject(i++, portIndex, -1, -1, -1, -1, -1, false, true, false, 137, SIG_KNX_DALI_BDCAST_SET_FADERATE, eType, DaliReadType.NONE);
            mExternal.CreateDaliObject(i++, portIndex, -1, -1, -1, -1, -1, false, true, false, 138, SIG_KNX_DALI_BDCAST_SET_MINLVL, eType, DaliReadType.NONE);
            mExternal.CreateDaliObject(i++, portIndex, -1, -1, -1, -1, -1, false, true, false, 139, SIG_KNX_DALI_BDCAST_SET_MAXLVL, eType, DaliReadType.NONE);
            mExternal.CreateDaliObject(i++, portIndex, -1, -1, -1, -1, -1, false, true, false, 140, SIG_KNX_DALI_BDCAST_SET_POWERON_LVL, eType, DaliReadType.NONE);
            mExternal.CreateDaliObject(i, portIndex, -1, -1, -1, -1, -1, false, true, false, 141, SIG_KNX_DALI_BDCAST_SET_SYSFAILURE_LVL, eType, DaliReadType.NONE);
        }

        /// <summary>
        /// Here are created the knxObjects for DALI INSTANCE signals
        /// </summary>
        /// <param name="portIndex"> Port index</param>
        /// <param name="inputDeviceIndex">Input device index</param>
        /// <param name="instance">Instance. It is a daliComponent Object</param>
        /// <param name="configID">Index to insert a new signal. -1 to add to end of list.</param>
        private void CreateSignalsWithParamsInstance(int portIndex, int inputDeviceIndex, DaliInstance instance, int configID)
        {
            // An instance yields one KNX object and at most one DALI object, at the end of each
            // list when configID is -1 or at configID otherwise.
            int i;
            if (configID == -1)
                i = mInternal._knxObjects.Count;
            else
                i = configID;

            //Se crean los knxObjects
            if (instance.Type == DaliInstanceType.OCCUPANCY)
                CreateDALIKNXObject(inputDeviceIndex, -1, instance.Index, SIG_KNX_DALI_OCC_INPVALUE, portIndex, i, true, false, true, false, false, true, false, false, -1);
            else if (instance.Type == DaliInstanceType.LIGHT)
                CreateDALIKNXObject(inputDeviceIndex, -1, instance.Index, SIG_KNX_DALI_LIGHT_INPVALUE, portIndex, i, true, false, true, false, false, true, false, false, -1);

            //Se crean los daliObjects
            if (configID == -1)
                i = mExternal._dlObjects.Count;
            else
                i = configID;
            // Only OCCUPANCY and LIGHT instances produce objects; for any other instance type this
            // method adds nothing to either list, although the position is still computed.
            if (instance.Type == DaliInstanceType.OCCUPANCY)
                mExternal.CreateDaliObject(i, portIndex, -1, -1, -1, inputDeviceIndex, instance.Index, false, true, true, 0, SIG_KNX_DALI_OCC_INPVALUE, DaliSignalType.INSTANCE, DaliReadType.NONE);
            else if (instance.Type == DaliInstanceType.LIGHT)
            {
                // The flag is true only when the port has both instance events and instance
                // polling enabled; portIndex must be a valid index into mExternal._portsList or
                // the indexer throws.
                bool eventsAndPoll = mExternal._portsList[portIndex].EnableInstEvents && mExternal._portsList[portIndex].EnableInstPoll;
                // The light calibration builds a Conversion from the instance resolution and the
                // events-and-poll flag; a null result means no operation is attached to this
                // signal.
                Conversion conversion = instance.LightConfig.Calibration.GenerateConversion(instance.Resolution, eventsAndPoll);
                // Keeping -1 when no conversion exists lets the DALI object be created without a
                // reference into mOperations.
                int operationIndex = -1;
                if (conversion != null)
                {
                    // The conversion's Index is set to the list count before Add, so it equals the
                    // position the conversion will occupy; with three existing operations it gets
                    // index 3 and is stored at mOperations[3].
                    conversion.Index = mOperations.Count;
                    operationIndex = mOperations.Count;
                    // The same index is handed to CreateDaliObject below, which is how the DALI
                    // light signal finds its conversion in mOperations.
                    mOperations.Add(conversion);
                }
                // Unlike the occupancy call, this overload also receives operationIndex, and the
                // numeric argument is 1 instead of 0.
                mExternal.CreateDaliObject(i, portIndex, -1, -1, -1, inputDeviceIndex, instance.Index, false, true, true, 1, SIG_KNX_DALI_LIGHT_INPVALUE, DaliSignalType.INSTANCE, DaliReadType.NONE, operationIndex);
            }
        }

       
        #endregion

        #region Help Functions

        /// <summary>
        /// Maps each DALI signal with a long string
        /// </summary>
        /// <param name="signalSpecIndex">Index of constant</param>
        /// <param name="mode">Mode of Fail Signal</param>
        /// <returns>Returns a string with long name</returns>
        private string GetSignalName(int signalSpecIndex, DALIFailSignalMode mode)
        {
            // Case labels must be compile-time constants, so every SIG_* constant listed here has
            // a distinct value; any index not listed, including out-of-range ones, falls to the
            // default and gets an empty string.
            switch (signalSpecIndex)
            {
                case SIG_KNX_DALI_ERR:
                    // The error signal's label depends on the fail-signal mode: COMM gives the
                    // communication-only text, and every other mode returns the longer label that
                    // also covers ballast or lamp failure.
                    if (mode == DALIFailSignalMode.COMM)
                        return "DALI Comm. Error";
                    return "DALI Comm. Error, Ballast / Lamp Failure";
                case SIG_KNX_DALI_TRIGGER_MULTISTATUS:
                    return "Update All ECG Status";
                // Per-ECG status and configuration signals; several labels here repeat in the
                // group and broadcast sections, so a name alone does not identify which SIG_*
                // constant it came from.
                case SIG_KNX_DALI_STATUS:
                    return "Ballast Status";
                case SIG_KNX_DALI_ACTUAL_LVL:
                    return "Actual Level";
                case SIG_KNX_DALI_DEVICE_TYPE:
                    return "Device Type";
                case SIG_KNX_DALI_PHYSICAL_MINIMUM:
                    return "Physical Minimum Level";
                case SIG_KNX_DALI_MIN_LVL:
                    return "Min Level";
                case SIG_KNX_DALI_MAX_LVL:
                    return "Max Level";
                case SIG_KNX_DALI_POWERON_LVL:
                    return "Power On Level";
                case SIG_KNX_DALI_SYSFAILURE_LVL:
                    return "System Failure Level";
                case SIG_KNX_DALI_FADETIME:
                    return "Fade Time";
                case SIG_KNX_DALI_FADERATE:
                    return "Fade Rate";
                case SIG_KNX_DALI_ARC_POWERLVL:
                    return "Arc Power Level";
                case SIG_KNX_DALI_ARC_POWERONOFF:
                    return "Arc Power Off / On";
                case SIG_KNX_DALI_STEP_UPDOWN:
                    return "Step Down / Up";
                case SIG_KNX_DALI_RECALL_MINLEVEL:
                    return "Recall Min Level";
                case SIG_KNX_DALI_RECALL_MAXLEVEL:
                    return "Recall Max Level";
                case SIG_KNX_DALI_GOTO_SCENE:
                    return "Go to Scene";
                case SIG_KNX_DALI_STORE_CURRLEVEL_ASSCENE:
                    return "Store Current Lvl as Scene";
                case SIG_KNX_DALI_CLEARREMOVE_SCENE:
                    return "Clear/Remove Scene";
                case SIG_KNX_DALI_ADD_GROUP:
                    return "Add to DALI Group";
                case SIG_KNX_DALI_DEL_GROUP:
                    return "Remove from DALI Group";
                case SIG_KNX_DALI_SET_FADETIME:
                    return "Set Fade Time";
                case SIG_KNX_DALI_SET_FADERATE:
                    return "Set Fade Rate";
                case SIG_KNX_DALI_SET_MINLVL:
                    return "Set Min Level";
                case SIG_KNX_DALI_SET_MAXLVL:
                    return "Set Max Level";
                case SIG_KNX_DALI_SET_POWERON_LVL:
                    return "Set Power-on Level";
                case SIG_KNX_DALI_SET_SYSFAILURE_LVL:
                    return "Set System-failure Level";
                case SIG_KNX_DALI_BURNINTIME_PERIOD:
                    return "Burn-in time period";
                // Emergency-gear signals; "Failure Status" and "Features" also appear under the
                // LED section, so callers needing a unique key must use signalSpecIndex, not the
                // returned text.
                case SIG_KNX_DALI_EMG_FAIL_STATUS:
                    return "Failure Status";
                case SIG_KNX_DALI_EMG_MODE:
                    return "Emergency Mode";
                case SIG_KNX_DALI_EMG_STATUS:
                    return "Emergency Status";
                case SIG_KNX_DALI_EMG_BATTCHARGE:
                    return "Emergency Battery Charge";
                case SIG_KNX_DALI_EMG_FUNCTEST_TIMING:
                    return "Next Function Test";
                case SIG_KNX_DALI_EMG_DURTEST_TIMING:
                    return "Next Duration Test";
                case SIG_KNX_DALI_EMG_FUNCTEST_INTERVAL:
                    return "Function Test Interval";
                case SIG_KNX_DALI_EMG_DURTEST_INTERVAL:
                    return "Duration Test Interval";
                case SIG_KNX_DALI_EMG_TESTEXEC_TOUT:
                    return "Test Execution Timeout";
                case SIG_KNX_DALI_EMG_PROLONGTIME:
                    return "Prolong Time";
                case SIG_KNX_DALI_EMG_DURATIONTEST_RES:
                    return "Duration Test Result";
                case SIG_KNX_DALI_EMG_OPERATIONTIME:
                    return "Lamp Total Operation Time";
                case SIG_KNX_DALI_EMG_EMERGENCY_LEVEL:
                    return "Emergency Level";
                case SIG_KNX_DALI_EMG_EMERGENCY_MINLEVEL:
                    return "Emergency Min Level";
                case SIG_KNX_DALI_EMG_EMERGENCY_MAXLEVEL:
                    return "Emergency Max Level";
                case SIG_KNX_DALI_EMG_RATED_DURATION:
                    return "Rated Duration";
                case SIG_KNX_DALI_EMG_FEATURES:
                    return "Features";
                case SIG_KNX_DALI_EMG_EMERGENCY_TIME:
                    return "Lamp Emergency Time";
                case SIG_KNX_DALI_EMG_REST:
                    return "Rest";
                case SIG_KNX_DALI_EMG_INHIBIT:
                    return "Inhibit";
                case SIG_KNX_DALI_EMG_RESET_INHIBIT:
                    return "Re-Light/Reset Inhibit";
                case SIG_KNX_DALI_EMG_START_FUNC_TEST:
                    return "Start Function Test";
                case SIG_KNX_DALI_EMG_START_DURATION_TEST:
                    return "Start Duration Test";
                case SIG_KNX_DALI_EMG_STOP_TEST:
                    return "Stop Test";
                case SIG_KNX_DALI_EMG_RESET_FUNC_TEST:
                    return "Reset Function T. Done Fl.";
                case SIG_KNX_DALI_EMG_RESET_DURATION_TEST:
                    return "Reset Duration T. Done Fl.";
                case SIG_KNX_DALI_EMG_RESET_LAMPTIME:
                    return "Reset Lamp Time";
                case SIG_KNX_DALI_EMG_STORE_TEST_TOUT:
                    return "Store T. Execution Timeout";
                case SIG_KNX_DALI_EMG_STORE_PROLONGTIME:
                    return "Store Prolong Time";
                case SIG_KNX_DALI_EMG_STORE_FUNCTEST_INTERVAL:
                    return "Store Function T. Interval";
                case SIG_KNX_DALI_EMG_STORE_FUNCDUR_INTERVAL:
                    return "Store Duration T. Interval";
                case SIG_KNX_DALI_EMG_STORE_EMG_LEVEL:
                    return "Store Emergency Level";
                // LED-gear signals, kept separate from the emergency set by their own
                // SIG_KNX_DALI_LED_* constants.
                case SIG_KNX_DALI_LED_FAIL_STATUS:
                    return "Failure Status";
                case SIG_KNX_DALI_LED_GEARTYPE:
                    return "Gear Type";
                case SIG_KNX_DALI_LED_DIMCURVE:
                    return "Dimming Curve";
                case SIG_KNX_DALI_LED_ALLOWED_OPMODES:
                    return "Possible Operating Modes";
                case SIG_KNX_DALI_LED_FEATURES:
                    return "Features";
                case SIG_KNX_DALI_LED_REFRUNNING:
                    return "Reference Running";
                case SIG_KNX_DALI_LED_CURPROTECTOR:
                    return "Current Protector";
                case SIG_KNX_DALI_LED_OPMODE:
                    return "Operating Mode";
                case SIG_KNX_DALI_LED_FAST_FADETIME:
                    return "Fast Fade Time";
                case SIG_KNX_DALI_LED_MINFAST_FADETIME:
                    return "Min Fast Fade Time";
                case SIG_KNX_DALI_LED_REF_SYSPOWER:
                    return "Reference System Power";
                case SIG_KNX_DALI_LED_ENABLE_DISABLE_CURRPROTECT:
                    return "Enable/Disable Curr. Prot.";
                case SIG_KNX_DALI_LED_SELECT_DIMCURVE:
                    return "Select Dimming Curve";
                case SIG_KNX_DALI_LED_STORE_FASTFADETIME:
                    return "Store Fast Fade Time";
                // These group labels cover the fourteen signals CreateSignalsWithParamsGroup
                // creates, in the same order, plus the two burn-in entries.
                case SIG_KNX_DALI_GROUP_ARCPOWER_LVL:
                    return "Arc Power Level";
                case SIG_KNX_DALI_GROUP_ARC_POWERONOFF:
                    return "Arc Power Off / On";
                case SIG_KNX_DALI_GROUP_STEP_UPDOWN:
                    return "Step Down / Up";
                case SIG_KNX_DALI_GROUP_RECALL_MINLEVEL:
                    return "Recall Min Level";
                case SIG_KNX_DALI_GROUP_RECALL_MAXLEVEL:
                    return "Recall Max Level";
                case SIG_KNX_DALI_GROUP_GOTO_SCENE:
                    return "Go to Scene";
                case SIG_KNX_DALI_GROUP_STORE_CURRLEVAN_ASSCENE:
                    return "Store Current Lvl as Scene";
                case SIG_KNX_DALI_GROUP_CLEARREMOVE_SCENE:
                    return "Clear/Remove Scene";
                case SIG_KNX_DALI_GROUP_SET_FADETIME:
                    return "Set Fade Time";
                case SIG_KNX_DALI_GROUP_SET_FADERATE:
                    return "Set Fade Rate";
                case SIG_KNX_DALI_GROUP_SET_MINLVL:
                    return "Set Min Level";
                case SIG_KNX_DALI_GROUP_SET_MAXLVL:
                    return "Set Max Level";
                case SIG_KNX_DALI_GROUP_SET_POWERON_LVLTIME:
                    return "Set Power-on Level";
                case SIG_KNX_DALI_GROUP_SET_SYSFAILURE_LVL:
                    return "Set System-failure Level";
                case SIG_KNX_DALI_GROUP_BURNINTIME_STATUS:
                    return "Burn-in time Status";
                case SIG_KNX_DALI_GROUP_BURNINTIME:
                    return "Burn-in time";
                // Broadcast labels cover the fourteen signals CreateSignalsWithParamsBroadcast
                // creates, plus burn-in status and time.
                case SIG_KNX_DALI_BDCAST_ARCPOWER_LVL:
                    return "Arc Power Level";
                case SIG_KNX_DALI_BDCAST_ARC_POWER_ONOFF:
                    return "Arc Power Off / On";
                case SIG_KNX_DALI_BDCAST_STEP_UPDOWN:
                    return "Step Up / Down";
                case SIG_KNX_DALI_BDCAST_RECALL_MINLEVEL:
                    return "Recall Min Level";
                case SIG_KNX_DALI_BDCAST_RECALL_MAXLEVEL:
                    return "Recall Max Level";
                case SIG_KNX_DALI_BDCAST_GOTO_SCENE:
                    return "Go to Scene";
                case SIG_KNX_DALI_BDCAST_STORE_CURRLVL_ASSCENE:
                    return "Store Current Level as Scene";
                case SIG_KNX_DALI_BDCAST_CLEARREMOVE_SCENE:
                    return "Clear/Remove Scene";
                case SIG_KNX_DALI_BDCAST_SET_FADETIME:
                    return "Set Fade Time";
                case SIG_KNX_DALI_BDCAST_SET_FADERATE:
                    return "Set Fade Rate";
                case SIG_KNX_DALI_BDCAST_SET_MINLVL:
                    return "Set Min Level";
                case SIG_KNX_DALI_BDCAST_SET_MAXLVL:
                    return "Set Max Level";
                case SIG_KNX_DALI_BDCAST_SET_POWERON_LVL:
                    return "Set Power-on Level";
                case SIG_KNX_DALI_BDCAST_SET_SYSFAILURE_LVL:
                    return "Set System-failure Level";
                case SIG_KNX_DALI_BDCAST_BURNINTIME_STATUS:
                    return "Burn-in time Status";
                case SIG_KNX_DALI_BDCAST_BURNINTIME:
                    return "Burn-in time";
                // Input-device instance signals, one per instance type handled by
                // CreateSignalsWithParamsInstance.
                case SIG_KNX_DALI_OCC_INPVALUE:
                    return "Occupancy InputValue";
                case SIG_KNX_DALI_LIGHT_INPVALUE:
                    return "Light InputValue";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Gets default KNX Address for each electronic control gear
        /// </summary>
        /// <param name="ecgIndex">Index of the ECG. -1 if it's a group or broadcast</param>
        /// <param name="groupIdx">Index of the group. -1 if it's a ECG or broadcast</param>
        /// <param name="portIndex">Index of DALI Port</param>
        /// <param name="signalIdx">Id of the signal</param>
        /// <param name="instanceIndex">Index of the instance. -1 if it's a light or occupancy input device</param>
        /// <returns></returns>
        private string GetKNXAddressInOrder(int ecgIndex, int groupIdx, int portIndex, int signalIdx, int instanceIndex)
        {
            // A stored default entry matches only when all five keys are equal, with -1 compared
            // literally, so a group signal needs ecgIndex -1 and instanceIndex -1 to match a group
            // entry.
            var res = defaultGAList.FindIndex(x => x.ecgIdx == ecgIndex && x.groupIdx == groupIdx && x.portIdx == portIndex && x.signalIdx == signalIdx && x.instanceIndex == instanceIndex);

            // FindIndex returns the first match, so when defaultGAList holds duplicate keys the
            // earliest entry wins.
            if (res != -1)
                return defaultGAList[res].groupAddress;
            // With no stored entry the address is generated by GetDefaultGAValue, which receives
            // no port index.
            return GetDefaultGAValue(ecgIndex, groupIdx, signalIdx, instanceIndex);
        }

        /// <summary>
        /// Returns the total of signals to be added to each ECG
        /// </summary>
        /// <param name="portIndex">Port index</param>
        /// <param name="unit">ECG</param>
        /// <returns>The total of signals</returns>
        private int GetSignalsToAddECG(int portIndex, DaliEcg unit)
        {
            // Counts per ECG start from the numeric value of SIG_KNX_DALI_SET_MAXLVL, used here as
            // a count rather than as a signal identifier.
            int totalOfSignalsToAdd = 0;
            totalOfSignalsToAdd += SIG_KNX_DALI_SET_MAXLVL;
            // EMERGENCY adds 32 and LED adds the value of SIG_KNX_DALI_FADERATE; FLUORESCENT,
            // OTHER and any type not listed add nothing beyond the base count.
            switch (unit.Type)
            {
                case DaliTypeEcg.FLUORESCENT:
                    totalOfSignalsToAdd += 0;
                    break;
                case DaliTypeEcg.EMERGENCY:
                    totalOfSignalsToAdd += 32;
                    break;
                case DaliTypeEcg.LED:
                    totalOfSignalsToAdd += SIG_KNX_DALI_FADERATE;
                    break;
                case DaliTypeEcg.OTHER:
                    totalOfSignalsToAdd += 0;
                    break;
            }

            // The result is only a count; no objects are created here.
            return totalOfSignalsToAdd;
        }

        /// <summary>
        /// Returns the total of signals to be added to each group
        /// </summary>
        /// <param name="group">The DALI Group</param>
        /// <returns>Total of signals</returns>
        private int GetSignalsToAddGroup(DaliGroup group)
        {
            // Returns the same value as GetSignalsToAddBroadcast, so groups and broadcast report
            // equal signal counts.
            return SIG_KNX_DALI_FADERATE;
        }

        /// <summary>
        /// Returns the total of signals to be added to broadcast
        /// </summary>
        /// <returns>Total of signals</returns>
        private int GetSignalsToAddBroadcast()
        {
            // Broadcast reports the same count as a group, in line with both creation methods
            // building equal-sized blocks.
            return SIG_KNX_DALI_FADERATE;
        }

        /// <summary>
        /// Returns the total of signals to be added to each instance / input device
        /// </summary>
        /// <returns>Total of signals</returns>
        private int GetSignalsToAddInstance()
        {
            // One signal, matching the single KNX object and single DALI object built for an
            // occupancy or light instance.
            return 1;
        }

        /// <summary>
        /// Calcules the ConfigID to introduce a new signal to correct position.
        /// </summary>
        /// <param name="portIndex">Port index</param>
        /// <param name="ecg">ECG object</param>
        /// <returns>ConfigID</returns>
        private int CalculteIdToInsertECG(int portIndex, DaliEcg ecg)
        {
            //Get the candidate configIDs to be the greater in the indicated position
            List<DaliObject> candidates = (from x in mExternal._dlObjects where (x.PortIndex < portIndex) || ((x.GroupIndex == -1) && (x.PortIndex == portIndex) && (x.EcgIndex < ecg.Index) && (x.EcgIndex != -1)) select x).ToList();

            // Candidates are DALI objects on lower ports, plus same-port objects with no group
            // whose ECG index is set and below ecg.Index; with no candidates the new ECG block
            // goes to position 0.
            if (candidates.Count == 0)
                return 0;

            // The new block starts one past the highest candidate ConfigID; for example candidates
            // with ConfigIDs 4, 9 and 6 give 10.
            return (candidates.OrderByDescending(x => x.ConfigID).First()).ConfigID + 1;
        }

        /// <summary>
        /// Calcules the ConfigID to introduce a new signal to correct position.
        /// </summary>
        /// <param name="portIndex">Port index</param>
        /// <param name="group">Group of the signal</param>
        /// <returns>ConfigID</returns>
        private int CalculteIdToInsertGroup(int portIndex, DaliGroup group)
        {
            //Get the candidate configIDs to be the greater in the indicated position
            List<DaliObject> candidates = (from x in mExternal._dlObjects where (x.PortIndex < portIndex) || ((x.PortIndex == portIndex) && (x.EcgIndex != -1)) || ((x.PortIndex == portIndex) && (x.GroupIndex < @group.Index) && (x.GroupIndex != -1)) select x).ToList();

            // Candidates are objects on lower ports, every same-port object with an ECG index, and
            // same-port groups with a lower index, so a port's groups land after its ECG signals;
            // none gives position 0.
            if (candidates.Count == 0)
                return 0;

            // One past the largest candidate ConfigID; inserting group 2 when group 1 ends at 30
            // and group 3 starts at 31 gives 31.
            return (candidates.OrderByDescending(x => x.ConfigID).First()).ConfigID + 1;
        }

        /// <summary>
        /// Calcules the ConfigID to introduce a new signal to correct position.
        /// </summary>
        /// <param name="portIndex">Port index</param>
        /// <returns>ConfigID</returns>
        private int CalculteIdToInsertBroadcast(int portIndex)
        {
            //Get the candidate configIDs to be the greater in the indicated position
            List<DaliObject> candidates = (from x in mExternal._dlObjects where (x.PortIndex <= portIndex) select x).ToList();

            // Every object on this port or a lower one counts, so broadcast signals go after
            // everything already present for the port; an empty list gives 0.
            if (candidates.Count == 0)
                return 0;

            // For example, when port 0 objects end at ConfigID 45 and port 1 starts at 46,
            // broadcast on port 0 is inserted at 46.
            return (candidates.OrderByDescending(x => x.ConfigID).First()).ConfigID + 1;
        }

        /// <summary>
        /// Calcules the ConfigID to introduce a new signal to correct position.
        /// </summary>
        /// <param name="portIndex">Port index</param>
        /// <param name="inputDeviceIndex">Input device index</param>
        /// <param name="instance">Instance</param>
        /// <returns>ConfigID</returns>
        private int CalculteIdToInsertInstance(int portIndex, int inputDeviceIndex, DaliInstance instance)
        {
            //Get the candidate configIDs to be the greater in the indicated position
            List<DaliObject> candidates = (from x in mExternal._dlObjects where (x.PortIndex < portIndex) || ((x.PortIndex == portIndex) && (x.Type == DaliSignalType.ERROR)) || ((x.PortIndex == portIndex) && (x.Type == DaliSignalType.BDCAST)) || ((x.PortIndex == portIndex) && (x.Type == DaliSignalType.GROUP)) || ((x.PortIndex == portIndex) && (x.Type == DaliSignalType.INSTANCE) && ((x.InputDeviceIndex < inputDeviceIndex) || ((x.InputDeviceIndex == inputDeviceIndex) && (x.InstanceIndex < instance.Index)))) select x).ToList();

            // Same-port ERROR, BDCAST and GROUP objects come before instances, and instances order
            // by input device then instance index; inserting device 2 instance 1 counts device 1
            // instance 5 and device 2 instance 0 but not device 2 instance 3.
            if (candidates.Count == 0)
                return 0;

            // The insertion point is one past the highest ConfigID found, with 0 when nothing
            // precedes the new instance.
            return  (candidates.OrderByDescending(x => x.ConfigID).First()).ConfigID + 1;
        }
        #endregion
    }
}
