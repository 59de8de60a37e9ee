/*
 * Handles edits in the signals grid and the main menu. A value chosen in a combo box, or derived
 * from a double-clicked button cell, goes to ApplyChangesToSelectedRows. That method checks each
 * selected cell through mProject, writes back and recolours the rows that pass, and marks the tab
 * and the window caption unsaved through UpdateNeedSaveStatus. The menu handlers switch between
 * the tab view and the embedded wizard or welcome panels, save a binary configuration, and export
 * a project file built from three byte segments. Others import rows from spreadsheet or KNX grids
 * and switch the UI language. The state shared across these handlers is mProject, NeedSave,
 * selected, saveProjectPath, saveFileName and the embedded _frmWizard and _frmDiscover forms.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using QuameTix.Properties;
using QuameTix.Projects;
using JalvirixComm;
using MetroFramework;
using MetroFramework.Forms;
using MetroFramework.Controls;
using System.Reflection;
using QuameTix.Forms.Controls;
using QuameTix.JalvirixUtils;
using System.Drawing;

namespace QuameTix
{
    public partial class frmMain : MetroForm
    {
        #region Form Functions

        #region Core Project Functions
        /// <summary>
        /// Copies formattedValue into every selected cell, cell by cell, and re-validates each row
        /// through mProject. Rows that fail are painted with the error colour. Rows that pass are
        /// written into the project objects and take the project's colours. The combo box change
        /// handler and the button double-click handler both call this.
        /// </summary>
        private void ApplyChangesToSelectedRows(DataGridViewSelectedCellCollection selectedCells, object formattedValue)
        {
            // Above 200 cells the loop can take a while, so the wait cursor is set and DoEvents
            // lets the cursor change show before the loop starts.
            if (selectedCells.Count > 200)
            {
                Cursor.Current = Cursors.WaitCursor;
                Application.DoEvents();
            }

            foreach (DataGridViewCell ce in selectedCells)
            {

                // In a selection of several cells, a column that does not allow multi-change
                // stops the change at that cell; a single cell of such a column takes its value.
                // Cells before it stay changed, and the tab is still marked unsaved.
                if (selectedCells.Count > 1 && !mProject.ColumnAllowMultiChange(ce.ColumnIndex))
                {
                    UpdateNeedSaveStatus(ct_mainControlTab.SelectedTab, true);                    
                    // Returning here also skips the post-modification actions after the loop,
                    // because they only run when the loop completes.
                    return;
                }

                // Check if the row info is correct
                bool isOk = true;
                // Column 0 holds a 1-based row number, and subtracting 1 gives the project's
                // zero-based index (a value of 5 gives index 4). The project index therefore comes
                // from the row's own number, not from its grid position.
                int targetRowIndex = Convert.ToInt32(dgv_signals.Rows[ce.RowIndex].Cells[0].Value) - 1;
                // The source is always the row of the first selected cell, so every target cell is
                // checked against that same row.
                int sourceRowIndex = Convert.ToInt32(dgv_signals.Rows[selectedCells[0].RowIndex].Cells[0].Value) - 1;
                // When CheckThisValue refuses, the cell keeps its old value, but the row is still
                // re-checked and the tab is still marked unsaved below.
                if (mProject.CheckThisValue(sourceRowIndex, targetRowIndex, ce.ColumnIndex))
                {
                    ce.Value = formattedValue;
                }
                DataGridViewRow localDataRowEdit = null;
                // Any exception from CheckThisRow is swallowed and leaves localDataRowEdit null,
                // which the next test treats as a failed check, so the row gets the error colour.
                try
                {
                     localDataRowEdit = mProject.CheckThisRow(dgv_signals.Rows[ce.RowIndex], ref isOk, ce.ColumnIndex);
                }
                catch { }

                if (!isOk || localDataRowEdit == null)
                {
                    // This indexes the grid by ce.RowIndex, the grid position, so hidden rows do
                    // not shift which row is painted.
                    foreach (DataGridViewCell cell in dgv_signals.Rows[ce.RowIndex].Cells)
                        cell.Style.BackColor = Color.FromArgb(255, 163, 110); //Red color
                    UpdateNeedSaveStatus(ct_mainControlTab.SelectedTab, true);                    
                }
                else
                {
                    
                    // Only rows that pass the check reach the project objects, at the zero-based
                    // index derived from column 0.
                    mProject.UpdateObjectsFromRowInfo(dgv_signals.Rows[ce.RowIndex], targetRowIndex);
                    
                    // The colours are read after the update, so they reflect the values just
                    // written.
                    Color backGroudColor = mProject.GetRowBackColor(targetRowIndex);
                    Color foreGroundColor = mProject.GetRowForeColor(targetRowIndex);
                    foreach (DataGridViewCell cell in dgv_signals.Rows[ce.RowIndex].Cells)
                        cell.Style.BackColor = backGroudColor;
                    foreach (DataGridViewCell cell in dgv_signals.Rows[ce.RowIndex].Cells)
                        cell.Style.ForeColor = foreGroundColor;

                    UpdateSignalsCounter();

                    List<int> additionalVisible;
                    // Editing some columns requires other columns to be shown. The returned
                    // indexes are made visible and the column layout is saved so it persists.
                    if (mProject.RequireEnableColumns(ce.ColumnIndex, out additionalVisible))
                    {
                        foreach (int vis in additionalVisible)
                        {
                            dgv_signals.Columns[vis].Visible = true;
                        }
                        SaveColumnsConfiguration();
                    }

                    UpdateNeedSaveStatus(ct_mainControlTab.SelectedTab, true);
                }
            }

            // With at least one cell selected, the post actions run only when the
            // specific-controls panel holds a control, and its first control is passed as
            // Signals_Tab_Utils. A message box appears only when the post actions return true.
            // With nothing selected, only the counter is refreshed.
            if (selectedCells.Count > 0)
            {
                string message;
                if (fl_specific_controls != null && fl_specific_controls.Controls.Count > 0 && mProject.RowModificationPostActions(out message, (Signals_Tab_Utils)fl_specific_controls.Controls[0]))
                    MetroMessageBox.Show(Application.OpenForms[0], message, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                UpdateSignalsCounter();
            }

            Cursor.Current = Cursors.Default;
            Application.DoEvents();
        }


        /// <summary>
        /// With true, marks the given tab and the window caption as unsaved. With false, clears the
        /// marker from every tab and rebuilds the caption from saveFileName. NeedSave holds the
        /// overall state.
        /// </summary>
        private void UpdateNeedSaveStatus(TabPage tab, bool saveStatus)
        {
            if(saveStatus) {
                // The Contains test stops the marker repeating: "Signals" becomes "Signals *", and
                // a second call leaves it unchanged.
                if (!tab.Text.Contains("*"))
                    tab.Text += " *";
                // NeedSave makes the caption edit happen once: "proj - App" becomes "proj * -
                // App". Invalidate and Update then repaint the caption straight away.
                if (!NeedSave)
                {
                    Text = Text.Replace(" - " + JalvirixOem.ApplicationName, " * - " + JalvirixOem.ApplicationName);
                    Invalidate();
                    Update();
                    NeedSave = true;
                }      
            }
            else
            {
                foreach(TabPage t in ct_mainControlTab.TabPages)
                {
                    if (t.Text.Contains("*"))
                    {
                        // Drops the last two characters, which are the " *" appended above, so
                        // "Signals *" returns to "Signals".
                        t.Text = t.Text.Substring(0, t.Text.Length - 2);
                    }

                }
                // The caption is rebuilt from the saved file name, or from an empty string when
                // there is none.
                if(saveFileName != null)
                {
                    SetCaptionText(saveFileName);
                }else
                {
                    SetCaptionText("");
                }

                Invalidate();

                NeedSave = false;
            }
        }

        #endregion
        /// <summary>
        /// Sets up the combo box editing control each time the grid shows it. The grid reuses
        /// editing controls, so each handler is detached before it is attached, and a control never
        /// carries the same subscription twice.
        /// </summary>
        private void dgv_signals_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            ComboBox combo = e.Control as ComboBox;
            // Only genuine combo box editing controls are handled, not text box or check box
            // editors.
            if ((combo != null) && ((e.Control) as DataGridViewTextBoxEditingControl == null) && ((e.Control) as DataGridViewCheckBoxEditingControl == null))
            {
                combo.SelectedIndexChanged -= new EventHandler(DataGridComboBox_SelectedIndexChanged);
                combo.SelectedIndexChanged += new EventHandler(DataGridComboBox_SelectedIndexChanged);

                // The project decides which columns get the custom item drawing. Otherwise
                // GroupedComboBoxEditingControl uses variable owner-draw and other combos draw
                // normally. The custom handler is removed because a reused control may still carry
                // it from an earlier column.
                if (mProject.EnableCustomDGVComboBoxDrawItem(dgv_signals.CurrentCell.ColumnIndex))
                {
                    combo.DrawMode = DrawMode.OwnerDrawFixed;
                    combo.DrawItem -= new DrawItemEventHandler(DataGridComboBox_DrawItem);
                    combo.DrawItem += new DrawItemEventHandler(DataGridComboBox_DrawItem);
                }
                else
                {
                    if (combo.GetType() == typeof(GroupedComboBoxEditingControl))
                    {
                        combo.DrawMode = DrawMode.OwnerDrawVariable;
                    }
                    else
                    {
                        combo.DrawMode = DrawMode.Normal;
                    }
                    combo.DrawItem -= new DrawItemEventHandler(DataGridComboBox_DrawItem);
                }
            }

        }

        /// <summary>
        /// Draws the dropdown items only while the current cell is in the "DPT" column. Item text
        /// is read from that cell's Items list by index. Items without ".x" are indented by three
        /// spaces, so items containing ".x" stand flush left.
        /// </summary>
        private void DataGridComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            DataGridViewComboBoxCell cell1 = dgv_signals.CurrentRow.Cells["DPT"] as DataGridViewComboBoxCell;
            if (dgv_signals.CurrentCell.ColumnIndex != cell1.ColumnIndex)
                return;

            // The background is drawn before the index test, so an index of -1 (no item) still
            // gets a cleared background.
            e.DrawBackground();

            if (e.Index < 0)
                return;

            string text = cell1.Items[e.Index].ToString();
            if (text != null)
            {
                Brush brush;
                // Selected items use the highlight text brush; all others use the window text
                // brush.
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    var brush1 = SystemBrushes.Highlight;
                    brush = SystemBrushes.HighlightText;
                }
                else
                {
                    var brush1 = SystemBrushes.Window;
                    brush = SystemBrushes.WindowText;
                }
                if (!text.Contains(".x"))
                    e.Graphics.DrawString("   " + text, dgv_signals.Font, brush, e.Bounds);
                else
                    e.Graphics.DrawString(text, dgv_signals.Font, brush, e.Bounds);
            }
        }

        /// <summary>
        /// Applies the new combo text to every selected cell, but only when all selected cells
        /// share one column and the text differs from the current value of the edited row. After
        /// that, disabled rows are hidden again when the project asks for it.
        /// </summary>
        private void DataGridComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Identify the DataGridViewComboBoxEditingControl object.
            DataGridViewComboBoxEditingControl combo = sender as DataGridViewComboBoxEditingControl;
            if (combo == null)
                return;
            if (this.dgv_signals.SelectedCells.Count == 0)
                return;
            int selectedCellColIndex = dgv_signals.SelectedCells[0].ColumnIndex;
            // A selection spanning two or more columns is ignored, so a value is never copied into
            // a column it does not belong to.
            if (this.dgv_signals.SelectedCells.Cast<DataGridViewCell>().ToList().Exists(x => x.ColumnIndex != selectedCellColIndex))
                return;

            
            string editingControlNewColumnValue = combo.Text;
            // Comparing with the edited row's current value stops a no-change selection event from
            // re-running the whole update.
            if (dgv_signals.Rows[combo.EditingControlRowIndex].Cells[selectedCellColIndex].Value.ToString() == editingControlNewColumnValue)
                return;


            if (this.dgv_signals.SelectedCells.Count > 200)
            {
                Cursor.Current = Cursors.WaitCursor;
                Application.DoEvents();
            }

            ApplyChangesToSelectedRows(this.dgv_signals.SelectedCells, editingControlNewColumnValue);

            Cursor.Current = Cursors.Default;
            Application.DoEvents();

            if (mProject.HideDisabledRows)
            {
                ApplyHideDisabledSignals();
                // Hiding rows can remove the current cell and leave CurrentCell null, so focus
                // moves to the first displayed cell.
                if (dgv_signals.CurrentCell == null)
                    dgv_signals.CurrentCell = dgv_signals.FirstDisplayedCell;
            }
        }

        /// <summary>
        /// Stores the current selection in selected before the click changes it, but only when
        /// every selected cell is in one column. A mixed selection leaves selected as it was. An
        /// exception is logged and clears selected.
        /// </summary>
        private void dgv_signals_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (dgv_signals.SelectedCells.Count > 0)
            {
                int prevColumn = dgv_signals.SelectedCells[0].ColumnIndex;
                try
                {
                    foreach (DataGridViewCell dc in dgv_signals.SelectedCells)
                    {
                        if (prevColumn != dc.ColumnIndex)
                        {
                            // -1 marks a mixed selection, because real cell column indexes are
                            // never negative.
                            prevColumn = -1;
                            break;
                        }
                    }

                    if(prevColumn != -1)
                        selected = dgv_signals.SelectedCells;
                }
                catch (Exception ex)
                {
                    JalvirixLog.WriteError(ex);
                    selected = null;
                }
            }
        }


        #region MenuStrip Buttons

        /// <summary>
        /// While DHCP is checked, the IP, netmask and gateway boxes are disabled. Unchecking
        /// enables them again, and either way the current tab is marked unsaved.
        /// </summary>
        private void cb_configDHCP_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_configDHCP.Checked)
            {
                this.tb_configIP.Enabled = false;
                this.tb_configNetMask.Enabled = false;
                this.tb_configGateway.Enabled = false;
            }
            else
            {
                this.tb_configIP.Enabled = true;
                this.tb_configNetMask.Enabled = true;
                this.tb_configGateway.Enabled = true;
            }
            UpdateNeedSaveStatus(ct_mainControlTab.SelectedTab, true);
        }

        /// <summary>
        /// Asks for a target path and returns on an empty result. It then builds the XBL bytes from
        /// mProject and connectedDevice. Null or empty bytes show the error message and hide
        /// p_status. Otherwise the file is written and the generation check mark is shown.
        /// </summary>
        private void b_save_Click(object sender, EventArgs e)
        {
            string path = "";
            string result = FileUtils.SaveFileDialog("", FileUtils.EDialogFilter.BinaryFile, "Save file", true, "config_file");
            if (!String.IsNullOrEmpty(result))
                path = result;
            else
                return;

            // Create XBL file & save it
            byte[] xblArray = JalvirixXBL.GenerateXBLFile(mProject, connectedDevice);
            if (xblArray == null || xblArray.Length == 0)
            {
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_unableGenerateXBL, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                p_status.Visible = false;
                return;
            }
            else
            {
                // WriteAllBytes creates the file, or overwrites it if it exists.
                File.WriteAllBytes(path, xblArray);
                l_checkGeneration.Font = new System.Drawing.Font(l_checkGeneration.Font, (System.Drawing.FontStyle.Regular));
                pb_checkGeneration.Visible = true;
            }
        }

        /// <summary>
        /// Restores the tab view and the controls that ts_newProject_Click hides, and hides both
        /// welcome panels.
        /// </summary>
        private void b_back_Click(object sender, EventArgs e)
        {
            DisableWebBrowser();            
            ct_mainControlTab.Visible = true;
            pb_logoJalvirix.Visible = true;
            p_welcomePanel.Visible = false;
            p_welcomePanel2.Visible = false;
            l_connected.Visible = true;
            b_subConnect.Visible = true;
            ts_save.Enabled = true;
            p_connected.Visible = true;
            ms_generalMenu.Visible = true;
        }

        private void b_back_MouseEnter(object sender, EventArgs e)
        {
            // Swaps the back button image on hover; MouseLeave restores it.
            b_back.BackgroundImage = Properties.Resources.left_over;
        }

        private void b_back_MouseLeave(object sender, EventArgs e)
        {
            b_back.BackgroundImage = Properties.Resources.left;
        }

        /// <summary>
        /// When the tab view is visible, hides it and shows the welcome panels and back button.
        /// When it is hidden and a project path is set, restores the tab view. When it is hidden
        /// and the path is "", neither branch runs. The wizard is loaded in all cases.
        /// </summary>
        private void ts_newProject_Click(object sender, EventArgs e)
        {
            if (ct_mainControlTab.Visible == true)
            {
                ct_mainControlTab.Visible = false;
                pb_logoJalvirix.Visible = false;
                p_welcomePanel.Visible = true;
                p_welcomePanel2.Visible = true;
                l_connected.Visible = false;
                l_timeClock.Visible = false;
                b_subConnect.Visible = true;
                p_connected.Visible = false;
                b_back.Visible = true;
                l_started.Visible = false;
                ms_generalMenu.Visible = false;
            }
            else if(saveProjectPath != "")
            {
                ct_mainControlTab.Visible = true;
                pb_logoJalvirix.Visible = true;
                p_welcomePanel.Visible = false;
                p_welcomePanel2.Visible = false;
                l_connected.Visible = true;
                l_timeClock.Visible = true;
                b_subConnect.Visible = true;
                ts_save.Enabled = true;
                p_connected.Visible = true;
            }
            DisableWebBrowser();
            this.b_wizardNext.Visible = true;
            LoadWizardForm();
        }

        /// <summary>
        /// Embeds a single wizard form inside Panel2. A new one is built only when there is none or
        /// the old one is disposed; a live wizard is left as it is. Its EnableNextButton event is
        /// wired to EnableNextButton and its CreateProject event to b_wizardNext_Click.
        /// </summary>
        private void LoadWizardForm() {

            if (_frmWizard == null)
            {
                _frmWizard = new frmWizard();
                _frmWizard.EnableNextButton += EnableNextButton;
                _frmWizard.CreateProject += b_wizardNext_Click;
                
                // A Form must be non-top-level before it can be added to another control's
                // Controls collection.
                _frmWizard.TopLevel = false;

                // The wizard is 50 pixels shorter than Panel2, leaving that strip at the bottom
                // uncovered. The anchors then resize it together with the panel.
                _frmWizard.Size = new Size(splitContainerMain.Panel2.Size.Width, splitContainerMain.Panel2.Size.Height - 50);

                _frmWizard.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                            | AnchorStyles.Left)
                            | AnchorStyles.Right;
          
                splitContainerMain.Panel2.Controls.Add(_frmWizard);

                _frmWizard.Show();
            } else if (_frmWizard.IsDisposed)
            {
                _frmWizard = new frmWizard();
                _frmWizard.EnableNextButton += EnableNextButton;
                _frmWizard.CreateProject += b_wizardNext_Click;
                
                _frmWizard.TopLevel = false;

                _frmWizard.Size = new Size(splitContainerMain.Panel2.Size.Width, splitContainerMain.Panel2.Size.Height - 50);

                _frmWizard.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                            | AnchorStyles.Left)
                            | AnchorStyles.Right;

                splitContainerMain.Panel2.Controls.Add(_frmWizard);

                _frmWizard.Show();
            }
        }

        /// <summary>
        /// Embeds the discover form at the top-left of Panel2 at the panel's full size. A live
        /// instance is kept and only switched with SetFormMode, so updateFirmware is applied in
        /// both paths.
        /// </summary>
        private void LoadDiscoverForm(bool updateFirmware)
        {
            if (_frmDiscover == null || _frmDiscover.IsDisposed)
            {
                _frmDiscover = new frmDiscover(_mComm, updateFirmware);
                _frmDiscover.TopLevel = false;

                _frmDiscover.Size = new Size(splitContainerMain.Panel2.Size.Width, splitContainerMain.Panel2.Size.Height);

                _frmDiscover.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                            | AnchorStyles.Left)
                            | AnchorStyles.Right;

                _frmDiscover.CreateProject += CreateProjectFromDevice;

                splitContainerMain.Panel2.Controls.Add(_frmDiscover);
                _frmDiscover.Location = new Point(0, 0);

                _frmDiscover.Show();
            }
            else
            {
                _frmDiscover.SetFormMode(updateFirmware);
            }
        }

        /// <summary>
        /// The sender's ToString gives the project path. Args[0] says whether to update the
        /// project, and Args[1] holds the XBL bytes. Each load and save runs through Invoke on the
        /// form's thread.
        /// </summary>
        private void CreateProjectFromDevice(object sender, EventArgs e)
        {
            string path = sender.ToString();
            MyEventArgs myArgs = (MyEventArgs)e;
            bool updateProject = (bool)myArgs.Args[0];
            byte[] xblBytes = (byte[])myArgs.Args[1];

            NeedSave = false;

            bool projectLoaded = false;
            // Invoke waits for the delegate to finish, so projectLoaded already holds
            // LoadProject's result when it is tested.
            this.Invoke(new MethodInvoker(delegate { projectLoaded = LoadProject(path); }));
            if (!projectLoaded)
                return;

            // In update mode, the project info from the XBL bytes is merged into mProject, saved,
            // and reloaded from saveProjectPath. The final save then runs whether or not an update
            // happened.
            if (updateProject)
            {
                JalvirixXBL.UpdateProjectInfoFromXBL(xblBytes, ref mProject);
                this.Invoke(new MethodInvoker(delegate { SaveConfiguration(); }));
                this.Invoke(new MethodInvoker(delegate { LoadProject(saveProjectPath); }));
            }
            this.Invoke(new MethodInvoker(delegate { SaveConfiguration(); }));
        }
        #endregion
        #endregion

        /// <summary>
        /// WM_PARENTNOTIFY reaches the form on events in its child windows, such as a mouse click.
        /// While the form is not focused, that message activates it, so a click inside an embedded
        /// child brings the main window forward. base.WndProc always runs, so every message is
        /// still processed normally.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            int WM_PARENTNOTIFY = 0x0210;
            if (!Focused)
            {
                if (m.Msg == WM_PARENTNOTIFY)
                {
                    Activate();
                }
            }
            base.WndProc(ref m);
        }
        /// <summary>
        /// Entering column 7 stores the selection in selected whenever the number of selected cells
        /// is other than one.
        /// </summary>
        private void dgv_signals_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 7)
            {
                if (dgv_signals.SelectedCells.Count != 1)
                    selected = dgv_signals.SelectedCells;
            }
        }

        /// <summary>
        /// A RowIndex of -1 means a column header, and a ColumnIndex of -1 means the row header,
        /// which is skipped. The tooltip is hidden and cleared before the header's ToolTipText is
        /// set, so the previous column's text does not linger.
        /// </summary>
        private void dgv_signals_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != -1 && e.RowIndex == -1)
            {
                tt_signals.Hide(dgv_signals);
                tt_signals.RemoveAll();
                tt_signals.UseAnimation = false;
                tt_signals.SetToolTip(dgv_signals, dgv_signals.Columns[e.ColumnIndex].ToolTipText);
            }
        }

        private void dgv_signals_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != -1 && e.RowIndex == -1)
            {
                tt_signals.Hide(dgv_signals);
                tt_signals.RemoveAll();
            }
        }

        /// <summary>
        /// Double-clicking a button cell applies a value to the whole selection. This happens only
        /// when the selection is a single column, Ctrl is not held, and the project has no fixed
        /// flags. GetButtonValue derives that value from the clicked cell's current value.
        /// </summary>
        private void dgv_signals_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 &&
                dgv_signals.Columns[e.ColumnIndex] as DataGridViewButtonColumn != null)
            {
                var dgv = (DataGridView)sender;

                if (dgv_signals.SelectedCells.Count == 0)
                    return;
                int selectedCellColIndex = dgv_signals.SelectedCells[0].ColumnIndex;
                if (this.dgv_signals.SelectedCells.Cast<DataGridViewCell>().ToList().Exists(x => x.ColumnIndex != selectedCellColIndex))
                    return;
                if ((Control.ModifierKeys & Keys.Control) != 0)
                    return;

                if (!mProject.IsFixedFlags())
                {
                    string editingControlNewColumnValue = mProject.GetButtonValue(dgv_signals.Rows[e.RowIndex].Cells[e.ColumnIndex].Value, e.ColumnIndex);

                    ApplyChangesToSelectedRows(dgv_signals.SelectedCells, editingControlNewColumnValue);
                }

            }
        }

        private void ts_import_Click(object sender, EventArgs e)
        {
            LoadProjectFromUSBHost();
        }

        private void ts_exportUSBHost_Click(object sender, EventArgs e)
        {
            ExportUSBHostProject();
        }
        /// <summary>
        /// Saves the project first. With no project path, NeedSave is forced true so SaveProject
        /// does not skip the save. A failed save or a null path stops here. An empty dialog result
        /// writes nothing, but the failure message is still shown.
        /// </summary>
        private void ExportUSBHostProject()
        {
            if (String.IsNullOrEmpty(saveProjectPath))
                NeedSave = true;
            if (SaveProject() == false || saveProjectPath == null)
                return;

            Cursor.Current = Cursors.WaitCursor;
            Application.DoEvents();

            string pathToProject = "";
            string result = FileUtils.SaveFileDialog("", FileUtils.GetFilter(FileUtils.EDialogFilter.UsbMapsProject),"Save file", "", true);
                if (!String.IsNullOrEmpty(result))
                    pathToProject = result;

            bool result1 = false;
            Exception error = null;
            if (!string.IsNullOrEmpty(pathToProject))
            {
                byte[] externalBuffer = new byte[0];
                try
                {
                    if (GenerateProjectFileBytes(ref externalBuffer))
                    {
                        System.IO.File.WriteAllBytes(pathToProject, externalBuffer);
                        result1 = true;
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
            }

            // Errors from building or writing the file are logged, and the failure message
            // follows.
            if (error != null)
            {
                JalvirixLog.WriteError(error);
                Cursor.Current = Cursors.Default;
                result1 = false;
            }
            if (result1)
                MetroMessageBox.Show(this, Properties.Resources.message_USBExportOK, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MetroMessageBox.Show(this, Properties.Resources.message_USBExportNOK, "", MessageBoxButtons.OK, MessageBoxIcon.Information);

        }
        /// <summary>
        /// Concatenates the XBL bytes, a header and the compressed project into one buffer. Sizes
        /// of 1000, 64 and 5000 give 6064 bytes, with the header at offset 1000 and the project at
        /// offset 1064. allBytes is replaced only on success. Each failure shows a message and
        /// returns false.
        /// </summary>
        private bool GenerateProjectFileBytes(ref byte[] allBytes)
        {
            try
            {

                byte[] xblArray = JalvirixXBL.GenerateXBLFile(mProject, connectedDevice);
                if (xblArray == null || xblArray.Length == 0)
                {
                    MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_unableGenerateXBL, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }                

                byte[] compressedProject = JalvirixXBL.CompressProjectFile(saveProjectPath, saveFileName);
                // The header is built from the compressed bytes, so compression must run first.
                byte[] headerArray = ProjectUtils.GenerateProjectZIPHeader(mProject, compressedProject);

                allBytes = new byte[xblArray.Length + headerArray.Length + compressedProject.Length];

                Buffer.BlockCopy(xblArray, 0, allBytes, 0, xblArray.Length);
                Buffer.BlockCopy(headerArray, 0, allBytes, xblArray.Length, headerArray.Length);
                Buffer.BlockCopy(compressedProject, 0, allBytes, xblArray.Length + headerArray.Length, compressedProject.Length);

                return true;
            }
            catch(Exception e)
            {
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_unableGenerateXBL, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                JalvirixLog.WriteError("Error generating USB ProjectFile: " + e.Message, 0);
                return false;
            }
        }



        /// <summary>
        /// Opens the import dialog. On OK, the first source grid holding data wins, checked in the
        /// order spreadsheet, KNX ESF, then KNXPROJ. If none holds data, the method returns before
        /// the post actions and the unsaved marker, and also skips focusing the grid.
        /// </summary>
        private void b_import_Click(object sender, EventArgs e)
        {
          
            frmImport f = new frmImport(dgv_signals, mProject.GetInternalPrefix(), mProject.GetExternalPrefix(), mProject);
            f.StartPosition = FormStartPosition.CenterParent;
            if (f.ShowDialog(this) == DialogResult.OK)
            {
                //Si es de EXCEL
                if (f.dgv_excel != null && f.dgv_excel.ColumnCount > 0 && f.dgv_excel.RowCount > 0)
                {

                    mProject.PopulateProjectFromDataGridView(f.dgv_excel, f.rb_addAtTheEnd.Checked);

                } //Si es de KNX
                else if (f.dgv_knxESF != null && f.dgv_knxESF.ColumnCount > 0 && f.dgv_knxESF.RowCount > 0)
                {
                    // The ESF and KNXPROJ imports share one method and differ only in the final
                    // flag, true for ESF and false for KNXPROJ. Only the spreadsheet import takes
                    // the add-at-the-end choice.
                    mProject.PopulateProjectFromKNXDataGridView(f.dgv_knxESF, f.exportMode, f.useGPName, f.useGSName, f.useGAName, f.useObjectName, f.separator, true);
                } //Si es de KNXPROJ
                else if (f.dgv_knxPROJ != null && f.dgv_knxPROJ.ColumnCount > 0 && f.dgv_knxPROJ.RowCount > 0)
                {
                    mProject.PopulateProjectFromKNXDataGridView(f.dgv_knxPROJ, f.exportMode, f.useGPName, f.useGSName, f.useGAName, f.useObjectName, f.separator, false);
                }

                else
                    return;

                string message;
                // After an import, the same post actions as for grid edits run, and their message
                // is shown when they return true.
                if (mProject.RowModificationPostActions(out message, (Signals_Tab_Utils)fl_specific_controls.Controls[0]))
                    MetroMessageBox.Show(Application.OpenForms[0], message, "", MessageBoxButtons.OK, MessageBoxIcon.Information);

                UpdateNeedSaveStatus(ct_mainControlTab.SelectedTab, true);
            }
            dgv_signals.Focus();
        }

        private void ts_close_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Switches the UI to "en". Every language item's image is then cleared before the check
        /// image is set on this item, so only the chosen language shows a check.
        /// </summary>
        private void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {                     
            ChangeLanguage("en");
            // Each drop-down item is cast to ToolStripMenuItem as the loop runs.
            foreach(ToolStripMenuItem i in languageToolStripMenuItem.DropDownItems)
            {
                i.Image = null;
            }

            englishToolStripMenuItem.Image = IntesisImages.ConvertImageByOem(Properties.Resources.check_JALVIRIX, true);
        }

        private void españolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            // Same steps as the English item, with code "es".
            ChangeLanguage("es");
            foreach (ToolStripMenuItem i in languageToolStripMenuItem.DropDownItems)
            {
                i.Image = null;
            }

            españolToolStripMenuItem.Image = IntesisImages.ConvertImageByOem(Properties.Resources.check_JALVIRIX, true);
        }

        private void chineseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same steps, with code "zh".
            ChangeLanguage("zh");
            foreach (ToolStripMenuItem i in languageToolStripMenuItem.DropDownItems)
            {
                i.Image = null;
            }

            chineseToolStripMenuItem.Image = IntesisImages.ConvertImageByOem(Properties.Resources.check_JALVIRIX, true);
        }

        private void rusoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same steps, with code "ru".
            ChangeLanguage("ru");

            foreach (ToolStripMenuItem i in languageToolStripMenuItem.DropDownItems)
            {
                i.Image = null;
            }

            rusoToolStripMenuItem.Image = IntesisImages.ConvertImageByOem(Properties.Resources.check_JALVIRIX, true);
        }

        private void francesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same steps, with code "fr".
            ChangeLanguage("fr");
            foreach (ToolStripMenuItem i in languageToolStripMenuItem.DropDownItems)
            {
                i.Image = null;
            }

            francesToolStripMenuItem.Image = IntesisImages.ConvertImageByOem(Properties.Resources.check_JALVIRIX, true);
        }

        private void alemanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same steps, with code "de".
            ChangeLanguage("de");
            foreach (ToolStripMenuItem i in languageToolStripMenuItem.DropDownItems)
            {
                i.Image = null;
            }

            alemanToolStripMenuItem.Image = IntesisImages.ConvertImageByOem(Properties.Resources.check_JALVIRIX, true);
        }

        private void polacoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same steps, with code "pl".
            ChangeLanguage("pl");
            foreach (ToolStripMenuItem i in languageToolStripMenuItem.DropDownItems)
            {
                i.Image = null;
            }

            polacoToolStripMenuItem.Image = IntesisImages.ConvertImageByOem(Properties.Resources.check_JALVIRIX, true);
        }

        /// <summary>
        /// Every column resize is handed to dgv_signals_Invalidate.
        /// </summary>
        private void dgv_signals_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            dgv_signals_Invalidate();
        }
    }
}
