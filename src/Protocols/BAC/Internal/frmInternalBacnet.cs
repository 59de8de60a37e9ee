/*
 * Provides a settings form for a BACnet device: its identity, a choice between IP and MS/TP
 * transport, the IP network role with foreign-device fields or a broadcast distribution table, and
 * optional advanced object managers. The form keeps no settings model of its own. Most editable
 * controls raise UpdateInfo once they validate, and the buttons raise the Manage*, ShowObjectsInfo
 * and InstanceModeChanged events for the host to act on. Radio buttons and the network role combo
 * decide which panels are visible. The public enabled_* flags decide which advanced panels appear
 * when advanced mode is switched on.
 */
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.Internal;
using MetroFramework;
using MetroFramework.Components;
using MetroFramework.Controls;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.Text.RegularExpressions;
using QuameTix.Properties;

namespace QuameTix.Protocols.BAC.Internal
{
    public partial class frmInternalBacnet : Form
    {
        #region "Variables & Properties"
        /// <summary>
        /// Last accepted index of cb_isntanceMode; the combo is set back to this index when the
        /// user declines a change.
        /// </summary>
        public int _instanceMode;
        /// <summary>
        /// While this is true, cb_isntanceMode_SelectedIndexChanged does nothing, so setting
        /// SelectedIndex from code (including the revert) does not prompt the user again.
        /// </summary>
        public bool isLoadingParams;

        /// <summary>
        /// These flags are read only inside SetAdvancedPanels, which runs when the advanced
        /// checkbox toggles, so a change to them shows on the next toggle; enabled_stateManager
        /// covers both the binary and the multistate panels.
        /// </summary>
        public bool enabled_NC = true;
        public bool enabled_stateManager = true;
        public bool enabled_calendars = true;
        public bool enabled_schedules = true;
        public bool enabled_trendLogs = true;
        #endregion

        #region "Events"
        /// <summary>
        /// The handlers raise these events without a null check, so the host must subscribe to each
        /// one before the matching control can fire it.
        /// </summary>
        public event EventHandler UpdateInfo;
        public event EventHandler ManageNotificationClass;
        public event EventHandler ManageMultistateValues;
        public event EventHandler ManageBinaryValues;
        public event EventHandler ManageCalendars;
        public event EventHandler ManageSchedulers;
        public event EventHandler ManageTrendLogs;
        public event EventHandler ShowObjectsInfo;
        /// <summary>
        /// Raised with the newly selected index as sender (a boxed int), not with the combo box.
        /// </summary>
        public event EventHandler InstanceModeChanged;
        #endregion

        #region "Constructors"

        private void frmInternalBacnet_Load(object sender, EventArgs e)
        {
            TabOrderManager tabOrder = new TabOrderManager(this);
            tabOrder.SetTabOrder();

            SetOEMResources();
            JalvirixAnalytics.TrackScreen(Name);

            SetCustomToolTips();

            // DoubleBuffered is non-public on DataGridView, so it is set through reflection to
            // reduce flicker when the grid repaints.
            dgv_bdt.GetType().GetProperty("DoubleBuffered",
                                    System.Reflection.BindingFlags.Instance |
                                    System.Reflection.BindingFlags.NonPublic).SetValue(
                                       dgv_bdt, true, null);
        }

        public frmInternalBacnet()
        {
            InitializeComponent();
        }
        #endregion

        #region "Methods"
        /// <summary>
        /// Both the rows default style and the default cell style get the color, because a row
        /// style set in RowsDefaultCellStyle would override DefaultCellStyle.
        /// </summary>
        private void SetOEMResources()
        {
            dgv_bdt.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            dgv_bdt.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
        }

