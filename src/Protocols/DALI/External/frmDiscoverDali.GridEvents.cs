/*
 * Event handlers for the DALI discovery form: they change the short addresses of scanned control
 * gear (ECG) and input-device instances, enable link buttons to match the grid selection, rename
 * linked entries, switch between ECG, instance or combined views, and shut communication down on
 * close. Every list is indexed by _selectedPort, so _scannedECGs, _scannedInstances and _portList
 * must all hold an entry for that port. An address change sends one request through _daliComm and
 * then blocks the UI thread, polling IsWaitingInfo every 100 ms for at most 100 rounds (about 10
 * seconds) while Application.DoEvents keeps the window painting. Because messages are pumped
 * during the wait, other handlers can run mid-request; they check IsWaitingInfo so that they send
 * nothing new.
 */
using QuameTix.Properties;
using MetroFramework;
using MetroFramework.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using QuameTix.Protocols.DALI.Inputs;

namespace QuameTix.Protocols.DALI.External
{
    /// <summary>
    /// Form to discover and configure DALI devices
    /// </summary>
    public partial class frmDiscoverDali : MetroForm
    {
        /// <summary>
        /// Clears the short address of every distinct device behind the selected instance rows, one
        /// device at a time. Each request waits until _isSetSAInst is cleared, and in this file
        /// only the failure branch clears it. The batch stops once _isSetAddress is false.
        /// </summary>
        private void PerformSetInstAddressNaAll()
        {
            // Get all selected rows in the datagridview, just instances rows, and save the SA
            List<int> scannedInstancesSAs = new List<int>();
            // SelectedRows does not follow grid order, so the rows are sorted by Index and the
            // devices are handled top to bottom whatever order the user selected them in.
            List<DataGridViewRow> selectedRows = ((from row in dgv_scanList.SelectedRows.Cast<DataGridViewRow>().ToList()
                                                   orderby row.Index
                                                   select row)).ToList();

            foreach (DataGridViewRow row in selectedRows.Where(x => !RowIsECG(x)).ToList())
            {
                // Several instances can sit on one short address, and one request clears the whole
                // device, so repeats are skipped. Rows already unaddressed (-1) are skipped too.
                // Example: instance rows on addresses 5, 5, -1 and 7 give the list [5, 7].
                if (scannedInstancesSAs.Contains(_scannedInstances[_selectedPort][GetInstanceIndexFromScannedRow(row)].ShortAddress) ||
                    _scannedInstances[_selectedPort][GetInstanceIndexFromScannedRow(row)].ShortAddress == -1)
                    continue;
                scannedInstancesSAs.Add(_scannedInstances[_selectedPort][GetInstanceIndexFromScannedRow(row)].ShortAddress);
            }
            foreach (int sa in scannedInstancesSAs)
            {
                // Remove the address of the instances on this short address
                int instanceIndex = _scannedInstances[_selectedPort].FindIndex(x => x.ShortAddress == sa);
                // The flag is raised before the request so the wait below cannot miss a completion
                // that arrives during the call.
                _isSetSAInst = true;
                // Set a new configuration on this device
                if (!PerformSetInstanceAddress(instanceIndex, -1))
                    _isSetSAInst = false;
                // Sleeps in 100 ms steps and pumps messages until _isSetSAInst drops; this loop
                // has no timeout of its own.
                while (_isSetSAInst)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
                if (!_isSetAddress)
                    break;
            }
        }

