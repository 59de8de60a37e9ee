using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuameTix
{
    /// <summary>
    /// A check box cell that also shows a text to the right of its box: the value is the check
    /// state, Text is the label. The box is drawn at the cell's left, and a click on it toggles
    /// the value as in any check box cell.
    /// </summary>
    public class DataGridViewCheckAndTextCell : DataGridViewCheckBoxCell
    {
        private const int BOX_SIZE = 13;
        private const int BOX_LEFT = 4;
        private const int TEXT_OFFSET = BOX_LEFT + BOX_SIZE + 4;

        public string Text { get; set; }

        public override object Clone()
        {
            DataGridViewCheckAndTextCell cell = (DataGridViewCheckAndTextCell)base.Clone();
            cell.Text = Text;
            return cell;
        }

        private static Rectangle GetBoxBounds(Rectangle cellBounds)
        {
            return new Rectangle(cellBounds.X + BOX_LEFT, cellBounds.Y + (cellBounds.Height - BOX_SIZE) / 2, BOX_SIZE, BOX_SIZE);
        }

        protected override Rectangle GetContentBounds(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex)
        {
            if (DataGridView == null || rowIndex < 0 || OwningColumn == null)
                return Rectangle.Empty;
            Rectangle cellBounds = new Rectangle(0, 0, OwningColumn.Width, OwningRow.Height);
            return GetBoxBounds(cellBounds);
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText,
                cellStyle, advancedBorderStyle, paintParts & ~(DataGridViewPaintParts.ContentForeground | DataGridViewPaintParts.ContentBackground));

            if ((paintParts & DataGridViewPaintParts.ContentForeground) == 0) return;
            // A clicked box shows its edited state before the edit is committed (Mono passes the committed value).
            if (EditingCellValueChanged) formattedValue = EditingCellFormattedValue;
            bool isChecked = formattedValue is CheckState state ? state == CheckState.Checked : Convert.ToBoolean(formattedValue ?? false);
            ControlPaint.DrawCheckBox(graphics, GetBoxBounds(cellBounds), (isChecked ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);

            if (string.IsNullOrEmpty(Text)) return;
            bool selected = (elementState & DataGridViewElementStates.Selected) != 0;
            Rectangle textBounds = new Rectangle(cellBounds.X + TEXT_OFFSET, cellBounds.Y, cellBounds.Width - TEXT_OFFSET, cellBounds.Height);
            TextRenderer.DrawText(graphics, Text, cellStyle.Font, textBounds,
                selected ? cellStyle.SelectionForeColor : cellStyle.ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
