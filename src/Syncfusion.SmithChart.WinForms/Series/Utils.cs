using System;
using System.Drawing;

namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Helpers of the smith chart: colours, DPI sizes, hit tests and circle intersections.
    /// </summary>
    internal static class Utils
    {
        #region Private fields
        private static float dpiScale;
        #endregion

        #region Methods
        /// <summary>
        /// Gets the colour of a series: the colour of the chart's palette at the series' place in the chart (its own palette and the given index while it has no chart).
        /// </summary>
        /// <param name="series">The series.</param>
        /// <param name="index">The index used while the series is in no chart.</param>
        /// <returns>The colour.</returns>
        internal static Color GetSegmentColor(ChartSeries series, int index)
        {
            CalroNex chart = series.SmithChart;
            int seriesIndex = chart != null ? chart.Series.IndexOf(series) : -1;
            Color[] colors = (chart != null ? chart.ColorModel : series.ColorModel).GetColors();
            return colors[Math.Max(seriesIndex < 0 ? index : seriesIndex, 0) % colors.Length];
        }

        /// <summary>
        /// Gets a brush that reads well on the given back colour: black on light colours, white on dark ones.
        /// </summary>
        /// <param name="backColor">The back colour.</param>
        /// <returns>The brush.</returns>
        internal static Brush GetLuminanceColor(Color backColor)
        {
            double luminance = (0.299 * backColor.R + 0.587 * backColor.G + 0.114 * backColor.B) / 255;
            return luminance > 0.5 || backColor.A < 128 ? Brushes.Black : Brushes.White;
        }

        /// <summary>
        /// Scales a size measured at 96 DPI to the screen's DPI.
        /// </summary>
        /// <param name="size">The size.</param>
        /// <returns>The scaled size.</returns>
        internal static SizeF GetDpiSize(SizeF size)
        {
            if (dpiScale == 0)
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                {
                    dpiScale = g.DpiX / 96f;
                }
            }

            return new SizeF(size.Width * dpiScale, size.Height * dpiScale);
        }

        /// <summary>
        /// Tells whether a point lies in a region.
        /// </summary>
        /// <param name="region">The region.</param>
        /// <param name="point">The point.</param>
        /// <returns>True when the region holds the point.</returns>
        internal static bool IsPointRegion(RectangleF region, Point point)
        {
            return region.Contains(point);
        }

        /// <summary>
        /// Gets the intersection of two circles that both pass through the chart's open circuit point:
        /// the other one, i.e. the left one for the impedance chart and the right one for the admittance chart.
        /// </summary>
        /// <returns>The intersection point.</returns>
        internal static PointF IntersectingCirclePoints(float x1, float y1, float r1, float x2, float y2, float r2, bool isImpedance)
        {
            double dx = x2 - x1, dy = y2 - y1;
            double d = Math.Sqrt(dx * dx + dy * dy);
            if (d == 0)
            {
                return new PointF(x1, y1);
            }

            double a = (r1 * r1 - r2 * r2 + d * d) / (2 * d);
            double h = Math.Sqrt(Math.Max(r1 * r1 - a * a, 0));
            double baseX = x1 + a * dx / d, baseY = y1 + a * dy / d;
            PointF first = new PointF((float)(baseX + h * dy / d), (float)(baseY - h * dx / d));
            PointF second = new PointF((float)(baseX - h * dy / d), (float)(baseY + h * dx / d));
            return (first.X < second.X) == isImpedance ? first : second;
        }
        #endregion
    }
}
