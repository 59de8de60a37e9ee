namespace QuameTix.Protocols.SM
{
    /// <summary>
    /// Room temperature sensor of an EHS unit; other units have none (NA).
    /// </summary>
    public enum SmTempSensor
    {
        NA = 0,
        DISABLED = 1,
        ENABLED = 2
    }
}
