/*
 * Maps DALI addressing (ports, units, groups, instances and broadcast) onto BACnet objects. It
 * computes a numeric BACnet instance number for a signal, builds that signal's display name, and
 * creates the paired BACnet and DALI objects for one DALI group. Instance numbers and names both
 * come from two switches in sequence: the signal type picks a base (a number or a name prefix)
 * from the port and unit indexes, and the signal index then adds an offset or a label. The group
 * creation method numbers its new objects consecutively, starting either from a given
 * configuration ID or from the current size of each object collection.
 */
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.Internal;
using QuameTix.Protocols.DALI.External;
using System;
using System.Linq;

using QuameTix.Protocols.DALI;

using Newtonsoft.Json;

namespace QuameTix.Projects
{
    public partial class ProjectBacnetDali : Project
    {
        #region DALI --> BAC


        /// <summary>
        /// Computes a BACnet instance number as a base picked by signal type plus an offset picked
        /// by signal index. Example: an ECG signal on port 1, unit 3 has base 7000*1 + 100*3 =
        /// 7300, and SIG_BAC_DALI_ACTUAL_LVL adds 1 to give 7301. instanceIdx is only read for
        /// INSTANCE signals.
        /// </summary>
        private int GetBACInstanceFromUnit(int idxPort, int idxUnit, int idxSignal, DaliSignalType signalType, int instanceIdx)
        {
            // Holds the type-dependent base first; the second switch then adds the signal's offset
            // to it in place.
            int bacInstanceID;
            // Each port owns a block of 7000 numbers for unit, group and broadcast signals.
            // INSTANCE signals use a separate range that starts at 14000.
            switch (signalType)
            {
                // ECG and ERROR signals share one numbering, so a unit's error and status objects
                // are computed from the same base.
                case DaliSignalType.ECG:
                case DaliSignalType.ERROR:
                    // Units are spaced 100 apart inside the port block, leaving room for offsets
                    // up to 99. Example: port 0, unit 12 gives 1200.
                    bacInstanceID = (7000 * idxPort) + (100 * idxUnit);
                    break;
                case DaliSignalType.GROUP:
                    // Groups are spaced only 20 apart, but every group signal below adds 6400 or
                    // more. Example: port 1, group 2 gives 7040, and the group arc power level
                    // adds 6400 to reach 13440.
                    bacInstanceID = (7000 * idxPort) + (20 * idxUnit);
                    break;
                case DaliSignalType.INSTANCE:
                    // Ports are spaced 640 apart and units 10 apart, with instanceIdx added
                    // directly. Example: port 1, unit 3, instance 2 gives 14000 + 640 + 30 + 2 =
                    // 14672.
                    bacInstanceID = 14000 + (640 * idxPort) + (10 * idxUnit) + instanceIdx;
                    break;
                case DaliSignalType.BDCAST:
                    // Broadcast has one base per port; its signals add offsets from 6800 upward.
                    // Example: port 1 broadcast arc power gives 7000 + 6800 = 13800.
                    bacInstanceID = (7000 * idxPort);
                    break;
                default:
                    // An unlisted signal type starts from 0, so the result is just the signal's
                    // offset.
                    bacInstanceID = 0;
                    break;
            }

            // C# requires every case label in this switch to be distinct, so a new named constant
            // cannot share a value with one of the bare numbers listed. A signal index that
            // matches no case leaves the base unchanged.
            switch (idxSignal)
            {
                // Error, trigger and status signals sit exactly at the base number.
                case SIG_BAC_DALI_ERR: bacInstanceID = bacInstanceID; break;
                case SIG_BAC_DALI_TRIGGER_MULTISTATUS: bacInstanceID = bacInstanceID; break;
                case SIG_BAC_DALI_STATUS: bacInstanceID = bacInstanceID; break;
                // Unit configuration readings follow the base at offsets 1 to 9, in the order
                // actual level, device type, physical minimum, min, max, power-on, system failure,
                // fade time and fade rate.
                case SIG_BAC_DALI_ACTUAL_LVL: bacInstanceID += 1; break;
                case SIG_BAC_DALI_DEVICE_TYPE: bacInstanceID += 2; break;
                case SIG_BAC_DALI_PHYSICAL_MINIMUM: bacInstanceID += 3; break;
                case SIG_BAC_DALI_MIN_LVL: bacInstanceID += 4; break;
                case SIG_BAC_DALI_MAX_LVL: bacInstanceID += 5; break;
                case SIG_BAC_DALI_POWERON_LVL: bacInstanceID += 6; break;
                case SIG_BAC_DALI_SYSFAILURE_LVL: bacInstanceID += 7; break;
                case SIG_BAC_DALI_FADETIME: bacInstanceID += 8; break;
                case SIG_BAC_DALI_FADERATE: bacInstanceID += 9; break;

                // Arc level and on/off both use the base. Step and the two recalls take 1 to 3,
                // and the three scene commands also take 1 to 3.
                case SIG_BAC_DALI_ARC_POWERLVL: bacInstanceID = bacInstanceID; break;
                case SIG_BAC_DALI_ARC_POWERONOFF: bacInstanceID = bacInstanceID; break;
                case SIG_BAC_DALI_STEP_UPDOWN: bacInstanceID += 1; break;
                case SIG_BAC_DALI_RECALL_MINLEVEL: bacInstanceID += 2; break;
                case SIG_BAC_DALI_RECALL_MAXLEVEL: bacInstanceID += 3; break;
                case SIG_BAC_DALI_GOTO_SCENE: bacInstanceID += 1; break;
                case SIG_BAC_DALI_STORE_CURRLEVEL_ASSCENE: bacInstanceID += 2; break;
                case SIG_BAC_DALI_CLEARREMOVE_SCENE: bacInstanceID += 3; break;

                // Group membership commands take offsets 10 and 11.
                case SIG_BAC_DALI_ADDTOGROUP: bacInstanceID += 10; break;
                case SIG_BAC_DALI_REMOVEFROMGROUP: bacInstanceID += 11; break;

                // Setting commands take offsets 4 to 9, in the same order as the readings at 4 to
                // 9 above.
                case SIG_BAC_DALI_SET_FADETIME: bacInstanceID += 4; break;
                case SIG_BAC_DALI_SET_FADERATE: bacInstanceID += 5; break;
                case SIG_BAC_DALI_SET_MINLVL: bacInstanceID += 6; break;
                case SIG_BAC_DALI_SET_MAXLVL: bacInstanceID += 7; break;
                case SIG_BAC_DALI_SET_POWERON_LVL: bacInstanceID += 8; break;
                case SIG_BAC_DALI_SET_SYSFAILURE_LVL: bacInstanceID += 9; break;

                // The burn-in period and the emergency failure status both use offset 15.
                case SIG_BAC_DALI_BURNINTIME_PERIOD: bacInstanceID += 15; break;

                // Emergency readings run from offset 15 upward. The bare numbers 32 to 37 continue
                // this run at 20 to 25.
                case SIG_BAC_DALI_EMG_FAIL_STATUS: bacInstanceID += 15; break;
                case SIG_BAC_DALI_EMG_MODE: bacInstanceID += 16; break;
                case SIG_BAC_DALI_EMG_STATUS: bacInstanceID += 17; break;
                case SIG_BAC_DALI_EMG_BATTCHARGE: bacInstanceID += 18; break;
                case SIG_BAC_DALI_EMG_FUNCTEST_TIMING: bacInstanceID += 19; break;
                case 32: bacInstanceID += 20; break;
                case 33: bacInstanceID += 21; break;
                case 34: bacInstanceID += 22; break;
                case 35: bacInstanceID += 23; break;
                case 36: bacInstanceID += 24; break;
                case 37: bacInstanceID += 25; break;

                // Operation time takes offset 26, just after the run that ends at 25.
                case SIG_BAC_DALI_EMG_OPERATIONTIME: bacInstanceID += 26; break;

                case SIG_BAC_DALI_EMG_EMERGENCY_LEVEL: bacInstanceID += 27; break;
                case SIG_BAC_DALI_EMG_EMERGENCY_MINLEVEL: bacInstanceID += 28; break;
                case SIG_BAC_DALI_EMG_EMERGENCY_MAXLEVEL: bacInstanceID += 29; break;
                case SIG_BAC_DALI_EMG_RATED_DURATION: bacInstanceID += 30; break;
                case SIG_BAC_DALI_EMG_FEATURES: bacInstanceID += 31; break;
                case SIG_BAC_DALI_EMG_EMERGENCY_TIME: bacInstanceID += 32; break;

                // The bare numbers 45 to 53 map to offsets 9 to 17, one step apart.
                case 45: bacInstanceID += 9; break;
                case 46: bacInstanceID += 10; break;
                case 47: bacInstanceID += 11; break;
                case 48: bacInstanceID += 12; break;
                case 49: bacInstanceID += 13; break;
                case 50: bacInstanceID += 14; break;
                case 51: bacInstanceID += 15; break;
                case 52: bacInstanceID += 16; break;
                case 53: bacInstanceID += 17; break;

                // The bare numbers 54 to 58 map to offsets 21 to 25.
                case 54: bacInstanceID += 21; break;
                case 55: bacInstanceID += 22; break;
                case 56: bacInstanceID += 23; break;
                case 57: bacInstanceID += 24; break;
                case 58: bacInstanceID += 25; break;

                // The bare numbers 59 to 68 mostly take offsets 38 to 44, but 61, 64 and 65 map to
                // 1, 2 and 3.
                case 59: bacInstanceID += 38; break;
                case 60: bacInstanceID += 39; break;
                case 61: bacInstanceID += 1; break;
                case 62: bacInstanceID += 40; break;
                case 63: bacInstanceID += 41; break;
                case 64: bacInstanceID += 2; break;
                case 65: bacInstanceID += 3; break;
                case 66: bacInstanceID += 42; break;
                case 67: bacInstanceID += 43; break;
                case 68: bacInstanceID += 44; break;

                // The bare numbers 69 to 71 take offsets 23 to 25, and 72 takes 31.
                case 69: bacInstanceID += 23; break;
                case 70: bacInstanceID += 24; break;
                case 71: bacInstanceID += 25; break;
                case 72: bacInstanceID += 31; break;

                // Group signals add 6400 to 6409 on top of the group base. Level and on/off share
                // 6400, step and go-to-scene share 6401, and so on through 6403.
                case SIG_BAC_DALI_GROUP_ARCPOWER_LVL: bacInstanceID += 6400; break;
                case SIG_BAC_DALI_GROUP_ARC_POWERONOFF: bacInstanceID += 6400; break;
                case SIG_BAC_DALI_GROUP_STEP_UPDOWN: bacInstanceID += 6401; break;
                case SIG_BAC_DALI_GROUP_RECALL_MINLEVEL: bacInstanceID += 6402; break;
                case SIG_BAC_DALI_GROUP_RECALL_MAXLEVEL: bacInstanceID += 6403; break;
                case SIG_BAC_DALI_GROUP_GOTO_SCENE: bacInstanceID += 6401; break;
                case SIG_BAC_DALI_GROUP_STORE_CURRLEVAN_ASSCENE: bacInstanceID += 6402; break;
                case SIG_BAC_DALI_GROUP_CLEARREMOVE_SCENE: bacInstanceID += 6403; break;
                case SIG_BAC_DALI_GROUP_SET_FADETIME: bacInstanceID += 6404; break;
                case SIG_BAC_DALI_GROUP_SET_FADERATE: bacInstanceID += 6405; break;
                case SIG_BAC_DALI_GROUP_SET_MINLVL: bacInstanceID += 6406; break;
                case SIG_BAC_DALI_GROUP_SET_MAXLVL: bacInstanceID += 6407; break;
                case SIG_BAC_DALI_GROUP_SET_POWERON_LVLTIME: bacInstanceID += 6408; break;
                case SIG_BAC_DALI_GROUP_SET_SYSFAILURE_LVL: bacInstanceID += 6409; break;

                // The bare numbers 87 and 88 reuse the group offsets 6400 and 6404.
                case 87: bacInstanceID += 6400; break;
                case 88: bacInstanceID += 6404; break;


                // Broadcast-range offsets run from 6800 to 6809 and follow the same sharing
                // pattern as the group block. The bare numbers 103 and 104 repeat 6800 and 6804.
                case 89: bacInstanceID += 6800; break;
                case 90: bacInstanceID += 6800; break;
                case 91: bacInstanceID += 6801; break;
                case 92: bacInstanceID += 6802; break;
                case 93: bacInstanceID += 6803; break;
                case 94: bacInstanceID += 6801; break;
                case SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE: bacInstanceID += 6802; break;
                case 96: bacInstanceID += 6803; break;
                case 97: bacInstanceID += 6804; break;
                case SIG_BAC_DALI_BDCAST_SET_FADETIME: bacInstanceID += 6805; break;
                case 99: bacInstanceID += 6806; break;
                case SIG_BAC_DALI_BDCAST_SET_MAXLVL: bacInstanceID += 6807; break;
                case 101: bacInstanceID += 6808; break;
                case 102: bacInstanceID += 6809; break;
                case 103: bacInstanceID += 6800; break;
                case 104: bacInstanceID += 6804; break;
            }

            // The sum is returned without any range check.
            return bacInstanceID;


        }

