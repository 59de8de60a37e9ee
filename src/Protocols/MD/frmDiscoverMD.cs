/*
 * Drives a modal dialog that asks a gateway to scan one bus line for indoor units, lists what it
 * finds and hands the ticked units back to the caller. The Start button sends a BUSSCAN command
 * and launches a 500 ms watcher thread. DataReceived then walks each incoming line: it switches
 * state on the OK reply, collects unit lines into _scannedUnits, moves the progress bar on STATUS
 * lines and fills the grid on END. Two flags carry the scan state across threads: startScan_IU is
 * set while the command awaits its reply, and isScanning_IU while results stream in. Helpers that
 * touch controls re-enter themselves through Invoke when called off the UI thread, and after Save
 * the caller reads the selection from _scannedUnits and the chosen mode from exportMode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using MetroFramework;
using MetroFramework.Controls;
using MetroFramework.Forms;
using JalvirixComm;
using System.Threading;
using System.Windows.Forms;
using QuameTix.JalvirixUtils;
using System.CodeDom;
using System.Text.RegularExpressions;

namespace QuameTix.Protocols.MD
{
    public partial class frmDiscoverMD : MetroForm
    {
        #region Variables Locales
        /// <summary>
        /// Set by the change handler that CommonUtils.EventsChangedOnForm attaches; Escape asks for
        /// confirmation only when it is true.
        /// </summary>
        private bool formModified;
        private V6CommObject _mComm;
        private bool isScanning_IU;
        /// <summary>
        /// True from sending the scan command until its first OK or ERR reply. The OK reply is
        /// acted on only while this is set, so a later OK line does not restart the scan.
        /// </summary>
        private bool startScan_IU;
        /// <summary>
        /// One watcher thread per scan; both closing paths join it before the window goes.
        /// </summary>
        private Thread scanningTimeout;
        /// <summary>
        /// 0 when Replace is chosen, 1 when Add is chosen; written by SaveChanges and read by the
        /// caller after OK.
        /// </summary>
        public int exportMode = 0;
        /// <summary>
        /// Holds every parsed unit during a scan; after a successful save it holds just the ticked
        /// units, renumbered from 0.
        /// </summary>
        public List<MdUnit> _scannedUnits;
        private int _maxUnits;
        /// <summary>
        /// Taken only around the parse that appends to _scannedUnits.
        /// </summary>
        private Mutex savingUnitMutex;

        private int _lineIdx;
        #endregion

        #region Delegados

        /// <summary>
        /// Each delegate matches the signature of the helper of the same name, so that helper can
        /// pass itself to Invoke.
        /// </summary>
        private delegate void AddRowInDataGridViewCallback(DataGridView dgv, DataGridViewRow dgvRow);
        private delegate void SetContinuousProgressBarCallback(MetroProgressBar pb);
        private delegate void SetControlPropertiesCallback(Control ctrl, Color backColor, bool enabled, bool visible);
        private delegate void SetProgressBarValueCallback(MetroProgressBar pb, int value);
        private delegate void SetTextInLabelCallback(Label l, string text);
        private delegate void StartMarqueeProgressBarCallback(MetroProgressBar pb);

        #endregion

        #region Constructor

        /// <summary>
        /// maxUnits caps how many units may be ticked for saving. lineIdx is the bus line that gets
        /// scanned. The dialog attaches to mComm's events here; they are detached when the
        /// dialog closes.
        /// </summary>
        public frmDiscoverMD(V6CommObject mComm, int maxUnits, int lineIdx)
        {
            _mComm = mComm;
            _maxUnits = maxUnits;
            _lineIdx = lineIdx;
            _scannedUnits = new List<MdUnit>();
            InitializeComponent();
            TabOrderManager tabOrderManager = new TabOrderManager(this);
            tabOrderManager.SetTabOrder();
            SetOEMResources();
            SetCustomTooltips();
            JalvirixAnalytics.TrackScreen(Name);
            _mComm.NewCommMessage += DataReceived;
            _mComm.ConnectionLoss += CommLossConnection;
            FormClosed += (s, e) =>
            {
                _mComm.NewCommMessage -= DataReceived;
                _mComm.ConnectionLoss -= CommLossConnection;
            };
            savingUnitMutex = new Mutex();
            CommonUtils.EventsChangedOnForm(this, InputControls_OnChange);
            // Reset after the change hooks are attached, so the dialog opens unmodified.
            formModified = false;
        }


        private void InputControls_OnChange(object sender, EventArgs e)
        {
            formModified = true;
        }
        #endregion

        #region Metodos_Auxiliares

        private void SetCustomTooltips()
        {
            tt_scanMD.SetToolTip(b_scanStart, Resources.tt_disc_b_scanStart);

            tt_scanMD.SetToolTip(b_scanStop, Resources.tt_disc_b_scanStop);

            tt_scanMD.SetToolTip(rb_saveAdd, Resources.tt_disc_rb_saveAdd);

            tt_scanMD.SetToolTip(rb_saveReplace, Resources.tt_disc_rb_saveReplace);

            tt_scanMD.SetToolTip(b_save, Resources.tt_disc_b_save);

            tt_scanMD.SetToolTip(b_cancel, Resources.tt_disc_b_cancel);
        }

        private void SetOEMResources()
        {
            dgv_units.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            dgv_units.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            dgv_units.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
        }

        /// <summary>
        /// Pattern shared by the helpers below: if the control needs marshalling, the same method
        /// is called again on the UI thread through the form's synchronous Invoke, and the else
        /// branch does the work there.
        /// </summary>
        private void SetTextInLabel(Label l, string text)
        {
            if (l.InvokeRequired)
            {
                SetTextInLabelCallback d = new SetTextInLabelCallback(SetTextInLabel);
                Invoke(d, new object[] { l, text });
            }

            else
            {
                l.Text = text;
                // Update repaints the label at once instead of waiting for the next paint message.
                l.Update();
            }
        }

        public void StartMarqueeProgressBar(MetroProgressBar pb)
        {
            if (pb.InvokeRequired)
            {
                StartMarqueeProgressBarCallback d = new StartMarqueeProgressBarCallback(StartMarqueeProgressBar);
                Invoke(d, new object[] { pb });
            }
            else
            {
                pb.ProgressBarStyle = ProgressBarStyle.Marquee; // Workaround.
                pb.Value = 20;
                pb.ProgressBarStyle = ProgressBarStyle.Marquee;
                pb.MarqueeAnimationSpeed = 300;
                pb.Enabled = true;
                pb.Update();
            }
        }

        public void SetContinuousProgressBar(MetroProgressBar pb)
        {
            if (pb.InvokeRequired)
            {
                SetContinuousProgressBarCallback d = new SetContinuousProgressBarCallback(SetContinuousProgressBar);
                Invoke(d, new object[] { pb });
            }
            else
            {
                pb.ProgressBarStyle = ProgressBarStyle.Continuous;
                // A Maximum of 100 matches the percent values that UpdateScanProgressBar passes
                // in.
                pb.Maximum = 100;
            }
        }

        private void SetProgressBarValue(MetroProgressBar pb, int value)
        {
            if (pb.InvokeRequired)
            {
                SetProgressBarValueCallback d = new SetProgressBarValueCallback(SetProgressBarValue);
                Invoke(d, new object[] { pb, value });
            }
            else
            {
                // The first STATUS line after the OK reply replaces the preparing text set by
                // StartScanning_IU.
                if (isScanning_IU) { l_scanInfo.Text = "Scanning Indoor Units..."; }
                pb.Value = value;
                l_percentScan.Text = value + " %";
                // DoEvents lets the UI thread repaint the bar and the label before the next line
                // is processed.
                Application.DoEvents();
            }
        }

        private void SetControlProperties(Control ctrl, Color backColor, bool enabled, bool visible)
        {
            if (ctrl.InvokeRequired)
            {
                SetControlPropertiesCallback d = new SetControlPropertiesCallback(SetControlProperties);
                Invoke(d, new object[] { ctrl, backColor, enabled, visible });
            }
            else
            {
                ctrl.BackColor = backColor;
                ctrl.Enabled = enabled;
                ctrl.Visible = visible;
            }
        }

        public void AddRowInDataGridView(DataGridView dgv, DataGridViewRow dgvRow)
        {
            if (dgv.InvokeRequired)
            {
                AddRowInDataGridViewCallback d = new AddRowInDataGridViewCallback(AddRowInDataGridView);
                Invoke(d, new object[] { dgv, dgvRow });
            }
            else { dgv.Rows.Add(dgvRow); }

        }

        /// <summary>
        /// With scan true, Save and Start are locked and Stop is enabled; with false, Start is
        /// re-enabled, Stop is disabled, and the progress bar and both scan labels are hidden.
        /// </summary>
        private void ArrangeControls(bool scan)
        {
            if (scan) // Scanning in progress.
            {
                SetControlProperties(b_save, b_save.BackColor, false, true);
                SetControlProperties(b_scanStart, b_scanStart.BackColor, false, true);
                SetControlProperties(b_scanStop, b_scanStop.BackColor, true, true);
            }
            else
            { // Scanning NOT in progress.
                // Save is only ever enabled here, never disabled, so it keeps the false set by
                // ClearControls until rows exist; at scan END the grid is still empty at this
                // point, so LoadUnitsInDGV enables Save afterwards.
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

        private void ClearControls()
        {
            dgv_units.Rows.Clear();
            b_save.Enabled = false;
        }




        #endregion

        #region Eventos

        private void b_scanStart_Click(object sender, EventArgs e)
        {
            // Without a connection nothing is sent and nothing in the dialog changes; the user
            // only gets a warning.
            if (_mComm.Connected)
            {
                StartIUBusscan(_lineIdx);
            }
            else
            {
                MetroMessageBox.Show(Application.OpenForms[0], QuameTix.Properties.Resources.warning_startScanNotConnected, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// Runs on the UI thread and resets the grid, the list and the progress display. The
        /// pending flag is raised before the command is sent so the OK reply is recognised whenever
        /// it arrives.
        /// </summary>
        private void StartIUBusscan(int linkID)
        {
            ClearControls();
            _scannedUnits.Clear();
            l_percentScan.Text = "0 %";
            l_scanInfo.Text = "Initializing Scan";
            pb_scan.Value = 0;
            startScan_IU = true;
            // linkID comes from the lineIdx given to the constructor; with lineIdx 2 the text sent
            // is 1MD:CMD:BUSSCAN:LNK:2.
            _mComm.SendString("1MD:CMD:BUSSCAN:LNK:" + linkID.ToString(), true);
            ArrangeControls(true);
            // A background thread, so a watcher that is still sleeping does not keep the process
            // alive.
            scanningTimeout = new Thread(WaitConnection_IU) { IsBackground = true};
            scanningTimeout.Start();
        }


        private void b_save_Click(object sender, EventArgs e)
        {
            if (SaveChanges())
            {
                // Detaches from the shared comm object so that a closed dialog no longer receives
                // gateway messages. The ConnectionLoss handler is detached when the form closes.
                _mComm.NewCommMessage -= DataReceived;
                // The scan's 500 ms watcher calls into the window: it has ended before the window goes.
                while (scanningTimeout != null && !scanningTimeout.Join(20)) Application.DoEvents();
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
            else
            {
                MetroMessageBox.Show(Application.OpenForms[0], "Max Units count reached", "",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// While a scan runs, the user must confirm stopping it; answering No leaves the dialog
        /// open and the scan running.
        /// </summary>
        private void b_cancel_Click(object sender, EventArgs e)
        {
            if (isScanning_IU)
            {
                if (MetroMessageBox.Show(this, QuameTix.Properties.Resources.message_questionStopScan, "", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    StopScanning_IU();
                }
                else { return; }
            }
            _mComm.NewCommMessage -= DataReceived;
            // The scan's 500 ms watcher calls into the window: it has ended before the window goes.
            while (scanningTimeout != null && !scanningTimeout.Join(20)) Application.DoEvents();
            DialogResult = DialogResult.Cancel;
            Close();
        }


        /// <summary>
        /// Outside a scan this button does nothing.
        /// </summary>
        private void b_scanStop_Click(object sender, EventArgs e)
        {
            if (isScanning_IU)
            {
                if (MetroMessageBox.Show(this, QuameTix.Properties.Resources.message_questionStopScan, "", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    StopScanning_IU();
                }
                else { return; }
                return;
            }
        }

        /// <summary>
        /// Row positions map straight to _scannedUnits indices, because LoadUnitsInDGV adds one row
        /// per unit in list order.
        /// </summary>
        private bool SaveChanges()
        {
            List<MdUnit> selectedUnits = new List<MdUnit>();

            // Ver el modo de guardado seleccionado y guardarlo.
            if (rb_saveReplace.Checked) { exportMode = 0; }
            else { exportMode = 1; }

            // Aquellas filas que estén marcadas para guardar serán las que se guarden en la exportación.
            foreach (DataGridViewRow dgvRow in dgv_units.Rows)
            {
                // Column 0 is the checkbox column, and Convert.ToBoolean turns a null,
                // never-touched cell into false, so only ticked rows are taken.
                if (Convert.ToBoolean(dgvRow.Cells[0].Value))
                {
                    selectedUnits.Add(_scannedUnits[dgvRow.Index]);
                }
            }

            // Recalcular los indices
            foreach (MdUnit ldu in selectedUnits)
            {
                // Renumbers the selection 0, 1, 2 and so on; ticking the units in rows 1, 4 and 6
                // gives them Index 0, 1 and 2. This runs before the count check, so the units'
                // Index values change even when the save is refused.
                ldu.Index = selectedUnits.IndexOf(ldu);
            }

            // Check Units Count
            if (selectedUnits.Count > _maxUnits)
            {
                // Si se excede el maximo de unidades permitidas no se cerrará la ventana.
                return false;
            }


            // With _maxUnits 4, five ticked rows return false above and leave _scannedUnits as
            // scanned; four or fewer replace it with the selection.
            _scannedUnits = selectedUnits;
            return true;
        }


        #endregion

        #region Eventos de comunicación

        /// <summary>
        /// If no OK reply has set isScanning_IU within 500 ms, the scan is abandoned and the
        /// controls are reset. The catches cover a window that has already been disposed or has
        /// lost its handle by then.
        /// </summary>
        private void WaitConnection_IU()
        {
            Thread.Sleep(500);
            if (!isScanning_IU)
            {
                try { StopScanning_IU(); }
                catch (ObjectDisposedException) { }
                catch (InvalidOperationException) { }
            }
        }

        /// <summary>
        /// Uses the sender's text as the message. An empty text skips the message box, but the link
        /// is dropped either way, and any failure is only logged.
        /// </summary>
        private void CommLossConnection(object sender, EventArgs e)
        {
            // Lanza un mensaje asincrono para indicar que se ha perdido la conexión y cierra el socket del IBOX.
            string error;
            try
            {
                error = sender.ToString();
                if (error != "")
                {
                    Invoke(new Action(() =>
                    {
                        MetroMessageBox.Show(this, error, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }));
                }

                if (_mComm != null)
                {
                    _mComm.Disconnect();
                }
            }

            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
            }
        }

        /// <summary>
        /// Both flags are cleared before the stop command is sent, so later unit and END lines are
        /// ignored.
        /// </summary>
        private void StopScanning_IU()
        {
            isScanning_IU = false;
            startScan_IU = false;
            _mComm.SendString("1MD:CMD:STOPBUSSCAN", true);
            ArrangeControls(false);
            Invoke(new MethodInvoker(delegate { return; }));
        }


        /// <summary>
        /// Splits each message on CRLF and tests every line against all of the checks below in
        /// turn; one line can match more than one check.
        /// </summary>
        private void DataReceived(object s, EventArgs e)
        {

            // Separar por saltos de linea.
            string[] lines = Regex.Split(s.ToString(), "\r\n");
            // Línea por línea guardada.
            foreach (string line in lines)
            {
                #region START_SCAN RESPONSE


                if (startScan_IU && line.Contains("1MD:CMD:OK"))
                {
                    StartScanning_IU();
                    startScan_IU = false;
                }

                // Matches whatever the pending state is; BUSSCAN:ERR lines do not contain this
                // text and are handled further down.
                if (line.Contains("1MD:CMD:ERR"))
                {
                    startScan_IU = false;
                    Invoke(new Action(() =>
                    {
                        MetroMessageBox.Show(Application.OpenForms[0], Resources.message_unableStartScan, "",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }));
                    StopScanning_IU();
                }
                if (isScanning_IU && line.Contains("CMD:BUSSCAN:LNK") && line.Contains("MODEL"))
                {
                    // The shared list is handed to ParseScannedIUUnit only while the mutex is
                    // held.
                    savingUnitMutex.WaitOne();
                    JalvirixMD.ParseScannedIUUnit(line, _scannedUnits);
                    savingUnitMutex.ReleaseMutex();
                }

                if (isScanning_IU && line.Contains("CMD:BUSSCAN:END"))
                {
                    isScanning_IU = false;
                    startScan_IU = false;
                    // Sorted by Index here, then by IUAddress in LoadUnitsInDGV; OrderBy is
                    // stable, so units that share an address keep their Index order.
                    _scannedUnits = _scannedUnits.OrderBy(x => x.Index).ToList();
                    ArrangeControls(false);
                    // The grid is filled on the UI thread after ArrangeControls, which is why Save
                    // is enabled inside LoadUnitsInDGV.
                    Invoke(new MethodInvoker(delegate { LoadUnitsInDGV(); }));
                }


                if (line.Contains("1MD:CMD:BUSSCAN:ERR"))
                {
                    Invoke(new Action(() =>
                    {
                        MetroMessageBox.Show(Application.OpenForms[0], Resources.message_unableStartScan, "",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }));
                    isScanning_IU = false;
                    startScan_IU = false;
                    ArrangeControls(false);
                }

                // STATUS lines move the bar regardless of the scan flags.
                if (line.Contains("STATUS"))
                {
                    UpdateScanProgressBar(line);
                }

                #endregion
            }
        }


        /// <summary>
        /// Must run on the UI thread. The list is reordered before the rows are added, so row i
        /// always shows _scannedUnits[i], which SaveChanges relies on.
        /// </summary>
        private void LoadUnitsInDGV()
        {
            dgv_units.Rows.Clear();
            _scannedUnits = _scannedUnits.OrderBy(x => x.IUAddress).ToList();
            foreach (MdUnit unit in _scannedUnits)
            {
                dgv_units.Rows.Add(unit.GetDiscoverRow());
            }
            if (dgv_units.RowCount > 0) { b_save.Enabled = true; }

        }

        private void UpdateScanProgressBar(string line)
        {
            // For a line whose fourth colon-separated field is STATUS=45%, the part after '=' is
            // 45%; the last character is dropped and 45 reaches the bar.
            string pct = line.Split(':')[3].Split('=')[1]; // Obtener la barra de progreso.
            int perc = Convert.ToInt32(pct.Substring(0, pct.Length - 1));
            SetProgressBarValue(pb_scan, perc);
        }


        /// <summary>
        /// Called when the OK reply arrives; it shows the progress bar and both scan labels.
        /// Setting isScanning_IU also keeps the watcher from abandoning the scan.
        /// </summary>
        private void StartScanning_IU()
        {
            isScanning_IU = true;
            SetControlProperties(pb_scan, pb_scan.BackColor, true, true);
            SetControlProperties(l_percentScan, pb_scan.BackColor, true, true);
            SetControlProperties(l_scanInfo, l_scanInfo.BackColor, true, true);
            SetTextInLabel(l_scanInfo, "Preparing Midea Indoor Units Scan...");
        }


        #endregion

        private void frmDiscoverMD_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees Escape before the focused control does; Escape
            // pressed with Ctrl, Shift or Alt is ignored.
            if (e.KeyCode == Keys.Escape && e.Modifiers == 0)
            {
                if (formModified)
                {
                    // OK runs the Cancel path, which still asks again if a scan is running.
                    if (MetroMessageBox.Show(this.TopLevelControl, QuameTix.Properties.Resources.message_closeForm, "",
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.OK)
                        b_cancel_Click(null, null);
                }
                else
                { b_cancel_Click(null, null); }
            }
        }
    }
}
