/*
 * Builds and maintains the paired signal rows of a KNX-to-SM project and answers the grid's
 * per-column and per-row queries. Every signal is created twice, once as an internal KNX object
 * and once as an external SM object, under the same config ID, so both lists line up row for row.
 * Inserting signals first shifts existing IDs upward, then adds the new pair, then re-sorts both
 * lists by config ID. Grid columns run internal first and external after, so the internal column
 * count serves as the boundary for routing column indexes. The comm object stored by
 * InitializeExternalComms is reused when the external options form loads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Ionic.Zip;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.KNX.Internal.HVAC;
using QuameTix.Protocols.SM;
using JalvirixComm;
using QuameTix.Protocols;

namespace QuameTix.Projects
{
    public partial class ProjectKnxSm : Project
    {
        public void CreateBroadcastSignals(int configIDOffset = 0)
        {
            // An SM object with both unitID and OUid equal to -1 marks the broadcast block, so the
            // block is only ever inserted once.
            if (mExternal._smObjects.Where(x => x.unitID == -1 && x.OUid == -1).ToList().Count == 0)
            {
                // Incremente signal IDS (if needed)
                int sigCount = 0;
                // sigCount has to match how many pairs CreateBroadcastObjects adds: eight, plus
                // the Fan speed Auto pair when it is enabled.
                if (mInternal.fanSpeedConfig.AutoEnabled)
                    sigCount = 9;
                else
                    sigCount = 8;

                // Insert Broadcast
                mInternal.IncrementIdxConfig((configIDOffset - 1), sigCount);
                // With configIDOffset 0 and Auto enabled, both lists are called with -1 and 9,
                // which frees IDs 0 to 8 for the new block.
                mExternal.IncrementIdxConfig((configIDOffset - 1), sigCount);
                // The new objects are added at the end of each list while their IDs sit in the
                // middle, which is why both lists are re-sorted afterwards.
                CreateBroadcastObjects(mInternal.operatingModeConfig, mInternal.fanSpeedConfig, configIDOffset);
                
                // Sort Lists
                mInternal._knxObjects = mInternal._knxObjects.OrderBy(x => x.ConfigID).ToList();
                mExternal._smObjects = mExternal._smObjects.OrderBy(x => x.configID).ToList();
            }
        }

        /// <summary>
        /// With the default configID of -1, internal and external objects each start at their own
        /// list's count and are appended. Any other value puts both at that ID.
        /// </summary>
        private void CreateBroadcastObjects(OperatingMode opModeConfig, FanSpeed fanSpeedConfig, int configID = -1)
        {
            int currentIndex;

            if (configID == -1)
                currentIndex = mInternal._knxObjects.Count;
            else
                currentIndex = configID;

            // Internal KNX Signals
            CreateKNXSMObject(-1, -1, 0, currentIndex++, true, true, 0, true, true, -1); //OnOFF signal IU
            // Each call uses currentIndex and then moves it on, so consecutive signals get
            // consecutive config IDs.
            CreateKNXSMObject(-1, -1, 1, currentIndex++, false, true, 0, true, true, -1); //OnOFF status IU
            // Operating Mode
            if (opModeConfig.OpmodeDpt == Base_Dpt_Hvac.DPT_20102)
                CreateKNXSMObject(-1, -1, 2, currentIndex++, false, true, 0, true, true, 0); //SM - Operating mode IU
            else if (opModeConfig.OpmodeDpt == Base_Dpt_Hvac.DPT_5X)
                CreateKNXSMObject(-1, -1, 3, currentIndex++, false, true, 0, true, true); //SM - Operating mode IU
            else if (opModeConfig.OpmodeDpt == Base_Dpt_Hvac.DPT_5X_LEG_ME)
                CreateKNXSMObject(-1, -1, 4, currentIndex++, false, true, 0, true, true, SIG_KNX_SM_IU_C_MODE_COOL); //Operating Mode IU - Cool/Dry

            // Only one of the three handled operating-mode DPTs adds a signal above, so the IDs
            // that follow move up by one in every one of those cases.
            CreateKNXSMObject(-1, -1, 5, currentIndex++, false, true, 0, true, true);   //Setpoint IU
            if (fanSpeedConfig.AutoEnabled)
                CreateKNXSMObject(-1, -1, 6, currentIndex++, false, true, 0, true, true, 1); //Fan speed Auto
            CreateKNXSMObject(-1, -1, 7, currentIndex++, false, true, 0, true, true); //Fan speed control
            CreateKNXSMObject(-1, -1, 8, currentIndex++, false, true, 0, true, true); //Vane position Swing
            CreateKNXSMObject(-1, -1, 9, currentIndex++, false, true, 0, true, true); //Vane position control
            CreateKNXSMObject(-1, -1, 10, currentIndex++, false, true, 0, true, true);

            // Intesis Manager Signals
            if (configID == -1)
                currentIndex = mExternal._smObjects.Count;
            else
                currentIndex = configID;

            // C# evaluates arguments from left to right, so the first argument reads currentIndex
            // before the second one's post-increment. Both arguments therefore carry the same ID.
            mExternal.CreateSMObject(currentIndex, currentIndex++, -1, true, true, true, 0, 0, -1, -1); //OnOFF signal IU
            mExternal.CreateSMObject(currentIndex, currentIndex++, -1, true, true, false, 1, 1, -1, -1); //OnOFF status IU
            // Operating Mode
            if (opModeConfig.OpmodeDpt == Base_Dpt_Hvac.DPT_20102)
                mExternal.CreateSMObject(currentIndex, currentIndex++, -1, true, true, false, 2, 2); //SM - Operating mode IU
            else if (opModeConfig.OpmodeDpt == Base_Dpt_Hvac.DPT_5X)
                mExternal.CreateSMObject(currentIndex, currentIndex++, -1, true, true, false, 2, 3); //SM - Operating mode IU
            else if (opModeConfig.OpmodeDpt == Base_Dpt_Hvac.DPT_5X_LEG_ME)
                mExternal.CreateSMObject(currentIndex, currentIndex++, -1, true, true, false, 2, 4); //SM - Operating mode IU

            mExternal.CreateSMObject(currentIndex, currentIndex++, -1, true, true, false, 3, 5); //Setpoint IU
            if (fanSpeedConfig.AutoEnabled)
                mExternal.CreateSMObject(currentIndex, currentIndex++, -1, true, true, false, 4, 6); //Fan speed Auto
            mExternal.CreateSMObject(currentIndex, currentIndex++, -1, true, true, false, 4, 7); //Fan speed control
            mExternal.CreateSMObject(currentIndex, currentIndex++, -1, true, true, false, 5, 8); //Vane position Swing
            mExternal.CreateSMObject(currentIndex, currentIndex++, -1, true, true, false, 6, 9); //Vane position control
            mExternal.CreateSMObject(currentIndex, currentIndex++, -1, true, true, false, 7, 10);
        }

        /// <summary>
        /// A unit's outdoor-unit link has moved from oldOUIndex to newOUIndex, and the per-OU
        /// signals are brought in line with it. Only other enabled units count as users of an OU.
        /// </summary>
        private void UpdateOUSignals(int oldOUIndex, int newOUIndex, int currentUnit)
        {
            // Check DIMSetting Delete
            bool needDelete = true;
            bool needInsert = true;
            // A disabled unit never causes signals to be created for its new OU.
            if (!mExternal._unitList[currentUnit].enabled)
                needInsert = false;

            foreach (var item in mExternal._unitList)
            {
                if (item.idx != currentUnit && item.enabled)
                {
                    // While another enabled unit still uses the old OU, that OU's signals have to
                    // stay.
                    if (item.outdoorUnit == oldOUIndex)
                        needDelete = false;

                    // If another enabled unit already uses the new OU, its signals exist already,
                    // and inserting them again would duplicate them.
                    if (item.outdoorUnit == newOUIndex)
                        needInsert = false;
                }
            }

            if (needDelete)
            {                
                // Going from the highest configID down means that if a deletion renumbers the
                // entries after it, the IDs still waiting here remain correct.
                foreach (var smData in mExternal._smObjects.Where(x => x.unitID == -1 && x.OUid == oldOUIndex).ToList().OrderByDescending(x => x.configID).ToList())
                {
                    DeleteObject(smData.configID);
                }
            }

            if (needInsert)
            {
                // Get last OU signal
                List<SMObject> normalSignals = mExternal._smObjects.Where(x => x.unitID == -1 && x.OUid != -1).ToList();

                // A new OU signal goes directly after the last existing OU signal, so all OU
                // signals stay together. If there is none yet, it goes at the end of the list.
                if (normalSignals.Count > 0)
                {
                    SMObject lastNormalSignal = new SMObject(normalSignals.OrderByDescending(x => x.configID).First());
                    CreateOUSignals(newOUIndex, (lastNormalSignal.configID + 1));
                }
                else
                {
                    CreateOUSignals(newOUIndex, mExternal._smObjects.Count);
                }
            }
        }

        /// <summary>
        /// Inserts one OU signal pair at configIDOffset and returns the next free ID. For example,
        /// an offset of 12 shifts the existing IDs with 11 and 1, creates the pair at 12 and
        /// returns 13.
        /// </summary>
        public int CreateOUSignals(int ouIndex, int configIDOffset)
        {
            int incrementCounter = 1;

            // Incremente signal IDs
            // KNX
            mInternal.IncrementIdxConfig((configIDOffset - 1), incrementCounter);
            mExternal.IncrementIdxConfig((configIDOffset - 1), incrementCounter);

            CreateThisOUSignals(ouIndex, configIDOffset);

            // Sort Lists
            mInternal._knxObjects = mInternal._knxObjects.OrderBy(x => x.ConfigID).ToList();
            mExternal._smObjects = mExternal._smObjects.OrderBy(x => x.configID).ToList();

            return configIDOffset + incrementCounter;
        }

        private void InitializeOUSignals()
        {
            // Distinct keeps several enabled units that share one outdoor unit down to a single
            // set of OU signals.
            List<int> listOUIdx = mExternal._unitList.Where(x => x.enabled).Select(x => x.outdoorUnit).Distinct().ToList();
            for (int i = 0; i < listOUIdx.Count; i++)
            {
                // This query runs again on every pass, so each new OU signal lands after the one
                // added just before it.
                List<SMObject> ouSignals = mExternal._smObjects.Where(x => x.unitID == -1 && x.OUid != -1).ToList();
                if (ouSignals.Count > 0)
                {
                    SMObject lastOUSignal = new SMObject(ouSignals.OrderByDescending(x => x.configID).First());
                    CreateOUSignals(listOUIdx[i], lastOUSignal.configID + 1);
                }
                else
                {
                    CreateOUSignals(listOUIdx[i], mExternal._smObjects.Count);
                }
            }
        }

        /// <summary>
        /// Creates the single Outdoor Temperature pair for one outdoor unit. Both objects carry
        /// ouIndex as their OU with unit -1, which is how the OU queries above find them.
        /// </summary>
        private void CreateThisOUSignals(int ouIndex, int configID = -1)
        {
            int currentIndex;

            if (configID == -1)
                currentIndex = mInternal._knxObjects.Count;
            else
                currentIndex = configID;

            // Internal KNX Signals
            CreateKNXSMObject(-1, ouIndex, 0, currentIndex++, true, true, 0, true, false, -1); //Outdoor Temperature

            // Intesis Manager Signals
            if (configID == -1)
                currentIndex = mExternal._smObjects.Count;
            else
                currentIndex = configID;

            mExternal.CreateSMObject(currentIndex, currentIndex++, -1, true, true, true, 0, 0, ouIndex, -1); //Outdoor Temperature
        }

        /// <summary>
        /// nextColumn is passed by value, so it is advanced here by hand. External columns are then
        /// numbered after every internal column.
        /// </summary>
        public override List<int> GetListVisibleCols()
        {
            List<int> lista = new List<int>();
            int nextColumn = 0;
            mInternal.GetVisibleColumns(lista, nextColumn);
            nextColumn = nextColumn + mInternal.columnsCount;
            mExternal.GetVisibleColumns(lista, nextColumn);
            return lista;
        }

        public override List<DataGridViewColumn> GetSpecificColumnHeaders()
        {
            List<DataGridViewColumn> allList = new List<DataGridViewColumn>();

            // ConversionsEnabled returns false in this class, so the list returned here is empty.
            if (ConversionsEnabled())
                allList.AddRange(JalvirixConversion.GetColumnHeaders());

            return allList;
        }

        /// <summary>
        /// autocheckNode stays true while the form's controls are filled from the saved
        /// configuration and is cleared at the end.
        /// </summary>
        public override void LoadInternalConfigOptions(Control _form)
        {
            frmInternalKNX_HVAC frm = (frmInternalKNX_HVAC)_form;

            frm.autocheckNode = true;
            ///Load saved data from variables
            frm.tb_physicalAddress.Text = JalvirixKnx.ConvertKNXPhysicalAddressToString(mInternal.physicalAddress);
            frm.cb_useExtAddresses.Checked = mInternal.useExtendedAddresses;            
            // KNX Operating Mode
            frm.cb_opModeSetback.Visible = false;
            frm.label20.Visible = false;            

            // SelectedIndex below is the numeric Base_Dpt_Hvac value, so item positions in this
            // combo must follow the enum order. The added item lets the DPT_5X_LEG_ME value be
            // selected.
            frm.cb_opModeBaseDPT.Items.Add(JalvirixSM.GetDPTDescription(Base_Dpt_Hvac.DPT_5X_LEG_ME));

            frm.cb_opModeBaseDPT.SelectedIndex = (int)mInternal.operatingModeConfig.OpmodeDpt;            
            frm.cb_opModeDPT1001.Checked = mInternal.operatingModeConfig.Dpt1100Enabled;
            frm.cb_opModeDPT5001.Checked = mInternal.operatingModeConfig.Dpt5001Enabled;
            frm.cb_opModeSetback.Checked = mInternal.operatingModeConfig.EnableSetback;
            frm.cb_opModeBitControl.Checked = mInternal.operatingModeConfig.BitControlEnabled;
            frm.cb_opModeBitStatus.Checked = mInternal.operatingModeConfig.BitStatusEnabled;
            // KNX Temperature Sensor
            frm.cb_tempSensorEnabled.Checked = mInternal.tempSensorConfig.Enabled;
            // KNX Fan Speed
            frm.cb_fanSpeedDPT.SelectedIndex = (int)mInternal.fanSpeedConfig.DptValue;
            frm.cb_fanSpeedAutoEnabled.Checked = mInternal.fanSpeedConfig.AutoEnabled;
            frm.cb_fanSpeedBitControl.Checked = mInternal.fanSpeedConfig.BitControlEnabled;
            frm.cb_fanSpeedBitStatus.Checked = mInternal.fanSpeedConfig.BitStatusEnabled;
            // KNX Vane Position
            frm.cb_vanePositionDPT.SelectedIndex = (int)mInternal.vanePositionConfig.DptValue;
            frm.cb_vanePosAutoEnabled.Checked = mInternal.vanePositionConfig.AutoEnabled;
            frm.cb_vanePositionBitControl.Checked = mInternal.vanePositionConfig.BitControlEnabled;
            frm.cb_vanePositionBitStatus.Checked = mInternal.vanePositionConfig.BitStatusEnabled;
            frm.autocheckNode = false;
        }

        public override void LoadExternalConfigOptions(Control _form)
        {            
            Protocols.SM.frmExternalSM frm = (Protocols.SM.frmExternalSM)_form;
            // Uses the comm object saved by InitializeExternalComms, so that method has to run
            // first for the form to get a live connection.
            mExternal.LoadFormOptions(frm, _mComm);
        }

        /// <summary>
        /// For internal columns, GetNextFlagValue derives the next flag from the current cell text.
        /// External columns and columns past them get two spaces.
        /// </summary>
        public override string GetButtonValue(Object value, int columnIndex)
        {
            String result = "  ";
            String actualvalue = (String)value;

            if (columnIndex < mInternal.columnsCount)
            {
                result = mInternal.GetNextFlagValue(actualvalue, columnIndex);
            }

            return result;
        }

        public override void InitializeExternalComms(V6CommObject commObject, Control _form)
        {
            Protocols.SM.frmExternalSM frm = (Protocols.SM.frmExternalSM)_form;
            // The comm object is kept so LoadExternalConfigOptions can hand it to the external
            // options form later.
            _mComm = commObject;
            frm.InitializeComms(_mComm);
            frm.InitializeLicense(mExternal.maxUnits);
        }

        public override bool CheckWriteEnabledInternal(int index)
        {
            return mInternal.GetWriteEnabled(index);
        }

        public override bool CheckWriteEnabledExternal(int index)
        {
            return mExternal.GetWriteEnabled(index);
        }

        public override Signals_Tab_Utils GetSpecificSignalsHandlers(Signals_Tab_Utils control)
        {
            control.cb_autoBacName.Visible = false;
            control.b_autoEnumBacInstance.Visible = false;
            control.AutoEnumKNX += new EventHandler<MyEventArgs>(AutoEnumKNX);
            return control;
        }

        public void AutoEnumKNX(object sender, MyEventArgs e)
        {
            // sender carries the start address, increment and level. The first event argument
            // carries the grid cells selected for enumeration.
            KnxAutoEnumStruct autoEnumKnxData = (KnxAutoEnumStruct)sender;
            DataGridViewSelectedCellCollection listCells = (DataGridViewSelectedCellCollection)e.Args[0];

            // If no addresses are assigned, nothing is stored and the save state does not change.
            if (!mInternal.AutoEnumGroupAddresses(autoEnumKnxData.StartAddress, autoEnumKnxData.Increment, autoEnumKnxData.Level, listCells, mInternal.columnsCount))
            {
                return;
            }
            foreach (DataGridViewCell item2 in listCells)
            {
                // The first cell of each row holds a one-based row number, so one is subtracted to
                // get the object index.
                StoreUserAddress(Convert.ToInt32(item2.OwningRow.Cells[0].Value) - 1);
            }
            UpdateNeedSave(sender, e);
        }

        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            bool result = true;

            if (columnIndex < mInternal.columnsCount)
            {
                result = mInternal.CheckColumnMultiselect(columnIndex);
            }
            else if ((columnIndex >= mInternal.columnsCount) && (columnIndex < (mInternal.columnsCount + mExternal.columnsCount)))
            {
                result = mExternal.CheckColumnMultiselect(columnIndex);
            }

            return result;
        }

        /// <summary>
        /// Every object counts as enabled in this project type.
        /// </summary>
        public override bool IsEnabledObject(Int32 objectID)
        {
            bool result = true;

            return result;
        }

        public override bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            if (!mInternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex))
            {
                return false;
            }
            return true;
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

        public override bool CheckBWCompatibility(DiscoveredDevice connectedDevice)
        {
            try
            {
                if (new Version(connectedDevice.appVersion) < new Version("1.0.6.0"))
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to execute CheckBWCompatibility: Error -> " + ex.Message);
            }

            return true;
        }
        #region Diagnose Methods

        public override string GetExternalDiagnosticTooltip(int objIndex)
        {
            SMObject smobject = new SMObject(mExternal._smObjects[objIndex]);
            // The temperature mode is passed in so the tooltip can depend on the external
            // temperature setting as well as the signal, OU and unit.
            return JalvirixSM.GetSignalAllowedValues(smobject.signalIndex, smobject.OUid, smobject.unitID, mExternal.temperatureMode);
        }

        public override string GetInternalDiagnosticTooltip(int objIndex)
        {
            SMObject smobject = new SMObject(mExternal._smObjects[objIndex]);

            return GetAllowedValues(smobject.unitID, smobject.OUid, smobject.signalSpecIndex);
        }

        #endregion

        #region Custom Presentation Methods
        /// <summary>
        /// A border is drawn where the row at cfgID belongs to a different unit than the row at
        /// lastIndex. A cfgID equal to the list count is past the last row and gets none. Indexing
        /// errors are logged and treated as no border.
        /// </summary>
        public override bool IncludeTableBorder(int cfgID, int lastIndex)
        {
            try
            {
                if (cfgID == mExternal._smObjects.Count)
                    return false;
                else
                {
                    if (mExternal._smObjects[cfgID].unitID != mExternal._smObjects[lastIndex].unitID)
                        return true;
                    else
                        return false;
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return false;
            }
        }
        #endregion

        public override DataGridViewRow CheckInternalRow(DataGridViewRow tempDataRow, int indexChanged, ref bool isCorrect)
        {
            return mInternal.CheckThisRow(tempDataRow, indexChanged, ref isCorrect);
        }

        public override DataGridViewRow CheckExternalRow(DataGridViewRow tempDataRow, int indexChanged, ref bool isCorrect)
        {
            return mExternal.CheckThisRow(tempDataRow, indexChanged, ref isCorrect);
        }

        public override bool ValidateCell(int colIndex, object formattedValue, out string errorMessage)
        {
            errorMessage = "";

            if (colIndex < mInternal.columnsCount)
            {
                RowValidation syncOperation;
                // The validator also returns a RowValidation value, which this method does not
                // use.
                return mInternal.CheckAllowedValue(colIndex, formattedValue, out errorMessage, out syncOperation);
            }
            else if ((colIndex >= mInternal.columnsCount) && (colIndex < (mInternal.columnsCount + mExternal.columnsCount)))
            {
                RowValidation syncOperation;
                // External validators work on their own column numbering, so the internal column
                // count is subtracted first. For example, with 10 internal columns, grid column 12
                // becomes external column 2.
                return mExternal.CheckAllowedValue(colIndex - mInternal.columnsCount, formattedValue, out errorMessage, out syncOperation);
            }

            // A column outside both ranges is always accepted.
            return true;
        }

        internal override void ApplyRowVisualization(System.Windows.Forms.DataGridViewRow row, int objCfgId)
        {
            if (HideDisabledRows)
            {
                // objCfgId indexes the SM list directly, so this relies on config IDs matching
                // list positions. The re-sorting after each insertion keeps that true.
                row.Visible = mExternal.IsEnabledDevice(mExternal._smObjects[objCfgId]);
            }
            else
            {
                row.Visible = true;
            }
        }

        private struct GroupAddressSM
        {
            public string groupAddress;
            public Int32 IU;
            public Int32 OU;
            public Int32 signalIdx;
        }
    }
}
