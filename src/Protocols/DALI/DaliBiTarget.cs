namespace QuameTix.Protocols.DALI
{
    /// <summary>
    /// What a binary input commands: the whole port, its GroupIndex or its ShortAddress.
    /// </summary>
    public enum DaliBiTarget
    {
        BDCAST = 0,
        GROUP = 1,
        SHORT_ADDRESS = 2
    }
}
