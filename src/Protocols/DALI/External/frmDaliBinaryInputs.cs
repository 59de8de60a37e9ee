/*
 * Edits a port's DALI binary inputs in a grid, one row per input. Load fills the group and ECG
 * combo columns with "number: description" items, then adds the rows. Only after that does it
 * start tracking changes, so the initial fill is not counted as an edit. Cell validation bounds
 * the numeric columns. Save rebuilds a new list in row order from the cells, and Escape asks for
 * confirmation only if something changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Controls;
using QuameTix.JalvirixUtils;
using QuameTix.Properties;

namespace QuameTix.Protocols.DALI.External
{
    /// <summary>
    /// Edits the binary inputs of a port, one row each: what a press switches (a level or a
    /// scene), how a hold dims, whether the state is sent cyclically, and what it commands (the
    /// whole port, one of the port's groups or one of its ECGs). BinaryInputs gives the new list
    /// on save.
    /// </summary>
    public class frmDaliBinaryInputs : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// These indices must match the order in which InitializeComponent adds columns; column 0
        /// is the read-only input label.
        /// </summary>
        private const int COL_MODE = 1;
        private const int COL_SWITCH = 2;
        private const int COL_LEVEL = 3;
        private const int COL_SCENE = 4;
        private const int COL_DIMMER = 5;
        private const int COL_TIME = 6;
        private const int COL_CYCLIC = 7;
        private const int COL_CYCLIC_TIME = 8;
        private const int COL_TARGET = 9;
        private const int COL_GROUP = 10;
        private const int COL_ECG = 11;

        /// <summary>
        /// Set by the CellValueChanged handler, which is attached only after the rows are loaded.
        /// </summary>
        private bool formModified;
        private readonly List<DaliEcg> _ecgs;
        private readonly List<DaliGroup> _groups;
        public List<DaliBinaryInput> BinaryInputs { get; private set; }

        protected internal IContainer components;
        private DataGridView dgv_binaryInputs;
        private MetroButton b_save;
        private MetroButton b_cancel;

        public frmDaliBinaryInputs(List<DaliBinaryInput> binaryInputs, List<DaliEcg> ecgs, List<DaliGroup> groups)
        {
            Owner = (Form)Program.GetMainForm();
            BinaryInputs = binaryInputs;
            // ECGs with short address -1 are dropped, so their address shows as "-" in the ECG
            // list.
            _ecgs = ecgs.Where(x => x.ShortAddress != -1).ToList();
            _groups = groups;
            InitializeComponent();
            JalvirixAnalytics.TrackScreen(Name);
        }

        /// <summary>
        /// Example: address 5 with a matching ECG described "Hall" gives "5: Hall", and an unknown
        /// address gives "5: -".
        /// </summary>
        private string GetEcgItem(int shortAddress)
        {
            DaliEcg ecg = _ecgs.Find(x => x.ShortAddress == shortAddress);
            return shortAddress + ": " + (ecg == null ? "-" : ecg.Description);
        }

        private string GetGroupItem(int groupIndex)
        {
            DaliGroup group = _groups.Find(x => x.Index == groupIndex);
            return groupIndex + ": " + (group == null ? "-" : group.Description);
        }

        /// <summary>
        /// Reverses GetEcgItem and GetGroupItem by parsing the number before the first colon, e.g.
        /// "12: -" gives 12.
        /// </summary>
        private static int GetItemNumber(object item)
        {
            string text = Convert.ToString(item);
            return Convert.ToInt32(text.Substring(0, text.IndexOf(':')), CultureInfo.InvariantCulture);
        }

        private void frmDaliBinaryInputs_Load(object sender, EventArgs e)
        {
            // The combo items are added before the rows, so each row's group and ECG value is
            // already among its column's items.
            DataGridViewComboBoxColumn groupColumn = (DataGridViewComboBoxColumn)dgv_binaryInputs.Columns[COL_GROUP];
            for (int i = 0; i < JalvirixDali.GROUPS_COUNT; i++)
                groupColumn.Items.Add(GetGroupItem(i));
            DataGridViewComboBoxColumn ecgColumn = (DataGridViewComboBoxColumn)dgv_binaryInputs.Columns[COL_ECG];
            for (int i = 0; i <= JalvirixDali.MAX_SHORT_ADDRESS; i++)
                ecgColumn.Items.Add(GetEcgItem(i));

            foreach (DaliBinaryInput bi in BinaryInputs)
            {
                // Out-of-range group indexes and short addresses are clamped to the first or last
                // item, e.g. -1 shows as item 0, so saving writes the clamped value.
                dgv_binaryInputs.Rows.Add("Binary Input " + (bi.Index + 1), bi.WorkingMode.ToString(), bi.SwitchMode.ToString(),
                    bi.Level.ToString(CultureInfo.InvariantCulture), bi.Scene.ToString(), bi.DimmerMode.ToString(), bi.Time.ToString(),
                    bi.CyclicSending, bi.CyclicTime.ToString(), bi.TargetMode.ToString(),
                    GetGroupItem(Math.Max(0, Math.Min(bi.GroupIndex, JalvirixDali.GROUPS_COUNT - 1))),
                    GetEcgItem(Math.Max(0, Math.Min(bi.ShortAddress, JalvirixDali.MAX_SHORT_ADDRESS))));
            }
            // Attached here so that adding the rows above does not mark the form as modified.
            dgv_binaryInputs.CellValueChanged += InputControls_OnChange;
            formModified = false;
        }

        private void InputControls_OnChange(object sender, EventArgs e)
        {
            formModified = true;
        }

        private void dgv_binaryInputs_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            int min, max;
            // Only Level, Scene and the two time columns are checked. Cancelling keeps the user in
            // the cell until the value is valid.
            switch (e.ColumnIndex)
            {
                // Level is stored as a double but must be entered as a whole number from 0 to 100.
                case COL_LEVEL: min = 0; max = 100; break;
                case COL_SCENE: min = 0; max = JalvirixDali.SCENES_COUNT - 1; break;
                case COL_TIME:
                case COL_CYCLIC_TIME: min = 0; max = ushort.MaxValue; break;
                default: return;
            }
            int value;
            if (!TypeUtils.CheckInteger(Convert.ToString(e.FormattedValue), out value, min, max))
            {
                MetroMessageBox.Show(this, string.Format("Please, insert a value from {0} to {1}", min, max), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
            }
        }

        private void b_save_Click(object sender, EventArgs e)
        {
            // EndEdit returns false when the current cell fails validation, which stops the save.
            if (!dgv_binaryInputs.EndEdit())
                return;
            SaveConfiguration();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void SaveConfiguration()
        {
            List<DaliBinaryInput> binaryInputs = new List<DaliBinaryInput>();
            // Row i matches BinaryInputs[i], because rows were added in list order and the grid
            // forbids adding or deleting rows.
            for (int i = 0; i < BinaryInputs.Count; i++)
            {
                DataGridViewCellCollection cells = dgv_binaryInputs.Rows[i].Cells;
                // Each input starts from the original, and every field the grid shows is then
                // overwritten from its cell.
                DaliBinaryInput bi = new DaliBinaryInput(BinaryInputs[i]);
                // The enum columns hold names from Enum.GetNames, the same text that Load writes
                // with ToString, so Enum.Parse reads them back.
                bi.WorkingMode = (DaliBiMode)Enum.Parse(typeof(DaliBiMode), Convert.ToString(cells[COL_MODE].Value));
                bi.SwitchMode = (DaliBiSwitchMode)Enum.Parse(typeof(DaliBiSwitchMode), Convert.ToString(cells[COL_SWITCH].Value));
                bi.Level = Convert.ToDouble(cells[COL_LEVEL].Value, CultureInfo.InvariantCulture);
                bi.Scene = Convert.ToInt32(cells[COL_SCENE].Value, CultureInfo.InvariantCulture);
                bi.DimmerMode = (DaliBiDimmerMode)Enum.Parse(typeof(DaliBiDimmerMode), Convert.ToString(cells[COL_DIMMER].Value));
                bi.Time = Convert.ToInt32(cells[COL_TIME].Value, CultureInfo.InvariantCulture);
                bi.CyclicSending = Convert.ToBoolean(cells[COL_CYCLIC].Value);
                bi.CyclicTime = Convert.ToInt32(cells[COL_CYCLIC_TIME].Value, CultureInfo.InvariantCulture);
                bi.TargetMode = (DaliBiTarget)Enum.Parse(typeof(DaliBiTarget), Convert.ToString(cells[COL_TARGET].Value));
                bi.GroupIndex = GetItemNumber(cells[COL_GROUP].Value);
                bi.ShortAddress = GetItemNumber(cells[COL_ECG].Value);
                binaryInputs.Add(bi);
            }
            // The list is replaced only on save, so cancelling leaves the list passed to the
            // constructor in place.
            BinaryInputs = binaryInputs;
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void frmDaliBinaryInputs_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && e.Modifiers == 0)
            {
                // The close-form prompt appears only after an edit; answering Cancel keeps the
                // form open.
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

        /// <summary>
        /// Builds a combo column of the enum's names, the same text the Load rows set and
        /// SaveConfiguration parses.
        /// </summary>
        private static DataGridViewComboBoxColumn GetEnumColumn(string header, Type enumType, int width)
        {
            DataGridViewComboBoxColumn column = new DataGridViewComboBoxColumn() { HeaderText = header, Width = width, FlatStyle = FlatStyle.Flat };
            column.Items.AddRange(Enum.GetNames(enumType));
            return column;
        }

        private void InitializeComponent()
        {
            dgv_binaryInputs = new DataGridView();
            b_save = new MetroButton();
            b_cancel = new MetroButton();
            ((ISupportInitialize)dgv_binaryInputs).BeginInit();
            SuspendLayout();
            // 
            // dgv_binaryInputs
            // 
            dgv_binaryInputs.AllowUserToAddRows = false;
            dgv_binaryInputs.AllowUserToDeleteRows = false;
            dgv_binaryInputs.AllowUserToResizeRows = false;
            dgv_binaryInputs.BackgroundColor = Color.White;
            dgv_binaryInputs.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgv_binaryInputs.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Input", ReadOnly = true, Width = 95, Frozen = true });
            dgv_binaryInputs.Columns.Add(GetEnumColumn("Mode", typeof(DaliBiMode), 60));
            dgv_binaryInputs.Columns.Add(GetEnumColumn("Switch", typeof(DaliBiSwitchMode), 70));
            dgv_binaryInputs.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Level (%)", Width = 60 });
            dgv_binaryInputs.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Scene", Width = 50 });
            dgv_binaryInputs.Columns.Add(GetEnumColumn("Dimmer", typeof(DaliBiDimmerMode), 90));
            dgv_binaryInputs.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Time (ms)", Width = 65 });
            dgv_binaryInputs.Columns.Add(new DataGridViewCheckBoxColumn() { HeaderText = "Cyclic", Width = 50 });
            dgv_binaryInputs.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Cyclic time (s)", Width = 75 });
            dgv_binaryInputs.Columns.Add(GetEnumColumn("Target", typeof(DaliBiTarget), 110));
            dgv_binaryInputs.Columns.Add(new DataGridViewComboBoxColumn() { HeaderText = "Group", Width = 120, FlatStyle = FlatStyle.Flat });
            dgv_binaryInputs.Columns.Add(new DataGridViewComboBoxColumn() { HeaderText = "ECG", Width = 120, FlatStyle = FlatStyle.Flat });
            dgv_binaryInputs.Location = new Point(23, 63);
            dgv_binaryInputs.Name = "dgv_binaryInputs";
            dgv_binaryInputs.RowHeadersVisible = false;
            dgv_binaryInputs.Size = new Size(990, 160);
            dgv_binaryInputs.CellValidating += new DataGridViewCellValidatingEventHandler(dgv_binaryInputs_CellValidating);
            // 
            // b_save
            // 
            b_save.Location = new Point(833, 240);
            b_save.Name = "b_save";
            b_save.Size = new Size(85, 30);
            b_save.Text = "Save";
            b_save.UseSelectable = true;
            b_save.Click += new EventHandler(b_save_Click);
            // 
            // b_cancel
            // 
            b_cancel.Location = new Point(928, 240);
            b_cancel.Name = "b_cancel";
            b_cancel.Size = new Size(85, 30);
            b_cancel.Text = "Cancel";
            b_cancel.UseSelectable = true;
            b_cancel.Click += new EventHandler(b_cancel_Click);
            // 
            // frmDaliBinaryInputs
            // 
            ClientSize = new Size(1036, 290);
            ControlBox = false;
            Controls.Add(dgv_binaryInputs);
            Controls.Add(b_save);
            Controls.Add(b_cancel);
            KeyPreview = true;
            MaximizeBox = false;
            Name = "frmDaliBinaryInputs";
            Resizable = false;
            ShowInTaskbar = false;
            Text = "DALI Binary Inputs";
            Load += new EventHandler(frmDaliBinaryInputs_Load);
            KeyDown += new KeyEventHandler(frmDaliBinaryInputs_KeyDown);
            ((ISupportInitialize)dgv_binaryInputs).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
