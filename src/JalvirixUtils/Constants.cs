namespace QuameTix.JalvirixUtils
{
    /// <summary>
    /// Values shared by the tables written for the gateway.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The highest byte value; a slot filled with it holds no value.
        /// </summary>
        public const byte BYTE_ARRAY_MAX_VALUE = 0xFF;
    }
}
