/*
 * Builds the full signal set for one DALI ECG. The KNX objects are made first through
 * CreateDALIKNXObject, then the DALI objects through mExternal.CreateDaliObject, in the same
 * order, so the k-th object of each run carries the same signal number. Every ECG gets 28 common
 * objects in each list; an EMERGENCY ECG adds 32 more and an LED ECG 14 more, giving 60 or 42.
 * With an explicit configID both runs number their objects configID, configID + 1 and so on, which
 * fills the gap CreateDeviceSignals opens beforehand; with -1 each run starts at its own list's
 * current count.
 */
using QuameTix.Protocols.DALI;
using System;

namespace QuameTix.Projects
{
    public partial class ProjectKnxDali : Project
    {
        /// <summary>
        /// configID is the first ConfigID to use in both lists; -1 appends after the current end of
        /// each list. For example, configID 200 for an LED ECG gives ConfigIDs 200 to 241 in both
        /// lists, with the last one set without an increment.
        /// </summary>
        private void CreateSignalsWithParamsECG(int portIndex, DaliEcg newECG, int configID = -1)
        {
            int knxConfigID, extConfigID;
            // -1 falls back to the KNX list length.
            if (-1 == configID)
            {
                knxConfigID = mInternal._knxObjects.Count;
            }
            else
            {
                // An explicit configID is used as is; existing ConfigIDs from there on must
                // already have been shifted out of the way, as CreateDeviceSignals does.
                knxConfigID = configID;
            }

            #region KNX
            #region COMMON
            // Every KNX call passes the ECG's Index, two -1s, the signal number, the port and the
            // next ConfigID, then eight flags, -1 and false. This first object is the only one
            // here with its seventh flag set.
            CreateDALIKNXObject(newECG.Index, -1, -1, 0,
                portIndex, knxConfigID++,
                true, false, true, false, false, true, true, false, -1, false);
            // This is the only common object that has the third flag set, like the readable ones,
            // together with the second and fifth flags, like the command objects from
            // SIG_KNX_DALI_ARC_POWERLVL on.
            CreateDALIKNXObject(newECG.Index, -1, -1, 4,
                portIndex, knxConfigID++,
                true, true, true, false, true, false, false, false, -1, false);
            // This call and the next nine share one flag pattern: the first, third and sixth flags
            // are set.
            CreateDALIKNXObject(newECG.Index, -1, -1, 5,
                portIndex, knxConfigID++,
                true, false, true, false, false, true, false, false, -1, false);
            CreateDALIKNXObject(newECG.Index, -1, -1, 6,
                portIndex, knxConfigID++,
                true, false, true, false, false, true, false, false, -1, false);
            CreateDALIKNXObject(newECG.Index, -1, -1, 7,
                portIndex, knxConfigID++,
                true, false, true, false, false, true, false, false, -1, false);
            CreateDALIKNXObject(newECG.Index, -1, -1, 8,
                portIndex, knxConfigID++,
                true, false, true, false, false, true, false, false, -1, false);
            CreateDALIKNXObject(newECG.Index, -1, -1, 9,
                portIndex, knxConfigID++,
                true, false, true, false, false, true, false, false, -1, false);
            // From here the signal number is a named SIG constant rather than a literal; the same
            // constant is repeated as the second number of the matching DALI row.
            CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_MAX_LVL,
                portIndex, knxConfigID++,
                true, false, true, false, false, true, false, false, -1, false);
            CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_POWERON_LVL,
                portIndex, knxConfigID++,
                true, false, true, false, false, true, false, false, -1, false);
            CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_SYSFAILURE_LVL,
                portIndex, knxConfigID++,
                true, false, true, false, false, true, false, false, -1, false);
            CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_FADETIME,
                portIndex, knxConfigID++,
                true, false, true, false, false, true, false, false, -1, false);
            CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_FADERATE,
                portIndex, knxConfigID++,
                true, false, true, false, false, true, false, false, -1, false);
            // From here to the end of the common block every object uses the command pattern: the
            // first, second and fifth flags are set and the third is cleared. The third flag
            // always has the same value in a KNX call and in its paired DALI call below.
            CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_ARC_POWERLVL,
                portIndex, knxConfigID++,
                true, true, false, false, true, false, false, false, -1, false);
            CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_ARC_POWERONOFF,
                portIndex, knxConfigID++,
                true, true, false, false, true, false, false, false, -1, false);
            CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_STEP_UPDOWN,
                portIndex, knxConfigID++,
                true, true, false, false, true, false, false, false, -1, false);
            CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_RECALL_MINLEVEL,
                portIndex, knxConfigID++,
                true, true, false, false, true, false, false, false, -1, false);
            CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_RECALL_MAXLEVEL,
                portIndex, knxConfigID++,
                true, true, false, false, true, false, false, false, -1, false);
            // For the scene objects, as for all command objects here, the third flag is cleared,
            // and the DALI rows paired with them use read type NONE.
            CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_GOTO_SCENE,
                portIndex, knxConfigID++,
                true, true, false, false, true, false, false, false, -1, false);
            CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_STORE_CURRLEVEL_ASSCENE,
                portIndex, knxConfigID++,
                true, true, false, false, true, false, false, false, -1, false);
            CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_CLEARREMOVE_SCENE,
                portIndex, knxConfigID++,
                true, true, false, false, true, false, false, false, -1, false);
            // The group add and delete objects come before the set-value commands, and the DALI
            // run keeps that order so positions still pair up.
            CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_ADD_GROUP,
                portIndex, knxConfigID++,
                true, true, false, false, true, false, false, false, -1, false);
            CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_DEL_GROUP,
                portIndex, knxConfigID++,
                true, true, false, false, true, false, false, false, -1, false);

            // Six set-value commands close the common block, bringing it to 28 objects.
            CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_SET_FADETIME,
                portIndex, knxConfigID++,
                true, true, false, false, true, false, false, false, -1, false);
            CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_SET_FADERATE,
                portIndex, knxConfigID++,
                true, true, false, false, true, false, false, false, -1, false);
            CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_SET_MINLVL,
                portIndex, knxConfigID++,
                true, true, false, false, true, false, false, false, -1, false);
            CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_SET_MAXLVL,
                portIndex, knxConfigID++,
                true, true, false, false, true, false, false, false, -1, false);
            CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_SET_POWERON_LVL,
                portIndex, knxConfigID++,
                true, true, false, false, true, false, false, false, -1, false);
            // After this call knxConfigID stands at the start value plus 28.
            CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_SET_SYSFAILURE_LVL,
                portIndex, knxConfigID++,
                true, true, false, false, true, false, false, false, -1, false);
            #endregion

            // type is checked by two separate ifs, which never both run for one ECG; a type other
            // than EMERGENCY or LED gets only the common block.
            var type = newECG.Type;
            if (type == DaliTypeEcg.EMERGENCY)
            {
                // These are the 18 emergency readable objects. The first flag is cleared and the
                // third and sixth are set, the same pattern as the LED readable objects. The first
                // flag is set on all 28 common KNX objects and cleared on every type-specific one.
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_FAIL_STATUS,
                    portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_MODE,
                portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_STATUS,
                    portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_BATTCHARGE,
                portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_FUNCTEST_TIMING,
                    portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_DURTEST_TIMING,
                portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_FUNCTEST_INTERVAL,
                    portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_DURTEST_INTERVAL,
                portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_TESTEXEC_TOUT,
                    portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_PROLONGTIME,
                portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_DURATIONTEST_RES,
                    portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_OPERATIONTIME,
                portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                // The three emergency level objects sit in the middle of the readable run; their
                // DALI rows are read with TRIGGER.
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_EMERGENCY_LEVEL,
                    portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_EMERGENCY_MINLEVEL,
                portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_EMERGENCY_MAXLEVEL,
                    portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_RATED_DURATION,
                portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_FEATURES,
                    portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_EMERGENCY_TIME,
                portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);

                #region KNX ONLY WRITABLE
                // Fourteen write-only emergency objects follow, with the second and fifth flags
                // set and the first and third cleared.
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_REST,
                portIndex, knxConfigID++,
                    false, true, false, false, true, false, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_INHIBIT,
                    portIndex, knxConfigID++,
                    false, true, false, false, true, false, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_RESET_INHIBIT,
                    portIndex, knxConfigID++,
                    false, true, false, false, true, false, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_START_FUNC_TEST,
                    portIndex, knxConfigID++,
                    false, true, false, false, true, false, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_START_DURATION_TEST,
                    portIndex, knxConfigID++,
                    false, true, false, false, true, false, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_STOP_TEST,
                    portIndex, knxConfigID++,
                    false, true, false, false, true, false, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_RESET_FUNC_TEST,
                    portIndex, knxConfigID++,
                    false, true, false, false, true, false, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_RESET_DURATION_TEST,
                    portIndex, knxConfigID++,
                    false, true, false, false, true, false, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_RESET_LAMPTIME,
                    portIndex, knxConfigID++,
                    false, true, false, false, true, false, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_STORE_TEST_TOUT,
                    portIndex, knxConfigID++,
                    false, true, false, false, true, false, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_STORE_PROLONGTIME,
                    portIndex, knxConfigID++,
                    false, true, false, false, true, false, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_STORE_FUNCTEST_INTERVAL,
                    portIndex, knxConfigID++,
                    false, true, false, false, true, false, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_STORE_FUNCDUR_INTERVAL,
                    portIndex, knxConfigID++,
                    false, true, false, false, true, false, false, false, -1, false);
                // This is the last emergency KNX object; the increment leaves knxConfigID one past
                // the 60th id, and that value is not read again.
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_EMG_STORE_EMG_LEVEL,
                    portIndex, knxConfigID++,
                    false, true, false, false, true, false, false, false, -1, false);
                #endregion                
            }
            // An LED ECG adds ten readable objects and four command objects, 14 in all.
            if (type == DaliTypeEcg.LED)
            {
                // These use the same readable flag pattern as the emergency block.
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_LED_FAIL_STATUS,
                    portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_LED_GEARTYPE,
                    portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_LED_DIMCURVE,
                    portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_LED_ALLOWED_OPMODES,
                    portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_LED_FEATURES,
                    portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_LED_REFRUNNING,
                    portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_LED_CURPROTECTOR,
                    portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_LED_OPMODE,
                    portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_LED_FAST_FADETIME,
                    portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_LED_MINFAST_FADETIME,
                    portIndex, knxConfigID++,
                    false, false, true, false, false, true, false, false, -1, false);

                // The four LED command objects use the emergency write-only flag pattern.
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_LED_REF_SYSPOWER,
                    portIndex, knxConfigID++,
                    false, true, false, false, true, false, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_LED_ENABLE_DISABLE_CURRPROTECT,
                    portIndex, knxConfigID++,
                    false, true, false, false, true, false, false, false, -1, false);
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_LED_SELECT_DIMCURVE,
                    portIndex, knxConfigID++,
                    false, true, false, false, true, false, false, false, -1, false);
                // The last KNX object takes knxConfigID without incrementing, because no further
                // KNX id is needed.
                CreateDALIKNXObject(newECG.Index, -1, -1, SIG_KNX_DALI_LED_STORE_FASTFADETIME,
                    portIndex, knxConfigID,
                    false, true, false, false, true, false, false, false, -1, false);
            }
            #endregion

            // The DALI run starts again from configID, so with an explicit value its ids match the
            // KNX ids one for one.
            if (-1 == configID)
            {
                // With -1 the start is the DALI list's count at this point, which can differ from
                // where the KNX run began if the two lists differ in length.
                extConfigID = mExternal._dlObjects.Count;
            }
            else
            {
                // An explicit configID is reused unchanged, so the first DALI object gets the same
                // ConfigID as the first KNX object.
                extConfigID = configID;
            }

            #region EXTERNAL
            #region COMMOM
            // Each DALI call passes the ConfigID, the port and the ECG Index, four -1s, three
            // flags, two numbers, the signal type, a read type, an int and a flag. The second of
            // the two numbers repeats the KNX signal number at the same position. This first row
            // is the only one with the first flag set and is read with TRIGGER_POLL.
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, true, true, true, 0, 0, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL, -1, false);
            // This row has read type NONE but the third flag set, matching the KNX object with the
            // same signal number.
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 1, 4, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            // The first number counts 0 to 9 across the first ten rows, while the second follows
            // the KNX signal numbers; rows one, three and four use TRIGGER_POLL.
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 2, 5, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL, -1, false);
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 3, 6, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL, -1, false);
            // From here through the twelfth row the read type is TRIGGER.
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 4, 7, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 5, 8, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 6, 9, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
            // Rows eight to ten carry SIG_KNX_DALI_MAX_LVL, SIG_KNX_DALI_POWERON_LVL and
            // SIG_KNX_DALI_SYSFAILURE_LVL as second number, in the same order as the KNX calls.
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 7, SIG_KNX_DALI_MAX_LVL, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 8, SIG_KNX_DALI_POWERON_LVL, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 9, SIG_KNX_DALI_SYSFAILURE_LVL, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
            // From here on the first number is written as SIG constants; these two rows reuse
            // SIG_KNX_DALI_MAX_LVL and SIG_KNX_DALI_POWERON_LVL.
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_KNX_DALI_MAX_LVL, SIG_KNX_DALI_FADETIME, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_KNX_DALI_POWERON_LVL, SIG_KNX_DALI_FADERATE, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
            // Command rows clear the third flag and use read type NONE. Their first number runs
            // 128 to 135, then 160 and 161 for the group rows, then 136 to 141.
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 128, SIG_KNX_DALI_ARC_POWERLVL, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 129, SIG_KNX_DALI_ARC_POWERONOFF, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 130, SIG_KNX_DALI_STEP_UPDOWN, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 131, SIG_KNX_DALI_RECALL_MINLEVEL, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 132, SIG_KNX_DALI_RECALL_MAXLEVEL, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 133, SIG_KNX_DALI_GOTO_SCENE, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 134, SIG_KNX_DALI_STORE_CURRLEVEL_ASSCENE, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 135, SIG_KNX_DALI_CLEARREMOVE_SCENE, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            // The group add and delete rows sit before the set-value rows, at the same positions
            // as in the KNX run, even though their first numbers 160 and 161 break the count.
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 160, SIG_KNX_DALI_ADD_GROUP, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 161, SIG_KNX_DALI_DEL_GROUP, DaliSignalType.ECG, DaliReadType.NONE, -1, false);

            // These set-value command rows pair one for one with the last six KNX common objects.
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 136, SIG_KNX_DALI_SET_FADETIME, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 137, SIG_KNX_DALI_SET_FADERATE, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 138, SIG_KNX_DALI_SET_MINLVL, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 139, SIG_KNX_DALI_SET_MAXLVL, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 140, SIG_KNX_DALI_SET_POWERON_LVL, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            // This is the last common DALI row; extConfigID now stands at its start plus 28.
            mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 141, SIG_KNX_DALI_SET_SYSFAILURE_LVL, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            #endregion

            // This is the same type test as in the KNX run, so the type-specific DALI rows line up
            // with the type-specific KNX objects.
            if (type == DaliTypeEcg.EMERGENCY)
            {
                // Emergency readable rows take their first number from SIG constants, starting
                // with SIG_KNX_DALI_SYSFAILURE_LVL and following the order in which the common KNX
                // objects use those constants. The first six rows are read with TRIGGER_POLL and
                // the other twelve with TRIGGER.
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_KNX_DALI_SYSFAILURE_LVL, SIG_KNX_DALI_EMG_FAIL_STATUS, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_KNX_DALI_FADETIME, SIG_KNX_DALI_EMG_MODE, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_KNX_DALI_FADERATE, SIG_KNX_DALI_EMG_STATUS, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL, -1, false);
                // Rows with a non-negative int before the last argument set that last flag to
                // true; here the int is 3, and on the next two rows it is 4.
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_KNX_DALI_ARC_POWERLVL, SIG_KNX_DALI_EMG_BATTCHARGE, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL, 3, true);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_KNX_DALI_ARC_POWERONOFF, SIG_KNX_DALI_EMG_FUNCTEST_TIMING, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL, 4, true);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_KNX_DALI_STEP_UPDOWN, SIG_KNX_DALI_EMG_DURTEST_TIMING, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL, 4, true);
                // These two interval rows switch to TRIGGER and pass -1 and false again.
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_KNX_DALI_RECALL_MINLEVEL, SIG_KNX_DALI_EMG_FUNCTEST_INTERVAL, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_KNX_DALI_RECALL_MAXLEVEL, SIG_KNX_DALI_EMG_DURTEST_INTERVAL, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_KNX_DALI_GOTO_SCENE, SIG_KNX_DALI_EMG_TESTEXEC_TOUT, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                // The int/flag pair is also set on this row and the next two, with 0, 1 and 2.
                // Apart from these rows and the rated-duration row, every other row here passes -1
                // and false.
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_KNX_DALI_STORE_CURRLEVEL_ASSCENE, SIG_KNX_DALI_EMG_PROLONGTIME, DaliSignalType.ECG, DaliReadType.TRIGGER, 0, true);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_KNX_DALI_CLEARREMOVE_SCENE, SIG_KNX_DALI_EMG_DURATIONTEST_RES, DaliSignalType.ECG, DaliReadType.TRIGGER, 1, true);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_KNX_DALI_ADD_GROUP, SIG_KNX_DALI_EMG_OPERATIONTIME, DaliSignalType.ECG, DaliReadType.TRIGGER, 2, true);
                // From here to SIG_KNX_DALI_EMG_EMERGENCY_TIME the int/flag pair is -1 and false,
                // except on the rated-duration row.
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_KNX_DALI_DEL_GROUP, SIG_KNX_DALI_EMG_EMERGENCY_LEVEL, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_KNX_DALI_SET_FADETIME, SIG_KNX_DALI_EMG_EMERGENCY_MINLEVEL, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_KNX_DALI_SET_FADERATE, SIG_KNX_DALI_EMG_EMERGENCY_MAXLEVEL, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_KNX_DALI_SET_MINLVL, SIG_KNX_DALI_EMG_RATED_DURATION, DaliSignalType.ECG, DaliReadType.TRIGGER, 1, true);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_KNX_DALI_SET_MAXLVL, SIG_KNX_DALI_EMG_FEATURES, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_KNX_DALI_SET_POWERON_LVL, SIG_KNX_DALI_EMG_EMERGENCY_TIME, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);

                #region KNX ONLY WRITABLE
                // These are the write-only emergency rows: the third flag is cleared, the read
                // type is NONE and the first number runs 142 to 155. They pair with the 14
                // write-only KNX objects.
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 142, SIG_KNX_DALI_EMG_REST, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 143, SIG_KNX_DALI_EMG_INHIBIT, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 144, SIG_KNX_DALI_EMG_RESET_INHIBIT, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 145, SIG_KNX_DALI_EMG_START_FUNC_TEST, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 146, SIG_KNX_DALI_EMG_START_DURATION_TEST, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 147, SIG_KNX_DALI_EMG_STOP_TEST, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 148, SIG_KNX_DALI_EMG_RESET_FUNC_TEST, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 149, SIG_KNX_DALI_EMG_RESET_DURATION_TEST, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 150, SIG_KNX_DALI_EMG_RESET_LAMPTIME, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 151, SIG_KNX_DALI_EMG_STORE_TEST_TOUT, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 152, SIG_KNX_DALI_EMG_STORE_PROLONGTIME, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 153, SIG_KNX_DALI_EMG_STORE_FUNCTEST_INTERVAL, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 154, SIG_KNX_DALI_EMG_STORE_FUNCDUR_INTERVAL, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                // This is the last emergency DALI row; the emergency part adds 32 rows, giving 60
                // in all.
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 155, SIG_KNX_DALI_EMG_STORE_EMG_LEVEL, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                #endregion                
            }
            if (type == DaliTypeEcg.LED)
            {
                // The first LED row continues the SIG constant sequence with
                // SIG_KNX_DALI_SET_SYSFAILURE_LVL and is the only LED row read with TRIGGER_POLL;
                // the other readable LED rows use TRIGGER.
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_KNX_DALI_SET_SYSFAILURE_LVL, SIG_KNX_DALI_LED_FAIL_STATUS, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL, -1, false);
                // The first numbers run 31 to 39, except on the SIG_KNX_DALI_LED_REFRUNNING row,
                // which uses SIG_KNX_DALI_BURNINTIME_PERIOD.
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 31, SIG_KNX_DALI_LED_GEARTYPE, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 32, SIG_KNX_DALI_LED_DIMCURVE, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 33, SIG_KNX_DALI_LED_ALLOWED_OPMODES, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 34, SIG_KNX_DALI_LED_FEATURES, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_KNX_DALI_BURNINTIME_PERIOD, SIG_KNX_DALI_LED_REFRUNNING, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 36, SIG_KNX_DALI_LED_CURPROTECTOR, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 37, SIG_KNX_DALI_LED_OPMODE, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 38, SIG_KNX_DALI_LED_FAST_FADETIME, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                // This tenth readable LED row ends the readable run before the four command rows.
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 39, SIG_KNX_DALI_LED_MINFAST_FADETIME, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);

                //variable signals
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 156, SIG_KNX_DALI_LED_REF_SYSPOWER, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                // The LED command rows use first numbers 156 to 159 and read type NONE, with the
                // third flag cleared like their KNX partners.
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 157, SIG_KNX_DALI_LED_ENABLE_DISABLE_CURRPROTECT, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(extConfigID++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 158, SIG_KNX_DALI_LED_SELECT_DIMCURVE, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                // The last DALI row takes extConfigID without incrementing, so with configID 200
                // it gets 241, matching the last LED KNX object.
                mExternal.CreateDaliObject(extConfigID, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 159, SIG_KNX_DALI_LED_STORE_FASTFADETIME, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            }
            #endregion
        }
    }
}
