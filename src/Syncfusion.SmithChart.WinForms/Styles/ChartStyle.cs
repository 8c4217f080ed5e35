namespace Syncfusion.WinForms.SmithChart
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using Syncfusion.Styles;

    /// <summary>
    /// The appearance of the smith chart: title font and colours, chart area, and the styles of its axes and legend.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ChartStyle : StyleInfoBase
    {
        #region Themes
        /// <summary>
        /// The colours of the default theme.
        /// </summary>
        internal static readonly ThemeColors DefaultTheme = new ThemeColors(Color.White, 0x333333, Color.White, 0xD0D0D0, 0x686868, 0x707070, 0xBDBDBD, 0xE6E6E6, 0x333333, 0x858585);

        /// <summary>
        /// The default font of the axis labels.
        /// </summary>
        internal static readonly Font DefaultAxisFont = new Font("Segoe UI", 10f);

        /// <summary>
        /// The default font of the legend items.
        /// </summary>
        internal static readonly Font DefaultLegendFont = new Font("Segoe UI", 10f);

        /// <summary>
        /// The colours of each theme, by theme name.
        /// </summary>
        private static readonly Dictionary<string, ThemeColors> Themes = new Dictionary<string, ThemeColors>
        {
            { "Office2016Colorful", DefaultTheme },
            { "Office2016White", new ThemeColors(Color.White, 0x262626, Color.White, 0xC6C6C6, 0x444444, 0x5C5C5C, 0xC6C6C6, 0xEAEAEA, 0x262626, 0xABABAB) },
            { "Office2016DarkGray", new ThemeColors(Color.FromArgb(0x44, 0x44, 0x44), 0xF0F0F0, Color.FromArgb(0x44, 0x44, 0x44), 0x6A6A6A, 0xDADADA, 0xB0B0B0, 0x6A6A6A, 0x555555, 0xF0F0F0, 0xB0B0B0) },
            { "Office2016Black", new ThemeColors(Color.FromArgb(0x26, 0x26, 0x26), 0xFFFFFF, Color.FromArgb(0x26, 0x26, 0x26), 0x444444, 0xD0D0D0, 0x9A9A9A, 0x444444, 0x363636, 0xFFFFFF, 0x9A9A9A) },
        };
        #endregion

        #region Fields
        private Font titleFont = new Font("Segoe UI", 16f, FontStyle.Bold);
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ChartStyle"/> class whose changes are told to the chart.
        /// </summary>
        /// <param name="identity">The chart's identity.</param>
        public ChartStyle(SmithChartStyleInfoIdentity identity)
            : base(identity)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the font of the chart title.
        /// </summary>
        [Description("Specifies the font of the chart title.")]
        public Font Font
        {
            get { return this.GetValue("Font", this.titleFont); }
            set { this.SetValue("Font", value); }
        }

        /// <summary>
        /// Gets or sets the colour of the chart title.
        /// </summary>
        [Description("Specifies the colour of the chart title.")]
        public Color ForeColor
        {
            get { return this.GetValue("ForeColor", DefaultTheme.Fore); }
            set { this.SetValue("ForeColor", value); }
        }

        /// <summary>
        /// Gets or sets the back colour of the chart.
        /// </summary>
        [Description("Specifies the back colour of the chart.")]
        public Color BackColor
        {
            get { return this.GetValue("BackColor", DefaultTheme.Back); }
            set { this.SetValue("BackColor", value); }
        }

        /// <summary>
        /// Gets or sets the border colour of the chart area.
        /// </summary>
        [Description("Specifies the border colour of the chart area.")]
        public Color ChartAreaBorderColor
        {
            get { return this.GetValue("ChartAreaBorderColor", DefaultTheme.AreaBorder); }
            set { this.SetValue("ChartAreaBorderColor", value); }
        }

        /// <summary>
        /// Gets or sets the border width of the chart area.
        /// </summary>
        [Description("Specifies the border width of the chart area.")]
        public int ChartAreaBorderWidth
        {
            get { return this.GetValue("ChartAreaBorderWidth", 1); }
            set { this.SetValue("ChartAreaBorderWidth", value); }
        }

        /// <summary>
        /// Gets or sets the back colour of the chart area.
        /// </summary>
        [Description("Specifies the back colour of the chart area.")]
        public Color ChartAreaBackColor
        {
            get { return this.GetValue("ChartAreaBackColor", DefaultTheme.AreaBack); }
            set { this.SetValue("ChartAreaBackColor", value); }
        }

        /// <summary>
        /// Gets or sets the style of the horizontal axis.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AxisStyle HorizontalAxisStyle { get; set; }

        /// <summary>
        /// Gets or sets the style of the radial axis.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AxisStyle RadialAxisStyle { get; set; }

        /// <summary>
        /// Gets or sets the style of the legend.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public LegendStyle LegendStyle { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Gives the chart the colours of its theme (<see cref="Syncfusion.Windows.Forms.Core.BaseControl.ThemeName"/>);
        /// values set on the axes' and the legend's own styles stay.
        /// </summary>
        /// <param name="chart">The chart.</param>
        public void UpdateStyles(CalroNex chart)
        {
            ThemeColors theme;
            if (!Themes.TryGetValue(chart.ThemeName ?? string.Empty, out theme))
            {
                theme = DefaultTheme;
            }

            this.Store.SetValue("BackColor", theme.Back);
            this.Store.SetValue("ForeColor", theme.Fore);
            this.Store.SetValue("ChartAreaBackColor", theme.AreaBack);
            this.Store.SetValue("ChartAreaBorderColor", theme.AreaBorder);
            foreach (AxisStyle axisStyle in new[] { this.HorizontalAxisStyle, this.RadialAxisStyle })
            {
                axisStyle.ForeColor = theme.AxisFore;
                axisStyle.AxisLineColor = theme.AxisLine;
                axisStyle.MajorGridlinesColor = theme.MajorGridlines;
                axisStyle.MinorGridlinesColor = theme.MinorGridlines;
            }

            this.LegendStyle.ForeColor = theme.LegendFore;
            this.LegendStyle.BorderColor = theme.LegendBorder;
            this.OnStyleChanged("ThemeName");
        }

        /// <summary>
        /// Releases the style and the styles of the axes and the legend.
        /// </summary>
        public override void Dispose()
        {
            this.HorizontalAxisStyle?.Dispose();
            this.RadialAxisStyle?.Dispose();
            this.LegendStyle?.Dispose();
            this.titleFont.Dispose();
            base.Dispose();
        }
        #endregion

        #region ThemeColors
        /// <summary>
        /// The colours of one theme.
        /// </summary>
        internal sealed class ThemeColors
        {
            internal ThemeColors(Color back, int fore, Color areaBack, int areaBorder, int axisFore, int axisLine, int majorGridlines, int minorGridlines, int legendFore, int legendBorder)
            {
                this.Back = back;
                this.Fore = Color.FromArgb(255, Color.FromArgb(fore));
                this.AreaBack = areaBack;
                this.AreaBorder = Color.FromArgb(255, Color.FromArgb(areaBorder));
                this.AxisFore = Color.FromArgb(255, Color.FromArgb(axisFore));
                this.AxisLine = Color.FromArgb(255, Color.FromArgb(axisLine));
                this.MajorGridlines = Color.FromArgb(255, Color.FromArgb(majorGridlines));
                this.MinorGridlines = Color.FromArgb(255, Color.FromArgb(minorGridlines));
                this.LegendFore = Color.FromArgb(255, Color.FromArgb(legendFore));
                this.LegendBorder = Color.FromArgb(255, Color.FromArgb(legendBorder));
            }

            internal Color Back { get; }

            internal Color Fore { get; }

            internal Color AreaBack { get; }

            internal Color AreaBorder { get; }

            internal Color AxisFore { get; }

            internal Color AxisLine { get; }

            internal Color MajorGridlines { get; }

            internal Color MinorGridlines { get; }

            internal Color LegendFore { get; }

            internal Color LegendBorder { get; }
        }
        #endregion
    }
}
