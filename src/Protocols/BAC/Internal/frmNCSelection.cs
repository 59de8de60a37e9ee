/*
 * Shows a modal dialog that edits the notification-class settings held in a BACnet server object's
 * NcConfig. The constructor stores the object and the list of notification classes. Load then
 * shows the panel for the object's type, sets numeric limits, fills the combo box in list order
 * and copies NcConfig into the controls. Save copies the controls back into the same NcConfig in
 * place, runs a type check and closes with OK. The menu behind the event-enable box packs three
 * check states into the top three bits of an 8-bit value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using QuameTix.Protocols.BAC.Internal;
using QuameTix.JalvirixUtils;
using QuameTix;
using QuameTix.Properties;
using MetroFramework;
using MetroFramework.Forms;

namespace QuameTix.Protocols.BAC.Internal
{
    public partial class frmNCSelection : MetroForm
    {

        #region instance fields
        /// <summary>
        /// Set by InputControls_OnChange and cleared at the end of Load; only the Escape handler
        /// reads it, to decide whether to ask before closing.
        /// </summary>
        private bool formModified;
        /// <summary>
        /// The caller's own object: every save writes into its NcConfig directly, and
        /// ModifiedObject hands back this same reference.
        /// </summary>
        private BACNetSrvObject _modifyObject;
        /// <summary>
        /// Combo item i stands for currentNC[i], because FillNCComboBox adds one item per element
        /// in list order; load and save both map indices through this list.
        /// </summary>
        private List<NotificationClassObject> currentNC;
        public List<int> deletedNC;
        /// <summary>
        /// One-shot flag: a menu item click sets it, and the next Closing of mc_eventEnable
        /// consumes it.
        /// </summary>
        private bool hasChanged;

        #endregion

        #region constructor
        public frmNCSelection(BACNetSrvObject bacObject, List<NotificationClassObject> ncObjects)
        {
            this.Owner = Program.GetMainForm(null);
            this._modifyObject = bacObject;
            this.currentNC = ncObjects;

            this.InitializeComponent();
            // Runs after InitializeComponent because that is where Name is assigned.
            JalvirixAnalytics.TrackScreen(this.Name);
        }
        #endregion

        public BACNetSrvObject ModifiedObject => this._modifyObject;

        #region Methods

        /// <summary>
        /// The order matters: limits must be set before LoadObjectInformation assigns stored
        /// values, and the combo must be filled before an index is selected. Change tracking is
        /// hooked only after loading, and formModified is then cleared, so the dialog opens
        /// unmodified.
        /// </summary>
        private void frmNCSelection_Load(object sender, EventArgs e)
        {
            TabOrderManager tabOrderManager = new TabOrderManager(this);
            tabOrderManager.SetTabOrder();
            this.SetCustomTooltips();
            // Runs after SetCustomTooltips, so the binary-output tooltips set in there replace the
            // generic ones.
            this.ArrangeBacTypeControls(this._modifyObject.TypeIndex);
            this.SetControlsLimits();
            this.FillNCComboBox();
            this.LoadObjectInformation();
            CommonUtils.EventsChangedOnForm(this, this.InputControls_OnChange);
            formModified = false;
        }

        /// <summary>
        /// Replaces the designer limits. Without this, a stored HighLimit of 5000 would exceed the
        /// designer maximum of 1000 on nb_highLimit. Analog boxes get the full decimal range; the
        /// feedback box is limited to 1..StatesCount.
        /// </summary>
        private void SetControlsLimits()
        {
            //Notidication Delay/Time
            nb_timeDelay.Minimum = 0;
            nb_timeDelay.Maximum = 65535;
            //Analog value limits
            nb_highLimit.Minimum = decimal.MinValue;
            nb_highLimit.Maximum = decimal.MaxValue;
            nb_lowLimit.Minimum = decimal.MinValue;
            nb_lowLimit.Maximum = decimal.MaxValue;
            nb_deadband.Minimum = decimal.MinValue;
            nb_deadband.Maximum = decimal.MaxValue;
            //Multi feedback value
            nb_multiFeedbackValue.Minimum = 1;
            nb_multiFeedbackValue.Maximum = _modifyObject.StatesCount;

            // Clamps the stored value itself, not just the control, so a FeedbackValue of 7 on an
            // object with 4 states becomes 4 in NcConfig before it is loaded.
            if (_modifyObject.NcConfig.FeedbackValue > nb_multiFeedbackValue.Maximum)
            {
                _modifyObject.NcConfig.FeedbackValue = (int)nb_multiFeedbackValue.Maximum;
            }
        }

        private void SetCustomTooltips()
        {
            this.tt_ncSelection.SetToolTip(cb_nc, Resources.tt_NCSel_cb_nc);
            this.tt_ncSelection.SetToolTip(rb_alarm, Resources.tt_NCSel_rb_alarm);
            this.tt_ncSelection.SetToolTip(rb_event, Resources.tt_NCSel_rb_alarm);
            this.tt_ncSelection.SetToolTip(nb_timeDelay, Resources.tt_NCSel_nb_timeDelay);
            this.tt_ncSelection.SetToolTip(tb_eventEnable, Resources.tt_NCSel_tb_eventEnable);
            this.tt_ncSelection.SetToolTip(nb_highLimit, Resources.tt_NCSel_nb_highLimit);
            this.tt_ncSelection.SetToolTip(nb_lowLimit, Resources.tt_NCSel_nb_lowLimit);
            this.tt_ncSelection.SetToolTip(nb_deadband, Resources.tt_NCSel_nb_deadband);
            this.tt_ncSelection.SetToolTip(nb_multiFeedbackValue, Resources.tt_NCSel_nb_multiFeedbackValue);
            this.tt_ncSelection.SetToolTip(rb_alarmValueActive, Resources.tt_NCSel_rb_alarmValueActive);
            this.tt_ncSelection.SetToolTip(rb_alarmValueInactive, Resources.tt_NCSel_rb_alarmValueActive);
            this.tt_ncSelection.SetToolTip(tb_alarmValueLUT, Resources.tt_NCSel_tb_alarmValueLUT);
            this.tt_ncSelection.SetToolTip(tb_faultValue, Resources.tt_NCSel_tb_faultValueLUT);
            this.tt_ncSelection.SetToolTip(b_save, Properties.Resources.tooltip_b_save);
            this.tt_ncSelection.SetToolTip(b_cancel, Properties.Resources.tooltip_b_cancel);
        }

        /// <summary>
        /// Copies NcConfig into the controls. A NotificationIndex of -1 means no class is assigned.
        /// </summary>
        private void LoadObjectInformation()
        {
            if (_modifyObject.NcConfig.NotificationIndex != -1)
            {
                // FindIndex returns -1 when no class has that instance number, which leaves the
                // combo with no selection.
                cb_nc.SelectedIndex = currentNC.FindIndex(x =>
                    x.BacInstance == _modifyObject.NcConfig.NotificationIndex);
            }
            else
            {
                // Checking this raises cb_emptyNC_CheckedChanged, which disables every
                // notification control.
                cb_emptyNC.Checked = true;
            }

            rb_event.Checked = _modifyObject.NcConfig.IsEvent;
            nb_timeDelay.Value = _modifyObject.NcConfig.NotificationTimeDelay;
            tb_eventEnable.Text = _modifyObject.NcConfig.EventEnabled.ToString();
            this.SetEventEnableContextMenuElements(_modifyObject.NcConfig.EventEnabled);
            // The check boxes are inverted: checked means the limit is disabled. Their
            // CheckedChanged handlers and SaveNCParameters use the same inversion.
            cb_highLimitEnabled.Checked = !_modifyObject.NcConfig.HighLimitEnabled;
            cb_lowLimitEnabled.Checked = !_modifyObject.NcConfig.LowLimitEnabled;
            nb_highLimit.Value = (decimal)_modifyObject.NcConfig.HighLimit;
            nb_lowLimit.Value = (decimal)_modifyObject.NcConfig.LowLimit;
            nb_deadband.Value = (decimal)_modifyObject.NcConfig.DeadBand;

            if (_modifyObject.NcConfig.AlarmValueActive)
            {
                rb_alarmValueActive.Checked = true;
            }
            else
            {
                rb_alarmValueInactive.Checked = true;
            }

            tb_alarmValueLUT.Text = this.GetStringFromAlarmValues(_modifyObject.NcConfig.AlarmValues);
            tb_faultValue.Text = this.GetStringFromAlarmValues(_modifyObject.NcConfig.FaultValues);

            // A zero or negative FeedbackValue leaves the feedback box at its current value.
            if (_modifyObject.NcConfig.FeedbackValue > 0)
            {
                nb_multiFeedbackValue.Value = _modifyObject.NcConfig.FeedbackValue;
            }
        }

        /// <summary>
        /// Maps bits to menu items from the left of the zero-padded binary text. For example, 160
        /// gives "10100000": off-normal and normal are checked, fault is not. Above 255 the text is
        /// longer than 8 characters, so index 0 is no longer bit 7.
        /// </summary>
        private void SetEventEnableContextMenuElements(int eventEnable)
        {
            string binaryString = Convert.ToString(eventEnable, 2).PadLeft(8, '0');
            if (binaryString[0] == '1')
            {
                tsmi_offNormal.Checked = true;
            }
            else
            {
                tsmi_offNormal.Checked = false;
            }

            if (binaryString[1] == '1')
            {
                tsmi_fault.Checked = true;
            }
            else
            {
                tsmi_fault.Checked = false;
            }

            if (binaryString[2] == '1')
            {
                tsmi_normal.Checked = true;
            }
            else
            {
                tsmi_normal.Checked = false;
            }
        }

        /// <summary>
        /// Joins the values in decimal with ';', so [1, 3, 5] gives "1;3;5" and an empty list gives
        /// "". A null list throws inside the try, which is logged, and the method returns null.
        /// </summary>
        private string GetStringFromAlarmValues(List<int> alarmValues)
        {
            try
            {
                string hexString = "";
                bool firstElement = true;

                foreach (var value in alarmValues)
                {
                    if (firstElement)
                    {
                        hexString = value.ToString();
                        firstElement = false;
                    }
                    else
                    {
                        hexString = hexString + ";" + value.ToString();
                    }
                }

                return hexString;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return null;
            }
        }

        /// <summary>
        /// All panels share p_analog's position. Every non-analog panel is moved onto it, so only
        /// the one made visible here occupies that spot.
        /// </summary>
        private void ArrangeBacTypeControls(BacnetType type)
        {
            if (type == BacnetType.AI || type == BacnetType.AO || type == BacnetType.AV)
            {
                p_analog.Visible = true;
            }
            else if (type == BacnetType.BI || type == BacnetType.BO || type == BacnetType.BV)
            {
                p_binary.Visible = true;
                p_binary.Location = p_analog.Location;

                if (type == BacnetType.BO)
                {
                    // For binary outputs the same two radio buttons are relabelled as a feedback
                    // value.
                    l_binaryAlValue.Text = Properties.Resources.bacnet_feedbackValue;
                    this.tt_ncSelection.SetToolTip(this.rb_alarmValueActive, Resources.tt_NCSel_rb_binaryFeedbackValue);
                    this.tt_ncSelection.SetToolTip(this.rb_alarmValueInactive, Resources.tt_NCSel_rb_binaryFeedbackValue);
                }
            }
            else if (type == BacnetType.MO)
            {
                p_multistateOutput.Visible = true;
                p_multistateOutput.Location = p_analog.Location;
            }
            else
            {
                // Reached by every type not matched above, including MI and MV.
                p_multistate.Visible = true;
                p_multistate.Location = p_analog.Location;
            }
        }

        private void FillNCComboBox()
        {
            foreach (var nc in currentNC)
            {
                cb_nc.Items.Add(nc.Name + " (" + nc.BacInstance + ")");
            }
        }
        #endregion

        #region Events
        private void InputControls_OnChange(object sender, EventArgs e)
        {
            formModified = true;
        }
        /// <summary>
        /// The values are written into NcConfig before the check runs. When the check fails, the
        /// object already holds them, and the dialog stays open.
        /// </summary>
        private void b_save_Click(object sender, EventArgs e)
        {
            this.SaveNCParameters();

            string message;
            if (!this.CheckNCConfiguration(out message))
            {
                MetroMessageBox.Show(Application.OpenForms[0], message, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Only MI and MV are checked: their AlarmValues must hold at least one entry. Every other
        /// type passes with an empty message.
        /// </summary>
        private bool CheckNCConfiguration(out string checkMessage)
        {
            BacnetType boxObjectType = _modifyObject.TypeIndex;

            if (boxObjectType == BacnetType.MI || boxObjectType == BacnetType.MV)
            {
                if (_modifyObject.NcConfig.AlarmValues.Count == 0)
                {
                    checkMessage = "Alarm Value LUT must be filled with at least 1 value";
                    return false;
                }
            }

            checkMessage = "";
            return true;
        }

        /// <summary>
        /// When no class is chosen, only NotificationIndex is reset to -1, and the other NcConfig
        /// fields keep their previous values.
        /// </summary>
        private void SaveNCParameters()
        {
            if (cb_emptyNC.Checked || cb_nc.SelectedIndex < 0)
            {
                _modifyObject.NcConfig.NotificationIndex = -1;
            }
            else
            {
                _modifyObject.NcConfig.NotificationIndex = currentNC[cb_nc.SelectedIndex].BacInstance;
                _modifyObject.NcConfig.IsEvent = rb_event.Checked;
                // The text is always an integer written by LoadObjectInformation or
                // mc_eventEnable_ItemClicked, since the box is read-only.
                _modifyObject.NcConfig.EventEnabled = Convert.ToInt32(tb_eventEnable.Text);
                _modifyObject.NcConfig.NotificationTimeDelay = (int)nb_timeDelay.Value;
                _modifyObject.NcConfig.HighLimit = (float)nb_highLimit.Value;
                _modifyObject.NcConfig.LowLimit = (float)nb_lowLimit.Value;
                _modifyObject.NcConfig.HighLimitEnabled = !cb_highLimitEnabled.Checked;
                _modifyObject.NcConfig.LowLimitEnabled = !cb_lowLimitEnabled.Checked;
                _modifyObject.NcConfig.DeadBand = (float)nb_deadband.Value;
                _modifyObject.NcConfig.AlarmValueActive = rb_alarmValueActive.Checked;

                List<int> alarmValues;
                // If parsing fails, the previous AlarmValues list is kept. The same holds for
                // FaultValues below.
                if (JalvirixBACnet.ParseAlarmValuesFromString(tb_alarmValueLUT.Text, out alarmValues))
                {
                    _modifyObject.NcConfig.AlarmValues = alarmValues;
                }

                List<int> faultValues;
                if (JalvirixBACnet.ParseAlarmValuesFromString(tb_faultValue.Text, out faultValues))
                {
                    _modifyObject.NcConfig.FaultValues = faultValues;
                }

                _modifyObject.NcConfig.FeedbackValue = (int)nb_multiFeedbackValue.Value;
            }
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void cb_highLimitEnabled_CheckedChanged(object sender, EventArgs e)
        {
            nb_highLimit.Enabled = !cb_highLimitEnabled.Checked;
        }

        private void cb_lowLimitEnabled_CheckedChanged(object sender, EventArgs e)
        {
            nb_lowLimit.Enabled = !cb_lowLimitEnabled.Checked;
        }

        /// <summary>
        /// Unchecking is refused when no notification classes exist: after the message, re-checking
        /// raises this handler again and takes the disable branch.
        /// </summary>
        private void cb_emptyNC_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_emptyNC.Checked)
            {
                cb_nc.Enabled = false;
                rb_alarm.Enabled = false;
                rb_event.Enabled = false;
                nb_timeDelay.Enabled = false;
                tb_eventEnable.Enabled = false;
                p_binary.Enabled = false;
                p_analog.Enabled = false;
                p_multistate.Enabled = false;
                p_multistateOutput.Enabled = false;
            }
            else
            {
                if (cb_nc.Items.Count > 0)
                {
                    cb_nc.Enabled = true;
                    // Selects the first class so that a later save has a valid index into
                    // currentNC.
                    cb_nc.SelectedIndex = 0;
                    cb_nc.Text = "";
                    // Written to the object immediately, not only on save.
                    _modifyObject.NcConfig.NotificationIndex = -1;
                    rb_alarm.Enabled = true;
                    rb_event.Enabled = true;
                    nb_timeDelay.Enabled = true;
                    tb_eventEnable.Enabled = true;

                    p_binary.Enabled = true;
                    p_analog.Enabled = true;
                    p_multistate.Enabled = true;
                    p_multistateOutput.Enabled = true;
                }
                else
                {
                    MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_bac_ncEmpty, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    cb_emptyNC.Checked = true;
                }
            }
        }

        private void tb_eventEnable_Click(object sender, EventArgs e)
        {
            this.mc_eventEnable.Show(Cursor.Position);
        }

        /// <summary>
        /// Rebuilds the bit text from the three items, with bits 3 to 7 always 0. The clicked
        /// item's Checked is read as its state before CheckOnClick toggles it, so its inverse is
        /// written; the other items keep their current state.
        /// </summary>
        private void mc_eventEnable_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            tb_eventEnable.Text = "";
            hasChanged = true;
            var item = (ToolStripMenuItem)e.ClickedItem;
            char[] eventEnable = { '0', '0', '0', '0', '0', '0', '0', '0' };

            if (item == tsmi_offNormal)
            {
                if (!tsmi_offNormal.Checked)
                {
                    eventEnable[0] = '1';
                }
            }
            else
            {
                if (tsmi_offNormal.Checked)
                {
                    eventEnable[0] = '1';
                }
            }

            if (item == tsmi_fault)
            {
                if (!tsmi_fault.Checked)
                {
                    eventEnable[1] = '1';
                }
            }
            else
            {
                if (tsmi_fault.Checked)
                {
                    eventEnable[1] = '1';
                }
            }

            if (item == tsmi_normal)
            {
                if (!tsmi_normal.Checked)
                {
                    eventEnable[2] = '1';
                }
            }
            else
            {
                if (tsmi_normal.Checked)
                {
                    eventEnable[2] = '1';
                }
            }

            string binaryString = new string(eventEnable);
            // For example, off-normal plus normal gives "10100000", which is 160.
            tb_eventEnable.Text = Convert.ToInt32(binaryString, 2).ToString();
        }

        /// <summary>
        /// Cancels the one close that follows an item click, so the menu stays open for further
        /// toggles. The next close request, such as clicking elsewhere, goes through.
        /// </summary>
        private void mc_eventEnable_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (hasChanged)
            {
                hasChanged = false;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Only checks that the text parses; the parsed list is discarded here and parsed again in
        /// SaveNCParameters. Cancelling keeps focus in the box until the text parses.
        /// </summary>
        private void tb_alarmValueLUT_Validating(object sender, CancelEventArgs e)
        {
            List<int> faultValues;
            if (!JalvirixBACnet.ParseAlarmValuesFromString(tb_alarmValueLUT.Text, out faultValues))
            {
                MetroMessageBox.Show(this, Properties.Resources.message_numericValue, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
        }

        private void tb_faultValue_Validating(object sender, CancelEventArgs e)
        {
            List<int> faultValues;
            if (!JalvirixBACnet.ParseAlarmValuesFromString(tb_faultValue.Text, out faultValues))
            {
                MetroMessageBox.Show(this, Properties.Resources.message_numericValue, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
        }

        private void frmNCSelection_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape with no modifier keys acts as Cancel, and KeyPreview in the designer lets the
            // form see it first. When inputs have changed, the user must confirm before the dialog
            // closes.
            if (e.KeyCode == Keys.Escape && e.Modifiers.ToString() == "None")
            {
                if (formModified)
                {
                    var closeForm = MetroMessageBox.Show(TopLevelControl, Properties.Resources.message_closeForm,
                        "", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                    if (closeForm == DialogResult.OK)
                    {
                        this.b_cancel_Click(null, null);
                    }
                }
                else
                {
                    this.b_cancel_Click(null, null);
                }
            }
        }
        #endregion

    }
}
