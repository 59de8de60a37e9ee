using System;
using System.Windows.Forms.VisualStyles;

namespace QuameTix.Forms.Controls.BufferedPainting
{
    /// <summary>
    /// Animated painting of a control's visual states (TState), which the system offers from
    /// Windows Vista on while visual styles are in use.
    /// </summary>
    public static class BufferedPainter<TState>
    {
        /// <summary>
        /// True where the system can animate the change between visual states.
        /// </summary>
        public static bool IsSupported()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT
                && Environment.OSVersion.Version.Major >= 6
                && VisualStyleRenderer.IsSupported;
        }
    }
}
