namespace QuameTix.Protocols.KNX
{
    /// <summary>
    /// Datapoint type of the vane position objects: enumerated values or a scaling percentage.
    /// The value is the index in the vane position DPT combo.
    /// </summary>
    public enum DptVanePosition
    {
        DPT_VALUE1 = 0,
        DPT_SCALING = 1
    }
}
