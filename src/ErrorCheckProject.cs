namespace QuameTix
{
    /// <summary>
    /// Result of checking a project before it is sent to a gateway.
    /// </summary>
    public enum ErrorCheckProject
    {
        NO_ERROR,
        GENERAL,
        SIGNAL,
        NO_SIGNALS,
        LICENSE
    }
}
