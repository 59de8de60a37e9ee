using QuameTix.Protocols.BAC;

namespace QuameTix.Protocols.ASCII
{
    /// <summary>
    /// Texts of the ASCII signal settings shown in the signals grid, and the access an ASCII
    /// signal takes from the object it is joined to.
    /// </summary>
    public static class JalvirixAscii
    {
        public static readonly string[] ReadWriteStrings = { "R", "W", "R/W" };
        public static readonly string[] AdStrings = { "Analog", "Digital" };

        public static string GetRWStringFromIndex(AsciiReadWrite rwMode)
        {
            return ReadWriteStrings[(int)rwMode];
        }

        /// <summary>
        /// READ for a text that is not one of ReadWriteStrings.
        /// </summary>
        public static AsciiReadWrite GetRWIndexFromString(string text)
        {
            int index = System.Array.IndexOf(ReadWriteStrings, text);
            return index == -1 ? AsciiReadWrite.READ : (AsciiReadWrite)index;
        }

        public static string ConvertADToString(AsciiAdMode adMode)
        {
            return AdStrings[(int)adMode];
        }

        /// <summary>
        /// ANALOG for a text that is not one of AdStrings.
        /// </summary>
        public static AsciiAdMode ConvertStringToAD(string text)
        {
            return text == AdStrings[(int)AsciiAdMode.DIGITAL] ? AsciiAdMode.DIGITAL : AsciiAdMode.ANALOG;
        }

        /// <summary>
        /// The client writes the outputs of a BACnet device and reads its inputs; values are read
        /// and written.
        /// </summary>
        public static AsciiReadWrite GetRWModeFromBACnetClient(BacnetType type)
        {
            if (JalvirixBACnet.TypeIsOutput(type))
            {
                return AsciiReadWrite.WRITE;
            }
            if (JalvirixBACnet.TypeIsInput(type))
            {
                return AsciiReadWrite.READ;
            }
            return AsciiReadWrite.READ_WRITE;
        }
    }
}
