namespace QuameTix
{
    /// <summary>
    /// What happened in a logged action: the program's log writes it beside the action type.
    /// </summary>
    public enum ActionKind
    {
        Undefined,
        Open,
        Close,
        Send,
        Receive,
        Fail,
        Warning
    }
}
