using System.Drawing;
using System.Windows.Forms;

namespace QuameTix
{
    /// <summary>
    /// A check box cell that also shows a text to the right of its box: the value is the check
    /// state, Text is the label.
    /// </summary>
    public class DataGridViewCheckAndTextCell : DataGridViewCheckBoxCell
    {
        private const int TEXT_OFFSET = 20;

        public string Text { get; set; }

        public override object Clone()
        {
            DataGridViewCheckAndTextCell cell = (DataGridViewCheckAndTextCell)base.Clone();
            cell.Text = Text;
            return cell;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            DataGridViewCellStyle boxStyle = new DataGridViewCellStyle(cellStyle) { Alignment = DataGridViewContentAlignment.MiddleLeft };
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText,
                boxStyle, advancedBorderStyle, paintParts);

            if (string.IsNullOrEmpty(Text) || (paintParts & DataGridViewPaintParts.ContentForeground) == 0) return;
            bool selected = (elementState & DataGridViewElementStates.Selected) != 0;
            Rectangle textBounds = new Rectangle(cellBounds.X + TEXT_OFFSET, cellBounds.Y, cellBounds.Width - TEXT_OFFSET, cellBounds.Height);
            TextRenderer.DrawText(graphics, Text, cellStyle.Font, textBounds,
                selected ? cellStyle.SelectionForeColor : cellStyle.ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
