namespace QuameTix
{
    /// <summary>
    /// Board identifiers a gateway reports in its discovery answer (pcbID).
    /// </summary>
    public enum PcbID
    {
        LITE = 80
    }
}
