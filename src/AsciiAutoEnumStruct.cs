namespace QuameTix
{
    /// <summary>
    /// Numbering of the ASCII strings of the selected signals: first number and step.
    /// </summary>
    public class AsciiAutoEnumStruct
    {
        public int StartIndex { get; set; }
        public int Increment { get; set; }
    }
}
