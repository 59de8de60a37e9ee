namespace QuameTix.Protocols.DALI
{
    /// <summary>
    /// What a binary input switches on: its Level or its Scene.
    /// </summary>
    public enum DaliBiSwitchMode
    {
        LEVEL = 0,
        SCENE = 1
    }
}
