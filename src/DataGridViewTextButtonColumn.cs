using System.Windows.Forms;

namespace QuameTix
{
    /// <summary>
    /// A column of DataGridViewTextButtonCell.
    /// </summary>
    public class DataGridViewTextButtonColumn : DataGridViewColumn
    {
        public DataGridViewTextButtonColumn() : base(new DataGridViewTextButtonCell())
        {
        }
    }
}
