using System.Drawing;
using System.Windows.Forms;

namespace QuameTix
{
    /// <summary>
    /// A container with no background of its own: the form behind it shows through, so a group of
    /// controls can sit on a styled form without a grey block around them.
    /// </summary>
    public class TransparentPanel : Panel
    {
        public TransparentPanel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
        }
    }
}
