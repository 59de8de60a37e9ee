/*
 * Connects a Modbus slave side (held in mInternal) with a DALI side (held in mExternal) in one
 * signal table for a project. Row i of the grid pairs mInternal.MbsObjects[i] with
 * mExternal._dlObjects[i], so readdressing, enabling and cleanup walk both lists by the same
 * index. Checks, value requests and parsed value lines are sent to one side or the other by column
 * index or by the first character of the line. Events from the DALI form first build or delete the
 * Modbus/DALI signals for an ECG, input device or instance, then update the port lists in
 * mExternal, and then refresh the object counts, the need-save state and the grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataGridViewAutoFilter;
using QuameTix.Common;
using QuameTix.Protocols.DALI;
using QuameTix.Protocols.DALI.External;
using QuameTix.Protocols.DALI.Inputs;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.MB.Internal;
using JalvirixComm;
using JalvirixComm.Enums;

namespace QuameTix.Projects
{
    public partial class ProjectMbsDali : Project
    {
        /// <summary>
        /// objectIndex indexes mExternal._dlObjects directly, so it must be a valid row of the DALI
        /// object list.
        /// </summary>
        public override Color GetRowForeColor(int objectIndex)
        {
            // Only the DALI side decides the colour: rows whose DALI device is not enabled use the
            // disabled foreground colour, and all others use black.
            if (!mExternal.IsEnabledDevice(mExternal._dlObjects[objectIndex]))
            {
                return JalvirixColors.FORE_CELL_DISABLED;
            }
            return Color.Black;
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first one that fails, so each failure
        /// reports only its own error kind. On success errorMessage holds whatever CheckObjects
        /// returned, which is "0" when every checked row passed.
        /// </summary>
        public override bool CheckProject(ref int firstError, bool isDHCP, out ErrorCheckProject error, out string errorMessage)
        {
            errorMessage = "";
            if (!mInternal.CheckMinimumObjectEnabled())
            {
                error = ErrorCheckProject.NO_SIGNALS;
                return false;
            }

            // CheckMBSParams is read as a property with no message of its own, so a fixed text is
            // supplied here.
            if (!mInternal.CheckMBSParams)
            {
                error = ErrorCheckProject.GENERAL;
                errorMessage = "Error checking MBS parameters";
                return false;
            }

            // When this fails, errorMessage keeps the text written by CheckDaliParams.
            if (!mExternal.CheckDaliParams(out errorMessage))
            {
                error = ErrorCheckProject.GENERAL;
                return false;
            }

            if (!CheckLicense(out errorMessage))
            {
                error = ErrorCheckProject.LICENSE;
                return false;
            }

            // CheckObjects leaves firstError at -1 when no row fails. Otherwise it sets firstError
            // to the failing row, and this method reports a SIGNAL error.
            errorMessage = CheckObjects(ref firstError);
            if (firstError == -1)
            {
                error = ErrorCheckProject.NO_ERROR;
                return true;
            }

            error = ErrorCheckProject.SIGNAL;
            return false;
        }

        /// <summary>
        /// Removes filter and operation references whose ConversionIndex is outside the current
        /// mFilters or mOperations lists. For example, with 3 filters, an entry with
        /// ConversionIndex 3 is dropped and indexes 0–2 stay.
        /// </summary>
        public override void UpdateConversionIndexes()
        {
            for (int i = 0; i < mInternal.MbsObjects.Count; i++)
            {
                // Works on a copy made by the constructor, edits it, and writes it back into slot
                // i, so the list slot ends up holding the edited object.
                MbsObject item = new MbsObject(mInternal.MbsObjects[i]);
                // The loop runs from the end toward the start, so RemoveAt never shifts an entry
                // that has not been checked yet.
                for (int y = item.filterIDs.Count; y > 0; y--)
                {
                    if (item.filterIDs[y - 1].ConversionIndex > mFilters.Count - 1)
                    {
                        item.filterIDs.RemoveAt(y - 1);
                    }
                }

                for (int x = item.operationIDs.Count; x > 0; x--)
                {
                    if (item.operationIDs[x - 1].ConversionIndex > mOperations.Count - 1)
                    {
                        item.operationIDs.RemoveAt(x - 1);
                    }
                }

                mInternal.MbsObjects[i] = item;
            }

            // Applies the same pruning to the DALI-side objects, which keep their own FilterIDs
            // and OperationIDs lists.
            for (int i = 0; i < mExternal._dlObjects.Count; i++)
            {
                DaliObject item = new DaliObject(mExternal._dlObjects[i]);
                for (int y = item.FilterIDs.Count; y > 0; y--)
                {
                    if (item.FilterIDs[y - 1].ConversionIndex > mFilters.Count - 1)
                    {
                        item.FilterIDs.RemoveAt(y - 1);
                    }
                }

                for (int x = item.OperationIDs.Count; x > 0; x--)
                {
                    if (item.OperationIDs[x - 1].ConversionIndex > mOperations.Count - 1)
                    {
                        item.OperationIDs.RemoveAt(x - 1);
                    }
                }

                mExternal._dlObjects[i] = item;

            }
        }

        /// <summary>
        /// Subscribes this project's handlers to the Modbus form before returning it. Byte order is
        /// locked, while address mode and communication-loss settings stay editable.
        /// </summary>
        public override Form LoadInternalForm()
        {
            frmInternalMBS internalFormMbs = (frmInternalMBS)GetInternalForm();
            internalFormMbs.UpdateInfo += UpdateInfoInternal;
            internalFormMbs.AddressModeChanged += AddressModeChanged;
            internalFormMbs.SetByteOrderEnabled(false);
            internalFormMbs.SetAddressModeEnabled(true, true);
            internalFormMbs.SetCommLossEnabled(true);
            return internalFormMbs;
        }

        /// <summary>
        /// Wires every DALI form event (ECG, input device, instance, group, port and update events)
        /// to the handlers below. The form is then set up to be embedded: TopLevel false lets it be
        /// placed inside another control, and Dock Fill sizes it to that control.
        /// </summary>
        public override Form LoadExternalForm()
        {
            frmExternalDali externalFormBacnetClient = (frmExternalDali)GetExternalForm();
            externalFormBacnetClient.ModifyECG += ModifyDevice;
            externalFormBacnetClient.ModifyPort += ModifyPort;
            externalFormBacnetClient.ModifyInstance += ModifyInstance;
            externalFormBacnetClient.CreateECG += CreateECG;
            externalFormBacnetClient.EnableECG += EnableECG;
            externalFormBacnetClient.RemoveECG += RemoveECG;
            externalFormBacnetClient.ModifyECGUpdate += ModifyDeviceUpdate;
            externalFormBacnetClient.CloneECG += CloneECG;
            externalFormBacnetClient.CreateInputDevice += CreateInputDevice;
            externalFormBacnetClient.EnableInputDevice += EnableInputDevice;
            externalFormBacnetClient.RemoveInputDevice += RemoveInputDevice;
            externalFormBacnetClient.CloneInputDevice += CloneInputDevice;
            externalFormBacnetClient.ModifyInputDeviceUpdate += ModifyInputDeviceUpdate;
            externalFormBacnetClient.CreateInstance += CreateInstance;
            externalFormBacnetClient.EnableInstance += EnableInstance;
            externalFormBacnetClient.RemoveInstance += RemoveInstance;
            externalFormBacnetClient.ModifyInstanceUpdate += ModifyInstanceUpdate;
            externalFormBacnetClient.CloneInstance += CloneInstance;
            externalFormBacnetClient.EnableGroup += EnableGroup;
            externalFormBacnetClient.InitializePorts += InitializePorts;
            externalFormBacnetClient.InitializeSinglePort += InitializeSinglePort;
            externalFormBacnetClient.StopUpdate += StopUpdate;
            externalFormBacnetClient.FailSignalModeChanged += UpdateFailSignalMode;
            externalFormBacnetClient.TopLevel = false;
            externalFormBacnetClient.AutoScroll = true;
            externalFormBacnetClient.Dock = DockStyle.Fill;
            externalFormBacnetClient.SetFailsafeEnabled(true);
            return externalFormBacnetClient;
        }

        /// <summary>
        /// Checks only rows that are enabled on the Modbus side and have a valid DALI device. Other
        /// rows never affect firstError.
        /// </summary>
        private string CheckObjects(ref int firstError)
        {
            List<MbsObject> internalMbsObjects;
            internalMbsObjects = mInternal.MbsObjects.
                Where(x => (x.isEnabled && IsEnabledObject(x.configID))).
                ToList();
            string lista_0 = mInternal.CheckProjectObjects(internalMbsObjects, ref firstError);
            // mInternal returns "0" when the rows pass; any other string is an error message and
            // is passed up unchanged.
            if (lista_0 != "0")
            {
                return lista_0;
            }

            return "0";
        }

        /// <summary>
        /// Only the port limit is checked. A port count equal to maxPorts passes; for example, 3
        /// ports against a maximum of 2 fails.
        /// </summary>
        private bool CheckLicense(out string errorMessage)
        {
            if (mExternal._portsCount > mExternal.maxPorts)
            {
                errorMessage = "Max ports numbers reached";
                return false;
            }

            errorMessage = "";
            return true;
        }

        /// <summary>
        /// idProtocol and optParam are not read or written here. On any exception, id and value are
        /// both set to -1.
        /// </summary>
        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam)
        {
            try
            {
                // This is done twice so that a trailing "\r\n" pair is fully removed. For example,
                // "0;5;1\r\n" becomes "0;5;1". Only two end characters are ever stripped.
                if (line.EndsWith("\n") || line.EndsWith("\r"))
                {
                    line = line.Substring(0, line.Length - 1);
                }

                if (line.EndsWith("\n") || line.EndsWith("\r"))
                {
                    line = line.Substring(0, line.Length - 1);
                }

                // The first character selects the parser: lines starting with "0" are Modbus-side
                // values, and every other line goes to the DALI parser.
                if (line.StartsWith("0"))
                {
                    mInternal.ParseInternalChangeOfValue(line, ref value, ref id);
                }
                else
                {
                    mExternal.ParseExternalChangeOfValue(line, ref value, ref id);

                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                id = -1;
                value = -1;
            }
        }

        /// <summary>
        /// Column 1 is the Modbus value column, and any other columnIndex builds a DALI write line.
        /// The priority argument is not used, and an empty string is returned when either builder
        /// throws.
        /// </summary>
        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int objectIndex, string priority = "16")
        {
            string asktoSend = "";
            try
            {

                if (columnIndex == 1)
                {
                    asktoSend = mInternal.CreateInternalUpdateValueLine(value, objectIndex);
                }
                else
                {
                    asktoSend = mExternal.CreateExternalUpdateValueLine(value, objectIndex);
                }
                return asktoSend;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateUpdateValueLine: " + ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Uses the same column rule as CreateUpdateValueLine: 1 is Modbus, anything else is DALI.
        /// Returns "" on error.
        /// </summary>
        public override string CreateAskValueLine(int columnIndex, int objConfigID)
        {
            try
            {
                string asktoSend;
                if (columnIndex == 1)
                {
                    asktoSend = mInternal.CreateInternalAskValueLine(objConfigID);
                }
                else
                {
                    asktoSend = mExternal.CreateExternalAskValueLine(objConfigID);
                }
                return asktoSend;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Element 0 is the Modbus ask line and element 1 is the DALI ask line. If either builder
        /// throws, both entries come back empty.
        /// </summary>
        public override string[] CreateAskValueLines(int objConfigID)
        {
            try
            {
                return new string[] {
                                        mInternal.CreateInternalAskValueLine(objConfigID),
                                        mExternal.CreateExternalAskValueLine(objConfigID)
                                    };
            }
            catch (Exception ex)
            {
                string[] asktoSend = new string[] { "", "" };
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message);
                return asktoSend;
            }
        }

        /// <summary>
        /// mInternal reports through the two ref flags whether the form change needs a save mark
        /// and whether the signal grid must be redrawn. This handler then performs only the
        /// refreshes that were requested.
        /// </summary>
        private void UpdateInfoInternal(object sender, EventArgs e)
        {
            bool shouldUpdateNeedSave = false;
            bool shouldUpdateSignalList = false;

            mInternal.UpdateInfoInternal(sender, e, ref shouldUpdateNeedSave, ref shouldUpdateSignalList);
            if (shouldUpdateNeedSave)
            {
                UpdateNeedSave(sender, e);
            }

            if (shouldUpdateSignalList)
            {
                UpdateSignalsGridView("", e);
            }
        }

        private void AddressModeChanged(object sender, EventArgs e)
        {
            // The form sends the new mode itself as sender, not the form.
            MBSAddressMode mbsAddressModeChanged = (MBSAddressMode)sender;

            // The mode has to be stored before UpdateSignalsWithReadMode runs, because that method
            // branches on mInternal.AddressMode.
            mInternal.AddressMode = mbsAddressModeChanged;
            UpdateSignalsWithReadMode();

            UpdateNeedSave(sender, e);
        }

        /// <summary>
        /// FIXED and V4_COMP both recompute each row's register and enabled flag. Other modes leave
        /// the objects as they are, but the signals are refreshed in every case.
        /// </summary>
        private void UpdateSignalsWithReadMode()
        {
            switch (mInternal.AddressMode)
            {
                case MBSAddressMode.FIXED:
                    ChangeObjectAddresses();
                    ChangeObjectEnabled();
                    break;
                case MBSAddressMode.V4_COMP:
                    ChangeObjectAddresses();
                    ChangeObjectEnabled();
                    break;
                default:
                    break;
            }
            UpdateSignals(null, new EventArgs());
        }

        /// <summary>
        /// Pairs MbsObjects[i] with _dlObjects[i], so _dlObjects must have at least as many entries
        /// as MbsObjects.
        /// </summary>
        private void ChangeObjectAddresses()
        {
            for (int i = 0; i < mInternal.MbsObjects.Count; i++)
            {
                MbsObject item = new MbsObject(mInternal.MbsObjects[i]);
                DaliObject objDali = new DaliObject(mExternal._dlObjects[i]);
                // The DALI signal type selects which index identifies the register. ECG and ERROR
                // use EcgIndex, GROUP uses GroupIndex, BDCAST passes -1, BININPUTS uses BiIndex,
                // and INSTANCE uses InputDeviceIndex plus InstanceIndex. Any other type keeps its
                // old address.
                switch (objDali.Type)
                {
                    case DaliSignalType.ECG:
                        item.address = GetRegisterFromSpecIndex(objDali.PortIndex, objDali.SignalSpecIndex, objDali.EcgIndex, objDali.Type);
                        break;
                    case DaliSignalType.ERROR:
                        item.address = GetRegisterFromSpecIndex(objDali.PortIndex, objDali.SignalSpecIndex, objDali.EcgIndex, objDali.Type);
                        break;
                    case DaliSignalType.GROUP:
                        item.address = GetRegisterFromSpecIndex(objDali.PortIndex, objDali.SignalSpecIndex, objDali.GroupIndex, objDali.Type);
                        break;
                    case DaliSignalType.BDCAST:
                        item.address = GetRegisterFromSpecIndex(objDali.PortIndex, objDali.SignalSpecIndex, -1, objDali.Type);
                        break;
                    case DaliSignalType.BININPUTS:
                        item.address = GetRegisterFromSpecIndex(objDali.PortIndex, objDali.SignalSpecIndex, objDali.BiIndex, objDali.Type);
                        break;
                    case DaliSignalType.INSTANCE:
                        item.address = GetRegisterFromSpecIndex(objDali.PortIndex, objDali.SignalSpecIndex, objDali.InputDeviceIndex, objDali.Type, objDali.InstanceIndex);
                        break;
                }
                mInternal.MbsObjects[i] = item;

                // Pushes the new address into the grid cell of the row given by configID. ObjIndex
                // -1 is passed as is.
                CellModificationModel cell = new CellModificationModel()
                {
                    ColIndex = mInternal.COL_ADDRESS,
                    NewValue = item.address.ToString(),
                    ObjIndex = -1,
                    RowIndex = item.configID
                };
                UpdateThisSignalGridView(cell, new EventArgs());
            }
        }

        /// <summary>
        /// Each row's enabled flag is taken from GetEnabledSignal for the current address mode and
        /// the paired DALI object's SignalSpecIndex. The result is then written to the grid's
        /// enabled column.
        /// </summary>
        private void ChangeObjectEnabled()
        {
            for (int i = 0; i < mInternal.MbsObjects.Count; i++)
            {
                MbsObject item = new MbsObject(mInternal.MbsObjects[i]);
                DaliObject objDali = new DaliObject(mExternal._dlObjects[i]);

                item.isEnabled = GetEnabledSignal(mInternal.AddressMode, objDali.SignalSpecIndex);
                mInternal.MbsObjects[i] = item;
                CellModificationModel cell = new CellModificationModel()
                {
                    ColIndex = mInternal.COL_ENABLED,
                    NewValue = item.isEnabled.ToString(),
                    ObjIndex = -1,
                    RowIndex = item.configID
                };
                UpdateThisSignalGridView(cell, new EventArgs());
            }

        }

        /// <summary>
        /// Visible columns share one numbering: Modbus columns start at 0 and DALI columns follow
        /// after them. For example, with 5 Modbus columns, DALI column 0 appears as 5.
        /// </summary>
        public override List<int> GetListVisibleCols()
        {
            List<int> listCols = new List<int>();
            int idOffset = 0;
            mInternal.GetVisibleColumns(listCols, idOffset);

            idOffset += mInternal.columnsCount;
            mExternal.GetVisibleColumns(listCols, idOffset);
            return listCols;
        }

        /// <summary>
        /// Adds conversion headers only when ConversionsEnabled is true. That method returns false
        /// in this class, so the list stays empty.
        /// </summary>
        public override List<DataGridViewColumn> GetSpecificColumnHeaders()
        {
            List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
            if (ConversionsEnabled())
            {
                columns.AddRange(JalvirixConversion.GetColumnHeaders());
            }

            return columns;
        }

        public override void LoadInternalConfigOptions(Control _form)
        {
            frmInternalMBS frmInternalMbs = (frmInternalMBS)_form;
            // RTU is switched off when there is more than one DALI port or the gateway id is
            // IBOX_MBTCP_DALI_i. Otherwise it is turned back on, and the flag is set before the
            // form options are loaded.
            if (mExternal._portsCount > 1 || CompatibilityID == CompId.IBOX_MBTCP_DALI_i)
            {
                mInternal.RtuEnabled = false;
            }
            else
            {
                mInternal.RtuEnabled = true;
            }

            mInternal.LoadFormOptions(frmInternalMbs);
        }

        public override void LoadExternalConfigOptions(Control _form)
        {
            frmExternalDali frmExternalDali = (frmExternalDali)_form;
            mExternal.LoadFormOptions(frmExternalDali, _mComm);
        }

        /// <summary>
        /// The internal protocol is set to MBS and passed to the form before the communication
        /// object. License limits (ECGs, ports, input devices) are passed last.
        /// </summary>
        public override void InitializeExternalComms(V6CommObject commObject, Control _form)
        {
            frmExternalDali externalFormDali = (frmExternalDali)_form;
            _internalProtocol = Internal_Protocol.MBS;
            externalFormDali.InitializeInternalProtocol(_internalProtocol);
            _mComm = commObject;
            externalFormDali.InitializeComms(_mComm);
            externalFormDali.InitializeLicense(mExternal.maxECG, mExternal._portsCount, mExternal.maxPorts, mExternal.maxInputDevices);
        }

        public override bool CheckWriteEnabledInternal(int index)
        {
            return mInternal.GetWriteEnabled(index);
        }

        public override bool CheckWriteEnabledExternal(int index)
        {
            return mExternal.GetWriteEnabled(index);
        }

        /// <summary>
        /// Hides the BACnet-name and BACnet-instance auto controls, which do not apply to this
        /// project, and hooks register auto-numbering.
        /// </summary>
        public override Signals_Tab_Utils GetSpecificSignalsHandlers(Signals_Tab_Utils control)
        {
            control.cb_autoBacName.Visible = false;
            control.b_autoEnumBacInstance.Visible = false;
            control.AutoEnumRegister += AutoEnumRegister;
            return control;
        }

        /// <summary>
        /// sender carries the start value and step, and e.Args[0] holds the selected grid cells.
        /// The save mark is set only when mInternal reports that it numbered the registers.
        /// </summary>
        public void AutoEnumRegister(object sender, MyEventArgs e)
        {
            AutoEnumStruct obj = (AutoEnumStruct)sender;
            DataGridViewSelectedCellCollection dGVcells = (DataGridViewSelectedCellCollection)e.Args[0];

            if (!mInternal.AutoEnumRegisters(obj.StartIndex, obj.Increment, dGVcells))
            {
                return;
            }
            UpdateNeedSave(sender, e);
        }

        /// <summary>
        /// Returns whether a discovered gateway suits this project. The license value from the
        /// device is divided by SIG_DALI_EMG_START_DURATION_TEST and compared with the configured
        /// port count, where a quotient of 0 also passes. Any exception, for example no discovered
        /// device with the IP taken from connectDevice, is logged and treated as a match.
        /// </summary>
        public override bool CheckDeviceMatches(List<DiscoveredDevice> devices, ConnMode connMode, string connectDevice)
        {
            try
            {
                int ecg;
                if (connMode == ConnMode.TCP)
                {
                    // connectDevice is split on ':' and only the part before the first ':' is used
                    // to find the device by IP.
                    string connectIP = connectDevice.Split(':')[0];
                    CompId compId = IntesisLicense.GetCompIdFromAppName(devices.Find(x => x.ip == connectIP).appName);
                    ecg = Convert.ToInt32(devices.Find(x => x.ip == connectIP).appLicense);
                    ecg = ecg / SIG_DALI_EMG_START_DURATION_TEST;
                    // Standard builds accept only the two plain gateway ids with a matching port
                    // count. Other OEM builds accept only DALLETRO with the _i gateway and reject
                    // everything else.
                    if (JalvirixOem.Code == OemCode.STANDARD)
                    {
                        if ((compId != CompId.IBOX_MBS_DALI && compId != CompId.IBOX_MBTCP_DALI) ||
                            (ecg != mExternal._portsCount && ecg != 0))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (JalvirixOem.Code == OemCode.DALLETRO && compId == CompId.IBOX_MBTCP_DALI_i)
                        {
                            return true;
                        }
                        else return false;
                    }

                }
                else
                {
                    // For non-TCP connections only the first discovered device is checked. A null
                    // or empty list leads to the final return true.
                    if (devices != null && devices.Count > 0)
                    {
                        CompId compId = IntesisLicense.GetCompIdFromAppName(devices[0].appName);
                        ecg = Convert.ToInt32(devices[0].appLicense);
                        ecg = ecg / SIG_DALI_EMG_START_DURATION_TEST;
                        if (JalvirixOem.Code == OemCode.STANDARD)
                        {
                            if ((compId != CompId.IBOX_MBTCP_DALI && compId != CompId.IBOX_MBS_DALI) ||
                                (ecg != mExternal._portsCount && ecg != 0))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (JalvirixOem.Code == OemCode.DALLETRO && compId == CompId.IBOX_MBTCP_DALI_i)
                            {
                                return true;
                            }
                            else return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return true;
            }
        }

        /// <summary>
        /// Column indexes below mInternal.columnsCount ask the Modbus side. The next
        /// mExternal.columnsCount indexes ask the DALI side, passing the index unchanged. Anything
        /// beyond both allows multi-change. For example, with 5 and 4 columns, index 3 is Modbus, 7
        /// is DALI, and 10 returns true.
        /// </summary>
        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            bool canMultichange = true;
            if (columnIndex < mInternal.columnsCount)
            {
                canMultichange = mInternal.CheckColumnMultiselect(columnIndex);
            }
            else if (columnIndex < (mInternal.columnsCount + mExternal.columnsCount))
            {
                canMultichange = mExternal.CheckColumnMultiselect(columnIndex);
            }
            return canMultichange;
        }

        /// <summary>
        /// configID is used as an index into _dlObjects. The row counts as enabled only when its
        /// DALI device is valid.
        /// </summary>
        public override bool IsEnabledObject(int configID)
        {
            if (!mExternal.IsValidDevice(mExternal._dlObjects[configID]))
            {
                return false;
            }
            return true;
        }

        public override bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            if (!mInternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex))
            {
                return false;
            }
            return true;
        }

        public override bool CheckBWCompatibility(DiscoveredDevice connectedDevice)
        {
            try
            {
                Version appVersion = new Version(connectedDevice.appVersion);
                switch (IntesisLicense.GetCompIdFromAppName(connectedDevice.appName))
                {
                    case CompId.IBOX_MBS_DALI:
                        if (appVersion < new Version("1.0.3.0"))
                        {
                            return false;
                        }
                        break;
                    case CompId.IBOX_MBTCP_DALI:
                        if (appVersion < new Version("1.0.1.0"))
                        {
                            return false;
                        }
                        break;
                    default:
                        break;
                }
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to execute CheckBWCompatibility: Error -> " + ex.Message);
                return true;
            }
        }

        public override bool IsFixedRows()
        {
            return true;
        }

        public override bool ImportAvailable()
        {
            return false;
        }

        public override bool ConversionsEnabled()
        {
            return false;
        }
        #region EVENTS

        /// <summary>
        /// Stops signal grid updates by forwarding the form's StopUpdate event.
        /// </summary>
        private void StopUpdate(object sender, EventArgs e)
        {
            StopUpdateSignalsGridView("", e);
        }

        /// <summary>
        /// Args holds the port index, the ECG's position in that port's EcgList, and whether to
        /// mark the project for saving and redraw. The sender is copied into that slot before
        /// signals are built or deleted, so both work from the stored state.
        /// </summary>
        private void EnableECG(object sender, EventArgs e)
        {
            MyEventArgs margs = (MyEventArgs)e;
            int index = (int)margs.Args[0];
            int innerIndex = (int)margs.Args[1];
            bool updateNeedSave = (bool)margs.Args[2];

            DaliEcg device = new DaliEcg((DaliEcg)sender);

            mExternal._portsList[index].EcgList[innerIndex] = device;

            if (device.Enabled)
            {
                CreateDeviceSignals(index, device, innerIndex);

                // After new signals are added, both object counters are resynchronized with the
                // actual list sizes.
                mInternal.ObjectsCount = mInternal.MbsObjects.Count;
                mExternal.objectsCount = mExternal._dlObjects.Count;
            }
            else
            {
                DeleteECGSignals(index, device);
            }

            if (updateNeedSave)
            {
                UpdateNeedSave("", e);
                UpdateSignalsGridView("", e);
            }
        }

        private void EnableInputDevice(object sender, EventArgs e)
        {
            mExternal.EnableInputDevice(sender, e);
        }

        /// <summary>
        /// Args holds the port index, the input device position, the instance position and the save
        /// flag. Enabling builds the instance's signals, and disabling deletes them.
        /// </summary>
        private void EnableInstance(object sender, EventArgs e)
        {
            MyEventArgs margs = (MyEventArgs)e;
            int index = (int)margs.Args[0];
            int innerIndex = (int)margs.Args[1];
            int instanceIndex = (int)margs.Args[2];
            bool updateNeedSave = (bool)margs.Args[3];

            DaliInstance instance = new DaliInstance((DaliInstance)sender);

            mExternal._portsList[index].InputDeviceList[innerIndex].Instances[instanceIndex] = new DaliInstance(instance);

            if (instance.Enabled)
            {
                CreateInstanceSignals(index, innerIndex, instance);

                mInternal.ObjectsCount = mInternal.MbsObjects.Count;
                mExternal.objectsCount = mExternal._dlObjects.Count;
            }
            else
            {
                DeleteInstanceSignals(index, innerIndex, instance);
            }

            if (updateNeedSave)
            {
                UpdateNeedSave("", e);
                UpdateSignalsGridView("", e);
            }
        }

        /// <summary>
        /// The removed ECG's signals are deleted before mExternal drops the ECG, while the ECG is
        /// still described by the copy taken here.
        /// </summary>
        private void RemoveECG(object sender, MyEventArgs e)
        {
            DaliEcg ecg = new DaliEcg((DaliEcg)sender);
            MyEventArgs margs = e;
            int serialIndex = (int)margs.Args[0];
            bool updateNeedSave = (bool)margs.Args[1];

            DeleteECGSignals(serialIndex, ecg);
            mExternal.DeleteECG(serialIndex, ecg);

            // Every enabled ECG whose Index is at or after the removed one is rebuilt. Its signals
            // are deleted as if it held Index + 1 and then recreated at its list position i, so
            // that later ECGs get rows that match their positions after the removal.
            for (int i = 0; i < mExternal._portsList[serialIndex].EcgList.Count; i++)
            {
                if (mExternal._portsList[serialIndex].EcgList[i].Index >= ecg.Index &&
                    mExternal._portsList[serialIndex].EcgList[i].Enabled)
                {
                    DeleteECGSignals(serialIndex, mExternal._portsList[serialIndex].EcgList[i], mExternal._portsList[serialIndex].EcgList[i].Index + 1);

                    CreateDeviceSignals(serialIndex, mExternal._portsList[serialIndex].EcgList[i], i);

                    mInternal.ObjectsCount = mInternal.MbsObjects.Count;
                    mExternal.objectsCount = mExternal._dlObjects.Count;
                }
            }
            if (updateNeedSave)
            {
                UpdateNeedSave("", e);
                UpdateSignalsGridView("", e);
            }
        }

        /// <summary>
        /// Signals for the device's instances are deleted before the device leaves mExternal's port
        /// list, and then both counters are resynchronized.
        /// </summary>
        private void RemoveInputDevice(object sender, MyEventArgs e)
        {
            DaliInputDevice device = new DaliInputDevice((DaliInputDevice)sender);
            MyEventArgs margs = e;
            int serialIndex = (int)margs.Args[0];
            bool updateNeedSave = (bool)margs.Args[1];

            DeleteInputDeviceSignals(serialIndex, device);
            mExternal.DeleteInputDevice(serialIndex, device);

            mInternal.ObjectsCount = mInternal.MbsObjects.Count;
            mExternal.objectsCount = mExternal._dlObjects.Count;

            if (updateNeedSave)
            {
                UpdateNeedSave("", e);
                UpdateSignalsGridView("", e);
            }
        }

        /// <summary>
        /// Args holds the port index, the input device index and the save flag. Signals are deleted
        /// before the instance is removed from the model.
        /// </summary>
        private void RemoveInstance(object sender, MyEventArgs e)
        {
            DaliInstance instance = new DaliInstance((DaliInstance)sender);
            MyEventArgs margs = e;
            int serialIndex = (int)margs.Args[0];
            int deviceIndex = (int)margs.Args[1];
            bool updateNeedSave = (bool)margs.Args[2];

            DeleteInstanceSignals(serialIndex, deviceIndex, instance);
            mExternal.DeleteInstance(serialIndex, deviceIndex, instance);

            mInternal.ObjectsCount = mInternal.MbsObjects.Count;
            mExternal.objectsCount = mExternal._dlObjects.Count;

            if (updateNeedSave)
            {
                UpdateNeedSave("", e);
                UpdateSignalsGridView("", e);
            }
        }

        /// <summary>
        /// Signals are built from the sender before mExternal stores the new ECG. The same order
        /// applies to the create and clone handlers below.
        /// </summary>
        private void CreateECG(object sender, EventArgs e)
        {
            CreateNewEcgSignals((DaliEcg)sender, e);
            mExternal.CreateECG(sender, e);
        }

        private void CreateInputDevice(object sender, EventArgs e)
        {
            CreateNewInputDeviceSignals((DaliInputDevice)sender, e);
            mExternal.CreateInputDevice(sender, e);
        }

        private void CreateInstance(object sender, EventArgs e)
        {
            CreateNewInstanceSignals((DaliInstance)sender, e);
            mExternal.CreateInstance(sender, e);
        }

        private void CloneECG(object sender, EventArgs e)
        {
            CreateNewEcgSignals((DaliEcg)sender, e);
            mExternal.CloneECG(sender, e);
        }

        private void CloneInstance(object sender, EventArgs e)
        {
            CreateNewInstanceSignals((DaliInstance)sender, e);
            mExternal.CloneInstance(sender, e);
        }

        private void CloneInputDevice(object sender, EventArgs e)
        {
            CreateNewInputDeviceSignals((DaliInputDevice)sender, e);
            mExternal.CloneInputDevice(sender, e);
        }

        /// <summary>
        /// A new or cloned ECG comes in enabled, checked in the ECG list: its signals are made as when
        /// it is checked there, before the port's list and the grid are brought up to date.
        /// </summary>
        private void CreateNewEcgSignals(DaliEcg newEcg, EventArgs e)
        {
            // A disabled new ECG gets no rows. For an enabled one, Args[0] is the port index and
            // the ECG's own Index is used as its position.
            if (!newEcg.Enabled)
                return;
            CreateDeviceSignals((int)((MyEventArgs)e).Args[0], newEcg, newEcg.Index);
            mInternal.ObjectsCount = mInternal.MbsObjects.Count;
            mExternal.objectsCount = mExternal._dlObjects.Count;
        }

        /// <summary>
        /// A new or cloned sensor comes in with its instances: the enabled ones get their signals,
        /// as when they are checked in the list.
        /// </summary>
        private void CreateNewInputDeviceSignals(DaliInputDevice newInputDevice, EventArgs e)
        {
            // Only enabled instances of an enabled device get signals, using the device's Idx.
            if (!newInputDevice.Enabled)
                return;
            foreach (DaliInstance instance in newInputDevice.Instances.Where(x => x.Enabled))
                CreateInstanceSignals((int)((MyEventArgs)e).Args[0], newInputDevice.Idx, instance);
        }

        /// <summary>
        /// Args[0] is the port index and Args[1] the input device index. Nothing is built for a
        /// disabled instance.
        /// </summary>
        private void CreateNewInstanceSignals(DaliInstance newInstance, EventArgs e)
        {
            if (newInstance.Enabled)
                CreateInstanceSignals((int)((MyEventArgs)e).Args[0], (int)((MyEventArgs)e).Args[1], newInstance);
        }

        /// <summary>
        /// sender is the form's full port list. Each port is replaced by a copy whose EcgList and
        /// GroupList are new List objects, so later changes to those lists here do not alter the
        /// form's lists. Each port's ECGs and input devices are then initialized with its position
        /// passed as Args[0].
        /// </summary>
        private void InitializePorts(object sender, EventArgs e)
        {
            List<DaliPort> portsList = (List<DaliPort>)sender;
            mExternal._portsList = portsList.ToList();
            for (int i = 0; i < portsList.Count; i++)
            {
                DaliPort port = new DaliPort(portsList[i]);
                port.EcgList = portsList[i].EcgList.ToList();
                port.GroupList = portsList[i].GroupList.ToList();
                mExternal._portsList[i] = port;
                InitializeECGs(mExternal._portsList[i].EcgList, new MyEventArgs(new object[] { i }));
                InitializeInputDevices(mExternal._portsList[i].InputDeviceList, new MyEventArgs(new object[] { i }));
            }
        }

        /// <summary>
        /// Args holds the port index and two flags that choose whether ECGs and input devices are
        /// re-initialized. Groups are always re-initialized.
        /// </summary>
        private void InitializeSinglePort(object sender, EventArgs e)
        {
            DaliPort port = new DaliPort((DaliPort)sender);
            MyEventArgs margs = (MyEventArgs)e;
            int index = (int)margs.Args[0];
            bool initializeECGs = (bool)margs.Args[1];
            bool initializeInputDevices = (bool)margs.Args[2];

            // The value built here is replaced on the next line, so slot index ends up holding the
            // copy of sender together with sender's own group and ECG lists.
            DaliPort portTemp = new DaliPort(mExternal._portsList[index]);
            portTemp = port;
            portTemp.GroupList = port.GroupList;
            portTemp.EcgList = port.EcgList;
            mExternal._portsList[index] = portTemp;
            InitializeGroups(mExternal._portsList[index].GroupList, new MyEventArgs(new object[] { index }));
            if (initializeECGs)
            {
                InitializeECGs(mExternal._portsList[index].EcgList, new MyEventArgs(new object[] { index }));
            }
            if (initializeInputDevices)
            {
                InitializeInputDevices(mExternal._portsList[index].InputDeviceList, new MyEventArgs(new object[] { index }));
            }
        }

        #endregion
    }

}
