using System.Windows.Forms;

namespace QuameTix
{
    /// <summary>
    /// A column of DataGridViewCheckAndTextCell: a check box with its label in each row.
    /// </summary>
    public class DataGridViewCheckAndTextColumn : DataGridViewCheckBoxColumn
    {
        public DataGridViewCheckAndTextColumn()
        {
            CellTemplate = new DataGridViewCheckAndTextCell();
        }
    }
}
