/*
 * Handles the main form's project actions: checking a project before use, opening a project from a
 * file dialog or a fixed path, importing from a USB host package or from a V4 project, asking to
 * save pending changes, and sorting the signals grid. Every open path runs the same sequence:
 * settle unsaved changes through SaveProject where it is called, close any device connection,
 * empty dgv_signals (rows before columns), build the project, then show the project UI and
 * refresh. The methods share form state: saveProjectPath, saveFileName, NeedSave, mProject, _mComm
 * and the signals grid. OpenProjectFromV4 and ImportV4Project rebuild the project, comms and tabs
 * in a fixed order, and each failing step stops the load by returning false.
 */
using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;
using JalvirixComm;
using DataGridViewAutoFilter;
using Ookii.Dialogs;
using WeifenLuo.WinFormsUI.Docking;
using MetroFramework.Controls;
using System.Linq;
using MetroFramework;
using MetroFramework.Forms;
using QuameTix.JalvirixUtils;
using QuameTix.Projects;
using System.ServiceModel;
using System.ServiceModel.Description;
using Newtonsoft.Json;
using System.Security.Cryptography;

namespace QuameTix
{
    public partial class frmMain : MetroForm
    {
        /// <summary>
        /// Runs three checks in order and stops at the first failure: any grid row still painted
        /// with the error color, then the configuration password, then mProject.CheckProject. The
        /// "project OK" message appears only when all three pass.
        /// </summary>
        private void b_Check_Click(object sender, EventArgs e)
        {
            ErrorCheckProject ecp; string errorMsg; int errorSignalNum;

            // CHECK
            foreach (DataGridViewRow dr in dgv_signals.Rows)
            {
                // Only the first cell's back color is tested, so a row counts as faulty when its
                // first cell carries the error color.
                if (dr.Cells[0].Style.BackColor == Color.FromArgb(255, 163, 110))  // (255, 163, 110) IND_ERROR_COLOR
                {
                    // The reported number is the 1-based grid position, not the value in column 0.
                    // For example, the row at index 4 is reported as 5.
                    MetroMessageBox.Show(this, Properties.Resources.message_tableErrorObject + (dr.Index + 1), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // Clearing the selection first leaves the faulty row as the only selected one.
                    dgv_signals.ClearSelection(); //clear all others just in case
                    dr.Selected = true;
                    b_signalsFontSize.Focus();
                    return;
                }
            }

            // PASSWORD correctness
            if (!CheckPasswordIntegrity(tb_configPwd.Text))
            {
                MetroMessageBox.Show(this, Properties.Resources.message_projectPwdNOK, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The password box sits on the second main tab and the first configuration tab, so
                // both tabs are selected before it takes focus.
                this.ct_mainControlTab.SelectedTab = this.ct_mainControlTab.TabPages[1];
                this.ct_configControlTab.SelectedTab = this.ct_configControlTab.TabPages[0];
                tb_configPwd.Focus();
                return;
            }

            //  PROJECT
            errorSignalNum = -1;
            // The DHCP checkbox state is handed to the project check, so the check's result can
            // depend on it.
            if (!mProject.CheckProject(ref errorSignalNum, cb_configDHCP.Checked, out ecp, out errorMsg))
            {
                // GENERAL and LICENSE show CheckProject's own message unchanged. NO_SIGNALS shows
                // a fixed resource text. SIGNAL builds a message and selects the row. Any other
                // value shows nothing and only moves the focus.
                switch (ecp)
                {
                    case ErrorCheckProject.GENERAL:
                        MetroMessageBox.Show(this, errorMsg, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    case ErrorCheckProject.LICENSE:
                        MetroMessageBox.Show(this, errorMsg, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    case ErrorCheckProject.NO_SIGNALS:
                        MetroMessageBox.Show(this, Properties.Resources.message_projectNoSignals, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    case ErrorCheckProject.SIGNAL:
                        MetroMessageBox.Show(this, Properties.Resources.message_projectNOK + " " + errorMsg + ". " + Properties.Resources.message_CheckObject + " " + (errorSignalNum + 1), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        dgv_signals.ClearSelection();
                        foreach (DataGridViewRow dr2 in dgv_signals.Rows)
                        {
                            // Rows are matched by the number held in column 0, which equals
                            // errorSignalNum + 1. For example, signal 2 matches the row whose
                            // first cell holds 3, wherever that row currently sits after sorting
                            // or filtering.
                            if (Convert.ToInt32(dr2.Cells[0].Value) == (errorSignalNum + 1))
                            {
                                // Passing true counts partially shown rows as well, so the window
                                // checked below includes a row cut off at the bottom edge.
                                int visibleRows = dgv_signals.DisplayedRowCount(true);
                                int firstIndex = dgv_signals.FirstDisplayedScrollingRowIndex;
                                // Here errorSignalNum is read as a row position. With firstIndex
                                // 10 and 20 visible rows, index 35 triggers a scroll while index
                                // 25 does not.
                                if (errorSignalNum < firstIndex || errorSignalNum > firstIndex + visibleRows)
                                {
                                    // A hidden row, such as one removed by the auto-filter, cannot
                                    // become the first displayed row. In that case the grid is not
                                    // scrolled and the row is only selected.
                                    if (dgv_signals.Rows[errorSignalNum].Visible)
                                        dgv_signals.FirstDisplayedScrollingRowIndex = errorSignalNum;
                                }
                                dr2.Selected = true;
                            }
                        }
                        break;
                }
            }
            else
            {
                MetroMessageBox.Show(this, Properties.Resources.message_ProjectOK, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // Each path that does not return early ends with the focus moved off the grid onto
            // this button.
            b_signalsFontSize.Focus();
        }

        /// <summary>
        /// Rejects an empty password and any password with a non-ASCII character. Any other text,
        /// including spaces only, is accepted.
        /// </summary>
        private bool CheckPasswordIntegrity(string pwd)
        {
            // check BA setup password
            if (pwd == "")
                return false;

            // It has to be an ASCII string
            if (!TypeUtils.IsASCII(pwd)) return false;

            // password correct => return true
            return true;
        }

        /// <summary>
        /// Compares numerically when both cell texts parse as Int32, so "9" sorts before "10". If
        /// either value is not an integer, both are compared as strings, so "10" sorts before "9".
        /// Ties in any column other than the first are broken by the integer in column 0, which
        /// keeps equal values in signal-number order. Setting Handled makes the grid use SortResult
        /// instead of its own comparison.
        /// </summary>
        private void dgv_signals_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            int xOutA;
            // The parsed value is discarded here. The TryParse calls only decide between the
            // numeric and string paths, and the numbers are parsed again inside the branch.
            if (Int32.TryParse(e.CellValue1.ToString(), out xOutA) && Int32.TryParse(e.CellValue2.ToString(), out xOutA))
            {
                int val1 = int.Parse(e.CellValue1.ToString());
                int val2 = int.Parse(e.CellValue2.ToString());

                e.SortResult = val1.CompareTo(val2);
            }
            else
            {
                e.SortResult = String.Compare(e.CellValue1.ToString(), e.CellValue2.ToString());
            }
            // The tie-break parses column 0 with int.Parse, so every row's first cell must hold
            // integer text whenever two rows tie.
            if (e.SortResult == 0 && e.Column.Name != dgv_signals.Columns[0].Name)
            {
                int val1 = int.Parse(dgv_signals.Rows[e.RowIndex1].Cells[dgv_signals.Columns[0].Name].Value.ToString());
                int val2 = int.Parse(dgv_signals.Rows[e.RowIndex2].Cells[dgv_signals.Columns[0].Name].Value.ToString());
                e.SortResult = val1.CompareTo(val2);
            }
            e.Handled = true;
        }

        #region PROJECT HANDLING
        #region OPEN

        /// <summary>
        /// Opens a project chosen in the file dialog, because no fixed path is passed.
        /// </summary>
        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LoadProject();
        }

        /// <summary>
        /// Starts the V4 import flow.
        /// </summary>
        private void link_Import_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LoadProjectFromV4();
        }

        /// <summary>
        /// Starts the import from a USB host package file.
        /// </summary>
        private void link_ImportUSB_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LoadProjectFromUSBHost();
        }

        /// <summary>
        /// Changes the shared USB host folder only when the directory exists and reports whether it
        /// did. A missing folder leaves the previous value in place.
        /// </summary>
        static bool setUsbHostPath(string directoryInfo)
        {
            bool pathSet = false;
            if (Directory.Exists(directoryInfo))
            {
                IntesisPaths._PATH_USBHOST = directoryInfo;
                pathSet = true;
            }
            return pathSet;
        }

        /// <summary>
        /// Reads the chosen package file and writes its project part to a temporary project file.
        /// If no project path is set yet, the user picks a destination, the temporary file is moved
        /// there and then loaded. If a project path is set, the user is asked first: Yes moves the
        /// temporary file to a chosen path, and No asks whether to replace the current project
        /// using the temporary file and the XBL bytes. Any exception is logged and reported with a
        /// generic message.
        /// </summary>
        private void LoadProjectFromUSBHost()
        {
            DialogResult res;
            try
            {
                // Processing continues only if the dialog returned a path to an existing file, so
                // a cancelled dialog ends the method silently.
                string sourcePath = FileUtils.OpenFileDialog("", FileUtils.EDialogFilter.ProjectFileGateways, "Open file");

                if (File.Exists(sourcePath))
                {

                    // 1. read XBL data from import file
                    byte[] xblData = new byte[0x64];
                    // Each helper rereads the whole file and returns false after logging its own
                    // error, so the import simply stops at the first failed part.
                    if (!GetXBLDataBytes(sourcePath, ref xblData))
                        return;

                    // 2. read Header data from import file
                    byte[] headerData = new byte[0x64];
                    if (!GetHeaderDataBytes(sourcePath, ref headerData))
                        return;

                    // 3. read project data from import file
                    byte[] projData = new byte[0x64];
                    // The fixed-size initial arrays are only starting values. The helper replaces
                    // projData by ref with the extracted array.
                    if (!GetProjectDataBytes(sourcePath, ref projData))
                        return;

                    // SaveProjectFileData fills this by ref with the path of the temporary project
                    // file that the later moves and loads use.
                    string importProjectPath = "";
                    // 4. save project data to project file in temp folder
                    if (!ProjectUtils.SaveProjectFileData(projData, ref importProjectPath))
                        return;

                    // 5. open the project file
                    if (saveProjectPath == null)
                    {
                        string savePathAux = "";

                        // The save dialog opens in the last USB host folder and suggests the
                        // configured project name as the file name.
                        string dir = FileUtils.SaveFileDialog(IntesisPaths._PATH_USBHOST, FileUtils.GetFilter(FileUtils.EDialogFilter.ProjectFile, new string[] { PROJECT_EXTENSION }), "Save file", tb_configName.Text, true);
                        if (!String.IsNullOrEmpty(dir))
                            savePathAux = dir;
                        else
                            return;

                        // Stores the chosen folder so the next USB save dialog opens there.
                        setUsbHostPath(Path.GetDirectoryName(savePathAux));

                        // File.Move throws when the destination already exists, so any existing
                        // file with that name is deleted first.
                        if (File.Exists(savePathAux))
                            File.Delete(savePathAux);

                        File.Move(importProjectPath, savePathAux);
                        // LoadProject is given a fixed path. It still asks about unsaved changes
                        // and then opens the moved file without showing a dialog.
                        LoadProject(savePathAux);
                    }
                    else
                    {
                        // Preset so that if the dialog yields neither Yes nor No, both branches
                        // are skipped and the temporary file stays where it is.
                        res = DialogResult.Cancel;
                        // The message box is shown through Invoke on the form's UI thread. The
                        // lambda writes the answer back into res.
                        this.Invoke(new Action(() => { res = MetroMessageBox.Show(this, Properties.Resources.message_downloadOKAsk, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question); }));
                        if (res == DialogResult.Yes)
                        {
                            string savePathAux;
                            string dir = FileUtils.SaveFileDialog(IntesisPaths._PATH_USBHOST, FileUtils.GetFilter(FileUtils.EDialogFilter.ProjectFile, new string[] { PROJECT_EXTENSION }), "Save file", tb_configName.Text, true);
                            if (!String.IsNullOrEmpty(dir))
                            {
                                savePathAux = dir;
                                setUsbHostPath(Path.GetDirectoryName(dir));
                            }
                            else
                                return;

                            // Same rule as above: clear the destination before the move so
                            // File.Move does not throw.
                            if (File.Exists(savePathAux)) File.Delete(savePathAux);

                            File.Move(importProjectPath, savePathAux);

                            sourcePath = savePathAux;
                        }
                        else if (res == DialogResult.No)
                        {
                            DialogResult res2 = DialogResult.Cancel;
                            // A second question confirms that the open project should be replaced.
                            // Any answer other than Yes leaves everything untouched.
                            this.Invoke(new Action(() => { res2 = MetroMessageBox.Show(this, Properties.Resources.message_replaceProject, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question); }));
                            if (res2 == DialogResult.Yes)
                                sourcePath = importProjectPath;
                            else
                                return;

                            // import XBL archive content
                            ReplaceCurrentProject(sourcePath, xblData);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to import USB Project: " + ex.Message, 0);
                MetroMessageBox.Show(this, Properties.Resources.message_unableImportProject, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Only confirms that the file can be read. The buffer passed by ref is returned as it came
        /// in.
        /// </summary>
        private bool GetHeaderDataBytes(string importPath, ref byte[] xblData)
        {
            try
            {
                byte[] readFileData = File.ReadAllBytes(importPath);
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to GetXBLDataBytes: " + ex.Message, 0);
                return false;
            }
        }

        /// <summary>
        /// Reads the whole file and extracts the XBL part. A read or extraction error is logged and
        /// returned as false.
        /// </summary>
        private bool GetXBLDataBytes(string importPath, ref byte[] xblData)
        {
            try
            {
                byte[] readFileData = File.ReadAllBytes(importPath);
                xblData = ProjectUtils.ExtractXBLDataFromComplete(readFileData);
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to GetXBLDataBytes: " + ex.Message, 0);
                return false;
            }
        }

        /// <summary>
        /// Passes the whole file plus a fixed value to ExtractProjectData and returns the result by
        /// ref. Any exception is logged and returned as false.
        /// </summary>
        private bool GetProjectDataBytes(string importPath, ref byte[] projectData)
        {
            try
            {
                byte[] readFileData = File.ReadAllBytes(importPath);
                projectData = ProjectUtils.ExtractProjectData(readFileData, 0x16a); //362 -> 0x16a
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to GetProjectDataBytes: " + ex.Message, 0);
                return false;
            }
        }

        #endregion
        #region SAVE

        /// <summary>
        /// With an empty argument the user picks a file in a dialog. A non-empty argument must name
        /// an existing file, otherwise an error is shown and nothing changes. Pending changes are
        /// settled first, and Cancel there aborts before anything is touched. On success the grid
        /// is rebuilt, the project UI is shown and true is returned.
        /// </summary>
        private bool LoadProject(string loadFixedProject = "")
        {
            // if current project has changes, it asks whether (s)he wants to save them or not. If (s)he clicks on Cancel -> nothing is done.
            if (!SaveProject())
                return false;

            DisableWebBrowser();

            // File.Exists("") is false, but this flag is read only in the branch where a non-empty
            // path was given.
            bool loadFixedProjBool = File.Exists(loadFixedProject);

            if (!String.IsNullOrEmpty(loadFixedProject))
            {
                if (loadFixedProjBool)
                {
                    saveProjectPath = loadFixedProject;
                }
                else
                {
                    MetroMessageBox.Show(this, string.Format(Properties.Resources.message_fileNotExist, loadFixedProject), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            else
            {
                string filter = String.Format("Project Files (*.{0})|*.{0}", PROJECT_EXTENSION);
                // A second filter entry is added only when an extra project extension is
                // configured, so the dialog then lists both extensions.
                if (JalvirixOem.ProjectExtraExtension != string.Empty)
                {
                    filter += "|" + String.Format("Project Files (*.{0})|*.{0}", JalvirixOem.ProjectExtraExtension);
                }

                CustomOpenFileDialog _cOpenFileDialog = new CustomOpenFileDialog
                {
                    FileDlgCaption = JalvirixOem.SelectFileString,
                    FileDlgInitialDirectory = IntesisPaths._PATH_LOADPROJECT,
                    FileDlgDefaultViewMode = Win32Types.FolderViewMode.List,
                    FileDlgFilter = filter,
                    FileDlgFilterIndex = 0
                };

                if (_cOpenFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    saveProjectPath = _cOpenFileDialog.MSDialog.FileName;
                }
                else
                {
                    // When the dialog is cancelled the form takes the focus back and returns
                    // false, and saveProjectPath keeps its previous value.
                    Focus();
                    return false;
                }
            }
            // saveFileName keeps only the file name with its extension. For example, a path of
            // folder\plant.ext gives plant.ext.
            FileInfo info = new FileInfo(saveProjectPath);
            this.saveFileName = info.Name;

            // An open connection is closed before the old grid is cleared and the new project is
            // opened. This happens only when a comm object exists and reports being connected.
            if (_mComm != null && _mComm.Connected)
            {
                DisconnectFromDevice();
            }
            // Rows are removed before columns, because the grid cannot drop columns while rows
            // still hold cells for them. First an edit still open is dropped (its project is being
            // replaced) and the grid goes back to its first cell, so that neither the cell left
            // nor the columns scrolled past point beyond the emptied grid.
            dgv_signals.CancelEdit();
            if (dgv_signals.Rows.Count > 0)
                dgv_signals.CurrentCell = dgv_signals.Rows[0].Cells[0];
            while (dgv_signals.Rows.Count > 0)
            {
                dgv_signals.Rows.RemoveAt(0);
            }
            while (dgv_signals.Columns.Count > 0)
            {
                dgv_signals.Columns.RemoveAt(0);
            }

            // Open project
            Cursor.Current = Cursors.WaitCursor;
            bool opOk = OpenProject(saveProjectPath);
            Cursor.Current = Cursors.Default;
            // On failure the grid stays empty, the path is cleared, and NeedSave is reset so the
            // next open does not ask to save a project that failed to load.
            if (!opOk)
            {
                saveProjectPath = "";
                NeedSave = false;
                return false;
            }
            // Shows the project menus, tabs and status items and hides both welcome panels. The
            // same list appears in the V4 and startup load paths.
            ms_generalMenu.Visible = true;
            ct_mainControlTab.Visible = true;
            pb_logoJalvirix.Visible = true;
            p_welcomePanel.Visible = false;
            p_welcomePanel2.Visible = false;
            l_connected.Visible = true;
            l_timeClock.Visible = true;
            b_subConnect.Visible = true;
            ts_save.Enabled = true;
            p_connected.Visible = true;
            // The newly opened project starts unmodified, and the refresh handler is then called
            // directly with a dummy sender.
            UpdateNeedSaveStatus(ct_mainControlTab.SelectedTab, false);
            b_refresh_Click("", new EventArgs());
            return true;
        }

        /// <summary>
        /// Returns true when nothing is pending, when the user answers No (the changes are
        /// dropped), or when the user answers Yes and the configuration is saved. Returns false on
        /// Cancel or when the save dialog is dismissed. NeedSave is cleared on every path that
        /// returns true.
        /// </summary>
        private bool SaveProject()
        {
            if (NeedSave)
            {
                DialogResult res = MetroMessageBox.Show(this, Properties.Resources.message_projectSave + saveProjectPath + "?", "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                if (res == DialogResult.Cancel) return false;     // user doesn't want to continue so this command ends!

                if (res == DialogResult.Yes)
                {
                    // Only a null path opens the save dialog, which is the state a V4 import
                    // leaves behind. Any other value is used as it is.
                    if (saveProjectPath == null)
                    {
                        string dir = FileUtils.SaveFileDialog(IntesisPaths._PATH_SAVEPROJECT, FileUtils.GetFilter(FileUtils.EDialogFilter.ProjectFile, new string[] { PROJECT_EXTENSION }), "Save file", tb_configName.Text, true);
                        if (!String.IsNullOrEmpty(dir))
                        {
                            saveProjectPath = dir;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    // Writing happens only after a destination path is known.
                    SaveConfiguration();
                }
            }
            NeedSave = false;
            return true;
        }



        #endregion
        #endregion

        #region IMPORT V4
        /// <summary>
        /// Nothing changes unless the import dialog returns OK. Unsaved changes are then settled,
        /// any connection is closed, the grid is emptied and the V4 project is built. On success
        /// the project UI is shown and the project is marked as needing a save.
        /// </summary>
        private void LoadProjectFromV4(string loadFixedProject = "")
        {
            using (frmImportV4 frm1 = new frmImportV4())
            {
                if (frm1.ShowDialog() == DialogResult.OK)
                {
                    V4Project v4Proj = frm1.V4Project;

                    // if current project has changes, it asks whether (s)he wants to save them or not. If (s)he clicks on Cancel -> nothing is done.
                    if (!SaveProject())
                        return;

                    if (_mComm != null && _mComm.Connected)
                    {
                        DisconnectFromDevice();
                    }

                    // Null, rather than an empty string, so that the next SaveProject asks where
                    // to write the imported project.
                    saveProjectPath = null;

                    while (dgv_signals.Rows.Count > 0)
                    {
                        dgv_signals.Rows.RemoveAt(0);
                    }

                    while (dgv_signals.Columns.Count > 0)
                    {
                        dgv_signals.Columns.RemoveAt(0);
                    }
                    // Set to true for the duration of OpenProjectFromV4, which sets it back to
                    // false once it has finished building.
                    IsNewProject = true;

                    // If the build fails the method returns here, so the project UI is not shown
                    // and NeedSave is not set.
                    if (!OpenProjectFromV4(v4Proj))
                        return;
                    ct_mainControlTab.Visible = true;
                    ms_generalMenu.Visible = true;
                    pb_logoJalvirix.Visible = true;
                    p_welcomePanel.Visible = false;
                    p_welcomePanel2.Visible = false;
                    l_connected.Visible = true;
                    l_timeClock.Visible = true;
                    b_subConnect.Visible = true;
                    ts_save.Enabled = true;
                    p_connected.Visible = true;
                    pb_logoJalvirix.BackgroundImage = JalvirixOem.GetLogo;
                    pb_logoJalvirix.Size = JalvirixOem.GetLogoSize;

                    // The imported project exists only in memory, so it is marked as changed. For
                    // example, a configuration name of Plant gives the file name Plant.<extension>
                    // and the title "Plant.<extension> - application name - version".
                    NeedSave = true;
                    saveFileName = tb_configName.Text + "." + PROJECT_EXTENSION;
                    this.Text = saveFileName + " - " + JalvirixOem.ApplicationName + " - " + VersioningUtils.GetSWVersion();
                    this.Invalidate();

                    UpdateNeedSaveStatus(ct_mainControlTab.SelectedTab, false);
                }
            }
        }

        /// <summary>
        /// Builds a V4 project in a fixed order: fresh comm and server objects, device tab, project
        /// import, comms, options, configuration forms, signal columns, log, diagnostics, then
        /// controls. Each step that can fail returns false. Every such step shows the
        /// invalid-project message except SetColumnsWidth, which fails silently.
        /// </summary>
        private bool OpenProjectFromV4(V4Project v4Proj)
        {

            // Replaced again by InitializeComms below, which is the call that attaches the comm
            // event handlers.
            _mComm = new V6CommObject();
            mServer = new JalvirixServer();
            p_status.Visible = false;

            // INITIALIZE IBOX TAB
            CreateDeviceInfoTab();

            DisconnectFromDevice();
            _discoveredDevices = new List<DiscoveredDevice>();
            // Lets pending window messages run before the import begins.
            Application.DoEvents();

            // PROJECT

            // import from V4 project file
            if (!ImportV4Project(v4Proj))
            {
                // The first open application form is used as the message box owner.
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_v4Invalid, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            // COMMS

            InitializeComms();
            rb_connectionUSB.Visible = true;
            rb_connectionIP.Visible = true;

            // TAB 2 - INTERNAL
            InitializeProjectOptions();

            // TABS 3 AND 4 - INTERNAL & EXTERNAL

            DisconnectFromDevice();

            if (!InitializeConfigForms())
            {
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_v4Invalid, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            // The three column lists are emptied both before and after InitializeSignalsStructure,
            // so SetVisibleColumns always starts from empty lists.
            internalColumns = new List<XmlColumn>();
            externalColumns = new List<XmlColumn>();
            extraColumns = new List<XmlColumn>();
            InitializeSignalsStructure();
            internalColumns = new List<XmlColumn>();
            externalColumns = new List<XmlColumn>();
            extraColumns = new List<XmlColumn>();
            SetVisibleColumns();

            // A failure here returns without a message, leaving the earlier steps applied.
            if (!SetColumnsWidth())
                return false;


            // TABS 5 AND 6 - LOGS & CONSOLE
            mLog = new JalvirixCommLog(Path.GetTempPath(), saveFileName, mProject.GetInternalTabName(), mProject.GetExternalTabName());

            // The handler is attached to the server object created at the top of this method.
            mServer.FirmwareAvailable += FirmwareAvailable;

            if (!InitializeDiagnosticForms())
            {
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_v4Invalid, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            // TAB 7 - DIAGNOSTIC VIEWER

            InitializeDiagnosticViewer();

            // CONTROLS AND EVENTS
            InitializeSignalsControls();
            // The width handler is called directly with a new, unattached column so that its
            // layout work runs once for the new grid.
            dgv_signals_ColumnWidthChanged(dgv_signals, new DataGridViewColumnEventArgs(new DataGridViewColumn()));
            // This runs while IsNewProject is still true, and the flag is cleared right after.
            cb_configLicense_SelectedIndexChanged("", new EventArgs());
            IsNewProject = false;
            Thread.Sleep(100);  // Wait 100 miliseconds until the selected value in the license combobox changes.
            // Projects with this compatibility ID cannot use the USB connection, so that option is
            // both hidden and disabled.
            if (this.mProject.CompatibilityID == CompId.IBOX_MBTCP_DALI_i)
            {
                rb_connectionUSB.Visible = false;
                rb_connectionUSB.Enabled = false;
            }

            return true;
        }

        /// <summary>
        /// Each call creates a new comm object and attaches every handler to it. Handlers on any
        /// earlier object stay with that object.
        /// </summary>
        private void InitializeComms()
        {
            //Create a Comms Object
            _mComm = new V6CommObject();
            //Set up our event handler to receive incoming lines
            _mComm.NewCommMessage += CommReceived;
            _mComm.ShowConsole += ShowConsole;
            _mComm.ConnectionStablished += CommStablishedConnection;
            _mComm.ConnectionRefused += CommRefusedConnection;
            _mComm.ConnectionLoss += CommLossConnection;
            _mComm.IncrementSendData += UpdateTransferPorgressBar;
            _mComm.IncrementReceiveData += UpdateReceptionProgressBar;
            _mComm.CompleteReceivedOK += CompleteReceivedOK;
            _mComm.SendSponsStatus += SendSponsStatus;
            _mComm.AppNameReceived += AppNameReceived;
        }

        /// <summary>
        /// Parses the V4 project into mProject, records the protocol names and attaches project
        /// events for the protocol pair. It then sets the connection, header and IBOX controls in
        /// order, and the first one that fails stops the import. Any exception is logged with its
        /// stack trace and returned as false.
        /// </summary>
        private bool ImportV4Project(V4Project v4Proj)
        {
            ProjectParserV4 pparser = new ProjectParserV4();

            Project_Error_V4 perr;

            try
            {
                SetCaptionText("");
                this.Invalidate();

                if (!pparser.InitializeProjectV4(v4Proj, out perr, true))
                    return false;

                // mProject is replaced before the protocol pair is validated, so a rejected pair
                // still leaves the parsed project assigned.
                mProject = pparser.mProject;
                // The pair's names, which the save writes as the project's protocols.
                projectInternalName = JalvirixV4.GetV6Project(v4Proj)[2];
                // Entries 2 and 3 of the same array give the internal and external names. The
                // array is built once for each read.
                projectExternalName = JalvirixV4.GetV6Project(v4Proj)[3];

                // Nine pairs are accepted: BACNET with KNX, Modbus, Modbus_TCP, MBus or ASCI-INT;
                // EIB with Modbus, Modbus_TCP or ASCII; MODBUS with KNX. The strings must match
                // exactly. Any other pair returns false. Every accepted pair attaches the three
                // grid and save events, and the pairs differ only in the extra handlers.
                switch (v4Proj.intV4Protocol)
                {
                    case "BACNET":
                        switch (v4Proj.extV4Protocol)
                        {
                            case "KNX":
                                // oem features
                                mProject.UpdateSignalsGridView += UpdateSignalsGridView;
                                mProject.UpdateThisSignalGridView += UpdateThisSignalGridView;
                                mProject.UpdateNeedSave += UpdateNeedSave;
                                mProject.AutoEnumKNXColMainHandler += AutoEnumKNXColMainHandler;
                                break;
                            case "Modbus":
                                // oem features
                                mProject.UpdateSignalsGridView += UpdateSignalsGridView;
                                mProject.UpdateThisSignalGridView += UpdateThisSignalGridView;
                                mProject.UpdateNeedSave += UpdateNeedSave;
                                mProject.AutoEnumColMainHandler += AutoEnumColMainHandler;
                                break;
                            case "Modbus_TCP":
                                // oem features
                                mProject.UpdateSignalsGridView += UpdateSignalsGridView;
                                mProject.UpdateThisSignalGridView += UpdateThisSignalGridView;
                                mProject.UpdateNeedSave += UpdateNeedSave;
                                // BACNET with Modbus_TCP is the only accepted pair that attaches
                                // no auto-enumeration handler.
                                break;
                            case "MBus":
                                // oem features
                                mProject.UpdateSignalsGridView += UpdateSignalsGridView;
                                mProject.UpdateThisSignalGridView += UpdateThisSignalGridView;
                                mProject.UpdateNeedSave += UpdateNeedSave;
                                mProject.AutoEnumColMainHandler += AutoEnumColMainHandler;
                                // MBus and ASCI-INT are the BACNET pairs that also attach
                                // StopUpdateSignalsGridView.
                                mProject.StopUpdateSignalsGridView += StopUpdateSignalsGridView;
                                break;
                            case "ASCI-INT":
                                // oem features
                                mProject.UpdateSignalsGridView += UpdateSignalsGridView;
                                mProject.UpdateThisSignalGridView += UpdateThisSignalGridView;
                                mProject.UpdateNeedSave += UpdateNeedSave;
                                mProject.StopUpdateSignalsGridView += StopUpdateSignalsGridView;
                                mProject.AutoEnumColMainHandler += AutoEnumColMainHandler;
                                break;
                            default:
                                return false;
                        }
                        break;

                    case "EIB":
                        switch (v4Proj.extV4Protocol)
                        {
                            case "Modbus":
                                // oem features
                                mProject.UpdateSignalsGridView += UpdateSignalsGridView;
                                mProject.UpdateThisSignalGridView += UpdateThisSignalGridView;
                                mProject.UpdateNeedSave += UpdateNeedSave;
                                mProject.AutoEnumKNXColMainHandler += AutoEnumKNXColMainHandler;
                                // All three EIB pairs attach both the KNX and the general
                                // auto-enumeration handlers.
                                mProject.AutoEnumColMainHandler += AutoEnumColMainHandler;
                                break;
                            case "Modbus_TCP":
                                // oem features
                                mProject.UpdateSignalsGridView += UpdateSignalsGridView;
                                mProject.UpdateThisSignalGridView += UpdateThisSignalGridView;
                                mProject.UpdateNeedSave += UpdateNeedSave;
                                mProject.AutoEnumKNXColMainHandler += AutoEnumKNXColMainHandler;
                                mProject.AutoEnumColMainHandler += AutoEnumColMainHandler;
                                break;
                            case "ASCII":
                                // oem features
                                mProject.UpdateSignalsGridView += UpdateSignalsGridView;
                                mProject.UpdateThisSignalGridView += UpdateThisSignalGridView;
                                mProject.UpdateNeedSave += UpdateNeedSave;
                                mProject.AutoEnumKNXColMainHandler += AutoEnumKNXColMainHandler;
                                mProject.AutoEnumColMainHandler += AutoEnumColMainHandler;
                                break;
                            default:
                                return false;
                        }
                        break;

                    case "MODBUS":
                        switch (v4Proj.extV4Protocol)
                        {
                            case "KNX":
                                // oem features
                                mProject.UpdateSignalsGridView += UpdateSignalsGridView;
                                mProject.UpdateThisSignalGridView += UpdateThisSignalGridView;
                                mProject.UpdateNeedSave += UpdateNeedSave;
                                mProject.AutoEnumColMainHandler += AutoEnumColMainHandler;
                                mProject.AutoEnumKNXColMainHandler += AutoEnumKNXColMainHandler;
                                break;
                            default:
                                return false;
                        }
                        break;
                    default:
                        // An unknown internal protocol is rejected here without a message. The
                        // callers then show the invalid V4 text.
                        return false;
                }
                if (!SetConnectionControls())
                {
                    // Each of the three control setups that follow reports the same
                    // invalid-project text before returning false.
                    MetroMessageBox.Show(this.TopLevelControl, Properties.Resources.message_errorInvalidProject, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

                if (!SetHeaderControls())
                {
                    MetroMessageBox.Show(this.TopLevelControl, Properties.Resources.message_errorInvalidProject, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

                if (!SetIBOXControls())
                {
                    MetroMessageBox.Show(this.TopLevelControl, Properties.Resources.message_errorInvalidProject, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError(Properties.Resources.message_error + e.Message + "  " + e.StackTrace, 0);
                return false;
            }
        }


        #endregion

        /// <summary>
        /// Used at startup. Unlike LoadProject, it does not ask about unsaved changes, does not
        /// close a connection and does not cancel grid edits. If OpenProject fails it returns
        /// silently, and saveProjectPath and saveFileName keep the given path.
        /// </summary>
        private void LoadProjectOnInit(string path, bool autoClose)
        {
            saveProjectPath = path;

            // Path.GetFileName drops the folder part and keeps the extension.
            saveFileName = Path.GetFileName(saveProjectPath);


            while (dgv_signals.Rows.Count > 0)
            {
                dgv_signals.Rows.RemoveAt(0);
            }
            while (dgv_signals.Columns.Count > 0)
            {
                dgv_signals.Columns.RemoveAt(0);
            }

            if (!OpenProject(saveProjectPath))
                return;

            ms_generalMenu.Visible = true;
            ct_mainControlTab.Visible = true;
            pb_logoJalvirix.Visible = true;
            p_welcomePanel.Visible = false;
            p_welcomePanel2.Visible = false;
            l_connected.Visible = true;
            l_timeClock.Visible = true;
            b_subConnect.Visible = true;
            ts_save.Enabled = true;
            p_connected.Visible = true;

            // Success is logged only after the project UI has been shown.
            JalvirixLog.WriteMessage(string.Format("Project {0} successfully Load!", path), ActionKind.Open, ActionType.Project);
            UpdateNeedSaveStatus(ct_mainControlTab.SelectedTab, false);
            b_refresh_Click("", new EventArgs());

            // When autoClose is set, NeedSave is cleared before Close(), so the project that was
            // just loaded counts as unchanged while the form closes.
            if (autoClose)
            {
                NeedSave = false;
                Close();
            }
        }


        /// <summary>
        /// If a forced template is configured (any non-null value, an empty string included), a
        /// project is created directly from the templates folder next to the executable and the
        /// wizard is skipped. Otherwise the wizard opens with its Next button visible, after
        /// closing any open discovery form.
        /// </summary>
        private void link_NewProject_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DisableWebBrowser();

            string forcedTemplate = JalvirixOem.ForcedTemplate;
            if (forcedTemplate != null)
            {
                // open template
                string strExeFilePath = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);  // bin folder
                // The template path is built by plain string joining with a backslash. For
                // example, the executable folder plus "\templates\" plus the template name.
                string templatePath = strExeFilePath + "\\templates\\" + forcedTemplate;
                ForceCreateNewProject(templatePath);
                return;
            }

            b_wizardNext.Visible = true;

            if (this._frmDiscover != null)
                this._frmDiscover.Close();

            LoadWizardForm();
        }
    }
}
