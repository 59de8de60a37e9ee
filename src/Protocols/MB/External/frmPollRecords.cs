/*
 * Shows a dialog where the user sets the maximum register count per poll record and whether
 * missing registers are allowed, and previews the resulting poll records in a grid. The
 * constructor copies the current settings from the protocol object. The Load handler raises the
 * maximum to a floor set by the widest enabled object, fills the grid and only then starts
 * tracking edits. Every change to the check box or numeric box rebuilds the preview from the
 * protocol. Save writes the control values back into max_data and missing_registers with
 * DialogResult OK, while Cancel and Escape close with DialogResult Cancel and leave those fields
 * as Load left them.
 */
using QuameTix.JalvirixUtils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using static QuameTix.JalvirixAnalytics;

namespace QuameTix.Protocols.MB.External
{
    public partial class frmPollRecords : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Set by any input change after loading ends; it decides whether Escape asks for
        /// confirmation before closing.
        /// </summary>
        private bool formModified = false;
        /// <summary>
        /// Holds the protocol's value from construction, may be raised in Load, and is overwritten
        /// from the numeric box only when Save is pressed.
        /// </summary>
        public int max_data = 255;
        public bool missing_registers;
        private int _baudrate;
        private int _RTUInterFrame;

        private DataGridViewTextBoxColumn col_index;
        private DataGridViewTextBoxColumn col_dev;
        private DataGridViewTextBoxColumn col_func;
        private DataGridViewTextBoxColumn col_regStart;
        private DataGridViewTextBoxColumn col_regCount;
        private DataGridViewTextBoxColumn col_idxFirst;
        private DataGridViewTextBoxColumn col_idxLast;

        private ExternalMbm _protocol;
        /// <summary>
        /// Only copies settings into fields here; the controls receive them later in the Load
        /// handler, after InitializeComponent has created them.
        /// </summary>
        public frmPollRecords(ExternalMbm prot)
        {
            Owner = Program.GetMainForm();
            _protocol = prot;
            max_data = prot.pollRecordMaxReg;
            missing_registers = prot.pollRecordMissReg;
            _baudrate = prot.baudRate;
            _RTUInterFrame = prot.timeInterFrame;
            InitializeComponent();
            TrackScreen(Name);
        }

