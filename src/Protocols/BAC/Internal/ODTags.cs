namespace QuameTix.Protocols.BAC.Internal
{
    /// <summary>
    /// Tags of the BACnet router's configuration nodes. INTERNAL_CONFIG is the node of the whole
    /// internal protocol; the others are its children, in the numbering the gateway reads back.
    /// </summary>
    public enum ODTags
    {
        BAC_BACNET_DEVNAME = 1,
        BAC_BACNET_PWD = 3,
        BAC_BACNET_INSTANCE = 4,
        BAC_BACNET_IP = 5,
        BAC_BACNET_MSTP = 6,
        BAC_ROUTER = 7,
        INTERNAL_CONFIG = 3
    }
}
