namespace QuameTix.Common_classes.Models
{
    /// <summary>
    /// How the filter text is matched: as plain text or as a regular expression.
    /// </summary>
    public enum TextFilterMode
    {
        PLAIN,
        REGEX
    }
}
