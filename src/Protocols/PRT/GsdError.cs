namespace QuameTix.Protocols.PRT
{
    /// <summary>
    /// Result of GsdCreator.GenerateGSDFile.
    /// </summary>
    public enum GsdError
    {
        NO_ERROR = 0,
        MISSING_PARAMS
    }
}
