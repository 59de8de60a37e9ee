namespace QuameTix
{
    partial class frmExtraProtocol
    {
        /// <summary>
        /// Designer variable used to keep track of non-visual components.
        /// </summary>
        protected internal System.ComponentModel.IContainer components;

        /// <summary>
        /// Disposes resources used by the form.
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

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExtraProtocol));
            this.p_internalExtra = new System.Windows.Forms.Panel();
            this.cb_extraType = new ComboBoxEx();
            this.l_extraSelect = new MetroFramework.Controls.MetroLabel();
            this.b_save = new MetroFramework.Controls.MetroButton();
            this.b_cancel = new MetroFramework.Controls.MetroButton();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewButtonColumn1 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewButtonColumn2 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.p_internalExtra.SuspendLayout();
            this.SuspendLayout();
            // 
            // p_internalExtra
            // 
            resources.ApplyResources(this.p_internalExtra, "p_internalExtra");
            this.p_internalExtra.Controls.Add(this.cb_extraType);
            this.p_internalExtra.Controls.Add(this.l_extraSelect);
            this.p_internalExtra.Controls.Add(this.b_save);
            this.p_internalExtra.Controls.Add(this.b_cancel);
            this.p_internalExtra.Name = "p_internalExtra";
            // 
            // cb_extraType
            // 
            resources.ApplyResources(this.cb_extraType, "cb_extraType");
            this.cb_extraType.BackColor = System.Drawing.Color.White;
            this.cb_extraType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_extraType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_extraType.DropDownWidth = 134;
            this.cb_extraType.FormattingEnabled = true;
            this.cb_extraType.Items.AddRange(new object[] {
            resources.GetString("cb_extraType.Items"),
            resources.GetString("cb_extraType.Items1")});
            this.cb_extraType.Name = "cb_extraType";
            // 
            // l_extraSelect
            // 
            resources.ApplyResources(this.l_extraSelect, "l_extraSelect");
            this.l_extraSelect.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_extraSelect.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_extraSelect.ForeColor = System.Drawing.Color.Black;
            this.l_extraSelect.Name = "l_extraSelect";
            // 
            // b_save
            // 
            resources.ApplyResources(this.b_save, "b_save");
            this.b_save.Name = "b_save";
            this.b_save.UseSelectable = true;
            this.b_save.Click += new System.EventHandler(this.B_saveClick);
            // 
            // b_cancel
            // 
            resources.ApplyResources(this.b_cancel, "b_cancel");
            this.b_cancel.Name = "b_cancel";
            this.b_cancel.UseSelectable = true;
            this.b_cancel.Click += new System.EventHandler(this.B_cancelClick);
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
            // dataGridViewButtonColumn1
            // 
            this.dataGridViewButtonColumn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.dataGridViewButtonColumn1, "dataGridViewButtonColumn1");
            this.dataGridViewButtonColumn1.Name = "dataGridViewButtonColumn1";
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            // 
            // dataGridViewButtonColumn2
            // 
            this.dataGridViewButtonColumn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.dataGridViewButtonColumn2, "dataGridViewButtonColumn2");
            this.dataGridViewButtonColumn2.Name = "dataGridViewButtonColumn2";
            // 
            // frmExtraProtocol
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.p_internalExtra);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExtraProtocol";
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FrmExtraProtocolLoad);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmExtraProtocol_KeyDown);
            this.p_internalExtra.ResumeLayout(false);
            this.p_internalExtra.PerformLayout();
            this.ResumeLayout(false);
        }

        protected internal System.Windows.Forms.Panel p_internalExtra;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        protected internal System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumn1;
        protected internal System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumn2;
        public ComboBoxEx cb_extraType;
        private MetroFramework.Controls.MetroButton b_cancel;
        private MetroFramework.Controls.MetroButton b_save;
        private MetroFramework.Controls.MetroLabel l_extraSelect;
    }
}
