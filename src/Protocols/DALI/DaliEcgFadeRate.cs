namespace QuameTix.Protocols.DALI
{
    /// <summary>
    /// DALI fade rate, in steps a second; the value is the item index of the fade rate combo of
    /// frmExternalDali, one less than the DALI code (1 to 15).
    /// </summary>
    public enum DaliEcgFadeRate
    {
        STEPS_358 = 0,
        STEPS_253 = 1,
        STEPS_179 = 2,
        STEPS_127 = 3,
        STEPS_89_4 = 4,
        STEPS_63_3 = 5,
        STEPS_44_7 = 6,
        STEPS_31_6 = 7,
        STEPS_22_4 = 8,
        STEPS_15_8 = 9,
        STEPS_11_2 = 10,
        STEPS_7_9 = 11,
        STEPS_5_6 = 12,
        STEPS_4_0 = 13,
        STEPS_2_8 = 14
    }
}
