namespace QuameTix.Protocols.KNX
{
    /// <summary>
    /// Which datapoint types the combo lists and descriptions offer. COMMON is the default value,
    /// so JalvirixKnx starts with it until a project sets another one.
    /// </summary>
    public enum DPTSpecificSelection
    {
        COMMON = 0,
        INCLUDE_23_10_11_232 = 1,
        ONLY13 = 2
    }
}
