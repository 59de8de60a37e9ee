/*
 * Edits a list of binary state texts, where each entry pairs an index with an active text and an
 * inactive text. The form keeps the caller's list object itself, not a copy, so every add, delete
 * and cell edit changes that list directly. After each add or delete the grid is cleared and
 * rebuilt from the list, and after each cell edit the list is cleared and rebuilt from the grid,
 * so list position and grid row always match. Save just closes; Cancel and Escape set the list
 * field to null first, so a caller reading it afterwards can tell a cancel from a save. Load must
 * run before a delete, because that is where the deleted-row list is created, and only when a list
 * was passed in.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Components;
using MetroFramework.Forms;
using QuameTix.JalvirixUtils;
using System.Reflection;

using QuameTix.Properties;

/// <summary>
/// Internal Selection of binary states 0=false, 1=true
/// </summary>
namespace QuameTix.Protocols.BAC.Internal
{
    /// <summary>
    /// Window Form Class to internally manage the binary states ON/OFF
    /// </summary>
    public partial class frmBinaryStateText : MetroForm
    {
        /// <summary>
        /// Turned on by the change events that Load wires to every control; Escape uses it to
        /// decide whether to ask before closing.
        /// </summary>
        private bool formModified;
        /// <summary>
        /// The caller's own list; it becomes null after a cancel.
        /// </summary>
        public List<BinaryStatesConfigObject> binaryStateTables;
        /// <summary>
        /// Gets the row index of each deleted row, in order.
        /// </summary>
        public List<int> deletedRows;
        /// <summary>
        /// Applied as MaxInputLength on both text cells of every row.
        /// </summary>
        public const int MAX_LENGTH_STATETEXT = 24;

        /// <summary>
        /// The add button refuses once the list holds this many entries.
        /// </summary>
        public const int MAX_LUT_ITEMS = 40;
        public const int MAX_NUMOFELEMENTS = 100;

        /// <summary>
        /// Constructor for the states internal selection
        /// </summary>
        public frmBinaryStateText()
        {
            InitializeComponent();
        }

        public frmBinaryStateText(List<BinaryStatesConfigObject> lut)
        {
            // Only the reference is stored, so the form edits the caller's list.
            binaryStateTables = lut;
            InitializeComponent();
        }

        #region UserEvents

        private void frmSelectValueLUT_Load(object sender, EventArgs e)
        {
            TabOrderManager tom = new TabOrderManager(this);
            tom.SetTabOrder();
            SetCustomTooltips();

            JalvirixAnalytics.TrackScreen(Name);

            if (binaryStateTables != null)
            {

                deletedRows = new List<int>();

                // DoubleBuffered is not public on DataGridView, so it is set through reflection to
                // cut down flicker while the header bands are painted.
                dgv_stateText.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(dgv_stateText, true, null);

                // Focusing the label means no grid cell starts out active.
                ActiveControl = l_stateManagerDescription;

            }

            dgv_stateText.Rows.Clear();
            CreateLUTTables();

            // Event for detecting changes on all controls that belongs to the current frm window
            // and toggles the variable formModified
            CommonUtils.EventsChangedOnForm(this, InputControls_OnChange);
            // Reset after the change handlers are wired, so the form starts out unmodified.
            formModified = false;
        }

        void InputControls_OnChange(object sender, EventArgs e)
        {
            formModified = true;
        }

        private void b_Save_Click(object sender, EventArgs e)
        {
            // No copy back is needed, because each cell edit already rewrote the list.
            Close();
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            // Null tells the caller the dialog was cancelled, although earlier edits have already
            // changed the list object.
            binaryStateTables = null;
            Close();
        }

        private void dgv_selectLUT_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Rebuilds the whole list from the grid, whichever cell was edited.
            UpdateLUTTablesObject(e.RowIndex, e.ColumnIndex);
        }
        
        private void b_addStateTextRow_Click(object sender, EventArgs e)
        {
            if (binaryStateTables.Count >= MAX_LUT_ITEMS)
            {
                MetroMessageBox.Show(this, string.Format(Resources.message_MX_maxLutItems, MAX_LUT_ITEMS), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                CreateNewLUT();
                dgv_stateText.Rows.Clear();
                CreateLUTTables();
                dgv_stateText.ClearSelection();
                // The grid was rebuilt in list order, so the new entry is the last row, at Count -
                // 1.
                dgv_stateText.Rows[binaryStateTables.Count - 1].Selected = true;
            }
        }

        private void b_deleteStateTextRow_Click(object sender, EventArgs e)
        {
            if (dgv_stateText.SelectedCells.Count > 0)
            {

                // The grid allows only a single selection, so the first selected cell gives the
                // row to remove.
                int rowSelected = dgv_stateText.SelectedCells[0].RowIndex;

                deletedRows.Add(dgv_stateText.Rows[rowSelected].Index);

                // Grid row index equals list position, because the grid is always built in list
                // order.
                DeleteLUT(rowSelected);


                // Each entry is replaced by a copy, and entries above the removed one are shifted
                // down; for example, indexes 0,1,2,3 with row 1 deleted become 0,2,3 and then
                // 0,1,2.
                for (int i = 0; i < binaryStateTables.Count; i++)
                {
                    var sl = new BinaryStatesConfigObject(binaryStateTables[i]);
                    if (binaryStateTables[i].Index > rowSelected)
                    {
                        sl.Index--;
                    }
                    binaryStateTables[i] = sl;
                }

                dgv_stateText.Rows.Clear();
                CreateLUTTables();
            }


        }

        private void frmSelectValueLUT_KeyDown(object sender, KeyEventArgs e)
        {
            // Marks Delete as handled while rows are selected, so the key does nothing there and
            // rows are removed only through the delete button.
            if (e.KeyCode == Keys.Delete && (dgv_stateText.SelectedRows.Count > 0))
            {
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None)
            {
                // KeyPreview is on, so the form sees Escape before the grid does.
                if (formModified)
                {
                    if (MetroMessageBox.Show(TopLevelControl, Resources.message_closeForm, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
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

        private void dgv_selectLUT_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
        }

        /// <summary>
        /// Header template
        /// </summary>
        private void dgv_selectLUT_Paint(object sender, PaintEventArgs e)
        {
            // Numbers the "State n" bands drawn over the top half of the headers.
            int index = 1;
            // Each band covers a pair of columns, starting at column 4.
            for (int i = 4; i < dgv_stateText.Columns.Count; i += 2)
            {
                var w1 = dgv_stateText.GetCellDisplayRectangle(i, -1, true);
                var w2 =
                    dgv_stateText.GetCellDisplayRectangle(i, -1, true).Width +
                    dgv_stateText.GetCellDisplayRectangle(i + 1, -1, true).Width;
                // An X of 0 means the column is not on screen, so the band is moved to start just
                // after the row headers.
                if (w1.X == 0)
                {
                    w1.X = dgv_stateText.RowHeadersWidth;
                }
                w1.Y += 1;
                // The band spans both columns, less one pixel so the grid line between headers
                // stays visible.
                w1.Width = w2 - 1;
                // Only the upper half of the header is filled, leaving the lower half for the
                // column's own caption.
                w1.Height = dgv_stateText.ColumnHeadersHeight / 2 - 2;
                e.Graphics.FillRectangle(new SolidBrush(SystemColors.ControlDark), w1);
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                e.Graphics.DrawString("State " + index, dgv_stateText.ColumnHeadersDefaultCellStyle.Font,
                                      new SolidBrush(dgv_stateText.ColumnHeadersDefaultCellStyle.ForeColor), w1, format);
                index++;
            }
        }

        // For updating the header when a column size is changed by the user
        private void dgv_selectLUT_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Repaints only the top half of the header, where the bands are drawn, so they follow
            // the new column widths.
            var rtHeader = dgv_stateText.DisplayRectangle;
            rtHeader.Height = dgv_stateText.ColumnHeadersHeight / 2;
            dgv_stateText.Invalidate(rtHeader);
        }

        private void dgv_selectLUT_Scroll(object sender, ScrollEventArgs e)
        {
            // Same partial repaint as for width changes, so the bands move with the scrolled
            // columns.
            var rtHeader = dgv_stateText.DisplayRectangle;
            rtHeader.Height = dgv_stateText.ColumnHeadersHeight / 2;
            dgv_stateText.Invalidate(rtHeader);
        }

        private void dgv_selectLUT_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {

        }

        private void SetCustomTooltips()
        {
            // Selection colour is taken from the OEM setting rather than the designer's teal.
            dgv_stateText.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            dgv_stateText.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;

            tt_LUT.SetToolTip(b_addStateTextRow, Resources.tooltip_b_insertBinaryState);
            tt_LUT.SetToolTip(b_deleteStateTextRow, Resources.tooltip_b_deleteBinaryState);
            tt_LUT.SetToolTip(b_cancel, Resources.tooltip_b_cancel);
            tt_LUT.SetToolTip(b_Save, Resources.tooltip_b_save);
        }

        #endregion UserEvents

        #region ObjectManager

        private void CreateLUTTables()
        {
            try
            {
                foreach (BinaryStatesConfigObject temporalLUT in binaryStateTables)
                {
                    DataGridViewRow dgvr = new DataGridViewRow();
                    DataGridViewCell dgvc = new DataGridViewTextBoxCell();

                    // The first cell holds the index, in the column the designer made read-only.
                    dgvc.Value = temporalLUT.Index.ToString();
                    dgvr.Cells.Add(dgvc);
                    dgvc.Style.BackColor = Color.White;

                    DataGridViewTextBoxCell dgvLutvalue = new DataGridViewTextBoxCell();
                    dgvLutvalue.Value = temporalLUT.ActiveText;
                    // Limits typing to MAX_LENGTH_STATETEXT characters for the active text.
                    dgvLutvalue.MaxInputLength = MAX_LENGTH_STATETEXT;
                    dgvr.Cells.Add(dgvLutvalue);
                    dgvLutvalue.Style.BackColor = Color.White;

                    dgvLutvalue = new DataGridViewTextBoxCell();
                    dgvLutvalue.Value = temporalLUT.InactiveText;
                    dgvLutvalue.MaxInputLength = MAX_LENGTH_STATETEXT;
                    dgvr.Cells.Add(dgvLutvalue);
                    dgvLutvalue.Style.BackColor = Color.White;

                    dgv_stateText.Rows.Add(dgvr);

                    // Resets the font on every column once for each row added.
                    foreach (DataGridViewColumn col in dgv_stateText.Columns)
                    {
                        col.DefaultCellStyle.Font = new Font("Segoe UI", 8.75f);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while building rows ends up here, and rows added so far stay in the
                // grid.
                MetroMessageBox.Show(this, Resources.message_lutError + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void UpdateLUTTablesObject(int rowIndex, int columnIndex)
        {
            // The list is emptied and refilled from the grid rows in display order.
            binaryStateTables.Clear();
            foreach (DataGridViewRow row in dgv_stateText.Rows)
            {
                BinaryStatesConfigObject tempLut = new BinaryStatesConfigObject();
                // Index comes from the row position, which keeps indexes contiguous from 0.
                tempLut.Index = row.Index;
                tempLut.ActiveText = row.Cells[1].Value.ToString();
                tempLut.InactiveText = row.Cells[2].Value.ToString();

                binaryStateTables.Add(tempLut);
            }
        }

        private void ArrangeColumns()
        {
            dgv_stateText.Rows.Clear();
            // Removes every column after the first four, then rebuilds the rows.
            while (dgv_stateText.ColumnCount > 4)
            {
                dgv_stateText.Columns.RemoveAt(4);
            }
            CreateLUTTables();
        }

        private void CreateNewLUT()
        {
            var newLUT = new BinaryStatesConfigObject();
            // The new entry gets the next index; three entries numbered 0 to 2 give 3.
            newLUT.Index = binaryStateTables.Count;
            newLUT.ActiveText = "Active";
            newLUT.InactiveText = "Inactive";
            binaryStateTables.Add(newLUT);
        }

        private void DeleteLUT(int index)
        {
            // Removes by list position, which matches the grid row index.
            binaryStateTables.RemoveAt(index);
        }

        #endregion ObjectManager
    }
}
