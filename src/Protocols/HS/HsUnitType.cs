namespace QuameTix.Protocols.HS
{
    /// <summary>
    /// The kind of a unit of the bus, as a scan reports it in MODEL[...]: an indoor unit, or an
    /// outdoor unit (which the units table does not take).
    /// </summary>
    public enum HsUnitType
    {
        IU = 0,
        OU = 1
    }
}
