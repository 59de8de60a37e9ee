namespace QuameTix
{
    /// <summary>
    /// Result of checking a signal row. The values grow with severity, and callers keep the larger
    /// one when two checks are combined.
    /// </summary>
    public enum RowValidation
    {
        OK = 0,
        WARNING = 1,
        WARNING_WITH_OPTIONS = 2,
        ERROR_FORMAT = 3,
        ERROR_COMPATIBILITY = 4,
        ERROR = 5
    }
}
