namespace QuameTix.Protocols.ASCII
{
    /// <summary>
    /// Access of an ASCII signal from the ASCII client: read only, write only, or both.
    /// </summary>
    public enum AsciiReadWrite
    {
        READ = 0,
        WRITE = 1,
        READ_WRITE = 2
    }
}
