/*
 * Creates the signals of one DALI ECG in two runs: first the BACnet objects through
 * CreateDALIBacNetObject, then the DALI objects through mExternal.CreateDaliObject. Every ECG gets
 * a common block of 28 objects in each list. An EMERGENCY ECG gets 32 more, for 60 per list, and a
 * LED ECG 14 more, for 42. Both runs walk the same order, so the n-th DALI object matches the n-th
 * BACnet object, and its second number before the DaliSignalType repeats that object's signal
 * index. CreateDeviceSignals shifts the config IDs for the block before this runs and re-sorts
 * both lists afterwards.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using QuameTix;
using QuameTix.Protocols.DALI;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols;
using Ionic.Zip;

namespace QuameTix.Projects
{
    public partial class ProjectBacnetDali : Project
    {
        #region Drag & Drop functions

        /// <summary>
        /// configID is the first config ID of the block, and -1 means append. With -1, each run
        /// starts at its own list's current count, so the two runs give matching IDs only if both
        /// lists hold the same number of objects.
        /// </summary>
        private void CreateSignalsWithParamsECG(int portIndex, DaliEcg newECG, int configID = -1)
        {
            int indexBac;
            if (configID == -1)
                indexBac = mInternal.BacObjects.Count;
            else
                indexBac = configID;

            DaliSignalType sigType = DaliSignalType.ERROR;
            // This first object is the only one with signal type ERROR, the only BI in the common
            // block and the only one with the isVirtual argument set. It has signal index 0 and
            // state index 0.
            CreateDALIBacNetObject(newECG.Index, -1, 0, portIndex, indexBac++, sigType, BacnetType.BI, true, -1, 0, true, false, -1, false);

            // sigType stays ECG for every remaining object, the EMERGENCY and LED blocks included.
            sigType = DaliSignalType.ECG;
            // The common block is created with active true. Binary objects (BV, BO) pass -1 for
            // units and a state index, while analog objects (AI, AO) pass a constant in the units
            // position and 255 as the state index.
            CreateDALIBacNetObject(newECG.Index, -1, 1, portIndex, indexBac++, sigType, BacnetType.BV, true, -1, 1, false, false, -1, false);
            // Signal indexes 2 to 9 are plain numbers. The DALI run below pairs each with a row
            // that passes that same number twice.
            CreateDALIBacNetObject(newECG.Index, -1, 2, portIndex, indexBac++, sigType, BacnetType.AI, true, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
            CreateDALIBacNetObject(newECG.Index, -1, 3, portIndex, indexBac++, sigType, BacnetType.AI, true, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, false, false, -1, false);
            CreateDALIBacNetObject(newECG.Index, -1, 4, portIndex, indexBac++, sigType, BacnetType.AI, true, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
            CreateDALIBacNetObject(newECG.Index, -1, 5, portIndex, indexBac++, sigType, BacnetType.AI, true, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, false, false, -1, false);
            CreateDALIBacNetObject(newECG.Index, -1, 6, portIndex, indexBac++, sigType, BacnetType.AI, true, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, false, false, -1, false);
            CreateDALIBacNetObject(newECG.Index, -1, 7, portIndex, indexBac++, sigType, BacnetType.AI, true, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, false, false, -1, false);
            CreateDALIBacNetObject(newECG.Index, -1, 8, portIndex, indexBac++, sigType, BacnetType.AI, true, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, false, false, -1, false);
            CreateDALIBacNetObject(newECG.Index, -1, 9, portIndex, indexBac++, sigType, BacnetType.AI, true, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, false, false, -1, false);
            // From here the signal indexes are SIG_BAC_DALI_* constants, with the literals 20 and
            // 24 among them. The DALI run below uses the same constant or literal in the same
            // position.
            CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_FADETIME, portIndex, indexBac++, sigType, BacnetType.AI, true, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
            CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_FADERATE, portIndex, indexBac++, sigType, BacnetType.AI, true, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
            // The output objects start here. In the DALI run their partners use read type NONE and
            // numbers from 128 up.
            CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_ARC_POWERLVL, portIndex, indexBac++, sigType, BacnetType.AO, true, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, false, false, -1, false);
            // The binary outputs take state indexes 2 to 5, continuing after the ERROR input at 0
            // and the BV at 1.
            CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_ARC_POWERONOFF, portIndex, indexBac++, sigType, BacnetType.BO, true, -1, 2, false, false, -1, false);
            CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_STEP_UPDOWN, portIndex, indexBac++, sigType, BacnetType.BO, true, -1, 3, false, false, -1, false);
            CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_RECALL_MINLEVEL, portIndex, indexBac++, sigType, BacnetType.BO, true, -1, 4, false, false, -1, false);
            CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_RECALL_MAXLEVEL, portIndex, indexBac++, sigType, BacnetType.BO, true, -1, 5, false, false, -1, false);
            CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_GOTO_SCENE, portIndex, indexBac++, sigType, BacnetType.AO, true, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
            CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_STORE_CURRLEVEL_ASSCENE, portIndex, indexBac++, sigType, BacnetType.AO, true, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
            CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_CLEARREMOVE_SCENE, portIndex, indexBac++, sigType, BacnetType.AO, true, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
            CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_ADDTOGROUP, portIndex, indexBac++, sigType, BacnetType.AO, true, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
            CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_REMOVEFROMGROUP, portIndex, indexBac++, sigType, BacnetType.AO, true, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
            // The literal signal index 20 here, and 24 further down, are matched by the same
            // literals in the DALI run. Changing one side alone breaks the pairing by position.
            CreateDALIBacNetObject(newECG.Index, -1, 20, portIndex, indexBac++, sigType, BacnetType.AO, true, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
            CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_SET_FADERATE, portIndex, indexBac++, sigType, BacnetType.AO, true, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
            CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_SET_MINLVL, portIndex, indexBac++, sigType, BacnetType.AO, true, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, false, false, -1, false);
            CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_SET_MAXLVL, portIndex, indexBac++, sigType, BacnetType.AO, true, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, false, false, -1, false);
            CreateDALIBacNetObject(newECG.Index, -1, 24, portIndex, indexBac++, sigType, BacnetType.AO, true, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, false, false, -1, false);
            // After this call indexBac points just past the 28 common objects, where the EMERGENCY
            // or LED objects continue.
            CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_SET_SYSFAILURE_LVL, portIndex, indexBac++, sigType, BacnetType.AO, true, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, false, false, -1, false);

            // EMERGENCY adds 18 AI, 9 BO and 5 AO objects, 32 in total, all created with active
            // false, unlike the common block.
            if (newECG.Type == DaliTypeEcg.EMERGENCY)
            {
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_FAIL_STATUS, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_MODE, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_STATUS, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_BATTCHARGE, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, false, false, -1, false);
                // Several of these AI objects pass SIG_BAC_DALI_LED_* constants in the units
                // position, the same constants the LED block uses as signal indexes.
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_FUNCTEST_TIMING, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_LED_SELECT_DIMCURVE, 255, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, 32, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_LED_SELECT_DIMCURVE, 255, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_FUNCTEST_INTERVAL, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_LED_ENABLE_DISABLE_CURRPROTECT, 255, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_DURTEST_INTERVAL, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_LED_REF_SYSPOWER, 255, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_TESTEXEC_TOUT, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_LED_ENABLE_DISABLE_CURRPROTECT, 255, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_PROLONGTIME, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_LED_STORE_FASTFADETIME, 255, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_DURATIONTEST_RES, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_LED_STORE_FASTFADETIME, 255, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_OPERATIONTIME, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_LED_SELECT_DIMCURVE, 255, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_EMERGENCY_LEVEL, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_EMERGENCY_MINLEVEL, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_EMERGENCY_MAXLEVEL, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_RATED_DURATION, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_LED_STORE_FASTFADETIME, 255, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_FEATURES, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_EMERGENCY_TIME, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_LED_SELECT_DIMCURVE, 255, false, false, -1, false);
                // The binary outputs continue the state index run with 6 to 9. The next five pass
                // SIG_BAC_DALI_* constants in the state index position.
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_REST, portIndex, indexBac++, sigType, BacnetType.BO, false, -1, 6, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_INHIBIT, portIndex, indexBac++, sigType, BacnetType.BO, false, -1, 7, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_RESET_INHIBIT, portIndex, indexBac++, sigType, BacnetType.BO, false, -1, 8, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_START_FUNC_TEST, portIndex, indexBac++, sigType, BacnetType.BO, false, -1, 9, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_START_DURATION_TEST, portIndex, indexBac++, sigType, BacnetType.BO, false, -1, SIG_BAC_DALI_FADETIME, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_STOP_TEST, portIndex, indexBac++, sigType, BacnetType.BO, false, -1, SIG_BAC_DALI_FADERATE, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_RESET_FUNC_TEST, portIndex, indexBac++, sigType, BacnetType.BO, false, -1, SIG_BAC_DALI_ARC_POWERLVL, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_RESET_DURATION_TEST, portIndex, indexBac++, sigType, BacnetType.BO, false, -1, SIG_BAC_DALI_ARC_POWERONOFF, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_RESET_LAMPTIME, portIndex, indexBac++, sigType, BacnetType.BO, false, -1, SIG_BAC_DALI_STEP_UPDOWN, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_STORE_TEST_TOUT, portIndex, indexBac++, sigType, BacnetType.AO, false, SIG_BAC_DALI_LED_ENABLE_DISABLE_CURRPROTECT, 255, false, false, -1, false);
                // This is the only BACnet object in the method created with a conversion ID other
                // than -1; it passes 0.
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_STORE_PROLONGTIME, portIndex, indexBac++, sigType, BacnetType.AO, false, SIG_BAC_DALI_LED_STORE_FASTFADETIME, 255, false, false, 0, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_STORE_FUNCTEST_INTERVAL, portIndex, indexBac++, sigType, BacnetType.AO, false, SIG_BAC_DALI_LED_ENABLE_DISABLE_CURRPROTECT, 255, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_STORE_FUNCDUR_INTERVAL, portIndex, indexBac++, sigType, BacnetType.AO, false, SIG_BAC_DALI_LED_REF_SYSPOWER, 255, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_EMG_STORE_EMG_LEVEL, portIndex, indexBac++, sigType, BacnetType.AO, false, SIG_BAC_DALI_BDCAST_SET_FADETIME, 255, false, false, -1, false);
            }
            // LED adds 7 AI, 3 BI, 3 BO and 1 AO object, 14 in total, all with active false. An
            // ECG whose type is neither EMERGENCY nor LED gets only the common block.
            if (newECG.Type == DaliTypeEcg.LED)
            {
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_LED_FAIL_STATUS, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_LED_GEARTYPE, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
                // The LED binary objects pass SIG_BAC_DALI_* constants as state indexes. The
                // DIMCURVE input shares its constant with the SELECT_DIMCURVE output, and
                // CURPROTECTOR shares one with ENABLE_DISABLE_CURRPROTECT.
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_LED_DIMCURVE, portIndex, indexBac++, sigType, BacnetType.BI, false, -1, SIG_BAC_DALI_RECALL_MINLEVEL, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_LED_ALLOWED_OPMODES, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_LED_FEATURES, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_LED_REFRUNNING, portIndex, indexBac++, sigType, BacnetType.BI, false, -1, SIG_BAC_DALI_RECALL_MAXLEVEL, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_LED_CURPROTECTOR, portIndex, indexBac++, sigType, BacnetType.BI, false, -1, SIG_BAC_DALI_GOTO_SCENE, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_LED_OPMODE, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_LED_FAST_FADETIME, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_LED_MINFAST_FADETIME, portIndex, indexBac++, sigType, BacnetType.AI, false, SIG_BAC_DALI_BDCAST_STORE_CURRLVL_ASSCENE, 255, false, false, -1, false);
                // These binary outputs repeat state index constants already used by the binary
                // inputs above them.
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_LED_REF_SYSPOWER, portIndex, indexBac++, sigType, BacnetType.BO, false, -1, SIG_BAC_DALI_STORE_CURRLEVEL_ASSCENE, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_LED_ENABLE_DISABLE_CURRPROTECT, portIndex, indexBac++, sigType, BacnetType.BO, false, -1, SIG_BAC_DALI_GOTO_SCENE, false, false, -1, false);
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_LED_SELECT_DIMCURVE, portIndex, indexBac++, sigType, BacnetType.BO, false, -1, SIG_BAC_DALI_RECALL_MINLEVEL, false, false, -1, false);
                // indexBac is not incremented on this last BACnet call because it is reset for the
                // DALI run next. Unlike the other AO objects, this one passes -1 for units.
                CreateDALIBacNetObject(newECG.Index, -1, SIG_BAC_DALI_LED_STORE_FASTFADETIME, portIndex, indexBac, sigType, BacnetType.AO, false, -1, 255, false, false, -1, false);
            }

            // The DALI run restarts at the block's first ID, so with a given configID each DALI
            // object gets the same config ID as the BACnet object in the same position. The number
            // and order of the calls below must stay equal to the BACnet calls, since
            // CreateDeviceSignals shifts IDs for exactly the count GetSignalsToAddECG returns.
            if (configID == -1)
                indexBac = mExternal._dlObjects.Count;
            else
                indexBac = configID;
            // This row pairs with the ERROR object and is the only one in the method whose first
            // boolean is true.
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, true, true, true, 0, 0, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL, -1, false);
            // The row paired with the BV object uses read type NONE, though it keeps the third
            // boolean true like the readable rows around it.
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 1, 1, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 2, 2, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL, -1, false);
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 3, 3, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL, -1, false);
            // From signal index 4 on, the readable common rows use TRIGGER instead of
            // TRIGGER_POLL.
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 4, 4, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 5, 5, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 6, 6, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 7, 7, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 8, 8, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 9, 9, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_FADETIME, SIG_BAC_DALI_FADETIME, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_FADERATE, SIG_BAC_DALI_FADERATE, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
            // From here the common rows pass false in the third boolean, read type NONE, and a
            // number from 128 up before the BACnet signal index. These numbers do not run in
            // signal order.
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 128, SIG_BAC_DALI_ARC_POWERLVL, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 129, SIG_BAC_DALI_ARC_POWERONOFF, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 130, SIG_BAC_DALI_STEP_UPDOWN, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 131, SIG_BAC_DALI_RECALL_MINLEVEL, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 132, SIG_BAC_DALI_RECALL_MAXLEVEL, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 133, SIG_BAC_DALI_GOTO_SCENE, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 134, SIG_BAC_DALI_STORE_CURRLEVEL_ASSCENE, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 135, SIG_BAC_DALI_CLEARREMOVE_SCENE, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            // 160 and 161 sit here to stay level with the ADDTOGROUP and REMOVEFROMGROUP BACnet
            // objects. The numbering then resumes at 136.
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 160, SIG_BAC_DALI_ADDTOGROUP, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 161, SIG_BAC_DALI_REMOVEFROMGROUP, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            // The literal 20 matches the literal signal index 20 on the BACnet side, as 24 does
            // two rows further on.
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 136, 20, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 137, SIG_BAC_DALI_SET_FADERATE, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 138, SIG_BAC_DALI_SET_MINLVL, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 139, SIG_BAC_DALI_SET_MAXLVL, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 140, 24, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 141, SIG_BAC_DALI_SET_SYSFAILURE_LVL, DaliSignalType.ECG, DaliReadType.NONE, -1, false);

            // The EMERGENCY rows mirror the 32 BACnet objects: 18 rows with the third boolean
            // true, then 14 rows with read type NONE numbered 142 to 155.
            if (newECG.Type == DaliTypeEcg.EMERGENCY)
            {
                // The first six EMERGENCY rows use TRIGGER_POLL and the remaining twelve readable
                // rows use TRIGGER. Their first number is a SIG_BAC_DALI_* constant or a literal
                // that differs from the signal index after it.
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_ARC_POWERLVL, SIG_BAC_DALI_EMG_FAIL_STATUS, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_ARC_POWERONOFF, SIG_BAC_DALI_EMG_MODE, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_STEP_UPDOWN, SIG_BAC_DALI_EMG_STATUS, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL, -1, false);
                // A few rows pass a number from 0 to 4 and true in their last two arguments
                // instead of -1 and false. These numbers are not unique: 4 appears on two rows and
                // 1 on two rows.
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_RECALL_MINLEVEL, SIG_BAC_DALI_EMG_BATTCHARGE, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL, 3, true);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_RECALL_MAXLEVEL, SIG_BAC_DALI_EMG_FUNCTEST_TIMING, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL, 4, true);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_GOTO_SCENE, 32, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL, 4, true);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_STORE_CURRLEVEL_ASSCENE, SIG_BAC_DALI_EMG_FUNCTEST_INTERVAL, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_CLEARREMOVE_SCENE, SIG_BAC_DALI_EMG_DURTEST_INTERVAL, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 20, SIG_BAC_DALI_EMG_TESTEXEC_TOUT, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                // These three rows take 0, 1 and 2 in the same last-two-argument slots, again
                // paired with true.
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_SET_FADERATE, SIG_BAC_DALI_EMG_PROLONGTIME, DaliSignalType.ECG, DaliReadType.TRIGGER, 0, true);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_SET_MINLVL, SIG_BAC_DALI_EMG_DURATIONTEST_RES, DaliSignalType.ECG, DaliReadType.TRIGGER, 1, true);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_SET_MAXLVL, SIG_BAC_DALI_EMG_OPERATIONTIME, DaliSignalType.ECG, DaliReadType.TRIGGER, 2, true);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 24, SIG_BAC_DALI_EMG_EMERGENCY_LEVEL, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_SET_SYSFAILURE_LVL, SIG_BAC_DALI_EMG_EMERGENCY_MINLEVEL, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                // This row's first number is SIG_BAC_DALI_BURNINTIME_PERIOD, a constant used
                // nowhere on the BACnet side of the method.
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_BURNINTIME_PERIOD, SIG_BAC_DALI_EMG_EMERGENCY_MAXLEVEL, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_EMG_FAIL_STATUS, SIG_BAC_DALI_EMG_RATED_DURATION, DaliSignalType.ECG, DaliReadType.TRIGGER, 1, true);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_EMG_MODE, SIG_BAC_DALI_EMG_FEATURES, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_EMG_STATUS, SIG_BAC_DALI_EMG_EMERGENCY_TIME, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                // The NONE rows pair with the 9 BO and 5 AO EMERGENCY objects in order, numbered
                // 142 to 155 without gaps.
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 142, SIG_BAC_DALI_EMG_REST, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 143, SIG_BAC_DALI_EMG_INHIBIT, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 144, SIG_BAC_DALI_EMG_RESET_INHIBIT, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 145, SIG_BAC_DALI_EMG_START_FUNC_TEST, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 146, SIG_BAC_DALI_EMG_START_DURATION_TEST, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 147, SIG_BAC_DALI_EMG_STOP_TEST, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 148, SIG_BAC_DALI_EMG_RESET_FUNC_TEST, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 149, SIG_BAC_DALI_EMG_RESET_DURATION_TEST, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 150, SIG_BAC_DALI_EMG_RESET_LAMPTIME, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 151, SIG_BAC_DALI_EMG_STORE_TEST_TOUT, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 152, SIG_BAC_DALI_EMG_STORE_PROLONGTIME, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 153, SIG_BAC_DALI_EMG_STORE_FUNCTEST_INTERVAL, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 154, SIG_BAC_DALI_EMG_STORE_FUNCDUR_INTERVAL, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 155, SIG_BAC_DALI_EMG_STORE_EMG_LEVEL, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            }
            // The LED rows mirror the 14 LED BACnet objects: 10 readable rows, the first with
            // TRIGGER_POLL and the rest with TRIGGER, then 4 NONE rows numbered 156 to 159.
            if (newECG.Type == DaliTypeEcg.LED)
            {
                // The first numbers of the readable LED rows reuse SIG_BAC_DALI_EMG_* constants
                // and the literal 32. The signal index after them still matches the LED BACnet
                // object in the same position.
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_EMG_BATTCHARGE, SIG_BAC_DALI_LED_FAIL_STATUS, DaliSignalType.ECG, DaliReadType.TRIGGER_POLL, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_EMG_FUNCTEST_TIMING, SIG_BAC_DALI_LED_GEARTYPE, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, 32, SIG_BAC_DALI_LED_DIMCURVE, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_EMG_FUNCTEST_INTERVAL, SIG_BAC_DALI_LED_ALLOWED_OPMODES, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_EMG_DURTEST_INTERVAL, SIG_BAC_DALI_LED_FEATURES, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_EMG_TESTEXEC_TOUT, SIG_BAC_DALI_LED_REFRUNNING, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_EMG_PROLONGTIME, SIG_BAC_DALI_LED_CURPROTECTOR, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_EMG_DURATIONTEST_RES, SIG_BAC_DALI_LED_OPMODE, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_EMG_OPERATIONTIME, SIG_BAC_DALI_LED_FAST_FADETIME, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, true, SIG_BAC_DALI_EMG_EMERGENCY_LEVEL, SIG_BAC_DALI_LED_MINFAST_FADETIME, DaliSignalType.ECG, DaliReadType.TRIGGER, -1, false);
                // These four NONE rows pair with the three BO objects and the final AO object of
                // the LED block.
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 156, SIG_BAC_DALI_LED_REF_SYSPOWER, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 157, SIG_BAC_DALI_LED_ENABLE_DISABLE_CURRPROTECT, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                mExternal.CreateDaliObject(indexBac++, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 158, SIG_BAC_DALI_LED_SELECT_DIMCURVE, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
                // As on the BACnet side, the last row uses indexBac without incrementing, so both
                // runs end on the same config ID.
                mExternal.CreateDaliObject(indexBac, portIndex, newECG.Index, -1, -1, -1, -1, false, true, false, 159, SIG_BAC_DALI_LED_STORE_FASTFADETIME, DaliSignalType.ECG, DaliReadType.NONE, -1, false);
            }
        }
        #endregion
    }
}
