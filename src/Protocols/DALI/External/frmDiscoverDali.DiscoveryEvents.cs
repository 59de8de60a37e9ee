/*
 * Handles the events raised by the DALI communication object _daliComm during discovery and writes
 * each result into the form's per-port lists and grids. Short-address scan results add or refresh
 * entries in _scannedInstances and rows in dgv_scanList. Short-address change results rewrite
 * _scannedECGs or _scannedInstances. Status, type and configuration results update cells in
 * dgv_ecgList, dgv_inputDevList or dgv_scanList, or show a message box. Every collection is
 * indexed by _selectedPort, and the change handlers read _oldChgECG, _oldChgInstance and _newSA
 * from the form, so those fields must describe the request in flight when its finish event fires.
 */
using QuameTix.Protocols.DALI.External.Inputs;
using QuameTix.Protocols.DALI.Inputs;
using MetroFramework;
using MetroFramework.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuameTix.Properties;

namespace QuameTix.Protocols.DALI.External
{
    public partial class frmDiscoverDali : MetroForm
    {
        #region Discover Class Events controllers
        /// <summary>
        /// Receives one input-device short-address scan result as the sender. When the address is
        /// assigned and a scanned instance with a real instance number already uses it, the handler
        /// only refreshes the random address of every instance on that address. Otherwise it
        /// appends a placeholder instance with InstanceNumber -1 and type UNKNOWN, adds its row to
        /// dgv_scanList and refreshes the scanned-count label.
        /// </summary>
        private void ScannedInputSA(object sender, EventArgs e)
        {
            DaliInputScanSA scaSA = (DaliInputScanSA)sender;

            // Every scan result is kept in _scannedInputSA for the selected port, including ones
            // that only refresh an existing row.
            this._scannedInputSA[this._selectedPort].Add(scaSA);

            // A short address of -1 marks a device without an address; such a result always gets a
            // new row in the else branch.
            if (scaSA.ShortAddress != -1)
            {
                // Placeholder entries (InstanceNumber -1) do not count here, so an address seen
                // only as a placeholder gets another placeholder row.
                if (_scannedInstances[this._selectedPort].Any(x => x.ShortAddress == scaSA.ShortAddress && x.InstanceNumber != -1))
                {
                    foreach (var instance in _scannedInstances[this._selectedPort].Where(x => x.ShortAddress == scaSA.ShortAddress))
                    {
                        instance.RandomAddress = scaSA.RandomAddress;
                        // Column 1 of dgv_scanList holds the random address text, rewritten on
                        // each row that shares the short address.
                        this.UpdateCellWithValue(this.dgv_scanList, instance.RowIndex, 1, JalvirixDali.GetStringFromRndAddress(scaSA.RandomAddress));
                    }
                }
                else
                {
                    DataGridViewRow newInstanceRow = new DataGridViewRow();
                    // RowIndex is the row count taken before AddRowInDataGridView, so with 4 rows
                    // the new entry records 4, the position the appended row takes.
                    _scannedInstances[this._selectedPort].Add(
                        new DaliScannedInstance
                        {
                            RandomAddress = scaSA.RandomAddress,
                            ShortAddress = scaSA.ShortAddress,
                            InstanceNumber = -1,
                            Type = DaliInstanceType.UNKNOWN,
                            RowIndex = this.dgv_scanList.RowCount,
                        });
                    // The first GetScanDiscoverRow argument is true only when the port's
                    // InputDeviceList already holds a device with this short address and the
                    // address is not -1. For example, short address 3 with device 3 configured on
                    // the port gives true.
                    if (!this._portList[this._selectedPort].InputDeviceList.Any(x => x.ShortAddress == this._scannedInstances[this._selectedPort].Last().ShortAddress) || this._scannedInstances[this._selectedPort].Last().ShortAddress == -1)
                        newInstanceRow = this._scannedInstances[this._selectedPort].Last().GetScanDiscoverRow(false, this.cb_hideLinkECGs.Checked, !this._visualizationMode.Equals(VisualitzationMode.Hide), false);
                    else
                        newInstanceRow = this._scannedInstances[this._selectedPort].Last().GetScanDiscoverRow(true, this.cb_hideLinkECGs.Checked, !this._visualizationMode.Equals(VisualitzationMode.Hide), false);
                    this.AddRowInDataGridView(this.dgv_scanList, newInstanceRow);
                    this.SetTextInLabel(this.l_countScanned, this.GetScannedCountString(_scannedECGs[this._selectedPort], _scannedInstances[this._selectedPort]));
                }

            }
            else
            {
                DataGridViewRow newInstanceRow = new DataGridViewRow();
                this._scannedInstances[this._selectedPort].Add(
                new DaliScannedInstance
                {
                    RandomAddress = scaSA.RandomAddress,
                    ShortAddress = -1,
                    InstanceNumber = -1,
                    Type = DaliInstanceType.UNKNOWN,
                    RowIndex = this.dgv_scanList.RowCount,
                });

                // ShortAddress was just set to -1, so this condition is always true and the row is
                // built with false as first argument.
                if (!this._portList[this._selectedPort].InputDeviceList.Any(x => x.ShortAddress == this._scannedInstances[this._selectedPort].Last().ShortAddress) || this._scannedInstances[this._selectedPort].Last().ShortAddress == -1)
                    newInstanceRow = this._scannedInstances[this._selectedPort].Last().GetScanDiscoverRow(false, this.cb_hideLinkECGs.Checked, !this._visualizationMode.Equals(VisualitzationMode.Hide), false);
                else
                    newInstanceRow = this._scannedInstances[this._selectedPort].Last().GetScanDiscoverRow(true, this.cb_hideLinkECGs.Checked, !this._visualizationMode.Equals(VisualitzationMode.Hide), false);
                this.AddRowInDataGridView(this.dgv_scanList, newInstanceRow);
                this.SetTextInLabel(this.l_countScanned, this.GetScannedCountString(_scannedECGs[this._selectedPort], _scannedInstances[this._selectedPort]));
            }
            // Pumps pending window messages so the new or updated row is painted while the scan
            // keeps running.
            Application.DoEvents();
        }

