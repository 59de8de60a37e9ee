using QuameTix.JalvirixUtils;
using System;

namespace QuameTix.Protocols.BAC.Internal
{
    public partial class InternalBacNet : InternalProtocol
    {
        #region metmodos

        internal bool CheckBACnetDescriptionLimitation(out string errorMessage)
        {
            foreach (var obj in EnabledBacObjects)
            {
                // Truncating to the byte limit and comparing with the original flags any
                // description that does not fit; only enabled objects are checked.
                if (TypeUtils.GetStringWithTruncate(obj.Description, MAX_TOTAL_BYTES_DESCRIPTION) != obj.Description)
                {
                    // ConfigID is shown one-based in the message.
                    errorMessage = string.Format(Resources.message_description_invalidLength, obj.ConfigID + 1, MAX_TOTAL_BYTES_DESCRIPTION);
                    return false;
                }
            }

            errorMessage = "";
            return true;
        }

        /// <summary>
        /// A null object list counts as no object enabled.
        /// </summary>
        internal bool CheckMinimumObjectEnabled()
        {
            if (BacObjects != null)
            {
                if (BacObjects.Exists(x => x.Active))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// A device acting as BBMD cannot use DHCP, so this combination is rejected.
        /// </summary>
        internal bool CheckBacNetParams(bool isDHCP)
        {
            if (IsBBMD && isDHCP)
            {
                return false;
            }

            return true;
        }

        public override void LoadFormOptions(System.Windows.Forms.Form internalForm)
        {
            frmInternalBacnet formBacnet = (frmInternalBacnet)internalForm;
            // The flag stays set while controls are filled so the form can tell loading apart from
            // user edits; it must be cleared at the end.
            formBacnet.isLoadingParams = true;

            formBacnet.tb_deviceName.Text = DeviceName;
            formBacnet.tb_pwd.Text = Password;
            formBacnet.tb_devInstance.Text = DeviceInstance.ToString();
            formBacnet.tb_udpPort.Text = UdpPort.ToString();

            // Foreign device takes precedence over BBMD when both are set; combo index 0 means
            // neither role.
            if (IsForeignDevice)
            {
                formBacnet.cb_networkRole.SelectedIndex = 1;
            }
            else if (IsBBMD)
            {
                formBacnet.cb_networkRole.SelectedIndex = 2;
            }
            else
            {
                formBacnet.cb_networkRole.SelectedIndex = 0;
            }

            formBacnet.tb_bbmdIP.Text = BbmdIP;
            formBacnet.tb_registrationTTL.Text = RegistrationTTL.ToString();

            var bdtRows = CreateBDTRows();
            formBacnet.dgv_bdt.Rows.Clear();
            foreach (var row in bdtRows)
            {
                formBacnet.dgv_bdt.Rows.Add(row);
            }

            formBacnet.cb_isntanceMode.SelectedIndex = (int)InstanceMode;
            formBacnet._instanceMode = (int)InstanceMode;

            formBacnet.nb_maxMasters.Value = MaxMasters;
            formBacnet.nb_maxFrames.Value = MaxInfoFrames;
            formBacnet.nb_macAddress.Value = MacAddress;
            formBacnet.cb_baudrate.SelectedIndex = Baudrate;

            // With MS/TP unavailable the media is forced to IP, which also changes the model
            // value.
            if (MstpDisabled)
            {
                formBacnet.rb_MSTP.Visible = false;
                Media = true;
            }

            if (Media)
            {
                formBacnet.rb_MSTP.Checked = false;
                formBacnet.rb_IP.Checked = true;
                formBacnet.p_IP.Visible = true;
                formBacnet.p_MSTP.Visible = false;
            }
            else
            {
                formBacnet.rb_MSTP.Checked = true;
                formBacnet.rb_IP.Checked = false;
                formBacnet.p_MSTP.Visible = true;
                formBacnet.p_IP.Visible = false;

                // Only one panel is visible at a time, so the MS/TP panel takes the IP panel's
                // position.
                formBacnet.p_MSTP.Location = formBacnet.p_IP.Location;
            }

            formBacnet.isLoadingParams = false;
        }

        public bool HasAdvancedFunctioanlity()
        {
            if (Calendars.Count > 0)
                return true;
            if (Schedules.Count > 0)
                return true;
            if (TrendLogs.Count > 0)
                return true;
            if (NcList.Count > 0)
                return true;
            if (Calendars.Count > 0)
                return true;

            return false;
        }

        internal void UpdateBDTValues(System.Windows.Forms.DataGridView dgv)
        {
            // The table is rebuilt from the grid, so the grid order becomes the table order.
            BdtTable.Clear();
            foreach (System.Windows.Forms.DataGridViewRow row in dgv.Rows)
            {
                BacBDTObject bdtObj = new BacBDTObject();
                // The cast assumes the first column always holds a bool; an empty cell would
                // throw.
                bdtObj.Enabled = (bool)row.Cells[0].Value;
                bdtObj.Ip = row.Cells[1].Value != null ? (string)row.Cells[1].Value.ToString() : "";
                // An empty port cell becomes 0.
                bdtObj.Port = Convert.ToInt32(row.Cells[2].Value != null ? row.Cells[2].Value.ToString() : "0");
                bdtObj.Mask = row.Cells[3].Value != null ? (string)row.Cells[3].Value.ToString() : "";
                bdtObj.Description = row.Cells[4].Value != null ? (string)row.Cells[4].Value.ToString() : "";

                // The first row read from the grid is always marked as the fixed entry.
                if (BdtTable.Count == 0)
                    bdtObj.FixedBDT = true;

                BdtTable.Add(bdtObj);
            }
        }
        #endregion
    }
}
