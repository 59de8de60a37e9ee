namespace QuameTix.Common_classes.Models
{
    /// <summary>
    /// What a diagnostic filter does with the matching lines: show only them, or mark them.
    /// </summary>
    public enum TextFilterType
    {
        FILTER,
        HIGHLIGHT
    }
}
