namespace QuameTix.Protocols.MB
{
    /// <summary>
    /// How the register addresses of a Modbus slave map are given. The value is the index of the
    /// address mode combo of frmInternalMBS and the number saved in the project file.
    /// </summary>
    public enum MBSAddressMode
    {
        FIXED = 0,
        CUSTOM = 1,
        V4_COMP = 2,
        DECIMAL = 3
    }
}
