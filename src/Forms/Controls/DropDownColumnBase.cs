/*
 * Abstract base for grid columns shown as drop-down lists. On construction it records whether
 * buffered painting of combo-box visual states is supported, for derived column code to check.
 */
using QuameTix.Forms.Controls.BufferedPainting;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace QuameTix.Forms.Controls
{
    [ToolboxBitmap(typeof(DataGridViewComboBoxColumn), "DataGridViewComboBoxColumn.bmp")]
    public abstract class DropDownColumnBase : DataGridViewColumn
    {
        internal bool BufferedPaintingSupported
        {
            get;
            private set;
        }

        protected DropDownColumnBase()
        {
            this.BufferedPaintingSupported = BufferedPainter<ComboBoxState>.IsSupported();
        }
    }
}
