/*
 * Copies settings edited in the Modbus slave form into mExtraMBS and raises the need-save flag
 * only when a value really changes. It also implements the project's overrides that split grid
 * columns between mInternal (BACnet) and mExternal (DALI), check licences and device versions, and
 * load the configuration forms. The DALI region handles port, ECG, input-device and instance
 * events from the external form. Each handler first creates or deletes the matching signal objects
 * in both protocol lists, then passes the event on to mExternal. Afterwards it copies the
 * BacObjects and _dlObjects counts back into ObjectsCount and objectsCount, and optionally
 * refreshes the need-save flag and the signals grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MetroFramework;
using QuameTix.Protocols;
using QuameTix.Protocols.MB.Internal;
using QuameTix.Protocols.MB.External;
using QuameTix.Properties;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.Internal;
using JalvirixComm;
using JalvirixComm.Enums;
using QuameTix.Protocols.DALI.Inputs;
using QuameTix.Protocols.DALI;
using QuameTix.Protocols.DALI.External;
using QuameTix.Common;

namespace QuameTix.Projects
{
    public partial class ProjectBacnetDali : Project
    {
        /// <summary>
        /// Chooses the setting by the sender's control Name; a name not listed here changes nothing
        /// and never marks the project as needing a save.
        /// </summary>
        private void UpdateInfoExtraMBS(object sender, EventArgs e)
        {
            Control _box = (Control)sender;
            bool changed = false;
            switch (_box.Name)
            {
                case "cb_byteOrder":
                    ComboBox _byteOrder = (ComboBox)_box;
                    // Each case compares the current value before overwriting it, so choosing the
                    // same value again does not set changed.
                    if (mExtraMBS.ByteOrder != _byteOrder.SelectedIndex)
                    {
                        changed = true;
                    }
                    mExtraMBS.ByteOrder = (short)_byteOrder.SelectedIndex;
                    break;
                case "cb_media":
                    ComboBox _media = (ComboBox)_box;
                    if (mExtraMBS.Media != _media.SelectedIndex)
                    {
                        changed = true;
                    }
                    mExtraMBS.Media = (short)_media.SelectedIndex;
                    break;
                case "cb_conType":
                    ComboBox _conType = (ComboBox)_box;
                    if (mExtraMBS.ConnectionType != _conType.SelectedIndex)
                    {
                        changed = true;
                    }
                    mExtraMBS.ConnectionType = (short)_conType.SelectedIndex;
                    break;
                case "cb_baudrate":
                    ComboBox _baudrate = (ComboBox)_box;
                    // The baud rate, data bits and stop bits are read from the combo text rather
                    // than its index, so the text must parse as an integer or Convert.ToInt32
                    // throws.
                    if (mExtraMBS.BaudRate != Convert.ToInt32(_baudrate.Text))
                    {
                        changed = true;
                    }
                    mExtraMBS.BaudRate = Convert.ToInt32(_baudrate.Text);
                    break;
                case "cb_dataBits":
                    ComboBox _dataBits = (ComboBox)_box;
                    if (mExtraMBS.DataBits != Convert.ToInt32(_dataBits.Text))
                    {
                        changed = true;
                    }
                    mExtraMBS.DataBits = Convert.ToInt32(_dataBits.Text);
                    break;
                case "cb_parity":
                    ComboBox _parity = (ComboBox)_box;
                    if (mExtraMBS.Parity != _parity.SelectedIndex)
                    {
                        changed = true;
                    }
                    mExtraMBS.Parity = _parity.SelectedIndex;
                    break;
                case "cb_stopBits":
                    ComboBox _stopBits = (ComboBox)_box;
                    if (mExtraMBS.StopBits != Convert.ToInt32(_stopBits.Text))
                    {
                        changed = true;
                    }
                    mExtraMBS.StopBits = Convert.ToInt32(_stopBits.Text);
                    break;
                // The preset writes data bits, stop bits and parity together; following the case
                // labels, parity 0 is none, 2 is even and 1 is odd.
                case "cb_dataType":
                    ComboBox _dataType = (ComboBox)_box;
                    if (_dataType.SelectedIndex == 0)// '8N1'
                    {
                        mExtraMBS.DataBits = 8;
                        mExtraMBS.StopBits = 1;
                        mExtraMBS.Parity = 0;
                    }
                    else if (_dataType.SelectedIndex == 1)// '8E1'
                    {
                        mExtraMBS.DataBits = 8;
                        mExtraMBS.StopBits = 1;
                        mExtraMBS.Parity = 2;
                    }
                    else if (_dataType.SelectedIndex == 2)// '8O1'
                    {
                        mExtraMBS.DataBits = 8;
                        mExtraMBS.StopBits = 1;
                        mExtraMBS.Parity = 1;
                    }
                    else if (_dataType.SelectedIndex == 3)// '8N2'
                    {
                        mExtraMBS.DataBits = 8;
                        mExtraMBS.StopBits = 2;
                        mExtraMBS.Parity = 0;
                    }
                    // The preset always counts as a change, even when the values already matched
                    // or the index was outside 0 to 3 and nothing was written.
                    changed = true;
                    break;
                case "nb_slaveNumber":
                    NumericUpDown _slaveNum = (NumericUpDown)_box;
                    // NumericUpDown.Value is a decimal and is compared before being cast to int,
                    // so a fractional value counts as changed and is then stored truncated.
                    if (mExtraMBS.SlaveNumber != _slaveNum.Value)
                    {
                        changed = true;
                    }
                    mExtraMBS.SlaveNumber = (int)_slaveNum.Value;
                    break;
                case "nb_tcpPort":
                    NumericUpDown _tcpPort = (NumericUpDown)_box;
                    if (mExtraMBS.TcpPort != _tcpPort.Value)
                    {
                        changed = true;
                    }
                    mExtraMBS.TcpPort = (int)_tcpPort.Value;
                    break;
                case "nb_keepAlive":
                    NumericUpDown _keepAlive = (NumericUpDown)_box;
                    if (mExtraMBS.KeepAlive != _keepAlive.Value)
                    {
                        changed = true;
                    }
                    mExtraMBS.KeepAlive = (int)_keepAlive.Value;
                    break;
                case "rb_updateCOV":
                    RadioButton _rbupdateCOV = (RadioButton)sender;
                    if (mExtraMBS.IsUpdateCOV != _rbupdateCOV.Checked)
                    {
                        changed = true;
                    }
                    mExtraMBS.IsUpdateCOV = _rbupdateCOV.Checked;
                    break;
                case "cb_analogFormat":
                    ComboBox _analogFormat = (ComboBox)_box;
                    if (mExtraMBS.FormatExtra != _analogFormat.SelectedIndex)
                    {
                        changed = true;
                    }
                    mExtraMBS.FormatExtra = _analogFormat.SelectedIndex;
                    break;
            }

            // The sender is handed on so UpdateNeedSave gets the control that triggered the edit.
            if (changed)
                UpdateNeedSave(sender, e);
        }

        private void ViewMBSSummary(object sender, EventArgs e)
        {
            int index = -1;
            ErrorCheckProject errorCheck;
            string message;

            // CheckProject fills index with the zero-based position of the first failing object;
            // the message adds 1, so object 0 is reported as 1.
            if (!CheckProject(ref index, false, out errorCheck, out message))
            {
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_projectNOK + " " + message + ". " + Properties.Resources.message_CheckObject + " " + (index + 1).ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            var messageError = "";

            // A failure here is only logged; unlike a failed project check, it does not stop the
            // summary dialog from opening.
            if (!PreXBLActions(out messageError))
            {
                JalvirixLog.WriteError(messageError);
            }

            using (var form = new frmExtraSummary(this))
            {
                form.ShowDialog();
            }

        }

        /// <summary>
        /// The handlers below pass the menu event straight to the BACnet side, which owns the
        /// dialogs and lists for these object kinds.
        /// </summary>
        private void ManageMultistateValues(object sender, EventArgs e)
        {
            mInternal.ManageMultistateValues();
        }

        private void ManageBinaryValues(object sender, EventArgs e)
        {
            mInternal.ManageBinaryValues();
        }

        private void ManageNotificationClass(object sender, EventArgs e)
        {
            mInternal.ManageNotificationClass();
        }

        private void ManageCalendars(object sender, EventArgs e)
        {
            mInternal.ManageCalendars();
        }

        private void ManageSchedulers(object sender, EventArgs e)
        {
            mInternal.ManageSchedules();
        }

        private void ManageTrendLogs(object sender, EventArgs e)
        {
            mInternal.ManageTrendLogs();
        }

        private void ShowObjectsInfo(object sender, EventArgs e)
        {
            using (var form = new frmObjectsInfo(mInternal))
            {
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog();
            }
        }

        /// <summary>
        /// The grid puts the internal columns first and the external columns after them, so the
        /// external indexes start at an offset equal to mInternal.columnsCount. With 12 internal
        /// columns, the first external column is 12.
        /// </summary>
        public override List<int> GetListVisibleCols()
        {
            List<int> r = new List<int>();

            int currentFormat = 0;
            mInternal.GetVisibleColumns(r, currentFormat);
            currentFormat += mInternal.columnsCount;
            mExternal.GetVisibleColumns(r, currentFormat);

            return r;
        }

        public override List<DataGridViewColumn> GetSpecificColumnHeaders()
        {
            List<DataGridViewColumn> headers = new List<DataGridViewColumn>();
            // ConversionsEnabled always returns false in this project, so this list is always
            // empty.
            if (ConversionsEnabled())
            {
                headers.AddRange(JalvirixConversion.GetColumnHeaders());
            }
            return headers;
        }

        public override List<DataGridViewColumn> GetExtraColumnHeaders()
        {
            return mExtraMBS.GetInternalCols();
        }

        public override void LoadInternalConfigOptions(Control _form)
        {
            // MS/TP is switched off when the licence has more than one DALI port or for that OEM
            // code. The flag is only ever set here, never cleared, and it must be set before
            // LoadFormOptions so the form sees it.
            if (mExternal._portsCount > 1 || JalvirixOem.Code == OemCode.BRARETIX)
            {
                mInternal.MstpDisabled = true;
            }

            mInternal.LoadFormOptions((Form)_form);
        }

        public override void LoadExternalConfigOptions(Control _form)
        {
            frmExternalDali _externalForm = (frmExternalDali)_form;
            // Passes _mComm, the communication object stored by InitializeExternalComms.
            mExternal.LoadFormOptions(_externalForm, _mComm);
        }
        public override void LoadExtraConfigOptions(Control _formInternal)
        {
            frmInternalMBS _externalForm = (frmInternalMBS)_formInternal;
            mExtraMBS.LoadFormOptions(_externalForm);
        }

        public override string GetExtraTabName()
        {
            return "MBS";
        }

        public override void InitializeExternalComms(V6CommObject commObject, Control _form)
        {
            frmExternalDali _externalForm = (frmExternalDali)_form;
            // Keeps the comm object for later use by LoadExternalConfigOptions, then hands the
            // licence limits to the form: maximum ECGs, licensed port count, maximum ports and
            // maximum input devices.
            _mComm = commObject;
            _externalForm.InitializeComms(_mComm);
            _externalForm.InitializeLicense(mExternal.maxECG, mExternal._portsCount, mExternal.maxPorts, mExternal.maxInputDevices);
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
            // Hides the automatic BACnet naming and instance-enumeration controls and routes the
            // auto-enumeration event to AutoEnumRegister below.
            control.cb_autoBacName.Visible = false;
            control.b_autoEnumBacInstance.Visible = false;
            control.AutoEnumRegister += AutoEnumRegister;

            return control;
        }

        public void AutoEnumRegister(object sender, MyEventArgs e)
        {
            AutoEnumStruct _autoEnum = (AutoEnumStruct)sender;
            DataGridViewSelectedCellCollection selectedCells = (DataGridViewSelectedCellCollection)e.Args[0];

            // dirty trick because there is no referenced object besides the project
            UpdateNeedSave(sender, (EventArgs)e);
        }

        public override bool CheckDeviceMatches(List<DiscoveredDevice> devices, ConnMode connMode, string connectDevice)
        {
            try
            {
                string appName = "";
                int license = -1;

                // The expected licence value is the port count multiplied by
                // SIG_BAC_DALI_LED_REFRUNNING. IntesisLicense compares it with the licence the
                // device reports.
                int appLicense = this.mExternal._portsCount * ProjectBacnetDali.SIG_BAC_DALI_LED_REFRUNNING;

                if (connMode == ConnMode.Serial)
                {
                    // Over serial only the first discovered device is used. With an empty list
                    // the name stays empty and the licence stays -1.
                    if (devices.Any())
                    {
                        appName = devices[0].appName;
                        license = Convert.ToInt32(devices[0].appLicense);
                    }
                }
                else if (connMode == ConnMode.TCP)
                {
                    // The connect string is taken as host:port, and only the part before the first
                    // colon is matched against each device's ip. The second Find repeats the same
                    // lookup.
                    string connectIP = connectDevice.Split(':')[0];
                    appName = devices.Find(x => x.ip == connectIP).appName;
                    license = Convert.ToInt32(devices.Find(x => x.ip == connectIP).appLicense);
                }

                //CHeck license ecg and ports
                return IntesisLicense.CheckDeviceAppname(CompatibilityID, appName, license, appLicense);
            }
            catch (Exception ex)
            {
                // Any exception is logged and treated as a match, so a failed lookup does not
                // block the connection.
                JalvirixLog.WriteError(ex);
                return true;
            }
        }
        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            bool canBeChanged = true;
            // Column indexes are absolute. If there are 10 internal and 5 external columns, index
            // 12 goes to mExternal with 12 itself, not 2. An index of 15 or more is not checked
            // and allows multi-change.
            if (columnIndex < mInternal.columnsCount)
            {
                canBeChanged = mInternal.CheckColumnMultiselect(columnIndex);
            }
            else if (columnIndex < (mInternal.columnsCount + mExternal.columnsCount))
            {
                canBeChanged = mExternal.CheckColumnMultiselect(columnIndex);
            }

            return canBeChanged;
        }

        public override bool IsEnabledObject(int configID)
        {
            // configID is used directly as a position in _dlObjects, so it must be within that
            // list's range.
            if (mExternal.IsValidDevice(mExternal._dlObjects[configID]))
            {
                return true;
            }
            return false;
        }

        public override bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            // Only the BACnet side can reject a value; the DALI side is not consulted.
            if (!mInternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex))
                return false;



            return true;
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

        public override InternalProtocol GetInternalProtocol()
        {
            return mInternal;
        }

        public override bool ChangedIPDetected(string ip)
        {
            // Passes the new IP to the BACnet BBMD setting and always reports the change as
            // handled.
            mInternal.UpdateBBMDIP(ip);
            return true;
        }

        /// <summary>
        /// Returns true with message set when the connected device's limits forbid the current
        /// configuration. These limits apply only when its compID equals
        /// SIG_BAC_DALI_EMG_OPERATIONTIME; a null device never has them.
        /// </summary>
        internal override bool CheckLowLimitations(DiscoveredDevice connectedDevice, ref string message)
        {
            if (connectedDevice != null)
            {
                int _compID = Convert.ToInt32(connectedDevice.compID);
                if (_compID == SIG_BAC_DALI_EMG_OPERATIONTIME)
                {
                    // LOW limitations: ONLY ETHERNET & NO ADVANCED SCHEDULES
                    if (!mInternal.Media)
                    {
                        message = Properties.Resources.message_low_bacip_media;
                        return true;
                    }
                    else
                    {
                        int lastsig;
                        // A pcbID that does not parse as an integer skips the advanced-function
                        // check, so the device is accepted.
                        bool converted = Int32.TryParse(connectedDevice.pcbID, out lastsig);
                        if (converted && lastsig == SIG_BAC_DALI_GROUP_CLEARREMOVE_SCENE && mInternal.HasAdvancedFunctioanlity())
                        {
                            message = Properties.Resources.message_low_bacip_advanced;
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public override bool CheckBWCompatibility(DiscoveredDevice connectedDevice)
        {
            //Backwards compatibility
            try
            {
                Version addParameterVersion;
                // The device family is taken from its application name. Families not listed below
                // pass without a version check.
                CompId _compID = IntesisLicense.GetCompIdFromAppName(connectedDevice.appName);

                switch (_compID)
                {
                    case CompId.IBOX_BAC_DALI:
                        addParameterVersion = new Version("1.0.4.0");
                        if (new Version(connectedDevice.appVersion) < addParameterVersion)
                            return false;
                        break;
                    case CompId.IBOX_BACIP_DALI:
                        addParameterVersion = new Version("1.0.2.0");
                        if (new Version(connectedDevice.appVersion) < addParameterVersion)
                            return false;
                        break;
                }
                return true;
            }
            catch (Exception exc)
            {
                // An unparsable version string or other error is logged and the device is treated
                // as compatible.
                JalvirixLog.WriteError("Unable to execute CheckBWCompatibility: Error -> " + exc.Message);
                return true;
            }
        }

        #region DALI

        private void StopUpdate(object sender, EventArgs e)
        {
            this.StopUpdateSignalsGridView("", e);
        }
        private void EnableECG(object sender, EventArgs e)
        {
            // Args holds the port index, the ECG's position in that port's EcgList and whether the
            // grid and save state must be refreshed.
            MyEventArgs args = (MyEventArgs)e;
            int _portIndex = (int)args.Args[0];
            int _idxInpDev = (int)args.Args[1];
            bool _changed = (bool)args.Args[2];
            // A copy of the sender is stored in the port's list in place of the old entry.
            DaliEcg newEcg = new DaliEcg((DaliEcg)sender);
            mExternal._portsList[_portIndex].EcgList[_idxInpDev] = newEcg;
            if (newEcg.Enabled)
            {
                // Signals are made at the list position _idxInpDev. Only this branch refreshes the
                // object counts; the disabled branch leaves them as they were.
                CreateDeviceSignals(_portIndex, newEcg, _idxInpDev);
                mInternal.ObjectsCount = mInternal.BacObjects.Count;
                mExternal.objectsCount = mExternal._dlObjects.Count;
            }
            else
            {
                DeleteECGSignals(_portIndex, newEcg, -1);
            }

            if (_changed)
            {
                // Refreshing can be suppressed so a caller enabling many ECGs updates the grid
                // once.
                UpdateNeedSave("", e);
                UpdateSignalsGridView("", e);
            }
        }

        private void EnableInputDevice(object sender, EventArgs e)
        {
            mExternal.EnableInputDevice(sender, e);
        }

        private void EnableInstance(object sender, EventArgs e)
        {
            // Args holds the port index, input-device index, instance index and the refresh flag.
            MyEventArgs args = (MyEventArgs)e;
            int _portIndex = (int)args.Args[0];
            int _idxInpDev = (int)args.Args[1];
            int _idxInst = (int)args.Args[2];
            bool _changed = (bool)args.Args[3];
            DaliInstance newInstance = new DaliInstance((DaliInstance)sender);
            mExternal._portsList[_portIndex].InputDeviceList[_idxInpDev].Instances[_idxInst] = newInstance;
            if (newInstance.Enabled)
            {
                CreateInstanceSignals(_portIndex, _idxInpDev, newInstance);
                mInternal.ObjectsCount = mInternal.BacObjects.Count;
                mExternal.objectsCount = mExternal._dlObjects.Count;
            }
            else
            {
                DeleteInstanceSignals(_portIndex, _idxInpDev, newInstance, -1);
            }

            if (_changed)
            {
                UpdateNeedSave("", e);
                UpdateSignalsGridView("", e);
            }
        }
        private void RemoveECG(object sender, MyEventArgs e)
        {
            DaliEcg removedEcg = new DaliEcg((DaliEcg)sender);
            int _portIndex = (int)e.Args[0];
            bool _changed = (bool)e.Args[1];
            // Signals of the removed ECG are deleted before mExternal drops the ECG from the port,
            // so the lookup still uses its Index.
            DeleteECGSignals(_portIndex, removedEcg);
            mExternal.DeleteECG(_portIndex, removedEcg);

            //udpate id for the ecgs below +1 for recreate them
            for (int i = 0; i < mExternal._portsList[_portIndex].EcgList.Count; i++)
            {
                // Every enabled ECG at or past the removed Index has the signals filed under Index
                // + 1 deleted and is rebuilt for its list position i. For example, an ECG with
                // Index 3 has the signals under 4 removed. Disabled ECGs are skipped because they
                // have no signals.
                if (mExternal._portsList[_portIndex].EcgList[i].Index >= removedEcg.Index)
                {
                    if (mExternal._portsList[_portIndex].EcgList[i].Enabled)
                    {

                        DeleteECGSignals(_portIndex, mExternal._portsList[_portIndex].EcgList[i], mExternal._portsList[_portIndex].EcgList[i].Index + 1);
                        // this operation increment +1 for the element to change
                        CreateDeviceSignals(_portIndex, mExternal._portsList[_portIndex].EcgList[i], i);
                        mInternal.ObjectsCount = mInternal.BacObjects.Count;
                        mExternal.objectsCount = mExternal._dlObjects.Count;
                    }

                }
            }

            if (_changed)
            {
                UpdateNeedSave("", e);
                UpdateSignalsGridView("", e);
            }
        }
        private void RemoveInputDevice(object sender, MyEventArgs e)
        {
            // Args holds the port index and the refresh flag. Signals go first, then the device
            // itself, then the counts are updated from the lists.
            DaliInputDevice removedInputDevice = new DaliInputDevice((DaliInputDevice)sender);
            int _portIndex = (int)e.Args[0];
            bool _changed = (bool)e.Args[1];
            DeleteInputDeviceSignals(_portIndex, removedInputDevice);
            mExternal.DeleteInputDevice(_portIndex, removedInputDevice);
            mInternal.ObjectsCount = mInternal.BacObjects.Count;
            mExternal.objectsCount = mExternal._dlObjects.Count;

            if (_changed)
            {
                UpdateNeedSave("", e);
                UpdateSignalsGridView("", e);
            }
        }
        private void RemoveInstance(object sender, MyEventArgs e)
        {
            // Args holds the port index, input-device index and refresh flag, in that order.
            DaliInstance removedInstance = new DaliInstance((DaliInstance)sender);
            int _portIndex = (int)e.Args[0];
            int _idxInpDev = (int)e.Args[1];
            bool _changed = (bool)e.Args[2];
            DeleteInstanceSignals(_portIndex, _idxInpDev, removedInstance, -1);
            mExternal.DeleteInstance(_portIndex, _idxInpDev, removedInstance);
            mInternal.ObjectsCount = mInternal.BacObjects.Count;
            mExternal.objectsCount = mExternal._dlObjects.Count;

            if (_changed)
            {
                UpdateNeedSave("", e);
                UpdateSignalsGridView("", e);
            }
        }

        private void DeleteInputDeviceSignals(int portIndex, DaliInputDevice newinputDevice, int index = -1)
        {
            // By default the device's own Idx selects its signals; a caller can pass another index
            // to match signals filed under an earlier position.
            if (index == -1)
            {
                index = newinputDevice.Idx;
            }
            // The list is sorted by ConfigID from high to low, so deleting one object does not
            // move the ConfigIDs of the ones still to be deleted. Only the input-device objects
            // of this device are matched.
            List<DaliObject> objectsToDelete = mExternal._dlObjects.Where(x => x.PortIndex == portIndex && x.Type == DaliSignalType.INSTDEV && x.InputDeviceIndex == index).ToList().OrderByDescending(x => x.ConfigID).ToList();
            foreach (DaliObject o in objectsToDelete.ToList())
            {
                DeleteObject(o.ConfigID);
            }
        }

        private void DeleteInstanceSignals(int portIndex, int idxInpDev, DaliInstance deletedInstance, int index = -1)
        {
            // The default again is the instance's own Index.
            if (index == -1)
            {
                index = deletedInstance.Index;
            }
            // Sorted by ConfigID from high to low for the same reason. Only the objects of the
            // given instance on this port and input device are matched.
            List<DaliObject> objectsToDelete = mExternal._dlObjects.Where(x => x.PortIndex == portIndex && x.InputDeviceIndex == idxInpDev && x.Type == DaliSignalType.INSTANCE && x.InstanceIndex == index).ToList().OrderByDescending(x => x.ConfigID).ToList();
            foreach (DaliObject o in objectsToDelete.ToList())
            {
                // Before its object is deleted, each conversion it points to is removed from
                // mOperations. For a removed entry at position 2, the later Conversion entries get
                // Index equal to their new position. Every reference above 2 is then lowered by
                // one, so a reference to 5 becomes 4.
                if (o.OperationIDs.Count != 0)
                {
                    foreach (ConversionId id in o.OperationIDs)
                    {
                        mOperations.RemoveAt(id.ConversionIndex);
                        for (int i = id.ConversionIndex; i < mOperations.Count; i++)
                        {
                            if (mOperations[i] is Conversion shifted)
                                shifted.Index = i;
                        }
                        DecrementConversionId(id.ConversionIndex);
                    }
                }
                DeleteObject(o.ConfigID);
            }
        }
        /// <summary>
        /// Walks both the BACnet and the DALI objects, because either side can point into
        /// mOperations. A reference equal to startingId is not changed; only greater ones are
        /// lowered.
        /// </summary>
        private void DecrementConversionId(short startingId)
        {
            foreach (BACNetSrvObject obj in mInternal.BacObjects.Where(x => x.OperationIDs.Count > 0))
            {
                foreach (ConversionId id in obj.OperationIDs.Where(x => x.ConversionIndex > startingId))
                {
                    id.ConversionIndex--;
                }
            }

            foreach (DaliObject obj in mExternal._dlObjects.Where(x => x.OperationIDs.Count > 0))
            {
                foreach (ConversionId id in obj.OperationIDs.Where(x => x.ConversionIndex > startingId))
                {
                    id.ConversionIndex--;
                }
            }
        }

        /// <summary>
        /// Signals are made before mExternal adds the ECG, matching the order used for input
        /// devices and instances below.
        /// </summary>
        private void CreateECG(object sender, EventArgs e)
        {
            CreateNewEcgSignals((DaliEcg)sender, e);
            mExternal.CreateECG(sender, e);
        }

        /// <summary>
        /// A new or cloned ECG comes in enabled, checked in the ECG list: its signals are made as when
        /// it is checked there, before the port's list and the grid are brought up to date.
        /// </summary>
        private void CreateNewEcgSignals(DaliEcg newEcg, EventArgs e)
        {
            if (!newEcg.Enabled)
                return;
            // Args[0] is the port index; the ECG's own Index is used as its position.
            CreateDeviceSignals((int)((MyEventArgs)e).Args[0], newEcg, newEcg.Index);
            mInternal.ObjectsCount = mInternal.BacObjects.Count;
            mExternal.objectsCount = mExternal._dlObjects.Count;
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
        /// A new or cloned sensor comes in with its instances: the enabled ones get their signals,
        /// as when they are checked in the list.
        /// </summary>
        private void CreateNewInputDeviceSignals(DaliInputDevice newInputDevice, EventArgs e)
        {
            if (!newInputDevice.Enabled)
                return;
            // Disabled instances of an enabled sensor get no signals. Each enabled one uses the
            // sensor's Idx and the port index from Args[0].
            foreach (DaliInstance instance in newInputDevice.Instances.Where(x => x.Enabled))
                CreateInstanceSignals((int)((MyEventArgs)e).Args[0], newInputDevice.Idx, instance);
        }

        private void CreateNewInstanceSignals(DaliInstance newInstance, EventArgs e)
        {
            // Args[0] is the port index and Args[1] the input-device index.
            if (newInstance.Enabled)
                CreateInstanceSignals((int)((MyEventArgs)e).Args[0], (int)((MyEventArgs)e).Args[1], newInstance);
        }
        private void InitializePorts(object sender, EventArgs e)
        {
            // The sender is the full port list. mExternal gets a new list so later edits to it do
            // not change the sender's list.
            List<DaliPort> portsList = (List<DaliPort>)sender;
            mExternal._portsList = portsList.ToList();
            for (int i = 0; i < portsList.Count; i++)
            {
                // Each port is rebuilt with its own copies of the ECG and group lists. Then its
                // ECGs and input devices are initialised with the port index as event argument.
                DaliPort p = new DaliPort(portsList[i]);
                p.EcgList = portsList[i].EcgList.ToList();
                p.GroupList = portsList[i].GroupList.ToList();
                mExternal._portsList[i] = new DaliPort(p);
                InitializeECGs(mExternal._portsList[i].EcgList, new MyEventArgs(i));
                InitializeInputDevices(mExternal._portsList[i].InputDeviceList, new MyEventArgs(i));
            }
        }
        private void InitializeSinglePort(object sender, EventArgs e)
        {
            DaliPort port = new DaliPort((DaliPort)sender);
            MyEventArgs args = (MyEventArgs)e;
            // Args holds the port index and two flags, which decide whether the ECGs and the input
            // devices of this port are reinitialised.
            int _portIndex = (int)args.Args[0];
            bool _deleteEcgs = (bool)args.Args[1];
            bool _deleteInpDevs = (bool)args.Args[2];
            mExternal._portsList[_portIndex] = new DaliPort(port);
            mExternal._portsList[_portIndex].GroupList = port.GroupList.ToList();
            mExternal._portsList[_portIndex].EcgList = port.EcgList.ToList();
            // Groups are always reinitialised, whatever the flags say.
            InitializeGroups(mExternal._portsList[_portIndex].GroupList, new MyEventArgs(_portIndex));
            if (_deleteEcgs)
            {
                InitializeECGs(mExternal._portsList[_portIndex].EcgList, new MyEventArgs(_portIndex));
            }
            if (_deleteInpDevs)
            {
                InitializeInputDevices(mExternal._portsList[_portIndex].InputDeviceList, new MyEventArgs(_portIndex));
            }
        }
        #endregion
    }
}
