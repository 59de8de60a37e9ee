using System.Windows.Forms;

namespace QuameTix
{
    /// <summary>
    /// The panel that holds the signals grid, painted through a double buffer so that resizing
    /// the grid does not flicker.
    /// </summary>
    public class SignalsPanel : Panel
    {
        public SignalsPanel()
        {
            DoubleBuffered = true;
        }
    }
}
