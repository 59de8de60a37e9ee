// Stands in for the MetroFramework library (MetroFramework.dll): MetroButton is a Windows Forms Button.
using System.Windows.Forms;

namespace MetroFramework.Controls
{
    public class MetroButton : Button
    {
        public MetroColorStyle Style { get; set; }

        public bool UseSelectable { get; set; }
    }
}
