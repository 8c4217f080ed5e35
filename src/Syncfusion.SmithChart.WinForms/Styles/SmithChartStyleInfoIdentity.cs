namespace Syncfusion.WinForms.SmithChart
{
    using Syncfusion.Styles;

    /// <summary>
    /// Tells a smith chart that one of its styles changed: the values set on the axes' and the legend's styles
    /// are copied into the chart's style, and the chart is drawn again.
    /// </summary>
    public class SmithChartStyleInfoIdentity : StyleInfoIdentityBase
    {
        #region Fields
        private readonly CalroNex chart;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SmithChartStyleInfoIdentity"/> class.
        /// </summary>
        /// <param name="chart">The chart that owns the style.</param>
        public SmithChartStyleInfoIdentity(CalroNex chart)
        {
            this.chart = chart;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Copies the axes' and the legend's own style values into the chart's style and redraws the chart.
        /// </summary>
        /// <param name="style">The style that changed.</param>
        /// <param name="propertyName">The name of the changed value.</param>
        public override void OnStyleChanged(StyleInfoBase style, string propertyName)
        {
            ChartStyle chartStyle = this.chart.Style;
            if (chartStyle == null)
            {
                return;
            }

            if (this.chart.HorizontalAxis != null)
            {
                chartStyle.HorizontalAxisStyle.ModifyStyle(this.chart.HorizontalAxis.Style.Store, StyleModifyType.Override);
            }

            if (this.chart.RadialAxis != null)
            {
                chartStyle.RadialAxisStyle.ModifyStyle(this.chart.RadialAxis.Style.Store, StyleModifyType.Override);
            }

            if (this.chart.Legend != null)
            {
                chartStyle.LegendStyle.ModifyStyle(this.chart.Legend.Style.Store, StyleModifyType.Override);
            }

            this.chart.RefreshArea();
        }
        #endregion
    }
}
