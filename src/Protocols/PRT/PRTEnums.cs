/*
 * Signal direction and the byte alignment used when laying out cyclic offsets.
 */
using QuameTix.Protocols.PRT.External;

namespace QuameTix.Protocols.PRT
{
    public enum PrtDirection
    {
        INPUT = 0,
        OUTPUT
    }

    public enum PrtOffsetMode
    {
        NOT_ALIGNMENT = 0,
        ALIGNMENT_16,
        ALIGNMENT_32
    }
}
