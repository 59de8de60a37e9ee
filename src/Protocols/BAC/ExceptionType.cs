namespace QuameTix.Protocols.BAC
{
    /// <summary>
    /// The kind of a schedule exception, as written in its first configuration byte.
    /// </summary>
    public enum ExceptionType
    {
        DATE = 0,
        DATERANGE = 1,
        WEEKNDAYS = 2,
        CALENDARREF = 3
    }
}
