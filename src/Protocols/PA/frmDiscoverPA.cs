/*
 * Runs the bus scan dialog for one line: it sends scan commands over the shared connection object,
 * parses the replies into unit lists and shows them in a grid where the user ticks the units to
 * keep. A normal scan sends one indoor scan command, while a deep scan first runs an outdoor scan,
 * keeps only the found outdoor numbers inside the chosen range, then starts a deep indoor scan for
 * those. Each kind of scan has two flags: a start flag set when the command is sent and a scanning
 * flag set when the OK reply arrives, with a 500 ms watcher thread that stops the scan if no OK
 * came. Replies arrive through DataReceived, which routes grid, label and dialog work onto the UI
 * thread with Invoke. On save the checked units replace _scannedUnits, and saveChanges and
 * exportMode tell the caller what to do with them.
 */
using QuameTix.Properties;
using QuameTix.JalvirixUtils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using MetroFramework.Controls;
using MetroFramework.Forms;
using MetroFramework;

namespace QuameTix.Protocols.PA
{
	public partial class frmDiscoverPA : MetroForm
	{
		/// <summary>
		/// Set true by any input change hooked in the constructor; Escape asks for confirmation
		/// only while it is true.
		/// </summary>
		private bool formModified = false;

		//Protocol communication
		private JalvirixComm.V6CommObject _mComm;
		/// <summary>
		/// True from the OK reply to an indoor scan until its end line, a stop or an error; unit
		/// and end lines are only taken while it is set.
		/// </summary>
		private bool isScanning_IU = false;
		/// <summary>
		/// True from sending the indoor scan command until the OK or error reply, or until the
		/// watcher gives up; an OK line starts the scan only while it is set.
		/// </summary>
		private bool startScan_IU = false;
		/// <summary>
		/// Outdoor counterparts of the two flags above, driven by the OUBUSSCAN command and its
		/// replies.
		/// </summary>
		private bool isScanning_OU = false;
		private bool startScan_OU = false;

		/// <summary>
		/// Watcher thread of the latest scan; each new scan replaces it, and save and cancel wait
		/// for it to end before closing.
		/// </summary>
		private Thread scanningTimeout;

		/// <summary>
		/// Set by SaveChanges from the radio buttons, so it reflects the user's choice only after a
		/// save.
		/// </summary>
		public int exportMode = 0;		// 0:Replace, 1:Add

		/// <summary>
		/// Units reported by the indoor scan; after a successful save it holds only the checked
		/// units, renumbered from 0.
		/// </summary>
		public List<PAUnit> _scannedUnits = new List<PAUnit>();
		/// <summary>
		/// Outdoor unit numbers reported by the outdoor half of a deep scan.
		/// </summary>
		private List<int> _scannedOUUnits = new List<int>();
		/// <summary>
		/// Inclusive range from the two numeric boxes: start 1 and end 30 give 30 numbers, and a
		/// start above the end leaves it empty.
		/// </summary>
		private List<int> selectedOUUnits;
		/// <summary>
		/// Upper bound on checked units; SaveChanges refuses a selection larger than this.
		/// </summary>
		private int _maxUnits;
		/// <summary>
		/// Held around each parse call so unit lines are added to a list one at a time.
		/// </summary>
		private Mutex savingUnitMutex;
		/// <summary>
		/// Set only on the save path before closing, so the caller can tell a save from a cancel.
		/// </summary>
		internal bool saveChanges = false;
		/// <summary>
		/// Link index sent in every scan command.
		/// </summary>
		private int _lineIdx;

		/// <summary>
		/// Binds the dialog to one connection and line; the handlers added here are removed in
		/// FormClosed so a closed dialog gets no more replies.
		/// </summary>
		public frmDiscoverPA(JalvirixComm.V6CommObject mComm, int maxUnits, int lineIdx)
		{
			_mComm = mComm;
			_maxUnits = maxUnits;
			_lineIdx = lineIdx;

			InitializeComponent();

			l_lineName.Text = string.Format(Resources.discover_l_lineName, (lineIdx + 1).ToString());

			TabOrderManager tom = new TabOrderManager(this);
			tom.SetTabOrder();

			SetOEMResources();
			SetCustomTooltips();

			JalvirixAnalytics.TrackScreen(this.Name);

			_mComm.NewCommMessage += DataReceived;
			_mComm.ConnectionLoss += CommLossConnection;
			this.FormClosed += (s, e) =>
			{
				_mComm.NewCommMessage -= DataReceived;
				_mComm.ConnectionLoss -= CommLossConnection;
			};

			savingUnitMutex = new Mutex();

			this.EventsChangedOnForm(InputControls_OnChange);
			// Reset after hooking the change handler so the dialog opens as unmodified.
			formModified = false;
		}

