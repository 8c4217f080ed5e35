using System.Drawing;
using System.Linq;

namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Represents a smith chart series that joins its data points with straight lines.
    /// </summary>
    public class LineSeries : ChartSeries
    {
        #region Methods
        /// <summary>
        /// Draws the lines between the data points of a visible series in the colour of its palette.
        /// </summary>
        /// <param name="g">The graphics.</param>
        internal void DrawLineSeries(Graphics g)
        {
            if (!this.Visible || this.PointsRegion.Count < 2)
            {
                return;
            }

            using (Pen pen = new Pen(Utils.GetSegmentColor(this, 0), 2f))
            {
                g.DrawLines(pen, this.PointsRegion.Select(region => region.Point).ToArray());
            }
        }
        #endregion
    }
}
