/*
 * Configuration page for an internal BACnet router, with device identity fields, an IP/BBMD
 * section with a broadcast table, and an MS/TP section. Load sets tab order, selection colors,
 * tooltips and grid double buffering. After any editable control passes validation, the UpdateInfo
 * event is raised so a subscriber can read the public controls. Broadcast-table cells are checked
 * through JalvirixBACnet.ValidateCellsBBMD before that event is raised. InitializeComms must
 * supply the comms object before device scanning can open the discovery dialog.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using FileDlgExtenders;
using QuameTix.Protocols.BAC.External;
using JalvirixComm;
using MetroFramework;
using MetroFramework.Controls;
using QuameTix;
using MetroFramework.Forms;
using System.Reflection;

namespace QuameTix.Protocols.BAC.Internal
{
    public partial class frmInternalBacnetRouter : Form
    {


        /// <summary>
        /// Comms object from InitializeComms; stays null until then, which b_scanDevices_Click
        /// checks.
        /// </summary>
        private V6CommObject _mComm;

        #region EVENTS
        /// <summary>
        /// Raised after a bound control validates and after an accepted BDT cell edit.
        /// </summary>
        public event EventHandler UpdateInfo;
        public event EventHandler ShowObjectsInfo;
        #endregion EVENTS

        #region VARIABLES
        // Enablers of BACnet functionality, vary from HW platform
        public bool enabled_NC = true;
        public bool enabled_stateManager = true;
        public bool enabled_calendars = true;
        public bool enabled_schedules = true;
        public bool enabled_trendLogs = true;
        public bool enabled_length64Chars = true;
        #endregion VARIABLES

        #region METHODS
        public frmInternalBacnetRouter()
        {
            InitializeComponent();
            JalvirixAnalytics.TrackScreen(this.Name);
        }

        private void frmInternalBacnetRouter_Load(object sender, EventArgs e)
        {
            // Set tab position sequence for every control in the form
            TabOrderManager tabOrder = new TabOrderManager(this);
            // Runs in Load, after InitializeComponent has placed every control, so the order
            // covers all of them.
            tabOrder.SetTabOrder();

            SetOEMResources();
            // Load runs after the constructor, so these resource tooltips replace the ones set in
            // InitializeComponent.
            SetCustomToolTips();

            // Reduce DataGridView BDT flickering by enabling Double Buffered property
            dgv_bdt.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dgv_bdt, true, null);
        }

        /// <summary>
        /// The row style takes precedence over the default cell style in a DataGridView, so both
        /// get the corporate selection color.
        /// </summary>
        private void SetOEMResources()
        {
            //Default selection color for datagridview's
            dgv_bdt.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            dgv_bdt.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
        }

        private void SetCustomToolTips()
        {
            tt_internal.SetToolTip(tb_deviceName,Properties.Resources.tooltip_tb_deviceName);
            tt_internal.SetToolTip(tb_devInstance, Properties.Resources.tooltip_tb_devInstance);
            tt_internal.SetToolTip(tb_pwd, Properties.Resources.tooltip_tb_pwd);
            tt_internal.SetToolTip(nb_udpPort, Properties.Resources.tooltip_tb_udpPort);
            tt_internal.SetToolTip(cb_networkRole, Properties.Resources.tooltip_cb_networkRole);
            tt_internal.SetToolTip(nb_maxMasters, Properties.Resources.tooltip_tb_maxMasters);
            tt_internal.SetToolTip(nb_maxFrames, Properties.Resources.tooltip_tb_maxInfoFrames);
            tt_internal.SetToolTip(cb_baudrate, Properties.Resources.tooltip_cb_baudrate);
            tt_internal.SetToolTip(nb_macAddress, Properties.Resources.tooltip_tb_mac);
            tt_internal.SetToolTip(nb_mstpNetNumber, Properties.Resources.tooltip_bacrouter_nb_netnumber);
            // Lets tooltips appear even while the form is not the active window.
            tt_internal.ShowAlways = true;
        }


        internal void InitializeComms(V6CommObject mComm)
        {
            _mComm = mComm;
        }


        /// <summary>
        /// Wired to the Validated event of each editable control, so it fires only after validation
        /// succeeds.
        /// </summary>
        private void control_Leave(object sender, EventArgs e)
        {
            UpdateInfo(sender, e);
        }

        /// <summary>
        /// Accepts whole numbers from 0 to 4194302. For example, "abc" fails parsing, and "4194303"
        /// parses but fails the range check. Cancelling keeps focus in the box, so Validated and
        /// UpdateInfo do not fire.
        /// </summary>
        private void tb_devInstance_Validating(object sender, CancelEventArgs e)
        {
            int _bacInstance = 0;
            if (!int.TryParse(((MetroTextBox)sender).Text, out _bacInstance))
            {
                MetroMessageBox.Show(TopLevelControl, Properties.Resources.message_validNumber, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
                return;
            }
            if (_bacInstance < 0 || _bacInstance > 4194302)
            {
                MetroMessageBox.Show(this, Properties.Resources.message_rangeBacInstance, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
                return;
            }
        }


        /// <summary>
        /// Index 0 hides the BDT grid and index 1 shows it; any other index, such as -1 with
        /// nothing selected, leaves visibility unchanged.
        /// </summary>
        private void cb_networkRole_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cb_networkRole.SelectedIndex == 0) //IP Role
            {
                dgv_bdt.Visible = false;
            }
            else if (cb_networkRole.SelectedIndex == 1) //BBMD Role
            {
                dgv_bdt.Visible = true;
            }
        }

        private void dgv_bdt_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            bool cancel = false;
            string errors = "";

            if (e.FormattedValue != null) //avoid erase row content
            {
                // The committed value of the check column, whereas isEnableColumn uses the pending
                // value when column 0 itself is being edited.
                bool enabled = (bool)dgv_bdt.Rows[e.RowIndex].Cells[0].Value;
                bool isEnableColumn = e.ColumnIndex == 0 && (bool)e.FormattedValue;
                bool rowSelected = ValidateRowSelected(e.RowIndex);
                JalvirixBACnet.ValidateCellsBBMD(e.ColumnIndex, enabled, isEnableColumn, e.FormattedValue.ToString(),rowSelected, out cancel, out errors);

                e.Cancel = cancel;
                if (errors != "")
                {
                    MetroMessageBox.Show(TopLevelControl, errors, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }

            // Also reached when FormattedValue is null; UpdateInfo is raised only if the edit was
            // accepted.
            if (!e.Cancel)
            {
                UpdateInfo(sender, e);
            }
        }


        /// <summary>
        /// True only when the IP, port and mask cells (columns 1 to 3) all show non-empty text.
        /// </summary>
        private bool ValidateRowSelected(int rowIndex)
        {
            return dgv_bdt.Rows[rowIndex].Cells[1].FormattedValue.ToString() != "" && dgv_bdt.Rows[rowIndex].Cells[2].FormattedValue.ToString() != "" && dgv_bdt.Rows[rowIndex].Cells[3].FormattedValue.ToString() != "";
        }


        private void b_objInfo_Click(object sender, EventArgs e)
        {
            ShowObjectsInfo(sender, e);
        }

        private void frmInternalBacnet_MouseClick(object sender, MouseEventArgs e)
        {
            // Moving focus to the form ends editing in the current control, which triggers its
            // validation.
            Focus();
        }
        #endregion METHODS

        private void b_scanDevices_Click(object sender, EventArgs e)
        {
            if(_mComm == null)
            {
                JalvirixLog.WriteError(Properties.Resources.error_mCommNull, 0);
                MetroMessageBox.Show(this, Properties.Resources.state_notConnected, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Opens a modal discovery dialog on the current comms object; the using block disposes
            // it once it closes.
            using (External.frmDiscoverBacnet frm = new External.frmDiscoverBacnet(_mComm, Internal_Protocol.MBS, null, "0BR"))
            {
                frm.ShowDialog();
            }
        }
    }
}
