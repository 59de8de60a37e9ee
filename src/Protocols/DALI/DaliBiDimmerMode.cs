namespace QuameTix.Protocols.DALI
{
    /// <summary>
    /// Direction in which a binary input dims; the configuration record stores STEP_UP as 1 and
    /// any other mode as 0.
    /// </summary>
    public enum DaliBiDimmerMode
    {
        STEP_UP = 0,
        STEP_DOWN = 1
    }
}
