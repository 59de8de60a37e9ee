namespace QuameTix
{
    /// <summary>
    /// A protocol changed one value of a signal: the new text of the grid cell at column ColIndex
    /// of the signal ObjIndex (or of the grid row RowIndex when the protocol knows the row).
    /// </summary>
    public class CellModificationModel
    {
        public int ColIndex { get; set; }
        public int ObjIndex { get; set; }
        public int RowIndex { get; set; } = -1;
        public string NewValue { get; set; }
    }
}
