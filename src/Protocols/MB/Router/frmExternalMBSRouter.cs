/*
 * Holds the TCP and RTU settings controls for a router; every validated edit raises UpdateInfo so
 * the owner can read the new values, and a TCP port of 23 is turned back to 47808.
 */
using MetroFramework.Controls;
using System;
using System.Windows.Forms;

namespace QuameTix.Protocols.MB.Router
{
	public partial class frmExternalMBSRouter : Form
	{
		public bool isLoadingParams = false;

		public event EventHandler UpdateInfo;
		public NumericBoxEx nb_timeInterFrame;
		protected internal MetroLabel label8;
		public NumericBoxEx nb_devTimeout;
		protected internal MetroLabel metroLabel1;

		private void frmExternalMBSRouter_Load(object sender, EventArgs e)
		{
			TabOrderManager tomManualSelection = new TabOrderManager(this);
			tomManualSelection.SetTabOrder();

			JalvirixAnalytics.TrackScreen(this.Name);
		}
		public frmExternalMBSRouter()
		{
			// Controls are created here, so tooltips can only be attached after this call.
			InitializeComponent();
			SetCustomTooltips();
		}
		private void SetCustomTooltips()
		{
			tt_internalMBS.SetToolTip(cb_baudrate, Resources.tt_cb_baudrate);
			tt_internalMBS.SetToolTip(cb_dataType, Resources.tt_cb_dataType);
			tt_internalMBS.SetToolTip(nb_timeInterFrame, Resources.tt_nb_timeInterframe);
			tt_internalMBS.SetToolTip(nb_devTimeout, Resources.tt_nb_devTimeout);
			tt_internalMBS.SetToolTip(nb_tcpPort, Resources.tt_nb_tcpPort);
			tt_internalMBS.SetToolTip(nb_keepAlive, Resources.tt_nb_keepAlive);
		}
		/// <summary>
		/// Every settings control routes its Validated event here, so an owner must subscribe to
		/// UpdateInfo before any control is edited.
		/// </summary>
		private void control_Leave(object sender, EventArgs e)
		{
			this.UpdateInfo.Invoke(sender, e);
		}

		private void nb_tcpPort_ValueChanged(object sender, EventArgs e)
		{
			bool isPortReservedForTelnet = false;
			if (nb_tcpPort.Value == 23)
			{
				MetroFramework.MetroMessageBox.Show(this.TopLevelControl, QuameTix.Properties.Resources.message_portReserved, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				isPortReservedForTelnet = true;
			}

			if (isPortReservedForTelnet)
			{
				// Setting Value raises ValueChanged again, but 47808 is not 23, so the handler
				// stops there.
				nb_tcpPort.Value = 47808;
			}

		}
	}
}
