/*
 * Recolours icons to the OEM palette: ConvertImageByOem picks the corporate or the disabled
 * colour, and SetImageColor paints a copy of the image in it.
 */
using QuameTix.Properties;
using System;
using System.Drawing;

namespace QuameTix
{
    public static class IntesisImages
    {
        #region changeOemColors

        public static Bitmap ConvertImageByOem(Bitmap imageBase, bool enabled = true)
        {
            Color newColor = enabled ? JalvirixOem.CorporativeColor : JalvirixOem.DisabledColor;
            return SetImageColor(imageBase, newColor);
        }

        /// <summary>
        /// Replaces the RGB of every pixel that is not exactly opaque white with newColor, keeping
        /// each pixel's alpha, so transparent areas stay transparent. The loop's y runs across the
        /// width and is passed as the x coordinate. On any error it logs and returns the untouched
        /// imageBase itself.
        /// </summary>
        public static Bitmap SetImageColor(Bitmap imageBase, Color newColor)
        {
            Bitmap bitmap;
            try
            {
                bitmap = new Bitmap(imageBase);

                for (var y = 0; y < bitmap.Width; y++)
                {
                    for (var x = 0; x < bitmap.Height; x++)
                    {
                        Color pixel = bitmap.GetPixel(y, x);
                        if (!Color.White.ToArgb().Equals(pixel.ToArgb()))
                        {
                            pixel = Color.FromArgb(pixel.A, newColor.R, newColor.G, newColor.B);
                            bitmap.SetPixel(y, x, pixel);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(Resources.message_errorModifyColor, ex);
                return imageBase;
            }
            return bitmap;
        }

        #endregion
    }
}
