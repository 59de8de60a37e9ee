namespace QuameTix.Protocols.DALI.External
{
    partial class frmChgAddress
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        protected internal System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmChgAddress));
            this.p_discover = new QuameTix.TransparentPanel();
            this.cb_disableSA = new MetroFramework.Controls.MetroCheckBox();
            this.label3 = new MetroFramework.Controls.MetroLabel();
            this.l_oldAddress = new MetroFramework.Controls.MetroLabel();
            this.nb_shortAddress = new QuameTix.NumericBoxEx();
            this.label2 = new MetroFramework.Controls.MetroLabel();
            this.label1 = new MetroFramework.Controls.MetroLabel();
            this.b_cancel = new MetroFramework.Controls.MetroButton();
            this.b_save = new MetroFramework.Controls.MetroButton();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewButtonColumn1 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewButtonColumn2 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.tt_chgAddress = new MetroFramework.Components.MetroToolTip();
            this.p_discover.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_shortAddress)).BeginInit();
            this.SuspendLayout();
            // 
            // p_discover
            // 
            resources.ApplyResources(this.p_discover, "p_discover");
            this.p_discover.Controls.Add(this.cb_disableSA);
            this.p_discover.Controls.Add(this.label3);
            this.p_discover.Controls.Add(this.l_oldAddress);
            this.p_discover.Controls.Add(this.nb_shortAddress);
            this.p_discover.Controls.Add(this.label2);
            this.p_discover.Controls.Add(this.label1);
            this.p_discover.Controls.Add(this.b_cancel);
            this.p_discover.Controls.Add(this.b_save);
            this.p_discover.Name = "p_discover";
            this.tt_chgAddress.SetToolTip(this.p_discover, resources.GetString("p_discover.ToolTip"));
            // 
            // cb_disableSA
            // 
            resources.ApplyResources(this.cb_disableSA, "cb_disableSA");
            this.cb_disableSA.Name = "cb_disableSA";
            this.cb_disableSA.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_chgAddress.SetToolTip(this.cb_disableSA, resources.GetString("cb_disableSA.ToolTip"));
            this.cb_disableSA.UseSelectable = true;
            this.cb_disableSA.CheckedChanged += new System.EventHandler(this.cb_disableSA_CheckedChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label3.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Name = "label3";
            this.tt_chgAddress.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // l_oldAddress
            // 
            resources.ApplyResources(this.l_oldAddress, "l_oldAddress");
            this.l_oldAddress.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_oldAddress.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_oldAddress.ForeColor = System.Drawing.Color.Black;
            this.l_oldAddress.Name = "l_oldAddress";
            this.tt_chgAddress.SetToolTip(this.l_oldAddress, resources.GetString("l_oldAddress.ToolTip"));
            // 
            // nb_shortAddress
            // 
            resources.ApplyResources(this.nb_shortAddress, "nb_shortAddress");
            this.nb_shortAddress.Maximum = new decimal(new int[] {
            63,
            0,
            0,
            0});
            this.nb_shortAddress.Name = "nb_shortAddress";
            this.tt_chgAddress.SetToolTip(this.nb_shortAddress, resources.GetString("nb_shortAddress.ToolTip"));
            this.nb_shortAddress.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label2.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            this.tt_chgAddress.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label1.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            this.tt_chgAddress.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // b_cancel
            // 
            resources.ApplyResources(this.b_cancel, "b_cancel");
            this.b_cancel.Name = "b_cancel";
            this.tt_chgAddress.SetToolTip(this.b_cancel, resources.GetString("b_cancel.ToolTip"));
            this.b_cancel.UseSelectable = true;
            this.b_cancel.Click += new System.EventHandler(this.b_cancel_Click);
            // 
            // b_save
            // 
            resources.ApplyResources(this.b_save, "b_save");
            this.b_save.Name = "b_save";
            this.tt_chgAddress.SetToolTip(this.b_save, resources.GetString("b_save.ToolTip"));
            this.b_save.UseSelectable = true;
            this.b_save.Click += new System.EventHandler(this.b_save_Click);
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
            // tt_chgAddress
            // 
            this.tt_chgAddress.StyleManager = null;
            // 
            // frmChgAddress
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.p_discover);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChgAddress";
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            this.ShowInTaskbar = false;
            this.tt_chgAddress.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.frmChgAddress_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmChgAddress_KeyDown);
            this.p_discover.ResumeLayout(false);
            this.p_discover.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_shortAddress)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TransparentPanel p_discover;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        protected internal System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumn1;
        protected internal System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumn2;
        private QuameTix.NumericBoxEx nb_shortAddress;
        protected internal MetroFramework.Components.MetroToolTip tt_chgAddress;
        private MetroFramework.Controls.MetroButton b_cancel;
        private MetroFramework.Controls.MetroButton b_save;
        private MetroFramework.Controls.MetroLabel l_oldAddress;
        private MetroFramework.Controls.MetroLabel label2;
        private MetroFramework.Controls.MetroLabel label1;
        private MetroFramework.Controls.MetroLabel label3;
        private MetroFramework.Controls.MetroCheckBox cb_disableSA;
    }
}
