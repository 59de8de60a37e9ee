namespace QuameTix
{
    /// <summary>
    /// Direction in which selected signals are moved in the signals grid.
    /// </summary>
    public enum SignalsMove
    {
        MOVE_UP,
        MOVE_DOWN
    }
}
