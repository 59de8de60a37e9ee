// Stands in for the docking parts of the DockPanelSuite theme package ThemeVS2015: the dock windows along the
// edges of the panel and their splitters, the indicators shown while a window is dragged (a square at each
// edge of the panel and a cross of five squares over a pane) and the outline of where it will land.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    internal class ThemeDockWindow : DockWindow
    {
        public ThemeDockWindow(DockPanel dockPanel, DockState dockState) : base(dockPanel, dockState)
        {
            BackColor = ThemeColors.Background;
        }
    }

    /// <summary>The splitter of a dock window or of the auto-hide window: dragging it resizes its host.</summary>
    internal class ThemeWindowSplitter : SplitterBase
    {
        private readonly ISplitterHost _host;

        public ThemeWindowSplitter(ISplitterHost host)
        {
            _host = host;
            BackColor = ThemeColors.Background;
        }

        protected override int SplitterSize
        {
            get { return _host.DockPanel.Theme.Measures.SplitterSize; }
        }

        protected override void StartDrag()
        {
            _host.DockPanel.BeginDrag(_host, Parent.RectangleToScreen(Bounds));
        }
    }

    /// <summary>One square at an edge of the panel: dropping on it docks the window along that edge.</summary>
    internal class ThemePanelIndicator : Control, DockPanel.IPanelIndicator
    {
        public const int Side = 28;
        private readonly DockStyle _style;
        private DockStyle _status = DockStyle.None;

        public ThemePanelIndicator(DockStyle style)
        {
            _style = style;
            Size = new Size(Side, Side);
            SetStyle(ThemeDrawing.PaintStyles, true);
        }

        public DockStyle Status
        {
            get { return _status; }
            set
            {
                _status = value;
                Invalidate();
            }
        }

        public DockStyle HitTest(Point pt)
        {
            return Visible && ClientRectangle.Contains(PointToClient(pt)) ? _style : DockStyle.None;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            ThemeIndicatorDrawing.DrawSquare(e.Graphics, ClientRectangle, _style, _status == _style);
        }
    }

    /// <summary>The cross over a pane: a square for each side and one in the middle that puts the window among its tabs.</summary>
    internal class ThemePaneIndicator : Control, DockPanel.IPaneIndicator
    {
        private const int Side = ThemePanelIndicator.Side;
        private static readonly DockStyle[] Styles = { DockStyle.Top, DockStyle.Left, DockStyle.Fill, DockStyle.Right, DockStyle.Bottom };
        private static readonly Point[] Cells = { new Point(1, 0), new Point(0, 1), new Point(1, 1), new Point(2, 1), new Point(1, 2) };
        private DockStyle _status = DockStyle.None;

        public ThemePaneIndicator()
        {
            Size = new Size(3 * Side, 3 * Side);
            SetStyle(ThemeDrawing.PaintStyles, true);
        }

        private static Rectangle CellBounds(int index)
        {
            return new Rectangle(Cells[index].X * Side, Cells[index].Y * Side, Side, Side);
        }

        public DockStyle Status
        {
            get { return _status; }
            set
            {
                _status = value;
                Invalidate();
            }
        }

        public GraphicsPath DisplayingGraphicsPath
        {
            get
            {
                GraphicsPath path = new GraphicsPath();
                for (int i = 0; i < Styles.Length; i++)
                    path.AddRectangle(CellBounds(i));
                return path;
            }
        }

        public DockStyle HitTest(Point pt)
        {
            if (!Visible)
                return DockStyle.None;
            Point point = PointToClient(pt);
            for (int i = 0; i < Styles.Length; i++)
            {
                if (CellBounds(i).Contains(point))
                    return Styles[i];
            }
            return DockStyle.None;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            for (int i = 0; i < Styles.Length; i++)
                ThemeIndicatorDrawing.DrawSquare(e.Graphics, CellBounds(i), Styles[i], _status == Styles[i]);
        }
    }

    internal static class ThemeIndicatorDrawing
    {
        /// <summary>A framed square with a bar on the side it docks to (the whole square for the middle one).</summary>
        public static void DrawSquare(Graphics graphics, Rectangle bounds, DockStyle style, bool hot)
        {
            Rectangle square = new Rectangle(bounds.X + 1, bounds.Y + 1, bounds.Width - 3, bounds.Height - 3);
            using (Brush back = new SolidBrush(hot ? ThemeColors.Hovered : ThemeColors.Background))
                graphics.FillRectangle(back, square);
            using (Pen frame = new Pen(ThemeColors.Active))
                graphics.DrawRectangle(frame, square);
            Rectangle inner = Rectangle.Inflate(square, -5, -5);
            int bar = inner.Width / 3;
            switch (style)
            {
                case DockStyle.Top: inner.Height = bar; break;
                case DockStyle.Bottom: inner.Y = inner.Bottom - bar; inner.Height = bar; break;
                case DockStyle.Left: inner.Width = bar; break;
                case DockStyle.Right: inner.X = inner.Right - bar; inner.Width = bar; break;
            }
            using (Brush mark = new SolidBrush(ThemeColors.Active))
                graphics.FillRectangle(mark, inner);
        }
    }

    /// <summary>A translucent rectangle over the place where the dragged window will land.</summary>
    internal class ThemeOutline : DockOutlineBase
    {
        private DragForm _form;

        protected override void OnShow()
        {
            if (_form == null || _form.IsDisposed)
                _form = new DragForm { BackColor = ThemeColors.Outline, Opacity = 0.4 };
            _form.Show(false);
            _form.Bounds = OutlineBounds();
        }

        protected override void OnClose()
        {
            if (_form != null)
                _form.Close();
            _form = null;
        }

        private Rectangle OutlineBounds()
        {
            if (DockTo == null)
                return FloatWindowBounds;
            Rectangle area = DockTo.RectangleToScreen(DockTo.ClientRectangle);
            int across = DockTo is DockPanel && !FlagFullEdge ? 4 : 2;
            switch (Dock)
            {
                case DockStyle.Left: return new Rectangle(area.X, area.Y, area.Width / across, area.Height);
                case DockStyle.Right: return new Rectangle(area.Right - area.Width / across, area.Y, area.Width / across, area.Height);
                case DockStyle.Top: return new Rectangle(area.X, area.Y, area.Width, area.Height / across);
                case DockStyle.Bottom: return new Rectangle(area.X, area.Bottom - area.Height / across, area.Width, area.Height / across);
                default: return area;
            }
        }
    }
}
