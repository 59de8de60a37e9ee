/*
 * Edits two six-entry lists of MBUS timeouts, one entry per baud rate from 300 to 9600, plus a
 * single inter-frame time. The constructor keeps the caller's lists and value in public fields. On
 * Load, LoadTimeouts copies them into the numeric boxes, tooltips are applied, and change handlers
 * are attached so that later edits mark the form as modified. Save replaces the public fields with
 * new lists read from the boxes and sets needSave. Cancel or Escape leave the fields as they were
 * and clear needSave, and the caller reads needSave and the fields once the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework;
using QuameTix.JalvirixUtils;

namespace QuameTix.Protocols.MBUS.External
{
    /// <summary>
    /// This form allows the user to manually configure the MBUS timeouts.
    /// Two diferent modes can be configured:
    /// Reset: Used during the reset and config modes.
    /// User: Used when the gateway is operational.
    /// </summary>
    public class frmAdvTimeouts : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Set by any input change after Load and cleared at the end of Load. Only the Escape
        /// handler reads it, to decide whether to ask before discarding edits.
        /// </summary>
        private bool formModified;
        /// <summary>
        /// Index order is 0..5 for 300, 600, 1200, 2400, 4800 and 9600 baud, which LoadTimeouts and
        /// SaveChanges both rely on. On Save this field is replaced by a new list, so the list
        /// object passed to the constructor is never changed in place.
        /// </summary>
        public List<int> timeoutsReset;
        public List<int> timeoutsUser;
        public int timeInterFrame;
        /// <summary>
        /// True only when the form closed through Save. Cancel and Escape set it to false, and it
        /// stays false by default if neither runs.
        /// </summary>
        public bool needSave;

        protected internal IContainer components;
        protected internal Panel p_discover;
        private MetroFramework.Controls.MetroButton b_cancel;
        private MetroFramework.Controls.MetroButton b_save;
        private MetroFramework.Controls.MetroCheckBox cb_autoSelectUnits;
        private MetroFramework.Controls.MetroLabel label7;
        private MetroFramework.Controls.MetroLabel label6;
        private MetroFramework.Controls.MetroLabel label5;
        private MetroFramework.Controls.MetroLabel label4;
        private MetroFramework.Controls.MetroLabel label3;
        private MetroFramework.Controls.MetroLabel label2;
        private NumericBoxEx nb_9600ToutReset;
        private NumericBoxEx nb_4800ToutReset;
        private NumericBoxEx nb_2400ToutReset;
        private NumericBoxEx nb_1200ToutReset;
        private NumericBoxEx nb_600ToutReset;
        private NumericBoxEx nb_300ToutReset;
        private MetroFramework.Controls.MetroLabel label8;
        private NumericBoxEx nb_9600ToutUser;
        private NumericBoxEx nb_4800ToutUser;
        private NumericBoxEx nb_2400ToutUser;
        private NumericBoxEx nb_1200ToutUser;
        private NumericBoxEx nb_600ToutUser;
        private NumericBoxEx nb_300ToutUser;
        private MetroFramework.Controls.MetroLabel label9;
        private MetroFramework.Controls.MetroLabel label1;
        protected internal Panel panel4;
        private NumericBoxEx nb_timeInterframe;
        private MetroFramework.Controls.MetroLabel label10;
        private MetroFramework.Controls.MetroLabel label11;

        #region "Form Initialization"

        /// <summary>
        /// InitializeComponent first sets tooltips from the form's own resources. SetCustomTooltips
        /// later overwrites those of the numeric boxes and buttons with global resource strings.
        /// </summary>
        protected internal MetroFramework.Components.MetroToolTip tt_MBUStimeouts;

        /// <summary>
        /// Initialize the form and translate the control text to the selected language.
        /// </summary>
        /// <param name="toutsReset">The Reset timeout values to modify.</param>
        /// <param name="toutsUser">The User timeout values to modify.</param>
        /// <param name="tInterFrame">The Intermessage value to modify.</param>
        public frmAdvTimeouts(List<int> toutsReset, List<int> toutsUser, int tInterFrame)
        {
            // Makes the main form this dialog's owner before any controls are built.
            Owner = Program.GetMainForm();
            // Only references are stored here, because the numeric boxes do not exist until
            // InitializeComponent runs. The values reach the controls later, in LoadTimeouts
            // during Load.
            timeoutsReset = toutsReset;
            timeoutsUser = toutsUser;
            timeInterFrame = tInterFrame;

            InitializeComponent();
            // Name is assigned inside InitializeComponent, so this call must come after it.
            JalvirixAnalytics.TrackScreen(Name);
        }

        /// <summary>
        /// Set the custom tooltips for all the controls of the form
        /// (using global Properties resources).
        /// </summary>
        private void SetCustomTooltips()
        {
            // Runs after InitializeComponent's resource tooltips, so these strings are the ones
            // shown.
            tt_MBUStimeouts.SetToolTip(nb_300ToutReset, Properties.Resources.tooltip_nb_300ToutReset);
            tt_MBUStimeouts.SetToolTip(nb_600ToutReset, Properties.Resources.tooltip_nb_600ToutReset);
            tt_MBUStimeouts.SetToolTip(nb_1200ToutReset, Properties.Resources.tooltip_nb_1200ToutReset);
            tt_MBUStimeouts.SetToolTip(nb_2400ToutReset, Properties.Resources.tooltip_nb_2400ToutReset);
            tt_MBUStimeouts.SetToolTip(nb_4800ToutReset, Properties.Resources.tooltip_nb_4800ToutReset);
            tt_MBUStimeouts.SetToolTip(nb_9600ToutReset, Properties.Resources.tooltip_nb_9600ToutReset);

            tt_MBUStimeouts.SetToolTip(nb_300ToutUser, Properties.Resources.tooltip_nb_300ToutUser);
            tt_MBUStimeouts.SetToolTip(nb_600ToutUser, Properties.Resources.tooltip_nb_600ToutUser);
            tt_MBUStimeouts.SetToolTip(nb_1200ToutUser, Properties.Resources.tooltip_nb_1200ToutUser);
            tt_MBUStimeouts.SetToolTip(nb_2400ToutUser, Properties.Resources.tooltip_nb_2400ToutUser);
            tt_MBUStimeouts.SetToolTip(nb_4800ToutUser, Properties.Resources.tooltip_nb_4800ToutUser);
            tt_MBUStimeouts.SetToolTip(nb_9600ToutUser, Properties.Resources.tooltip_nb_9600ToutUser);

            tt_MBUStimeouts.SetToolTip(nb_timeInterframe, Properties.Resources.tooltip_mbus_nb_timeInterframe);

            tt_MBUStimeouts.SetToolTip(b_save, Properties.Resources.tooltip_b_save);
            tt_MBUStimeouts.SetToolTip(b_cancel, Properties.Resources.tooltip_b_cancel);
        }

        /// <summary>
        /// Load the timeout values to the numeric up-down controls.
        /// This form will be called from the general configuration
        /// form, so the input parameters will be the current timeout
        /// values without any modification at this point.
        /// </summary>
        private void LoadTimeouts()
        {
            // The inter-frame value is loaded whatever the list lengths are.
            nb_timeInterframe.Value = timeInterFrame;

            // With fewer than six entries, every Reset box keeps its designer default of 254 and
            // only an error is logged. Entries past the sixth are ignored. For example, a
            // four-entry list logs the error and shows 254 in all six Reset boxes.
            if (timeoutsReset.Count >= 6)
            {
                nb_300ToutReset.Value = timeoutsReset[0];
                nb_600ToutReset.Value = timeoutsReset[1];
                nb_1200ToutReset.Value = timeoutsReset[2];
                nb_2400ToutReset.Value = timeoutsReset[3];
                nb_4800ToutReset.Value = timeoutsReset[4];
                nb_9600ToutReset.Value = timeoutsReset[5];
            }
            else
                JalvirixLog.WriteError("Unable to load values. Timeouts array is too short.");

            // Checked separately from the Reset list, so a short User list does not stop the Reset
            // values from loading.
            if (timeoutsUser.Count >= 6)
            {
                nb_300ToutUser.Value = timeoutsUser[0];
                nb_600ToutUser.Value = timeoutsUser[1];
                nb_1200ToutUser.Value = timeoutsUser[2];
                nb_2400ToutUser.Value = timeoutsUser[3];
                nb_4800ToutUser.Value = timeoutsUser[4];
                nb_9600ToutUser.Value = timeoutsUser[5];
            }
            else
                JalvirixLog.WriteError("Unable to load values. Timeouts array is too short.");
        }

        /// <summary>
        /// Store the values of the numeric up-down controls
        /// as the new timeout values.
        /// </summary>
        private void SaveChanges()
        {
            // Fresh lists are built instead of clearing the existing ones, so the caller's
            // original lists keep their values. The caller must read the new lists back from these
            // fields, always with exactly six entries in baud order.
            timeoutsReset = new List<int>();
            timeoutsUser = new List<int>();

            timeoutsReset.Add((int)nb_300ToutReset.Value);
            timeoutsReset.Add((int)nb_600ToutReset.Value);
            timeoutsReset.Add((int)nb_1200ToutReset.Value);
            timeoutsReset.Add((int)nb_2400ToutReset.Value);
            timeoutsReset.Add((int)nb_4800ToutReset.Value);
            timeoutsReset.Add((int)nb_9600ToutReset.Value);

            timeoutsUser.Add((int)nb_300ToutUser.Value);
            timeoutsUser.Add((int)nb_600ToutUser.Value);
            timeoutsUser.Add((int)nb_1200ToutUser.Value);
            timeoutsUser.Add((int)nb_2400ToutUser.Value);
            timeoutsUser.Add((int)nb_4800ToutUser.Value);
            timeoutsUser.Add((int)nb_9600ToutUser.Value);

            // Reads the box value and converts it to int.
            timeInterFrame = (int)nb_timeInterframe.Value;
        }
        #endregion

        #region "Form Events"

        /// <summary>
        /// Load the timeouts and tooltips at the beginning.
        /// Set the control events handlers.
        /// </summary>
        private void frmAdvTimeouts_Load(object sender, EventArgs e)
        {
            //Set the TAB order
            TabOrderManager tabOrder = new TabOrderManager(this);
            tabOrder.SetTabOrder();

            LoadTimeouts();
            SetCustomTooltips();

            // Attached only after LoadTimeouts has filled the boxes, so loading does not count as
            // a user change. The flag is also cleared on the next line.
            CommonUtils.EventsChangedOnForm(this, InputControls_OnChange);
            formModified = false;
        }

        /// <summary>
        /// Track when the form is modified by the user.
        /// </summary>
        private void InputControls_OnChange(object sender, EventArgs e)
        {
            formModified = true;
        }

        /// <summary>
        /// Save the new timeouts and close the form.
        /// </summary>
        private void b_save_Click(object sender, EventArgs e)
        {
            // Set before Close so that it already holds true when the caller regains control.
            needSave = true;
            SaveChanges();
            Close();
        }

        /// <summary>
        /// Close the form without saving the timeout changes.
        /// </summary>
        private void b_cancel_Click(object sender, EventArgs e)
        {
            // Both the button and the Escape path land here, so needSave is false after any
            // discard.
            needSave = false;
            Close();
        }

        /// <summary>
        /// Pressing ESC closes the form without saving the timeout changes.
        /// If the form was modified warn the user before closing.
        /// </summary>
        private void frmAdvTimeouts_KeyDown(object sender, KeyEventArgs e)
        {
            // Only a bare Escape triggers this, so Shift+Esc or Ctrl+Esc are ignored. KeyPreview,
            // set in InitializeComponent, lets the form see the key even while a numeric box has
            // focus.
            if (e.KeyCode == Keys.Escape && e.Modifiers == 0)
            {
                if (formModified)
                {
                    // OK discards the edits through the Cancel handler. Choosing Cancel in the
                    // message box leaves the form open with the edits intact.
                    if (MetroMessageBox.Show(TopLevelControl, Properties.Resources.message_closeForm, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                        b_cancel_Click(null, null);
                }
                else
                    b_cancel_Click(null, null);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control inside the p_discover panel. Each numeric box gets a maximum of
        /// 32000 and a starting value of 254, the value that remains when a list is too short. It
        /// wires Save and Cancel to their Click handlers and attaches the form's Load and KeyDown
        /// events. It turns on KeyPreview for the Escape handler and removes the title-bar control
        /// box, so the buttons and Escape are the visible ways to close.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmAdvTimeouts));
            p_discover = new Panel();
            label11 = new MetroFramework.Controls.MetroLabel();
            panel4 = new Panel();
            nb_timeInterframe = new NumericBoxEx();
            label10 = new MetroFramework.Controls.MetroLabel();
            label9 = new MetroFramework.Controls.MetroLabel();
            label1 = new MetroFramework.Controls.MetroLabel();
            nb_9600ToutUser = new NumericBoxEx();
            nb_4800ToutUser = new NumericBoxEx();
            nb_2400ToutUser = new NumericBoxEx();
            nb_1200ToutUser = new NumericBoxEx();
            nb_600ToutUser = new NumericBoxEx();
            nb_300ToutUser = new NumericBoxEx();
            label8 = new MetroFramework.Controls.MetroLabel();
            label7 = new MetroFramework.Controls.MetroLabel();
            label6 = new MetroFramework.Controls.MetroLabel();
            label5 = new MetroFramework.Controls.MetroLabel();
            label4 = new MetroFramework.Controls.MetroLabel();
            label3 = new MetroFramework.Controls.MetroLabel();
            label2 = new MetroFramework.Controls.MetroLabel();
            nb_9600ToutReset = new NumericBoxEx();
            nb_4800ToutReset = new NumericBoxEx();
            nb_2400ToutReset = new NumericBoxEx();
            nb_1200ToutReset = new NumericBoxEx();
            nb_600ToutReset = new NumericBoxEx();
            nb_300ToutReset = new NumericBoxEx();
            b_cancel = new MetroFramework.Controls.MetroButton();
            b_save = new MetroFramework.Controls.MetroButton();
            cb_autoSelectUnits = new MetroFramework.Controls.MetroCheckBox();
            tt_MBUStimeouts = new MetroFramework.Components.MetroToolTip();
            p_discover.SuspendLayout();
            ((ISupportInitialize)nb_timeInterframe).BeginInit();
            ((ISupportInitialize)nb_9600ToutUser).BeginInit();
            ((ISupportInitialize)nb_4800ToutUser).BeginInit();
            ((ISupportInitialize)nb_2400ToutUser).BeginInit();
            ((ISupportInitialize)nb_1200ToutUser).BeginInit();
            ((ISupportInitialize)nb_600ToutUser).BeginInit();
            ((ISupportInitialize)nb_300ToutUser).BeginInit();
            ((ISupportInitialize)nb_9600ToutReset).BeginInit();
            ((ISupportInitialize)nb_4800ToutReset).BeginInit();
            ((ISupportInitialize)nb_2400ToutReset).BeginInit();
            ((ISupportInitialize)nb_1200ToutReset).BeginInit();
            ((ISupportInitialize)nb_600ToutReset).BeginInit();
            ((ISupportInitialize)nb_300ToutReset).BeginInit();
            SuspendLayout();
            // 
            // p_discover
            // 
            resources.ApplyResources(p_discover, "p_discover");
            p_discover.Controls.Add(label11);
            p_discover.Controls.Add(panel4);
            p_discover.Controls.Add(nb_timeInterframe);
            p_discover.Controls.Add(label10);
            p_discover.Controls.Add(label9);
            p_discover.Controls.Add(label1);
            p_discover.Controls.Add(nb_9600ToutUser);
            p_discover.Controls.Add(nb_4800ToutUser);
            p_discover.Controls.Add(nb_2400ToutUser);
            p_discover.Controls.Add(nb_1200ToutUser);
            p_discover.Controls.Add(nb_600ToutUser);
            p_discover.Controls.Add(nb_300ToutUser);
            p_discover.Controls.Add(label8);
            p_discover.Controls.Add(label7);
            p_discover.Controls.Add(label6);
            p_discover.Controls.Add(label5);
            p_discover.Controls.Add(label4);
            p_discover.Controls.Add(label3);
            p_discover.Controls.Add(label2);
            p_discover.Controls.Add(nb_9600ToutReset);
            p_discover.Controls.Add(nb_4800ToutReset);
            p_discover.Controls.Add(nb_2400ToutReset);
            p_discover.Controls.Add(nb_1200ToutReset);
            p_discover.Controls.Add(nb_600ToutReset);
            p_discover.Controls.Add(nb_300ToutReset);
            p_discover.Controls.Add(b_cancel);
            p_discover.Controls.Add(b_save);
            p_discover.Controls.Add(cb_autoSelectUnits);
            p_discover.Name = "p_discover";
            tt_MBUStimeouts.SetToolTip(p_discover, resources.GetString("p_discover.ToolTip"));
            // 
            // label11
            // 
            resources.ApplyResources(label11, "label11");
            label11.ForeColor = Color.Black;
            label11.Name = "label11";
            tt_MBUStimeouts.SetToolTip(label11, resources.GetString("label11.ToolTip"));
            // 
            // panel4
            // 
            resources.ApplyResources(panel4, "panel4");
            panel4.BackColor = Color.LightGray;
            panel4.Name = "panel4";
            tt_MBUStimeouts.SetToolTip(panel4, resources.GetString("panel4.ToolTip"));
            // 
            // nb_timeInterframe
            // 
            resources.ApplyResources(nb_timeInterframe, "nb_timeInterframe");
            nb_timeInterframe.Maximum = new decimal(new int[] { 32000, 0, 0, 0 });
            nb_timeInterframe.Name = "nb_timeInterframe";
            tt_MBUStimeouts.SetToolTip(nb_timeInterframe, resources.GetString("nb_timeInterframe.ToolTip"));
            nb_timeInterframe.Value = new decimal(new int[] { 254, 0, 0, 0 });
            // 
            // label10
            // 
            resources.ApplyResources(label10, "label10");
            label10.ForeColor = Color.Black;
            label10.Name = "label10";
            tt_MBUStimeouts.SetToolTip(label10, resources.GetString("label10.ToolTip"));
            // 
            // label9
            // 
            resources.ApplyResources(label9, "label9");
            label9.FontSize = MetroLabelSize.Medium;
            label9.FontWeight = MetroLabelWeight.Light;
            label9.ForeColor = Color.Black;
            label9.Name = "label9";
            tt_MBUStimeouts.SetToolTip(label9, resources.GetString("label9.ToolTip"));
            label9.WrapToLine = true;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.FontSize = MetroLabelSize.Medium;
            label1.FontWeight = MetroLabelWeight.Light;
            label1.ForeColor = Color.Black;
            label1.Name = "label1";
            tt_MBUStimeouts.SetToolTip(label1, resources.GetString("label1.ToolTip"));
            label1.WrapToLine = true;
            // 
            // nb_9600ToutUser
            // 
            resources.ApplyResources(nb_9600ToutUser, "nb_9600ToutUser");
            nb_9600ToutUser.Maximum = new decimal(new int[] { 32000, 0, 0, 0 });
            nb_9600ToutUser.Name = "nb_9600ToutUser";
            tt_MBUStimeouts.SetToolTip(nb_9600ToutUser, resources.GetString("nb_9600ToutUser.ToolTip"));
            nb_9600ToutUser.Value = new decimal(new int[] { 254, 0, 0, 0 });
            // 
            // nb_4800ToutUser
            // 
            resources.ApplyResources(nb_4800ToutUser, "nb_4800ToutUser");
            nb_4800ToutUser.Maximum = new decimal(new int[] { 32000, 0, 0, 0 });
            nb_4800ToutUser.Name = "nb_4800ToutUser";
            tt_MBUStimeouts.SetToolTip(nb_4800ToutUser, resources.GetString("nb_4800ToutUser.ToolTip"));
            nb_4800ToutUser.Value = new decimal(new int[] { 254, 0, 0, 0 });
            // 
            // nb_2400ToutUser
            // 
            resources.ApplyResources(nb_2400ToutUser, "nb_2400ToutUser");
            nb_2400ToutUser.Maximum = new decimal(new int[] { 32000, 0, 0, 0 });
            nb_2400ToutUser.Name = "nb_2400ToutUser";
            tt_MBUStimeouts.SetToolTip(nb_2400ToutUser, resources.GetString("nb_2400ToutUser.ToolTip"));
            nb_2400ToutUser.Value = new decimal(new int[] { 254, 0, 0, 0 });
            // 
            // nb_1200ToutUser
            // 
            resources.ApplyResources(nb_1200ToutUser, "nb_1200ToutUser");
            nb_1200ToutUser.Maximum = new decimal(new int[] { 32000, 0, 0, 0 });
            nb_1200ToutUser.Name = "nb_1200ToutUser";
            tt_MBUStimeouts.SetToolTip(nb_1200ToutUser, resources.GetString("nb_1200ToutUser.ToolTip"));
            nb_1200ToutUser.Value = new decimal(new int[] { 254, 0, 0, 0 });
            // 
            // nb_600ToutUser
            // 
            resources.ApplyResources(nb_600ToutUser, "nb_600ToutUser");
            nb_600ToutUser.Maximum = new decimal(new int[] { 32000, 0, 0, 0 });
            nb_600ToutUser.Name = "nb_600ToutUser";
            tt_MBUStimeouts.SetToolTip(nb_600ToutUser, resources.GetString("nb_600ToutUser.ToolTip"));
            nb_600ToutUser.Value = new decimal(new int[] { 254, 0, 0, 0 });
            // 
            // nb_300ToutUser
            // 
            resources.ApplyResources(nb_300ToutUser, "nb_300ToutUser");
            nb_300ToutUser.Maximum = new decimal(new int[] { 32000, 0, 0, 0 });
            nb_300ToutUser.Name = "nb_300ToutUser";
            tt_MBUStimeouts.SetToolTip(nb_300ToutUser, resources.GetString("nb_300ToutUser.ToolTip"));
            nb_300ToutUser.Value = new decimal(new int[] { 254, 0, 0, 0 });
            // 
            // label8
            // 
            resources.ApplyResources(label8, "label8");
            label8.FontSize = MetroLabelSize.Medium;
            label8.FontWeight = MetroLabelWeight.Light;
            label8.ForeColor = Color.Black;
            label8.Name = "label8";
            tt_MBUStimeouts.SetToolTip(label8, resources.GetString("label8.ToolTip"));
            label8.WrapToLine = true;
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.ForeColor = Color.Black;
            label7.Name = "label7";
            tt_MBUStimeouts.SetToolTip(label7, resources.GetString("label7.ToolTip"));
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.ForeColor = Color.Black;
            label6.Name = "label6";
            tt_MBUStimeouts.SetToolTip(label6, resources.GetString("label6.ToolTip"));
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.ForeColor = Color.Black;
            label5.Name = "label5";
            tt_MBUStimeouts.SetToolTip(label5, resources.GetString("label5.ToolTip"));
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.ForeColor = Color.Black;
            label4.Name = "label4";
            tt_MBUStimeouts.SetToolTip(label4, resources.GetString("label4.ToolTip"));
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.ForeColor = Color.Black;
            label3.Name = "label3";
            tt_MBUStimeouts.SetToolTip(label3, resources.GetString("label3.ToolTip"));
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.ForeColor = Color.Black;
            label2.Name = "label2";
            tt_MBUStimeouts.SetToolTip(label2, resources.GetString("label2.ToolTip"));
            // 
            // nb_9600ToutReset
            // 
            resources.ApplyResources(nb_9600ToutReset, "nb_9600ToutReset");
            nb_9600ToutReset.Maximum = new decimal(new int[] { 32000, 0, 0, 0 });
            nb_9600ToutReset.Name = "nb_9600ToutReset";
            tt_MBUStimeouts.SetToolTip(nb_9600ToutReset, resources.GetString("nb_9600ToutReset.ToolTip"));
            nb_9600ToutReset.Value = new decimal(new int[] { 254, 0, 0, 0 });
            // 
            // nb_4800ToutReset
            // 
            resources.ApplyResources(nb_4800ToutReset, "nb_4800ToutReset");
            nb_4800ToutReset.Maximum = new decimal(new int[] { 32000, 0, 0, 0 });
            nb_4800ToutReset.Name = "nb_4800ToutReset";
            tt_MBUStimeouts.SetToolTip(nb_4800ToutReset, resources.GetString("nb_4800ToutReset.ToolTip"));
            nb_4800ToutReset.Value = new decimal(new int[] { 254, 0, 0, 0 });
            // 
            // nb_2400ToutReset
            // 
            resources.ApplyResources(nb_2400ToutReset, "nb_2400ToutReset");
            nb_2400ToutReset.Maximum = new decimal(new int[] { 32000, 0, 0, 0 });
            nb_2400ToutReset.Name = "nb_2400ToutReset";
            tt_MBUStimeouts.SetToolTip(nb_2400ToutReset, resources.GetString("nb_2400ToutReset.ToolTip"));
            nb_2400ToutReset.Value = new decimal(new int[] { 254, 0, 0, 0 });
            // 
            // nb_1200ToutReset
            // 
            resources.ApplyResources(nb_1200ToutReset, "nb_1200ToutReset");
            nb_1200ToutReset.Maximum = new decimal(new int[] { 32000, 0, 0, 0 });
            nb_1200ToutReset.Name = "nb_1200ToutReset";
            tt_MBUStimeouts.SetToolTip(nb_1200ToutReset, resources.GetString("nb_1200ToutReset.ToolTip"));
            nb_1200ToutReset.Value = new decimal(new int[] { 254, 0, 0, 0 });
            // 
            // nb_600ToutReset
            // 
            resources.ApplyResources(nb_600ToutReset, "nb_600ToutReset");
            nb_600ToutReset.Maximum = new decimal(new int[] { 32000, 0, 0, 0 });
            nb_600ToutReset.Name = "nb_600ToutReset";
            tt_MBUStimeouts.SetToolTip(nb_600ToutReset, resources.GetString("nb_600ToutReset.ToolTip"));
            nb_600ToutReset.Value = new decimal(new int[] { 254, 0, 0, 0 });
            // 
            // nb_300ToutReset
            // 
            resources.ApplyResources(nb_300ToutReset, "nb_300ToutReset");
            nb_300ToutReset.Maximum = new decimal(new int[] { 32000, 0, 0, 0 });
            nb_300ToutReset.Name = "nb_300ToutReset";
            tt_MBUStimeouts.SetToolTip(nb_300ToutReset, resources.GetString("nb_300ToutReset.ToolTip"));
            nb_300ToutReset.Value = new decimal(new int[] { 254, 0, 0, 0 });
            // 
            // b_cancel
            // 
            resources.ApplyResources(b_cancel, "b_cancel");
            b_cancel.Name = "b_cancel";
            tt_MBUStimeouts.SetToolTip(b_cancel, resources.GetString("b_cancel.ToolTip"));
            b_cancel.UseSelectable = true;
            b_cancel.Click += new EventHandler(b_cancel_Click);
            // 
            // b_save
            // 
            resources.ApplyResources(b_save, "b_save");
            b_save.Name = "b_save";
            tt_MBUStimeouts.SetToolTip(b_save, resources.GetString("b_save.ToolTip"));
            b_save.UseSelectable = true;
            b_save.Click += new EventHandler(b_save_Click);
            // 
            // cb_autoSelectUnits
            // 
            resources.ApplyResources(cb_autoSelectUnits, "cb_autoSelectUnits");
            cb_autoSelectUnits.Checked = true;
            cb_autoSelectUnits.CheckState = CheckState.Checked;
            cb_autoSelectUnits.Name = "cb_autoSelectUnits";
            cb_autoSelectUnits.Style = MetroColorStyle.Teal;
            tt_MBUStimeouts.SetToolTip(cb_autoSelectUnits, resources.GetString("cb_autoSelectUnits.ToolTip"));
            cb_autoSelectUnits.UseSelectable = true;
            // 
            // tt_MBUStimeouts
            // 
            tt_MBUStimeouts.StyleManager = null;
            // 
            // frmAdvTimeouts
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            ControlBox = false;
            Controls.Add(p_discover);
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmAdvTimeouts";
            Resizable = false;
            ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            ShowIcon = false;
            ShowInTaskbar = false;
            tt_MBUStimeouts.SetToolTip(this, resources.GetString("$this.ToolTip"));
            Load += new EventHandler(frmAdvTimeouts_Load);
            KeyDown += new KeyEventHandler(frmAdvTimeouts_KeyDown);
            p_discover.ResumeLayout(false);
            p_discover.PerformLayout();
            ((ISupportInitialize)nb_timeInterframe).EndInit();
            ((ISupportInitialize)nb_9600ToutUser).EndInit();
            ((ISupportInitialize)nb_4800ToutUser).EndInit();
            ((ISupportInitialize)nb_2400ToutUser).EndInit();
            ((ISupportInitialize)nb_1200ToutUser).EndInit();
            ((ISupportInitialize)nb_600ToutUser).EndInit();
            ((ISupportInitialize)nb_300ToutUser).EndInit();
            ((ISupportInitialize)nb_9600ToutReset).EndInit();
            ((ISupportInitialize)nb_4800ToutReset).EndInit();
            ((ISupportInitialize)nb_2400ToutReset).EndInit();
            ((ISupportInitialize)nb_1200ToutReset).EndInit();
            ((ISupportInitialize)nb_600ToutReset).EndInit();
            ((ISupportInitialize)nb_300ToutReset).EndInit();
            ResumeLayout(false);
        }
    }
}
