using System.Drawing;
using System.Windows.Forms;

namespace QuameTix
{
    /// <summary>
    /// A panel framed by a one-pixel border in BorderColor. A transparent or empty colour draws
    /// no frame.
    /// </summary>
    public class CustomPanel : Panel
    {
        private Color _borderColor = Color.Transparent;

        public CustomPanel()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_borderColor.IsEmpty || _borderColor.A == 0) return;
            using (Pen pen = new Pen(_borderColor))
            {
                e.Graphics.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            }
        }
    }
}
