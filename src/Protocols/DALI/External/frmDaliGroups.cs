/*
 * Two grids edit a port's DALI groups. The constructor pads the group list it is given (the
 * caller's own list) up to GROUPS_COUNT. Load adds one row per group, and one row per ECG with a
 * check box for each group, and only then hooks up change tracking. Save commits pending edits and
 * rebuilds both lists from the grids by row position. Rows must stay in the same order as the
 * lists, since SaveConfiguration reads row i back into element i. Cancel and Escape leave the
 * public fields as they were given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Controls;
using QuameTix.JalvirixUtils;
using QuameTix.Properties;

namespace QuameTix.Protocols.DALI.External
{
    /// <summary>
    /// Manages the 16 DALI groups of a port: their names and whether they are in use, and which
    /// ECGs of the port belong to each. The port's lists are given back in groups and ecgList on
    /// save; an ECG or group that did not change keeps its object.
    /// </summary>
    public class frmDaliGroups : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// These are indexes into dgv_groups cells and must match the column order built in
        /// InitializeComponent: 0 is the index, 1 the check box, 2 the description.
        /// </summary>
        private const int COL_GROUP_ENABLED = 1;
        private const int COL_GROUP_DESCRIPTION = 2;

        /// <summary>
        /// Set by any cell change after Load, and read by Escape to decide whether to ask before
        /// discarding.
        /// </summary>
        private bool formModified;
        public List<DaliGroup> groups;
        public List<DaliEcg> ecgList;

        protected internal IContainer components;
        private DataGridView dgv_groups;
        private DataGridView dgv_members;
        private MetroLabel l_groups;
        private MetroLabel l_members;
        private MetroButton b_save;
        private MetroButton b_cancel;

        public frmDaliGroups(List<DaliEcg> ecgs, List<DaliGroup> portGroups)
        {
            Owner = (Form)Program.GetMainForm();
            ecgList = ecgs;
            groups = portGroups;
            // A port always has the 16 DALI groups, in index order; any missing one is added
            // unused.
            for (int i = groups.Count; i < JalvirixDali.GROUPS_COUNT; i++)
            {
                // For example, with 3 groups given, indexes 3 to GROUPS_COUNT - 1 are added. Port
                // comes from the first existing group, else from the first ECG; with neither it is
                // the default of that type.
                groups.Add(new DaliGroup()
                {
                    Index = i,
                    Description = "Group " + i,
                    Enabled = false,
                    Port = groups.Count > 0 ? groups[0].Port : ecgs.Select(x => x.PortType).FirstOrDefault()
                });
            }
            InitializeComponent();
            JalvirixAnalytics.TrackScreen(Name);
        }

        private void frmDaliGroups_Load(object sender, EventArgs e)
        {
            foreach (DaliGroup group in groups)
                dgv_groups.Rows.Add(group.Index.ToString(), group.Enabled, group.Description);

            foreach (DaliEcg ecg in ecgList)
            {
                int row = dgv_members.Rows.Add();
                dgv_members.Rows[row].Cells[0].Value = ecg.Description;
                // Column i + 1 holds group i because column 0 is the ECG name. Contains is used,
                // so the order or repeats in ecg.Groups do not change the check.
                for (int i = 0; i < JalvirixDali.GROUPS_COUNT; i++)
                    dgv_members.Rows[row].Cells[i + 1].Value = ecg.Groups.Contains(i);
            }

            // Hooked up after filling, so Load's own writes do not set formModified.
            dgv_groups.CellValueChanged += InputControls_OnChange;
            dgv_members.CellValueChanged += InputControls_OnChange;
            formModified = false;
        }

        private void InputControls_OnChange(object sender, EventArgs e)
        {
            formModified = true;
        }

        private void dgv_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Check boxes change their value only once committed.
            DataGridView dgv = (DataGridView)sender;
            // Committing at once makes CellValueChanged fire on the click itself, so formModified
            // is already set if Escape follows before the cell is left.
            if (dgv.IsCurrentCellDirty && dgv.CurrentCell is DataGridViewCheckBoxCell)
                dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void b_save_Click(object sender, EventArgs e)
        {
            // Ending edits pushes a description still being typed into its cell, so
            // SaveConfiguration reads it.
            dgv_groups.EndEdit();
            dgv_members.EndEdit();
            SaveConfiguration();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void SaveConfiguration()
        {
            List<DaliGroup> newGroups = new List<DaliGroup>();
            for (int i = 0; i < groups.Count; i++)
            {
                DataGridViewRow row = dgv_groups.Rows[i];
                // Convert.ToBoolean(null) is false, so a check cell with no value counts as not in
                // use.
                bool enabled = Convert.ToBoolean(row.Cells[COL_GROUP_ENABLED].Value);
                string description = Convert.ToString(row.Cells[COL_GROUP_DESCRIPTION].Value);
                // A row that did not change keeps its existing object; a changed row gets a new
                // DaliGroup built from the old one.
                if (enabled == groups[i].Enabled && description == groups[i].Description)
                {
                    newGroups.Add(groups[i]);
                }
                else
                {
                    DaliGroup group = new DaliGroup(groups[i]);
                    group.Enabled = enabled;
                    group.Description = description;
                    newGroups.Add(group);
                }
            }
            groups = newGroups;

            List<DaliEcg> newEcgList = new List<DaliEcg>();
            for (int i = 0; i < ecgList.Count; i++)
            {
                List<int> ecgGroups = new List<int>();
                for (int g = 0; g < JalvirixDali.GROUPS_COUNT; g++)
                {
                    if (Convert.ToBoolean(dgv_members.Rows[i].Cells[g + 1].Value))
                        ecgGroups.Add(g);
                }
                // Checks are read in ascending order, so the stored groups are sorted before
                // comparing. For example, stored {5, 2} with checks at 2 and 5 is unchanged and
                // keeps its object, while stored {2, 2} against a check at 2 is not equal and gets
                // a new ECG.
                if (ecgGroups.SequenceEqual(ecgList[i].Groups.OrderBy(x => x)))
                {
                    newEcgList.Add(ecgList[i]);
                }
                else
                {
                    DaliEcg ecg = new DaliEcg(ecgList[i]);
                    ecg.Groups = ecgGroups;
                    newEcgList.Add(ecg);
                }
            }
            // The caller reads groups and ecgList back once DialogResult is OK.
            ecgList = newEcgList;
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void frmDaliGroups_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && e.Modifiers == 0)
            {
                // KeyPreview lets the form see Escape first. Modifiers == 0 means Escape alone.
                // With no changes the form closes at once; otherwise it closes only on OK.
                if (!formModified || MetroMessageBox.Show(TopLevelControl, Resources.message_closeForm, string.Empty, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                    b_cancel_Click(null, null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            l_groups = new MetroLabel();
            dgv_groups = new DataGridView();
            l_members = new MetroLabel();
            dgv_members = new DataGridView();
            b_save = new MetroButton();
            b_cancel = new MetroButton();
            ((ISupportInitialize)dgv_groups).BeginInit();
            ((ISupportInitialize)dgv_members).BeginInit();
            SuspendLayout();
            // 
            // l_groups
            // 
            l_groups.AutoSize = true;
            l_groups.Location = new Point(23, 60);
            l_groups.Name = "l_groups";
            l_groups.Text = "Groups";
            // 
            // dgv_groups
            // 
            dgv_groups.AllowUserToAddRows = false;
            dgv_groups.AllowUserToDeleteRows = false;
            dgv_groups.AllowUserToResizeRows = false;
            dgv_groups.BackgroundColor = Color.White;
            dgv_groups.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgv_groups.Columns.Add(new DataGridViewTextBoxColumn() { Name = "col_group", HeaderText = "Group", ReadOnly = true, Width = 60 });
            dgv_groups.Columns.Add(new DataGridViewCheckBoxColumn() { Name = "col_enabled", HeaderText = "In use", Width = 60 });
            dgv_groups.Columns.Add(new DataGridViewTextBoxColumn() { Name = "col_description", HeaderText = "Description", Width = 250 });
            dgv_groups.Location = new Point(23, 85);
            dgv_groups.Name = "dgv_groups";
            dgv_groups.RowHeadersVisible = false;
            dgv_groups.Size = new Size(400, 200);
            dgv_groups.CurrentCellDirtyStateChanged += new EventHandler(dgv_CurrentCellDirtyStateChanged);
            // 
            // l_members
            // 
            l_members.AutoSize = true;
            l_members.Location = new Point(23, 295);
            l_members.Name = "l_members";
            l_members.Text = "Groups of each ECG";
            // 
            // dgv_members
            // 
            dgv_members.AllowUserToAddRows = false;
            dgv_members.AllowUserToDeleteRows = false;
            dgv_members.AllowUserToResizeRows = false;
            dgv_members.BackgroundColor = Color.White;
            dgv_members.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgv_members.Columns.Add(new DataGridViewTextBoxColumn() { Name = "col_ecg", HeaderText = "ECG", ReadOnly = true, Width = 120, Frozen = true });
            for (int i = 0; i < JalvirixDali.GROUPS_COUNT; i++)
                dgv_members.Columns.Add(new DataGridViewCheckBoxColumn() { Name = "col_g" + i, HeaderText = "G" + i, Width = 32 });
            dgv_members.Location = new Point(23, 320);
            dgv_members.Name = "dgv_members";
            dgv_members.RowHeadersVisible = false;
            dgv_members.Size = new Size(680, 220);
            dgv_members.CurrentCellDirtyStateChanged += new EventHandler(dgv_CurrentCellDirtyStateChanged);
            // 
            // b_save
            // 
            b_save.Location = new Point(523, 555);
            b_save.Name = "b_save";
            b_save.Size = new Size(85, 30);
            b_save.Text = "Save";
            b_save.UseSelectable = true;
            b_save.Click += new EventHandler(b_save_Click);
            // 
            // b_cancel
            // 
            b_cancel.Location = new Point(618, 555);
            b_cancel.Name = "b_cancel";
            b_cancel.Size = new Size(85, 30);
            b_cancel.Text = "Cancel";
            b_cancel.UseSelectable = true;
            b_cancel.Click += new EventHandler(b_cancel_Click);
            // 
            // frmDaliGroups
            // 
            ClientSize = new Size(726, 605);
            ControlBox = false;
            Controls.Add(l_groups);
            Controls.Add(dgv_groups);
            Controls.Add(l_members);
            Controls.Add(dgv_members);
            Controls.Add(b_save);
            Controls.Add(b_cancel);
            KeyPreview = true;
            MaximizeBox = false;
            Name = "frmDaliGroups";
            Resizable = false;
            ShowInTaskbar = false;
            Text = "DALI Groups";
            Load += new EventHandler(frmDaliGroups_Load);
            KeyDown += new KeyEventHandler(frmDaliGroups_KeyDown);
            ((ISupportInitialize)dgv_groups).EndInit();
            ((ISupportInitialize)dgv_members).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
