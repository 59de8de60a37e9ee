namespace QuameTix.Protocols.KNX.External
{
    /// <summary>
    /// Layout of an exported KNX project archive: schema 20 for projects written by tool version
    /// 5.7, schema 16 for the others.
    /// </summary>
    public enum KNXProjectSchema
    {
        SCHEMA_16,
        SCHEMA_20
    }
}