        /// <summary>
        /// Builds a display name as a type prefix followed by a fixed label for the signal index.
        /// For example, an ECG on unit 7 becomes "U", then the port type string, then "07_Actual
        /// Level". The mode argument only affects the error signal's label.
        /// </summary>
        private string GetBACNameFromIndex(int idx, int signalSpecIndex, DaliPortType port, DaliSignalType signalType,
            DALIFailSignalMode mode = DALIFailSignalMode.COMM_BALLAST)
        {
            // The prefix encodes the signal type letter, the port type string and, except for
            // broadcast, the unit, group or instance index.
            string prefix;
            switch (signalType)
            {
                case DaliSignalType.ECG:
                case DaliSignalType.ERROR:
                    // PadLeft pads to at least two digits but never truncates, so index 7 gives
                    // "07" and 123 stays "123".
                    prefix = "U" + JalvirixDali.GetPortTypeString(port) + idx.ToString().PadLeft(2, '0') + "_";
                    break;
                case DaliSignalType.GROUP:
                    prefix = "G" + JalvirixDali.GetPortTypeString(port) + idx.ToString().PadLeft(2, '0') + "_";
                    break;
                case DaliSignalType.INSTANCE:
                    prefix = "I" + JalvirixDali.GetPortTypeString(port) + idx.ToString().PadLeft(2, '0') + "_";
                    break;
                case DaliSignalType.BDCAST:
                    // Broadcast names carry no index, because one broadcast exists per port.
                    prefix = "B" + JalvirixDali.GetPortTypeString(port) + "_";
                    break;
                default:
                    // An unlisted signal type gets no prefix, so the name is the bare label.
                    prefix = "";
                    break;
            }

            // Labels are keyed by signal index alone. Unit, group and broadcast signals with the
            // same meaning therefore differ only by their prefix and by which index the caller
            // passes.
            switch (signalSpecIndex)
            {
                // With the default COMM_BALLAST mode, the error label names both the communication
                // error and the ballast/lamp failure. Any other mode names only the communication
                // error.
                case SIG_BAC_DALI_ERR: return mode == DALIFailSignalMode.COMM_BALLAST ? prefix + "CommErr, Ballast/Lamp Fail" : prefix + "Comm. Error";
                case SIG_BAC_DALI_TRIGGER_MULTISTATUS: return prefix + "Update All ECG Status";
                case SIG_BAC_DALI_STATUS: return prefix + "Ballast Status";
                case SIG_BAC_DALI_ACTUAL_LVL: return prefix + "Actual Level";
                case SIG_BAC_DALI_DEVICE_TYPE: return prefix + "Device Type";
                case SIG_BAC_DALI_PHYSICAL_MINIMUM: return prefix + "Physical Minimum Level";
                case SIG_BAC_DALI_MIN_LVL: return prefix + "Min Level";
                case SIG_BAC_DALI_MAX_LVL: return prefix + "Max Level";
                case SIG_BAC_DALI_POWERON_LVL: return prefix + "Power On Level";
                case SIG_BAC_DALI_SYSFAILURE_LVL: return prefix + "System Failure Level";
                case SIG_BAC_DALI_FADETIME: return prefix + "Fade Time";
                case SIG_BAC_DALI_FADERATE: return prefix + "Fade Rate";

                // Command labels for a single unit.
                case SIG_BAC_DALI_ARC_POWERLVL: return prefix + "Arc Power Level";
                case SIG_BAC_DALI_ARC_POWERONOFF: return prefix + "Arc Power Off / On";
                case SIG_BAC_DALI_STEP_UPDOWN: return prefix + "Step Down / Up";
                case SIG_BAC_DALI_RECALL_MINLEVEL: return prefix + "Recall Min Level";
                case SIG_BAC_DALI_RECALL_MAXLEVEL: return prefix + "Recall Max Level";
                case SIG_BAC_DALI_GOTO_SCENE: return prefix + "Go to Scene";
                case SIG_BAC_DALI_STORE_CURRLEVEL_ASSCENE: return prefix + "Store Current Lvl as Scene";
                case SIG_BAC_DALI_CLEARREMOVE_SCENE: return prefix + "Clear/Remove Scene";

                case SIG_BAC_DALI_ADDTOGROUP: return prefix + "Add to DALI Group";
                case SIG_BAC_DALI_REMOVEFROMGROUP: return prefix + "Remove from DALI Group";

                case SIG_BAC_DALI_SET_FADETIME: return prefix + "Set Fade Time";
                case SIG_BAC_DALI_SET_FADERATE: return prefix + "Set Fade Rate";
                case SIG_BAC_DALI_SET_MINLVL: return prefix + "Set Min Level";
                case SIG_BAC_DALI_SET_MAXLVL: return prefix + "Set Max Level";
                case SIG_BAC_DALI_SET_POWERON_LVL: return prefix + "Set Power-on Level";
                case SIG_BAC_DALI_SET_SYSFAILURE_LVL: return prefix + "Set System-failure Level";

                case SIG_BAC_DALI_BURNINTIME_PERIOD: return prefix + "Burn-in time period";

                case SIG_BAC_DALI_EMG_FAIL_STATUS: return prefix + "Failure Status";
                case SIG_BAC_DALI_EMG_MODE: return prefix + "Emergency Mode";
                case SIG_BAC_DALI_EMG_STATUS: return prefix + "Emergency Status";
                case SIG_BAC_DALI_EMG_BATTCHARGE: return prefix + "Emergency Battery Charge";
                case SIG_BAC_DALI_EMG_FUNCTEST_TIMING: return prefix + "Next Function Test";
                case 32: return prefix + "Next Duration Test";
                case 33: return prefix + "Function Test Interval";
                case 34: return prefix + "Duration Test Interval";
                case 35: return prefix + "Test Execution Timeout";
                case 36: return prefix + "Prolong Time";
                case 37: return prefix + "Duration Test Result";
                case SIG_BAC_DALI_EMG_OPERATIONTIME: return prefix + "Lamp Total Operation Time";
                case SIG_BAC_DALI_EMG_EMERGENCY_LEVEL: return prefix + "Emergency Level";
                case SIG_BAC_DALI_EMG_EMERGENCY_MINLEVEL: return prefix + "Emergency Min Level";
                case SIG_BAC_DALI_EMG_EMERGENCY_MAXLEVEL: return prefix + "Emergency Max Level";
                case SIG_BAC_DALI_EMG_RATED_DURATION: return prefix + "Rated Duration";
                case SIG_BAC_DALI_EMG_FEATURES: return prefix + "Features";
                case SIG_BAC_DALI_EMG_EMERGENCY_TIME: return prefix + "Lamp Emergency Time";


                // The bare numbers 45 to 72 carry labels directly instead of named constants.
                case 45: return prefix + "Rest";
                case 46: return prefix + "Inhibit";
                case 47: return prefix + "Re-Light/Reset Inhibit";
                case 48: return prefix + "Start Function Test";
                case 49: return prefix + "Start Duration Test";
                case 50: return prefix + "Stop Test";
                case 51: return prefix + "Reset Function T. Done Fl.";
                case 52: return prefix + "Reset Duration T. Done Fl.";
                case 53: return prefix + "Reset Lamp Time";
                case 54: return prefix + "Store T. Execution Timeout";
                case 55: return prefix + "Store Prolong Time";
                case 56: return prefix + "Store Function T. Interval";
                case 57: return prefix + "Store Duration T. Interval";
                case 58: return prefix + "Store Emergency Level";
                case 59: return prefix + "Failure Status";
                case 60: return prefix + "Gear Type";
                case 61: return prefix + "Dimming Curve";
                case 62: return prefix + "Possible Operating Modes";
                case 63: return prefix + "Features";
                case 64: return prefix + "Reference Running";
                case 65: return prefix + "Current Protector";
                case 66: return prefix + "Operating Mode";
                case 67: return prefix + "Fast Fade Time";
                case 68: return prefix + "Min Fast Fade Time";
                case 69: return prefix + "Reference System Power";
                case 70: return prefix + "Enable/Disable Curr. Prot.";
                case 71: return prefix + "Select Dimming Curve";
                case 72: return prefix + "Store Fast Fade Time";

                // Group command labels repeat the unit command labels, so a group name is
                // distinguished only by its "G" prefix.
                case SIG_BAC_DALI_GROUP_ARCPOWER_LVL: return prefix + "Arc Power Level";
                case SIG_BAC_DALI_GROUP_ARC_POWERONOFF: return prefix + "Arc Power Off / On";
                case SIG_BAC_DALI_GROUP_STEP_UPDOWN: return prefix + "Step Down / Up";
                case SIG_BAC_DALI_GROUP_RECALL_MINLEVEL: return prefix + "Recall Min Level";
                case SIG_BAC_DALI_GROUP_RECALL_MAXLEVEL: return prefix + "Recall Max Level";
                case SIG_BAC_DALI_GROUP_GOTO_SCENE: return prefix + "Go to Scene";
                case SIG_BAC_DALI_GROUP_STORE_CURRLEVAN_ASSCENE: return prefix + "Store Current Lvl as Scene";
                case SIG_BAC_DALI_GROUP_CLEARREMOVE_SCENE: return prefix + "Clear/Remove Scene";
                case SIG_BAC_DALI_GROUP_SET_FADETIME: return prefix + "Set Fade Time";
                case SIG_BAC_DALI_GROUP_SET_FADERATE: return prefix + "Set Fade Rate";
                case SIG_BAC_DALI_GROUP_SET_MINLVL: return prefix + "Set Min Level";
                case SIG_BAC_DALI_GROUP_SET_MAXLVL: return prefix + "Set Max Level";
                case SIG_BAC_DALI_GROUP_SET_POWERON_LVLTIME: return prefix + "Set Power-on Level";
                case SIG_BAC_DALI_GROUP_SET_SYSFAILURE_LVL: return prefix + "Set System-failure Level";

                // Labels for the bare numbers 87 to 104 in the broadcast range, plus the named
                // broadcast constants mixed among them.
                case 87: return prefix + "Burn-in time Status";
                case 88: return prefix + "Burn-in time";
                case 89: return prefix + "Arc Power Level";
                case 90: return prefix + "Arc Power Off / On";
                case 91: return prefix + "Step Up / Down";
                case 92: return prefix + "Recall Min Level";
                case 93: return prefix + "Recall Max Level";
                case 94: return prefix + "Go to Scene";
                case SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE: return prefix + "Store Current Level as Scene";
                case 96: return prefix + "Clear/Remove Scene";
                case 97: return prefix + "Set Fade Time";
                case SIG_BAC_DALI_BDCAST_SET_FADETIME: return prefix + "Set Fade Rate";
                case 99: return prefix + "Set Min Level";
                case SIG_BAC_DALI_BDCAST_SET_MAXLVL: return prefix + "Set Max Level";
                case 101: return prefix + "Set Power-on Level";
                case 102: return prefix + "Set System-failure Level";
                case 103: return prefix + "Burn-in time Status";
                case 104: return prefix + "Burn-in time";
                // The bare numbers 107 and 108 have names here but no offset in
                // GetBACInstanceFromUnit, so their instance number is just the type base.
                case 107: return prefix + "Occupancy InputValue";
                case 108: return prefix + "Light InputValue";




            }
            // An unmatched signal index returns an empty string without the prefix, even when a
            // prefix was built.
            return "";
        }

