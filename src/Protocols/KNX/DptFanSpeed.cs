namespace QuameTix.Protocols.KNX
{
    /// <summary>
    /// Datapoint type of the fan speed objects: enumerated values or a scaling percentage. The
    /// value is the index in the fan speed DPT combo.
    /// </summary>
    public enum DptFanSpeed
    {
        DPT_VALUE1 = 0,
        DPT_VALUE2 = 1
    }
}