        /// <summary>
        /// Runs the update through Invoke so the list and grid change on the form's UI thread. The
        /// old ECG and the new address come from the _oldChgECG and _newSA fields, not from the
        /// event arguments.
        /// </summary>
        private void SetSAECGFinish(object sender, EventArgs e)
        {
            this.Invoke((Action)delegate
            {
                this.UpdateScannedECGArray(this._oldChgECG, this._newSA);
            });
        }

        private void SetSAInstFinish(object sender, EventArgs e)
        {
            this.Invoke((Action)delegate
            {
                this.UpdateScannedInstanceArray(this._oldChgInstance, this._newSA);
            });
            // Invoke blocks until the update has run, so _isSetSAInst is cleared only after the
            // instance list and grid show the new address.
            this._isSetSAInst = false;
        }
        /// <summary>
        /// The parameters share names with the form fields and hide them inside this method. The
        /// ECG is found by random address, which does not change with the short address, and its
        /// list index is used directly as the dgv_scanList row number. If no ECG matches, nothing
        /// changes.
        /// </summary>
        private void UpdateScannedECGArray(DaliScannedECG _oldChgECG, int _newSA)
        {
            int toUpdateECGIndex = _scannedECGs[_selectedPort].FindIndex(x => x.RandomAddress == _oldChgECG.RandomAddress);
            if (toUpdateECGIndex != -1)
            {
                // When _newSA is -1 the address is removed. The loop runs for each entry that had
                // the old short address; each pass rewrites grid row i with a blank address and
                // UNKNOWN type, while the list slot replaced is always the one found by random
                // address.
                if (_newSA == -1)
                {
                    for (int i = 0; i < _scannedECGs[_selectedPort].Count; i++)
                    {
                        if (_scannedECGs[_selectedPort][i].ShortAddress == _oldChgECG.ShortAddress)
                        {
                            // A copy is built and stored back into the slot instead of editing the
                            // listed entry in place.
                            DaliScannedECG aux = new DaliScannedECG(_scannedECGs[_selectedPort][toUpdateECGIndex]);
                            aux.ShortAddress = _newSA;
                            aux.Type = DaliTypeEcg.UNKNOWN;
                            _scannedECGs[_selectedPort][toUpdateECGIndex] = aux;
                            this.UpdateCellWithValue(this.dgv_scanList, i, 0, JalvirixDali.GetStringFromShortAddress(aux.ShortAddress));
                            this.UpdateCellWithValue(this.dgv_scanList, i, 3, JalvirixDali.GetStringFromECGType(aux.Type));
                        }
                    }
                }
                else
                {
                    // Any other address only changes the short address; the scanned type is kept.
                    DaliScannedECG aux = new DaliScannedECG(_scannedECGs[_selectedPort][toUpdateECGIndex]);
                    aux.ShortAddress = _newSA;
                    _scannedECGs[_selectedPort][toUpdateECGIndex] = aux;
                    this.UpdateCellWithValue(this.dgv_scanList, toUpdateECGIndex, 0, JalvirixDali.GetStringFromShortAddress(aux.ShortAddress));
                }
            }
        }

