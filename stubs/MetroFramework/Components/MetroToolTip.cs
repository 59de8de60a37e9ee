// Stands in for the MetroFramework library (MetroFramework.dll): MetroToolTip is a Windows Forms ToolTip.
using System.Windows.Forms;

namespace MetroFramework.Components
{
    public class MetroToolTip : ToolTip
    {
        public MetroStyleManager StyleManager { get; set; }
    }
}
