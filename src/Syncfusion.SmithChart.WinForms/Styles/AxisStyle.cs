namespace Syncfusion.WinForms.SmithChart
{
    using System.ComponentModel;
    using System.Drawing;
    using Syncfusion.Styles;

    /// <summary>
    /// The appearance of a smith chart axis: label font and colour, axis line and gridline colours.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AxisStyle : StyleInfoBase
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AxisStyle"/> class.
        /// </summary>
        public AxisStyle()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AxisStyle"/> class whose changes are told to the chart.
        /// </summary>
        /// <param name="identity">The chart's identity.</param>
        public AxisStyle(SmithChartStyleInfoIdentity identity)
            : base(identity)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the font of the axis labels.
        /// </summary>
        [Description("Specifies the font of the axis labels.")]
        public Font LabelFont
        {
            get { return this.GetValue("LabelFont", ChartStyle.DefaultAxisFont); }
            set { this.SetValue("LabelFont", value); }
        }

        /// <summary>
        /// Gets or sets the colour of the axis labels.
        /// </summary>
        [Description("Specifies the colour of the axis labels.")]
        public Color ForeColor
        {
            get { return this.GetValue("ForeColor", ChartStyle.DefaultTheme.AxisFore); }
            set { this.SetValue("ForeColor", value); }
        }

        /// <summary>
        /// Gets or sets the colour of the axis line.
        /// </summary>
        [Description("Specifies the colour of the axis line.")]
        public Color AxisLineColor
        {
            get { return this.GetValue("AxisLineColor", ChartStyle.DefaultTheme.AxisLine); }
            set { this.SetValue("AxisLineColor", value); }
        }

        /// <summary>
        /// Gets or sets the colour of the major gridlines.
        /// </summary>
        [Description("Specifies the colour of the major gridlines.")]
        public Color MajorGridlinesColor
        {
            get { return this.GetValue("MajorGridlinesColor", ChartStyle.DefaultTheme.MajorGridlines); }
            set { this.SetValue("MajorGridlinesColor", value); }
        }

        /// <summary>
        /// Gets or sets the colour of the minor gridlines.
        /// </summary>
        [Description("Specifies the colour of the minor gridlines.")]
        public Color MinorGridlinesColor
        {
            get { return this.GetValue("MinorGridlinesColor", ChartStyle.DefaultTheme.MinorGridlines); }
            set { this.SetValue("MinorGridlinesColor", value); }
        }
        #endregion
    }
}
