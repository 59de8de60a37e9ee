namespace QuameTix.Protocols.SM
{
    /// <summary>
    /// Kind of a unit on the bus, numbered as the unit type signal reports it (1-IU ... 8-CHILLER).
    /// </summary>
    public enum SmUnitType
    {
        IU = 1,
        HE = 2,
        HT = 3,
        AHU = 4,
        ERV = 5,
        ERV_PLUS = 6,
        EHS = 7,
        CHILLER = 8,
        OU = 9
    }
}
