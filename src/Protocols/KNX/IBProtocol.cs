namespace QuameTix.Protocols.KNX
{
    /// <summary>
    /// Prefixes of the internal protocols that take KNX group addresses from an import: BACnet
    /// server and Modbus slave.
    /// </summary>
    public enum IBProtocol
    {
        BS,
        MS
    }
}
