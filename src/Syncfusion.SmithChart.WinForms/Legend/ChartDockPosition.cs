namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Specifies where the legend is placed in the smith chart.
    /// </summary>
    public enum ChartDockPosition
    {
        /// <summary>
        /// The legend is placed above the chart area.
        /// </summary>
        Top,

        /// <summary>
        /// The legend is placed below the chart area.
        /// </summary>
        Bottom,

        /// <summary>
        /// The legend is placed left of the chart area.
        /// </summary>
        Left,

        /// <summary>
        /// The legend is placed right of the chart area.
        /// </summary>
        Right,

        /// <summary>
        /// The legend floats over the chart at <see cref="ChartLegend.OffsetX"/> and <see cref="ChartLegend.OffsetY"/>.
        /// </summary>
        Floating
    }
}
