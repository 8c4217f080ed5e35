using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Represents the base of the smith chart series: its data (resistance and reactance members of a data source),
    /// markers, data labels, legend text and tooltip.
    /// </summary>
    public abstract class ChartSeries
    {
        #region Private fields
        private object dataSource;
        private string resistanceMember;
        private string reactanceMember;
        private bool visible = true;
        private bool markerVisible;
        private float markerWidth = 8f;
        private float markerHeight = 8f;
        private string legendText = string.Empty;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ChartSeries"/> class.
        /// </summary>
        protected ChartSeries()
        {
            this.DataLabel = new DataLabel() { Series = this };
            this.ColorModel = new ChartColorModel();
            this.ActualData = new List<object>();
            this.PointsRegion = new List<PointRegion>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the default tooltip format: {0} is the resistance, {1} the reactance and {2} the legend text.
        /// </summary>
        public static string DefaulTooltipFormat
        {
            get { return SmithChartResourceWrapper.Resistance + " : {0}\n" + SmithChartResourceWrapper.Reactance + " : {1}"; }
        }

        /// <summary>
        /// Gets or sets the data source (an <see cref="IEnumerable"/> or <see cref="IListSource"/>) of the series.
        /// </summary>
        [Description("Specifies the data source of the series.")]
        public object DataSource
        {
            get { return this.dataSource; }
            set { this.dataSource = value; this.Redraw(); }
        }

        /// <summary>
        /// Gets or sets the name of the data source member that holds the normalized resistance.
        /// </summary>
        [Description("Specifies the data source member holding the resistance.")]
        public string ResistanceMember
        {
            get { return this.resistanceMember; }
            set { this.resistanceMember = value; this.Redraw(); }
        }

        /// <summary>
        /// Gets or sets the name of the data source member that holds the normalized reactance.
        /// </summary>
        [Description("Specifies the data source member holding the reactance.")]
        public string ReactanceMember
        {
            get { return this.reactanceMember; }
            set { this.reactanceMember = value; this.Redraw(); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the series is drawn.
        /// </summary>
        [DefaultValue(true)]
        [Description("Specifies the visibility of the series.")]
        public bool Visible
        {
            get { return this.visible; }
            set
            {
                if (this.visible != value)
                {
                    this.visible = value;
                    this.Redraw();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the markers of the data points are drawn.
        /// </summary>
        [DefaultValue(false)]
        [Description("Specifies the visibility of the markers.")]
        public bool MarkerVisible
        {
            get { return this.markerVisible; }
            set { this.markerVisible = value; this.Redraw(); }
        }

        /// <summary>
        /// Gets or sets the marker width.
        /// </summary>
        [DefaultValue(8f)]
        [Description("Specifies the marker width.")]
        public float MarkerWidth
        {
            get { return this.markerWidth; }
            set { this.markerWidth = value; this.Redraw(); }
        }

        /// <summary>
        /// Gets or sets the marker height.
        /// </summary>
        [DefaultValue(8f)]
        [Description("Specifies the marker height.")]
        public float MarkerHeight
        {
            get { return this.markerHeight; }
            set { this.markerHeight = value; this.Redraw(); }
        }

        /// <summary>
        /// Gets the data label options of the series.
        /// </summary>
        [Description("Specifies the data labels of the series.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DataLabel DataLabel { get; private set; }

        /// <summary>
        /// Gets or sets the text of the series in the legend and the tooltip.
        /// </summary>
        [Description("Specifies the legend text of the series.")]
        public string LegendText
        {
            get { return this.legendText; }
            set { this.legendText = value; this.Redraw(); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a tooltip shows when the mouse is over a data point.
        /// </summary>
        [DefaultValue(false)]
        [Description("Specifies the visibility of the tooltip.")]
        public bool TooltipVisible { get; set; }

        /// <summary>
        /// Gets or sets the tooltip format ({0} resistance, {1} reactance, {2} legend text); empty takes <see cref="DefaulTooltipFormat"/>.
        /// </summary>
        [Description("Specifies the tooltip format.")]
        public string TooltipFormat { get; set; }

        internal CalroNex SmithChart { get; set; }

        internal ChartColorModel ColorModel { get; set; }

        internal List<object> ActualData { get; private set; }

        internal List<PointRegion> PointsRegion { get; private set; }

        internal int DataCount
        {
            get { return this.ActualData.Count; }
        }

        internal bool IsTooltipVisible { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Reads the data source into <see cref="ActualData"/> and the resistance and reactance of each point.
        /// </summary>
        internal void GeneratePoints()
        {
            this.ActualData.Clear();
            this.PointsRegion.Clear();
            IListSource listSource = this.dataSource as IListSource;
            IEnumerable items = listSource != null ? listSource.GetList() : this.dataSource as IEnumerable;
            if (items == null)
            {
                return;
            }

            foreach (object item in items)
            {
                this.ActualData.Add(item);
                this.PointsRegion.Add(new PointRegion() { X = GetValue(item, this.resistanceMember), Y = GetValue(item, this.reactanceMember) });
            }
        }

        /// <summary>
        /// Places each normalized impedance z = r + jx at its reflection coefficient (z - 1) / (z + 1) in the chart circle:
        /// r = 1, x = 0 at the centre, r = 0, x = 0 on the rim at the left; the admittance chart turns it half round.
        /// </summary>
        internal void ValueToPoint()
        {
            float radius = this.SmithChart.AreaRadius;
            float centerX = this.SmithChart.CircleLeftX + radius;
            float centerY = this.SmithChart.CircleTopY + radius;
            int direction = this.SmithChart.IsImpedance ? 1 : -1;
            foreach (PointRegion region in this.PointsRegion)
            {
                double r = region.X, x = region.Y;
                double denominator = (r + 1) * (r + 1) + x * x;
                double real = (r * r + x * x - 1) / denominator;
                double imaginary = 2 * x / denominator;
                region.Point = new PointF(centerX + (float)(direction * real * radius), centerY - (float)(direction * imaginary * radius));
            }
        }

        /// <summary>
        /// Draws the markers of the data points.
        /// </summary>
        /// <param name="g">The graphics.</param>
        internal void UpdateMarker(Graphics g)
        {
            using (SolidBrush brush = new SolidBrush(Utils.GetSegmentColor(this, 0)))
            {
                foreach (PointRegion region in this.PointsRegion)
                {
                    g.FillEllipse(brush, region.Point.X - this.markerWidth / 2, region.Point.Y - this.markerHeight / 2, this.markerWidth, this.markerHeight);
                }
            }
        }

        private static double GetValue(object item, string member)
        {
            return Convert.ToDouble(TypeDescriptor.GetProperties(item).Find(member, true).GetValue(item), CultureInfo.InvariantCulture);
        }

        private void Redraw()
        {
            if (this.SmithChart != null)
            {
                this.SmithChart.RefreshArea();
            }
        }
        #endregion
    }
}
