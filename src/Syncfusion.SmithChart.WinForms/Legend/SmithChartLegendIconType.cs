namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Specifies the shape of the legend icons.
    /// </summary>
    public enum SmithChartLegendIconType
    {
        /// <summary>
        /// A circle.
        /// </summary>
        Circle,

        /// <summary>
        /// A rectangle.
        /// </summary>
        Rectangle,

        /// <summary>
        /// A diamond.
        /// </summary>
        Diamond,

        /// <summary>
        /// A triangle.
        /// </summary>
        Triangle
    }
}
