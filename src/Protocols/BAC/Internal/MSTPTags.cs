namespace QuameTix.Protocols.BAC.Internal
{
    /// <summary>
    /// Tags of the children of the BACnet MS/TP configuration node.
    /// </summary>
    public enum MSTPTags
    {
        BAC_BACNET_MSTP_MASTERSLIMIT = 1,
        BAC_BACNET_MSTP_MAXFRAMES = 2,
        BAC_BACNET_MSTP_MAC_ADDRESS = 3,
        BAC_BACNET_MSTP_BAUDRATE = 4
    }
}
