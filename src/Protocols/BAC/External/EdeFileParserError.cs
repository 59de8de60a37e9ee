namespace QuameTix.Protocols.BAC.External
{
    /// <summary>
    /// Result of importing a device from an EDE file.
    /// </summary>
    public enum EdeFileParserError
    {
        OK = 0,
        CANCEL = 1,
        FILE_NOT_VALID = 2,
        IMPORT_DEVICE = 3,
        IMPORT_OBJECT = 4,
        HANDLER_OBJECT = 5
    }
}
