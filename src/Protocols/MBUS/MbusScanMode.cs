namespace QuameTix.Protocols.MBUS
{
    /// <summary>
    /// How the gateway looks for meters on the bus: by primary address (a range of addresses),
    /// by secondary address (identifier, manufacturer, version and medium), or one test address.
    /// </summary>
    public enum MbusScanMode
    {
        PRIMARY = 0,
        SECONDARY = 1,
        TEST = 2
    }
}
