/*
 * Edits a working set of BACnet trend logs in a modal dialog: the left list holds trend log names
 * and the right pane shows the settings and object table of the one selected. Edits stay in the
 * pane until a dirty flag (needSaveTL) causes saveCurrentTLSelection to rebuild the entry at
 * selectedTLIndex from the controls, which happens on selection change, save, removal, name leave,
 * instance validation and object add. LoadTLConfiguration goes the other way, filling the controls
 * from the list, after which callers clear the flag because filling controls fires change
 * handlers. Save closes with OK only when every trend log has at least one object.
 */
using QuameTix.JalvirixUtils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MetroFramework;
using QuameTix.Properties;

namespace QuameTix.Protocols.BAC.Internal
{
    public partial class frmTrendLogs : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Set by the change hook installed in Load; only read by the Escape handler to decide
        /// whether to ask before closing.
        /// </summary>
        private bool formModified;
        /// <summary>
        /// The form's own list, built in the constructor, which callers can read back after the
        /// dialog returns.
        /// </summary>
        public List<BacTrendLog> _trendLogsArray;
        /// <summary>
        /// Shared with the caller; object table rows store ConfigID + 1 and the code turns that
        /// back into an index here by subtracting one.
        /// </summary>
        private List<BACNetSrvObject> _bacObjectsArray;
        private int _maxlengthname;
        /// <summary>
        /// True when the right pane may differ from _trendLogsArray[selectedTLIndex]; set by most
        /// input handlers and cleared after a save or reload.
        /// </summary>
        private bool needSaveTL = false;
        /// <summary>
        /// Index in _trendLogsArray of the trend log whose values the right pane currently shows.
        /// </summary>
        private int selectedTLIndex;

        /// <summary>
        /// CreateTrendLog refuses to add once this many trend logs exist.
        /// </summary>
        const int MAX_TL = 5;
        /// <summary>
        /// Passed to the object selection dialog as its limit.
        /// </summary>
        const int MAX_OBJECTS = 10;

        /// <summary>
        /// Constructor for the trend logs edit form
        /// </summary>
        /// <param name="tlArray">Trend logs to be edited</param>
        /// <param name="objects">BACnet objects that can be added to a trend log</param>
        /// <param name="maxNameLength">Maximum length of a trend log name</param>
        public frmTrendLogs(List<BacTrendLog> tlArray, List<BACNetSrvObject> objects, int maxNameLength)
        {
            this.Owner = Program.GetMainForm();
            
            // A new list is filled, so adding or removing trend logs here does not change the
            // caller's list.
            _trendLogsArray = new List<BacTrendLog>();
            foreach (BacTrendLog tl in tlArray)
            {
                _trendLogsArray.Add(new BacTrendLog(tl));
            }
            _bacObjectsArray = objects;
            _maxlengthname = maxNameLength;
            // Field assignments run before InitializeComponent, so the loaded values are ready for
            // the Load handler.
            InitializeComponent();

            // Uses the form Name set by InitializeComponent, so this must stay after it.
            JalvirixAnalytics.TrackScreen(this.Name);
        }
 
        /// <summary>
        /// Sets the custom tooltips of the frmTrendLogs form widgets
        /// </summary>
        private void SetCustomTooltips()
        {
            //  widgets tooltips
            tt_trendLogs.SetToolTip(b_addTrendLog, Resources.tooltip_trendLog_b_addTrendLog);
            // These calls replace the tooltip texts that InitializeComponent read from the form
            // resources.
            tt_trendLogs.SetToolTip(b_removeTrendLog, Resources.tooltip_trendLog_b_removeTrendLog);
            tt_trendLogs.SetToolTip(tb_trendLogName, Resources.tooltip_trendLog_name);
            tt_trendLogs.SetToolTip(nb_trendLogInstance, Resources.tooltip_trendLog_instance);
            tt_trendLogs.SetToolTip(cb_trendMode, Resources.tooltip_trendLog_mode);
            tt_trendLogs.SetToolTip(nb_trendLogInterval, Resources.tooltip_trendLog_interval);
            tt_trendLogs.SetToolTip(nb_COVIncrement, Resources.tooltip_trendLog_cov);
            tt_trendLogs.SetToolTip(cb_trendLogEnabled, Resources.tooltip_trendLog_enabled);
            tt_trendLogs.SetToolTip(cb_trendLogStopFull, Resources.tooltip_trendLog_stopFull);
            tt_trendLogs.SetToolTip(rb_trendLogAlways, Resources.tooltip_trendLog_timeRange);
            tt_trendLogs.SetToolTip(rb_trendLogRange, Resources.tooltip_trendLog_timeRange);
            tt_trendLogs.SetToolTip(b_addObjects, Resources.tooltip_trendLog_b_addObjects);
            tt_trendLogs.SetToolTip(b_deleteObject, Resources.tooltip_trendLog_b_deleteObject);
            tt_trendLogs.SetToolTip(b_save, Resources.tooltip_b_save);
            tt_trendLogs.SetToolTip(b_cancel, Resources.tooltip_b_cancel);
            //  time selector tooltip
            tt_trendLogs.SetToolTip(dtp_startTime, Resources.tooltip_trengLog_startTime);
            // The resource names for the two time pickers are spelled trengLog and must stay as
            // they are.
            tt_trendLogs.SetToolTip(dtp_stopTime, Resources.tooltip_trengLog_endTime);
        }

