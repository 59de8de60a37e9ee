namespace QuameTix
{
    /// <summary>
    /// Layout of one signals grid column as stored in the Columns node of a project file: whether
    /// it shows in the signals and the diagnostic views, and its width.
    /// </summary>
    public class XmlColumn
    {
        public string colName;
        public bool signalsEnabled;
        public bool diagnosticEnabled;
        public int Width;
    }
}
