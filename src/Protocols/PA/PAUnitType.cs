namespace QuameTix.Protocols.PA
{
    /// <summary>
    /// The kind of an indoor unit, as a scan reports it in TYPE[...]: an air conditioner, or a
    /// heat recovery ventilator.
    /// </summary>
    public enum PAUnitType
    {
        IU = 0,
        ERV = 1
    }
}