        /// <summary>
        /// Looks up the entry through the RowIndex of the _oldChgInstance field, not the
        /// _changedInstance parameter, and changes nothing when no entry has that row.
        /// </summary>
        private void UpdateScannedInstanceArray(DaliScannedInstance _changedInstance, int _newSA)
        {
            int toUpdateInstIndex = _scannedInstances[this._selectedPort].FindIndex(x => x.RowIndex == _oldChgInstance.RowIndex);

            if (toUpdateInstIndex != -1)
            {
                // Clearing the address collapses every row of the device, found by random address,
                // into one new placeholder row.
                if (_newSA == -1)
                {
                    // Descending RowIndex order removes higher rows first, so each RowIndex still
                    // matches its grid row when it is removed. For example, with rows 5 and 7,
                    // removing 7 first leaves row 5 untouched, and removing 5 then shifts every
                    // later row down by one.
                    List<DaliScannedInstance> instancesToDelete = _scannedInstances[this._selectedPort].Where(x => x.RandomAddress == _changedInstance.RandomAddress).ToList().OrderByDescending(x => x.RowIndex).ToList();
                    // n counts removed rows and is subtracted from the grid's RowCount to give the
                    // placeholder's RowIndex.
                    int n = 0;
                    foreach (var toDeleteInstance in instancesToDelete)
                    {
                        int deleteIndex = toDeleteInstance.RowIndex;
                        // Later entries are shifted down before the removal so their RowIndex
                        // keeps matching the grid once the row is gone.
                        foreach (var item in this._scannedInstances[this._selectedPort].Where(x => x.RowIndex > toDeleteInstance.RowIndex))
                        {
                            item.RowIndex--;
                        }
                        this._scannedInstances[this._selectedPort].Remove(toDeleteInstance);
                        this.RemoveThisRowIndex(this.dgv_scanList, deleteIndex);
                        n++;
                    }
                    this._scannedInstances[this._selectedPort].Add(new DaliScannedInstance
                    {
                        RandomAddress = _changedInstance.RandomAddress,
                        ShortAddress = -1,
                        InstanceNumber = -1,
                        Type = DaliInstanceType.UNKNOWN,
                        RowIndex = this.dgv_scanList.RowCount - n,
                    });
                    DataGridViewRow newRow;

                    // The new placeholder has ShortAddress -1, so the row is always built with
                    // false as first argument.
                    if (!this._portList[this._selectedPort].InputDeviceList.Any(x => x.ShortAddress == this._scannedInstances[this._selectedPort].Last().ShortAddress) || this._scannedInstances[this._selectedPort].Last().ShortAddress == -1)
                        newRow = this._scannedInstances[this._selectedPort].Last().GetScanDiscoverRow(false, this.cb_hideLinkECGs.Checked, !this._visualizationMode.Equals(VisualitzationMode.Hide), false);
                    else
                        newRow = this._scannedInstances[this._selectedPort].Last().GetScanDiscoverRow(true, this.cb_hideLinkECGs.Checked, !this._visualizationMode.Equals(VisualitzationMode.Hide), false);
                    this.AddRowInDataGridView(this.dgv_scanList, newRow);
                    this.SetTextInLabel(this.l_countScanned, this.GetScannedCountString(_scannedECGs[this._selectedPort], _scannedInstances[this._selectedPort]));
                }
                else
                {
                    // All rows of one device share the random address, so each of them gets the
                    // new short address in column 0.
                    foreach (var instance in this._scannedInstances[this._selectedPort].Where(x => x.RandomAddress == _oldChgInstance.RandomAddress))
                    {
                        instance.ShortAddress = _newSA;
                        this.UpdateCellWithValue(this.dgv_scanList, instance.RowIndex, 0, JalvirixDali.GetStringFromShortAddress(instance.ShortAddress));
                    }
                    // If the changed entry was a placeholder without an address or instance
                    // number, PerformGetInstancesOnSA is asked to query the device at its new
                    // address.
                    if (_oldChgInstance.ShortAddress == -1 || _oldChgInstance.InstanceNumber == -1)
                    {
                        this.PerformGetInstancesOnSA(_newSA);
                    }
                }
            }
        }

