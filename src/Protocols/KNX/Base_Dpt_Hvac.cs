namespace QuameTix.Protocols.KNX
{
    /// <summary>
    /// Base datapoint type of the operating mode objects. The value is the index in the base DPT
    /// combo of the KNX HVAC page: 20.102 HVAC mode, 5.x enumerated, and the legacy 5.x list.
    /// </summary>
    public enum Base_Dpt_Hvac
    {
        DPT_20102 = 0,
        DPT_5X = 1,
        DPT_5X_LEG_ME = 2
    }
}
