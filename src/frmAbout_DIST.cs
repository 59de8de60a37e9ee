/*
 * Shows the edition's logo, application name, version and manufacturer name, taken from
 * JalvirixOem, in a fixed dialog that the Close button dismisses.
 */
namespace QuameTix
{
    using MetroFramework.Controls;
    using MetroFramework.Forms;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// About window of this edition (JalvirixOem.About): its logo, name, version and maker.
    /// </summary>
    public class frmAbout_DIST : MetroForm
    {
        protected internal MetroButton b_close;
        protected internal MetroLabel l_name;
        protected internal MetroLabel l_version;
        protected internal MetroLabel l_copyright;
        protected internal PictureBox pb_logoJalvirix;

        public frmAbout_DIST()
        {
            this.InitializeComponent();
            // Tracking comes after InitializeComponent, because that is where Name is set.
            JalvirixAnalytics.TrackScreen(base.Name);
        }

        private void b_close_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void frmAbout_Load(object sender, EventArgs e)
        {
            new TabOrderManager(this).SetTabOrder();
            // Only the version is filled in at load. The other texts are set in
            // InitializeComponent.
            this.l_version.Text = string.Format("Version {0}", JalvirixUtils.VersioningUtils.GetSWVersion());
        }

        private void InitializeComponent()
        {
            this.pb_logoJalvirix = new PictureBox();
            this.l_name = new MetroLabel();
            this.l_version = new MetroLabel();
            this.l_copyright = new MetroLabel();
            this.b_close = new MetroButton();
            base.SuspendLayout();
            this.pb_logoJalvirix.BackColor = Color.White;
            this.pb_logoJalvirix.BackgroundImage = JalvirixOem.GetLogo;
            this.pb_logoJalvirix.BackgroundImageLayout = ImageLayout.Zoom;
            this.pb_logoJalvirix.Location = new Point(20, 30);
            this.pb_logoJalvirix.Name = "pb_logoJalvirix";
            this.pb_logoJalvirix.Size = JalvirixOem.GetLogoSize;
            this.pb_logoJalvirix.TabStop = false;
            this.l_name.AutoSize = true;
            this.l_name.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.l_name.Location = new Point(20, 90);
            this.l_name.Name = "l_name";
            this.l_name.Text = JalvirixOem.ApplicationName;
            this.l_version.AutoSize = true;
            this.l_version.Location = new Point(20, 120);
            this.l_version.Name = "l_version";
            this.l_copyright.AutoSize = true;
            this.l_copyright.Location = new Point(20, 145);
            this.l_copyright.Name = "l_copyright";
            this.l_copyright.Text = JalvirixOem.GetManufacturerName((int)JalvirixOem.Code);
            this.b_close.Location = new Point(230, 180);
            this.b_close.Name = "b_close";
            this.b_close.Size = new Size(90, 28);
            this.b_close.Text = "Close";
            this.b_close.UseSelectable = true;
            this.b_close.Click += new EventHandler(this.b_close_Click);
            base.ClientSize = new Size(340, 225);
            base.ControlBox = false;
            base.Controls.Add(this.pb_logoJalvirix);
            base.Controls.Add(this.l_name);
            base.Controls.Add(this.l_version);
            base.Controls.Add(this.l_copyright);
            base.Controls.Add(this.b_close);
            base.Name = "frmAbout_DIST";
            base.Resizable = false;
            base.ShowInTaskbar = false;
            base.Load += new EventHandler(this.frmAbout_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
