/*
 * Button handlers for the DALI discovery form: they poll the live status of listed ECGs and
 * input-device instances, start or stop bus operations, read or write device configuration, and
 * link scanned devices into or unlink them from the selected port's lists. Every handler works on
 * `_portList[_selectedPort]` and on the per-port scan results in `_scannedECGs` and
 * `_scannedInstances`. Rows of the ECG grid line up by index with `EcgList`, while each
 * input-device grid row carries its device and instance indices in two cells. The config loops
 * re-check `_isSetGetConfig` after every device so a cleared flag ends them early, and
 * `_needInitializeSignals` is raised whenever the linked lists or device settings may have
 * changed.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuameTix.Protocols.DALI.Inputs;
using MetroFramework;
using QuameTix.Properties;

#endregion

namespace QuameTix.Protocols.DALI.External
{
    public partial class frmDiscoverDali : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Asks each ECG in the grid for its status one at a time, showing the outcome in the row's
        /// progress cell. A refused request marks the cell "ERR" with an error text. An accepted
        /// one is waited on for up to about 10 seconds and marked "ERR" (without error text) if no
        /// answer arrives.
        /// </summary>
        private void b_ECGStatus_Click(object sender, EventArgs e)
        {
            // First pass puts every row into marquee mode before any request goes out, so all rows
            // show as pending while the slow per-row work below runs.
            foreach (DataGridViewRow row in dgv_ecgList.Rows)
            {
                var pb = (DataGridViewProgressCell)row.Cells[COL_ECG_STATUS];
                pb.ProgressBarStyle = ProgressBarStyle.Marquee;
            }

            foreach (DataGridViewRow row in dgv_ecgList.Rows)
            {
                var index = row.Index;
                // Clears any highlight from earlier runs before this row is queried.
                row.DefaultCellStyle.BackColor = Color.White;
                var pb = (DataGridViewProgressCell)row.Cells[COL_ECG_STATUS];
                pb.ProgressBarStyle = ProgressBarStyle.Marquee;

                // The row position is used directly as the `EcgList` index, so the grid must list
                // ECGs in the same order as the port's list.
                if (!_daliComm.GetECGStatus(_portList[_selectedPort].EcgList[index]))
                {
                    pb.Style.SelectionForeColor = Color.Black;
                    pb.ProgressBarStyle = ProgressBarStyle.Continuous;
                    pb.Value = "ERR";
                    pb.ErrorText = "Not available";
                }
                else
                {
                    // Waits at most 100 × 100 ms ≈ 10 s for the reply. `Application.DoEvents`
                    // keeps the form painting (and lets other clicks run) while this handler
                    // blocks the UI thread. The wait cursor is set again on each pass.
                    for (var i = 0; _daliComm.IsWaitingInfo() && i < 100; i++)
                    {
                        System.Threading.Thread.Sleep(100);
                        Application.DoEvents();
                        Cursor.Current = Cursors.WaitCursor;
                    }

                    // Still waiting after the loop means the reply timed out.
                    if (_daliComm.IsWaitingInfo())
                    {
                        pb.Style.SelectionForeColor = Color.Black;
                        pb.ProgressBarStyle = ProgressBarStyle.Continuous;
                        pb.Value = "ERR";
                    }

                    // Resets the communication flags after both a reply and a timeout, so the next
                    // row's wait loop starts from a cleared state. It is reached only when the
                    // request was accepted.
                    _daliComm.InitializeFlags();
                }
            }
        }

        /// <summary>
        /// Same status poll as for ECGs, but per instance row. The device and instance are located
        /// through the index cells of the row rather than the row position, because one device can
        /// appear in several rows.
        /// </summary>
        private void b_InstanceStatus_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dgv_inputDevList.Rows)
            {
                // `Convert.ToInt32` turns an empty (null) cell into 0, which would select the
                // first device or instance.
                var inputDeviceIndex = Convert.ToInt32(row.Cells[COL_INST_IDIDX].Value);
                var instanceIndex = Convert.ToInt32(row.Cells[COL_INST_INSTIDX].Value);
                DaliInputDevice inputDev = _portList[_selectedPort].InputDeviceList[inputDeviceIndex];
                DaliInstance inst = inputDev.Instances[instanceIndex];

                row.DefaultCellStyle.BackColor = Color.White;
                var pb = (DataGridViewProgressCell)row.Cells[COL_INST_STATUS];
                pb.ProgressBarStyle = ProgressBarStyle.Marquee;

                // Failure here means the request could not be issued. Timeouts are handled in the
                // else branch the same way as for ECGs.
                if (!_daliComm.GetInstanceStatus(inputDev, inst))
                {
                    pb.Style.SelectionForeColor = Color.Black;
                    pb.ProgressBarStyle = ProgressBarStyle.Continuous;
                    pb.Value = "ERR";
                    pb.ErrorText = "Not available";
                }
                else
                {
                    for (var i = 0; _daliComm.IsWaitingInfo() && i < 100; i++)
                    {
                        System.Threading.Thread.Sleep(100);
                        Application.DoEvents();
                        Cursor.Current = Cursors.WaitCursor;
                    }

                    if (_daliComm.IsWaitingInfo())
                    {
                        pb.Style.SelectionForeColor = Color.Black;
                        pb.ProgressBarStyle = ProgressBarStyle.Continuous;
                        pb.Value = "ERR";
                    }

                    _daliComm.InitializeFlags();
                }
            }
        }

        /// <summary>
        /// The refresh button acts as a stop button while any long operation runs. Checks go in
        /// priority order: scanning, then address setting, then config transfer. A full scan starts
        /// only when none of them is active.
        /// </summary>
        private void b_refresh_Click(object sender, EventArgs e)
        {
            if (_daliComm.IsScanning())
            {
                PerformStopScan();
                return;
            }

            if (_isSetAddress)
            {
                PerformStopSetAddress();
                return;
            }

            if (_isSetGetConfig)
            {
                PerformStopSetGetCfg();
                return;
            }

            PerformCompleteScan();
        }

        /// <summary>
        /// Reads the configuration of every addressed ECG in grid order. A short address of -1
        /// marks an ECG without an address, and such rows are skipped.
        /// </summary>
        private void b_getECGConfig_Click(object sender, EventArgs e)
        {
            // Check if there is an ECG on DALI bus
            if (_portList[_selectedPort].EcgList.Find(x => x.ShortAddress != -1) == null)
            {
                // The first open form is used as the owner of the message box.
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_errorGetECGCfg, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Locks the UI for the duration of the transfer; the matching
            // `EnableAllForScanning(true, …)` call after the loop unlocks it.
            EnableAllForScanning(false, true, true);

            // Marks a config transfer as running, so the refresh button turns into its stop
            // action.
            _isSetGetConfig = true;

            foreach (DataGridViewRow row in dgv_ecgList.Rows)
            {
                var index = row.Index;

                if (_portList[_selectedPort].EcgList[index].ShortAddress != -1)
                {
                    PerformGetECGConfig(index);
                    // Stops at the first device after which the flag is found cleared, leaving the
                    // remaining rows untouched.
                    if (_isSetGetConfig == false)
                    {
                        break;
                    }
                }
                // Set for every visited row, addressed or not.
                _needInitializeSignals = true;
            }

            EnableAllForScanning(true, true, true);
        }

        /// <summary>
        /// Reads the configuration of every usable instance row. Two guards come first: at least
        /// one device must have a short address, and among those devices at least one instance must
        /// have a number other than -1. Both guards show the same message.
        /// </summary>
        private void b_getInstanceConfig_Click(object sender, EventArgs e)
        {
            // Check if there is any Instance on DALI bus
            if (_portList[_selectedPort].InputDeviceList.Find(x => x.ShortAddress != -1) == null)
            {
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_errorGetInstCfg, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            var anyInstance = false;
            // Scans all addressed devices; the loop does not stop at the first match.
            foreach (DaliInputDevice dev in _portList[_selectedPort].InputDeviceList.Where(x => x.ShortAddress != -1))
            {
                if (dev.Instances.Any(x => x.InstanceNumber != -1))
                {
                    anyInstance = true;
                }
            }

            if (!anyInstance)
            {
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_errorGetInstCfg, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            EnableAllForScanning(false, true, true);

            _isSetGetConfig = true;

            foreach (DataGridViewRow row in dgv_inputDevList.Rows)
            {
                // As in the status poll, the row's index cells identify the device and the
                // instance.
                var inputDeviceIndex = Convert.ToInt32(row.Cells[COL_INST_IDIDX].Value);
                var instanceIndex = Convert.ToInt32(row.Cells[COL_INST_INSTIDX].Value);

                // A row is processed only if both its device address and its instance number are
                // assigned.
                if (_portList[_selectedPort].InputDeviceList[inputDeviceIndex].ShortAddress != -1 &&
                    _portList[_selectedPort].InputDeviceList[inputDeviceIndex].Instances[instanceIndex].InstanceNumber != -1)
                {
                    // `true` is passed only for the grid's final row. If that row is skipped by
                    // the check above, no call in this run receives `true`.
                    if (row.Index == dgv_inputDevList.Rows.Count - 1)
                    {
                        PerformGetInstConfig(inputDeviceIndex, instanceIndex, true);
                    }
                    else
                    {
                        PerformGetInstConfig(inputDeviceIndex, instanceIndex, false);
                    }

                    if (_isSetGetConfig == false)
                    {
                        break;
                    }
                }

                _needInitializeSignals = true;
            }

            EnableAllForScanning(true, true, true);
        }

        /// <summary>
        /// Writes configuration to every addressed ECG in grid order. The last grid row is flagged
        /// to `PerformSetECGConfig`. Unlike the read path, this handler does not raise
        /// `_needInitializeSignals`.
        /// </summary>
        private void b_sendECGConfig_Click(object sender, EventArgs e)
        {
            // Check if there is an ECG on DALI bus
            if (_portList[_selectedPort].EcgList.Find(x => x.ShortAddress != -1) == null)
            {
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_errorSetECGCfg, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            EnableAllForScanning(false, true, true);
            _isSetGetConfig = true;

            foreach (DataGridViewRow row in dgv_ecgList.Rows)
            {
                var index = row.Index;

                if (_portList[_selectedPort].EcgList[index].ShortAddress != -1)
                {
                    // The flag depends on the grid position, not on the last ECG actually written.
                    // When the final row has no address, no call is flagged.
                    if (row.Index == dgv_ecgList.Rows.Count - 1)
                    {
                        PerformSetECGConfig(index, true);
                    }
                    else
                    {
                        PerformSetECGConfig(index, false);
                    }

                    if (_isSetGetConfig == false)
                    {
                        break;
                    }
                }
            }

            EnableAllForScanning(true, true, true);
        }

        /// <summary>
        /// Writes configuration to every usable instance row, with the same two guards and per-row
        /// address and instance-number check as the read path. Only the grid's final row is flagged
        /// as last.
        /// </summary>
        private void b_sendInstanceConfig_Click(object sender, EventArgs e)
        {
            // Check if there is any Instance on DALI bus
            if (_portList[_selectedPort].InputDeviceList.Find(x => x.ShortAddress != -1) == null)
            {
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_errorSetInstCfg, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            var anyInstance = false;
            foreach (DaliInputDevice dev in _portList[_selectedPort].InputDeviceList.Where(x => x.ShortAddress != -1))
            {
                if (dev.Instances.Any(x => x.InstanceNumber != -1))
                {
                    anyInstance = true;
                }
            }

            if (!anyInstance)
            {
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_errorSetInstCfg, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            EnableAllForScanning(false, true, true);
            _isSetGetConfig = true;

            foreach (DataGridViewRow row in dgv_inputDevList.Rows)
            {
                var inputDeviceIndex = Convert.ToInt32(row.Cells[COL_INST_IDIDX].Value);
                var instanceIndex = Convert.ToInt32(row.Cells[COL_INST_INSTIDX].Value);

                if (_portList[_selectedPort].InputDeviceList[inputDeviceIndex].ShortAddress != -1 && _portList[_selectedPort].InputDeviceList[inputDeviceIndex].Instances[instanceIndex].InstanceNumber != -1)
                {
                    if (row.Index == dgv_inputDevList.Rows.Count - 1)
                    {
                        PerformSetInstConfig(inputDeviceIndex, instanceIndex, true);
                    }
                    else
                    {
                        PerformSetInstConfig(inputDeviceIndex, instanceIndex, false);
                    }
                    if (_isSetGetConfig == false)
                    {
                        break;
                    }
                }
            }

            EnableAllForScanning(true, true, true);
        }

        /// <summary>
        /// Links the selected scan result to the selected ECG grid row. This requires a selection
        /// in both grids and an ECG-type scan row. The scan row is mapped to its `_scannedECGs`
        /// entry through the entry's stored `RowIndex`. Tables are redrawn only on success; a
        /// failure is just logged.
        /// </summary>
        private void b_linkECG_Click(object sender, EventArgs e)
        {
            if (dgv_ecgList.SelectedRows.Count != 0 && dgv_scanList.SelectedRows.Count != 0)
            {
                // Check if selected row is ECG type
                if (RowIsECG(dgv_scanList.SelectedRows[0]))
                {
                    var scannedECGIndex = GetECGIndexFromScannedRow(_scannedECGs[_selectedPort], dgv_scanList.SelectedRows[0]);
                    if (scannedECGIndex != -1)
                    {
                        var ecgIndex = dgv_ecgList.SelectedRows[0].Index;

                        if (!LinkECG(ecgIndex, _scannedECGs[_selectedPort][scannedECGIndex]))
                        {
                            JalvirixLog.WriteError("Unable to LinkECG", 0);
                        }
                        else
                        {
                            UpdateTables(-1, -1);
                        }

                        // Raised whether or not the link succeeded.
                        _needInitializeSignals = true;
                    }
                }
            }
        }

        /// <summary>
        /// Links the selected scan row to the selected instance row. A scan row that is not in
        /// `_scannedInstances` yields -1 and is ignored, which also filters out ECG rows.
        /// </summary>
        private void b_linkInstance_Click(object sender, EventArgs e)
        {
            if (dgv_inputDevList.SelectedRows.Count != 0 && dgv_scanList.SelectedRows.Count != 0)
            {
                var scannedInstanceIndex = GetInstanceIndexFromScannedRow(dgv_scanList.SelectedRows[0]);
                if (scannedInstanceIndex != -1)
                {
                    var indexInputDevice = Convert.ToInt32(dgv_inputDevList.SelectedRows[0].Cells[COL_INST_IDIDX].Value);
                    var indexInstance = Convert.ToInt32(dgv_inputDevList.SelectedRows[0].Cells[COL_INST_INSTIDX].Value);

                    if (!LinkInstance(indexInputDevice, indexInstance, _scannedInstances[_selectedPort][scannedInstanceIndex]))
                    {
                        JalvirixLog.WriteError("Unable to LinkECG", 0);
                    }
                    else
                    {
                        UpdateTables(-1, -1);
                    }

                    _needInitializeSignals = true;
                }
            }
        }

        /// <summary>
        /// Unlinks every selected ECG row by its grid index, logging each failure. Tables are
        /// redrawn once after the whole selection is handled.
        /// </summary>
        private void b_unlinkECG_Click(object sender, EventArgs e)
        {
            if (dgv_ecgList.SelectedRows.Count != 0)
            {
                foreach (DataGridViewRow row in dgv_ecgList.SelectedRows)
                {
                    var ecgIndex = row.Index;

                    if (!UnlinkECG(ecgIndex))
                    {
                        JalvirixLog.WriteError("Unable to UnlinkECG", 0);
                    }

                    _needInitializeSignals = true;
                }

                UpdateTables(-1, -1);
            }
        }

        /// <summary>
        /// Unlinks every selected instance row, using the device and instance indices from its
        /// cells, then redraws the tables once.
        /// </summary>
        private void b_unlinkInstance_Click(object sender, EventArgs e)
        {
            if (dgv_inputDevList.SelectedRows.Count != 0)
            {
                foreach (DataGridViewRow row in dgv_inputDevList.SelectedRows)
                {
                    var indexInputDevice = Convert.ToInt32(row.Cells[COL_INST_IDIDX].Value);
                    var indexInstance = Convert.ToInt32(row.Cells[COL_INST_INSTIDX].Value);

                    if (!UnlinkInstance(indexInputDevice, indexInstance))
                    {
                        JalvirixLog.WriteError("Unable to UnlinkECG", 0);
                    }

                    _needInitializeSignals = true;
                }

                UpdateTables(-1, -1);
            }
        }

        /// <summary>
        /// Maps a scan-grid row to the position of the ECG whose stored `RowIndex` equals that
        /// row's index, or -1 when none does. Example: if `allECG[2].RowIndex` is 5, row 5 gives 2.
        /// The list position and the grid row can therefore differ.
        /// </summary>
        private int GetECGIndexFromScannedRow(List<DaliScannedECG> allECG, DataGridViewRow scannedRow)
        {
            if (allECG.Any(x => x.RowIndex == scannedRow.Index))
            {
                return (allECG.FindIndex(x=> x.RowIndex ==scannedRow.Index));
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Same lookup as for ECGs, but always against the instance scan results of the selected
        /// port.
        /// </summary>
        private int GetInstanceIndexFromScannedRow(DataGridViewRow scannedRow)
        {
            if (_scannedInstances[_selectedPort].Any(x => x.RowIndex == scannedRow.Index))
            {
                return _scannedInstances[_selectedPort].FindIndex(x => x.RowIndex == scannedRow.Index);
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Adds all selected scan rows to the port's ECG list. Every row is validated first, so one
        /// bad row rejects the whole selection before anything changes. A row must be an ECG, must
        /// have a short address that is not already in `EcgList`, and must have a known type.
        /// </summary>
        private void b_linkMultiECG_Click(object sender, EventArgs e)
        {
            // Check if there are selected rows
            if (dgv_scanList.SelectedRows == null || dgv_scanList.SelectedRows.Count == 0)
            {
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_selectOnECG, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            foreach (DataGridViewRow row in dgv_scanList.SelectedRows)
            {
                if (!RowIsECG(row))
                {
                    MetroMessageBox.Show(Application.OpenForms[0], "Ensure all selected devices are ECGs", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // Here `row.Index` is used directly as the position in `_scannedECGs`, not mapped
                // through `RowIndex` as in the single-link path.
                if (_scannedECGs[_selectedPort][row.Index].ShortAddress == -1)
                {
                    MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_SAManadatory, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                if (_portList[_selectedPort].EcgList.FindIndex(x => x.ShortAddress == _scannedECGs[_selectedPort][row.Index].ShortAddress) != -1)
                {
                    MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_SAAssigned, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                if (_scannedECGs[_selectedPort][row.Index].Type == DaliTypeEcg.UNKNOWN)
                {
                    MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_unknownType, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }

            // With ECGs already linked, the user chooses. Yes clears the list and links the
            // selection. No appends the selection only if the total stays at or below 64; for
            // example, 60 existing plus 5 selected gives 65, which is rejected. Any other result
            // aborts.
            if (_portList[_selectedPort].EcgList.Count > 0)
            {
                switch (MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_removeListECG, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    case DialogResult.Cancel:
                        return;
                    case DialogResult.Yes:
                        _portList[_selectedPort].EcgList.Clear();
                        _needInitializeSignals = true;
                        LinkMultipleECGSelection();
                        break;
                    case DialogResult.No:
                        if (_portList[_selectedPort].EcgList.Count + dgv_scanList.SelectedRows.Count > 64)
                        {
                            MetroMessageBox.Show(Application.OpenForms[0], string.Format(Resources.msg_cms_maxUnits, 64.ToString()), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        else
                        {
                            LinkMultipleECGSelection();
                        }
                        break;
                    default:
                        return;
                }
            }
            else
            {
                LinkMultipleECGSelection();
            }

            // Refreshes the ECG counter after whichever branch linked devices.
            SetTextInLabel(l_countECG, string.Format(Resources.discover_count_ECG, _portList[_selectedPort].EcgList.Count.ToString()));
            _needInitializeSignals = true;
        }

        /// <summary>
        /// Adds all selected scan rows as input-device instances. Each row is validated first: it
        /// must not be an ECG and must have a short address, a supported instance type and an
        /// instance number. One failure rejects the whole selection.
        /// </summary>
        private void b_linkMultiInstance_Click(object sender, EventArgs e)
        {
            // Check if there are selected rows
            if (dgv_scanList.SelectedRows == null || dgv_scanList.SelectedRows.Count == 0)
            {
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_selectOnInstance, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            foreach (DataGridViewRow row in dgv_scanList.SelectedRows)
            {
                if (RowIsECG(row))
                {
                    MetroMessageBox.Show(Application.OpenForms[0], "Ensure all selected devices are Input Devices", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // The row passed the ECG check, so the lookup is expected to find it among the
                // instance scan results.
                var index = GetInstanceIndexFromScannedRow(row);

                if (_scannedInstances[_selectedPort][index].ShortAddress == -1)
                {
                    MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_SAManadatory, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                if (!JalvirixDali.InstanceTypeSupported(_scannedInstances[_selectedPort][index].Type))
                {
                    MetroMessageBox.Show(Application.OpenForms[0], "Instance Type is not supported", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                if (_scannedInstances[_selectedPort][index].InstanceNumber == -1)
                {
                    MetroMessageBox.Show(Application.OpenForms[0], "Instance Number is mandatory", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }

            // The same replace-or-append choice as for ECGs. The 64 limit compares the device
            // count plus the number of selected rows, not the number of instances.
            if (_portList[_selectedPort].InputDeviceList.Count > 0)
            {
                switch (MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_removeListInst, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    case DialogResult.Cancel:
                        return;
                    case DialogResult.Yes:
                        _portList[_selectedPort].InputDeviceList.Clear();
                        _needInitializeSignals = true;
                        LinkMultipleInstancesSelection();
                        break;
                    case DialogResult.No:
                        if (_portList[_selectedPort].InputDeviceList.Count + dgv_scanList.SelectedRows.Count > 64)
                        {
                            MetroMessageBox.Show(Application.OpenForms[0], string.Format(Resources.msg_cms_maxUnits, 64.ToString()), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        else
                        {
                            LinkMultipleInstancesSelection();
                        }
                        break;
                    default:
                        return;
                }
            }
            else
            {
                LinkMultipleInstancesSelection();
            }

            // The label shows both the device count and the total instance count.
            SetTextInLabel(l_countInstances, string.Format(Resources.discover_count_ID, _portList[_selectedPort].InputDeviceList.Count.ToString(), GetInstancesCount(_portList[_selectedPort].InputDeviceList).ToString()));
            _needInitializeSignals = true;
        }

        /// <summary>
        /// Adds up the instance lists of all devices, counting instances whose number is -1 as
        /// well. An empty device list gives 0.
        /// </summary>
        private int GetInstancesCount(List<DaliInputDevice> inputDeviceList)
        {
            var counter = 0;
            foreach (var id in inputDeviceList)
            {
                counter += id.Instances.Count;
            }
            return counter;
        }

        /// <summary>
        /// Appends one new default ECG per selected scan row, in short-address order, then offers
        /// to read the current parameters of only the newly added ECGs.
        /// </summary>
        private void LinkMultipleECGSelection()
        {
            // Remembers where the new entries will begin. Example: with 3 ECGs already listed and
            // 2 added, parameters are read for indices 3 and 4. After the clear-and-link path this
            // is 0, because the list was emptied before this call.
            var oldECGCount = _portList[_selectedPort].EcgList.Count;
            var newScannedEcgList = new List<DaliScannedECG>();

            // Create a copy of selected ECG in listScan
            foreach (var selectedRow in dgv_scanList.SelectedRows)
            {
                var row = ((DataGridViewRow)selectedRow).Index;
                var newScannedEg = new DaliScannedECG();
                newScannedEg.ShortAddress = _scannedECGs[_selectedPort][row].ShortAddress;
                newScannedEg.Type = _scannedECGs[_selectedPort][row].Type;
                newScannedEcgList.Add(newScannedEg);
            }
            // Sort the list by short address
            newScannedEcgList = newScannedEcgList.OrderBy(x => x.ShortAddress).ToList();

            foreach (var ecg in newScannedEcgList)
            {
                // The default ECG is built against the current list, which already holds the ECGs
                // added in earlier iterations.
                var newECG = JalvirixDali.CreateDefaultECG(_portList[_selectedPort].EcgList, -1, "");
                newECG.Type = ecg.Type;
                // The channel combo's selected position is cast to `DaliPortType`, so the combo
                // items must follow that type's value order.
                newECG.PortType = (DaliPortType)cb_channelSelector.SelectedIndex;
                newECG.ShortAddress = ecg.ShortAddress;
                _portList[_selectedPort].EcgList.Add(newECG);
            }
            UpdateTables(-1, -1);

            // Declining leaves the new ECGs with their default settings.
            var dialog = MetroMessageBox.Show(Application.OpenForms[0], "Do you want to get ECGs' current parameters?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            switch (dialog)
            {
                case DialogResult.Cancel:
                    break;
                case DialogResult.Yes:
                    EnableAllForScanning(false, true, true);
                    _isSetGetConfig = true;
                    // Only indices from `oldECGCount` onward are read, so previously linked ECGs
                    // are not queried again. The loop stops early if `_isSetGetConfig` is cleared.
                    for (int i = oldECGCount; i < _portList[_selectedPort].EcgList.Count; i++)
                    {
                        PerformGetECGConfig(i);
                        if (_isSetGetConfig == false)
                        {
                            break;
                        }
                    }
                    EnableAllForScanning(true, true, true);
                    break;
            }
        }
    }
}
