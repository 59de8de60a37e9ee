namespace QuameTix.Protocols.DALI.Inputs
{
    /// <summary>
    /// Status of an input device instance. The values below UNKNOWN are the two bits of the
    /// instance status: bit 0 instance error, bit 1 instance active.
    /// </summary>
    public enum DaliInstanceStatusCode
    {
        NOERROR_INACTIVE = 0,
        ERROR_INACTIVE = 1,
        NOERROR_ACTIVE = 2,
        ERROR_ACTIVE = 3,
        UNKNOWN = 4
    }
}
