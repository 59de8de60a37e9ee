/*
 * Shows one grid row per unit slot, in slot order, turning 0-based addresses into 1-based text and
 * back as rows are edited. It also runs a line discovery dialog whose results are merged into
 * disabled slots. The grid relies on InitializeUnitsArray, InitializeLicense and FillUnitsTable
 * having been called, and discovery relies on InitializeComms having supplied the comm object.
 * autoChangeTable mutes change reporting while rows are rebuilt, so only user edits raise
 * ModifyUnit; a discovery raises InitializeUnits with the whole list.
 */
using MetroFramework;
using MetroFramework.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace QuameTix.Protocols.PA
{
    /// <summary>
    /// Settings page of the bus: the table of unit slots (enabled, line, outdoor and indoor unit,
    /// kind, description) and the discovery of the units of a line through the gateway. Edits are
    /// copied into _units and reported through the events; the owner keeps the units.
    /// </summary>
    public class frmExternalPA : Form
    {
        /// <summary>
        /// Cell positions in each row; they must match the order of the columns added in
        /// InitializeComponent and of the values FillUnitsTable adds.
        /// </summary>
        private const int COL_ENABLED = 0;
        private const int COL_LINE = 1;
        private const int COL_OU = 2;
        private const int COL_IU = 3;
        private const int COL_TYPE = 4;
        private const int COL_DESCRIPTION = 5;

        /// <summary>
        /// Sender: the whole new list of units.
        /// </summary>
        public event EventHandler InitializeUnits;

        /// <summary>
        /// Sender: the unit; Args[0]: its slot.
        /// </summary>
        public event EventHandler<MyEventArgs> ModifyUnit;

        private List<PAUnit> _units;
        private JalvirixComm.V6CommObject _mComm;
        private int _maxUnits;
        /// <summary>
        /// Set by InitializeLicense: the upper bound for line cells and the unit count handed to
        /// the discovery dialog. Both stay 0 until it runs.
        /// </summary>
        private int _maxLines;
        /// <summary>
        /// True while FillUnitsTable rebuilds the rows, so CellValueChanged does not report them as
        /// edits.
        /// </summary>
        public bool autoChangeTable;

        public DataGridView dgv_units;
        public NumericUpDown nb_line;
        private MetroButton b_discoverUnits;
        private MetroLabel l_availableUnits;

        public frmExternalPA()
        {
            // Empty until InitializeUnitsArray runs, so filling the table before that gives no
            // rows.
            _units = new List<PAUnit>();
            InitializeComponent();
        }

        internal void InitializeUnitsArray(List<PAUnit> units)
        {
            // A copy, so grid edits replace entries in this list and not in the caller's.
            _units = units.Select(x => new PAUnit(x)).ToList();
        }

        internal void InitializeComms(JalvirixComm.V6CommObject mComm)
        {
            _mComm = mComm;
        }

        internal void InitializeLicense(int maxUnits, int maxLines)
        {
            _maxUnits = maxUnits;
            _maxLines = maxLines;
            // The spinner then offers only lines the license allows; its minimum of 1 comes from
            // InitializeComponent.
            nb_line.Maximum = maxLines;
            l_availableUnits.Text = "Available units: " + maxUnits.ToString();
        }

        internal void FillUnitsTable()
        {
            autoChangeTable = true;
            dgv_units.Rows.Clear();
            foreach (PAUnit unit in _units)
            {
                dgv_units.Rows.Add(unit.enabled, (unit.line + 1).ToString(), (unit.outdoorUnit + 1).ToString(), (unit.indoorUnit + 1).ToString(),
                    JalvirixPA.GetTypeTextFromIndex(unit.type), unit.description);
                // The header names the slot, for example "Unit 5" for idx 4, whatever the
                // description says.
                dgv_units.Rows[dgv_units.Rows.Count - 1].HeaderCell.Value = ExternalPA.NAME_UNIT + (unit.idx + 1).ToString();
            }
            autoChangeTable = false;
        }

        /// <summary>
        /// Lines are numbered from 1 to the license's lines, outdoor units 1 to 30 and indoor
        /// units 1 to 64.
        /// </summary>
        private void dgv_units_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Only the line, OU and IU columns are checked; the enabled, type and description
            // cells pass any value.
            int max;
            switch (e.ColumnIndex)
            {
                case COL_LINE: max = _maxLines; break;
                case COL_OU: max = 30; break;
                case COL_IU: max = ExternalPA.MAX_UNITS; break;
                default: return;
            }
            int value;
            // Non-numbers and values outside 1..max set Cancel, which keeps the editor open. With
            // _maxLines 2, a line of 3 is refused.
            if (!int.TryParse(Convert.ToString(e.FormattedValue), out value) || value < 1 || value > max)
            {
                MetroMessageBox.Show(Application.OpenForms[0], "Please, insert a valid value (1.." + max.ToString() + ")", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The check box is committed at once, so an enable is reported without leaving the cell.
        /// </summary>
        private void dgv_units_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Without this commit the check box value changes only when the cell loses focus,
            // which delays CellValueChanged.
            if (dgv_units.IsCurrentCellDirty && dgv_units.CurrentCell.ColumnIndex == COL_ENABLED)
                dgv_units.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void dgv_units_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the header row.
            if (autoChangeTable || e.RowIndex < 0)
                return;
            // Starts from a copy of the slot, so idx and kind, which have no editable cell, are
            // kept.
            PAUnit unit = new PAUnit(_units[e.RowIndex]);
            DataGridViewRow row = dgv_units.Rows[e.RowIndex];
            unit.enabled = Convert.ToBoolean(row.Cells[COL_ENABLED].Value);
            // Cells hold 1-based text, so "3" becomes index 2; the conversion relies on
            // CellValidating having already accepted the text.
            unit.line = Convert.ToInt32(row.Cells[COL_LINE].Value) - 1;
            unit.outdoorUnit = Convert.ToInt32(row.Cells[COL_OU].Value) - 1;
            unit.indoorUnit = Convert.ToInt32(row.Cells[COL_IU].Value) - 1;
            unit.description = Convert.ToString(row.Cells[COL_DESCRIPTION].Value);
            _units[e.RowIndex] = unit;
            // The row index doubles as the slot number, which holds because rows are added in
            // _units order.
            ModifyUnit(unit, new MyEventArgs(e.RowIndex));
        }

        /// <summary>
        /// Scans the line chosen. Replace (0) first frees the slots of that line; each unit found
        /// that the table does not have yet (same line, outdoor and indoor unit) then takes the
        /// first disabled slot, and is dropped when there is none.
        /// </summary>
        private void b_discoverUnits_Click(object sender, EventArgs e)
        {
            if (_mComm == null)
            {
                JalvirixLog.WriteError("Communication object not initialized", 0);
                MetroMessageBox.Show(this, "Not connected", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // The spinner counts lines from 1, while the dialog and the unit table use 0-based
            // line indexes.
            int lineIdx = (int)nb_line.Value - 1;
            using (frmDiscoverPA discoverForm = new frmDiscoverPA(_mComm, _maxUnits, lineIdx))
            {
                discoverForm.ShowDialog();
                // Closing the dialog without saving leaves _units untouched.
                if (!discoverForm.saveChanges)
                    return;
                if (discoverForm.exportMode == 0)
                {
                    for (int i = 0; i < _units.Count; i++)
                    {
                        if (_units[i].line == lineIdx)
                            _units[i] = new PAUnit() { idx = i };
                    }
                }
                foreach (PAUnit scanned in discoverForm._scannedUnits)
                {
                    // Only enabled units count as already present, so a disabled slot with the
                    // same address does not block the scanned unit.
                    if (_units.Exists(x => x.enabled && x.line == lineIdx && x.outdoorUnit == scanned.outdoorUnit && x.indoorUnit == scanned.indoorUnit))
                        continue;
                    int free = _units.FindIndex(x => !x.enabled);
                    if (free != -1)
                        _units[free] = new PAUnit(scanned) { idx = free, line = lineIdx };
                }
                // The list itself is passed; ExternalPA.InitializeUnitsForm copies it on receipt,
                // and the table is then refilled from _units.
                InitializeUnits(_units, new EventArgs());
                FillUnitsTable();
            }
        }

        private void frmExternalPA_Load(object sender, EventArgs e)
        {
            new TabOrderManager(this).SetTabOrder();
            dgv_units.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            JalvirixAnalytics.TrackScreen(Name);
        }

        /// <summary>
        /// Builds the controls in code and wires the grid's validating, dirty-state and
        /// value-changed handlers. The line spinner's maximum starts at MAX_LINES until
        /// InitializeLicense replaces it.
        /// </summary>
        private void InitializeComponent()
        {
            Name = "frmExternalPA";
            BackColor = Color.White;
            FormBorderStyle = FormBorderStyle.None;
            Size = new Size(760, 520);

            MetroLabel title = new MetroLabel { Text = "Panasonic units", Location = new Point(15, 10), AutoSize = true, FontSize = MetroFramework.MetroLabelSize.Tall };
            l_availableUnits = new MetroLabel { Name = "l_availableUnits", Location = new Point(15, 45), AutoSize = true };
            MetroLabel lineLabel = new MetroLabel { Text = "Line", Location = new Point(440, 45), AutoSize = true };
            nb_line = new NumericUpDown { Name = "nb_line", Minimum = 1, Maximum = ExternalPA.MAX_LINES, Location = new Point(490, 42), Width = 60 };
            b_discoverUnits = new MetroButton { Name = "b_discoverUnits", Text = "Discover units", Location = new Point(600, 40), Size = new Size(140, 28) };
            b_discoverUnits.Click += b_discoverUnits_Click;

            dgv_units = new DataGridView
            {
                Name = "dgv_units",
                Location = new Point(15, 80),
                Size = new Size(725, 420),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                BackgroundColor = Color.White,
                RowHeadersWidth = 90
            };
            dgv_units.Columns.Add(new DataGridViewCheckBoxColumn { Name = "col_enabled", HeaderText = "Enabled", Width = 70 });
            dgv_units.Columns.Add(new DataGridViewTextBoxColumn { Name = "col_line", HeaderText = "Line", Width = 50 });
            dgv_units.Columns.Add(new DataGridViewTextBoxColumn { Name = "col_ou", HeaderText = "OU", Width = 60 });
            dgv_units.Columns.Add(new DataGridViewTextBoxColumn { Name = "col_iu", HeaderText = "IU", Width = 60 });
            dgv_units.Columns.Add(new DataGridViewTextBoxColumn { Name = "col_type", HeaderText = "Type", Width = 70, ReadOnly = true });
            dgv_units.Columns.Add(new DataGridViewTextBoxColumn { Name = "col_description", HeaderText = "Description", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            dgv_units.CellValidating += dgv_units_CellValidating;
            dgv_units.CurrentCellDirtyStateChanged += dgv_units_CurrentCellDirtyStateChanged;
            dgv_units.CellValueChanged += dgv_units_CellValueChanged;

            Controls.Add(title);
            Controls.Add(l_availableUnits);
            Controls.Add(lineLabel);
            Controls.Add(nb_line);
            Controls.Add(b_discoverUnits);
            Controls.Add(dgv_units);
            Load += frmExternalPA_Load;
        }
    }
}
