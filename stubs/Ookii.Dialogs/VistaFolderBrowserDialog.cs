// Stands in for the Ookii.Dialogs library (Ookii.Dialogs.dll): VistaFolderBrowserDialog lets the user
// pick a folder through the Windows Forms FolderBrowserDialog and returns the folder picked.
using System.ComponentModel;
using System.Windows.Forms;

namespace Ookii.Dialogs
{
    public class VistaFolderBrowserDialog : Component
    {
        public string SelectedPath { get; set; } = string.Empty;

        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = SelectedPath;
                DialogResult result = dialog.ShowDialog(owner);
                if (result == DialogResult.OK)
                    SelectedPath = dialog.SelectedPath;
                return result;
            }
        }
    }
}
