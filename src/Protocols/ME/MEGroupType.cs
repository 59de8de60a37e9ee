namespace QuameTix.Protocols.ME
{
    /// <summary>
    /// Kind of a group of a controller, in the order of the group type list of the settings; the
    /// scan names an indoor unit group IC.
    /// </summary>
    public enum MEGroupType
    {
        IU = 0,
        LC = 1,
        FU = 2,
        AU = 3,
        BU = 4,
        WH = 5,
        CEH = 6,
        SYS_COMPONENT = 7,
        IC = IU
    }
}
