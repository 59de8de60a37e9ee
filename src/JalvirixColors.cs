using System.Drawing;

namespace QuameTix
{
    /// <summary>
    /// The colours the forms and the signals grid use: cell backgrounds by row kind, cell text by
    /// enabled state, the diagnostic console's message colours, and the base colours of grouped
    /// rows.
    /// </summary>
    public static class JalvirixColors
    {
        public enum COLORS
        {
            BLUE_2_KNX
        }

        public static readonly Color BACK_CELL_DEFAULT = Color.White;
        public static readonly Color BACK_CELL_GENERAL = Color.FromArgb(230, 230, 230);
        public static readonly Color BACK_CELL_VIRTUAL = Color.FromArgb(255, 250, 220);
        public static readonly Color FORE_CELL_ENABLED = Color.Black;
        public static readonly Color FORE_CELL_DISABLED = Color.FromArgb(160, 160, 160);

        public static readonly Color DIAGNOSTIC_TX_MSG_FORECOLOR = Color.FromArgb(20, 80, 179);
        public static readonly Color DIAGNOSTIC_RX_MSG_FORECOLOR = Color.FromArgb(10, 108, 20);
        public static readonly Color DIAGNOSTIC_HIGHLIGHT_BACKCOLOR = Color.FromArgb(255, 240, 150);
        public static readonly Color DIAG_LOG_ENABLED = Color.FromArgb(13, 128, 126);

        /// <summary>
        /// The light or the dark shade of a base colour, so that consecutive groups of rows can
        /// alternate between them.
        /// </summary>
        public static Color GetBaseColor(COLORS color, bool dark)
        {
            switch (color)
            {
                case COLORS.BLUE_2_KNX:
                default:
                    return dark ? Color.FromArgb(200, 220, 240) : Color.FromArgb(228, 238, 250);
            }
        }
    }
}
