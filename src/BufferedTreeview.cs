/*
 * A TreeView that asks the native tree control for double buffering each time its window handle is
 * created.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace QuameTix
{
	/// <summary>
	/// Bufferredtreeview
	/// </summary>
	public class BufferedTreeView : TreeView
	{
		//http://stackoverflow.com/questions/195883/treeview-scrollbars-on-vista-can-go-haywire-when-adding-nodes-dynamically

		const int TVM_SETEXTENDEDSTYLE = 0x112C;
		const int TVS_EX_DOUBLEBUFFER = 0x00000004; // Must use native value

		protected override void OnHandleCreated(EventArgs e)
		{
			// The flag is passed as both mask and value, so only that extended style bit is set
			// and the others are kept; this runs before the base handler.
			NativeMethods.SendMessage(this.Handle, TVM_SETEXTENDEDSTYLE, (IntPtr)TVS_EX_DOUBLEBUFFER, (IntPtr)TVS_EX_DOUBLEBUFFER);
			base.OnHandleCreated(e);
		}

		#region NativeMethods
		private static class NativeMethods
		{
			[DllImport("user32.dll")]
			public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
		}
		#endregion

	}
}
