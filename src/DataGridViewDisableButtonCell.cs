/*
 * Draws a button cell normally or, while Enabled is false, as a greyed disabled button with grey
 * text. The flag changes only the drawing, so whoever handles clicks has to check it. Clone
 * carries the flag over, because the grid builds new cells by cloning a template.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace QuameTix
{
    /// <summary>
    /// A button cell that can be shown disabled: while Enabled is false it is drawn greyed out,
    /// and the form's click handler reads Enabled to ignore the click.
    /// </summary>
    public class DataGridViewDisableButtonCell : DataGridViewButtonCell
    {
        /// <summary>
        /// Defaults to true, so a new cell draws and acts as an ordinary button until it is
        /// switched off.
        /// </summary>
        public bool Enabled { get; set; } = true;

        public override object Clone()
        {
            // The base Clone creates the derived type but fills only the base cell's properties,
            // so Enabled is copied here; without it every clone would come back enabled.
            DataGridViewDisableButtonCell cell = (DataGridViewDisableButtonCell)base.Clone();
            cell.Enabled = Enabled;
            return cell;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // The enabled path leaves all drawing to the base cell, including selection and focus.
            if (Enabled)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText,
                    cellStyle, advancedBorderStyle, paintParts);
                return;
            }

            // Each part is drawn only when the grid asks for it through paintParts. The background
            // always uses BackColor, never the selection colour, so a selected disabled cell does
            // not look selected.
            if ((paintParts & DataGridViewPaintParts.Background) != 0)
            {
                using (SolidBrush back = new SolidBrush(cellStyle.BackColor))
                    graphics.FillRectangle(back, cellBounds);
            }
            if ((paintParts & DataGridViewPaintParts.Border) != 0)
                PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);

            Rectangle buttonArea = cellBounds;
            // BorderWidths gives the left and top widths in X and Y and the right and bottom
            // widths in Width and Height. For example, a 100x22 cell with only 1-pixel right and
            // bottom borders leaves a 99x21 button at the same origin.
            Rectangle borderWidths = BorderWidths(advancedBorderStyle);
            buttonArea.X += borderWidths.X;
            buttonArea.Y += borderWidths.Y;
            buttonArea.Height -= borderWidths.Height;
            buttonArea.Width -= borderWidths.Width;
            // A column narrower than its own borders leaves no area to draw in, so the button and
            // text are skipped.
            if (buttonArea.Width <= 0 || buttonArea.Height <= 0) return;

            // With visual styles the themed disabled button is drawn; otherwise the classic
            // inactive button is used.
            if (Application.RenderWithVisualStyles)
                ButtonRenderer.DrawButton(graphics, buttonArea, PushButtonState.Disabled);
            else
                ControlPaint.DrawButton(graphics, buttonArea, ButtonState.Inactive);

            // Text is drawn only when the formatted value is a string, so a null value gives a
            // bare button.
            if (formattedValue is string text)
                TextRenderer.DrawText(graphics, text, cellStyle.Font, buttonArea, SystemColors.GrayText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
