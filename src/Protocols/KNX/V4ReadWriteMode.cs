namespace QuameTix.Protocols.KNX
{
    /// <summary>
    /// Direction of a version 4 signal, derived from the KNX flags.
    /// </summary>
    public enum V4ReadWriteMode
    {
        READ = 0,
        WRITE = 1,
        READWRITE = 2
    }
}
