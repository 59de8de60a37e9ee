/*
 * Builds the signal entries for one DALI control gear (ECG) on one port, in two tables:
 * Modbus-side objects through mInternal and DALI-side objects through mExternal. A block shared by
 * all ECGs is created first. A second block is then chosen by the ECG's Type: EMERGENCY and LED
 * each add their own entries, and any other type gets only the shared block. When a config ID is
 * passed in, both tables are numbered from that same ID, and each branch makes the same number of
 * entries in each table (29 shared, plus 32 for EMERGENCY or 14 for LED), so the n-th Modbus entry
 * and the n-th DALI entry share a config ID and a signal index. CreateDeviceSignals shifts
 * existing config IDs up to open room at the insertion ID before calling this, and re-sorts both
 * lists by config ID afterwards.
 */
using QuameTix.Protocols.DALI;
using System;
using System.Linq;

namespace QuameTix.Projects
{
    /// <summary>
    /// Described an Project with Modbus on front-end
    /// and DALI on back-end
    /// </summary>
    public partial class ProjectMbsDali : Project
    {
        /// <summary>
        /// Create objects starting from a DALI ECG instance
        /// </summary>
        /// <param name="portIndex">the port of the DALI to import signals</param>
        /// <param name="newECG">the DALI ECG instance to use as readfrom</param>
        /// <param name="configID">the start address for the signals</param>
        private void CreateSignalsWithParamsECG(int portIndex, DaliEcg newECG, int configID)
        {
            // Next config ID to hand out. Almost every creation call below takes it
            // post-incremented, so the calls use consecutive IDs in the order they are written.
            int C;
            // -1 means append. Numbering then starts at the current size of the Modbus list, and
            // the DALI block below starts at the DALI list's own size, which need not be equal.
            if (configID == -1)
            {
                // Appending at Count only gives fresh IDs while the existing Modbus config IDs run
                // from 0 to Count-1 without gaps.
                C = mInternal.MbsObjects.Count;
            }
            else C = configID;


            // The bit is the ECG index modulo SIG_DALI_ARC_POWERONOFF. Two ECGs whose indexes
            // differ by a multiple of that constant get the same bit number; the register each one
            // lands in comes from GetRegisterFromSpecIndex.
            int emgLampTimeBit = newECG.Index % SIG_DALI_ARC_POWERONOFF;
            // C# evaluates arguments left to right, so the first argument receives C before the
            // increment and the second receives C after it. The description and allowed-values
            // text come from the port's FailSignalMode, so UpdateFailSignalMode rebuilds the
            // signals when that mode changes. This entry is typed ERROR, like the first DALI
            // object created below.
            mInternal.CreateMBSObject(C++, C, GetSignalDescriptionFromIndex(1, mExternal._portsList[portIndex].FailSignalMode) + " " + GetAllowedValues(1, mExternal._portsList[portIndex].FailSignalMode), true, SIG_DALI_ARC_POWERONOFF, 4, GetRegisterFromSpecIndex(portIndex, 1, newECG.Index, DaliSignalType.ERROR), emgLampTimeBit, 0);
            // Each CreateDALIMBSObject call uses one config ID for this ECG on this port, with the
            // signal index in its second argument. Across the calls only the signal index, the
            // config ID and the last argument (0, 1 or 2) change.
            CreateDALIMBSObject(newECG.Index, 4, portIndex, C++, -1, DaliSignalType.ECG, 2);
            CreateDALIMBSObject(newECG.Index, 5, portIndex, C++, -1, DaliSignalType.ECG, 0);
            CreateDALIMBSObject(newECG.Index, 6, portIndex, C++, -1, DaliSignalType.ECG, 0);
            CreateDALIMBSObject(newECG.Index, 7, portIndex, C++, -1, DaliSignalType.ECG, 0);
            CreateDALIMBSObject(newECG.Index, 8, portIndex, C++, -1, DaliSignalType.ECG, 0);
            CreateDALIMBSObject(newECG.Index, 9, portIndex, C++, -1, DaliSignalType.ECG, 0);
            // The signal indexes move from literals 4 to 9 to named constants here. The DALI block
            // below passes the same series, in the same order, as its signal argument, and that is
            // how each pair lines up.
            CreateDALIMBSObject(newECG.Index, SIG_DALI_MAX_LVL, portIndex, C++, -1, DaliSignalType.ECG, 0);
            CreateDALIMBSObject(newECG.Index, SIG_DALI_POWERON_LVL, portIndex, C++, -1, DaliSignalType.ECG, 0);
            CreateDALIMBSObject(newECG.Index, SIG_DALI_SYSFAILURE_LVL, portIndex, C++, -1, DaliSignalType.ECG, 0);
            CreateDALIMBSObject(newECG.Index, SIG_DALI_FADETIME, portIndex, C++, -1, DaliSignalType.ECG, 0);
            CreateDALIMBSObject(newECG.Index, SIG_DALI_FADERATE, portIndex, C++, -1, DaliSignalType.ECG, 0);
            // The order of these calls fixes each signal's offset from the base config ID. Adding,
            // removing or moving a call here without the same change in the DALI block below
            // shifts the pairing for every later signal.
            CreateDALIMBSObject(newECG.Index, SIG_DALI_ARC_POWERLVL, portIndex, C++, -1, DaliSignalType.ECG, 2);
            CreateDALIMBSObject(newECG.Index, SIG_DALI_ARC_POWERONOFF, portIndex, C++, -1, DaliSignalType.ECG, 2);
            CreateDALIMBSObject(newECG.Index, SIG_DALI_STEP_UPDOWN, portIndex, C++, -1, DaliSignalType.ECG, 2);
            CreateDALIMBSObject(newECG.Index, SIG_DALI_RECALL_MINLEVEL, portIndex, C++, -1, DaliSignalType.ECG, 1);
            CreateDALIMBSObject(newECG.Index, SIG_DALI_RECALL_MAXLEVEL, portIndex, C++, -1, DaliSignalType.ECG, 1);
            CreateDALIMBSObject(newECG.Index, SIG_DALI_GOTO_SCENE, portIndex, C++, -1, DaliSignalType.ECG, 2);
            CreateDALIMBSObject(newECG.Index, SIG_DALI_STORE_CURRLEVEL_ASSCENE, portIndex, C++, -1, DaliSignalType.ECG, 2);
            CreateDALIMBSObject(newECG.Index, SIG_DALI_CLEARREMOVE_SCENE, portIndex, C++, -1, DaliSignalType.ECG, 2);
            CreateDALIMBSObject(newECG.Index, SIG_DALI_ADD_GROUP, portIndex, C++, -1, DaliSignalType.ECG, 2);
            CreateDALIMBSObject(newECG.Index, SIG_DALI_DEL_GROUP, portIndex, C++, -1, DaliSignalType.ECG, 2);
            CreateDALIMBSObject(newECG.Index, SIG_DALI_SET_FADETIME, portIndex, C++, -1, DaliSignalType.ECG, 2);
            CreateDALIMBSObject(newECG.Index, SIG_DALI_SET_FADERATE, portIndex, C++, -1, DaliSignalType.ECG, 2);
            CreateDALIMBSObject(newECG.Index, SIG_DALI_SET_MINLVL, portIndex, C++, -1, DaliSignalType.ECG, 2);
            CreateDALIMBSObject(newECG.Index, SIG_DALI_SET_MAXLVL, portIndex, C++, -1, DaliSignalType.ECG, 2);
            CreateDALIMBSObject(newECG.Index, SIG_DALI_SET_POWERON_LVL, portIndex, C++, -1, DaliSignalType.ECG, 2);
            CreateDALIMBSObject(newECG.Index, SIG_DALI_SET_SYSFAILURE_LVL, portIndex, C++, -1, DaliSignalType.ECG, 2);
            // Last shared Modbus entry: counting the ERROR entry, 29 IDs are used by this point,
            // so C is now base+29.
            CreateDALIMBSObject(newECG.Index, SIG_DALI_V4MULTICMD, portIndex, C++, -1, DaliSignalType.ECG, 2);
            // There is no default case. A type other than EMERGENCY or LED keeps only the 29
            // shared signals, and the second switch below must agree with that.
            switch (newECG.Type)
            {                
                // Emergency gear adds 32 Modbus entries: 12 read-backs, 6 memory-bank values, then
                // 14 commands.
                case DaliTypeEcg.EMERGENCY:
                    {
                        // The emergency signals continue at base+29, immediately after the shared
                        // block.
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_FAIL_STATUS, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_MODE, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_STATUS, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_BATTCHARGE, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_FUNCTEST_TIMING, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_DURTEST_TIMING, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_FUNCTEST_INTERVAL, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_DURTEST_INTERVAL, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_TESTEXEC_TOUT, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_PROLONGTIME, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_DURATIONTEST_RES, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_OPERATIONTIME, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        // Emergency Write-MemoryBank
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_EMERGENCY_LEVEL, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        // These memory-bank entries pair in order with the DALI read objects whose
                        // signal arguments are SIG_DALI_EMG_EMERGENCY_MINLEVEL and the entries
                        // that follow.
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_EMERGENCY_MINLEVEL, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_EMERGENCY_MAXLEVEL, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_RATED_DURATION, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_FEATURES, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_EMERGENCY_TIME, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        // Emergency Write-Command

                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_REST, portIndex, C++, -1, DaliSignalType.ECG, 1);
                        // These command entries pass 1 as the last argument, like the recall
                        // commands in the shared block. The store commands further down pass 2.
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_INHIBIT, portIndex, C++, -1, DaliSignalType.ECG, 1);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_RESET_INHIBIT, portIndex, C++, -1, DaliSignalType.ECG, 1);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_START_FUNC_TEST, portIndex, C++, -1, DaliSignalType.ECG, 1);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_START_DURATION_TEST, portIndex, C++, -1, DaliSignalType.ECG, 1);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_STOP_TEST, portIndex, C++, -1, DaliSignalType.ECG, 1);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_RESET_FUNC_TEST, portIndex, C++, -1, DaliSignalType.ECG, 1);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_RESET_DURATION_TEST, portIndex, C++, -1, DaliSignalType.ECG, 1);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_RESET_LAMPTIME, portIndex, C++, -1, DaliSignalType.ECG, 1);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_STORE_TEST_TOUT, portIndex, C++, -1, DaliSignalType.ECG, 2);
                        // This is the only call in the method that passes the four trailing
                        // optional arguments.
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_STORE_PROLONGTIME, portIndex, C++, -1, DaliSignalType.ECG, 2, false, false, 0, false);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_STORE_FUNCTEST_INTERVAL, portIndex, C++, -1, DaliSignalType.ECG, 2);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_STORE_FUNCDUR_INTERVAL, portIndex, C++, -1, DaliSignalType.ECG, 2);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_EMG_STORE_EMG_LEVEL, portIndex, C++, -1, DaliSignalType.ECG, 2);
                        // After the emergency branch, C stands at base+61.
                        break;
                    }
                    
                // LED gear adds 14 Modbus entries: 10 read-backs and 4 commands.
                case DaliTypeEcg.LED:
                    {
                        // The LED signals also start at base+29, so the LED and emergency signal
                        // sets never exist for the same ECG.
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_LED_FAIL_STATUS, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_LED_GEARTYPE, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_LED_DIMCURVE, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_LED_ALLOWED_OPMODES, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_LED_FEATURES, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_LED_REFRUNNING, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_LED_CURPROTECTOR, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_LED_OPMODE, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_LED_FAST_FADETIME, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_LED_MINFAST_FADETIME, portIndex, C++, -1, DaliSignalType.ECG, 0);
                        // LED Write-Command
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_LED_REF_SYSPOWER, portIndex, C++, -1, DaliSignalType.ECG, 1);
                        // This call and the next pass 2 as the last argument, while the
                        // reference-power command above passes 1.
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_LED_ENABLE_DISABLE_CURRPROTECT, portIndex, C++, -1, DaliSignalType.ECG, 2);
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_LED_SELECT_DIMCURVE, portIndex, C++, -1, DaliSignalType.ECG, 2);
                        // C is passed without the increment, so this final entry takes base+42.
                        // The value left in C is not read again before it is reassigned below.
                        CreateDALIMBSObject(newECG.Index, SIG_DALI_LED_STORE_FASTFADETIME, portIndex, C, -1, DaliSignalType.ECG, 2);
                        break;
                    }
            }
            //####################################################################
            //####################### D A L I   O B J_E C_T S ####################
            //####################################################################
            if (configID == -1)
            {
                // C is reset, so the DALI numbering starts from the same config ID the Modbus
                // block started from, which gives each DALI object the config ID of its Modbus
                // partner. In the -1 case the DALI list's count is used instead.
                C = mExternal._dlObjects.Count;
            }
            else C = configID;
            
            // DALI read/write objects for ECG common features
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, true, true, true, 0, 1, DaliSignalType.ERROR, DaliReadType.TRIGGER_POLL);
            // Only the ERROR object just above has the first boolean set to true. Read objects
            // pass true as the third boolean and, from here on, their tenth argument runs three
            // steps behind their signal argument in the same series (1 with 4, 2 with 5, and so
            // on). This one omits the read type, so the method's default applies.
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true, 1, 4, DaliSignalType.ECG);
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true, 2, 5, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL);
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true, 3, 6, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL);
            // From here the read type changes from TRIGGER_POLL to TRIGGER. Only the ERROR object
            // and the two objects before this one use TRIGGER_POLL.
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true, 4, 7, DaliSignalType.ECG, DaliReadType.TRIGGER);
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true, 5, 8, DaliSignalType.ECG, DaliReadType.TRIGGER);
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true, 6, 9, DaliSignalType.ECG, DaliReadType.TRIGGER);
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true, 7, SIG_DALI_MAX_LVL, DaliSignalType.ECG, DaliReadType.TRIGGER);
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true, 8, SIG_DALI_POWERON_LVL, DaliSignalType.ECG, DaliReadType.TRIGGER);
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true, 9, SIG_DALI_SYSFAILURE_LVL, DaliSignalType.ECG, DaliReadType.TRIGGER);
            // The tenth-argument series continues into the named constants. SIG_DALI_MAX_LVL here
            // is the value paired with signal 7 in the Modbus block's order.
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true, SIG_DALI_MAX_LVL, SIG_DALI_FADETIME, DaliSignalType.ECG, DaliReadType.TRIGGER);
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true, SIG_DALI_POWERON_LVL, SIG_DALI_FADERATE, DaliSignalType.ECG, DaliReadType.TRIGGER);

            // Command objects pass false as the third boolean, give no read type, and take a tenth
            // argument starting at 128 instead of continuing the read series.
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 128, SIG_DALI_ARC_POWERLVL, DaliSignalType.ECG);
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 129, SIG_DALI_ARC_POWERONOFF, DaliSignalType.ECG);
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 130, SIG_DALI_STEP_UPDOWN, DaliSignalType.ECG);
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 131, SIG_DALI_RECALL_MINLEVEL, DaliSignalType.ECG);
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 132, SIG_DALI_RECALL_MAXLEVEL, DaliSignalType.ECG);
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 133, SIG_DALI_GOTO_SCENE, DaliSignalType.ECG);
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 134, SIG_DALI_STORE_CURRLEVEL_ASSCENE, DaliSignalType.ECG);
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 135, SIG_DALI_CLEARREMOVE_SCENE, DaliSignalType.ECG);
            // The group commands use 160 and 161, which sit out of the 128 to 141 run that
            // surrounds them. Their position in the call order, not these numbers, decides their
            // config ID.
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 160, SIG_DALI_ADD_GROUP, DaliSignalType.ECG);
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 161, SIG_DALI_DEL_GROUP, DaliSignalType.ECG);
            // The command numbering resumes at 136 after the group commands.
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 136, SIG_DALI_SET_FADETIME, DaliSignalType.ECG);
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 137, SIG_DALI_SET_FADERATE, DaliSignalType.ECG);
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 138, SIG_DALI_SET_MINLVL, DaliSignalType.ECG);
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 139, SIG_DALI_SET_MAXLVL, DaliSignalType.ECG);
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 140, SIG_DALI_SET_POWERON_LVL, DaliSignalType.ECG);
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 141, SIG_DALI_SET_SYSFAILURE_LVL, DaliSignalType.ECG);
            // This is the last shared DALI object. The ERROR object plus the 11 reads and 17
            // commands make 29, matching the shared Modbus block.
            mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 162, SIG_DALI_V4MULTICMD, DaliSignalType.ECG);

            // This switch tests the same newECG.Type as the first one, so the same branch runs in
            // both blocks and the per-type counts stay paired.
            switch (newECG.Type)
            {
                // DALI read/write objects for EMERGENCY specific features
                case DaliTypeEcg.EMERGENCY:
                    {    
// The emergency read objects take their tenth argument from where the shared reads stopped (after
// SIG_DALI_POWERON_LVL) and keep going through the same signal-constant series.
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true, SIG_DALI_SYSFAILURE_LVL,	SIG_DALI_EMG_FAIL_STATUS, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true, SIG_DALI_FADETIME, 		SIG_DALI_EMG_MODE, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,SIG_DALI_FADERATE, 		SIG_DALI_EMG_STATUS, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL);
// This call and the next two pass the two trailing optional arguments, with 3 or 4 and true. The
// other emergency reads pass them only where shown.
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,SIG_DALI_ARC_POWERLVL,	SIG_DALI_EMG_BATTCHARGE, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL, 3, true);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,SIG_DALI_ARC_POWERONOFF, 	SIG_DALI_EMG_FUNCTEST_TIMING, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL, 4, true);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,SIG_DALI_STEP_UPDOWN, 	SIG_DALI_EMG_DURTEST_TIMING, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL,4, true);
// The read type changes to TRIGGER from here to the end of the emergency reads.
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,SIG_DALI_RECALL_MINLEVEL,	SIG_DALI_EMG_FUNCTEST_INTERVAL,DaliSignalType.ECG, DaliReadType.TRIGGER);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,SIG_DALI_RECALL_MAXLEVEL,	SIG_DALI_EMG_DURTEST_INTERVAL,DaliSignalType.ECG, DaliReadType.TRIGGER);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,SIG_DALI_GOTO_SCENE,		SIG_DALI_EMG_TESTEXEC_TOUT,	DaliSignalType.ECG, DaliReadType.TRIGGER);
// This call and the next two pass 0, 1 and 2 with true as the trailing arguments.
// SIG_DALI_EMG_RATED_DURATION below passes 1 and true as well.
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,SIG_DALI_STORE_CURRLEVEL_ASSCENE, SIG_DALI_EMG_PROLONGTIME,DaliSignalType.ECG, DaliReadType.TRIGGER,0,true);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,SIG_DALI_CLEARREMOVE_SCENE,	SIG_DALI_EMG_DURATIONTEST_RES,DaliSignalType.ECG, DaliReadType.TRIGGER,1,true);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,SIG_DALI_SET_FADETIME,		SIG_DALI_EMG_OPERATIONTIME,	DaliSignalType.ECG, DaliReadType.TRIGGER,2,true);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,SIG_DALI_SET_FADERATE,	SIG_DALI_EMG_EMERGENCY_LEVEL,DaliSignalType.ECG, DaliReadType.TRIGGER);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,SIG_DALI_SET_MINLVL,	SIG_DALI_EMG_EMERGENCY_MINLEVEL,	DaliSignalType.ECG, DaliReadType.TRIGGER);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,SIG_DALI_SET_MAXLVL,	SIG_DALI_EMG_EMERGENCY_MAXLEVEL,	DaliSignalType.ECG, DaliReadType.TRIGGER);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,SIG_DALI_SET_POWERON_LVL,SIG_DALI_EMG_RATED_DURATION,DaliSignalType.ECG, DaliReadType.TRIGGER,1,true);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,SIG_DALI_SET_SYSFAILURE_LVL,SIG_DALI_EMG_FEATURES,DaliSignalType.ECG, DaliReadType.TRIGGER);
// This is the 18th emergency read object. It pairs with the last memory-bank Modbus entry,
// SIG_DALI_EMG_EMERGENCY_TIME.
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,SIG_DALI_ADD_GROUP,	SIG_DALI_EMG_EMERGENCY_TIME,	DaliSignalType.ECG, DaliReadType.TRIGGER);

