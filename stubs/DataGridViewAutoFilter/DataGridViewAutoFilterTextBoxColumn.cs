// Stands in for the DataGridViewAutoFilter library (DataGridViewAutoFilter.dll): a Windows Forms text box
// column of a DataGridView.
using System.Windows.Forms;

namespace DataGridViewAutoFilter
{
    public class DataGridViewAutoFilterTextBoxColumn : DataGridViewTextBoxColumn
    {
    }
}
