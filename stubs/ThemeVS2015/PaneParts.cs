// Stands in for the pane parts of the DockPanelSuite theme package ThemeVS2015: the caption of a tool window
// pane, the tab strip of a pane and the strip of the auto-hidden windows, drawn as flat rectangles with text.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    internal static class ThemeDrawing
    {
        public const int Margin = 4;

        /// <summary>The parts paint themselves, whole, on every resize.</summary>
        public const ControlStyles PaintStyles = ControlStyles.ResizeRedraw | ControlStyles.UserPaint
            | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer;

        public static void DrawText(Graphics graphics, string text, Font font, Rectangle bounds, Color color, bool vertical = false)
        {
            if (!vertical)
            {
                TextRenderer.DrawText(graphics, text ?? "", font, bounds, color,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                return;
            }
            // Turned a quarter to the right: drawn across a box of the turned size, then rotated into place.
            GraphicsState state = graphics.Save();
            graphics.TranslateTransform(bounds.Right, bounds.Top);
            graphics.RotateTransform(90);
            TextRenderer.DrawText(graphics, text ?? "", font, new Rectangle(0, 0, bounds.Height, bounds.Width), color,
                TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            graphics.Restore(state);
        }

        /// <summary>The length a tab needs for its text.</summary>
        public static int TabLength(string text, Font font)
        {
            return TextRenderer.MeasureText(text ?? "", font).Width + 4 * Margin;
        }
    }

    /// <summary>The caption of a tool window pane: its text and a close button, blue while the pane is active.</summary>
    internal class ThemeCaption : DockPaneCaptionBase
    {
        public ThemeCaption(DockPane pane) : base(pane)
        {
            SetStyle(ThemeDrawing.PaintStyles, true);
        }

        protected override int MeasureHeight()
        {
            return Font.Height + 2 * ThemeDrawing.Margin;
        }

        private Rectangle CloseButtonBounds
        {
            get { return new Rectangle(Width - Height, 0, Height, Height); }
        }

        private bool CloseButtonShown
        {
            get
            {
                IDockContent content = DockPane.ActiveContent;
                return content != null && content.DockHandler.CloseButton && content.DockHandler.CloseButtonVisible;
            }
        }

        /// <summary>
        /// Only a close button is drawn and handled here, while the ThemeVS2015 caption also has an
        /// auto-hide pin button and an options button.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Color back = DockPane.IsActivated ? ThemeColors.Active : ThemeColors.Inactive;
            Color fore = DockPane.IsActivated ? ThemeColors.ActiveText : ThemeColors.Text;
            using (Brush brush = new SolidBrush(back))
                e.Graphics.FillRectangle(brush, ClientRectangle);
            Rectangle text = new Rectangle(ThemeDrawing.Margin, 0, Width - 2 * ThemeDrawing.Margin - (CloseButtonShown ? Height : 0), Height);
            TextRenderer.DrawText(e.Graphics, DockPane.CaptionText ?? "", Font, text, fore,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            if (CloseButtonShown)
                ThemeDrawing.DrawText(e.Graphics, "×", Font, CloseButtonBounds, fore);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A press on the close button is not the start of a drag of the pane.
            if (!(CloseButtonShown && CloseButtonBounds.Contains(e.Location)))
                base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && CloseButtonShown && CloseButtonBounds.Contains(e.Location))
                DockPane.CloseActiveContent();
            else
                base.OnMouseUp(e);
        }

        protected override void OnRefreshChanges()
        {
            Invalidate();
        }
    }

    /// <summary>
    /// The tabs of a pane, side by side from the left, each as long as its text; when they do not fit they
    /// all shrink alike, so every tab stays in sight.
    /// </summary>
    internal class ThemeTabStrip : DockPaneStripBase
    {
        public ThemeTabStrip(DockPane pane) : base(pane)
        {
            SetStyle(ThemeDrawing.PaintStyles, true);
        }

        protected override int MeasureHeight()
        {
            return Font.Height + 2 * ThemeDrawing.Margin;
        }

        private Rectangle[] TabRectangles()
        {
            int[] lengths = new int[Tabs.Count];
            int total = 0;
            for (int i = 0; i < Tabs.Count; i++)
            {
                lengths[i] = ThemeDrawing.TabLength(Tabs[i].Content.DockHandler.TabText, Font);
                total += lengths[i];
            }
            double scale = total > Width && total > 0 ? (double)Width / total : 1;
            Rectangle[] rectangles = new Rectangle[Tabs.Count];
            int x = 0;
            for (int i = 0; i < Tabs.Count; i++)
            {
                int length = (int)(lengths[i] * scale);
                rectangles[i] = new Rectangle(x, 0, length, Height);
                x += length;
            }
            return rectangles;
        }

        protected override Rectangle GetTabBounds(Tab tab)
        {
            int index = Tabs.IndexOf(tab);
            return index < 0 ? Rectangle.Empty : TabRectangles()[index];
        }

        protected override int HitTest(Point point)
        {
            Rectangle[] rectangles = TabRectangles();
            for (int i = 0; i < rectangles.Length; i++)
            {
                if (rectangles[i].Contains(point))
                    return i;
            }
            return -1;
        }

        public override GraphicsPath GetOutline(int index)
        {
            GraphicsPath path = new GraphicsPath();
            Rectangle[] rectangles = TabRectangles();
            Rectangle pane = DockPane.RectangleToScreen(DockPane.ClientRectangle);
            if (index >= 0 && index < rectangles.Length)
                path.AddRectangle(RectangleToScreen(rectangles[index]));
            path.AddRectangle(pane);
            return path;
        }

        protected override void EnsureTabVisible(IDockContent content)
        {
            // Every tab is always in sight; the strip only shows the new active one.
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(ThemeColors.Background);
            Rectangle[] rectangles = TabRectangles();
            for (int i = 0; i < rectangles.Length; i++)
            {
                IDockContent content = Tabs[i].Content;
                bool active = DockPane.ActiveContent == content;
                bool hovered = DockPane.MouseOverTab == content;
                Color back = active ? (DockPane.IsActivated || Appearance == DockPane.AppearanceStyle.Document ? ThemeColors.Active : ThemeColors.Inactive)
                    : hovered ? ThemeColors.Hovered : ThemeColors.Background;
                using (Brush brush = new SolidBrush(back))
                    e.Graphics.FillRectangle(brush, rectangles[i]);
                Color fore = back == ThemeColors.Active || back == ThemeColors.Hovered ? ThemeColors.ActiveText : ThemeColors.Text;
                ThemeDrawing.DrawText(e.Graphics, content.DockHandler.TabText, Font, rectangles[i], fore);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int index = HitTest(e.Location);
            IDockContent over = index < 0 ? null : Tabs[index].Content;
            if (DockPane.MouseOverTab != over)
            {
                DockPane.MouseOverTab = over;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            DockPane.MouseOverTab = null;
            Invalidate();
        }

        protected override void OnRefreshChanges()
        {
            Invalidate();
        }
    }

    /// <summary>
    /// The strips along the edges of the panel with a tab for each auto-hidden window: across the top and the
    /// bottom, down the left and the right with the text turned.
    /// </summary>
    internal class ThemeAutoHideStrip : AutoHideStripBase
    {
        private static readonly DockState[] States = { DockState.DockTopAutoHide, DockState.DockBottomAutoHide, DockState.DockLeftAutoHide, DockState.DockRightAutoHide };

        public ThemeAutoHideStrip(DockPanel panel) : base(panel)
        {
            SetStyle(ThemeDrawing.PaintStyles, true);
            BackColor = ThemeColors.Background;
        }

        protected override int MeasureHeight()
        {
            return Font.Height + 2 * ThemeDrawing.Margin;
        }

        private IEnumerable<KeyValuePair<Tab, Rectangle>> TabRectangles()
        {
            foreach (DockState state in States)
            {
                Rectangle strip = GetTabStripRectangle(state);
                bool vertical = state == DockState.DockLeftAutoHide || state == DockState.DockRightAutoHide;
                int position = vertical ? strip.Top : strip.Left;
                foreach (Pane pane in GetPanes(state))
                {
                    foreach (Tab tab in pane.AutoHideTabs)
                    {
                        int length = ThemeDrawing.TabLength(tab.Content.DockHandler.TabText, Font);
                        yield return new KeyValuePair<Tab, Rectangle>(tab, vertical
                            ? new Rectangle(strip.Left, position, strip.Width, length)
                            : new Rectangle(position, strip.Top, length, strip.Height));
                        position += length + ThemeDrawing.Margin;
                    }
                }
            }
        }

        protected override Rectangle GetTabBounds(Tab tab)
        {
            foreach (KeyValuePair<Tab, Rectangle> item in TabRectangles())
            {
                if (item.Key == tab)
                    return item.Value;
            }
            return Rectangle.Empty;
        }

        protected override IDockContent HitTest(Point point)
        {
            foreach (KeyValuePair<Tab, Rectangle> item in TabRectangles())
            {
                if (item.Value.Contains(point))
                    return item.Key.Content;
            }
            return null;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // The strip spans the whole panel and only its edges are drawn; behind the dock windows it
            // hides none of them where the panel's region for it is not kept (as under Mono).
            SendToBack();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(ThemeColors.Background);
            foreach (KeyValuePair<Tab, Rectangle> item in TabRectangles())
            {
                DockState state = item.Key.Content.DockHandler.DockState;
                bool active = DockPanel.ActiveAutoHideContent == item.Key.Content;
                using (Brush brush = new SolidBrush(active ? ThemeColors.Active : ThemeColors.Inactive))
                    e.Graphics.FillRectangle(brush, item.Value);
                ThemeDrawing.DrawText(e.Graphics, item.Key.Content.DockHandler.TabText, Font, item.Value,
                    active ? ThemeColors.ActiveText : ThemeColors.Text,
                    state == DockState.DockLeftAutoHide || state == DockState.DockRightAutoHide);
            }
        }

        protected override void OnRefreshChanges()
        {
            Invalidate();
        }
    }
}
