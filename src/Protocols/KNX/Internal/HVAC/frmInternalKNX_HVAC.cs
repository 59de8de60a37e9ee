/*
 * A configuration form for a KNX HVAC node that turns its checkboxes and combo boxes into
 * configuration objects and hands them out through events. InitializeComponent ties each control
 * group to one handler: operating mode, temperature sensor, fan speed or vane position. That
 * handler rebuilds the group's whole object from every control in the group, not only the control
 * that changed, and raises the group's event with that object as the sender. The shared
 * autocheckNode flag mutes all four group handlers while it is true. The physical address and the
 * external-address checkbox are handled separately and raise UpdateInfo once they pass validation.
 * Each event is invoked directly, so it needs a subscriber before its controls can fire.
 */
using QuameTix.Properties;
using MetroFramework;
using MetroFramework.Controls;
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuameTix.Protocols.KNX.Internal.HVAC
{
    public partial class frmInternalKNX_HVAC : Form
    {
        /// <summary>
        /// Raised with the original control as the sender. It is not gated by autocheckNode.
        /// </summary>
        public event EventHandler UpdateInfo;
        /// <summary>
        /// For these four events the sender is the freshly built configuration object, not the
        /// form.
        /// </summary>
        public event EventHandler UpdateOpMode;
        public event EventHandler UpdateTempSensor;
        public event EventHandler UpdateFanSpeed;
        public event EventHandler UpdateVanePos;
        /// <summary>
        /// While true, OpMode_Validated, TempSensor_Validated, FanSpeed_Validated and
        /// VanePos_Validated return without raising anything.
        /// </summary>
        public bool autocheckNode;
        /// <summary>
        /// Holds the last value passed to SetVanesPosition and matches the visibility of
        /// p_vanesPosition.
        /// </summary>
        public bool enabled_vanePosition;

        /// <summary>
        /// Tooltips run last. SetToolTip replaces any tooltip a control already has, so these texts
        /// override the resource tooltips set in InitializeComponent.
        /// </summary>
        private void frmInternalKNX_HVAC_Load(object sender, EventArgs e)
        {
            TabOrderManager tabOrderManager = new TabOrderManager(this);
            tabOrderManager.SetTabOrder();

            JalvirixAnalytics.TrackScreen(Name);

            SetCustomTooltips();
        }

        public frmInternalKNX_HVAC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hiding p_vanesPosition also hides every vane control it contains, because they are its
        /// children.
        /// </summary>
        public void SetVanesPosition(bool enabled)
        {
            this.enabled_vanePosition = enabled;
            p_vanesPosition.Visible = this.enabled_vanePosition;
        }

        /// <summary>
        /// Only label16 changes for every mode. The three section labels change only for the
        /// AIRLOUVER modes, and the VANEPOS modes leave them as they are.
        /// </summary>
        public void SetVanesPositionText(KNXVanePositionTextMode textMode)
        {
            switch (textMode)
            {
                case KNXVanePositionTextMode.VANEPOS_AUTO:
                    label16.Text = @Internal_HVAC.Resources.l_vanePosAuto;
                    break;
                case KNXVanePositionTextMode.VANEPOS_STOP:
                    label16.Text = @Internal_HVAC.Resources.l_vanePosStop;
                    break;
                case KNXVanePositionTextMode.VANEPOS_AUTOSWING:
                    label16.Text = @Internal_HVAC.Resources.l_vanePosAutoSwing;                    
                    break;
                case KNXVanePositionTextMode.VANEPOS_STOPSWING:
                    label16.Text = @Internal_HVAC.Resources.l_vanePosStopSwing;
                    break;
                case KNXVanePositionTextMode.AIRLOUVER_AUTO:
                    label16.Text = @Internal_HVAC.Resources.l_airLouverAuto;
                    break;
                case KNXVanePositionTextMode.AIRLOUVER_STOP:
                    label16.Text = @Internal_HVAC.Resources.l_airLouverStop;
                    break;
                case KNXVanePositionTextMode.AIRLOUVER_AUTOSWING:
                    label16.Text = @Internal_HVAC.Resources.l_airLouverAutoSwing;
                    break;
                case KNXVanePositionTextMode.AIRLOUVER_STOPSWING:
                    label16.Text = @Internal_HVAC.Resources.l_airLouverStopSwing;
                    break;
            }

            if (textMode == KNXVanePositionTextMode.AIRLOUVER_AUTO ||
                textMode == KNXVanePositionTextMode.AIRLOUVER_STOP ||
                textMode == KNXVanePositionTextMode.AIRLOUVER_AUTOSWING ||
                textMode == KNXVanePositionTextMode.AIRLOUVER_STOPSWING)
            {
                label14.Text = @Internal_HVAC.Resources.l_airLouverTitle;
                label13.Text = @Internal_HVAC.Resources.l_airLouverDPT;
                label15.Text = @Internal_HVAC.Resources.l_airLouverBits;
            }
        }

        private void SetCustomTooltips()
        {
            tt_external.SetToolTip(tb_physicalAddress, Properties.Resources.tooltip_knxhvac_tb_physicalAddress);
            tt_external.SetToolTip(cb_useExtAddresses, Properties.Resources.tooltip_knxhvac_cb_useExtAddresses);
            tt_external.SetToolTip(cb_opModeBaseDPT, Properties.Resources.tooltip_knxhvac_cb_opModeBaseDPT);
            tt_external.SetToolTip(cb_opModeDPT1001, Properties.Resources.tooltip_knxhvac_cb_opModeDPT1001);
            tt_external.SetToolTip(cb_opModeDPT5001, Properties.Resources.tooltip_knxhvac_cb_opModeDPT5001);
            tt_external.SetToolTip(cb_opModeSetback, Properties.Resources.tooltip_knxhvac_cb_opModeSetback);
            tt_external.SetToolTip(cb_opModeBitControl, Properties.Resources.tooltip_knxhvac_cb_opModeBitControl);
            tt_external.SetToolTip(cb_opModeBitStatus, Properties.Resources.tooltip_knxhvac_cb_opModeBitStatus);
            tt_external.SetToolTip(cb_tempSensorEnabled, Properties.Resources.tooltip_knxhvac_cb_tempSensorEnabled);
            tt_external.SetToolTip(cb_fanSpeedAutoEnabled, Properties.Resources.tooltip_knxhvac_cb_fanSpeedAutoEnabled);
            tt_external.SetToolTip(cb_fanSpeedDPT, Properties.Resources.tooltip_knxhvac_cb_fanSpeedDPT);
            tt_external.SetToolTip(cb_fanSpeedBitControl, Properties.Resources.tooltip_knxhvac_cb_fanSpeedBitControl);
            tt_external.SetToolTip(cb_fanSpeedBitStatus, Properties.Resources.tooltip_knxhvac_cb_fanSpeedBitStatus);
            tt_external.SetToolTip(cb_vanePosAutoEnabled, Properties.Resources.tooltip_knxhvac_cb_vanePosAutoEnabled);
            tt_external.SetToolTip(cb_vanePositionDPT, Properties.Resources.tooltip_knxhvac_cb_vanePositionDPT);
            tt_external.SetToolTip(cb_vanePositionBitControl, Properties.Resources.tooltip_knxhvac_cb_vanePositionBitControl);
            tt_external.SetToolTip(cb_vanePositionBitStatus, Properties.Resources.tooltip_knxhvac_cb_vanePositionBitStatus);
        }

        private void UpdateFormInfo(object sender, EventArgs e)
        {
            UpdateInfo(sender, e);
        }

        /// <summary>
        /// If the address is rejected, e.Cancel keeps focus in the box and stops Validated, so
        /// UpdateInfo is not raised for an invalid address.
        /// </summary>
        private void tb_physicalAddress_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string msg_error = "";
            if (!JalvirixKnx.IsValidKNXPhysicalAddress(((MetroTextBox)sender).Text, out msg_error))
            {
                // The message box is owned by the first open form, not by this form.
                MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], msg_error, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs on CheckedChanged of the five mode checkboxes and on Validated of the base DPT
        /// combo. Any of these sends the complete current operating-mode state.
        /// </summary>
        private void OpMode_Validated(object sender, EventArgs e)
        {
            if (!autocheckNode)
            {
                OperatingMode opMode = new OperatingMode();
                // The combo index is cast straight to the enum, so the item order must match the
                // enum order. With no selection, SelectedIndex is -1 and that value is cast as
                // well.
                opMode.OpmodeDpt = (Base_Dpt_Hvac)this.cb_opModeBaseDPT.SelectedIndex;
                opMode.Dpt5001Enabled = this.cb_opModeDPT5001.Checked;
                opMode.Dpt1100Enabled = this.cb_opModeDPT1001.Checked;
                opMode.BitControlEnabled = this.cb_opModeBitControl.Checked;
                opMode.BitStatusEnabled = this.cb_opModeBitStatus.Checked;
                opMode.EnableSetback = this.cb_opModeSetback.Checked;

                //https://msdn.microsoft.com/library/System.EventHandler.aspx
                UpdateOpMode(opMode, new EventArgs());
            }
        }

        /// <summary>
        /// Wired to both CheckedChanged and Validated, so one click followed by leaving the
        /// checkbox raises UpdateTempSensor twice with the same Enabled value.
        /// </summary>
        private void TempSensor_Validated(object sender, EventArgs e)
        {
            if (!autocheckNode)
            {
                KnxTempSensor tempSensorConf = new KnxTempSensor();
                tempSensorConf.Enabled = this.cb_tempSensorEnabled.Checked;

                UpdateTempSensor(tempSensorConf, new EventArgs());
            }
        }

        /// <summary>
        /// Triggered by the three fan checkboxes and by validation of the fan DPT combo.
        /// </summary>
        private void FanSpeed_Validated(object sender, EventArgs e)
        {
            if (!autocheckNode)
            {
                FanSpeed fanSpeedConf = new FanSpeed();
                fanSpeedConf.AutoEnabled = this.cb_fanSpeedAutoEnabled.Checked;
                fanSpeedConf.BitControlEnabled = this.cb_fanSpeedBitControl.Checked;
                fanSpeedConf.BitStatusEnabled = this.cb_fanSpeedBitStatus.Checked;
                // Same index-to-enum cast as the operating-mode DPT. Item 0 maps to the enum's
                // zero value, item 1 to the next.
                fanSpeedConf.DptValue = (DptFanSpeed)this.cb_fanSpeedDPT.SelectedIndex;

                UpdateFanSpeed(fanSpeedConf, new EventArgs());
            }
        }

        /// <summary>
        /// Still raises the event when p_vanesPosition is hidden, because nothing here checks
        /// enabled_vanePosition.
        /// </summary>
        private void VanePos_Validated(object sender, EventArgs e)
        {
            if (!autocheckNode)
            {
                VanePosition vanePosConf = new VanePosition();
                vanePosConf.AutoEnabled = this.cb_vanePosAutoEnabled.Checked;
                vanePosConf.BitControlEnabled = this.cb_vanePositionBitControl.Checked;
                vanePosConf.BitStatusEnabled = this.cb_vanePositionBitStatus.Checked;
                // The index cast assumes the two combo items follow the DptVanePosition order.
                vanePosConf.DptValue = (DptVanePosition)this.cb_vanePositionDPT.SelectedIndex;

                UpdateVanePos(vanePosConf, new EventArgs());
            }
        }
    }
}
