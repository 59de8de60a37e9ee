namespace QuameTix.Protocols.MB
{
    /// <summary>
    /// Access of a Modbus slave register. The values are the ones the projects pass to
    /// InternalMbs.CreateMBSObject: 0 for read-only status values, 1 for write-only commands and
    /// 2 for registers that are both read and written.
    /// </summary>
    public enum MbsReadWrite
    {
        READ = 0,
        TRIGGER = 1,
        READWRITE = 2
    }
}
