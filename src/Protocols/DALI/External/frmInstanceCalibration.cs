/*
 * Lets the user view and edit a light-sensor calibration table for a DALI input instance, shown as
 * a grid of lux/raw pairs next to a chart. The editable constructor keeps a DaliComm so that a
 * row's Get button can request a raw reading from the device. The reply comes back through the
 * InputValueFinish event and is written into the row recorded in _modifiedRow. Every edit, clear
 * or reading first updates the instance's Calibration model, then copies the grid back into it and
 * redraws the chart from it. The read-only constructor has no DaliComm, hides Save and the Get
 * column, and disables the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Components;
using MetroFramework.Controls;
using MetroFramework.Forms;
using DataGridViewAutoFilter;
using QuameTix.JalvirixUtils;
using QuameTix.Protocols.DALI.Inputs;
using Microsoft.VisualBasic;

namespace QuameTix.Protocols.DALI.External
{
    /// <summary>
    /// Dialog bound to one DaliInstance, whose LightConfig.Calibration it changes in place.
    /// </summary>
    public class frmInstanceCalibration : MetroForm //JalvirixForm
    {
        /// <summary>
        /// Grid column positions, which match the order InitializeComponent adds the columns:
        /// editable lux text, read-only raw text, Get button, Clear button.
        /// </summary>
        private const int COL_LUX = 0;
        private const int COL_RAW = 1;
        private const int COL_GET = 2;
        private const int COL_CLEAR = 3;

        /// <summary>
        /// Calibration.Measures is indexed with the same index as the grid row, because the rows
        /// are loaded from the model in order.
        /// </summary>
        private DaliInstance _instance;
        /// <summary>
        /// Null when the read-only constructor is used, so the handlers that unsubscribe check for
        /// null first.
        /// </summary>
        private DaliComm _daliComm;
        private int _shortAddress;
        /// <summary>
        /// Row waiting for a device reading. PerformGetInputValue sets it and InputValueFinish
        /// reads it.
        /// </summary>
        private int _modifiedRow;

        /// <summary>
        /// True only when both instance events and polling are enabled. It is passed to every
        /// conversion, so the grid, the chart and the saved values all scale raw values the same
        /// way.
        /// </summary>
        private bool _isLimited;

        protected internal IContainer components;
        private TransparentPanel p_discover;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        protected internal DataGridViewButtonColumn dataGridViewButtonColumn1;
        protected internal DataGridViewButtonColumn dataGridViewButtonColumn2;
        protected internal DataGridViewButtonColumn dataGridViewButtonColumn3;
        protected internal DataGridViewButtonColumn dataGridViewButtonColumn4;
        protected internal MetroToolTip tt_discoverDALI;
        protected internal Panel panel6;
        protected internal Panel panel4;
        private MetroButton b_cancel;
        private MetroButton b_save;
        private MetroLabel l_channelTitle;
        public DataGridView dgv_calibration;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart_calibration;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private DataGridViewButtonColumn Column4;
        private DataGridViewButtonColumn col_clear;

        public DaliInstance Instance
        {
            set => _instance = value;
            get => _instance;
        }

        private delegate void UpdateCellWithValueCallback(DataGridView dgv, int rowIndex, int cellIndex, String value);

        /// <summary>
        /// Writes a cell from any thread. Off the UI thread it re-calls itself through the form's
        /// Invoke, so the cell is only changed on the thread that owns the grid.
        /// </summary>
        public void UpdateCellWithValue(DataGridView dgv, int rowIndex, int cellIndex, string value)
        {
            if (dgv.InvokeRequired)
            {
                var cb = new UpdateCellWithValueCallback(UpdateCellWithValue);
                Invoke(cb, new object[] {dgv, rowIndex, cellIndex, value});
            }
            else
            {
                dgv.Rows[rowIndex].Cells[cellIndex].Value = value;
            }
        }

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public frmInstanceCalibration(DaliComm daliComm, DaliInstance instance, int sa, bool enableInstEvents,
            bool enableInstPoll)
        {
            // Editable mode: the constructor builds the controls, fills the grid and the chart
            // from the model, and only then starts listening for device readings.
            Owner = Program.GetMainForm();
            _daliComm = daliComm;
            _instance = instance;
            _shortAddress = sa;
            _isLimited = enableInstEvents && enableInstPoll;

            InitializeComponent();
            JalvirixAnalytics.TrackScreen(Name);
            SetOEMResources();
            TabOrderManager tabOrder = new TabOrderManager(this);
            tabOrder.SetTabOrder();

            LoadCalibrationParams();
            FillChart();

            // The handler is removed on Save, on Cancel and in OnFormClosed. Removing a handler
            // that is already gone does nothing, so repeated removal causes no harm.
            _daliComm.InputValueFinish += InputValueFinish;
        }


        /// <summary>
        /// Constructor de la clase para ver los datos sin poder modificarlos
        /// </summary>
        public frmInstanceCalibration(DaliInstance instance, bool enableInstEvents, bool enableInstPoll)
        {
            // Read-only mode leaves _shortAddress at 0 and never subscribes, because the Get
            // column is hidden and the grid is disabled.
            Owner = Program.GetMainForm();
            _instance = instance;
            _daliComm = null;
            _isLimited = enableInstEvents && enableInstPoll;

            InitializeComponent();
            JalvirixAnalytics.TrackScreen(Name);
            SetOEMResources();

            LoadCalibrationParams();
            FillChart();

            b_save.Visible = false;
            dgv_calibration.Enabled = false;
            dgv_calibration.Columns[COL_GET].Visible = false;
            dgv_calibration.Columns[COL_RAW].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }


        private void SetOEMResources()
        {
            dgv_calibration.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            dgv_calibration.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
        }

        /// <summary>
        /// The raw reading arrives boxed as the sender, so anything other than an int makes the
        /// cast throw.
        /// </summary>
        private void InputValueFinish(object sender, EventArgs e)
        {
            UpdateMeasuresTable((int) sender, _modifiedRow);
        }

        /// <summary>
        /// Clicking Get on row 3 sets _modifiedRow to 3, so the reply is stored in Measures[3].Raw
        /// and row 3 shows its limited form. The grid is then saved back into the model and the
        /// chart is redrawn.
        /// </summary>
        private void UpdateMeasuresTable(int newRawValue, int index)
        {
            _instance.LightConfig.Calibration.Measures[index].Raw = newRawValue;
            UpdateCellWithValue(dgv_calibration, index, COL_RAW,
                _instance.LightConfig.Calibration.Measures[index].GetLimitedRaw(DaliInstanceCalibration.MAX_LIMITED_RESOLUTION,
                    _instance.Resolution, _isLimited).ToString());
            SaveTableValues();
            // Invoke keeps the redraw on the UI thread, even when the event is raised on another
            // thread.
            Invoke(new Action(() => { FillChart(); }));
        }

        private void LoadCalibrationParams()
        {
            // Clearing first means that reloading never duplicates rows.
            dgv_calibration.Rows.Clear();

            foreach (DataGridViewRow row in _instance.LightConfig.Calibration.GetCalibrationRows(
                DaliInstanceCalibration.MAX_LIMITED_RESOLUTION, _instance.Resolution, _isLimited))
            {
                dgv_calibration.Rows.Add(row);
            }
        }

        private void dgv_calibration_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks and other cells return early, so only button cells in real rows reach
            // the switch.
            if (!DeviceUtils.IsANonHeaderLinkCell(e)) return;

            if (dgv_calibration[e.ColumnIndex, e.RowIndex] is DataGridViewButtonCell)
                if (e.RowIndex >= 0)
                {
                    // Button columns other than Get and Clear are ignored.
                    switch (e.ColumnIndex)
                    {
                        case COL_GET:
                            PerformGetInputValue(e.RowIndex);
                            break;
                        case COL_CLEAR:
                            ClearMeasureValues(e.RowIndex);
                            break;
                    }
                }
        }

        private void ClearMeasureValues(int rowIndex)
        {
            // A cleared measure is stored as -1 and shown as "-", the same text CellValidating
            // accepts in the lux column.
            _instance.LightConfig.Calibration.Measures[rowIndex].Raw = decimal.MinusOne;
            _instance.LightConfig.Calibration.Measures[rowIndex].Lux = decimal.MinusOne;

            UpdateCellWithValue(dgv_calibration, rowIndex, COL_RAW, "-");
            UpdateCellWithValue(dgv_calibration, rowIndex, COL_LUX, "-");
            SaveTableValues();
            Invoke(new Action(() => { FillChart(); }));
        }

        private void PerformGetInputValue(int calibrationItem)
        {
            // This must be set before the request so that the asynchronous reply lands on the
            // clicked row.
            _modifiedRow = calibrationItem;

            _daliComm.GetInputValue(_shortAddress, _instance.InstanceNumber, _instance.Resolution);

            // Blocks the calling thread until _daliComm reports that it is no longer waiting for a
            // reply.
            do
            {
            } while (_daliComm.IsWaitingInfo());

            _daliComm.IsWaitingInfo();
        }

        private void b_save_Click(object sender, EventArgs e)
        {
            SaveTableValues();
            // Save is hidden in read-only mode, so _daliComm is non-null whenever this runs.
            _daliComm.InputValueFinish -= InputValueFinish;
            DialogResult = DialogResult.OK;
            Close();
        }

        private bool SaveTableValues()
        {
            // Returns false when the model rejects the grid rows. The conversion uses the same
            // resolution and the same _isLimited flag as loading.
            if (!_instance.LightConfig.Calibration.SetCalibrationParamsFromRows(dgv_calibration.Rows,
                _instance.Resolution, _isLimited))
                return false;
            return true;
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            if (_daliComm != null)
                _daliComm.InputValueFinish -= InputValueFinish;

            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void dgv_calibration_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Only an edit in the lux column is checked. "-" or a value that parses as uint, such
            // as "25", passes, while "2.5", "-1" or "abc" keep the cell in edit mode.
            if (e.ColumnIndex == COL_LUX && dgv_calibration.IsCurrentCellInEditMode)
                if (e.FormattedValue.ToString() != "-" &&
                    !uint.TryParse(e.FormattedValue.ToString(), out var dummy))
                {
                    // The message box is owned by the first open form, not by this dialog.
                    MetroMessageBox.Show(Application.OpenForms[0], "Please, insert a valid value", "",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    e.Cancel = true;
                }
        }

        /// <summary>
        /// Representa la gráfica de calibración
        /// </summary>
        private void FillChart()
        {
            _instance.LightConfig.Calibration.FillCalibrationChart(chart_calibration, _instance.Resolution, _isLimited);
        }

        private void dgv_calibration_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // After any cell is validated, the grid is written back to the model and the chart is
            // rebuilt from it.
            SaveTableValues();
            FillChart();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // This covers closing through the title bar, which skips both button handlers.
            if (_daliComm != null)
                _daliComm.InputValueFinish -= InputValueFinish;
            base.OnFormClosed(e);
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
        /// Designer layout. The chart gets a point series and a line series, named serie_points and
        /// serie_regression. The grid columns are added in the order that the COL_ constants
        /// assume.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmInstanceCalibration));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            tt_discoverDALI = new MetroToolTip();
            p_discover = new TransparentPanel();
            chart_calibration = new System.Windows.Forms.DataVisualization.Charting.Chart();
            dgv_calibration = new DataGridView();
            dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn9 = new DataGridViewTextBoxColumn();
            Column4 = new DataGridViewButtonColumn();
            col_clear = new DataGridViewButtonColumn();
            panel6 = new Panel();
            l_channelTitle = new MetroLabel();
            panel4 = new Panel();
            b_cancel = new MetroButton();
            b_save = new MetroButton();
            dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            dataGridViewButtonColumn1 = new DataGridViewButtonColumn();
            dataGridViewButtonColumn2 = new DataGridViewButtonColumn();
            dataGridViewButtonColumn3 = new DataGridViewButtonColumn();
            dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
            dataGridViewButtonColumn4 = new DataGridViewButtonColumn();
            p_discover.SuspendLayout();
            ((ISupportInitialize) chart_calibration).BeginInit();
            ((ISupportInitialize) dgv_calibration).BeginInit();
            SuspendLayout();
            // 
            // tt_discoverDALI
            // 
            tt_discoverDALI.StyleManager = null;
            // 
            // p_discover
            // 
            resources.ApplyResources(p_discover, "p_discover");
            p_discover.Controls.Add(chart_calibration);
            p_discover.Controls.Add(dgv_calibration);
            p_discover.Controls.Add(panel6);
            p_discover.Controls.Add(l_channelTitle);
            p_discover.Controls.Add(panel4);
            p_discover.Controls.Add(b_cancel);
            p_discover.Controls.Add(b_save);
            p_discover.Name = "p_discover";
            // 
            // chart_calibration
            // 
            chartArea1.AxisX.LabelAutoFitMaxFontSize = 8;
            chartArea1.AxisX.LabelAutoFitMinFontSize = 5;
            chartArea1.AxisX.LabelStyle.Font = new Font("Microsoft Sans Serif", 8.25F);
            chartArea1.AxisX.LabelStyle.ForeColor = Color.DarkGray;
            chartArea1.AxisX.LineColor = Color.LightGray;
            chartArea1.AxisX.MajorGrid.LineColor = Color.LightGray;
            chartArea1.AxisX2.LabelAutoFitMaxFontSize = 8;
            chartArea1.AxisY.LabelAutoFitMaxFontSize = 8;
            chartArea1.AxisY.LabelAutoFitMinFontSize = 5;
            chartArea1.AxisY.LabelStyle.ForeColor = Color.DarkGray;
            chartArea1.AxisY.LineColor = Color.LightGray;
            chartArea1.AxisY.MajorGrid.LineColor = Color.LightGray;
            chartArea1.Name = "ChartArea1";
            chart_calibration.ChartAreas.Add(chartArea1);
            resources.ApplyResources(chart_calibration, "chart_calibration");
            chart_calibration.Name = "chart_calibration";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
            series1.Legend = "Legend1";
            series1.Name = "serie_points";
            series2.ChartArea = "ChartArea1";
            series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series2.Legend = "Legend1";
            series2.Name = "serie_regression";
            chart_calibration.Series.Add(series1);
            chart_calibration.Series.Add(series2);
            // 
            // dgv_calibration
            // 
            dgv_calibration.AllowUserToAddRows = false;
            dgv_calibration.AllowUserToDeleteRows = false;
            dgv_calibration.AllowUserToResizeRows = false;
            resources.ApplyResources(dgv_calibration, "dgv_calibration");
            dgv_calibration.BackgroundColor = Color.White;
            dgv_calibration.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dgv_calibration.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dgv_calibration.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dgv_calibration.Columns.AddRange(new DataGridViewColumn[]
            {
                dataGridViewTextBoxColumn4,
                dataGridViewTextBoxColumn9,
                Column4,
                col_clear
            });
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Window;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle1.ForeColor = Color.FromArgb(17, 17, 17);
            dataGridViewCellStyle1.SelectionBackColor = Color.FromArgb(0, 114, 124);
            dataGridViewCellStyle1.SelectionForeColor = Color.White;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            dgv_calibration.DefaultCellStyle = dataGridViewCellStyle1;
            dgv_calibration.EnableHeadersVisualStyles = false;
            dgv_calibration.GridColor = Color.LightGray;
            dgv_calibration.Name = "dgv_calibration";
            dgv_calibration.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = Color.White;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            dgv_calibration.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            dgv_calibration.RowHeadersVisible = false;
            dgv_calibration.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dgv_calibration.RowTemplate.Height = 25;
            dgv_calibration.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv_calibration.CellContentClick += dgv_calibration_CellContentClick;
            dgv_calibration.CellValidated += dgv_calibration_CellValidated;
            dgv_calibration.CellValidating += dgv_calibration_CellValidating;
            // 
            // dataGridViewTextBoxColumn4
            // 
            dataGridViewTextBoxColumn4.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            dataGridViewTextBoxColumn4.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn9
            // 
            dataGridViewTextBoxColumn9.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(dataGridViewTextBoxColumn9, "dataGridViewTextBoxColumn9");
            dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            dataGridViewTextBoxColumn9.ReadOnly = true;
            dataGridViewTextBoxColumn9.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column4
            // 
            Column4.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(Column4, "Column4");
            Column4.Name = "Column4";
            // 
            // col_clear
            // 
            resources.ApplyResources(col_clear, "col_clear");
            col_clear.Name = "col_clear";
            // 
            // panel6
            // 
            resources.ApplyResources(panel6, "panel6");
            panel6.BackColor = Color.LightGray;
            panel6.Name = "panel6";
            // 
            // l_channelTitle
            // 
            resources.ApplyResources(l_channelTitle, "l_channelTitle");
            l_channelTitle.FontSize = MetroLabelSize.Tall;
            l_channelTitle.FontWeight = MetroLabelWeight.Light;
            l_channelTitle.ForeColor = Color.DimGray;
            l_channelTitle.Name = "l_channelTitle";
            // 
            // panel4
            // 
            resources.ApplyResources(panel4, "panel4");
            panel4.BackColor = Color.LightGray;
            panel4.Name = "panel4";
            // 
            // b_cancel
            // 
            resources.ApplyResources(b_cancel, "b_cancel");
            b_cancel.Name = "b_cancel";
            b_cancel.UseSelectable = true;
            b_cancel.Click += b_cancel_Click;
            // 
            // b_save
            // 
            resources.ApplyResources(b_save, "b_save");
            b_save.Name = "b_save";
            b_save.UseSelectable = true;
            b_save.Click += b_save_Click;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            dataGridViewTextBoxColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            dataGridViewTextBoxColumn2.ReadOnly = true;
            dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewButtonColumn1
            // 
            dataGridViewButtonColumn1.FlatStyle = FlatStyle.Flat;
            resources.ApplyResources(dataGridViewButtonColumn1, "dataGridViewButtonColumn1");
            dataGridViewButtonColumn1.Name = "dataGridViewButtonColumn1";
            dataGridViewButtonColumn1.Resizable = DataGridViewTriState.True;
            // 
            // dataGridViewButtonColumn2
            // 
            dataGridViewButtonColumn2.FlatStyle = FlatStyle.Flat;
            resources.ApplyResources(dataGridViewButtonColumn2, "dataGridViewButtonColumn2");
            dataGridViewButtonColumn2.Name = "dataGridViewButtonColumn2";
            // 
            // dataGridViewButtonColumn3
            // 
            dataGridViewButtonColumn3.FlatStyle = FlatStyle.Flat;
            resources.ApplyResources(dataGridViewButtonColumn3, "dataGridViewButtonColumn3");
            dataGridViewButtonColumn3.Name = "dataGridViewButtonColumn3";
            // 
            // dataGridViewTextBoxColumn5
            // 
            dataGridViewTextBoxColumn5.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            dataGridViewTextBoxColumn5.ReadOnly = true;
            dataGridViewTextBoxColumn5.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewButtonColumn4
            // 
            dataGridViewButtonColumn4.FlatStyle = FlatStyle.Flat;
            resources.ApplyResources(dataGridViewButtonColumn4, "dataGridViewButtonColumn4");
            dataGridViewButtonColumn4.Name = "dataGridViewButtonColumn4";
            // 
            // frmInstanceCalibration
            // 
            AutoScaleMode = AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            Controls.Add(p_discover);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmInstanceCalibration";
            Resizable = false;
            ShadowType = MetroFormShadowType.AeroShadow;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            p_discover.ResumeLayout(false);
            p_discover.PerformLayout();
            ((ISupportInitialize) chart_calibration).EndInit();
            ((ISupportInitialize) dgv_calibration).EndInit();
            ResumeLayout(false);
        }
    }
}
