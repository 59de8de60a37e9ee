namespace QuameTix
{
    /// <summary>
    /// Result of opening a project file.
    /// </summary>
    public enum Project_Error
    {
        OK,
        INVALID_PROJECT,
        VERSION,
        OEM_REJECT,
        NOT_RELEASE
    }
}
