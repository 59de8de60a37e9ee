namespace QuameTix.Protocols.BAC.Internal
{
    /// <summary>
    /// Tags of the children of the BACnet/IP configuration node.
    /// </summary>
    public enum IpTags
    {
        BAC_BACNET_IP_UDP_PORT = 1,
        BAC_BACNET_IP_BBMD_BYTE = 5,
        BAC_BACNET_IP_BDTTABLE = 6
    }
}