        /// <summary>
        /// Accepts addresses -1 to 63, where -1 means delete and goes on the bus as 255. Only the
        /// call with isLast set shows the success message and returns true; a call without it
        /// returns false even when the reply arrived. The device type is read back afterwards only
        /// when an address was assigned and getType is true.
        /// </summary>
        private bool PerformSetECGAddress(int ecgIndex, int newAddr, bool isLast, bool getType = true, bool checkAvailable = false)
        {
            if (newAddr < -1 || newAddr > 63)
            {
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_invalidAddress, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            if (newAddr == -1)
            {
                newAddr = 255;
            }

            // With checkAvailable set, the method returns before anything is sent.
            if (checkAvailable)
            {
                return false;
            }

            // A reply to an earlier request is still pending, so the method returns false without
            // sending and without a message.
            if (_daliComm.IsWaitingInfo())
            {
                return false;
            }

            if (!_daliComm.SetECGAddress(newAddr, _scannedECGs[_selectedPort][ecgIndex], false))
            {
                MetroMessageBox.Show(Application.OpenForms[0], string.Format(Resources.message_errorGetECGCfg, _portList[_selectedPort].EcgList[ecgIndex].Description), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            // Keeps the gear as it was before the change and the requested address (-1 for a
            // deletion) so that code elsewhere can apply the result. Example: newAddr -1 is sent
            // as 255 and stored here as -1.
            _oldChgECG = _scannedECGs[_selectedPort][ecgIndex];
            _newSA = (newAddr == 255) ? -1 : newAddr;
            // The status line shows the value actually sent, so a deletion is shown as 255.
            l_configuredScan.Text = Resources.discover_l_statusScan + " - " + string.Format(Resources.discover_setAddress, newAddr, ecgIndex);
            Application.DoEvents();

            bool result = false;
            // Request DONE
            Cursor.Current = Cursors.WaitCursor;
            // Waits for the reply for at most 100 × 100 ms. The wait cursor is set again on each
            // round because DoEvents can reset it.
            for (int i = 0; _daliComm.IsWaitingInfo() && i < 100; i++)
            {
                Thread.Sleep(100);
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;
            }
            if (_daliComm.IsWaitingInfo())
            {
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_timeout, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                result = false;
            }
            else if (isLast)
            {
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_setAddressOK, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                result = true;
            }
            // Flags are reset whatever the outcome, so a timed-out request does not leave the link
            // marked busy.
            _daliComm.InitializeFlags();

            l_configuredScan.Text = Resources.discover_l_statusScan;
            Application.DoEvents();

            // PerformGetType runs only after a real address was assigned, because a deleted gear
            // has no short address to query.
            if (newAddr != 255 && getType)
                PerformGetType(ecgIndex);

            l_configuredECG.Text = Resources.discover_l_statusECG;
            _daliComm.InitializeFlags();
            Application.DoEvents();

            return result;
        }

        /// <summary>
        /// Works like PerformSetECGAddress, but on instances: -1 deletes (sent as 255) and range
        /// errors show a message. Any reply received in time returns true, and no success message
        /// is shown, so a batch stays quiet.
        /// </summary>
        private bool PerformSetInstanceAddress(int instanceIndex, int newAddr)
        {
            if (newAddr < -1 || newAddr > 63)
            {
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_invalidAddress, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            if (newAddr == -1)
            {
                newAddr = 255;
            }

            if (_daliComm.IsWaitingInfo())
            {
                return false;
            }

            if (!_daliComm.SetInstanceAddress(newAddr, _scannedInstances[_selectedPort][instanceIndex]))
            {
                // The error message is formatted with the instance's list index, not a
                // description.
                MetroMessageBox.Show(Application.OpenForms[0], string.Format(Resources.message_errorGetECGCfg, instanceIndex), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            // Takes a new DaliScannedInstance built from the current entry, so the old state stays
            // as it was before the change.
            _oldChgInstance = new DaliScannedInstance(_scannedInstances[_selectedPort][instanceIndex]);
            _newSA = (newAddr == 255) ? -1 : newAddr;
            l_configuredScan.Text = Resources.discover_l_statusScan + " - " + string.Format(Resources.discover_setAddress, newAddr, instanceIndex);
            Application.DoEvents();

            bool result = false;
            // Wait for DONE
            Cursor.Current = Cursors.WaitCursor;
            for (int i = 0; _daliComm.IsWaitingInfo() && i < 100; i++)
            {
                Thread.Sleep(100);
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;
            }

            // On a timeout the flags are reset before the modal message, so the link is free again
            // while the box is open.
            if (_daliComm.IsWaitingInfo())
            {
                _daliComm.InitializeFlags();
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_timeout, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                result = false;
            }
            else
            {
                result = true;
            }

            l_configuredScan.Text = Resources.discover_l_statusScan;
            Application.DoEvents();
            
            l_configuredInst.Text = Resources.discover_l_statusInstances;
            Application.DoEvents();

            return result;
        }

        /// <summary>
        /// Sets _isGetInst before the request and leaves it set. On failure the error text is
        /// logged and false is returned; the instances themselves arrive later through the scan
        /// handlers.
        /// </summary>
        private bool PerformGetInstancesOnSA(int sa)
        {
            string instError;
            _isGetInst = true;
            if (!_daliComm.GetInstancesOnSA(sa, out instError))
            {
                JalvirixLog.WriteError(instError, 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only edits of the short-address column are checked. ECG changes are sent at once, and a
        /// failed send cancels the edit so the cell stays open. Instance changes are posted with
        /// BeginInvoke, so the edit commits first and the request runs after validation has
        /// finished.
        /// </summary>
        private void dgv_scanList_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            int saValue;
            if (e.ColumnIndex != COL_SCAN_SA)
                return;

            // While a reply is pending, an edit in progress is not accepted and no request is sent.
            if (_daliComm.IsWaitingInfo())
            {
                // While a reply is pending, the edit is kept open and not committed, but leaving a
                // cell that is not in edit mode is still allowed.
                if (dgv_scanList.IsCurrentCellInEditMode)
                    e.Cancel = true;
                return;
            }

            if (e.ColumnIndex == COL_SCAN_SA && dgv_scanList.IsCurrentCellInEditMode)
            {
                string error;
                if (RowIsECG(dgv_scanList.Rows[e.RowIndex]))
                {

                    // The validator parses the text into saValue and sets error when the address
                    // is invalid for the gear in that row.
                    if (!JalvirixDali.CheckIfValidECGAddress(_scannedECGs[_selectedPort], e.FormattedValue.ToString(), e.RowIndex, out saValue, out error))
                    {
                        MetroMessageBox.Show(Application.OpenForms[0], error, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        e.Cancel = true;
                        return;
                    }
                    else if (dgv_scanList[e.ColumnIndex, e.RowIndex].Value.ToString() != saValue.ToString())
                    {
                        e.Cancel = !PerformSetECGAddress(e.RowIndex, saValue, true, true);
                    }
                }
                else
                {
                    if (!JalvirixDali.CheckIfValidInstanceAddress(_scannedInstances[_selectedPort], e.FormattedValue.ToString(), e.RowIndex, out saValue, out error))
                    {
                        MetroMessageBox.Show(Application.OpenForms[0], error, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        e.Cancel = true;
                        return;
                    }
                    else if (dgv_scanList[e.ColumnIndex, e.RowIndex].Value.ToString() != saValue.ToString())
                    {
                        // Deferred so that the blocking wait inside PerformSetInstanceAddress does
                        // not run inside the grid's validation event; its result does not affect
                        // the edit.
                        BeginInvoke(new MethodInvoker(delegate { PerformSetInstanceAddress(GetInstanceIndexFromScannedRow(dgv_scanList.Rows[e.RowIndex]), saValue); }));
                    }
                }
            }
        }

        /// <summary>
        /// Reacts only to selection changes. Rows past the port's ECG list are ignored, and linking
        /// is enabled only when exactly one row is selected.
        /// </summary>
        private void dgv_ecgList_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            if (e.StateChanged != DataGridViewElementStates.Selected)
                return;

            int row = e.Row.Index;
            if (_portList[_selectedPort].EcgList.Count <= row)
                return;

            if (dgv_ecgList.SelectedRows.Count == 1)
            {
                SetControlProperties(b_linkECG, true, true);
            }
            else
            {
                SetControlProperties(b_linkECG, false, true);
            }
        }

        /// <summary>
        /// Same rule for the linked input-device grid: the instance link button needs exactly one
        /// selected row.
        /// </summary>
        private void dgv_inputDevList_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            if (e.StateChanged != DataGridViewElementStates.Selected)
                return;

            int row = e.Row.Index;
            if (dgv_inputDevList.Rows.Count <= row)
                return;

            if (dgv_inputDevList.SelectedRows.Count == 1)
            {
                SetControlProperties(b_linkInstance, true, true);
            }
            else
            {
                SetControlProperties(b_linkInstance, false, true);
            }
        }

        /// <summary>
        /// First deselects rows that are already linked, then sets every scan-list button from what
        /// remains selected. Deselecting raises this event again, and that second pass recomputes
        /// the buttons for the smaller selection.
        /// </summary>
        private void dgv_scanList_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            if (e.StateChanged != DataGridViewElementStates.Selected)
                return;

            int scanIndex = e.Row.Index;
            if (RowIsECG(e.Row))
            {
                // If the scan list selected ECG is already linked, make its row unselectable
                if (_scannedECGs[_selectedPort].Count <= scanIndex)
                    return;

                // An ECG counts as linked when it has an address and some ECG on the port uses the
                // same short address; unaddressed gear can always be selected.
                if (_scannedECGs[_selectedPort][scanIndex].ShortAddress != -1 &&
                    _portList[_selectedPort].EcgList.FindIndex(x => x.ShortAddress == _scannedECGs[_selectedPort][scanIndex].ShortAddress) != -1)
                {
                    e.Row.Selected = false;
                }
            }
            else
            {
                // If the scan list selected input device is already linked, make its row unselectable
                int indevIndex = GetInstanceIndexFromScannedRow(e.Row);
                // An index of -1 means the row matches no scanned instance, and such a row stays
                // selectable.
                if (indevIndex != -1 && ScannedInstanceLinked(_scannedInstances[_selectedPort][indevIndex]))
                {
                    e.Row.Selected = false;
                }
            }

            // Enable-disable controls
            if (_daliComm.IsWaitingInfo())
            {
                SetControlProperties(b_linkECG, false, true);
                SetControlProperties(b_linkInstance, false, true);
                SetControlProperties(b_linkMultiECG, false, true);
                SetControlProperties(b_linkMultiInstance, false, true);
                SetControlProperties(b_deleteAddrAll, false, true);
                SetControlProperties(b_addrAll, false, true);
            }
            else
            {
                // Get selected scan rows
                if (dgv_scanList.SelectedRows.Count == 0)
                {
                    SetControlProperties(b_linkECG, false, true);
                    SetControlProperties(b_linkInstance, false, true);
                    SetControlProperties(b_linkMultiECG, false, true);
                    SetControlProperties(b_linkMultiInstance, false, true);
                    SetControlProperties(b_deleteAddrAll, false, true);
                    SetControlProperties(b_addrAll, false, true);
                    return;
                }

                // For multiple selection the buttons are enabled
                SetControlProperties(b_linkMultiECG, true, true);
                SetControlProperties(b_linkMultiInstance, true, true);
                SetControlProperties(b_deleteAddrAll, true, true);
                SetControlProperties(b_addrAll, true, true);
                // The single-item link buttons need exactly one row and must match its kind: one
                // ECG row enables b_linkECG, and one instance row enables b_linkInstance.
                if (dgv_scanList.SelectedRows.Count == 1)
                {
                    bool isECGRow = RowIsECG(dgv_scanList.SelectedRows[0]);
                    SetControlProperties(b_linkECG, isECGRow, true);
                    SetControlProperties(b_linkInstance, !isECGRow, true);
                }
                else
                {
                    SetControlProperties(b_linkECG, false, true);
                    SetControlProperties(b_linkInstance, false, true);
                }
            }
        }

        /// <summary>
        /// A double click on the short address of a scanned ECG asks for its new address
        /// (frmChgAddress) and sends it to the gear.
        /// </summary>
        private void dgv_scanList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores header rows, other columns, instance rows and double clicks while a reply is
            // pending.
            if (e.RowIndex < 0 || e.ColumnIndex != COL_SCAN_SA || _daliComm.IsWaitingInfo() || !RowIsECG(dgv_scanList.Rows[e.RowIndex]))
                return;

            // The grid row is mapped to the scanned ECG list; a row with no match returns -1 and
            // is ignored.
            int ecgIndex = GetECGIndexFromScannedRow(_scannedECGs[_selectedPort], dgv_scanList.Rows[e.RowIndex]);
            if (ecgIndex == -1)
                return;

            using (frmChgAddress chgAddress = new frmChgAddress(_scannedECGs[_selectedPort][ecgIndex].ShortAddress, _scannedECGs[_selectedPort], false))
            {
                // The dialog reports deletion as 255, which is turned back into the -1 that
                // PerformSetECGAddress expects.
                if (chgAddress.ShowDialog() == DialogResult.OK)
                    PerformSetECGAddress(ecgIndex, chgAddress.newAddress == 255 ? -1 : chgAddress.newAddress, true);
            }
        }

        /// <summary>
        /// A double click on the name of a linked ECG or input device renames it (frmChgName).
        /// </summary>
        private void dgv_linkedList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // The handler is shared by both linked grids, and only column 0 starts a rename.
            if (e.RowIndex < 0 || e.ColumnIndex != 0)
                return;

            bool isECG = sender == dgv_ecgList;
            // ECG rows line up with EcgList by position, while input-device rows keep their list
            // index in column COL_INST_IDIDX.
            int index = isECG ? e.RowIndex : Convert.ToInt32(dgv_inputDevList.Rows[e.RowIndex].Cells[COL_INST_IDIDX].Value);
            string oldName = isECG ? _portList[_selectedPort].EcgList[index].Description : _portList[_selectedPort].InputDeviceList[index].Description;

            using (frmChgName chgName = new frmChgName(oldName))
            {
                // Cancelling, or keeping the same name, changes nothing and does not mark signals
                // for rebuilding.
                if (chgName.ShowDialog() != DialogResult.OK || chgName.newName == oldName)
                    return;

                if (isECG)
                    _portList[_selectedPort].EcgList[index].Description = chgName.newName;
                else
                    _portList[_selectedPort].InputDeviceList[index].Description = chgName.newName;
                // A new name means the signals must be built again before UpdateTables redraws
                // both grids.
                _needInitializeSignals = true;
                UpdateTables();
            }
        }

        private bool RowIsECG(DataGridViewRow row)
        {
            // The row's type cell is compared with the localized ECG label, so this check follows
            // the resource strings.
            return JalvirixDali.DiscoverRowIsExpectedType(row, Resources.discover_scannedType_ECG);
        }

        /// <summary>
        /// Shows the scroll warning while _isSetAddress is set, and removes it afterwards only if
        /// the label still holds exactly that warning, so other status text stays untouched.
        /// </summary>
        private void dgv_scanList_Scroll(object sender, ScrollEventArgs e)
        {
            if (_isSetAddress)
            {
                l_configuredScan.Text = Resources.discover_l_statusScan + " - " + Resources.discover_scrollWarning;
            }
            else if (l_configuredScan.Text == Resources.discover_l_statusScan + " - " + Resources.discover_scrollWarning)
                l_configuredScan.Text = Resources.discover_l_statusScan;
        }

        private void dgv_ecgList_Scroll(object sender, ScrollEventArgs e)
        {
            if (_isSetGetConfig)
            {
                l_configuredECG.Text = Resources.discover_l_statusECG + " - " + Resources.discover_scrollWarning;
            }
            else if (l_configuredECG.Text == Resources.discover_l_statusECG + " - " + Resources.discover_scrollWarning)
                l_configuredECG.Text = Resources.discover_l_statusECG;
        }

        private void b_save_Click(object sender, EventArgs e)
        {
            // Saving is refused while devices are winking.
            if (_daliComm.WinkActive)
            {
                MetroMessageBox.Show(Application.OpenForms[0], "Please, stop wink devices", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            // Cancelling is refused while devices are winking, the same as saving.
            if (_daliComm.WinkActive)
            {
                MetroMessageBox.Show(Application.OpenForms[0], "Please, stop wink devices", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void frmDiscoverDALI_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A running scan is stopped before the handlers are removed and communication is
            // disabled.
            if (_daliComm.IsScanning())
                PerformStopScan();

            DeleteHandlers();
            EnableDisableComms(false);
        }

        /// <summary>
        /// Feeds fake scan results through the same ScannedECG and ScannedInstance handlers that
        /// real scans use. It adds 63 emergency ECGs on addresses 1 to 63 and two instances per
        /// address: instance 0 is a light with random address i, and instance 1 is occupancy with
        /// random address 200 + i. Example: address 5 gives random addresses 5 and 205.
        /// </summary>
        private void b_addDEBUGDevices_Click(object sender, EventArgs e)
        {
            for (int i = 1; i < 64; i++) // FROM 1 TO 63
            {
                DaliScannedECG scannedEcg = new DaliScannedECG();
                scannedEcg.ShortAddress = i;
                scannedEcg.RandomAddress = i;
                scannedEcg.Type = DaliTypeEcg.EMERGENCY;
                ScannedECG(scannedEcg, new EventArgs());
            }

            for (int i = 1; i < 64; i++) // FROM 1 TO 63
            {
                DaliScannedInstance scannedInstance = new DaliScannedInstance();
                scannedInstance.InstanceNumber = 0;
                scannedInstance.ShortAddress = i;
                scannedInstance.RandomAddress = i;
                scannedInstance.Type = DaliInstanceType.LIGHT;
                ScannedInstance(scannedInstance, new MyEventArgs(true));
                scannedInstance = new DaliScannedInstance();
                scannedInstance.InstanceNumber = 1;
                scannedInstance.ShortAddress = i;
                scannedInstance.RandomAddress = 200 + i;
                scannedInstance.Type = DaliInstanceType.OCCUPANCY;
                ScannedInstance(scannedInstance, new MyEventArgs(true));
            }
        }

        private void UpdateConfigurationMode(object sender, EventArgs e)
        {
            // If no radio button is checked, the previous mode is kept and applied again.
            if (rb_scanECG.Checked)
                _visualizationMode = VisualitzationMode.ECG;
            else if (rb_scanInstances.Checked)
                _visualizationMode = VisualitzationMode.INSTANCES;
            else if (rb_scanBoth.Checked)
                _visualizationMode = VisualitzationMode.BOTH;
            ApplyVisualizationMode(_visualizationMode);
        }

        private void ApplyVisualizationMode(VisualitzationMode mode)
        {
            // INSTANCES hides the first panel, ECG hides the second, and BOTH shows both panels.
            sc_split.Panel1Collapsed = (mode == VisualitzationMode.INSTANCES) ? true : false;
            sc_split.Panel2Collapsed = (mode == VisualitzationMode.ECG) ? true : false;
            foreach (DataGridViewRow row in dgv_scanList.Rows)
            {
                // Rows are hidden only when they do not match the mode. Example: in ECG mode an
                // instance row is hidden, while in BOTH mode every row is shown.
                if ((RowIsECG(row) && mode == VisualitzationMode.INSTANCES) || (!RowIsECG(row) && mode == VisualitzationMode.ECG))
                    row.Visible = false;
                else
                    row.Visible = true;
            }
        }

        /// <summary>
        /// Frees the designer components when disposing and then lets the base form release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
