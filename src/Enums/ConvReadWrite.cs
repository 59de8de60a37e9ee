namespace QuameTix.Enums
{
    /// <summary>
    /// Direction of the values a conversion applies to.
    /// </summary>
    public enum ConvReadWrite
    {
        READ,
        WRITE,
        READWRITE
    }
}
