namespace QuameTix.Protocols.BAC
{
    /// <summary>
    /// The medium of the BACnet client: 1 is IP, 0 is MS/TP, as saved in the project.
    /// </summary>
    public enum MediaType
    {
        MSTP = 0,
        IP = 1
    }
}
