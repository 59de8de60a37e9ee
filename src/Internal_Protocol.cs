namespace QuameTix
{
    /// <summary>
    /// The protocol on the gateway's internal (building system) side of a project.
    /// </summary>
    public enum Internal_Protocol
    {
        NOT_DEFINED = -1,
        BACNET = 0,
        KNX = 1,
        MBS = 2,
        ASCII = 3,
        KNX_HVAC = 4,
        BACNETROUTER = 5
    }
}
