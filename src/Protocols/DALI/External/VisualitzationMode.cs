namespace QuameTix.Protocols.DALI.External
{
    /// <summary>
    /// Which scanned devices frmDiscoverDali shows: control gears, input device instances, both,
    /// or none.
    /// </summary>
    public enum VisualitzationMode
    {
        BOTH,
        ECG,
        INSTANCES,
        Hide
    }
}
