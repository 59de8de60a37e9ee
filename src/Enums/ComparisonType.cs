namespace QuameTix.Enums
{
    /// <summary>
    /// Comparison of a logical conversion, in the order of the comparison selector.
    /// </summary>
    public enum ComparisonType
    {
        EQUAL,
        DIFFERENT,
        LESS_THAN,
        GREATER,
        INRANGE,
        OUTRANGE
    }
}
