/*
 * Runs a bus scan over a V6CommObject and lets the user choose which discovered units to keep. The
 * start button sends a BUSSCAN command and sets startScan; InfoReceived then reads each reply
 * line, switching isScanning on when the OK reply arrives, adding units from MODEL lines, moving
 * the progress bar from '%' lines and filling the grid at END. A background watcher sends
 * STOPBUSSCAN if scanning has not begun 500 ms after the start command. Saving keeps only the
 * checked rows in _scannedUnits, renumbers them, and leaves exportMode and saveChanges set once
 * the form closes. Reply handling updates controls through Invoke-based helpers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using System.Drawing.Text;
using MetroFramework.Forms;
using MetroFramework.Controls;
using QuameTix.Protocols.HS;
using MetroFramework;
using QuameTix.JalvirixUtils;
using JalvirixComm;
using System.Text.RegularExpressions;
using System.Linq;

namespace QuameTix.Protocols.HS
{
	public partial class frmDiscoverHs : MetroForm
	{
		/// <summary>
		/// Set by InputControls_OnChange; when true, Escape asks for confirmation before
		/// cancelling.
		/// </summary>
		private bool formModified = false;

		private V6CommObject _mComm;
		/// <summary>
		/// True from the OK reply to the scan command until END, an error or a stop; MODEL and END
		/// lines are only handled while it is true.
		/// </summary>
		private bool isScanning;
		/// <summary>
		/// True after BUSSCAN is sent while the OK reply is still awaited; InfoReceived reacts to
		/// the OK line only while it is set.
		/// </summary>
		private bool startScan;

		/// <summary>
		/// Watcher thread started by each scan; save and cancel wait for it to finish before
		/// closing.
		/// </summary>
		private Thread scanningTimeout;
		/// <summary>
		/// 0 when "replace" is selected at save time, 1 when "add" is selected.
		/// </summary>
		public int exportMode;

		/// <summary>
		/// Units in scan order while scanning; after the grid is loaded, entry N matches grid row
		/// N, which SaveChanges relies on; after a successful save it holds only the chosen units.
		/// </summary>
		public List<HsUnit> _scannedUnits;
		private int _unitsLimit;
		/// <summary>
		/// Busy flag that makes each ParseScannedUnit call wait until the previous one has finished
		/// adding its unit.
		/// </summary>
		private bool isSavingUnit = false;
		internal bool saveChanges = false;
		private bool _isHitachi;

		#region Form events methods

		private void frmDiscoverHS_Load(object sender, EventArgs e)
		{
			TabOrderManager tabOrder = new TabOrderManager(this);
			tabOrder.SetTabOrder();
			SetOEMResources();
			SetCustomTooltips();

			// Handlers are attached here and detached on FormClosed so the comm object does not
			// call into a closed form.
			_mComm.NewCommMessage += InfoReceived;
			_mComm.ConnectionLoss += CommLossConnection;
			this.FormClosed += (s, e) =>
			{
				_mComm.NewCommMessage -= InfoReceived;
				_mComm.ConnectionLoss -= CommLossConnection;
			};
			// Reset after the change handlers are wired so that loading the form does not count as
			// a user edit.
			CommonUtils.EventsChangedOnForm(this, InputControls_OnChange);

			// Initialize all save status flags
			formModified = false;
		}

		#endregion Form events methods

		public frmDiscoverHs(V6CommObject mComm, int unitsMax,bool isHitachi)
		{
			// The list is created before InitializeComponent so that it exists before any later
			// handler can touch it.
			Owner = Program.GetMainForm(null);
			_mComm = mComm;
			_unitsLimit = unitsMax;
			_isHitachi = isHitachi;
			_scannedUnits = new List<HsUnit>();

			InitializeComponent();
			JalvirixAnalytics.TrackScreen(Name);
		}

		#region Custom methods

		/// <summary>
		/// Sets the custom tooltips.
		/// </summary>
		private void SetCustomTooltips()
		{
			// Titles
			this.Text = string.Format(Properties.Resources.frmDiscoverHS_Text,JalvirixHs.GetHSHIName(_isHitachi));

			// Tooltips
			tt_scanSM.SetToolTip(b_scanStart, string.Format(Properties.Resources.tooltip_hsScanStart, JalvirixHs.GetHSHIName(_isHitachi)));
			tt_scanSM.SetToolTip(b_scanStop, Properties.Resources.tooltip_hsScanStop);
			tt_scanSM.SetToolTip(b_save, Properties.Resources.tooltip_b_save);
			tt_scanSM.SetToolTip(b_cancel, Properties.Resources.tooltip_b_cancel);
		}

		private void SetOEMResources()
		{
			// Default Cell Style
			dgv_units.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
			dgv_units.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
			dgv_units.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
		}

		#region Thread safe methods

		/// <summary>
		/// Each helper in this region calls itself again through its delegate on the UI thread when
		/// called from another thread, then sets the control directly.
		/// </summary>
		private delegate void SetTextInLabelCallback(Label l, string text);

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
				l.Update();
			}
		}

		private delegate void StartMarqueeProgressBarCallback(MetroProgressBar pb);

		public void StartMarqueeProgressBar(MetroProgressBar pb)
		{
			if (pb.InvokeRequired)
			{
				StartMarqueeProgressBarCallback d = new StartMarqueeProgressBarCallback(StartMarqueeProgressBar);
				Invoke(d, new object[] { pb });
			}
			else
			{
				// Marquee animation workaround to allow fast movement
				pb.ProgressBarStyle = ProgressBarStyle.Marquee;
				pb.Value = 20;	// Value between 0 and 100 is mandatory to perform mode change
				pb.ProgressBarStyle = ProgressBarStyle.Marquee;
				pb.MarqueeAnimationSpeed = 300;

				pb.Enabled = true;
				pb.Update();
			}
		}

		private delegate void SetContinuousProgressBarCallback(MetroProgressBar pb);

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
				pb.Maximum = 100;
			}
		}

		private delegate void SetProgressBarValueCallback(MetroProgressBar pb, int value);

		private void SetProgressBarValue(MetroProgressBar pb, int value)
		{
			if (pb.InvokeRequired)
			{
				SetProgressBarValueCallback d = new SetProgressBarValueCallback(SetProgressBarValue);
				Invoke(d, new object[] { pb, value });
			}
			else
			{
				// Besides moving the bar, this also replaces the status text and writes the
				// percent, for example "45 %".
				l_scanInfo.Text = "Scanning...";
				pb.Value = value;
				l_percentScan.Text = value.ToString() + " %";

				Application.DoEvents();
			}
		}

		private delegate void SetControlPropertiesCallback(Control ctrl, Color backColor, bool enabled, bool visible);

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

		private delegate void AddRowInDataGridViewCallback(DataGridView dgv, DataGridViewRow dgvRow);

		public void AddRowInDataGridView(DataGridView dgv, DataGridViewRow dgvRow)
		{
			if (dgv.InvokeRequired)
			{
				AddRowInDataGridViewCallback d = new AddRowInDataGridViewCallback(AddRowInDataGridView);
				Invoke(d, new object[] { dgv, dgvRow });
			}
			else
			{
				dgv.Rows.Add(dgvRow);
			}
		}

		#endregion Thread safe methods

		private void ArrangeControls(bool scan)
		{
			if (scan)
			{
				// While scanning, save and start are disabled so that only stop can be pressed.
				SetControlProperties(b_save, b_save.BackColor, false, true);
				SetControlProperties(b_scanStart, b_scanStart.BackColor, false, true);
				SetControlProperties(b_scanStop, b_scanStop.BackColor, true, true);
			}
			else
			{
				// Save becomes enabled again only if the grid has rows; otherwise it keeps its
				// current state.
				if (dgv_units.Rows.Count > 0) SetControlProperties(b_save, b_save.BackColor, true, true);

				SetControlProperties(b_scanStart, b_scanStart.BackColor, true, true);
				SetControlProperties(b_scanStop, b_scanStop.BackColor, false, true);

				SetControlProperties(pb_scan, pb_scan.BackColor, false, false);
				// Both labels take the progress bar's back color and are hidden together with the
				// bar.
				SetControlProperties(l_percentScan, pb_scan.BackColor, false, false);
				SetControlProperties(l_scanInfo, pb_scan.BackColor, false, false);
			}
		}

		private void ClearControls()
		{
			// Clear current list of rows in DGV
			dgv_units.Rows.Clear();
			b_save.Enabled = false;
		}

		#endregion Custom methods

		#region Control events

		private void InputControls_OnChange(object sender, EventArgs e)
		{
			formModified = true;
		}

		#endregion Control events

		#region Button controls

		private void b_scanStart_Click(object sender, EventArgs e)
		{
			if (_mComm.Connected)
			{
				ClearControls();
				// Clears previous results so that idx values, which come from the list count,
				// start again at 0.
				_scannedUnits.Clear();

				l_percentScan.Text = "0 %";
				l_scanInfo.Text = "Initializing Scan";
				pb_scan.Value = 0;

				startScan = true;
				// startScan is set before sending so that an OK reply arriving quickly is not
				// ignored.
				_mComm.SendString("1" + JalvirixHs.GetHSHIPrefix(_isHitachi) + ":CMD:BUSSCAN", true);

				ArrangeControls(true);

				// If isScanning is still false after 500 ms, the watcher stops the scan and
				// restores the buttons.
				scanningTimeout = new Thread(WaitConnection);
				scanningTimeout.IsBackground = true;
				scanningTimeout.Start();
			}
			else MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.warning_startScanNotConnected, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		private void b_save_Click(object sender, EventArgs e)
		{
			if (SaveChanges())
			{
				saveChanges = true;
				// The scan's 500 ms watcher calls into the window: it has ended before the window goes.
				while (scanningTimeout != null && !scanningTimeout.Join(20)) Application.DoEvents();
				Close();
			}
			else
			{
				MetroMessageBox.Show(Application.OpenForms[0], "Max Units count reached", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void b_scanStop_Click(object sender, EventArgs e)
		{
			if (isScanning)
				if (MetroMessageBox.Show(this, Properties.Resources.message_questionStopScan, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					StopScanning();
				}
		}

		private void b_cancel_Click(object sender, EventArgs e)
		{
			if (isScanning)
				if (MetroMessageBox.Show(this, Properties.Resources.message_questionStopScan, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					StopScanning();
				}
				else return;

			_mComm.NewCommMessage -= InfoReceived;
			// The scan's 500 ms watcher calls into the window: it has ended before the window goes.
			while (scanningTimeout != null && !scanningTimeout.Join(20)) Application.DoEvents();
			Close();
		}

		/// <summary>
		/// Returns false without changing _scannedUnits when more units are checked than the limit
		/// allows, for example 17 checked against a limit of 16; otherwise each unit's idx becomes
		/// its position among the checked units, 0, 1, 2 and so on.
		/// </summary>
		private bool SaveChanges()
		{
			List<HsUnit> units = new List<HsUnit>();
			
			if (rb_saveReplace.Checked)
				exportMode = 0;
			else
				exportMode = 1;			

			foreach (DataGridViewRow row in dgv_units.Rows)
			{
				if (Convert.ToBoolean(row.Cells[0].Value)) // If "Add" is checked
				{
					// The row index is used directly as the list index, which depends on
					// LoadUnitsInDGV adding rows in list order.
					units.Add(_scannedUnits[row.Index]);
				}				
			}

			for (int i = 0; i < units.Count; i++)
			{
				HsUnit newUnit = new HsUnit(units[i]);
				newUnit.idx = i;
				units[i] = newUnit;
			}

			if (units.Count > _unitsLimit) return false;
			_scannedUnits = units;
			return true;

		}

		#endregion Button controls

		#region Communications methods

		private void WaitConnection()
		{
			// Runs on the background thread; by now the OK reply should have set isScanning.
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

		private void CommLossConnection(object sender, EventArgs e)
		{
			try
			{
				// The warning text arrives as the event sender; an empty string skips the message
				// box.
				string warningMessage = sender.ToString();

				if (warningMessage != "")
				{
					// The message is shown on the UI thread and blocks before the disconnect below
					// runs.
					Invoke(new Action(() => {
						MetroMessageBox.Show(this, warningMessage, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}));
				}

				// Disconnect from the unit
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

		private void StopScanning()
		{
			isScanning = false;
			startScan = false;
			// Sends the stop command to the device even when the scan never started, as happens
			// from the watcher.
			_mComm.SendString("1" + JalvirixHs.GetHSHIPrefix(_isHitachi) + ":CMD:STOPBUSSCAN", true);
			ArrangeControls(false);
			// Makes a round trip through the UI thread before returning.
			Invoke(new MethodInvoker(() => { }));
		}

		#endregion Communications methods

		private void InfoReceived(object s, EventArgs e)
		{
			// A single event can carry several lines separated by CRLF, and each line is checked
			// against every condition below in turn.
			string[] lines = Regex.Split(s.ToString(), "\r\n");

			foreach (string line in lines)
			{
				if (startScan)
				{
					if (line.Contains("1" + JalvirixHs.GetHSHIPrefix(_isHitachi) + ":CMD:OK"))
					{
						StartScanning();
						startScan = false;
					}
				}

				// A command error clears startScan before StopScanning is called, so a later OK
				// line cannot start the scan.
				if (line.Contains("1" + JalvirixHs.GetHSHIPrefix(_isHitachi) + ":CMD:ERR"))
				{
					startScan = false;
					Invoke(new Action(() => {
						MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_sm_scanFailed, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}));
					StopScanning();
				}

				if (line.Contains("1" + JalvirixHs.GetHSHIPrefix(_isHitachi) + ":CMD:BUSSCAN:ERR"))
				{
					Invoke(new Action(() => {
						MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_sm_scanFailed, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}));
					isScanning = false;
					startScan = false;
					ArrangeControls(false);
				}

				if (isScanning && line.Contains("CMD:BUSSCAN:MODEL"))
				{
					ParseScannedUnit(line);
				}

				// Any line containing '%' is treated as a progress line, whether or not a scan is
				// running.
				if (line.Contains("%"))
				{
					UpdateScanProgressBar(line);
				}

				if (isScanning && line.Contains("CMD:BUSSCAN:END"))
				{
					isScanning = false;
					startScan = false;
					// Restores arrival order before LoadUnitsInDGV sorts the list again.
					_scannedUnits = _scannedUnits.OrderBy(x => x.idx).ToList();
					ArrangeControls(false);
					Invoke(new MethodInvoker(() => {
						LoadUnitsInDGV();
					}));
				}
			}
		}

		private void LoadUnitsInDGV()
		{
			dgv_units.Rows.Clear();
			// OrderBy is stable, so the second sort orders by outdoor unit and keeps indoor order
			// within each outdoor unit: (1,0), (0,2), (0,1) becomes (0,1), (0,2), (1,0).
			_scannedUnits = _scannedUnits.OrderBy(x => x.indoorUnit).OrderBy(x => x.outdoorUnit).ToList();

			foreach (HsUnit unit in _scannedUnits)
			{
				dgv_units.Rows.Add(GetRowFromUnit(unit));
			}
			if (dgv_units.RowCount > 0) b_save.Enabled = true;
		}

		/// <summary>
		/// Units are stored zero-based and shown one-based with two digits: outdoorUnit 0 shows as
		/// "01" and 11 as "12".
		/// </summary>
		private DataGridViewRow GetRowFromUnit(HsUnit unit)
		{
			return new DataGridViewRow()
			{
				Cells =
				{
					new DataGridViewCheckBoxCell{Value = unit.enabled},
					new DataGridViewTextBoxCell{Value = (unit.outdoorUnit + 1).ToString().PadLeft(2,'0')},
					new DataGridViewTextBoxCell{Value = (unit.indoorUnit + 1).ToString().PadLeft(2,'0')},
					new DataGridViewTextBoxCell{Value = JalvirixHs.GetTypeTextFromIndex(unit.type)}
				}
			};
		}

		private void ParseScannedUnit(string line)
		{
			// Colon-separated reply: field 3 holds the type text and fields 4 and 5 hold the
			// one-based outdoor and indoor numbers, stored after subtracting 1.
			string[] fields = line.Split(':');

			while (isSavingUnit) System.Threading.Thread.Sleep(50);
			isSavingUnit = true;
			
			HsUnit unit = new HsUnit();
			unit.idx = _scannedUnits.Count;		// Should be _scannedUnits.Count + 1, but we sort the list later
			unit.type = JalvirixHs.GetTypeFromText(TypeUtils.ParseParameter(fields[3]));
			unit.outdoorUnit = Convert.ToInt32(TypeUtils.ParseParameter(fields[4])) - 1;
			unit.indoorUnit = Convert.ToInt32(TypeUtils.ParseParameter(fields[5])) - 1;
			unit.description = "";
			unit.enabled = true;

			// Units of type OU are parsed but never added to the list.
			if (unit.type != HsUnitType.OU) _scannedUnits.Add(unit);

			isSavingUnit = false;
		}

		/// <summary>
		/// Updates the scan progress bar.
		/// </summary>
		/// <param name="line"></param>
		private void UpdateScanProgressBar(string line)
		{
			// The text after '=' ends in the percent sign: "45%" loses its last character and
			// becomes 45.
			string[] splitMessage = line.Split('=');
			string progress = splitMessage[1];
			progress = progress.Substring(0, progress.Length - 1);
			int progressValue = Convert.ToInt32(progress);

			SetProgressBarValue(pb_scan, progressValue);
		}

		private void StartScanning()
		{
			isScanning = true;
			SetControlProperties(pb_scan, pb_scan.BackColor, true, true);
			SetControlProperties(l_percentScan, pb_scan.BackColor, true, true);
			SetControlProperties(l_scanInfo, l_scanInfo.BackColor, true, true);
			// Called from InfoReceived when the OK reply arrives; it shows the progress bar and
			// both labels before any percentage lines come in.
			SetTextInLabel(l_scanInfo, "Preparing Hisense Scan...");
		}

		private void frmDiscoverHs_KeyDown(object sender, KeyEventArgs e)
		{
			// The designer sets KeyPreview, so the form sees Escape even when a child control has
			// focus; Escape with any modifier key is ignored.
			if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None)
			{
				if (formModified)
				{
					if (MetroMessageBox.Show(TopLevelControl, Properties.Resources.message_closeForm, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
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
