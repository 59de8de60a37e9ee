namespace QuameTix.Protocols.MBUS
{
    /// <summary>
    /// Why a meter template could not be used: its file could not be read (LOAD), it was made
    /// for another internal protocol (PROTOCOL), or it holds no signals (EMPTY).
    /// </summary>
    public enum MbusTemplateError
    {
        OK = 0,
        LOAD = 1,
        PROTOCOL = 2,
        EMPTY = 3
    }
}
