namespace QuameTix.Common_classes.Models
{
    /// <summary>
    /// Filter of a diagnostic list. A value type, so a list starts with the filter off.
    /// </summary>
    public struct DiagnosticFilter
    {
        public bool enabled;
        public TextFilterType filterType;
        public TextFilterMode textMode;
        public string filterText;
    }
}
