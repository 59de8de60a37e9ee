// Stands in for the MetroFramework library (MetroFramework.dll): MetroForm is a Windows Forms Form
// with the window properties that the program sets.
using System.Windows.Forms;

namespace MetroFramework.Forms
{
    public enum MetroFormShadowType
    {
        None,
        AeroShadow
    }

    public enum MetroFormBorderStyle
    {
        None
    }

    public enum BackLocation
    {
        TopLeft
    }

    public class MetroForm : Form
    {
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_MOVE = 0xF010;
        private bool resizable = true;

        public MetroFormShadowType ShadowType { get; set; }

        public MetroFormBorderStyle BorderStyle { get; set; }

        public BackLocation BackLocation { get; set; }

        public bool Movable { get; set; } = true;

        // A form that the user may not resize gets a fixed border.
        public bool Resizable
        {
            get { return resizable; }
            set
            {
                resizable = value;
                FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;
            }
        }

        // A form that may not be moved ignores the system's move command.
        protected override void WndProc(ref Message m)
        {
            if (!Movable && m.Msg == WM_SYSCOMMAND && (m.WParam.ToInt32() & 0xFFF0) == SC_MOVE)
                return;
            base.WndProc(ref m);
        }
    }
}