        /// <summary>
        /// Replaces the tooltip texts the designer loaded from the form resources with texts from
        /// the project resources; ShowAlways lets tooltips appear even when the form is not active.
        /// </summary>
        private void SetCustomToolTips()
        {
            tt_internal.SetToolTip(tb_deviceName, Properties.Resources.tooltip_tb_deviceName);
            tt_internal.SetToolTip(tb_devInstance, Properties.Resources.tooltip_tb_devInstance);
            tt_internal.SetToolTip(tb_pwd, Properties.Resources.tooltip_tb_pwd);
            
            //Communication parameters
            tt_internal.SetToolTip(rb_IP, Properties.Resources.tooltip_rb_IP);
            tt_internal.SetToolTip(rb_MSTP, Properties.Resources.tooltip_rb_IP);
            tt_internal.SetToolTip(tb_udpPort, Properties.Resources.tooltip_tb_udpPort);
            tt_internal.SetToolTip(cb_networkRole, Properties.Resources.tooltip_cb_networkRole);
            tt_internal.SetToolTip(tb_bbmdIP, Properties.Resources.tooltip_tb_bbmdIP);
            tt_internal.SetToolTip(tb_registrationTTL, Properties.Resources.tb_registrationTTL);
            tt_internal.SetToolTip(nb_maxMasters, Properties.Resources.tooltip_tb_maxMasters);
            tt_internal.SetToolTip(nb_maxFrames, Properties.Resources.tooltip_tb_maxInfoFrames);
            tt_internal.SetToolTip(cb_baudrate, Properties.Resources.tooltip_cb_baudrate);
            tt_internal.SetToolTip(nb_macAddress, Properties.Resources.tooltip_tb_mac);

            //Advanced config
            tt_internal.SetToolTip(b_notifClass, Properties.Resources.tooltip_b_notifClass);
            tt_internal.SetToolTip(b_binaryState, Properties.Resources.tooltip_b_binaryValues);
            tt_internal.SetToolTip(b_multiState, Properties.Resources.tooltip_b_multistateValues);
            tt_internal.SetToolTip(b_calendars, Properties.Resources.tooltip_b_calendars);
            tt_internal.SetToolTip(b_schedulers, Properties.Resources.tooltip_b_schedulers);
            tt_internal.SetToolTip(b_trendLogs, Properties.Resources.tooltip_b_trendLogs);

            tt_internal.ShowAlways = true;
        }

        /// <summary>
        /// Shared Validated handler that passes the validated control as sender, so the host can
        /// tell which field changed.
        /// </summary>
        private void control_Leave(object sender, EventArgs e)
        {
            UpdateInfo(sender, e);
        }

