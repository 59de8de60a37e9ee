namespace QuameTix.Common_classes.Models
{
    /// <summary>
    /// Diagnostic window that a communication log line comes from.
    /// </summary>
    public enum LogType
    {
        INTERNAL,
        EXTERNAL,
        CONSOLE
    }
}
