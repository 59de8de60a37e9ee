using MetroFramework.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuameTix.Protocols.MB.Internal
{
    /// <summary>
    /// Settings of the Modbus slave: slave number, media, serial and TCP parameters, byte order,
    /// address mode, update mode and communication loss. InternalMbs.LoadFormOptions fills it and
    /// every edit is reported through UpdateInfo with the control as sender.
    /// </summary>
    public partial class frmInternalMBS : Form
    {
        /// <summary>
        /// Set while the owner fills in values, so that loading raises no UpdateInfo.
        /// </summary>
        public bool isLoadingParams = false;

        public event EventHandler UpdateInfo;
        /// <summary>
        /// Raised with the new MBSAddressMode as sender.
        /// </summary>
        public event EventHandler AddressModeChanged;
        public event EventHandler ViewSummary;

        public frmInternalMBS()
        {
            InitializeComponent();
        }

        private void frmInternalMBS_Load(object sender, EventArgs e)
        {
            TabOrderManager tabOrder = new TabOrderManager(this);
            tabOrder.SetTabOrder();
            JalvirixAnalytics.TrackScreen(this.Name);
        }

        internal void SetByteOrderEnabled(bool enabled)
        {
            cb_byteOrder.Enabled = enabled;
        }

        /// <summary>
        /// v4CompAvailable keeps the "V4 compatible" mode in the list; without it only Fixed and
        /// Custom are offered.
        /// </summary>
        internal void SetAddressModeEnabled(bool enabled, bool v4CompAvailable)
        {
            cb_addressMode.Enabled = enabled;
            if (!v4CompAvailable && cb_addressMode.Items.Count > (int)MBSAddressMode.V4_COMP)
            {
                cb_addressMode.Items.RemoveAt((int)MBSAddressMode.V4_COMP);
            }
        }

        internal void SetCommLossEnabled(bool enabled)
        {
            p_commLoss.Visible = enabled;
        }

        internal void SetUpdateModeEnabled(bool enabled)
        {
            p_updateMode.Visible = enabled;
        }

        /// <summary>
        /// Used when the slave publishes the objects of another protocol: forcedType, unless -1,
        /// fixes the media, and the register format and the summary button are shown.
        /// </summary>
        internal void ApplyExtraOptions(int forcedType, int formatExtra)
        {
            if (forcedType != -1)
            {
                cb_media.SelectedIndex = forcedType;
                cb_media.Enabled = false;
            }
            p_extra.Visible = true;
            cb_analogFormat.SelectedIndex = formatExtra;
        }

        private void control_Leave(object sender, EventArgs e)
        {
            if (!isLoadingParams)
            {
                UpdateInfo?.Invoke(sender, e);
            }
        }

        private void cb_media_SelectedIndexChanged(object sender, EventArgs e)
        {
            p_RTUConfig.Visible = cb_media.SelectedIndex != 1;
            p_TCPConfig.Visible = cb_media.SelectedIndex != 0;
            control_Leave(sender, e);
        }

        /// <summary>
        /// A data coding preset fills the data bits, parity and stop bits combos: 8N1, 8E1, 8O1
        /// or 8N2.
        /// </summary>
        private void cb_dataType_SelectedIndexChanged(object sender, EventArgs e)
        {
            int[] parities = { 0, 2, 1, 0 };
            int preset = cb_dataType.SelectedIndex;
            if (!isLoadingParams && preset != -1)
            {
                cb_dataBits.Text = "8";
                cb_parity.SelectedIndex = parities[preset];
                cb_stopBits.Text = preset == 3 ? "2" : "1";
            }
            control_Leave(sender, e);
        }

        private void cb_addressMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!isLoadingParams && cb_addressMode.SelectedIndex != -1)
            {
                AddressModeChanged?.Invoke((MBSAddressMode)cb_addressMode.SelectedIndex, e);
            }
        }

        private void cb_commLoss_CheckedChanged(object sender, EventArgs e)
        {
            nb_commLossTimeout.Enabled = cb_commLoss.Checked;
            control_Leave(sender, e);
        }

        private void rb_update_CheckedChanged(object sender, EventArgs e)
        {
            // Only the button that became checked reports, so one switch raises one UpdateInfo.
            if (((RadioButton)sender).Checked)
            {
                control_Leave(sender, e);
            }
        }

        internal void b_summary_Click(object sender, EventArgs e)
        {
            ViewSummary?.Invoke(sender, e);
        }
    }
}
