/*
 * Passes a popup form and a point to handlers, which may set Cancel to ask that the operation not
 * go ahead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuameTix.Forms.Controls.DatePicker
{
	public class PopupCancelEventArgs : EventArgs
	{
		private bool cancel;
		private Point location;
		private Form popup;

		public PopupCancelEventArgs (Form popup, Point location)
		{
			this.popup = popup;
			this.location = location;
			this.cancel = false;
		}

		public Form Popup {
			get { return popup; }
		}

		public Point CursorLocation {
			get { return location; }
		}

		/// <summary>
		/// Starts false from the constructor and stays false unless a handler sets it.
		/// </summary>
		public bool Cancel {
			get { return cancel; }
			set { cancel = value; }
		}
	}
}
