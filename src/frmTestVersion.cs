using QuameTix.JalvirixUtils;
using MetroFramework.Forms;
using System;
using System.Windows.Forms;

namespace QuameTix
{
    /// <summary>
    /// Class frmTestVersion.
    /// </summary>
    /// <seealso cref="System.Windows.Forms.Form" />
    public partial class frmTestVersion : MetroForm
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="frmTestVersion"/> class.
        /// </summary>
        public frmTestVersion()
        {
            this.Owner = Program.GetMainForm(null);
            InitializeComponent();
            JalvirixAnalytics.TrackScreen(this.Name);
        }


        /// <summary>
        /// Handles the Click event of the b_close control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void b_close_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Handles the Load event of the frmTestVersion control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void frmTestVersion_Load(object sender, EventArgs e)
        {
            TabOrderManager tom = new TabOrderManager(this);
            tom.SetTabOrder();
            l_version.Text = String.Format("Test Version {0}", VersioningUtils.GetSWVersion());
            // The resource string is a format string, and {0} receives the application name.
            l_warnTestVersion.Text = String.Format(Properties.Resources.warning_testMessage, JalvirixOem.ApplicationName);
            l_warnUpdate.Text = Properties.Resources.warning_updateMessage;

            // The picture box takes its size from the logo so that the logo fits it exactly.
            pb_logoJalvirix.Size = JalvirixOem.GetLogoSize;
            pb_logoJalvirix.BackgroundImage = JalvirixOem.GetLogo;

            linkLabel1.Text = JalvirixOem.NewsURL;
            linkLabel1.LinkColor = JalvirixOem.CorporativeColor;

        }
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Process.Start hands the URL to the shell, which opens it with the default handler.
            // It is the same NewsURL shown as the link text on load.
            System.Diagnostics.Process.Start(JalvirixOem.NewsURL);
        }
    }
}
