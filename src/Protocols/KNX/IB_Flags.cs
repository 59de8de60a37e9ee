namespace QuameTix.Protocols.KNX
{
    /// <summary>
    /// KNX communication flags as shown in the flag columns: Update, Transmit, Write and Read.
    /// </summary>
    public enum IB_Flags
    {
        U,
        T,
        W,
        R
    }
}
