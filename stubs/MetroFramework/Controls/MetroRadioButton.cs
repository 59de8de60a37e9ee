// Stands in for the MetroFramework library (MetroFramework.dll): MetroRadioButton is a Windows Forms RadioButton.
using System.Windows.Forms;

namespace MetroFramework.Controls
{
    public class MetroRadioButton : RadioButton
    {
        public bool UseSelectable { get; set; }
    }
}
