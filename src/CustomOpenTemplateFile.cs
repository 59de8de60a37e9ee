using FileDlgExtenders;

namespace QuameTix
{
    /// <summary>
    /// Open dialog of the device templates; Extension is the template file's extension, added to a name
    /// typed without one.
    /// </summary>
    public class CustomOpenTemplateFile : FileDialogControlBase
    {
        public string Extension
        {
            get => MSDialog.DefaultExt;
            set => MSDialog.DefaultExt = value;
        }
    }
}
