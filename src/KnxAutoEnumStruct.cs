namespace QuameTix
{
    /// <summary>
    /// Numbering of KNX group addresses asked of the KNX auto-enumeration dialog: first address (as
    /// its 16-bit value), step, and the address level (1 to 3) that is counted. A cancelled dialog
    /// answers -1 as start and step.
    /// </summary>
    public class KnxAutoEnumStruct
    {
        public int StartAddress { get; set; }
        public int Increment { get; set; }
        public int Level { get; set; }
    }
}
