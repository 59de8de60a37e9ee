namespace QuameTix.Protocols.DALI
{
    /// <summary>
    /// DALI fade time code (0 to 15), in seconds; the value is the item index of the fade time
    /// combo of frmExternalDali.
    /// </summary>
    public enum DaliEcgFadeTime
    {
        EXTENDED = 0,
        S_0_7 = 1,
        S_1_0 = 2,
        S_1_4 = 3,
        S_2_0 = 4,
        S_2_5 = 5,
        S_3_6 = 6,
        S_5_1 = 7,
        S_7_2 = 8,
        S_10_2 = 9,
        S_14_4 = 10,
        S_20_4 = 11,
        S_28_8 = 12,
        S_40_7 = 13,
        S_57_6 = 14,
        S_81_5 = 15
    }
}
