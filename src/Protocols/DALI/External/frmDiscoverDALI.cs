/*
 * Handles the discovery and commissioning form for DALI ports. It copies the passed ports and
 * keeps, for each port, lists of scanned ECGs, scanned instances and input short-address scans. It
 * fills the scan grid as scanned ECG and instance events come in. An ECG scan leads into an
 * instance scan unless the view mode is ECG only. Most grid and label helpers check
 * InvokeRequired, so scan handlers can call them from any thread. On load, internal traffic on the
 * comm object is switched off, and the prior traffic state is kept so it can be restored later.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Components;
using MetroFramework.Controls;
using MetroFramework.Forms;
using QuameTix.Properties;
using QuameTix.Protocols.DALI.Inputs;

namespace QuameTix.Protocols.DALI.External
{
	public partial class frmDiscoverDali : MetroForm
	{
		public bool NeedInitializeSignals
		{
			get { return _needInitializeSignals; }
		}

		/// <summary>
		/// Returns the list built in the constructor from new DaliPort objects, so adding or
		/// removing ports here does not change the caller's list.
		/// </summary>
		public List<DaliPort> PortList
		{
			get { return _portList; }
		}
		/// <summary>
		/// Off the control's thread, this calls itself again through the form's synchronous Invoke.
		/// The second call sees InvokeRequired false and sets Text on the UI thread.
		/// </summary>
		private void SetTextInLabel(Control ctrl, string text)
		{
			if (ctrl.InvokeRequired)
			{
				SetTextInLabelCallback d = SetTextInLabel;
				Invoke(d, new object[] { ctrl, text });
			}
			else
			{
				ctrl.Text = text;
			}
		}

		public void ClearDataGridViewRows(DataGridView dgv)
		{
			if (dgv.InvokeRequired)
			{
				ClearDataGridViewRowsCallback d = ClearDataGridViewRows;
				Invoke(d, new object[] { dgv });
			}
			else
			{
				dgv.Rows.Clear();
			}
		}

		/// <summary>
		/// Because visible defaults to true, a call that passes only enabled also makes the control
		/// visible.
		/// </summary>
		private void SetControlProperties(Control ctrl, bool enabled, bool visible = true)
		{
			if (ctrl.InvokeRequired)
			{
				SetControlPropertiesCallback d = SetControlProperties;
				Invoke(d, new object[] { ctrl, enabled, visible });
			}
			else
			{
				ctrl.Enabled = enabled;
				ctrl.Visible = visible;
			}
		}
		/// <summary>
		/// The add is always queued with BeginInvoke, even on the UI thread, and the caller does
		/// not wait for it. A row queued while the grid has no columns is dropped without notice.
		/// </summary>
		public void AddRowInDataGridView(DataGridView dgv, DataGridViewRow dgvRow)
		{
			BeginInvoke(new MethodInvoker(() =>
			{
				if (dgv.ColumnCount > 0)
				{
					dgv.Rows.Add(dgvRow);
				}
			}));
		}
		public void ClearRowsInDatagridview(DataGridView dgv)
		{
			if (dgv.InvokeRequired)
			{
				ClearRowsInDatagridviewCallback d = ClearRowsInDatagridview;
				Invoke(d, new object[] { dgv });
			}
			else
			{
				dgv.Rows.Clear();
			}
		}

		/// <summary>
		/// A bad row or cell index throws on the UI thread, and Invoke passes that exception back
		/// to the caller.
		/// </summary>
		public void UpdateCellWithValue(DataGridView dgv, int rowIndex, int cellIndex, string value)
		{
			if (dgv.InvokeRequired)
			{
				UpdateCellWithValueCallback d = UpdateCellWithValue;
				Invoke(d, new object[] { dgv, rowIndex, cellIndex, value });
			}
			else
			{
				dgv.Rows[rowIndex].Cells[cellIndex].Value = value;
			}
		}

		/// <summary>
		/// Queued and not awaited. The index is read when the delegate runs, so inserts or removes
		/// that run first change which row is removed.
		/// </summary>
		public void RemoveThisRowIndex(DataGridView dgv, int rowIndex)
		{
			BeginInvoke(new MethodInvoker(() =>
			{
				dgv.Rows.RemoveAt(rowIndex);
			}));
		}

		/// <summary>
		/// This runs synchronously, unlike AddRowInDataGridView. The position must be from 0 to the
		/// current row count.
		/// </summary>
		public void InsertRowInDataGridView(DataGridView dgv, DataGridViewRow dgvRow, int position)
		{
			if (dgv.InvokeRequired)
			{
				InsertRowInDataGridViewCallback d = InsertRowInDataGridView;
				Invoke(d, new object[] { dgv, dgvRow, position });
			}
			else
			{
				if (dgv.ColumnCount > 0)
				{
					dgv.Rows.Insert(position, dgvRow);
				}
			}
		}

		#region COLUMN_INDEXES

		#region ECG_LIST_TABLE
		private const int COL_ECG_ADDRESS = 1;
		private const int COL_ECG_GET = 3;
		private const int COL_ECG_SET = 4;
		private const int COL_ECG_WINK = 5;
		private const int COL_ECG_STATUS = 6;
		#endregion
		#region INSTANCE_LIST_TABLE
		private const int COL_INST_IDIDX = 1;
		private const int COL_INST_INSTIDX = 2;
		private const int COL_INST_GET = 6;
		private const int COL_INST_SET = 7;
		private const int COL_INST_IDENTIFY = 8;
		private const int COL_INST_CALIBRATION = 9;
		private const int COL_INST_STATUS = 10;
		#endregion

		#region SCAN_LIST_TABLE
		private const int COL_SCAN_SA = 0;
		private const int COL_SCAN_RA = 1;
		private const int COL_SCAN_TYPE = 3;
		private const int COL_SCAN_WINK = 4;
		#endregion
		#endregion
		#region CONSTANTS

		/// <summary>
		/// Timeouts in milliseconds. For example, 10000 is 10 seconds.
		/// </summary>
		private const int TOUT_MS_GETCFG = 10000;
		private const int TOUT_MS_GETTYPE = 5000;
		private const int TOUT_MS_CHGADDR = 10000;
		private const int TOUT_MS_WINK = 15000;

		/// <summary>
		/// DALI allows 64 short addresses, 0 to 63, for control gear and for input devices.
		/// </summary>
		private const int MAX_ECG_UNITS = 64;
		private const int MAX_INPUT_DEVICE_UNITS = 64;
		#endregion
		#region VARIABLES
		private DaliComm _daliComm;
		/// <summary>
		/// The outer index matches the _portList index. The constructor makes one inner list per
		/// port, so [_selectedPort] is valid for any port.
		/// </summary>
		private List<List<DaliScannedECG>> _scannedECGs;
		private List<List<DaliScannedInstance>> _scannedInstances;
		/// <summary>
		/// Read by ScannedInstance to find a random address by short address.
		/// </summary>
		private List<List<DaliInputScanSA>> _scannedInputSA;
		private List<DaliPort> _portList;

		private DaliScannedECG _oldChgECG;
		private DaliScannedInstance _oldChgInstance;
		private int _newSA;
		private int _selectedPort;
		private bool _needInitializeSignals;
		private bool _isSetAddress;
		private bool _isSetGetConfig;
		private bool _isSetSAInst;
		private bool _isGetInst;

		/// <summary>
		/// Hold the traffic state returned by DisableInternalTraffic, so EnableDisableComms(false)
		/// can give it back.
		/// </summary>
		private bool _commsEnabled;
		private int _debugLevel;
		private VisualitzationMode _visualizationMode;
		private bool revertAddressWink;
		#endregion

		#region CONTROLS
		protected internal IContainer components;
		#endregion

		/// <summary>
		/// The per-port lists are built before InitializeComponent, so they exist before any
		/// designer-wired handler can run.
		/// </summary>
		public frmDiscoverDali(DaliComm daliComm, List<DaliPort> allPorts)
		{
			Owner = Program.GetMainForm();

			_visualizationMode = VisualitzationMode.BOTH;
			_portList = new List<DaliPort>();
			foreach (DaliPort port in allPorts)
			{
				DaliPort newPort = new DaliPort(port);
				_portList.Add(newPort);
			}
			_daliComm = daliComm;
			_scannedECGs = new List<List<DaliScannedECG>>();
			_scannedInstances = new List<List<DaliScannedInstance>>();
			_scannedInputSA = new List<List<DaliInputScanSA>>();

			for (int i = 0; i < _portList.Count; i++)
			{
				List<DaliScannedECG> newScannedECGList = new List<DaliScannedECG>();
				_scannedECGs.Add(newScannedECGList);

				List<DaliScannedInstance> newScannedInstancesList = new List<DaliScannedInstance>();
				_scannedInstances.Add(newScannedInstancesList);

				List<DaliInputScanSA> newInputSAList = new List<DaliInputScanSA>();
				_scannedInputSA.Add(newInputSAList);
			}
			InitializeComponent();
			JalvirixAnalytics.TrackScreen(Name);
		}

		private void frmDiscoverDALI_Load(object sender, EventArgs e)
		{
			TabOrderManager tabOrderManger = new TabOrderManager(this);
			tabOrderManger.SetTabOrder();
			
			// Needs at least one port, because port 0 is read here and below. With a single port,
			// the channel selector is hidden and the title names that port.
			if (_portList.Count < 2)
			{
				p_channelSelect.Visible = false;
				l_channelTitle.Text = "Channel " + JalvirixDali.GetPortTypeString((DaliPortType)_portList[0].ChannelID) + " Commissioning";
			}
			SetCustomTooltips();
			SetOEMResources();
			CreateHandlers();
			l_configuredECG.Text = Resources.discover_l_statusECG;
			l_configuredInst.Text = Resources.discover_l_statusInstances;
			l_configuredScan.Text = Resources.discover_l_statusScan;
			LoadECGListInTable(-1);
			LoadInputDeviceListInTable();
			LoadScannedDevicesInTable(_selectedPort);
			cb_channelSelector.SelectedIndex = 0;
			// Matches selector index 0 set just above, so the comm object starts on the first
			// port.
			_daliComm.PortString = JalvirixDali.GetPortTypeString((DaliPortType)_portList[0].ChannelID);
			// Passing true turns traffic off while the form is open.
			EnableDisableComms(true);
		}

		private void SetOEMResources()
		{
			dgv_ecgList.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
			dgv_ecgList.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;

			dgv_inputDevList.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
			dgv_inputDevList.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;

			dgv_scanList.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
			dgv_scanList.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
		}
		/// <summary>
		/// The argument means "disable". True saves the current state into the fields through the
		/// out parameters. False sends the saved values back, so a false call only restores if an
		/// earlier true call stored them.
		/// </summary>
		private void EnableDisableComms(bool disableTraffic)
		{
			if (disableTraffic)
			{
				_commsEnabled = false;
				_debugLevel = 0;
				_daliComm.DisableInternalTraffic(out _commsEnabled, out _debugLevel);
			}
			else
			{
				_daliComm.EnableInternalTraffic(_commsEnabled, _debugLevel);
			}
		}
		private void SetCustomTooltips()
		{
			tt_discoverDALI.SetToolTip(rb_scanECG, Resources.tt_disc_rb_visualization);
			tt_discoverDALI.SetToolTip(rb_scanInstances, Resources.tt_disc_rb_visualization);
			tt_discoverDALI.SetToolTip(rb_scanBoth, Resources.tt_disc_rb_visualization);

			tt_discoverDALI.SetToolTip(b_ECGStatus, global::QuameTix.Properties.Resources.tooltip_dl_b_ECGStatus);
			tt_discoverDALI.SetToolTip(b_getECGConfig, global::QuameTix.Properties.Resources.tooltip_dl_b_getECGConfig);
			tt_discoverDALI.SetToolTip(b_sendECGConfig, global::QuameTix.Properties.Resources.tooltip_dl_b_sendECGConfig);

			tt_discoverDALI.SetToolTip(b_InstanceStatus, Resources.tt_disc_b_InstanceStatus);
			tt_discoverDALI.SetToolTip(b_getInstanceConfig, Resources.tt_disc_b_getInstanceConfig);
			tt_discoverDALI.SetToolTip(b_sendInstanceConfig, Resources.tt_disc_b_sendInstanceConfig);

			tt_discoverDALI.SetToolTip(b_linkECG, global::QuameTix.Properties.Resources.tooltip_dl_b_link);
			tt_discoverDALI.SetToolTip(b_unlinkECG, global::QuameTix.Properties.Resources.tooltip_dl_b_unlink);
			tt_discoverDALI.SetToolTip(b_linkMultiECG, global::QuameTix.Properties.Resources.tooltip_dl_b_linkMulti);

			tt_discoverDALI.SetToolTip(b_linkInstance, Resources.tt_disc_b_linkInstance);
			tt_discoverDALI.SetToolTip(b_unlinkInstance, Resources.tt_disc_b_unlinkInstance);
			tt_discoverDALI.SetToolTip(b_linkMultiInstance, Resources.tt_disc_b_linkMultiInstance);

			tt_discoverDALI.SetToolTip(b_scan, global::QuameTix.Properties.Resources.tooltip_dl_b_scan);
			tt_discoverDALI.SetToolTip(cb_hideLinkECGs, global::QuameTix.Properties.Resources.tooltip_dl_cb_hideLinkECGs);

			tt_discoverDALI.SetToolTip(b_save, global::QuameTix.Properties.Resources.tooltip_b_save);
			tt_discoverDALI.SetToolTip(b_cancel, global::QuameTix.Properties.Resources.tooltip_b_cancel);
		}

		

		#region EVENTS

		/// <summary>
		/// In INSTANCES or BOTH mode, the ECG scan ends by starting an instance scan on the
		/// selected port's channel. If that succeeds, controls stay disabled until
		/// ScanInstancesFinished. In ECG mode, the scan ends here.
		/// </summary>
		private void ScanECGFinished(object sender, EventArgs e)
		{
			if (_visualizationMode != VisualitzationMode.ECG)
			{
				if (!_daliComm.StartScanInstance((DaliPortType)_portList[_selectedPort].ChannelID))
				{
					MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_unableStartSCAN, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					EnableAllForScanning(true, true, true);
				}
			}
			else
			{
				EnableAllForScanning(true, true, true);
				SetTextInLabel(l_configuredScan, Resources.discover_l_statusScan);
				SetTextInLabel(l_countScanned, GetScannedCountString(_scannedECGs[_selectedPort], _scannedInstances[_selectedPort]));
			}
		}
		/// <summary>
		/// Last step of the scan chain: it re-enables controls, shows the final count and clears
		/// _isGetInst.
		/// </summary>
		private void ScanInstancesFinished(object sender, EventArgs e)
		{
			EnableAllForScanning(true, true, true);
			SetTextInLabel(l_configuredScan, Resources.discover_l_statusScan);
			SetTextInLabel(l_countScanned, GetScannedCountString(_scannedECGs[_selectedPort], _scannedInstances[_selectedPort]));
			_isGetInst = false;
		}

		/// <summary>
		/// Only the ECG results for the selected port are dropped. Scanned instances are kept.
		/// </summary>
		private void ScanFailed(object sender, EventArgs e)
		{
			_scannedECGs[_selectedPort] = new List<DaliScannedECG>();
			LoadScannedDevicesInTable(_selectedPort, -1);
		}

		/// <summary>
		/// The sender carries the scanned ECG, and a copy of it is stored. RowIndex is the grid's
		/// row count at this moment.
		/// </summary>
		private void ScannedECG(object sender, EventArgs e)
		{
			DaliScannedECG scannedECG = new DaliScannedECG((DaliScannedECG)sender);
			DataGridViewRow dgvRow = new DataGridViewRow();
			scannedECG.RowIndex = dgv_scanList.RowCount;
			_scannedECGs[_selectedPort].Add(scannedECG);

			// The first row argument is false only when the short address is not -1 and no
			// configured ECG on this port has it. The third argument is true unless the mode is
			// INSTANCES.
			if ( !(_portList[_selectedPort].EcgList.Any( x => (x.ShortAddress == scannedECG.ShortAddress)) |
			     (scannedECG.ShortAddress == -1)))
			{
				dgvRow = scannedECG.GetScanDiscoverRow(false, cb_hideLinkECGs.Checked, (_visualizationMode != VisualitzationMode.INSTANCES));
			}
			else
			{
			    // If a configured ECG shares the short address, the fourth argument is true when
			    // its Type differs. With no match, such as address -1, the scanned type is used,
			    // so the types compare equal.
			    if ((_portList[_selectedPort].EcgList.Find(x => (x.ShortAddress == scannedECG.ShortAddress))?.Type ?? scannedECG.Type) != scannedECG.Type)
				{
					dgvRow = scannedECG.GetScanDiscoverRow(true, cb_hideLinkECGs.Checked, (_visualizationMode != VisualitzationMode.INSTANCES),true);
				}
				else
				{
					dgvRow = scannedECG.GetScanDiscoverRow(true, cb_hideLinkECGs.Checked, (_visualizationMode != VisualitzationMode.INSTANCES));
				}
			}
			AddRowInDataGridView(dgv_scanList, dgvRow);
			SetTextInLabel(l_countScanned, GetScannedCountString(_scannedECGs[_selectedPort], _scannedInstances[_selectedPort]));
			// Pumps the message loop so queued rows get drawn while the scan is still running.
			Application.DoEvents();
		}

		/// <summary>
		/// When e.Args[0] is true, the instance is appended as a new row. When it is false, it is
		/// merged into the entries that already have the same short address on this port.
		/// </summary>
		private void ScannedInstance(object sender, MyEventArgs e)
		{
			DaliScannedInstance scannedInstance = new DaliScannedInstance((DaliScannedInstance)sender);
			DataGridViewRow dgvRow = new DataGridViewRow();
			if ((bool)e.Args[0])
			{
				scannedInstance.RowIndex = dgv_scanList.RowCount;

				int indexOfRA;
				//Check scanned input with the same SA and get RA
				if ((indexOfRA = _scannedInputSA[_selectedPort].FindIndex(x => x.ShortAddress == scannedInstance.ShortAddress)) != -1)
				{
					scannedInstance.RandomAddress = _scannedInputSA[_selectedPort][indexOfRA].RandomAddress;
				}
				_scannedInstances[_selectedPort].Add(scannedInstance);

				// Uses the same first-argument rule as ScannedECG, but against InputDeviceList.
				// The third argument is true unless the mode is ECG.
				if (!(_portList[_selectedPort].InputDeviceList.Any(x => (x.ShortAddress == scannedInstance.ShortAddress)) |
					 (scannedInstance.ShortAddress == -1)))
				{
					dgvRow = scannedInstance.GetScanDiscoverRow(false, cb_hideLinkECGs.Checked, (_visualizationMode != VisualitzationMode.ECG));
				}
				else
				{
					dgvRow = scannedInstance.GetScanDiscoverRow(true, cb_hideLinkECGs.Checked, (_visualizationMode != VisualitzationMode.ECG));
				}
				AddRowInDataGridView(dgv_scanList, dgvRow);
			}
			else
			{
				List<DaliScannedInstance> sameInstancesList = _scannedInstances[_selectedPort].Where(x => x.ShortAddress == scannedInstance.ShortAddress).ToList();

				// With no earlier entry for this short address, the handler shows an error and
				// returns without updating the count label.
				if (sameInstancesList.Count == 0)
				{
					MessageBox.Show("ERROR");
					return;
				}

				// An entry with InstanceNumber -1 is filled in place. Its row is rebuilt at the
				// same index, so RowIndex values elsewhere do not change.
				if (sameInstancesList.Count == 1 && sameInstancesList[0].InstanceNumber == -1)
				{
					//If there's only a placeholder instance, update its info and replace its row.
					DaliScannedInstance dummyInstance = sameInstancesList[0];
					dummyInstance.InstanceNumber = scannedInstance.InstanceNumber;
					dummyInstance.Resolution = scannedInstance.Resolution;
					dummyInstance.Type = scannedInstance.Type;

					// Removed at once, on either thread, so the rebuilt row below is not the
					// one removed.
					Invoke(new MethodInvoker(() =>
					{
						dgv_scanList.Rows.RemoveAt(dummyInstance.RowIndex);
					}));

					// This insert is synchronous, so it runs after the removal just above.
					InsertRowInDataGridView(dgv_scanList, GetScannedInstanceRow(dummyInstance), dummyInstance.RowIndex);
				}
				else
				{
					//Order the list
					sameInstancesList = sameInstancesList.OrderBy(x => x.InstanceNumber).ToList();
					//Get the row after the last one with the same short address
					int newRowIndex = sameInstancesList.Last().RowIndex + 1;
					scannedInstance.RowIndex = newRowIndex;
					scannedInstance.RandomAddress = sameInstancesList.Last().RandomAddress;

					// Indexes are shifted before the insert, so the stored RowIndex values match
					// the grid once the row is in.
					foreach (DaliScannedInstance it in _scannedInstances[_selectedPort].Where(x => x.RowIndex >= newRowIndex))
					{
						it.RowIndex++;
					}
					// Placed in the list right after the same entry, so list order follows the row
					// order for this short address.
					_scannedInstances[_selectedPort].Insert(_scannedInstances[_selectedPort].LastIndexOf(sameInstancesList.Last()) + 1, scannedInstance);

					DataGridViewRow newRow = GetScannedInstanceRow(scannedInstance);

					InsertRowInDataGridView(dgv_scanList, newRow, scannedInstance.RowIndex);
				}
			}
			SetTextInLabel(l_countScanned, GetScannedCountString(_scannedECGs[_selectedPort], _scannedInstances[_selectedPort]));
			Application.DoEvents();
		}
		#endregion

		/// <summary>
		/// Rebuilds an instance row with the same linked and visibility rules as ScannedInstance's
		/// append path. It is used for the rows that are replaced or inserted.
		/// </summary>
		private DataGridViewRow GetScannedInstanceRow(DaliScannedInstance scannedInstance)
		{
			if (!(_portList[_selectedPort].InputDeviceList.Any(x => (x.ShortAddress == scannedInstance.ShortAddress)) |
			     (scannedInstance.ShortAddress == -1)))
			{
				return scannedInstance.GetScanDiscoverRow(false, cb_hideLinkECGs.Checked, (_visualizationMode != VisualitzationMode.ECG));
			}
			return scannedInstance.GetScanDiscoverRow(true, cb_hideLinkECGs.Checked, (_visualizationMode != VisualitzationMode.ECG));
		}
	}
}
