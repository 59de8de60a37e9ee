/*
 * Runs a modal dialog that picks a new short address for one device or marks it disabled. The
 * constructor stores the old address, the scanned device list and the disable-only flag. Load
 * fills the label and number box from them. Save writes the public newAddress field and closes
 * with OK, unless the scanned list already holds that address. The caller should read newAddress
 * only after an OK result, since Cancel and Escape leave it unset.
 */
using System;
using System.Collections.Generic;
using QuameTix.Properties;
using MetroFramework;
using Timer = System.Timers.Timer;
using System.Timers;
using System.Windows.Forms;

namespace QuameTix.Protocols.DALI.External
{
    public partial class frmChgAddress : MetroFramework.Forms.MetroForm
    {
        int _oldAddress;
        List<DaliScannedECG> _scannedDevices;
        bool _onlydisable;
        /// <summary>
        /// Set only on the Save path: 255 when the disable box is checked, otherwise the number box
        /// value, which the designer caps at 63.
        /// </summary>
        public int newAddress;

        /// <summary>
        /// Owner is set before InitializeComponent. The device list is kept by reference, so
        /// entries the caller changes before Save are what the duplicate check sees.
        /// </summary>
        public frmChgAddress(int oldAddress, List<DaliScannedECG> devices, bool onlyDisable)
        {
            Owner = Program.GetMainForm();
            _oldAddress = oldAddress;
            _scannedDevices = devices;
            _onlydisable = onlyDisable;
            InitializeComponent();
            JalvirixAnalytics.TrackScreen(Name);
        }

        private void SetCustomTooltips()
        {
            tt_chgAddress.SetToolTip(b_save, Resources.tooltip_b_save);
            tt_chgAddress.SetToolTip(b_cancel, Resources.tooltip_b_cancel);

            tt_chgAddress.SetToolTip(cb_disableSA, Resources.tooltip_dali_cb_disableSA);
            tt_chgAddress.SetToolTip(nb_shortAddress, Resources.tooltip_dali_nb_shortAddress);
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void b_save_Click(object sender, EventArgs e)
        {
            if (cb_disableSA.Checked)
            {
                // With the box checked, 255 is returned whatever the number box holds. The
                // duplicate check below skips this value.
                newAddress = 255;
            }
            else
            {
                // Value is a decimal, so it is cast here. For example, choosing 12 while a scanned
                // device has ShortAddress 12 leads to the message below instead of OK.
                newAddress = (int)nb_shortAddress.Value;
            }

            // Any scanned device already holding the chosen value, 255 excepted, blocks saving and
            // leaves the dialog open.
            if (newAddress != 255 && _scannedDevices.FindIndex(x => x.ShortAddress == newAddress) != -1)
            {
                // The message is owned by the first open form, and no DialogResult is set, so the
                // user can pick another address.
                MetroMessageBox.Show(Application.OpenForms[0], "Short Address already in use", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The number box is greyed out while the disable box is checked, because its value is
        /// ignored on Save then.
        /// </summary>
        private void cb_disableSA_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_disableSA.Checked)
            {
                nb_shortAddress.Enabled = false;
            }
            else
            {
                nb_shortAddress.Enabled = true;
            }
        }

        private void frmChgAddress_Load(object sender, EventArgs e)
        {
            TabOrderManager tom = new TabOrderManager(this);
            tom.SetTabOrder();

            // -1 means the device has no current address. The box then starts at the value
            // JalvirixDali.GetMinAddress gives for the scanned list.
            if (_oldAddress == -1)
            {
                l_oldAddress.Text = "-";

                JalvirixDali.GetMinAddress(_scannedDevices, out int val, 0);
                nb_shortAddress.Value = val;
            }
            else
            {
                l_oldAddress.Text = _oldAddress.ToString();
                // A device that already has an address starts the box at that same address.
                nb_shortAddress.Value = _oldAddress;
            }

            // This runs after the branches above, so it overrides their box value. Setting Checked
            // also fires CheckedChanged. With the checkbox locked, Save can only return 255.
            if (_onlydisable)
            {
                nb_shortAddress.Value = 0;
                nb_shortAddress.Enabled = false;
                cb_disableSA.Checked = true;
                cb_disableSA.Enabled = false;
            }

            // Called last so these tooltips replace the ones the designer loaded from resources
            // for the same four controls.
            SetCustomTooltips();
        }

        /// <summary>
        /// KeyPreview is on in the designer, so Escape reaches the form even when a child control
        /// has focus. Shift+Escape and other modified keys are ignored.
        /// </summary>
        private void frmChgAddress_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Escape) && (e.Modifiers == 0))
            {
                b_cancel_Click(null, null);
            }
        }
    }
}
