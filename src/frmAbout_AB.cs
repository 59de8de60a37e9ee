/*
 * Shows a fixed-size, borderless about dialog owned by the main form. The constructor builds the
 * controls and then records the screen with analytics. On load the dialog sets its tab order and
 * fills the version label. The close button closes the dialog, and the link opens a web page.
 */
namespace QuameTix
{
    using MetroFramework.Controls;
    using MetroFramework.Forms;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmAbout_AB : MetroForm
    {
        protected internal IContainer components;
        protected internal MetroButton b_close;
        protected internal MetroLabel l_copyright;
        protected internal MetroLabel l_name;
        protected internal LinkLabel linkLabel1;
        protected internal MetroLabel l_version;
        protected internal Panel panel1;
        protected internal PictureBox pb_logoJalvirix;

        public frmAbout_AB()
        {
            base.Owner = (Form)Program.GetMainForm(null);
            this.InitializeComponent();
            // base.Name is assigned inside InitializeComponent, so this call must stay after it to
            // report the form's name.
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
            // Tab order is set on Load, once every control created by InitializeComponent exists.
            new TabOrderManager(this).SetTabOrder();
            this.l_version.Text = string.Format("Version {0}", JalvirixUtils.VersioningUtils.GetSWVersion());
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(frmAbout_AB));
            this.panel1 = new Panel();
            this.linkLabel1 = new LinkLabel();
            this.l_name = new MetroLabel();
            this.l_copyright = new MetroLabel();
            this.l_version = new MetroLabel();
            this.pb_logoJalvirix = new PictureBox();
            this.b_close = new MetroButton();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.pb_logoJalvirix).BeginInit();
            base.SuspendLayout();
            manager.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.linkLabel1);
            this.panel1.Controls.Add(this.l_name);
            this.panel1.Controls.Add(this.l_copyright);
            this.panel1.Controls.Add(this.l_version);
            this.panel1.Controls.Add(this.pb_logoJalvirix);
            this.panel1.Controls.Add(this.b_close);
            this.panel1.Name = "panel1";
            manager.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            manager.ApplyResources(this.l_name, "l_name");
            this.l_name.ForeColor = Color.DimGray;
            this.l_name.Name = "l_name";
            manager.ApplyResources(this.l_copyright, "l_copyright");
            this.l_copyright.ForeColor = Color.DimGray;
            this.l_copyright.Name = "l_copyright";
            manager.ApplyResources(this.l_version, "l_version");
            this.l_version.ForeColor = Color.DimGray;
            this.l_version.Name = "l_version";
            this.pb_logoJalvirix.BackColor = Color.White;
            manager.ApplyResources(this.pb_logoJalvirix, "pb_logoJalvirix");
            this.pb_logoJalvirix.Name = "pb_logoJalvirix";
            this.pb_logoJalvirix.TabStop = false;
            manager.ApplyResources(this.b_close, "b_close");
            this.b_close.BackColor = Color.FromArgb(0xe0, 0xec, 0xe0);
            this.b_close.ForeColor = Color.DimGray;
            this.b_close.Name = "b_close";
            this.b_close.UseSelectable = true;
            this.b_close.Click += new EventHandler(this.b_close_Click);
            manager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.None;
            base.BackLocation = BackLocation.TopLeft;
            base.BorderStyle = MetroFormBorderStyle.None;
            base.ControlBox = false;
            base.Controls.Add(this.panel1);
            base.Name = "frmAbout_AB";
            base.Resizable = false;
            base.ShadowType = MetroFormShadowType.AeroShadow;
            base.ShowInTaskbar = false;
            base.SizeGripStyle = SizeGripStyle.Hide;
            base.Load += new EventHandler(this.frmAbout_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)this.pb_logoJalvirix).EndInit();
            base.ResumeLayout(false);
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Launches a fixed web address through the shell, which opens it in the default
            // browser.
            Process.Start("http://www.vendor.example");
        }
    }
}
