/*
 * Runs a bus scan for one controller and turns its results into group settings, either saved onto
 * a controller object or exported to a text file. The start button sends a BUSSCAN command and
 * starts a watcher thread. InfoReceived reads the replies line by line and moves the scan through
 * its states using the shared flags startScan and isScanning. GROUP lines are merged into
 * _scannedGroups under savingGroupMutex, and the list fills the grid when END arrives. SaveChanges
 * then reads the grid back into exactly 50 MeGroup entries. Reply handling can run off the
 * window's thread, so control changes go through the InvokeRequired helpers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using JalvirixComm;
using QuameTix.Properties;
using QuameTix;
using QuameTix.JalvirixUtils;
using QuameTix.Protocols;
using Newtonsoft.Json;
using MetroFramework;

namespace QuameTix.Protocols.ME
{
    public class frmDiscoverMe : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Set by the change handler hooked on the input controls and cleared at the end of Load;
        /// Escape asks for confirmation only while it is true.
        /// </summary>
        bool formModified = false;
        /// <summary>
        /// Its message and connection-loss events are subscribed in the constructor, and both are
        /// read and written by the scan methods.
        /// </summary>
        private V6CommObject _mComm;
        /// <summary>
        /// Holds at most one entry per groupID, because ParseScannedGroup replaces an entry rather
        /// than adding a second. It is cleared on each scan start and set to null by the cancel
        /// button.
        /// </summary>
        public List<ScannedGroup> _scannedGroups;
        private MeController _controller;
        public int exportMode;
        private int _groupLimits;
        /// <summary>
        /// True from the first OK reply until END, an error or a stop; GROUP and END lines are
        /// ignored while it is false.
        /// </summary>
        bool isScanning;
        /// <summary>
        /// Set just before BUSSCAN is sent and cleared on the first OK reply, so only that reply
        /// starts the scan.
        /// </summary>
        bool startScan = false;
        Thread scanningTimeout; //thread with a user timeout
        public MeController newController;

        /// <summary>
        /// Set true only by the save button, just before closing; nothing in the form resets it.
        /// </summary>
        internal bool saveChanges;

        /// <summary>
        /// Held for the whole of ParseScannedGroup, so only one scanned line is merged into
        /// _scannedGroups at a time.
        /// </summary>
        public Mutex savingGroupMutex;

        /// <summary>
        /// When initializeForm is false, no owner is set and InitializeComponent is skipped, so the
        /// designer controls stay null. The comm handlers are still subscribed and removed on close
        /// either way.
        /// </summary>
        public frmDiscoverMe(V6CommObject mComm, MeController controller, int groupLimits, bool initializeForm = true)
        {
            if (initializeForm) //If form is initialized from another form with its configuration properties it changes its parameters
            {
                Owner = Program.GetMainForm(null);
            }

            savingGroupMutex = new Mutex();

            _mComm = mComm;
            _groupLimits = groupLimits;
            // Both handlers are unsubscribed when the form closes, by any button.
            _mComm.NewCommMessage += InfoReceived;
            _mComm.ConnectionLoss += CommLossConnection;
            this.FormClosed += (s, e) =>
            {
                _mComm.NewCommMessage -= InfoReceived;
                _mComm.ConnectionLoss -= CommLossConnection;
            };
            _scannedGroups = new List<ScannedGroup>();
            _controller = controller;

            if (initializeForm)
            {
                InitializeComponent();
                JalvirixAnalytics.TrackScreen(Name);
            }
        }

        #region "FORM CONFIGURATION"

        /// <summary>
        /// Both the row style and the default style get the color, so selected rows show it either
        /// way.
        /// </summary>
        private void SetOEMResources()
        {
            //set selectioncolor to the datagridview
            dgv_groups.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            dgv_groups.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
        }

        private void SetCustomTooltips()
        {
            tt_meScan.SetToolTip(b_scanStart, Resources.tooltip_meScan_b_scanStart);
            tt_meScan.SetToolTip(b_scanStop, Resources.tooltip_meScan_b_scanStop);
            tt_meScan.SetToolTip(b_exportConfig, Resources.tooltip_meScan_b_exportConfig);
            tt_meScan.SetToolTip(b_save, Resources.tooltip_b_save);
            tt_meScan.SetToolTip(b_cancel, Resources.tooltip_b_cancel);
        }

        #endregion

        #region "METHODS THAT INVOLVE GUI'S TOUCH"

        private delegate void SetTextInLabelCallback(Label l, string text);
        /// <summary>
        /// Calls itself again through Invoke when it is on another thread, then sets and repaints
        /// the label on the window's thread.
        /// </summary>
        private void SetTextInLabel(Label l, string text)
        {
            if (l.InvokeRequired)
            {
                var d = new SetTextInLabelCallback(SetTextInLabel);
                Invoke(d, new object[] { l, text });
            }
            else
            {
                l.Text = text;
                l.Update();
            }
        }

        /// <summary>
        /// Called from another thread, it re-runs itself through Invoke, then sets marquee style, a
        /// value of 20 and a speed of 300.
        /// </summary>
        public void StartMarqueeProgressBar(MetroFramework.Controls.MetroProgressBar pb)
        {
            if (pb.InvokeRequired)
            {
                var d = new StartMarqueeProgressBarCallback(StartMarqueeProgressBar);
                Invoke(d, new object[] { pb });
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
        private delegate void StartMarqueeProgressBarCallback(MetroFramework.Controls.MetroProgressBar pb);

        private delegate void SetProgressBarValueCallback(MetroFramework.Controls.MetroProgressBar pb, int value);
        /// <summary>
        /// Besides the bar, it also rewrites both labels; for example a value of 37 shows
        /// "Scanning..." and "37 %".
        /// </summary>
        private void SetProgressBarValue(MetroFramework.Controls.MetroProgressBar pb, int value)
        {
            if (pb.InvokeRequired)
            {
                var d = new SetProgressBarValueCallback(SetProgressBarValue);
                Invoke(d, new object[] { pb, value });
            }
            else
            {
                l_scanInfo.Text = "Scanning...";
                pb.Value = value;
                l_percentScan.Text = value.ToString() + " %";
            }
        }

        private delegate void SetControlPropertiesCallback(Control ctrl, Color backColor, bool enabled, bool visible);
        /// <summary>
        /// Every control change from the scan path comes through here, so the assignments always
        /// happen on the thread that owns the control.
        /// </summary>
        private void SetControlProperties(Control ctrl, Color backColor, bool enabled, bool visible)
        {
            if (ctrl.InvokeRequired)
            {
                var d = new SetControlPropertiesCallback(SetControlProperties);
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
        /// <summary>
        /// Adds the row on the grid's thread, going through Invoke when the caller is on another
        /// thread.
        /// </summary>
        public void AddRowInDataGridView(DataGridView dgv, DataGridViewRow dgvRow)
        {
            if (dgv.InvokeRequired)
            {
                var d = new AddRowInDataGridViewCallback(AddRowInDataGridView);
                Invoke(d, new object[] { dgv, dgvRow });
            }
            else
            {
                dgv.Rows.Add(dgvRow);
            }
        }

        #endregion

        /// <summary>
        /// Only runs while the comm object reports a connection; otherwise it shows a warning and
        /// sends nothing. The grid, list and progress are reset first, so results from an earlier
        /// scan never mix with the new one.
        /// </summary>
        private void b_scanStart_Click(object sender, EventArgs e)
        {
            if (_mComm.Connected)
            {
                ClearControls();
                _scannedGroups.Clear();
                l_percentScan.Text = "0 %";
                l_scanInfo.Text = "Initializing Scan";
                pb_scan.Value = 0;

                // startScan must be true before the send, because the OK reply can arrive on
                // another thread before the next line runs.
                startScan = true; //prepare to start scan
                _mComm.SendString("1ME:CMD:BUSSCAN," + _controller.type + "," + _controller.IP + ":" + _controller.port, true);
                ArrangeControls(true);
                // The watcher is a background thread, so it does not keep the process alive; both
                // close paths join it before Close.
                scanningTimeout = new Thread(WaitConnection);
                scanningTimeout.IsBackground = true;
                scanningTimeout.Start();
            }
            else
            {
                MetroMessageBox.Show(Application.OpenForms[0], Resources.warning_startScanNotConnected, "",
                                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// With scan true it locks save and start and enables stop. With false it re-enables start,
        /// hides the progress controls and enables save only if the grid already has rows.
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
                // At END the grid is still empty here, because LoadGroupsInDGV runs afterwards and
                // enables save itself.
                if (dgv_groups.Rows.Count > 0)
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
        /// Called only from the start button, on the window's thread, so it touches the controls
        /// directly.
        /// </summary>
        private void ClearControls()
        {
            dgv_groups.Rows.Clear();
            b_save.Enabled = false;
        }

        #region "BUTTONS"

        #region "SAVE BUTTON"

        /// <summary>
        /// SaveChanges always returns true in the shown code, so this path always sets the flag,
        /// waits for the watcher and closes.
        /// </summary>
        private void b_save_Click(object sender, EventArgs e)
        {
            if (SaveChanges() == true)
            {
                saveChanges = true;
                // The scan's 500 ms watcher calls into the window: it has ended before the window goes.
                while (scanningTimeout != null && !scanningTimeout.Join(20)) Application.DoEvents();
                Close();
            }
        }

        /// <summary>
        /// Builds exactly 50 groups in index order 0 to 49. For each index it searches the grid for
        /// a row whose ID cell, minus its leading "G", minus 1 equals that index. For example,
        /// "G05" gives 5 - 1 = 4. Indexes with no row, or whose row fails to convert, get a
        /// disabled default group. A row "G00" maps to -1 and is never used.
        /// </summary>
        private bool SaveChanges()
        {
            newController = _controller;

            // The list is replaced, not appended to, so the controller always ends up with 50
            // entries whatever groups it held before.
            newController.groups = new List<MeGroup>();

            for (int i = 0; i < 50; i++)
            {
                bool generated = false;
                for (int rowCounter = 0; rowCounter < dgv_groups.RowCount; rowCounter++)
                {
                    if (Convert.ToInt32(dgv_groups.Rows[rowCounter].Cells[1].Value.ToString().Substring(1)) - 1 == i)
                    {
                        //Generate Group using the gui info
                        MeGroup generatedGroup;
                        if (GenerateGroupFromRow(dgv_groups.Rows[rowCounter], i, out generatedGroup))
                        {
                            newController.groups.Add(generatedGroup);
                        }
                        else
                        {
                            // A failed row still yields an entry at its index, so the list keeps
                            // its one-entry-per-index order.
                            GenerateDefaultGroup(i);
                        }

                        generated = true;
                        break;
                    }
                }

                if (!generated)
                {
                    //GenerateDefaultGroup
                    GenerateDefaultGroup(i);
                }
            }

            return true;
        }

        /// <summary>
        /// A placeholder group is disabled, of type IC, with fan speed 4 and an address equal to
        /// its index; for example, index 7 gets address 7.
        /// </summary>
        private void GenerateDefaultGroup(int idx)
        {
            MeGroup defaultGroup = new MeGroup();
            defaultGroup.idx = idx;
            defaultGroup.type = MEGroupType.IC;
            defaultGroup.fanSpeed = 4;
            defaultGroup.mnetAddr = idx;
            defaultGroup.enabled = false;
            defaultGroup.description = "";

            newController.groups.Add(defaultGroup);
        }

        /// <summary>
        /// Reads cells by position: 0 for the enabled box, 3 for model, 4 for fan speed, 6 for fan
        /// exlow and 7 for URC; the address column (2) and fan-auto column (5) are not read. A null
        /// cell is logged and given a default. Any exception logs and returns false with a blank
        /// group, so the out value is always set.
        /// </summary>
        public bool GenerateGroupFromRow(DataGridViewRow row, int groupIdx, out MeGroup newGroup)
        {
            try
            {
                newGroup = new MeGroup();
                string model = "";
                string fanSpeed = "";
                string fanExlow = "";
                string urc = "";

                // Rejected input returns false, leaving the blank MeGroup created above as the out
                // value.
                if (row == null || groupIdx < 0)
                {
                    return false;
                }

                // Set groupIndex
                newGroup.idx = groupIdx;

                // Set Type                
                if (row.Cells[3].Value != null)
                {
                    model = row.Cells[3].Value.ToString();
                }
                else
                {
                    JalvirixLog.WriteError(String.Format(Properties.Resources.error_discoverME_column,"Model",groupIdx), 0);
                    model = "IC";
                }
                newGroup.type = JalvirixMe.GetModelIdxFromString(model);

                // Set Fan Speed
                if (row.Cells[4].Value != null)
                {
                    fanSpeed = row.Cells[4].Value.ToString();
                }
                else
                {
                    JalvirixLog.WriteError(String.Format(Properties.Resources.error_discoverME_column, "Fan Speed", groupIdx), 0);
                    fanSpeed = "4STAGES";
                }

                if (row.Cells[6].Value != null)
                {
                    fanExlow = row.Cells[6].Value.ToString();
                }
                else
                {
                    JalvirixLog.WriteError(String.Format(Properties.Resources.error_discoverME_column, "Fan Exlow", groupIdx), 0);
                    fanExlow = "";
                }
                newGroup.fanSpeed = JalvirixMe.GetFanSpeedFromString(fanSpeed, fanExlow);

                //Set URC
                if (row.Cells[7].Value != null)
                {
                    urc = row.Cells[7].Value.ToString();
                }
                else
                {
                    JalvirixLog.WriteError(String.Format(Properties.Resources.error_discoverME_column, "URC", groupIdx), 0);
                    urc = "";
                }

                newGroup.urc = GetURCFromCell(urc);

                //Description
                if (newGroup.type == MEGroupType.SYS_COMPONENT)
                {
                    newGroup.description = "Mitsubishi Electric System Component";
                }
                else
                {
                    newGroup.description = "";
                }

                //Enabled
                if ((bool)row.Cells[0].Value)
                {
                    newGroup.enabled = true;
                }
                else
                {
                    newGroup.enabled = false;
                }

                return true;
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError(e);
                JalvirixLog.WriteError(String.Format(Properties.Resources.error_generateGroupFromRow, groupIdx), 0);
                newGroup = new MeGroup();
                return false;
            }
        }

        /// <summary>
        /// Only the exact text "Enabled", which GetRowFromGroup writes for URC groups, counts as
        /// true; "-" or an empty string gives false.
        /// </summary>
        private bool GetURCFromCell(string value)
        {
            if (value == "Enabled")
            {
                return true;
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Runs on the watcher thread. If no OK reply has set isScanning within 500 ms, it sends
        /// the stop command and resets the controls. It also does this when the scan has already
        /// ended within that time.
        /// </summary>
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
        /// The sender's text is used as the error message and shown only when it is not empty; the
        /// connection is then dropped either way.
        /// </summary>
        private void CommLossConnection(object sender, EventArgs e)
        {
            string errStr = sender.ToString();
            if (errStr != "")
            {
                Invoke(new Action(() =>
                {
                    MetroMessageBox.Show(this, errStr, "",
                                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }));
            }
            if (_mComm != null)
                _mComm.Disconnect();
        }

        #region "SCAN METHODS"
        /// <summary>
        /// Both flags are cleared before the stop command is sent, so GROUP or END lines still
        /// arriving are ignored.
        /// </summary>
        private void StopScanning()
        {
            isScanning = false;
            startScan = false;
            _mComm.SendString("1ME:CMD:STOPBUSSCAN", true);
            ArrangeControls(false);

            Invoke((MethodInvoker)delegate
            {
            });
        }

        /// <summary>
        /// Splits the message on CRLF and tests each line against every check in turn, not as an
        /// else chain, so one line can trigger more than one branch.
        /// </summary>
        private void InfoReceived(object s, EventArgs e)
        {
            string[] sc = Regex.Split(s.ToString(), "\r\n");

            foreach (String line in sc)
            {
                //CMD:OK
                if (startScan && line.Contains("1ME:CMD:OK"))
                {
                    StartScanning();
                    startScan = false;
                }
                //CMD:ERR
                if (line.Contains("1ME:CMD:ERR"))
                {
                    Invoke(new Action(() =>
                    {
                        MetroMessageBox.Show(Application.OpenForms[0], Resources.message_me_scanFailed, "",
                                                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    }));
                    StopScanning();
                }

                // A bus-scan error resets the flags and controls locally but sends no stop
                // command.
                if (line.Contains("1ME:CMD:BUSSCAN:ERR"))
                {
                    Invoke(new Action(() =>
                                                        MetroMessageBox.Show(Application.OpenForms[0], Resources.message_me_scanFailed, "",
                                                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk)));

                    isScanning = false;
                    startScan = false;
                    ArrangeControls(false);
                }

                //GROUP
                if (isScanning && line.Contains("CMD:BUSSCAN:GROUP"))
                {
                    ScannedGroup newGroup;
                    int index;
                    if (ParseScannedGroup(line, out newGroup, out index))
                    {
                        //New Group
                        if (index == -1)
                        {
                            _scannedGroups.Add(newGroup);
                        }
                        else
                        {
                            _scannedGroups[index] = newGroup;
                        }
                    }
                }

                //PROGRESS
                if (line.Contains("%"))
                {
                    UpdateScanProgressBar(line);
                }

                //End
                if (isScanning && line.Contains("CMD:BUSSCAN:END"))
                {
                    isScanning = false;
                    startScan = false;
                    ArrangeControls(false);
                    Invoke((MethodInvoker)delegate
                    {
                        LoadGroupsInDGV();
                    });
                }

            }
        }

        /// <summary>
        /// Splits the line on ':' and reads the group ID from field 3. It reuses any existing entry
        /// with that ID, so addresses from repeated lines accumulate without duplicates, then reads
        /// the bracketed fields in line order. The mutex is released on every return path,
        /// including the catch.
        /// </summary>
        public bool ParseScannedGroup(string line, out ScannedGroup newGroup, out int index)
        {
            try
            {
                savingGroupMutex.WaitOne();
                if (!ValidateScannedLine(line))
                {
                    JalvirixLog.WriteError(String.Format(Properties.Resources.error_parseScannedGroup, line), 0);
                    newGroup = new ScannedGroup();
                    index = -1;
                    savingGroupMutex.ReleaseMutex();
                    return false;
                }

                string[] configItem = line.Split(new char[] { ':' });

                int mnetIndex = Convert.ToInt32(TypeUtils.ParseParameter(configItem[3]));

                index = _scannedGroups.FindIndex(x => x.groupID == mnetIndex);
                if (index == -1)
                {
                    newGroup = new ScannedGroup();
                    newGroup.addresses = new List<int>();
                }
                else
                {
                    newGroup = _scannedGroups[index];
                }

                newGroup.groupID = mnetIndex;
                // A group ID of 0 leaves enabled as it was, which for a new group is its default.
                if (mnetIndex > 0)
                {
                    newGroup.enabled = true; //MNetGroup is a valid and enabled group
                }

                bool hasThreeDAddress = false;

                foreach (string configParameter in configItem)
                {
                    if (configParameter.StartsWith("ADDRESS["))
                    {
                        int address;
                        if (!Int32.TryParse(TypeUtils.ParseParameter(configParameter), out address))
                        {
                            JalvirixLog.WriteError(String.Format(Properties.Resources.error_parseScannedGroup, line), 0);
                            newGroup = new ScannedGroup();
                            index = -1;
                            savingGroupMutex.ReleaseMutex();
                            return false;
                        }
                        else
                        {
                            // The flag only affects MODEL fields that come after this ADDRESS
                            // field in the line. For example, "ADDRESS[51]" then "MODEL[URC]" sets
                            // urc and keeps the model; any other model after it rejects the line.
                            if(address > 50)
                                hasThreeDAddress = true;

                            if (!newGroup.addresses.Exists(x => x == address))
                            {
                                newGroup.addresses.Add(address);
                            }
                        }
                    }
                    else if (configParameter.StartsWith("MODEL["))
                    {
                        if (hasThreeDAddress && TypeUtils.ParseParameter(configParameter) == "URC")
                        {
                            newGroup.urc = true;
                        }
                        else if (hasThreeDAddress)
                        {
                            JalvirixLog.WriteError(String.Format(Properties.Resources.warning_SGNotAdded, line), 0);
                            savingGroupMutex.ReleaseMutex();
                            return false;// mnetGroupIndex is bad assigned
                        }
                        else
                        {
                            newGroup.model = TypeUtils.ParseParameter(configParameter);
                        }
                    }
                    else if (configParameter.StartsWith("FANSPEEDSW["))
                    {
                        newGroup.fanSpeed = TypeUtils.ParseParameter(configParameter);
                    }
                    else if (configParameter.StartsWith("FANAUTOSW["))
                    {
                        newGroup.fanAuto = TypeUtils.ParseParameter(configParameter);
                    }
                    else if (configParameter.StartsWith("FANEXLOWSW["))
                    {
                        newGroup.fanExlow = TypeUtils.ParseParameter(configParameter);
                    }   
                }
                savingGroupMutex.ReleaseMutex();
                return true;
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError(String.Format(Properties.Resources.error_parseScannedGroup, line), 0);
                JalvirixLog.WriteError(e);
                newGroup = new ScannedGroup();
                index = -1;
                savingGroupMutex.ReleaseMutex();
                return false;
            }
        }

        /// <summary>
        /// A line passes only when it has at least 5 colon-separated fields, field 3 parses as an
        /// integer, it contains "GROUP[", and it contains "ADDRESS[" or "FANSPEEDSW[".
        /// </summary>
        private bool ValidateScannedLine(string line)
        {
            bool returnValue = true;

            if (line == null)
            {
                return false;
            }

            string[] configItem = line.Split(':');

            if (configItem.Count() < 5)
            {
                return false;
            }

            int test;
            if (!Int32.TryParse(TypeUtils.ParseParameter(configItem[3]), out test))
            {
                returnValue = false;
            }

            if (line.Contains("GROUP["))
            {
                if (!line.Contains("ADDRESS[") && !line.Contains("FANSPEEDSW["))
                {
                    returnValue = false;
                }
            }
            else
            {
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Takes the text after the first '=' and drops its last character. For example, "...=45%"
        /// gives "45%", then "45", and the bar is set to 45.
        /// </summary>
        private void UpdateScanProgressBar(string line)
        {
            string fProgressStr = line.Split('=')[1];
            fProgressStr = fProgressStr.Substring(0, fProgressStr.Length - 1); //removes % sign
            int progressPercent = Convert.ToInt32(fProgressStr);
            SetProgressBarValue(pb_scan, progressPercent);
        }

        /// <summary>
        /// Only sets the flag and shows the progress controls; groups are collected by InfoReceived
        /// while the flag stays true.
        /// </summary>
        private void StartScanning()
        {
            isScanning = true;
            SetControlProperties(pb_scan, pb_scan.BackColor, true, true);
            SetControlProperties(l_percentScan, pb_scan.BackColor, true, true);
            SetControlProperties(l_scanInfo, l_scanInfo.BackColor, true, true);
        }

        #endregion

        /// <summary>
        /// Does nothing unless a scan is running, and the stop command is sent only after the user
        /// answers Yes.
        /// </summary>
        private void b_scanStop_Click(object sender, EventArgs e)
        {
            if (isScanning)
            {
                if (MetroMessageBox.Show(this, Resources.message_questionStopScan, "",
                                                        MessageBoxButtons.YesNo,
                                                        MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    StopScanning();
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Close form and be sure scan is stopped gracefully
        /// </summary>
        private void b_cancel_Click(object sender, EventArgs e)
        {
            // Answering No returns at once and leaves the form and the scan running.
            if (isScanning)
            {
                if (MetroMessageBox.Show(this, Resources.message_questionStopScan, "",
                                                        MessageBoxButtons.YesNo,
                                                        MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    StopScanning();
                }
                else
                {
                    return;
                }
            }
            _scannedGroups = null;
            _mComm.NewCommMessage -= InfoReceived;
            // The scan's 500 ms watcher calls into the window: it has ended before the window goes.
            while (scanningTimeout != null && !scanningTimeout.Join(20)) Application.DoEvents();
            Close();
        }

        #endregion

        #region "LOAD AND SET DATA"

        /// <summary>
        /// Needs Escape with no modifier keys; both paths go through the cancel logic, including
        /// its stop-scan question.
        /// </summary>
        private void frmDiscoverMe_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None)
            {
                if (formModified)
                {
                    if (MetroMessageBox.Show(TopLevelControl, Resources.message_closeForm, "",
                                                   MessageBoxButtons.OKCancel,
                                                   MessageBoxIcon.Asterisk) == DialogResult.OK)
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

        /// <summary>
        /// Fills the read-only controller fields first, then hooks the change handlers, and clears
        /// formModified last so the form opens as unmodified.
        /// </summary>
        private void frmDiscoverME_Load(object sender, EventArgs e)
        {
            TabOrderManager tabOrderManager = new TabOrderManager(this); //Set taborder
            tabOrderManager.SetTabOrder();
            // apply OEM Changes            
            SetOEMResources();
            SetCustomTooltips();

            dgv_groups.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;

            tb_ip.Text = _controller.IP;
            tb_port.Text = _controller.port.ToString();
            tb_type.Text = GetControllerTypeString(_controller.type);

            JalvirixUtils.CommonUtils.EventsChangedOnForm(this, InputControls_OnChange);
            formModified = false;
        }

        /// <summary>
        /// Maps 0 to 3 to fixed labels; any other value shows "Unknown".
        /// </summary>
        private string GetControllerTypeString(int type)
        {
            switch (type)
            {
                case 0:
                    return "Controller Direct Connection";
                case 1:
                    return "Expansion Controller 1";
                case 2:
                    return "Expansion Controller 2";
                case 3:
                    return "Expansion Controller 3";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Runs on the window's thread from the END handler. It sorts the list by groupID, so the
        /// grid and any later export share that order, then enables save and export only when at
        /// least one row exists.
        /// </summary>
        private void LoadGroupsInDGV()
        {
            dgv_groups.Rows.Clear();

            _scannedGroups = _scannedGroups.OrderBy(x => x.groupID).ToList();

            foreach (ScannedGroup group in _scannedGroups)
            {
                dgv_groups.Rows.Add(GetRowFromGroup(group));
            }

            if (dgv_groups.RowCount > 0)
            {
                b_save.Enabled = true;
                b_exportConfig.Enabled = true;
            }
        }

        /// <summary>
        /// The cell order here (enabled, ID, addresses, model, fan speed, fan auto, fan exlow, URC)
        /// is the order GenerateGroupFromRow reads back by index. IDs are padded to two digits: 5
        /// becomes "G05", and 123 stays "G123".
        /// </summary>
        private DataGridViewRow GetRowFromGroup(ScannedGroup group)
        {
            DataGridViewRow newRow = new DataGridViewRow();

            //checkboxENABLED
            DataGridViewCell cell;
            cell = new DataGridViewCheckBoxCell();
            cell.Value = group.enabled;
            newRow.Cells.Add(cell);

            //Group Id
            DataGridViewCell dataCell;
            dataCell = new DataGridViewTextBoxCell();
            dataCell.Value = "G" + group.groupID.ToString().PadLeft(2,'0');
            newRow.Cells.Add(dataCell);

            //Addresses
            string addresses = string.Join(",", group.addresses);
            dataCell = new DataGridViewTextBoxCell();
            dataCell.Value = addresses;
            newRow.Cells.Add(dataCell);

            //Model
            dataCell = new DataGridViewTextBoxCell();
            dataCell.Value = group.model;
            newRow.Cells.Add(dataCell);

            //Fan Speed
            dataCell = new DataGridViewTextBoxCell();
            dataCell.Value = group.fanSpeed;
            newRow.Cells.Add(dataCell);

            //Fan Auto
            dataCell = new DataGridViewTextBoxCell();
            dataCell.Value = group.fanAuto;
            newRow.Cells.Add(dataCell);

            //Fan Exlow
            dataCell = new DataGridViewTextBoxCell();
            dataCell.Value = group.fanExlow;
            newRow.Cells.Add(dataCell);

            //URC
            dataCell = new DataGridViewTextBoxCell();
            if (group.urc)
            {
                dataCell.Value = "Enabled";
            }
            else
            {
                dataCell.Value = "-";
            }
            newRow.Cells.Add(dataCell);
            
            return newRow;
        }

        #endregion

        private void InputControls_OnChange(object sender, EventArgs e)
        {
            formModified = true;
        }

        private void pb_scan_Click(object sender, EventArgs e)
        {

        }

        #region "EXPORT CONTROLLER"

        /// <summary>
        /// Cancelling the dialog writes nothing.
        /// </summary>
        private void b_exportConfig_Click(object sender, EventArgs e)
        {
            //Export Config to create Mitutils configFile.
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Mitsubishi Controller file (*.txt)|*.txt| All Files (*.*)|*.*";
            dialog.FileName = "Controller";
            string saveFile = "";

            if (dialog.ShowDialog() == DialogResult.OK)
            {
               saveFile = dialog.FileName;
            }
            else
            {
                return;
            }
            // The controller line is written first, replacing any earlier content of the file, and
            // the group lines are appended after it.
            CreateControllerFileLine(saveFile);
            CreateGroupFileLines(saveFile);
        }

        /// <summary>
        /// Writes one line of the form description;IP;model.
        /// </summary>
        private void CreateControllerFileLine(string filePath)
        {
            string controllerLine =
                _controller.description + ";"
                + _controller.IP.ToString() + ";"
                + _controller.model.ToString();
            string[] lines = { controllerLine };
            // WriteAllLines replaces an existing file, so exporting twice to one file keeps one copy.
            System.IO.File.WriteAllLines(filePath, lines);
        }

        /// <summary>
        /// Writes one line per scanned group, in list order, as "G" plus the unpadded ID, model and
        /// fan speed; for example, ID 5 gives "G5;model;speed", unlike the grid's "G05".
        /// </summary>
        private void CreateGroupFileLines(string filePath)
        {
            string[] lines = new string[_scannedGroups.Count];
            for (int i = 0; i < _scannedGroups.Count; i++ )
            {
                string groupLine = 
                    "G"+
                    _scannedGroups[i].groupID.ToString() + ";" +
                    _scannedGroups[i].model + ";" +
                    _scannedGroups[i].fanSpeed;
                lines[i] = groupLine;
            }

            System.IO.File.AppendAllLines(filePath, lines);

        }

        #endregion

        #region "DESIGNER"

        protected internal System.ComponentModel.IContainer components = null;
        protected internal System.Windows.Forms.Panel p_scan;
        protected internal System.Windows.Forms.Panel panel3;
        public System.Windows.Forms.DataGridView dgv_groups;
        protected internal System.Windows.Forms.Panel panel1;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        protected internal MetroFramework.Components.MetroToolTip tt_meScan;
        private MetroFramework.Controls.MetroLabel label6;
        private MetroFramework.Controls.MetroLabel label13;
        private MetroFramework.Controls.MetroTextBox tb_type;
        private MetroFramework.Controls.MetroLabel label2;
        private MetroFramework.Controls.MetroTextBox tb_port;
        private MetroFramework.Controls.MetroLabel label1;
        private MetroFramework.Controls.MetroTextBox tb_ip;
        private MetroFramework.Controls.MetroLabel label18;
        private MetroFramework.Controls.MetroButton b_cancel;
        private MetroFramework.Controls.MetroButton b_save;
        private MetroFramework.Controls.MetroLabel label10;
        private MetroFramework.Controls.MetroLabel l_scanInfo;
        private MetroFramework.Controls.MetroButton b_scanStop;
        private MetroFramework.Controls.MetroLabel l_percentScan;
        private MetroFramework.Controls.MetroProgressBar pb_scan;
        private MetroFramework.Controls.MetroButton b_scanStart;
        private MetroFramework.Controls.MetroLabel label3;
        private MetroFramework.Controls.MetroButton b_exportConfig;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;

        /// <summary>
        /// Disposes the designer components container when one was created, then lets the base form
        /// dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout; the eight grid columns are added in the order GetRowFromGroup fills
        /// them, and Load and KeyDown are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDiscoverMe));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.p_scan = new System.Windows.Forms.Panel();
            this.b_exportConfig = new MetroFramework.Controls.MetroButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label3 = new MetroFramework.Controls.MetroLabel();
            this.label10 = new MetroFramework.Controls.MetroLabel();
            this.l_scanInfo = new MetroFramework.Controls.MetroLabel();
            this.b_scanStop = new MetroFramework.Controls.MetroButton();
            this.l_percentScan = new MetroFramework.Controls.MetroLabel();
            this.b_scanStart = new MetroFramework.Controls.MetroButton();
            this.b_cancel = new MetroFramework.Controls.MetroButton();
            this.b_save = new MetroFramework.Controls.MetroButton();
            this.tb_type = new MetroFramework.Controls.MetroTextBox();
            this.label2 = new MetroFramework.Controls.MetroLabel();
            this.tb_port = new MetroFramework.Controls.MetroTextBox();
            this.label1 = new MetroFramework.Controls.MetroLabel();
            this.tb_ip = new MetroFramework.Controls.MetroTextBox();
            this.label18 = new MetroFramework.Controls.MetroLabel();
            this.label13 = new MetroFramework.Controls.MetroLabel();
            this.dgv_groups = new System.Windows.Forms.DataGridView();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label6 = new MetroFramework.Controls.MetroLabel();
            this.pb_scan = new MetroFramework.Controls.MetroProgressBar();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tt_meScan = new MetroFramework.Components.MetroToolTip();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.p_scan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_groups)).BeginInit();
            this.SuspendLayout();
            // 
            // p_scan
            // 
            resources.ApplyResources(this.p_scan, "p_scan");
            this.p_scan.Controls.Add(this.b_exportConfig);
            this.p_scan.Controls.Add(this.panel1);
            this.p_scan.Controls.Add(this.label3);
            this.p_scan.Controls.Add(this.label10);
            this.p_scan.Controls.Add(this.l_scanInfo);
            this.p_scan.Controls.Add(this.b_scanStop);
            this.p_scan.Controls.Add(this.l_percentScan);
            this.p_scan.Controls.Add(this.b_scanStart);
            this.p_scan.Controls.Add(this.b_cancel);
            this.p_scan.Controls.Add(this.b_save);
            this.p_scan.Controls.Add(this.tb_type);
            this.p_scan.Controls.Add(this.label2);
            this.p_scan.Controls.Add(this.tb_port);
            this.p_scan.Controls.Add(this.label1);
            this.p_scan.Controls.Add(this.tb_ip);
            this.p_scan.Controls.Add(this.label18);
            this.p_scan.Controls.Add(this.label13);
            this.p_scan.Controls.Add(this.dgv_groups);
            this.p_scan.Controls.Add(this.panel3);
            this.p_scan.Controls.Add(this.label6);
            this.p_scan.Controls.Add(this.pb_scan);
            this.p_scan.Name = "p_scan";
            this.tt_meScan.SetToolTip(this.p_scan, resources.GetString("p_scan.ToolTip"));
            // 
            // b_exportConfig
            // 
            resources.ApplyResources(this.b_exportConfig, "b_exportConfig");
            this.b_exportConfig.Name = "b_exportConfig";
            this.tt_meScan.SetToolTip(this.b_exportConfig, resources.GetString("b_exportConfig.ToolTip"));
            this.b_exportConfig.UseSelectable = true;
            this.b_exportConfig.Click += new System.EventHandler(this.b_exportConfig_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.LightGray;
            this.panel1.Name = "panel1";
            this.tt_meScan.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label3.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label3.ForeColor = System.Drawing.Color.DimGray;
            this.label3.Name = "label3";
            this.tt_meScan.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label10.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Name = "label10";
            this.tt_meScan.SetToolTip(this.label10, resources.GetString("label10.ToolTip"));
            // 
            // l_scanInfo
            // 
            resources.ApplyResources(this.l_scanInfo, "l_scanInfo");
            this.l_scanInfo.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_scanInfo.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_scanInfo.ForeColor = System.Drawing.Color.Black;
            this.l_scanInfo.Name = "l_scanInfo";
            this.tt_meScan.SetToolTip(this.l_scanInfo, resources.GetString("l_scanInfo.ToolTip"));
            // 
            // b_scanStop
            // 
            resources.ApplyResources(this.b_scanStop, "b_scanStop");
            this.b_scanStop.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_scanStop.ForeColor = System.Drawing.Color.DimGray;
            this.b_scanStop.Name = "b_scanStop";
            this.tt_meScan.SetToolTip(this.b_scanStop, resources.GetString("b_scanStop.ToolTip"));
            this.b_scanStop.UseSelectable = true;
            this.b_scanStop.UseVisualStyleBackColor = false;
            this.b_scanStop.Click += new System.EventHandler(this.b_scanStop_Click);
            // 
            // l_percentScan
            // 
            resources.ApplyResources(this.l_percentScan, "l_percentScan");
            this.l_percentScan.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_percentScan.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_percentScan.ForeColor = System.Drawing.Color.Black;
            this.l_percentScan.Name = "l_percentScan";
            this.tt_meScan.SetToolTip(this.l_percentScan, resources.GetString("l_percentScan.ToolTip"));
            // 
            // b_scanStart
            // 
            resources.ApplyResources(this.b_scanStart, "b_scanStart");
            this.b_scanStart.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_scanStart.ForeColor = System.Drawing.Color.DimGray;
            this.b_scanStart.Name = "b_scanStart";
            this.tt_meScan.SetToolTip(this.b_scanStart, resources.GetString("b_scanStart.ToolTip"));
            this.b_scanStart.UseSelectable = true;
            this.b_scanStart.UseVisualStyleBackColor = false;
            this.b_scanStart.Click += new System.EventHandler(this.b_scanStart_Click);
            // 
            // b_cancel
            // 
            resources.ApplyResources(this.b_cancel, "b_cancel");
            this.b_cancel.Name = "b_cancel";
            this.tt_meScan.SetToolTip(this.b_cancel, resources.GetString("b_cancel.ToolTip"));
            this.b_cancel.UseSelectable = true;
            this.b_cancel.Click += new System.EventHandler(this.b_cancel_Click);
            // 
            // b_save
            // 
            resources.ApplyResources(this.b_save, "b_save");
            this.b_save.Name = "b_save";
            this.tt_meScan.SetToolTip(this.b_save, resources.GetString("b_save.ToolTip"));
            this.b_save.UseSelectable = true;
            this.b_save.Click += new System.EventHandler(this.b_save_Click);
            // 
            // tb_type
            // 
            resources.ApplyResources(this.tb_type, "tb_type");
            this.tb_type.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription");
            this.tb_type.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName");
            this.tb_type.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor")));
            this.tb_type.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize")));
            this.tb_type.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode")));
            this.tb_type.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage")));
            this.tb_type.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout")));
            this.tb_type.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock")));
            this.tb_type.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle")));
            this.tb_type.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font")));
            this.tb_type.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            this.tb_type.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign")));
            this.tb_type.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex")));
            this.tb_type.CustomButton.ImageKey = resources.GetString("resource.ImageKey");
            this.tb_type.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode")));
            this.tb_type.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location")));
            this.tb_type.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize")));
            this.tb_type.CustomButton.Name = "";
            this.tb_type.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft")));
            this.tb_type.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size")));
            this.tb_type.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_type.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex")));
            this.tb_type.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign")));
            this.tb_type.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation")));
            this.tb_type.CustomButton.UseSelectable = true;
            this.tb_type.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible")));
            this.tb_type.ForeColor = System.Drawing.Color.DimGray;
            this.tb_type.Lines = new string[0];
            this.tb_type.MaxLength = 8;
            this.tb_type.Name = "tb_type";
            this.tb_type.PasswordChar = '\0';
            this.tb_type.ReadOnly = true;
            this.tb_type.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_type.SelectedText = "";
            this.tb_type.SelectionLength = 0;
            this.tb_type.SelectionStart = 0;
            this.tb_type.ShortcutsEnabled = true;
            this.tb_type.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_meScan.SetToolTip(this.tb_type, resources.GetString("tb_type.ToolTip"));
            this.tb_type.UseSelectable = true;
            this.tb_type.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.tb_type.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label2.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            this.tt_meScan.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // tb_port
            // 
            resources.ApplyResources(this.tb_port, "tb_port");
            this.tb_port.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription1");
            this.tb_port.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName1");
            this.tb_port.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor1")));
            this.tb_port.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize1")));
            this.tb_port.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode1")));
            this.tb_port.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage1")));
            this.tb_port.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout1")));
            this.tb_port.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock1")));
            this.tb_port.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle1")));
            this.tb_port.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font1")));
            this.tb_port.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image1")));
            this.tb_port.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign1")));
            this.tb_port.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex1")));
            this.tb_port.CustomButton.ImageKey = resources.GetString("resource.ImageKey1");
            this.tb_port.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode1")));
            this.tb_port.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location1")));
            this.tb_port.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize1")));
            this.tb_port.CustomButton.Name = "";
            this.tb_port.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft1")));
            this.tb_port.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size1")));
            this.tb_port.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_port.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex1")));
            this.tb_port.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign1")));
            this.tb_port.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation1")));
            this.tb_port.CustomButton.UseSelectable = true;
            this.tb_port.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible1")));
            this.tb_port.ForeColor = System.Drawing.Color.DimGray;
            this.tb_port.Lines = new string[0];
            this.tb_port.MaxLength = 8;
            this.tb_port.Name = "tb_port";
            this.tb_port.PasswordChar = '\0';
            this.tb_port.ReadOnly = true;
            this.tb_port.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_port.SelectedText = "";
            this.tb_port.SelectionLength = 0;
            this.tb_port.SelectionStart = 0;
            this.tb_port.ShortcutsEnabled = true;
            this.tb_port.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_meScan.SetToolTip(this.tb_port, resources.GetString("tb_port.ToolTip"));
            this.tb_port.UseSelectable = true;
            this.tb_port.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.tb_port.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label1.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            this.tt_meScan.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // tb_ip
            // 
            resources.ApplyResources(this.tb_ip, "tb_ip");
            this.tb_ip.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription2");
            this.tb_ip.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName2");
            this.tb_ip.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor2")));
            this.tb_ip.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize2")));
            this.tb_ip.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode2")));
            this.tb_ip.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage2")));
            this.tb_ip.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout2")));
            this.tb_ip.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock2")));
            this.tb_ip.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle2")));
            this.tb_ip.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font2")));
            this.tb_ip.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image2")));
            this.tb_ip.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign2")));
            this.tb_ip.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex2")));
            this.tb_ip.CustomButton.ImageKey = resources.GetString("resource.ImageKey2");
            this.tb_ip.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode2")));
            this.tb_ip.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location2")));
            this.tb_ip.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize2")));
            this.tb_ip.CustomButton.Name = "";
            this.tb_ip.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft2")));
            this.tb_ip.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size2")));
            this.tb_ip.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_ip.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex2")));
            this.tb_ip.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign2")));
            this.tb_ip.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation2")));
            this.tb_ip.CustomButton.UseSelectable = true;
            this.tb_ip.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible2")));
            this.tb_ip.ForeColor = System.Drawing.Color.DimGray;
            this.tb_ip.Lines = new string[0];
            this.tb_ip.MaxLength = 8;
            this.tb_ip.Name = "tb_ip";
            this.tb_ip.PasswordChar = '\0';
            this.tb_ip.ReadOnly = true;
            this.tb_ip.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_ip.SelectedText = "";
            this.tb_ip.SelectionLength = 0;
            this.tb_ip.SelectionStart = 0;
            this.tb_ip.ShortcutsEnabled = true;
            this.tb_ip.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_meScan.SetToolTip(this.tb_ip, resources.GetString("tb_ip.ToolTip"));
            this.tb_ip.UseSelectable = true;
            this.tb_ip.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.tb_ip.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label18.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label18.ForeColor = System.Drawing.Color.Black;
            this.label18.Name = "label18";
            this.tt_meScan.SetToolTip(this.label18, resources.GetString("label18.ToolTip"));
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label13.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Name = "label13";
            this.tt_meScan.SetToolTip(this.label13, resources.GetString("label13.ToolTip"));
            // 
            // dgv_groups
            // 
            resources.ApplyResources(this.dgv_groups, "dgv_groups");
            this.dgv_groups.AllowUserToAddRows = false;
            this.dgv_groups.AllowUserToDeleteRows = false;
            this.dgv_groups.AllowUserToResizeRows = false;
            this.dgv_groups.BackgroundColor = System.Drawing.Color.White;
            this.dgv_groups.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv_groups.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgv_groups.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgv_groups.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn1,
            this.Column1,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5});
            this.dgv_groups.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgv_groups.EnableHeadersVisualStyles = false;
            this.dgv_groups.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgv_groups.Name = "dgv_groups";
            this.dgv_groups.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_groups.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_groups.RowHeadersVisible = false;
            this.dgv_groups.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgv_groups.RowTemplate.Height = 25;
            this.dgv_groups.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.tt_meScan.SetToolTip(this.dgv_groups, resources.GetString("dgv_groups.ToolTip"));
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = System.Drawing.Color.LightGray;
            this.panel3.Name = "panel3";
            this.tt_meScan.SetToolTip(this.panel3, resources.GetString("panel3.ToolTip"));
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label6.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label6.ForeColor = System.Drawing.Color.DimGray;
            this.label6.Name = "label6";
            this.tt_meScan.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // pb_scan
            // 
            resources.ApplyResources(this.pb_scan, "pb_scan");
            this.pb_scan.Name = "pb_scan";
            this.tt_meScan.SetToolTip(this.pb_scan, resources.GetString("pb_scan.ToolTip"));
            this.pb_scan.Click += new System.EventHandler(this.pb_scan_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn5
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn6
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            // 
            // tt_meScan
            // 
            this.tt_meScan.StyleManager = null;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewCheckBoxColumn1, "dataGridViewCheckBoxColumn1");
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            // 
            // Column1
            // 
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // Column2
            // 
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column3
            // 
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            // 
            // Column4
            // 
            resources.ApplyResources(this.Column4, "Column4");
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            // 
            // Column5
            // 
            resources.ApplyResources(this.Column5, "Column5");
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            // 
            // frmDiscoverMe
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ControlBox = false;
            this.Controls.Add(this.p_scan);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDiscoverMe";
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            this.ShowInTaskbar = false;
            this.tt_meScan.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.frmDiscoverME_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmDiscoverMe_KeyDown);
            this.p_scan.ResumeLayout(false);
            this.p_scan.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_groups)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
