namespace QuameTix.Protocols.BAC
{
    /// <summary>
    /// What the discovery window does with the devices it imports.
    /// </summary>
    public enum BacnetDiscoverImportMode
    {
        ADD = 0,
        REPLACE = 1,
        ASSIGN = 2
    }
}
