// Stands in for the MetroFramework library (MetroFramework.dll): MetroLabel is a Windows Forms Label
// whose font follows its FontSize and FontWeight.
using System.Windows.Forms;

namespace MetroFramework.Controls
{
    public class MetroLabel : Label
    {
        private MetroLabelSize fontSize = MetroLabelSize.Medium;
        private MetroLabelWeight fontWeight = MetroLabelWeight.Light;

        public MetroLabel()
        {
            Font = MetroFonts.Get((int)fontSize, (int)fontWeight);
        }

        public bool UseCustomBackColor { get; set; }

        public bool UseCustomForeColor { get; set; }

        public bool WrapToLine { get; set; }

        public MetroLabelSize FontSize
        {
            get { return fontSize; }
            set { fontSize = value; Font = MetroFonts.Get((int)fontSize, (int)fontWeight); }
        }

        public MetroLabelWeight FontWeight
        {
            get { return fontWeight; }
            set { fontWeight = value; Font = MetroFonts.Get((int)fontSize, (int)fontWeight); }
        }
    }
}
