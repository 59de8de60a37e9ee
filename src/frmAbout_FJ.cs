/*
 * Shows a fixed-size about dialog owned by the main form, with a background image and logo. Its
 * label texts come from the form's resources, apart from the version line. On load the dialog sets
 * its tab order and fills the version label from the software version. The close button is the
 * only action.
 */
namespace QuameTix
{
    using MetroFramework;
    using MetroFramework.Controls;
    using MetroFramework.Forms;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmAbout_FJ : MetroForm
    {
        protected internal IContainer components;
        private MetroButton b_close;
        private MetroLabel label1;
        private MetroLabel label2;
        private MetroLabel label3;
        protected internal Label label5;
        private MetroLabel l_version;
        protected internal Panel panel1;
        protected internal PictureBox pb_logoJalvirix;

        public frmAbout_FJ()
        {
            base.Owner = (Form)Program.GetMainForm(null);
            this.InitializeComponent();
            // Tracking must follow InitializeComponent, which is where base.Name is assigned.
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
            new TabOrderManager(this).SetTabOrder();
            // Overwrites the resource-supplied label text with the version read at run time.
            this.l_version.Text = string.Format("Version {0}", JalvirixUtils.VersioningUtils.GetSWVersion());
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(frmAbout_FJ));
            this.panel1 = new Panel();
            this.label5 = new Label();
            this.label3 = new MetroLabel();
            this.label2 = new MetroLabel();
            this.b_close = new MetroButton();
            this.label1 = new MetroLabel();
            this.l_version = new MetroLabel();
            this.pb_logoJalvirix = new PictureBox();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.pb_logoJalvirix).BeginInit();
            base.SuspendLayout();
            manager.ApplyResources(this.panel1, "panel1");
            this.panel1.BackgroundImage = Properties.Resources.FJ_AC_background_black;
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.b_close);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.l_version);
            this.panel1.Controls.Add(this.pb_logoJalvirix);
            this.panel1.Name = "panel1";
            manager.ApplyResources(this.label5, "label5");
            this.label5.BackColor = Color.Black;
            this.label5.ForeColor = Color.White;
            this.label5.Name = "label5";
            manager.ApplyResources(this.label3, "label3");
            this.label3.BackColor = Color.Transparent;
            this.label3.FontSize = MetroLabelSize.Medium;
            this.label3.FontWeight = MetroLabelWeight.Light;
            this.label3.ForeColor = Color.Black;
            this.label3.Name = "label3";
            this.label3.UseCustomBackColor = true;
            manager.ApplyResources(this.label2, "label2");
            this.label2.BackColor = Color.Transparent;
            this.label2.FontSize = MetroLabelSize.Medium;
            this.label2.FontWeight = MetroLabelWeight.Light;
            this.label2.ForeColor = Color.Black;
            this.label2.Name = "label2";
            this.label2.UseCustomBackColor = true;
            manager.ApplyResources(this.b_close, "b_close");
            this.b_close.BackColor = Color.FromArgb(0xe0, 0xec, 0xe0);
            this.b_close.ForeColor = Color.DimGray;
            this.b_close.Name = "b_close";
            this.b_close.UseSelectable = true;
            this.b_close.UseVisualStyleBackColor = false;
            this.b_close.Click += new EventHandler(this.b_close_Click);
            manager.ApplyResources(this.label1, "label1");
            this.label1.BackColor = Color.Transparent;
            this.label1.FontSize = MetroLabelSize.Medium;
            this.label1.FontWeight = MetroLabelWeight.Light;
            this.label1.ForeColor = Color.Black;
            this.label1.Name = "label1";
            this.label1.UseCustomBackColor = true;
            manager.ApplyResources(this.l_version, "l_version");
            this.l_version.BackColor = Color.Transparent;
            this.l_version.FontSize = MetroLabelSize.Medium;
            this.l_version.FontWeight = MetroLabelWeight.Light;
            this.l_version.ForeColor = Color.Black;
            this.l_version.Name = "l_version";
            this.l_version.UseCustomBackColor = true;
            manager.ApplyResources(this.pb_logoJalvirix, "pb_logoJalvirix");
            this.pb_logoJalvirix.BackColor = Color.Transparent;
            this.pb_logoJalvirix.BackgroundImage = Properties.Resources.Logo_airstage;
            this.pb_logoJalvirix.Name = "pb_logoJalvirix";
            this.pb_logoJalvirix.TabStop = false;
            manager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.None;
            base.ControlBox = false;
            base.Controls.Add(this.panel1);
            base.Name = "frmAbout_FJ";
            base.Resizable = false;
            base.ShadowType = MetroFormShadowType.AeroShadow;
            base.ShowInTaskbar = false;
            base.SizeGripStyle = SizeGripStyle.Hide;
            base.Load += new EventHandler(this.frmAbout_Load);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)this.pb_logoJalvirix).EndInit();
            base.ResumeLayout(false);
        }
    }
}
