// Stands in for the MetroFramework library (MetroFramework.dll): MetroContextMenu is a Windows Forms ContextMenuStrip.
using System.ComponentModel;
using System.Windows.Forms;

namespace MetroFramework.Controls
{
    public class MetroContextMenu : ContextMenuStrip
    {
        public MetroContextMenu(IContainer container) : base(container)
        {
        }
    }
}
