namespace QuameTix.Protocols.MB
{
    /// <summary>
    /// Encoding of a Modbus register value. The value is the index of the format column of the
    /// Modbus grids and the number saved in the project file.
    /// </summary>
    public enum DataFormat
    {
        UNSIGNED = 0,
        SHORT = 1,
        SIGNED_MAGNITUDE = 2,
        FLOAT = 3,
        BITFIELD = 4
    }
}
