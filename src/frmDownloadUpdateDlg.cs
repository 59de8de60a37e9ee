/*
 * Runs a WebClient download that starts when the dialog loads and reports its progress in the bar
 * and the byte label. Every ending, whether success, failure or cancel, sets DialogResult, which
 * closes the modal dialog. The closing handler then cancels any running transfer and disposes the
 * client. The caller reads OutputFilePath to learn where the file went.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using MetroFramework;

namespace QuameTix
{
    /// <summary>
    /// Downloads one file of the update or template server to OutputFilePath, showing its progress,
    /// and closes with OK once the file is saved, or Cancel when the download fails or the user
    /// cancels it. A bare file name is saved in the temporary folder. A downloaded installer can be
    /// started at once.
    /// </summary>
    public class frmDownloadUpdateDlg : MetroFramework.Forms.MetroForm
    {
        private readonly string _url;
        private readonly bool _startFile;
        /// <summary>
        /// Created on Load and disposed on closing. It stays null if the form closes before it
        /// loads.
        /// </summary>
        private WebClient _client;

        public string OutputFilePath { get; private set; }

        #region Designer members
        protected internal IContainer components;
        private MetroFramework.Controls.MetroLabel l_file;
        private MetroFramework.Controls.MetroLabel l_bytes;
        private MetroFramework.Controls.MetroProgressBar pb_download;
        private MetroFramework.Controls.MetroButton b_cancel;
        #endregion

        public frmDownloadUpdateDlg(string url, bool startFile, string outputFile)
        {
            this.Owner = Program.GetMainForm();
            _url = url;
            _startFile = startFile;
            // Path.Combine returns outputFile unchanged when it is rooted, so a full path is kept
            // as given. A bare "setup.exe" becomes setup.exe inside the temporary folder.
            OutputFilePath = Path.Combine(Path.GetTempPath(), outputFile);

            InitializeComponent();
            // The label exists only after InitializeComponent, so the file name is set here.
            l_file.Text = Path.GetFileName(OutputFilePath);

            // Name is set in InitializeComponent, so tracking must come after it.
            JalvirixAnalytics.TrackScreen(Name);
        }

        private void frmDownloadUpdateDlg_Load(object sender, EventArgs e)
        {
            _client = new WebClient();
            _client.Headers.Add(HttpRequestHeader.UserAgent, "MAPS");
            _client.DownloadProgressChanged += Client_DownloadProgressChanged;
            _client.DownloadFileCompleted += Client_DownloadFileCompleted;
            try
            {
                // WebClient raises its progress and completion events on the UI thread that
                // started the download, so the handlers may touch the controls. Exceptions thrown
                // while starting, such as for a malformed URL, are caught below. Later failures
                // arrive as the completion's Error.
                _client.DownloadFileAsync(new Uri(_url), OutputFilePath);
            }
            catch (Exception ex)
            {
                DownloadFailed(ex);
            }
        }

        private void Client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            pb_download.Value = e.ProgressPercentage;
            // When the server sends no length, TotalBytesToReceive is -1, so only the received
            // count is shown, for example "2048 bytes".
            l_bytes.Text = e.TotalBytesToReceive > 0
                ? string.Format("{0} / {1} bytes", e.BytesReceived, e.TotalBytesToReceive)
                : string.Format("{0} bytes", e.BytesReceived);
        }

        private void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                // A cancelled download closes with Cancel, without a log entry or a message box.
                DialogResult = DialogResult.Cancel;
                return;
            }
            if (e.Error != null)
            {
                DownloadFailed(e.Error);
                return;
            }

            if (_startFile)
            {
                // The file is opened through the shell, and the dialog still closes with OK
                // afterwards.
                Process.Start(OutputFilePath);
            }
            DialogResult = DialogResult.OK;
        }

        private void DownloadFailed(Exception ex)
        {
            // Logs the URL with the exception, tells the user, then closes with Cancel.
            JalvirixLog.WriteError("Unable to download " + _url, ex);
            MetroMessageBox.Show(this, "Unable to download the file.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            DialogResult = DialogResult.Cancel;
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            // A running download ends through its completion, which reports it cancelled.
            if (_client != null && _client.IsBusy)
                _client.CancelAsync();
            else
                DialogResult = DialogResult.Cancel;
        }

        private void frmDownloadUpdateDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, including after success, so the client is released once it has
            // been created.
            if (_client != null)
            {
                if (_client.IsBusy)
                    _client.CancelAsync();
                _client.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.l_file = new MetroFramework.Controls.MetroLabel();
            this.l_bytes = new MetroFramework.Controls.MetroLabel();
            this.pb_download = new MetroFramework.Controls.MetroProgressBar();
            this.b_cancel = new MetroFramework.Controls.MetroButton();
            this.SuspendLayout();
            // 
            // l_file
            // 
            this.l_file.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_file.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_file.ForeColor = Color.Black;
            this.l_file.Location = new Point(23, 60);
            this.l_file.Name = "l_file";
            this.l_file.Size = new Size(334, 20);
            this.l_file.TabIndex = 0;
            // 
            // pb_download
            // 
            this.pb_download.Location = new Point(23, 88);
            this.pb_download.Name = "pb_download";
            this.pb_download.ProgressBarStyle = ProgressBarStyle.Continuous;
            this.pb_download.Size = new Size(334, 20);
            this.pb_download.TabIndex = 1;
            // 
            // l_bytes
            // 
            this.l_bytes.ForeColor = Color.DimGray;
            this.l_bytes.Location = new Point(23, 114);
            this.l_bytes.Name = "l_bytes";
            this.l_bytes.Size = new Size(230, 20);
            this.l_bytes.TabIndex = 2;
            // 
            // b_cancel
            // 
            this.b_cancel.Location = new Point(282, 114);
            this.b_cancel.Name = "b_cancel";
            this.b_cancel.Size = new Size(75, 23);
            this.b_cancel.TabIndex = 3;
            this.b_cancel.Text = "Cancel";
            this.b_cancel.UseSelectable = true;
            this.b_cancel.Click += new EventHandler(this.b_cancel_Click);
            // 
            // frmDownloadUpdateDlg
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(380, 150);
            this.ControlBox = false;
            this.Controls.Add(this.l_file);
            this.Controls.Add(this.pb_download);
            this.Controls.Add(this.l_bytes);
            this.Controls.Add(this.b_cancel);
            this.Name = "frmDownloadUpdateDlg";
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Downloading";
            this.Load += new EventHandler(this.frmDownloadUpdateDlg_Load);
            this.FormClosing += new FormClosingEventHandler(this.frmDownloadUpdateDlg_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
