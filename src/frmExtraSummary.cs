/*
 * Shows a project's summary in a read-only grid and can export the visible part to an Excel file.
 * On load, the grid's columns are copied from the project in three consecutive blocks: internal,
 * then external, then extra. The rows come ready-made from the project. Each of the three check
 * boxes hides or reshows one block by index range, so the order the columns are added in must
 * match the ranges those handlers compute. The header row is made twice as tall: CellPainting
 * draws each column title in the lower half, and the grid's Paint handler fills the upper half
 * with one labelled band per block. Scrolling and column resizing invalidate that upper strip so
 * the bands follow the columns.
 */
using ClosedXML.Excel;
using QuameTix.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuameTix.Projects;
using MetroFramework;
using QuameTix.JalvirixUtils;

namespace QuameTix
{
    public partial class frmExtraSummary : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Source of column definitions, rows, per-column visibility and tab names for the bands;
        /// it is set once in the constructor and read by every handler.
        /// </summary>
        Project _mProject;
        public frmExtraSummary(Project project)
        {
            Owner = Program.GetMainForm(null);
            _mProject = project;
            InitializeComponent();
            JalvirixAnalytics.TrackScreen(Name);
        }


        private void frmExtraSummary_Load(object sender, EventArgs e)
        {
            // Tab order is set first, while the controls are still in their designer layout and
            // before any columns exist.
            TabOrderManager tom = new TabOrderManager(this);
            tom.SetTabOrder();

            // DoubleBuffered is protected on Control, so it is set through reflection; this cuts
            // flicker when the header strip is invalidated on every scroll and resize.
            dgv_summary.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(dgv_summary, true, null);

            // Header resizing must be disabled for the manual height on the next line to stick.
            this.dgv_summary.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            // Doubling the height makes room for the block bands in the upper half; the title
            // paints into the lower half in dgv_summary_CellPainting.
            this.dgv_summary.ColumnHeadersHeight = dgv_summary.ColumnHeadersHeight * 2;
            CreateSummaryTableColumns();
            PopulateSummaryTable();
            // Only rows present at this point are marked read-only, so this must run after
            // PopulateSummaryTable.
            foreach (DataGridViewRow r in dgv_summary.Rows)
            {
                r.ReadOnly = true;
            }
        }

        private void PopulateSummaryTable()
        {
            foreach (DataGridViewRow row in _mProject.PopulateSummaryGridView())
            {
                dgv_summary.Rows.Add(row);
            }
        }

        /// <summary>
        /// Block order sets the index ranges used by every check box handler and by the Paint
        /// handler. For example, with 3 internal, 2 external and 4 extra headers, the internal
        /// block is columns 0–2, external is 3–4 and extra is 5–8.
        /// </summary>
        private void CreateSummaryTableColumns()
        {
            List<DataGridViewColumn> listInternal = _mProject.GetInternalColumnHeaders().ToList();
            List<DataGridViewColumn> listExternal = _mProject.GetExternalColumnHeaders().ToList();
            List<DataGridViewColumn> listExtra = _mProject.GetExtraColumnHeaders().ToList();

            foreach (var col in listInternal)
            {
                dgv_summary.Columns.Add(CloneColumn(col));
            }
            foreach (var col in listExternal)
            {
                dgv_summary.Columns.Add(CloneColumn(col));
            }
            foreach (var col in listExtra)
            {
                dgv_summary.Columns.Add(CloneColumn(col));
            }

            foreach (DataGridViewColumn col in dgv_summary.Columns)
            {
                // Initial visibility comes from the project per column index. Titles align to the
                // bottom so they sit in the lower half that CellPainting keeps.
                if (_mProject.VisibleSummaryCol(col.Index)) { col.Visible = true; }
                else { col.Visible = false; }
                col.HeaderCell.Style.Alignment = DataGridViewContentAlignment.BottomLeft;
            }
        }