        /// <summary>
        /// Runs on the form Load event despite its name; it fills the list, shows either the first
        /// trend log or the empty panel, and then hooks change tracking.
        /// </summary>
        private void frmCalendars_Load(object sender, EventArgs e)
        {
            // Manage the TAB order of the widgets
            TabOrderManager tabOrderManager = new TabOrderManager(this);
            // Tab order is computed from the control layout once at load.
            tabOrderManager.SetTabOrder();

            // Changes the DataGridViewMode highlight color
            dgv_BACObjects.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            dgv_BACObjects.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;

            // Set the tooltips of the frmTrendLogs form wigets
            SetCustomTooltips();

            // Overrides the MaxLength of 32 set in the designer with the limit passed to the
            // constructor.
            tb_trendLogName.MaxLength = _maxlengthname;
            // Set initial state of right pane: it is empty with no trendlogs configured
            p_TrendLogEmpty.Location = p_trendLog.Location;

            // Display on the graphical interface the trendLogs configurd 
            lb_trendLogs.Items.Clear();
            // List positions match _trendLogsArray positions, which every handler relies on when
            // it uses SelectedIndex as an array index.
            foreach (BacTrendLog tl in _trendLogsArray)
            {
                lb_trendLogs.Items.Add(tl.Name);
            }

            // Shows the first trendLog if it exists; if not, shows the empty page (p_empty)
            if (lb_trendLogs.Items.Count > 0)
            {
                p_trendLog.Visible = true;
                p_TrendLogEmpty.Visible = false;
                // Setting the index fires lb_trendLogs_SelectedIndexChanged, which loads the first
                // trend log into the pane.
                lb_trendLogs.SelectedIndex = 0;
            }
            else
            {
                p_trendLog.Visible = false;
                p_TrendLogEmpty.Visible = true;
            }

            // Changes the form instatiation creating events for changed objects in the Trendlog Window            
            CommonUtils.EventsChangedOnForm(this, InputControls_OnChange);
            // Reset after the hook so that changes made while loading the first trend log do not
            // count as user edits.
            formModified = false;
        }

