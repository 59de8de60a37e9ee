/*
 * Plain data holder pairing a random address with a short address.
 */
namespace QuameTix.Protocols.DALI.Inputs
{
    class DaliInputScanSA
    {
        public int RandomAddress { get; set; }
        public int ShortAddress { get; set; }
    }
}
