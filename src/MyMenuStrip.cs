using System.Windows.Forms;

namespace QuameTix
{
    /// <summary>
    /// The main window's menu strip: a click on it while the window is inactive both activates
    /// the window and opens the menu.
    /// </summary>
    public class MyMenuStrip : MenuStrip
    {
        private const int WM_MOUSEACTIVATE = 0x21;
        private const int MA_ACTIVATE = 1;

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_MOUSEACTIVATE && m.Result == (System.IntPtr)2)
                m.Result = (System.IntPtr)MA_ACTIVATE;
        }
    }
}
