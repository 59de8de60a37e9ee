namespace QuameTix.Protocols.MBUS.External
{
    partial class frmMbusTemplates
    {
        protected internal System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMbusTemplates));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.p_templates = new TransparentPanel();
            this.b_download = new MetroFramework.Controls.MetroButton();
            this.p_devInfo = new System.Windows.Forms.Panel();
            this.l_templateAuthor = new MetroFramework.Controls.MetroLabel();
            this.metroLabel5 = new MetroFramework.Controls.MetroLabel();
            this.l_devName = new MetroFramework.Controls.MetroLabel();
            this.l_templateManufacturer = new MetroFramework.Controls.MetroLabel();
            this.tb_devName = new MetroFramework.Controls.MetroTextBox();
            this.metroLabel2 = new MetroFramework.Controls.MetroLabel();
            this.l_emptyTable = new MetroFramework.Controls.MetroLabel();
            this.cb_importDisabled = new MetroFramework.Controls.MetroCheckBox();
            this.b_browse = new MetroFramework.Controls.MetroButton();
            this.dgv_objects = new System.Windows.Forms.DataGridView();
            this.l_exploreTemplate = new MetroFramework.Controls.MetroLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new MetroFramework.Controls.MetroLabel();
            this.b_cancel = new MetroFramework.Controls.MetroButton();
            this.b_save = new MetroFramework.Controls.MetroButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label6 = new MetroFramework.Controls.MetroLabel();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tt_mbmTemplates = new MetroFramework.Components.MetroToolTip();
            this.p_templates.SuspendLayout();
            this.p_devInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_objects)).BeginInit();
            this.SuspendLayout();
            // 
            // p_templates
            // 
            resources.ApplyResources(this.p_templates, "p_templates");
            this.p_templates.Controls.Add(this.b_download);
            this.p_templates.Controls.Add(this.p_devInfo);
            this.p_templates.Controls.Add(this.l_emptyTable);
            this.p_templates.Controls.Add(this.cb_importDisabled);
            this.p_templates.Controls.Add(this.b_browse);
            this.p_templates.Controls.Add(this.dgv_objects);
            this.p_templates.Controls.Add(this.l_exploreTemplate);
            this.p_templates.Controls.Add(this.panel1);
            this.p_templates.Controls.Add(this.label1);
            this.p_templates.Controls.Add(this.b_cancel);
            this.p_templates.Controls.Add(this.b_save);
            this.p_templates.Controls.Add(this.panel3);
            this.p_templates.Controls.Add(this.label6);
            this.p_templates.Name = "p_templates";
            this.tt_mbmTemplates.SetToolTip(this.p_templates, resources.GetString("p_templates.ToolTip"));
            // 
            // b_download
            // 
            resources.ApplyResources(this.b_download, "b_download");
            this.b_download.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_download.ForeColor = System.Drawing.Color.DimGray;
            this.b_download.Name = "b_download";
            this.tt_mbmTemplates.SetToolTip(this.b_download, resources.GetString("b_download.ToolTip"));
            this.b_download.UseSelectable = true;
            this.b_download.UseVisualStyleBackColor = false;
            this.b_download.Click += new System.EventHandler(this.b_download_Click);
            // 
            // p_devInfo
            // 
            resources.ApplyResources(this.p_devInfo, "p_devInfo");
            this.p_devInfo.Controls.Add(this.l_templateAuthor);
            this.p_devInfo.Controls.Add(this.metroLabel5);
            this.p_devInfo.Controls.Add(this.l_devName);
            this.p_devInfo.Controls.Add(this.l_templateManufacturer);
            this.p_devInfo.Controls.Add(this.tb_devName);
            this.p_devInfo.Controls.Add(this.metroLabel2);
            this.p_devInfo.Name = "p_devInfo";
            this.tt_mbmTemplates.SetToolTip(this.p_devInfo, resources.GetString("p_devInfo.ToolTip"));
            // 
            // l_templateAuthor
            // 
            resources.ApplyResources(this.l_templateAuthor, "l_templateAuthor");
            this.l_templateAuthor.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_templateAuthor.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.l_templateAuthor.ForeColor = System.Drawing.Color.Black;
            this.l_templateAuthor.Name = "l_templateAuthor";
            this.tt_mbmTemplates.SetToolTip(this.l_templateAuthor, resources.GetString("l_templateAuthor.ToolTip"));
            // 
            // metroLabel5
            // 
            resources.ApplyResources(this.metroLabel5, "metroLabel5");
            this.metroLabel5.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel5.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel5.ForeColor = System.Drawing.Color.Black;
            this.metroLabel5.Name = "metroLabel5";
            this.tt_mbmTemplates.SetToolTip(this.metroLabel5, resources.GetString("metroLabel5.ToolTip"));
            // 
            // l_devName
            // 
            resources.ApplyResources(this.l_devName, "l_devName");
            this.l_devName.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_devName.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_devName.ForeColor = System.Drawing.Color.Black;
            this.l_devName.Name = "l_devName";
            this.tt_mbmTemplates.SetToolTip(this.l_devName, resources.GetString("l_devName.ToolTip"));
            // 
            // l_templateManufacturer
            // 
            resources.ApplyResources(this.l_templateManufacturer, "l_templateManufacturer");
            this.l_templateManufacturer.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_templateManufacturer.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.l_templateManufacturer.ForeColor = System.Drawing.Color.Black;
            this.l_templateManufacturer.Name = "l_templateManufacturer";
            this.tt_mbmTemplates.SetToolTip(this.l_templateManufacturer, resources.GetString("l_templateManufacturer.ToolTip"));
            // 
            // tb_devName
            // 
            resources.ApplyResources(this.tb_devName, "tb_devName");
            // 
            // 
            // 
            this.tb_devName.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription");
            this.tb_devName.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName");
            this.tb_devName.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor")));
            this.tb_devName.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize")));
            this.tb_devName.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode")));
            this.tb_devName.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage")));
            this.tb_devName.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout")));
            this.tb_devName.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock")));
            this.tb_devName.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle")));
            this.tb_devName.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font")));
            this.tb_devName.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            this.tb_devName.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign")));
            this.tb_devName.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex")));
            this.tb_devName.CustomButton.ImageKey = resources.GetString("resource.ImageKey");
            this.tb_devName.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode")));
            this.tb_devName.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location")));
            this.tb_devName.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize")));
            this.tb_devName.CustomButton.Name = "";
            this.tb_devName.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft")));
            this.tb_devName.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size")));
            this.tb_devName.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_devName.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex")));
            this.tb_devName.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign")));
            this.tb_devName.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation")));
            this.tb_devName.CustomButton.UseSelectable = true;
            this.tb_devName.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible")));
            this.tb_devName.ForeColor = System.Drawing.Color.DimGray;
            this.tb_devName.Lines = new string[0];
            this.tb_devName.MaxLength = 32767;
            this.tb_devName.Name = "tb_devName";
            this.tb_devName.PasswordChar = '\0';
            this.tb_devName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_devName.SelectedText = "";
            this.tb_devName.SelectionLength = 0;
            this.tb_devName.SelectionStart = 0;
            this.tb_devName.ShortcutsEnabled = true;
            this.tb_devName.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_mbmTemplates.SetToolTip(this.tb_devName, resources.GetString("tb_devName.ToolTip"));
            this.tb_devName.UseSelectable = true;
            this.tb_devName.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_devName.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            // 
            // metroLabel2
            // 
            resources.ApplyResources(this.metroLabel2, "metroLabel2");
            this.metroLabel2.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel2.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel2.ForeColor = System.Drawing.Color.Black;
            this.metroLabel2.Name = "metroLabel2";
            this.tt_mbmTemplates.SetToolTip(this.metroLabel2, resources.GetString("metroLabel2.ToolTip"));
            // 
            // l_emptyTable
            // 
            resources.ApplyResources(this.l_emptyTable, "l_emptyTable");
            this.l_emptyTable.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_emptyTable.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_emptyTable.ForeColor = System.Drawing.Color.Black;
            this.l_emptyTable.Name = "l_emptyTable";
            this.tt_mbmTemplates.SetToolTip(this.l_emptyTable, resources.GetString("l_emptyTable.ToolTip"));
            // 
            // cb_importDisabled
            // 
            resources.ApplyResources(this.cb_importDisabled, "cb_importDisabled");
            this.cb_importDisabled.Checked = true;
            this.cb_importDisabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_importDisabled.Name = "cb_importDisabled";
            this.cb_importDisabled.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_mbmTemplates.SetToolTip(this.cb_importDisabled, resources.GetString("cb_importDisabled.ToolTip"));
            this.cb_importDisabled.UseSelectable = true;
            // 
            // b_browse
            // 
            resources.ApplyResources(this.b_browse, "b_browse");
            this.b_browse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_browse.ForeColor = System.Drawing.Color.DimGray;
            this.b_browse.Name = "b_browse";
            this.tt_mbmTemplates.SetToolTip(this.b_browse, resources.GetString("b_browse.ToolTip"));
            this.b_browse.UseSelectable = true;
            this.b_browse.UseVisualStyleBackColor = false;
            this.b_browse.Click += new System.EventHandler(this.b_browse_Click);
            // 
            // dgv_objects
            // 
            resources.ApplyResources(this.dgv_objects, "dgv_objects");
            this.dgv_objects.AllowUserToAddRows = false;
            this.dgv_objects.AllowUserToDeleteRows = false;
            this.dgv_objects.AllowUserToResizeRows = false;
            this.dgv_objects.BackgroundColor = System.Drawing.Color.White;
            this.dgv_objects.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgv_objects.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgv_objects.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_objects.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_objects.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_objects.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgv_objects.EnableHeadersVisualStyles = false;
            this.dgv_objects.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgv_objects.Name = "dgv_objects";
            this.dgv_objects.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_objects.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgv_objects.RowHeadersVisible = false;
            this.dgv_objects.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgv_objects.RowTemplate.Height = 25;
            this.tt_mbmTemplates.SetToolTip(this.dgv_objects, resources.GetString("dgv_objects.ToolTip"));
            this.dgv_objects.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgv_objects_CellPainting);
            this.dgv_objects.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dgv_objects_ColumnWidthChanged);
            this.dgv_objects.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dgv_objects_Scroll);
            this.dgv_objects.Paint += new System.Windows.Forms.PaintEventHandler(this.dgv_objects_Paint);
            // 
            // l_exploreTemplate
            // 
            resources.ApplyResources(this.l_exploreTemplate, "l_exploreTemplate");
            this.l_exploreTemplate.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_exploreTemplate.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_exploreTemplate.ForeColor = System.Drawing.Color.Black;
            this.l_exploreTemplate.Name = "l_exploreTemplate";
            this.tt_mbmTemplates.SetToolTip(this.l_exploreTemplate, resources.GetString("l_exploreTemplate.ToolTip"));
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.LightGray;
            this.panel1.Name = "panel1";
            this.tt_mbmTemplates.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label1.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label1.ForeColor = System.Drawing.Color.DimGray;
            this.label1.Name = "label1";
            this.tt_mbmTemplates.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // b_cancel
            // 
            resources.ApplyResources(this.b_cancel, "b_cancel");
            this.b_cancel.Name = "b_cancel";
            this.tt_mbmTemplates.SetToolTip(this.b_cancel, resources.GetString("b_cancel.ToolTip"));
            this.b_cancel.UseSelectable = true;
            this.b_cancel.Click += new System.EventHandler(this.b_cancel_Click);
            // 
            // b_save
            // 
            resources.ApplyResources(this.b_save, "b_save");
            this.b_save.Name = "b_save";
            this.tt_mbmTemplates.SetToolTip(this.b_save, resources.GetString("b_save.ToolTip"));
            this.b_save.UseSelectable = true;
            this.b_save.Click += new System.EventHandler(this.b_save_Click);
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = System.Drawing.Color.LightGray;
            this.panel3.Name = "panel3";
            this.tt_mbmTemplates.SetToolTip(this.panel3, resources.GetString("panel3.ToolTip"));
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label6.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label6.ForeColor = System.Drawing.Color.DimGray;
            this.label6.Name = "label6";
            this.tt_mbmTemplates.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // dataGridViewTextBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // tt_mbmTemplates
            // 
            this.tt_mbmTemplates.StyleManager = null;
            // 
            // frmMbusTemplates
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.p_templates);
            this.MinimizeBox = false;
            this.Name = "frmMbusTemplates";
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.tt_mbmTemplates.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.frmMBUSTemplates_Load);
            this.p_templates.ResumeLayout(false);
            this.p_templates.PerformLayout();
            this.p_devInfo.ResumeLayout(false);
            this.p_devInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_objects)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TransparentPanel p_templates;
        private MetroFramework.Controls.MetroLabel l_exploreTemplate;
        protected internal System.Windows.Forms.Panel panel1;
        private MetroFramework.Controls.MetroLabel label1;
        private MetroFramework.Controls.MetroButton b_cancel;
        private MetroFramework.Controls.MetroButton b_save;
        protected internal System.Windows.Forms.Panel panel3;
        private MetroFramework.Controls.MetroLabel label6;
        private MetroFramework.Controls.MetroButton b_browse;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        protected internal System.Windows.Forms.DataGridView dgv_objects;
        private MetroFramework.Controls.MetroTextBox tb_devName;
        private MetroFramework.Controls.MetroLabel l_devName;
        private MetroFramework.Controls.MetroCheckBox cb_importDisabled;
        private MetroFramework.Controls.MetroLabel l_templateAuthor;
        private MetroFramework.Controls.MetroLabel metroLabel5;
        private MetroFramework.Controls.MetroLabel l_templateManufacturer;
        private MetroFramework.Controls.MetroLabel metroLabel2;
        private MetroFramework.Controls.MetroLabel l_emptyTable;
        protected internal System.Windows.Forms.Panel p_devInfo;
        protected internal MetroFramework.Components.MetroToolTip tt_mbmTemplates;
        private MetroFramework.Controls.MetroButton b_download;
    }
}
