namespace Syncfusion.WinForms.SmithChart
{
    using System.ComponentModel;
    using System.Drawing;
    using Syncfusion.Styles;

    /// <summary>
    /// The appearance of the smith chart legend: label font and colour, back colour and border.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class LegendStyle : StyleInfoBase
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="LegendStyle"/> class.
        /// </summary>
        public LegendStyle()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LegendStyle"/> class whose changes are told to the chart.
        /// </summary>
        /// <param name="identity">The chart's identity.</param>
        public LegendStyle(SmithChartStyleInfoIdentity identity)
            : base(identity)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the font of the legend items' text.
        /// </summary>
        [Description("Specifies the font of the legend items' text.")]
        public Font LabelFont
        {
            get { return this.GetValue("LabelFont", ChartStyle.DefaultLegendFont); }
            set { this.SetValue("LabelFont", value); }
        }

        /// <summary>
        /// Gets or sets the colour of the legend items' text.
        /// </summary>
        [Description("Specifies the colour of the legend items' text.")]
        public Color ForeColor
        {
            get { return this.GetValue("ForeColor", ChartStyle.DefaultTheme.LegendFore); }
            set { this.SetValue("ForeColor", value); }
        }

        /// <summary>
        /// Gets or sets the back colour of the legend (empty: the chart's).
        /// </summary>
        [Description("Specifies the back colour of the legend.")]
        public Color BackColor
        {
            get { return this.GetValue("BackColor", Color.Empty); }
            set { this.SetValue("BackColor", value); }
        }

        /// <summary>
        /// Gets or sets the colour of the legend border.
        /// </summary>
        [Description("Specifies the colour of the legend border.")]
        public Color BorderColor
        {
            get { return this.GetValue("BorderColor", ChartStyle.DefaultTheme.LegendBorder); }
            set { this.SetValue("BorderColor", value); }
        }

        /// <summary>
        /// Gets or sets the width of the legend border.
        /// </summary>
        [Description("Specifies the width of the legend border.")]
        public int BorderWidth
        {
            get { return this.GetValue("BorderWidth", 2); }
            set { this.SetValue("BorderWidth", value); }
        }
        #endregion
    }
}
