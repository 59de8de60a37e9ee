namespace QuameTix.Common
{
    /// <summary>
    /// Numbering asked of the auto-enumeration dialog: first value, step, highest allowed value and
    /// how many objects are numbered. A cancelled dialog answers -1 as start and step.
    /// </summary>
    public class AutoEnumStruct
    {
        public int StartIndex { get; set; }
        public int Increment { get; set; }
        public int MaxValue { get; set; }
        public int ObjectCount { get; set; }
    }
}