		#region Formatting functions
		/// <summary>
		/// Replaces the designer tooltips of the scan and save controls with texts from the
		/// resources.
		/// </summary>
		private void SetCustomTooltips()
		{
			tt_scanPA.SetToolTip(cb_enableDeepScan, Resources.tt_disc_cb_enableDeepScan);
			tt_scanPA.SetToolTip(nb_startOU, Resources.tt_disc_nb_startOU);
			tt_scanPA.SetToolTip(nb_endOU, Resources.tt_disc_nb_endOU);
			tt_scanPA.SetToolTip(b_scanStart, Resources.tt_disc_b_scanStart);
			tt_scanPA.SetToolTip(b_scanStop, Resources.tt_disc_b_scanStop);
			tt_scanPA.SetToolTip(rb_saveAdd, Resources.tt_disc_rb_saveAdd);
			tt_scanPA.SetToolTip(rb_saveReplace, Resources.tt_disc_rb_saveReplace);
			tt_scanPA.SetToolTip(b_save, Resources.tt_disc_b_save);
			tt_scanPA.SetToolTip(b_cancel, Resources.tt_disc_b_cancel);
		}

		/// <summary>
		/// Gives grid selection the OEM color and keeps column headers on one line.
		/// </summary>
		private void SetOEMResources()
		{
			// DataGridView Selection Color
			dgv_units.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
			dgv_units.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
			dgv_units.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
		}

		/// <summary>
		/// Like the other helpers here, it calls itself again through Invoke when reached off the
		/// UI thread, so the control is only changed on the UI thread.
		/// </summary>
		private void SetTextInLabel(Label l, string text)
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
		/// Switches the bar to marquee animation on the UI thread.
		/// </summary>
		public void StartMarqueeProgressBar(MetroProgressBar pb)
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
		/// Switches the bar back to continuous mode with a maximum of 100.
		/// </summary>
		public void SetContinuousProgressBar(MetroProgressBar pb)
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

		private void SetProgressBarValue(MetroProgressBar pb, int value)
		{
			if (pb.InvokeRequired)
			{
				SetProgressBarValueCallback d = new SetProgressBarValueCallback(SetProgressBarValue);
				this.Invoke(d, new object[] { pb, value });
			}
			else
			{
				// Besides the value, the status text follows whichever scan is running and the
				// percent label is set, so 45 reads "45 %"; DoEvents lets the window repaint.
				if (isScanning_IU)
				{
					l_scanInfo.Text = "Scanning Indoor Units...";
				}
				else if (isScanning_OU)
				{
					l_scanInfo.Text = "Scanning Outdoor Units...";
				}
				pb.Value = value;
				l_percentScan.Text = value.ToString() + " %";
				Application.DoEvents();
			}
		}
		/// <summary>
		/// Sets color, enabled and visible together on the UI thread.
		/// </summary>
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
		/// While scanning only stop is enabled; when idle, start is enabled, stop is disabled, the
		/// progress bar and its labels are hidden, and save is enabled only if the grid has rows,
		/// otherwise left as it was.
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
				// On Load to allow export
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
		/// Run before each scan so old rows and an enabled save button do not carry into the new
		/// results.
		/// </summary>
		private void ClearControls()
		{
			// Clear Table and Buttons
			dgv_units.Rows.Clear();
			b_save.Enabled = false;
		}
		#endregion

		#region Input changes functions
		/// <summary>
		/// Triggers on any change in input controls to mark the form as modified.
		/// </summary>
		private void InputControls_OnChange(Object sender, EventArgs e)
		{
			formModified = true;
		}
		#endregion

