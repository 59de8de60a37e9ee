// Stands in for the DropDownControls library (DropDownControls.dll): ComboBoxEx is a Windows Forms ComboBox
// that draws its own items when it is owner-drawn.
using System.Drawing;
using System.Windows.Forms;

namespace DropDownControls
{
    public class ComboBoxEx : ComboBox
    {
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, e.Bounds, e.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
