using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// The base of the smith chart axes: gridlines, axis line and labels. Colours and the label font come from the
    /// axis style of the chart.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ChartAxis
    {
        #region Fields

        /// <summary>
        /// π as float, for the arc lengths.
        /// </summary>
        internal const float PI = (float)Math.PI;

        private bool visible = true;

        private bool axisLineVisible = true;

        private float axisLineWidth = 1f;

        private DashStyle axisLineDashStyle = DashStyle.Solid;

        private bool majorGridlinesVisible = true;

        private float majorGridlinesWidth = 1f;

        private DashStyle majorGridlinesDashStyle = DashStyle.Solid;

        private bool minorGridlinesVisible;

        private float minorGridlinesWidth = 0.5f;

        private DashStyle minorGridlinesDashStyle = DashStyle.Solid;

        private int minorGridlinesCount = 8;

        private LabelPlacement labelPlacement = LabelPlacement.Outside;

        private LabelIntersectActions labelIntersectAction = LabelIntersectActions.Hide;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ChartAxis"/> class.
        /// </summary>
        /// <param name="chart">The chart of the axis.</param>
        public ChartAxis(CalroNex chart)
        {
            this.SmithChart = chart;
            this.Style = new AxisStyle(new SmithChartStyleInfoIdentity(chart));
            this.LabelsRegion = new List<LabelRegion>();
            this.MajorGridArcPoints = new List<ArcPoint>();
            this.MinorGridArcPoints = new List<ArcPoint>();
            this.MinorArcCenter = new List<PointF>();
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when an axis label is created; its text, font and colour may be changed.
        /// </summary>
        public event EventHandler<ChartAxisLabelEventArgs> AxisLabelCreated;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the style (colours and label font) of the axis.
        /// </summary>
        [Description("Specifies the appearance of the axis.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AxisStyle Style { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the axis is drawn.
        /// </summary>
        [Description("Specifies the axis visibility.")]
        [DefaultValue(true)]
        public bool Visible
        {
            get { return this.visible; }
            set { this.SetValue(ref this.visible, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the axis line is drawn.
        /// </summary>
        [Description("Specifies the axis line visibility.")]
        [DefaultValue(true)]
        public bool AxisLineVisible
        {
            get { return this.axisLineVisible; }
            set { this.SetValue(ref this.axisLineVisible, value); }
        }

        /// <summary>
        /// Gets or sets the width of the axis line.
        /// </summary>
        [Description("Specifies the axis line width.")]
        [DefaultValue(1f)]
        public float AxisLineWidth
        {
            get { return this.axisLineWidth; }
            set { this.SetValue(ref this.axisLineWidth, value); }
        }

        /// <summary>
        /// Gets or sets the dash style of the axis line.
        /// </summary>
        [Description("Specifies the axis line dash style.")]
        [DefaultValue(DashStyle.Solid)]
        public DashStyle AxisLineDashStyle
        {
            get { return this.axisLineDashStyle; }
            set { this.SetValue(ref this.axisLineDashStyle, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the major gridlines are drawn.
        /// </summary>
        [Description("Specifies the major gridlines visibility.")]
        [DefaultValue(true)]
        public bool MajorGridlinesVisible
        {
            get { return this.majorGridlinesVisible; }
            set { this.SetValue(ref this.majorGridlinesVisible, value); }
        }

        /// <summary>
        /// Gets or sets the width of the major gridlines.
        /// </summary>
        [Description("Specifies the major gridlines width.")]
        [DefaultValue(1f)]
        public float MajorGridlinesWidth
        {
            get { return this.majorGridlinesWidth; }
            set { this.SetValue(ref this.majorGridlinesWidth, value); }
        }

        /// <summary>
        /// Gets or sets the dash style of the major gridlines.
        /// </summary>
        [Description("Specifies the major gridlines dash style.")]
        [DefaultValue(DashStyle.Solid)]
        public DashStyle MajorGridlinesDashStyle
        {
            get { return this.majorGridlinesDashStyle; }
            set { this.SetValue(ref this.majorGridlinesDashStyle, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the minor gridlines are drawn.
        /// </summary>
        [Description("Specifies the minor gridlines visibility.")]
        [DefaultValue(false)]
        public bool MinorGridlinesVisible
        {
            get { return this.minorGridlinesVisible; }
            set { this.SetValue(ref this.minorGridlinesVisible, value); }
        }

        /// <summary>
        /// Gets or sets the width of the minor gridlines.
        /// </summary>
        [Description("Specifies the minor gridlines width.")]
        [DefaultValue(0.5f)]
        public float MinorGridlinesWidth
        {
            get { return this.minorGridlinesWidth; }
            set { this.SetValue(ref this.minorGridlinesWidth, value); }
        }

        /// <summary>
        /// Gets or sets the dash style of the minor gridlines.
        /// </summary>
        [Description("Specifies the minor gridlines dash style.")]
        [DefaultValue(DashStyle.Solid)]
        public DashStyle MinorGridlinesDashStyle
        {
            get { return this.minorGridlinesDashStyle; }
            set { this.SetValue(ref this.minorGridlinesDashStyle, value); }
        }

        /// <summary>
        /// Gets or sets the number of minor intervals per 100 pixels between two major gridlines.
        /// </summary>
        [Description("Specifies the number of minor gridline intervals per 100 pixels.")]
        [DefaultValue(8)]
        public int MinorGridlinesCount
        {
            get { return this.minorGridlinesCount; }
            set { this.SetValue(ref this.minorGridlinesCount, value); }
        }

        /// <summary>
        /// Gets or sets where the labels are placed.
        /// </summary>
        [Description("Specifies the label placement.")]
        [DefaultValue(LabelPlacement.Outside)]
        public LabelPlacement LabelPlacement
        {
            get { return this.labelPlacement; }
            set { this.SetValue(ref this.labelPlacement, value); }
        }

        /// <summary>
        /// Gets or sets what happens to labels that intersect an earlier label.
        /// </summary>
        [Description("Specifies the action for intersecting labels.")]
        [DefaultValue(LabelIntersectActions.Hide)]
        public LabelIntersectActions LabelIntersectAction
        {
            get { return this.labelIntersectAction; }
            set { this.SetValue(ref this.labelIntersectAction, value); }
        }

        /// <summary>
        /// Gets or sets the chart of the axis.
        /// </summary>
        internal CalroNex SmithChart { get; set; }

        /// <summary>
        /// Gets the chart's style of this axis (the radial axis style; the horizontal axis overrides it).
        /// </summary>
        internal virtual AxisStyle ActualStyle
        {
            get { return this.SmithChart.Style.RadialAxisStyle; }
        }

        /// <summary>
        /// Gets the colour of the axis line.
        /// </summary>
        internal Color AxisLineColor
        {
            get { return this.ActualStyle.AxisLineColor; }
        }

        /// <summary>
        /// Gets the colour of the major gridlines.
        /// </summary>
        internal Color MajorGridlinesColor
        {
            get { return this.ActualStyle.MajorGridlinesColor; }
        }

        /// <summary>
        /// Gets the colour of the minor gridlines.
        /// </summary>
        internal Color MinorGridlinesColor
        {
            get { return this.ActualStyle.MinorGridlinesColor; }
        }

        /// <summary>
        /// Gets the colour of the labels.
        /// </summary>
        internal Color ForeColor
        {
            get { return this.ActualStyle.ForeColor; }
        }

        /// <summary>
        /// Gets the font of the labels.
        /// </summary>
        internal Font LabelFont
        {
            get { return this.ActualStyle.LabelFont; }
        }

        /// <summary>
        /// Gets the regions of the drawn labels (hidden labels have an empty region and text).
        /// </summary>
        internal List<LabelRegion> LabelsRegion { get; private set; }

        /// <summary>
        /// Gets the measured major gridline arcs.
        /// </summary>
        internal List<ArcPoint> MajorGridArcPoints { get; private set; }

        /// <summary>
        /// Gets the measured minor gridline arcs.
        /// </summary>
        internal List<ArcPoint> MinorGridArcPoints { get; private set; }

        /// <summary>
        /// Gets the centres of the minor gridline arcs.
        /// </summary>
        internal List<PointF> MinorArcCenter { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Raises the <see cref="AxisLabelCreated"/> event.
        /// </summary>
        /// <param name="e">The label of the event.</param>
        protected virtual void OnAxisLabelCreated(ChartAxisLabelEventArgs e)
        {
            if (this.AxisLabelCreated != null)
            {
                this.AxisLabelCreated(this, e);
            }
        }

        /// <summary>
        /// Sets a field and redraws the chart when the value changed.
        /// </summary>
        private void SetValue<T>(ref T field, T value)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                if (this.SmithChart != null)
                {
                    this.SmithChart.RefreshArea();
                }
            }
        }

        #endregion
    }
}
