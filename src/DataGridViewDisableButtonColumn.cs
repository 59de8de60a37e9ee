using System.Windows.Forms;

namespace QuameTix
{
    /// <summary>
    /// A column of buttons that can each be disabled (DataGridViewDisableButtonCell).
    /// </summary>
    public class DataGridViewDisableButtonColumn : DataGridViewButtonColumn
    {
        public DataGridViewDisableButtonColumn()
        {
            CellTemplate = new DataGridViewDisableButtonCell();
        }
    }
}
