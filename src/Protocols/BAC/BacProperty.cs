namespace QuameTix.Protocols.BAC
{
    /// <summary>
    /// BACnet property identifiers asked of a device, valued by their BACnet numbers.
    /// </summary>
    public enum BacProperty
    {
        OBJECT_NAME = 77
    }
}
