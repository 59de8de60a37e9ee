// Stands in for the FileDlgExtenders library (FileDlgExtenders.dll): the base of a control that extends the
// Windows open file dialog; it sets up the dialog from its properties and shows it.
using System.Windows.Forms;

namespace FileDlgExtenders
{
    public class FileDialogControlBase : UserControl
    {
        private readonly OpenFileDialog msDialog = new OpenFileDialog();

        public OpenFileDialog MSDialog => msDialog;

        public string FileDlgCaption { get; set; } = string.Empty;

        public string FileDlgFilter { get; set; } = string.Empty;

        public int FileDlgFilterIndex { get; set; } = 1;

        public string FileDlgInitialDirectory { get; set; } = string.Empty;

        public Win32Types.FolderViewMode FileDlgDefaultViewMode { get; set; }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            msDialog.Title = FileDlgCaption;
            msDialog.Filter = FileDlgFilter;
            msDialog.FilterIndex = FileDlgFilterIndex;
            msDialog.InitialDirectory = FileDlgInitialDirectory;
            return msDialog.ShowDialog(owner);
        }
    }
}
