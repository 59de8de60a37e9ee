/*
 * Shows a modal picker in which the user chooses one binary state table by grid row, or none, and
 * hands the choice back through SelectedIndex. The constructor stores the tables and the current
 * choice. Load fills one read-only row per table and either selects the matching row or checks the
 * "no state text" button. Save turns the button and the selected row into the index and closes
 * with OK. Cancel or Escape sets -1 and nulls the table list.
 */
using MetroFramework.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace QuameTix.Protocols.BAC.Internal
{
    /// <summary>
    /// Picks the binary state text of the objects of a grid cell: one of the binary state tables or
    /// none.
    /// </summary>
    public class frmBinaryStateSelector : MetroFramework.Forms.MetroForm
    {
        public List<BinaryStatesConfigObject> binaryStateTables;
        /// <summary>
        /// 255 is "no table", on entry and on save; -1 is set only on cancel.
        /// </summary>
        private int _selectedIndex = 255;
        public int SelectedIndex { get { return _selectedIndex; } }

        public DataGridView dgv_stateText;
        private MetroButton b_cancel;
        private MetroButton b_Save;
        private MetroRadioButton rb_emptyLUT;
        private MetroFramework.Components.MetroToolTip tt_LUT;

        public frmBinaryStateSelector(List<BinaryStatesConfigObject> textTable, int selectedIndex)
        {
            binaryStateTables = textTable;
            _selectedIndex = selectedIndex;
            InitializeComponent();
        }

        private void frmBinaryStateSelector_Load(object sender, EventArgs e)
        {
            TabOrderManager tom = new TabOrderManager(this);
            tom.SetTabOrder();
            tt_LUT.SetToolTip(b_cancel, QuameTix.Properties.Resources.tooltip_b_cancel);
            tt_LUT.SetToolTip(b_Save, QuameTix.Properties.Resources.tooltip_b_save);
            JalvirixAnalytics.TrackScreen(Name);

            dgv_stateText.Rows.Clear();
            foreach (BinaryStatesConfigObject table in binaryStateTables)
            {
                dgv_stateText.Rows.Add(table.Index.ToString(), table.ActiveText, table.InactiveText);
            }
            dgv_stateText.ClearSelection();

            // 255 and -1 both mean no table; any other value is a row of the grid.
            if (_selectedIndex == 255 || _selectedIndex == -1 || _selectedIndex >= dgv_stateText.Rows.Count)
            {
                rb_emptyLUT.Checked = true;
            }
            else
            {
                // The value is a row position in binaryStateTables, not the Index value shown in
                // the first column.
                dgv_stateText.Rows[_selectedIndex].Selected = true;
            }
        }

        private void b_Save_Click(object sender, EventArgs e)
        {
            // If the button is unchecked but no row is selected, the choice still falls back to
            // 255.
            if (rb_emptyLUT.Checked || dgv_stateText.SelectedRows.Count == 0)
            {
                _selectedIndex = 255;
            }
            else
            {
                // MultiSelect is off, so there is at most one selected row; picking the third row
                // saves 2.
                _selectedIndex = dgv_stateText.SelectedRows[0].Index;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            // A caller that reads binaryStateTables after Cancel gets null.
            binaryStateTables = null;
            _selectedIndex = -1;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void rb_emptyLUT_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_emptyLUT.Checked)
            {
                // Clearing the selection raises SelectionChanged with no selected rows, so that
                // handler leaves the button checked.
                dgv_stateText.ClearSelection();
            }
        }

        private void dgv_stateText_SelectionChanged(object sender, EventArgs e)
        {
            // Picking a row unchecks "no table", so the two choices exclude each other.
            if (dgv_stateText.SelectedRows.Count > 0)
            {
                rb_emptyLUT.Checked = false;
            }
        }

        private void dgv_stateText_DoubleClick(object sender, EventArgs e)
        {
            if (dgv_stateText.CurrentRow != null)
            {
                rb_emptyLUT.Checked = false;
                // A double-click saves at once. Unchecking first makes Save take the row;
                // CurrentRow is null when the grid has no rows.
                b_Save_Click(sender, e);
            }
        }

        private void frmBinaryStateSelector_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None)
            {
                // KeyPreview is set, so the form sees Escape even while the grid has focus.
                b_cancel_Click(null, null);
            }
        }

        private void InitializeComponent()
        {
            dgv_stateText = new DataGridView();
            b_cancel = new MetroButton();
            b_Save = new MetroButton();
            rb_emptyLUT = new MetroRadioButton();
            tt_LUT = new MetroFramework.Components.MetroToolTip();
            ((System.ComponentModel.ISupportInitialize)dgv_stateText).BeginInit();
            SuspendLayout();

            dgv_stateText.AllowUserToAddRows = false;
            dgv_stateText.AllowUserToDeleteRows = false;
            dgv_stateText.AllowUserToResizeRows = false;
            dgv_stateText.ReadOnly = true;
            dgv_stateText.MultiSelect = false;
            dgv_stateText.RowHeadersVisible = false;
            dgv_stateText.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv_stateText.BackgroundColor = Color.White;
            dgv_stateText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dgv_stateText.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dgv_stateText.Columns.Add("ch_index", "Index");
            dgv_stateText.Columns.Add("ch_activeText", "Active Text");
            dgv_stateText.Columns.Add("ch_inactiveText", "Inactive Text");
            dgv_stateText.Columns[0].Width = 60;
            dgv_stateText.Columns[1].Width = 170;
            dgv_stateText.Columns[2].Width = 170;
            dgv_stateText.Location = new Point(20, 60);
            dgv_stateText.Size = new Size(420, 250);
            dgv_stateText.Name = "dgv_stateText";
            dgv_stateText.SelectionChanged += dgv_stateText_SelectionChanged;
            dgv_stateText.DoubleClick += dgv_stateText_DoubleClick;

            rb_emptyLUT.Text = "No state text";
            rb_emptyLUT.Name = "rb_emptyLUT";
            rb_emptyLUT.Location = new Point(20, 320);
            rb_emptyLUT.Size = new Size(200, 20);
            rb_emptyLUT.CheckedChanged += rb_emptyLUT_CheckedChanged;

            b_Save.Text = "Save";
            b_Save.Name = "b_Save";
            b_Save.Location = new Point(260, 350);
            b_Save.Size = new Size(85, 25);
            b_Save.Click += b_Save_Click;

            b_cancel.Text = "Cancel";
            b_cancel.Name = "b_cancel";
            b_cancel.Location = new Point(355, 350);
            b_cancel.Size = new Size(85, 25);
            b_cancel.Click += b_cancel_Click;

            ClientSize = new Size(460, 395);
            Controls.Add(dgv_stateText);
            Controls.Add(rb_emptyLUT);
            Controls.Add(b_Save);
            Controls.Add(b_cancel);
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Resizable = false;
            Name = "frmBinaryStateSelector";
            Text = "Binary State Text";
            StartPosition = FormStartPosition.CenterParent;
            Load += frmBinaryStateSelector_Load;
            KeyDown += frmBinaryStateSelector_KeyDown;
            ((System.ComponentModel.ISupportInitialize)dgv_stateText).EndInit();
            ResumeLayout(false);
        }
    }
}
