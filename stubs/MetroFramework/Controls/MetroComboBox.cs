// Stands in for the MetroFramework library (MetroFramework.dll): MetroComboBox is a Windows Forms ComboBox.
using System.Windows.Forms;

namespace MetroFramework.Controls
{
    public class MetroComboBox : ComboBox
    {
        public bool UseSelectable { get; set; }
    }
}
