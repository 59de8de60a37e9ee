namespace QuameTix.Enums
{
    /// <summary>
    /// Kind of a conversion step. The number is stored in project files, in the order of the
    /// conversion type names (FILTER, SCALE, ARITH, LOGICAL, LUT_REMAP).
    /// </summary>
    public enum ConversionType
    {
        FILTER = 0,
        SCALE = 1,
        ARITH = 2,
        LOGICAL = 3,
        LUT_REMAP = 4
    }
}
