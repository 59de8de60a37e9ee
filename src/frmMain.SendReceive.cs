/*
 * Runs the send and receive buttons of the main form, the toggle between the welcome panels and
 * the main tab view, bulk row insertion in the signals grid, and the loading indicator. A send
 * goes through a chain of checks: connection, project password, project content, firmware
 * compatibility and device limits. It then sends reset commands and hands one of three byte
 * payloads to _mComm. A receive first asks the device for INFO? and compares its configuration
 * date with the saved file before starting one of three transfers. Every early exit hides
 * p_status, and most also call SetSendReceiveButtonsConnected so the buttons match the link again.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DataGridViewAutoFilter;
using QuameTix.JalvirixUtils;
using QuameTix.Projects;
using JalvirixComm;
using MetroFramework;
using MetroFramework.Controls;
using MetroFramework.Forms;
using Microsoft.VisualBasic.Logging;
using Ionic.Zip;
using System.ComponentModel.Design;
using Newtonsoft.Json;

namespace QuameTix
{
	public partial class frmMain : MetroForm
	{
		#region Control buttons events

		/// <summary>
		/// Switches between the main tab view and the welcome panels. If the focused control's
		/// parent fails validation, nothing changes. Going back to the main view is skipped only
		/// when saveProjectPath is the empty string, and the logo reappears only on forms wider
		/// than 1000 pixels.
		/// </summary>
		private void lINKBOXToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Control pActiveControl = (ActiveControl as Form)?.ActiveControl ?? ActiveControl; // control can have two potential parent levels, so get the active control from the form or from this

			if (pActiveControl != null) {
				if (!ValidateSingleControl(pActiveControl.Parent)) {
					return;
				}
			}

			if (ct_mainControlTab.Visible) {
				ct_mainControlTab.Visible = false;
				pb_logoJalvirix.Visible = false;
				p_welcomePanel.Visible = true;
				p_welcomePanel2.Visible = true;
                b_back.Visible = true;
				l_started.Visible = false;
                ms_generalMenu.Visible = false;
            } else {
				if (saveProjectPath != "") {
					ct_mainControlTab.Visible = true;
					if (Width > 1000) {
						pb_logoJalvirix.Visible = true;
					}
					p_welcomePanel.Visible = false;
					p_welcomePanel2.Visible = false;
					l_connected.Visible = true;
				    l_timeClock.Visible = true;
                    b_subConnect.Visible = true;
					ts_save.Enabled = true;
					p_connected.Visible = true;
				}
			}
		}
        
		/// <summary>
		/// Any text edit marks the currently selected tab as needing a save.
		/// </summary>
		void ControlTextChanged(object sender, EventArgs e)
		{
			UpdateNeedSaveStatus(ct_mainControlTab.SelectedTab, true);
		}

		/// <summary>
		/// Each check marks its label bold while it runs, then shows either the error image or the
		/// check image. This gives the user a step-by-step trace in p_status. The send and receive
		/// buttons are disabled first and restored on each failure path.
		/// </summary>
		private void b_send_Click(object sender, EventArgs e)
		{
			p_status.Visible = true;
			foreach (Control control in p_status.Controls) {
				control.Visible = false;
			}
			b_send.Enabled = false;
			b_Receive.Enabled = false;
			
			// check if is connected
			l_checkConnected.Visible = true;
			l_checkConnected.Font = new Font(l_checkConnected.Font, FontStyle.Bold);
			l_checkConnected.Update();

			// Bootloader mode counts as unusable even when connected, so both conditions stop the
			// send here.
			if (!_mComm.Connected || _mComm.BLMode) {
				if (!_mComm.Connected) {
					MetroMessageBox.Show(this, Properties.Resources.message_connectDevice, "",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
				} else if (_mComm.BLMode) {
					MetroMessageBox.Show(this, Properties.Resources.message_BLMode, "",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				pb_checkConnected.Visible = true;
				pb_checkConnected.BackgroundImage = Properties.Resources.error;
				pb_checkConnected.Update();

				p_status.Focus();
				p_status.Visible = false;
				SetSendReceiveButtonsConnected(_mComm.Connected);
				return;
			} 
			
			l_checkConnected.Font = new Font(l_checkConnected.Font, FontStyle.Regular);
			l_checkConnected.Update();
			pb_checkConnected.BackgroundImage = IntesisImages.ConvertImageByOem(Properties.Resources.check_INTESIS, true);
			pb_checkConnected.Visible = true;
			pb_checkConnected.Update();
			
			// check project password is ok
			l_checkProject.Visible = true;
			l_checkProject.Font = new Font(l_checkProject.Font, FontStyle.Bold);
			l_checkProject.Update();

			// A bad password switches to the second main tab and the first config tab and focuses
			// the password box, so the user lands on the field to fix.
			if (!CheckPasswordIntegrity(tb_configPwd.Text)) {
				MetroMessageBox.Show(this, Properties.Resources.message_projectPwdNOK, "", MessageBoxButtons.OK,
					MessageBoxIcon.Information);
				ct_mainControlTab.SelectedTab = ct_mainControlTab.TabPages[1];
				ct_configControlTab.SelectedTab = ct_configControlTab.TabPages[0];
				tb_configPwd.Focus();

				p_status.Focus();
				p_status.Visible = false;
				SetSendReceiveButtonsConnected(_mComm.Connected);
			    return;
			} 
			
			ErrorCheckProject tmpError;
			string tmpString;
			// CheckProject reports a zero-based signal index. It is shown and matched against grid
			// column 0 as index + 1. For example, an index of 4 shows object 5 and selects the row
			// whose first cell is 5.
			int error_SignalSelect = -1;
			if (!mProject.CheckProject(ref error_SignalSelect, cb_configDHCP.Checked, out tmpError, out tmpString)) {
				// Error
				switch (tmpError) {
					case ErrorCheckProject.GENERAL:
					pb_checkProject.Visible = true;
					pb_checkProject.BackgroundImage = Properties.Resources.error;
					pb_checkProject.Update();
					MetroMessageBox.Show(this, tmpString, "",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
			    	break;

					case ErrorCheckProject.LICENSE:
					pb_checkProject.Visible = true;
					pb_checkProject.BackgroundImage = Properties.Resources.error;
					pb_checkProject.Update();
					MetroMessageBox.Show(this, tmpString, "",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					break;
					
					case ErrorCheckProject.NO_SIGNALS:
					pb_checkProject.Visible = true;
					pb_checkProject.BackgroundImage = Properties.Resources.error;
					pb_checkProject.Update();
					MetroMessageBox.Show(this, Properties.Resources.message_projectNoSignals, "",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					break;
						
					case ErrorCheckProject.SIGNAL:
					MetroMessageBox.Show(this, Properties.Resources.message_projectNOK + " " + tmpString + ". "
						+ Properties.Resources.message_CheckObject + " " + (error_SignalSelect + 1).ToString(), "",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					dgv_signals.ClearSelection();	
					foreach (DataGridViewRow s in dgv_signals.Rows) {

					 	if (System.Convert.ToInt32(s.Cells[0].Value) == (error_SignalSelect + 1)) {

							int visibleRows = dgv_signals.DisplayedRowCount(true);	
							int FirstRow = dgv_signals.FirstDisplayedScrollingRowIndex;
							// The grid only scrolls if the index lies outside the displayed
							// window. For example, with FirstRow 10 and 20 visible rows, index 4
							// is below 10, so row 4 becomes the first displayed row.
							if (error_SignalSelect < FirstRow || error_SignalSelect > FirstRow + visibleRows) {
								dgv_signals.FirstDisplayedScrollingRowIndex = error_SignalSelect;
							}
							s.Selected = true;	
						} 
					}
					ct_mainControlTab.SelectedTab = ct_mainControlTab.TabPages[2];
						break;
				}
				
				p_status.Focus();
				p_status.Visible = false;
				SetSendReceiveButtonsConnected(_mComm.Connected);
			    return;  
			}
            
			// A firmware mismatch is not fatal: the user may continue by answering Yes.
			if (!mProject.CheckBWCompatibility(connectedDevice)) {
				if (MetroMessageBox.Show(
					    this, Properties.Resources.message_fwCompError, "",
					    MessageBoxButtons.YesNo, MessageBoxIcon.Question) !=
				    DialogResult.Yes) {
					p_status.Visible = false;
					SetSendReceiveButtonsConnected(_mComm.Connected);
				    return;
				}
			}

			string message_lowlimitations = "";
			// CheckLowLimitations returns true when the project exceeds the device's limits, and
			// fills the message shown to the user.
			if (mProject.CheckLowLimitations(connectedDevice, ref message_lowlimitations)) {
				MetroMessageBox.Show(this, message_lowlimitations, "",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				p_status.Visible = false;
				SetSendReceiveButtonsConnected(_mComm.Connected);
				return;
			}
			
			l_checkProject.Font = new Font(l_checkProject.Font, FontStyle.Regular);
			l_checkProject.Update();
			pb_checkProject.BackgroundImage = IntesisImages.ConvertImageByOem(Properties.Resources.check_INTESIS, true);
			pb_checkProject.Visible = true;
			pb_checkProject.Update();
			
			pb_transferXBL.ProgressBarStyle = ProgressBarStyle.Continuous;
			pb_transferXBL.Value = 0;						
			
			// Send S0 & S1 prefixes
            SendStringToDevice("0" + mProject.GetInternalPrefix() + ":SPONS=0");
            // The same three keys are set to 0 for both prefixes. Each command string starts with
            // "0" for the internal prefix and "1" for the external one, and all six go out before
            // any file transfer.
            SendStringToDevice("1" + mProject.GetExternalPrefix() + ":SPONS=0");

			SendStringToDevice("0" + mProject.GetInternalPrefix() + ":COMMS=0");
			SendStringToDevice("1" + mProject.GetExternalPrefix() + ":COMMS=0");

			SendStringToDevice("0" + mProject.GetInternalPrefix() + ":DEBUG=0");
			SendStringToDevice("1" + mProject.GetExternalPrefix() + ":DEBUG=0");
			
			// check what to send
			if (rb_sendComplete.Checked) {
				SendComplete();
			} else if (rb_sendProject.Checked) {
				SendProject();
			} else {
				SendXBL();
			}
            
			l_checkSending.Font = new Font(l_checkGeneration.Font, FontStyle.Regular);
			l_checkSending.Update();
		}

		/// <summary>
		/// Builds the XBL file from the project and the connected device's data, sizes the progress
		/// bar to its byte count, and starts the transfer. A null or empty result stops with a
		/// message.
		/// </summary>
		void SendXBL()
		{
			l_checkGeneration.Visible = true;
			l_checkGeneration.Font = new Font(l_checkGeneration.Font, FontStyle.Bold);
			l_checkGeneration.Update();
			l_bytesSent.Text = "Creating XBL File...";
			byte[] bFile = JalvirixXBL.GenerateXBLFile(mProject, connectedDevice);

			if (bFile == null || bFile.Length == 0) {
				MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_unableGenerateXBL, "",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				p_status.Visible = false;
				return;
			}
			
			
			l_checkGeneration.Font = new Font(l_checkGeneration.Font, FontStyle.Regular);
			l_checkGeneration.Update();
			pb_checkGeneration.Visible = true;
			pb_checkGeneration.Update();

			l_checkSending.Visible = true;

			pb_transferXBL.Visible = true;
			l_checkSending.Font = new Font(l_checkGeneration.Font, FontStyle.Bold);
			l_checkSending.Update();

			pb_transferXBL.Value = 0;
			// The bar's maximum is the file length in bytes, and Step advances it 1024 at a time.
			// A 10240-byte file fills it in ten steps.
			pb_transferXBL.Maximum = bFile.Length;
			pb_transferXBL.Step = 1024;
			
			TotalBytesForSend = bFile.Length;
			l_transfering.Text = Properties.Resources.transfer_process;
			l_transfering.Visible = true;
			l_bytesSent.Visible = true;
			l_bytesSent.Text = Properties.Resources.transfer_bytesSent + " 0" + " / " + TotalBytesForSend.ToString();
			_mComm.SendXBLFile(bFile, true);
		}

		/// <summary>
		/// Sends the configuration and the zipped saved project as one buffer. This needs the
		/// project saved to disk first, because the zip is built from the file on disk.
		/// </summary>
		void SendComplete()
		{
			l_checkGeneration.Visible = true;
			l_checkGeneration.Font = new Font(l_checkGeneration.Font, FontStyle.Bold);
			l_checkGeneration.Update();
			l_bytesSent.Text = "Creating XBL File...";

			// 1. check if is saved configuration
			string tmpPath = "";
			// The dialog appears only when no path is known. Cancelling it leaves the path empty,
			// and the next check aborts.
			if (String.IsNullOrEmpty(saveProjectPath)) {
				tmpPath = FileUtils.SaveFileDialog(IntesisPaths._PATH_SAVEPROJECT, FileUtils.EDialogFilter.ProjectFile,
					"Save file", true,
					tb_configName.Text,
					PROJECT_EXTENSION);
			}
			if (!String.IsNullOrEmpty(tmpPath)) {
				saveProjectPath = tmpPath;
				
				SetSaveProjectPath(Path.GetDirectoryName(saveProjectPath));
			}

			if (string.IsNullOrEmpty(saveProjectPath)) {
				SetSendReceiveButtonsConnected(_mComm.Connected);
				
				p_status.Visible = false;
				return;
	        }
			
			saveFileName = Path.GetFileName(saveProjectPath);
			SaveConfiguration();
			
			// Aborts if saving did not produce the file on disk, since compressing it would have
			// nothing to read.
			if (!File.Exists(saveProjectPath)) {
				SetSendReceiveButtonsConnected(_mComm.Connected);
				
				p_status.Visible = false;
				return;
			}				

			UpdateNeedSaveStatus(ct_mainControlTab.SelectedTab, false);
			
			// 2. Generate config
			byte[] bFilecfg = JalvirixXBL.GenerateXBLFile(mProject, connectedDevice);

			if (bFilecfg == null || bFilecfg.Length == 0) {
				MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_unableGenerateXBL, "",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				SetSendReceiveButtonsConnected(_mComm.Connected);
				
				p_status.Visible = false;
				return;
			}

			// 3. Check number of files to compress
			l_checkGeneration.Font = new Font(l_checkGeneration.Font, FontStyle.Regular);
			l_checkGeneration.Update();
			pb_checkGeneration.Visible = true;
			pb_checkGeneration.BackgroundImage = IntesisImages.ConvertImageByOem(Properties.Resources.check_INTESIS, true);
			pb_checkGeneration.Update();
			
			byte[] bZipProject = JalvirixXBL.CompressProjectFile(saveProjectPath, saveFileName);
			// A zip larger than MAX_ZIPLENGHT is logged and refused before any bytes go out.
			if (bZipProject.Length > MAX_ZIPLENGHT) {
				JalvirixLog.WriteWarning($"Zip Lenght is bigger than {MAX_ZIPLENGHT}. ZipLenght = {bZipProject.Length.ToString()}", ActionType.Zip);
				MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_maxFileBytes, "",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				
				SetSendReceiveButtonsConnected(_mComm.Connected);
				p_status.Visible = false;
				return;
			}

			// 4. Create the final file to send
			byte[] bFile = new byte[bFilecfg.Length + bZipProject.Length];
			
			TotalBytesForSend = bFile.Length;
			
			System.Buffer.BlockCopy(bFilecfg, 0, bFile, 0, bFilecfg.Length);
			System.Buffer.BlockCopy(bZipProject, 0, bFile, bFilecfg.Length, bZipProject.Length);

			l_checkSending.Visible = true;
			pb_checkGeneration.BackgroundImage = IntesisImages.ConvertImageByOem(Properties.Resources.check_INTESIS, true);
			pb_transferXBL.Visible = true;
			l_checkSending.Font = new Font(l_checkGeneration.Font, FontStyle.Bold);
			l_checkSending.Update();

			pb_transferXBL.Value = 0;
			pb_transferXBL.Maximum = TotalBytesForSend;
			pb_transferXBL.Step = 1024;
			
			l_transfering.Text = Properties.Resources.transfer_process;
			l_transfering.Visible = true;
			l_bytesSent.Visible = true;
			l_bytesSent.Text = Properties.Resources.transfer_bytesSent + " 0" + " / " + TotalBytesForSend.ToString();
			
			// 5. Add callbacks
			_mComm.StopKeepAlive();
            // Unsubscribing before subscribing keeps exactly one handler attached across repeated
            // sends. Removing a handler that is not attached does nothing.
            _mComm.CompleteSentOK -= CompleteSentOK;
			_mComm.CompleteSentNOK -= CompleteSentNOK;
			_mComm.CompleteSentOK += CompleteSentOK;
			_mComm.CompleteSentNOK += CompleteSentNOK;

			// 6.Truncate project name and description
			string description = tb_projectDescription.Text;
			string name = tb_projectName.Text;
			int nameMaxLength = 31;
			int descriptionMaxLength = 127;

			// Names are cut to 31 characters and descriptions to 127 before URL encoding.
			// TruncateString then applies the same limits to the encoded text, because encoding
			// can lengthen it. A space becomes "+", and an "é" becomes six characters, so a
			// 31-character name holding one "é" encodes to 36.
			if (description.Length > descriptionMaxLength) {
				description = description.Substring(0, descriptionMaxLength);
			}

			if (name.Length > nameMaxLength) {
				name = name.Substring(0, nameMaxLength);
			}

			string nameTruncated = TypeUtils.TruncateString(System.Net.WebUtility.UrlEncode(name), nameMaxLength);
			string descriptionTruncated = TypeUtils.TruncateString(System.Net.WebUtility.UrlEncode(description), descriptionMaxLength);
			
            _mComm.SendCompleteFile(bFile, nameTruncated, descriptionTruncated, bZipProject.Length);
		}

		/// <summary>
		/// Sends only the zipped saved project. The save dialog appears only when saveProjectPath
		/// is null, not when it is empty. The configuration is always saved again before
		/// compressing.
		/// </summary>
		void SendProject()
		{
			// Check if save configuration
			if (saveProjectPath == null) {
				string tmpPath = FileUtils.SaveFileDialog(
					IntesisPaths._PATH_SAVEPROJECT,
					FileUtils.GetFilter(FileUtils.EDialogFilter.ProjectFile, PROJECT_EXTENSION),
					"Save file",
					tb_configName.Text);
				if (!String.IsNullOrEmpty(tmpPath)) {
					saveProjectPath = tmpPath;
				} else {
					SetSendReceiveButtonsConnected(_mComm.Connected);
					p_status.Visible = false;
					return;
				}
			}
			saveFileName = Path.GetFileName(saveProjectPath);
			SaveConfiguration();

			byte[] bFile = JalvirixXBL.CompressProjectFile(saveProjectPath, saveFileName);
			
			pb_transferXBL.Value = 0;
			pb_transferXBL.Maximum = bFile.Length;
			pb_transferXBL.Step = 1024;
			pb_transferXBL.Visible = true;
			TotalBytesForSend = bFile.Length;
			
			l_transfering.Text = Properties.Resources.transfer_process;
			l_transfering.Visible = true;
			l_bytesSent.Visible = true;
			l_bytesSent.Text = Properties.Resources.transfer_bytesSent + " 0" + " / " + TotalBytesForSend.ToString();
			p_status.Visible = true;
			
			// Integer division rounds down for the log. 5000 bytes logs as 4KB, and anything under
			// 1024 bytes logs as 0KB.
			int totalTransmissionSizeKB = bFile.Length / 1024;
			JalvirixLog.WriteAction(ActionKind.Send, ActionType.Project, new[] { $"Bytes size: {totalTransmissionSizeKB}KB" });
			_mComm.SendProjectFile(bFile, saveFileName, "comments");
		}

		/// <summary>
		/// Needs a save path, because the received project is compared against and stored through
		/// it. Refusing the dialog aborts before the buttons are disabled.
		/// </summary>
		private void b_receive_Click(object sender, EventArgs e)
		{
			p_status.Visible = true;
			foreach (Control control in p_status.Controls) {
				control.Visible = false;
			}
			// 1. check if is saved configuration
			if (saveProjectPath == null) {
				MetroMessageBox.Show(this, Properties.Resources.message_needSave, "",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				string tmpPath = FileUtils.SaveFileDialog(IntesisPaths._PATH_SAVEPROJECT, 
					FileUtils.GetFilter(FileUtils.EDialogFilter.ProjectFile, PROJECT_EXTENSION), 
					"Save file", tb_configName.Text);
				if (!String.IsNullOrEmpty(tmpPath)) {
					saveProjectPath = tmpPath;
				} else {
					SetSendReceiveButtonsConnected(_mComm.Connected);
				
					p_status.Visible = false;
					return;
				}
			}
			b_send.Enabled = false;
			b_Receive.Enabled = false;
			
			// 2. check connection
			l_checkConnected.Visible = true;
			l_checkConnected.Font = new Font(l_checkConnected.Font, FontStyle.Bold);
			l_checkConnected.Update();
			if (!_mComm.Connected) {
				pb_checkConnected.Visible = true;
				pb_checkConnected.BackgroundImage = Properties.Resources.error;
				pb_checkConnected.Update();
				MetroMessageBox.Show(this, Properties.Resources.message_connectDevice, "", MessageBoxButtons.OK,
					MessageBoxIcon.Information);

				p_status.Focus();
				p_status.Visible = false;
				return;
			}
				
			l_checkConnected.Font = new Font(l_checkConnected.Font, FontStyle.Regular);
			l_checkConnected.Update();
			pb_checkConnected.BackgroundImage = IntesisImages.ConvertImageByOem(Properties.Resources.check_INTESIS, true);
			pb_checkConnected.Visible = true;
			pb_checkConnected.Update();

			// 3. request INFO? If project is the same as the saved, no need to receive it
			connectedDevice.externalChanged = "N";
			_mComm.IsWaitingInfo = true;
			_mComm.SendString("INFO?", true);
			
			// Blocks here until the comm layer clears IsWaitingInfo after the INFO? reply arrives,
			// for at most the time a connection waits for it. DoEvents keeps the form painting
			// meanwhile. Without a reply the receive goes on, and fails there if the link is gone.
			int waitingCounter = 0;
			int maxTime = _mComm.ConnectionMode == JalvirixComm.Enums.ConnMode.Serial ? CONNECTION_TIMEOUT_SERIAL : CONNECTION_TIMEOUT_TCP;
			// The loop runs at most maxTime/100 rounds of 100 ms. A timeout of 3000 gives 30
			// rounds, about three seconds.
			while (_mComm.IsWaitingInfo && waitingCounter++ < maxTime / 100) {
				Thread.Sleep(100);
				Application.DoEvents();
			}
			
			if (CheckProjectIsUpToDate()) {
				MetroMessageBox.Show(this, Properties.Resources.message_upToDate, "", MessageBoxButtons.OK,
					MessageBoxIcon.Information);

				p_status.Visible = false;
				SetSendReceiveButtonsConnected(_mComm.Connected);
				return;
			}
			
			// 4. Receive project
			pb_transferXBL.Value = 0;
			pb_transferXBL.Step = 1024;
			pb_transferXBL.Visible = true;
			l_transfering.Text = "Receiving...";
			l_transfering.Visible = true;
			l_transfering.Update();
			l_bytesSent.Visible = true;
			p_status.Visible = true;

			// The receive payload follows the same radio group as sending. rb_sendComplete picks
			// the combined file, rb_receiveXBL the configuration only, and otherwise the project.
			if (rb_sendComplete.Checked) {
				ReceiveComplete();
			} else if (rb_receiveXBL.Checked) {
				ReceiveXBL();
			} else {
				ReceiveProject();
			}	
		}

		/// <summary>
		/// Returns true, meaning no receive is needed, when no file name is known. It returns false
		/// when the device's configuration date differs from the local file's last write time, or
		/// when the device reports an external change.
		/// </summary>
		bool CheckProjectIsUpToDate()
		{
			try{
				if (saveFileName == null) {
					return true;
				}
				
				// A bare file name given to FileInfo is resolved against the process's current
				// directory.
				FileInfo saveFile = new FileInfo(saveFileName);
				// The device date must match dd/MM/yyyy HH:mm:ss exactly under the invariant
				// culture. Any parse failure or null value lands in the catch and returns false,
				// so the receive still goes ahead.
				DateTime projectTime = DateTime.ParseExact(connectedDevice.cfgFileDate, "dd/MM/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
				// Both times are compared as their default string forms. That format has no
				// milliseconds, so times within the same second count as equal.
				if (projectTime.ToString() != saveFile.LastWriteTime.ToString()) {
					return false;
				}
				
				if (connectedDevice.externalChanged == "Y") {
					return false;
				}
				
				return true;
			} catch (Exception ex) {
			    JalvirixLog.WriteError("Unable to get the CONFIGFILE date. Error: " + ex.Message);
				return false;
			}
		}
		
		/// <summary>
		/// Asks the device for the project file, then sizes the bar and TotalBytesRec from the comm
		/// layer's totalReceptionBytes as read at this moment.
		/// </summary>
		void ReceiveProject ()
		{
			SendStringToDevice("RECVPROJ");
            
			pb_transferXBL.Maximum = _mComm.totalReceptionBytes;
			TotalBytesRec = _mComm.totalReceptionBytes;
			l_bytesSent.Text = "Bytes received: " + "0" + " / " + _mComm.totalReceptionBytes.ToString();
			_mComm.ReceivePROJFile();
		}
		
		/// <summary>
		/// Same as ReceiveProject, but it asks for the configuration file and reads it with
		/// ReceiveCFGFile.
		/// </summary>
		void ReceiveXBL()
		{
			SendStringToDevice("RECVCFG");
            
			pb_transferXBL.Maximum = _mComm.totalReceptionBytes;
			TotalBytesRec = _mComm.totalReceptionBytes;
			l_bytesSent.Text = "Bytes received: " + "0" + " / " + _mComm.totalReceptionBytes.ToString();
			_mComm.ReceiveCFGFile();
		}
		
		/// <summary>
		/// Unlike the other two receives, this sends no command string before reading. It
		/// re-attaches the completion handlers once each, then starts the combined-file reception.
		/// </summary>
		void ReceiveComplete ()
		{
			pb_transferXBL.Maximum = _mComm.totalReceptionBytes;
			TotalBytesRec = _mComm.totalReceptionBytes;
			l_bytesSent.Text = "Bytes received: " + "0" + " / " + _mComm.totalReceptionBytes.ToString();
			
			_mComm.CompleteReceivedOK -= CompleteReceivedOK;
			_mComm.CompleteReceivedNOK -= CompleteReceivedNOK;
			_mComm.CompleteReceivedOK += CompleteReceivedOK;
			_mComm.CompleteReceivedNOK += CompleteReceivedNOK;
			
			_mComm.ReceiveCMPLTFile();
		}

		#endregion

		#region Button create rows

		/// <summary>
		/// Inserts n_rowsAdd rows into the signals grid. When a cell is selected, the rows go in at
		/// that row through the project. Otherwise they are appended straight to the grid.
		/// </summary>
		void b_insertMultipleRows_Click(object sender, EventArgs e)
		{
			// Insertion is refused while disabled rows are hidden.
			if (mProject.HideDisabledRows) {
				MetroMessageBox.Show(
					this,
					Properties.Resources.message_hiddenNotAvailable,
					"",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			if (n_rowsAdd.Value <= 0) {
				return;
			}

			// isLoading is set after the row count check, so a count of 0 returns without setting
			// the flag.
			UpdateSignalsStart();
			isLoading = true;

			// check if rows are selected
			if (dgv_signals.SelectedCells.Count > 0) {
				int selectIndex = dgv_signals.SelectedCells[0].RowIndex;
				
				// Inserts the rows in the project model at the first selected cell's row. The grid
				// is then refreshed from that row index, which is passed as the sender string.
				mProject.CreateRows(Convert.ToInt32(n_rowsAdd.Value), dgv_signals.SelectedCells[0].RowIndex);
				
				new EventHandler(UpdateSignalsGridView).Invoke(dgv_signals.SelectedCells[0].RowIndex.ToString(), e);
				dgv_signals.ClearSelection();
				
				string tmpMessage;
				// The first control in fl_specific_controls is cast to Signals_Tab_Utils for the
				// post-insert actions. Any message they produce is shown.
				if (mProject.RowModificationPostActions(out tmpMessage, (Signals_Tab_Utils) fl_specific_controls.Controls[0])) {
					MetroMessageBox.Show(Application.OpenForms[0], tmpMessage, "",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				
				
				// The row index was captured before ClearSelection, so the same row is selected
				// again after the refresh.
				dgv_signals.Rows[selectIndex].Selected = true;
				
			} else {
				for (int i = 0; i < n_rowsAdd.Value; i++) {
					// A row created with -1 is added at the end of the grid, and the refresh then
					// starts from row 0.
					dgv_signals.Rows.Add(mProject.CreateNewRow(-1)); // Create rows at the end of the list
				}
				new EventHandler(UpdateSignalsGridView).Invoke("0", e);
			}
			
			UpdateNeedSaveStatus(ct_mainControlTab.SelectedTab, true);
			dgv_signals.Focus();
		}
		#endregion

		#region Show loading control

		/// <summary>
		/// Shows the loading indicator over the signals grid while isLoading stays true, with grid
		/// layout suspended. The indicator is placed left of the centre of the narrower of the grid
		/// and the panel. For a grid 800 wide in a panel 1000 wide, x is 340.
		/// </summary>
		void ShowLoadingForm()
		{
			SetSuspendLayout(dgv_signals);
			if (p_signals.Width > dgv_signals.Width) {
				SetControlLocation(mps_loading, new Point(dgv_signals.Width / 2 - 60, mps_loading.Location.Y));
			} else {
				SetControlLocation(mps_loading, new Point(p_signals.Width / 2 - 60, mps_loading.Location.Y));
			}
			
			// After a 500 ms delay, the loop polls every 100 ms. It ends only when other code
			// clears isLoading, and only then is the indicator hidden and grid layout resumed.
			Thread.Sleep(500);
			while (isLoading) {
				SetControlVisible(mps_loading, true);
				Thread.Sleep(100);
			}
			SetControlVisible(mps_loading, false);
			SetResumeLayout(dgv_signals);
		}

		#endregion
	}
}
