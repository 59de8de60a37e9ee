using System.Windows.Forms;

namespace QuameTix
{
    /// <summary>
    /// An owner-drawn list box painted through a double buffer, so redrawing its items does not
    /// flicker.
    /// </summary>
    public class FlickerFreeListBox : ListBox
    {
        public FlickerFreeListBox()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }
    }
}
