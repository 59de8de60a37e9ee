using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuameTix
{
    /// <summary>
    /// A cell that shows the progress of a task: a number value (0 to 100) is drawn as a filled
    /// bar with its percentage, a text value ("OK", "ERR") as the result text, and the Marquee
    /// style as a striped bar while the task has no measurable progress.
    /// </summary>
    public class DataGridViewProgressCell : DataGridViewTextBoxCell
    {
        public ProgressBarStyle ProgressBarStyle { get; set; } = ProgressBarStyle.Continuous;

        public override object Clone()
        {
            DataGridViewProgressCell cell = (DataGridViewProgressCell)base.Clone();
            cell.ProgressBarStyle = ProgressBarStyle;
            return cell;
        }

        /// <summary>
        /// The share of the bar to fill, 0 to 100, or -1 when the value is not a number.
        /// </summary>
        public static int GetPercent(object value)
        {
            if (value == null || value is string) return -1;
            try
            {
                return Math.Max(0, Math.Min(100, Convert.ToInt32(value)));
            }
            catch (Exception)
            {
                return -1;
            }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            int percent = GetPercent(value);
            bool marquee = ProgressBarStyle == ProgressBarStyle.Marquee;
            if (!marquee && percent < 0)
            {
                // A result text is drawn as plain text.
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText,
                    cellStyle, advancedBorderStyle, paintParts);
                return;
            }

            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, "", errorText,
                cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);

            Rectangle bar = new Rectangle(cellBounds.X + 3, cellBounds.Y + 3, cellBounds.Width - 7, cellBounds.Height - 7);
            if (bar.Width <= 0 || bar.Height <= 0) return;
            using (Pen border = new Pen(SystemColors.ControlDark))
                graphics.DrawRectangle(border, bar);

            Rectangle inner = new Rectangle(bar.X + 1, bar.Y + 1, bar.Width - 1, bar.Height - 1);
            if (marquee)
            {
                using (HatchBrush stripes = new HatchBrush(HatchStyle.WideUpwardDiagonal, Color.YellowGreen, cellStyle.BackColor))
                    graphics.FillRectangle(stripes, inner);
                return;
            }

            using (SolidBrush fill = new SolidBrush(Color.YellowGreen))
                graphics.FillRectangle(fill, new Rectangle(inner.X, inner.Y, inner.Width * percent / 100, inner.Height));
            TextRenderer.DrawText(graphics, percent + "%", cellStyle.Font, inner, cellStyle.ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
