namespace QuameTix
{
    /// <summary>
    /// Level of a line written to the program's log by JalvirixLog.WriteError. Callers pass it as
    /// ConsoleLog.ERROR or as the literal 0.
    /// </summary>
    public enum ConsoleLog
    {
        ERROR = 0
    }
}
