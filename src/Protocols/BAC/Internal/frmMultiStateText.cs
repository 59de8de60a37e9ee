/*
 * Edits a working copy of the multistate text tables in a grid with one row per table: index,
 * state count and one column per state text. Load builds the grid from the copy. A count edit is
 * checked to lie in 2..100, resizes that table's text list and rebuilds the grid. A text edit is
 * written straight into the list. Add and Delete change the copy, and Delete records the removed
 * position in DeletedRows. Save leaves the edited copy in MultistateStatesTable. Cancel nulls it.
 * formModified only decides whether Escape asks before cancelling.
 */
using MetroFramework;
using MetroFramework.Controls;
using QuameTix.JalvirixUtils;
using QuameTix.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace QuameTix.Protocols.BAC.Internal
{
    /// <summary>
    /// Edits the multistate state text tables: each table has its index, its count of states and
    /// one text for each state. Save returns the tables and the indexes of the deleted ones.
    /// </summary>
    public class frmMultiStateText : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Set as MaxInputLength on each text column, so the grid stops typing past 24 characters.
        /// </summary>
        public const int MAX_LENGTH_STATETEXT = 24;
        /// <summary>
        /// Add refuses a new table once the list holds this many.
        /// </summary>
        public const int MAX_LUT_ITEMS = 40;
        /// <summary>
        /// Upper bound checked in CellValidating; the lower bound there is 2.
        /// </summary>
        public const int MAX_NUMOFELEMENTS = 100;
        /// <summary>
        /// Grid layout: column 0 is the index, column 1 the count, and state text i (from 0) sits
        /// in column 2 + i.
        /// </summary>
        private const int COL_INDEX = 0;
        private const int COL_COUNT = 1;
        private const int COL_FIRSTTEXT = 2;

        private bool formModified;

        public List<MultiStatesConfigObject> MultistateStatesTable { get; private set; }
        /// <summary>
        /// Holds positions in the list as it stood at each deletion, in order. Later rows move
        /// down, so deleting row 1 twice records [1, 1] and removes the tables first at positions 1
        /// and 2.
        /// </summary>
        public List<int> DeletedRows { get; private set; }
        /// <summary>
        /// The state map tables, handed back as they came; null after cancel.
        /// </summary>
        public List<BACnetMAPState> MapStateTables { get; private set; }

        public DataGridView dgv_stateText;
        private MetroButton b_addStateTextRow;
        private MetroButton b_deleteStateTextRow;
        private MetroButton b_Save;
        private MetroButton b_cancel;
        private MetroLabel l_stateManagerDescription;
        private MetroFramework.Components.MetroToolTip tt_LUT;

        public frmMultiStateText(List<MultiStatesConfigObject> multiStateTables, List<BACnetMAPState> mapTables)
        {
            // Each table is copied with its own text list, so cancelling leaves the caller's
            // tables as they were.
            MultistateStatesTable = multiStateTables.Select(x => new MultiStatesConfigObject(x) { TextsList = x.TextsList.ToList() }).ToList();
            // Not copied; the same list is handed back on Save.
            MapStateTables = mapTables;
            DeletedRows = new List<int>();
            InitializeComponent();
        }

        private void frmMultiStateText_Load(object sender, EventArgs e)
        {
            TabOrderManager tom = new TabOrderManager(this);
            tom.SetTabOrder();
            tt_LUT.SetToolTip(b_cancel, Resources.tooltip_b_cancel);
            tt_LUT.SetToolTip(b_Save, Resources.tooltip_b_save);
            dgv_stateText.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            JalvirixAnalytics.TrackScreen(Name);

            CreateLUTTables();
            // The change handlers are attached only after CreateLUTTables has filled the grid, and
            // the flag is then cleared, so loading does not count as an edit.
            CommonUtils.EventsChangedOnForm(this, InputControls_OnChange);
            formModified = false;
        }

        private void InputControls_OnChange(object sender, EventArgs e)
        {
            formModified = true;
        }

        /// <summary>
        /// One row a table; the grid has text columns for the largest table, and the cells past
        /// a table's count are locked.
        /// </summary>
        private void CreateLUTTables()
        {
            dgv_stateText.Rows.Clear();
            // The text column count is the largest ElementsCount, or 0 with no tables. Tables with
            // 3 and 5 states give 5 text columns, grid columns 2 to 6.
            int columns = MultistateStatesTable.Count == 0 ? 0 : MultistateStatesTable.Max(x => x.ElementsCount);
            // When the largest table shrinks, surplus columns are removed from the end.
            while (dgv_stateText.ColumnCount > COL_FIRSTTEXT + columns)
            {
                dgv_stateText.Columns.RemoveAt(dgv_stateText.ColumnCount - 1);
            }
            // Headers are numbered from 1: column 2 becomes "ch_Text1" / "Text State 1".
            for (int i = dgv_stateText.ColumnCount; i < COL_FIRSTTEXT + columns; i++)
            {
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.Name = "ch_Text" + (i - 1);
                column.HeaderText = "Text State " + (i - 1);
                column.Width = 90;
                column.MaxInputLength = MAX_LENGTH_STATETEXT;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                dgv_stateText.Columns.Add(column);
            }
            foreach (MultiStatesConfigObject table in MultistateStatesTable)
            {
                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells(dgv_stateText);
                row.Cells[COL_INDEX].Value = table.Index.ToString();
                // Only the count and the text cells are editable; the index follows the table's
                // position.
                row.Cells[COL_INDEX].ReadOnly = true;
                row.Cells[COL_COUNT].Value = table.ElementsCount.ToString();
                for (int i = 0; i < columns; i++)
                {
                    // A table with 3 states in a 5-column grid fills columns 2 to 4. Columns 5 and
                    // 6 stay empty, read-only and greyed.
                    row.Cells[COL_FIRSTTEXT + i].Value = i < table.ElementsCount ? table.TextsList[i] : "";
                    row.Cells[COL_FIRSTTEXT + i].ReadOnly = i >= table.ElementsCount;
                    row.Cells[COL_FIRSTTEXT + i].Style.BackColor = i < table.ElementsCount ? Color.White : SystemColors.Control;
                }
                dgv_stateText.Rows.Add(row);
            }
        }

        private void dgv_stateText_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Text cells are not checked here; only their length is limited, by MaxInputLength.
            if (e.ColumnIndex != COL_COUNT)
            {
                return;
            }
            int count;
            // Anything non-numeric or outside 2..100 is refused. e.Cancel keeps the cell in edit
            // mode until the value is valid.
            if (!int.TryParse(Convert.ToString(e.FormattedValue), out count) || count < 2 || count > MAX_NUMOFELEMENTS)
            {
                MetroMessageBox.Show(this, string.Format("The count of states goes from {0} to {1}", 2, MAX_NUMOFELEMENTS), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// A new count adds states named "State n" or drops the last ones.
        /// </summary>
        private void dgv_stateText_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // The row index is the list position, since the grid is always rebuilt from the list
            // in order.
            MultiStatesConfigObject table = MultistateStatesTable[e.RowIndex];
            if (e.ColumnIndex == COL_COUNT)
            {
                table.ElementsCount = Convert.ToInt32(dgv_stateText.Rows[e.RowIndex].Cells[COL_COUNT].Value);
                // Growing from 3 to 5 adds "State 4" and "State 5". Take then cuts the list, so
                // shrinking from 5 to 2 keeps the first two texts.
                while (table.TextsList.Count < table.ElementsCount)
                {
                    table.TextsList.Add("State " + (table.TextsList.Count + 1));
                }
                table.TextsList = table.TextsList.Take(table.ElementsCount).ToList();
                // The rebuild is posted to run after this handler returns, so the grid's rows are
                // not cleared while it is still ending the edit.
                BeginInvoke((Action)CreateLUTTables);
            }
            else if (e.ColumnIndex >= COL_FIRSTTEXT && e.ColumnIndex - COL_FIRSTTEXT < table.ElementsCount)
            {
                // Edits in locked cells past the count are ignored.
                table.TextsList[e.ColumnIndex - COL_FIRSTTEXT] = Convert.ToString(dgv_stateText.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            }
        }

        private void b_addStateTextRow_Click(object sender, EventArgs e)
        {
            if (MultistateStatesTable.Count >= MAX_LUT_ITEMS)
            {
                MetroMessageBox.Show(this, string.Format(Resources.message_MX_maxLutItems, MAX_LUT_ITEMS), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Count is the next index because Delete renumbers to 0, 1, 2... A new table starts
            // with two states.
            MultistateStatesTable.Add(new MultiStatesConfigObject()
            {
                Index = MultistateStatesTable.Count,
                Name = "",
                ElementsCount = 2,
                TextsList = new List<string>() { "State 1", "State 2" }
            });
            CreateLUTTables();
            dgv_stateText.ClearSelection();
            dgv_stateText.Rows[MultistateStatesTable.Count - 1].Selected = true;
        }

        /// <summary>
        /// The tables after the deleted one move down one index, so the indexes stay 0, 1, 2...
        /// </summary>
        private void b_deleteStateTextRow_Click(object sender, EventArgs e)
        {
            if (dgv_stateText.SelectedCells.Count == 0)
            {
                return;
            }
            // Only the row of the first selected cell is deleted, even if cells in several rows
            // are selected.
            int rowSelected = dgv_stateText.SelectedCells[0].RowIndex;
            DeletedRows.Add(rowSelected);
            MultistateStatesTable.RemoveAt(rowSelected);
            for (int i = 0; i < MultistateStatesTable.Count; i++)
            {
                MultistateStatesTable[i].Index = i;
            }
            CreateLUTTables();
        }

        private void b_Save_Click(object sender, EventArgs e)
        {
            // EndEdit commits a cell still in edit mode, so its CellEndEdit writes into the tables
            // before the form closes.
            dgv_stateText.EndEdit();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            // DeletedRows is left as it was.
            MultistateStatesTable = null;
            MapStateTables = null;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void frmMultiStateText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None)
            {
                // Asks for confirmation only when something was changed since Load.
                if (!formModified || MetroMessageBox.Show(TopLevelControl, Resources.message_closeForm, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                {
                    b_cancel_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Only the index and count columns are built here; CreateLUTTables adds the text columns
        /// on Load.
        /// </summary>
        private void InitializeComponent()
        {
            dgv_stateText = new DataGridView();
            b_addStateTextRow = new MetroButton();
            b_deleteStateTextRow = new MetroButton();
            b_Save = new MetroButton();
            b_cancel = new MetroButton();
            l_stateManagerDescription = new MetroLabel();
            tt_LUT = new MetroFramework.Components.MetroToolTip();
            ((System.ComponentModel.ISupportInitialize)dgv_stateText).BeginInit();
            SuspendLayout();

            l_stateManagerDescription.Text = "State texts of the multistate objects: the count of states and a text for each state";
            l_stateManagerDescription.Location = new Point(20, 60);
            l_stateManagerDescription.Size = new Size(560, 20);
            l_stateManagerDescription.Name = "l_stateManagerDescription";

            dgv_stateText.AllowUserToAddRows = false;
            dgv_stateText.AllowUserToDeleteRows = false;
            dgv_stateText.AllowUserToResizeRows = false;
            dgv_stateText.RowHeadersVisible = false;
            dgv_stateText.BackgroundColor = Color.White;
            dgv_stateText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dgv_stateText.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dgv_stateText.Columns.Add(new DataGridViewTextBoxColumn() { Name = "ch_index", HeaderText = "Index", Width = 50, SortMode = DataGridViewColumnSortMode.NotSortable });
            dgv_stateText.Columns.Add(new DataGridViewTextBoxColumn() { Name = "ch_count", HeaderText = "Count", Width = 50, SortMode = DataGridViewColumnSortMode.NotSortable });
            dgv_stateText.Location = new Point(20, 90);
            dgv_stateText.Size = new Size(640, 300);
            dgv_stateText.Name = "dgv_stateText";
            dgv_stateText.CellValidating += dgv_stateText_CellValidating;
            dgv_stateText.CellEndEdit += dgv_stateText_CellEndEdit;

            b_addStateTextRow.Text = "Add";
            b_addStateTextRow.Name = "b_addStateTextRow";
            b_addStateTextRow.Location = new Point(20, 400);
            b_addStateTextRow.Size = new Size(85, 25);
            b_addStateTextRow.Click += b_addStateTextRow_Click;

            b_deleteStateTextRow.Text = "Delete";
            b_deleteStateTextRow.Name = "b_deleteStateTextRow";
            b_deleteStateTextRow.Location = new Point(115, 400);
            b_deleteStateTextRow.Size = new Size(85, 25);
            b_deleteStateTextRow.Click += b_deleteStateTextRow_Click;

            b_Save.Text = "Save";
            b_Save.Name = "b_Save";
            b_Save.Location = new Point(480, 440);
            b_Save.Size = new Size(85, 25);
            b_Save.Click += b_Save_Click;

            b_cancel.Text = "Cancel";
            b_cancel.Name = "b_cancel";
            b_cancel.Location = new Point(575, 440);
            b_cancel.Size = new Size(85, 25);
            b_cancel.Click += b_cancel_Click;

            ClientSize = new Size(680, 480);
            Controls.Add(l_stateManagerDescription);
            Controls.Add(dgv_stateText);
            Controls.Add(b_addStateTextRow);
            Controls.Add(b_deleteStateTextRow);
            Controls.Add(b_Save);
            Controls.Add(b_cancel);
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Resizable = false;
            Name = "frmMultiStateText";
            Text = "Multistate State Texts";
            StartPosition = FormStartPosition.CenterParent;
            Load += frmMultiStateText_Load;
            KeyDown += frmMultiStateText_KeyDown;
            ((System.ComponentModel.ISupportInitialize)dgv_stateText).EndInit();
            ResumeLayout(false);
        }
    }
}
