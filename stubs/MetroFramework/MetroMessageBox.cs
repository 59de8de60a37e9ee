// Stands in for the MetroFramework library (MetroFramework.dll): MetroMessageBox shows a Windows Forms
// message box and returns the button pressed.
using System.Windows.Forms;

namespace MetroFramework
{
    public static class MetroMessageBox
    {
        public static DialogResult Show(IWin32Window owner, string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, message, title, buttons, icon);
        }
    }
}
