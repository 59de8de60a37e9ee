/*
 * Shows a modal dialog that edits a UsbConfig, and can also export the current project as one
 * combined USB file or import such a file. The constructor stores the config, project, save paths
 * and app mode; the Load handler copies the config into the controls, and b_save_Click writes them
 * back through SaveChanges before closing with OK. The caller reads the outcome from DialogResult,
 * Config, ImportProj and ImportPath. Export builds the file by concatenating three byte blocks in
 * GenerateProjectFileBytes. Import reads the blocks back out of that file and either saves the
 * project elsewhere or hands its path to the caller.
 */
using MetroFramework;
using MetroFramework.Forms;
using QuameTix.Projects;
using System;
using System.IO;
using System.Windows.Forms;


namespace QuameTix
{
    public partial class frmUSBSettings : MetroForm
    {
        #region Variables

        /// <summary>
        /// Set by InputControls_OnChange when any hooked input changes. It is read on Escape to
        /// decide whether to ask before discarding edits.
        /// </summary>
        private bool formModified;
        /// <summary>
        /// Extension passed to the filter of the save dialog when an imported project is kept as
        /// its own file.
        /// </summary>
        static string PROJECT_EXTENSION = JalvirixOem.ProjectExtension;
        private Project _mProject;
        #endregion

        #region Properties
        /// <summary>
        /// USB Advanced configuration.
        /// </summary>
        public UsbConfig Config { get; set; }

        /// <summary>
        /// Set to true only when the user chooses to replace the open project during import. In
        /// that case ImportPath holds the extracted project file.
        /// </summary>
        public bool ImportProj { get; set; }

        public byte[] XblData { get; set; }

        public string ImportPath { get; set; }

        private string _saveProjectPath;

        private string _saveFileName;

        private AppMode _appMode;

        #endregion
        public frmUSBSettings(UsbConfig usb, string saveProjectPath, string saveFileName, Project proj, AppMode appMode)
        {
            // Owner is set before InitializeComponent so the dialog is tied to the main form from
            // creation.
            Owner = Program.GetMainForm();
            _appMode = appMode;
            Config = usb;
            _mProject = proj;
            _saveProjectPath = saveProjectPath;
            _saveFileName = saveFileName;
            InitializeComponent();
            JalvirixAnalytics.TrackScreen(Name);
        }

        /// <summary>
        /// Called from Load after InitializeComponent has applied the resource tooltips, so these
        /// texts replace them for the listed controls.
        /// </summary>
        private void SetCustomTooltips()
        {
            tt_usbHost.SetToolTip(cb_getLogsEnabled, Properties.Resources.tooltip_usb_cb_getLogsEnabled);
            tt_usbHost.SetToolTip(cb_sponsEnabled, Properties.Resources.tooltip_usb_cb_sponsEnabled);
            tt_usbHost.SetToolTip(cb_commsEnabled, Properties.Resources.tooltip_usb_cb_commsEnabled);
            tt_usbHost.SetToolTip(nb_debugLevel, Properties.Resources.tooltip_usb_nb_debugLevel);
            tt_usbHost.SetToolTip(nb_verboseLevel, Properties.Resources.tooltip_usb_nb_verboseLevel);
            tt_usbHost.SetToolTip(cb_getProjEnabled, Properties.Resources.tooltip_usb_cb_getProjEnabled);
            tt_usbHost.SetToolTip(cb_saveProjEnabled, Properties.Resources.tooltip_usb_cb_saveProjEnabled);
            tt_usbHost.SetToolTip(cb_saveFirmEnabled, Properties.Resources.tooltip_usb_cb_saveFirmEnabled);
        }
        private void InputControls_OnChange(object sender, EventArgs e)
        {
            formModified = true;
        }

        /// <summary>
        /// Shows a wait cursor and pumps messages so it appears before the save dialog opens. It
        /// then writes the combined bytes only if generation succeeded. An empty path from a
        /// cancelled dialog does nothing.
        /// </summary>
        private void b_export_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor; //just some UI sugar

                Application.DoEvents();

