namespace QuameTix.Protocols.BAC
{
    /// <summary>
    /// The calendar item a time value is shown under. A time value keeps it and its copies share
    /// it.
    /// </summary>
    public class CalendarItem
    {
    }
}