		#region Events functions
		/// <summary>
		/// Nothing is sent while the connection is down. A deep scan collects the outdoor range and
		/// begins with the outdoor scan; a normal scan goes straight to the indoor scan with
		/// outdoor units 0 and 1.
		/// </summary>
		private void b_scanStart_Click(object sender, EventArgs e)
		{
			if (_mComm.Connected)
			{
				bool deepScan = cb_enableDeepScan.Checked;
				if (deepScan)
				{
					MetroMessageBox.Show(this, Resources.warning_deepScan, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
					selectedOUUnits = new List<int>();
					for (int i = (int)nb_startOU.Value; i <= (int)nb_endOU.Value; i++)
					{
						selectedOUUnits.Add(i);
					}
					StartOUBusscan(_lineIdx);
				}
				else
				{
					StartIUBusscan(_lineIdx, new List<int> { 0, 1 }, deepScan);
				}
			}
			else
			{
				MetroMessageBox.Show(Application.OpenForms[0], Resources.warning_startScanNotConnected, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Starts only if the outdoor array built from ouList is not empty; otherwise nothing is
		/// cleared or sent. A deep scan puts that array in the command, a normal scan sends just
		/// the link.
		/// </summary>
		private void StartIUBusscan(int linkID,List<int> ouList, bool deepScan = false)
		{
			string outdoorArray = string.Empty;
			outdoorArray = JalvirixPA.GetOUArrayForScan(ouList);

			if (outdoorArray != string.Empty)
			{
				ClearControls();

				_scannedUnits.Clear();
				l_percentScan.Text = "0 %";
				l_scanInfo.Text = "Initializing Scan";
				pb_scan.Value = 0;

				// Set before sending so an OK reply that comes back quickly is already recognized.
				startScan_IU = true;

				if (deepScan)
				{
					_mComm.SendString("1PA:CMD:BUSSCAN:LNK:" + linkID.ToString() + ":" + outdoorArray, true);
				}
				else
				{
					_mComm.SendString("1PA:CMD:CABUSSCAN:LNK:" + linkID.ToString(), true);
				}

				ArrangeControls(true);
				// The watcher gives the device 500 ms to answer OK before the scan is stopped.
				scanningTimeout = new Thread(WaitConnection_IU);
				scanningTimeout.IsBackground = true;
				scanningTimeout.Start();
			}
		}

		/// <summary>
		/// First half of a deep scan: the indoor scan follows when the outdoor end line arrives.
		/// </summary>
		private void StartOUBusscan(int linkID)
		{
			ClearControls();

			_scannedUnits.Clear();
			_scannedOUUnits.Clear();
			l_percentScan.Text = "0 %";
			l_scanInfo.Text = "Initializing OU Scan";
			pb_scan.Value = 0;

			startScan_OU = true;

			_mComm.SendString("1PA:CMD:OUBUSSCAN:LNK:" + linkID.ToString(), true);

			ArrangeControls(true);
			scanningTimeout = new Thread(WaitConnection_OU);
			scanningTimeout.IsBackground = true;
			scanningTimeout.Start();
		}
		
		/// <summary>
		/// Closes only when SaveChanges accepts the selection; too many checked units keeps the
		/// dialog open with a message.
		/// </summary>
		private void b_save_Click(object sender, EventArgs e)
		{
			if (SaveChanges())
			{
				// Unsubscribed before closing so replies arriving after the dialog is gone are not
				// delivered to it. ConnectionLoss is removed when the form closes.
				_mComm.NewCommMessage -= DataReceived;

				saveChanges = true;

				// The scan's 500 ms watcher calls into the window: it has ended before the window goes.
				while (scanningTimeout != null && !scanningTimeout.Join(20)) Application.DoEvents();
				// Reached only after the loop above, which joins in 20 ms steps and pumps messages
				// between them, because a watcher blocked in Invoke needs the UI thread and a
				// plain Join would never return.
				Close();
			}
			else
			{
				MetroMessageBox.Show(Application.OpenForms[0], "Max Units count reached", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Asks before stopping whichever scan is running; with no scan running it does nothing.
		/// </summary>
		private void b_scanStop_Click(object sender, EventArgs e)
		{
			if (isScanning_IU)
			{
				if (MetroMessageBox.Show(this, Properties.Resources.message_questionStopScan, string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					StopScanning_IU();
				}

				return;
			}

			if (isScanning_OU)
			{
				if (MetroMessageBox.Show(this, Properties.Resources.message_questionStopScan, string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					StopScanning_OU();
				}

				return;
			}

		}

		/// <summary>
		/// Only a running indoor scan asks for confirmation; answering No keeps the dialog open and
		/// the scan going.
		/// </summary>
		private void b_cancel_Click(object sender, EventArgs e)
		{

			if (isScanning_IU)
			{
				if (MetroMessageBox.Show(this, Properties.Resources.message_questionStopScan, string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					StopScanning_IU();
				}
				else
				{
					return;
				}
			}

			_mComm.NewCommMessage -= DataReceived;

			// The scan's 500 ms watcher calls into the window: it has ended before the window goes.
			while (scanningTimeout != null && !scanningTimeout.Join(20)) Application.DoEvents();
			Close();
		}

		/// <summary>
		/// Escape without modifiers cancels, asking first only if an input was changed.
		/// </summary>
		private void frmDiscoverPA_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None)
			{
				if (formModified)
				{
					if (MetroMessageBox.Show(TopLevelControl, Properties.Resources.message_closeForm, string.Empty, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
						b_cancel_Click(null, null);
				}
				else
				{
					b_cancel_Click(null, null);
				}
			}
		}
		#endregion

		#region Support functions
		/// <summary>
		/// Picks the checked rows by row index out of _scannedUnits, which matches because
		/// LoadUnitsInDGV adds rows in that list's order.
		/// </summary>
		private bool SaveChanges()
		{
			List<PAUnit> savingUnits = new List<PAUnit>();
          
            if (rb_saveReplace.Checked)
            {
                exportMode = 0;
            }
            else
            {
                exportMode = 1;
            }

			// Save list of selected units
			foreach (DataGridViewRow row in dgv_units.Rows)
			{
				// A null cell value converts to false, so untouched rows are skipped.
				if (Convert.ToBoolean(row.Cells[0].Value))
				{
					savingUnits.Add(_scannedUnits[row.Index]);
				}
			}

			// Update websave idx
			for (int i = 0; i < savingUnits.Count; i++)
			{
				// Each element is read, changed and written back, so the new idx sticks whether
				// PAUnit is a struct or a class; three checked units get idx 0, 1 and 2.
				PAUnit pu = savingUnits[i];
				pu.idx = i;
				savingUnits[i] = pu;
			}

			// Check for max units linked
			if (savingUnits.Count > _maxUnits)
			{
				return false;
			}

			_scannedUnits = savingUnits;

			return true;
		}

		/// <summary>
		/// Without an OK reply within 500 ms the pending start is dropped and the scan stopped,
		/// which also sends the stop command and resets the buttons.
		/// </summary>
		private void WaitConnection_IU()
		{
			Thread.Sleep(500);
			if (!isScanning_IU)
			{
				startScan_IU = false;
				try
				{
					StopScanning_IU();
				}
				catch (InvalidOperationException)
				{
					// The form was closed before the watcher ran; the stop command has been sent.
				}
			}
		}

		private void WaitConnection_OU()
		{
			Thread.Sleep(500);
			if (!isScanning_OU)
			{
				// The outdoor watcher stops through the outdoor stop routine and clears the pending
				// start so a later OK reply does not start the outdoor scan state.
				startScan_OU = false;
				try
				{
					StopScanning_OU();
				}
				catch (InvalidOperationException)
				{
					// The form was closed before the watcher ran; the stop command has been sent.
				}
			}
		}

		/// <summary>
		/// Shows the text carried by sender, if any, on the UI thread and then disconnects; any
		/// failure is only logged.
		/// </summary>
		private void CommLossConnection(Object sender, EventArgs e)
		{
			string message;

			try
			{
				message = sender.ToString();
				if (message != string.Empty)
				{
					this.Invoke((Action)(() => { MetroMessageBox.Show(this, message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information); }));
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
		/// The flag is cleared first so unit and end lines that still arrive are ignored.
		/// </summary>
		private void StopScanning_IU()
		{
			isScanning_IU = false;

			// Send End scanning
			_mComm.SendString("1PA:CMD:STOPBUSSCAN", true);

			ArrangeControls(false);

			// An empty Invoke waits for the UI thread and throws InvalidOperationException once
			// the window has no handle, which the watchers catch.
			this.Invoke((MethodInvoker)delegate { });
		}

		private void StopScanning_OU()
		{
			isScanning_OU = false;

			// Send End scanning
			_mComm.SendString("1PA:CMD:STOPBUSSCAN", true);

			ArrangeControls(false);

			this.Invoke((MethodInvoker)delegate { });
		}

		/// <summary>
		/// A message may hold several CRLF-separated lines, and every line is checked against all
		/// rules below, so one line can match more than one.
		/// </summary>
		private void DataReceived(object s, EventArgs e)
		{
			foreach (string line in Regex.Split(s.ToString(), "\r\n"))
			{
				// The flag is cleared after the start, so a second OK line in the same message
				// does not start the scan again.
				if (startScan_IU && line.Contains("1PA:CMD:OK"))
				{
					StartScanning_IU();
					startScan_IU = false;
				}

				// An error reply cancels a pending indoor start, tells the user and sends the stop
				// command.
				if (line.Contains("1PA:CMD:ERR"))
				{
					startScan_IU = false;
					this.Invoke((Action)(() => { MetroMessageBox.Show(Application.OpenForms[0], Resources.message_unableStartScan, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information); }));
					StopScanning_IU();
				}

				// Unit lines count only while the indoor scan runs; each line and the unit list go
				// to the parser.
				if (isScanning_IU && line.Contains("CMD:BUSSCAN:LNK"))
				{
					savingUnitMutex.WaitOne();
					JalvirixPA.ParseScannedIUUnit(line, _scannedUnits);
					savingUnitMutex.ReleaseMutex();

				}

				// On the end line results are ordered by idx, controls go idle and the grid is
				// filled on the UI thread.
				if (isScanning_IU && line.Contains("CMD:BUSSCAN:END"))
				{
					isScanning_IU = false;
					startScan_IU = false;
					_scannedUnits = _scannedUnits.OrderBy(x => x.idx).ToList();

					ArrangeControls(false);
					this.Invoke((MethodInvoker)delegate
					{
						LoadUnitsInDGV();
					});
				}

				if (startScan_OU && line.Contains("1PA:CMD:OK"))
				{
					StartScanning_OU();
					startScan_OU = false;
				}

				if (line.Contains("1PA:CMD:ERR"))
				{
					startScan_OU = false;
					this.Invoke((Action)(() => { MetroMessageBox.Show(Application.OpenForms[0], Resources.message_unableStartScan, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information); }));
					StopScanning_OU();
				}

				if (isScanning_OU && line.Contains("CMD:OUBUSSCAN:LNK"))
				{
					savingUnitMutex.WaitOne();
					JalvirixPA.ParseScannedOUUnit(line, _scannedOUUnits);
					savingUnitMutex.ReleaseMutex();
				}

				// The outdoor end line chains into the deep indoor scan for numbers both in the
				// chosen range and found on the bus: range 1 to 5 with 2, 4 and 9 found gives 2
				// and 4.
				if (isScanning_OU && line.Contains("CMD:OUBUSSCAN:END"))
				{
					isScanning_OU = false;
					startScan_OU = false;

					ArrangeControls(false);
					this.Invoke((MethodInvoker)delegate
					{
						List<int> OUseleccionado = selectedOUUnits.Intersect(_scannedOUUnits).ToList();
						StartIUBusscan(_lineIdx, OUseleccionado, true);
					});
				}
				// A bus scan error resets all four flags at once and returns the controls to idle
				// without sending a stop.
				if (line.Contains("1PA:CMD:BUSSCAN:ERR"))
				{
					this.Invoke((Action)(() => { MetroMessageBox.Show(Application.OpenForms[0], Resources.message_unableStartScan, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information); }));
					isScanning_IU = false;
					startScan_IU = false;
					isScanning_OU = false;
					startScan_OU = false;
					ArrangeControls(false);
				}

				if (line.Contains("STATUS"))
				{
					UpdateScanProgressBar(line);
				}
			}

		}

		/// <summary>
		/// Rebuilds the grid from _scannedUnits and enables save when at least one row was added.
		/// </summary>
		private void LoadUnitsInDGV()
		{
			dgv_units.Rows.Clear();
			
			// The second OrderBy is stable, so units sort by outdoor unit and then indoor unit:
			// (1,3), (0,5), (1,0) as outdoor,indoor become (0,5), (1,0), (1,3).
			_scannedUnits = _scannedUnits.OrderBy(x => x.indoorUnit).OrderBy(x => x.outdoorUnit).ToList();

			foreach (PAUnit unit in _scannedUnits)
			{
				dgv_units.Rows.Add(GetRowFromUnit(unit));
			}

			if (dgv_units.RowCount > 0)
			{
				b_save.Enabled = true;
			}
		}

		/// <summary>
		/// Cells follow the grid's column order; unit numbers are shown one-based and padded to two
		/// digits, so 0 becomes "01" and 9 becomes "10".
		/// </summary>
		private DataGridViewRow GetRowFromUnit(PAUnit unit)
		{
			return new DataGridViewRow
			{
				Cells =
						{
							new DataGridViewCheckBoxCell{ Value = unit.enabled },
							new DataGridViewTextBoxCell{ Value = (unit.outdoorUnit+1).ToString().PadLeft(2, '0') },
							new DataGridViewTextBoxCell{ Value = (unit.indoorUnit+1).ToString().PadLeft(2, '0') },
							new DataGridViewTextBoxCell{ Value = JalvirixPA.GetTypeTextFromIndex(unit.type) },
							new DataGridViewTextBoxCell{ Value = JalvirixPA.GetMasterSlaveText(unit.isMaster) },
							new DataGridViewTextBoxCell{ Value = JalvirixPA.GetCCAddressText(unit.ccAddress) }
						}
			};
		}

		/// <summary>
		/// Takes the fourth colon field, keeps the text after its '=' and drops the last character,
		/// so a field STATUS=45% gives 45; a line with fewer fields or no '=' throws.
		/// </summary>
		private void UpdateScanProgressBar(string line)
		{
			string fieldVal = line.Split(':')[3].Split('=')[1];
			int percent = Convert.ToInt32(fieldVal.Substring(0, fieldVal.Length - 1));
			SetProgressBarValue(pb_scan, percent);
		}

		/// <summary>
		/// Called on the OK reply; shows the progress bar and labels that ArrangeControls hid.
		/// </summary>
		private void StartScanning_IU()
		{
			isScanning_IU = true;
			SetControlProperties(pb_scan, pb_scan.BackColor, true, true);
			SetControlProperties(l_percentScan, pb_scan.BackColor, true, true);
			SetControlProperties(l_scanInfo, l_scanInfo.BackColor, true, true);
			SetTextInLabel(l_scanInfo, "Preparing Panasonic Indoor Units Scan...");
		}

		private void StartScanning_OU()
		{
			isScanning_OU = true;
			SetControlProperties(pb_scan, pb_scan.BackColor, true, true);
			SetControlProperties(l_percentScan, pb_scan.BackColor, true, true);
			SetControlProperties(l_scanInfo, l_scanInfo.BackColor, true, true);
			SetTextInLabel(l_scanInfo, "Preparing Panasonic Outdoor Units Scan...");
		}

		/// <summary>
		/// The outdoor range is shown only while deep scan is checked.
		/// </summary>
		private void cb_enableDeepScan_CheckedChanged(object sender, EventArgs e)
		{
			p_OURange.Visible = cb_enableDeepScan.Checked;
		}
		#endregion

		/// <summary>
		/// Callback types the helpers above use to re-invoke themselves on the UI thread.
		/// </summary>
		private delegate void AddRowInDataGridViewCallback(DataGridView dgv, DataGridViewRow dgvRow);
		private delegate void SetContinuousProgressBarCallback(MetroProgressBar pb);
		private delegate void SetControlPropertiesCallback(Control ctrl, Color backColor, bool enabled, bool visible);
		private delegate void SetProgressBarValueCallback(MetroProgressBar pb, int value);
		private delegate void SetTextInLabelCallback(Label l, string text);
		private delegate void StartMarqueeProgressBarCallback(MetroProgressBar pb);
	}
}
