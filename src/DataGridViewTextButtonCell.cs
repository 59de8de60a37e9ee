/*
 * Shows a text value with a "..." button drawn at its right edge and uses a TextButton as the
 * editor while the cell is edited. The cell's ButtonClickHandler is handed to each new editor and
 * copied by Clone, so every row built from a column template shares it. A left click in the
 * rightmost BUTTON_WIDTH pixels of an editable cell makes that cell current, starts the edit if
 * needed and then presses the editor's button. That way the handler always runs with the editor in
 * place.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuameTix
{
    /// <summary>
    /// A text cell with a "..." button that runs ButtonClickHandler, for values chosen in a dialog
    /// (conversions, notification classes, state texts). While the cell is edited the button is
    /// the TextButton editing control's; otherwise a click on the drawn button starts the edit and
    /// presses it. It derives from the base cell, not the text box cell, whose editing set-up
    /// installs a text box of its own on some platforms.
    /// </summary>
    public class DataGridViewTextButtonCell : DataGridViewCell
    {
        /// <summary>
        /// Width in pixels of the button area. The click test and the painting both use it, so the
        /// spot that is clickable matches the spot where the button is drawn.
        /// </summary>
        private const int BUTTON_WIDTH = 24;

        /// <summary>
        /// The delegate itself is passed to clones and to the editing control, so all of them call
        /// the same handler.
        /// </summary>
        public EventHandler<TextButton.TextButtonEventArgs> ButtonClickHandler;

        public string Text
        {
            // Convert.ToString turns a null Value into an empty string, so Text never returns
            // null.
            get { return Convert.ToString(Value); }
            set { Value = value; }
        }

        public override Type EditType
        {
            get { return typeof(TextButton); }
        }

        public override Type ValueType
        {
            // When no value type is set on the cell or its column, values are treated as strings.
            get { return base.ValueType ?? typeof(string); }
        }

        public override Type FormattedValueType
        {
            get { return typeof(string); }
        }

        public override object Clone()
        {
            DataGridViewTextButtonCell cell = (DataGridViewTextButtonCell)base.Clone();
            cell.ButtonClickHandler = ButtonClickHandler;
            return cell;
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // The base call creates and places the editing control; the rest is skipped when that
            // control is not a TextButton.
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            TextButton editor = DataGridView.EditingControl as TextButton;
            if (editor == null) return;
            editor.ButtonClickHandler = ButtonClickHandler;
            editor.Text = Convert.ToString(initialFormattedValue);
            // The flag is cleared after the initial text is set, so the editor starts out
            // unchanged and loading the value does not count as a user edit.
            editor.EditingControlValueChanged = false;
        }

        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnMouseClick(e);
            // Read-only cells, right clicks and cells not in a grid do not react.
            if (DataGridView == null || ReadOnly || e.Button != MouseButtons.Left) return;
            // cutOverflow false gives the full cell size even when the cell is scrolled partly out
            // of view, which matches e.X being measured from the cell's own left edge.
            Rectangle cell = DataGridView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            // Only the rightmost BUTTON_WIDTH pixels count. For a 120-pixel-wide cell, clicks at X
            // 96 and above press the button.
            if (e.X < cell.Width - BUTTON_WIDTH) return;
            // The editor exists only in edit mode, so the cell is made current and the edit is
            // started first. BeginEdit(false) leaves the text unselected. If editing does not
            // start, the null-conditional press below does nothing.
            if (!IsInEditMode)
            {
                DataGridView.CurrentCell = this;
                DataGridView.BeginEdit(false);
            }
            (DataGridView.EditingControl as TextButton)?.PerformButtonClick();
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // The selection colours replace the normal back and fore colours while the row or cell
            // is selected.
            bool selected = (elementState & DataGridViewElementStates.Selected) != 0;
            if ((paintParts & DataGridViewPaintParts.Background) != 0)
            {
                using (SolidBrush back = new SolidBrush(selected ? cellStyle.SelectionBackColor : cellStyle.BackColor))
                    graphics.FillRectangle(back, cellBounds);
            }
            if ((paintParts & DataGridViewPaintParts.Border) != 0)
                PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
            if ((paintParts & DataGridViewPaintParts.ContentForeground) != 0 && formattedValue is string text)
            {
                // The text keeps 2 pixels free on each side and, on editable cells, the button
                // width as well. A 120-pixel editable cell therefore gives 92 pixels for text, and
                // text that is too long ends in an ellipsis.
                Rectangle textBounds = new Rectangle(cellBounds.X + 2, cellBounds.Y, cellBounds.Width - 4 - (ReadOnly ? 0 : BUTTON_WIDTH), cellBounds.Height);
                TextRenderer.DrawText(graphics, text, cellStyle.Font, textBounds,
                    selected ? cellStyle.SelectionForeColor : cellStyle.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            if ((paintParts & DataGridViewPaintParts.ErrorIcon) != 0 && !string.IsNullOrEmpty(errorText))
                PaintErrorIcon(graphics, clipBounds, cellBounds, errorText);
            // No button is drawn on read-only cells, when the grid does not ask for the
            // foreground, or when the cell is not wider than the button.
            if (ReadOnly || (paintParts & DataGridViewPaintParts.ContentForeground) == 0 || cellBounds.Width <= BUTTON_WIDTH) return;
            // For a cell at X 0 that is 120 by 22, the button sits at X 95, Y 2 and measures 22 by
            // 17, just inside the right and bottom edges.
            Rectangle button = new Rectangle(cellBounds.Right - BUTTON_WIDTH - 1, cellBounds.Y + 2, BUTTON_WIDTH - 2, cellBounds.Height - 5);
            if (button.Height <= 0) return;
            ControlPaint.DrawButton(graphics, button, ButtonState.Flat);
            TextRenderer.DrawText(graphics, "...", cellStyle.Font, button, SystemColors.ControlText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
