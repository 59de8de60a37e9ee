/*
 * Shows the offered firmware version and its changelog in a fixed-size MetroFramework dialog.
 * Download closes it with OK; the Cancel button or Escape closes it with Cancel, and the caller
 * acts on that result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuameTix.Forms.Modals
{
    /// <summary>
    /// Tells the user that the server offers a newer firmware, with its version and changelog;
    /// OK means the user wants it downloaded.
    /// </summary>
    public class frmFirmwareUpdate : MetroFramework.Forms.MetroForm
    {
        #region Designer members
        protected internal IContainer components;
        private MetroFramework.Controls.MetroLabel l_newVersion;
        private System.Windows.Forms.TextBox tb_changelog;
        private MetroFramework.Controls.MetroButton b_download;
        private MetroFramework.Controls.MetroButton b_cancel;
        #endregion

        public frmFirmwareUpdate(string changelog, string version)
        {
            // The main form is made the owner, so the dialog belongs to it and CenterParent places
            // it over that form.
            this.Owner = Program.GetMainForm();
            InitializeComponent();

            // For example, a changelog of "a\r\nb\nc" has its CRLF reduced to LF first, so it is
            // not doubled by the next Replace, and then every LF becomes Environment.NewLine.
            l_newVersion.Text = string.Format("Firmware version {0} is available.", version);
            // Changelogs come with bare line feeds, which a text box shows on one line.
            tb_changelog.Text = (changelog ?? "").Replace("\r\n", "\n").Replace("\n", Environment.NewLine);

            JalvirixAnalytics.TrackScreen(Name);
        }

        private void frmFirmwareUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see the key before the focused control does. Only a plain
            // Escape counts, and setting DialogResult closes the modal dialog.
            if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None)
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never creates components, so it can be null here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.l_newVersion = new MetroFramework.Controls.MetroLabel();
            this.tb_changelog = new System.Windows.Forms.TextBox();
            this.b_download = new MetroFramework.Controls.MetroButton();
            this.b_cancel = new MetroFramework.Controls.MetroButton();
            this.SuspendLayout();
            // 
            // l_newVersion
            // 
            this.l_newVersion.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_newVersion.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_newVersion.ForeColor = Color.Black;
            this.l_newVersion.Location = new Point(23, 60);
            this.l_newVersion.Name = "l_newVersion";
            this.l_newVersion.Size = new Size(354, 20);
            this.l_newVersion.TabIndex = 0;
            // 
            // tb_changelog
            // 
            this.tb_changelog.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tb_changelog.BackColor = Color.White;
            this.tb_changelog.Font = new Font("Segoe UI", 8.25F);
            this.tb_changelog.Location = new Point(23, 88);
            this.tb_changelog.Multiline = true;
            this.tb_changelog.Name = "tb_changelog";
            this.tb_changelog.ReadOnly = true;
            this.tb_changelog.ScrollBars = ScrollBars.Vertical;
            this.tb_changelog.Size = new Size(354, 150);
            this.tb_changelog.TabIndex = 1;
            // 
            // b_download
            // 
            this.b_download.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.b_download.DialogResult = DialogResult.OK;
            this.b_download.Location = new Point(221, 250);
            this.b_download.Name = "b_download";
            this.b_download.Size = new Size(75, 23);
            this.b_download.TabIndex = 2;
            this.b_download.Text = "Download";
            this.b_download.UseSelectable = true;
            // 
            // b_cancel
            // 
            this.b_cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.b_cancel.DialogResult = DialogResult.Cancel;
            this.b_cancel.Location = new Point(302, 250);
            this.b_cancel.Name = "b_cancel";
            this.b_cancel.Size = new Size(75, 23);
            this.b_cancel.TabIndex = 3;
            this.b_cancel.Text = "Cancel";
            this.b_cancel.UseSelectable = true;
            // 
            // frmFirmwareUpdate
            // 
            this.AcceptButton = this.b_download;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.b_cancel;
            this.ClientSize = new Size(400, 290);
            this.Controls.Add(this.l_newVersion);
            this.Controls.Add(this.tb_changelog);
            this.Controls.Add(this.b_download);
            this.Controls.Add(this.b_cancel);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFirmwareUpdate";
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Firmware update";
            this.KeyDown += new KeyEventHandler(this.frmFirmwareUpdate_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