        /// <summary>
        /// A copy of a column of the signals grid with its own header cell. Mono's Clone shares the
        /// header cell with the original, which would then belong to this form's grid.
        /// </summary>
        private static DataGridViewColumn CloneColumn(DataGridViewColumn col)
        {
            DataGridViewColumn clone = (DataGridViewColumn)col.Clone();
            clone.HeaderCell = new DataGridViewColumnHeaderCell { Value = col.HeaderText };
            return clone;
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// When checked, a column is reshown only if the project marks its index visible, so
        /// columns the project hides stay hidden. When unchecked, the whole block from 0 up to
        /// mInternal.GetInternalCols().Count is hidden.
        /// </summary>
        private void cb_viewInternal_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_viewInternal.Checked)
            {
                for (int i = 0; i < _mProject.mInternal.GetInternalCols().Count; i++)
                {
                    if (_mProject.VisibleSummaryCol(dgv_summary.Columns[i].Index))  {  dgv_summary.Columns[i].Visible = true; }
                }
            }
            else
            {
                for (int i = 0; i < _mProject.mInternal.GetInternalCols().Count; i++) {  dgv_summary.Columns[i].Visible = false;  }
            }

        }

        /// <summary>
        /// The external range starts after the internal count. With 3 internal and 2 external
        /// columns, it toggles indexes 3 and 4, again respecting VisibleSummaryCol when reshowing.
        /// </summary>
        private void cb_viewExternal_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_viewExternal.Checked)
            {
                for (int i = _mProject.mInternal.GetInternalCols().Count; i < _mProject.mExternal.GetExternalCols().Count + _mProject.mInternal.GetInternalCols().Count; i++)
                {
                    if (_mProject.VisibleSummaryCol(dgv_summary.Columns[i].Index)) { dgv_summary.Columns[i].Visible = true; }                  
                }
            }
            else
            {
                for (int i = _mProject.mInternal.GetInternalCols().Count; i < _mProject.mExternal.GetExternalCols().Count + _mProject.mInternal.GetInternalCols().Count;  i++){  dgv_summary.Columns[i].Visible = false; }
            }
        }

        /// <summary>
        /// The extra range starts after the internal and external counts and runs to the grid's
        /// last column.
        /// </summary>
        private void cb_viewExtra_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_viewExtra.Checked)
            {
                for (int i = (_mProject.mExternal.GetExternalCols().Count + _mProject.mInternal.GetInternalCols().Count); i < dgv_summary.Columns.Count; i++)
                {
                     if (_mProject.VisibleSummaryCol(dgv_summary.Columns[i].Index))  {  dgv_summary.Columns[i].Visible = true; }                   
                }
            }
            else
            {
                for (int i = (_mProject.mExternal.GetExternalCols().Count + _mProject.mInternal.GetInternalCols().Count); i < dgv_summary.Columns.Count; i++) {  dgv_summary.Columns[i].Visible = false;  }
            }
        }

        /// <summary>
        /// For column header cells, only the lower half is painted and Handled suppresses the
        /// default full-height paint, leaving the upper half for the band drawn in
        /// dgv_summary_Paint. For example, a 40-pixel header paints from top+20 with height 20.
        /// </summary>
        private void dgv_summary_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex == -1 && e.ColumnIndex > -1)
            {
                Rectangle r2 = e.CellBounds;
                r2.Y += e.CellBounds.Height / 2;
                r2.Height = e.CellBounds.Height / 2;
                e.PaintBackground(r2, true);
                e.PaintContent(r2);
                e.Handled = true;
            }

            // Every later column is scanned: if none is visible, this cell is in the last visible
            // column and gets a single right border that closes the grid's edge. Row header cells
            // (column -1) are skipped.
            bool maybeLastcell = true;
            if (e.ColumnIndex != -1)
            {
                for (int i = e.ColumnIndex + 1; i < dgv_summary.Columns.Count; i++)
                {
                    if (dgv_summary.Columns[i].Visible)
                    {
                        maybeLastcell = false; break;
                    }
                }
                if (maybeLastcell) // is Last Cell
                {
                    e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.Single;
                }
            }
        }

        /// <summary>
        /// Each band starts at the first on-screen visible column of its block. Its width is that
        /// column's displayed width plus the displayed widths of the block's later visible columns,
        /// minus 1. For example, widths 80, 60 and 50 give 80 + 110 − 1 = 189. Displayed widths are
        /// clipped, so a partly scrolled-off block gets a shorter band.
        /// </summary>
        private void dgv_summary_Paint(object sender, PaintEventArgs e)
        {
            string tabIntName = _mProject.GetInternalTabName();
            string tabExtName = _mProject.GetExternalTabName();
            string tabExtraName = _mProject.GetExtraTabName();

            if (dgv_summary.ColumnCount > 0)
            {
                int internalCols = _mProject.GetInternalColumnHeaders().Count;
                int externalCols = _mProject.GetExternalColumnHeaders().Count;
                int extraCols = _mProject.GetExtraColumnHeaders().Count;

                int firstVisibleInt = GetFirstColumnVisible(0, internalCols);

                if (firstVisibleInt != -1)
                {
                    Rectangle r = dgv_summary.GetCellDisplayRectangle(firstVisibleInt, -1, true);
                    int w = 0;
                    for (int i = firstVisibleInt + 1; i < _mProject.GetInternalColumnHeaders().Count; i++)
                    {
                        if (dgv_summary.Columns[i].Visible)
                        {
                            w += dgv_summary.GetCellDisplayRectangle(i, -1, true).Width;
                        }
                    }
                    // check for row header width; a part of table's width 
                    if (r.X == 0 && dgv_summary.RowHeadersVisible)
                    {
                        r.X = dgv_summary.RowHeadersWidth;
                    }
                    // One-pixel nudges keep the band off the grid's outer edge when it starts at
                    // the top or left.
                    if (r.Y == 0)
                    {
                        r.Y += 1;
                    }
                    if (r.X == 0)
                    {
                        r.X += 1;
                    }
                    r.Width += w - 1;
                    // The band uses the upper half of the header minus 2 pixels, so it stays clear
                    // of the title painted below it.
                    r.Height = (dgv_summary.ColumnHeadersHeight / 2) - 2;
                    e.Graphics.FillRectangle(new SolidBrush(SystemColors.ControlDark), r);
                    StringFormat format = new StringFormat
                    {
                        Alignment = StringAlignment.Center,
                        LineAlignment = StringAlignment.Center,
                        Trimming = StringTrimming.EllipsisWord,
                        FormatFlags = StringFormatFlags.LineLimit
                    };
                    // An empty rectangle skips only the text. Unlike the external and extra
                    // blocks, this does not return, so the later bands are still drawn.
                    if (r.Width != 0 && r.Height != 0)
                    {
                        e.Graphics.DrawString(tabIntName, dgv_summary.ColumnHeadersDefaultCellStyle.Font, new SolidBrush(dgv_summary.ColumnHeadersDefaultCellStyle.ForeColor), r, format);
                    }

                }

                // The external block covers indexes internalCols up to internalCols +
                // externalCols.
                int firstVisibleExt = GetFirstColumnVisible(internalCols, internalCols + externalCols);
                if (firstVisibleExt != -1)
                {
                    Rectangle r = dgv_summary.GetCellDisplayRectangle(firstVisibleExt, -1, true);
                    int w = 0;
                    int maxExt = 0;
                    maxExt = _mProject.GetExternalColumnHeaders().Count + _mProject.GetInternalColumnHeaders().Count;
                    for (int i = firstVisibleExt + 1; i < maxExt; i++)
                    {
                        if (dgv_summary.Columns[i].Visible)
                        {
                            w += dgv_summary.GetCellDisplayRectangle(i, -1, true).Width;
                        }
                    }
                    r.Width += w - 1;
                    // Here the height is derived from the display rectangle's own height, which is
                    // the full header height when the header is fully shown.
                    r.Height = (r.Height / 2) - 2;
                    r.Y += 1;
                    // Returning on zero width here also skips drawing the extra band.
                    if (r.Width == 0) { return; }
                    e.Graphics.FillRectangle(new SolidBrush(SystemColors.ControlDark), r);

                    StringFormat format = new StringFormat
                    {
                        Alignment = StringAlignment.Center,
                        LineAlignment = StringAlignment.Center,
                        Trimming = StringTrimming.EllipsisWord,
                        FormatFlags = StringFormatFlags.LineLimit
                    };
                    e.Graphics.DrawString(tabExtName, dgv_summary.ColumnHeadersDefaultCellStyle.Font, new SolidBrush(dgv_summary.ColumnHeadersDefaultCellStyle.ForeColor), r, format);

                }

                // The extra block runs from internalCols + externalCols through the end of all
                // three blocks.
                int firstVisibleExtra = GetFirstColumnVisible(internalCols + externalCols, internalCols + externalCols + extraCols);
                if (firstVisibleExtra != -1)
                {
                    Rectangle r = dgv_summary.GetCellDisplayRectangle(firstVisibleExtra, -1, true);

                    if (dgv_summary.Columns[firstVisibleExtra].Visible == false)  {  r.Width = 0; }

                    int w = 0;
                    int maxExtra = 0;
                    maxExtra = internalCols + externalCols + extraCols;
                    for (int i = firstVisibleExtra + 1; i < maxExtra; i++)
                    {
                        if (dgv_summary.Columns[i].Visible)
                        {
                            w += dgv_summary.GetCellDisplayRectangle(i, -1, true).Width;
                        }
                    }
                    // Unlike the other two bands, no pixel is subtracted here, so this band
                    // reaches the grid's right edge.
                    r.Width += w;
                    r.Height = (r.Height / 2) - 2;
                    r.Y += 1;
                    if (r.Width == 0) { return; }
                    e.Graphics.FillRectangle(new SolidBrush(SystemColors.ControlDark), r);

                    StringFormat format = new StringFormat
                    {
                        Alignment = StringAlignment.Center,
                        LineAlignment = StringAlignment.Center,
                        Trimming = StringTrimming.EllipsisWord,
                        FormatFlags = StringFormatFlags.LineLimit
                    };
                    e.Graphics.DrawString(tabExtraName, dgv_summary.ColumnHeadersDefaultCellStyle.Font, new SolidBrush(dgv_summary.ColumnHeadersDefaultCellStyle.ForeColor), r, format);

                }

            }
        }

        /// <summary>
        /// Returns the first index in [offset, maxColumn) whose column is visible and whose header
        /// is actually on screen; a column scrolled out of view has a zero-height display
        /// rectangle. It returns -1 if there is none or the range is empty. For example, with
        /// offset 3 and max 5, if column 3 is hidden and column 4 is shown, it returns 4.
        /// </summary>
        private int GetFirstColumnVisible(int offset, int maxColumn)
        {

            for (int i = offset; i < maxColumn; i++)
            {
                if (dgv_summary.Columns[i].Visible) 
                {
                    if (dgv_summary.GetCellDisplayRectangle(i, -1, true).Height!= 0)
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Only the upper half of the header is invalidated, so the bands are redrawn at the
        /// columns' new scroll positions.
        /// </summary>
        private void dgv_summary_Scroll(object sender, ScrollEventArgs e)
        {
            var rtHeader = dgv_summary.DisplayRectangle; rtHeader.Height = dgv_summary.ColumnHeadersHeight / 2;
            dgv_summary.Invalidate(rtHeader);
        }

        /// <summary>
        /// A width change moves band edges, so the same upper header strip is repainted.
        /// </summary>
        private void dgv_summary_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            var rtHeader = dgv_summary.DisplayRectangle;
            rtHeader.Height = dgv_summary.ColumnHeadersHeight / 2;
            dgv_summary.Invalidate(rtHeader);
        }

        /// <summary>
        /// Writes what the user currently sees. The export is skipped when the dialog returns no
        /// path. Row 1 holds visible headers and data starts at row 2. nextCol advances only for
        /// visible columns, so hidden ones leave no gaps: if columns 0 and 2 are visible and 1 is
        /// hidden, they land in A and B.
        /// </summary>
        private void b_export_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor; Application.DoEvents();
                string filePath = FileUtils.SaveFileDialog("", FileUtils.GetFilter(FileUtils.EDialogFilter.Excel, null), "Save file", "", true);
                if (!string.IsNullOrEmpty(filePath))
                {
                    var workbook = new XLWorkbook();

                    var ws1 = workbook.Worksheets.Add("Signals");
                    ws1.Name = "Signals";

                    // Fill headers
                    int nextCol = 1;
                    for (int col = 0; col < dgv_summary.Columns.Count; col++)
                    {
                        if (dgv_summary.Columns[col].Visible == true)
                        {
                            ws1.Cell(1, nextCol).Value = (dgv_summary.Columns[col].HeaderText);
                            nextCol++;
                        }
                    }

                    // Fill table
                    Cursor.Current = Cursors.WaitCursor; Application.DoEvents();
                    nextCol = 1;
                    for (int rowIdx = 0; rowIdx < dgv_summary.Rows.Count; rowIdx++)
                    {
                        nextCol = 1;

                        for (int colIdx = 0; colIdx < dgv_summary.Columns.Count; colIdx++)
                        {
                            if (dgv_summary.Columns[colIdx].Visible)
                            {
                                // Convert.ToString turns a null cell value into an empty string,
                                // so empty cells export as blank text.
                                ws1.Cell((rowIdx + 2), nextCol).Value = (Convert.ToString(dgv_summary.Rows[rowIdx].Cells[colIdx].Value));
                                nextCol++;
                            }
                        }
                    }

                    Cursor.Current = Cursors.WaitCursor; Application.DoEvents();
                    workbook.SaveAs(filePath);
                    Cursor.Current = Cursors.WaitCursor; Application.DoEvents();
                    MetroMessageBox.Show(Application.OpenForms[0], Resources.message_XLSExportedOK, "", MessageBoxButtons.OK, MessageBoxIcon.Information); ;
                }
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                MetroMessageBox.Show(this, Resources.message_errorXLSExport + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// KeyPreview is on, so the form sees Escape before the focused control does; only plain
        /// Escape with no modifiers closes it.
        /// </summary>
        private void frmExtraSummary_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && e.Modifiers == 0) {b_cancel_Click(null, null); }
        }
    }

    
}
