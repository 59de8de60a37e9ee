using JalvirixComm;
using JalvirixComm.Enums;
using MetroFramework;
using MetroFramework.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuameTix.JalvirixUtils;

namespace QuameTix
{
    public class frmDiscover : Form
    {
        #region Private fields

        private V6CommObject _mComm;
        private List<DiscoveredDevice> _discoveredDevices;
        private readonly object _devicesLock = new object();

        #endregion Private fields

        #region Commons
        public static string PROJECT_EXTENSION = JalvirixOem.ProjectExtension;

        public event EventHandler<MyEventArgs> CreateProject;
        public void SetMaximumProgressBar(MetroProgressBar pb, int max)
        {
            if (pb.InvokeRequired)
            {
                var d = new SetMaximumProgressBarCallback(SetMaximumProgressBar);
                Invoke(d, new object[] { pb, max });
            }
            else
            {
                pb.Maximum = max;
                pb.Update();
            }
        }

        public void IncrementProgressBar(MetroProgressBar pb)
        {
            if (pb.InvokeRequired)
            {
                var d = new IncrementProgressBarCallback(IncrementProgressBar);
                Invoke(d, new object[] { pb });
            }
            else
            {
                pb.Increment(pb.Step);
                pb.Update();
            }
        }

        private void SetTextInLabel(Label l, string text, System.Drawing.Font f, System.Drawing.Color c)
        {
            if (l.InvokeRequired)
            {
                var d = new SetTextInLabelCallback(SetTextInLabel);
                Invoke(d, new object[] { l, text, f, c });
            }
            else
            {
                l.Font = f;
                l.ForeColor = c;
                l.Text = text;
                l.Update();
            }
        }

        private delegate void SetMaximumProgressBarCallback(MetroProgressBar pb, int max);

        private delegate void IncrementProgressBarCallback(MetroProgressBar pb);

        private delegate void SetTextInLabelCallback(Label l, string text, System.Drawing.Font f, System.Drawing.Color c);

        private delegate void SetControlVisibleCallback(Control ctrl, bool visible);

        public void SetControlVisible(Control ctrl, bool visible)
        {
            if (ctrl.InvokeRequired)
            {
                var d = new SetControlVisibleCallback(SetControlVisible);
                Invoke(d, new object[] { ctrl, visible });
            }
            else
            {
                ctrl.Visible = visible;
            }
        }
        #endregion Commons

        #region Discovery and TCP/IP info

        private string deviceInfo = "";

        public frmDiscover(V6CommObject mComm, bool updateFirmware)
        {
            _discoveredDevices = new List<DiscoveredDevice>();
            _mComm = new V6CommObject();
            //Events registration
            _mComm.NewCommMessage += InfoReceived;
            _mComm.IncrementReceiveData += UpdateReceptionProgressBar;
            _mComm.ConnectionStablished += CommStablishedConnection;
            _mComm.ConnectionLoss += CommLossConnection;
            _mComm.ConnectionRefused += CommRefusedConnection;
            InitializeComponent();
            SetFormMode(updateFirmware);
        }
        private void SetOEMResources()
        {
            dgv_deviceInfo.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            dgv_deviceInfo.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
        }


