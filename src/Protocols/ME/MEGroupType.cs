namespace QuameTix.Protocols.ME
{
    /// <summary>
    /// Kind of a group of a controller, in the order of the seven items of the group type list of
    /// the settings, the last one the system component. The indoor unit group goes by three
    /// names: IU, IC (as the scan names it) and AU.
    /// </summary>
    public enum MEGroupType
    {
        IU = 0,
        LC = 1,
        FU = 2,
        BU = 3,
        WH = 4,
        CEH = 5,
        SYS_COMPONENT = 6,
        IC = IU,
        AU = IU
    }
}
