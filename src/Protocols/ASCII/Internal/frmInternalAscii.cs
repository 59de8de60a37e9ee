/*
 * Edits connection settings. The media list shows the serial panel, the TCP panel or both.
 * Committed edits from the designer-wired controls, and radio toggles, are forwarded through
 * UpdateInfo so a subscriber can read the public controls. The custom read and write command boxes
 * are editable only while their checkbox is checked, and they must be non-blank and contain no
 * digits before they validate.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using QuameTix.Properties;
using MetroFramework;

namespace QuameTix.Protocols.ASCII.Internal
{
    public partial class frmInternalAscii : Form
    {
        /// <summary>
        /// Raised with the changed control as sender whenever a setting is committed or an
        /// update-mode radio toggles.
        /// </summary>
        public event EventHandler UpdateInfo;
        public event EventHandler ViewSummary;

        public bool enabled_ByteOrder = true;
        public bool enabled_updateMode = true;

        public frmInternalAscii()
        {
            InitializeComponent();
        }

        private void frmInternalASCII_Load(object sender, EventArgs e)
        {
            TabOrderManager tm = new TabOrderManager(this);
            tm.SetTabOrder();

            JalvirixAnalytics.TrackScreen(this.Name);

            SetCustomTooltips();
        }

        /// <summary>
        /// A forcedType of -1 leaves the media choice free. Any other value selects that index and
        /// locks the list. Setting SelectedIndex raises cb_media_SelectedIndexChanged, so the
        /// matching panels are shown too.
        /// </summary>
        internal void ApplyExtraOptions(int forcedType, int formatExtra)
        {
            if (forcedType != -1)
            {
                cb_media.SelectedIndex = forcedType;
                cb_media.Enabled = false;
            }
        }

        private void SetCustomTooltips()
        {
            tt_internalMBS.SetToolTip(cb_media, Resources.tooltip_ascii_cb_media);
            tt_internalMBS.SetToolTip(rb_updateAlways, Resources.tooltip_ascii_rb_updateAlways);
            tt_internalMBS.SetToolTip(rb_updateCOV, Resources.tooltip_ascii_rb_updateAlways);
            tt_internalMBS.SetToolTip(cb_ansRequired, Resources.tooltip_ascii_cb_ansRequired);
            tt_internalMBS.SetToolTip(tb_readCmd, Resources.tooltip_ascii_tb_readCmd);
            tt_internalMBS.SetToolTip(tb_writeCmd, Resources.tooltip_ascii_tb_writeCmd);
            tt_internalMBS.SetToolTip(cb_conType, Resources.tooltip_ascii_cb_conType);
            tt_internalMBS.SetToolTip(cb_baudrate, Resources.tooltip_ascii_cb_baudrate);
            tt_internalMBS.SetToolTip(cb_dataType, Resources.tooltip_ascii_cb_dataType);
            tt_internalMBS.SetToolTip(nb_tcpPort, Resources.tooltip_ascii_nb_tcpPort);
            tt_internalMBS.SetToolTip(nb_keepAlive, Resources.tooltip_ascii_nb_keepAlive);
        }

        private void control_Leave(object sender, EventArgs e)
        {
            UpdateInfo(sender, e);
        }

        #region GUI events

        /// <summary>
        /// Index 0 shows only the serial settings and index 1 only the TCP settings. Any other
        /// index, such as the third item, shows both panels.
        /// </summary>
        private void cb_media_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cb_media.SelectedIndex == 0)
            {
                p_RTUConfig.Visible = true;
                p_TCPConfig.Visible = false;
            }
            else if (cb_media.SelectedIndex == 1)
            {
                p_RTUConfig.Visible = false;
                p_TCPConfig.Visible = true;
            }
            else
            {
                p_RTUConfig.Visible = true;
                p_TCPConfig.Visible = true;
            }
        }

        /// <summary>
        /// A toggle between the two radios raises CheckedChanged on both of them, so UpdateInfo
        /// fires twice.
        /// </summary>
        private void rb_updateAlways_CheckedChanged(object sender, EventArgs e)
        {
            UpdateInfo(sender, e);
        }

        private void rb_updateCOV_CheckedChanged(object sender, EventArgs e)
        {
            UpdateInfo(sender, e);
        }
        private void b_summary_Click(object sender, EventArgs e)
        {
            ViewSummary(sender, e);
        }

        private void cb_useCustomStrings_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the panel also disables both command boxes inside it.
            p_customStrings.Enabled = cb_useCustomStrings.Checked;
        }

        /// <summary>
        /// Both checks run, but blank text contains no digit, so at most one message appears. For
        /// example, "A1" fails the digit check. Cancelling keeps focus in the box and suppresses
        /// Validated, so UpdateInfo is not raised for the rejected text.
        /// </summary>
        private void NotNumericValidation(object sender, CancelEventArgs e)
        {
            Control txtBox = (Control)sender;

            if (txtBox.Text == "")
            {
                MetroMessageBox.Show(Application.OpenForms[0], "Please, insert a valid not blank string", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }

            if (txtBox.Text.Any(x => char.IsDigit(x)))
            {
                MetroMessageBox.Show(Application.OpenForms[0], "Please, ensure string does not contain numeric values", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
        }

        #endregion
    }
}