                string _saveFilePath = JalvirixUtils.FileUtils.SaveFileDialog("", JalvirixUtils.FileUtils.GetFilter(JalvirixUtils.FileUtils.EDialogFilter.UsbMapsProject), "Save file");
                if (!string.IsNullOrEmpty(_saveFilePath))
                {
                    byte[] allData = new byte[0];
                    if (GenerateProjectFileBytes(ref allData))
                    {
                        File.WriteAllBytes(_saveFilePath, allData);
                        MetroMessageBox.Show(this, Properties.Resources.message_USBExportOK, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MetroMessageBox.Show(this, Properties.Resources.message_USBExportNOK, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                Cursor.Current = Cursors.Default;
                MetroMessageBox.Show(this, Properties.Resources.message_USBExportNOK, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Import runs in fixed steps, and any failing step returns with the form still open. The
        /// steps are: extract the XBL block, read the file again for the header, extract the
        /// project block, and write the project bytes to a file whose path comes back in
        /// projectPath. The user then either keeps that project as a separate file or replaces the
        /// open one.
        /// </summary>
        private void b_import_Click(object sender, EventArgs e)
        {
            DialogResult res;
            try
            {
                ImportPath = JalvirixUtils.FileUtils.OpenFileDialog("", JalvirixUtils.FileUtils.EDialogFilter.UsbMapsProject, "Open file");
                if (!string.IsNullOrEmpty(ImportPath))
                {
                    byte[] xblData = new Byte[100];
                    byte[] headerData = new Byte[100];
                    byte[] projectData = new Byte[100];

                    //Read xbl bytes
                    if (!GetXBLDataBytes(ImportPath, ref xblData)) return;
                    //Check header bytes
                    if (!GetHeaderDataBytes(ImportPath, ref headerData)) return;
                    //Check project bytes
                    if(!GetProjectDataBytes(ImportPath, ref projectData)) return;
                    //Save project bytes
                    string projectPath = "";
                    if (!JalvirixUtils.ProjectUtils.SaveProjectFileData(projectData, ref projectPath)) return;

                    //Check if the user wants to save the project
                    res = DialogResult.Cancel;
                    // The lambda assigns res on the form's UI thread, and res is read only after
                    // Invoke returns.
                    Invoke(new Action(() =>
                    {
                        res = MetroMessageBox.Show(this, Properties.Resources.message_downloadOKAsk, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }));
                    
                    if (res == DialogResult.Yes)
                    {
                        //Obtain file path
                        string savefilepath = "";
                        string saveFilePath = JalvirixUtils.FileUtils.SaveFileDialog("", JalvirixUtils.FileUtils.GetFilter(JalvirixUtils.FileUtils.EDialogFilter.ProjectFile, PROJECT_EXTENSION), "Save file", "new_project");
                        if (!string.IsNullOrEmpty(saveFilePath))
                        {
                            savefilepath = saveFilePath;

                        }
                        else return;
                        // An existing file at the chosen path is deleted first, because File.Move
                        // throws when the destination already exists.
                        if (File.Exists(savefilepath))
                        {
                            File.Delete(savefilepath);
                        }
                        File.Move(projectPath, savefilepath);
                    }
                    else if(res == DialogResult.No)
                    {
                        DialogResult res_2 = DialogResult.Cancel;
                        Invoke(new Action(() =>
                        {
                            res_2 = MetroMessageBox.Show(this, Properties.Resources.message_replaceProject, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        }));

                        // Answering No to the replace question leaves ImportProj unchanged and
                        // keeps the dialog open.
                        if (res_2 == DialogResult.Yes)
                        {
                            ImportPath = projectPath;
                            ImportProj = true;
                        }
                        else return;
                        
                        // Closing with OK is how the caller learns it should load the project at
                        // ImportPath.
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to import USB Project: " + ex.Message);
                MetroMessageBox.Show(this, Properties.Resources.message_unableImportProject, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Only reads the whole file and leaves the ref array as passed. The result therefore
        /// depends solely on whether the file can be read.
        /// </summary>
        private bool GetHeaderDataBytes(string importPath, ref byte[] xblData)
        {
            try
            {
                byte[] xmlData = File.ReadAllBytes(importPath);
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to GetXBLDataBytes: " + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Reads the whole file and lets ExtractXBLDataFromComplete pick out the XBL block. Any
        /// exception is logged and turned into false.
        /// </summary>
        private bool GetXBLDataBytes(string importPath, ref byte[] xblData)
        {
            try
            {
                byte[] completeData = File.ReadAllBytes(importPath);
                xblData = JalvirixUtils.ProjectUtils.ExtractXBLDataFromComplete(completeData);
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to GetXBLDataBytes: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Extracts the project block from the complete file, passing the fixed value 362 to
        /// ExtractProjectData.
        /// </summary>
        private bool GetProjectDataBytes(string importPath, ref byte[] projectData)
        {
            try
            {
                byte[] completeData = File.ReadAllBytes(importPath);
                projectData = JalvirixUtils.ProjectUtils.ExtractProjectData(completeData, 362);
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to GetProjectDataBytes: " + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Cancel tells the caller to ignore Config. Escape handling reuses this method with null
        /// arguments.
        /// </summary>
        private void b_cancel_Click(object sender, EventArgs e)
        {
            //Back to MAPS
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// SaveChanges writes into the same UsbConfig instance the caller passed in, so the edits
        /// are visible through Config after OK.
        /// </summary>
        private void b_save_Click(object sender, EventArgs e)
        {
            //Save changess
            SaveChanges();

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Builds the file as three blocks laid end to end: XBL bytes, header bytes, then project
        /// zip bytes. The header is generated from the zip bytes, so the zip must be built first.
        /// For example, with 10 XBL bytes, 4 header bytes and 6 zip bytes, the result is 20 bytes,
        /// with the header at offset 10 and the zip at offset 14. It returns false after showing a
        /// message when the XBL is null or any step throws.
        /// </summary>
        private bool GenerateProjectFileBytes(ref byte[] allBytes)
        {
            try
            {
                byte[] xblBytes = JalvirixXBL.GenerateXBLFile(_mProject);
                if (xblBytes == null)
                {
                    MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_unableGenerateXBL, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

                byte[] projectZipBytes = JalvirixXBL.CompressProjectFile(_saveProjectPath, _saveFileName);
                byte[] projectHeaderBytes = JalvirixUtils.ProjectUtils.GenerateProjectZIPHeader(_mProject, projectZipBytes);

                allBytes = new byte[xblBytes.Length + projectHeaderBytes.Length + projectZipBytes.Length];
                System.Buffer.BlockCopy(xblBytes, 0, allBytes, 0, xblBytes.Length);
                System.Buffer.BlockCopy(projectHeaderBytes, 0, allBytes, xblBytes.Length, projectHeaderBytes.Length);
                System.Buffer.BlockCopy(projectZipBytes, 0, allBytes, xblBytes.Length + projectHeaderBytes.Length, projectZipBytes.Length);
                return true;
            }
            catch (Exception ex)
            {
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_unableGenerateXBL, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                JalvirixLog.WriteError("Error generating USB ProjectFile: " + ex.Message);
                return false;
            }
        }

        private void SaveChanges()
        {
            Config.getLogEnabled = cb_getLogsEnabled.Checked;
            Config.getProjEnabled = cb_getProjEnabled.Checked;
            Config.saveProjEnabled = cb_saveProjEnabled.Checked;
            Config.saveFirmEnabled = cb_saveFirmEnabled.Checked;
            Config.sponsEnabled = cb_sponsEnabled.Checked;
            Config.commsEnabled = cb_commsEnabled.Checked;
            // The decimal values are truncated to short. The designer caps both boxes at 255,
            // which fits in a short.
            Config.debugLevel = (short)nb_debugLevel.Value;
            Config.verboseLevel = (short)nb_verboseLevel.Value;
        }

        /// <summary>
        /// Disabling p_logAdvanced also disables every control inside it, including the debug level
        /// and the verbose panel.
        /// </summary>
        private void cb_getLogsEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_getLogsEnabled.Checked)
            {
                p_logAdvanced.Enabled = true;
            }
            else
            {
                p_logAdvanced.Enabled = false;
            }
        }

        /// <summary>
        /// The checkboxes are filled from Config before the change handlers are hooked.
        /// formModified is cleared last, so loading never counts as an edit.
        /// </summary>
        private void frmUSBSettings_Load(object sender, EventArgs e)
        {
            TabOrderManager customTabOrderManager = new TabOrderManager(this);
            customTabOrderManager.SetTabOrder();

            cb_getLogsEnabled.Checked = Config.getLogEnabled;
            cb_getProjEnabled.Checked = Config.getProjEnabled;
            cb_saveProjEnabled.Checked = Config.saveProjEnabled;
            cb_saveFirmEnabled.Checked = Config.saveFirmEnabled;
            cb_sponsEnabled.Checked = Config.sponsEnabled;
            cb_commsEnabled.Checked = Config.commsEnabled;
            nb_debugLevel.Value = Config.debugLevel;
            nb_verboseLevel.Value = Config.verboseLevel;

            // The verbose level box is shown only in SUPPORT or ADMIN mode. In other modes its
            // value is still loaded and saved unchanged.
            if(_appMode == AppMode.SUPPORT || _appMode == AppMode.ADMIN)
            {
                p_verbose.Visible = true;
            }
            else
            {
                p_verbose.Visible = false;
            }

            // Repeats the CheckedChanged logic, because assigning Checked raises that event only
            // when the value actually changes.
            if (cb_getLogsEnabled.Checked)
            {
                p_logAdvanced.Enabled = true;
            }
            else
            {
                p_logAdvanced.Enabled = false;
            }

            ImportPath = "";

            SetCustomTooltips();
            JalvirixUtils.CommonUtils.EventsChangedOnForm(this, new EventHandler(InputControls_OnChange));
            formModified = false;
        }

        /// <summary>
        /// Reaches the form because KeyPreview is set in the designer. Escape with no modifiers
        /// cancels at once if nothing changed. Otherwise it asks first, and cancels only on OK.
        /// </summary>
        private void frmUSBSettings_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None)
            {
                if (formModified)
                {
                    if (MetroMessageBox.Show(TopLevelControl, Properties.Resources.message_closeForm, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                    {
                        b_cancel_Click(null, null);
                    }
                }
                else
                {
                    b_cancel_Click(null, null);
                }
            }
        }

    }
}
