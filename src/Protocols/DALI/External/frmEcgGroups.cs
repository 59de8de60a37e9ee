/*
 * Shows one check box per DALI group and lets the user choose which groups an ECG belongs to. The
 * constructor takes the group list and the caller's list of selected group indices; Load builds
 * the check boxes in group order, ticking those already selected, then starts tracking edits. Save
 * rebuilds the caller's list from the ticked boxes and closes with OK, while Cancel or Escape
 * closes with Cancel and leaves the list as it was, Escape first asking when something changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuameTix.JalvirixUtils;
using QuameTix.Properties;
using MetroFramework.Controls;
using System.Linq;

namespace QuameTix.Protocols.DALI.External
{
    /// <summary>
    /// Small form that allows the user to select the DALI groups of an ECG
    /// </summary>
    public class frmEcgGroups : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Set by any input change once Load has hooked the change handlers; it decides whether
        /// Escape asks before closing.
        /// </summary>
        private bool formModified;
        private List<DaliGroup> _groups = new List<DaliGroup>();
        /// <summary>
        /// Holds the caller's own list rather than a copy, so SaveConfiguration's changes reach the
        /// caller directly; it stores group Index values, not positions.
        /// </summary>
        public List<int> selectedGroups = new List<int>();

        protected internal IContainer components;
        protected internal Panel p_manageGroups;
        protected internal Panel p_groups;
        private MetroButton b_save;
        private MetroButton b_cancel;
        private MetroLabel label15;

        public frmEcgGroups(List<int> groupsInECG, List<DaliGroup> groups)
        {
            Owner = Program.GetMainForm();
            _groups = groups;
            selectedGroups = groupsInECG;
            InitializeComponent();
            JalvirixAnalytics.TrackScreen(Name);
        }

        //----------------------------------------------- Form Events -------------------------
        #region Form Events

        private void frmECGGroups_Load(object sender, EventArgs e)
        {
            TabOrderManager tabOrderManager = new TabOrderManager(this);
            tabOrderManager.SetTabOrder();
            foreach (DaliGroup group in _groups)
            {
                // Matching is by group.Index, so a selected index with no group in _groups gets no
                // box and is dropped on save, since the list is rebuilt only from the boxes.
                if (selectedGroups.Contains(group.Index))
                    AddGroupToPanel(group.Description, true);
                else 
                    AddGroupToPanel(group.Description, false);
            }
            
            CommonUtils.EventsChangedOnForm(this, InputControls_OnChange);
            // Cleared after the handlers are hooked so the form starts out unmodified.
            formModified = false;
        }

        private void InputControls_OnChange(object sender, EventArgs e)
        {
            formModified = true;
        }

        #endregion
        //-------------------------------------------------------------------------------------

        //----------------------------------------- AUXILIAR METHODS -----------------------
        #region Auxiliar Methods
        /// <summary>
        /// Add a group to the group list panel
        /// </summary>
        /// <param name="description">Group description</param>
        /// <param name="isChecked">Whether the group is selected</param>
        private void AddGroupToPanel(string description, Boolean isChecked)
        {
            MetroCheckBox cb = new MetroCheckBox();

            cb.Text = description;
            cb.Checked = isChecked;
            // Placement is computed before the add, so the new box lands 23 pixels below the
            // lowest existing one.
            cb.Location = GetNextLocation(p_groups);
            // Equals the count before adding, so boxes tab in the order they are added: 0, 1, 2
            // and so on.
            cb.TabIndex = p_groups.Controls.Count;
            p_groups.Controls.Add(cb);
        }


        #endregion
        //------------------------------------------------------------------------------------------

        //--------------------------------------------- BUTTONS ------------------------------------
        #region BUTTONS
        private Point GetNextLocation(Panel p_external)
        {
            // Scans every child for the largest Y: an empty panel gives (10, 0), while boxes at Y
            // 0 and 23 give 23 + 23, so (10, 46).
            int locX = 10;
            int locY = 0;

            //Get last location
            foreach (Control c in p_external.Controls)
            {
                if (locY < c.Location.Y)
                    locY = c.Location.Y;
            }

            if (p_external.Controls.Count == 0)
                locY += 0;
            else
                locY += 23;

            return new Point(locX, locY);
        }

        /// <summary>
        /// Event fire when the user click on save button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void b_save_Click(object sender, EventArgs e)
        {
            // Saving runs before Close so the caller can read the updated list once the dialog
            // returns OK.
            SaveConfiguration();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void SaveConfiguration()
        {
            // Rebuilt from scratch, so unticking a box removes its group.
            selectedGroups.Clear();

            // Only AddGroupToPanel fills p_groups, in _groups order, so every control is a check
            // box and i is its position in _groups. The group.Index is stored, not the position i.
            for (int i = 0; i < p_groups.Controls.Count; i++)
            {
                if (((MetroCheckBox)p_groups.Controls[i]).Checked)
                    selectedGroups.Add(_groups[i].Index);
            }

        }
        /// <summary>
        /// Event fire when the user click on cancel button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void b_cancel_Click(object sender, EventArgs e)
        {
            // selectedGroups is not touched here, so the caller's list keeps its earlier content.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Checks if the key pressed is ESC
        /// Check modifiedForm attribute, if form has been modified
        /// warns the user before exiting the forms 
        /// </summary>
        private void frmEcgGroups_KeyDown(object sender, KeyEventArgs e)
        {
            //If ESC key is pressed
            if (e.KeyCode == Keys.Escape && e.Modifiers == 0)
            {
                // The bare-Escape test above ignores Escape with Ctrl, Alt or Shift; KeyPreview,
                // set in InitializeComponent, lets the form see the key even when a check box has
                // focus. An unchanged form closes at once.
                if (formModified)
                {
                    if (MetroFramework.MetroMessageBox.Show(TopLevelControl, Resources.message_closeForm, string.Empty, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                    {
                        b_cancel_Click(null, null);
                    }
                }
                else
                {
                    b_cancel_Click(null, null);
                }

            }
        }
        #endregion

        /// <summary>
        /// Releases components only on an explicit Dispose call, not from the finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds only the fixed controls; the check boxes are added to p_groups later, in Load.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmEcgGroups));
            p_manageGroups = new Panel();
            label15 = new MetroLabel();
            p_groups = new Panel();
            b_save = new MetroButton();
            b_cancel = new MetroButton();
            p_manageGroups.SuspendLayout();
            SuspendLayout();
            // 
            // p_manageGroups
            // 
            resources.ApplyResources(p_manageGroups, "p_manageGroups");
            p_manageGroups.Controls.Add(label15);
            p_manageGroups.Controls.Add(p_groups);
            p_manageGroups.Controls.Add(b_save);
            p_manageGroups.Controls.Add(b_cancel);
            p_manageGroups.Name = "p_manageGroups";
            // 
            // label15
            // 
            resources.ApplyResources(label15, "label15");
            label15.FontSize = MetroFramework.MetroLabelSize.Medium;
            label15.FontWeight = MetroFramework.MetroLabelWeight.Light;
            label15.ForeColor = Color.Black;
            label15.Name = "label15";
            label15.WrapToLine = true;
            // 
            // p_groups
            // 
            resources.ApplyResources(p_groups, "p_groups");
            p_groups.Name = "p_groups";
            // 
            // b_save
            // 
            resources.ApplyResources(b_save, "b_save");
            b_save.Name = "b_save";
            b_save.UseSelectable = true;
            b_save.Click += new EventHandler(b_save_Click);
            // 
            // b_cancel
            // 
            resources.ApplyResources(b_cancel, "b_cancel");
            b_cancel.Name = "b_cancel";
            b_cancel.UseSelectable = true;
            b_cancel.Click += new EventHandler(b_cancel_Click);
            // 
            // frmEcgGroups
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            ControlBox = false;
            Controls.Add(p_manageGroups);
            KeyPreview = true;
            MaximizeBox = false;
            Name = "frmEcgGroups";
            Resizable = false;
            ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            Load += new EventHandler(frmECGGroups_Load);
            KeyDown += new KeyEventHandler(frmEcgGroups_KeyDown);
            p_manageGroups.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
