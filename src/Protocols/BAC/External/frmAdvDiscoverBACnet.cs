/*
 * A modal dialog that edits a BACnet explorer configuration object in place. The constructor
 * stores the caller's config and builds the controls. The Load handler then sets tab order and
 * tooltips, copies the config into the controls, hides the panel for the mode not in use, and only
 * then hooks change tracking, so loading values is not counted as an edit. Save writes every
 * control back into the same config object and closes with OK. Cancel and Escape close with Cancel
 * and never call SaveChanges.
 */
using System;
using System.Windows.Forms;
using MetroFramework.Forms;
using MetroFramework;
using QuameTix.JalvirixUtils;
using QuameTix.Properties;

namespace QuameTix.Protocols.BAC.External
{
    public partial class frmAdvDiscoverBACnet : MetroForm
    {

        #region Properties

        /// <summary>
        /// Set by any input change after Load finishes; only the Escape handler reads it, to decide
        /// whether to ask before closing.
        /// </summary>
        private bool formModified;
        /// <summary>
        /// Returns the same object passed to the constructor, not a copy, so after OK it already
        /// holds the saved values.
        /// </summary>
        public BACNetExplorerConfig ExplorerConfig
        {
            get
            {
                return _config;
            }
        }

        private BACNetExplorerConfig _config;
        #endregion Properties


        #region Constructor

        /// <summary>
        /// isRouter only changes the MSTP title text, and only when the config mode is MSTP; the
        /// single &amp; evaluates both operands but gives the same result as &amp;&amp;.
        /// </summary>
        public frmAdvDiscoverBACnet(BACNetExplorerConfig explorerConfig, bool isRouter = false)
        {
            Owner = (Form)Program.GetMainForm();
            _config = explorerConfig;

            InitializeComponent();

            if (_config.mode == BacnetExplorerMode.MSTP & isRouter)
                l_mstpTitle.Text = Resources.discoverAdv_routerTitle;

            JalvirixAnalytics.TrackScreen(Name);
        }

        #endregion Constructor



        #region EventHandlers

        #region Main form

        /// <summary>
        /// The order matters: controls are filled from the config before the change handlers are
        /// attached, so filling them does not mark the form as modified.
        /// </summary>
        private void frmAdvDiscoverBACnet_Load(object sender, EventArgs e)
        {
            //Set Tab Oder
            TabOrderManager tom = new TabOrderManager(this); //Tab -> Navigates down the TabOrder
            tom.SetTabOrder();                               //Shift + Tab -> goes up

            //Set tooltips
            SetCustomTooltips();

            // Load current config parameters to the controls
            LoadConfigParameters(_config);

            //Events Input Controls
            CommonUtils.EventsChangedOnForm(this, InputControls_OnChange);
            // Guarantees the dialog opens as unmodified whatever happened during setup.
            formModified = false;
        }

