/*
 * Shows a fixed-size about dialog owned by the main form. Three light labels sit stacked in a
 * table, with the version in the top row. On load the dialog sets its tab order and writes the
 * software version into that top row. The close button closes the dialog, and the link opens a web
 * page.
 */
namespace QuameTix
{
    using MetroFramework;
    using MetroFramework.Controls;
    using MetroFramework.Forms;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmAbout_INLB : MetroForm
    {
        protected internal IContainer components;
        protected internal MetroButton b_close;
        protected internal MetroLabel label1;
        protected internal MetroLabel label2;
        protected internal LinkLabel linkLabel1;
        protected internal MetroLabel l_version;
        protected internal Panel panel1;
        protected internal PictureBox pb_logoJalvirix;
        protected internal TableLayoutPanel tableLayoutPanel1;

        public frmAbout_INLB()
        {
            base.Owner = (Form)Program.GetMainForm(null);
            this.InitializeComponent();
            // base.Name is assigned in InitializeComponent, so tracking has to come after it.
            JalvirixAnalytics.TrackScreen(base.Name);
        }

        private void b_close_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void frmAbout_Load(object sender, EventArgs e)
        {
            // Tab order is set only after the form is loaded, when the table and its labels are in
            // place.
            new TabOrderManager(this).SetTabOrder();
            this.l_version.Text = string.Format("Version {0}", JalvirixUtils.VersioningUtils.GetSWVersion());
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(frmAbout_INLB));
            this.panel1 = new Panel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.label1 = new MetroLabel();
            this.l_version = new MetroLabel();
            this.label2 = new MetroLabel();
            this.linkLabel1 = new LinkLabel();
            this.b_close = new MetroButton();
            this.pb_logoJalvirix = new PictureBox();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)this.pb_logoJalvirix).BeginInit();
            base.SuspendLayout();
            manager.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Controls.Add(this.linkLabel1);
            this.panel1.Controls.Add(this.b_close);
            this.panel1.Controls.Add(this.pb_logoJalvirix);
            this.panel1.Name = "panel1";
            manager.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.l_version, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            manager.ApplyResources(this.label1, "label1");
            this.label1.FontSize = MetroLabelSize.Tall;
            this.label1.FontWeight = MetroLabelWeight.Light;
            this.label1.ForeColor = Color.DimGray;
            this.label1.Name = "label1";
            manager.ApplyResources(this.l_version, "l_version");
            this.l_version.FontSize = MetroLabelSize.Tall;
            this.l_version.FontWeight = MetroLabelWeight.Light;
            this.l_version.ForeColor = Color.DimGray;
            this.l_version.Name = "l_version";
            manager.ApplyResources(this.label2, "label2");
            this.label2.FontSize = MetroLabelSize.Tall;
            this.label2.FontWeight = MetroLabelWeight.Light;
            this.label2.ForeColor = Color.DimGray;
            this.label2.Name = "label2";
            manager.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            manager.ApplyResources(this.b_close, "b_close");
            this.b_close.BackColor = Color.FromArgb(0xe0, 0xec, 0xe0);
            this.b_close.ForeColor = Color.DimGray;
            this.b_close.Name = "b_close";
            this.b_close.UseSelectable = true;
            this.b_close.UseVisualStyleBackColor = false;
            this.b_close.Click += new EventHandler(this.b_close_Click);
            this.pb_logoJalvirix.BackColor = Color.White;
            this.pb_logoJalvirix.BackgroundImage = Properties.Resources.Logo_Dalletro;
            manager.ApplyResources(this.pb_logoJalvirix, "pb_logoJalvirix");
            this.pb_logoJalvirix.Name = "pb_logoJalvirix";
            this.pb_logoJalvirix.TabStop = false;
            base.AutoScaleMode = AutoScaleMode.None;
            manager.ApplyResources(this, "$this");
            base.ControlBox = false;
            base.Controls.Add(this.panel1);
            base.Name = "frmAbout_INLB";
            base.Resizable = false;
            base.ShadowType = MetroFormShadowType.AeroShadow;
            base.ShowInTaskbar = false;
            base.SizeGripStyle = SizeGripStyle.Hide;
            base.Load += new EventHandler(this.frmAbout_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)this.pb_logoJalvirix).EndInit();
            base.ResumeLayout(false);
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Launches a fixed web address through the shell, so it opens in the default browser.
            Process.Start("https://www.shop.example/");
        }
    }
}
