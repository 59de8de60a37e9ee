/*
 * Outcome codes for project parsing: success, a missing file, invalid content, or an uncompress
 * failure.
 */
namespace QuameTix.Protocols.KNX.External
{
    public enum Knx_Project_Parser_Error
    {
        OK,
        FILE_NOT_FOUND,
        INVALID,
        UNCOMPRESS_FILE
    }
}
