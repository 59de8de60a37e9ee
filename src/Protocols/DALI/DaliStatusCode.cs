namespace QuameTix.Protocols.DALI
{
    /// <summary>
    /// Status of a control gear. The values below NOT_AVAILABLE are the two failure bits of the
    /// DALI status byte: bit 0 control gear (ballast) failure, bit 1 lamp failure.
    /// </summary>
    public enum DaliStatusCode
    {
        OK = 0,
        BALLAST_FAIL = 1,
        LAMP_FAIL = 2,
        ALL_FAIL = 3,
        NOT_AVAILABLE = 4
    }
}
