namespace QuameTix.Protocols.DALI
{
    /// <summary>
    /// What the fail signal of a control gear reports. The value is the item index of the fail
    /// signal combo of frmExternalDali and the number saved in the project file; DISABLED leaves
    /// the mode out of the configuration sent to the gateway.
    /// </summary>
    public enum DALIFailSignalMode
    {
        COMM_BALLAST = 0,
        COMM = 1,
        DISABLED = 2
    }
}
