/*
 * Links devices found by a DALI bus scan to the selected port's configured ECG and input-device
 * lists, and keeps three grids in step with those lists: configured ECGs, configured input-device
 * instances, and scanned devices. The link and unlink helpers change `_portList[_selectedPort]` in
 * place or swap in an edited copy. UpdateTables then rebuilds every grid from that state, so
 * callers change the lists first and refresh afterwards. Button clicks in the grids start get/set
 * configuration, wink or identify, and calibration through `_daliComm`. While a wink is active,
 * any other device request is refused until that same wink is stopped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using MetroFramework.Forms;


using QuameTix.JalvirixUtils;
using QuameTix.Protocols.DALI.Inputs;

using DataGridViewAutoFilter;
using QuameTix.Properties;

namespace QuameTix.Protocols.DALI.External
{
	public partial class frmDiscoverDali : MetroForm
	{
		/// <summary>
		/// Copies every selected scanned instance into the selected port's configuration and can
		/// then read each one's current parameters from the bus. An input device is created when no
		/// configured device has the scanned short address. Otherwise the new instance is appended
		/// to the first device that has it.
		/// </summary>
		private void LinkMultipleInstancesSelection()
		{
			List<DaliScannedInstance> _selectedInstances = new List<DaliScannedInstance>();

			foreach (DataGridViewRow row in dgv_scanList.SelectedRows)
			{
				// The grid row is turned into an index into the scanned-instance list for the
				// selected port. Copies are linked, so the scanned list is never changed.
				DaliScannedInstance selectedInstance = _scannedInstances[_selectedPort][GetInstanceIndexFromScannedRow(row)];
				_selectedInstances.Add(new DaliScannedInstance(selectedInstance) { });
			}

			// LINQ's OrderBy is stable, so the second sort keeps the instance-number order within
			// each short address. For example, (SA 3, inst 1), (SA 1, inst 2), (SA 1, inst 0)
			// becomes (1,0), (1,2), (3,1).
			_selectedInstances = _selectedInstances.OrderBy(x => x.InstanceNumber).OrderBy(x => x.ShortAddress).ToList();

			foreach (DaliScannedInstance scannedInstance in _selectedInstances)
			{
				if (!_portList[_selectedPort].InputDeviceList.Any(x => x.ShortAddress == scannedInstance.ShortAddress))
				{
					// The new device starts from the library default, and only its short address
					// is replaced. Later instances with the same address then find this device in
					// the Any check.
					DaliInputDevice inputDevice = JalvirixDali.CreateDefaultInputDevice(_portList[_selectedPort].InputDeviceList, -1, "");
					inputDevice.ShortAddress = scannedInstance.ShortAddress;
					_portList[_selectedPort].InputDeviceList.Add(inputDevice);
				}

				DaliInputDevice inputDevWithSA = _portList[_selectedPort].InputDeviceList.Find(x => x.ShortAddress == scannedInstance.ShortAddress);
				// An instance with the same number may already exist on this device. A second one
				// is still appended, which is why the lookup below uses FindLastIndex to reach the
				// one just added.
				DaliInstance newInstance = JalvirixDali.CreateDefaultInstance(inputDevWithSA.Instances, -1, "");
				newInstance.InstanceNumber = scannedInstance.InstanceNumber;
				newInstance.Type = scannedInstance.Type;
				newInstance.Resolution = scannedInstance.Resolution;
				inputDevWithSA.Instances.Add(newInstance);
			}
			// The grids are refreshed before the question is asked, so the user sees the new links
			// while choosing.
			UpdateTables();
			DialogResult response = MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], "Do you want to get InputDevice' current parameters?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			switch (response)
			{
				case DialogResult.Cancel:
					break;
				case DialogResult.No:
					break;
				case DialogResult.Yes:
					EnableAllForScanning(false, true, true);
					_isSetGetConfig = true;
					// Configuration is requested for each newly linked instance. Only the last
					// one passes true to PerformGetInstConfig.
					for (int i = 0; i < _selectedInstances.Count; i++)
					{
						// The indexes are looked up again after UpdateTables. The device is the
						// first with the short address, and the instance is the last with that
						// number, which is the one added above.
						int inputDeviceIndex = _portList[_selectedPort].InputDeviceList.FindIndex(x => x.ShortAddress == _selectedInstances[i].ShortAddress);
						int instanceIndex = _portList[_selectedPort].InputDeviceList[inputDeviceIndex].Instances.FindLastIndex(x => x.InstanceNumber == _selectedInstances[i].InstanceNumber);
						if (i == _selectedInstances.Count - 1)
						{
							PerformGetInstConfig(inputDeviceIndex, instanceIndex, true);
						}
						else
						{
							PerformGetInstConfig(inputDeviceIndex, instanceIndex, false);
						}
						// _isSetGetConfig is checked after every request. Once it reads false, the
						// remaining selected instances get no request.
						if (!_isSetGetConfig)
							break;
					}
					// Scanning controls are enabled again whether the loop finished or stopped
					// early.
					EnableAllForScanning(true, true, true);
					break;
			}
		}

		private void b_resetALLECG_Click(object sender, EventArgs e)
		{
			MessageBox.Show("Comming Soon");
		}

		/// <summary>
		/// Gets the rows of an input device for the input device table
		/// </summary>
		/// <param name="inputDevice"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		private List<DataGridViewRow> CreateInputDevRows(DaliInputDevice inputDevice, int index)
		{
			return inputDevice.GetDiscoverRows(index);
		}

		/// <summary>
		/// -1 for either argument means no row is selected after the reload. The three tables are
		/// always rebuilt together from the selected port's lists.
		/// </summary>
		private void UpdateTables(int selectedECGID = -1, int selectedScanned = -1)
		{
			LoadECGListInTable(selectedECGID);
			LoadInputDeviceListInTable();
			LoadScannedDevicesInTable(_selectedPort, selectedScanned);
		}

		/// <summary>
		/// Rows are rebuilt in list order, so a row index equals the ECG's index in EcgList. The
		/// click handlers use that index directly.
		/// </summary>
		private void LoadECGListInTable(int selectedID = -1)
		{
			dgv_ecgList.Rows.Clear();
			foreach (var ecg in _portList[_selectedPort].EcgList)
			{
				dgv_ecgList.Rows.Add(ecg.GetDiscoverRow());
			}
			// The selection is restored only when the index still exists. Index 5 on a list of 5
			// rows is skipped.
			if (selectedID != -1 && dgv_ecgList.Rows.Count > selectedID)
				dgv_ecgList.Rows[selectedID].Selected = true;
			SetTextInLabel(l_countECG, string.Format(Resources.discover_count_ECG, _portList[_selectedPort].EcgList.Count.ToString()));
		}

		/// <summary>
		/// Each device can give several rows. Its list index i is passed in so each row can carry
		/// it, and the click handler reads it back from COL_INST_IDIDX.
		/// </summary>
		private void LoadInputDeviceListInTable()
		{
			dgv_inputDevList.Rows.Clear();
			for (int i = 0; i < _portList[_selectedPort].InputDeviceList.Count; i++)
			{
				foreach (DataGridViewRow row in CreateInputDevRows(_portList[_selectedPort].InputDeviceList[i], i))
				{
					dgv_inputDevList.Rows.Add(row);
				}
			}
			// The label gets two numbers: the count of devices and the total instance count over
			// all devices.
			SetTextInLabel(l_countInstances, string.Format(Resources.discover_count_ID, _portList[_selectedPort].InputDeviceList.Count.ToString(), GetInstancesCount(_portList[_selectedPort].InputDeviceList).ToString()));
		}

		private void LoadScannedDevicesInTable(int portIndex, int selectedID = -1)
		{
			// To avoid RowIndex errors, clear in an alternative way
			ClearRowsInDatagridview(dgv_scanList);

			// Insert ECGs in datagridview
			foreach (DaliScannedECG scannedDev in _scannedECGs[portIndex])
			{
				// A scanned short address of -1 is always shown as unlinked. UnlinkECG leaves
				// configured ECGs at -1, so without this check an unaddressed scan could match an
				// unlinked ECG.
				if (_portList[_selectedPort].EcgList.Any(x => x.ShortAddress == scannedDev.ShortAddress) == false || scannedDev.ShortAddress == -1)
				{
					// ECG's sa not defined in ECG list ---> add as it is
					AddRowInDataGridView(dgv_scanList, scannedDev.GetScanDiscoverRow(false, cb_hideLinkECGs.Checked, _visualizationMode != VisualitzationMode.INSTANCES, false));
				}
				else if (_portList[_selectedPort].EcgList.Find(x => x.ShortAddress == scannedDev.ShortAddress).Type != scannedDev.Type)
				{
					// ECG's sa defined in ECG list BUT with different type ---> add as it is and marked as tagged
					AddRowInDataGridView(dgv_scanList, scannedDev.GetScanDiscoverRow(true, cb_hideLinkECGs.Checked, _visualizationMode != VisualitzationMode.INSTANCES, true));
				}
				else
				{
					// ECG's sa defined in ECG list and correct type ---> add as it is and link them
					AddRowInDataGridView(dgv_scanList, scannedDev.GetScanDiscoverRow(true, cb_hideLinkECGs.Checked, _visualizationMode != VisualitzationMode.INSTANCES, false));
				}
			}
			
			// Insert Instances in datagridview
			foreach (DaliScannedInstance scannedInstance in _scannedInstances[portIndex])
			{
				// ECG rows are all added before instance rows. An ECG row's index therefore equals
				// its position in the scanned ECG list, which StopWinkOnScanRow relies on.
				if (ScannedInstanceLinked(scannedInstance))
				{
					// The flag passed third is false only in ECG mode for instance rows. For ECG
					// rows above it is false only in INSTANCES mode.
					AddRowInDataGridView(dgv_scanList, scannedInstance.GetScanDiscoverRow(true, cb_hideLinkECGs.Checked, _visualizationMode != VisualitzationMode.ECG, false));
				}
				else
				{
					AddRowInDataGridView(dgv_scanList, scannedInstance.GetScanDiscoverRow(false, cb_hideLinkECGs.Checked, _visualizationMode != VisualitzationMode.ECG, false));
				}
			}

			if (selectedID != -1 && dgv_scanList.Rows.Count > selectedID)
				dgv_scanList.Rows[selectedID].Selected = true;
			SetTextInLabel(l_countScanned, GetScannedCountString(_scannedECGs[_selectedPort], _scannedInstances[_selectedPort]));
		}

		/// <summary>
		/// The parameters hide the fields of the same name. A category the current mode does not
		/// show is counted as "-". For example, INSTANCES mode with 3 ECGs and 4 instances gives
		/// "-" and "4".
		/// </summary>
		private string GetScannedCountString(List<DaliScannedECG> _scannedECGs, List<DaliScannedInstance> _scannedInstances)
		{
			string ecgString, idString;
			switch (_visualizationMode)
			{
				case VisualitzationMode.ECG:
					ecgString = _scannedECGs.Count.ToString();
					idString = "-";
					break;
				case VisualitzationMode.INSTANCES:
					ecgString = "-";
					idString = _scannedInstances.Count.ToString();
					break;
				default:
					ecgString = _scannedECGs.Count.ToString();
					idString = _scannedInstances.Count.ToString();
					break;
			}
			return string.Format(Resources.discover_countScan, ecgString, idString);
		}

		/// <summary>
		/// A scanned instance counts as linked when the first configured device with its short
		/// address has an instance with the same number and type. On success both indexes are set;
		/// otherwise they stay -1. A matching address with no matching instance still leaves
		/// inputDeviceIndex at the device's index.
		/// </summary>
		private bool ScannedInstanceLinked(DaliScannedInstance scannedInstance, out int inputDeviceIndex, out int instanceIndex)
		{
			inputDeviceIndex = -1;
			instanceIndex = -1;
			// An unset address or instance number never counts as linked, even if configured
			// entries hold -1.
			if (scannedInstance.ShortAddress == -1 || scannedInstance.InstanceNumber == -1)
				return false;

			// Input device short address found
			if (_portList[_selectedPort].InputDeviceList.Any(x => x.ShortAddress == scannedInstance.ShortAddress))
			{
				inputDeviceIndex = _portList[_selectedPort].InputDeviceList.FindIndex(x => x.ShortAddress == scannedInstance.ShortAddress);

				DaliInputDevice inputDevShortAdd = _portList[_selectedPort].InputDeviceList.First(x => x.ShortAddress == scannedInstance.ShortAddress);

				// Instance Number found
				if (inputDevShortAdd.Instances.Any(x => x.InstanceNumber == scannedInstance.InstanceNumber && x.Type == scannedInstance.Type))
				{
					// FindIndex picks the first match, so duplicate instance numbers of the same
					// type resolve to the earliest one.
					instanceIndex = inputDevShortAdd.Instances.FindIndex(x => x.InstanceNumber == scannedInstance.InstanceNumber && x.Type == scannedInstance.Type);
					return true;
				}
			}
			return false;
		}

		private bool ScannedInstanceLinked(DaliScannedInstance scannedInstance)
		{
			int empty1, empty2;
			return ScannedInstanceLinked(scannedInstance, out empty1, out empty2);
		}

		/// <summary>
		/// Gives the configured ECG at ecgIndex the scanned short address. The checks run in order:
		/// address set, address not used by any configured ECG, then types equal. Each failure
		/// shows a message and returns false, and exceptions are logged and also return false.
		/// </summary>
		private bool LinkECG(int ecgIndex, DaliScannedECG scannedECG)
		{
			try
			{
				if (scannedECG.ShortAddress == -1)
				{
					MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], "Please, set a Short Address before doing the assignment", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}

				if (_portList[_selectedPort].EcgList.FindIndex(x => x.ShortAddress == scannedECG.ShortAddress) != -1)
				{
					MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], "Already assigned", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}

				if (_portList[_selectedPort].EcgList[ecgIndex].Type != scannedECG.Type)
				{
					MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], "Type missmatch", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}

				// The entry is replaced with an edited copy, not changed in place, so existing
				// references to the old object keep the old address.
				DaliEcg _ecg = new DaliEcg(_portList[_selectedPort].EcgList[ecgIndex])
				{
					ShortAddress = scannedECG.ShortAddress
				};

				_portList[_selectedPort].EcgList[ecgIndex] = _ecg;
				return true;
			}
			catch (Exception exc)
			{
				JalvirixLog.WriteError(exc);
				return false;
			}
		}

		/// <summary>
		/// The copy carries short address -1, the value that the scan table and link checks treat
		/// as unaddressed.
		/// </summary>
		private bool UnlinkECG(int ecgIndex)
		{
			DaliEcg ecg = new DaliEcg(_portList[_selectedPort].EcgList[ecgIndex])
			{
				ShortAddress = -1
			};
			_portList[_selectedPort].EcgList[ecgIndex] = ecg;
			return true;
		}

		/// <summary>
		/// Clears one instance number to -1. When no instance on the device keeps a number, the
		/// device's short address is cleared too. For example, a device with instances 0 and 2
		/// keeps its address after one unlink and loses it after the second.
		/// </summary>
		private bool UnlinkInstance(int inputDeviceIndex, int instanceIndex)
		{
			_portList[_selectedPort].InputDeviceList[inputDeviceIndex].Instances[instanceIndex].InstanceNumber = -1;
			if (!_portList[_selectedPort].InputDeviceList[inputDeviceIndex].Instances.Any(x => x.InstanceNumber != -1))
				_portList[_selectedPort].InputDeviceList[inputDeviceIndex].ShortAddress = -1;

			return true;
		}

		/// <summary>
		/// Links the configured instance at the given indexes to the scanned one after five checks.
		/// The type is not copied because it must already match. The short address is written onto
		/// the whole device, which also moves any other instance on that device to this address.
		/// </summary>
		private bool LinkInstance(int newInputDevIdx, int newInstanceIdx, DaliScannedInstance scannedInstance)
		{
			try
			{
				if (scannedInstance.ShortAddress == -1)
				{
					MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], "Please, set a Short Address before doing the assignment", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}

				if (!JalvirixDali.InstanceTypeSupported(scannedInstance.Type))
				{
					MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], "Instance Type is not supported", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}

				if (_portList[_selectedPort].InputDeviceList[newInputDevIdx].Instances[newInstanceIdx].Type != scannedInstance.Type)
				{
					MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], "Type missmatch", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}

				// This runs before the instance-number check. An instance number of -1 never
				// counts as linked, so those still reach the message below.
				if (ScannedInstanceLinked(scannedInstance))
				{
					MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], "Already assigned", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}

				if (scannedInstance.InstanceNumber == -1)
				{
					MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], "Please, set a Instance Number before doing the assignment", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}

				_portList[_selectedPort].InputDeviceList[newInputDevIdx].ShortAddress = scannedInstance.ShortAddress;
				_portList[_selectedPort].InputDeviceList[newInputDevIdx].Instances[newInstanceIdx].InstanceNumber = scannedInstance.InstanceNumber;
				_portList[_selectedPort].InputDeviceList[newInputDevIdx].Instances[newInstanceIdx].Resolution = scannedInstance.Resolution;
				return true;
			}
			catch (Exception exc)
			{
				JalvirixLog.WriteError(exc);
				return false;
			}
		}

		private void dgv_ecgList_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			// Only button cells in data rows are handled. Header clicks and other cells fall
			// through with no action.
			if (DeviceUtils.IsANonHeaderLinkCell(e) && dgv_ecgList[e.ColumnIndex, e.RowIndex] is DataGridViewButtonCell && e.RowIndex >= 0)
			{
				int selectedIndex = e.RowIndex;

				// Events
				switch (e.ColumnIndex)
				{
					case COL_ECG_GET: // GET ECG
						// Get and set are refused while any wink runs, because the bus is in use
						// by the wink. Scanning controls are disabled around the blocking call.
						if (!_daliComm.WinkActive)
						{
							EnableAllForScanning(false, true, true);
							PerformGetECGConfig(selectedIndex);
							EnableAllForScanning(true, true, true);
						}
						else
						{
							MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], "Please, stop wink device", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						break;
					case COL_ECG_SET: // SET ECG
						if (!_daliComm.WinkActive)
						{
							EnableAllForScanning(false, true, true);
							PerformSetECGConfig(selectedIndex, true);
							EnableAllForScanning(true, true, true);
						}
						else
						{
							MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], "Please, stop wink device", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						break;
					case COL_ECG_WINK: // WINK ECG
						if (!_daliComm.WinkActive)
						{
							if (!_daliComm.IsWaitingInfo())
								PerformECGWink(selectedIndex);
							else
								MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], Resources.msg_cms_errorWINKforBusscan, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
						{
							// A second click on the wink button stops the wink only if the winking
							// address is this ECG's. The button text then goes back to "Wink".
							if (_daliComm.WinkSA == _portList[_selectedPort].EcgList[selectedIndex].ShortAddress)
							{
								PerformStopWink();
								dgv_ecgList[e.ColumnIndex, e.RowIndex].Value = "Wink";
							}
							else
							{
								MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], "Please, stop wink device", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
						}
						break;
					default:
						break;
				} // END --- switch (e.ColumnIndex)
			} // END --- if cell is button cell
		}

		private void dgv_inputDevList_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if (DeviceUtils.IsANonHeaderLinkCell(e) && dgv_inputDevList[e.ColumnIndex, e.RowIndex] is DataGridViewButtonCell && e.RowIndex >= 0)
			{
				// The input device and instance indexes come from cells 1 and 2 of the clicked
				// row.
				int inputDeviceIndex = Convert.ToInt32(dgv_inputDevList.Rows[e.RowIndex].Cells[COL_INST_IDIDX].Value);
				int instanceIndex = Convert.ToInt32(dgv_inputDevList.Rows[e.RowIndex].Cells[COL_INST_INSTIDX].Value);

				// Events
				switch (e.ColumnIndex)
				{
					case COL_INST_GET: // GET INSTANCE
						if (!_daliComm.WinkActive)
						{
							EnableAllForScanning(false, true, true);
							PerformGetInstConfig(inputDeviceIndex, instanceIndex, true);
							EnableAllForScanning(true, true, true);
						}
						else
						{
							MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], "Please, stop wink device", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						break;
					case COL_INST_SET: // SET INSTANCE
						if (!_daliComm.WinkActive)
						{
							EnableAllForScanning(false, true, true);
							PerformSetInstConfig(inputDeviceIndex, instanceIndex, true);
							EnableAllForScanning(true, true, true);
						}
						else
						{
							MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], "Please, stop wink device", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						break;
					case COL_INST_IDENTIFY: // WINK INSTANCE
						if (!_daliComm.WinkActive)
						{
							if (!_daliComm.IsWaitingInfo())
								PerformInstanceWink(inputDeviceIndex, instanceIndex, e.RowIndex);
							else
								MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], Resources.msg_cms_errorWINKforBusscan, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
						{
							// Identify stops only when both the short address and the instance
							// number match the active wink.
							if (_daliComm.WinkSA == _portList[_selectedPort].InputDeviceList[inputDeviceIndex].ShortAddress && _daliComm.WinkInstance == _portList[_selectedPort].InputDeviceList[inputDeviceIndex].Instances[instanceIndex].InstanceNumber)
							{
								PerformStopWink();
								dgv_inputDevList[e.ColumnIndex, e.RowIndex].Value = "Identify";
							}
							else
							{
								MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], "Please, stop wink device", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
						}
						
						break;
					case COL_INST_CALIBRATION: // INSTANCE CALIBRATION
						if (!_daliComm.WinkActive)
						{
							PerformInstanceCalibration(inputDeviceIndex, instanceIndex);
						}
						else
						{
							MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], "Please, stop wink device", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						break;
					default:
						break;
				} // END --- switch (e.ColumnIndex)
			} // END --- if cell is button cell
		}

		private void dgv_scanList_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if (DeviceUtils.IsANonHeaderLinkCell(e) && dgv_scanList[e.ColumnIndex, e.RowIndex] is DataGridViewButtonCell && e.RowIndex >= 0)
			{
				// Events
				switch (e.ColumnIndex)
				{
					// The guarded case must come before the plain one. Otherwise every wink click
					// would launch and none would stop.
					case COL_SCAN_WINK when _daliComm.WinkActive: // STOP WINK
						StopWinkOnScanRow(e.RowIndex);
						break;
					case COL_SCAN_WINK: // LAUNCH WINK
						LaunchWinkOnScanRow(e.RowIndex);
						break;
					default:
						break;
				} // END --- switch (e.ColumnIndex)
			} // END --- if cell is button cell
		}

		/// <summary>
		/// Refuses to start while _daliComm is waiting for a reply, as during a bus scan. The grid
		/// is disabled for the whole call, so a second click cannot start a parallel wink.
		/// </summary>
		private void LaunchWinkOnScanRow(int rowIndex)
		{
			if (!_daliComm.IsWaitingInfo())
			{
				dgv_scanList.Enabled = false;
				if (RowIsECG(dgv_scanList.Rows[rowIndex]))
				{
					PerformWinkOnScanECG(rowIndex);
				}
				else
				{
					PerformWinkOnScanInstance(rowIndex);
				}
				dgv_scanList.Enabled = true;
			}
			else
			{
				MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], Resources.msg_cms_errorWINKforBusscan, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void StopWinkOnScanRow(int rowIndex)
		{
			if (RowIsECG(dgv_scanList.Rows[rowIndex]))
			{
				// For ECG rows the row index is used directly as the scanned ECG index. Instance
				// rows go through GetInstanceIndexFromScannedRow instead.
				int shortAddress = _scannedECGs[_selectedPort][rowIndex].ShortAddress;
				if (_daliComm.WinkSA == shortAddress)
				{
					PerformStopWinkOnScanECG(rowIndex);
					// Column 4 holds the wink button, and its text is set back to the idle label.
					dgv_scanList[4, rowIndex].Value = "Wink";
				}
				else
				{
					MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], "Please, stop wink device", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			else
			{
				int instanceIndex = GetInstanceIndexFromScannedRow(dgv_scanList.Rows[rowIndex]);
				if (_daliComm.WinkSA == _scannedInstances[_selectedPort][instanceIndex].ShortAddress && _daliComm.WinkInstance == _scannedInstances[_selectedPort][instanceIndex].InstanceNumber)
				{
					PerformStopWinkOnScanInstance(instanceIndex);
					dgv_scanList[4, rowIndex].Value = "Identify";
				}
				else
				{
					MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], "Please, stop wink device", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}

		/// <summary>
		/// Asks the device to stop winking, then waits up to 30 × 500 ms = 15 s for WinkActive to
		/// clear. DoEvents keeps the form painting during the wait. If a reply is still awaited
		/// afterwards, a timeout message is shown.
		/// </summary>
		private void PerformStopWinkOnScanECG(int selectedIndex)
		{
			if (!_daliComm.StopWink())
				MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], Resources.msg_cms_errorWINK, "", MessageBoxButtons.OK, MessageBoxIcon.Information);

			Cursor.Current = Cursors.WaitCursor;
			for (int i = 0; _daliComm.WinkActive && i < 30; i++)
			{
				Thread.Sleep(500);
				Application.DoEvents();
			}

			// disable waiting events
			if (_daliComm.IsWaitingInfo())
				MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], Resources.msg_cms_timeout, "", MessageBoxButtons.OK, MessageBoxIcon.Information);

			l_configuredScan.Text = Resources.discover_l_statusScan;
			Application.DoEvents();
			
			// When revertAddressWink is set, PerformSetECGAddress is called with -1 for this index
			// after the wink ends.
			if (revertAddressWink)
				PerformSetECGAddress(selectedIndex, -1, false, false, false);
			
			// The flags are reset and the scanning controls enabled in every case, including after
			// a failed stop or a timeout.
			_daliComm.InitializeFlags();
			EnableAllForScanning(true, true, true);
		}

		/// <summary>
		/// Works the same way as the ECG stop above: request the stop, wait up to 15 s, report a
		/// timeout. It then reverts the instance address when revertAddressWink is set.
		/// </summary>
		private void PerformStopWinkOnScanInstance(int indexInstance)
		{
			if (!_daliComm.StopWink())
				MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], Resources.msg_cms_errorWINK, "", MessageBoxButtons.OK, MessageBoxIcon.Information);

			Cursor.Current = Cursors.WaitCursor;
			for (int i = 0; _daliComm.WinkActive && i < 30; i++)
			{
				Thread.Sleep(500);
				Application.DoEvents();
			}

			// disable waiting events
			if (_daliComm.IsWaitingInfo())
				MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], Resources.msg_cms_timeout, "", MessageBoxButtons.OK, MessageBoxIcon.Information);

			l_configuredScan.Text = Resources.discover_l_statusScan;
			Application.DoEvents();

			if (revertAddressWink)
				PerformSetInstanceAddress(indexInstance, -1);

			_daliComm.InitializeFlags();
			EnableAllForScanning(true, true, true);
		}
	}
}
