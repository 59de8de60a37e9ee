/*
 * Hands the closed popup form to handlers through a read-only property.
 */
using System;
using System.Windows.Forms;

namespace QuameTix.Forms.Controls.DatePicker
{
	public class PopupClosedEventArgs : EventArgs
	{
		private Form popup;

		public Form Popup {
			get { return popup; }
		}

		public PopupClosedEventArgs (Form popup)
		{
			this.popup = popup;
		}
	}
}
