namespace QuameTix.Protocols.BAC.Internal
{
    /// <summary>
    /// Tags of the children of the BACnet router's network number node.
    /// </summary>
    public enum RouterTags
    {
        BAC_ROUTER_MSTPNET = 1,
        BAC_ROUTER_IPNET = 2
    }
}
