/*
 * Drives the DALI commissioning commands of the discovery form: scanning the bus, winking devices,
 * reading and sending configuration, and assigning or clearing short addresses. Most commands
 * follow one pattern: send a request through _daliComm, poll IsWaitingInfo on the UI thread with
 * Thread.Sleep and Application.DoEvents until it clears or a limit runs out, then call
 * InitializeFlags and reset the status label. EnableAllForScanning locks the controls while a bus
 * operation runs. _selectedPort picks the entry in _portList and in the per-port scanned lists.
 * The flags _isSetAddress, _isSetSAInst and _isGetInst coordinate the long addressing loops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MetroFramework.Forms;
using DataGridViewAutoFilter;
using QuameTix.Common;
using System.Drawing;
using QuameTix.Properties;
using QuameTix.Protocols.DALI;
using System.Threading;
using Point = System.Drawing.Point;
using QuameTix.Protocols.DALI.Inputs;
using static QuameTix.Protocols.DALI.JalvirixDali;
using Ookii.Dialogs;
using MetroFramework.Components;
using System.ComponentModel;
using System.ServiceModel;
using MetroFramework;

namespace QuameTix.Protocols.DALI.External
{
    public partial class frmDiscoverDali : MetroForm
    {
        #region Buttons acctions
        /// <summary>
        /// Disables every control except b_scan, which stays usable and is relabelled "Stop" so the
        /// scan can be cancelled. If the scan cannot be started, a message is shown and the
        /// controls are enabled again.
        /// </summary>
        private void PerformCompleteScan()
        {
            EnableAllForScanning(false, true, true);
            ClearDataGridViewRows(dgv_scanList);

            // Only the selected port's ECG, instance and input lists are emptied, so results from
            // an earlier scan of this channel do not mix with the new one.
            _scannedECGs[_selectedPort].Clear();
            _scannedInstances[_selectedPort].Clear();
            _scannedInputSA[_selectedPort].Clear();
            SetTextInLabel(l_configuredScan, Resources.discover_l_statusScan + " - " + Resources.discover_statusScanning);

            // Every mode other than INSTANCES starts the ECG scan, and INSTANCES starts the
            // instance scan, so a single call starts exactly one of the two scans.
            if (_visualizationMode != VisualitzationMode.INSTANCES)
            {
                if (!_daliComm.StartScanECG((DaliPortType)_portList[_selectedPort].ChannelID))
                {
                    MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_unableStartSCAN, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    EnableAllForScanning(true, true, true);
                }
            }
            else if (_visualizationMode == VisualitzationMode.INSTANCES)
            {
                if (!_daliComm.StartScanInstance((DaliPortType)_portList[_selectedPort].ChannelID))
                {
                    MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_unableStartSCAN, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    EnableAllForScanning(true, true, true);
                }
            }
            // Lets the form repaint the disabled controls and the "scanning" label before the
            // method returns while the scan keeps running.
            Application.DoEvents();
        }

        /// <summary>
        /// Cancels a running scan and puts the form back to idle. Of the scanned lists, only the
        /// ECG list of the selected port is cleared here.
        /// </summary>
        private void PerformStopScan()
        {
            _daliComm.StopScan();
            EnableAllForScanning(true, true, true);
            ClearDataGridViewRows(dgv_scanList);
            SetTextInLabel(l_configuredScan, Resources.discover_l_statusScan);
            _scannedECGs[_selectedPort].Clear();
        }

        /// <summary>
        /// Ends an addressing run. The address loops check _isSetAddress after each device and
        /// return once it is false.
        /// </summary>
        private void PerformStopSetAddress()
        {
            EnableAllForScanning(true, true, true);
            SetTextInLabel(l_configuredScan, Resources.discover_l_statusScan);
            _isSetAddress = false;
        }

        /// <summary>
        /// Restores the controls and label and drops _isSetGetConfig so the form leaves the get/set
        /// configuration state.
        /// </summary>
        private void PerformStopSetGetCfg()
        {
            EnableAllForScanning(true, true, true);
            SetTextInLabel(l_configuredScan, Resources.discover_l_statusScan);
            _isSetGetConfig = false;
        }

        /// <summary>
        /// enable applies to both device grids, the command buttons, the channel selector and the
        /// scan-mode radios. b_scan follows stopAvailable on its own, and chgText decides whether
        /// its caption changes. For example, (false, true, true) leaves b_scan usable and captioned
        /// "Stop", while the wink calls use (false, false, false) to lock b_scan as well and keep
        /// its caption.
        /// </summary>
        private void EnableAllForScanning(bool enable, bool stopAvailable = true, bool chgText = true)
        { 
            SetControlProperties(dgv_ecgList, enable);
            SetControlProperties(dgv_inputDevList, enable);
            SetControlProperties(b_ECGStatus, enable);
            SetControlProperties(b_InstanceStatus, enable);
            SetControlProperties(b_sendInstanceConfig, enable);
            SetControlProperties(b_getInstanceConfig, enable);
            SetControlProperties(b_linkMultiECG, enable);
            SetControlProperties(b_linkMultiInstance, enable);
            SetControlProperties(b_linkECG, enable);
            SetControlProperties(b_linkInstance, enable);
            SetControlProperties(b_unlinkECG, enable);
            SetControlProperties(b_unlinkInstance, enable);
            SetControlProperties(b_save, enable);
            SetControlProperties(cb_channelSelector, enable);
            SetControlProperties(b_addrAll, enable);
            SetControlProperties(b_deleteAddrAll, enable);
            SetControlProperties(b_getECGConfig, enable);
            SetControlProperties(b_getInstanceConfig, enable);
            SetControlProperties(b_sendECGConfig, enable);
            SetControlProperties(b_sendInstanceConfig, enable);
            SetControlProperties(rb_scanECG, enable);
            SetControlProperties(rb_scanInstances, enable);
            SetControlProperties(rb_scanBoth, enable);
            SetControlProperties(cb_hideLinkECGs, enable);

            SetControlProperties(b_scan, stopAvailable);

            // The scan-grid buttons are set on again only when enabling and the grid already has
            // rows.
            if (dgv_scanList.RowCount > 0)
            {
                if (enable)
                {
                    SetControlProperties(b_linkMultiECG, true);
                    SetControlProperties(b_addrAll, true);
                    SetControlProperties(b_deleteAddrAll, enable);
                }
            }

            if (chgText)
            {
                if (enable)
                {
                    SetTextInLabel(b_scan, "Scan");
                }
                else
                {
                    SetTextInLabel(b_scan, "Stop");
                }
            }
        }

        /// <summary>
        /// Asks the device for its configuration and waits for the reply. GetECGConfiguration also
        /// returns toutSec, which scales the wait: the limit is 10000 + TimeInterFrame × toutSec
        /// milliseconds, polled in 100 ms steps. With TimeInterFrame 50 and toutSec 20 that is
        /// 11000 ms, or 110 passes.
        /// </summary>
        private void PerformGetECGConfig(int selectedIndex)
        {
            int toutSec;
            if (!_daliComm.GetECGConfiguration(_portList[_selectedPort].EcgList[selectedIndex], out toutSec))
            {
                MetroMessageBox.Show(Application.OpenForms[0], string.Format(Resources.message_errorGetECGCfg, 
                    _portList[_selectedPort].EcgList[selectedIndex].Description), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            l_configuredECG.Text = Resources.discover_l_statusECG + " - " + string.Format(Resources.discover_getConfig, 
                _portList[_selectedPort].EcgList[selectedIndex].Description);

            // The wait cursor is set again on every pass, because processing messages in DoEvents
            // can restore the default cursor.
            Cursor.Current = Cursors.WaitCursor;
            int count = 0;
            int toutMs = 10000 + _portList[_selectedPort].TimeInterFrame * toutSec;
            // The loop ends as soon as the comm layer stops waiting, so the limit only caps a
            // missing or slow reply.
            while (_daliComm.IsWaitingInfo() && count < (toutMs / 100))
            {
                Thread.Sleep(100);
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;
                count++;
            }
            if (_daliComm.IsWaitingInfo())
            {
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_timeout, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
               
            // Clears the comm waiting state whether the reply came or timed out, so the next
            // request starts from a fresh state.
            _daliComm.InitializeFlags();
            l_configuredECG.Text = Resources.discover_l_statusECG;
            Application.DoEvents();
        }

        /// <summary>
        /// Reads one instance's configuration from an input device. Unlike the ECG version, the
        /// wait is a fixed 100 passes of 100 ms, about 10 s. isLast is forwarded to the comm layer.
        /// </summary>
        private void PerformGetInstConfig(int inpDev, int instIndex, bool isLast = true)
        {
            if (!_daliComm.GetInstanceConfiguration(_portList[_selectedPort].InputDeviceList[inpDev], instIndex, isLast))
            {
                MetroMessageBox.Show(Application.OpenForms[0], string.Format(Resources.message_errorGetECGCfg, 
                    _portList[_selectedPort].InputDeviceList[inpDev].Description), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            l_configuredInst.Text = Resources.discover_l_statusInstances + " - " + string.Format(Resources.discover_getConfigInst, 
                _portList[_selectedPort].InputDeviceList[inpDev].ShortAddress, 
                _portList[_selectedPort].InputDeviceList[inpDev].Instances[instIndex].InstanceNumber);

            Cursor.Current = Cursors.WaitCursor;
            int count = 0;
            while (_daliComm.IsWaitingInfo() && count < 100)
            {
                Thread.Sleep(100);
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;
                count++;
            }
            if (_daliComm.IsWaitingInfo())
            {
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_timeout, 
                    "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            _daliComm.InitializeFlags();
            l_configuredInst.Text = Resources.discover_l_statusInstances;
            Application.DoEvents();
        }

        /// <summary>
        /// Queries the device type of a scanned ECG, which is looked up in _scannedECGs rather than
        /// in _portList. The wait limit is TOUT_MS_GETTYPE plus TimeInterFrame, added once rather
        /// than multiplied, and divided into 100 ms passes.
        /// </summary>
        private void PerformGetType(int selectedIndex)
        {
            if (!_daliComm.GetECGType(_scannedECGs[_selectedPort][selectedIndex]))
            {
                MetroMessageBox.Show(Application.OpenForms[0], string.Format(Resources.message_errorGetECGCfg, 
                    _scannedECGs[_selectedPort][selectedIndex].ShortAddress), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            SetTextInLabel(l_configuredScan, Resources.discover_l_statusScan + " - " + string.Format(Resources.discover_getType,
                _scannedECGs[_selectedPort][selectedIndex].ShortAddress));

            Cursor.Current = Cursors.WaitCursor;
            int count = 0;
            int toutMs = TOUT_MS_GETTYPE + _portList[_selectedPort].TimeInterFrame;
            while (_daliComm.IsWaitingInfo() && count < (toutMs / 100))
            {
                Thread.Sleep(100);
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;
                count++;
            }
            // On timeout the flags are reset before the message box appears and again afterwards.
            if (_daliComm.IsWaitingInfo())
            {
                _daliComm.InitializeFlags();
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_timeout, 
                    "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            _daliComm.InitializeFlags();
            SetTextInLabel(l_configuredScan, Resources.discover_l_statusScan);
            Application.DoEvents();
        }

        /// <summary>
        /// Starts a wink on a configured ECG by short address. true together with instance -1
        /// selects an ECG rather than an input instance. The method does not wait for a reply, and
        /// the wink keeps running until PerformStopWink.
        /// </summary>
        private void PerformECGWink(int selectedIndex)
        {
            EnableAllForScanning(false, false, false);

            if (!_daliComm.WinkShortAddress(_portList[_selectedPort].EcgList[selectedIndex].ShortAddress, true, -1))
            {
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_errorWINK, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            l_configuredECG.Text = Resources.discover_l_statusECG + "- (Wink active on Device " + _portList[_selectedPort].EcgList[selectedIndex].Description + " ...)";
            // Column 5 becomes "Stop", and only this grid is re-enabled so the user can click the
            // cell to end the wink while every other control stays locked.
            dgv_ecgList[5, selectedIndex].Value = "Stop";
            dgv_ecgList.Enabled = true;
        }
        /// <summary>
        /// Same as the ECG wink, but for one instance of an input device: false and the instance
        /// number select the instance. rowIndex is separate from the device and instance indices,
        /// and only rowIndex is used for the Stop cell in column 8.
        /// </summary>
        private void PerformInstanceWink(int inputDeviceIdx, int instanceIndex, int rowIndex)
        {
            EnableAllForScanning(false, false, false);
            DaliInputDevice inputDevice = _portList[_selectedPort].InputDeviceList[inputDeviceIdx];
            if (!_daliComm.WinkShortAddress(inputDevice.ShortAddress, false, inputDevice.Instances[instanceIndex].InstanceNumber))
            {
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_errorWINK, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            l_configuredInst.Text = Resources.discover_l_statusInstances + " - " + string.Format(Resources.discover_winkDevice, _portList[_selectedPort].InputDeviceList[inputDeviceIdx].Description);
            Cursor.Current = Cursors.WaitCursor;
            
            dgv_inputDevList[8, rowIndex].Value = "Stop";
            dgv_inputDevList.Enabled = true;
        }
        /// <summary>
        /// A scanned ECG with short address -1 cannot be winked by address, so it first gets the
        /// lowest free address. revertAddressWink records that this address was given only for the
        /// wink. If GetMinAddress finds no free address, the form is restored and nothing is sent.
        /// </summary>
        private void PerformWinkOnScanECG(int indexRow)
        {
            EnableAllForScanning(false, false, false);
            revertAddressWink = false;
            // Check if SA is to be performed
            if (_scannedECGs[_selectedPort][indexRow].ShortAddress == -1)
            {
                if (GetMinAddress(_scannedECGs[_selectedPort], out int minSA))
                {
                    // Pseudo SA the ECGs for Wink
                    revertAddressWink = true;
                    // The three false flags keep this temporary assignment from acting as the
                    // final step of an addressing run.
                    PerformSetECGAddress(indexRow, minSA, false, false, false);
                }
                else
                {
                    MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cmd_errorMinAddress, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    EnableAllForScanning(true, true, true);
                    return;
                }
            }
            if (!_daliComm.WinkShortAddress(_scannedECGs[_selectedPort][indexRow].ShortAddress, true, -1))
            {
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_errorWINK, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            SetTextInLabel(l_configuredScan, Resources.discover_l_statusScan + " - " + string.Format(Resources.discover_winkSA, _scannedECGs[_selectedPort][indexRow].ShortAddress));
            // Column 4 of the scan grid becomes "Stop" so the same cell can end the wink.
            dgv_scanList[4, indexRow].Value = "Stop";
        }
        /// <summary>
        /// The grid row is mapped to a position in _scannedInstances through
        /// GetInstanceIndexFromScannedRow. An unaddressed instance first gets the lowest free short
        /// address, and instance 0 is then winked. If that assignment fails to start, _isSetSAInst
        /// is dropped and the form is restored.
        /// </summary>
        private void PerformWinkOnScanInstance(int indexRow)
        {
            EnableAllForScanning(false, false, false);
            revertAddressWink = false;
            int idxArray = GetInstanceIndexFromScannedRow(dgv_scanList.Rows[indexRow]);
            int saToWink = _scannedInstances[_selectedPort][idxArray].ShortAddress;
            int instanceToWink = _scannedInstances[_selectedPort][idxArray].InstanceNumber;
            if (_scannedInstances[_selectedPort][idxArray].ShortAddress == -1)
            {
                if (GetMinAddress(_scannedInstances[_selectedPort], out saToWink))
                {
                    instanceToWink = 0;
                    // Set Whole device light first
                    _isSetSAInst = true;
                    revertAddressWink = true;
                    if (PerformSetInstanceAddress(idxArray, saToWink) == false)
                    {
                        _isSetSAInst = false;
                        EnableAllForScanning(true, true, true);
                        return;
                    }
                }
                else
                {
                    MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cmd_errorMinAddress, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    EnableAllForScanning(true, true, true);
                    return;
                }
            }
            // Blocks with a responsive UI until address setting and instance reading have
            // finished. When no address was assigned, both flags are normally already false and
            // this is skipped.
            while (_isSetSAInst || _isGetInst)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
            EnableAllForScanning(false, false, false);
            // The index is looked up again by short address and instance number, because the
            // assignment and read-back during the wait can change the list's contents.
            idxArray = _scannedInstances[_selectedPort].FindIndex(x => (x.ShortAddress == saToWink && x.InstanceNumber == instanceToWink));

            if (!_daliComm.WinkShortAddress(_scannedInstances[_selectedPort][idxArray].ShortAddress, false, _scannedInstances[_selectedPort][idxArray].InstanceNumber))
            {
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_errorWINK, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            SetTextInLabel(l_configuredScan, Resources.discover_l_statusScan + " - " + string.Format(Resources.discover_winkSA, _scannedInstances[_selectedPort][idxArray].ShortAddress));
            dgv_scanList[4, indexRow].Value = "Stop";
        }
        /// <summary>
        /// Stops any running wink and waits up to 30 passes of 500 ms, about 15 s, for the bus to
        /// settle. It then unlocks all controls and resets the comm flags.
        /// </summary>
        private void PerformStopWink()
        {
            if (!_daliComm.StopWink())
            {
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_errorWINK, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            Cursor.Current = Cursors.WaitCursor;
            int count = 0;
            while (_daliComm.IsWaitingInfo() && count < 30)
            {
                Thread.Sleep(500);
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;
                count++;
            }
            if (_daliComm.IsWaitingInfo())
            {
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_timeout, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            EnableAllForScanning(true, true, true);

            _daliComm.InitializeFlags();
            l_configuredInst.Text = Resources.discover_l_statusInstances;
            Application.DoEvents();
        }
        /// <summary>
        /// The dialog receives a new DaliInstance built from the stored one, along with the
        /// device's short address and the port's event and poll settings. The list entry is
        /// replaced by ic.Instance only when the dialog closes with OK. That case also sets
        /// _needInitializeSignals.
        /// </summary>
        private void PerformInstanceCalibration(int inputDeviceIdx, int instanceIdx)
        {
            using (frmInstanceCalibration ic = new frmInstanceCalibration(_daliComm, new DaliInstance(_portList[_selectedPort].InputDeviceList[inputDeviceIdx].Instances[instanceIdx]),
                       _portList[_selectedPort].InputDeviceList[inputDeviceIdx].ShortAddress, _portList[_selectedPort].EnableInstEvents, _portList[_selectedPort].EnableInstPoll))
            {
                ic.ShowDialog();
                if (ic.DialogResult == DialogResult.OK)
                {
                    _needInitializeSignals = true;
                    _portList[_selectedPort].InputDeviceList[inputDeviceIdx].Instances[instanceIdx] = ic.Instance;
                }
            }
        }

        /// <summary>
        /// Sends one ECG's configuration and waits using the same formula as PerformGetECGConfig:
        /// 10000 + TimeInterFrame × toutSec ms in 100 ms passes. The success message appears only
        /// when isLast is true, so a batch of sends confirms once at its end.
        /// </summary>
        private void PerformSetECGConfig(int selectedIndex, bool isLast)
        {
            if (!_daliComm.SendECGConfiguration(_portList[_selectedPort].EcgList[selectedIndex], out int toutSec))
            {
                MetroMessageBox.Show(Application.OpenForms[0], string.Format(Resources.message_errorSendECGCfg,
                    _portList[_selectedPort].EcgList[selectedIndex].ShortAddress.ToString()), "",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            l_configuredECG.Text = Resources.discover_l_statusECG + " - " + string.Format(Resources.discover_setConfig,
                _portList[_selectedPort].EcgList[selectedIndex].Description);

            int count = 0;
            int toutMs = 10000 + _portList[_selectedPort].TimeInterFrame * toutSec;
            while (_daliComm.IsWaitingInfo() && count < (toutMs / 100))
            {
                Thread.Sleep(100);
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;
                count++;
            }
            if (_daliComm.IsWaitingInfo())
            {
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_timeout, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (isLast)
            {
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_setCFGOK, 
                    "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            // A fixed 1 s pause runs before the flags are reset, even after a timeout.
            Cursor.Current = Cursors.WaitCursor;
            Thread.Sleep(1000);
            Application.DoEvents();
            _daliComm.InitializeFlags();
            l_configuredECG.Text = Resources.discover_l_statusECG;
        }

        /// <summary>
        /// Sends one instance's configuration and waits up to 100 passes of 100 ms. Here isLast
        /// only controls the final confirmation message and is not passed to the comm layer.
        /// </summary>
        private void PerformSetInstConfig(int inpDev, int instIndex, bool isLast = true)
        {
            if (!_daliComm.SendInstanceConfiguration(_portList[_selectedPort].InputDeviceList[inpDev], instIndex))
            {
                MetroMessageBox.Show(Application.OpenForms[0], string.Format(Resources.message_errorSendECGCfg, 
                    _portList[_selectedPort].InputDeviceList[inpDev].ShortAddress.ToString()), "", 
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            l_configuredInst.Text = Resources.discover_l_statusInstances + " - " + string.Format(Resources.discover_setConfigInst, 
                _portList[_selectedPort].InputDeviceList[inpDev].ShortAddress, 
                _portList[_selectedPort].InputDeviceList[inpDev].Instances[instIndex].InstanceNumber);

            int count = 0;
            while (_daliComm.IsWaitingInfo() && count < 100)
            {
                Thread.Sleep(100);
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;
                count++;
            }
            if (_daliComm.IsWaitingInfo())
            {
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_timeout, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (isLast)
            {
                MetroMessageBox.Show(Application.OpenForms[0], Resources.msg_cms_setCFGOK, 
                    "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            Cursor.Current = Cursors.WaitCursor;
            Thread.Sleep(1000);
            Application.DoEvents();
            _daliComm.InitializeFlags();
            l_configuredInst.Text = Resources.discover_l_statusInstances;
        }
        #endregion

        #region CheckBox Changed
        /// <summary>
        /// Rebuilds the scan table for the current port so it reflects the checkbox state.
        /// </summary>
        private void cb_showAllECG_CheckedChanged(object sender, EventArgs e)
        {
            LoadScannedDevicesInTable(_selectedPort);
        }
        #endregion

        #region Combo accions
        /// <summary>
        /// Acts only on a real change of channel. The comm port string is taken from the port's
        /// ChannelID, while the title text casts the combo index itself to DaliPortType. All three
        /// tables are reloaded for the new port.
        /// </summary>
        private void cb_channelSelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cb_channelSelector.SelectedIndex != _selectedPort)
            {
                _selectedPort = cb_channelSelector.SelectedIndex;
                _daliComm.PortString = JalvirixDali.GetPortTypeString((DaliPortType)_portList[_selectedPort].ChannelID);
                l_configuredECG.Text = Resources.discover_l_statusECG;
                l_configuredInst.Text = Resources.discover_l_statusInstances;
                l_configuredScan.Text = Resources.discover_l_statusScan;
                l_channelTitle.Text = "Channel " + JalvirixDali.GetPortTypeString((DaliPortType)_selectedPort) + " Commissioning";
                LoadECGListInTable();
                LoadInputDeviceListInTable();
                LoadScannedDevicesInTable(_selectedPort);
            }
        }
        #endregion

        #region Address Buttons

        /// <summary>
        /// Addresses the selected scan rows. The selected rows are sorted by grid position, and the
        /// distinct random addresses of the selected non-ECG rows are gathered, skipping -1.
        /// Several instance rows can carry the same random address, and each address is handled
        /// once. The selected devices' addresses are first cleared and then assigned lowest-free.
        /// ECGs are handled unless the mode is INSTANCES, and input devices unless it is ECG.
        /// </summary>
        private void b_addrAll_Click(object sender, EventArgs e)
        {
            _isSetAddress = true;
            EnableAllForScanning(false, true, true);
            SetControlProperties(cb_hideLinkECGs, false);
            
            List<DataGridViewRow> selectedRows = dgv_scanList.SelectedRows.Cast<DataGridViewRow>().ToList();
            selectedRows = selectedRows.OrderBy(x => x.Index).ToList();

            List<int> raList = new List<int>();
            foreach (var rw in selectedRows.Where(x => !RowIsECG(x)))
            {
                int rndAddr = _scannedInstances[_selectedPort][GetInstanceIndexFromScannedRow(rw)].RandomAddress;
                if (!raList.Contains(rndAddr) && rndAddr != -1)
                {
                    raList.Add(rndAddr);
                }
            }

            if (_visualizationMode != VisualitzationMode.INSTANCES)
            {
                PerformSetECGAddressNaAll();
            }
            if (_visualizationMode != VisualitzationMode.ECG)
            {
                PerformSetInstAddressNaAll();
            }

            //Now the ECGs
            if (_visualizationMode != VisualitzationMode.INSTANCES)
            {
                PerformSetECGAddressAll(selectedRows);
            }

            //Now the inputsDEvices
            if (_visualizationMode != VisualitzationMode.ECG)
            {
                PerformSetInstAddressAll(raList);
            }

            // The tables are refreshed before the controls are unlocked, so the grid shows the new
            // addresses.
            _isSetAddress = false;
            UpdateTables();
            EnableAllForScanning(true, true, true);
            SetControlProperties(cb_hideLinkECGs, true);
        }
        /// <summary>
        /// Each selected ECG row asks GetMinAddress anew for the lowest free address, starting from
        /// 0. A result above 63 means the 64 addresses 0–63 are all taken, so a message appears and
        /// the loop stops.
        /// </summary>
        private void PerformSetECGAddressAll(List<DataGridViewRow> selectedRows)
        {
            for (int i = 0; i < selectedRows.Count; i++)
            {
                if (RowIsECG(selectedRows[i]))
                {
                    GetMinAddress(_scannedECGs[_selectedPort], out int currAddr, 0);
                    // ECG rows index _scannedECGs by their grid row index, so ECG rows are
                    // expected to sit at the same positions as in that list.
                    int index = selectedRows[i].Index;
                    if (currAddr > 63)
                    {
                        MetroMessageBox.Show(Application.OpenForms[0], 
                            string.Format(Resources.msg_cms_maxECGCount, 64), "", 
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    }

                    // The loop counter is compared with the index of the grid's last row. true is
                    // passed only when the two match.
                    if (i == dgv_scanList.Rows.Count - 1)
                    {
                        PerformSetECGAddress(index, currAddr, true);
                    }
                    else
                    {
                        PerformSetECGAddress(index, currAddr, false);
                    }
                    currAddr++;

                    if (!_isSetAddress) return;
                }
            }
        }
        /// <summary>
        /// Assigns addresses to input devices one at a time. Each device is found by its random
        /// address (the first match) and given the lowest free short address. The loop then waits
        /// for _isSetSAInst and _isGetInst to clear before moving on, so the next GetMinAddress
        /// call sees the address just given.
        /// </summary>
        private void PerformSetInstAddressAll(List<int> raList)
        {
            foreach (var ra in raList)
            {
                GetMinAddress(_scannedInstances[_selectedPort], out int currAddr, 0);
                var index = _scannedInstances[_selectedPort].FindIndex(x => (x.RandomAddress == ra));
                
                _isSetSAInst = true;
                if (PerformSetInstanceAddress(index, currAddr) == false)
                {
                    // If the assignment could not start, the flag is dropped at once so the wait
                    // below does not hang on it.
                    _isSetSAInst = false;
                }
                while (_isSetSAInst || _isGetInst)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
                if (!_isSetAddress) return;
            }
        }
        /// <summary>
        /// The confirmation is asked first. The controls are locked and _isSetAddress is set even
        /// when the answer is No, and both are restored at the end in either case. Only the devices
        /// selected in the scan grid are cleared, because the clearing helpers read
        /// dgv_scanList.SelectedRows.
        /// </summary>
        private void b_deleteAddrAll_Click(object sender, EventArgs e)
        {
            DialogResult dr = MetroMessageBox.Show(this, Resources.msg_cms_ensureUnaddressECG, "", 
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            _isSetAddress = true;
            EnableAllForScanning(false, true, true);
            SetControlProperties(cb_hideLinkECGs, false);

            if (dr == DialogResult.Yes)
            {
                if (_visualizationMode != VisualitzationMode.INSTANCES)
                {
                    PerformSetECGAddressNaAll();
                }

                if (_visualizationMode != VisualitzationMode.ECG)
                {
                    PerformSetInstAddressNaAll();
                }
            }

            _isSetAddress = false;
            EnableAllForScanning(true, true, true);
            SetControlProperties(cb_hideLinkECGs, true);
        }
        /// <summary>
        /// Clears the short address of each selected ECG row by assigning -1. Rows that are already
        /// unaddressed are skipped, and the loop returns early once _isSetAddress turns false.
        /// </summary>
        private void PerformSetECGAddressNaAll()
        {
            List<DataGridViewRow> selectedRows = dgv_scanList.SelectedRows.Cast<DataGridViewRow>().ToList();
            selectedRows = selectedRows.OrderBy(x => x.Index).ToList();

            foreach (var row in selectedRows.Where(x => RowIsECG(x)))
            {
                int index = row.Index;

                if (_scannedECGs[_selectedPort][index].ShortAddress != -1)
                {
                    PerformSetECGAddress(index, -1, false);
                }

                if (!_isSetAddress) return;
            }
        }

        #endregion
    }
}
