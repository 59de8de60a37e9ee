/*
 * Keeps two lists in step, one KNX communication object (mInternal) for each ME signal (mExternal)
 * at the same index, and sends each grid, form and console request to the KNX side or the ME side.
 * Signals are built per controller and per group from stored addresses. Their names and datapoint
 * types come from the signal enum or, by reflection, from the class's SIG_KNX_ME_ constants. Group
 * events from the external window delete and rebuild signals, resync both counts, then refresh the
 * grid and mark the project unsaved. Anything the user edits is written to AddressesStorer, and
 * RecreateSignals copies user settings back onto signals that are rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuameTix.Protocols;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.KNX.Internal.HVAC;
using QuameTix.Protocols.ME;
using JalvirixComm;

namespace QuameTix.Projects
{
    /// <summary>
    /// The rows, forms and communication of the KNX to ME project: the KNX object of each ME
    /// signal, the signals grid, the settings windows and the console lines. Each KNX object and
    /// the ME signal at the same position describe one signal.
    /// </summary>
    public partial class ProjectKnxMe : Project
    {
        /// <summary>
        /// The signals of a controller that belong to no group, in their KNX and ME order.
        /// </summary>
        private enum KnxSignalsFixedConfigMeKnx_BySite
        {
            /// <summary>
            /// GetSignalName and GetDPTString cast signalIdx to this enum, so the position of each
            /// member is its signal index, from 0 to 14. Reordering the members changes both the
            /// names and the types of existing signals.
            /// </summary>
            SBack_Error,
            Unit_running,
            SBack_SensorStatus_Room,
            SBack_OperatingMode,
            SBack_OperatingModeLegacy,
            SBack_AutoMode,
            SBack_HVACMode_BitControl,
            SBack_HVACMode_BitStatus,
            SBack_SetPoint_Control,
            SBack_SetPoint_Status,
            SBack_SetPointCoolingUpDownControl,
            SBack_SetPointHeatingUpDownControl,
            SBack_SetPointUpDownStatus_LS,
            SBack_SetPointStatus_LS,
            SBack_SpaceTemp_Status
        }

        /// <summary>
        /// The same constant is the DPT text given to each KNX object and a case label in
        /// GetAllowedValues, so editing one text changes both uses.
        /// </summary>
        private const string DPT_SWITCH = "1.001: switch";
        private const string DPT_ALARM = "1.005: alarm";
        private const string DPT_STEP = "1.007: step";
        private const string DPT_COOLHEAT = "1.100: cooling/heating";
        private const string DPT_PERCENT = "5.001: percentage (0..100%)";
        private const string DPT_COUNTER = "5.010: counter pulses (0..255)";
        private const string DPT_ERROR_CODE = "7.001: pulses";
        private const string DPT_TEMPERATURE = "9.001: temperature (ºC)";
        private const string DPT_TIME = "13.100: time lag (s)";
        private const string DPT_HVAC_MODE = "20.102: HVAC mode";
        private const string DPT_HVAC_CONTROL_MODE = "20.105: HVAC ContrMode";

        /// <summary>
        /// Maps each signal constant's value to a display name. It is static, so all projects share
        /// it, and GetSignalName fills it once, the first time a group signal is named.
        /// </summary>
        private static Dictionary<int, string> _groupSignalNames;

        #region KNX objects

        /// <summary>
        /// Creates the KNX object of a signal of a group (groupIdx) or of the controller itself
        /// (groupIdx -1). in_out: a status; active: enabled unless stored otherwise; data: update
        /// time; temp_value: virtual; temp_reset: general; actual: the index of the pair's operation
        /// (a remapping) the signal goes through, -1 none; defaultValue: that operation inverted (as
        /// conversionID and conversionInverted of KNX-Samsung's CreateKNXSMObject). The pair's table
        /// of operations and remappings (KNX-Samsung's InitializeConversions) is not in the code, so
        /// the object gets no operation: its index would point past the project's empty table.
        /// </summary>
        private void CreateKNXMEObject(int groupIdx, int g50Index, int signalIdx, int idx, bool in_out, bool active, int data,
            bool temp_value, bool temp_reset, int actual = -1, bool defaultValue = false)
        {
            // AddressesStorer is queried with the same three keys that StoreUserAddress saves
            // under (signal, group, controller), so an edit from the grid comes back here when the
            // signal is rebuilt.
            bool used = AddressesStorer.GetActiveFromUnit(active, signalIdx, groupIdx, g50Index);
            // A stored sending address wins; only a signal with nothing stored gets the address
            // computed by GetDefaultGAValue.
            string sendingGA = AddressesStorer.Contains(signalIdx, groupIdx, g50Index)
                ? AddressesStorer.GetAddress(signalIdx, groupIdx, g50Index)
                : GetDefaultGAValue(g50Index, groupIdx, signalIdx);
            string extraAddress = AddressesStorer.GetAddressExtraFromUnit("", signalIdx, groupIdx, g50Index, -1, false);
            string flags = AddressesStorer.GetAddressFlagsFromUnit("", signalIdx, groupIdx, g50Index, -1, false);
            // Default flags: a status object (in_out true) gets T and R, a control object gets W,
            // and U and Ri stay off. A non-empty stored flags string replaces all five.
            bool u = false, t = in_out, ri = false, w = !in_out, r = in_out;
            if (!string.IsNullOrEmpty(flags))
            {
                JalvirixKnx.GetFlagsFromString(flags, out u, out t, out ri, out w, out r);
            }
            // The datapoint type also selects the allowed-values hint passed to CreateKNXObject
            // through GetAllowedValues.
            string dpt = GetDPTString(groupIdx, signalIdx);

            //Default order group addresses: 3 = Priority Low; 0 = Communication Active
            mInternal.CreateKNXObject(idx, idx, dpt, GetSignalName(groupIdx, g50Index, signalIdx, in_out), u, t, ri, w, r, used,
                3, 0, data, sendingGA, extraAddress, true, temp_value, temp_reset, GetAllowedValues(dpt));
        }

        /// <summary>
        /// Group signals are named after their constant (SIG_KNX_ME_C_FANSPEED_ENUM4 gives
        /// "Control_FANSPEED ENUM4"), controller signals after their place in the controller.
        /// </summary>
        private string GetSignalName(int groupIdx, int g50Index, int signalIdx, bool isStatus)
        {
            // Controllers are numbered from 1 in names: g50Index 0 gives the prefix "C1 ".
            string prefix = "C" + (g50Index + 1) + " ";
            if (groupIdx == -1)
                return prefix + ((KnxSignalsFixedConfigMeKnx_BySite)signalIdx).ToString().Replace("SBack_", "Setback ").Replace('_', ' ');

            // The cache stays null until the first group signal is named, so the reflection runs
            // only once per process.
            if (_groupSignalNames == null)
            {
                _groupSignalNames = new Dictionary<int, string>();
                // Only public static literal fields (constants) count, and the SIG_KNX_ME_ALL_
                // constants are left out of the name table.
                foreach (FieldInfo field in typeof(ProjectKnxMe).GetFields(BindingFlags.Public | BindingFlags.Static)
                    .Where(f => f.IsLiteral && f.Name.StartsWith("SIG_KNX_ME_") && !f.Name.StartsWith("SIG_KNX_ME_ALL_")))
                {
                    // Skips the prefix plus two more characters: SIG_KNX_ME_C_FANSPEED_ENUM4 drops
                    // "SIG_KNX_ME_C_" and becomes "FANSPEED ENUM4". The (int) cast needs int
                    // constants. If two constants share a value, the one stored last wins, and
                    // that depends on the order reflection returns them.
                    _groupSignalNames[(int)field.GetValue(null)] = field.Name.Substring("SIG_KNX_ME_".Length + 2).Replace('_', ' ');
                }
            }
            string name;
            // An index with no constant leaves name null, and the concatenation treats null as
            // empty, so the result is a name such as "C1 G1 Control_".
            _groupSignalNames.TryGetValue(signalIdx, out name);
            // Groups are numbered from 1, so g50Index 0, groupIdx 1 and isStatus true give "C1 G2
            // Status_FANSPEED ENUM4".
            return prefix + "G" + (groupIdx + 1) + " " + (isStatus ? "Status_" : "Control_") + name;
        }

        /// <summary>
        /// The datapoint type that the kind of value of a signal takes.
        /// </summary>
        private string GetDPTString(int groupIdx, int signalIdx)
        {
            // Controller signals are typed by their enum member. Unit_running, the sensor status,
            // AutoMode and both HVAC bit signals fall to the default, switch.
            if (groupIdx == -1)
            {
                switch ((KnxSignalsFixedConfigMeKnx_BySite)signalIdx)
                {
                    case KnxSignalsFixedConfigMeKnx_BySite.SBack_Error: return DPT_ALARM;
                    case KnxSignalsFixedConfigMeKnx_BySite.SBack_OperatingMode: return DPT_HVAC_CONTROL_MODE;
                    case KnxSignalsFixedConfigMeKnx_BySite.SBack_OperatingModeLegacy: return DPT_COUNTER;
                    case KnxSignalsFixedConfigMeKnx_BySite.SBack_SetPoint_Control:
                    case KnxSignalsFixedConfigMeKnx_BySite.SBack_SetPoint_Status:
                    case KnxSignalsFixedConfigMeKnx_BySite.SBack_SetPointStatus_LS:
                    case KnxSignalsFixedConfigMeKnx_BySite.SBack_SpaceTemp_Status: return DPT_TEMPERATURE;
                    case KnxSignalsFixedConfigMeKnx_BySite.SBack_SetPointCoolingUpDownControl:
                    case KnxSignalsFixedConfigMeKnx_BySite.SBack_SetPointHeatingUpDownControl:
                    case KnxSignalsFixedConfigMeKnx_BySite.SBack_SetPointUpDownStatus_LS: return DPT_STEP;
                    default: return DPT_SWITCH;
                }
            }
            // Group signals are typed by keywords in the name, built with controller 0 and the
            // Control_ form, so the type never depends on controller or direction. Contains is
            // case-sensitive, so the mixed-case prefix "C1 Gn Control_" never matches an
            // upper-case keyword.
            string name = GetSignalName(groupIdx, 0, signalIdx, false);
            // The first matching test wins, so order matters. "FANSPEED ENUM4" has no HVAC and no
            // MODE but does have ENUM, so it becomes a counter. "MODE" also matches inside "MODEL"
            // and "HCMODE", so a name with ENUM and MODEL gets the control-mode type from the next
            // test.
            if (name.Contains("HVAC")) return DPT_HVAC_MODE;
            if (name.Contains("ENUM") && name.Contains("MODE")) return DPT_HVAC_CONTROL_MODE;
            if (name.Contains("ENUM") || name.Contains("LEGACY") || name.Contains("MODEL")) return DPT_COUNTER;
            if (name.Contains("SCALE")) return DPT_PERCENT;
            if (name.Contains("HCMODE")) return DPT_COOLHEAT;
            if (name.Contains("SETPOINT") || name.Contains("SPOINT") || name.Contains("TEMP")) return DPT_TEMPERATURE;
            if (name.Contains("GROUPERRCODE")) return DPT_ERROR_CODE;
            if (name.Contains("OPTIME")) return DPT_TIME;
            // && binds tighter than ||, so any name with ERR is an alarm, while a FILTER name is
            // an alarm only without RST and without DIS.
            if (name.Contains("ERR") || name.Contains("FILTER") && !name.Contains("RST") && !name.Contains("DIS")) return DPT_ALARM;
            return DPT_SWITCH;
        }

        /// <summary>
        /// Gives the hint text shown for a datapoint type. Step, counter, error code, time and both
        /// HVAC types get an empty string.
        /// </summary>
        private static string GetAllowedValues(string dpt)
        {
            switch (dpt)
            {
                case DPT_SWITCH: return "0-Off, 1-On";
                case DPT_ALARM: return "0-No alarm, 1-Alarm";
                case DPT_COOLHEAT: return "0-Cool, 1-Heat";
                case DPT_PERCENT: return "0..100%";
                case DPT_TEMPERATURE: return "ºC";
            }
            return "";
        }

        /// <summary>
        /// The ConfigID a new group's signals start at: after the signals of the controllers
        /// before it, of its controller and of the groups before it.
        /// </summary>
        private int CalculteIdToInsert(int selectedController, int groupIndex)
        {
            // With groupIndex -1 (the value EnableGroup passes for controller signals), this takes
            // only the signals of earlier controllers, unless some signal has a groupID below -1.
            List<MeObject> before = mExternal._meObjects.Where(x => x.g50ID < selectedController || (x.g50ID == selectedController && x.groupID < groupIndex)).ToList();
            // No earlier signals means the new block starts at ConfigID 0.
            if (before.Count == 0)
                return 0;
            // The position follows the highest earlier configID, not the count. For example, if
            // controller 0 holds configIDs 0 to 19, a block for controller 1 starts at 20.
            return before.Max(x => x.configID) + 1;
        }

        /// <summary>
        /// Pairs the old KNX and ME lists by index and stops at the shorter list. Each old signal
        /// is matched to a rebuilt one by controller, group, signalSpecIndex and signalIndex, never
        /// by position.
        /// </summary>
        private void RestoreUserConfig(List<KnxComObject> _userKNXObjects, List<MeObject> _userMEObjects)
        {
            for (int i = 0; i < _userKNXObjects.Count && i < _userMEObjects.Count; i++)
            {
                int idxNew = mExternal._meObjects.FindIndex(
                    x => x.g50ID == _userMEObjects[i].g50ID
                      && x.groupID == _userMEObjects[i].groupID
                      && x.signalSpecIndex == _userMEObjects[i].signalSpecIndex
                      && x.signalIndex == _userMEObjects[i].signalIndex);
                // A signal that is made again keeps what the user set on it.
                if (idxNew != -1)
                {
                    // Builds a new object from the rebuilt one and writes it back into the list.
                    // Only the enabled state, the addresses and the five flags come from the
                    // user's object, so the name, DPT and IDs stay as rebuilt.
                    KnxComObject knxObjTemp = new KnxComObject(mInternal._knxObjects[idxNew]);
                    knxObjTemp.Enabled = _userKNXObjects[i].Enabled;
                    knxObjTemp.SendingGA = _userKNXObjects[i].SendingGA;
                    knxObjTemp.ListeningGAList = _userKNXObjects[i].ListeningGAList;
                    knxObjTemp.Ri = _userKNXObjects[i].Ri;
                    knxObjTemp.U = _userKNXObjects[i].U;
                    knxObjTemp.T = _userKNXObjects[i].T;
                    knxObjTemp.W = _userKNXObjects[i].W;
                    knxObjTemp.R = _userKNXObjects[i].R;
                    mInternal._knxObjects[idxNew] = knxObjTemp;
                }
            }
        }

        #endregion

        #region Signals grid

        public override bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {
            // The mutex is held for the whole build, and the success path and the exception path
            // each release it once.
            updateSignalsMutex.WaitOne();
            List<DataGridViewRow> resultRows = new List<DataGridViewRow>();
            try
            {
                for (int i = 0; i < mInternal.objectsCount; i++)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    // KNX columns and ME columns of object i are filled into the same row, which
                    // matches the column order used by GetListVisibleCols and ValidateCell.
                    mInternal.PopulateRow(ref row, i);
                    mExternal.PopulateRow(ref row, i);
                    Color backColor = GetRowBackColor(i);
                    Color foreColor = GetRowForeColor(i);
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        cell.Style.BackColor = backColor;
                        cell.Style.ForeColor = foreColor;
                    }
                    resultRows.Add(row);
                    // Visibility is set after the colours, so a hidden disabled row still carries
                    // the disabled fore colour if it is shown again.
                    ApplyRowVisualization(row, i);
                    CheckThisRowSpecific(row, -1, resultRows.Count - 1);
                }
            }
            catch (Exception exception)
            {
                // On any exception the rows built so far are dropped and rows comes back null.
                errorMessage = Properties.Resources.message_errorDataGrid + exception.Message;
                rows = null;
                updateSignalsMutex.ReleaseMutex();
                return false;
            }
            rows = resultRows;
            errorMessage = "";
            updateSignalsMutex.ReleaseMutex();
            return true;
        }

        public override void UpdateObjectsFromRowInfo(DataGridViewRow oldDataRow, int rowIndex)
        {
            // The first cell holds the 1-based row number, so subtracting 1 gives the object index
            // in both lists.
            int i = Convert.ToInt32(oldDataRow.Cells[0].Value) - 1;
            DataGridViewRow newDataRow = new DataGridViewRow();
            // Only the KNX columns are copied into the row that is saved; the ME cells of the
            // edited row are not used here. Each value is assigned to its cloned cell explicitly.
            for (int j = 0; j < mInternal.GetInternalCols().Count; j++)
            {
                DataGridViewCell cell = (DataGridViewCell)oldDataRow.Cells[j].Clone();
                cell.Value = oldDataRow.Cells[j].Value;
                newDataRow.Cells.Add(cell);
            }
            mInternal.SaveThisRow(newDataRow, i);
            // The edit is also saved to AddressesStorer so that CreateKNXMEObject finds it when
            // the signal is rebuilt.
            StoreUserAddress(i);
        }

        private void StoreUserAddress(int idxConfig)
        {
            KnxComObject knxObject = mInternal._knxObjects[idxConfig];
            MeObject meObject = mExternal._meObjects[idxConfig];
            // The trailing -1 and false match the extra arguments CreateKNXMEObject uses when it
            // reads the address back.
            AddressesStorer.AddItem(meObject.signalSpecIndex, knxObject.SendingGA.AddressString, knxObject.Enabled, meObject.groupID, meObject.g50ID, -1, false,
                JalvirixKnx.GetListeningGAString(knxObject.ListeningGAList), JalvirixKnx.GetFlagsStringFromObject(knxObject));
        }

        /// <summary>
        /// Removes the signal from both lists and numbers the rest by their position again.
        /// </summary>
        public override void DeleteObject(int index)
        {
            // Both lists lose the same index, which keeps each KNX object paired with its ME
            // signal.
            mInternal._knxObjects.RemoveAt(index);
            mExternal._meObjects.RemoveAt(index);
            mInternal.objectsCount = mInternal._knxObjects.Count;
            mExternal.objectsCount = mExternal._meObjects.Count;
            // IDs are renumbered to list positions: deleting index 3 of 10 turns the old 4 to 9
            // into 3 to 8, on both sides.
            for (int i = 0; i < mInternal._knxObjects.Count; i++)
            {
                KnxComObject knxObject = new KnxComObject(mInternal._knxObjects[i]);
                knxObject.ConfigID = (short)i;
                knxObject.ExternalID = (short)i;
                mInternal._knxObjects[i] = knxObject;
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
            // Rows can never be removed from the grid; signals disappear only through group and
            // controller changes.
            return false;
        }

        public override bool IsVirtualRow(int index)
        {
            return mInternal._knxObjects[index].IsVirtual;
        }

        public override bool IsGeneralRow(int index)
        {
            return mInternal._knxObjects[index].IsGeneral;
        }

        public override Color GetRowForeColor(int objectIndex)
        {
            // A signal whose device is disabled is drawn in the disabled fore colour, while its
            // back colour comes from GetRowBackColor.
            if (!mExternal.IsEnabledDevice(mExternal._meObjects[objectIndex]))
                return JalvirixColors.FORE_CELL_DISABLED;
            return Color.Black;
        }

        internal override void ApplyRowVisualization(DataGridViewRow row, int objCfgId)
        {
            // A row is hidden only when HideDisabledRows is on and its device is disabled.
            row.Visible = !HideDisabledRows || mExternal.IsEnabledDevice(mExternal._meObjects[objCfgId]);
        }

        public override bool IncludeTableBorder(int cfgID, int lastIndex)
        {
            // A border is drawn where the group or controller changes from the previous row. There
            // is none for the first row (lastIndex below 0) or for an index past the list.
            if (cfgID >= mExternal._meObjects.Count || lastIndex < 0)
                return false;
            return mExternal._meObjects[cfgID].groupID != mExternal._meObjects[lastIndex].groupID
                || mExternal._meObjects[cfgID].g50ID != mExternal._meObjects[lastIndex].g50ID;
        }

        public override List<int> GetListVisibleCols()
        {
            List<int> columns = new List<int>();
            // ME column indexes are shifted by the KNX column count, so the grid lays out KNX
            // columns first and ME columns after them.
            mInternal.GetVisibleColumns(columns, 0);
            mExternal.GetVisibleColumns(columns, mInternal.columnsCount);
            return columns;
        }

        public override List<DataGridViewColumn> GetSpecificColumnHeaders()
        {
            List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
            // ConversionsEnabled always returns false here, so this list is always empty.
            if (ConversionsEnabled())
                columns.AddRange(JalvirixConversion.GetColumnHeaders());
            return columns;
        }

        public override string GetButtonValue(object value, int columnIndex)
        {
            // Flag buttons exist only in KNX columns; every ME column gets two spaces.
            if (columnIndex < mInternal.columnsCount)
                return mInternal.GetNextFlagValue((string)value, columnIndex);
            return "  ";
        }

        public override Signals_Tab_Utils GetSpecificSignalsHandlers(Signals_Tab_Utils control)
        {
            // Hides two controls from the signals tab and connects the tab's auto-enumeration to
            // AutoEnumKNX.
            control.cb_autoBacName.Visible = false;
            control.b_autoEnumBacInstance.Visible = false;
            control.AutoEnumKNX += new EventHandler<MyEventArgs>(AutoEnumKNX);
            return control;
        }

        public void AutoEnumKNX(object sender, MyEventArgs e)
        {
            // The sender carries the start address, increment and level, and Args[0] carries the
            // selected cells.
            KnxAutoEnumStruct autoEnumKnxData = (KnxAutoEnumStruct)sender;
            DataGridViewSelectedCellCollection listCells = (DataGridViewSelectedCellCollection)e.Args[0];
            // If auto-enumeration fails, nothing is stored and the project is not marked unsaved.
            if (!mInternal.AutoEnumGroupAddresses(autoEnumKnxData.StartAddress, autoEnumKnxData.Increment, autoEnumKnxData.Level, listCells, mInternal.columnsCount))
                return;
            foreach (DataGridViewCell cell in listCells)
            {
                // Each selected cell stores its row's object, so a row with several selected cells
                // is stored more than once with the same data.
                StoreUserAddress(Convert.ToInt32(cell.OwningRow.Cells[0].Value) - 1);
            }
            UpdateNeedSave(sender, e);
        }

        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            // ME columns always allow editing several rows at once; KNX columns depend on the
            // column.
            if (columnIndex < mInternal.columnsCount)
                return mInternal.CheckColumnMultiselect(columnIndex);
            return true;
        }

        public override bool IsEnabledObject(int objectID)
        {
            return true;
        }

        public override bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            return mInternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex);
        }

        public override bool IsFixedRows()
        {
            return true;
        }

        public override bool IsFixedFlags()
        {
            return false;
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
            // The column index is split between the sides. With 8 KNX columns, index 10 is checked
            // as ME column 2, and an index past both sides is accepted.
            if (colIndex < mInternal.columnsCount)
                return mInternal.CheckAllowedValue(colIndex, formattedValue, out errorMessage, out validation);
            if (colIndex < mInternal.columnsCount + mExternal.columnsCount)
                return mExternal.CheckAllowedValue(colIndex - mInternal.columnsCount, formattedValue, out errorMessage, out validation);
            errorMessage = "";
            return true;
        }

        public override void UpdateConversionIndexes()
        {
            for (int i = 0; i < mInternal._knxObjects.Count; i++)
            {
                KnxComObject knxObject = new KnxComObject(mInternal._knxObjects[i]);
                // Removes references whose index is past the end of the tables. With
                // mOperations.Count 0, every ConversionIndex greater than -1 goes, which means all
                // of them.
                knxObject.FilterIDs.RemoveAll(x => x.ConversionIndex > mFilters.Count - 1);
                knxObject.OperationIDs.RemoveAll(x => x.ConversionIndex > mOperations.Count - 1);
                mInternal._knxObjects[i] = knxObject;
            }
            for (int i = 0; i < mExternal._meObjects.Count; i++)
            {
                MeObject meObject = new MeObject(mExternal._meObjects[i]);
                meObject.filterIDs.RemoveAll(x => x.ConversionIndex > mFilters.Count - 1);
                meObject.operationIDs.RemoveAll(x => x.ConversionIndex > mOperations.Count - 1);
                mExternal._meObjects[i] = meObject;
            }
        }

        public override bool NeedRecreateSignals(Version projVersion)
        {
            return projVersion == new Version("0.0.0.0") || projVersion < new Version(Application.ProductVersion);
        }

        public override void RecreateSignals(Version projVersion)
        {
            // Copies of both lists are taken before InitializeControllersConfig rebuilds the
            // signals, so the user's settings can be matched back afterwards.
            List<KnxComObject> userKNXObjects = mInternal._knxObjects.ToList();
            List<MeObject> userMEObjects = mExternal._meObjects.ToList();
            InitializeControllersConfig();
            RestoreUserConfig(userKNXObjects, userMEObjects);
        }

        #endregion

        #region Check project

        public override bool CheckProject(ref int firstError, bool isDHCP, out ErrorCheckProject error, out string errorMessage)
        {
            errorMessage = "";
            // The checks run in a fixed order and the first failure decides the error kind: no
            // enabled signal, bad ME parameters, the license limit, then each enabled object.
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
            // maxObjects -1 means no limit. With maxObjects 100, 101 enabled objects fail as a
            // LICENSE error.
            if (mInternal.maxObjects != -1 && mInternal._knxObjects.Count(x => x.Enabled) > mInternal.maxObjects)
            {
                error = ErrorCheckProject.LICENSE;
                errorMessage = Properties.Resources.error_maxObjects + mInternal.maxObjects;
                return false;
            }
            foreach (KnxComObject knxObject in mInternal._knxObjects.Where(x => x.Enabled))
            {
                errorMessage = mInternal.CheckProjectObjects(knxObject, ref firstError);
                // "0" means the object passed; any other text is the message returned. firstError
                // is updated by reference.
                if (errorMessage != "0")
                {
                    error = ErrorCheckProject.SIGNAL;
                    return false;
                }
            }
            error = ErrorCheckProject.NO_ERROR;
            return true;
        }

        #endregion

        #region Forms

        public override Form LoadInternalForm()
        {
            // TopLevel is false so the form can be docked inside another control, and it fills its
            // host.
            frmInternalKNX_HVAC form = (frmInternalKNX_HVAC)GetInternalForm();
            form.UpdateInfo += UpdateInfoInternal;
            form.TopLevel = false;
            form.AutoScroll = true;
            form.Dock = DockStyle.Fill;
            form.UpdateOpMode += UpdateOpMode;
            form.UpdateFanSpeed += UpdateFanSpeed;
            form.UpdateVanePos += UpdateVanePos;
            form.UpdateTempSensor += UpdateTempSensor;
            return form;
        }

        public override Form LoadExternalForm()
        {
            frmExternalMe form = (frmExternalMe)GetExternalForm();
            // ModifyGroupUpdate and ModifyGroup both lead to ModifyGroup, so both rebuild the
            // group's signals and refresh the grid.
            form.ModifyController += ModifyController;
            form.ModifyControllerNoUpdate += ModifyControllerNoUpdate;
            form.EnableGroup += EnableGroup;
            form.ModifyGroupUpdate += ModifyGroup;
            form.ModifyGroup += ModifyGroup;
            form.UpdateInfo += UpdateInfoExternal;
            form.StopUpdate += StopUpdate;
            form.TopLevel = false;
            form.AutoScroll = true;
            form.Dock = DockStyle.Fill;
            return form;
        }

        public override void LoadInternalConfigOptions(Control _form)
        {
            frmInternalKNX_HVAC form = (frmInternalKNX_HVAC)_form;
            // autocheckNode is true only while the controls are filled from the stored
            // configuration, and it is cleared at the end.
            form.autocheckNode = true;
            form.tb_physicalAddress.Text = JalvirixKnx.ConvertKNXPhysicalAddressToString(mInternal.physicalAddress);
            form.cb_useExtAddresses.Checked = mInternal.useExtendedAddresses;
            // Each combo box index is taken straight from the enum value, so the order of the
            // combo items must follow the enum.
            form.cb_opModeBaseDPT.SelectedIndex = (int)mInternal.operatingModeConfig.OpmodeDpt;
            form.cb_opModeDPT1001.Checked = mInternal.operatingModeConfig.Dpt1100Enabled;
            form.cb_opModeDPT5001.Checked = mInternal.operatingModeConfig.Dpt5001Enabled;
            form.cb_opModeSetback.Checked = mInternal.operatingModeConfig.EnableSetback;
            form.cb_opModeBitControl.Checked = mInternal.operatingModeConfig.BitControlEnabled;
            form.cb_opModeBitStatus.Checked = mInternal.operatingModeConfig.BitStatusEnabled;
            form.cb_tempSensorEnabled.Checked = mInternal.tempSensorConfig.Enabled;
            form.cb_fanSpeedDPT.SelectedIndex = (int)mInternal.fanSpeedConfig.DptValue;
            form.cb_fanSpeedAutoEnabled.Checked = mInternal.fanSpeedConfig.AutoEnabled;
            form.cb_fanSpeedBitControl.Checked = mInternal.fanSpeedConfig.BitControlEnabled;
            form.cb_fanSpeedBitStatus.Checked = mInternal.fanSpeedConfig.BitStatusEnabled;
            form.cb_vanePositionDPT.SelectedIndex = (int)mInternal.vanePositionConfig.DptValue;
            form.cb_vanePosAutoEnabled.Checked = mInternal.vanePositionConfig.AutoEnabled;
            form.cb_vanePositionBitControl.Checked = mInternal.vanePositionConfig.BitControlEnabled;
            form.cb_vanePositionBitStatus.Checked = mInternal.vanePositionConfig.BitStatusEnabled;
            form.autocheckNode = false;
        }

        public override void LoadExternalConfigOptions(Control _form)
        {
            // Uses the _mComm field that InitializeExternalComms sets, so these options rely on
            // that call having run first.
            mExternal.LoadFormOptions((frmExternalMe)_form, _mComm);
        }

        public override void InitializeExternalComms(V6CommObject commObject, Control _form)
        {
            frmExternalMe form = (frmExternalMe)_form;
            // The communication object is kept for later calls to LoadExternalConfigOptions.
            _mComm = commObject;
            form.InitializeComms(_mComm);
            form.InitializeLicense(mExternal.maxControllers, mExternal.maxGroups);
        }

        private void UpdateInfoInternal(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            bool changes = false;
            // A control with any other name changes nothing and does not mark the project unsaved.
            switch (control.Name)
            {
                case "tb_physicalAddress":
                    int address = JalvirixKnx.ConvertStringToPhysicalKNXAddress(control.Text);
                    // The old value is compared before it is replaced, so only a real change marks
                    // the project unsaved.
                    changes = mInternal.physicalAddress != address;
                    mInternal.physicalAddress = address;
                    break;
                case "cb_useExtAddresses":
                    bool extended = ((CheckBox)control).Checked;
                    changes = mInternal.useExtendedAddresses != extended;
                    mInternal.useExtendedAddresses = extended;
                    break;
            }
            if (changes)
                UpdateNeedSave(sender, e);
        }

        /// <summary>
        /// The poll period and timeouts of the controllers.
        /// </summary>
        private void UpdateInfoExternal(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            int value;
            // Text that is not a number is ignored. A parsed value marks the project unsaved even
            // if it equals the stored one.
            if (!int.TryParse(control.Text, out value))
                return;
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
                default:
                    return;
            }
            UpdateNeedSave(sender, e);
        }

        private void StopUpdate(object sender, MyEventArgs e)
        {
            // The event is forwarded only when something subscribes to it.
            StopUpdateSignalsGridView?.Invoke(sender, e);
        }

        /// <summary>
        /// Args[0] the controller, Args[1] the group, Args[2] whether the grid is shown again. A
        /// group enabled gets its controller's signals (the first time) and its own; a group
        /// disabled loses its signals, and the controller's with its last group.
        /// </summary>
        private void EnableGroup(object sender, EventArgs e)
        {
            MyEventArgs args = (MyEventArgs)e;
            MeController controller = (MeController)sender;
            int selectedController = (int)args.Args[0];
            int selectedGroup = (int)args.Args[1];
            // The controller sent by the form replaces the stored one before signals are rebuilt
            // from it.
            mExternal._g50List[selectedController] = controller;
            // The group's signals are always deleted first, so enabling a group twice cannot leave
            // duplicates. Group numbers in signals start at 1, hence selectedGroup + 1.
            DeleteGroupSignals(controller, selectedGroup + 1);
            if (controller.groups[selectedGroup].enabled)
            {
                CreateControllerSignals(controller, CalculteIdToInsert(selectedController, -1));
                CreateGroupSignals(controller, selectedController, selectedGroup + 1);
            }
            else
            {
                DeleteControllerSignals(controller);
            }
            // Both counts are resynced after the lists change, because the grid loops over
            // mInternal.objectsCount.
            mInternal.objectsCount = mInternal._knxObjects.Count;
            mExternal.objectsCount = mExternal._meObjects.Count;
            // The grid is refreshed and the project marked unsaved unless Args[2] is present and
            // false.
            if (args.Args.Length < 3 || (bool)args.Args[2])
            {
                UpdateSignalsGridView("", e);
                UpdateNeedSave("", e);
            }
        }

        /// <summary>
        /// Args[0] the controller, Args[1] the group: the group's signals are made again for its
        /// new settings.
        /// </summary>
        private void ModifyGroup(object sender, EventArgs e)
        {
            MyEventArgs args = (MyEventArgs)e;
            int selectedController = (int)args.Args[0];
            int selectedGroup = (int)args.Args[1];
            // Only the group is replaced; the controller kept in _g50List stays the same.
            MeController controller = mExternal._g50List[selectedController];
            controller.groups[selectedGroup] = (MeGroup)sender;
            DeleteGroupSignals(controller, selectedGroup + 1);
            if (controller.groups[selectedGroup].enabled)
                CreateGroupSignals(controller, selectedController, selectedGroup + 1);
            mInternal.objectsCount = mInternal._knxObjects.Count;
            mExternal.objectsCount = mExternal._meObjects.Count;
            UpdateSignalsGridView("", e);
            UpdateNeedSave("", e);
        }

        private void ModifyControllerNoUpdate(object sender, EventArgs e)
        {
            // Stores the controller and marks the project unsaved, without rebuilding any signals
            // or refreshing the grid.
            mExternal._g50List[(int)((MyEventArgs)e).Args[0]] = (MeController)sender;
            UpdateNeedSave("", e);
        }

        #endregion

        #region Console lines

        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam)
        {
            try
            {
                // Lines starting with "0" are KNX values and all others ME values. A parse error
                // logs the message and sets id and value to -1.
                if (line.StartsWith("0"))
                    mInternal.ParseInternalChangeOfValue(line, ref value, ref id);
                else
                    mExternal.ParseExternalChangeOfValue(line, ref value, ref id, true);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Error Parsing console COV. Error: " + ex.Message, 0);
                id = -1;
                value = -1;
            }
        }

        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int objConfigId, string priority = "16")
        {
            try
            {
                // Column 1 is the KNX value column; any other column builds an ME line. On an
                // error the line is empty.
                if (columnIndex == 1)
                    return mInternal.CreateInternalUpdateValueLine(value, objConfigId, rowIndex);
                return mExternal.CreateExternalUpdateValueLine(value, objConfigId);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateUpdateValueLine: " + ex.Message, 0);
                return "";
            }
        }

        public override string CreateAskValueLine(int columnIndex, int objConfigID)
        {
            try
            {
                if (columnIndex == 1)
                    return mInternal.CreateInternalAskValueLine(objConfigID);
                return mExternal.CreateExternalAskValueLine(objConfigID);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message, 0);
                return "";
            }
        }

        public override string[] CreateAskValueLines(int objConfigID)
        {
            try
            {
                // Returns the KNX line first, then the ME line. If either one throws, both come
                // back empty.
                return new string[] { mInternal.CreateInternalAskValueLine(objConfigID), mExternal.CreateExternalAskValueLine(objConfigID) };
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message, 0);
                return new string[] { "", "" };
            }
        }

        public override string GetExternalDiagnosticTooltip(int objIndex)
        {
            // The ME external ID is shown as upper-case hexadecimal padded to 8 digits: 0x1A2B
            // becomes "00001A2B".
            return JalvirixMe.ConstructMEExternalID(mExternal._meObjects[objIndex]).ToString("X").PadLeft(8, '0');
        }

        public override string GetInternalDiagnosticTooltip(int objIndex)
        {
            // Shows the allowed-values hint that GetAllowedValues set from the DPT when the object
            // was created.
            return mInternal._knxObjects[objIndex].AllowedValues;
        }

        #endregion
    }
}