        private void CommLossConnection(object sender, EventArgs e)
        {
            string error = sender.ToString();

            SetControlVisible(l_percentSent, false);
            SetControlVisible(l_receivingProject, false);
            SetControlVisible(pb_transferXBL, false);
            SetControlVisible(tb_connectionPwd, true);
            SetControlVisible(l_pwd, true);

            if (rb_IP.Checked)
            {
                SetControlVisible(l_pwd, true);
                SetControlVisible(tb_connectionPwd, true);
            }

            if (error != "")
            {
                Invoke(new Action(() =>
                {
                    MetroMessageBox.Show(this, error, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }));
            }

            if (_mComm != null && _mComm.Connected)
                _mComm.Disconnect();
        }

        private void CommRefusedConnection(object sender, EventArgs e)
        {
            string errorMessage = (string)sender;

            if (_mComm.Connected)
            {
                _mComm.Disconnect();
                _mComm.Connected = false;
                _mComm.BLMode = false;
            }

            Invoke(new Action(() =>
            {
                MetroMessageBox.Show(Application.OpenForms[0], errorMessage, "", MessageBoxButtons.OK,MessageBoxIcon.Information);
            }));

            SetControlVisible(l_percentSent, false);
            SetControlVisible(l_receivingProject, false);
            SetControlVisible(pb_transferXBL, false);
            SetControlVisible(tb_connectionPwd, true);
            SetControlVisible(l_pwd, true);
        }

        private void CommStablishedConnection(object sender, EventArgs e)
        {
            //Connection rejected
            if (!_mComm.Connected)
            {
                _mComm.IsConnecting = false;
                _mComm.Disconnect();
            }
        }

        private static bool setSaveProjectPath(string directoryPath)
        {
            bool r = false;
            if (System.IO.Directory.Exists(directoryPath))
            {
                IntesisPaths._PATH_SAVEPROJECT = directoryPath;
                r = true;
            }
            return r;
        }

        /// <summary>
        /// A project has successfully been received from the device. Save it in the specified path.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CompleteReceivedOK(object sender, EventArgs e)
        {
            _mComm.Disconnect();

            RecProjectParser parser = new RecProjectParser();

            if (!parser.InitializeProject((byte[])sender, out Project_Rec_Error errorCode))
            {
                switch (errorCode)
                {
                    case Project_Rec_Error.ERR_INVALID_BYTES:
                        Invoke(new Action(() =>
                        {
                            MetroMessageBox.Show(TopLevelControl, Properties.Resources.error_uncompressProject, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }));
                        break;

                    case Project_Rec_Error.ERR_INVALID_ZIP:
                        break;
                }
                parser.ClearFiles();
                if (rb_IP.Checked)
                {
                    SetControlVisible(l_pwd, true);
                    SetControlVisible(tb_connectionPwd, true);
                }
                return;
            }

            Invoke(new Action(() =>
            {
                MetroMessageBox.Show(TopLevelControl, Properties.Resources.message_downloadOK, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }));

            string savePath = "";
            SetControlVisible(l_percentSent, false);
            SetControlVisible(l_receivingProject, false);
            SetControlVisible(pb_transferXBL, false);
            savePath = FileUtils.SaveFileDialog(
                            IntesisPaths._PATH_SAVEPROJECT,
                            FileUtils.GetFilter(FileUtils.EDialogFilter.ProjectFile, new string[] { PROJECT_EXTENSION }),
                            "Save file",
                            "new_project", true);

            string filePath = "";
            CheckForIllegalCrossThreadCalls = false;
            if (!string.IsNullOrEmpty(savePath))
            {
                if (setSaveProjectPath(System.IO.Path.GetDirectoryName(savePath)))
                {
                    filePath = savePath;
                }
            }
            else
            {
                CheckForIllegalCrossThreadCalls = true;
                parser.ClearFiles();
                if (rb_IP.Checked)
                {
                    SetControlVisible(l_pwd, true);
                    SetControlVisible(tb_connectionPwd, true);
                }
                return;
            }
            CheckForIllegalCrossThreadCalls = true;

            if (rb_IP.Checked)
            {
                SetControlVisible(l_pwd, true);
                SetControlVisible(tb_connectionPwd, true);
            }

            parser.MoveProjectFile(filePath);

            bool ext_changed = false;
            if (_discoveredDevices.Count > connectedDevIdx)
                ext_changed = _discoveredDevices[connectedDevIdx].externalChanged == "Y";

            var handler = CreateProject;
            if (filePath != "")
                handler(filePath, new MyEventArgs(ext_changed, parser.XBLData));

            parser.ClearFiles();
        }

        private void CompleteReceivedNOK(object sender, EventArgs e)
        {
            string messageError;
            DataReceptionError errorCode = (DataReceptionError)sender;

            switch (errorCode)
            {
                case DataReceptionError.NOT_CONNECTED:
                    messageError = "Not connected";
                    break;

                case DataReceptionError.READY_NO_RECEIVED:
                    messageError = "Ready message not received from the device";
                    break;

                case DataReceptionError.INVALID_DATA:
                    messageError = "Invalid or empty data received from the device";
                    break;

                case DataReceptionError.INVALID_PROJECT:
                    messageError = Properties.Resources.message_recProjInvalid;
                    break;

                case DataReceptionError.OK_NOT_RECEIVED:
                    messageError = "OK message not received from the device";
                    break;

                default:
                    messageError = "Unknown error";
                    break;
            }

            Invoke(new Action(() =>
            {
                MetroMessageBox.Show(this, Properties.Resources.message_errorTransfer + messageError, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }));

            SetControlVisible(l_percentSent, false);
            SetControlVisible(l_receivingProject, false);
            SetControlVisible(pb_transferXBL, false);
            SetControlVisible(tb_connectionPwd, true);
            SetControlVisible(l_pwd, true);

            if (rb_IP.Checked)
            {
                SetControlVisible(l_pwd, true);
                SetControlVisible(tb_connectionPwd, true);
            }

            _mComm.Disconnect();
        }


        private int totalBytesRec = 0;
        private void UpdateReceptionProgressBar(object s, EventArgs e)
        {
            int pos = Convert.ToInt32(s.ToString().Split(';')[0]);
            int tot = Convert.ToInt32(s.ToString().Split(';')[1]);
            totalBytesRec = tot;
            if (pos > totalBytesRec)
                pos = totalBytesRec;
            if (tot != pb_transferXBL.Maximum)
                SetMaximumProgressBar(pb_transferXBL, tot);
            IncrementProgressBar(pb_transferXBL);
            int percentage = (pos * 100) / totalBytesRec;
            SetTextInLabel(l_percentSent, percentage.ToString() + " %", l_percentSent.Font, l_percentSent.ForeColor);
        }

        private void InfoReceived(object s, EventArgs e)
        {
            string[] lines = System.Text.RegularExpressions.Regex.Split(s.ToString(), "\r\n");

            //Process data
            foreach (string valueReceived in lines)
            {
                if (_mComm.Discovering && valueReceived != "INFO?")
                {
                    deviceInfo += valueReceived;
                }

                if (_mComm.Discovering && (valueReceived.Contains("END")))
                {
                    DiscoveredDevice discovered = new DiscoveredDevice();
                    //Extract info from "deviceInfo" and save it into "discovered" variable
                    DeviceUtils.ExtractRelevantInformation(ref discovered, deviceInfo);

                    //Check for device repetted info (device status sometimes before INFO command)
                    lock (_devicesLock)
                    {
                        if (!DeviceUtils.DeviceAlreadyDiscovered(discovered, _discoveredDevices))
                        {
                            _discoveredDevices.Add(discovered);
                        }
                    }

                    deviceInfo = "";
                }
            }
        }
        #endregion

        #region Forms events
        private void frmDiscover_Load(object sender, EventArgs e)
        {
            //Load form control IndexTab order
            TabOrderManager tom = new TabOrderManager(this);
            tom.SetTabOrder();
            SetOEMResources();
            DiscoverTCPDevices();
            CreateDeviceInfoTab();
        }

        private void lb_devices_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lb_devices.SelectedIndex >= 0)
            {
                if (rb_IP.Checked)
                {
                    LoadDeviceInformation(lb_devices.SelectedIndex);
                }
                else
                {
                    GetInfoOnThisComPort(lb_devices.SelectedItem.ToString());
                }
            }
        }

        private void b_refresh_Click(object sender, EventArgs e)
        {
            DiscoverDevices(rb_IP.Checked);
        }

        /// <summary>
        /// Look for devices and shows them in the list
        /// </summary>
        /// <param name="isIP"></param>
        private void DiscoverDevices(bool isIP)
        {
            lb_devices.Items.Clear();
            if (isIP)
            {
                tb_connectionPwd.Visible = true;
                l_pwd.Visible = true;
                if (_mComm.Connected)
                    _mComm.Disconnect();

                if (rb_IP.Checked)
                {
                    DiscoverTCPDevices();
                    CreateDeviceInfoTab();
                }

                FillDeviceInformationDataGridWithDefault();

            }
            else
            {
                tb_connectionPwd.Visible = false;
                l_pwd.Visible = false;
                if (_mComm.Connected)
                    _mComm.Disconnect();

                AddCOMPorts();
                FillDeviceInformationDataGridWithDefault();
            }
        }

        private void rb_IP_CheckedChanged(object sender, EventArgs e)
        {
            DiscoverDevices(rb_IP.Checked);
        }

        private void rb_USB_CheckedChanged(object sender, EventArgs e)
        {
            DiscoverDevices(rb_IP.Checked);
        }

        private void b_getProject_Click(object sender, EventArgs e)
        {

            if (!CheckSupportedDevice())
            {
                return;
            }

            ReceiveComplete(rb_IP.Checked);
        }

        private void b_updateFw_Click(object sender, EventArgs e)
        {

            if (!CheckSupportedDevice())
            {
                return;
            }

            ManageDeviceFirmware(rb_IP.Checked);
        }

        /// <summary>
        /// Check if the device selected is correct and allow to continue if so.
        /// </summary>
        /// <returns></returns>
        private bool CheckSupportedDevice()
        {
            if (lb_devices.SelectedIndex < 0)
            {
                //No device selected
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_selectDevice, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            if (rb_IP.Checked)
            {
                //Check OEM reject for the selected device
                if (!CheckOEMCompatibility(_discoveredDevices[lb_devices.SelectedIndex])
                    || !IntesisLicense.ProjectInRelease(_discoveredDevices[lb_devices.SelectedIndex].appName))
                {
                   //Reject end show message if not supported
                    MetroMessageBox.Show(TopLevelControl, Properties.Resources.message_OEM_reject, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            else
            {
                if (_discoveredDevices.Count == 0)
                {
                    //Unknown device returned
                    MetroMessageBox.Show(TopLevelControl, Properties.Resources.message_unableConnectUnknown + " -2", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                //Check OEM reject for the selected device
                if (!CheckOEMCompatibility(_discoveredDevices[0])
                    || !IntesisLicense.ProjectInRelease(_discoveredDevices[0].appName))
                {
                    //Reject end show message if not supported
                    MetroMessageBox.Show(TopLevelControl, Properties.Resources.message_OEM_reject, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            l_pwd.Visible = false;
            tb_connectionPwd.Visible = false;
            return true;
        }

        /// <summary>
        /// Create tab control inserting all the empty rows for the different properties
        /// </summary>
        private void CreateDeviceInfoTab()
        {
            dgv_deviceInfo.Rows.Clear();
            DataGridViewRow row = new DataGridViewRow();
            DataGridViewCell cell = new DataGridViewTextBoxCell();
            DataGridViewCell cell2 = new DataGridViewTextBoxCell();
            cell.Value = Properties.Resources.cell_gwName;
            cell2.Value = "-";
            row.Cells.Add(cell);
            row.Cells.Add(cell2);
            dgv_deviceInfo.Rows.Add(row);

            row = new DataGridViewRow();
            cell = new DataGridViewTextBoxCell();
            cell2 = new DataGridViewTextBoxCell();
            cell.Value = Properties.Resources.cell_serialNumber;
            cell2.Value = "-";
            row.Cells.Add(cell);
            row.Cells.Add(cell2);
            dgv_deviceInfo.Rows.Add(row);

            row = new DataGridViewRow();
            cell = new DataGridViewTextBoxCell();
            cell2 = new DataGridViewTextBoxCell();
            cell.Value = Properties.Resources.cell_appName;
            cell2.Value = "-";
            row.Cells.Add(cell);
            row.Cells.Add(cell2);
            dgv_deviceInfo.Rows.Add(row);

            row = new DataGridViewRow();
            cell = new DataGridViewTextBoxCell();
            cell2 = new DataGridViewTextBoxCell();
            cell.Value = Properties.Resources.cell_license;
            cell2.Value = "-";
            row.Cells.Add(cell);
            row.Cells.Add(cell2);
            dgv_deviceInfo.Rows.Add(row);

            row = new DataGridViewRow();
            cell = new DataGridViewTextBoxCell();
            cell2 = new DataGridViewTextBoxCell();
            cell.Value = Properties.Resources.cell_licenseComment;
            cell2.Value = "-";
            row.Cells.Add(cell);
            row.Cells.Add(cell2);
            dgv_deviceInfo.Rows.Add(row);

            row = new DataGridViewRow();
            cell = new DataGridViewTextBoxCell();
            cell2 = new DataGridViewTextBoxCell();
            cell.Value = Properties.Resources.cell_appVersion;
            cell2.Value = "-";
            row.Cells.Add(cell);
            row.Cells.Add(cell2);
            dgv_deviceInfo.Rows.Add(row);

            row = new DataGridViewRow();
            cell = new DataGridViewTextBoxCell();
            cell2 = new DataGridViewTextBoxCell();
            cell.Value = Properties.Resources.cell_cfgFileDate;
            cell2.Value = "-";
            row.Cells.Add(cell);
            row.Cells.Add(cell2);
            dgv_deviceInfo.Rows.Add(row);

            row = new DataGridViewRow();
            cell = new DataGridViewTextBoxCell();
            cell2 = new DataGridViewTextBoxCell();
            cell.Value = Properties.Resources.cell_macAddress;
            cell2.Value = "-";
            row.Cells.Add(cell);
            row.Cells.Add(cell2);
            dgv_deviceInfo.Rows.Add(row);

            row = new DataGridViewRow();
            cell = new DataGridViewTextBoxCell();
            cell2 = new DataGridViewTextBoxCell();
            cell.Value = Properties.Resources.cell_IPAddress;
            cell2.Value = "-";
            row.Cells.Add(cell);
            row.Cells.Add(cell2);
            dgv_deviceInfo.Rows.Add(row);

            row = new DataGridViewRow();
            cell = new DataGridViewTextBoxCell();
            cell2 = new DataGridViewTextBoxCell();
            cell.Value = Properties.Resources.cell_netMask;
            cell2.Value = "-";
            row.Cells.Add(cell);
            row.Cells.Add(cell2);
            dgv_deviceInfo.Rows.Add(row);

            row = new DataGridViewRow();
            cell = new DataGridViewTextBoxCell();
            cell2 = new DataGridViewTextBoxCell();
            cell.Value = Properties.Resources.cell_gateway;
            cell2.Value = "-";
            row.Cells.Add(cell);
            row.Cells.Add(cell2);
            dgv_deviceInfo.Rows.Add(row);

            row = new DataGridViewRow();
            cell = new DataGridViewTextBoxCell();
            cell2 = new DataGridViewTextBoxCell();
            cell.Value = Properties.Resources.cell_dhcp;
            cell2.Value = "-";
            row.Cells.Add(cell);
            row.Cells.Add(cell2);
            dgv_deviceInfo.Rows.Add(row);

            row = new DataGridViewRow();
            cell = new DataGridViewTextBoxCell();
            cell2 = new DataGridViewTextBoxCell();
            cell.Value = Properties.Resources.cell_dateTime;
            cell2.Value = "-";
            row.Cells.Add(cell);
            row.Cells.Add(cell2);
            dgv_deviceInfo.Rows.Add(row);

            row = new DataGridViewRow();
            cell = new DataGridViewTextBoxCell();
            cell2 = new DataGridViewTextBoxCell();
            cell.Value = Properties.Resources.cell_upTime;
            cell2.Value = "-";
            row.Cells.Add(cell);
            row.Cells.Add(cell2);
            dgv_deviceInfo.Rows.Add(row);

            dgv_deviceInfo.ClearSelection();
        }

        /// <summary>
        /// Search for TCP devices and shows them in the list.
        /// </summary>
        private void DiscoverTCPDevices()
        {
            Cursor.Current = Cursors.WaitCursor;
            Application.DoEvents();

            lock (_devicesLock)
            {
                _discoveredDevices = new List<DiscoveredDevice>();
            }
            if (_mComm.Connected)
            {
                _mComm.Disconnect();
            }
            _mComm.Discovering = true;
            _mComm.Discover("23");

            //Wait until Discovery is finished
            System.Threading.Thread.Sleep(500);
            lock (_devicesLock)
            {
                _discoveredDevices = _discoveredDevices.OrderBy(x => x.gatewayName).ToList();

                lb_devices.Items.Clear();

                _discoveredDevices = _discoveredDevices.OrderBy(x => x.gatewayName).ToList();
                foreach (DiscoveredDevice d in _discoveredDevices)
                {
                    lb_devices.Items.Add(d.gatewayName);
                }
            }

            _mComm.StopDiscover();
            Cursor.Current = Cursors.Default;

            _mComm.Disconnect();
        }

        /// <summary>
        /// Look for info on the specified COM port
        /// </summary>
        /// <param name="comPort"></param>
        private void GetInfoOnThisComPort(string comPort)
        {
            _discoveredDevices = new List<DiscoveredDevice>();
            if (_mComm.Connected)
            {
                _mComm.Disconnect();
            }
            COMPortError errorCode = default(COMPortError);
            if (!_mComm.GetComPortInformation(comPort, ref errorCode))
            {
                string error = null;
                switch (errorCode)
                {
                    case COMPortError.Open:
                        error = string.Format(Properties.Resources.message_portCheckUsed, comPort);
                        break;

                    case COMPortError.UnknownError:
                        error = Properties.Resources.message_unableConnectUnknown + " -1";
                        break;
                }
                if (!string.IsNullOrEmpty(error))
                {
                    if (Application.OpenForms.Count > 0)
                    {
                        MetroMessageBox.Show(Application.OpenForms[0], error, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            Cursor.Current = Cursors.WaitCursor;
            System.Threading.Thread.Sleep(1000);
            _mComm.Disconnect();
            if (_discoveredDevices.Count > 0)
            {
                DiscoveredDevice d = _discoveredDevices[0];
                FillDeviceInformationDataGrid(d);
            }
            else
            {
                FillDeviceInformationDataGridWithDefault();
            }
            Cursor.Current = Cursors.Default;
        }

        private void FillDeviceInformationDataGridWithDefault()
        {
            for (int i = 0; i < dgv_deviceInfo.Rows.Count; i++)
            {
                dgv_deviceInfo.Rows[i].Cells[1].Value = "-";
            }
            dgv_deviceInfo.ClearSelection();
        }

        /// <summary>
        /// Get the device from the list index
        /// </summary>
        /// <param name="selectedIndex"></param>
        private void LoadDeviceInformation(int selectedIndex)
        {
            DiscoveredDevice d = _discoveredDevices[selectedIndex];

            FillDeviceInformationDataGrid(d);
        }

        /// <summary>
        /// Fill the datagrid control with the data from the device selected
        /// </summary>
        /// <param name="device"></param>
        private void FillDeviceInformationDataGrid(DiscoveredDevice device)
        {
            for (int i = 0; i < dgv_deviceInfo.Rows.Count; i++)
            {
                dgv_deviceInfo.Rows[i].Cells[1].Value = DeviceUtils.ReturnCellValue(dgv_deviceInfo.Rows[i].Index, device);
            }
            dgv_deviceInfo.ClearSelection();
        }

        /// <summary>
        /// Add the list of COMPortes in the system
        /// </summary>
        private void AddCOMPorts()
        {
            string[] portList = V6CommObject.DiscoverSerialPorts();
            foreach (string comPort in portList)
            {
                lb_devices.Items.Add(comPort);
            }
        }
        #endregion Discovery and TCP/IP info

        #region MAPS functionalities
        /// <summary>
        /// Check if the connection is stablished and attempts to receive the project
        /// </summary>
        /// <param name="isIP"></param>
        private void ReceiveComplete(bool isIP)
        {

            ConnMode connectionMode = isIP ? ConnMode.TCP : ConnMode.Serial;

            if (PerformDeviceConnection(connectionMode))
            {
                pb_transferXBL.Maximum = _mComm.totalReceptionBytes;
                totalBytesRec = _mComm.totalReceptionBytes;
                pb_transferXBL.Value = 0;
                pb_transferXBL.Step = 1024;
                l_percentSent.Text = "0 %";

                pb_transferXBL.Visible = true;
                l_receivingProject.Visible = true;
                l_percentSent.Visible = true;

                //Register Events
                _mComm.CompleteReceivedOK -= CompleteReceivedOK;
                _mComm.CompleteReceivedNOK -= CompleteReceivedNOK;

                _mComm.CompleteReceivedOK += CompleteReceivedOK;
                _mComm.CompleteReceivedNOK += CompleteReceivedNOK;

                pb_transferXBL.Maximum = _mComm.totalReceptionBytes;
                _mComm.ReceiveCMPLTFile();
            }
        }



        /// <summary>
        /// Check the connection selected and send the file in case it is well stablished
        /// </summary>
        /// <param name="isIP"></param>
        private void ManageDeviceFirmware(bool isIP)
        {

            ConnMode connectionMode = isIP ? ConnMode.TCP : ConnMode.Serial;

            if (PerformDeviceConnection(connectionMode))
            {
                var selectedDevice = isIP ? _discoveredDevices[lb_devices.SelectedIndex] : _discoveredDevices[0];

                using (var fwForm = new frmFirmware(_mComm, selectedDevice, "", true, false))
                {
                    fwForm.StartPosition = FormStartPosition.CenterParent;
                    fwForm.ShowDialog(this);

                    //Check operation ok to print a message
                    if (fwForm.DialogResult == DialogResult.OK)
                    {
                        MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.transfer_complete, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    _mComm.Disconnect();
                }
            }
        }

        private int connectedDevIdx = -1;
        /// <summary>
        /// Check if the connection has been well stablished and perform the action selected
        /// True means that the connection has been well stablished
        /// </summary>
        /// <returns></returns>
        private bool PerformDeviceConnection(ConnMode connectionMode)
        {
            if (rb_IP.Checked)
            {
                connectedDevIdx = lb_devices.SelectedIndex;
            }
            else
            {
                connectedDevIdx = 0;
            }

            ConnectionError connError = ConnectionError.OK;
            string errorMessage = "";

            if (connectionMode == ConnMode.TCP)
            {
                connError = _mComm.ConnectIPTCP(_discoveredDevices[connectedDevIdx].ip, 23, tb_connectionPwd.Text, out errorMessage);

                if (connError == ConnectionError.UNKNOWN)
                {
                    JalvirixLog.WriteError(errorMessage);
                    MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_unableConnectUnknown + " -2", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            else
            {
                string comPortSelected = lb_devices.SelectedItem.ToString();
                connError = _mComm.ConnectSerial(comPortSelected, out errorMessage);
                if (connError == ConnectionError.UNKNOWN)
                {
                    JalvirixLog.WriteError(errorMessage);
                    MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_portConnFailed, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                if (connError == ConnectionError.USED_PORT)
                {
                    MetroMessageBox.Show(Application.OpenForms[0], string.Format(Properties.Resources.message_portCheckUsed, comPortSelected), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }

            for (int i = 0; !_mComm.Connected && i < 30; i++)
                System.Threading.Thread.Sleep(100);

            if (!_mComm.Connected)
                return false;

            return true;

        }

        internal void SetFormMode(bool updateFirmware)
        {
            b_getProject.Visible = !updateFirmware;
            b_updateFw.Visible = updateFirmware;
        }

        #endregion MAPS functionalities

        #region Big chunk o' code

        protected internal System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDiscover));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgv_deviceInfo = new System.Windows.Forms.DataGridView();
            this.ch_description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ch_value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lb_devices = new System.Windows.Forms.ListBox();
            this.l_percentSent = new MetroFramework.Controls.MetroLabel();
            this.label1 = new MetroFramework.Controls.MetroLabel();
            this.pb_transferXBL = new MetroFramework.Controls.MetroProgressBar();
            this.b_getProject = new MetroFramework.Controls.MetroButton();
            this.rb_USB = new MetroFramework.Controls.MetroRadioButton();
            this.rb_IP = new MetroFramework.Controls.MetroRadioButton();
            this.label15 = new MetroFramework.Controls.MetroLabel();
            this.l_receivingProject = new MetroFramework.Controls.MetroLabel();
            this.l_pwd = new MetroFramework.Controls.MetroLabel();
            this.tb_connectionPwd = new MetroFramework.Controls.MetroTextBox();
            this.tlp_connection = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.b_updateFw = new MetroFramework.Controls.MetroButton();
            this.panel8 = new System.Windows.Forms.Panel();
            this.b_refresh = new MetroFramework.Controls.MetroButton();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_deviceInfo)).BeginInit();
            this.tlp_connection.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgv_deviceInfo
            // 
            resources.ApplyResources(this.dgv_deviceInfo, "dgv_deviceInfo");
            this.dgv_deviceInfo.AllowUserToAddRows = false;
            this.dgv_deviceInfo.AllowUserToResizeRows = false;
            this.dgv_deviceInfo.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dgv_deviceInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv_deviceInfo.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgv_deviceInfo.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgv_deviceInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_deviceInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ch_description,
            this.ch_value});
            this.tlp_connection.SetColumnSpan(this.dgv_deviceInfo, 5);
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(100)))), ((int)(((byte)(200)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_deviceInfo.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_deviceInfo.EnableHeadersVisualStyles = false;
            this.dgv_deviceInfo.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgv_deviceInfo.Name = "dgv_deviceInfo";
            this.dgv_deviceInfo.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(170)))), ((int)(((byte)(173)))));
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_deviceInfo.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgv_deviceInfo.RowHeadersVisible = false;
            this.dgv_deviceInfo.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgv_deviceInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // ch_description
            // 
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            this.ch_description.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.ch_description, "ch_description");
            this.ch_description.Name = "ch_description";
            this.ch_description.ReadOnly = true;
            // 
            // ch_value
            // 
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            this.ch_value.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.ch_value, "ch_value");
            this.ch_value.Name = "ch_value";
            this.ch_value.ReadOnly = true;
            // 
            // lb_devices
            // 
            resources.ApplyResources(this.lb_devices, "lb_devices");
            this.lb_devices.FormattingEnabled = true;
            this.lb_devices.Name = "lb_devices";
            this.lb_devices.SelectedIndexChanged += new System.EventHandler(this.lb_devices_SelectedIndexChanged);
            // 
            // l_percentSent
            // 
            resources.ApplyResources(this.l_percentSent, "l_percentSent");
            this.l_percentSent.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_percentSent.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_percentSent.ForeColor = System.Drawing.Color.Black;
            this.l_percentSent.Name = "l_percentSent";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label1.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.label1.ForeColor = System.Drawing.Color.DimGray;
            this.label1.Name = "label1";
            // 
            // pb_transferXBL
            // 
            resources.ApplyResources(this.pb_transferXBL, "pb_transferXBL");
            this.pb_transferXBL.Name = "pb_transferXBL";
            // 
            // b_getProject
            // 
            resources.ApplyResources(this.b_getProject, "b_getProject");
            this.b_getProject.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_getProject.ForeColor = System.Drawing.Color.DimGray;
            this.b_getProject.Name = "b_getProject";
            this.b_getProject.UseSelectable = true;
            this.b_getProject.UseVisualStyleBackColor = false;
            this.b_getProject.Click += new System.EventHandler(this.b_getProject_Click);
            // 
            // rb_USB
            // 
            resources.ApplyResources(this.rb_USB, "rb_USB");
            this.rb_USB.Name = "rb_USB";
            this.rb_USB.UseSelectable = true;
            this.rb_USB.CheckedChanged += new System.EventHandler(this.rb_USB_CheckedChanged);
            // 
            // rb_IP
            // 
            resources.ApplyResources(this.rb_IP, "rb_IP");
            this.rb_IP.Checked = true;
            this.rb_IP.Name = "rb_IP";
            this.rb_IP.TabStop = true;
            this.rb_IP.UseSelectable = true;
            this.rb_IP.CheckedChanged += new System.EventHandler(this.rb_IP_CheckedChanged);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label15.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label15.ForeColor = System.Drawing.Color.Black;
            this.label15.Name = "label15";
            // 
            // l_receivingProject
            // 
            resources.ApplyResources(this.l_receivingProject, "l_receivingProject");
            this.l_receivingProject.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_receivingProject.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_receivingProject.ForeColor = System.Drawing.Color.Black;
            this.l_receivingProject.Name = "l_receivingProject";
            // 
            // l_pwd
            // 
            resources.ApplyResources(this.l_pwd, "l_pwd");
            this.l_pwd.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_pwd.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_pwd.ForeColor = System.Drawing.Color.Black;
            this.l_pwd.Name = "l_pwd";
            // 
            // tb_connectionPwd
            // 
            resources.ApplyResources(this.tb_connectionPwd, "tb_connectionPwd");
            // 
            // 
            // 
            this.tb_connectionPwd.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription");
            this.tb_connectionPwd.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName");
            this.tb_connectionPwd.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor")));
            this.tb_connectionPwd.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize")));
            this.tb_connectionPwd.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode")));
            this.tb_connectionPwd.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage")));
            this.tb_connectionPwd.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout")));
            this.tb_connectionPwd.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock")));
            this.tb_connectionPwd.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle")));
            this.tb_connectionPwd.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font")));
            this.tb_connectionPwd.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            this.tb_connectionPwd.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign")));
            this.tb_connectionPwd.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex")));
            this.tb_connectionPwd.CustomButton.ImageKey = resources.GetString("resource.ImageKey");
            this.tb_connectionPwd.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode")));
            this.tb_connectionPwd.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location")));
            this.tb_connectionPwd.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize")));
            this.tb_connectionPwd.CustomButton.Name = "";
            this.tb_connectionPwd.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft")));
            this.tb_connectionPwd.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size")));
            this.tb_connectionPwd.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_connectionPwd.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex")));
            this.tb_connectionPwd.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign")));
            this.tb_connectionPwd.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation")));
            this.tb_connectionPwd.CustomButton.UseSelectable = true;
            this.tb_connectionPwd.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible")));
            this.tb_connectionPwd.ForeColor = System.Drawing.Color.DimGray;
            this.tb_connectionPwd.Lines = new string[0];
            this.tb_connectionPwd.MaxLength = 32767;
            this.tb_connectionPwd.Name = "tb_connectionPwd";
            this.tb_connectionPwd.PasswordChar = '*';
            this.tb_connectionPwd.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_connectionPwd.SelectedText = "";
            this.tb_connectionPwd.SelectionLength = 0;
            this.tb_connectionPwd.SelectionStart = 0;
            this.tb_connectionPwd.ShortcutsEnabled = true;
            this.tb_connectionPwd.Style = MetroFramework.MetroColorStyle.Teal;
            this.tb_connectionPwd.UseSelectable = true;
            this.tb_connectionPwd.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_connectionPwd.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            // 
            // tlp_connection
            // 
            resources.ApplyResources(this.tlp_connection, "tlp_connection");
            this.tlp_connection.Controls.Add(this.flowLayoutPanel1, 5, 5);
            this.tlp_connection.Controls.Add(this.panel8, 0, 4);
            this.tlp_connection.Controls.Add(this.label15, 0, 0);
            this.tlp_connection.Controls.Add(this.rb_USB, 0, 2);
            this.tlp_connection.Controls.Add(this.rb_IP, 0, 1);
            this.tlp_connection.Controls.Add(this.lb_devices, 0, 3);
            this.tlp_connection.Controls.Add(this.dgv_deviceInfo, 1, 3);
            this.tlp_connection.Controls.Add(this.b_refresh, 0, 5);
            this.tlp_connection.Controls.Add(this.l_pwd, 3, 5);
            this.tlp_connection.Controls.Add(this.tb_connectionPwd, 4, 5);
            this.tlp_connection.Name = "tlp_connection";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.b_updateFw);
            this.flowLayoutPanel1.Controls.Add(this.b_getProject);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // b_updateFw
            // 
            resources.ApplyResources(this.b_updateFw, "b_updateFw");
            this.b_updateFw.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_updateFw.ForeColor = System.Drawing.Color.DimGray;
            this.b_updateFw.Name = "b_updateFw";
            this.b_updateFw.UseSelectable = true;
            this.b_updateFw.UseVisualStyleBackColor = false;
            this.b_updateFw.Click += new System.EventHandler(this.b_updateFw_Click);
            // 
            // panel8
            // 
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.BackColor = System.Drawing.Color.LightGray;
            this.tlp_connection.SetColumnSpan(this.panel8, 6);
            this.panel8.Name = "panel8";
            // 
            // b_refresh
            // 
            resources.ApplyResources(this.b_refresh, "b_refresh");
            this.b_refresh.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_refresh.ForeColor = System.Drawing.Color.DimGray;
            this.b_refresh.Name = "b_refresh";
            this.b_refresh.UseSelectable = true;
            this.b_refresh.UseVisualStyleBackColor = false;
            this.b_refresh.Click += new System.EventHandler(this.b_refresh_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // frmDiscover
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlp_connection);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.l_percentSent);
            this.Controls.Add(this.pb_transferXBL);
            this.Controls.Add(this.l_receivingProject);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmDiscover";
            this.Load += new System.EventHandler(this.frmDiscover_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_deviceInfo)).EndInit();
            this.tlp_connection.ResumeLayout(false);
            this.tlp_connection.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Windows Form Designer generated code

        public DataGridView dgv_deviceInfo;
        protected internal ListBox lb_devices;
        protected internal DataGridViewTextBoxColumn ch_description;
        protected internal DataGridViewTextBoxColumn ch_value;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        protected internal TableLayoutPanel tlp_connection;
        protected internal Panel panel8;
        private FlowLayoutPanel flowLayoutPanel1;
        private MetroButton b_getProject;

        private bool CheckOEMCompatibility(DiscoveredDevice discoveredDevice)
        {
            if (JalvirixOem.SupportedAppName(IntesisLicense.GetCompIdFromAppName(discoveredDevice.appName)))
                return true;

            return false;
        }
        private MetroProgressBar pb_transferXBL;
        private MetroLabel l_percentSent;
        private MetroLabel label1;
        private MetroRadioButton rb_USB;
        private MetroRadioButton rb_IP;
        private MetroLabel label15;
        private MetroLabel l_receivingProject;
        private MetroLabel l_pwd;
        private MetroTextBox tb_connectionPwd;
        private MetroButton b_refresh;
        private MetroButton b_updateFw;
        #endregion Big chunk o' code
    }
}