        #endregion
        #region BAC

        #region GROUP __

        /// <summary>
        /// Creates, for one DALI group on one port, fourteen BACnet objects and then fourteen
        /// matching DALI objects, one per group command signal, in the same order. Passing -1 as
        /// configID appends: the first ID is the current size of each collection. Any other
        /// configID is used as the first ID for both lists. Each list gets consecutive IDs from its
        /// starting value.
        /// </summary>
        private void CreateSignalsWithParamsGroup(int portIndex, DaliGroup group, int configID)
        {
            int testResult;

            // The BACnet starting ID is the current number of BACnet objects. Example: with 40
            // objects and configID -1, the new objects get 40 to 53.
            if (configID == -1)
                testResult = mInternal.BacObjects.Count;
            else
                testResult = configID;

            // Every object below is created with the GROUP signal type, so its instance number and
            // name come from the group branches of the two mapping methods.
            DaliSignalType signalGrouptype = DaliSignalType.GROUP;

            // Post-increment hands out the current ID and advances it, so each call gets the next
            // number in order. Level, scene and setting signals are analog outputs.
            CreateDALIBacNetObject(group.Index, -1, SIG_BAC_DALI_GROUP_ARCPOWER_LVL, portIndex, testResult++, signalGrouptype, BacnetType.AO, true, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, false, false, -1, false);
            // On/off, step and the two recall signals are created as binary outputs, unlike the
            // analog outputs around them.
            CreateDALIBacNetObject(group.Index, -1, SIG_BAC_DALI_GROUP_ARC_POWERONOFF, portIndex, testResult++, signalGrouptype, BacnetType.BO, true, -1, 2, false, false, -1, false);
            CreateDALIBacNetObject(group.Index, -1, SIG_BAC_DALI_GROUP_STEP_UPDOWN, portIndex, testResult++, signalGrouptype, BacnetType.BO, true, -1, 3, false, false, -1, false);
            CreateDALIBacNetObject(group.Index, -1, SIG_BAC_DALI_GROUP_RECALL_MINLEVEL, portIndex, testResult++, signalGrouptype, BacnetType.BO, true, -1, 4, false, false, -1, false);
            CreateDALIBacNetObject(group.Index, -1, SIG_BAC_DALI_GROUP_RECALL_MAXLEVEL, portIndex, testResult++, signalGrouptype, BacnetType.BO, true, -1, 5, false, false, -1, false);
            CreateDALIBacNetObject(group.Index, -1, SIG_BAC_DALI_GROUP_GOTO_SCENE, portIndex, testResult++, signalGrouptype, BacnetType.AO, true, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
            CreateDALIBacNetObject(group.Index, -1, SIG_BAC_DALI_GROUP_STORE_CURRLEVAN_ASSCENE, portIndex, testResult++, signalGrouptype, BacnetType.AO, true, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
            CreateDALIBacNetObject(group.Index, -1, SIG_BAC_DALI_GROUP_CLEARREMOVE_SCENE, portIndex, testResult++, signalGrouptype, BacnetType.AO, true, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
            CreateDALIBacNetObject(group.Index, -1, SIG_BAC_DALI_GROUP_SET_FADETIME, portIndex, testResult++, signalGrouptype, BacnetType.AO, true, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
            CreateDALIBacNetObject(group.Index, -1, SIG_BAC_DALI_GROUP_SET_FADERATE, portIndex, testResult++, signalGrouptype, BacnetType.AO, true, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
            CreateDALIBacNetObject(group.Index, -1, SIG_BAC_DALI_GROUP_SET_MINLVL, portIndex, testResult++, signalGrouptype, BacnetType.AO, true, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, false, false, -1, false);
            CreateDALIBacNetObject(group.Index, -1, SIG_BAC_DALI_GROUP_SET_MAXLVL, portIndex, testResult++, signalGrouptype, BacnetType.AO, true, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, false, false, -1, false);
            CreateDALIBacNetObject(group.Index, -1, SIG_BAC_DALI_GROUP_SET_POWERON_LVLTIME, portIndex, testResult++, signalGrouptype, BacnetType.AO, true, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, false, false, -1, false);
            // The last call uses the ID without incrementing, so the block uses exactly fourteen
            // IDs starting from the first.
            CreateDALIBacNetObject(group.Index, -1, SIG_BAC_DALI_GROUP_SET_SYSFAILURE_LVL, portIndex, testResult, signalGrouptype, BacnetType.AO, true, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, false, false, -1, false);

            // The DALI list restarts its numbering from its own collection size (or the same
            // configID), independent of the BACnet IDs just handed out. With configID set, both
            // lists therefore start from the same number.
            if (configID == -1)
                testResult = mExternal._dlObjects.Count;
            else
                testResult = configID;
            // GROUP
            mExternal.CreateDaliObject(testResult++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 128, SIG_BAC_DALI_GROUP_ARCPOWER_LVL, DaliSignalType.GROUP, DaliReadType.NONE, -1, false);
            // Each DALI object takes the same signal constant as its BACnet counterpart above, in
            // the same order. The argument before it rises by one per call, from 128 to 141.
            mExternal.CreateDaliObject(testResult++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 129, SIG_BAC_DALI_GROUP_ARC_POWERONOFF, DaliSignalType.GROUP, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(testResult++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 130, SIG_BAC_DALI_GROUP_STEP_UPDOWN, DaliSignalType.GROUP, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(testResult++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 131, SIG_BAC_DALI_GROUP_RECALL_MINLEVEL, DaliSignalType.GROUP, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(testResult++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 132, SIG_BAC_DALI_GROUP_RECALL_MAXLEVEL, DaliSignalType.GROUP, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(testResult++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 133, SIG_BAC_DALI_GROUP_GOTO_SCENE, DaliSignalType.GROUP, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(testResult++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 134, SIG_BAC_DALI_GROUP_STORE_CURRLEVAN_ASSCENE, DaliSignalType.GROUP, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(testResult++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 135, SIG_BAC_DALI_GROUP_CLEARREMOVE_SCENE, DaliSignalType.GROUP, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(testResult++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 136, SIG_BAC_DALI_GROUP_SET_FADETIME, DaliSignalType.GROUP, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(testResult++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 137, SIG_BAC_DALI_GROUP_SET_FADERATE, DaliSignalType.GROUP, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(testResult++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 138, SIG_BAC_DALI_GROUP_SET_MINLVL, DaliSignalType.GROUP, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(testResult++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 139, SIG_BAC_DALI_GROUP_SET_MAXLVL, DaliSignalType.GROUP, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(testResult++, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 140, SIG_BAC_DALI_GROUP_SET_POWERON_LVLTIME, DaliSignalType.GROUP, DaliReadType.NONE, -1, false);
            // As with the BACnet block, the final call does not advance the ID.
            mExternal.CreateDaliObject(testResult, portIndex, -1, group.Index, -1, -1, -1, false, true, false, 141, SIG_BAC_DALI_GROUP_SET_SYSFAILURE_LVL, DaliSignalType.GROUP, DaliReadType.NONE, -1, false);
        }
        #endregion
        #endregion
    }
}
