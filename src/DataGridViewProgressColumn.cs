using System.Windows.Forms;

namespace QuameTix
{
    /// <summary>
    /// A column of DataGridViewProgressCell.
    /// </summary>
    public class DataGridViewProgressColumn : DataGridViewColumn
    {
        public DataGridViewProgressColumn() : base(new DataGridViewProgressCell())
        {
        }
    }
}
