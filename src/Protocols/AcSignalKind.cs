namespace QuameTix.Protocols
{
    /// <summary>
    /// The kind of value a signal of an air-conditioner unit carries: it decides the object each
    /// internal protocol gives the signal (register format, BACnet type, KNX datapoint type).
    /// </summary>
    public enum AcSignalKind
    {
        SWITCH = 0,
        ALARM = 1,
        ENUM = 2,
        TEMPERATURE = 3,
        VALUE = 4
    }
}