        /// <summary>
        /// Clears _isSetSAInst like the success path, then shows the error with the first open form
        /// as owner. Unlike the finish handlers, this handler does not go through Invoke.
        /// </summary>
        private void SetSAFailed(object sender, EventArgs e)
        {
            this._isSetSAInst = false;

            MetroMessageBox.Show(Application.OpenForms[0], "Error changing address", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// The start and NOK handlers for status, type and configuration only reset the cursor to
        /// the default.
        /// </summary>
        private void GetECGStatusStart(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Default;
        }
        private void GetInstanceStatusStart(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Default;
        }
        private void GetECGStatusNOK(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Default;
        }
        private void GetInstanceStatusNOK(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// The sender is the boxed short address and Args[0] is the DaliStatusCode. A code outside
        /// the switch leaves the cell value unchanged, but the handler still sets the continuous
        /// style and black selection colour.
        /// </summary>
        private void GetECGStatusFinish(object sender, MyEventArgs e)
        {
            int sa = (int)sender;

            DaliStatusCode statusCode = (DaliStatusCode)e.Args[0];

            for (int i = 0; i < dgv_ecgList.Rows.Count; i++)
            {
                // The address cell is compared as text, so only a cell holding the plain decimal
                // form of the address matches; every matching row is updated, not just the first.
                if (dgv_ecgList.Rows[i].Cells[COL_ECG_ADDRESS].Value.ToString() == sa.ToString())
                {
                    DataGridViewProgressCell cell = (DataGridViewProgressCell)dgv_ecgList.Rows[i].Cells[COL_ECG_STATUS];

                    switch (statusCode)
                    {
                        case DaliStatusCode.OK:
                            cell.Value = "OK";
                            cell.ErrorText = "OK";
                            break;
                        case DaliStatusCode.NOT_AVAILABLE:
                            cell.Value = "ERR";
                            cell.ErrorText = "Not available";
                            break;
                        case DaliStatusCode.ALL_FAIL:
                            cell.Value = "ERR";
                            cell.ErrorText = "Ballast / Lamp fail";
                            break;
                        case DaliStatusCode.BALLAST_FAIL:
                            cell.Value = "ERR";
                            cell.ErrorText = "Ballast Fail";
                            break;
                        case DaliStatusCode.LAMP_FAIL:
                            cell.Value = "ERR";
                            cell.ErrorText = "Lamp Fail";
                            break;
                    }

                    cell.ProgressBarStyle = ProgressBarStyle.Continuous;
                    cell.Style.SelectionForeColor = System.Drawing.Color.Black;
                }
            }
            Cursor.Current = Cursors.Default;
        }

        private void GetInstanceStatusFinish(object sender, MyEventArgs e)
        {
            var sE = e;

            // The arguments come the other way round from GetECGStatusFinish: the sender carries
            // the instance status code and Args carry the short address and the instance number.
            DaliInstanceStatusCode statusCode = (DaliInstanceStatusCode)sender;

            int sa = (int)sE.Args[0];
            int instanceNum = (int)sE.Args[1];

            for (int i = 0; i < dgv_inputDevList.Rows.Count; i++)
            {
                // The device and instance positions are recomputed on each pass but do not depend
                // on i. Rows are matched by those list positions held as text in the
                // COL_INST_IDIDX and COL_INST_INSTIDX cells; for example, device index 2 and
                // instance index 0 match rows whose cells read "2" and "0".
                int deviceIndex = _portList[this._selectedPort].InputDeviceList.FindIndex(x => x.ShortAddress == sa);
                int instanceIndex = _portList[this._selectedPort].InputDeviceList[deviceIndex].Instances.FindIndex(x => x.InstanceNumber == instanceNum);

                if (dgv_inputDevList.Rows[i].Cells[COL_INST_IDIDX].Value.ToString() == deviceIndex.ToString() && dgv_inputDevList.Rows[i].Cells[COL_INST_INSTIDX].Value.ToString() == instanceIndex.ToString())
                {
                    DataGridViewProgressCell cell = (DataGridViewProgressCell)dgv_inputDevList.Rows[i].Cells[COL_INST_STATUS];

                    // Value and ErrorText carry the same text, which combines the error state and
                    // the active state.
                    switch (statusCode)
                    {
                        case DaliInstanceStatusCode.ERROR_ACTIVE:
                            cell.Value = "Error / Active";
                            cell.ErrorText = "Error / Active";
                            break;
                        case DaliInstanceStatusCode.ERROR_INACTIVE:
                            cell.Value = "Error / Inactive";
                            cell.ErrorText = "Error / Inactive";
                            break;
                        case DaliInstanceStatusCode.NOERROR_ACTIVE:
                            cell.Value = "OK / Active";
                            cell.ErrorText = "OK / Active";
                            break;
                        case DaliInstanceStatusCode.NOERROR_INACTIVE:
                            cell.Value = "OK / Inactive";
                            cell.ErrorText = "OK / Inactive";
                            break;
                        case DaliInstanceStatusCode.UNKNOWN:
                            cell.Value = "Unknown";
                            cell.ErrorText = "Unknown";
                            break;
                    }

                    cell.ProgressBarStyle = ProgressBarStyle.Continuous;
                    cell.Style.SelectionForeColor = System.Drawing.Color.Black;
                }
            }
            Cursor.Current = Cursors.Default;
        }

        private void GetTypeStart(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Default;
        }
        private void GetTypeNOK(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The sender is the short address and Args[0] is the DaliTypeEcg. Only the first scanned
        /// ECG with that address is replaced by a copy with the new type. Its list index again
        /// serves as the dgv_scanList row for column 3, and the cursor is left as it is.
        /// </summary>
        private void GetTypeFinish(object sender, MyEventArgs e)
        {
            var sE = e;
            int sa = (int)sender;
            DaliTypeEcg type = (DaliTypeEcg)sE.Args[0];

            int toUpdateECG = this._scannedECGs[this._selectedPort].FindIndex(x => x.ShortAddress == sa);

            if (toUpdateECG != -1)
            {
                DaliScannedECG aux = new DaliScannedECG(_scannedECGs[this._selectedPort][toUpdateECG]);
                aux.Type = type;

                this._scannedECGs[_selectedPort][toUpdateECG] = aux;

                string deviceType = JalvirixDali.GetStringFromECGType(type);

                this.UpdateCellWithValue(this.dgv_scanList, toUpdateECG, 3, deviceType);
            }
        }

        private void GetCfgStart(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Default;
        }

        private void GetCfgNOK(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Default;
            // The message box is opened through Invoke so that it runs on the form's UI thread.
            this.Invoke((Action)delegate
            {
                MetroMessageBox.Show(Application.OpenForms[0], "Get Config Failed", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            });
        }

        /// <summary>
        /// The sender is the DALICfgResult and Args[0] is a verified flag. No message is shown
        /// unless the flag is true, and results other than CFG_OK and CFG_PARAMS_ERR show nothing,
        /// though the cursor is still reset.
        /// </summary>
        private void GetCfgFinish(object sender, MyEventArgs e)
        {
            var dCR = (DALICfgResult)sender;
            var verified = (bool)e.Args[0];
            switch (dCR)
            {
                case DALICfgResult.CFG_OK:
                    if (verified)
                    {
                        this.Invoke((Action)delegate
                        {
                            MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_getCFGOK, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        });
                    }
                    break;
                case DALICfgResult.CFG_PARAMS_ERR:
                    if (verified)
                    {
                        // Args[1] is read as the text listing the failing parameters, and only in
                        // this case.
                        string notVerifErr = (string)e.Args[1];
                        this.Invoke((Action)delegate
                        {
                            MetroMessageBox.Show(Application.OpenForms[0], "Failed to get configuration in some params: " + notVerifErr, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        });
                    }
                    break;
            }
            Cursor.Current = Cursors.Default;
        }

        private void SetCfgNOK(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Default;
            // Shows the failure directly, without Invoke.
            MetroMessageBox.Show(Application.OpenForms[0], "Error Setting config", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void SetCfgOK(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Default;
        }

        private void WinkStart(object sender, EventArgs e)
        {
        }

        private void WinkFinish(object sender, EventArgs e)
        {
        }

        private void IdentifyStart(object sender, EventArgs e)
        {
        }

        private void IdentifyFinish(object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Starts communication, then subscribes the form's handlers to every _daliComm event. Each
        /// += adds another delegate, so calling this twice without DeleteHandlers in between makes
        /// each handler run twice per event.
        /// </summary>
        private void CreateHandlers()
        {
            _daliComm.InitializeComms();
            _daliComm.ScanECGFinish += this.ScanECGFinished;
            _daliComm.ScanInstFinish += this.ScanInstancesFinished;
            _daliComm.ScanECGNOK += this.ScanFailed;
            _daliComm.ScanECGNew += this.ScannedECG;
            _daliComm.ScanInstNew += this.ScannedInstance;
            _daliComm.ScanInstSA += this.ScannedInputSA;
            _daliComm.SetSAECGFinish += this.SetSAECGFinish;
            _daliComm.SetSAInstFinish += this.SetSAInstFinish;
            _daliComm.SetSAFailed += this.SetSAFailed;
            _daliComm.SetCfgOK += this.SetCfgOK;
            _daliComm.SetCfgNOK += this.SetCfgNOK;
            _daliComm.GetECGStatusStart += this.GetECGStatusStart;
            _daliComm.GetECGStatusFinish += this.GetECGStatusFinish;
            _daliComm.GetECGStatusNOK += this.GetECGStatusNOK;
            _daliComm.GetInstanceStatusStart += this.GetInstanceStatusStart;
            _daliComm.GetInstanceStatusFinish += this.GetInstanceStatusFinish;
            _daliComm.GetInstanceStatusNOK += this.GetInstanceStatusNOK;
            _daliComm.GetTypeStart += this.GetTypeStart;
            _daliComm.GetTypeFinish += this.GetTypeFinish;
            _daliComm.GetTypeNOK += this.GetTypeNOK;
            _daliComm.GetCfgStart += this.GetCfgStart;
            _daliComm.GetCfgFinish += this.GetCfgFinish;
            _daliComm.GetCfgNOK += this.GetCfgNOK;
            _daliComm.WinkStart += this.WinkStart;
            _daliComm.WinkFinish += this.WinkFinish;
            _daliComm.IdentifyStart += this.IdentifyStart;
            _daliComm.IdentifyFinish += this.IdentifyFinish;
        }

        /// <summary>
        /// Stops communication first, then removes each handler that CreateHandlers added. The two
        /// lists must stay in step, or a handler left subscribed keeps running on later events.
        /// </summary>
        private void DeleteHandlers()
        {
            _daliComm.StopComms();
            _daliComm.ScanECGFinish -= this.ScanECGFinished;
            _daliComm.ScanInstFinish -= this.ScanInstancesFinished;
            _daliComm.ScanECGNOK -= this.ScanFailed;
            _daliComm.ScanECGNew -= this.ScannedECG;
            _daliComm.ScanInstNew -= this.ScannedInstance;
            _daliComm.ScanInstSA -= this.ScannedInputSA;
            _daliComm.SetSAECGFinish -= this.SetSAECGFinish;
            _daliComm.SetSAInstFinish -= this.SetSAInstFinish;
            _daliComm.SetSAFailed -= this.SetSAFailed;
            _daliComm.SetCfgOK -= this.SetCfgOK;
            _daliComm.SetCfgNOK -= this.SetCfgNOK;
            _daliComm.GetECGStatusStart -= this.GetECGStatusStart;
            _daliComm.GetECGStatusFinish -= this.GetECGStatusFinish;
            _daliComm.GetECGStatusNOK -= this.GetECGStatusNOK;
            _daliComm.GetInstanceStatusStart -= this.GetInstanceStatusStart;
            _daliComm.GetInstanceStatusFinish -= this.GetInstanceStatusFinish;
            _daliComm.GetInstanceStatusNOK -= this.GetInstanceStatusNOK;
            _daliComm.GetTypeStart -= this.GetTypeStart;
            _daliComm.GetTypeFinish -= this.GetTypeFinish;
            _daliComm.GetTypeNOK -= this.GetTypeNOK;
            _daliComm.GetCfgStart -= this.GetCfgStart;
            _daliComm.GetCfgFinish -= this.GetCfgFinish;
            _daliComm.GetCfgNOK -= this.GetCfgNOK;
            _daliComm.WinkStart -= this.WinkStart;
            _daliComm.WinkFinish -= this.WinkFinish;
            _daliComm.IdentifyStart -= this.IdentifyStart;
            _daliComm.IdentifyFinish -= this.IdentifyFinish;
        }
    }
}
