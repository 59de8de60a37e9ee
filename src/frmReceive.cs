/*
 * Shows a progress dialog while a project is received through a V6CommObject, and leaves the
 * received files' paths for the caller. Load checks the connection, then hooks the comm object's
 * progress, success and failure events and starts the transfer. Progress events arrive as
 * "pos;total" text and move the bar and percent label; the helper methods marshal these updates
 * onto the UI thread. On success the byte payload is split into an XBL part and a zipped project,
 * which is extracted to a temp folder; projectPath and xblPath are then filled and DialogResult
 * becomes OK. On failure or cancel DialogResult becomes Cancel, and every handler is unhooked when
 * the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using System.Net.Sockets;
using MetroFramework;
using MetroFramework.Controls;
using MetroFramework.Forms;

using JalvirixComm;
using JalvirixComm.Enums;
using QuameTix.JalvirixUtils;

/* Build notes frmReceive.cs
 * 
 * This window displays a progress bar with receive data information
 * 
 * 
 */

namespace QuameTix
{
    /// <summary>
    /// Description of frmReceive.
    /// </summary>
    public partial class frmReceive : MetroForm
    {
        /// <summary>
        /// communication object
        /// </summary>
        private V6CommObject _mComm;
        /// <summary>
        /// Denominator for the percent label: starts as the expected total and is replaced by each
        /// progress event's total.
        /// </summary>
        private int totalBytesRec;

		/// <summary>
		/// Delegates let each helper below re-invoke itself through Invoke when called off the UI
		/// thread.
		/// </summary>
		private delegate void CloseFormCallback(MetroForm myForm);

		private delegate void SetMaximumProgressBarCallback(MetroProgressBar pb, int max);
        private delegate void IncrementProgressBarCallback(MetroProgressBar pb);
        private delegate void SetTextInLabelCallback(Label l, String text, Font f, Color c);
        private delegate void SetControlVisibleCallback(Control ctrl, bool visible);
		
        /// <summary>
        /// Set to a file found in the extraction folder after success, or to an empty string when
        /// extraction fails.
        /// </summary>
        public string projectPath;
        /// <summary>
        /// Set only on success, to the temp XBL file, which is left on disk for the caller.
        /// </summary>
        public string xblPath;
        
		public void CloseForm(MetroForm myForm)
		{
			 if (this.InvokeRequired)
			 {
				 CloseFormCallback d = new CloseFormCallback(CloseForm);
				 this.Invoke(d, new object[] { myForm });
			 }
			 else
			 {
                 myForm.Close();
			}
		}        
		
		public void SetMaximumProgressBar(MetroProgressBar pb, int max)
		{
			 if (pb.InvokeRequired)
			 {
				 SetMaximumProgressBarCallback d = new SetMaximumProgressBarCallback(SetMaximumProgressBar);
				 this.Invoke(d, new object[] { pb, max});
			 }
			 else
			 {
                 pb.Maximum = max;
                 // Update repaints at once instead of waiting for the message loop.
                 pb.Update();
			}
		}

        public void IncrementProgressBar(MetroProgressBar pb)
        {
            if (pb.InvokeRequired)
            {
                IncrementProgressBarCallback d = new IncrementProgressBarCallback(IncrementProgressBar);
                this.Invoke(d, new object[] { pb });
            }
            else
            {
                // Advances by Step (1024) per event, not to the reported position, so the bar
                // counts events while the label shows the true percent.
                pb.Increment(pb.Step);
                pb.Update();
            }
        }

        void SetTextInLabel(Label l, string text, Font f, Color c)
        {
            if (l.InvokeRequired)
            {
                SetTextInLabelCallback d = new SetTextInLabelCallback(SetTextInLabel);
                this.Invoke(d, new object[] { l, text, f, c });
            }
            else
            {
                // Callers pass the label's current font and colour, so in practice only the text
                // changes.
                l.Font = f;
                l.ForeColor = c;
                l.Text = text;
                l.Update();
            }
        }

        public void SetControlVisible(Control ctrl, bool visible)
        {
            if (ctrl.InvokeRequired)
            {
                SetControlVisibleCallback d = new SetControlVisibleCallback(SetControlVisible);
                this.Invoke(d, new object[] { ctrl, visible });
            }
            else
            {
                ctrl.Visible = visible;                
            }
        }


