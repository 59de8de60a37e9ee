// Stands in for the MetroFramework library (MetroFramework.dll): the fonts of its labels and text
// boxes, by size (small, medium, tall) and weight (light, regular, bold).
using System.Drawing;

namespace MetroFramework.Controls
{
    internal static class MetroFonts
    {
        private static readonly float[] Sizes = { 12f, 14f, 18f };

        public static Font Get(int size, int weight)
        {
            return new Font(weight == 0 ? "Segoe UI Light" : "Segoe UI", Sizes[size],
                weight == 2 ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel);
        }
    }
}
