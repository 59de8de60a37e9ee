// Stands in for the MetroFramework library (MetroFramework.dll): MetroProgressBar is a Windows Forms ProgressBar.
using System.Windows.Forms;

namespace MetroFramework.Controls
{
    public class MetroProgressBar : ProgressBar
    {
        public ProgressBarStyle ProgressBarStyle
        {
            get { return Style; }
            set { Style = value; }
        }
    }
}
