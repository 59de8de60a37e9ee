using System;
using System.Drawing;
using System.Windows.Forms;

using MetroFramework;
using MetroFramework.Forms;
using MetroFramework.Controls;

namespace QuameTix {
    partial class frmImportV4 {

        protected internal System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmImportV4));
            this.p_importV4 = new Panel();
            this.b_v4Projects = new MetroButton();
            this.metroLabel1 = new MetroLabel();
            this.b_browse = new MetroButton();
            this.p_projInfo = new Panel();
            this.l_desc = new MetroLabel();
            this.metroLabel9 = new MetroLabel();
            this.metroLabel11 = new MetroLabel();
            this.l_sent = new MetroLabel();
            this.metroLabel14 = new MetroLabel();
            this.l_linkboxVer = new MetroLabel();
            this.l_modified = new MetroLabel();
            this.l_mapsSupport = new MetroLabel();
            this.l_extProt = new MetroLabel();
            this.l_intProt = new MetroLabel();
            this.l_projName = new MetroLabel();
            this.metroLabel7 = new MetroLabel();
            this.metroLabel5 = new MetroLabel();
            this.metroLabel6 = new MetroLabel();
            this.metroLabel4 = new MetroLabel();
            this.metroLabel3 = new MetroLabel();
            this.metroLabel2 = new MetroLabel();
            this.b_save = new MetroButton();
            this.b_cancel = new MetroButton();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewButtonColumn1 = new DataGridViewButtonColumn();
            this.dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
            this.dataGridViewButtonColumn2 = new DataGridViewButtonColumn();
            this.p_importV4.SuspendLayout();
            this.p_projInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // p_importV4
            // 
            resources.ApplyResources(this.p_importV4, "p_importV4");
            this.p_importV4.Controls.Add(this.b_v4Projects);
            this.p_importV4.Controls.Add(this.metroLabel1);
            this.p_importV4.Controls.Add(this.b_browse);
            this.p_importV4.Controls.Add(this.p_projInfo);
            this.p_importV4.Controls.Add(this.b_save);
            this.p_importV4.Controls.Add(this.b_cancel);
            this.p_importV4.Name = "p_importV4";
            // 
            // b_v4Projects
            // 
            resources.ApplyResources(this.b_v4Projects, "b_v4Projects");
            this.b_v4Projects.BackColor = Color.FromArgb(224, 236, 224);
            this.b_v4Projects.ForeColor = Color.DimGray;
            this.b_v4Projects.Name = "b_v4Projects";
            this.b_v4Projects.UseSelectable = true;
            this.b_v4Projects.UseVisualStyleBackColor = false;
            this.b_v4Projects.Click += new EventHandler(this.b_v4Projects_Click);
            // 
            // metroLabel1
            // 
            resources.ApplyResources(this.metroLabel1, "metroLabel1");
            this.metroLabel1.FontSize = MetroLabelSize.Medium;
            this.metroLabel1.FontWeight = MetroLabelWeight.Light;
            this.metroLabel1.ForeColor = Color.Black;
            this.metroLabel1.Name = "metroLabel1";
            // 
            // b_browse
            // 
            resources.ApplyResources(this.b_browse, "b_browse");
            this.b_browse.BackColor = Color.FromArgb(224, 236, 224);
            this.b_browse.ForeColor = Color.DimGray;
            this.b_browse.Name = "b_browse";
            this.b_browse.UseSelectable = true;
            this.b_browse.UseVisualStyleBackColor = false;
            this.b_browse.Click += new EventHandler(this.b_browse_Click);
            // 
            // p_projInfo
            // 
            resources.ApplyResources(this.p_projInfo, "p_projInfo");
            this.p_projInfo.Controls.Add(this.l_desc);
            this.p_projInfo.Controls.Add(this.metroLabel9);
            this.p_projInfo.Controls.Add(this.metroLabel11);
            this.p_projInfo.Controls.Add(this.l_sent);
            this.p_projInfo.Controls.Add(this.metroLabel14);
            this.p_projInfo.Controls.Add(this.l_linkboxVer);
            this.p_projInfo.Controls.Add(this.l_modified);
            this.p_projInfo.Controls.Add(this.l_mapsSupport);
            this.p_projInfo.Controls.Add(this.l_extProt);
            this.p_projInfo.Controls.Add(this.l_intProt);
            this.p_projInfo.Controls.Add(this.l_projName);
            this.p_projInfo.Controls.Add(this.metroLabel7);
            this.p_projInfo.Controls.Add(this.metroLabel5);
            this.p_projInfo.Controls.Add(this.metroLabel6);
            this.p_projInfo.Controls.Add(this.metroLabel4);
            this.p_projInfo.Controls.Add(this.metroLabel3);
            this.p_projInfo.Controls.Add(this.metroLabel2);
            this.p_projInfo.Name = "p_projInfo";
            // 
            // l_desc
            // 
            resources.ApplyResources(this.l_desc, "l_desc");
            this.l_desc.FontSize = MetroLabelSize.Medium;
            this.l_desc.FontWeight = MetroLabelWeight.Bold;
            this.l_desc.ForeColor = Color.Black;
            this.l_desc.Name = "l_desc";
            this.l_desc.WrapToLine = true;
            // 
            // metroLabel9
            // 
            resources.ApplyResources(this.metroLabel9, "metroLabel9");
            this.metroLabel9.FontSize = MetroLabelSize.Medium;
            this.metroLabel9.FontWeight = MetroLabelWeight.Light;
            this.metroLabel9.ForeColor = Color.Black;
            this.metroLabel9.Name = "metroLabel9";
            // 
            // metroLabel11
            // 
            resources.ApplyResources(this.metroLabel11, "metroLabel11");
            this.metroLabel11.FontSize = MetroLabelSize.Medium;
            this.metroLabel11.FontWeight = MetroLabelWeight.Light;
            this.metroLabel11.ForeColor = Color.Black;
            this.metroLabel11.Name = "metroLabel11";
            // 
            // l_sent
            // 
            resources.ApplyResources(this.l_sent, "l_sent");
            this.l_sent.FontSize = MetroLabelSize.Medium;
            this.l_sent.FontWeight = MetroLabelWeight.Bold;
            this.l_sent.ForeColor = Color.Black;
            this.l_sent.Name = "l_sent";
            // 
            // metroLabel14
            // 
            resources.ApplyResources(this.metroLabel14, "metroLabel14");
            this.metroLabel14.FontSize = MetroLabelSize.Medium;
            this.metroLabel14.FontWeight = MetroLabelWeight.Light;
            this.metroLabel14.ForeColor = Color.Black;
            this.metroLabel14.Name = "metroLabel14";
            // 
            // l_linkboxVer
            // 
            resources.ApplyResources(this.l_linkboxVer, "l_linkboxVer");
            this.l_linkboxVer.FontSize = MetroLabelSize.Medium;
            this.l_linkboxVer.FontWeight = MetroLabelWeight.Bold;
            this.l_linkboxVer.ForeColor = Color.Black;
            this.l_linkboxVer.Name = "l_linkboxVer";
            // 
            // l_modified
            // 
            resources.ApplyResources(this.l_modified, "l_modified");
            this.l_modified.FontSize = MetroLabelSize.Medium;
            this.l_modified.FontWeight = MetroLabelWeight.Bold;
            this.l_modified.ForeColor = Color.Black;
            this.l_modified.Name = "l_modified";
            // 
            // l_mapsSupport
            // 
            resources.ApplyResources(this.l_mapsSupport, "l_mapsSupport");
            this.l_mapsSupport.FontSize = MetroLabelSize.Medium;
            this.l_mapsSupport.FontWeight = MetroLabelWeight.Bold;
            this.l_mapsSupport.ForeColor = Color.Black;
            this.l_mapsSupport.Name = "l_mapsSupport";
            this.l_mapsSupport.UseCustomForeColor = true;
            // 
            // l_extProt
            // 
            resources.ApplyResources(this.l_extProt, "l_extProt");
            this.l_extProt.FontSize = MetroLabelSize.Medium;
            this.l_extProt.FontWeight = MetroLabelWeight.Bold;
            this.l_extProt.ForeColor = Color.Black;
            this.l_extProt.Name = "l_extProt";
            // 
            // l_intProt
            // 
            resources.ApplyResources(this.l_intProt, "l_intProt");
            this.l_intProt.FontSize = MetroLabelSize.Medium;
            this.l_intProt.FontWeight = MetroLabelWeight.Bold;
            this.l_intProt.ForeColor = Color.Black;
            this.l_intProt.Name = "l_intProt";
            // 
            // l_projName
            // 
            resources.ApplyResources(this.l_projName, "l_projName");
            this.l_projName.FontSize = MetroLabelSize.Medium;
            this.l_projName.FontWeight = MetroLabelWeight.Bold;
            this.l_projName.ForeColor = Color.Black;
            this.l_projName.Name = "l_projName";
            this.l_projName.WrapToLine = true;
            // 
            // metroLabel7
            // 
            resources.ApplyResources(this.metroLabel7, "metroLabel7");
            this.metroLabel7.FontSize = MetroLabelSize.Medium;
            this.metroLabel7.FontWeight = MetroLabelWeight.Light;
            this.metroLabel7.ForeColor = Color.Black;
            this.metroLabel7.Name = "metroLabel7";
            // 
            // metroLabel5
            // 
            resources.ApplyResources(this.metroLabel5, "metroLabel5");
            this.metroLabel5.FontSize = MetroLabelSize.Medium;
            this.metroLabel5.FontWeight = MetroLabelWeight.Light;
            this.metroLabel5.ForeColor = Color.Black;
            this.metroLabel5.Name = "metroLabel5";
            // 
            // metroLabel6
            // 
            resources.ApplyResources(this.metroLabel6, "metroLabel6");
            this.metroLabel6.FontSize = MetroLabelSize.Medium;
            this.metroLabel6.FontWeight = MetroLabelWeight.Light;
            this.metroLabel6.ForeColor = Color.Black;
            this.metroLabel6.Name = "metroLabel6";
            // 
            // metroLabel4
            // 
            resources.ApplyResources(this.metroLabel4, "metroLabel4");
            this.metroLabel4.FontSize = MetroLabelSize.Medium;
            this.metroLabel4.FontWeight = MetroLabelWeight.Light;
            this.metroLabel4.ForeColor = Color.Black;
            this.metroLabel4.Name = "metroLabel4";
            // 
            // metroLabel3
            // 
            resources.ApplyResources(this.metroLabel3, "metroLabel3");
            this.metroLabel3.FontSize = MetroLabelSize.Medium;
            this.metroLabel3.FontWeight = MetroLabelWeight.Light;
            this.metroLabel3.ForeColor = Color.Black;
            this.metroLabel3.Name = "metroLabel3";
            // 
            // metroLabel2
            // 
            resources.ApplyResources(this.metroLabel2, "metroLabel2");
            this.metroLabel2.FontSize = MetroLabelSize.Medium;
            this.metroLabel2.FontWeight = MetroLabelWeight.Light;
            this.metroLabel2.ForeColor = Color.Black;
            this.metroLabel2.Name = "metroLabel2";
            // 
            // b_save
            // 
            resources.ApplyResources(this.b_save, "b_save");
            this.b_save.Name = "b_save";
            this.b_save.UseSelectable = true;
            this.b_save.Click += new EventHandler(this.b_save_Click);
            // 
            // b_cancel
            // 
            resources.ApplyResources(this.b_cancel, "b_cancel");
            this.b_cancel.Name = "b_cancel";
            this.b_cancel.UseSelectable = true;
            this.b_cancel.Click += new EventHandler(this.b_cancel_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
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
            this.dataGridViewButtonColumn1.FlatStyle = FlatStyle.Flat;
            resources.ApplyResources(this.dataGridViewButtonColumn1, "dataGridViewButtonColumn1");
            this.dataGridViewButtonColumn1.Name = "dataGridViewButtonColumn1";
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            // 
            // dataGridViewButtonColumn2
            // 
            this.dataGridViewButtonColumn2.FlatStyle = FlatStyle.Flat;
            resources.ApplyResources(this.dataGridViewButtonColumn2, "dataGridViewButtonColumn2");
            this.dataGridViewButtonColumn2.Name = "dataGridViewButtonColumn2";
            // 
            // frmImportV4
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.p_importV4);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmImportV4";
            this.Resizable = false;
            this.ShadowType = MetroFormShadowType.AeroShadow;
            this.ShowInTaskbar = false;
            this.KeyDown += new KeyEventHandler(this.frmImportV4_KeyDown);
            this.p_importV4.ResumeLayout(false);
            this.p_importV4.PerformLayout();
            this.p_projInfo.ResumeLayout(false);
            this.p_projInfo.PerformLayout();
            this.ResumeLayout(false);
        }

        protected internal Panel p_importV4;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        protected internal DataGridViewButtonColumn dataGridViewButtonColumn1;
        protected internal DataGridViewButtonColumn dataGridViewButtonColumn2;
        protected internal Panel p_projInfo;
        private MetroButton b_cancel;
        private MetroButton b_save;
        private MetroLabel metroLabel1;
        private MetroButton b_browse;
        private MetroLabel metroLabel4;
        private MetroLabel metroLabel3;
        private MetroLabel metroLabel2;
        private MetroLabel metroLabel7;
        private MetroLabel metroLabel5;
        private MetroLabel metroLabel6;
        private MetroLabel metroLabel14;
        private MetroLabel l_linkboxVer;
        private MetroLabel l_modified;
        private MetroLabel l_mapsSupport;
        private MetroLabel l_extProt;
        private MetroLabel l_intProt;
        private MetroLabel l_projName;
        private MetroLabel l_sent;
        private MetroLabel metroLabel9;
        private MetroLabel l_desc;
        private MetroLabel metroLabel11;
        private MetroButton b_v4Projects;
    }
}
