using System.Drawing;
using System.Windows.Forms;

namespace QuameTix
{
    /// <summary>
    /// A combo box that draws its own items when DrawMode is set to owner draw, as the forms set
    /// it: each item's text on a white background, the highlighted item in the selection colours,
    /// and a disabled box in grey text.
    /// </summary>
    public class ComboBoxEx : ComboBox
    {
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= Items.Count)
            {
                e.DrawBackground();
                base.OnDrawItem(e);
                return;
            }

            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected
                && (e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit;
            Color back = selected ? SystemColors.Highlight : (Enabled ? BackColor : SystemColors.Control);
            Color fore = selected ? SystemColors.HighlightText : (Enabled ? ForeColor : SystemColors.GrayText);

            using (SolidBrush brush = new SolidBrush(back))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
            TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font ?? Font, e.Bounds, fore,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            if ((e.State & DrawItemState.Focus) == DrawItemState.Focus)
                e.DrawFocusRectangle();

            base.OnDrawItem(e);
        }
    }
}
