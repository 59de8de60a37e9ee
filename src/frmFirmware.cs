/*
 * Lets the user pick or download a firmware image, shows its header details next to those of the
 * connected device, and sends the image over the supplied comm object while showing progress. A
 * file that is passed in, chosen by browsing or fetched by the update server goes through
 * LoadFirmwareInfo; if its header checks out, it becomes updateFileName and sending is enabled
 * when connected. Sending reads the whole file, prepares the progress bar and hands the bytes to
 * the comm object. Its progress, success and failure events arrive off the UI thread, so the Set
 * and Increment helpers marshal control changes through Invoke. Success logs the action,
 * disconnects and closes with DialogResult.OK, while failure shows a message and re-enables the
 * buttons. Closing detaches the comm events and cancels any transmission.
 */
using FileDlgExtenders;
using QuameTix.JalvirixUtils;
using JalvirixComm;
using JalvirixComm.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace QuameTix
{
    public partial class frmFirmware : MetroFramework.Forms.MetroForm
    {
        #region private
        // Connection management
        V6CommObject _mComm;
        /// <summary>
        /// Update-server client created per form. Its CancelFWUpdate flag is shared by the
        /// confirmation prompt, the changelog dialog and the check-update button.
        /// </summary>
        private JalvirixServer _mServer;
        // Firmware
        private string _filepath;
        /// <summary>
        /// The attribute is metadata only and sets nothing; the constructor assigns the real value
        /// from btnEnabled.
        /// </summary>
        [DefaultValueAttribute(true)]
        private bool _btnenabled;
        private bool _markInAnalytics;
        // Discovery
        DiscoveredDevice _infoDevice;
        /// <summary>
        /// Header data parsed from the selected firmware file, shown in the "new" column and
        /// written to the log after a successful send. LoadFirmwareFileInformation replaces it with
        /// a fresh instance on every load, even one that fails.
        /// </summary>
        DiscoveredDevice _infoFirmware;
        /// <summary>
        /// Size of the file being sent, set in SendFirmware and used to cap the byte count shown
        /// during transfer.
        /// </summary>
        private int totalBytesFirm;
        /// <summary>
        /// Path that the send button transmits. It can be set before the file is validated, so
        /// SendFirmware rechecks that it exists.
        /// </summary>
        private string updateFileName;

        public bool needDisconnect = false;

        /// <summary>
        /// Each helper below checks InvokeRequired and, on a worker thread, re-enters itself
        /// through the form's Invoke. That call blocks until the UI thread has applied the change.
        /// </summary>
        private delegate void SetControlPropertiesCallback(Control ctrl, Color backColor, bool enabled, bool visible);
        private void SetControlProperties(Control ctrl, Color backColor, bool enabled, bool visible)
        {
            if (ctrl.InvokeRequired)
            {
                SetControlPropertiesCallback d = new SetControlPropertiesCallback(SetControlProperties);
                this.Invoke(d, new object[] { ctrl, backColor, enabled, visible });
            }
            else
            {
                ctrl.BackColor = backColor;
                ctrl.Enabled = enabled;
                ctrl.Visible = visible;
            }
        }
        /// <summary>
        /// Switches the bar to continuous mode, because SendFirmware leaves it in marquee mode,
        /// then advances it by one Step (1024 once a send has started).
        /// </summary>
        private delegate void IncrementProgressBarCallback(MetroFramework.Controls.MetroProgressBar pb);
        public void IncrementProgressBar(MetroFramework.Controls.MetroProgressBar pb)
        {
            if (pb.InvokeRequired)
            {
                IncrementProgressBarCallback d = new IncrementProgressBarCallback(IncrementProgressBar);
                this.Invoke(d, new object[] { pb });
            }
            else
            {
                pb.ProgressBarStyle = ProgressBarStyle.Continuous;
                pb.Increment(pb.Step);
                pb.Update();
            }
        }
        /// <summary>
        /// Puts the bar back into marquee mode for the verification phase after all bytes are sent,
        /// when no byte count is available any more.
        /// </summary>
        private delegate void StartMarqueeProgressBarCallback(MetroFramework.Controls.MetroProgressBar pb);
        public void StartMarqueeProgressBar(MetroFramework.Controls.MetroProgressBar pb)
        {
            if (pb.InvokeRequired)
            {
                StartMarqueeProgressBarCallback d = new StartMarqueeProgressBarCallback(StartMarqueeProgressBar);
                this.Invoke(d, new object[] { pb });
            }
            else
            {
                pb.ProgressBarStyle = System.Windows.Forms.ProgressBarStyle.Marquee;
                pb_transferFIRM.Value = 20;
                pb_transferFIRM.ProgressBarStyle = System.Windows.Forms.ProgressBarStyle.Marquee;
                pb_transferFIRM.MarqueeAnimationSpeed = 300;
                pb_transferFIRM.Enabled = true;
                pb.Update();
            }
        }
        /// <summary>
        /// Accepts any Label, which includes the MetroLabel controls of this form. Update forces an
        /// immediate repaint, since the UI thread may not get back to its message loop during a
        /// transfer.
        /// </summary>
        private delegate void SetTextInLabelCallback(Label l, string text);
        private void SetTextInLabel(Label l, string text)
        {
            if (l.InvokeRequired)
            {
                SetTextInLabelCallback d = new SetTextInLabelCallback(SetTextInLabel);
                this.Invoke(d, new object[] { l, text });
            }
            else
            {
                l.Text = text;
                l.Update();
            }
        }

        #endregion
        #region UI Functions

        /// <summary>
        /// The comm object is owned by the caller and outlives this form. filePath preloads an
        /// image, btnEnabled false hides browse and check-update, and markInAnalytics enables
        /// tracking of a successful update.
        /// </summary>
        public frmFirmware(V6CommObject mComm, DiscoveredDevice device, string filePath = "", bool btnEnabled = true, bool markInAnalytics = false)
        {
            InitializeComponent();
            this.Owner = Program.GetMainForm();

            _mServer = new JalvirixServer();
            _markInAnalytics = markInAnalytics;
            _mComm = mComm;
            _infoDevice = device;
            _filepath = filePath;
            _btnenabled = btnEnabled;

            _mServer.FirmwareAvailable += FirmwareAvailable;

            // Removing each handler before adding it keeps this form subscribed only once to each
            // comm event. The handlers are detached again in frmFirmware_FormClosing.
            _mComm.IncrementSendFirmware -= new EventHandler(UpdateFirmwarePorgressBar);
            _mComm.IncrementSendFirmware += new EventHandler(UpdateFirmwarePorgressBar);

            _mComm.FirmwareSentOK -= new EventHandler(FirwareSendSuccess);
            _mComm.FirmwareSentOK += new EventHandler(FirwareSendSuccess);

            _mComm.FirmwareSentNOK -= new EventHandler(FirwareSendFailed);
            _mComm.FirmwareSentNOK += new EventHandler(FirwareSendFailed);

            JalvirixAnalytics.TrackScreen(this.Name);
        }

        private void frmFirmware_Load(object sender, EventArgs e)
        {
            var tabOrder = new TabOrderManager(this);
            tabOrder.SetTabOrder();

            SetCustomTooltips();

            // Hides the file-choosing buttons when the caller fixed the file. The later Visible
            // assignment for the check-update button overrides this for that button.
            if (!_btnenabled)
            {
                b_browseFirmware.Visible = false;
                b_checkFirmwareUpdate.Visible = false;
            }

            // The current-device column is filled only when the comm object exists and is
            // connected; otherwise the "not connected" notice stays visible.
            if (_mComm != null)
            {
                if (_mComm.Connected)
                {
                    l_infoConnected.Visible = false;

                    if (_infoDevice != null)
                    {
                        l_currentName.Text = _infoDevice.gatewayName;
                        l_currentModel.Text = _infoDevice.appName;
                        l_currentLicense.Text = _infoDevice.appLicense;
                        l_currentVersion.Text = _infoDevice.appVersion;
                    }

                    if (JalvirixOem.UpdateAvailable)
                    {
                        b_checkFirmwareUpdate.Enabled = true;
                    }                    
                }          

            }
            // Final state of the check-update button: enabled only with an OEM update flag and a
            // live connection, visible only per the OEM check-updates flag.
            b_checkFirmwareUpdate.Enabled = JalvirixOem.UpdateAvailable && _mComm != null && _mComm.Connected;
            b_checkFirmwareUpdate.Visible = JalvirixOem.CheckUpdatesAvailable;

            // updateFileName is set to the given path even when validation in LoadFirmwareInfo
            // fails; in that case the send button stays disabled.
            if (!string.IsNullOrEmpty(_filepath))
            {
                LoadFirmwareInfo(_filepath);
                updateFileName = _filepath;
            }
        }

        private void SetCustomTooltips()
        {
            tt_firmware.SetToolTip(b_browseFirmware, Properties.Resources.tooltip_b_browseFirmware);
            tt_firmware.SetToolTip(b_checkFirmwareUpdate, Properties.Resources.tooltip_b_checkFirmwareUpdate);
            tt_firmware.SetToolTip(b_sendFirmware, Properties.Resources.tooltip_b_sendFirmware);
            tt_firmware.SetToolTip(b_close, Properties.Resources.tooltip_b_cancel);
        }


        #endregion
        #region Functions

        void FirwareSendSuccess(object sender, EventArgs e)
        {
            // Runs on the comm thread after the device acknowledges the image.
            if (_infoDevice != null && _markInAnalytics)
            {
                JalvirixAnalytics.TrackAction(_infoDevice.serialNumber, "FW Updated");
            }

            // Save config file
            var fullLog = new List<string>();
            if (_mComm != null)
            {
                fullLog.Add("AddressIP: " + _mComm.addressIP);
                fullLog.Add("Mode: " + (_mComm.ConnectionMode == ConnMode.TCP ? "IP" : "USB"));
            }
            // Logs the device info of the image that was sent (_infoFirmware), not that of the
            // connected device.
            fullLog.AddRange(JalvirixLog.GetDeviceInfo(_infoFirmware));

            JalvirixLog.WriteAction(ActionKind.Send, ActionType.Firmware, fullLog.ToArray());

   
            if (b_close != null)
            {
                SetControlProperties(b_close, b_close.BackColor, true, true);
            }

            if (b_sendFirmware != null)
            {
                SetControlProperties(b_sendFirmware, b_sendFirmware.BackColor, true, true);
            }

            if (p_progress != null)
            {
                // The progress panel is hidden but left enabled.
                SetControlProperties(p_progress, p_progress.BackColor, true, false);
            }

            // The device is disconnected after a successful update, and needDisconnect tells the
            // caller so.
            if (_mComm != null)
            {
                if (_mComm.Connected)
                {
                    needDisconnect = true;
                    _mComm.Disconnect();
                }
            }

            // Setting DialogResult before Close is what reports success to whoever showed the
            // dialog; both are done on the form's own thread.
            if (InvokeRequired)
            {
                // The form may already be closing or disposed when this event arrives, so any
                // failure of the cross-thread call is swallowed.
                try
                {
                    Invoke(new Action(() => { DialogResult = DialogResult.OK; Close(); }));
                }
                catch { };
            }
            else
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        void FirwareSendFailed(object sender, EventArgs e)
        {
            string messageError;
            // The failing event reports its error code through the sender argument, so it must be
            // a DataSentError value or this cast throws.
            switch ((DataSentError)sender)
            {
                case DataSentError.NOT_CONNECTED:
                    messageError = "Not connected";
                    break;
                case DataSentError.READY_NO_RECEIVED:
                    messageError = "Ready message not received from the device";
                    break;
                case DataSentError.XMODEM_ERROR:
                    messageError = "Error transfering data using XModem";
                    break;
                case DataSentError.OK_NOT_RECEIVED:
                    messageError = "OK message not received from the device";
                    break;
                default:
                    messageError = "Unknown error";
                    break;
            }

            
            // The message box is shown on the UI thread and owned by the first open form. Invoke
            // blocks until it is dismissed, so the controls are reset only afterwards.
            Invoke(new Action(() =>
            {                
                MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], messageError, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);                
            }));
            

            // The buttons become usable again and the progress panel hides, so the user can retry
            // or close.
            SetControlProperties(b_close, b_close.BackColor, true, true);
            SetControlProperties(b_sendFirmware, b_sendFirmware.BackColor, true, true);
            SetControlProperties(p_progress, p_progress.BackColor, true, false);
        }

        /// <summary>
        /// Called by the comm object for each progress step, with the running byte count passed as
        /// the sender.
        /// </summary>
        void UpdateFirmwarePorgressBar(object s, EventArgs e)
        {
            SetTextInLabel(l_transfering, Properties.Resources.transfer_process);
            SetControlProperties(l_bytesSent, l_bytesSent.BackColor, true, true);
            

            int bytesSent = Convert.ToInt32(s);
            // The reported count can exceed the file size, for example when it advances by whole
            // blocks. With totalBytesFirm = 3000, reports of 1024, 2048 and 3072 show 1024, 2048
            // and then 3000 / 3000.
            if (bytesSent > totalBytesFirm) bytesSent = totalBytesFirm;

            // The bar advances by one Step on every event, whatever bytesSent holds; Maximum was
            // set to the file size.
            IncrementProgressBar(pb_transferFIRM);            
            SetTextInLabel(l_bytesSent, Properties.Resources.transfer_bytesSent + " " + bytesSent.ToString() + " / " + totalBytesFirm.ToString());

            // Only an exact match after clamping counts as complete. If the comm object is still
            // busy, the device is verifying, so the completion text is replaced right away.
            if (bytesSent == totalBytesFirm)
            {
                SetTextInLabel(l_transfering, Properties.Resources.transfer_complete);
               
                if (_mComm.IsSendingData)
                {
                    SetTextInLabel(l_transfering, "Checking firmware file...");

                    StartMarqueeProgressBar(pb_transferFIRM);

                    // The progress comes from the transfer thread: the window's own thread repaints.
                    Invoke(new Action(Application.DoEvents));
                }
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// needDisconnect is set even when SendFirmware returns early or the user declines the
        /// prompt.
        /// </summary>
        private void b_send_Click(object sender, EventArgs e)
        {
            SendFirmware(updateFileName);

            needDisconnect = true;
        }
        private void SendFirmware(string firmwareFile)
        {
            // Silently does nothing without a connection or a readable file path.
            if (!_mComm.Connected) return;

            if (string.IsNullOrEmpty(firmwareFile) || !System.IO.File.Exists(firmwareFile)) return;

            // Keep-alive traffic is halted before the confirmation prompt and before the transfer
            // starts.
            _mComm.StopKeepAlive();
     
            // Runs on the UI thread, and blocks there when called from the click handler. The
            // confirmation and all control setup must happen before SendFWFile starts raising
            // progress events.
            Invoke(new Action(() =>
            {
                var diag_result = MetroFramework.MetroMessageBox.Show(this, Properties.Resources.firmware_caution, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (diag_result == System.Windows.Forms.DialogResult.No ||
                    diag_result == System.Windows.Forms.DialogResult.Cancel)
                {
                    // The answer is stored in the shared server flag, then checked right away to
                    // abort.
                    _mServer.CancelFWUpdate = true;
                }
                else
                {
                    _mServer.CancelFWUpdate = false;
                }
              
                if (_mServer.CancelFWUpdate) return;

                b_sendFirmware.Enabled = false;
                l_infoConnected.Visible = false;    

                // Read file info            
                byte[] readBufferFirm = System.IO.File.ReadAllBytes(firmwareFile);
                // The full file is sent, not just the header, so the byte count and the progress
                // Maximum use its whole length.
                totalBytesFirm = readBufferFirm.Length;

                // Reset progress bar
                pb_transferFIRM.Value = 0;
                pb_transferFIRM.Maximum = totalBytesFirm;
                // Each progress event advances the bar by 1024 of totalBytesFirm.
                pb_transferFIRM.Step = 1024;
                pb_transferFIRM.ProgressBarStyle = System.Windows.Forms.ProgressBarStyle.Marquee;

                // Show transfer progress bar
                SetControlProperties(p_progress, p_progress.BackColor, true, true);
                pb_transferFIRM.Visible = true;
                l_transfering.Visible = true;

                l_transfering.Text = "Configuring firmware reception..";
                // The byte counter stays hidden until the first progress event makes it visible.
                l_bytesSent.Visible = false;
                l_bytesSent.Text = Properties.Resources.transfer_bytesSent + " 0 / " + readBufferFirm.Length.ToString();
                
                _mComm.SendFWFile(readBufferFirm);
            }));
        }

        private void b_close_Click(object sender, EventArgs e)
        {
            // Also reached from the Esc key with null arguments. Close raises FormClosing, which
            // detaches the events and cancels the transmission.
            Invoke(new Action(() =>
            {
                // While data is being sent, closing needs confirmation; answering No keeps the
                // transfer and the form.
                if (_mComm.IsSendingData)
                {
                    if (MetroFramework.MetroMessageBox.Show(this, Properties.Resources.firmware_cancel, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        _mComm.StopFWTransmission();

                        Close();
                    }
                }
                else
                {
                    _mComm.StopFWTransmission();
                    Close();

                    Application.DoEvents();
                }                
            }));
        }

        private void b_browse_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens in the last used firmware folder. The chosen path, or an empty one on
                // cancel, is stored before it is checked.
                string sFilePath = FileUtils.OpenFileDialog(IntesisPaths._PATH_FWFILE, FileUtils.EDialogFilter.FilterFW, "Open file", false);
                updateFileName = sFilePath;

                if (!string.IsNullOrEmpty(sFilePath))
                {
                    // Remembers the folder for the next browse.
                    IntesisPaths._PATH_FWFILE = Path.GetDirectoryName(sFilePath);

                    LoadFirmwareInfo(sFilePath);
                }
            }
            catch (Exception _ex)
            {
                JalvirixLog.WriteError(_ex);
            }
        }

        /// <summary>
        /// Fills the "new firmware" column from _infoFirmware, so LoadFirmwareFileInformation must
        /// have succeeded first.
        /// </summary>
        private void PopulateFirmwareTable(string filename)
        {
            l_newFilename.Text = Path.GetFileName(filename);

            l_newModel.Text = _infoFirmware.appName;

            // A license value is shown only for images whose swap flag is set; "---" is shown
            // otherwise.
            if (_infoFirmware.isSwap)
                l_newLicense.Text = _infoFirmware.appLicense;
            else
                l_newLicense.Text = "---";
            l_newVersion.Text = _infoFirmware.appVersion;        
        }

        /// <summary>
        /// Parses the header into a fresh DiscoveredDevice. Any exception, including a file shorter
        /// than 128 bytes hitting the CRC loop, is logged and turned into false.
        /// </summary>
        private bool LoadFirmwareFileInformation(string filePath, ref DiscoveredDevice newInfo)
        {
            newInfo = new DiscoveredDevice();
            try
            {
                // The whole file is read although only the first 128 bytes are used; a missing or
                // locked file throws here, which the catch below turns into a false return.
                byte[] fileHeader = System.IO.File.ReadAllBytes(filePath);
                // A zero CRC over the first 128 bytes is taken as a valid header. With this CRC
                // that happens when the header's last two bytes hold the CRC of the preceding 126,
                // high byte first.
                if (crc16_ccitt(fileHeader, 128) != 0)
                {
                    System.Windows.Forms.MessageBox.Show("CRC ERROR");
                    return false;
                }

                // Bytes 16..47 hold the name. Encoding.Default, reached through ASCIIEncoding,
                // decodes them, and Trim removes NUL padding at both ends.
                byte[] appNameArray = new byte[32];
                System.Buffer.BlockCopy(fileHeader, 16, appNameArray, 0, 32);
                newInfo.appName = System.Text.ASCIIEncoding.Default.GetString(appNameArray).Trim('\0');

                byte[] appVersionArray = new byte[4];
                System.Buffer.BlockCopy(fileHeader, 48, appVersionArray, 0, 4);
                newInfo.appVersion = Convert.ToInt32(appVersionArray[3]).ToString() + "." +
                                     Convert.ToInt32(appVersionArray[2]).ToString() + "." +
                                     Convert.ToInt32(appVersionArray[1]).ToString() + "." +
                                     Convert.ToInt32(appVersionArray[0]).ToString();

                byte[] appIsSwap = new byte[1];
                System.Buffer.BlockCopy(fileHeader, 52, appIsSwap, 0, 1);
                // Any nonzero byte at offset 52 means true.
                newInfo.isSwap = Convert.ToBoolean(appIsSwap[0]);

                byte[] appLicense = new byte[2];
                System.Buffer.BlockCopy(fileHeader, 10, appLicense, 0, 2);
                // BitConverter uses the machine's byte order; on little-endian Windows, bytes
                // {0x01,0x00} at offset 10 give "1".
                newInfo.appLicense = BitConverter.ToInt16(appLicense, 0).ToString();

                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);

                return false;
            }
        }

        /// <summary>
        /// Bitwise CRC-16 with polynomial 0x1021, initial value 0, most significant bit first and
        /// no final XOR, which are the CRC-16/XMODEM parameters. It covers buf[0..maxOffset-1] and
        /// throws if buf is shorter.
        /// </summary>
        private ushort crc16_ccitt(byte[] buf, uint maxOffset)
        {
            int offset = 0;
            ushort crc = 0;
            while (offset < maxOffset)
            {
                // Each byte moves into the top of a 16-bit register, so its bits are compared from
                // the most significant down. Overflowing bits fall off when the result is cast
                // back to ushort.
                ushort cc = buf[offset];
                cc <<= 8;
                for (int i = 8; i > 0; --i)
                {
                    // A set top bit of data XOR crc means the shifted CRC is XORed with the
                    // polynomial. For the single byte 0x80 this gives 0x1021 on the first bit and
                    // 0x9188 after all eight.
                    if (((cc ^ crc) & 0x8000) != 0)
                    {
                        if ((ushort)((crc << 1) ^ 0x1021) > crc)
                        {
                            crc = (ushort)((crc << 1) ^ 0x1021);
                        }
                        else
                        {
                            crc = (ushort)((crc << 1) ^ 0x1021);
                        }
                    }
                    else
                    {
                        crc <<= 1;
                    }

                    cc <<= 1;
                }

                ++offset;
            }

            return crc;
        }
        #endregion

        /// <summary>
        /// Runs on every close, including the success path, so the caller's comm object stops
        /// calling into this form and any pending transmission is cancelled.
        /// </summary>
        private void frmFirmware_FormClosing(object sender, FormClosingEventArgs e)
        {
            _mComm.IncrementSendFirmware -= new EventHandler(UpdateFirmwarePorgressBar);
            _mComm.FirmwareSentOK -= new EventHandler(FirwareSendSuccess);
            _mComm.FirmwareSentNOK -= new EventHandler(FirwareSendFailed);

            _mComm.CancelFWTransmission();
        }

        private void b_checkFirmwareUpdate_Click(object sender, EventArgs e)
        {
            string outputFile = "";
            // Queries the update server for the connected device's app name, version and component
            // ID. The server may raise FirmwareAvailable during this call, and that handler can
            // set CancelFWUpdate.
            if (_mServer.DownloadFirmwareIfNeed(_infoDevice.appName,
                                                _infoDevice.appVersion,
                                                _infoDevice.compID,
                                                out outputFile,
                                                true))
            {
                if (!_mServer.CancelFWUpdate)
                {
                    // The downloaded image is loaded from the server's OutputFile property.
                    LoadFirmwareInfo(_mServer.OutputFile);
                }
                else
                {
                    _mServer.CancelFWUpdate = true;
                    return;
                }
            }


        }
        /// <summary>
        /// Toma la información del firmware dado y la pone en los campos correspondientes.
        /// </summary>
        private void LoadFirmwareInfo(string outputFile)
        {
            // On failure, _infoFirmware holds an empty instance and the send button is disabled
            // until a valid file is loaded.
            if (!LoadFirmwareFileInformation(outputFile, ref _infoFirmware))
            {
                b_sendFirmware.Enabled = false;
                MetroFramework.MetroMessageBox.Show(this.TopLevelControl, Properties.Resources.message_fwInvalidFile, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            PopulateFirmwareTable(outputFile);
            updateFileName = outputFile;

            // A valid file alone does not enable sending; a live connection is also required.
            if (_mComm.Connected)
            {
                l_infoConnected.Visible = false;
                b_sendFirmware.Enabled = true;
            }
        }
        
        private void FirmwareAvailable(object sender, MyEventArgs e)
        {
            // The server passes its offered version as the sender and the FirmwareResult as the
            // first event argument.
            Version serverVersion = (Version)sender;
            FirmwareResult firmResult = (FirmwareResult)e.Args[0];

            // The modal changelog dialog must be shown on the UI thread. OK starts the download,
            // and anything else sets the shared cancel flag that b_checkFirmwareUpdate_Click
            // checks.
            Invoke(new Action(() =>
            {
                DialogResult diagres;
                diagres = new Forms.Modals.frmFirmwareUpdate(firmResult.changelog, serverVersion.ToString()).ShowDialog();

                if (diagres == DialogResult.OK)
                {
                    _mServer.DownloadFirmwareFromServer(serverVersion, firmResult);
                }
                else
                {
                    _mServer.CancelFWUpdate = true;
                    return;
                }
            }));
        }

        /// <summary>
        /// Close dialog only when pressing Esc and no other button.
        /// </summary>
        private void frmFirmware_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees Esc before the focused control does. A nonzero
            // Modifiers value rules out Esc pressed with Shift, Ctrl or Alt.
            if (e.KeyCode == Keys.Escape && e.Modifiers == 0)
            {
                b_close_Click(null,null);
            }
        }
    }
}
