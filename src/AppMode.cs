namespace QuameTix
{
    /// <summary>
    /// Access level the program runs with.
    /// </summary>
    public enum AppMode
    {
        IDLE,
        SUPPORT,
        ADMIN
    }
}
