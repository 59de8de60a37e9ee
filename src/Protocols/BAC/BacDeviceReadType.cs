namespace QuameTix.Protocols.BAC
{
    /// <summary>
    /// How the gateway reads a field device; the values are the item indexes of the read type
    /// combo box.
    /// </summary>
    public enum BacDeviceReadType
    {
        COV = 1,
        CONV_UNCONF = 2
    }
}
