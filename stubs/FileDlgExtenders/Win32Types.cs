// Stands in for the FileDlgExtenders library (FileDlgExtenders.dll): the view modes of the file dialog's
// list. The callers name Win32Types without a using, so it stands in the global namespace.
public static class Win32Types
{
    public enum FolderViewMode
    {
        Default = 0,
        List = 3
    }
}
