namespace QuameTix.Enums
{
    /// <summary>
    /// Direction of a conversion string: ">" internal to external, "&lt;" external to internal,
    /// ">/&lt;" both ways and "&lt;/>" both ways inverted.
    /// </summary>
    public enum DirectionType
    {
        INT_TO_EXT,
        EXT_TO_INT,
        BIDIRECTIONAL,
        BIDIRECTIONAL_INV
    }
}
