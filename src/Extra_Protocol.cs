namespace QuameTix
{
    /// <summary>
    /// Optional third protocol of a project. The value is stored as a number in the project file and
    /// follows the order of the extra protocol selector.
    /// </summary>
    public enum Extra_Protocol
    {
        NONE = 0,
        MBS = 1
    }
}
