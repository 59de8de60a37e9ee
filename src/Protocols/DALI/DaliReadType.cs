namespace QuameTix.Protocols.DALI
{
    /// <summary>
    /// How the gateway reads a DALI signal: not at all, when the value is written, or also by
    /// polling. The value is saved in the project file.
    /// </summary>
    public enum DaliReadType
    {
        NONE = 0,
        TRIGGER = 1,
        TRIGGER_POLL = 2
    }
}