        private void frmAdvDiscoverBACnet_KeyDown(object sender, KeyEventArgs e)
        {
            // The designer sets KeyPreview, so the form sees Escape even when an input control has
            // focus.
            if (e.KeyData == Keys.Escape)
            {
                if (formModified)
                {
                    // With unsaved edits the user must confirm; choosing Cancel in the message box
                    // keeps the dialog open.
                    DialogResult dialogResult = MetroMessageBox.Show(TopLevelControl, Resources.message_closeForm, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                    if (dialogResult == DialogResult.OK)
                    {
                        // The cancel handler ignores its arguments, so passing nulls is enough.
                        b_cancel_Click(null, null);
                    }
                }
                else
                    b_cancel_Click(null, null);
            }
        }
        #endregion Main form

        #region Button bar
        private void b_save_Click(object sender, EventArgs e)
        {
            // The config is written before DialogResult is set, so it is up to date when the
            // caller's ShowDialog returns OK.
            SaveChanges();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion Button bar

        #region TextBox (NumericUpDownEx) requiered validation

        private void InputControls_OnChange(object sender, EventArgs e)
        {
            formModified = true;
        }
        #endregion TextBox (NumericUpDownEx) requiered validation

        #endregion EventHandlers
        private void cb_ipEnableMasters_CheckedChanged(object sender, EventArgs e)
        {
            p_ipMSTPMasters.Visible = cb_ipEnableMasters.Checked;
        }

        private void cb_mstpEnableSlaves_CheckedChanged(object sender, EventArgs e)
        {
            p_mstpSlaves.Visible = cb_mstpEnableSlaves.Checked;
        }



        /// <summary>
        /// The parameter shadows the field of the same name; Load passes the field, so both refer
        /// to the same object.
        /// </summary>
        private void LoadConfigParameters(BACNetExplorerConfig _config)
        {
            //IP tab
            nb_IPscanStart.Value = _config.IpStartInstance;
            nb_IPscanEnd.Value = _config.IpEndInstance;
            nb_IPstep.Value = _config.IpStep;
            nb_IPtimeout.Value = _config.IpTout;
            // Setting Checked raises CheckedChanged when the value differs from the designer's
            // unchecked default, which shows or hides the matching sub-panel.
            cb_ipEnableMasters.Checked = _config.IpScanMSTPSlaves;
            nb_netNumber.Value = _config.IpMSTPnetNumber;
            nb_ipMACStart.Value = _config.IpSlavesStartMAC;
            nb_ipMACEnd.Value = _config.IpSlavesEndMAC;
            nb_ipMACTout.Value = _config.IpSlavesTout;

            //MSTP tab
            nb_mstpStart.Value = _config.MstpStartInstance;
            nb_mstpEnd.Value = _config.MstpEndInstance;
            nb_mstpStep.Value = _config.MstpStep;
            nb_mstpTout.Value = _config.MstpTout;
            cb_mstpEnableSlaves.Checked = _config.MstpEnableSlaves;
            nb_mstpMACStart.Value = _config.MstpSlavesStartMAC;
            nb_mstpMACEnd.Value = _config.MstpSlavesEndMAC;
            nb_mstpSlaveTout.Value = _config.MstpSlavesTout;

            // Only the panel for the current mode stays visible, and the form shrinks by the
            // hidden panel's height. For example, if p_mstp is 200 pixels tall, an IP-mode dialog
            // loses 200 pixels. Values for both modes are still loaded.
            if (_config.mode == BacnetExplorerMode.IP)
            {
                p_mstp.Visible = false;
                Height -= p_mstp.Height;
            }
            else
            {
                p_ip.Visible = false;
                Height -= p_ip.Height;
            }

        }

        /// <summary>
        /// These calls replace the tooltips the designer loaded from the form resources with
        /// strings from the application resources.
        /// </summary>
        private void SetCustomTooltips()
        {
            tt_advDiscoverBACnet.SetToolTip(nb_IPscanStart, Resources.tooltip_bacdisc_nb_IPscanStart);
            tt_advDiscoverBACnet.SetToolTip(nb_IPscanEnd, Resources.tooltip_bacdisc_nb_IPscanEnd);
            tt_advDiscoverBACnet.SetToolTip(nb_IPstep, Resources.tooltip_bacdisc_nb_IPstep);
            tt_advDiscoverBACnet.SetToolTip(nb_IPtimeout, Resources.tooltip_bacdisc_nb_IPtimeout);
            tt_advDiscoverBACnet.SetToolTip(cb_ipEnableMasters, Resources.tooltip_bacdisc_cb_ipEnableMasters);
            tt_advDiscoverBACnet.SetToolTip(nb_netNumber, Resources.tooltip_bacdisc_nb_netNumber);
            tt_advDiscoverBACnet.SetToolTip(nb_ipMACStart, Resources.tooltip_bacdisc_nb_ipMACStart);
            tt_advDiscoverBACnet.SetToolTip(nb_ipMACEnd, Resources.tooltip_bacdisc_nb_ipMACEnd);
            tt_advDiscoverBACnet.SetToolTip(nb_ipMACTout, Resources.tooltip_bacdisc_nb_ipMACTout);

            tt_advDiscoverBACnet.SetToolTip(nb_mstpStart, Resources.tooltip_bacdisc_nb_IP_nb_mstpStart);
            tt_advDiscoverBACnet.SetToolTip(nb_mstpEnd, Resources.tooltip_bacdisc_nb_IP_nb_mstpEnd);
            tt_advDiscoverBACnet.SetToolTip(nb_mstpStep, Resources.tooltip_bacdisc_nb_IP_nb_mstpStep);
            tt_advDiscoverBACnet.SetToolTip(nb_mstpTout, Resources.tooltip_bacdisc_nb_IP_nb_mstpTout);
            tt_advDiscoverBACnet.SetToolTip(cb_mstpEnableSlaves, Resources.tooltip_bacdisc_nb_IP_cb_mstpEnableSlaves);
            tt_advDiscoverBACnet.SetToolTip(nb_mstpMACStart, Resources.tooltip_bacdisc_nb_IP_nb_mstpMACStart);
            tt_advDiscoverBACnet.SetToolTip(nb_mstpMACEnd, Resources.tooltip_bacdisc_nb_IP_nb_mstpMACEnd);
            tt_advDiscoverBACnet.SetToolTip(nb_mstpSlaveTout, Resources.tooltip_bacdisc_nb_IP_nb_mstpSlaveTout);

            tt_advDiscoverBACnet.SetToolTip(b_save, Resources.tooltip_b_save);
            tt_advDiscoverBACnet.SetToolTip(b_cancel, Resources.tooltip_b_cancel);
        }

        /// <summary>
        /// All IP and MSTP fields are written regardless of mode, so the hidden panel's values go
        /// back unchanged. Each decimal is cast to int, which drops any fractional part.
        /// </summary>
        private void SaveChanges()
        {
            //ip
            _config.IpStartInstance = (int)nb_IPscanStart.Value;
            _config.IpEndInstance = (int)nb_IPscanEnd.Value;
            _config.IpStep = (int)nb_IPstep.Value;
            _config.IpTout = (int)nb_IPtimeout.Value;
            _config.IpScanMSTPSlaves = cb_ipEnableMasters.Checked;
            _config.IpMSTPnetNumber = (int)nb_netNumber.Value;
            _config.IpSlavesStartMAC = (int)nb_ipMACStart.Value;
            _config.IpSlavesEndMAC = (int)nb_ipMACEnd.Value;
            _config.IpSlavesTout = (int)nb_ipMACTout.Value;
            //mstp
            _config.MstpStartInstance = (int)nb_mstpStart.Value;
            _config.MstpEndInstance = (int)nb_mstpEnd.Value;
            _config.MstpStep = (int)nb_mstpStep.Value;
            _config.MstpTout = (int)nb_mstpTout.Value;
            _config.MstpEnableSlaves = cb_mstpEnableSlaves.Checked;
            _config.MstpSlavesStartMAC = (int)nb_mstpMACStart.Value;
            _config.MstpSlavesEndMAC = (int)nb_mstpMACEnd.Value;
            _config.MstpSlavesTout = (int)nb_mstpSlaveTout.Value;
        }
    }
}