// The emergency commands take 142 to 155, continuing the command numbering from 141. Together with
// the 18 reads they make 32, matching the emergency Modbus entries.
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 142, SIG_DALI_EMG_REST, 		DaliSignalType.ECG);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 143, SIG_DALI_EMG_INHIBIT, 		DaliSignalType.ECG);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 144, SIG_DALI_EMG_RESET_INHIBIT,	DaliSignalType.ECG);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 145, SIG_DALI_EMG_START_FUNC_TEST,DaliSignalType.ECG);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 146, SIG_DALI_EMG_START_DURATION_TEST, DaliSignalType.ECG);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 147, SIG_DALI_EMG_STOP_TEST, 	DaliSignalType.ECG);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 148, SIG_DALI_EMG_RESET_FUNC_TEST,DaliSignalType.ECG);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 149, SIG_DALI_EMG_RESET_DURATION_TEST, DaliSignalType.ECG);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 150, SIG_DALI_EMG_RESET_LAMPTIME, DaliSignalType.ECG);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 151, SIG_DALI_EMG_STORE_TEST_TOUT, DaliSignalType.ECG);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 152, SIG_DALI_EMG_STORE_PROLONGTIME, DaliSignalType.ECG);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 153, SIG_DALI_EMG_STORE_FUNCTEST_INTERVAL, DaliSignalType.ECG);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 154, SIG_DALI_EMG_STORE_FUNCDUR_INTERVAL, DaliSignalType.ECG);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 155, SIG_DALI_EMG_STORE_EMG_LEVEL, DaliSignalType.ECG);
                        // After this break, C is base+61, the same value it reached after the
                        // Modbus emergency branch.
                        break;
                    }
                // DALI read/write objects for LED specific features
                case DaliTypeEcg.LED:
                    {
// The LED reads begin their tenth-argument series at SIG_DALI_DEL_GROUP, the constant that follows
// SIG_DALI_ADD_GROUP, which the last emergency read used. The series then moves to literals from
// 32 onward.
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,SIG_DALI_DEL_GROUP, SIG_DALI_LED_FAIL_STATUS, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL);
// Only the first LED read uses TRIGGER_POLL; the rest use TRIGGER.
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,SIG_DALI_V4MULTICMD, SIG_DALI_LED_GEARTYPE, DaliSignalType.ECG, DaliReadType.TRIGGER);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,32,	SIG_DALI_LED_DIMCURVE, DaliSignalType.ECG, DaliReadType.TRIGGER);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,33,	SIG_DALI_LED_ALLOWED_OPMODES, DaliSignalType.ECG, DaliReadType.TRIGGER);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,34, SIG_DALI_LED_FEATURES, DaliSignalType.ECG, DaliReadType.TRIGGER);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,SIG_DALI_BURNINTIME_PERIOD,	SIG_DALI_LED_REFRUNNING, DaliSignalType.ECG, DaliReadType.TRIGGER);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,36,SIG_DALI_LED_CURPROTECTOR,DaliSignalType.ECG, DaliReadType.TRIGGER);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,37,SIG_DALI_LED_OPMODE,DaliSignalType.ECG, DaliReadType.TRIGGER);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,38,SIG_DALI_LED_FAST_FADETIME,DaliSignalType.ECG, DaliReadType.TRIGGER);
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, true,39,SIG_DALI_LED_MINFAST_FADETIME,DaliSignalType.ECG, DaliReadType.TRIGGER);

// The LED commands take 156 to 159, continuing after the emergency commands' 155. 160 to 162 are
// already used by the shared group and multi-command objects.
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 156, SIG_DALI_LED_REF_SYSPOWER, DaliSignalType.ECG); 
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 157, SIG_DALI_LED_ENABLE_DISABLE_CURRPROTECT, DaliSignalType.ECG); 
mExternal.CreateDaliObject(C++, portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 158, SIG_DALI_LED_SELECT_DIMCURVE, DaliSignalType.ECG); 
// As in the Modbus LED block, C is not incremented here, so this object's config ID base+42
// matches that of its Modbus partner, SIG_DALI_LED_STORE_FASTFADETIME.
mExternal.CreateDaliObject(C,   portIndex, newECG.Index, -1, -1, -1,-1, false, true, false, 159, SIG_DALI_LED_STORE_FASTFADETIME, DaliSignalType.ECG);
                        // The LED branch ends with 14 DALI objects (10 reads and 4 commands),
                        // matching the LED Modbus entries.
                        break;
                    }//end-of-case of LED
            }//end-of-switch(ECG.Type)
            
        }
    }
}
