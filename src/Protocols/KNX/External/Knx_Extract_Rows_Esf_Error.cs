/*
 * Outcome codes for row extraction: success, a missing file, or a failing line.
 */
namespace QuameTix.Protocols.KNX.External
{
    public enum Knx_Extract_Rows_Esf_Error
    {
        OK,
        FILE_NOT_FOUND,
        LINE_FAIL
    }
}
