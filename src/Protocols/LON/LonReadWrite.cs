namespace QuameTix.Protocols.LON
{
    /// <summary>
    /// Access of the gateway to a network variable: it reads the output variables of a device
    /// (nvo) and writes its input variables (nvi).
    /// </summary>
    public enum LonReadWrite
    {
        READ = 0,
        WRITE = 1
    }
}
