/*
 * Connects the main form to a device over a serial port or TCP, watches the attempt with a timeout
 * thread, and reacts to the communication object's connection, refusal, loss, send and receive
 * events. ConnectToDevice opens the link and starts WaitConnection on a separate thread.
 * CommStablishedConnection or CommRefusedConnection sets _mComm.MustAbort so that the thread stops
 * without reporting a timeout. Every error path ends in DisconnectFromDevice, which turns off the
 * device's sponsor, comms and debug output, stops the diagnostic threads and logs the close. A
 * received project is checked for integrity and then either saved to a new file or used to replace
 * the open project.
 */
using DropDownControls;
using QuameTix.JalvirixUtils;
using QuameTix.Projects;
using QuameTix.Properties;
using JalvirixComm;
using JalvirixComm.Enums;
using MetroFramework;
using MetroFramework.Controls;
using MetroFramework.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using WeifenLuo.WinFormsUI.Docking;

namespace QuameTix
{
    public partial class frmMain : MetroForm
    {
        /// <summary>
        /// Opens a link in the given mode and logs it, then starts a background wait for the
        /// device's answer. The method returns without connecting if _mComm still reports Connected
        /// after the disconnect below. On a parse or connection failure it shows a message,
        /// disconnects and returns before the wait thread is started.
        /// </summary>
        private void ConnectToDevice(ConnMode connMode)
        {
            // Any previous link is closed first, so each call starts from a clean state.
            // ArrangeConnectionControls then puts the UI into its waiting layout.
            this.DisconnectFromDevice();
            this.ArrangeConnectionControls(CommStatus.Waiting);
            if (_mComm.Connected) 
                return;

            switch (connMode)
            {
                case ConnMode.Serial:
                    {
                        // For serial mode the device text box holds the port name, which goes to
                        // ConnectSerial unchanged.
                        string serialPort = this.tb_connectionDevice.Text;
                        string errorMessage;
                        ConnectionError stat = this._mComm.ConnectSerial(serialPort, out errorMessage);
                        switch (stat)
                        {
                            case ConnectionError.NO_RESPONSE:
                                MetroMessageBox.Show(Application.OpenForms[0], String.Format(Resources.message_unableConnectNoResponse, this.tb_connectionDevice.Text), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            case ConnectionError.USED_PORT:
                                MetroMessageBox.Show(Application.OpenForms[0], String.Format(Resources.message_portCheckUsed, serialPort), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            case ConnectionError.UNKNOWN:
                                JalvirixLog.WriteError(errorMessage, 0);
                                MetroMessageBox.Show(Application.OpenForms[0], Resources.message_portConnFailed, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                        }

                        // This check also catches a non-OK status that has no case above. Such a
                        // status shows no message but still disconnects and returns.
                        if (stat != ConnectionError.OK)
                        {
                            this.DisconnectFromDevice();
                            return;
                        }

                        List<string> lines = new List<string>();
                        lines.Add(this._mComm.portSerial);
                        lines.Add("Mode: USB");

                        // A device already recorded as connected is used first. Otherwise the
                        // first discovered device whose comPort or port equals the opened serial
                        // port is used, so its details can be added to the log.
                        DiscoveredDevice deviceOfIP = connectedDevice;
                        if (deviceOfIP == null && _discoveredDevices != null)
                        {
                            deviceOfIP = _discoveredDevices.FirstOrDefault(o => o.comPort == this._mComm.portSerial || o.port == this._mComm.portSerial); //Search by  USB port
                        }

                        if (deviceOfIP != null)
                        {
                            lines.AddRange(JalvirixLog.GetDeviceInfo(deviceOfIP));
                        }

                        JalvirixLog.WriteAction(ActionKind.Open, ActionType.Communication, lines.ToArray(), Environment.NewLine);
                    }
                    break;
                case ConnMode.TCP:
                    {
                        string sAddress;
                        int iPort;
                        // The text box is split into an address and a port, with 23 passed as the
                        // last argument. If parsing fails, the else branch disconnects and reports
                        // a format error.
                        if (TypeUtils.ConvertStringToIPPort(this.tb_connectionDevice.Text, out sAddress, out iPort, 23))
                        {
                            string errorMessage;
                            ConnectionError stat = this._mComm.ConnectIPTCP(sAddress, iPort, this.tb_connectionPwd.Text, out errorMessage);
                            switch (stat)
                            {
                                case ConnectionError.NO_RESPONSE:
                                    MetroMessageBox.Show(Application.OpenForms[0], String.Format(Resources.message_unableConnectNoResponse, this.tb_connectionDevice.Text), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    this.DisconnectFromDevice();
                                    return;
                                case ConnectionError.UNKNOWN:
                                    JalvirixLog.WriteError(errorMessage, 0);
                                    MetroMessageBox.Show(Application.OpenForms[0], Resources.message_unableConnectUnknown + " -2", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    this.DisconnectFromDevice();
                                    return;
                                case ConnectionError.OK:
                                    List<string> lines = new List<string>();
                                    lines.Add(this._mComm.addressIP);
                                    lines.Add("Mode: IP");

                                    // For TCP the discovered device is matched on its ip field
                                    // against the address that was actually opened.
                                    DiscoveredDevice deviceOfIP = connectedDevice;
                                    if (deviceOfIP == null && _discoveredDevices != null)
                                    {
                                        deviceOfIP = _discoveredDevices.FirstOrDefault(o => o.ip == this._mComm.addressIP);
                                    }

                                    if (deviceOfIP != null)
                                    {
                                        lines.AddRange(JalvirixLog.GetDeviceInfo(deviceOfIP));
                                    }

                                    JalvirixLog.WriteAction(ActionKind.Open, ActionType.Communication, lines.ToArray(), Environment.NewLine);
                                    break;
                            }

                        }
                        else
                        {
                            this.DisconnectFromDevice();
                            MetroMessageBox.Show(Application.OpenForms[0], Resources.message_unableConnectFormat, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                    break;
            }

            // MustAbort must be cleared before the wait thread starts. If it were still true from
            // an earlier refusal or connection, WaitConnection's loop would exit at once and skip
            // its timeout report.
            this._mComm.MustAbort = false;

            connectionTimeout = new Thread(WaitConnection);
            connectionTimeout.Start();

            // IsWaitingInfo is set after the thread starts and is cleared again by WaitConnection
            // on timeout or by CommRefusedConnection.
            this._mComm.IsWaitingInfo = true;
        }

        /// <summary>
        /// Runs on the connectionTimeout thread and polls every 100 ms until the link reports
        /// Connected, MustAbort is set, or the mode's timeout runs out. On a timeout it clears the
        /// waiting flags, reports no response and disconnects.
        /// </summary>
        private void WaitConnection()
        {
            int waitingCounter = 0;

            // If the connection mode is neither Serial nor TCP, maxTime stays 0 and the loop below
            // never runs. The timeout branch can then still fire at once.
            int maxTime = 0;
            switch (this._mComm.ConnectionMode)
            {
                case ConnMode.Serial:
                    maxTime = CONNECTION_TIMEOUT_SERIAL;
                    break;
                case ConnMode.TCP:
                    maxTime = CONNECTION_TIMEOUT_TCP;
                    break;
            }

            if (this._mComm != null)
            {
                // The counter counts 100 ms steps, so the limit is maxTime / 100 iterations. For
                // example, a maxTime of 5000 allows 50 sleeps, about five seconds.
                while (!this._mComm.Connected && !this._mComm.MustAbort && waitingCounter < maxTime / 100)
                {
                    try
                    {
                        if (System.Threading.Thread.CurrentThread.IsAlive && System.Threading.Thread.CurrentThread.ThreadState == System.Threading.ThreadState.Running)
                            System.Threading.Thread.Sleep(100);

                        waitingCounter += 1;
                    }
                    catch (ThreadAbortException tae)
                    {
                        JalvirixLog.WriteError((Exception)tae);
                    }
                }
            }

            // A timeout is reported only when the wait ended without a connection and without
            // MustAbort. The established and refused handlers set MustAbort, so neither of them
            // leads to a second message from here.
            if (this._mComm != null && !this._mComm.Connected && !this._mComm.MustAbort)
            {
                this._mComm.IsWaitingInfo = false;
                this._mComm.IsWaitingAppInfo = false;
                this._mComm.IsConnecting = false;

                // The message names the serial port or the IP address, according to the current
                // mode.
                string connectionString;
                if (this._mComm.ConnectionMode == ConnMode.Serial)
                {
                    connectionString = this._mComm.portSerial;
                }
                else
                {
                    connectionString = this._mComm.addressIP;
                }

                // The message box is raised through Invoke because this method runs off the UI
                // thread.
                Invoke((MethodInvoker)(() => MetroMessageBox.Show(Application.OpenForms[0], String.Format(Resources.message_unableConnectNoResponse, connectionString), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk)));

                Enablebutton(b_connect, true);
                this.DisconnectFromDevice();
            }
        }
        /// <summary>
        /// Manage the functions after a communication connection
        /// </summary>
        private void CommStablishedConnection(Object sender, EventArgs e)
        {
            // A still-running wait thread is told to stop, so it does not later treat this
            // connection as a timeout.
            if (connectionTimeout != null && connectionTimeout.IsAlive)
            {
                this._mComm.MustAbort = true;
            }

            //0. State icons off
            _frmDiagnosticSignals.ClearValues();

            // The success path starts the three text printers and the signal colour thread before
            // any command is sent. When the link is not connected, the else branch clears
            // IsConnecting and disconnects.
            if (_mComm.Connected)
            {
                _frmDiagnosticConsole.StartTextBoxPrinter();
                _frmDiagnosticInternal.StartTextBoxPrinter();
                _frmDiagnosticExternal.StartTextBoxPrinter();

                _frmDiagnosticSignals.StartChangeColorThread();
                // When BLMode is false, a 100 ms pause comes before the startup commands. The
                // leading "0" with the internal prefix addresses the internal side, and "1" with
                // the external prefix addresses the external side. SPONS=1 is always sent, COMMS=1
                // only where that side's comms are enabled, and DEBUG only with a level above 0.
                if (_mComm.BLMode == false)
                {
                    System.Threading.Thread.Sleep(100);
                    this.SendStringToDevice("0" + this.mProject.GetInternalPrefix() + ":SPONS=1");
                    this.SendStringToDevice("1" + this.mProject.GetExternalPrefix() + ":SPONS=1");
                    
                    if (_mComm.internalCommsEnabled)
                        this.SendStringToDevice("0" + this.mProject.GetInternalPrefix() + ":COMMS=1");

                    if (_mComm.externalCommsEnabled)
                        this.SendStringToDevice("1" + this.mProject.GetExternalPrefix() + ":COMMS=1");

                    if (_mComm.internalDebugLevel > 0)
                        this.SendStringToDevice("0" + this.mProject.GetInternalPrefix() + ":DEBUG=" + _mComm.internalDebugLevel);

                    if (_mComm.externalDebugLevel > 0)
                        this.SendStringToDevice("1" + this.mProject.GetExternalPrefix() + ":DEBUG=" + _mComm.externalDebugLevel);
                }

                ArrangeConnectionControls(CommStatus.Connected);

                // Each side's comms are initialised with the first control in its config panel,
                // and only when that panel exists and holds at least one control.
                if (p_configInternal != null && p_configInternal.Controls.Count > 0)
                {
                    this.mProject.InitializeInternalComms(_mComm, p_configInternal.Controls[0]);
                }
                if (p_configExternal != null && p_configExternal.Controls.Count > 0)
                {
                    this.mProject.InitializeExternalComms(_mComm, p_configExternal.Controls[0]);
                }
            }
            else
            {
                _mComm.IsConnecting = false;
                this.DisconnectFromDevice();
            }
        }

        /// <summary>
        /// Manage the functions after a communication connection refusal
        /// </summary>
        private void CommRefusedConnection(Object sender, EventArgs e)
        {
            // For this event the sender carries the refusal text, so it must be a string or the
            // cast throws.
            string sMessage = (string)sender;
            // The disconnect runs first, then the flags are reset. MustAbort = true lets a running
            // WaitConnection exit without showing its own no-response message.
            this.DisconnectFromDevice();
            _mComm.IsConnecting = false;
            _mComm.IsWaitingInfo = false;
            _mComm.Connected = false;
            _mComm.MustAbort = true;

            this.Invoke((MethodInvoker)(() => MetroMessageBox.Show(Application.OpenForms[0], sMessage, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk)));
        }

        /// <summary>
        /// Manage the functios after a communication connection lost
        /// </summary>
        public void CommLossConnection(Object sender, System.EventArgs e)
        {
            // The loss reason arrives as the sender. An empty string skips the message box, but
            // the link is still closed.
            string sMessage = sender.ToString();

            if (sMessage != "")
                this.Invoke((MethodInvoker)(() => MetroMessageBox.Show(this, sMessage, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk)));

            this.DisconnectFromDevice();
        }

        public void AppNameReceived(Object sender, System.EventArgs e)
        {
            // The sender must be a list with at least two entries: the device's application name
            // at index 0 and a second value at index 1, which is used to look up the template
            // name.
            List<string> infoReceived = (List<string>) sender;
            string appname = infoReceived[0];
            string applic = infoReceived[1];
            // When the device's application name fails the license check against the project's
            // CompatibilityID, the user sees the compatibility ID, the device name and the
            // matching template name, and the link is closed.
            if (!IntesisLicense.CheckDeviceAppname(this.mProject.CompatibilityID, appname))
            {
                this.Invoke((MethodInvoker)(() => MetroMessageBox.Show(Application.OpenForms[0], String.Format(Resources.message_appnameChanged, mProject.CompatibilityID, appname, IntesisLicense.GetTemplateAppname(appname, applic)), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk)));
                this.DisconnectFromDevice();
            }
        }

        /// <summary>
        /// Stores the directory as the default save-project path only if it exists on disk. It
        /// returns true when the path was stored and leaves the old value in place otherwise.
        /// </summary>
        private static bool SetSaveProjectPath(string directoryPath)
        {
            bool pathSetted = false;
            if (Directory.Exists(directoryPath))
            {
                IntesisPaths._PATH_SAVEPROJECT = directoryPath;
                pathSetted = true;
            }
            return pathSetted;
        }

        /// <summary>
        /// Manage the functions after a communication complete sent
        /// </summary>
        private void CompleteSentOK(Object sender,EventArgs e)
        {
            // The status panel is reset with its current colour and enabled state and the last
            // flag false. The send and receive buttons then follow the current link state.
            this.SetControlProperties(p_status, p_status.BackColor, p_status.Enabled, false);

            this.SetSendReceiveButtonsConnected(_mComm.Connected);
            // After a TCP transfer the link is closed and the user is told to reconnect. A serial
            // link stays open, and the sending and generation checks are marked instead.
            if (_mComm.ConnectionMode == ConnMode.TCP)
            {
                this.DisconnectFromDevice();
                this.Invoke((MethodInvoker)(() => MetroMessageBox.Show(Application.OpenForms[0], Resources.message_transferReconnect, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk)));
            }
            else
            {
                this.Invoke((MethodInvoker)(() => MetroMessageBox.Show(this, Resources.message_transfer, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk)));

                this.SetControlProperties(pb_checkSending, this.pb_checkSending.BackColor, true, true);
                this.SetControlImage(pb_checkGeneration, IntesisImages.ConvertImageByOem(Resources.check_INTESIS));
            }

            // The connection password box takes the configured password text, and the diagnostic
            // viewer is reinitialised for the transferred configuration.
            this.SetTextInLabel(tb_connectionPwd, tb_configPwd.Text,tb_connectionPwd.Font,tb_connectionPwd.ForeColor);
            this.InitializeDiagnosticViewer();
        }

        /// <summary>
        /// Manage the functions after a communication complete NOT sent
        /// </summary>
        private void CompleteSentNOK(Object sender, EventArgs e)
        {
            string messageError;
            // The sender carries the DataSentError code, which is turned into a fixed English
            // reason. Any value without a case becomes "Unknown error".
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

            this.Invoke((MethodInvoker)(() => MetroMessageBox.Show(this, Resources.message_errorTransfer + messageError, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk)));

            // The status panel is reset using the send panel's back colour, and the link is closed
            // after the error is shown.
            this.SetControlProperties(p_status, p_send.BackColor, false, false);
            this.DisconnectFromDevice();
        }
        /// <summary>
        /// Manage the functions after a communication complete received
        /// </summary>
        private void CompleteReceivedOK(Object sender, EventArgs e)
        {
            // The sender is the raw received project data. Its size is logged in whole kilobytes
            // by integer division, so 1536 bytes logs as 1KB and anything under 1024 bytes as 0KB.
            byte[] hexData = (byte[])sender;
            List<string> lines = new List<string>();
            if (_mComm != null)
            {
                if (_mComm.ConnectionMode == ConnMode.TCP)
                {
                    lines.Add(this._mComm.addressIP);
                    lines.Add("Mode: IP");
                }
                else
                {
                    lines.Add(this._mComm.portSerial);
                    lines.Add("Mode: USB");
                }
            }

            if (connectedDevice != null)
            {
                lines.AddRange(JalvirixLog.GetDeviceInfo(connectedDevice));
            }

            JalvirixLog.WriteAction(ActionKind.Receive, ActionType.Project, new string[] { String.Format("Bytes size: {0}KB", hexData.Length / 1024) }, Environment.NewLine);

            // The link is closed before parsing. The button updates below therefore read
            // _mComm.Connected after this disconnect.
            this._mComm.Disconnect();
            
            RecProjectParser parser = new RecProjectParser();
            Project_Rec_Error res;
            // When parsing fails, only an invalid zip error shows a message. Every failure clears
            // the parser's files, resets the status panel and re-enables the receive button.
            if (parser.InitializeProject(hexData, out res) == false) //Project NOT received
            {
                if ((res != Project_Rec_Error.NONE) && (res == Project_Rec_Error.ERR_INVALID_ZIP))
                    Invoke((MethodInvoker)(() => MetroMessageBox.Show(base.TopLevelControl, Resources.error_uncompressProject, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk)));

                parser.ClearFiles();

                this.SetControlProperties(p_status, p_status.BackColor, p_status.Enabled, false);
                this.SetSendReceiveButtonsConnected(_mComm.Connected);
                this.b_Receive.Enabled = true;
                return;
            }

            DialogResult dialogResult = DialogResult.Cancel;
            // The result variable is captured by the lambda so that the answer picked on the UI
            // thread is visible here after Invoke returns.
            Invoke((MethodInvoker)(() => dialogResult = MetroMessageBox.Show(this, Resources.message_downloadOKAsk, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question)));
            // Yes saves the received project under a file the user picks and passes it to
            // ReplaceExternalProject. No asks whether to replace the open project instead.
            if (dialogResult == DialogResult.Yes)
            {
                string receivedProjectPath;
                string pathFile = FileUtils.SaveFileDialog(IntesisPaths._PATH_SAVEPROJECT, FileUtils.GetFilter(FileUtils.EDialogFilter.ProjectFile, PROJECT_EXTENSION), "Save file", "new_project", true);
                // An empty path means the save dialog was cancelled. The temporary files are
                // cleared and the method returns before any project is moved.
                if (!string.IsNullOrEmpty(pathFile))
                {
                    receivedProjectPath = pathFile;
                    // The chosen folder becomes the new default save folder, if it exists.
                    SetSaveProjectPath(Path.GetDirectoryName(receivedProjectPath));
                }
                else
                {
                    parser.ClearFiles();

                    this.SetControlProperties(p_status, p_status.BackColor, p_status.Enabled, false);
                    this.SetSendReceiveButtonsConnected(_mComm.Connected);
                    return;
                }
                parser.MoveProjectFile(receivedProjectPath);

                ReplaceExternalProject(receivedProjectPath, parser.XBLData);
            }
            else if (dialogResult == DialogResult.No)
            {
                DialogResult dialogResult2 = DialogResult.Cancel;
                Invoke((MethodInvoker)(() => dialogResult2 = MetroMessageBox.Show(this, Resources.message_replaceProject, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question)));
                if (dialogResult2 == DialogResult.Yes)
                {
                    ReplaceCurrentProject(parser.ProjectPath, parser.XBLData);
                }
            }
            else
            {
                return;
            }
            // After either branch the parser's temporary files are removed, the status panel is
            // reset and the link is closed.
            parser.ClearFiles();
            this.SetControlProperties(p_status, p_status.BackColor, p_status.Enabled, false);
            this.SetSendReceiveButtonsConnected(_mComm.Connected);
            this.DisconnectFromDevice();
        }

        /// <summary>
        /// Manage the functions after a communication complete NOT received
        /// </summary>
        private void CompleteReceivedNOK(Object sender, EventArgs e)
        {
            string messageError;
            // The sender carries the DataReceptionError code. INVALID_PROJECT uses a localised
            // resource text, the other cases fixed English text, and any other value "Unknown
            // error".
            switch ((DataReceptionError)sender)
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
                    messageError = Resources.message_recProjInvalid;
                    break;
                case DataReceptionError.OK_NOT_RECEIVED:
                    messageError = "OK message not received from the device";
                    break;
                default:
                    messageError = "Unknown error";
                    break;
            }

            this.Invoke((MethodInvoker)(() => MetroMessageBox.Show(this, Resources.message_errorTransfer + messageError, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk)));
            // The same error text shown to the user is also written to the error log.
            JalvirixLog.WriteError(Resources.message_errorTransfer + messageError, 0);
            this.SetControlProperties(p_status, p_send.BackColor, false, false);

            this.DisconnectFromDevice();
        }
        /// <summary>
        /// Sets the enabled state of the send and receive buttons from isConnected, passing true as
        /// the last flag in both cases. The diagnostic box bar is enabled or disabled to match when
        /// that form exists.
        /// </summary>
        private void SetSendReceiveButtonsConnected(bool isConnected)
        {
            if (isConnected)
            {
                this.SetControlProperties(this.b_send, b_send.BackColor, true, true);
                this.SetControlProperties(this.b_Receive, b_Receive.BackColor, true, true);
                if (this._frmDiagnosticBox != null)
                {
                    this._frmDiagnosticBox.EnableBar();
                }
            }
            else
            {
                this.SetControlProperties(this.b_send, b_send.BackColor, false, true);
                this.SetControlProperties(this.b_Receive, b_Receive.BackColor, false, true);
                if (this._frmDiagnosticBox != null)
                {
                    this._frmDiagnosticBox.DisableBar();
                }
            }
        }

        /// <summary>
        /// This function send the sponsor connection status
        /// </summary>
        private void SendSponsStatus(Object sender, EventArgs e)
        {
            // SPONS=1 is re-sent to both sides only while connected, using the same "0"/"1" side
            // digit and prefix scheme as the startup commands.
            if (_mComm.Connected)
            {
                this.SendStringToDevice("0" + this.mProject.GetInternalPrefix() + ":SPONS=1");
                this.SendStringToDevice("1" + this.mProject.GetExternalPrefix() + ":SPONS=1");
            }
        }

        /// <summary>
        /// Replaces the file at saveProjectPath with the received temporary project and reloads it.
        /// If the device reports its external part as changed, the project is updated from the XBL
        /// data, saved and loaded again.
        /// </summary>
        private void ReplaceCurrentProject(string newProjectTempPath, byte[] xblData)
        {
            // The integrity check runs before the delete, so an unreadable or incomplete file
            // never removes the current project.
            if (!CheckProjectIntegrity(newProjectTempPath))
                return;

            File.Delete(saveProjectPath);
            File.Move(newProjectTempPath, saveProjectPath);

            // A null connectedDevice gives false here, so the XBL update is skipped.
            bool updateXBL = connectedDevice?.externalChanged == "Y";
            NeedSave = false;
            bool projectLoaded = false;
            // LoadProject runs on the UI thread, and its result is passed back through the
            // captured variable. A failed load stops the XBL update.
            this.Invoke((MethodInvoker)(() => projectLoaded = LoadProject(saveProjectPath)));
            if (projectLoaded == false)
                return;

            if (updateXBL)
            {
                JalvirixXBL.UpdateProjectInfoFromXBL(xblData, ref this.mProject);
                this.Invoke((MethodInvoker)(() => SaveConfiguration()));
                
                //Load Project
                this.Invoke((MethodInvoker)(() => LoadProject(saveProjectPath)));
            }
        }

        /// <summary>
        /// Opens the received project at projectPath, applies the XBL update and saves it when the
        /// device reports an external change, and then reloads the project that was open before.
        /// The path of the previous project is taken first, so it can be reloaded at the end.
        /// </summary>
        private void ReplaceExternalProject(string projectPath, byte[] xblData)
        {
            string oldProjectPath = saveProjectPath;
            if (!CheckProjectIntegrity(projectPath))
                return;

            bool updateXBL = connectedDevice?.externalChanged == "Y";
            NeedSave = false;
            bool projectLoaded = false;
            this.Invoke((MethodInvoker)(() => projectLoaded = LoadProject(projectPath)));
            if (projectLoaded == false)
                return;

            if (updateXBL)
            {
                JalvirixXBL.UpdateProjectInfoFromXBL(xblData, ref this.mProject);
                this.Invoke((MethodInvoker)(() => SaveConfiguration()));
            }

            //Load old Project without saving
            this.Invoke((MethodInvoker)(() => LoadProject(oldProjectPath)));
            // NeedSave is cleared after the reload, so switching projects does not leave the form
            // marked as having unsaved changes.
            NeedSave = false;
        }

        /// <summary>
        /// Accepts a project file only if it loads as XML, has a root Project element with
        /// InternalProtocol, ExternalProtocol, ProjectDescription and ProjectName attributes, and
        /// has at least five child nodes. Any exception, including one raised when no Project root
        /// is found, yields false.
        /// </summary>
        private bool CheckProjectIntegrity (string newProjectTempPath)
        {
            try
            {
                XmlDocument newProjectDocument = new XmlDocument();
                newProjectDocument.Load(newProjectTempPath);
                XmlNodeList selectNodes = newProjectDocument.SelectNodes("Project");
                if (selectNodes[0].Attributes["InternalProtocol"] == null)
                    return false;
                if (selectNodes[0].Attributes["ExternalProtocol"] == null)
                    return false;
                if (selectNodes[0].Attributes["ProjectDescription"] == null)
                    return false;
                if (selectNodes[0].Attributes["ProjectName"] == null)
                    return false;
                if (selectNodes[0].ChildNodes.Count < 5)
                    return false;
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Closes the link and logs the close. While the link is connected it first stops the
        /// signal refresh and sends SPONS=0, COMMS=0 and DEBUG=0 to both sides. A 300 ms pause
        /// follows the last of these sends before Disconnect. The UI is always set to the
        /// not-connected layout, even when _mComm is null.
        /// </summary>
        private void DisconnectFromDevice()
        {
            Cursor.Current = Cursors.WaitCursor;
            // The cached device info text is cleared on every call.
            deviceInfo = "";
            if (this._mComm != null)
            {
                if (this._frmDiagnosticSignals != null && this._mComm.Connected)
                {
                    this._frmDiagnosticSignals.ForceStopRefreshValues();
                }

                if (this._mComm.Connected)
                {
                    this.SendStringToDevice("0" + this.mProject.GetInternalPrefix() + ":SPONS=0");
                    this.SendStringToDevice("1" + this.mProject.GetExternalPrefix() + ":SPONS=0");
                    this.SendStringToDevice("0" + this.mProject.GetInternalPrefix() + ":COMMS=0");
                    this.SendStringToDevice("1" + this.mProject.GetExternalPrefix() + ":COMMS=0");
                    this.SendStringToDevice("0" + this.mProject.GetInternalPrefix() + ":DEBUG=0");
                    this.SendStringToDevice("1" + this.mProject.GetExternalPrefix() + ":DEBUG=0");
                    System.Threading.Thread.Sleep(300);
                }

                // Console auto-logging is turned off before the link closes.
                if (mLog != null && mLog.isAutoLogMode)
                {
                    DisableConsoleLogs(false, new EventArgs());
                }

                this._mComm.Disconnect();

                // The diagnostic threads are stopped after Disconnect. StopDiagnosticThreads
                // blocks until they report that they have ended.
                this.StopDiagnosticThreads();

                // The close is logged with the serial port or the IP address according to the
                // mode, followed by connectedDevice's details.
                List<string> lines = new List<string>();
                if (_mComm.ConnectionMode == ConnMode.TCP)
                {
                    lines.Add(this._mComm.addressIP);
                    lines.Add("Mode: IP");
                }
                else
                {
                    lines.Add(this._mComm.portSerial);
                    lines.Add("Mode: USB");
                }

                lines.AddRange(JalvirixLog.GetDeviceInfo(connectedDevice));
                JalvirixLog.WriteAction(ActionKind.Close, ActionType.Communication, lines.ToArray(), Environment.NewLine);
            }

            this.ArrangeConnectionControls(CommStatus.NotConnected);

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Stops the diagnostic windows' paint and colour threads and waits for them to end.
        /// </summary>
        private void StopDiagnosticThreads()
        {
            // Each wait loop sets the window's stop flag and then polls every 10 ms until its
            // running flag clears. Application.DoEvents keeps the calling thread's message queue
            // processed during the wait.
            if (this._frmDiagnosticConsole != null)
            {
                this._frmDiagnosticConsole.stopThreadPaintBox = true;
                while (this._frmDiagnosticConsole.paintThreadRunning)
                {
                    Thread.Sleep(10);
                    Application.DoEvents();
                }
            }

            if (this._frmDiagnosticInternal != null)
            {
                this._frmDiagnosticInternal.stopThreadPaintBox = true;
                while (this._frmDiagnosticInternal.paintThreadRunning)
                {
                    Thread.Sleep(10);
                    Application.DoEvents();
                }
            }

            if (this._frmDiagnosticExternal != null)
            {
                this._frmDiagnosticExternal.stopThreadPaintBox = true;
                while (this._frmDiagnosticExternal.paintThreadRunning)
                {
                    Thread.Sleep(10);
                    Application.DoEvents();
                }
            }

            // The signals window has two threads, and the loop waits until both the update and the
            // restore colour threads report that they have stopped.
            if (this._frmDiagnosticSignals != null)
            {
                this._frmDiagnosticSignals.StopChangeColorThread = true;
                while (this._frmDiagnosticSignals.UpdateColorThreadRunning || this._frmDiagnosticSignals.RestoreColorThreadRunning)
                {
                    Thread.Sleep(10);
                    Application.DoEvents();
                }
            }
        }
    }
}
