// Stands in for the MetroFramework library (MetroFramework.dll): MetroCheckBox is a Windows Forms CheckBox.
using System.Windows.Forms;

namespace MetroFramework.Controls
{
    public class MetroCheckBox : CheckBox
    {
        public MetroColorStyle Style { get; set; }

        public bool UseSelectable { get; set; }
    }
}
