using FileDlgExtenders;

namespace QuameTix
{
    /// <summary>
    /// Open dialog of the project files.
    /// </summary>
    public class CustomOpenFileDialog : FileDialogControlBase
    {
    }
}
