namespace QuameTix
{
    /// <summary>
    /// Result of importing a project of the former configuration tool.
    /// </summary>
    public enum Project_Error_V4
    {
        OK,
        NOT_SUPPORTED,
        INVALID_INTERNAL,
        INVALID_EXTERNAL
    }
}