        public frmReceive(V6CommObject mComm)
        {
            //We'll prepare MainForm as the owner form for the received dialog, so we'll get all custom colors and styles
            this.Owner = Program.GetMainForm();
            
            // Stored before InitializeComponent so handlers and Load can use it; the FormClosed
            // handler unhooks all three events so the comm object stops calling into a closed
            // form.
            this._mComm = mComm;
            InitializeComponent();                                    
            this.FormClosed += (o, ev) =>
            {
                this._mComm.CompleteReceivedNOK -= CompleteReceivedNOK;
                this._mComm.CompleteReceivedOK -= CompleteReceivedOK;
                this._mComm.IncrementReceiveData -= UpdateReceptionProgressBar;
            };
            
            JalvirixAnalytics.TrackScreen(this.Name);
        }

		void FrmReceiveLoad(object sender, EventArgs e)
		{
            TabOrderManager _tabOrderMgr = new TabOrderManager(this);
            _tabOrderMgr.SetTabOrder();
            // Transfer starts from Load, so the window handle exists before any event needs
            // Invoke.
            DownloadCompleteFile();

		}


        private void DownloadCompleteFile()
        {
            // Without a connection the form cancels and closes before any handler is attached.
            if (!this._mComm.Connected)
            {
                MetroMessageBox.Show(this.TopLevelControl, Properties.Resources.message_unableDownload, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return;
            }

            pb_scan.Maximum = _mComm.totalReceptionBytes;
            pb_scan.Value = 0;
            pb_scan.Step = 1024;
            pb_scan.Visible = true;
            totalBytesRec = _mComm.totalReceptionBytes;
            l_percentScan.Text = "0 %";
            l_percentScan.Visible = true;

            l_info.Visible = true;
            l_info.Text = "Receiving project...";

            // Removing first keeps a repeated call from attaching handlers twice; removing an
            // unattached handler does nothing.
            this._mComm.IncrementReceiveData -= UpdateReceptionProgressBar;
            this._mComm.CompleteReceivedOK -= CompleteReceivedOK;
            this._mComm.CompleteReceivedNOK -= CompleteReceivedNOK;

            //Subscribe to the progressbar update event
            _mComm.IncrementReceiveData += UpdateReceptionProgressBar;
            //Subscribe the completion event
            _mComm.CompleteReceivedOK += CompleteReceivedOK;
            _mComm.CompleteReceivedNOK += CompleteReceivedNOK;

            pb_scan.Maximum = _mComm.totalReceptionBytes;
            // Returns at once in the sense that results come back only through the three events
            // hooked above.
            this._mComm.ReceiveCMPLTFile();
        }

        void CompleteReceivedOK(object sender, EventArgs e)
        {
            // Fixed temp names; leftovers from an earlier transfer are deleted first.
            string tmpProjectPath = Path.GetTempPath() + "receivedFile.zip";
            string tmpXBLPath = Path.GetTempPath() + "xblConfig.xbl";

            if(File.Exists(tmpProjectPath))
            {
                File.Delete(tmpProjectPath);
            }

            if (File.Exists(tmpXBLPath))
            {
                File.Delete(tmpXBLPath);
            }

            var targetfolder = Path.GetTempPath() + "LB";

            // The sender carries the whole received payload as a byte array, not the raising
            // object.
            byte[] bin = (byte[])sender;

            byte[] xblBin = ProjectUtils.ExtractXBLDataFromComplete(bin);
            byte[] projectBin = ProjectUtils.ExtractProjectData(bin, 0);

            File.WriteAllBytes(tmpProjectPath, projectBin);
            File.WriteAllBytes(tmpXBLPath, xblBin);

            // Declared outside the try so the catch block can dispose it.
            System.IO.Compression.ZipArchive zip = null;
            try
            {
                zip = System.IO.Compression.ZipFile.OpenRead(tmpProjectPath);
                // The old folder is removed because ExtractToDirectory throws when a target file
                // already exists.
                if (Directory.Exists(targetfolder))
                {
                    Directory.Delete(targetfolder, true);
                }

                zip.ExtractToDirectory(targetfolder);
            }
            catch
            {
                // Any open or extract failure shows the message on the UI thread, removes the zip
                // and folder and empties projectPath; DialogResult is left unchanged.
                this.Invoke(new Action(() =>
                {
                    MetroMessageBox.Show(this.TopLevelControl, Properties.Resources.error_uncompressProject, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }));

                if (zip != null)
                {
                    zip.Dispose();
                }

                if (File.Exists(tmpProjectPath))
                {
                    File.Delete(tmpProjectPath);
                }

                if (Directory.Exists(targetfolder))
                {
                    Directory.Delete(targetfolder, true);
                }

                projectPath = "";
                return;
            }

            // Each file overwrites projectPath, so only the last one listed is kept; with no files
            // projectPath stays as it was.
            foreach (var file in Directory.GetFiles(Path.GetTempPath() + "\\LB"))
            {
                projectPath = file;
            }

            // The archive is disposed before the zip file is deleted, since OpenRead keeps the
            // file open.
            zip.Dispose();

            if (File.Exists(tmpProjectPath))
            {
                File.Delete(tmpProjectPath);
            }

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.xblPath = tmpXBLPath;
        }

        void CompleteReceivedNOK(object sender, EventArgs e)
        {
            string messageError;
            // The sender carries a DataReceptionError value rather than the raising object.
            DataReceptionError err = (DataReceptionError)sender;

            // A failure after the user cancelled is only logged, with no message box.
            if (this.DialogResult == System.Windows.Forms.DialogResult.Cancel)
            {
                JalvirixLog.WriteError("frmReceive: Receive aborted", 0);
                return;
            }

            switch (err)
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
                    //invalid project file
                    messageError = Properties.Resources.message_recProjInvalid;
                    break;
                case DataReceptionError.OK_NOT_RECEIVED:
                    messageError = "OK message not received from the device";
                    break;
                default:
                    messageError = "Unknown error";
                    break;
            }

            if(!this.IsHandleCreated)
            {
                // Invoke needs a window handle, so one is created if the form has none yet.
                this.CreateControl();
            }
            JalvirixLog.WriteError("frmReceive error: " + messageError, 0);
            this.Invoke(new Action(() =>
            {
                MetroMessageBox.Show(this, Properties.Resources.message_errorTransfer + messageError, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }));
            
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            

        }

        /// <summary>
        /// Expects s as "pos;total", e.g. "2048;10240" gives pos 2048, total 10240 and 20 %.
        /// </summary>
        void UpdateReceptionProgressBar(object s, EventArgs e)
        {
            int pos;
            int totalSize = 1;
            
            // TryParse yields 0 on bad input, so an unreadable total becomes 0 and the percent
            // falls back to 0.
            int.TryParse(s.ToString().Split(';')[0], out pos);
            int.TryParse(s.ToString().Split(';')[1], out totalSize);
            this.totalBytesRec = totalSize;

            // Clamps so the label never passes 100 %: pos 12000 of 10240 shows 100.
            if (pos > totalBytesRec) pos = totalBytesRec;

            // The maximum is reset only when the reported total changes.
            if (totalSize != pb_scan.Maximum)
            {
                SetMaximumProgressBar(pb_scan, totalSize);
            }

            IncrementProgressBar(pb_scan);

            int percent = totalBytesRec > 0 ? (pos * 100) / totalBytesRec : 0;
            SetTextInLabel(l_percentScan, percent.ToString() + " %", l_percentScan.Font, l_percentScan.ForeColor);
        }


        void B_cancelClick(object sender, EventArgs e)
		{
            // Unhooking first means events that arrive later no longer reach this form.
            this._mComm.CompleteReceivedNOK -= CompleteReceivedNOK;
            this._mComm.CompleteReceivedOK -= CompleteReceivedOK;
            this._mComm.IncrementReceiveData -= UpdateReceptionProgressBar;

            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
		}
				
		/// <summary>
		/// KeyPreview is on, so Escape without modifiers reaches the form from any control and acts
		/// as Cancel.
		/// </summary>
		void FrmReceiveKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (e.Modifiers == 0)
                {
                    B_cancelClick(null, null);
                }            
            }
        }
    }
}
