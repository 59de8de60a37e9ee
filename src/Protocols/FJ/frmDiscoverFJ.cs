/*
 * Runs a dialog that scans a bus for air units over a shared V6CommObject and turns the units the
 * user keeps into a list of FjAirUnit for the caller. Start sends a BUSSCAN command, and a 500 ms
 * background watcher stops the scan if no OK reply has switched it on by then. InfoReceived, fed
 * by the comm object's NewCommMessage event, parses REFR lines into _discoveredUnits and moves the
 * progress bar on STATUS lines; on END it filters the units and fills the grid. The flags
 * startingScan and isScanning are shared by the UI thread, the watcher and the message handler,
 * whose control changes go through the Invoke helpers. Save sorts the checked units into _airUnits
 * and checks the indoor and outdoor limits, while Cancel, also reached by Escape, sets both lists
 * to null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using MetroFramework;
using MetroFramework.Forms;
using System.Text.RegularExpressions;
using JalvirixComm;
using QuameTix.JalvirixUtils;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace QuameTix.Protocols.FJ
{
    public class frmDiscoverFj : MetroForm
    {
        /// <summary>
        /// Set by any input change hooked up in Load; it decides whether Escape asks before
        /// cancelling.
        /// </summary>
        private bool formModified = false;

        /// <summary>
        /// Connection passed in by the caller; the form listens to its message and connection-loss
        /// events only from Load until FormClosed.
        /// </summary>
        private V6CommObject _mComm;
        /// <summary>
        /// True from the OK reply to the scan command until StopScanning; REFR, STATUS, END and ERR
        /// lines are acted on only while it is set.
        /// </summary>
        private bool isScanning;
        /// <summary>
        /// True from sending BUSSCAN until its OK reply arrives or the scan is stopped; only then
        /// are OK and BUSSCAN ERR replies read as the answer to the start.
        /// </summary>
        private bool startingScan;

        /// <summary>
        /// Watcher thread of the latest scan; Save and Cancel wait for it to end before closing.
        /// </summary>
        private Thread scanningTimeout;

        /// <summary>
        /// Units found by the current scan, in the same order as the grid's rows once END has
        /// filled it; null after Cancel.
        /// </summary>
        public List<ScannedVrfDevice> _discoveredUnits;
        /// <summary>
        /// Result for the caller, built by SaveChanges from the enabled units; null after Cancel.
        /// </summary>
        public List<FjAirUnit> _airUnits;
        public DefaultAirUnit _defUnit;

        /// <summary>
        /// Set at save: 0 when the replace option is checked, 1 for add.
        /// </summary>
        public int exportMode;

        /// <summary>
        /// Highest counts of enabled indoor (iuLimit) and outdoor (ouLimit) units that SaveChanges
        /// accepts.
        /// </summary>
        private int iuLimit;
        private int ouLimit;

        /// <summary>
        /// Each delegate lets its helper call itself again on the UI thread with the same
        /// arguments.
        /// </summary>
        private delegate void AddRowInDataGridViewCallback(DataGridView dgv, DataGridViewRow dgvRow);
        private delegate void SetControlPropertiesCallback(Control ctrl, Color backColor, bool enabled, bool visible);
        private delegate void SetProgressBarValueCallback(MetroFramework.Controls.MetroProgressBar pb, int value);
        private delegate void UpdateRowInDataGridViewCallback(DataGridView dgv, DataGridViewRow dgvRow, int index);

        #region AUX_FUNCTIONS
        /// <summary>
        /// Runs after the constructor has set _mComm, so the subscriptions below can use it.
        /// </summary>
        private void frmDiscoverFJ_Load(object sender, EventArgs e)
        {
            TabOrderManager tom = new TabOrderManager(this);
            tom.SetTabOrder();

            _mComm.NewCommMessage += new EventHandler(InfoReceived);
            _mComm.ConnectionLoss += new EventHandler(CommLossConnection);
            this.FormClosed += (s, e) =>
            {
                // A new delegate over the same method and target compares equal, so this removes
                // the handler added above.
                _mComm.NewCommMessage -= new EventHandler(InfoReceived);
                _mComm.ConnectionLoss -= new EventHandler(CommLossConnection);
            };

            // The list is created only here, so the scan, grid and save handlers rely on Load
            // having run.
            _discoveredUnits = new List<ScannedVrfDevice>();

            dgv_airUnits.ColumnHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;

            SetCustomTooltips();

            // Change events are hooked first and the flag is reset after, so only edits made from
            // now on count as modifications.
            JalvirixUtils.CommonUtils.EventsChangedOnForm(this, InputControls_OnChange);
            formModified = false;
        }

        // Constructor of DiscoverFJ form
        public frmDiscoverFj(V6CommObject mComm, DefaultAirUnit defUnit, int _iuLimit, int _ouLimit)
        {
            // Owner is set before the controls are built; the limits are kept for SaveChanges.
            Owner = Program.GetMainForm();
            _mComm = mComm;
            _defUnit = defUnit;
            iuLimit = _iuLimit;
            ouLimit = _ouLimit;

            InitializeComponent();
            JalvirixAnalytics.TrackScreen(this.Name);
        }

        /// <summary>
        /// These resource texts replace the tooltips that InitializeComponent set on the same
        /// controls.
        /// </summary>
        private void SetCustomTooltips()
        {
            tt_scanFJ.SetToolTip(cb_priority, Properties.Resources.tooltip_cb_priority);
            tt_scanFJ.SetToolTip(nb_startRange, Properties.Resources.tooltip_nb_startRange);
            tt_scanFJ.SetToolTip(nb_endRange, Properties.Resources.tooltip_nb_endRange);
            tt_scanFJ.SetToolTip(b_scanStart, Properties.Resources.tooltip_b_scanStart);
            tt_scanFJ.SetToolTip(b_scanStop, Properties.Resources.tooltip_b_scanStop);
            tt_scanFJ.SetToolTip(rb_saveAdd, Properties.Resources.tooltip_rb_saveAdd);
            tt_scanFJ.SetToolTip(rb_saveReplace, Properties.Resources.tooltip_rb_saveReplace);
            tt_scanFJ.SetToolTip(b_save, Properties.Resources.tooltip_b_save);
            tt_scanFJ.SetToolTip(b_cancel, Properties.Resources.tooltip_b_cancel);
        }

        /// <summary>
        /// Adds a row from any thread: off the UI thread it calls itself through the form's Invoke,
        /// which blocks until the UI thread has added the row.
        /// </summary>
        public void AddRowInDataGridView(DataGridView dgv, DataGridViewRow dgvRow)
        {
            if (dgv.InvokeRequired)
            {
                AddRowInDataGridViewCallback d = new AddRowInDataGridViewCallback(AddRowInDataGridView);
                Invoke(d, dgv, dgvRow);
            }
            else
            {
                dgv.Rows.Add(dgvRow);
            }

        }

        /// <summary>
        /// Replaces the row at rowIndex by removing it and inserting dgvRow at the same position,
        /// so the rows after it keep their indexes; rowIndex must lie within the grid.
        /// </summary>
        public void UpdateRowInDataGridView(DataGridView dgv, DataGridViewRow dgvRow, int rowIndex)
        {
            if (dgv.InvokeRequired)
            {
                UpdateRowInDataGridViewCallback d = new UpdateRowInDataGridViewCallback(UpdateRowInDataGridView);
                Invoke(d, dgv, dgvRow, rowIndex);
            }
            else
            {
                dgv.Rows.RemoveAt(rowIndex);
                dgv.Rows.Insert(rowIndex, dgvRow);
            }
        }

        /// <summary>
        /// Sets colour, enabled and visible in one call, marshalled like the grid helpers;
        /// ArrangeControls and StartScanning reach it from the message handler and the watcher.
        /// </summary>
        private void SetControlProperties(Control ctrl, Color backColor, bool enabled, bool visible)
        {
            if(ctrl.InvokeRequired)
            {
                SetControlPropertiesCallback d = new SetControlPropertiesCallback(SetControlProperties);
                Invoke(d, ctrl, backColor, enabled, visible);
            }
            else
            {
                ctrl.BackColor = backColor;
                ctrl.Enabled = enabled;
                ctrl.Visible = visible;
            }
        }



        /// <summary>
        /// Also writes the percentage into l_percentSent, so bar and label stay in step; 45 sets
        /// the bar to 45 and the text to "45 %".
        /// </summary>
        private void SetProgressBarValue(MetroFramework.Controls.MetroProgressBar pb, int value)
        {
            if (pb.InvokeRequired)
            {
                SetProgressBarValueCallback d = new SetProgressBarValueCallback(SetProgressBarValue);
                Invoke(d, pb, value);
            }
            else
            {
                pb.Value = value;
                l_percentSent.Text = value.ToString() + " %";
            }
        }
        #endregion AUX_FUNCTIONS

        #region CONTROLS_LOGIC
        private void InputControls_OnChange(object sender, EventArgs e)
        {
            formModified = true;
        }

        private void b_scanStop_Click(object sender, EventArgs e)
        {
            StopScanning();
        }

        private void b_save_Click(object sender, EventArgs e)
        {
            // When a limit check fails, SaveChanges has already shown the error and the dialog
            // stays open.
            if (SaveChanges())
            {
                // The scan's 500 ms watcher calls into the window: it has ended before the window goes.
                while (scanningTimeout != null && !scanningTimeout.Join(20)) Application.DoEvents();
                // DoEvents in the wait above keeps the UI thread serving the watcher's Invoke
                // calls, which block until the UI thread runs them.
                Close();
            }
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            // While a scan runs the user must confirm stopping it; answering No leaves the dialog
            // open and the scan running.
            if (isScanning)
            {
                if (MetroMessageBox.Show(this, Properties.Resources.message_questionStopScan, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    StopScanning();
                }
                else
                {
                    return;
                }
            }

            // A null list tells the caller that the dialog was cancelled, also after a refused save.
            _discoveredUnits = null;
            _airUnits = null;
            // Only the message handler is removed here; the FormClosed handler set in Load removes
            // both.
            _mComm.NewCommMessage -= new EventHandler(InfoReceived);

            // The scan's 500 ms watcher calls into the window: it has ended before the window goes.
            while (scanningTimeout != null && !scanningTimeout.Join(20)) Application.DoEvents();
            // Closing follows only once the watcher has ended; DoEvents lets its Invoke calls
            // finish meanwhile.
            Close();
        }

        private void b_scan_Click(object sender, EventArgs e)
        {
            // A scan needs a live connection; without one only a warning is shown and nothing is
            // cleared.
            if (_mComm.Connected)
            {
                // Grid, list and progress display are reset before the range is checked, so a
                // refused range still leaves an empty result.
                dgv_airUnits.Rows.Clear();
                _discoveredUnits.Clear();
                l_percentSent.Text = "0 %";
                pb_scan.Value = 0;

                // Check range values
                if(nb_startRange.Value < 0 || nb_endRange.Value > 99 || nb_endRange.Value < nb_startRange.Value)
                {
                    // Ranges run from 0 to 99 with the end not below the start; 10 to 5 is refused
                    // and no command is sent.
                    MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_fj_range, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // Set before sending, so an OK reply that arrives at once is already matched as
                // the answer to this start.
                startingScan = true;
                // The first field after BUSSCAN is 1 when priority is checked, else 0, then the
                // boxes' texts; priority with 0 and 99 sends "1FV:CMD:BUSSCAN,1,0,99".
                if (cb_priority.Checked)
                {
                    _mComm.SendString("1FV:CMD:BUSSCAN,1," + nb_startRange.Text + "," + nb_endRange.Text, true);
                }
                else
                {
                    _mComm.SendString("1FV:CMD:BUSSCAN,0," + nb_startRange.Text + "," + nb_endRange.Text, true);
                }
                // Controls switch to the scanning state at once; the watcher then gives the device
                // 500 ms to confirm.
                ArrangeControls(true);
                scanningTimeout = new Thread(WaitConnection);
                // A background thread cannot keep the process alive on exit.
                scanningTimeout.IsBackground = true;
                scanningTimeout.Start();
            }
            else {
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.warning_startScanNotConnected, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void dgv_airUnits_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only the checkbox column (0) of a real row, not the header row (-1), changes a
            // unit's enabled flag.
            if (e.ColumnIndex == 0 && e.RowIndex != -1)
            {
                bool checkValue = false;
                checkValue = (bool)dgv_airUnits[e.ColumnIndex, e.RowIndex].Value;
                // Grid rows and _discoveredUnits share indexes because END adds the rows from the
                // list in order. The element is read, changed and stored back into the list.
                ScannedVrfDevice device_aux = _discoveredUnits[dgv_airUnits.CurrentCell.RowIndex];
                device_aux.enabled = checkValue;
                _discoveredUnits[dgv_airUnits.CurrentCell.RowIndex] = device_aux;

                UpdateLabelCounters();
            }
        }

        /// <summary>
        /// Counts checked rows by cell 3: "IU" counts as indoor and any other text as outdoor. A
        /// checkbox value that is not a bool would make the cast throw.
        /// </summary>
        private void UpdateLabelCounters()
        {
            int IU_counter = 0;
            int OU_counter = 0;
            foreach (DataGridViewRow dgvRow in dgv_airUnits.Rows)
            {
                if ((bool)dgvRow.Cells[0].Value) {
                    if (dgvRow.Cells[3].Value.ToString() == "IU") {
                        IU_counter++;
                    }
                    else
                    {
                        OU_counter++;
                    }
                }
            }
            l_selectedIU.Text = IU_counter.ToString();
            l_selectedOU.Text = OU_counter.ToString();
        }

        /// <summary>
        /// Ending the edit on mouse-up commits the checkbox at once, so CellValueChanged fires now
        /// rather than when the cell loses focus.
        /// </summary>
        private void dgv_airUnits_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == 0 && e.RowIndex != -1)
            {
                dgv_airUnits.EndEdit();
            }
        }

        private void frmDiscoverFj_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see Escape first, and only a bare Escape counts. With
            // changes made, the user must press OK to cancel; otherwise it cancels directly.
            if (e.KeyCode == Keys.Escape && e.Modifiers == 0)
            {
                if (formModified)
                {
                    if (MetroMessageBox.Show(TopLevelControl, Properties.Resources.message_closeForm, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                    {
                        b_cancel_Click(null, null);
                        return;
                    }
                }
                else
                {
                    b_cancel_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Runs on the watcher thread. After 500 ms, if no OK reply has set isScanning, it stops
        /// the scan, sending the stop command and resetting the controls through Invoke. isScanning
        /// is also false when END or ERR already stopped the scan within that time, and then the
        /// stop command goes out a second time.
        /// </summary>
        private void WaitConnection()
        {
            Thread.Sleep(500);
            if (!isScanning)
            {
                try
                {
                    StopScanning();
                }
                catch (InvalidOperationException)
                {
                    // The form was closed before the watcher ran; the stop command has been sent.
                }
            }
        }

        /// <summary>
        /// The sender's text is the message to show, and an empty text shows nothing. The box is
        /// shown on the UI thread through Invoke before the connection is closed.
        /// </summary>
        private void CommLossConnection(object sender, EventArgs e)
        {
            string errorMessage = sender.ToString();
            if (errorMessage != "")
            {
                Invoke(new Action(() => MetroMessageBox.Show(this, errorMessage, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk)));
            }
            if (_mComm != null)
            {
                _mComm.Disconnect();
            }
        }


        /// <summary>
        /// With scan true, Save and Start are disabled and Stop is enabled. With scan false, Start
        /// is enabled, Stop is disabled and the progress bar and label are hidden; Save is enabled
        /// only when the grid has rows, and otherwise keeps the disabled state from the scan start.
        /// </summary>
        private void ArrangeControls(bool scan)
        {
            if (scan)
            {                
                SetControlProperties(b_save, b_save.BackColor, false, true);
                SetControlProperties(b_scanStart, b_scanStart.BackColor, false, true);
                SetControlProperties(b_scanStop, b_scanStop.BackColor, true, true);
            }
            else
            {
                if (dgv_airUnits.Rows.Count > 0)
                {
                    SetControlProperties(b_save, b_save.BackColor, true, true);
                }
                SetControlProperties(b_scanStart, b_scanStart.BackColor, true, true);
                SetControlProperties(b_scanStop, b_scanStop.BackColor, false, true);
                SetControlProperties(pb_scan, pb_scan.BackColor, false, false);
                SetControlProperties(l_percentSent, pb_scan.BackColor, false, false);
            }
        }
        #endregion CONTROLS_LOGIC

        #region FJ_READING_HANDLERS
        /// <summary>
        /// The payload text is split into CRLF lines and each line is checked on its own, so one
        /// message can carry several replies. An OK that starts the scan switches on the scanning
        /// checks for the same line and for the lines after it.
        /// </summary>
        private void InfoReceived(object s, EventArgs e)
        {
            string[] lines = Regex.Split(s.ToString(), "\r\n");
            foreach (string line in lines)
            {
                // OK while starting turns the scan on; a BUSSCAN error while starting reports the
                // failure and stops.
                if (startingScan && line.Contains("1FV:CMD:OK"))
                {
                    StartScanning();
                    startingScan = false;
                }
                else if (startingScan && line.Contains("CMD:BUSSCAN:ERR"))
                {
                    Invoke(new Action(() => MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_fj_scanInitFail, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk)));
                    StopScanning();
                }

                if (isScanning)
                {
                    // Each REFR line describes one unit and may update a unit seen before.
                    if (line.Contains("1FV:CMD:BUSSCAN:REFR"))
                    {
                        ParseDiscoveredUnit(line);
                    }

                    if (line.Contains("1FV:CMD:BUSSCAN:STATUS"))
                    {
                        UpdateScanProgressBar(line);
                    }

                    if (isScanning && line.Contains("1FV:CMD:BUSSCAN:END"))
                    {
                        JalvirixLog.WriteMessage(line + " message received. Discover VRF Units ends", ActionKind.Undefined, ActionType.Application);
                        // BeginInvoke shows the end message without waiting, so filtering and grid
                        // filling go on while it is open. The firmware warnings below use Invoke
                        // and hold this handler until each one is closed.
                        BeginInvoke(new Action(() => MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_fj_scanFinished, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk)));
                        // Units are filtered before any row is added, so the grid matches the list
                        // index for index.
                        CheckScanUnits();
                        JalvirixLog.WriteMessage("Placing discovered VRF units in DGV", ActionKind.Undefined, ActionType.Application);
                        foreach (ScannedVrfDevice dev in _discoveredUnits)
                        {
                            DataGridViewRow newDataGridViewRow = CreateAirUnitRowFromDevice(dev);
                            AddRowInDataGridView(dgv_airUnits, newDataGridViewRow);
                            // An outdoor unit reporting POWER_MONITOR 1 and ENERGY_SAVING_SUPPORT
                            // 0 gets a warning naming its two-digit ids; refrigerant 3, unit 7
                            // shows "03_07".
                            if (!dev.isIndoor && _defUnit.GetParamValue(dev.extraParameters, "POWER_MONITOR") == 1 && _defUnit.GetParamValue(dev.extraParameters, "ENERGY_SAVING_SUPPORT") == 0)
                            {
                                JalvirixLog.WriteMessage("Invalid FW for VRF unit REF:" + dev.refrigerantID + ", ID=" + dev.unitID, ActionKind.Undefined, ActionType.Application);
                                Invoke(new Action(() => MetroMessageBox.Show(this, Properties.Resources.message_fj_updateFWrequired + " " + dev.refrigerantID.ToString("00") + "_" + dev.unitID.ToString("00"), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk)));
                            }

                        }
                        // Stopping after END sends the stop command and re-enables Start, and also
                        // Save because rows now exist.
                        StopScanning();
                    }
                    // isScanning is read again because an END handled above may already have
                    // stopped the scan on this same line.
                    if (isScanning && line.Contains("1FV:CMD:BUSSCAN:ERR"))
                    {
                        Invoke(new Action(() => MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_fj_scanError, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk)));
                        StopScanning();
                    }
                }
            }
        }

        /// <summary>
        /// Drops every unit whose refrigerant has no outdoor master or no indoor unit; if
        /// refrigerant 2 holds only indoor units, all of them go. Every unit is checked against the
        /// full list before any removal, so a removal cannot change another unit's result.
        /// </summary>
        private void CheckScanUnits()
        {
            JalvirixLog.WriteMessage("Check VRF scanned units...", ActionKind.Undefined, ActionType.Application);
            List<int> unitsIndexToDelete = new List<int>();
            for (int i = 0; i < _discoveredUnits.Count; i++)
            {
                if (!CheckHasOUMaster(_discoveredUnits[i].refrigerantID) || !CheckHasIU(_discoveredUnits[i].refrigerantID))
                {
                    unitsIndexToDelete.Add(i);
                }
            }

            // The indexes are removed highest first, so those still to remove keep their units.
            unitsIndexToDelete = unitsIndexToDelete.OrderByDescending(x => x).ToList();
            for (int i = 0; i < unitsIndexToDelete.Count; i++)
            {
                JalvirixLog.WriteMessage("Deleting VRF unit " + unitsIndexToDelete[i].ToString(), ActionKind.Undefined, ActionType.Application);
                // Indexes 1 and 4 are removed as 4 and then 1; removing 1 first would shift the
                // unit at 4 to index 3.
                _discoveredUnits.RemoveAt(unitsIndexToDelete[i]);
            }
            
        }

        /// <summary>
        /// True when any unit on that refrigerant is indoor.
        /// </summary>
        private bool CheckHasIU(int refrigerantID)
        {
            foreach(ScannedVrfDevice unit in _discoveredUnits.Where(x => x.refrigerantID == refrigerantID).ToList())
            {
                if (unit.isIndoor)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when any outdoor unit on that refrigerant is marked as master.
        /// </summary>
        private bool CheckHasOUMaster(int refrigerantID)
        {
            foreach (ScannedVrfDevice unit in _discoveredUnits.Where(x => x.refrigerantID == refrigerantID).ToList())
            {
                if (!unit.isIndoor && unit.isMaster)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds or updates one unit from a REFR line split on ':'. Before each field the list is
        /// searched for a unit with the identity parsed so far: refrigerant, unit id and indoor
        /// flag. Once found, the stored unit replaces the one being built and each later field is
        /// written back to the list. A unit that is never matched is appended at the end.
        /// </summary>
        private void ParseDiscoveredUnit(string line)
        {
            ScannedVrfDevice newDevice = new ScannedVrfDevice();
            // Starting from the default parameters gives the fields the line lacks a value.
            newDevice.extraParameters = _defUnit.LoadDefaultParams();

            string[] lineElements = line.Split(':');

            // Ids of -1 keep early searches from matching until REFR and IU or OU have been read.
            newDevice.refrigerantID = -1;
            newDevice.unitID = -1;
            newDevice.enabled = true;

            // Search if the device is already in the list, in order to update its values
            int listPosition = -1;
            foreach (string element in lineElements)
            {
                listPosition = _discoveredUnits.FindIndex(x => x.unitID == newDevice.unitID && x.isIndoor == newDevice.isIndoor && x.refrigerantID == newDevice.refrigerantID);
                if (listPosition != -1)
                {
                    newDevice = _discoveredUnits[listPosition];
                    newDevice.extraParameters = _discoveredUnits[listPosition].extraParameters;
                }

                if (element.StartsWith("REFR["))
                {
                    // Convert.ToInt32 throws FormatException on a value that is not numeric, which
                    // ends the handler.
                    newDevice.refrigerantID = Convert.ToInt32(ParseAirUnitParameter("REFR", element));
                }
                else if (element.StartsWith("IU["))
                {
                    newDevice.unitID = Convert.ToInt32(ParseAirUnitParameter("IU", element));
                    newDevice.isIndoor = true;
                }
                else if (element.StartsWith("OU["))
                {
                    int unitID = Convert.ToInt32(ParseAirUnitParameter("OU", element));
                    // Outdoor ids are stored 65 below the received value, so OU[66] becomes unit
                    // 1.
                    newDevice.unitID = unitID - 65;
                    newDevice.isIndoor = false;
                }
                else if (element.StartsWith("M/S["))
                {
                    // Master status is settled before the MASTER_REFR and MASTER_UNIT_NO
                    // parameters are written from it.
                    newDevice.master_slave = ParseAirUnitParameter("M/S", element);
                    newDevice = UpdateRefrigerantMasterStatus(newDevice, _discoveredUnits);

                    // Save MASTERS data in "extra parameters" json
                    newDevice.extraParameters = _defUnit.UpdateParamsArray(newDevice.extraParameters, "MASTER_REFR", newDevice.refrigerantID);
                    newDevice.extraParameters = _defUnit.UpdateParamsArray(newDevice.extraParameters, "MASTER_UNIT_NO", newDevice.masterID);
                }
                else if (element.StartsWith("SYSTEM_TYPE["))
                {
                    newDevice.system_type = ParseAirUnitParameter("SYSTEM_TYPE", element);
                }
                else if (element.StartsWith("DISPLAY_ICON["))
                {
                    newDevice.display_icon = ParseAirUnitParameter("DISPLAY_ICON", element);
                }
                else if (element.StartsWith("CAPACITY["))
                {
                    newDevice.capacity_iu = ParseAirUnitParameter("CAPACITY", element);
                }
                else if (element.StartsWith("RB_GA["))
                {
                    newDevice.rb_ga = ParseAirUnitParameter("RB_GA", element);
                }
                else if(element.Contains("["))
                {
                    // Any other name[value] field is stored in the extra parameters as an integer.
                    // The value is the text after '[' without its last character, so
                    // POWER_MONITOR[1] stores POWER_MONITOR with value 1.
                    string key = element.Split('[')[0];
                    int value = Convert.ToInt32(element.Split('[')[1].Substring(0, element.Split('[')[1].Length - 1));
                    newDevice.extraParameters = _defUnit.UpdateParamsArray(newDevice.extraParameters, key, value);
                }

                if (listPosition != -1)
                {
                    _discoveredUnits[listPosition] = newDevice;
                }
            }

            // A unit still unmatched at the last field is new and is appended.
            if (listPosition == -1)
            {
                _discoveredUnits.Add(newDevice);
            }
        }

        /// <summary>
        /// For MASTER, marks the unit as master and sets masterID on the units of its refrigerant
        /// copied into unitsByRefr. Otherwise masterID is taken from the first master of that
        /// refrigerant already in the list, so it depends on that master's line having been parsed
        /// earlier.
        /// </summary>
        private ScannedVrfDevice UpdateRefrigerantMasterStatus(ScannedVrfDevice newDevice, List<ScannedVrfDevice> discoveredUnits)
        {
            if (newDevice.master_slave == "MASTER")
            {
                newDevice.isMaster = true;
                var unitsByRefr = discoveredUnits.Where(x => x.refrigerantID == newDevice.refrigerantID).ToList();
                for (int i = 0; i < unitsByRefr.Count; i++)
                {
                    ScannedVrfDevice dev = unitsByRefr[i];
                    dev.masterID = newDevice.unitID;
                    unitsByRefr[i] = dev;
                }
            }
            else
            {
                newDevice.isMaster = false;
                var dev = discoveredUnits.Find(x => x.refrigerantID == newDevice.refrigerantID && x.isMaster);
                newDevice.masterID = dev.unitID;
            }

            return newDevice;
        }

        /// <summary>
        /// Builds six cells in grid column order: enabled checkbox, refrigerant id, unit id, "IU"
        /// or "OU", RCG_REFR and RCG_UNIT. UpdateLabelCounters reads cells 0 and 3, so the order
        /// must stay. A parameter value of -1 is shown as "-".
        /// </summary>
        private DataGridViewRow CreateAirUnitRowFromDevice(ScannedVrfDevice newDevice)
        {
            var newDataGridViewRow = new DataGridViewRow();
            DataGridViewCell dataGridViewCell = new DataGridViewTextBoxCell();
            DataGridViewCheckBoxCell checkBoxCell = new DataGridViewCheckBoxCell();

            checkBoxCell.Value = newDevice.enabled;
            newDataGridViewRow.Cells.Add(checkBoxCell);

            dataGridViewCell = new DataGridViewTextBoxCell();
            dataGridViewCell.Value = newDevice.refrigerantID.ToString();
            newDataGridViewRow.Cells.Add(dataGridViewCell);

            dataGridViewCell = new DataGridViewTextBoxCell();
            dataGridViewCell.Value = newDevice.unitID.ToString();
            newDataGridViewRow.Cells.Add(dataGridViewCell);

            dataGridViewCell = new DataGridViewTextBoxCell();
            dataGridViewCell.Value = newDevice.isIndoor ? "IU" : "OU";
            newDataGridViewRow.Cells.Add(dataGridViewCell);

            dataGridViewCell = new DataGridViewTextBoxCell();
            if (_defUnit.GetParamValue(newDevice.extraParameters, "RCG_REFR") == -1)
            {
                dataGridViewCell.Value = "-";
            }
            else
            {
                dataGridViewCell.Value = _defUnit.GetParamValue(newDevice.extraParameters, "RCG_REFR");
            }
            newDataGridViewRow.Cells.Add(dataGridViewCell);

            dataGridViewCell = new DataGridViewTextBoxCell();
            if (_defUnit.GetParamValue(newDevice.extraParameters, "RCG_UNIT") == -1)
            {
                dataGridViewCell.Value = "-";
            }
            else
            {
                dataGridViewCell.Value = _defUnit.GetParamValue(newDevice.extraParameters, "RCG_UNIT");
            }
            newDataGridViewRow.Cells.Add(dataGridViewCell);

            return newDataGridViewRow;
        }

        /// <summary>
        /// Returns the text after the first '[' without the last character; for "CAPACITY[28]" the
        /// start is 9 and the length 12 - 9 - 1 = 2, giving "28".
        /// </summary>
        private string ParseAirUnitParameter(string key, string line)
        {
            int dataStart = line.IndexOf('[') + 1;
            int dataLenght = line.Length - dataStart - 1;
            return line.Substring(dataStart, dataLenght);
        }

        /// <summary>
        /// Takes the text after the first '=', up to any next '=', drops its last character and
        /// converts the rest; a tail of 45 plus one closing character sets the bar to 45.
        /// </summary>
        private void UpdateScanProgressBar(string line)
        {
            string percentSentAux = line.Split('=')[1];
            int percentSent = Convert.ToInt32(percentSentAux.Substring(0, percentSentAux.Length - 1));

            SetProgressBarValue(pb_scan, percentSent);
        }

        /// <summary>
        /// Clears both flags first so that later lines are ignored, then sends the stop command and
        /// restores the idle controls. It is called from the UI thread, the message handler and the
        /// watcher, and the control changes marshal themselves.
        /// </summary>
        private void StopScanning()
        {
            isScanning = false;
            startingScan = false;

            _mComm.SendString("1FV:CMD:STOPBUSSCAN", true);
            ArrangeControls(false);
        }

        /// <summary>
        /// The progress bar and its label appear only once the device has confirmed the scan.
        /// </summary>
        private void StartScanning()
        {
            isScanning = true;
            
            SetControlProperties(pb_scan, pb_scan.BackColor, true, true);
            SetControlProperties(l_percentSent, pb_scan.BackColor, true, true);
        }
        #endregion FJ_READING_HANDLERS

        #region SAVE
        /// <summary>
        /// Returns false after showing an error when the enabled indoor or outdoor count exceeds
        /// its limit; with iuLimit 64, 65 checked indoor units fail. _airUnits then still holds the
        /// list that was refused.
        /// </summary>
        private bool SaveChanges()
        {
            _airUnits = new List<FjAirUnit>();

            // Units are sorted by refrigerant, then outdoor before indoor (false sorts first),
            // then unit id. idx is assigned only to enabled units, so it runs 0, 1, 2, ... with no
            // gaps. The sorted copy leaves _discoveredUnits in the order of the grid's rows.
            List<ScannedVrfDevice> sortedUnits = _discoveredUnits.OrderBy(x => x.refrigerantID)
                                .ThenBy(x => x.isIndoor)
                                .ThenBy(x => x.unitID).ToList();

            // Replace is checked by default, so exportMode is 0 unless add was chosen.
            exportMode = (rb_saveReplace.Checked) ? 0 : 1;

            for (int i = 0; i < sortedUnits.Count; i++) {
                if (sortedUnits[i].enabled)
                {
                    FjAirUnit newUnit = new FjAirUnit();
                    newUnit.idx = _airUnits.Count;
                    newUnit.enabled = true;
                    newUnit.refrigID = sortedUnits[i].refrigerantID;
                    // The description is the unit id written as text.
                    newUnit.description = sortedUnits[i].unitID.ToString();
                    newUnit.isIndoor = sortedUnits[i].isIndoor;
                    newUnit.unitID = sortedUnits[i].unitID;
                    newUnit.extraParameters = sortedUnits[i].extraParameters;
                    newUnit.isMaster = sortedUnits[i].isMaster;
                    newUnit.masterID = sortedUnits[i].masterID;

                    _airUnits.Add(newUnit);
                }
            }

            List<FjAirUnit> iuList = _airUnits.Where(x => x.isIndoor).ToList();
            List<FjAirUnit> ouList = _airUnits.Where(x => !x.isIndoor).ToList();
            if (iuList.Count > iuLimit)
            {
                MetroMessageBox.Show(TopLevelControl, Properties.Resources.error_maxIUAirUnits, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            if (ouList.Count > ouLimit)
            {
                MetroMessageBox.Show(TopLevelControl, Properties.Resources.error_maxOUAirUnits, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }
        #endregion SAVE

        #region DESIGNER
        protected internal IContainer components = null;

        /// <summary>
        /// Disposes the designer's components container, when there is one, and then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. Both range boxes allow up to 99 and the end box starts at 99, while
        /// priority and replace start checked. The grid gets the six columns whose order
        /// CreateAirUnitRowFromDevice follows, and the layout and texts come from the form's
        /// resources.
        /// </summary>
        protected void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmDiscoverFj));
            DataGridViewCellStyle rowHeadersCellStyle = new DataGridViewCellStyle();
            this.p_discover = new Panel();
            this.l_selectedIU = new MetroFramework.Controls.MetroLabel();
            this.l_selectedOU = new MetroFramework.Controls.MetroLabel();
            this.label9 = new MetroFramework.Controls.MetroLabel();
            this.label8 = new MetroFramework.Controls.MetroLabel();
            this.nb_endRange = new NumericBoxEx();
            this.nb_startRange = new NumericBoxEx();
            this.cb_priority = new MetroFramework.Controls.MetroCheckBox();
            this.label7 = new MetroFramework.Controls.MetroLabel();
            this.panel3 = new Panel();
            this.label6 = new MetroFramework.Controls.MetroLabel();
            this.rb_saveAdd = new MetroFramework.Controls.MetroRadioButton();
            this.rb_saveReplace = new MetroFramework.Controls.MetroRadioButton();
            this.b_scanStop = new MetroFramework.Controls.MetroButton();
            this.label4 = new MetroFramework.Controls.MetroLabel();
            this.label3 = new MetroFramework.Controls.MetroLabel();
            this.label2 = new MetroFramework.Controls.MetroLabel();
            this.b_cancel = new MetroFramework.Controls.MetroButton();
            this.b_save = new MetroFramework.Controls.MetroButton();
            this.panel2 = new Panel();
            this.label1 = new MetroFramework.Controls.MetroLabel();
            this.l_percentSent = new MetroFramework.Controls.MetroLabel();
            this.dgv_airUnits = new DataGridView();
            this.dataGridViewCheckBoxColumn1 = new DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.label5 = new MetroFramework.Controls.MetroLabel();
            this.pb_scan = new MetroFramework.Controls.MetroProgressBar();
            this.b_scanStart = new MetroFramework.Controls.MetroButton();
            this.tt_scanFJ = new MetroFramework.Components.MetroToolTip();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
            this.p_discover.SuspendLayout();
            ((ISupportInitialize)(this.nb_endRange)).BeginInit();
            ((ISupportInitialize)(this.nb_startRange)).BeginInit();
            ((ISupportInitialize)(this.dgv_airUnits)).BeginInit();
            this.SuspendLayout();
            // 
            // p_discover
            // 
            resources.ApplyResources(this.p_discover, "p_discover");
            this.p_discover.Controls.Add(this.l_selectedIU);
            this.p_discover.Controls.Add(this.l_selectedOU);
            this.p_discover.Controls.Add(this.label9);
            this.p_discover.Controls.Add(this.label8);
            this.p_discover.Controls.Add(this.nb_endRange);
            this.p_discover.Controls.Add(this.nb_startRange);
            this.p_discover.Controls.Add(this.cb_priority);
            this.p_discover.Controls.Add(this.label7);
            this.p_discover.Controls.Add(this.panel3);
            this.p_discover.Controls.Add(this.label6);
            this.p_discover.Controls.Add(this.rb_saveAdd);
            this.p_discover.Controls.Add(this.rb_saveReplace);
            this.p_discover.Controls.Add(this.b_scanStop);
            this.p_discover.Controls.Add(this.label4);
            this.p_discover.Controls.Add(this.label3);
            this.p_discover.Controls.Add(this.label2);
            this.p_discover.Controls.Add(this.b_cancel);
            this.p_discover.Controls.Add(this.b_save);
            this.p_discover.Controls.Add(this.panel2);
            this.p_discover.Controls.Add(this.label1);
            this.p_discover.Controls.Add(this.l_percentSent);
            this.p_discover.Controls.Add(this.dgv_airUnits);
            this.p_discover.Controls.Add(this.label5);
            this.p_discover.Controls.Add(this.pb_scan);
            this.p_discover.Controls.Add(this.b_scanStart);
            this.p_discover.Name = "p_discover";
            this.tt_scanFJ.SetToolTip(this.p_discover, resources.GetString("p_discover.ToolTip"));
            // 
            // l_selectedIU
            // 
            resources.ApplyResources(this.l_selectedIU, "l_selectedIU");
            this.l_selectedIU.FontSize = MetroLabelSize.Medium;
            this.l_selectedIU.FontWeight = MetroLabelWeight.Light;
            this.l_selectedIU.ForeColor = Color.Black;
            this.l_selectedIU.Name = "l_selectedIU";
            this.tt_scanFJ.SetToolTip(this.l_selectedIU, resources.GetString("l_selectedIU.ToolTip"));
            // 
            // l_selectedOU
            // 
            resources.ApplyResources(this.l_selectedOU, "l_selectedOU");
            this.l_selectedOU.FontSize = MetroLabelSize.Medium;
            this.l_selectedOU.FontWeight = MetroLabelWeight.Light;
            this.l_selectedOU.ForeColor = Color.Black;
            this.l_selectedOU.Name = "l_selectedOU";
            this.tt_scanFJ.SetToolTip(this.l_selectedOU, resources.GetString("l_selectedOU.ToolTip"));
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.FontSize = MetroLabelSize.Medium;
            this.label9.FontWeight = MetroLabelWeight.Light;
            this.label9.ForeColor = Color.Black;
            this.label9.Name = "label9";
            this.tt_scanFJ.SetToolTip(this.label9, resources.GetString("label9.ToolTip"));
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.FontSize = MetroLabelSize.Medium;
            this.label8.FontWeight = MetroLabelWeight.Light;
            this.label8.ForeColor = Color.Black;
            this.label8.Name = "label8";
            this.tt_scanFJ.SetToolTip(this.label8, resources.GetString("label8.ToolTip"));
            // 
            // nb_endRange
            // 
            resources.ApplyResources(this.nb_endRange, "nb_endRange");
            this.nb_endRange.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.nb_endRange.Name = "nb_endRange";
            this.tt_scanFJ.SetToolTip(this.nb_endRange, resources.GetString("nb_endRange.ToolTip"));
            this.nb_endRange.Value = new decimal(new int[] { 99, 0, 0, 0 });
            // 
            // nb_startRange
            // 
            resources.ApplyResources(this.nb_startRange, "nb_startRange");
            this.nb_startRange.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.nb_startRange.Name = "nb_startRange";
            this.tt_scanFJ.SetToolTip(this.nb_startRange, resources.GetString("nb_startRange.ToolTip"));
            // 
            // cb_priority
            // 
            resources.ApplyResources(this.cb_priority, "cb_priority");
            this.cb_priority.Checked = true;
            this.cb_priority.CheckState = CheckState.Checked;
            this.cb_priority.Name = "cb_priority";
            this.cb_priority.Style = MetroColorStyle.Teal;
            this.tt_scanFJ.SetToolTip(this.cb_priority, resources.GetString("cb_priority.ToolTip"));
            this.cb_priority.UseSelectable = true;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.FontSize = MetroLabelSize.Medium;
            this.label7.FontWeight = MetroLabelWeight.Light;
            this.label7.ForeColor = Color.Black;
            this.label7.Name = "label7";
            this.tt_scanFJ.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = Color.LightGray;
            this.panel3.Name = "panel3";
            this.tt_scanFJ.SetToolTip(this.panel3, resources.GetString("panel3.ToolTip"));
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.FontSize = MetroLabelSize.Tall;
            this.label6.FontWeight = MetroLabelWeight.Light;
            this.label6.ForeColor = Color.DimGray;
            this.label6.Name = "label6";
            this.tt_scanFJ.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // rb_saveAdd
            // 
            resources.ApplyResources(this.rb_saveAdd, "rb_saveAdd");
            this.rb_saveAdd.ForeColor = Color.Black;
            this.rb_saveAdd.Name = "rb_saveAdd";
            this.tt_scanFJ.SetToolTip(this.rb_saveAdd, resources.GetString("rb_saveAdd.ToolTip"));
            this.rb_saveAdd.UseSelectable = true;
            // 
            // rb_saveReplace
            // 
            resources.ApplyResources(this.rb_saveReplace, "rb_saveReplace");
            this.rb_saveReplace.Checked = true;
            this.rb_saveReplace.ForeColor = Color.Black;
            this.rb_saveReplace.Name = "rb_saveReplace";
            this.rb_saveReplace.TabStop = true;
            this.tt_scanFJ.SetToolTip(this.rb_saveReplace, resources.GetString("rb_saveReplace.ToolTip"));
            this.rb_saveReplace.UseSelectable = true;
            // 
            // b_scanStop
            // 
            resources.ApplyResources(this.b_scanStop, "b_scanStop");
            this.b_scanStop.BackColor = Color.FromArgb(224, 236, 224);
            this.b_scanStop.ForeColor = Color.DimGray;
            this.b_scanStop.Name = "b_scanStop";
            this.tt_scanFJ.SetToolTip(this.b_scanStop, resources.GetString("b_scanStop.ToolTip"));
            this.b_scanStop.UseSelectable = true;
            this.b_scanStop.UseVisualStyleBackColor = false;
            this.b_scanStop.Click += new EventHandler(this.b_scanStop_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.FontSize = MetroLabelSize.Medium;
            this.label4.FontWeight = MetroLabelWeight.Light;
            this.label4.ForeColor = Color.Black;
            this.label4.Name = "label4";
            this.tt_scanFJ.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.FontSize = MetroLabelSize.Medium;
            this.label3.FontWeight = MetroLabelWeight.Light;
            this.label3.ForeColor = Color.Black;
            this.label3.Name = "label3";
            this.tt_scanFJ.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.FontSize = MetroLabelSize.Medium;
            this.label2.FontWeight = MetroLabelWeight.Light;
            this.label2.ForeColor = Color.Black;
            this.label2.Name = "label2";
            this.tt_scanFJ.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // b_cancel
            // 
            resources.ApplyResources(this.b_cancel, "b_cancel");
            this.b_cancel.Name = "b_cancel";
            this.tt_scanFJ.SetToolTip(this.b_cancel, resources.GetString("b_cancel.ToolTip"));
            this.b_cancel.UseSelectable = true;
            this.b_cancel.Click += new EventHandler(this.b_cancel_Click);
            // 
            // b_save
            // 
            resources.ApplyResources(this.b_save, "b_save");
            this.b_save.Name = "b_save";
            this.tt_scanFJ.SetToolTip(this.b_save, resources.GetString("b_save.ToolTip"));
            this.b_save.UseSelectable = true;
            this.b_save.Click += new EventHandler(this.b_save_Click);
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = Color.LightGray;
            this.panel2.Name = "panel2";
            this.tt_scanFJ.SetToolTip(this.panel2, resources.GetString("panel2.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.FontSize = MetroLabelSize.Medium;
            this.label1.FontWeight = MetroLabelWeight.Light;
            this.label1.ForeColor = Color.Black;
            this.label1.Name = "label1";
            this.tt_scanFJ.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // l_percentSent
            // 
            resources.ApplyResources(this.l_percentSent, "l_percentSent");
            this.l_percentSent.FontSize = MetroLabelSize.Medium;
            this.l_percentSent.FontWeight = MetroLabelWeight.Light;
            this.l_percentSent.ForeColor = Color.Black;
            this.l_percentSent.Name = "l_percentSent";
            this.tt_scanFJ.SetToolTip(this.l_percentSent, resources.GetString("l_percentSent.ToolTip"));
            // 
            // dgv_airUnits
            // 
            resources.ApplyResources(this.dgv_airUnits, "dgv_airUnits");
            this.dgv_airUnits.AllowUserToAddRows = false;
            this.dgv_airUnits.AllowUserToDeleteRows = false;
            this.dgv_airUnits.AllowUserToResizeRows = false;
            this.dgv_airUnits.BackgroundColor = Color.White;
            this.dgv_airUnits.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgv_airUnits.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgv_airUnits.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.dgv_airUnits.Columns.AddRange(new DataGridViewColumn[] {
                this.dataGridViewCheckBoxColumn1,
                this.dataGridViewTextBoxColumn2,
                this.dataGridViewTextBoxColumn3,
                this.dataGridViewTextBoxColumn4,
                this.Column1,
                this.Column2});
            this.dgv_airUnits.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dgv_airUnits.EnableHeadersVisualStyles = false;
            this.dgv_airUnits.GridColor = SystemColors.ControlLight;
            this.dgv_airUnits.Name = "dgv_airUnits";
            this.dgv_airUnits.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            rowHeadersCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeadersCellStyle.BackColor = Color.White;
            rowHeadersCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F);
            rowHeadersCellStyle.ForeColor = SystemColors.WindowText;
            rowHeadersCellStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeadersCellStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeadersCellStyle.WrapMode = DataGridViewTriState.True;
            this.dgv_airUnits.RowHeadersDefaultCellStyle = rowHeadersCellStyle;
            this.dgv_airUnits.RowHeadersVisible = false;
            this.dgv_airUnits.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgv_airUnits.RowTemplate.Height = 25;
            this.tt_scanFJ.SetToolTip(this.dgv_airUnits, resources.GetString("dgv_airUnits.ToolTip"));
            this.dgv_airUnits.CellMouseUp += new DataGridViewCellMouseEventHandler(this.dgv_airUnits_CellMouseUp);
            this.dgv_airUnits.CellValueChanged += new DataGridViewCellEventHandler(this.dgv_airUnits_CellValueChanged);
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewCheckBoxColumn1, "dataGridViewCheckBoxColumn1");
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Resizable = DataGridViewTriState.False;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // Column1
            // 
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.FontSize = MetroLabelSize.Medium;
            this.label5.FontWeight = MetroLabelWeight.Light;
            this.label5.ForeColor = Color.Black;
            this.label5.Name = "label5";
            this.tt_scanFJ.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // pb_scan
            // 
            resources.ApplyResources(this.pb_scan, "pb_scan");
            this.pb_scan.Name = "pb_scan";
            this.tt_scanFJ.SetToolTip(this.pb_scan, resources.GetString("pb_scan.ToolTip"));
            // 
            // b_scanStart
            // 
            resources.ApplyResources(this.b_scanStart, "b_scanStart");
            this.b_scanStart.BackColor = Color.FromArgb(224, 236, 224);
            this.b_scanStart.ForeColor = Color.DimGray;
            this.b_scanStart.Name = "b_scanStart";
            this.tt_scanFJ.SetToolTip(this.b_scanStart, resources.GetString("b_scanStart.ToolTip"));
            this.b_scanStart.UseSelectable = true;
            this.b_scanStart.UseVisualStyleBackColor = false;
            this.b_scanStart.Click += new EventHandler(this.b_scan_Click);
            // 
            // tt_scanFJ
            // 
            this.tt_scanFJ.StyleManager = null;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = DataGridViewTriState.False;
            // 
            // dataGridViewTextBoxColumn5
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            // 
            // frmDiscoverFj
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.None;
            this.ControlBox = false;
            this.Controls.Add(this.p_discover);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDiscoverFj";
            this.Resizable = false;
            this.ShadowType = MetroFormShadowType.AeroShadow;
            this.ShowInTaskbar = false;
            this.tt_scanFJ.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new EventHandler(this.frmDiscoverFJ_Load);
            this.KeyDown += new KeyEventHandler(this.frmDiscoverFj_KeyDown);
            this.p_discover.ResumeLayout(false);
            this.p_discover.PerformLayout();
            ((ISupportInitialize)(this.nb_endRange)).EndInit();
            ((ISupportInitialize)(this.nb_startRange)).EndInit();
            ((ISupportInitialize)(this.dgv_airUnits)).EndInit();
            this.ResumeLayout(false);
        }

        protected internal Panel p_discover;
        /// <summary>
        /// Rows map by index to _discoveredUnits once a scan has ended.
        /// </summary>
        public DataGridView dgv_airUnits;
        protected internal Panel panel2;
        protected internal Panel panel3;
        private NumericBoxEx nb_endRange;
        private NumericBoxEx nb_startRange;
        protected internal MetroFramework.Components.MetroToolTip tt_scanFJ;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private MetroFramework.Controls.MetroButton b_scanStart;
        private MetroFramework.Controls.MetroLabel label5;
        private MetroFramework.Controls.MetroLabel l_percentSent;
        private MetroFramework.Controls.MetroProgressBar pb_scan;
        private MetroFramework.Controls.MetroLabel label1;
        private MetroFramework.Controls.MetroButton b_cancel;
        private MetroFramework.Controls.MetroButton b_save;
        private MetroFramework.Controls.MetroLabel label4;
        private MetroFramework.Controls.MetroLabel label3;
        private MetroFramework.Controls.MetroButton b_scanStop;
        private MetroFramework.Controls.MetroRadioButton rb_saveAdd;
        private MetroFramework.Controls.MetroRadioButton rb_saveReplace;
        private MetroFramework.Controls.MetroLabel label7;
        private MetroFramework.Controls.MetroLabel label6;
        private MetroFramework.Controls.MetroLabel label2;
        private MetroFramework.Controls.MetroCheckBox cb_priority;
        private MetroFramework.Controls.MetroLabel l_selectedIU;
        private MetroFramework.Controls.MetroLabel l_selectedOU;
        private MetroFramework.Controls.MetroLabel label9;
        private MetroFramework.Controls.MetroLabel label8;
        /// <summary>
        /// Column 0; its bool cell values drive the units' enabled flags and the selected counters.
        /// </summary>
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        #endregion DESIGNER
    }
}
