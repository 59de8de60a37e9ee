namespace QuameTix.Protocols.MBUS
{
    /// <summary>
    /// Kind of an M-Bus signal: the bus-wide and per-meter status signals, or a meter register
    /// (MEASURE); the value is the number of the older project files and the one saved in the
    /// project file.
    /// </summary>
    public enum MbusCode
    {
        COMM_ERR = 0,
        FORCE_BUS_READ = 1,
        CONT_POLLING = 2,
        BUS_ACTIVITY = 3,
        DEV_FORCE_READ = 4,
        DEV_STATUS = 5,
        MEASURE = 6
    }
}
