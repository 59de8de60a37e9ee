using QuameTix.Protocols.MD.Models;
using JalvirixComm;
using MetroFramework;
using MetroFramework.Components;
using MetroFramework.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace QuameTix.Protocols.MD
{
    /// <summary>
    /// Row index in dgv_units always equals index in the selected line's UnitsList. FillUnitsTable
    /// adds rows in list order, and the user cannot add, delete or sort rows. Every handler relies
    /// on this to map a cell to its unit.
    /// </summary>
    public class frmExternalMD : Form
    {
        private const int MAX_UNITS = 128;

        private const int IU_MIN = 0;
        /// <summary>
        /// Bounds of the stored, zero-based IU address. The grid shows the address one higher, so
        /// users type 1..64, and IsValidCellValue subtracts 1 before comparing.
        /// </summary>
        private const int IU_MAX = 63;
        private const int OU_MIN = 0;
        private const int OU_MAX = 30;
        private const int COL_ENABLED = 0;
        private const int COL_IU = 1;
        private const int COL_TYPE = 2;
        private const int COL_DESCRIPTION = 3;

        protected internal MetroToolTip tt_pa;
        /// <summary>
        /// Cells selected at the last mouse down, kept only when all share one column.
        /// CurrentCellDirtyStateChanged applies one new value to all of them and then clears this
        /// field.
        /// </summary>
        private DataGridViewSelectedCellCollection selected;
        V6CommObject _mComm;
        /// <summary>
        /// Limits stored by InitializeLicense; a units value of -1 is shown as a dash in
        /// l_availableUnits.
        /// </summary>
        int _maxLines = 0;
        int _maxUnits = 0;
        private MdTemperatureMode _temperatureMode;
        /// <summary>
        /// Private copy of the lines given to InitializeLinesArray. It is indexed by tree node
        /// index, and each UnitsList is indexed by grid row.
        /// </summary>
        private List<MdLine> _lines;

        #region Custom Events

        /// <summary>
        /// Raised directly by the handlers below. The sender is the MdLine or MdUnit concerned, the
        /// new temperature mode, or null for StopUpdate.
        /// </summary>
        public event System.EventHandler<MyEventArgs> InitializePALine;
        public event System.EventHandler<MyEventArgs> AddRemoveUnit;
        public event System.EventHandler<MyEventArgs> ModifyUnit;
        public event System.EventHandler<MyEventArgs> ModifyUnitNoUpdate;
        public event System.EventHandler<MyEventArgs> ModifyLineNoUpdate;
        public event System.EventHandler<MyEventArgs> UpdateOccupancyConfig;
        public event System.EventHandler<MyEventArgs> UpdateTemperatureMode;
        public event System.EventHandler<MyEventArgs> StopUpdate;

        #endregion Custom Events

        public bool autoCheckNode;

        /// <summary>
        /// True while FillUnitsTable rewrites the grid, so CellValidated ignores that refill.
        /// </summary>
        public bool autoChangeTable;

        /// <summary>
        /// Set from outside the form; while true, the validated, check and temperature handlers
        /// raise no events.
        /// </summary>
        public bool loadingForm;
        private Color jalvirixGreen = JalvirixOem.CorporativeColor;

        #region General Handlers

        /// <summary>
        /// DoubleBuffered is protected on Control, so the grid's flag is set through reflection
        /// with NonPublic binding flags.
        /// </summary>
        public frmExternalMD()
        {
            InitializeComponent();
            TabOrderManager tom = new TabOrderManager(this);
            tom.SetTabOrder();

            // Double buffering activation
            this.dgv_units.GetType().GetProperty("DoubleBuffered",
                 BindingFlags.Instance | BindingFlags.NonPublic).SetValue(
                this.dgv_units, true, null);
            SetCustomTooltips();
            JalvirixAnalytics.TrackScreen(Name);
            SetOEMResources();
        }

        private void SetOEMResources()
        {
            // Runs after InitializeComponent, so this selection colour replaces the one set by the
            // designer.
            dgv_units.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            dgv_units.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
        }

        private void SetCustomTooltips()
        {
            tt_pa.SetToolTip(b_discoverUnits, Properties.Resources.tooltip_b_discoverUnits);
        }

        delegate void SetLabelPropertiesCallback(Label l, string text);

        /// <summary>
        /// Invoke is synchronous. A caller on a worker thread blocks until the UI thread has set
        /// the text, and that second pass runs with InvokeRequired false.
        /// </summary>
        private void SetLabelProperties(Label l, string text)
        {
            if (l.InvokeRequired)
            {
                SetLabelPropertiesCallback d = new SetLabelPropertiesCallback(SetLabelProperties);
                this.Invoke(d, new object[] { l, text });
            }
            else
            {
                l.Text = text;
            }
        }

        internal void InitializeComms(V6CommObject mComm)
        {
            _mComm = mComm;
        }

        internal void InitializeLicense(int maxLines, int maxUnits)
        {
            _maxLines = maxLines;
            _maxUnits = maxUnits;
            // Only -1 is shown as a dash; any other value, 0 included, is shown as its number.
            if (maxUnits == -1)
            {
                SetLabelProperties(l_availableUnits, "-");
            }
            else
            {
                SetLabelProperties(l_availableUnits, maxUnits.ToString());
            }

        }

        /// <summary>
        /// Each line is copied and given a new list holding the same unit references.
        /// SaveUnitInformation stores a new MdUnit rather than changing one, so edits here leave
        /// the caller's lists unchanged.
        /// </summary>
        internal void InitializeLinesArray(List<MdLine> lines)
        {
            _lines = new List<MdLine>();

            for (int lineIndex = 0; lineIndex < lines.Count; lineIndex++)
            {
                MdLine temp = new MdLine(lines[lineIndex]);
                temp.UnitsList = lines[lineIndex].UnitsList.ToList();
                _lines.Add(temp);
            }

            // Only 1 line supported
            if (_lines.Count == 1)
            {
                // The designer creates two nodes. With exactly one line, the second node is
                // removed so node indexes match _lines; any other count keeps both nodes.
                tv_lines.Nodes.RemoveAt(1);
            }
        }


        #endregion General Handlers

        #region Units Config Handlers

        private void dgv_units_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            string errorMessage = "";
            // On failure, a message box owned by the first open form is shown, and e.Cancel keeps
            // focus in the cell until the value passes.
            if (!IsValidCellValue(e.FormattedValue, e.ColumnIndex, e.RowIndex, ref errorMessage))
            {
                MetroMessageBox.Show(Application.OpenForms[0], errorMessage, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                e.Cancel = true;
            }
        }

        //As soon as the value of the cell is changed, send it to the PA immediately
        private void dgv_units_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Runs each time a cell passes validation and loses focus, whether or not its value
            // changed. The row is saved first, so the unit sent with each event already holds the
            // grid values.
            if (!autoChangeTable && !loadingForm) // Enabled checkbox changed
            {
                int nodeIndex = tv_lines.SelectedNode.Index;

                SaveUnitInformation(nodeIndex, e.RowIndex);

                //A disabled unit information is not stored in the unit array
                if (e.ColumnIndex == COL_ENABLED)
                {
                    AddRemoveUnit(_lines[nodeIndex].UnitsList[e.RowIndex], new MyEventArgs(nodeIndex, e.RowIndex, true, false));
                }

                // RequiresRecreateSignals is true for all four grid columns (indexes 0 to 3), so
                // an edit to any of them raises ModifyUnit.
                if (RequiresRecreateSignals(e.ColumnIndex))
                {
                    ModifyUnit(_lines[nodeIndex].UnitsList[e.RowIndex], new MyEventArgs(nodeIndex, e.RowIndex, true));
                }
                else
                {
                    ModifyUnitNoUpdate(_lines[nodeIndex].UnitsList[e.RowIndex], new MyEventArgs(nodeIndex, e.RowIndex));
                }
            }
        }

        private void dgv_units_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Column index -1 is the row header. The tooltip is hidden before its text is
            // replaced, so the previous column's tip does not stay on screen.
            if (e.ColumnIndex != -1)
            {
                tt_pa.Hide(dgv_units);
                tt_pa.SetToolTip(dgv_units, dgv_units.Columns[e.ColumnIndex].ToolTipText);
            }
        }

        private void dgv_units_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != -1)
            {
                tt_pa.Hide(dgv_units);
            }
        }

        private void dgv_units_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            //If only one cell is selected, then the validating method does the job
            //Process the rest
            if (selected != null)
            {
                //If only one cell is selected
                if (selected.Count <= 1)
                {
                    return;
                }
                //If the selected cells do not belong to the same column
                if (selected[0].ColumnIndex != dgv_units.CurrentCell.ColumnIndex)
                {
                    return;
                }

                object newVal = null;

                // StopUpdate is raised once, before the batch of per-cell events.
                StopUpdate(null, new MyEventArgs());
                int selectedNodeIndex = tv_lines.SelectedNode.Index;

                //Click enable checkbox
                if (selected[0].ColumnIndex == COL_ENABLED)
                {
                    // The edit is not committed yet when the cell turns dirty, so the new value is
                    // the opposite of the current one: a current true gives false for every
                    // selected cell.
                    newVal = Convert.ToBoolean(dgv_units.CurrentCell.Value) ? false : true;
                }
                else if (selected[0].ColumnIndex == COL_IU ||
                         selected[0].ColumnIndex == COL_TYPE ||
                         selected[0].ColumnIndex == COL_DESCRIPTION ||
                         selected[0].ColumnIndex == COL_DESCRIPTION)
                {
                    //Assign all the values with the new one                    
                    newVal = dgv_units.CurrentCell.EditedFormattedValue;
                }
                for (int selectedCellIndex = 0; selectedCellIndex < selected.Count; selectedCellIndex++)
                {
                    selected[selectedCellIndex].Value = newVal;
                    SaveUnitInformation(selectedNodeIndex, selected[selectedCellIndex].RowIndex);

                    //A disabled unit information is not stored in the unit array
                    if (selected[selectedCellIndex].ColumnIndex == COL_ENABLED)
                    {
                        // isLast is true only for the final cell: with three selected cells, the
                        // flags are false, false and true.
                        bool isLast = (selectedCellIndex == selected.Count - 1);
                        AddRemoveUnit(_lines[selectedNodeIndex].UnitsList[selected[selectedCellIndex].RowIndex], new MyEventArgs(selectedNodeIndex, selected[selectedCellIndex].RowIndex, isLast, true));
                    }
                    // Modifying Indoor unit number, supported device, or other property that requires re-construction of the signamp
                    if (RequiresRecreateSignals(selected[selectedCellIndex].ColumnIndex))
                    {
                        bool isLast = (selectedCellIndex == selected.Count - 1);
                        ModifyUnit(_lines[selectedNodeIndex].UnitsList[selected[selectedCellIndex].RowIndex], new MyEventArgs(selectedNodeIndex, selected[selectedCellIndex].RowIndex, isLast));
                    }
                    else
                    {
                        ModifyUnitNoUpdate(_lines[selectedNodeIndex].UnitsList[selected[selectedCellIndex].RowIndex], new MyEventArgs(selectedNodeIndex, selected[selectedCellIndex].RowIndex));
                    }
                }
                // Cleared so that later dirty-state changes do not reapply the value; the next
                // mouse down records a selection again.
                selected = null;
            }
        }

        private void dgv_units_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            //Only selecting different units is allowed
            if (dgv_units.SelectedCells.Count > 0)
            {
                // cellToCompare becomes -1 at the first cell found in a different column.
                int cellToCompare = dgv_units.SelectedCells[0].ColumnIndex;
                foreach (DataGridViewCell c in dgv_units.SelectedCells)
                {
                    if (cellToCompare != c.ColumnIndex)
                    {
                        cellToCompare = -1;
                        break;
                    }
                }
                if (cellToCompare != -1)
                {
                    // The selection is recorded only when every selected cell is in one column. A
                    // mixed-column selection clears the field.
                    selected = dgv_units.SelectedCells;
                }
                else
                {
                    selected = null;
                }
            }
            else
            {
                selected = null;
            }
        }

        /// <summary>
        /// Save unit configuration in the MD unit collection
        /// </summary>
        /// <param name="lineIndex"></param>
        /// <param name="unitIndex"></param>
        /// <returns></returns>
        private bool SaveUnitInformation(int lineIndex, int unitIndex)
        {
            try
            {
                // A new MdUnit is copied from the stored one, filled from the row, and then
                // replaces it. The IU cell is one-based, so a cell showing 5 stores IUAddress 4,
                // and a null description becomes an empty string.
                MdUnit unit = new MdUnit(_lines[lineIndex].UnitsList[unitIndex]);
                unit.Enabled = Convert.ToBoolean(dgv_units.Rows[unitIndex].Cells[COL_ENABLED].Value);
                unit.Description = dgv_units.Rows[unitIndex].Cells[COL_DESCRIPTION].Value == null ? "" : dgv_units.Rows[unitIndex].Cells[COL_DESCRIPTION].Value.ToString();
                unit.Type = JalvirixMD.GetTypeFromText(dgv_units.Rows[unitIndex].Cells[COL_TYPE].Value.ToString());
                unit.IUAddress = Convert.ToInt32(dgv_units.Rows[unitIndex].Cells[COL_IU].Value) - 1;
                _lines[lineIndex].UnitsList[unitIndex] = unit;
                return true;
            }
            catch (Exception ex)
            {
                // Any conversion error, such as a null type cell, is logged and false is returned,
                // leaving the stored unit as it was.
                JalvirixLog.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Fill the datagridview with the unit information in a line
        /// </summary>
        internal void FillUnitsTable(int lineIdx)
        {
            // autoChangeTable stays true for the whole refill, so any CellValidated raised while
            // rows are cleared and added writes nothing back.
            autoChangeTable = true;
            dgv_units.Rows.Clear();
            foreach (var unit in _lines[lineIdx].UnitsList)
            {
                // Rows are added in list order, so row i shows UnitsList[i].
                dgv_units.Rows.Add(unit.CreateConfigRow());
            }
            autoChangeTable = false;
        }

        // Sets if the cell selected has been modified and the character introduced is valid
        private bool IsValidCellValue(object newValue, int columnIndex, int rowIndex, ref string errorMessage)
        {
            int intValue = 0;
            switch (columnIndex)
            {
                case COL_ENABLED: //Enable
                    return true;
                case COL_DESCRIPTION: //Description
                    return true;
                case COL_TYPE: //Type
                    // Do not allow modifying type
                    return true;
                case COL_IU: //IU
                    // The text must parse as an integer and, less one, fall within IU_MIN..IU_MAX.
                    // For example, 64 gives 63 and passes, while 0 gives -1 and 65 gives 64, and
                    // both are rejected, as is any non-numeric text.
                    if (!int.TryParse(newValue.ToString(), out intValue) || !(intValue - 1 >= IU_MIN && intValue - 1 <= IU_MAX))
                    {
                        errorMessage = "Please, insert a valid IU value (1..64)";
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                default:
                    return true;
            }
        }

        /// <summary>
        /// Returns true for columns 0 to 3 and false for any other index.
        /// </summary>
        private bool RequiresRecreateSignals(int columnIndex)
        {
            switch (columnIndex)
            {
                case COL_ENABLED: //Enable
                    return true;
                case COL_IU: //IU
                    return true;
                case COL_TYPE: //Type
                    return true;
                case COL_DESCRIPTION: //Description
                    return true;
                default:
                    return false;
            }
        }

        #region Units Config

        /// <summary>
        /// Triggers the form responsible for discovering units in the midea PA network and modify the configuration accordingly
        /// </summary>
        private void b_discoverUnits_Click(object sender, EventArgs e)
        {
            // Without a communication object from InitializeComms the scan cannot run, so the
            // error is logged and the user is warned.
            if (_mComm == null)
            {
                JalvirixLog.WriteError(Properties.Resources.error_mCommNull, 0);
                MetroMessageBox.Show(this, Properties.Resources.state_notConnected, "",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            int selectedLine = tv_lines.SelectedNode.Index;

            // The dialog receives the grid's row count and the selected line index, and it is
            // disposed when the block ends.
            using (frmDiscoverMD frmDiscoverUnits = new frmDiscoverMD(_mComm, dgv_units.RowCount, selectedLine))
            {
                frmDiscoverUnits.ShowDialog();
                if (frmDiscoverUnits.DialogResult == DialogResult.OK)
                {
                    int exportMode = frmDiscoverUnits.exportMode;
                    switch (exportMode)
                    {
                        //New configuration
                        case 0:
                            {
                                // Mode 0 starts from disabled default units, as many as the grid
                                // has rows, and then overwrites slots from 0 onward with the
                                // scanned units in scan order.
                                _lines[selectedLine].UnitsList = InitializeDefaultUnits(dgv_units.RowCount);
                                for (int unitIndex = 0; unitIndex < frmDiscoverUnits._scannedUnits.Count; unitIndex++)
                                {
                                    _lines[selectedLine].UnitsList[unitIndex] = frmDiscoverUnits._scannedUnits[unitIndex];
                                }
                            }
                            break;

                        //Combine existing configuration
                        case 1:
                            foreach (MdUnit unit in frmDiscoverUnits._scannedUnits)
                            {
                                // Mode 1 keeps existing units and adds each scanned unit whose
                                // IUAddress and Type pair is not present yet. It goes into the
                                // first disabled slot, with Index set to that slot; for example,
                                // slots 0 and 1 enabled and slot 2 disabled puts the first new
                                // unit at 2. When no disabled slot is left, the unit is not added.
                                if (_lines[selectedLine].UnitsList.FindIndex(x => x.IUAddress == unit.IUAddress && x.Type == unit.Type) == -1) // Unit is not in configuration
                                {
                                    int index = _lines[selectedLine].UnitsList.FindIndex(x => x.Enabled == false);
                                    if (index != -1) // There is a unit free for configuration
                                    {
                                        _lines[selectedLine].UnitsList[index] = new MdUnit(unit) { Index = index };
                                    }
                                }
                            }
                            break;

                        default:
                            break;
                    }

                    // Modify units in existing line
                    InitializePALine(_lines[selectedLine], new MyEventArgs());
                    FillUnitsTable(selectedLine);
                }
            }
        }

        /// <summary>
        /// Creates a default MD units list
        /// </summary>
        /// <returns></returns>
        private List<MdUnit> InitializeDefaultUnits(int unitsCount)
        {
            List<MdUnit> newUnits = new List<MdUnit>();

            // Each unit is disabled, with Index and IUAddress both set to i: a count of 3 gives
            // addresses 0, 1 and 2.
            for (int i = 0; i < unitsCount; i++)
            {
                newUnits.Add(new MdUnit()
                {
                    Enabled = false,
                    Index = i,
                    IUAddress = i,
                    Description = "",
                    Type = Models.MdUnitType.V4_UNKNOWNIU,
                    IsMaster = false

                });
            }
            return newUnits;
        }

        #endregion Unit Config

        #endregion Units Config Handlers

        #region Line Config Handlers

        /// <summary>
        /// Populates the tree nodes with checkbox
        /// </summary>
        internal void FillLinesTreeView()
        {
            // line.Index is used as the node index, so it must name an existing node; only 0 is
            // valid once InitializeLinesArray has removed the second node.
            foreach (MdLine line in _lines)
            {
                if (line.Enabled == true)
                {
                    tv_lines.SetChecked(tv_lines.Nodes[line.Index], TriStateTreeView.CheckState.Checked);
                }
                else
                {
                    tv_lines.SetChecked(tv_lines.Nodes[line.Index], TriStateTreeView.CheckState.Unchecked);
                }
            }

            if (tv_lines.Nodes.Count > 0)
            {
                // The tree is kept hidden (one line) and so gets no handle, and a tree without one
                // raises no AfterSelect: the handle is made, so that selecting line 0 shows its units.
                IntPtr treeHandle = tv_lines.Handle;
                tv_lines.SelectedNode = tv_lines.Nodes[0];
            }
        }

        /// <summary>
        /// When the node is changed, load the line information
        /// </summary>
        private void tv_lines_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // p_line starts hidden in the designer and is shown by the first selection. A
                // failure while filling the table is logged, and the panel stays visible.
                p_line.Visible = true;
                int nodeIndex = e.Node.Index;
                FillUnitsTable(nodeIndex);
            }
            catch (Exception exc)
            {
                JalvirixLog.WriteError(exc);
                return;
            }
        }

        private void cb_lineAddress_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!autoChangeTable && !loadingForm) // Line type changed
            {
                int selectedNode = tv_lines.SelectedNode.Index;
                if (selectedNode == -1)
                {
                    return;
                }
                SaveLineInformation(selectedNode);
                ModifyLineNoUpdate(_lines[tv_lines.SelectedNode.Index], null);
            }
        }

        private void SaveLineInformation(int selectedLine)
        {
            // Only the Checked state gives true; any other check state gives false.
            _lines[selectedLine].Enabled = tv_lines.GetChecked(tv_lines.Nodes[selectedLine]) == TriStateTreeView.CheckState.Checked ? true : false;
        }

        private void tv_lines_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (!autoChangeTable && !loadingForm)
            {
                int nodeIndex = e.Node.Index;
                SaveLineInformation(nodeIndex);
                // A change to a line's check box raises InitializePALine with null event args.
                InitializePALine(_lines[nodeIndex], null);
            }
        }

        #endregion Line Config Handlers

        #region Occupancy Config Handlers

        #endregion Occupancy Config Handlers

        #region Global Params

        internal void LoadGlobalParams(MdTemperatureMode tempMode)
        {
            // The cached mode is set before SelectedIndex, so the SelectedIndexChanged this causes
            // finds no change and raises no UpdateTemperatureMode. The enum value is used as the
            // item index, so it must be 0 (Celsius) or 1 (Fahrenheit).
            _temperatureMode = tempMode;
            cb_temperatureMode.SelectedIndex = (int)tempMode;
        }

        private void cb_temperatureMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The event is raised only when not loading and the index differs from the cached
            // mode. The cache is updated in every case, so a change made while loading is taken in
            // without an event.
            if (!loadingForm && _temperatureMode != (MdTemperatureMode)cb_temperatureMode.SelectedIndex)
            {
                UpdateTemperatureMode((MdTemperatureMode)cb_temperatureMode.SelectedIndex, null);
            }
            _temperatureMode = (MdTemperatureMode)cb_temperatureMode.SelectedIndex;
        }

        #endregion Global Params

        #region IDisposable Support

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion IDisposable Support

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private MetroButton b_discoverUnits;
        private MetroLabel label2;
        public DataGridView dgv_units;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewCheckAndTextColumn dataGridViewCheckAndTextColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private MetroLabel label4;
        private MetroLabel l_availableUnits;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        public TriStateTreeView tv_lines;
        private Panel panel3;
        private MetroLabel metroLabel2;
        private Panel p_line;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn col_mask;
        private DataGridViewTextBoxColumn col_port;
        private DataGridViewTextBoxColumn col_IP;
        private Panel p_globalParams;
        public ComboBoxEx cb_temperatureMode;
        private Panel panel4;
        private MetroLabel metroLabel6;
        private MetroLabel metroLabel5;
        private TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// The grid receives only Column1, col_mask, col_port and col_IP, in the order that
        /// COL_ENABLED, COL_IU, COL_TYPE and COL_DESCRIPTION index. col_port, the type column, is
        /// read-only. The tree starts with two nodes and is hidden, and p_line stays hidden until a
        /// node is selected.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            TreeNode treeNode1 = new TreeNode("Midea Line 1");
            TreeNode treeNode2 = new TreeNode("Midea Line 2");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExternalMD));
            this.dgv_units = new DataGridView();
            this.panel3 = new Panel();
            this.p_line = new Panel();
            this.p_globalParams = new Panel();
            this.panel4 = new Panel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.metroLabel2 = new MetroLabel();
            this.l_availableUnits = new MetroLabel();
            this.label4 = new MetroLabel();
            this.b_discoverUnits = new MetroButton();
            this.label2 = new MetroLabel();
            this.metroLabel6 = new MetroLabel();
            this.metroLabel5 = new MetroLabel();
            this.tt_pa = new MetroToolTip();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.col_mask = new DataGridViewTextBoxColumn();
            this.col_port = new DataGridViewTextBoxColumn();
            this.col_IP = new DataGridViewTextBoxColumn();
            this.tv_lines = new TriStateTreeView();
            this.cb_temperatureMode = new ComboBoxEx();
            this.dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
            this.dataGridViewCheckAndTextColumn1 = new DataGridViewCheckAndTextColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_units)).BeginInit();
            this.p_line.SuspendLayout();
            this.p_globalParams.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgv_units
            // 
            this.dgv_units.AllowUserToAddRows = false;
            this.dgv_units.AllowUserToDeleteRows = false;
            this.dgv_units.AllowUserToResizeRows = false;
            this.dgv_units.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgv_units.BackgroundColor = Color.White;
            this.dgv_units.BorderStyle = BorderStyle.None;
            this.dgv_units.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgv_units.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.dgv_units.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_units.ColumnHeadersHeight = 25;
            this.dgv_units.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_units.Columns.AddRange(new DataGridViewColumn[] {
            this.Column1,
            this.col_mask,
            this.col_port,
            this.col_IP});
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Segoe UI", 8F);
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(100)))), ((int)(((byte)(200)))));
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.dgv_units.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgv_units.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dgv_units.EnableHeadersVisualStyles = false;
            this.dgv_units.GridColor = SystemColors.ControlLight;
            this.dgv_units.Location = new Point(20, 81);
            this.dgv_units.Name = "dgv_units";
            this.dgv_units.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = Color.White;
            dataGridViewCellStyle3.Font = new Font("Segoe UI", 8.25F);
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.dgv_units.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgv_units.RowHeadersVisible = false;
            this.dgv_units.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle4.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.dgv_units.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgv_units.RowTemplate.Height = 25;
            this.dgv_units.ShowCellToolTips = false;
            this.dgv_units.Size = new Size(562, 124);
            this.dgv_units.TabIndex = 138;
            this.dgv_units.CellMouseDown += new DataGridViewCellMouseEventHandler(this.dgv_units_CellMouseDown);
            this.dgv_units.CellMouseEnter += new DataGridViewCellEventHandler(this.dgv_units_CellMouseEnter);
            this.dgv_units.CellMouseLeave += new DataGridViewCellEventHandler(this.dgv_units_CellMouseLeave);
            this.dgv_units.CellValidated += new DataGridViewCellEventHandler(this.dgv_units_CellValidated);
            this.dgv_units.CellValidating += new DataGridViewCellValidatingEventHandler(this.dgv_units_CellValidating);
            this.dgv_units.CurrentCellDirtyStateChanged += new EventHandler(this.dgv_units_CurrentCellDirtyStateChanged);
            // 
            // panel3
            // 
            this.panel3.BackColor = Color.LightGray;
            this.panel3.Location = new Point(20, 74);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(562, 1);
            this.panel3.TabIndex = 146;
            // 
            // p_line
            // 
            this.p_line.Controls.Add(this.panel3);
            this.p_line.Controls.Add(this.metroLabel2);
            this.p_line.Controls.Add(this.l_availableUnits);
            this.p_line.Controls.Add(this.label4);
            this.p_line.Controls.Add(this.dgv_units);
            this.p_line.Controls.Add(this.b_discoverUnits);
            this.p_line.Controls.Add(this.label2);
            this.p_line.Location = new Point(150, 0);
            this.p_line.Margin = new Padding(0);
            this.p_line.Name = "p_line";
            this.p_line.Size = new Size(594, 208);
            this.p_line.TabIndex = 148;
            this.p_line.Visible = false;
            // 
            // p_globalParams
            // 
            this.p_globalParams.Controls.Add(this.cb_temperatureMode);
            this.p_globalParams.Controls.Add(this.panel4);
            this.p_globalParams.Controls.Add(this.metroLabel6);
            this.p_globalParams.Controls.Add(this.metroLabel5);
            this.p_globalParams.Dock = DockStyle.Fill;
            this.p_globalParams.Location = new Point(150, 208);
            this.p_globalParams.Margin = new Padding(0);
            this.p_globalParams.Name = "p_globalParams";
            this.p_globalParams.Size = new Size(594, 108);
            this.p_globalParams.TabIndex = 151;
            // 
            // panel4
            // 
            this.panel4.BackColor = Color.LightGray;
            this.panel4.Location = new Point(20, 44);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(562, 1);
            this.panel4.TabIndex = 86;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.p_line, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.tv_lines, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.p_globalParams, 1, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(743, 316);
            this.tableLayoutPanel1.TabIndex = 152;
            // 
            // metroLabel2
            // 
            this.metroLabel2.AutoSize = true;
            this.metroLabel2.FontSize = MetroLabelSize.Tall;
            this.metroLabel2.FontWeight = MetroLabelWeight.Light;
            this.metroLabel2.ForeColor = Color.DimGray;
            this.metroLabel2.Location = new Point(17, 50);
            this.metroLabel2.Name = "metroLabel2";
            this.metroLabel2.Size = new Size(146, 21);
            this.metroLabel2.TabIndex = 145;
            this.metroLabel2.Text = "Units Configuration";
            // 
            // l_availableUnits
            // 
            this.l_availableUnits.AutoSize = true;
            this.l_availableUnits.FontSize = MetroLabelSize.Medium;
            this.l_availableUnits.FontWeight = MetroLabelWeight.Light;
            this.l_availableUnits.ForeColor = Color.Black;
            this.l_availableUnits.Location = new Point(153, 437);
            this.l_availableUnits.Name = "l_availableUnits";
            this.l_availableUnits.Size = new Size(12, 15);
            this.l_availableUnits.TabIndex = 141;
            this.l_availableUnits.Text = "-";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.FontSize = MetroLabelSize.Medium;
            this.label4.FontWeight = MetroLabelWeight.Light;
            this.label4.ForeColor = Color.Black;
            this.label4.Location = new Point(13, 437);
            this.label4.Name = "label4";
            this.label4.Size = new Size(134, 15);
            this.label4.TabIndex = 140;
            this.label4.Text = "Supported Active Units: ";
            // 
            // b_discoverUnits
            // 
            this.b_discoverUnits.BackColor = Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_discoverUnits.ForeColor = Color.DimGray;
            this.b_discoverUnits.Location = new Point(248, 20);
            this.b_discoverUnits.Name = "b_discoverUnits";
            this.b_discoverUnits.Size = new Size(125, 23);
            this.b_discoverUnits.TabIndex = 135;
            this.b_discoverUnits.Text = "Scan";
            this.b_discoverUnits.UseSelectable = true;
            this.b_discoverUnits.Click += new EventHandler(this.b_discoverUnits_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.FontSize = MetroLabelSize.Medium;
            this.label2.FontWeight = MetroLabelWeight.Light;
            this.label2.ForeColor = Color.Black;
            this.label2.Location = new Point(17, 23);
            this.label2.Name = "label2";
            this.label2.Size = new Size(77, 15);
            this.label2.TabIndex = 137;
            this.label2.Text = "Autodiscover";
            // 
            // metroLabel6
            // 
            this.metroLabel6.AutoSize = true;
            this.metroLabel6.FontSize = MetroLabelSize.Medium;
            this.metroLabel6.FontWeight = MetroLabelWeight.Light;
            this.metroLabel6.ForeColor = Color.Black;
            this.metroLabel6.Location = new Point(17, 54);
            this.metroLabel6.Name = "metroLabel6";
            this.metroLabel6.Size = new Size(141, 15);
            this.metroLabel6.TabIndex = 148;
            this.metroLabel6.Text = "Midea Temperature Units";
            // 
            // metroLabel5
            // 
            this.metroLabel5.AutoSize = true;
            this.metroLabel5.FontSize = MetroLabelSize.Tall;
            this.metroLabel5.FontWeight = MetroLabelWeight.Light;
            this.metroLabel5.ForeColor = Color.DimGray;
            this.metroLabel5.Location = new Point(17, 20);
            this.metroLabel5.Name = "metroLabel5";
            this.metroLabel5.Size = new Size(138, 21);
            this.metroLabel5.TabIndex = 85;
            this.metroLabel5.Text = "Global Parameters";
            // 
            // tt_pa
            // 
            this.tt_pa.StyleManager = null;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn1.HeaderText = "Description";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Resizable = DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.ToolTipText = "Unit ID";
            this.dataGridViewTextBoxColumn1.Width = 80;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn2.HeaderText = "IU";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Resizable = DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.ToolTipText = "Unit ID";
            this.dataGridViewTextBoxColumn2.Width = 200;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn3.HeaderText = "OU";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Resizable = DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn3.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn3.ToolTipText = "Unit ID";
            this.dataGridViewTextBoxColumn3.Width = 35;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn4.HeaderText = "OU";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Resizable = DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn4.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn4.ToolTipText = "Unit ID";
            this.dataGridViewTextBoxColumn4.Width = 35;
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.Column1.HeaderText = "Unit ID";
            this.Column1.Name = "Column1";
            this.Column1.Resizable = DataGridViewTriState.False;
            this.Column1.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Column1.ToolTipText = "Unit ID";
            this.Column1.Width = 80;
            // 
            // col_mask
            // 
            this.col_mask.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.col_mask.HeaderText = "IU";
            this.col_mask.Name = "col_mask";
            this.col_mask.Resizable = DataGridViewTriState.False;
            this.col_mask.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.col_mask.ToolTipText = "Indoor Unit";
            this.col_mask.Width = 45;
            // 
            // col_port
            // 
            this.col_port.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.col_port.HeaderText = "Unit Type";
            this.col_port.Name = "col_port";
            this.col_port.ReadOnly = true;
            this.col_port.Resizable = DataGridViewTriState.False;
            this.col_port.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.col_port.ToolTipText = "Unit Type";
            this.col_port.Width = 120;
            // 
            // col_IP
            // 
            this.col_IP.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.col_IP.HeaderText = "Description";
            this.col_IP.Name = "col_IP";
            this.col_IP.Resizable = DataGridViewTriState.False;
            this.col_IP.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.col_IP.ToolTipText = "Unit Description";
            // 
            // tv_lines
            // 
            this.tv_lines.BorderStyle = BorderStyle.FixedSingle;
            this.tv_lines.Dock = DockStyle.Fill;
            this.tv_lines.Font = new Font("Segoe UI", 8.75F);
            this.tv_lines.ImageIndex = 1;
            this.tv_lines.ItemHeight = 22;
            this.tv_lines.Location = new Point(17, 20);
            this.tv_lines.Margin = new Padding(17, 20, 3, 3);
            this.tv_lines.Name = "tv_lines";
            treeNode1.Checked = true;
            treeNode1.Name = "Nodo0";
            treeNode1.Text = "Midea Line 1";
            treeNode2.Name = "Nodo0";
            treeNode2.Text = "Midea Line 2";
            this.tv_lines.Nodes.AddRange(new TreeNode[] {
            treeNode1,
            treeNode2});
            this.tv_lines.SelectedImageIndex = 1;
            this.tv_lines.SelectedNodes = ((List<TreeNode>)(resources.GetObject("tv_lines.SelectedNodes")));
            this.tv_lines.Size = new Size(130, 185);
            this.tv_lines.TabIndex = 142;
            this.tv_lines.Visible = false;
            this.tv_lines.AfterCheck += new TreeViewEventHandler(this.tv_lines_AfterCheck);
            this.tv_lines.AfterSelect += new TreeViewEventHandler(this.tv_lines_AfterSelect);
            // 
            // cb_temperatureMode
            // 
            this.cb_temperatureMode.DrawMode = DrawMode.OwnerDrawFixed;
            this.cb_temperatureMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cb_temperatureMode.Font = new Font("Segoe UI", 8.75F);
            this.cb_temperatureMode.FormattingEnabled = true;
            this.cb_temperatureMode.Items.AddRange(new object[] {
            "Celsius",
            "Fahrenheit"});
            this.cb_temperatureMode.Location = new Point(248, 50);
            this.cb_temperatureMode.Name = "cb_temperatureMode";
            this.cb_temperatureMode.Size = new Size(125, 24);
            this.cb_temperatureMode.TabIndex = 147;
            this.cb_temperatureMode.SelectedIndexChanged += new EventHandler(this.cb_temperatureMode_SelectedIndexChanged);
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn5.HeaderText = "Description";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.Resizable = DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn5.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn5.ToolTipText = "Unit ID";
            this.dataGridViewTextBoxColumn5.Width = 200;
            // 
            // dataGridViewCheckAndTextColumn1
            // 
            this.dataGridViewCheckAndTextColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewCheckAndTextColumn1.HeaderText = "Unit";
            this.dataGridViewCheckAndTextColumn1.Name = "dataGridViewCheckAndTextColumn1";
            this.dataGridViewCheckAndTextColumn1.Resizable = DataGridViewTriState.True;
            this.dataGridViewCheckAndTextColumn1.Width = 80;
            // 
            // frmExternalMD
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(743, 316);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmExternalMD";
            this.Text = "frmExternalSM";
            ((System.ComponentModel.ISupportInitialize)(this.dgv_units)).EndInit();
            this.p_line.ResumeLayout(false);
            this.p_line.PerformLayout();
            this.p_globalParams.ResumeLayout(false);
            this.p_globalParams.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
