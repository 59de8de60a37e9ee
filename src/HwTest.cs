/*
 * Describes one hardware test: a code, a description and its argument strings.
 */
namespace QuameTix
{
    public class HwTest
    {
        public string code;
        public string description;
        public string[] args;
    }
}
