using System.Drawing;

namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Represents a data point of a series: its values and its place in the chart.
    /// </summary>
    public class PointRegion
    {
        /// <summary>
        /// Gets or sets the resistance.
        /// </summary>
        internal double X { get; set; }

        /// <summary>
        /// Gets or sets the reactance.
        /// </summary>
        internal double Y { get; set; }

        /// <summary>
        /// Gets or sets the point in the chart.
        /// </summary>
        internal PointF Point { get; set; }
    }
}
