namespace QuameTix.Protocols.BAC.Internal
{
    partial class frmBinaryStateText
    {
        protected internal System.ComponentModel.IContainer components;
        public System.Windows.Forms.DataGridView dgv_stateText;
        protected internal System.Windows.Forms.Panel panel1;
        protected internal MetroFramework.Components.MetroToolTip tt_LUT;
        protected internal System.Windows.Forms.Panel panel5;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn ch_index;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private MetroFramework.Controls.MetroButton b_cancel;
        private MetroFramework.Controls.MetroButton b_Save;
        private MetroFramework.Controls.MetroLabel label1;
        private MetroFramework.Controls.MetroLabel l_stateManagerDescription;
        private MetroFramework.Controls.MetroButton b_addStateTextRow;
        private MetroFramework.Controls.MetroButton b_deleteStateTextRow;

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
            System.Windows.Forms.DataGridViewCellStyle cellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBinaryStateText));
            this.dgv_stateText = new System.Windows.Forms.DataGridView();
            this.ch_index = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.b_cancel = new MetroFramework.Controls.MetroButton();
            this.b_Save = new MetroFramework.Controls.MetroButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.b_addStateTextRow = new MetroFramework.Controls.MetroButton();
            this.b_deleteStateTextRow = new MetroFramework.Controls.MetroButton();
            this.label1 = new MetroFramework.Controls.MetroLabel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.l_stateManagerDescription = new MetroFramework.Controls.MetroLabel();
            this.tt_LUT = new MetroFramework.Components.MetroToolTip();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_stateText)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgv_stateText
            // 
            this.dgv_stateText.AllowUserToAddRows = false;
            this.dgv_stateText.AllowUserToDeleteRows = false;
            this.dgv_stateText.AllowUserToResizeRows = false;
            this.dgv_stateText.BackgroundColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.dgv_stateText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgv_stateText.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgv_stateText.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_stateText.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ch_index,
            this.Column1,
            this.Column2});
            cellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = System.Drawing.Color.LightGray;
            cellStyle.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            cellStyle.ForeColor = System.Drawing.Color.FromArgb(17, 17, 17);
            cellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(0, 114, 124);
            cellStyle.SelectionForeColor = System.Drawing.Color.White;
            cellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_stateText.DefaultCellStyle = cellStyle;
            this.dgv_stateText.EnableHeadersVisualStyles = false;
            resources.ApplyResources(this.dgv_stateText, "dgv_stateText");
            this.dgv_stateText.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgv_stateText.MultiSelect = false;
            this.dgv_stateText.Name = "dgv_stateText";
            this.dgv_stateText.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            rowHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            rowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeaderStyle.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            rowHeaderStyle.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            rowHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_stateText.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.dgv_stateText.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgv_stateText.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_selectLUT_CellEndEdit);
            this.dgv_stateText.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgv_selectLUT_CellValidating);
            this.dgv_stateText.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dgv_selectLUT_ColumnWidthChanged);
            this.dgv_stateText.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgv_selectLUT_CurrentCellDirtyStateChanged);
            this.dgv_stateText.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dgv_selectLUT_Scroll);
            this.dgv_stateText.Paint += new System.Windows.Forms.PaintEventHandler(this.dgv_selectLUT_Paint);
            // 
            // ch_index
            // 
            resources.ApplyResources(this.ch_index, "ch_index");
            this.ch_index.Name = "ch_index";
            this.ch_index.ReadOnly = true;
            this.ch_index.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column1
            // 
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            // 
            // Column2
            // 
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            // 
            // b_cancel
            // 
            resources.ApplyResources(this.b_cancel, "b_cancel");
            this.b_cancel.Name = "b_cancel";
            this.b_cancel.UseSelectable = true;
            this.b_cancel.Click += new System.EventHandler(this.b_cancel_Click);
            // 
            // b_Save
            // 
            resources.ApplyResources(this.b_Save, "b_Save");
            this.b_Save.Name = "b_Save";
            this.b_Save.UseSelectable = true;
            this.b_Save.Click += new System.EventHandler(this.b_Save_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.b_Save);
            this.panel1.Controls.Add(this.b_cancel);
            this.panel1.Controls.Add(this.b_addStateTextRow);
            this.panel1.Controls.Add(this.b_deleteStateTextRow);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.dgv_stateText);
            this.panel1.Controls.Add(this.l_stateManagerDescription);
            this.panel1.Name = "panel1";
            // 
            // b_addStateTextRow
            // 
            this.b_addStateTextRow.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_addStateTextRow.ForeColor = System.Drawing.Color.DimGray;
            resources.ApplyResources(this.b_addStateTextRow, "b_addStateTextRow");
            this.b_addStateTextRow.Name = "b_addStateTextRow";
            this.b_addStateTextRow.UseSelectable = true;
            this.b_addStateTextRow.UseVisualStyleBackColor = false;
            this.b_addStateTextRow.Click += new System.EventHandler(this.b_addStateTextRow_Click);
            // 
            // b_deleteStateTextRow
            // 
            this.b_deleteStateTextRow.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_deleteStateTextRow.ForeColor = System.Drawing.Color.DimGray;
            resources.ApplyResources(this.b_deleteStateTextRow, "b_deleteStateTextRow");
            this.b_deleteStateTextRow.Name = "b_deleteStateTextRow";
            this.b_deleteStateTextRow.UseSelectable = true;
            this.b_deleteStateTextRow.UseVisualStyleBackColor = false;
            this.b_deleteStateTextRow.Click += new System.EventHandler(this.b_deleteStateTextRow_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label1.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label1.ForeColor = System.Drawing.Color.DimGray;
            this.label1.Name = "label1";
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // l_stateManagerDescription
            // 
            resources.ApplyResources(this.l_stateManagerDescription, "l_stateManagerDescription");
            this.l_stateManagerDescription.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_stateManagerDescription.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_stateManagerDescription.ForeColor = System.Drawing.Color.Black;
            this.l_stateManagerDescription.Name = "l_stateManagerDescription";
            // 
            // tt_LUT
            // 
            this.tt_LUT.StyleManager = null;
            // 
            // frmBinaryStateText
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBinaryStateText";
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.frmSelectValueLUT_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmSelectValueLUT_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_stateText)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
