namespace QuameTix.Protocols.MD
{
    partial class frmDiscoverMD
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDiscoverMD));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.p_scan = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.metroLabel4 = new MetroFramework.Controls.MetroLabel();
            this.rb_saveAdd = new MetroFramework.Controls.MetroRadioButton();
            this.rb_saveReplace = new MetroFramework.Controls.MetroRadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label3 = new MetroFramework.Controls.MetroLabel();
            this.label10 = new MetroFramework.Controls.MetroLabel();
            this.l_scanInfo = new MetroFramework.Controls.MetroLabel();
            this.b_scanStop = new MetroFramework.Controls.MetroButton();
            this.l_percentScan = new MetroFramework.Controls.MetroLabel();
            this.pb_scan = new MetroFramework.Controls.MetroProgressBar();
            this.b_scanStart = new MetroFramework.Controls.MetroButton();
            this.b_cancel = new MetroFramework.Controls.MetroButton();
            this.b_save = new MetroFramework.Controls.MetroButton();
            this.label13 = new MetroFramework.Controls.MetroLabel();
            this.dgv_units = new System.Windows.Forms.DataGridView();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tt_scanMD = new MetroFramework.Components.MetroToolTip();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.p_scan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_units)).BeginInit();
            this.SuspendLayout();
            // 
            // p_scan
            // 
            resources.ApplyResources(this.p_scan, "p_scan");
            this.p_scan.Controls.Add(this.panel2);
            this.p_scan.Controls.Add(this.metroLabel4);
            this.p_scan.Controls.Add(this.rb_saveAdd);
            this.p_scan.Controls.Add(this.rb_saveReplace);
            this.p_scan.Controls.Add(this.panel1);
            this.p_scan.Controls.Add(this.label3);
            this.p_scan.Controls.Add(this.label10);
            this.p_scan.Controls.Add(this.l_scanInfo);
            this.p_scan.Controls.Add(this.b_scanStop);
            this.p_scan.Controls.Add(this.l_percentScan);
            this.p_scan.Controls.Add(this.pb_scan);
            this.p_scan.Controls.Add(this.b_scanStart);
            this.p_scan.Controls.Add(this.b_cancel);
            this.p_scan.Controls.Add(this.b_save);
            this.p_scan.Controls.Add(this.label13);
            this.p_scan.Controls.Add(this.dgv_units);
            this.p_scan.Name = "p_scan";
            this.tt_scanMD.SetToolTip(this.p_scan, resources.GetString("p_scan.ToolTip"));
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.Color.LightGray;
            this.panel2.Name = "panel2";
            this.tt_scanMD.SetToolTip(this.panel2, resources.GetString("panel2.ToolTip"));
            // 
            // metroLabel4
            // 
            resources.ApplyResources(this.metroLabel4, "metroLabel4");
            this.metroLabel4.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.metroLabel4.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel4.ForeColor = System.Drawing.Color.DimGray;
            this.metroLabel4.Name = "metroLabel4";
            this.tt_scanMD.SetToolTip(this.metroLabel4, resources.GetString("metroLabel4.ToolTip"));
            // 
            // rb_saveAdd
            // 
            resources.ApplyResources(this.rb_saveAdd, "rb_saveAdd");
            this.rb_saveAdd.ForeColor = System.Drawing.Color.Black;
            this.rb_saveAdd.Name = "rb_saveAdd";
            this.tt_scanMD.SetToolTip(this.rb_saveAdd, resources.GetString("rb_saveAdd.ToolTip"));
            this.rb_saveAdd.UseSelectable = true;
            // 
            // rb_saveReplace
            // 
            resources.ApplyResources(this.rb_saveReplace, "rb_saveReplace");
            this.rb_saveReplace.Checked = true;
            this.rb_saveReplace.ForeColor = System.Drawing.Color.Black;
            this.rb_saveReplace.Name = "rb_saveReplace";
            this.rb_saveReplace.TabStop = true;
            this.tt_scanMD.SetToolTip(this.rb_saveReplace, resources.GetString("rb_saveReplace.ToolTip"));
            this.rb_saveReplace.UseSelectable = true;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.LightGray;
            this.panel1.Name = "panel1";
            this.tt_scanMD.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label3.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label3.ForeColor = System.Drawing.Color.DimGray;
            this.label3.Name = "label3";
            this.tt_scanMD.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label10.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Name = "label10";
            this.tt_scanMD.SetToolTip(this.label10, resources.GetString("label10.ToolTip"));
            // 
            // l_scanInfo
            // 
            resources.ApplyResources(this.l_scanInfo, "l_scanInfo");
            this.l_scanInfo.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_scanInfo.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_scanInfo.ForeColor = System.Drawing.Color.Black;
            this.l_scanInfo.Name = "l_scanInfo";
            this.tt_scanMD.SetToolTip(this.l_scanInfo, resources.GetString("l_scanInfo.ToolTip"));
            // 
            // b_scanStop
            // 
            resources.ApplyResources(this.b_scanStop, "b_scanStop");
            this.b_scanStop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_scanStop.ForeColor = System.Drawing.Color.DimGray;
            this.b_scanStop.Name = "b_scanStop";
            this.tt_scanMD.SetToolTip(this.b_scanStop, resources.GetString("b_scanStop.ToolTip"));
            this.b_scanStop.UseSelectable = true;
            this.b_scanStop.UseVisualStyleBackColor = false;
            this.b_scanStop.Click += new System.EventHandler(this.b_scanStop_Click);
            // 
            // l_percentScan
            // 
            resources.ApplyResources(this.l_percentScan, "l_percentScan");
            this.l_percentScan.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_percentScan.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_percentScan.ForeColor = System.Drawing.Color.Black;
            this.l_percentScan.Name = "l_percentScan";
            this.tt_scanMD.SetToolTip(this.l_percentScan, resources.GetString("l_percentScan.ToolTip"));
            // 
            // pb_scan
            // 
            resources.ApplyResources(this.pb_scan, "pb_scan");
            this.pb_scan.Name = "pb_scan";
            this.tt_scanMD.SetToolTip(this.pb_scan, resources.GetString("pb_scan.ToolTip"));
            // 
            // b_scanStart
            // 
            resources.ApplyResources(this.b_scanStart, "b_scanStart");
            this.b_scanStart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_scanStart.ForeColor = System.Drawing.Color.DimGray;
            this.b_scanStart.Name = "b_scanStart";
            this.tt_scanMD.SetToolTip(this.b_scanStart, resources.GetString("b_scanStart.ToolTip"));
            this.b_scanStart.UseSelectable = true;
            this.b_scanStart.UseVisualStyleBackColor = false;
            this.b_scanStart.Click += new System.EventHandler(this.b_scanStart_Click);
            // 
            // b_cancel
            // 
            resources.ApplyResources(this.b_cancel, "b_cancel");
            this.b_cancel.Name = "b_cancel";
            this.tt_scanMD.SetToolTip(this.b_cancel, resources.GetString("b_cancel.ToolTip"));
            this.b_cancel.UseSelectable = true;
            this.b_cancel.Click += new System.EventHandler(this.b_cancel_Click);
            // 
            // b_save
            // 
            resources.ApplyResources(this.b_save, "b_save");
            this.b_save.Name = "b_save";
            this.tt_scanMD.SetToolTip(this.b_save, resources.GetString("b_save.ToolTip"));
            this.b_save.UseSelectable = true;
            this.b_save.Click += new System.EventHandler(this.b_save_Click);
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label13.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Name = "label13";
            this.tt_scanMD.SetToolTip(this.label13, resources.GetString("label13.ToolTip"));
            // 
            // dgv_units
            // 
            resources.ApplyResources(this.dgv_units, "dgv_units");
            this.dgv_units.AllowUserToAddRows = false;
            this.dgv_units.AllowUserToDeleteRows = false;
            this.dgv_units.AllowUserToResizeRows = false;
            this.dgv_units.BackgroundColor = System.Drawing.Color.White;
            this.dgv_units.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgv_units.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgv_units.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgv_units.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn1,
            this.Column1,
            this.dataGridViewTextBoxColumn4});
            this.dgv_units.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgv_units.EnableHeadersVisualStyles = false;
            this.dgv_units.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgv_units.Name = "dgv_units";
            this.dgv_units.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_units.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_units.RowHeadersVisible = false;
            this.dgv_units.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgv_units.RowTemplate.Height = 25;
            this.dgv_units.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.tt_scanMD.SetToolTip(this.dgv_units, resources.GetString("dgv_units.ToolTip"));
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewCheckBoxColumn1, "dataGridViewCheckBoxColumn1");
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            // 
            // Column1
            // 
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // tt_scanMD
            // 
            this.tt_scanMD.StyleManager = null;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn5
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            // 
            // frmDiscoverMD
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ControlBox = false;
            this.Controls.Add(this.p_scan);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "frmDiscoverMD";
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            this.ShowInTaskbar = false;
            this.tt_scanMD.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmDiscoverMD_KeyDown);
            this.p_scan.ResumeLayout(false);
            this.p_scan.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_units)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel p_scan;
        private System.Windows.Forms.Panel panel1;
        private MetroFramework.Controls.MetroLabel label3;
        private MetroFramework.Controls.MetroLabel label10;
        private MetroFramework.Controls.MetroLabel l_scanInfo;
        private MetroFramework.Controls.MetroButton b_scanStop;
        private MetroFramework.Controls.MetroLabel l_percentScan;
        private MetroFramework.Controls.MetroProgressBar pb_scan;
        private MetroFramework.Controls.MetroButton b_scanStart;
        private MetroFramework.Controls.MetroButton b_cancel;
        private MetroFramework.Controls.MetroButton b_save;
        private MetroFramework.Controls.MetroLabel label13;
        public System.Windows.Forms.DataGridView dgv_units;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private MetroFramework.Components.MetroToolTip tt_scanMD;
        private MetroFramework.Controls.MetroRadioButton rb_saveAdd;
        private MetroFramework.Controls.MetroRadioButton rb_saveReplace;
        private System.Windows.Forms.Panel panel2;
        private MetroFramework.Controls.MetroLabel metroLabel4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
    }
}