        private void InputControls_OnChange(object sender, EventArgs e)
        {
            formModified = true;
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            // Leaves _trendLogsArray as the user left it; the caller decides what to do with it
            // based on this result.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void b_save_Click(object sender, EventArgs e)
        {
            if (needSaveTL)
            {
                // Pending pane edits are written back first so the object check below sees the
                // current table.
                saveCurrentTLSelection(selectedTLIndex);
            }

            foreach (BacTrendLog tl in _trendLogsArray)
            {
                // A trend log with an empty object list blocks saving; the dialog stays open.
                if (tl.ObjectIdList.Count == 0)
                {
                    MetroMessageBox.Show(TopLevelControl, Resources.message_bacTLAddObj, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Writes the previous trend log back before loading the new one, so switching in the list
        /// never loses edits.
        /// </summary>
        private void lb_trendLogs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (needSaveTL)
            {
                saveCurrentTLSelection(selectedTLIndex);
            }

            LoadTLConfiguration(lb_trendLogs.SelectedIndex);
            // The index is stored after loading, so a save that fires while controls fill still
            // targets the old entry.
            selectedTLIndex = lb_trendLogs.SelectedIndex;
            // Loading the controls fires TextChanged and ValueChanged handlers that set the flag;
            // clearing it here marks the pane as matching the array.
            needSaveTL = false;
        }

        /// <summary>
        /// Save the visualization configuration status of the TRENDLOG
        /// </summary>
        /// <param name="saveIndex">Trendlog ID selected</param>
        private void saveCurrentTLSelection(int saveIndex)
        {
            // Builds a fresh BacTrendLog from the controls and replaces the list entry at
            // selectedTLIndex.
            BacTrendLog trendLog = new BacTrendLog();
            trendLog.Name = tb_trendLogName.Text;
            trendLog.BacInstance = (int)nb_trendLogInstance.Value;
            trendLog.ObjectIdList = new List<int>();
            string binaryNumber;
            foreach (DataGridViewRow row in dgv_BACObjects.Rows)
            {
                // Column 0 holds ConfigID + 1, so subtracting one gives the position in
                // _bacObjectsArray; with ConfigID 4 the cell shows 5 and index 4 is read.
                int index = Convert.ToInt32(row.Cells[0].Value.ToString()) - 1;
                trendLog.ObjectIdList.Add(_bacObjectsArray[index].ObjectID);
            }

            // Two or more objects give the TL_M type, zero or one gives TL_S, so the type follows
            // the table on every save.
            if (trendLog.ObjectIdList.Count > 1)
            {
                trendLog.TypeIndex = BacnetType.TL_M;
            }
            else
            {
                trendLog.TypeIndex = BacnetType.TL_S;
            }

            // Appending 22 zeros to the type's binary digits shifts it left by 22 bits, leaving
            // the low 22 bits for the instance as in a BACnet object identifier; a type value of 2
            // gives "10" plus 22 zeros = 8388608, and instance 5 makes ObjectId 8388613.
            binaryNumber = Convert.ToString((int)trendLog.TypeIndex, 2);
            binaryNumber += "0000000000000000000000";
            trendLog.ObjectId = Convert.ToInt32(binaryNumber, 2) + trendLog.BacInstance;

            trendLog.Enabled = cb_trendLogEnabled.Checked;
            trendLog.AlwaysValid = rb_trendLogAlways.Checked;
            trendLog.StartTime = dtp_startTime.Value;
            trendLog.StopTime = dtp_stopTime.Value;
            // The combo box position is stored directly as the trend mode number, so item order in
            // the resources defines the mode values.
            trendLog.TrendMode = cb_trendMode.SelectedIndex;
            trendLog.Interval = (int)nb_trendLogInterval.Value;
            trendLog.CovIncrement = (float)nb_COVIncrement.Value;
            trendLog.StopWhenFull = cb_trendLogStopFull.Checked;
            _trendLogsArray[selectedTLIndex] = trendLog;
        }

        /// <summary>
        /// Fills every pane control from the entry at selectedIndex; the change handlers these
        /// assignments fire set needSaveTL, which callers clear afterwards.
        /// </summary>
        private void LoadTLConfiguration(int selectedIndex)
        {
            tb_trendLogName.Text = _trendLogsArray[selectedIndex].Name;
            nb_trendLogInstance.Value = _trendLogsArray[selectedIndex].BacInstance;
            cb_trendLogEnabled.Checked = _trendLogsArray[selectedIndex].Enabled;
            if (_trendLogsArray[selectedIndex].AlwaysValid)
            {
                rb_trendLogAlways.Checked = true;
            }
            else
            {
                rb_trendLogRange.Checked = true;
            }
            // Both picker values are assigned as stored, with no check that the start is before
            // the stop.
            dtp_startTime.Value = _trendLogsArray[selectedIndex].StartTime;
            dtp_stopTime.Value = _trendLogsArray[selectedIndex].StopTime;
            cb_trendMode.SelectedIndex = _trendLogsArray[selectedIndex].TrendMode; 
            nb_trendLogInterval.Value = (decimal)_trendLogsArray[selectedIndex].Interval;
            nb_COVIncrement.Value = (decimal)_trendLogsArray[selectedIndex].CovIncrement;
            cb_trendLogStopFull.Checked = _trendLogsArray[selectedIndex].StopWhenFull;

            // replace is true, so the table is cleared and rebuilt; in mode 1 only the first found
            // object is shown.
            AddPointsToTable(_trendLogsArray[selectedIndex].ObjectIdList, true, _trendLogsArray[selectedIndex].TrendMode);
        }

        private void b_addTrendLog_Click(object sender, EventArgs e)
        {
            // Nothing changes when the limit is reached.
            if (!CreateTrendLog())
                return;
            lb_trendLogs.Items.Clear();
            foreach (BacTrendLog tl in _trendLogsArray)
            {
                lb_trendLogs.Items.Add(tl.Name);
            }
            // The new trend log is last in the list; selecting it saves the previous one and loads
            // the new one.
            lb_trendLogs.SelectedIndex = _trendLogsArray.Count - 1;
            p_trendLog.Visible = true;
            p_TrendLogEmpty.Visible = false;
        }

        private bool CreateTrendLog()
        {
            if (_trendLogsArray.Count >= MAX_TL)
            {
                MetroMessageBox.Show(TopLevelControl, Resources.message_maxTL, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            BacTrendLog trendLog = new BacTrendLog();

            // The number is the count before adding, so with two existing trend logs the new name
            // is "Trend Log 2".
            trendLog.Name = "Trend Log " + _trendLogsArray.Count.ToString();
            int actualOffset = 0;
            // The next instance is obtained from the helper starting at offset 0 and the existing
            // trend logs.
            trendLog.BacInstance = JalvirixBACnet.GetNextBACInstance(actualOffset, _trendLogsArray);
            trendLog.TypeIndex = BacnetType.TL_S;
            string binaryNumber = Convert.ToString((int)trendLog.TypeIndex, 2);
            // complete to 32 bits with 0s
            binaryNumber += "0000000000000000000000";
            trendLog.ObjectId = Convert.ToInt32(binaryNumber, 2) + trendLog.BacInstance;

            // New trend logs start enabled, always valid, in mode 0 with an interval of 300, and
            // with an empty object list that must be filled before Save is accepted.
            trendLog.Enabled = true;
            trendLog.AlwaysValid = true;
            trendLog.StartTime = DateTime.Now;
            trendLog.StopTime = DateTime.Now.AddDays(1);
            trendLog.TrendMode = 0;
            trendLog.Interval = 300;
            trendLog.CovIncrement = 0;
            trendLog.StopWhenFull = true;
            trendLog.ObjectIdList = new List<int>();

            _trendLogsArray.Add(trendLog);
            return true;
        }

        private void b_removeTrendLog_Click(object sender, EventArgs e)
        {
            if (lb_trendLogs.SelectedItem != null)
            {
                // Kept because clearing and refilling the list resets its selection.
                int previousIndex = lb_trendLogs.SelectedIndex;

                // first save current selecion
                if (needSaveTL)
                {
                    saveCurrentTLSelection(selectedTLIndex);
                }
                // Cleared so that the selection changes triggered below do not write the pane back
                // over another trend log after the removal shifts the indices.
                needSaveTL = false;
                // delete selected trend log
                DeleteTrendLog(lb_trendLogs.SelectedIndex);

                // display TL list of names
                lb_trendLogs.Items.Clear();
                foreach (BacTrendLog tl in _trendLogsArray)
                {
                    lb_trendLogs.Items.Add(tl.Name);
                }

                // Selects the trend log above the removed one, or the new first one when the first
                // was removed; with none left nothing is selected.
                if (previousIndex > 0)
                {
                    lb_trendLogs.SelectedIndex = previousIndex - 1;
                }
                else if (lb_trendLogs.Items.Count > 0)
                {
                    lb_trendLogs.SelectedIndex = 0;
                }

                // The empty panel replaces the editor when the last trend log is gone.
                if (_trendLogsArray.Count == 0)
                {
                    p_trendLog.Visible = false;
                    p_TrendLogEmpty.Visible = true;
                }
                else
                {
                    p_trendLog.Visible = true;
                    p_TrendLogEmpty.Visible = false;
                }
            }
        }

        private void DeleteTrendLog(int tlIndex)
        {
            _trendLogsArray.RemoveAt(tlIndex);
        }

        /// <summary>
        /// Writes the pane back, reloads it, and rebuilds the list so a renamed trend log shows its
        /// new name in the list at the same position.
        /// </summary>
        private void tb_trendLogName_Leave(object sender, EventArgs e)
        {
            saveCurrentTLSelection(selectedTLIndex);
            LoadTLConfiguration(lb_trendLogs.SelectedIndex);
            selectedTLIndex = lb_trendLogs.SelectedIndex;

            lb_trendLogs.Items.Clear();
            foreach (BacTrendLog tl in _trendLogsArray)
            {
                lb_trendLogs.Items.Add(tl.Name);
            }
            // Reselecting fires the selection handler again, which saves and reloads the same
            // entry before the flag is cleared below.
            lb_trendLogs.SelectedIndex = selectedTLIndex;
            needSaveTL = false;
        }

        /// <summary>
        /// Shared handler wired in the designer to the name text, numeric boxes and check boxes; it
        /// only marks the pane dirty.
        /// </summary>
        private void TextBoxChanged(object sender, EventArgs e)
        {
            needSaveTL = true;
        }

        /// <summary>
        /// Runs only after nb_trendLogInstance_Validating accepted the value, so an instance that
        /// is out of range or duplicated is never stored.
        /// </summary>
        private void nb_trendLogInstance_Validated(object sender, EventArgs e)
        {
            saveCurrentTLSelection(selectedTLIndex);
        }

        private void cb_trendMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            needSaveTL = true;
            // Mode 0 uses only the interval box, mode 1 (COV) only the increment box, and any
            // other mode neither.
            if (cb_trendMode.SelectedIndex == 0)
            {
                nb_trendLogInterval.Enabled = true;
                nb_COVIncrement.Enabled = false;
            }
            else if (cb_trendMode.SelectedIndex == 1)
            {
                nb_trendLogInterval.Enabled = false;
                nb_COVIncrement.Enabled = true;
            }
            else
            {
                nb_trendLogInterval.Enabled = false;
                nb_COVIncrement.Enabled = false;
            }
        }

        private void dtp_startTime_ValueChanged(object sender, EventArgs e)
        {
            needSaveTL = true;
        }

        private void dtp_stopTime_ValueChanged(object sender, EventArgs e)
        {
            needSaveTL = true;
        }

        private void b_addObjects_Click(object sender, EventArgs e)
        {
            // The current trend log's object list goes to the selection dialog along with TL_S,
            // MAX_OBJECTS and an empty list.
            using (frmTrendLogObjectSelect frmTLOS = new frmTrendLogObjectSelect(_bacObjectsArray,
                _trendLogsArray[selectedTLIndex].ObjectIdList, BacnetType.TL_S, MAX_OBJECTS, new List<int>()))
            {
                frmTLOS.ShowDialog();
                if (frmTLOS.DialogResult == DialogResult.OK)
                {
                    if (frmTLOS.SelectedPoints != null)
                    {
                        // replace is false, so selected points are appended to the rows already
                        // shown; in mode 1 nothing is added if a row exists.
                        AddPointsToTable(frmTLOS.SelectedPoints, false, cb_trendMode.SelectedIndex);
                        // Saving right away rebuilds ObjectIdList from the table, so the list
                        // passed to the next selection dialog includes these objects.
                        saveCurrentTLSelection(selectedTLIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Appends one row per known object ID with its position (ConfigID + 1), name,
        /// "type-number-type-name" and instance; IDs not found in _bacObjectsArray are skipped.
        /// </summary>
        private void AddPointsToTable(List<int> _selectedPoints, bool replace, int trendMode)
        {
            if (replace)
            {
                dgv_BACObjects.Rows.Clear();
            }
            foreach (int objectID in _selectedPoints)
            {
                // In mode 1 the table holds at most one row: once a row exists the method returns,
                // skipping the sort and the flag set below.
                if ((trendMode == 1) && (dgv_BACObjects.Rows.Count >= 1))   // COV && max 1 objects => do not add more
                {
                    return;
                }
                DataGridViewRow row = new DataGridViewRow();
                DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();

                if (_bacObjectsArray.Exists(x => x.ObjectID == objectID))
                {
                    BACNetSrvObject bacnetObject = new BACNetSrvObject(_bacObjectsArray.Find(x => x.ObjectID == objectID));
                    cell.Value = bacnetObject.ConfigID + 1;
                    row.Cells.Add(cell);

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = bacnetObject.Name;
                    row.Cells.Add(cell);

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = ((int)bacnetObject.TypeIndex).ToString() + "-" + JalvirixBACnet.GetStringFromBacType(bacnetObject.TypeIndex);
                    row.Cells.Add(cell);

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = bacnetObject.BacInstance.ToString();
                    row.Cells.Add(cell);

                    dgv_BACObjects.Rows.Add(row);
                }
                needSaveTL = true;
            }
            // The first column holds int values, so rows sort numerically by object position.
            dgv_BACObjects.Sort(dgv_BACObjects.Columns[0], ListSortDirection.Ascending);
            needSaveTL = true;
        }

        private void b_deleteObject_Click(object sender, EventArgs e)
        {
            DeleteSelectedObjects(dgv_BACObjects.SelectedRows);
        }

        /// <summary>
        /// Removes each selected object both from the stored ObjectIdList and from the table, so
        /// the two stay in step without waiting for a save.
        /// </summary>
        private void DeleteSelectedObjects(DataGridViewSelectedRowCollection selectedRows)
        {
            foreach (DataGridViewRow row in selectedRows)
            {
                // Same ConfigID + 1 mapping as in saveCurrentTLSelection, used to find the object
                // ID to remove.
                int index = Convert.ToInt32(row.Cells[0].Value) - 1;
                _trendLogsArray[selectedTLIndex].ObjectIdList.Remove(_bacObjectsArray[index].ObjectID);
                dgv_BACObjects.Rows.Remove(row);
            }
        }

        private void nb_trendLogInstance_Validating(object sender, CancelEventArgs e)
        {
            int auxRef = (int)(((NumericBoxEx)sender).Value);
            // 4194303 is the largest value that fits in 22 bits, the instance part of the ObjectId
            // built in saveCurrentTLSelection.
            if (auxRef < 0 || auxRef > 4194303)
            {
                MetroMessageBox.Show(this, Resources.message_rangeBacInstance, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
                return;
            }

            // check instance duplicity
            for (int i = 0; i < _trendLogsArray.Count; i++)
            {
                // Every other trend log with the same instance cancels validation, and the message
                // is shown once for each match.
                if (_trendLogsArray[i].BacInstance == nb_trendLogInstance.Value &&
                    i != lb_trendLogs.SelectedIndex)
                {
                    e.Cancel = true;
                    MetroMessageBox.Show(Application.OpenForms[0], Resources.message_bac_instanceDuplicated, "", 
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void cb_trendMode_Validating(object sender, CancelEventArgs e)
        {
            // Mode 1 (COV) is refused while the table has more than one row, since
            // AddPointsToTable keeps such a trend log to a single object.
            if ((cb_trendMode.SelectedIndex == 1) && (dgv_BACObjects.Rows.Count > 1))   // COV && points configured
            {
                MetroMessageBox.Show(this, Resources.message_trendModeCOVInvalid, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
            }
        }

        private void rb_trendLogAlways_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_trendLogAlways.Checked)
            {
                // The start and stop pickers are only shown when the range option is chosen.
                p_validTimeRange.Visible = false;
            }
            else
            {
                p_validTimeRange.Visible = true;
            }
            needSaveTL = true;
        }

        private void tb_trendLogName_Validating(object sender, CancelEventArgs e)
        {
            // verify trendlog name duplicity
            for (int i = 0; i < _trendLogsArray.Count; i++)
            {
                // Names are compared exactly, so names differing only in letter case are both
                // accepted.
                if (_trendLogsArray[i].Name == tb_trendLogName.Text &&
                    i != lb_trendLogs.SelectedIndex)
                {
                    e.Cancel = true;
                    MetroMessageBox.Show(Application.OpenForms[0], Resources.message_bac_TLDuplicated, "", 
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Wired to both pickers, so leaving either one with start later than stop keeps focus
        /// there.
        /// </summary>
        private void dtp_startTime_Validating(object sender, CancelEventArgs e)
        {
            if (dtp_startTime.Value > dtp_stopTime.Value)
            {
                MetroMessageBox.Show(TopLevelControl, Resources.message_bac_TLInvalidTime, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// KeyPreview is set in the designer, so Escape reaches this handler even when a child
        /// control has focus.
        /// </summary>
        private void frmTrendLogs_KeyDown(object sender, KeyEventArgs e)
        {
            // close window key - escape (no modifiers - shift, ctrl, alt, ...)
            if ((e.KeyCode == Keys.Escape) && (e.Modifiers == Keys.None))
            {
                // With any change since load, the user must confirm before the dialog closes with
                // Cancel.
                if (formModified)
                {
                    if (MetroMessageBox.Show(TopLevelControl, Resources.message_closeForm, "",
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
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
