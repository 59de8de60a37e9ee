/*
 * Shows the unit slots in a grid, one row per slot in slot order, so a row index is also a slot
 * index. FillUnitsTable draws the rows from the private copy in _units. A cell edit updates that
 * copy and raises ModifyUnit for one slot, while discovery rebuilds the copy and raises
 * InitializeUnits with the whole list. The owner must call InitializeUnitsArray before
 * FillUnitsTable, and InitializeComms before discovery can run.
 */
using MetroFramework;
using MetroFramework.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace QuameTix.Protocols.HS
{
    /// <summary>
    /// Settings page of the bus: the table of unit slots (enabled, outdoor and indoor unit,
    /// kind, description) and the discovery of the units through the gateway. Edits are copied
    /// into _units and reported through the events; the owner keeps the units.
    /// </summary>
    public class frmExternalHs : Form
    {
        /// <summary>
        /// Grid column positions; they must match the order in which InitializeComponent adds the
        /// columns.
        /// </summary>
        private const int COL_ENABLED = 0;
        private const int COL_OU = 1;
        private const int COL_IU = 2;
        private const int COL_TYPE = 3;
        private const int COL_DESCRIPTION = 4;

        /// <summary>
        /// Sender: the whole new list of units.
        /// </summary>
        public event EventHandler InitializeUnits;

        /// <summary>
        /// Sender: the unit; Args[0]: its slot.
        /// </summary>
        public event EventHandler<MyEventArgs> ModifyUnit;

        private readonly bool _isHitachi;
        private List<HsUnit> _units;
        private JalvirixComm.V6CommObject _mComm;
        /// <summary>
        /// License limit handed to the discovery dialog.
        /// </summary>
        private int _maxUnits;
        /// <summary>
        /// True while FillUnitsTable adds rows, so CellValueChanged ignores those changes made by
        /// code.
        /// </summary>
        public bool autoChangeTable;

        public DataGridView dgv_units;
        private MetroButton b_discoverUnits;
        private MetroLabel l_availableUnits;

        public frmExternalHs(bool isHitachi)
        {
            // Set before InitializeComponent, which uses it for the title.
            _isHitachi = isHitachi;
            _units = new List<HsUnit>();
            InitializeComponent();
        }

        internal void InitializeUnitsArray(List<HsUnit> units)
        {
            // A copy, so grid edits replace entries in this list and not in the caller's.
            _units = units.Select(x => new HsUnit(x)).ToList();
        }

        internal void InitializeComms(JalvirixComm.V6CommObject mComm)
        {
            _mComm = mComm;
        }

        internal void InitializeLicense(int maxUnits)
        {
            _maxUnits = maxUnits;
            l_availableUnits.Text = "Available units: " + maxUnits.ToString();
        }

        internal void FillUnitsTable()
        {
            // Without this flag, each added row would raise CellValueChanged and report a
            // ModifyUnit for every slot.
            autoChangeTable = true;
            dgv_units.Rows.Clear();
            foreach (HsUnit unit in _units)
            {
                // Stored 0-based numbers are shown 1-based, so outdoorUnit 0 appears as "1".
                dgv_units.Rows.Add(unit.enabled, (unit.outdoorUnit + 1).ToString(), (unit.indoorUnit + 1).ToString(),
                    JalvirixHs.GetTypeTextFromIndex(unit.type), unit.description);
                dgv_units.Rows[dgv_units.Rows.Count - 1].HeaderCell.Value = ExternalHs.NAME_UNIT + (unit.idx + 1).ToString();
            }
            autoChangeTable = false;
        }

        /// <summary>
        /// Outdoor and indoor units are numbered 1 to 64.
        /// </summary>
        private void dgv_units_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex != COL_OU && e.ColumnIndex != COL_IU)
                return;
            int value;
            // Accepts 1 to 64 as typed text; "0", "65" or "abc" are refused.
            if (!int.TryParse(Convert.ToString(e.FormattedValue), out value) || value < 1 || value > ExternalHs.MAX_UNITS)
            {
                MetroMessageBox.Show(Application.OpenForms[0], "Please, insert a valid " + (e.ColumnIndex == COL_OU ? "OU" : "IU") + " value (1..64)", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Cancelling keeps the user in the cell until the value is valid, so
                // CellValueChanged only sees numbers in range.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The check box is committed at once, so an enable is reported without leaving the cell.
        /// </summary>
        private void dgv_units_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dgv_units.IsCurrentCellDirty && dgv_units.CurrentCell.ColumnIndex == COL_ENABLED)
                dgv_units.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void dgv_units_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex below 0 is the header row.
            if (autoChangeTable || e.RowIndex < 0)
                return;
            // Starts from a copy of the slot's unit, so idx and the read-only type carry over; the
            // row index is the slot because the rows follow _units.
            HsUnit unit = new HsUnit(_units[e.RowIndex]);
            DataGridViewRow row = dgv_units.Rows[e.RowIndex];
            unit.enabled = Convert.ToBoolean(row.Cells[COL_ENABLED].Value);
            // The cell shows 1-based numbers, so "3" is stored as 2.
            unit.outdoorUnit = Convert.ToInt32(row.Cells[COL_OU].Value) - 1;
            unit.indoorUnit = Convert.ToInt32(row.Cells[COL_IU].Value) - 1;
            unit.description = Convert.ToString(row.Cells[COL_DESCRIPTION].Value);
            _units[e.RowIndex] = unit;
            // The new unit object is stored here and sent to the owner, which copies it.
            ModifyUnit(unit, new MyEventArgs(e.RowIndex));
        }

        /// <summary>
        /// Replace (0) fills the table from its first slot with the units found; add (1) puts each
        /// unit not in the table yet (same outdoor and indoor unit) in the first disabled slot, and
        /// drops it when there is none.
        /// </summary>
        private void b_discoverUnits_Click(object sender, EventArgs e)
        {
            // Discovery needs the communication object passed in through InitializeComms.
            if (_mComm == null)
            {
                JalvirixLog.WriteError("Communication object not initialized", 0);
                MetroMessageBox.Show(this, "Not connected", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            using (frmDiscoverHs discoverForm = new frmDiscoverHs(_mComm, _maxUnits, _isHitachi))
            {
                discoverForm.ShowDialog();
                // Closing the dialog without saving leaves the table as it was.
                if (!discoverForm.saveChanges)
                    return;
                if (discoverForm.exportMode == 0)
                {
                    // In replace mode, unused slots come back as disabled defaults, and found
                    // units beyond the slot count are dropped.
                    _units = ExternalHs.CreateDefaultUnits();
                    for (int i = 0; i < discoverForm._scannedUnits.Count && i < _units.Count; i++)
                    {
                        // idx is reset to the slot the unit lands in, whatever value the dialog
                        // gave.
                        _units[i] = new HsUnit(discoverForm._scannedUnits[i]) { idx = i };
                    }
                }
                else
                {
                    foreach (HsUnit scanned in discoverForm._scannedUnits)
                    {
                        // Only enabled slots count as matches, so a disabled slot with the same
                        // addresses does not stop the unit from being added.
                        if (_units.Exists(x => x.enabled && x.outdoorUnit == scanned.outdoorUnit && x.indoorUnit == scanned.indoorUnit))
                            continue;
                        // The first disabled slot is taken even if it holds an earlier
                        // configuration, which is then overwritten.
                        int free = _units.FindIndex(x => !x.enabled);
                        if (free != -1)
                            _units[free] = new HsUnit(scanned) { idx = free };
                    }
                }
                // The whole list goes to the owner before the table is redrawn; FillUnitsTable
                // sets autoChangeTable, so the redraw raises no ModifyUnit.
                InitializeUnits(_units, new EventArgs());
                FillUnitsTable();
            }
        }

        private void frmExternalHs_Load(object sender, EventArgs e)
        {
            new TabOrderManager(this).SetTabOrder();
            dgv_units.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            JalvirixAnalytics.TrackScreen(Name);
        }

        /// <summary>
        /// Builds the page in code. The columns are added in the order the COL_ constants expect,
        /// and the type column is read-only, so a unit's type only changes through discovery.
        /// </summary>
        private void InitializeComponent()
        {
            Name = "frmExternalHs";
            BackColor = Color.White;
            FormBorderStyle = FormBorderStyle.None;
            Size = new Size(760, 520);

            MetroLabel title = new MetroLabel { Text = JalvirixHs.GetHSHIName(_isHitachi) + " units", Location = new Point(15, 10), AutoSize = true, FontSize = MetroFramework.MetroLabelSize.Tall };
            l_availableUnits = new MetroLabel { Name = "l_availableUnits", Location = new Point(15, 45), AutoSize = true };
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
            dgv_units.Columns.Add(new DataGridViewTextBoxColumn { Name = "col_ou", HeaderText = "OU", Width = 60 });
            dgv_units.Columns.Add(new DataGridViewTextBoxColumn { Name = "col_iu", HeaderText = "IU", Width = 60 });
            dgv_units.Columns.Add(new DataGridViewTextBoxColumn { Name = "col_type", HeaderText = "Type", Width = 70, ReadOnly = true });
            dgv_units.Columns.Add(new DataGridViewTextBoxColumn { Name = "col_description", HeaderText = "Description", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            dgv_units.CellValidating += dgv_units_CellValidating;
            dgv_units.CurrentCellDirtyStateChanged += dgv_units_CurrentCellDirtyStateChanged;
            dgv_units.CellValueChanged += dgv_units_CellValueChanged;

            Controls.Add(title);
            Controls.Add(l_availableUnits);
            Controls.Add(b_discoverUnits);
            Controls.Add(dgv_units);
            Load += frmExternalHs_Load;
        }
    }
}
