/*
 * Modal dialog that lets the user pick a folder, loads it as a V4 project and shows its details
 * before import. Each browse hides the details panel and disables Save, then runs the folder
 * dialog and the load. A successful load fills the labels, and Save is enabled only when the
 * project is reported as supported. Save and Cancel set DialogResult and close, and the caller
 * reads the V4Project property after an OK result. Escape with no modifier keys acts like Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MetroFramework;
using MetroFramework.Forms;
using MetroFramework.Controls;
using MetroFramework.Components;

using Ookii.Dialogs;

using System.Collections.Concurrent;
using WeifenLuo.WinFormsUI.Docking;

namespace QuameTix {
    public partial class frmImportV4 : MetroForm {

        /// <summary>
        /// Null until the first browse that gets past the folder dialog. It is replaced on each
        /// such browse, even when loading fails, so read it only after an OK result.
        /// </summary>
        private V4Project _v4Proj = null;
        public V4Project V4Project {
            get { return _v4Proj; }
        }

        public frmImportV4() {

            this.Owner = (Form)Program.GetMainForm(null);
            InitializeComponent();

            JalvirixAnalytics.TrackScreen(this.Name);
        }

        private void b_cancel_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// LoadV4ProjectInformation enables this button only for a supported project, and each
        /// browse disables it first.
        /// </summary>
        private void b_save_Click(object sender, EventArgs e) {            
            DialogResult = DialogResult.OK;
            Close();
        }

        private void b_browse_Click(object sender, EventArgs e) {

            // Hidden and disabled before the dialog opens, so cancelling the browse or picking a
            // bad folder leaves nothing stale shown or savable.
            p_projInfo.Visible = false;
            b_save.Enabled = false;
                                               
            string fileFullPath;
            VistaFolderBrowserDialog b = new VistaFolderBrowserDialog();
            b.SelectedPath = IntesisPaths._PATH_V4FOLDER;
            if(b.ShowDialog(this) == DialogResult.OK) {
                fileFullPath = b.SelectedPath;
                // The chosen folder is stored in the shared path field, so the next browse starts
                // there.
                IntesisPaths._PATH_V4FOLDER = fileFullPath;
            } else return;

            // If the supplied path is valid, retrieve all information to show it on the form.
            // The project is valid even if non-supported up to now, in order to show the information of the V4 project and let the user verify that it is correct

             _v4Proj = new V4Project();

             // Loads into _v4Proj by reference. On failure, the panel stays hidden and Save stays
             // disabled from the start of this handler.
             if(!JalvirixV4.LoadV4ProjectFromPath(ref _v4Proj, fileFullPath)) {
                MetroMessageBox.Show(Application.OpenForms[0], "This is not a valid Linkbox Project folder!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                p_projInfo.Visible = false;
                return;
             }                        

            LoadV4ProjectInformation(_v4Proj);
            p_projInfo.Visible = true;            
        }

        private void LoadV4ProjectInformation(V4Project newV4Proj) {

            // Exceptions are logged and swallowed. If one occurs before the support check, Save
            // keeps the disabled state set by the browse.
            try {
                l_projName.Text = newV4Proj.folderName;
                l_intProt.Text = newV4Proj.intV4Protocol;
                l_extProt.Text = newV4Proj.extV4Protocol;
                l_sent.Text = newV4Proj.sentDate;
                l_modified.Text = newV4Proj.modifiedDate;
                l_linkboxVer.Text = newV4Proj.linkBoxVersion;
                l_desc.Text = newV4Proj.projectName;

                if(JalvirixV4.IsV6Supported(newV4Proj)) {
                    l_mapsSupport.ForeColor = Color.Black;
                    l_mapsSupport.FontWeight = MetroLabelWeight.Bold;
                    l_mapsSupport.Text = "SUPPORTED PROJECT";
                    b_save.Enabled = true;
                } else {
                    l_mapsSupport.ForeColor = Color.Red;
                    l_mapsSupport.FontWeight = MetroLabelWeight.Bold;
                    l_mapsSupport.Text = "NOT SUPPORTED PROJECT";
                    b_save.Enabled = false;
                }
            } catch(Exception ex) { JalvirixLog.WriteError(ex); }
        }

        private void b_v4Projects_Click(object sender, EventArgs e) {
            using(frmV4Information frmInfo = new frmV4Information())
                frmInfo.ShowDialog();
        }

        /// <summary>
        /// KeyPreview is set in the designer, so the form sees this key even when a child control
        /// has focus.
        /// </summary>
        private void frmImportV4_KeyDown(object sender, KeyEventArgs e) {
            if(e.KeyCode == Keys.Escape && e.Modifiers == 0)
                b_cancel_Click(null, null);
        }
    }
}
