namespace QuameTix
{
    /// <summary>
    /// Byte layouts shared by the protocols when they write their tables for the gateway.
    /// </summary>
    public static class JalvirixBinaryOps
    {
        /// <summary>
        /// Marks an external ID that is an index into the link table rather than a signal of the
        /// other protocol.
        /// </summary>
        public const byte LINK_TABLE_MARK = 0xFF;

        /// <summary>
        /// The external ID of a signal, big-endian in two bytes: 5 gives 00 05, and a global ID
        /// stored as a negative Int16 (-32768) gives 80 00. An index into the link table is sent
        /// in three bytes, LINK_TABLE_MARK then the index, so the gateway tells the two kinds
        /// apart by the node length.
        /// </summary>
        public static byte[] GetExternalIdBytes(int externalId, bool useLinkTables)
        {
            ushort id = unchecked((ushort)externalId);
            byte high = (byte)(id >> 8);
            byte low = (byte)(id & 0xFF);
            if (useLinkTables)
                return new byte[] { LINK_TABLE_MARK, high, low };
            return new byte[] { high, low };
        }
    }
}