        /// <summary>
        /// CheckedChanged also fires on uncheck, so acting only when Checked avoids work when
        /// rb_MSTP takes over. Re-running the role handler restores the foreign-device or BDT
        /// visibility that rb_MSTP_CheckedChanged hid.
        /// </summary>
        private void rb_IP_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_IP.Checked == true)
            {
                p_IP.Visible = true;
                p_MSTP.Visible = false;
                cb_networkRole_SelectedIndexChanged(sender, e);
            }
        }

        private void b_notifClass_Click(object sender, EventArgs e)
        {
            ManageNotificationClass(sender, e);
        }

        private void b_calendars_Click(object sender, EventArgs e)
        {
            ManageCalendars(sender, e);
        }

        private void tb_bbmdIP_Validating(object sender, CancelEventArgs e)
        {
            IPAddress ip;
            MetroTextBox tb = (MetroTextBox)sender;

            // Setting e.Cancel keeps focus in the box, so Validated does not fire and UpdateInfo
            // never sees the rejected text.
            if (!IPAddress.TryParse(tb.Text, out ip) || HasPaddingZeros(tb.Text))
            {
                MetroMessageBox.Show(
                    TopLevelControl,
                    Properties.Resources.message_ipNOK,
                    "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Validates if the IP has written numbers starting with 0, as 001
        /// </summary>
        /// <param name="text">IP to validate</param>
        /// <returns>true if any number starts with 0</returns>
        private bool HasPaddingZeros(string text)
        {
            if (text.StartsWith("0"))
                return true;

            var matches = Regex.Match(text, @"\d+");
            while (matches.Success)
            {
                if (matches.Value.StartsWith("0") && matches.Value.Length != 1)
                    return true;

                matches = matches.NextMatch();
            }
            return false;
        }

        /// <summary>
        /// Runs on each value change and always writes the result back to nb.Text. The checks run
        /// in order: non-integer text, then a value above 65535, then port 23. Any failure replaces
        /// the value with 47808, the same default the designer gives tb_udpPort. For example,
        /// "70000" parses, exceeds 65535, shows the max-port message and leaves "47808".
        /// </summary>
        private void tb_udpPort_ValueChanged(object sender, EventArgs e)
        {
            int udpPort;
            bool wrong = false;
            NumericBoxEx nb = (NumericBoxEx)sender;
            if (!int.TryParse(nb.Text, out udpPort))
            {
                MetroMessageBox.Show(
                    TopLevelControl,
                    Properties.Resources.message_portNOK,
                    "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                wrong = true;
            }
            else if (System.Convert.ToInt32(nb.Text) > 65535)
            {
                MetroMessageBox.Show(
                    TopLevelControl,
                    Properties.Resources.message_portNOKMax,
                    "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                wrong = true;
            }
            else if (System.Convert.ToInt32(nb.Text) == 23)
            {
                MetroMessageBox.Show(
                    TopLevelControl,
                    Properties.Resources.message_portReserved,
                    "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                wrong = true;
            }
            if (wrong)
            {
                udpPort = 47808;
            }
            nb.Text = udpPort.ToString();
        }

        /// <summary>
        /// Backs the registration TTL box. Any int is accepted, including zero and negatives;
        /// cancelling keeps focus in the box until the text parses.
        /// </summary>
        private void integerValidation(object sender, CancelEventArgs e)
        {
            int ttl;
            if (!int.TryParse(((MetroTextBox)sender).Text, out ttl))
            {
                MetroMessageBox.Show(
                    TopLevelControl,
                    Properties.Resources.message_validNumber,
                    "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
        }

        private void tb_devInstance_Validating(object sender, CancelEventArgs e)
        {
            int num;
            if (!int.TryParse(((MetroTextBox)sender).Text, out num))
            {
                MetroMessageBox.Show(
                    TopLevelControl,
                    Properties.Resources.message_validNumber,
                    "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
            else
            {
                // The valid range is 0 to 4194302 inclusive, so 4194303 gets the range message and
                // focus stays in the box.
                if (num < 0 || num > 4194302)
                {
                    MetroMessageBox.Show(
                        this,
                        Properties.Resources.message_rangeBacInstance,
                        "",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    e.Cancel = true;
                }
            }
        }

        private void cb_networkRole_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 hides both the foreign-device fields and the grid, and index 1 shows only
            // the foreign-device fields. Any other index, including -1 when nothing is selected,
            // shows the BDT grid. The meaning of each index follows the item order in the designer
            // resources.
            if (cb_networkRole.SelectedIndex == 0)
            {
                p_foreignDev.Visible = false;
                dgv_bdt.Visible = false;
            }
            else if (cb_networkRole.SelectedIndex == 1)
            {
                p_foreignDev.Visible = true;
                dgv_bdt.Visible = false;
            }
            else
            {
                p_foreignDev.Visible = false;
                dgv_bdt.Visible = true;
            }
        }

        private void dgv_bdt_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            bool isNOk = false;

            // Cells[0].Value must already hold a bool for the cast to succeed. e.FormattedValue is
            // the pending edit, while the row cells still hold their committed values.
            if (e.FormattedValue != null)
            {
                string errorMsg;
                bool rowEnabled = (bool)dgv_bdt.Rows[e.RowIndex].Cells[0].Value;
                // chkbSelected is true only when the edited cell is the enabled checkbox and its
                // new value is checked.
                bool chkbSelected = (e.ColumnIndex == 0) && ((bool)e.FormattedValue);
                bool ValidRow = ValidateRowSelected(e.RowIndex);
                JalvirixBACnet.ValidateCellsBBMD(e.ColumnIndex, rowEnabled, chkbSelected, e.FormattedValue.ToString(), ValidRow,
                                                 out isNOk, out errorMsg);
                e.Cancel = isNOk;

                if (errorMsg != "")
                {
                    MetroMessageBox.Show(
                        TopLevelControl,
                        errorMsg,
                        "",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                }
            }

            // UpdateInfo runs only for accepted edits, and also when FormattedValue is null and no
            // check ran.
            if (!e.Cancel)
            {
                UpdateInfo(sender, e);
            }
        }

        /// <summary>
        /// A row counts as complete when the IP, port and mask columns (1 to 3) have non-empty
        /// text; the enabled checkbox and the description are not checked.
        /// </summary>
        private bool ValidateRowSelected(int rowIndex)
        {
            return ((dgv_bdt.Rows[rowIndex].Cells[1].FormattedValue.ToString() != "") &&
                    (dgv_bdt.Rows[rowIndex].Cells[2].FormattedValue.ToString() != "") &&
                    (dgv_bdt.Rows[rowIndex].Cells[3].FormattedValue.ToString() != ""));
        }

        private void b_binaryState_Click(object sender, EventArgs e)
        {
            ManageBinaryValues(sender, e);
        }

        private void b_multiState_Click(object sender, EventArgs e)
        {
            ManageMultistateValues(sender, e);
        }

        private void rb_MSTP_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_MSTP.Checked == true)
            {
                p_MSTP.Visible = true;
                p_IP.Visible = false;
                dgv_bdt.Visible = false;
                // p_MSTP takes p_IP's location so it fills the space the hidden IP panel leaves.
                p_MSTP.Location = p_IP.Location;
                p_foreignDev.Visible = false;
                dgv_bdt.Visible = false;
            }
        }

        private void b_schedulers_Click(object sender, EventArgs e)
        {
            ManageSchedulers(sender, e);
        }

        private void b_trendLogs_Click(object sender, EventArgs e)
        {
            ManageTrendLogs(sender, e);
        }

        private void cb_advancedConfig_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_advancedConfig.Checked)
            {
                SetAdvancedPanels(true);
                p_advanced.Visible = true;
                // Height 300 opens the extra-parameters area; height 20 collapses it back to
                // roughly the checkbox alone.
                p_extraParameters.Height = 300;
            }
            else
            {
                SetAdvancedPanels(false);
                p_advanced.Visible = false;
                p_extraParameters.Height = 20;
            }
        }

        private void SetAdvancedPanels(bool v)
        {
            // Visibility comes only from the enabled_* flags, so a feature the host disabled stays
            // hidden even while advanced mode is on.
            p_advancedNC.Visible = enabled_NC;
            p_advancedBinary.Visible = enabled_stateManager;
            p_advancedMulti.Visible = enabled_stateManager;
            p_advancedCalendars.Visible = enabled_calendars;
            p_advancedSchedules.Visible = enabled_schedules;
            p_advancedTrendLogs.Visible = enabled_trendLogs;
        }

        private void tb_udpPort_Validated(object sender, EventArgs e)
        {
            UpdateInfo(sender, e);

            // After the host has been notified, the port is copied into the port column of the
            // first BDT row, so row 0 follows the local UDP port.
            if (dgv_bdt.Rows.Count > 0)
            {
                dgv_bdt.Rows[0].Cells[2].Value = tb_udpPort.Text;
            }
        }

        private void b_objInfo_Click(object sender, EventArgs e)
        {
            ShowObjectsInfo(sender, e);
        }

        private void frmInternalBacnet_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking a blank area focuses the form, which moves focus off the current control
            // and so runs its validation.
            this.Focus();
        }

        #endregion

        private void cb_isntanceMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!isLoadingParams)
            {
                // Setting the flag first makes the SelectedIndex revert below re-enter this
                // handler harmlessly. Example: with _instanceMode at 0, picking 1 and answering No
                // resets the index to 0 and keeps _instanceMode at 0. Answering Yes instead raises
                // InstanceModeChanged with 1 and stores 1.
                isLoadingParams = true;

                if (MetroMessageBox.Show(
                    this,
                    Resources.warning_instanceModeChanged,
                    "",
                    MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Question)
                    != 
                    DialogResult.Yes)
                {
                    cb_isntanceMode.SelectedIndex = _instanceMode;
                }
                else
                {
                    InstanceModeChanged(cb_isntanceMode.SelectedIndex, e);
                }
                _instanceMode = cb_isntanceMode.SelectedIndex;
                isLoadingParams = false;
            }
        }

        /// <summary>
        /// Lets the host hide the whole instance-mode row.
        /// </summary>
        internal void SetInstanceModeEnabled(bool enabled)
        {
            p_instanceMode.Visible = enabled;
        }
    }
}
