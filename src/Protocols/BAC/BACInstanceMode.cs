namespace QuameTix.Protocols.BAC
{
    /// <summary>
    /// How object instances are given: fixed by the project, or set by the user. The values are
    /// the item indexes of the instance mode combo box; a project without the setting reads 0.
    /// </summary>
    public enum BACInstanceMode
    {
        FIXED = 0,
        CUSTOM = 1
    }
}
