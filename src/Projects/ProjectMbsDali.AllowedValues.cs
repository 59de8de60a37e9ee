/*
 * Part of ProjectMbsDali that links DALI signal spec indexes to user-facing allowed-value hints,
 * to register numbers that depend on the internal address mode, and to an on/off flag for each
 * mode. It also rebuilds a project's signals when the saved project version is empty or older than
 * the running application. RecreateSignals resets conversions, snapshots both object lists,
 * re-initializes every port and then the broadcast signals, adds binary inputs when the OEM flag
 * allows, and copies the old enabled flags back. The remaining overrides send grid checks to the
 * internal side (mInternal) or the external DALI side (mExternal) by column position, and decide
 * table borders and row visibility.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuameTix.Protocols.DALI;
using QuameTix.Enums;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.MB.Internal;
using QuameTix.Protocols.DALI.External;

namespace QuameTix.Projects
{
    public partial class ProjectMbsDali : Project
    {
        /// <summary>
        /// Returns the hint text for a signal spec index through one exact-match switch; any index
        /// with no case gives an empty string. The failSignalMode argument changes the result only
        /// for index 1. The indexes fall into runs: 1 to 93, 6400 to 6416, 6800 to 6816, 6900 to
        /// 6918 and 14000 to 14001. The 6400 and 6800 runs repeat the texts of 16 to 31 at the same
        /// relative offsets.
        /// </summary>
        private string GetAllowedValues(int signalSpecIndex, DALIFailSignalMode failSignalMode = DALIFailSignalMode.COMM_BALLAST)
        {
            switch (signalSpecIndex)
            {
                // With COMM_BALLAST, which is also the default, the text names ballast or lamp
                // failure as well. Any other mode yields only the communication-error text.
                case 1: return failSignalMode == DALIFailSignalMode.COMM_BALLAST ? "[0-OK, 1-Comm. Error or Ballast/Lamp Failure]" : "[0-OK, 1-Comm. Error]";
                case 4: return "[0-Update Finished, 1-Trigger Update]";
                case 5: return "[b7-PwrCycle, b6-MissShAdd, b5-ResetSt, b4-FadeRun, b3-BallLimErr, b2-LampPwrOn, b1-LampFail, b0-BallFail]";
                case 6: return "[0 to 100 %]";
                case 7: return "[0-Fluorescent, 1-Emergency, 2 Discharge, 3-Halogen, 4-Incandescent, 5-Digital signal, 6-LED, 7-Switching, 8-Colour Control]";
                case 8: return "[0 to 100 %]";
                case 9: return "[0 to 100 %]";
                case 10: return "[0 to 100 %]";
                case 11: return "[0 to 100 %]";
                case 12: return "[0 to 100 %]";
                case 13: return "[0 to 15]";
                case 14: return "[1 to 15]";
                case 15: return "[0 to 100 %]";
                case 16: return "[0-Off; 1-100 %]";
                case 17: return "[0-Step Down, 1-Step Up]";
                case 18: return "[1-Recall Min Level]";
                case 19: return "[1-Recall Max Level]";
                case 20: return "[0 to 15]";
                case 21: return "[0 to 15]";
                case 22: return "[0 to 15]";
                // Case 24 is written before case 23, here and at 6409/6408 and 6809/6808. Switch
                // labels match by value, so this order has no effect on the result.
                case 24: return "[1 to 15]";
                case 23: return "[0 to 15]";
                case 25: return "[0 to 100 %]";
                case 26: return "[0 to 100 %]";
                case 27: return "[0 to 100 %]";
                case 28: return "[0 to 100 %]";
                case 29: return "[0 to 15]";
                case 30: return "[0 to 15]";
                // The same command text is repeated for 6414 and 6814. Each copy is separate, so
                // editing one leaves the others unchanged.
                case 31: return "[0-Off, 1-100%, 2-StpUp, 3-StpDwn, 1XX-GoScn, 2XX-StoreScn, 3XX-RmvScn, 1XXX-FdRate, 2XXX-FdTime, 3XXX-MinLvl, 4XXX-MaxLvl, 5XXX-PwrOnLvl, 6XXX-SysFailLvl]";
                case 35: return "[1 to 254 hours]";
                case 42: return "[b7-FunctFail, b6-DurFail, b5-DurTestDelay, b4-FunctTestDelay, b3-EmLampFail, b2-BattFail, b1-BattDurFail, b0-CircFail]";
                case 43: return "[b7-HardSwOn, b6-HardInhibit, b5-DurTestProg, b4-FunctTestProg, b3-ExtdEmMode, b2-EmMode, b1-NormMode, b0-RestMode]";
                case 44: return "[b7-PhysicSel, b6-Ident, b5-DurTestPend, b4-FunctTestPend, b3-BattFull, b2-DurTestDone, b1-FunctTestDone, b0-InhibitMode]";
                case 45: return "[0 to 100 %]";
                case 46: return "[0 to 16384 hours]";
                case 47: return "[0 to 16384 weeks]";
                case 48: return "[0-Disabled, 1 to 255 days]";
                case 49: return "[0-Disabled, 1 to 97 days]";
                case 50: return "[0 to 255 days]";
                // These strings are shown exactly as written, including the comma used as the
                // decimal separator in "127,5".
                case 51: return "[0 to 127,5 minutes]";
                case 52: return "[0 to 510 minutes]";
                case 53: return "[0 to 1016 hours]";
                case 54: return "[0 to 100 %]";
                case 55: return "[0 to 100 %]";
                case 56: return "[0 to 100 %]";
                case 57: return "[0 to 510 minutes]";
                case 58: return "[b7-RelightRestSup, b6-PhysicSelSup, b5-HardInSup, b4-AdjsEmLvl, b3-AutoTestCap, b2-SwitchMainCG, b1-MainCG, b0-IntegralEmCG]";
                case 59: return "[0 to 254 hours]";
                case 60: return "[1-Extinguish Lamp]";
                case 61: return "[1-Start Inhibit mode]";
                case 62: return "[1-Cancel Inhibit Mode]";
                case 63: return "[1-Start Function Test]";
                case 64: return "[1-Start Duration Test]";
                case 65: return "[1-Stop Function/Duration Test]";
                case 66: return "[1-Reset Function Flag]";
                case 67: return "[1-Reset Duration Flag]";
                case 68: return "[1-Lamp Emergency Time Reset]";
                case 69: return "[0 to 255 days]";
                case 70: return "[0 to 127,5 minutes]";
                case 71: return "[0-Disabled, 1 to 255 days]";
                case 72: return "[0-Disabled, 1 to 97 weeks]";
                case 73: return "[0 to 100 %]";
                case 80: return "[b7-RefMeasurFail, b6-ThermLightLvl, b5-ThermShut, b4-CurrProtAct, b3-LoadInc, b2-LoadDec, b1-OpenC, b0-ShortC]";
                case 81: return "[b3-dcSuppPoss, b2-acSuppPoss, b1-LEDModInt, b0-LEDPowerSInt]";
                case 82: return "[0-Standard Logarithmic Dim Curve, 1-Linear Dim Curve]";
                case 83: return "[b3-HighCurrPulMod, b2-OutCurrContr, b1-AMModePoss, b0-PWMModePoss]";
                case 84: return "[b7-PhysicSelSupp, b6-LightLvlRedReq, b5-ThermShutReq, b4-CurrProtActReq, b3-LoadIncReq, b2-LoadDecReq, b1-OpenCQ, b0-ShortCQ]";
                case 85: return "[0-No, 1-Yes]";
                case 86: return "[0-Disabled, 1-Enabled]";
                case 87: return "[b4-NonLogDimCurveAct, b3-HighCurrPulModeAct, b2-OutCurrContr, b1-AMModeAct, b0-PWMModeAct]";
                case 88: return "[0 to 27]";
                case 89: return "[0 to 27]";
                case 90: return "[1-Trigger DALI Power Referencing]";
                case 91: return "[0-Disable, 1-Enable]";
                case 92: return "[0-Standard Logarithmic Dim Curve, 1-Linear Dim Curve]";
                case 93: return "[0 to 27]";

                case 6400: return "[0 to 100 %]";
                case 6401: return "[0-Off; 1-100 %]";
                case 6402: return "[0-Step Down, 1-Step Up]";
                case 6403: return "[1-Recall Min Level]";
                case 6404: return "[1-Recall Max Level]";
                case 6405: return "[0 to 15]";
                case 6406: return "[0 to 15]";
                case 6407: return "[0 to 15]";
                case 6409: return "[1 to 15]";
                case 6408: return "[0 to 15]";
                case 6410: return "[0 to 100 %]";
                case 6411: return "[0 to 100 %]";
                case 6412: return "[0 to 100 %]";
                case 6413: return "[0 to 100 %]";
                case 6414: return "[0-Off, 1-100%, 2-StpUp, 3-StpDwn, 1XX-GoScn, 2XX-StoreScn, 3XX-RmvScn, 1XXX-FdRate, 2XXX-FdTime, 3XXX-MinLvl, 4XXX-MaxLvl, 5XXX-PwrOnLvl, 6XXX-SysFailLvl]";
                case 6415: return "[0-Stopped, 1-Running]";
                case 6416: return "[0-Stop, 1-Start]";

                case 6800: return "[0 to 100 %]";
                case 6801: return "[0-Off; 1-100 %]";
                case 6802: return "[0-Step Down, 1-Step Up]";
                case 6803: return "[1-Recall Min Level]";
                case 6804: return "[1-Recall Max Level]";
                case 6805: return "[0 to 15]";
                case 6806: return "[0 to 15]";
                case 6807: return "[0 to 15]";
                case 6809: return "[1 to 15]";
                case 6808: return "[0 to 15]";
                case 6810: return "[0 to 100 %]";
                case 6811: return "[0 to 100 %]";
                case 6812: return "[0 to 100 %]";
                case 6813: return "[0 to 100 %]";
                case 6814: return "[0-Off, 1-100%, 2-StpUp, 3-StpDwn, 1XX-GoScn, 2XX-StoreScn, 3XX-RmvScn, 1XXX-FdRate, 2XXX-FdTime, 3XXX-MinLvl, 4XXX-MaxLvl, 5XXX-PwrOnLvl, 6XXX-SysFailLvl]";
                case 6815: return "[0-Stopped, 1-Running]";
                case 6816: return "[0-Stop, 1-Start]";

                case 6900: return "[0-Open, 1-Closed]";
                case 6901: return "[0-Disabled, 1-Switching, 2-Dimmer]";
                case 6902: return "[0-Level, 1-Scene]";
                case 6903: return "[0 to 100 %]";
                case 6904: return "[0 to 15]";
                case 6905: return "[0-Step Down, 1-Step Up]";
                case 6906: return "[500 to 2000 ms]";
                case 6907: return "[0-Broadcast, 1-Group, 2-Short Address]";
                case 6908: return "[0 to 15]";
                case 6909: return "[0 to 63]";

                case 6910: return "[0-Disabled, 1-Switching, 2-Dimmer]";
                case 6911: return "[0-Level, 1-Scene]";
                case 6912: return "[0 to 100 %]";
                case 6913: return "[0 to 15]";
                case 6914: return "[0-Step Down, 1-Step Up]";
                case 6915: return "[500 to 2000 ms]";
                case 6916: return "[0-Broadcast, 1-Group, 2-Short Address]";
                case 6917: return "[0 to 15]";
                case 6918: return "[0 to 63]";

                case 14000: return "[0-Vacant+NoMove, 1-Vacant+Move, 2-Occ+NoMove, 3-Occ+Move]";
                case 14001: return "[Lux]";
            };
            // Reached for every index without a case, so callers get "" instead of an exception
            // for unknown indexes.
            return "";
        }

        /// <summary>
        /// Computes a register number from the port, the object position idx and the signal index;
        /// the result depends on mInternal.AddressMode and then on the DALI signal type. FIXED
        /// reserves 7000 registers per port. For example, an ECG signal 6 on port 1 with idx 3
        /// gives 7000 + 300 + 6 = 7306. V4_COMP reserves 300 per port and remaps signal indexes.
        /// CUSTOM and any other mode return 0. An unknown type returns -1, so callers can receive
        /// either 0 or -1 when there is no register.
        /// </summary>
        private Int32 GetRegisterFromSpecIndex(int portIndex, int signalIndex, int idx, DaliSignalType type, int instanceIndex = -1)
        {
            switch (mInternal.AddressMode)
            {
                case MBSAddressMode.FIXED:
                    switch (type)
                    {
                        // The error register is the port base plus idx divided by the
                        // SIG_DALI_ARC_POWERONOFF constant. This is integer division, so the
                        // remainder is dropped.
                        case DaliSignalType.ERROR: return (7000 * portIndex + (idx / SIG_DALI_ARC_POWERONOFF));
                        // Each ECG gets a block of 100 registers, and signalIndex is the offset
                        // inside that block.
                        case DaliSignalType.ECG: return (7000 * portIndex + (100 * idx + signalIndex));
                        // Group objects step by the SIG_DALI_GOTO_SCENE constant per idx.
                        // signalIndex is added as-is, including its 6400-range value.
                        case DaliSignalType.GROUP: return (7000 * portIndex + (SIG_DALI_GOTO_SCENE * idx + signalIndex));
                        case DaliSignalType.BDCAST: return (7000 * portIndex + signalIndex);
                        case DaliSignalType.BININPUTS: return (7000 * portIndex + (SIG_DALI_SET_MINLVL * idx + signalIndex));
                        // Instance registers start at SIG_DALI_INSTANCE_OCC_INPUTAVALUE and use a
                        // separate stride of 640 per port, with SIG_DALI_MAX_LVL per idx.
                        // instanceIndex defaults to -1, so callers of this type pass a real
                        // instance index.
                        case DaliSignalType.INSTANCE: return (SIG_DALI_INSTANCE_OCC_INPUTAVALUE + (640 * portIndex + (SIG_DALI_MAX_LVL * idx + instanceIndex)));
                        default: return -1;
                    }
                case MBSAddressMode.V4_COMP:
                    switch (type)
                    {
                        case DaliSignalType.ERROR: return 300 * portIndex + idx / SIG_DALI_ARC_POWERONOFF;
                        // In V4_COMP each ECG has 4 registers, and only signals 5, 6, 15 and 31
                        // have a slot (4 to 7). For example, port 0, idx 2, signal 15 gives 0 + 8
                        // + 6 = 14. Any other signal returns 0.
                        case DaliSignalType.ECG:
                            {
                                int signalIndexNew;
                                switch (signalIndex)
                                {
                                    case 5: signalIndexNew = 4; break;
                                    case 6: signalIndexNew = 5; break;
                                    case 15: signalIndexNew = 6; break;
                                    case 31: signalIndexNew = 7; break;
                                    default: return 0;
                                }
                                return 300 * portIndex + 4 * idx + signalIndexNew;
                            }
                        // Groups have 2 registers each, starting at offset 260 for 6400 and 261
                        // for 6414. For example, port 1, idx 3, signal 6414 gives 300 + 6 + 261 =
                        // 567.
                        case DaliSignalType.GROUP:
                            {
                                int signalIndexNew;
                                switch (signalIndex)
                                {
                                    case 6400: signalIndexNew = 260; break;
                                    case 6414: signalIndexNew = 261; break;
                                    default: return 0;
                                }
                                return 300 * portIndex + 2 * idx + signalIndexNew;
                            }
                        // Broadcast has a single pair of registers per port, at 292 for 6800 and
                        // 293 for 6814, with no idx term.
                        case DaliSignalType.BDCAST:
                            {
                                int signalIndexNew;
                                switch (signalIndex)
                                {
                                    case 6800: signalIndexNew = 292; break;
                                    case 6814: signalIndexNew = 293; break;
                                    default: return 0;
                                }
                                return 300 * portIndex + signalIndexNew;
                            }
                        // Binary inputs keep the FIXED-mode layout inside the block but use the
                        // 300-per-port base of this mode.
                        case DaliSignalType.BININPUTS: return 300 * portIndex + (SIG_DALI_SET_MINLVL * idx + signalIndex);
                        default: return -1;
                    }
                case MBSAddressMode.CUSTOM:
                    // CUSTOM mode gives no computed register; 0 is returned.
                    return 0;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Copies the external DALI object at objIndex and asks JalvirixDali for its allowed values
        /// by signal index and type, so this tooltip does not use the local GetAllowedValues. An
        /// objIndex outside _dlObjects makes the list indexer throw.
        /// </summary>
        public override string GetExternalDiagnosticTooltip(int objIndex)
        {
            DaliObject dibj = new DaliObject(mExternal._dlObjects[objIndex]);
            return JalvirixDali.GetSignalAllowedValues(dibj.SignalIndex, dibj.Type);
        }

        public override bool NeedRecreateSignals(Version projVersion)
        {
            // if version is empty or lower than this version
            if (projVersion == new Version("0.0.0.0") || projVersion < new Version(Application.ProductVersion))
            {
                return true;
            }
            return false;
        }

        public override void RecreateSignals(Version projVersion)
        {
            // Conversions are reset first, so the regenerated signals start with the fixed set of
            // five operations and no filters or remappings.
            InitializeConversions();

            // save old user configuration
            List<MbsObject> _userMBSObjects = mInternal.MbsObjects.ToList();
            // ToList takes separate list copies before the ports are re-initialized.
            // RestoreUserConfig reads both snapshots by the same position i, so the i-th MBS
            // object must belong to the i-th DALI object.
            List<DaliObject> _userDALIObjects = mExternal._dlObjects.ToList();

            // restore default configuration for entire PORT
            for (int i = 0; i < mExternal._portsCount; i++)
            {
                // Every port is reset before any broadcast signals are built; the second loop runs
                // only after all ports have been through the first.
                InitializeSinglePort(mExternal._portsList[i], new MyEventArgs(new object[] { mExternal._portsList[i].Index, true, true }));
            }
            // generate specific signals for each port
            for (int n = 0; n < mExternal._portsCount; n++)
            {
                InitializeBroadcastSignals(mExternal._portsList[n]);
            }

            // generate binary inputs signals if enabled
            if (JalvirixOem.DALIBinaryInputsEnabled)
            {
                for (int i = 0; i < mExternal._portsCount; i++)
                {
                    // Unlike the port reset above, the event argument here carries the loop
                    // position i, not the port's Index property.
                    InitializeBinaryInputs(mExternal._portsList[i].BinaryInputs, new MyEventArgs(new object[] { i }));
                }
            }

            // Runs last, when the new lists are complete, so the search can find the new position
            // of each old object.
            RestoreUserConfig(_userMBSObjects, _userDALIObjects);
        }

        /// <summary>
        /// For each old pair at position i, finds the first new DALI object with the same ECG,
        /// group, binary-input and port index, signal index and type. It then copies only isEnabled
        /// onto a copy of the new MBS object at that position. Old objects with no match are
        /// dropped, and new ones keep their defaults. The found index is used for both
        /// mExternal._dlObjects and mInternal.MbsObjects, so those two lists must stay parallel.
        /// </summary>
        void RestoreUserConfig(List<MbsObject> _userMBSObjects, List<DaliObject> _userDALIObjects)
        {
            // restore previous useful & correct values
            int i = 0;
            // The loop is bounded by the MBS snapshot count but also indexes the DALI snapshot, so
            // the DALI snapshot must have at least as many entries.
            while (i < _userMBSObjects.Count)
            {
                // The lambda captures i. FindIndex runs it right away, before ++i, so each search
                // sees the current pair.
                Predicate<DaliObject> predicate = x =>
                    x.EcgIndex == _userDALIObjects[i].EcgIndex &&
                    x.GroupIndex == _userDALIObjects[i].GroupIndex &&
                    x.BiIndex == _userDALIObjects[i].BiIndex &&
                    x.PortIndex == _userDALIObjects[i].PortIndex &&
                    x.SignalIndex == _userDALIObjects[i].SignalIndex &&
                    x.Type == _userDALIObjects[i].Type;
                int index = mExternal._dlObjects.FindIndex(predicate);
                if (index != -1)
                {
                    // The copy is written back into the same slot, so all other fields of the
                    // regenerated object are kept.
                    MbsObject mbsO = new MbsObject(mInternal.MbsObjects[index]);
                    mbsO.isEnabled = _userMBSObjects[i].isEnabled;
                    mInternal.MbsObjects[index] = mbsO;
                }
                ++i;
            }
        }

        /// <summary>
        /// Rebuilds the shared conversion tables: operations and filters are cleared, then five
        /// operations are added with ids 0 to 4 in that order. Four are ARITH and one is SCALE.
        /// Remappings are cleared and left empty.
        /// </summary>
        private void InitializeConversions()
        {
            // init operations
            mOperations.Clear();
            mFilters.Clear();
            mOperations.Add(JalvirixConversion.CreateConversion(0, ConversionType.ARITH, 0, 2, 0, 0));
            mOperations.Add(JalvirixConversion.CreateConversion(1, ConversionType.ARITH, 0, 0.5f, 0, 0));
            mOperations.Add(JalvirixConversion.CreateConversion(2, ConversionType.ARITH, 0, 0.25f, 0, 0));
            mOperations.Add(JalvirixConversion.CreateConversion(3, ConversionType.SCALE, 0, 100, 0, 254));
            mOperations.Add(JalvirixConversion.CreateConversion(4, ConversionType.ARITH, 0, 4, 0, 0));
            // init remapping
            mRemappings.Clear();
        }

        /// <summary>
        /// Decides whether a border is drawn between row cfgID and row lastIndex. It returns true
        /// only when the ECG, group or binary-input index changes, which visually groups rows of
        /// the same device. cfgID equal to the object count (one past the end) returns false. Any
        /// exception, such as an out-of-range lastIndex, is logged and also returns false.
        /// </summary>
        public override bool IncludeTableBorder(int cfgID, int lastIndex)
        {
            try
            {
                if (cfgID == mExternal._dlObjects.Count)
                    return false;

                if (mExternal._dlObjects[cfgID].EcgIndex != mExternal._dlObjects[lastIndex].EcgIndex ||
                    mExternal._dlObjects[cfgID].GroupIndex != mExternal._dlObjects[lastIndex].GroupIndex ||
                    mExternal._dlObjects[cfgID].BiIndex != mExternal._dlObjects[lastIndex].BiIndex)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError(e);
            }

            return false;
        }

        /// <summary>
        /// Internal rows are checked entirely by mInternal; this override only forwards the call
        /// and its ref flag.
        /// </summary>
        public override DataGridViewRow CheckInternalRow(DataGridViewRow tempDataRow, int indexChanged, ref bool isCorrect)
        {
            return mInternal.CheckThisRow(tempDataRow, indexChanged, ref isCorrect);
        }

        public override DataGridViewRow CheckExternalRow(DataGridViewRow tempDataRow, int indexChanged, ref bool isCorrect)
        {
            return mExternal.CheckThisRow(tempDataRow, indexChanged, ref isCorrect);
        }

        /// <summary>
        /// The grid puts the internal columns first and the external columns after them. An
        /// external column is shifted by the internal count before checking. For example, with 10
        /// internal columns, colIndex 12 is checked as external column 2. Columns beyond both
        /// ranges pass with an empty message. The row-validation output is discarded.
        /// </summary>
        public override bool ValidateCell(int colIndex, object formattedValue, out string errorMessage)
        {
            // The out parameter must be set on every path, including the final return true that
            // does no check.
            errorMessage = "";
            RowValidation nullVal;
            if (colIndex < mInternal.columnsCount)
            {
                return mInternal.CheckAllowedValue(colIndex, formattedValue, out errorMessage, out nullVal);
            }
            else if (colIndex >= mInternal.columnsCount && colIndex < mInternal.columnsCount + mExternal.columnsCount)
            {
                return mExternal.CheckAllowedValue(colIndex - mInternal.columnsCount, formattedValue, out errorMessage, out nullVal);
            }
            return true;
        }

        /// <summary>
        /// Reports whether a signal spec index is generated for the given address mode. FIXED and
        /// CUSTOM share one list; V4_COMP allows only 1, 5, 6, 15, 31, 6400, 6414, 6800 and 6814.
        /// Any other mode, or any index not listed, gives false. So 31 is enabled under V4_COMP but
        /// not under FIXED, although GetAllowedValues has text for it.
        /// </summary>
        private bool GetEnabledSignal(MBSAddressMode addressMode, int signalSpecIndex)
        {
            switch (addressMode)
            {
                case MBSAddressMode.FIXED:
                case MBSAddressMode.CUSTOM:
                    switch (signalSpecIndex)
                    {
                        case 1: return true;

                        case 4: return true;
                        case 5: return true;
                        case 6: return true;
                        case 7: return true;
                        case 8: return true;
                        case 9: return true;
                        case 10: return true;
                        case 11: return true;
                        case 12: return true;
                        case 13: return true;
                        case 14: return true;
                        case 15: return true;
                        case 16: return true;
                        case 17: return true;
                        case 18: return true;
                        case 19: return true;
                        case 20: return true;
                        case 21: return true;
                        case 22: return true;
                        case 23: return true;
                        case 24: return true;
                        case 25: return true;
                        case 26: return true;
                        case 27: return true;
                        case 28: return true;
                        case 29: return true;
                        case 30: return true;

                        case 6400: return true;
                        case 6401: return true;
                        case 6402: return true;
                        case 6403: return true;
                        case 6404: return true;
                        case 6405: return true;
                        case 6406: return true;
                        case 6407: return true;
                        case 6408: return true;
                        case 6409: return true;
                        case 6410: return true;
                        case 6411: return true;
                        case 6412: return true;
                        case 6413: return true;

                        case 6800: return true;
                        case 6801: return true;
                        case 6802: return true;
                        case 6803: return true;
                        case 6804: return true;
                        case 6805: return true;
                        case 6806: return true;
                        case 6807: return true;
                        case 6808: return true;
                        case 6809: return true;
                        case 6810: return true;
                        case 6811: return true;
                        case 6812: return true;
                        case 6813: return true;

                        case 14001: return true;

                        case 14000: return true;
                    };
                    // Breaking out instead of returning sends every unlisted index to the final
                    // return false.
                    break;
                case MBSAddressMode.V4_COMP:
                    switch (signalSpecIndex)
                    {
                        case 1: return true;
                        case 5: return true;
                        case 6: return true;
                        case 15: return true;
                        case 31: return true;

                        case 6400: return true;
                        case 6414: return true;

                        case 6800: return true;
                        case 6814: return true;
                    };
                    break;
            }
            return false;
        }

        /// <summary>
        /// When HideDisabledRows is set, a row is shown only if mExternal reports its DALI object's
        /// device as enabled. Otherwise visibility is set back to true, so turning the option off
        /// shows rows hidden earlier again.
        /// </summary>
        internal override void ApplyRowVisualization(DataGridViewRow row, int objCfgId)
        {
            if (HideDisabledRows)
            {
                row.Visible = mExternal.IsEnabledDevice(mExternal._dlObjects[objCfgId]);
            }
            else
            {
                row.Visible = true;
            }
        }
    }
}
