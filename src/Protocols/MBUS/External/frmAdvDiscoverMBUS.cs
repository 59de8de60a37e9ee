/*
 * A settings dialog for discovery timing on this protocol: six per-baud-rate timeouts, an
 * inter-frame time, and deep-scan and reset-subcode flags. The constructor stores the passed
 * values, builds the controls and copies the values into them. Save copies the controls back into
 * the fields, sets needSave and closes. Cancel, or Escape, closes without copying. After the form
 * closes, the public fields and properties hold either the edited values or the original ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using QuameTix.JalvirixUtils;
using MetroFramework;
using MetroFramework.Components;
using MetroFramework.Controls;
using MetroFramework.Forms;

namespace QuameTix.Protocols.MBUS.External
{
    public partial class frmAdvDiscoverMbus : MetroForm
    {
        #region Fields
        protected internal System.ComponentModel.IContainer components;

        protected internal System.Windows.Forms.Panel p_discover;
        private MetroFramework.Controls.MetroLabel label1;
        private MetroFramework.Controls.MetroButton b_cancel;
        private MetroFramework.Controls.MetroButton b_save;
        private MetroFramework.Controls.MetroCheckBox cb_autoSelectUnits;
        private NumericBoxEx nb_timeInterframe;
        private MetroFramework.Controls.MetroLabel label7;
        private MetroFramework.Controls.MetroLabel label6;
        private MetroFramework.Controls.MetroLabel label5;
        private MetroFramework.Controls.MetroLabel label4;
        private MetroFramework.Controls.MetroLabel label3;
        private MetroFramework.Controls.MetroLabel label2;
        private NumericBoxEx nb_9600Tout;
        private NumericBoxEx nb_4800Tout;
        private NumericBoxEx nb_2400Tout;
        private NumericBoxEx nb_1200Tout;
        private NumericBoxEx nb_600Tout;
        private NumericBoxEx nb_300Tout;
        protected internal System.Windows.Forms.Panel panel4;
        private MetroFramework.Controls.MetroLabel label8;
        protected internal MetroFramework.Components.MetroToolTip tt_MBUSTimeouts;
        protected internal System.Windows.Forms.Panel panel1;
        private MetroCheckBox cb_deepScan;

        /// <summary>
        /// Set to false at the end of Load and to true by any input change, so Escape asks for
        /// confirmation only after a user edit.
        /// </summary>
        private bool formModified;
        /// <summary>
        /// Index 0 to 5 maps to the 300, 600, 1200, 2400, 4800 and 9600 boxes. SaveChanges assigns
        /// a new list, so the list passed to the constructor is never modified.
        /// </summary>
        public List<int> timeouts;
        /// <summary>
        /// True only after the Save button; Cancel and Escape leave it false.
        /// </summary>
        public bool needSave;

        private int _timeInterFrame;

        public bool DeepScan
        {
            get { return _deepScan; }
            set { _deepScan = value; }
        }

        private bool _deepScan;
        private bool _resetSubcode;
        private MetroCheckBox cb_resetSubcode;

        public bool ResetSubcode
        {
            get { return _resetSubcode; }
            set { _resetSubcode = value; }
        }

        #endregion

        #region Properties

        public int TimeInterFrame
        {
            get { return _timeInterFrame; }
            set { _timeInterFrame = value; }
        }

        #endregion

        #region Events

        private void frmAdvDiscoverMBUS_Load(object sender, EventArgs e)
        {
            TabOrderManager tabOrderManager = new TabOrderManager(this);
            tabOrderManager.SetTabOrder();

            SetCustomTooltips();

            CommonUtils.EventsChangedOnForm(this, InputControls_OnChange);

            // Reset after the handlers are wired, so the form opens as unmodified even though
            // LoadTimeouts already filled the controls.
            formModified = false;
        }

        public frmAdvDiscoverMbus(List<int> touts , int tInterFrame, bool deepScan, bool resetSubcode)
        {
            // The owner is set before InitializeComponent runs.
            Owner = Program.GetMainForm(null);

            timeouts = touts;
            _timeInterFrame = tInterFrame;
            _deepScan = deepScan;
            _resetSubcode = resetSubcode;

            // The designer sets every box to 254 and every checkbox to checked. LoadTimeouts must
            // run after this call so that it overwrites those defaults with the passed values.
            InitializeComponent();
            JalvirixAnalytics.TrackScreen(Name);

            LoadTimeouts(touts);            
        }

        private void SetCustomTooltips()
        {
            tt_MBUSTimeouts.SetToolTip(nb_300Tout, Properties.Resources.tooltip_mbus_nb_300Tout);
            tt_MBUSTimeouts.SetToolTip(nb_600Tout, Properties.Resources.tooltip_mbus_nb_600Tout);
            tt_MBUSTimeouts.SetToolTip(nb_1200Tout, Properties.Resources.tooltip_mbus_nb_1200Tout);
            tt_MBUSTimeouts.SetToolTip(nb_2400Tout, Properties.Resources.tooltip_mbus_nb_2400Tout);
            tt_MBUSTimeouts.SetToolTip(nb_4800Tout, Properties.Resources.tooltip_mbus_nb_4800Tout);
            tt_MBUSTimeouts.SetToolTip(nb_9600Tout, Properties.Resources.tooltip_mbus_nb_9600Tout);
            tt_MBUSTimeouts.SetToolTip(nb_timeInterframe, Properties.Resources.tooltip_mbus_nb_timeInterframe);
            tt_MBUSTimeouts.SetToolTip(cb_deepScan, Properties.Resources.tooltip_mbus_cb_deepScan);
            tt_MBUSTimeouts.SetToolTip(b_save, Properties.Resources.tooltip_b_save);
            tt_MBUSTimeouts.SetToolTip(b_cancel, Properties.Resources.tooltip_b_cancel);
        }

        private void LoadTimeouts(List<int> touts)
        {
            nb_timeInterframe.Value = _timeInterFrame;
            cb_deepScan.Checked = _deepScan;
            cb_resetSubcode.Checked = _resetSubcode;

            // Entries past the sixth are ignored. A shorter list leaves all six boxes at the
            // designer default and only logs an error; a null list throws on Count.
            if (touts.Count >= 6)
            {
                nb_300Tout.Value = touts[0];
                nb_600Tout.Value = touts[1];
                nb_1200Tout.Value = touts[2];
                nb_2400Tout.Value = touts[3];
                nb_4800Tout.Value = touts[4];
                nb_9600Tout.Value = touts[5];
            }
            else
            {
                JalvirixLog.WriteError("Unable to load values. Timeouts array is too short.", 0);
            }
        }

        /// <summary>
        /// Casting the decimal Value to int cannot overflow, because the designer caps every box at
        /// 32000.
        /// </summary>
        private void SaveChanges()
        {
            timeouts = new List<int>();

            // The add order must match the index order LoadTimeouts reads; otherwise values move
            // to the wrong baud rates on the next load.
            timeouts.Add((int)nb_300Tout.Value);
            timeouts.Add((int)nb_600Tout.Value);
            timeouts.Add((int)nb_1200Tout.Value);
            timeouts.Add((int)nb_2400Tout.Value);
            timeouts.Add((int)nb_4800Tout.Value);
            timeouts.Add((int)nb_9600Tout.Value);

            _timeInterFrame = (int)nb_timeInterframe.Value;
            _deepScan = cb_deepScan.Checked;
            _resetSubcode = cb_resetSubcode.Checked;
        }

        private void InputControls_OnChange(object sender, EventArgs e)
        {
            formModified = true;
        }

        private void b_save_Click(object sender, EventArgs e)
        {
            needSave = true;
            SaveChanges();
            // Save runs SaveChanges before Close, so the results are in place by the time the form
            // has closed.
            Close();
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            // The fields keep the values given at construction.
            needSave = false;
            Close();
        }

        private void frmAdvDiscoverMbus_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in the designer, so the form sees Escape even when a child control
            // has focus. Modified Escape combinations are ignored.
            if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None)
            {
                if (formModified)
                {
                    DialogResult result1 = MetroMessageBox.Show(TopLevelControl, Properties.Resources.message_closeForm, "",
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                    // Cancel in the prompt keeps the dialog open with the edits intact.
                    if (result1 == DialogResult.OK)
                        b_cancel_Click(null, null);
                }
                else
                {
                    b_cancel_Click(null, null);
                }
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// ApplyResources supplies layout and text from the form's resources. The Maximum and Value
        /// settings here are defaults only, and LoadTimeouts replaces the values.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdvDiscoverMbus));
            this.p_discover = new System.Windows.Forms.Panel();
            this.cb_resetSubcode = new MetroFramework.Controls.MetroCheckBox();
            this.cb_deepScan = new MetroFramework.Controls.MetroCheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label8 = new MetroFramework.Controls.MetroLabel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label7 = new MetroFramework.Controls.MetroLabel();
            this.label6 = new MetroFramework.Controls.MetroLabel();
            this.label5 = new MetroFramework.Controls.MetroLabel();
            this.label4 = new MetroFramework.Controls.MetroLabel();
            this.label3 = new MetroFramework.Controls.MetroLabel();
            this.label2 = new MetroFramework.Controls.MetroLabel();
            this.nb_9600Tout = new NumericBoxEx();
            this.nb_4800Tout = new NumericBoxEx();
            this.nb_2400Tout = new NumericBoxEx();
            this.nb_1200Tout = new NumericBoxEx();
            this.nb_600Tout = new NumericBoxEx();
            this.nb_300Tout = new NumericBoxEx();
            this.nb_timeInterframe = new NumericBoxEx();
            this.label1 = new MetroFramework.Controls.MetroLabel();
            this.b_cancel = new MetroFramework.Controls.MetroButton();
            this.b_save = new MetroFramework.Controls.MetroButton();
            this.cb_autoSelectUnits = new MetroFramework.Controls.MetroCheckBox();
            this.tt_MBUSTimeouts = new MetroFramework.Components.MetroToolTip();
            this.p_discover.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_9600Tout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_4800Tout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_2400Tout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_1200Tout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_600Tout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_300Tout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_timeInterframe)).BeginInit();
            this.SuspendLayout();
            // 
            // p_discover
            // 
            resources.ApplyResources(this.p_discover, "p_discover");
            this.p_discover.Controls.Add(this.cb_resetSubcode);
            this.p_discover.Controls.Add(this.cb_deepScan);
            this.p_discover.Controls.Add(this.panel1);
            this.p_discover.Controls.Add(this.label8);
            this.p_discover.Controls.Add(this.panel4);
            this.p_discover.Controls.Add(this.label7);
            this.p_discover.Controls.Add(this.label6);
            this.p_discover.Controls.Add(this.label5);
            this.p_discover.Controls.Add(this.label4);
            this.p_discover.Controls.Add(this.label3);
            this.p_discover.Controls.Add(this.label2);
            this.p_discover.Controls.Add(this.nb_9600Tout);
            this.p_discover.Controls.Add(this.nb_4800Tout);
            this.p_discover.Controls.Add(this.nb_2400Tout);
            this.p_discover.Controls.Add(this.nb_1200Tout);
            this.p_discover.Controls.Add(this.nb_600Tout);
            this.p_discover.Controls.Add(this.nb_300Tout);
            this.p_discover.Controls.Add(this.nb_timeInterframe);
            this.p_discover.Controls.Add(this.label1);
            this.p_discover.Controls.Add(this.b_cancel);
            this.p_discover.Controls.Add(this.b_save);
            this.p_discover.Controls.Add(this.cb_autoSelectUnits);
            this.p_discover.Name = "p_discover";
            this.tt_MBUSTimeouts.SetToolTip(this.p_discover, resources.GetString("p_discover.ToolTip"));
            // 
            // cb_resetSubcode
            // 
            resources.ApplyResources(this.cb_resetSubcode, "cb_resetSubcode");
            this.cb_resetSubcode.Checked = true;
            this.cb_resetSubcode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_resetSubcode.Name = "cb_resetSubcode";
            this.cb_resetSubcode.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_MBUSTimeouts.SetToolTip(this.cb_resetSubcode, resources.GetString("cb_resetSubcode.ToolTip"));
            this.cb_resetSubcode.UseSelectable = true;
            // 
            // cb_deepScan
            // 
            resources.ApplyResources(this.cb_deepScan, "cb_deepScan");
            this.cb_deepScan.Checked = true;
            this.cb_deepScan.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_deepScan.Name = "cb_deepScan";
            this.cb_deepScan.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_MBUSTimeouts.SetToolTip(this.cb_deepScan, resources.GetString("cb_deepScan.ToolTip"));
            this.cb_deepScan.UseSelectable = true;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.LightGray;
            this.panel1.Name = "panel1";
            this.tt_MBUSTimeouts.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.FontSize= MetroFramework.MetroLabelSize.Medium;
            this.label8.FontWeight= MetroFramework.MetroLabelWeight.Light;
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Name = "label8";
            this.tt_MBUSTimeouts.SetToolTip(this.label8, resources.GetString("label8.ToolTip"));
            this.label8.WrapToLine = true;
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.BackColor = System.Drawing.Color.LightGray;
            this.panel4.Name = "panel4";
            this.tt_MBUSTimeouts.SetToolTip(this.panel4, resources.GetString("panel4.ToolTip"));
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label7.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Name = "label7";
            this.tt_MBUSTimeouts.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.FontSize= MetroFramework.MetroLabelSize.Medium;
            this.label6.FontWeight= MetroFramework.MetroLabelWeight.Light;
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Name = "label6";
            this.tt_MBUSTimeouts.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.FontSize= MetroFramework.MetroLabelSize.Medium;
            this.label5.FontWeight= MetroFramework.MetroLabelWeight.Light;
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Name = "label5";
            this.tt_MBUSTimeouts.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.FontSize= MetroFramework.MetroLabelSize.Medium;
            this.label4.FontWeight= MetroFramework.MetroLabelWeight.Light;
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Name = "label4";
            this.tt_MBUSTimeouts.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.FontSize= MetroFramework.MetroLabelSize.Medium;
            this.label3.FontWeight= MetroFramework.MetroLabelWeight.Light;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Name = "label3";
            this.tt_MBUSTimeouts.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.FontSize= MetroFramework.MetroLabelSize.Medium;
            this.label2.FontWeight= MetroFramework.MetroLabelWeight.Light;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            this.tt_MBUSTimeouts.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // nb_9600Tout
            // 
            resources.ApplyResources(this.nb_9600Tout, "nb_9600Tout");
            this.nb_9600Tout.Maximum = new decimal(new int[] {
            32000,
            0,
            0,
            0});
            this.nb_9600Tout.Name = "nb_9600Tout";
            this.tt_MBUSTimeouts.SetToolTip(this.nb_9600Tout, resources.GetString("nb_9600Tout.ToolTip"));
            this.nb_9600Tout.Value = new decimal(new int[] {
            254,
            0,
            0,
            0});
            // 
            // nb_4800Tout
            // 
            resources.ApplyResources(this.nb_4800Tout, "nb_4800Tout");
            this.nb_4800Tout.Maximum = new decimal(new int[] {
            32000,
            0,
            0,
            0});
            this.nb_4800Tout.Name = "nb_4800Tout";
            this.tt_MBUSTimeouts.SetToolTip(this.nb_4800Tout, resources.GetString("nb_4800Tout.ToolTip"));
            this.nb_4800Tout.Value = new decimal(new int[] {
            254,
            0,
            0,
            0});
            // 
            // nb_2400Tout
            // 
            resources.ApplyResources(this.nb_2400Tout, "nb_2400Tout");
            this.nb_2400Tout.Maximum = new decimal(new int[] {
            32000,
            0,
            0,
            0});
            this.nb_2400Tout.Name = "nb_2400Tout";
            this.tt_MBUSTimeouts.SetToolTip(this.nb_2400Tout, resources.GetString("nb_2400Tout.ToolTip"));
            this.nb_2400Tout.Value = new decimal(new int[] {
            254,
            0,
            0,
            0});
            // 
            // nb_1200Tout
            // 
            resources.ApplyResources(this.nb_1200Tout, "nb_1200Tout");
            this.nb_1200Tout.Maximum = new decimal(new int[] {
            32000,
            0,
            0,
            0});
            this.nb_1200Tout.Name = "nb_1200Tout";
            this.tt_MBUSTimeouts.SetToolTip(this.nb_1200Tout, resources.GetString("nb_1200Tout.ToolTip"));
            this.nb_1200Tout.Value = new decimal(new int[] {
            254,
            0,
            0,
            0});
            // 
            // nb_600Tout
            // 
            resources.ApplyResources(this.nb_600Tout, "nb_600Tout");
            this.nb_600Tout.Maximum = new decimal(new int[] {
            32000,
            0,
            0,
            0});
            this.nb_600Tout.Name = "nb_600Tout";
            this.tt_MBUSTimeouts.SetToolTip(this.nb_600Tout, resources.GetString("nb_600Tout.ToolTip"));
            this.nb_600Tout.Value = new decimal(new int[] {
            254,
            0,
            0,
            0});
            // 
            // nb_300Tout
            // 
            resources.ApplyResources(this.nb_300Tout, "nb_300Tout");
            this.nb_300Tout.Maximum = new decimal(new int[] {
            32000,
            0,
            0,
            0});
            this.nb_300Tout.Name = "nb_300Tout";
            this.tt_MBUSTimeouts.SetToolTip(this.nb_300Tout, resources.GetString("nb_300Tout.ToolTip"));
            this.nb_300Tout.Value = new decimal(new int[] {
            254,
            0,
            0,
            0});
            // 
            // nb_timeInterframe
            // 
            resources.ApplyResources(this.nb_timeInterframe, "nb_timeInterframe");
            this.nb_timeInterframe.Maximum = new decimal(new int[] {
            32000,
            0,
            0,
            0});
            this.nb_timeInterframe.Name = "nb_timeInterframe";
            this.tt_MBUSTimeouts.SetToolTip(this.nb_timeInterframe, resources.GetString("nb_timeInterframe.ToolTip"));
            this.nb_timeInterframe.Value = new decimal(new int[] {
            254,
            0,
            0,
            0});
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.FontSize= MetroFramework.MetroLabelSize.Medium;
            this.label1.FontWeight= MetroFramework.MetroLabelWeight.Light;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            this.tt_MBUSTimeouts.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // b_cancel
            // 
            resources.ApplyResources(this.b_cancel, "b_cancel");
            this.b_cancel.Name = "b_cancel";
            this.tt_MBUSTimeouts.SetToolTip(this.b_cancel, resources.GetString("b_cancel.ToolTip"));
            this.b_cancel.UseSelectable = true;
            this.b_cancel.Click += new System.EventHandler(this.b_cancel_Click);
            // 
            // b_save
            // 
            resources.ApplyResources(this.b_save, "b_save");
            this.b_save.Name = "b_save";
            this.tt_MBUSTimeouts.SetToolTip(this.b_save, resources.GetString("b_save.ToolTip"));
            this.b_save.UseSelectable = true;
            this.b_save.Click += new System.EventHandler(this.b_save_Click);
            // 
            // cb_autoSelectUnits
            // 
            resources.ApplyResources(this.cb_autoSelectUnits, "cb_autoSelectUnits");
            this.cb_autoSelectUnits.Checked = true;
            this.cb_autoSelectUnits.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_autoSelectUnits.Name = "cb_autoSelectUnits";
            this.cb_autoSelectUnits.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_MBUSTimeouts.SetToolTip(this.cb_autoSelectUnits, resources.GetString("cb_autoSelectUnits.ToolTip"));
            this.cb_autoSelectUnits.UseSelectable = true;
            // 
            // tt_MBUSTimeouts
            // 
            this.tt_MBUSTimeouts.StyleManager = null;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.p_discover);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAdvDiscoverMbus";
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.tt_MBUSTimeouts.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.frmAdvDiscoverMBUS_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmAdvDiscoverMbus_KeyDown);
            this.p_discover.ResumeLayout(false);
            this.p_discover.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_9600Tout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_4800Tout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_2400Tout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_1200Tout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_600Tout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_300Tout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_timeInterframe)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