        /// <summary>
        /// Mètode que sobreescriu els tooltips de la interfície en els idiomes
        /// específics que tenen caràcters especials.
        /// </summary>
        private void SetCustomTooltips()
        {
            tt_pollRecords.SetToolTip(cb_missRegEnabled, Properties.Resources.tooltip_poll_cb_missRegEnabled);
            tt_pollRecords.SetToolTip(nb_max_data, Properties.Resources.tooltip_poll_nb_max_data);
            tt_pollRecords.SetToolTip(b_save, Properties.Resources.tooltip_b_save);
            tt_pollRecords.SetToolTip(b_cancel, Properties.Resources.tooltip_b_cancel);
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void b_save_Click(object sender, EventArgs e)
        {
            // DialogResult is set before the fields are copied, and Close follows once both values
            // are stored.
            DialogResult = DialogResult.OK;
            max_data = (int)nb_max_data.Value;
            missing_registers = cb_missRegEnabled.Checked;
            Close();
        }

        private void b_preview_Click(object sender, EventArgs e)
        {
            GeneratePollRecordsPreview();
        }

        private void GeneratePollRecordsPreview()
        {
            // Reads the live control values rather than max_data and missing_registers, so the
            // preview reflects edits that have not been saved yet.
            List<PollRecord> pollRecords = _protocol.GenerateAllPollRecords((int)nb_max_data.Value, cb_missRegEnabled.Checked);

            // Clearing first keeps the grid from growing on every rebuild; the index shown in each
            // row is the record's position in the returned list.
            dgv_pollRecords.Rows.Clear();

            for (int i = 0; i < pollRecords.Count; i++)
            {
                DataGridViewRow row = GeneratePollRecordRow(pollRecords[i], i);
                dgv_pollRecords.Rows.Add(row);
            }
        }

        /// <summary>
        /// Cells are added in the same order as the columns passed to Columns.AddRange (index,
        /// device, function, start, count, first index, last index), so reordering either side
        /// misaligns the grid.
        /// </summary>
        private DataGridViewRow GeneratePollRecordRow(PollRecord pollRecord, int index)
        {
            DataGridViewRow newRow = new DataGridViewRow();
            DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();

            cell.Value = index.ToString();
            cell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            newRow.Cells.Add(cell);
            cell.ReadOnly = true;

            cell = new DataGridViewTextBoxCell();
            cell.Value = pollRecord.device.ToString();
            cell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            newRow.Cells.Add(cell);
            cell.ReadOnly = true;

            cell = new DataGridViewTextBoxCell();
            cell.Value = pollRecord.func.ToString();
            newRow.Cells.Add(cell);
            cell.ReadOnly = true;

            cell = new DataGridViewTextBoxCell();
            cell.Value = pollRecord.regStart.ToString();
            cell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            newRow.Cells.Add(cell);
            cell.ReadOnly = true;

            cell = new DataGridViewTextBoxCell();
            // The count includes both ends of the range; for regStart 10 and regStop 13 this gives
            // 13 - 10 + 1 = 4.
            cell.Value = (pollRecord.regStop - pollRecord.regStart + 1).ToString();
            cell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            newRow.Cells.Add(cell);
            cell.ReadOnly = true;

            cell = new DataGridViewTextBoxCell();
            cell.Value = pollRecord.indexFirst.ToString();
            cell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            newRow.Cells.Add(cell);
            cell.ReadOnly = true;

            cell = new DataGridViewTextBoxCell();
            cell.Value = pollRecord.indexLast.ToString();
            cell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            newRow.Cells.Add(cell);
            cell.ReadOnly = true;

            return newRow;
        }

        private void frmPollRecords_Load(object sender, EventArgs e)
        {
            TabOrderManager tom = new TabOrderManager(this);
            tom.SetTabOrder();
            SetCustomTooltips();

            // Setting the controls here can fire their change handlers, which rebuild the preview
            // before the explicit call below.
            cb_missRegEnabled.Checked = missing_registers;

            int minNumRegister = GetMinimumSize();

            // Raises a stored maximum that is smaller than one object's width, so that every
            // enabled object fits. For example, a saved 2 with a 64-wide object becomes 4.
            if (max_data < minNumRegister)
            {
                max_data = minNumRegister;
            }

            // Minimum is set before Value, so the value assigned next is already at least the
            // floor.
            nb_max_data.Minimum = minNumRegister;
            nb_max_data.Value = max_data;

            GeneratePollRecordsPreview();

            // Change tracking is hooked only after all programmatic assignments, and the flag is
            // cleared afterwards, so values set while loading do not count as user edits.
            CommonUtils.EventsChangedOnForm(this, InputControls_OnChange);
            formModified = false;
        }

        /// <summary>
        /// Returns the largest enabled dataLength divided by 16. The checks run from widest to
        /// narrowest, so the first match wins; objects of 16 and 32 give 2, and any other mix,
        /// including no enabled objects, gives 1.
        /// </summary>
        private int GetMinimumSize()
        {
            int result;
            if (_protocol._enabledMbmObjects.Any(x => x.dataLength == 64))
            {
                result = 64 / 16;
            }
            else if (_protocol._enabledMbmObjects.Any(x => x.dataLength == 48))
            {
                result = 48 / 16;
            }
            else if (_protocol._enabledMbmObjects.Any(x => x.dataLength == 32))
            {
                result = 32 / 16;
            }
            else
            {
                result = 16 / 16;
            }

            return result;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmPollRecords));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            p_pollRecords = new Panel();
            l_maxPollRecords = new MetroFramework.Controls.MetroLabel();
            nb_max_data = new NumericBoxEx();
            dgv_pollRecords = new DataGridView();
            col_index = new DataGridViewTextBoxColumn();
            col_dev = new DataGridViewTextBoxColumn();
            col_func = new DataGridViewTextBoxColumn();
            col_regStart = new DataGridViewTextBoxColumn();
            col_regCount = new DataGridViewTextBoxColumn();
            col_idxFirst = new DataGridViewTextBoxColumn();
            col_idxLast = new DataGridViewTextBoxColumn();
            p_misspoll = new MetroFramework.Controls.MetroLabel();
            cb_missRegEnabled = new MetroFramework.Controls.MetroCheckBox();
            panel1 = new Panel();
            label1 = new MetroFramework.Controls.MetroLabel();
            b_cancel = new MetroFramework.Controls.MetroButton();
            b_save = new MetroFramework.Controls.MetroButton();
            panel3 = new Panel();
            label6 = new MetroFramework.Controls.MetroLabel();
            tt_pollRecords = new MetroFramework.Components.MetroToolTip();
            dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn6 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn7 = new DataGridViewTextBoxColumn();
            p_pollRecords.SuspendLayout();
            ((ISupportInitialize)nb_max_data).BeginInit();
            ((ISupportInitialize)dgv_pollRecords).BeginInit();
            SuspendLayout();
            // 
            // p_pollRecords
            // 
            resources.ApplyResources(p_pollRecords, "p_pollRecords");
            p_pollRecords.Controls.Add(l_maxPollRecords);
            p_pollRecords.Controls.Add(nb_max_data);
            p_pollRecords.Controls.Add(dgv_pollRecords);
            p_pollRecords.Controls.Add(p_misspoll);
            p_pollRecords.Controls.Add(cb_missRegEnabled);
            p_pollRecords.Controls.Add(panel1);
            p_pollRecords.Controls.Add(label1);
            p_pollRecords.Controls.Add(b_cancel);
            p_pollRecords.Controls.Add(b_save);
            p_pollRecords.Controls.Add(panel3);
            p_pollRecords.Controls.Add(label6);
            p_pollRecords.Name = "p_pollRecords";
            tt_pollRecords.SetToolTip(p_pollRecords, resources.GetString("p_pollRecords.ToolTip"));
            p_pollRecords.Paint += p_pollRecords_Paint;
            // 
            // l_maxPollRecords
            // 
            resources.ApplyResources(l_maxPollRecords, "l_maxPollRecords");
            l_maxPollRecords.FontSize = MetroFramework.MetroLabelSize.Medium;
            l_maxPollRecords.FontWeight = MetroFramework.MetroLabelWeight.Light;
            l_maxPollRecords.ForeColor = System.Drawing.Color.Black;
            l_maxPollRecords.Name = "l_maxPollRecords";
            tt_pollRecords.SetToolTip(l_maxPollRecords, resources.GetString("l_maxPollRecords.ToolTip"));
            // 
            // nb_max_data
            // 
            resources.ApplyResources(nb_max_data, "nb_max_data");
            nb_max_data.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            nb_max_data.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            nb_max_data.Name = "nb_max_data";
            tt_pollRecords.SetToolTip(nb_max_data, resources.GetString("nb_max_data.ToolTip"));
            nb_max_data.Value = new decimal(new int[] { 255, 0, 0, 0 });
            nb_max_data.ValueChanged += nb_max_data_ValueChanged;
            // 
            // dgv_pollRecords
            // 
            resources.ApplyResources(dgv_pollRecords, "dgv_pollRecords");
            dgv_pollRecords.AllowUserToAddRows = false;
            dgv_pollRecords.AllowUserToDeleteRows = false;
            dgv_pollRecords.AllowUserToResizeRows = false;
            dgv_pollRecords.BackgroundColor = System.Drawing.Color.White;
            dgv_pollRecords.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dgv_pollRecords.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            dgv_pollRecords.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dgv_pollRecords.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dgv_pollRecords.Columns.AddRange(new DataGridViewColumn[] { col_index, col_dev, col_func, col_regStart, col_regCount, col_idxFirst, col_idxLast });
            dgv_pollRecords.EditMode = DataGridViewEditMode.EditOnEnter;
            dgv_pollRecords.EnableHeadersVisualStyles = false;
            dgv_pollRecords.GridColor = System.Drawing.SystemColors.ControlLight;
            dgv_pollRecords.Name = "dgv_pollRecords";
            dgv_pollRecords.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            dgv_pollRecords.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dgv_pollRecords.RowHeadersVisible = false;
            dgv_pollRecords.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dgv_pollRecords.RowTemplate.Height = 25;
            tt_pollRecords.SetToolTip(dgv_pollRecords, resources.GetString("dgv_pollRecords.ToolTip"));
            // 
            // col_index
            // 
            resources.ApplyResources(col_index, "col_index");
            col_index.Name = "col_index";
            col_index.ReadOnly = true;
            // 
            // col_dev
            // 
            resources.ApplyResources(col_dev, "col_dev");
            col_dev.Name = "col_dev";
            col_dev.ReadOnly = true;
            // 
            // col_func
            // 
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            col_func.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(col_func, "col_func");
            col_func.Name = "col_func";
            col_func.ReadOnly = true;
            // 
            // col_regStart
            // 
            resources.ApplyResources(col_regStart, "col_regStart");
            col_regStart.Name = "col_regStart";
            col_regStart.ReadOnly = true;
            // 
            // col_regCount
            // 
            resources.ApplyResources(col_regCount, "col_regCount");
            col_regCount.Name = "col_regCount";
            col_regCount.ReadOnly = true;
            // 
            // col_idxFirst
            // 
            resources.ApplyResources(col_idxFirst, "col_idxFirst");
            col_idxFirst.Name = "col_idxFirst";
            col_idxFirst.ReadOnly = true;
            // 
            // col_idxLast
            // 
            resources.ApplyResources(col_idxLast, "col_idxLast");
            col_idxLast.Name = "col_idxLast";
            col_idxLast.ReadOnly = true;
            // 
            // p_misspoll
            // 
            resources.ApplyResources(p_misspoll, "p_misspoll");
            p_misspoll.FontSize = MetroFramework.MetroLabelSize.Medium;
            p_misspoll.FontWeight = MetroFramework.MetroLabelWeight.Light;
            p_misspoll.ForeColor = System.Drawing.Color.Black;
            p_misspoll.Name = "p_misspoll";
            tt_pollRecords.SetToolTip(p_misspoll, resources.GetString("p_misspoll.ToolTip"));
            // 
            // cb_missRegEnabled
            // 
            resources.ApplyResources(cb_missRegEnabled, "cb_missRegEnabled");
            cb_missRegEnabled.Checked = true;
            cb_missRegEnabled.CheckState = CheckState.Checked;
            cb_missRegEnabled.Name = "cb_missRegEnabled";
            cb_missRegEnabled.Style = MetroFramework.MetroColorStyle.Teal;
            tt_pollRecords.SetToolTip(cb_missRegEnabled, resources.GetString("cb_missRegEnabled.ToolTip"));
            cb_missRegEnabled.UseSelectable = true;
            cb_missRegEnabled.CheckedChanged += cb_missRegEnabled_CheckedChanged;
            // 
            // panel1
            // 
            resources.ApplyResources(panel1, "panel1");
            panel1.BackColor = System.Drawing.Color.LightGray;
            panel1.Name = "panel1";
            tt_pollRecords.SetToolTip(panel1, resources.GetString("panel1.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.FontSize = MetroFramework.MetroLabelSize.Tall;
            label1.FontWeight = MetroFramework.MetroLabelWeight.Light;
            label1.ForeColor = System.Drawing.Color.DimGray;
            label1.Name = "label1";
            tt_pollRecords.SetToolTip(label1, resources.GetString("label1.ToolTip"));
            // 
            // b_cancel
            // 
            resources.ApplyResources(b_cancel, "b_cancel");
            b_cancel.Name = "b_cancel";
            tt_pollRecords.SetToolTip(b_cancel, resources.GetString("b_cancel.ToolTip"));
            b_cancel.UseSelectable = true;
            b_cancel.Click += b_cancel_Click;
            // 
            // b_save
            // 
            resources.ApplyResources(b_save, "b_save");
            b_save.Name = "b_save";
            tt_pollRecords.SetToolTip(b_save, resources.GetString("b_save.ToolTip"));
            b_save.UseSelectable = true;
            b_save.Click += b_save_Click;
            // 
            // panel3
            // 
            resources.ApplyResources(panel3, "panel3");
            panel3.BackColor = System.Drawing.Color.LightGray;
            panel3.Name = "panel3";
            tt_pollRecords.SetToolTip(panel3, resources.GetString("panel3.ToolTip"));
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.FontSize = MetroFramework.MetroLabelSize.Tall;
            label6.FontWeight = MetroFramework.MetroLabelWeight.Light;
            label6.ForeColor = System.Drawing.Color.DimGray;
            label6.Name = "label6";
            tt_pollRecords.SetToolTip(label6, resources.GetString("label6.ToolTip"));
            // 
            // tt_pollRecords
            // 
            tt_pollRecords.StyleManager = null;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewTextBoxColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn4
            // 
            resources.ApplyResources(dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn5
            // 
            resources.ApplyResources(dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            dataGridViewTextBoxColumn5.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn6
            // 
            resources.ApplyResources(dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
            dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            dataGridViewTextBoxColumn6.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn7
            // 
            resources.ApplyResources(dataGridViewTextBoxColumn7, "dataGridViewTextBoxColumn7");
            dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            dataGridViewTextBoxColumn7.ReadOnly = true;
            // 
            // frmPollRecords
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(p_pollRecords);
            KeyPreview = true;
            MinimizeBox = false;
            Name = "frmPollRecords";
            ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            ShowInTaskbar = false;
            tt_pollRecords.SetToolTip(this, resources.GetString("$this.ToolTip"));
            Load += frmPollRecords_Load;
            KeyDown += frmPollRecords_KeyDown;
            p_pollRecords.ResumeLayout(false);
            p_pollRecords.PerformLayout();
            ((ISupportInitialize)nb_max_data).EndInit();
            ((ISupportInitialize)dgv_pollRecords).EndInit();
            ResumeLayout(false);

        }

        protected internal IContainer components;
        protected internal Panel p_pollRecords;
        private MetroFramework.Controls.MetroLabel label6;
        protected internal Panel panel3;
        private MetroFramework.Controls.MetroButton b_save;
        private MetroFramework.Controls.MetroButton b_cancel;
        private MetroFramework.Controls.MetroLabel label1;
        protected internal Panel panel1;
        private MetroFramework.Controls.MetroCheckBox cb_missRegEnabled;
        private MetroFramework.Controls.MetroLabel p_misspoll;
        public DataGridView dgv_pollRecords;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private MetroFramework.Controls.MetroLabel l_maxPollRecords;
        private NumericBoxEx nb_max_data;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        protected internal MetroFramework.Components.MetroToolTip tt_pollRecords;

        /// <summary>
        /// Shared handler for every input control hooked in Load; it only flags the form as edited.
        /// </summary>
        private void InputControls_OnChange(object sender, EventArgs e)
        {
            formModified = true;
        }

        /// <summary>
        /// Toggling the check box rebuilds the preview immediately, so the grid matches the current
        /// setting.
        /// </summary>
        private void cb_missRegEnabled_CheckedChanged(object sender, EventArgs e)
        {
            GeneratePollRecordsPreview();
        }

        private void nb_max_data_ValueChanged(object sender, EventArgs e)
        {
            GeneratePollRecordsPreview();
        }

        /// <summary>
        /// KeyPreview is enabled in InitializeComponent, so this handler sees keys before the
        /// focused control does.
        /// </summary>
        private void frmPollRecords_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+Alt+D flips the visibility of the two index columns independently, so they stay
            // in step only if they start with the same visibility.
            if ((e.Control) && (e.Alt) && (e.KeyCode == Keys.D))
            {
                col_idxFirst.Visible = !col_idxFirst.Visible;
                col_idxLast.Visible = !col_idxLast.Visible;
            }
            else if ((e.KeyCode == Keys.Escape) && (e.Modifiers == 0))
            {
                if (formModified)
                {
                    // Only OK closes the form, through the cancel path; any other answer leaves
                    // the dialog open with its edits.
                    DialogResult dr = MetroFramework.MetroMessageBox.Show(TopLevelControl, Properties.Resources.message_closeForm, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                    switch (dr)
                    {
                        case DialogResult.OK:
                            // The handler ignores sender and event arguments, so passing null is
                            // enough to reuse its cancel-and-close logic.
                            b_cancel_Click(null, null);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    b_cancel_Click(null, null);
                }
            }
        }

        private void p_pollRecords_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
