namespace QuameTix.Protocols.BAC
{
    /// <summary>
    /// The medium the gateway scans for devices on.
    /// </summary>
    public enum BacnetExplorerMode
    {
        IP = 0,
        MSTP = 1
    }
}
