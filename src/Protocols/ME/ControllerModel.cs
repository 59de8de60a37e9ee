namespace QuameTix.Protocols.ME
{
    /// <summary>
    /// Model of a central controller, in the order of the settings list.
    /// </summary>
    public enum ControllerModel
    {
        AE_200 = 0,
        EB_50GU = 1,
        FCGAY12 = 2
    }
}
