using System;

namespace QuameTix
{
    /// <summary>
    /// Numeric helpers of the forms and the calibration: rounding to steps, a least-squares line
    /// and the logarithmic scale of light levels.
    /// </summary>
    public static class JalvirixMath
    {
        /// <summary>
        /// Rounds to the nearest multiple of step, halves away from zero: 74 with step 50 gives 50,
        /// 75 gives 100, and 4 with step 10 gives 0.
        /// </summary>
        public static decimal RoundOff(decimal value, int step)
        {
            if (step == 0) return value;
            return Math.Round(value / step, MidpointRounding.AwayFromZero) * step;
        }

        /// <summary>
        /// Least-squares line y = slope * x + intercept through the points, with rSquared, the
        /// share of the variance of y that the line explains. Returns false, with all three set to
        /// 0, when there are fewer than two points or all x are equal.
        /// </summary>
        public static bool LinearRegression(double[] xVals, double[] yVals, out double rSquared, out double intercept, out double slope)
        {
            rSquared = 0;
            intercept = 0;
            slope = 0;
            if (xVals == null || yVals == null || xVals.Length != yVals.Length || xVals.Length < 2)
                return false;

            int n = xVals.Length;
            double sumX = 0, sumY = 0, sumXX = 0, sumYY = 0, sumXY = 0;
            for (int i = 0; i < n; i++)
            {
                sumX += xVals[i];
                sumY += yVals[i];
                sumXX += xVals[i] * xVals[i];
                sumYY += yVals[i] * yVals[i];
                sumXY += xVals[i] * yVals[i];
            }

            double ssX = n * sumXX - sumX * sumX;
            double ssY = n * sumYY - sumY * sumY;
            double ssXY = n * sumXY - sumX * sumY;
            if (ssX == 0)
                return false;

            slope = ssXY / ssX;
            intercept = (sumY - slope * sumX) / n;
            // A horizontal set of points lies exactly on the line.
            rSquared = ssY == 0 ? 1 : (ssXY * ssXY) / (ssX * ssY);
            return true;
        }

        /// <summary>
        /// Maps a level between minLevel and maxLevel onto the scale minScale..maxScale along the
        /// logarithmic curve of light levels, where the scale spans three decades: with 0..254 and
        /// 0..100, level 254 gives 100, 170 gives 10, 86 gives 1 and 1 gives 0.1, while minLevel
        /// itself means off and gives minScale. With toScale false the inverse is made, a scale
        /// value to its level. When minScale is above maxScale the limits are swapped and
        /// invertedScale is set, and the result is mirrored within the scale.
        /// </summary>
        public static double ApplyLogarithmicScale(double value, double minScale, double maxScale, double minLevel, double maxLevel, ref bool invertedScale, bool toScale)
        {
            if (minScale > maxScale)
            {
                double swap = minScale;
                minScale = maxScale;
                maxScale = swap;
                invertedScale = true;
            }

            double range = maxScale - minScale;
            // Levels above minLevel run over steps levels, the curve spanning three decades.
            double steps = maxLevel - minLevel - 1;

            if (toScale)
            {
                if (value <= minLevel)
                    return invertedScale ? maxScale : minScale;
                if (value > maxLevel) value = maxLevel;
                double scaled = minScale + range * Math.Pow(10, 3 * (value - maxLevel) / steps);
                return invertedScale ? maxScale - (scaled - minScale) : scaled;
            }

            if (invertedScale) value = maxScale - (value - minScale);
            if (value <= minScale)
                return minLevel;
            if (value > maxScale) value = maxScale;
            double level = maxLevel + steps / 3 * Math.Log10((value - minScale) / range);
            return level < minLevel + 1 ? minLevel + 1 : level;
        }
    }
}
