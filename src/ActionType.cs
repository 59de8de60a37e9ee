namespace QuameTix
{
    /// <summary>
    /// The part of the program a logged action belongs to.
    /// </summary>
    public enum ActionType
    {
        Application,
        Communication,
        Firmware,
        Project,
        Zip
    }
}
