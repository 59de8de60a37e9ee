// Stands in for the DockPanelSuite theme package ThemeVS2015 (WeifenLuo.WinFormsUI.Docking.ThemeVS2015.dll),
// which no registry serves. A DockPanel of DockPanelSuite 3 needs a theme before it shows any content; this
// one gives it every part a theme has to make (pane caption, pane tab strip, auto-hide strip and window, dock
// windows and their splitters, the dock indicators and the drop outline), drawn plainly in flat light
// colours. Panes and floating windows are the library's own.
using System.Drawing;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class VS2015LightTheme : ThemeBase
    {
        /// <summary>
        /// Only the extender factories are set. The library's theme also fills a colour palette
        /// from its packed theme data and loads images for its buttons and indicators; this stub
        /// sets neither.
        /// </summary>
        public VS2015LightTheme()
        {
            Factory factory = new Factory();
            Extender.DockPaneCaptionFactory = factory;
            Extender.DockPaneStripFactory = factory;
            Extender.AutoHideStripFactory = factory;
            Extender.AutoHideWindowFactory = factory;
            Extender.DockWindowFactory = factory;
            Extender.DockPaneSplitterControlFactory = factory;
            Extender.WindowSplitterControlFactory = factory;
            Extender.DockIndicatorFactory = factory;
            Extender.DockOutlineFactory = factory;
            Extender.PaneIndicatorFactory = factory;
            Extender.PanelIndicatorFactory = factory;
        }

        private class Factory :
            DockPanelExtender.IDockPaneCaptionFactory,
            DockPanelExtender.IDockPaneStripFactory,
            DockPanelExtender.IAutoHideStripFactory,
            DockPanelExtender.IAutoHideWindowFactory,
            DockPanelExtender.IDockWindowFactory,
            DockPanelExtender.IDockPaneSplitterControlFactory,
            DockPanelExtender.IWindowSplitterControlFactory,
            DockPanelExtender.IDockIndicatorFactory,
            DockPanelExtender.IDockOutlineFactory,
            DockPanelExtender.IPaneIndicatorFactory,
            DockPanelExtender.IPanelIndicatorFactory
        {
            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane)
            {
                return new ThemeCaption(pane);
            }

            public DockPaneStripBase CreateDockPaneStrip(DockPane pane)
            {
                return new ThemeTabStrip(pane);
            }

            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel)
            {
                return new ThemeAutoHideStrip(panel);
            }

            public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel)
            {
                return new DockPanel.AutoHideWindowControl(panel) { BackColor = ThemeColors.Background };
            }

            public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState)
            {
                return new ThemeDockWindow(dockPanel, dockState);
            }

            public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane)
            {
                return new DockPane.SplitterControlBase(pane) { BackColor = ThemeColors.Background };
            }

            public SplitterBase CreateSplitterControl(ISplitterHost host)
            {
                return new ThemeWindowSplitter(host);
            }

            public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler dockDragHandler)
            {
                return new DockPanel.DockDragHandler.DockIndicator(dockDragHandler);
            }

            public DockOutlineBase CreateDockOutline()
            {
                return new ThemeOutline();
            }

            public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme)
            {
                return new ThemePaneIndicator();
            }

            public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme)
            {
                return new ThemePanelIndicator(style);
            }
        }
    }

    /// <summary>The colours every part draws with.</summary>
    internal static class ThemeColors
    {
        public static readonly Color Background = Color.FromArgb(238, 238, 242);
        public static readonly Color Active = Color.FromArgb(0, 122, 204);
        public static readonly Color ActiveText = Color.White;
        public static readonly Color Inactive = Color.FromArgb(204, 206, 219);
        public static readonly Color Hovered = Color.FromArgb(28, 151, 234);
        public static readonly Color Text = Color.FromArgb(30, 30, 30);
        public static readonly Color Outline = Color.FromArgb(0, 122, 204);
    }
}
