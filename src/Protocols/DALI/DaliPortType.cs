namespace QuameTix.Protocols.DALI
{
    /// <summary>
    /// The DALI channel of the gateway. A port's ChannelID is cast to this type, and the value is
    /// the item index of the channel selector of frmDiscoverDali.
    /// </summary>
    public enum DaliPortType
    {
        A = 0,
        B = 1
    }
}
