namespace QuameTix
{
    /// <summary>
    /// Columns every signals grid starts with: the signal number and its enabled flag.
    /// </summary>
    public enum SignalsGridViewCols
    {
        col_id = 0,
        col_signalEnable = 1
    }
}
