/*
 * Shows a dialog for picking one multi-state text table, or an empty table, from a list. The
 * caller passes the tables and the current choice; the load handler builds one grid row per table
 * and highlights the current choice. Save, Escape, Cancel and a double-click on a row set the
 * result in _selectedIndex and close the form, and the caller reads it through SelectedIndex. 255
 * means the empty table and -1 means the dialog was cancelled. The grid selection and the
 * empty-table radio button clear each other, so at most one of them is active.
 */
using QuameTix.Protocols.BAC.Internal;
using MetroFramework;
using MetroFramework.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuameTix.Protocols.BAC.Internal
{
    public class frmMultiStateSelectorText : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Grid rows are built in list order, so a row index is also the position of its table in
        /// this list.
        /// </summary>
        public List<MultiStatesConfigObject> multiStateTables;
        public const int MAX_LENGTH_STATETEXT = 24;
        /// <summary>
        /// Sentinel values are 255 for the empty table and -1 for cancel; any other value is a row
        /// index.
        /// </summary>
        private int _selectedIndex = 255;
        public int SelectedIndex { get { return _selectedIndex; } }

        protected internal IContainer components;
        public DataGridView dgv_stateText;
        protected internal Panel panel1;
        protected internal MetroFramework.Components.MetroToolTip tt_LUT;
        protected internal Panel panel5;
        protected internal DataGridViewTextBoxColumn ch_index;
        protected internal DataGridViewTextBoxColumn ch_count;
        private MetroButton b_cancel;
        private MetroButton b_Save;
        private MetroLabel label1;
        private MetroRadioButton rb_emptyLUT;

        /// <summary>
        /// Both values are stored before InitializeComponent so that the Load handler can read
        /// them.
        /// </summary>
        public frmMultiStateSelectorText(List<MultiStatesConfigObject> textTable, int _selectedIndex)
        {
            this.multiStateTables = textTable;
            this._selectedIndex = _selectedIndex;
            InitializeComponent();
        }

        private void frmSelectValueLUT_Load(object sender, EventArgs e)
        {
            TabOrderManager tom = new TabOrderManager(this);
            tom.SetTabOrder();

            SetCustomTooltips();

            JalvirixAnalytics.TrackScreen(this.Name);

            // DoubleBuffered is not public on DataGridView, so it is switched on through
            // reflection to reduce flicker while the grid is repainted.
            dgv_stateText.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(dgv_stateText, true, null);

            dgv_stateText.Rows.Clear();

            CreateLUTTables();

            // -1 is handled like 255 here, so reopening after a cancel starts with the empty table
            // checked.
            if (_selectedIndex == 255 || _selectedIndex == -1)
                rb_emptyLUT.Checked = true;
            else
                dgv_stateText.Rows[_selectedIndex].Selected = true;
        }

        private void b_Save_Click(object sender, EventArgs e)
        {
            // The grid allows only one selected row, so SelectedRows[0] is the single chosen row.
            if (rb_emptyLUT.Checked)
            {
                this._selectedIndex = 255;
            }
            else
            {
                this._selectedIndex = dgv_stateText.SelectedRows[0].Index;
            }
            this.Close();
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            // Cancel drops the table list as well, and callers get -1 from SelectedIndex.
            this.multiStateTables = null;
            this._selectedIndex = -1;
            this.Close();
        }

        private void SetCustomTooltips()
        {
            tt_LUT.SetToolTip(b_cancel, QuameTix.Properties.Resources.tooltip_b_cancel);
            tt_LUT.SetToolTip(b_Save, QuameTix.Properties.Resources.tooltip_b_save);
        }

        /// <summary>
        /// Builds enough columns for the largest table and then adds one row per table. For
        /// example, starting from the two fixed columns, a table with 3 elements adds ch_Text1 to
        /// ch_Text3. A later table with 5 elements adds only ch_Text4 and ch_Text5, so the column
        /// count ends at the largest ElementsCount plus 2.
        /// </summary>
        private void CreateLUTTables()
        {
            foreach (MultiStatesConfigObject mstObject in multiStateTables)
            {
                if (mstObject.ElementsCount > dgv_stateText.ColumnCount - 2)
                {
                    for (int i = dgv_stateText.ColumnCount; i < mstObject.ElementsCount + 2; i++)
                    {
                        DataGridViewCell cell = new DataGridViewTextBoxCell();
                        DataGridViewColumn column = new DataGridViewColumn();
                        column.Name = "ch_Text" + (i - 1);
                        column.HeaderText = "Text State " + (i - 1);
                        column.CellTemplate = cell;
                        column.Width = 75;
                        column.ReadOnly = true;
                        this.dgv_stateText.Columns.Add(column);
                    }
                }
            }

            // If building a row throws, for example when TextsList has fewer than ElementsCount
            // entries, a message box is shown and the rows added so far stay in the grid.
            try
            {
                foreach (MultiStatesConfigObject mstObject in multiStateTables)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    DataGridViewCell cell = new DataGridViewTextBoxCell();
                    cell.Value = mstObject.Index.ToString();
                    row.Cells.Add(cell);
                    cell.Style.BackColor = Color.White;

                    DataGridViewCell cell2 = new DataGridViewTextBoxCell();
                    cell2.Value = mstObject.ElementsCount.ToString();
                    row.Cells.Add(cell2);
                    cell2.Style.BackColor = Color.White;

                    for (int i = 0; i < mstObject.ElementsCount; i++)
                    {
                        DataGridViewTextBoxCell cellText = new DataGridViewTextBoxCell();
                        cellText.Value = mstObject.TextsList[i].ToString();
                        cellText.MaxInputLength = MAX_LENGTH_STATETEXT;
                        row.Cells.Add(cellText);
                        cellText.Style.BackColor = Color.White;
                    }
                    this.dgv_stateText.Rows.Add(row);
                    
                    // This loop runs again after each row is added, setting the same font on every
                    // column.
                    foreach (DataGridViewColumn column in this.dgv_stateText.Columns)
                    {
                        column.DefaultCellStyle.Font = new Font("Segoe UI", 8.75F);
                    }
                }
            }
            catch (Exception ex)
            {
                MetroFramework.MetroMessageBox.Show(this, QuameTix.Properties.Resources.message_lutError + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Keeps the first four columns, which are index, count and the first two text columns,
        /// then rebuilds the rows and adds any further text columns.
        /// </summary>
        private void ArrangeColumns()
        {
            dgv_stateText.Rows.Clear();
            while (this.dgv_stateText.ColumnCount > 4)
            {
                this.dgv_stateText.Columns.RemoveAt(4);
            }
            CreateLUTTables();
        }

        /// <summary>
        /// Clearing the selection raises SelectionChanged with no rows selected, so the radio
        /// button stays checked.
        /// </summary>
        private void rb_emptyLUT_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_emptyLUT.Checked)
            {
                this._selectedIndex = 255;
                dgv_stateText.ClearSelection();
            }
        }

        private void dgv_stateText_SelectionChanged(object sender, EventArgs e)
        {
            if (this.dgv_stateText.SelectedRows.Count > 0)
            {
                this.rb_emptyLUT.Checked = false;
            }
        }

        /// <summary>
        /// Commits the choice the same way as Save, but uses the current row. If this fails, for
        /// example because there is no current row, the error is logged and the form stays open.
        /// </summary>
        private void dgv_stateText_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                int idx = this.dgv_stateText.CurrentRow.Index;
                if (this.rb_emptyLUT.Checked)
                {
                    this._selectedIndex = 255;
                }
                else
                {
                    this._selectedIndex = idx;
                }
                this.Close();
            }
            catch(Exception ex)
            {
                JalvirixLog.WriteError("Unable to dgv_stateText_DoubleClick", ex);
            }
        }

        /// <summary>
        /// The form has KeyPreview set, so Escape reaches this handler even when the grid has
        /// focus.
        /// </summary>
        private void frmMultiStateSelectorText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None)
            {
                b_cancel_Click(null, null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the grid with its two fixed read-only columns, single full-row selection and
        /// event wiring. It also sets up the buttons, the radio button and the form itself, which
        /// has no control box, is not resizable and has KeyPreview turned on.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMultiStateSelectorText));
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeadersCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle countCellStyle = new DataGridViewCellStyle();
            this.dgv_stateText = new DataGridView();
            this.ch_index = new DataGridViewTextBoxColumn();
            this.ch_count = new DataGridViewTextBoxColumn();
            this.b_cancel = new MetroButton();
            this.b_Save = new MetroButton();
            this.panel1 = new Panel();
            this.rb_emptyLUT = new MetroRadioButton();
            this.label1 = new MetroLabel();
            this.panel5 = new Panel();
            this.tt_LUT = new MetroFramework.Components.MetroToolTip();
            ((ISupportInitialize)(this.dgv_stateText)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgv_stateText
            // 
            this.dgv_stateText.AllowUserToAddRows = false;
            this.dgv_stateText.AllowUserToDeleteRows = false;
            this.dgv_stateText.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dgv_stateText, "dgv_stateText");
            this.dgv_stateText.BackgroundColor = Color.FromArgb(255, 255, 255);
            this.dgv_stateText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgv_stateText.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.dgv_stateText.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_stateText.Columns.AddRange(new DataGridViewColumn[] {
            this.ch_index,
            this.ch_count});
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = Color.LightGray;
            defaultCellStyle.Font = new Font("Segoe UI", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            defaultCellStyle.ForeColor = Color.FromArgb(17, 17, 17);
            defaultCellStyle.SelectionBackColor = Color.FromArgb(0, 114, 124);
            defaultCellStyle.SelectionForeColor = Color.White;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.dgv_stateText.DefaultCellStyle = defaultCellStyle;
            this.dgv_stateText.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dgv_stateText.EnableHeadersVisualStyles = false;
            this.dgv_stateText.GridColor = SystemColors.ControlLight;
            this.dgv_stateText.MultiSelect = false;
            this.dgv_stateText.Name = "dgv_stateText";
            this.dgv_stateText.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            rowHeadersCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeadersCellStyle.BackColor = SystemColors.Control;
            rowHeadersCellStyle.Font = new Font("Segoe UI", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            rowHeadersCellStyle.ForeColor = Color.FromArgb(255, 255, 255);
            rowHeadersCellStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeadersCellStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeadersCellStyle.WrapMode = DataGridViewTriState.True;
            this.dgv_stateText.RowHeadersDefaultCellStyle = rowHeadersCellStyle;
            this.dgv_stateText.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgv_stateText.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv_stateText.SelectionChanged += new EventHandler(this.dgv_stateText_SelectionChanged);
            this.dgv_stateText.DoubleClick += new EventHandler(this.dgv_stateText_DoubleClick);
            // 
            // ch_index
            // 
            resources.ApplyResources(this.ch_index, "ch_index");
            this.ch_index.Name = "ch_index";
            this.ch_index.ReadOnly = true;
            this.ch_index.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ch_count
            // 
            countCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.ch_count.DefaultCellStyle = countCellStyle;
            resources.ApplyResources(this.ch_count, "ch_count");
            this.ch_count.Name = "ch_count";
            this.ch_count.ReadOnly = true;
            this.ch_count.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // b_cancel
            // 
            resources.ApplyResources(this.b_cancel, "b_cancel");
            this.b_cancel.Name = "b_cancel";
            this.b_cancel.UseSelectable = true;
            this.b_cancel.Click += new EventHandler(this.b_cancel_Click);
            // 
            // b_Save
            // 
            resources.ApplyResources(this.b_Save, "b_Save");
            this.b_Save.Name = "b_Save";
            this.b_Save.UseSelectable = true;
            this.b_Save.Click += new EventHandler(this.b_Save_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.rb_emptyLUT);
            this.panel1.Controls.Add(this.b_Save);
            this.panel1.Controls.Add(this.b_cancel);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.dgv_stateText);
            this.panel1.Name = "panel1";
            // 
            // rb_emptyLUT
            // 
            resources.ApplyResources(this.rb_emptyLUT, "rb_emptyLUT");
            this.rb_emptyLUT.ForeColor = Color.Black;
            this.rb_emptyLUT.Name = "rb_emptyLUT";
            this.rb_emptyLUT.UseSelectable = true;
            this.rb_emptyLUT.CheckedChanged += new EventHandler(this.rb_emptyLUT_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.FontSize = MetroLabelSize.Tall;
            this.label1.FontWeight = MetroLabelWeight.Light;
            this.label1.ForeColor = Color.DimGray;
            this.label1.Name = "label1";
            // 
            // panel5
            // 
            this.panel5.BackColor = Color.LightGray;
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // tt_LUT
            // 
            this.tt_LUT.StyleManager = null;
            // 
            // frmMultiStateSelectorText
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMultiStateSelectorText";
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Load += new EventHandler(this.frmSelectValueLUT_Load);
            this.KeyDown += new KeyEventHandler(this.frmMultiStateSelectorText_KeyDown);
            ((ISupportInitialize)(this.dgv_stateText)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
