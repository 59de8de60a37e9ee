/*
 * Edits two lists of Conversion records, filters and operations, in one dialog. The constructor
 * keeps the caller's own list objects, and edits are written back into them in place. Each list
 * box has a dirty flag and a "selected index" field. When the selection moves, the editor controls
 * are first written to the old index if the flag is set, then the new entry is loaded into the
 * controls and the flag is cleared. Save flushes any pending edits and closes with OK. Cancel, or
 * a confirmed Escape, nulls both lists before closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuameTix.Enums;
using QuameTix.JalvirixUtils;
using QuameTix.Properties;

namespace QuameTix
{
    public partial class frmConversions : MetroFramework.Forms.MetroForm
    {
        #region Internal vars

        /// <summary>
        /// Both limits replace the ±100000 range set in the designer. SetMaxAndMin applies them to
        /// the scale and arithmetic boxes only, so the two filter parameter boxes keep the designer
        /// range.
        /// </summary>
        private const decimal MAX_VALUE = 79228160000000000000000000000m;
        private const decimal MIN_VALUE = -79228160000000000000000000000m;

        /// <summary>
        /// Set by the change hook that is installed at the end of Load. It is reset there so the
        /// initial population does not count. Only the Escape handler reads it.
        /// </summary>
        private bool formModified;

        /// <summary>
        /// This is the caller's list object, not a copy. SaveCurrentFilterSelection replaces its
        /// entries directly, so the caller's list changes even before Save is pressed.
        /// </summary>
        private List<Conversion> _filterList;
        private List<Conversion> _operationList;

        /// <summary>
        /// When true, the filter editor holds values not yet written back to
        /// _filterList[selectedFilterIndex]. Loading an entry into the controls raises change
        /// events that set this flag, so the selection handler clears it again after each load.
        /// </summary>
        private bool needSaveFilters;
        /// <summary>
        /// The index of the filter whose data the editor shows. Inside
        /// lb_filters_SelectedIndexChanged the list box already points at the new item, and this
        /// field still holds the old one. That is how pending edits reach the right entry.
        /// </summary>
        private int selectedFilterIndex;

        /// <summary>
        /// The same dirty flag as needSaveFilters, for the operation editor. The radio buttons, the
        /// logic mask text boxes and the numeric boxes (after validation) all set it.
        /// </summary>
        private bool needSaveOperations;
        /// <summary>
        /// The operation index whose data is loaded in the editor. It lags behind
        /// lb_operations.SelectedIndex during a selection change, just like selectedFilterIndex.
        /// </summary>
        private int selectedOperationIndex;

        #endregion

        #region External properties

        /// <summary>
        /// Returns null after Cancel, because b_cancel_Click clears the backing field.
        /// </summary>
        public List<Conversion> Filters => _filterList;

        public List<Conversion> Operations => _operationList;

        /// <summary>
        /// The lists are stored before InitializeComponent runs, and they are read later in
        /// frmConversions_Load.
        /// </summary>
        public frmConversions(List<Conversion> _filters, List<Conversion> _operations)
        {
            Owner = Program.GetMainForm();

            _filterList = _filters;
            _operationList = _operations;

            InitializeComponent();
            // Name is only "frmConversions" after InitializeComponent has assigned it, so this
            // call has to come after it.
            JalvirixAnalytics.TrackScreen(Name);
        }

        #endregion

        #region Main Panel

        private void SetCustomTooltips()
        {
            tt_conversions.SetToolTip(b_addFilter, Resources.tooltip_b_addFilter);
            tt_conversions.SetToolTip(b_deleteFilter, Resources.tooltip_b_deleteFilter);

            tt_conversions.SetToolTip(tb_filterDescription, Resources.tooltip_tb_filterDescription);
            tt_conversions.SetToolTip(cb_filterType, Resources.tooltip_cb_filterType);
            tt_conversions.SetToolTip(cb_comparisonType, Resources.tooltip_cb_comparisonType);

            tt_conversions.SetToolTip(b_addConversion, Resources.tooltip_b_addConversion);
            tt_conversions.SetToolTip(b_deleteConversion, Resources.tooltip_b_deleteConversion);

            tt_conversions.SetToolTip(tb_operationDescription, Resources.tooltip_tb_operationDescription);
            tt_conversions.SetToolTip(rb_arithmetic, Resources.tooltip_rb_arithmetic);
            tt_conversions.SetToolTip(rb_logic, Resources.tooltip_rb_arithmetic);
            tt_conversions.SetToolTip(rb_scale, Resources.tooltip_rb_arithmetic);

            tt_conversions.SetToolTip(nb_scaleMinIn, Resources.tooltip_tb_scaleMinIn);
            tt_conversions.SetToolTip(nb_scaleMaxIn, Resources.tooltip_tb_scaleMaxIn);
            tt_conversions.SetToolTip(nb_scaleMinOut, Resources.tooltip_tb_scaleMinOut);
            tt_conversions.SetToolTip(nb_scaleMaxOut, Resources.tooltip_tb_scaleMaxOut);

            tt_conversions.SetToolTip(b_save, Resources.tooltip_b_save);
            tt_conversions.SetToolTip(b_cancel, Resources.tooltip_b_cancel);
        }

        /// <summary>
        /// Must run before any entry is loaded, because the load code assigns stored parameters as
        /// Value. Values outside the designer's ±100000 range would not fit the old limits.
        /// </summary>
        private void SetMaxAndMin()
        {
            nb_scaleMinIn.Minimum = MIN_VALUE;
            nb_scaleMaxIn.Minimum = MIN_VALUE;
            nb_scaleMinOut.Minimum = MIN_VALUE;
            nb_scaleMaxOut.Minimum = MIN_VALUE;
            nb_arithmeticA.Minimum = MIN_VALUE;
            nb_arithmeticB.Minimum = MIN_VALUE;
            nb_arithmeticC.Minimum = MIN_VALUE;

            nb_scaleMinIn.Maximum = MAX_VALUE;
            nb_scaleMaxIn.Maximum = MAX_VALUE;
            nb_scaleMinOut.Maximum = MAX_VALUE;
            nb_scaleMaxOut.Maximum = MAX_VALUE;
            nb_arithmeticA.Maximum = MAX_VALUE;
            nb_arithmeticB.Maximum = MAX_VALUE;
            nb_arithmeticC.Maximum = MAX_VALUE;
        }

        /// <summary>
        /// The order matters here. Limits are widened before the first entries are loaded. The
        /// lists are filled and their first items are selected, which loads the editors through the
        /// selection handlers. The change hook is attached last, and formModified is cleared
        /// afterwards.
        /// </summary>
        private void frmConversions_Load(object sender, EventArgs e)
        {
            var tabOrderManager = new TabOrderManager(this);
            tabOrderManager.SetTabOrder();

            SetCustomTooltips();

            SetMaxAndMin();

            foreach (var filter in _filterList)
            {
                lb_filters.Items.Add(filter.Description);
            }

            foreach (var conversion in _operationList)
            {
                lb_operations.Items.Add(conversion.Description);
            }

            if (lb_filters.Items.Count > 0)
            {
                // Raises lb_filters_SelectedIndexChanged. needSaveFilters starts false, so nothing
                // from the empty controls is written into entry 0 before it is loaded.
                lb_filters.SelectedIndex = 0;
            }
            else
            {
                // With no filters the editor panel stays disabled until b_addFilter_Click enables
                // it.
                p_filters.Enabled = false;
            }

            if (lb_operations.Items.Count > 0)
            {
                lb_operations.SelectedIndex = 0;
            }
            else
            {
                p_conversions.Enabled = false;
            }

            // Anything this hook sets while being attached is discarded by the next line. Only
            // later user input marks the form as modified.
            CommonUtils.EventsChangedOnForm(this, InputControls_OnChange);
            formModified = false;
        }

        /// <summary>
        /// Shows at most one of the three parameter panels. Any type other than SCALE, ARITH or
        /// LOGICAL hides all three.
        /// </summary>
        private void ArrangeOperationControls(ConversionType convType)
        {
            switch (convType)
            {
                case ConversionType.SCALE:
                    p_scale.Visible = true;
                    p_arithmetic.Visible = false;
                    p_logic.Visible = false;
                    break;
                case ConversionType.ARITH:
                    p_scale.Visible = false;
                    p_arithmetic.Visible = true;
                    p_logic.Visible = false;
                    break;
                case ConversionType.LOGICAL:
                    p_scale.Visible = false;
                    p_arithmetic.Visible = false;
                    p_logic.Visible = true;
                    break;
                default:
                    p_scale.Visible = false;
                    p_arithmetic.Visible = false;
                    p_logic.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Also fires when LoadFilterData sets the index from code. The selection handler clears
        /// the flag afterwards, so only user changes stay pending.
        /// </summary>
        private void tb_filterType_SelectedIndexChanged(object sender, EventArgs e)
        {
            needSaveFilters = true;
        }

        /// <summary>
        /// A mask text box is editable only while its check box is ticked. LoadConversionParams
        /// ticks the boxes for non-zero masks, so loading keeps the two in step.
        /// </summary>
        private void cb_logicAND_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_logicAND.Checked)
            {
                tb_logicAND.Enabled = true;
            }
            else
            {
                tb_logicAND.Enabled = false;
            }
        }

        private void cb_logicOR_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_logicOR.Checked)
            {
                tb_logicOR.Enabled = true;
            }
            else
            {
                tb_logicOR.Enabled = false;
            }
        }

        private void cb_logicXOR_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_logicXOR.Checked)
            {
                tb_logicXOR.Enabled = true;
            }
            else
            {
                tb_logicXOR.Enabled = false;
            }
        }

        /// <summary>
        /// The radio buttons share one container, so checking one unchecks another and both raise
        /// this kind of event. The unchecked side only hides its own panel. Either way the
        /// operation is marked for saving.
        /// </summary>
        private void rb_logic_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_logic.Checked)
            {
                // The logic and arithmetic panels are moved onto the scale panel's position, so
                // all three types share one spot.
                p_logic.Location = p_scale.Location;
                ArrangeOperationControls(ConversionType.LOGICAL);
            }
            else
            {
                p_logic.Visible = false;
            }

            needSaveOperations = true;
        }

        private void rb_scale_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_scale.Checked)
            {
                ArrangeOperationControls(ConversionType.SCALE);
            }
            else
            {
                p_scale.Visible = false;
            }

            needSaveOperations = true;
        }

        private void rb_arithmetic_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_arithmetic.Checked)
            {
                ArrangeOperationControls(ConversionType.ARITH);
                p_arithmetic.Location = p_scale.Location;
            }
            else
            {
                p_arithmetic.Visible = false;
            }

            needSaveOperations = true;
        }

        private void tb_comparisonType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo box position is used directly as the ComparisonType value, so the six
            // resource items must stay in the enum's order. Index -1 matches no case, and the
            // helpers then change nothing.
            var compType = (ComparisonType) cb_comparisonType.SelectedIndex;

            SetCompTypeLabels(compType);

            SetCompTypeNumericControls(compType);

            SetCompTypeLimits(compType);

            needSaveFilters = true;
        }

        /// <summary>
        /// Positions the operator label between the numeric boxes that SetCompTypeNumericControls
        /// places. For INRANGE the label sits at x=216, between the boxes at x=150 and x=263, which
        /// reads "A ≤ X ≤ B". For OUTRANGE "X &lt; " sits at x=150 before the box at x=187, and the
        /// second label at x=255 comes before the box at x=300.
        /// </summary>
        private void SetCompTypeLabels(ComparisonType compType)
        {
            var locConfig = new Point(150, 98);
            var locRangeRear = new Point(216, 98);
            var locOutConfig = new Point(255, 98);
            switch (compType)
            {
                case ComparisonType.EQUAL:
                    l_compType.Text = @"X == ";
                    l_compType.Location = locConfig;

                    l_compTypeAux.Visible = false;
                    break;
                case ComparisonType.DIFFERENT:
                    l_compType.Text = @"X  != ";
                    l_compType.Location = locConfig;

                    l_compTypeAux.Visible = false;
                    break;
                case ComparisonType.LESS_THAN:
                    l_compType.Text = @"X   < ";
                    l_compType.Location = locConfig;

                    l_compTypeAux.Visible = false;
                    break;
                case ComparisonType.GREATER:
                    l_compType.Text = @"X   > ";
                    l_compType.Location = locConfig;

                    l_compTypeAux.Visible = false;
                    break;
                case ComparisonType.INRANGE:
                    l_compType.Location = locRangeRear;

                    l_compType.Text = @" ≤  X  ≤";
                    l_compTypeAux.Visible = false;
                    break;
                case ComparisonType.OUTRANGE:
                    l_compType.Location = locConfig;
                    l_compTypeAux.Location = locOutConfig;

                    l_compType.Text = @"X   < ";
                    // The second label is shown only for OUTRANGE. Its text comes from the form
                    // resources.
                    l_compTypeAux.Visible = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Chooses which stored parameter the user edits for each comparison. EQUAL, DIFFERENT and
        /// GREATER show only nb_filterParam3, so they use Param3. LESS_THAN shows only
        /// nb_filterParam4 at the same spot, so its threshold lives in Param4. The range types show
        /// both boxes, with Param3 on the left and Param4 on the right.
        /// </summary>
        private void SetCompTypeNumericControls(ComparisonType compType)
        {
            var loc = new Point(187, 95);
            var locOutConfig = new Point(150, 95);
            var locOutConfigAux = new Point(263, 95);
            var locOutConfigOut = new Point(300, 95);
            switch (compType)
            {
                case ComparisonType.EQUAL:
                    nb_filterParam3.Location = loc;

                    nb_filterParam4.Visible = false;
                    nb_filterParam3.Visible = true;
                    break;
                case ComparisonType.DIFFERENT:
                    nb_filterParam4.Visible = false;
                    nb_filterParam3.Visible = true;
                    nb_filterParam3.Location = loc;
                    break;
                case ComparisonType.LESS_THAN:
                    nb_filterParam4.Visible = true;
                    nb_filterParam3.Visible = false;
                    nb_filterParam4.Location = loc;
                    break;
                case ComparisonType.GREATER:
                    nb_filterParam3.Location = loc;

                    nb_filterParam4.Visible = false;
                    nb_filterParam3.Visible = true;
                    break;
                case ComparisonType.INRANGE:
                    nb_filterParam3.Location = locOutConfig;
                    nb_filterParam4.Location = locOutConfigAux;

                    nb_filterParam3.Visible = true;
                    nb_filterParam4.Visible = true;
                    break;
                case ComparisonType.OUTRANGE:
                    nb_filterParam3.Location = loc;
                    nb_filterParam4.Location = locOutConfigOut;
                    nb_filterParam3.Visible = true;
                    nb_filterParam4.Visible = true;
                    break;
                default:
                    break;
            }
        }

        private void SetCompTypeLimits(ComparisonType compType)
        {
            switch (compType)
            {
                case ComparisonType.EQUAL:
                    break;
                case ComparisonType.DIFFERENT:
                    break;
                case ComparisonType.LESS_THAN:
                    break;
                case ComparisonType.GREATER:
                    break;
                case ComparisonType.INRANGE:
                    break;
                case ComparisonType.OUTRANGE:
                    break;
            }
        }

        /// <summary>
        /// The old entry is saved using selectedOperationIndex, which still points at it. Then the
        /// new one is loaded and the index field is updated. The flag is cleared last because
        /// loading fires radio and text events that set it again.
        /// </summary>
        private void lb_conversions_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (needSaveOperations)
            {
                SaveCurrentOperationSelection(selectedOperationIndex);
            }

            // When the list was cleared, SelectedIndex is -1. The load then does nothing and the
            // index field becomes -1.
            LoadOperationData(lb_operations.SelectedIndex);
            selectedOperationIndex = lb_operations.SelectedIndex;
            needSaveOperations = false;
        }

        private void lb_filters_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (needSaveFilters)
            {
                SaveCurrentFilterSelection(selectedFilterIndex);
            }

            LoadFilterData(lb_filters.SelectedIndex);
            selectedFilterIndex = lb_filters.SelectedIndex;
            // This has to come after LoadFilterData, which sets combo and text values and so
            // raises events that mark the filter dirty.
            needSaveFilters = false;
        }

        /// <summary>
        /// Param1 and Param2 are stored as numbers and converted back into combo positions. Setting
        /// cb_comparisonType.SelectedIndex also runs the layout handler, but only when the index
        /// actually changes.
        /// </summary>
        private void LoadFilterData(int selectedIndex)
        {
            if (selectedIndex != -1)
            {
                tb_filterDescription.Text = _filterList[selectedIndex].Description;
                cb_filterType.SelectedIndex = Convert.ToInt32(_filterList[selectedIndex].Param1);
                cb_comparisonType.SelectedIndex = Convert.ToInt32(_filterList[selectedIndex].Param2);

                nb_filterParam3.Value = Convert.ToDecimal(_filterList[selectedIndex].Param3);
                nb_filterParam4.Value = Convert.ToDecimal(_filterList[selectedIndex].Param4);
            }
        }

        private void LoadOperationData(int selectedIndex)
        {
            if (selectedIndex != -1)
            {
                tb_operationDescription.Text = _operationList[selectedIndex].Description;

                // Setting one radio true fires its CheckedChanged, which shows the matching panel.
                // If the type is unchanged, no event fires and the panel already shown stays.
                rb_scale.Checked = _operationList[selectedIndex].Type == ConversionType.SCALE;
                rb_arithmetic.Checked = _operationList[selectedIndex].Type == ConversionType.ARITH;
                rb_logic.Checked = _operationList[selectedIndex].Type == ConversionType.LOGICAL;

                LoadConversionParams(_operationList[selectedIndex]);
            }
        }

        /// <summary>
        /// SCALE and ARITH entries fill both numeric panels from the same Param1–Param3, and Param4
        /// fills only the scale panel. Switching the radio afterwards therefore shows the same
        /// numbers. A LOGICAL entry sets only the mask controls, and the numeric boxes keep
        /// whatever they last held.
        /// </summary>
        private void LoadConversionParams(Conversion conversion)
        {
            switch (conversion.Type)
            {
                case ConversionType.SCALE:
                    nb_scaleMinIn.Value = Convert.ToDecimal(conversion.Param1);
                    nb_scaleMaxIn.Value = Convert.ToDecimal(conversion.Param2);
                    nb_scaleMinOut.Value = Convert.ToDecimal(conversion.Param3);
                    nb_scaleMaxOut.Value = Convert.ToDecimal(conversion.Param4);

                    nb_arithmeticA.Value = Convert.ToDecimal(conversion.Param1);
                    nb_arithmeticB.Value = Convert.ToDecimal(conversion.Param2);
                    nb_arithmeticC.Value = Convert.ToDecimal(conversion.Param3);
                    break;
                case ConversionType.ARITH:
                    nb_scaleMinIn.Value = Convert.ToDecimal(conversion.Param1);
                    nb_scaleMaxIn.Value = Convert.ToDecimal(conversion.Param2);
                    nb_scaleMinOut.Value = Convert.ToDecimal(conversion.Param3);
                    nb_scaleMaxOut.Value = Convert.ToDecimal(conversion.Param4);

                    nb_arithmeticA.Value = Convert.ToDecimal(conversion.Param1);
                    nb_arithmeticB.Value = Convert.ToDecimal(conversion.Param2);
                    nb_arithmeticC.Value = Convert.ToDecimal(conversion.Param3);
                    break;
                case ConversionType.LOGICAL:
                    // A non-zero mask is shown as binary with its check box ticked, for example
                    // Param1 = 5 gives "101". Zero means the mask is off and the box is emptied.
                    // Param1 holds OR, Param2 holds AND and Param3 holds XOR.
                    if (conversion.Param1 != 0)
                    {
                        cb_logicOR.Checked = true;
                        tb_logicOR.Text = Convert.ToString(Convert.ToInt32(conversion.Param1), 2);
                    }
                    else
                    {
                        cb_logicOR.Checked = false;
                        tb_logicOR.Text = string.Empty;
                    }

                    if (conversion.Param2 != 0)
                    {
                        cb_logicAND.Checked = true;
                        tb_logicAND.Text = Convert.ToString(Convert.ToInt32(conversion.Param2), 2);
                    }
                    else
                    {
                        cb_logicAND.Checked = false;
                        tb_logicAND.Text = string.Empty;
                    }

                    if (conversion.Param3 != 0)
                    {
                        cb_logicXOR.Checked = true;
                        tb_logicXOR.Text = Convert.ToString(Convert.ToInt32(conversion.Param3), 2);
                    }
                    else
                    {
                        cb_logicXOR.Checked = false;
                        tb_logicXOR.Text = string.Empty;
                    }

                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Filters

        private void b_addFilter_Click(object sender, EventArgs e)
        {
            // The new entry is appended, so selectedFilterIndex still points at the same filter
            // when the selection below flushes pending edits to it.
            _filterList.Add(JalvirixConversion.CreateDefaultFilter(_filterList.Count));

            lb_filters.Items.Clear();
            foreach (var filter in _filterList)
            {
                // Only FILTER-type entries are listed here. The other rebuilds list every entry of
                // _filterList.
                if (filter.Type == ConversionType.FILTER)
                {
                    lb_filters.Items.Add(filter.Description);
                }
            }

            // Selecting the last item loads the new default filter through the selection handler.
            lb_filters.SelectedIndex = lb_filters.Items.Count - 1;
            p_filters.Enabled = true;
        }

        private void b_deleteFilter_Click(object sender, EventArgs e)
        {
            if (lb_filters.SelectedItem != null)
            {
                var previousSelected = lb_filters.SelectedIndex;

                if (needSaveFilters)
                {
                    SaveCurrentFilterSelection(selectedFilterIndex);
                }

                // Cleared so that the reselection below does not write the removed entry's editor
                // values over the entry that now holds its index.
                needSaveFilters = false;

                DeleteFilter(lb_filters.SelectedIndex);
                lb_filters.Items.Clear();
                foreach (var filter in _filterList)
                {
                    lb_filters.Items.Add(filter.Description);
                }

                // For example, deleting index 2 of four selects index 1. Deleting index 0 of three
                // selects the new index 0, which was index 1 before.
                if (previousSelected > 0)
                {
                    lb_filters.SelectedIndex = previousSelected - 1;
                }
                else if (lb_filters.Items.Count > 0)
                {
                    lb_filters.SelectedIndex = 0;
                }
            }

            // Runs after any delete attempt, so the editor is disabled once the list is empty.
            if (lb_filters.Items.Count == 0)
            {
                p_filters.Enabled = false;
            }
        }

        /// <summary>
        /// The index comes from lb_filters.SelectedIndex and is guarded by the SelectedItem check
        /// in the caller.
        /// </summary>
        private void DeleteFilter(int selectedIndex)
        {
            _filterList.RemoveAt(selectedIndex);
        }

        /// <summary>
        /// Builds a fresh Conversion and replaces the list slot, so any other fields of the old
        /// entry are not carried over. The combo positions become Param1 and Param2. The decimal
        /// box values are cast to float, so 12.34m is stored as 12.34f. The parameter hides the
        /// field of the same name.
        /// </summary>
        private void SaveCurrentFilterSelection(int selectedFilterIndex)
        {
            var tmpConversion = new Conversion();
            tmpConversion.Description = tb_filterDescription.Text;
            tmpConversion.Type = ConversionType.FILTER;
            tmpConversion.Param1 = cb_filterType.SelectedIndex;
            tmpConversion.Param2 = cb_comparisonType.SelectedIndex;
            tmpConversion.Param3 = (float)nb_filterParam3.Value;
            tmpConversion.Param4 = (float)nb_filterParam4.Value;

            _filterList[selectedFilterIndex] = tmpConversion;
        }

        private void TextChangedFilter(object sender, EventArgs e)
        {
            needSaveFilters = true;
        }

        /// <summary>
        /// Writes the entry back and rebuilds the list box, so an edited description shows up at
        /// once. The index is copied first because reselecting runs the selection handler, which
        /// rewrites selectedFilterIndex.
        /// </summary>
        private void tb_filterDescription_Leave(object sender, EventArgs e)
        {
            SaveCurrentFilterSelection(selectedFilterIndex);
            LoadFilterData(lb_filters.SelectedIndex);
            selectedFilterIndex = lb_filters.SelectedIndex;
            var currentFilterIndex = selectedFilterIndex;

            lb_filters.Items.Clear();

            foreach (var filter in _filterList)
            {
                lb_filters.Items.Add(filter.Description);
            }

            lb_filters.SelectedIndex = currentFilterIndex;

            // Left true so the next selection change or Save writes the editor contents back
            // again.
            needSaveFilters = true;
        }

        #endregion

        #region Operations

        private void b_addConversion_Click(object sender, EventArgs e)
        {
            // The new operation is appended, so the old selectedOperationIndex stays valid for the
            // flush done by the reselection.
            _operationList.Add(JalvirixConversion.CreateDefaultOperation(_operationList.Count));

            lb_operations.Items.Clear();
            foreach (var conversion in _operationList)
            {
                lb_operations.Items.Add(conversion.Description);
            }

            lb_operations.SelectedIndex = lb_operations.Items.Count - 1;
            p_conversions.Enabled = true;
        }

        private void b_deleteConversion_Click(object sender, EventArgs e)
        {
            if (lb_operations.SelectedItem != null)
            {
                var previousSelected = lb_operations.SelectedIndex;

                if (needSaveOperations)
                {
                    SaveCurrentOperationSelection(selectedOperationIndex);
                }

                // Cleared for the same reason as in b_deleteFilter_Click: the index field still
                // names the deleted slot, and the reselection must not write the stale editor
                // contents into it.
                needSaveOperations = false;

                DeleteOperation(lb_operations.SelectedIndex);
                lb_operations.Items.Clear();
                foreach (var conversion in _operationList)
                {
                    lb_operations.Items.Add(conversion.Description);
                }

                if (previousSelected > 0)
                {
                    lb_operations.SelectedIndex = previousSelected - 1;
                }
                else if (lb_operations.Items.Count > 0)
                {
                    lb_operations.SelectedIndex = 0;
                }
            }

            if (lb_operations.Items.Count == 0)
            {
                p_conversions.Enabled = false;
            }
        }

        /// <summary>
        /// Out-of-range indexes are logged and nothing is removed, so a failed delete still
        /// rebuilds the list unchanged.
        /// </summary>
        private void DeleteOperation(int selectedIndex)
        {
            if (selectedIndex >= 0 && selectedIndex < _operationList.Count)
            {
                _operationList.RemoveAt(selectedIndex);
            }
            else
            {
                JalvirixLog.WriteError("Unable to DeleteOperation", 0);
            }
        }

        /// <summary>
        /// The type comes from whichever radio button is checked. Only that type's controls are
        /// read. For ARITH, Param4 is zeroed.
        /// </summary>
        private void SaveCurrentOperationSelection(int operationIndex)
        {
            var tmpConversion = new Conversion();
            tmpConversion.Description = tb_operationDescription.Text;
            if (rb_scale.Checked)
            {
                tmpConversion.Type = ConversionType.SCALE;
            }
            else if (rb_arithmetic.Checked)
            {
                tmpConversion.Type = ConversionType.ARITH;
            }
            else if (rb_logic.Checked)
            {
                tmpConversion.Type = ConversionType.LOGICAL;
            }

            switch (tmpConversion.Type)
            {
                case ConversionType.SCALE:
                    tmpConversion.Param1 = (float) nb_scaleMinIn.Value;
                    tmpConversion.Param2 = (float) nb_scaleMaxIn.Value;
                    tmpConversion.Param3 = (float) nb_scaleMinOut.Value;
                    tmpConversion.Param4 = (float) nb_scaleMaxOut.Value;
                    break;
                case ConversionType.ARITH:
                    tmpConversion.Param1 = (float) nb_arithmeticA.Value;
                    tmpConversion.Param2 = (float) nb_arithmeticB.Value;
                    tmpConversion.Param3 = (float) nb_arithmeticC.Value;
                    tmpConversion.Param4 = 0;
                    break;
                case ConversionType.LOGICAL:
                    // Each mask must be empty or a string of binary digits that fits
                    // Convert.ToInt16, for example "101" gives 5. An empty box stores 0, which the
                    // loader reads as "mask off". Other text makes Convert.ToInt16 throw.
                    tmpConversion.Param1 = tb_logicOR.Text.Length > 0 ? Convert.ToInt16(tb_logicOR.Text, 2) : 0;
                    tmpConversion.Param2 = tb_logicAND.Text.Length > 0 ? Convert.ToInt16(tb_logicAND.Text, 2) : 0;
                    tmpConversion.Param3 = tb_logicXOR.Text.Length > 0 ? Convert.ToInt16(tb_logicXOR.Text, 2) : 0;
                    break;
            }

            _operationList[operationIndex] = tmpConversion;
        }

        /// <summary>
        /// Mirrors tb_filterDescription_Leave: save, reload, rebuild the list so the new
        /// description is shown, reselect, and leave the flag set.
        /// </summary>
        private void tb_operationDescription_Leave(object sender, EventArgs e)
        {
            SaveCurrentOperationSelection(selectedOperationIndex);
            LoadOperationData(lb_operations.SelectedIndex);
            selectedOperationIndex = lb_operations.SelectedIndex;
            var currentOperationIndex = selectedOperationIndex;

            lb_operations.Items.Clear();
            foreach (var conversion in _operationList)
            {
                lb_operations.Items.Add(conversion.Description);
            }

            lb_operations.SelectedIndex = currentOperationIndex;

            needSaveOperations = true;
        }

        #endregion

        #region Control Events

        private void MaskChangedLogicalOperation(object sender, EventArgs e)
        {
            needSaveOperations = true;
        }

        /// <summary>
        /// Attached to both input-range boxes. Equal limits pass, but min 10 with max 5 shows the
        /// message. Setting Cancel keeps focus in the box, and the Validated handler that marks the
        /// operation dirty does not run.
        /// </summary>
        private void ValidateInScalingValues(object sender, CancelEventArgs e)
        {
            if (nb_scaleMinIn.Value > nb_scaleMaxIn.Value)
            {
                MetroFramework.MetroMessageBox.Show(this, Resources.message_validRange, "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The same check as ValidateInScalingValues, for the output-range pair.
        /// </summary>
        private void ValidateOutScalingValues(object sender, CancelEventArgs e)
        {
            if (nb_scaleMinOut.Value > nb_scaleMaxOut.Value)
            {
                MetroFramework.MetroMessageBox.Show(this, Resources.message_validRange, "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                e.Cancel = true;
            }
        }

        private void FilterParamValidated(object sender, EventArgs e)
        {
            needSaveFilters = true;
        }

        /// <summary>
        /// Runs only after a value passes validation, so rejected scale ranges are never marked for
        /// saving.
        /// </summary>
        private void OperationParamChangedValidated(object sender, EventArgs e)
        {
            needSaveOperations = true;
        }

        /// <summary>
        /// Flushes only the entries that have pending edits. The caller then reads the results
        /// through Filters and Operations.
        /// </summary>
        private void b_save_Click(object sender, EventArgs e)
        {
            if (needSaveFilters)
            {
                SaveCurrentFilterSelection(selectedFilterIndex);
            }

            if (needSaveOperations)
            {
                SaveCurrentOperationSelection(selectedOperationIndex);
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion

        private void InputControls_OnChange(object sender, EventArgs e)
        {
            formModified = true;
        }

        /// <summary>
        /// Only this form's fields are nulled. Entries that selection changes already wrote back
        /// stay in the caller's list objects.
        /// </summary>
        private void b_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;

            _filterList = null;
            _operationList = null;

            Close();
        }

        /// <summary>
        /// KeyPreview is set on the form, so it gets Escape before the focused control does. Escape
        /// with any modifier is ignored.
        /// </summary>
        private void frmConversions_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None)
            {
                if (formModified)
                {
                    // Confirmation is asked only when formModified is set. Both branches reuse the
                    // cancel handler, which does not read its arguments, so passing null is fine.
                    var res = MetroFramework.MetroMessageBox.Show(TopLevelControl, Resources.message_closeForm, "",
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Information);
                    if (res == DialogResult.OK)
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
    }
}
