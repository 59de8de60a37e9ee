/*
 * Builds the BACnet/DALI signal lists again when a project was saved by an older version of the
 * application, keeping the user's BACnet settings. It also provides the allowed-value texts,
 * conversion entries and state texts those signals use, plus grid validation, table borders and
 * row visibility. RecreateSignals drives the rebuild: it resets the conversion and state-text
 * tables, snapshots and clears the BACnet and DALI object lists, regenerates the objects port by
 * port, and then copies the saved user settings back onto matching objects. The internal BACnet
 * list and the external DALI list are treated as index-aligned throughout, so entry n of one
 * belongs to entry n of the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using QuameTix.Enums;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.Internal;
using QuameTix.Protocols.DALI;
using QuameTix.Protocols.DALI.External;

namespace QuameTix.Projects
{
    public partial class ProjectBacnetDali : Project
    {
        /// <summary>
        /// Maps a signal spec index to the human-readable range or bit layout shown to the user;
        /// unknown indexes fall to the default and yield an empty string, so callers get no text
        /// rather than an exception. The failSignalMode argument only matters for index 0.
        /// </summary>
        private string GetAllowedValues(int signalSpecIndex, DALIFailSignalMode failSignalMode = DALIFailSignalMode.COMM_BALLAST)
        {
            switch (signalSpecIndex)
            {
                // With COMM only communication errors raise the signal, so the text for 1 omits
                // ballast/lamp failure; any other mode, including the COMM_BALLAST default, gets
                // the longer text.
                case 0: return (failSignalMode == DALIFailSignalMode.COMM) ? "[0-OK, 1-Comm. Error]" : "[0-OK, 1-Comm. Error or Ballast/Lamp Failure]";
                case 1: return "[0-Update Finished, 1-Trigger Update]";
                case 2: return "[b7-PwrCycle, b6-MissShAdd, b5-ResetSt, b4-FadeRun, b3-BallLimErr, b2-LampPwrOn, b1-LampFail, b0-BallFail]";
                case 3: return "[0 to 100 %]";
                case 4: return "[0-Fluorescent, 1-Emergency, 2 Discharge, 3-Halogen, 4-Incandescent, 5-Digital signal, 6-LED, 7-Switching, 8-Colour Control]";
                case 5: return "[0 to 100 %]";
                case 6: return "[0 to 100 %]";
                case 7: return "[0 to 100 %]";
                case 8: return "[0 to 100 %]";
                case 9: return "[0 to 100 %]";
                case 10: return "[0 to 15]";
                case 11: return "[1 to 15]";
                case 12: return "[0 to 100 %]";
                case 13: return "[0-Off; 1-100 %]";
                case 14: return "[0-Step Down, 1-Step Up]";
                case 15: return "[1-Recall Min Level]";
                case 16: return "[1-Recall Max Level]";
                case 17: return "[0 to 15]";
                case 18: return "[0 to 15]";

                // Case order inside a switch has no effect, so 105 and 106 sit here beside the
                // other 0 to 15 entries without changing any lookup.
                case 19: return "[0 to 15]";
                case 105: return "[0 to 15]";
                case 106: return "[0 to 15]";
                case 20: return "[0 to 15]";
                case 21: return "[1 to 15]";
                case 22: return "[0 to 100 %]";
                case 23: return "[0 to 100 %]";
                case 24: return "[0 to 100 %]";
                case 25: return "[0 to 100 %]";
                case 26: return "[1 to 254 hours]";
                case 27: return "[b7-FunctFail, b6-DurFail, b5-DurTestDelay, b4-FunctTestDelay, b3-EmLampFail, b2-BattFail, b1-BattDurFail, b0-CircFail]";
                case 28: return "[b7-HardSwOn, b6-HardInhibit, b5-DurTestProg, b4-FunctTestProg, b3-ExtdEmMode, b2-EmMode, b1-NormMode, b0-RestMode]";
                case 29: return "[b7-PhysicSel, b6-Ident, b5-DurTestPend, b4-FunctTestPend, b3-BattFull, b2-DurTestDone, b1-FunctTestDone, b0-InhibitMode]";
                case 30: return "[0 to 100 %]";
                case 31: return "[0 to 16384 hours]";
                case 32: return "[0 to 16384 hours]";
                case 33: return "[0-Disabled, 1 to 255 days]";
                case 34: return "[0-Disabled, 1 to 97 weeks]";
                case 35: return "[0 to 255 days]";
                case 36: return "[0 to 127,5 minutes]";
                case 37: return "[0 to 510 minutes]";
                case 38: return "[0 to 1016 hours]";
                case 39: return "[0 to 100 %]";
                case 40: return "[0 to 100 %]";
                case 41: return "[0 to 100 %]";
                case 42: return "[0 to 510 minutes]";
                case 43: return "[b7-RelightRestSup, b6-PhysicSelSup, b5-HardInSup, b4-AdjsEmLvl, b3-AutoTestCap, b2-SwitchMainCG, b1-MainCG, b0-IntegralEmCG]";
                case 44: return "[0 to 254 hours]";
                case 45: return "[1-Extinguish Lamp]";
                case 46: return "[1-Start Inhibit mode]";
                case 47: return "[1-Cancel Inhibit Mode]";
                case 48: return "[1-Start Function Test]";
                case 49: return "[1-Start Duration Test]";
                case 50: return "[1-Stop Function/Duration Test]";
                case 51: return "[1-Reset Function Flag]";
                case 52: return "[1-Reset Duration Flag]";
                case 53: return "[1-Lamp Emergency Time Reset]";
                case 54: return "[0 to 255 days]";
                case 55: return "[0 to 127,5 minutes]";
                case 56: return "[0-Disabled, 1 to 255 days]";
                case 57: return "[0-Disabled, 1 to 97 weeks]";
                case 58: return "[0 to 100 %]";
                case 59: return "[b7-RefMeasurFail, b6-ThermLightLvl, b5-ThermShut, b4-CurrProtAct, b3-LoadInc, b2-LoadDec, b1-OpenC, b0-ShortC]";
                case 60: return "[b3-dcSuppPoss, b2-acSuppPoss, b1-LEDModInt, b0-LEDPowerSInt]";
                case 61: return "[0-Standard Logarithmic Dim Curve, 1-Linear Dim Curve]";
                case 62: return "[b3-HighCurrPulMod, b2-OutCurrContr, b1-AMModePoss, b0-PWMModePoss]";
                case 63: return "[b7-PhysicSelSupp, b6-LightLvlRedReq, b5-ThermShutReq, b4-CurrProtActReq, b3-LoadIncReq, b2-LoadDecReq, b1-OpenCQ, b0-ShortCQ]";
                case 64: return "[0-No, 1-Yes]";
                case 65: return "[0-Disabled, 1-Enabled]";
                case 66: return "[b4-NonLogDimCurveAct, b3-HighCurrPulModeAct, b2-OutCurrContr, b1-AMModeAct, b0-PWMModeAct]";
                case 67: return "[0 to 27]";
                case 68: return "[0 to 27]";
                case 69: return "[1-Trigger DALI Power Referencing]";
                case 70: return "[0-Disable, 1-Enable]";
                case 71: return "[0-Standard Logarithmic Dim Curve, 1-Linear Dim Curve]";
                case 72: return "[0 to 27]";
                case 73: return "[0 to 100 %]";
                case 74: return "[0-Off; 1-100 %]";
                case 75: return "[0-Step Down, 1-Step Up]";
                case 76: return "[1-Recall Min Level]";
                case 77: return "[1-Recall Max Level]";
                case 78: return "[0 to 15]";
                case 79: return "[0 to 15]";
                case 80: return "[0 to 15]";
                case 81: return "[0 to 15]";
                case 82: return "[1 to 15]";
                case 83: return "[0 to 100 %]";
                case 84: return "[0 to 100 %]";
                case 85: return "[0 to 100 %]";
                case 86: return "[0 to 100 %]";
                case 87: return "[0-Stopped, 1-Running]";
                case 88: return "[0-Stop, 1-Start]";
                case 89: return "[0 to 100 %]";
                case 90: return "[0-Off; 1-100 %]";
                case 91: return "[0-Step Down, 1-Step Up]";
                case 92: return "[1-Recall Min Level]";
                case 93: return "[1-Recall Max Level]";
                case 94: return "[0 to 15]";
                case 95: return "[0 to 15]";
                case 96: return "[0 to 15]";
                case 97: return "[0 to 15]";
                case 98: return "[1 to 15]";
                case 99: return "[0 to 100 %]";
                case 100: return "[0 to 100 %]";
                case 101: return "[0 to 100 %]";
                case 102: return "[0 to 100 %]";
                case 103: return "[0-Stopped, 1-Running]";
                case 104: return "[0-Stop, 1-Start]";
                // The four labels match multi-state text entry 0 built in InitializeStateTexts,
                // where the values 0..3 become these states.
                case 107: return "[0, 1, 2, 3] - [Vacant + No Mov, Vacant + Mov, Occupied + No Mov, Occupied + Mov]";
                case 108: return "TBD - Lux?";

                default: return "";
            }
        }

        /// <summary>
        /// Builds the tooltip for an external grid row from the DALI object at objIndex, taking its
        /// text from JalvirixDali.GetSignalAllowedValues with the object's signal index and type,
        /// not from GetAllowedValues above. An objIndex outside the list throws, because _dlObjects
        /// is a List.
        /// </summary>
        public override string GetExternalDiagnosticTooltip(int objIndex)
        {
            DaliObject daliObj = new DaliObject(mExternal._dlObjects[objIndex]);

            return JalvirixDali.GetSignalAllowedValues(daliObj.SignalIndex, daliObj.Type);
        }

        public override bool NeedRecreateSignals(Version projVersion)
        {
            if (projVersion == new Version("0.0.0.0") || projVersion < new Version(Application.ProductVersion))  return true;

            // All good?
            return false;
        }
        /// <summary>
        /// Regenerates every generated signal for the current port configuration and keeps the
        /// user's BACnet settings where an object with the same identity still exists.
        /// </summary>
        public override void RecreateSignals(Version projVersion)
        {
            // The conversion and state-text tables are rebuilt first so the objects created for
            // each port below can use them.
            InitializeConversions();
            InitializeStateTexts();

            // ToList takes copies of both lists before they are cleared; without these snapshots
            // the user configuration would be lost by the Clear calls.
            List<BACNetSrvObject> _userBACObjects = mInternal.BacObjects.ToList();
            List<DaliObject> _userDALIObjects = mExternal._dlObjects.ToList();

            mInternal.BacObjects.Clear();
            mExternal._dlObjects.Clear();

            for (int i = 0; i < mExternal._portsCount; i++)
            {
                // Each port is initialized from its own index, and the boolean flags passed in
                // MyEventArgs are set to true.
                InitializeSinglePort(mExternal._portsList[i], new MyEventArgs(mExternal._portsList[i].Index, true, true));
            }

            // Broadcast signals are added in a second pass, only after the per-port signals of all
            // ports exist.
            for (int x = 0; x < mExternal._portsCount; x++)
            {
                InitializeBroadcastSignals(mExternal._portsList[x]);
            }

            // Restore all 'User modified' configurations
            RestoreUserConfig(_userBACObjects, _userDALIObjects);
        }
        /// <summary>
        /// Copies user-edited BACnet settings from the old snapshot onto the rebuilt objects. It
        /// relies on both snapshots being index-aligned, so entry i of the BACnet list describes
        /// entry i of the DALI list, and on the rebuilt lists being aligned the same way.
        /// </summary>
        private void RestoreUserConfig(List<BACNetSrvObject> _userBACObjects, List<DaliObject> _userDALIObjects)
        {
            for (int i = 0; i < _userBACObjects.Count; i++)
            {
                // An old object matches a rebuilt one only if ECG, group, port, signal index and
                // type are all equal. FindIndex returns the first match, so with duplicate keys
                // only the first rebuilt object is updated, and old objects with no match are
                // dropped.
                int objFoundIndex = mExternal._dlObjects.FindIndex(x => x.EcgIndex == _userDALIObjects[i].EcgIndex && x.GroupIndex == _userDALIObjects[i].GroupIndex && x.PortIndex == _userDALIObjects[i].PortIndex && x.SignalIndex == _userDALIObjects[i].SignalIndex && x.Type == _userDALIObjects[i].Type);

                if (objFoundIndex != -1)
                {
                    // A new BACNetSrvObject is built from the rebuilt entry, so every property
                    // except the four copied below keeps its freshly generated value.
                    BACNetSrvObject _bacObj = new BACNetSrvObject(mInternal.BacObjects[objFoundIndex]);

                    _bacObj.Active = _userBACObjects[i].Active;
                    _bacObj.RelinquishDefault = _userBACObjects[i].RelinquishDefault;
                    _bacObj.Cov = _userBACObjects[i].Cov;
                    _bacObj.NcConfig = _userBACObjects[i].NcConfig;

                    // Writing the object back at the same index keeps the BACnet and DALI lists
                    // aligned.
                    mInternal.BacObjects[objFoundIndex] = _bacObj;
                }
            }
        }

        /// <summary>
        /// Resets the conversion table to five entries whose ids 0 to 4 follow their position in
        /// the list. The filter and remapping tables are cleared and nothing is added to them.
        /// </summary>
        private void InitializeConversions()
        {
            mOperations.Clear();
            mFilters.Clear();

            mOperations.Add(JalvirixConversion.CreateConversion(0, ConversionType.ARITH, 0, 2, 0, 0));
            mOperations.Add(JalvirixConversion.CreateConversion(1, ConversionType.ARITH, 0, 0.5f, 0, 0));
            mOperations.Add(JalvirixConversion.CreateConversion(2, ConversionType.ARITH, 0, 0.25f, 0, 0));
            // The only SCALE entry; the other four entries are ARITH conversions that differ only
            // in their second numeric argument.
            mOperations.Add(JalvirixConversion.CreateConversion(3, ConversionType.SCALE, 0, 100, 0, 254));
            mOperations.Add(JalvirixConversion.CreateConversion(4, ConversionType.ARITH, 0, 4, 0, 0));

            mRemappings.Clear();
        }
        /// <summary>
        /// Rebuilds the BACnet state-text tables. The multi-state list holds one four-state entry,
        /// and the binary list holds ids 0 to 18 in order.
        /// </summary>
        private void InitializeStateTexts()
        {
            mInternal.MultiStateValues.Clear();
            mInternal.MultiStateValues.Add(JalvirixBACnet.CreateMxStateText(0, 4, new string[] { "Vacant + No Mov", "Vacant + Mov", "Occupied + No Mov", "Occupied + Mov" }, ""));

            mInternal.BinaryStateValues.Clear();
            // The texts for entry 0 and entry 1 match those of signal indexes 0 and 1 in
            // GetAllowedValues.
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(0, "OK", "Ballast / Lamp Failure", ""));
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(1, "Update Finished", "Trigger Update", ""));
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(2, "Off", "100 %", ""));
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(3, "Step Down", "Step Up", ""));
            // Entries with an empty first text belong to command signals whose only allowed value
            // is 1, such as Recall Min Level, so the 0 state has no label.
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(4, "", "Recall Min Level", ""));
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(5, "", "Recall Max Level", ""));
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(6, "", "Extinguish Lamp", ""));
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(7, "", "Start Inhibit Mode", ""));
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(8, "", "Cancel Inhibit Mode", ""));
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(9, "", "Start Function Test", ""));
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(10, "", "Start Duration Test", ""));
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(11, "", "Stop Func/Dur Test", ""));
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(12, "", "Reset Function Flag", ""));
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(13, "", "Reset Duration Flag", ""));
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(14, "", "Lamp Emg Time Reset", ""));
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(15, "Std Log Dim Curve", "Linear Dim Curve", ""));
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(16, "No", "Yes", ""));
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(17, "Disabled", "Enabled", ""));
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(18, "", "Trigger Pwr Ref", ""));
        }

        /// <summary>
        /// Decides whether a border is drawn between rows cfgID and lastIndex. Any difference in
        /// ECG, group, input device or Bi index means a new device block starts, so the result is
        /// true.
        /// </summary>
        public override bool IncludeTableBorder(int cfgID, int lastIndex)
        {
            try
            {
                // cfgID equal to the list count is one past the last row, and no border is drawn
                // there.
                if (cfgID == mExternal._dlObjects.Count) return false;

                if (
                        mExternal._dlObjects[cfgID].EcgIndex != mExternal._dlObjects[lastIndex].EcgIndex ||
                        mExternal._dlObjects[cfgID].GroupIndex != mExternal._dlObjects[lastIndex].GroupIndex ||
                        mExternal._dlObjects[cfgID].InputDeviceIndex != mExternal._dlObjects[lastIndex].InputDeviceIndex ||
                        mExternal._dlObjects[cfgID].BiIndex != mExternal._dlObjects[lastIndex].BiIndex
                   )
                    return true;

                return false;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Row checking is delegated to the internal (BACnet) table; the external (DALI)
        /// counterpart below works the same way.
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
        /// The grid's column indexes cover the internal columns first and then the external ones.
        /// For example, with 10 internal columns, colIndex 12 is checked as external column 2.
        /// </summary>
        public override bool ValidateCell(int colIndex, object formattedValue, out string errorMessage)
        {
            errorMessage = "";

            RowValidation _result;
            if (colIndex < mInternal.columnsCount)
            {
                // The RowValidation result is discarded; only the pass/fail return value and the
                // message reach the caller.
                return mInternal.CheckAllowedValue(colIndex, formattedValue, out errorMessage, out _result);
            }
            else if ((colIndex >= mInternal.columnsCount) && (colIndex < (mInternal.columnsCount + mExternal.columnsCount)))
            {
                return mExternal.CheckAllowedValue(colIndex - mInternal.columnsCount, formattedValue, out errorMessage, out _result);
            }

            // Columns beyond both tables are not checked and count as valid, with an empty
            // message.
            return true;
        }

        internal override void AddSpecificExcelWorksheets(XLWorkbook _workBookClosed)
        {
            // Only the internal table adds its own worksheet to the workbook.
            mInternal.GetExcelSheet(_workBookClosed);
        }
        /// <summary>
        /// Shows or hides a grid row according to the HideDisabledRows setting.
        /// </summary>
        internal override void ApplyRowVisualization(DataGridViewRow row, int objCfgId)
        {
            if (HideDisabledRows)
            {
                // When hiding is on, row visibility follows whether the DALI object at objCfgId
                // belongs to an enabled device; objCfgId must be a valid list index.
                row.Visible = mExternal.IsEnabledDevice(mExternal._dlObjects[objCfgId]);
            }
            else
            {
                row.Visible = true;
            }
        }
    }
}
