/*
 * Manages the DALI side of a KNX–DALI project and keeps it in step with the KNX object list. The
 * delete helpers remove the DALI objects for one ECG, one group or one port's broadcast signals.
 * GetAllowedValues turns a signal spec index into a display string of permitted values. When
 * NeedRecreateSignals reports an older or unset project version, RecreateSignals snapshots both
 * object lists, clears them, rebuilds conversions, ports and broadcast signals, then copies the
 * user's KNX settings back onto matching new objects. The grid hooks send validation and row
 * checks to the internal KNX side or the external DALI side, depending on which block of columns
 * holds the cell. mInternal._knxObjects and mExternal._dlObjects are treated as parallel lists, so
 * one position refers to one KNX/DALI pair.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using QuameTix.Protocols.DALI;
using QuameTix.Protocols.KNX;

namespace QuameTix.Projects
{
    public partial class ProjectKnxDali : Project
    {
        /// <summary>
        /// Removes every DALI object on the given port whose EcgIndex matches. With the default
        /// index of -1 the ECG's own Index is used. When a caller passes an explicit index, newECG
        /// is never read. For example, DeleteECGSignals(0, ecg) with ecg.Index 3 deletes all
        /// objects with EcgIndex 3 on port 0.
        /// </summary>
        private void DeleteECGSignals(int portIndex, DaliEcg newECG, int index = -1)
        {
            if (index == -1)
            {
                index = newECG.Index;
            }
            // The matches are copied into a separate list before deleting, so the loop never
            // enumerates _dlObjects while DeleteObject changes it. Going from the highest ConfigID
            // down means that, if a deletion renumbers the entries after it, the IDs still waiting
            // in the list are not shifted.
            List<Protocols.DALI.DaliObject>  objectsToBeDeleted = mExternal._dlObjects.Where(x => x.EcgIndex == index && x.PortIndex == portIndex).ToList().OrderByDescending(x => x.ConfigID).ToList();
            foreach (Protocols.DALI.DaliObject item in objectsToBeDeleted)
            {
                DeleteObject(item.ConfigID);
            }
        }

        /// <summary>
        /// Same pattern as the ECG case, but it selects by signal type BDCAST rather than by index,
        /// so only that port's broadcast objects are removed, highest ConfigID first.
        /// </summary>
        private void DeleteBroadcastSignals(int portIndex)
        {
            List<Protocols.DALI.DaliObject> objectsToBeDeleted = mExternal._dlObjects.Where(x => x.Type == DaliSignalType.BDCAST && x.PortIndex == portIndex).ToList().OrderByDescending(x => x.ConfigID).ToList();
            foreach (Protocols.DALI.DaliObject item in objectsToBeDeleted)
            {
                DeleteObject(item.ConfigID);
            }
        }

        /// <summary>
        /// Matches on GroupIndex and port, so group must not be null. Deletion again runs from the
        /// highest ConfigID down, over a copied list.
        /// </summary>
        private void DeleteGroupSignals(int portIndex, DaliGroup group)
        {
            List<Protocols.DALI.DaliObject> objectsToBeDeleted = mExternal._dlObjects.Where(x => x.GroupIndex == group.Index && x.PortIndex == portIndex).ToList().OrderByDescending(x => x.ConfigID).ToList();
            foreach (Protocols.DALI.DaliObject item in objectsToBeDeleted)
            {
                DeleteObject(item.ConfigID);
            }
        }

        /// <summary>
        /// Function that maps a few signals with their custom list of allowed values.
        /// </summary>
        private string GetAllowedValues(int signalSpecIndex, DALIFailSignalMode failSignalMode = DALIFailSignalMode.COMM_BALLAST)
        {
            // The keys form four ranges: 0–93 with gaps, 6400–6415, 6800–6815 and 14000–14001. The
            // 6400 and 6800 blocks return the same texts in the same order. Any key not listed
            // falls to the default branch.
            switch (signalSpecIndex)
            {
                case 0:
                    // failSignalMode changes only the text for key 0; every other key ignores it.
                    // The default COMM_BALLAST adds the ballast/lamp failure wording to the 1
                    // value.
                    if (failSignalMode == DALIFailSignalMode.COMM_BALLAST)
                    {
                        return "[0-OK, 1-Comm. Error or Ballast/Lamp Failure]";
                    }
                    else
                    {
                        return "[0-OK, 1-Comm. Error]";
                    }
                case 4:
                    return "[0-Update Finished, 1-Trigger Update]";
                case 5:
                    // Bit-field texts list the bits from b7 down to b0, so the signal's value is
                    // read as a bitmask rather than a single choice.
                    return "[b7-PwrCycle, b6-MissShAdd, b5-ResetSt, b4-FadeRun, b3-BallLimErr, b2-LampPwrOn, b1-LampFail, b0-BallFail]";
                case 6:
                    return "[0 to 100 %]";
                case 7:
                    return "[0-Fluorescent, 1-Emergency, 2 Discharge, 3-Halogen, 4-Incandescent, 5-Digital signal, 6-LED, 7-Switching, 8-Colour Control]";
                case 8:
                    return "[0 to 100 %]";
                case 9:
                    return "[0 to 100 %]";
                case 10:
                    return "[0 to 100 %]";
                case 11:
                    return "[0 to 100 %]";
                case 12:
                    return "[0 to 100 %]";
                case 13:
                    return "[0 to 15]";
                case 14:
                    return "[1 to 15]";
                case 15:
                    return "[0 to 100 %]";
                case 16:
                    return "[0-Off; 1-100 %]";
                case 17:
                    return "[0-Step Down, 1-Step Up]";
                case 18:
                    return "[1-Recall Min Level]";
                case 19:
                    return "[1-Recall Max Level]";
                case 20:
                    return "[0 to 15]";
                case 21:
                    return "[0 to 15]";
                case 22:
                    return "[0 to 15]";
                case 23:
                    return "[0 to 15]";
                case 24:
                    return "[0 to 15]";
                case 25:
                    return "[0 to 15]";
                case 26:
                    return "[1 to 15]";
                case 27:
                    return "[0 to 100 %]";
                case 28:
                    return "[0 to 100 %]";
                case 29:
                    return "[0 to 100 %]";
                case 30:
                    return "[0 to 100 %]";
                case 35:
                    return "[1 to 254 hours]";
                case 42:
                    return "[b7-FunctFail, b6-DurFail, b5-DurTestDelay, b4-FunctTestDelay, b3-EmLampFail, b2-BattFail, b1-BattDurFail, b0-CircFail]";
                case 43:
                    return "[b7-HardSwOn, b6-HardInhibit, b5-DurTestProg, b4-FunctTestProg, b3-ExtdEmMode, b2-EmMode, b1-NormMode, b0-RestMode]";
                case 44:
                    return "[b7-PhysicSel, b6-Ident, b5-DurTestPend, b4-FunctTestPend, b3-BattFull, b2-DurTestDone, b1-FunctTestDone, b0-InhibitMode]";
                case 45:
                    return "[0 to 100 %]";
                case 46:
                    return "[0 to 16384 hours]";
                case 47:
                    return "[0 to 16384 hours]";
                case 48:
                    return "[0-Disabled, 1 to 255 days]";
                case 49:
                    return "[0-Disabled, 1 to 97 weeks]";
                case 50:
                    return "[0 to 255 days]";
                case 51:
                    return "[0 to 127,5 minutes]";
                case 52:
                    return "[0 to 510 minutes]";
                case 53:
                    return "[0 to 1016 hours]";
                case 54:
                    return "[0 to 100 %]";
                case 55:
                    return "[0 to 100 %]";
                case 56:
                    return "[0 to 100 %]";
                case 57:
                    return "[0 to 510 minutes]";
                case 58:
                    return "[b7-RelightRestSup, b6-PhysicSelSup, b5-HardInSup, b4-AdjsEmLvl, b3-AutoTestCap, b2-SwitchMainCG, b1-MainCG, b0-IntegralEmCG]";
                case 59:
                    return "[0 to 254 hours]";
                case 60:
                    return "[1-Extinguish Lamp]";
                case 61:
                    return "[1-Start Inhibit mode]";
                case 62:
                    return "[1-Cancel Inhibit Mode]";
                case 63:
                    return "[1-Start Function Test]";
                case 64:
                    return "[1-Start Duration Test]";
                case 65:
                    return "[1-Stop Function/Duration Test]";
                case 66:
                    return "[1-Reset Function Flag]";
                case 67:
                    return "[1-Reset Duration Flag]";
                case 68:
                    return "[1-Lamp Emergency Time Reset]";
                case 69:
                    return "[0 to 255 days]";
                case 70:
                    return "[0 to 127,5 minutes]";
                case 71:
                    return "[0-Disabled, 1 to 255 days]";
                case 72:
                    return "[0-Disabled, 1 to 97 weeks]";
                case 73:
                    return "[0 to 100 %]";
                case 80:
                    return "[b7-RefMeasurFail, b6-ThermLightLvl, b5-ThermShut, b4-CurrProtAct, b3-LoadInc, b2-LoadDec, b1-OpenC, b0-ShortC]";
                case 81:
                    return "[b3-dcSuppPoss, b2-acSuppPoss, b1-LEDModInt, b0-LEDPowerSInt]";
                case 82:
                    return "[0-Standard Logarithmic Dim Curve, 1-Linear Dim Curve]";
                case 83:
                    return "[b3-HighCurrPulMod, b2-OutCurrContr, b1-AMModePoss, b0-PWMModePoss]";
                case 84:
                    return "[b7-PhysicSelSupp, b6-LightLvlRedReq, b5-ThermShutReq, b4-CurrProtActReq, b3-LoadIncReq, b2-LoadDecReq, b1-OpenCQ, b0-ShortCQ]";
                case 85:
                    return "[0-No, 1-Yes]";
                case 86:
                    return "[0-Disabled, 1-Enabled]";
                case 87:
                    return "[b4-NonLogDimCurveAct, b3-HighCurrPulModeAct, b2-OutCurrContr, b1-AMModeAct, b0-PWMModeAct]";
                case 88:
                    return "[0 to 27]";
                case 89:
                    return "[0 to 27]";
                case 90:
                    return "[1-Trigger DALI Power Referencing]";
                case 91:
                    return "[0-Disable, 1-Enable]";
                case 92:
                    return "[0-Standard Logarithmic Dim Curve, 1-Linear Dim Curve]";
                case 93:
                    return "[0 to 27]";
                case 6400:
                    return "[0 to 100 %]";
                case 6401:
                    return "[0-Off; 1-100 %]";
                case 6402:
                    return "[0-Step Down, 1-Step Up]";
                case 6403:
                    return "[1-Recall Min Level]";
                case 6404:
                    return "[1-Recall Max Level]";
                case 6405:
                    return "[0 to 15]";
                case 6406:
                    return "[0 to 15]";
                case 6407:
                    return "[0 to 15]";
                case 6408:
                    return "[0 to 15]";
                case 6409:
                    return "[1 to 15]";
                case 6410:
                    return "[0 to 100 %]";
                case 6411:
                    return "[0 to 100 %]";
                case 6412:
                    return "[0 to 100 %]";
                case 6413:
                    return "[0 to 100 %]";
                case 6414:
                    return "[0-Stopped, 1-Running]";
                case 6415:
                    return "[0-Stop, 1-Start]";
                case 6800:
                    return "[0 to 100 %]";
                case 6801:
                    return "[0-Off; 1-100 %]";
                case 6802:
                    return "[0-Step Down, 1-Step Up]";
                case 6803:
                    return "[1-Recall Min Level]";
                case 6804:
                    return "[1-Recall Max Level]";
                case 6805:
                    return "[0 to 15]";
                case 6806:
                    return "[0 to 15]";
                case 6807:
                    return "[0 to 15]";
                case 6808:
                    return "[0 to 15]";
                case 6809:
                    return "[1 to 15]";
                case 6810:
                    return "[0 to 100 %]";
                case 6811:
                    return "[0 to 100 %]";
                case 6812:
                    return "[0 to 100 %]";
                case 6813:
                    return "[0 to 100 %]";
                case 6814:
                    return "[0-Stopped, 1-Running]";
                case 6815:
                    return "[0-Stop, 1-Start]";
                case 14000:
                    return "[0, 1, 2, 3] - [Vacant + No Mov, Vacant + Mov, Occupied + No Mov, Occupied + Mov]";
                case 14001:
                    return "[TBD - Lux?]";
                default:
                    return "";
            }
        }

        public override string GetExternalDiagnosticTooltip(int objIndex)
        {
            // Builds a copy of the DALI object at objIndex and asks JalvirixDali for the
            // allowed-values text, using its signal index and type. This method does not use the
            // local GetAllowedValues table. objIndex must be a valid position in _dlObjects.
            DaliObject tmpObject = new DaliObject(mExternal._dlObjects[objIndex]);
            return JalvirixDali.GetSignalAllowedValues(tmpObject.SignalIndex, tmpObject.Type);
        }

        public override bool NeedRecreateSignals(Version projVersion)
        {
            if (projVersion == new Version("0.0.0.0") || projVersion < new Version(Application.ProductVersion))
                return true;

            return false;
        }

        public override void RecreateSignals(Version projVersion)
        {
            // Conversions are reset first, so the rebuilt signals are created against a fresh
            // operation set.
            InitializeConversions();

            // Both lists are copied before they are cleared. Without this the user's enabled flags
            // and group addresses would be lost before RestoreUserConfig can read them.
            List<KnxComObject> _userKNXObjects = mInternal._knxObjects.ToList();
            List<DaliObject> _userDALIObjects = mExternal._dlObjects.ToList();

            mInternal._knxObjects.Clear();
            mExternal._dlObjects.Clear();

            // Every port is initialised in this first loop before any broadcast signals are
            // created in the second.
            for (int i = 0; i < mExternal._portsCount; i++)
            {
                InitializeSinglePort(mExternal._portsList[i], new MyEventArgs(mExternal._portsList[i].Index, true, true));
            }
            for (int i = 0; i < mExternal._portsCount; i++)
            {
                InitializeBroadcastSignals(mExternal._portsList[i]);
            }

            // Runs only after both lists are fully rebuilt, because it looks up the new positions
            // by key.
            RestoreUserConfig(_userKNXObjects, _userDALIObjects);
        }

        /// <summary>
        /// Function to set the new knx signals created with the values previously listened on the current project.
        /// </summary>
        /// <param name="_userKNXObjects"></param>
        /// <param name="_userDALIObjects"></param>
        private void RestoreUserConfig(List<KnxComObject> _userKNXObjects, List<DaliObject> _userDALIObjects)
        {
            // The loop runs over the KNX snapshot count but reads _userDALIObjects[i], so both
            // snapshots must be the same length and paired by position. Each old DALI object is
            // matched to a new one on ECG, group, port, signal index and type. FindIndex takes the
            // first match, and old signals with no match are dropped without notice.
            for (int i = 0; i < _userKNXObjects.Count; i++)
            {
                int tmpIdxObj = mExternal._dlObjects.FindIndex(x => x.EcgIndex == _userDALIObjects[i].EcgIndex && x.GroupIndex == _userDALIObjects[i].GroupIndex && x.PortIndex == _userDALIObjects[i].PortIndex && x.SignalIndex == _userDALIObjects[i].SignalIndex && x.Type == _userDALIObjects[i].Type);
                if (tmpIdxObj != -1)
                {
                    // The freshly created KNX object is copied and only the user-editable fields
                    // are carried over: enabled flag, sending and listening addresses, and the
                    // Ri/U/T/W/R flags. The rest comes from the new definition. The DALI match
                    // position is reused as the KNX index, relying on the parallel-list layout.
                    KnxComObject tmpKnxObj = new KnxComObject(mInternal._knxObjects[tmpIdxObj]);
                    tmpKnxObj.Enabled = _userKNXObjects[i].Enabled;
                    tmpKnxObj.SendingGA = _userKNXObjects[i].SendingGA;
                    tmpKnxObj.ListeningGAList = _userKNXObjects[i].ListeningGAList;
                    tmpKnxObj.Ri = _userKNXObjects[i].Ri;
                    tmpKnxObj.U = _userKNXObjects[i].U;
                    tmpKnxObj.T = _userKNXObjects[i].T;
                    tmpKnxObj.W = _userKNXObjects[i].W;
                    tmpKnxObj.R = _userKNXObjects[i].R;

                    mInternal._knxObjects[tmpIdxObj] = tmpKnxObj;
                }
            }
        }

        /// <summary>
        /// Function to set the conversions and remappings config.
        /// </summary>
        private void InitializeConversions()
        {
            // Clears operations and filters, then adds five conversions with IDs 0–4 in ascending
            // order. According to the existing notes, ID 1 halves a 0–200 percentage to 0–100 and
            // ID 3 rescales 0–254 onto 0–100.
            mOperations.Clear();
            mFilters.Clear();

            mOperations.Add(JalvirixConversion.CreateConversion(0, Enums.ConversionType.ARITH, 0, 2, 0, 0));
            mOperations.Add(JalvirixConversion.CreateConversion(1, Enums.ConversionType.ARITH, 0, 0.5f, 0, 0)); //Percentage from 0-200 to 0-100
            mOperations.Add(JalvirixConversion.CreateConversion(2, Enums.ConversionType.ARITH, 0, 0.25f, 0, 0)); //0 to 1020 hours (in 4 hours)
            mOperations.Add(JalvirixConversion.CreateConversion(3, Enums.ConversionType.SCALE, 0, 100, 0, 254)); //0-254 scaled to 0-100
            mOperations.Add(JalvirixConversion.CreateConversion(4, Enums.ConversionType.ARITH, 0, 4, 0, 0));

            // Remappings are cleared and nothing is added back, so after a rebuild no remapping is
            // configured.
            mRemappings.Clear();
        }

        /// <summary>
        /// Method that specifies if a row is the first of a new different ECG to change the border.
        /// </summary>
        /// <returns>Specifies if the border should be included.</returns>
        public override bool IncludeTableBorder(int cfgID, int lastIndex)
        {
            // Any exception, such as lastIndex falling outside _dlObjects, is logged and treated
            // as "no border".
            try
            {
                // A cfgID equal to Count points one past the last row. This returns before the
                // indexer can throw.
                if (cfgID == mExternal._dlObjects.Count)
                    return false;

                // A border starts a new visual block when the ECG, the group or the BiIndex
                // differs from the row at lastIndex. For example, a row with EcgIndex 2 after a
                // row with EcgIndex 1 returns true, while two rows of the same ECG, group and
                // BiIndex return false.
                if (mExternal._dlObjects[cfgID].EcgIndex != mExternal._dlObjects[lastIndex].EcgIndex || mExternal._dlObjects[cfgID].GroupIndex != mExternal._dlObjects[lastIndex].GroupIndex || mExternal._dlObjects[cfgID].BiIndex != mExternal._dlObjects[lastIndex].BiIndex)
                    return true;

                return false;
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError(e);
                return false;
            }
        }

        public override DataGridViewRow CheckInternalRow(DataGridViewRow tempDataRow, int indexChanged, ref bool isCorrect)
        {
            //KNX internal
            return mInternal.CheckThisRow(tempDataRow, indexChanged, ref isCorrect);
        }

        public override DataGridViewRow CheckExternalRow(DataGridViewRow tempDataRow, int indexChanged, ref bool isCorrect)
        {
            //DALI external
            return mExternal.CheckThisRow(tempDataRow, indexChanged, ref isCorrect);
        }

        public override bool ValidateCell(int colIndex, object formattedValue, out string errorMessage)
        {
            // Set before any branch, because the out parameter must be assigned even when the
            // column belongs to neither side. rowValid is filled by the checkers but not used
            // here.
            errorMessage = "";
            RowValidation rowValid;

            // Grid columns are laid out as internal KNX columns first, then external DALI columns.
            // For example, with 10 internal and 8 external columns, column 12 is checked as
            // external column 2, and column 18 or higher is accepted without a check.
            if (colIndex < mInternal.columnsCount)
            {
                return mInternal.CheckAllowedValue(colIndex, formattedValue, out errorMessage, out rowValid, null);
            }
            else if (colIndex >= mInternal.columnsCount && colIndex < (mInternal.columnsCount + mExternal.columnsCount))
            {
                return mExternal.CheckAllowedValue(colIndex - mInternal.columnsCount, formattedValue, out errorMessage, out rowValid, null);
            }

            return true;
        }

        internal override void ApplyRowVisualization(DataGridViewRow row, int objCfgId)
        {
            //Hide disabled rows
            if (HideDisabledRows)
            {
                // When disabled rows are hidden, visibility follows whether the DALI object's
                // device is enabled. objCfgId is used directly as a position in _dlObjects.
                row.Visible = mExternal.IsEnabledDevice(mExternal._dlObjects[objCfgId]);
            }
            else
            {
                row.Visible = true;
            }
        }

        /// <summary>
        /// A plain value holder that pairs a group address string with the ECG, group, port and
        /// signal indexes it belongs to, plus an instance index.
        /// </summary>
        struct GroupAddressDALI
        {
            public string groupAddress;
            public int ecgIdx;
            public int groupIdx;
            public int portIdx;
            public int signalIdx;

            public int instanceIndex;
        }
    }
}
