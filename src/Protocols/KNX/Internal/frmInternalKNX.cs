using MetroFramework;
using MetroFramework.Controls;
using System;
using System.Windows.Forms;

namespace QuameTix.Protocols.KNX.Internal
{
    /// <summary>
    /// Page of the KNX settings of a project: the physical address of the gateway and whether group
    /// addresses may use the main groups 16..31.
    /// </summary>
    public partial class frmInternalKNX : Form
    {
        /// <summary>
        /// Raised with the edited control as sender once its value is accepted.
        /// </summary>
        public event EventHandler UpdateInfo;

        public frmInternalKNX()
        {
            InitializeComponent();
        }

        private void frmInternalKNX_Load(object sender, EventArgs e)
        {
            TabOrderManager tabOrderManager = new TabOrderManager(this);
            tabOrderManager.SetTabOrder();

            JalvirixAnalytics.TrackScreen(Name);
        }

        private void UpdateFormInfo(object sender, EventArgs e)
        {
            UpdateInfo?.Invoke(sender, e);
        }

        /// <summary>
        /// Cancelling keeps focus in the address box, so UpdateInfo is raised only for a valid
        /// address.
        /// </summary>
        private void tb_physicalAddress_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string msg_error;
            if (!JalvirixKnx.IsValidKNXPhysicalAddress(((MetroTextBox)sender).Text, out msg_error))
            {
                MetroMessageBox.Show(Application.OpenForms[0], msg_error, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
            }
        }
    }
}
