using QuameTix.JalvirixUtils;
using MetroFramework;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace QuameTix.Protocols.SM
{
    public partial class frmDiscoverSM : MetroFramework.Forms.MetroForm
    {
        #region GLOBALS

        // Flag that indicates if any modification has been done on the form
        private bool formModified = false;
        private JalvirixComm.V6CommObject _mComm;

        bool isScanning = false;
        bool startScan = false;

        private Thread scanningTimeout;
        public int exportMode = 0;
        public List<SMUnit> _scannedUnits;
        private int _unitsLimit;
        bool isSavingUnit = false;

        // True to signal that some issues have been found during the
        // scanning process, and it is necessary to update some info.
        // This flag will have effect only when form.ShowDialog returns OK,
        // i.e: we could do the modifications in the dialogResults OK.
        internal Boolean saveChanges = false;

        #endregion

        #region FORM LOAD
        private void frmDiscoverSM_Load(object sender, EventArgs e)
        {
            // SetTabOrder everytime form is being loaded (avoid duplicated index)
            TabOrderManager tabOrder = new TabOrderManager(this);
            tabOrder.SetTabOrder();

            // Sets corporate colors from OEM structure
            SetOEMResources();

            // Setting all the tooltips texts.
            SetCustomTooltips();

            _mComm.NewCommMessage += InfoReceived;
            _mComm.ConnectionLoss += CommLossConnection;
            this.FormClosed += (s, e) =>
            {
                _mComm.NewCommMessage -= InfoReceived;
                _mComm.ConnectionLoss -= CommLossConnection;
            };

            // Asssign this function as the new form onChange event (even in child controls)
            CommonUtils.EventsChangedOnForm(this, InputControls_OnChange);
            formModified = false;
        }
        #endregion

        #region CONSTRUCTOR
        // Constructor
        public frmDiscoverSM(JalvirixComm.V6CommObject mComm, int unitsMax)
        {
            this.Owner = Program.GetMainForm(null);
            this._mComm = mComm;
            this._unitsLimit = unitsMax;

            // List of scanned units
            _scannedUnits = new List<SMUnit>();

            InitializeComponent();
            JalvirixAnalytics.TrackScreen(this.Name);
        }
        #endregion

        #region METHODS

        ///<summary>
        ///Sets up the tooltips text.
        ///</summary>
        private void SetCustomTooltips()
        {
            tt_scanSM.SetToolTip(b_scanStart, Properties.Resources.tooltip_smScan_b_start);
            tt_scanSM.SetToolTip(b_scanStop, Properties.Resources.tooltip_smScan_b_stop);
            tt_scanSM.SetToolTip(b_save, Properties.Resources.tooltip_b_save);
            tt_scanSM.SetToolTip(b_cancel, Properties.Resources.tooltip_b_cancel);
        }
        private void SetOEMResources()
        {
            dgv_units.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            dgv_units.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            dgv_units.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
        }
        delegate void SetTextInLabelCallback(Label l, string text);

        /// <summary>
        /// Sets the specified text in a label of the form. If called from another thread,
        /// the update is invoked on the UI thread. This
        /// is useful when some process is happening and controls should be updated.
        /// </summary>
        /// <param name="l">Label to be updated.</param>
        /// <param name="text">Text that will be written in the label.</param>
        private void SetTextInLabel(System.Windows.Forms.Label l, string text)
        {
            if (l.InvokeRequired)
            {
                SetTextInLabelCallback d = new SetTextInLabelCallback(SetTextInLabel);
                this.Invoke(d, new object[] { l, text });
            }
            else
            {
                l.Text = text;
                l.Update();
            }
        }

        /// <summary>
        /// Sets the given progress bar to marquee style and enables it.
        /// </summary>
        /// <param name="pb">Progress bar to be updated.</param>
        delegate void StartMarqueeProgressBarCallback(MetroFramework.Controls.MetroProgressBar pb);
        public void StartMarqueeProgressBar(MetroFramework.Controls.MetroProgressBar pb)
        {
            if (pb.InvokeRequired)
            {
                StartMarqueeProgressBarCallback d = new StartMarqueeProgressBarCallback(StartMarqueeProgressBar);
                this.Invoke(d, new object[] { pb });
            }
            else
            {
                pb.ProgressBarStyle = ProgressBarStyle.Marquee;
                pb.Value = 20;
                pb.ProgressBarStyle = ProgressBarStyle.Marquee;
                pb.MarqueeAnimationSpeed = 300;
                pb.Enabled = true;
                pb.Update();
            }
        }

        /// <summary>
        /// Change the progress bargiven style to continuous and value range from 0 to 100%
        /// </summary>
        /// <param name="pb">Progress bar to be updated.</param>
        delegate void SetContinuousProgressBarCallback(MetroFramework.Controls.MetroProgressBar pb);
        public void SetContinuousProgressBar(MetroFramework.Controls.MetroProgressBar pb)
        {
            if (pb.InvokeRequired)
            {
                SetContinuousProgressBarCallback d = new SetContinuousProgressBarCallback(SetContinuousProgressBar);
                this.Invoke(d, new object[] { pb });
            }
            else
            {
                pb.ProgressBarStyle = ProgressBarStyle.Continuous;
                pb.Maximum = 100;
            }
        }

        // Cross Thread operation between main Thread and this thread
        // Sets the progress bar control with the specified value

        delegate void SetProgressBarValueCallback(MetroFramework.Controls.MetroProgressBar pb, int value);

        private void SetProgressBarValue(MetroFramework.Controls.MetroProgressBar pb, int value)
        {
            if (pb.InvokeRequired)
            {
                SetProgressBarValueCallback d = new SetProgressBarValueCallback(SetProgressBarValue);
                this.Invoke(d, new object[] { pb, value });
            }
            else
            {
                l_scanInfo.Text = "Scanning...";
                pb.Value = value;
                l_percentScan.Text = value.ToString() + " %";
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Sets the control back color, enabled and visibileity.
        /// </summary>
        /// <param name="Control">Control name to be updated.</param>
        /// <param name="Color">Color given to the control to be updated.</param>
        /// <param name="Enabled">Control's new enabled value.</param>
        /// <param name="Visible">Control's new visibility value.</param>
        delegate void SetControlPropertiesCallback(Control ctrl, Color backColor, bool enabled, bool visible);
        private void SetControlProperties(Control ctrl, Color backColor, bool enabled, bool visible)
        {
            if (ctrl.InvokeRequired)
            {
                SetControlPropertiesCallback d = new SetControlPropertiesCallback(SetControlProperties);
                this.Invoke(d, new object[] { ctrl, backColor, enabled, visible });
            }
            else
            {
                ctrl.BackColor = backColor;
                ctrl.Enabled = enabled;
                ctrl.Visible = visible;
            }
        }

        /// <summary>
        /// Add a rowin the datagridview.
        /// </summary>
        /// <param name="dgv">DataGridViwe name to be updated.</param>
        /// <param name="dgvRow">DataGridViewRow to be add.</param>
        delegate void AddRowInDataGridViewCallback(DataGridView dgv, DataGridViewRow dgvRow);
        public void AddRowInDataGridView(DataGridView dgv, DataGridViewRow dgvRow)
        {
            if (dgv.InvokeRequired)
            {
                AddRowInDataGridViewCallback d = new AddRowInDataGridViewCallback(AddRowInDataGridView);
                this.Invoke(d, new object[] { dgv, dgvRow });
            }
            else
            {
                dgv.Rows.Add(dgvRow);
            }
        }

        /// <summary>
        /// Activate all scan controls in case of scanning is being done.
        /// Deactivate all scan controls if no scn in being done.
        /// </summary>
        /// <param name="scan">Bool value.</param>
        private void ArrangeControls(bool scan)
        {
            if (scan) //When scanning is happening.
            {
                SetControlProperties(b_save, b_save.BackColor, false, true);
                SetControlProperties(b_scanStart, b_scanStart.BackColor, false, true);
                SetControlProperties(b_scanStop, b_scanStop.BackColor, true, true);
            }
            else // When scanning is not happening.
            {
                if (dgv_units.Rows.Count > 0)
                {
                    SetControlProperties(b_save, b_save.BackColor, true, true);
                }
                SetControlProperties(b_scanStart, b_scanStart.BackColor, true, true);
                SetControlProperties(b_scanStop, b_scanStop.BackColor, false, true);
                SetControlProperties(pb_scan, pb_scan.BackColor, false, false);
                SetControlProperties(l_percentScan, pb_scan.BackColor, false, false);
                SetControlProperties(l_scanInfo, pb_scan.BackColor, false, false);
            }
        }

        /// <summary>
        /// Clear DataGravUnits when a new scanning start.
        /// </summary>
        private void ClearControls()
        {
            dgv_units.Rows.Clear();
            b_save.Enabled = false;
        }

        #endregion

        #region USER EVENTS

        // After loading the form, invoke this function every time user changes anything within the form.
        // This also includes child controls.
        private void InputControls_OnChange(object sender, System.EventArgs e)
        {
            formModified = true;
        }

        // Start doing Bus-Scan
        private void b_scanStart_Click(object sender, EventArgs e)
        {

            if (_mComm.Connected)
            {
                ClearControls();
                _scannedUnits.Clear();
                l_percentScan.Text = "0 %";
                l_scanInfo.Text = "Initializing Scan";
                pb_scan.Value = 0;
                startScan = true;
                _mComm.SendString("1SM:CMD:BUSSCAN", true);
                ArrangeControls(true);
                scanningTimeout = new Thread(WaitConnection);
                scanningTimeout.IsBackground = true;
                scanningTimeout.Start();
            }
            else
            {
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.warning_startScanNotConnected, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void b_save_Click(object sender, EventArgs e)
        {
            if (SaveChanges())
            {
                saveChanges = true;
                _mComm.NewCommMessage -= InfoReceived;
                // The scan's 500 ms watcher calls into the window: it has ended before the window goes.
                while (scanningTimeout != null && !scanningTimeout.Join(20)) Application.DoEvents();
                this.Close();
            }
        }

        // Stop doing Bus-Scan
        private void b_scanStop_Click(object sender, EventArgs e)
        {
            if (isScanning)
            {
                if (MetroMessageBox.Show(this, Properties.Resources.message_questionStopScan, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    StopScanning();
                }
            }
        }

        // Cancel form edit
        private void b_cancel_Click(object sender, EventArgs e)
        {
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
            _mComm.NewCommMessage -= InfoReceived;
            // The scan's 500 ms watcher calls into the window: it has ended before the window goes.
            while (scanningTimeout != null && !scanningTimeout.Join(20)) Application.DoEvents();
            this.Close();
        }

        // Key event in the entire form. Detects if Esc is pressed (and no other key modifier is being used).
        // Then, if no changes have been previously done, close form. If changes have been made, show warning box.
        private void frmDiscoverSM_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Escape) && (e.Modifiers == 0))
            {
                if (formModified)
                {
                    if (MetroMessageBox.Show(this.TopLevelControl, Properties.Resources.message_closeForm, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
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

        #endregion

        #region OTHER

        /// <summary>
        /// Stores the export mode selected by the user and keeps only the
        /// checked units, renumbering their indexes.
        /// </summary>
        private bool SaveChanges()
        {
            List<SMUnit> unitsToSave = new List<SMUnit>();

            if (rb_saveReplace.Checked)
            {
                exportMode = 0; //exportMode 0 replace all units
            }
            else
            {
                exportMode = 1; //exportMode 1 add units to current list
            }

            foreach (DataGridViewRow row in dgv_units.Rows)
            {
                if (Convert.ToBoolean(row.Cells[0].Value))
                {
                    unitsToSave.Add(_scannedUnits[row.Index]);
                }
            }

            for (int i = 0; i < unitsToSave.Count; i++) //reset unit IDs
            {
                SMUnit unit = new SMUnit(unitsToSave[i]);
                unit.idx = i;
                unitsToSave[i] = unit;
            }

            _scannedUnits = unitsToSave;

            return true;
        }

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
        /// Method called when a Communication Error E06 is shown.
        /// Release scanning Thread. Runs on UI Thread.
        /// </summary>
        private void CommLossConnection(Object sender, EventArgs e)
        {
            string info;
            try
            {
                info = sender.ToString();
                if (info != "")
                {
                    this.Invoke(new System.Action(() =>
                    {
                        MetroMessageBox.Show(this, info, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }));
                }

                if (_mComm != null)
                {
                    _mComm.Disconnect();
                }
            }
            catch (Exception error)
            {
                JalvirixLog.WriteError(error);
            }
        }

        private void StopScanning()
        {
            //when the scan is manually canceled, we segue like the BUSSCAN:END event has happen. no timeout!
            isScanning = false;
            _mComm.SendString("1SM:CMD:STOPBUSSCAN", forceSend: true);
            ArrangeControls(false);
            this.Invoke(new MethodInvoker(() =>
            {
            }));
        }

        // Data received in the form from JalvirixBox ------------------------------------------------------
        // Parse the information received in text format and saves it in a DataGridView as a new scanned unit
        void InfoReceived(Object s, EventArgs e)
        {
            string[] lines = Regex.Split(s.ToString(), "\r\n");

            foreach (string line in lines)
            {
                if (startScan)
                {
                    if (line.Contains("1SM:CMD:OK"))
                    {
                        StartScanning();
                        startScan = false;
                    }
                }

                if (line.Contains("1SM:CMD:ERR"))
                {
                    startScan = false;
                    this.Invoke(new System.Action(() =>
                    {
                        MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_sm_scanFailed,
                        "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }));
                    StopScanning();
                }

                if (line.Contains("1SM:CMD:BUSSCAN:ERR"))
                {
                    this.Invoke(new System.Action(() =>
                    {
                        MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_sm_scanFailed,
                        "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }));
                    isScanning = false;
                    startScan = false;
                    ArrangeControls(false);
                }

                if (isScanning && line.Contains("CMD:BUSSCAN:MODEL"))
                {
                    ParseScannedUnit(line);
                }

                if (line.Contains("%"))
                {
                    UpdateScanProgressBar(line);
                }

                if (isScanning && line.Contains("CMD:BUSSCAN:END"))
                {
                    isScanning = false;
                    startScan = false;
                    _scannedUnits = _scannedUnits.OrderBy(x => x.idx).ToList();
                    ArrangeControls(false);
                    this.Invoke(new MethodInvoker(() =>
                    {
                        LoadUnitsInDGV();
                    }));
                }
            }
        }

        private void LoadUnitsInDGV()
        {
            dgv_units.Rows.Clear();

            _scannedUnits = _scannedUnits.OrderBy(x => x.indoorUnit).OrderBy(x => x.outdoorUnit).ToList();

            foreach (SMUnit unit in _scannedUnits)
            {
                dgv_units.Rows.Add(GetRowFromUnit(unit)); // adding units to datagrid
            }

            if (dgv_units.RowCount > 0)
            {
                b_save.Enabled = true;
            }
        }

        private DataGridViewRow GetRowFromUnit(SMUnit unit)
        {
            DataGridViewRow row = new DataGridViewRow();

            DataGridViewCell cellName = new DataGridViewTextBoxCell();
            DataGridViewCell cellEnable = new DataGridViewCheckBoxCell();

            cellEnable.Value = unit.enabled;
            row.Cells.Add(cellEnable);

            cellName = new DataGridViewTextBoxCell();
            cellName.Value = unit.outdoorUnit.ToString().PadLeft(2, '0');
            row.Cells.Add(cellName);

            cellName = new DataGridViewTextBoxCell();
            cellName.Value = unit.indoorUnit.ToString().PadLeft(2, '0');
            row.Cells.Add(cellName);

            cellName = new DataGridViewTextBoxCell();
            cellName.Value = JalvirixSM.GetTypeTextFromIndex(unit.type);
            row.Cells.Add(cellName);

            cellName = new DataGridViewTextBoxCell();
            cellName.Value = JalvirixSM.GetTempSensorTextFromIndex(unit.tempSensor);
            row.Cells.Add(cellName);

            return row;
        }

        private void ParseScannedUnit(string line)
        {
            //sending SAVE:0,7,1:I_UNIT_TYPE:EHS,RoomTS=1
            string[] buf = line.Split(new char[] { ':' });

            while (isSavingUnit)
            {
                System.Threading.Thread.Sleep(50);
            }
            isSavingUnit = true;

            SMUnit unit = new SMUnit();
            unit.idx = _scannedUnits.Count;
            unit.type = JalvirixSM.GetTypeFromText(TypeUtils.ParseParameter(buf[3]));
            unit.outdoorUnit = Convert.ToInt32(TypeUtils.ParseParameter(buf[4]));
            unit.indoorUnit = Convert.ToInt32(TypeUtils.ParseParameter(buf[5]));
            if (buf.Length > 6 && unit.type == SmUnitType.EHS)
            {
                unit.tempSensor = PraseTemperatureSensor(buf[6]);
            }
            else
            {
                unit.tempSensor = SmTempSensor.NA;
            }
            unit.description = "";
            unit.enabled = true;
            if (unit.type != SmUnitType.OU)
            {
                _scannedUnits.Add(unit);
            }
            isSavingUnit = false;
        }

        private SmTempSensor PraseTemperatureSensor(string optionalParams)
        {
            if (optionalParams.Contains("RoomTS"))
            {
                return SmTempSensor.ENABLED;
            }
            else
            {
                return SmTempSensor.DISABLED;
            }
        }

        private void UpdateScanProgressBar(string line)
        {
            string[] t = line.Split(new char[] { '=' });
            string str = t[1];
            int value = Convert.ToInt32(str.Substring(0, str.Length - 1));
            SetProgressBarValue(pb_scan, value);
        }

        private void StartScanning()
        {
            isScanning = true;
            SetControlProperties(pb_scan, pb_scan.BackColor, true, true);
            SetControlProperties(l_percentScan, pb_scan.BackColor, true, true);
            SetControlProperties(l_scanInfo, l_scanInfo.BackColor, true, true);
            SetTextInLabel(l_scanInfo, "Preparing Samsung Scan...");
        }

        #endregion
    }

}
