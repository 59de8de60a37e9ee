namespace QuameTix.Protocols.KNX
{
    /// <summary>
    /// DPT main number groups that have a value rule. Each value is the main number itself.
    /// </summary>
    public enum DptGroup
    {
        X1 = 1,
        X2 = 2,
        X3 = 3,
        X4 = 4,
        X5 = 5,
        X6 = 6,
        X7 = 7,
        X8 = 8,
        X9 = 9,
        X12 = 12,
        X13 = 13,
        X14 = 14,
        X20 = 20
    }
}
