namespace QuameTix.Protocols.KNX
{
    /// <summary>
    /// An encoded datapoint type: the main number in the high byte and the sub number in the low
    /// byte, with 255 in the low byte for the whole main type ("main.x"). 9.001 is 0x0901.
    /// </summary>
    public class DptObject
    {
        public int Value { get; set; }

        public DptObject()
        {
        }

        public DptObject(DptObject baseObject)
        {
            Value = baseObject.Value;
        }
    }
}
