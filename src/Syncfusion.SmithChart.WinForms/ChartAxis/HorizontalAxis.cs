using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// The horizontal (resistance) axis of the smith chart: the circles of constant resistance, which all touch the
    /// chart circle at its right end (impedance) or its left end (admittance), and their labels on the horizontal line.
    /// </summary>
    public class HorizontalAxis : ChartAxis
    {
        private List<CirclePoint> labelCollections = new List<CirclePoint>();

        /// <summary>
        /// Initializes a new instance of the <see cref="HorizontalAxis"/> class.
        /// </summary>
        /// <param name="chart">The chart of the axis.</param>
        public HorizontalAxis(CalroNex chart)
            : base(chart)
        {
            this.HorizontalAxisLabels = new float[] { 0, 0.2f, 0.4f, 0.6f, 0.8f, 1f, 1.5f, 2f, 3f, 4f, 5f, 10f, 20f, 50f };
        }

        internal float[] HorizontalAxisLabels { get; set; }

        /// <summary>
        /// Gets the chart's horizontal axis style.
        /// </summary>
        internal override AxisStyle ActualStyle
        {
            get { return this.SmithChart.Style.HorizontalAxisStyle; }
        }

        /// <summary>
        /// Gets 1 in impedance (circles open to the left of the right end), -1 in admittance (mirrored).
        /// </summary>
        private float Side
        {
            get { return this.SmithChart.IsImpedance ? 1f : -1f; }
        }

        #region Measure

        /// <summary>
        /// Fills the chart's HorizontalAxisCircleCollection: resistance r has the centre (cx ± R·r/(1+r), cy) and
        /// the radius R/(1+r).
        /// </summary>
        internal void CalculateAxisRange()
        {
            float radius = this.SmithChart.AreaRadius;
            this.SmithChart.HorizontalAxisCircleCollection.Clear();
            foreach (float axisValue in this.HorizontalAxisLabels)
            {
                this.SmithChart.HorizontalAxisCircleCollection.Add(new CirclePoint
                {
                    CenterX = this.SmithChart.CenterX + this.Side * radius * axisValue / (1 + axisValue),
                    CenterY = this.SmithChart.CenterY,
                    Radius = radius / (1 + axisValue),
                    Value = axisValue,
                });
            }
        }

        internal void MeasureAxis()
        {
            this.MeasureMajorGridLines();
            if (this.MinorGridlinesVisible)
            {
                this.MeasureMinorGridLines();
            }
        }

        /// <summary>
        /// Each major circle as an arc from its far point on the horizontal line to the touching point.
        /// </summary>
        private void MeasureMajorGridLines()
        {
            this.labelCollections.Clear();
            this.MajorGridArcPoints.Clear();
            foreach (CirclePoint circle in this.SmithChart.HorizontalAxisCircleCollection)
            {
                var farPoint = new PointF(circle.CenterX - this.Side * circle.Radius, circle.CenterY);
                this.MajorGridArcPoints.Add(new ArcPoint { StartPoint = farPoint, EndPoint = new PointF(circle.CenterX + this.Side * circle.Radius, circle.CenterY), Size = new SizeF(circle.Radius, circle.Radius) });
                this.labelCollections.Add(new CirclePoint { CenterX = farPoint.X, CenterY = farPoint.Y, Value = circle.Value, Radius = circle.Radius, Angle = this.SmithChart.IsImpedance ? 180 : 0 });
            }
        }

        /// <summary>
        /// Minor circles through evenly spaced points of the horizontal line between two major circles
        /// (MinorGridlinesCount intervals per 100 pixels), each cut off where it meets the reactance arcs ±x.
        /// </summary>
        private void MeasureMinorGridLines()
        {
            float touchX = this.SmithChart.CenterX + this.Side * this.SmithChart.AreaRadius;
            float centerY = this.SmithChart.CenterY;
            this.MinorGridArcPoints.Clear();
            this.MinorArcCenter.Clear();
            for (int i = 0; i < this.labelCollections.Count - 1; i++)
            {
                CirclePoint circlePoint = this.labelCollections[i];
                CirclePoint nextCircle = this.labelCollections[i + 1];
                float length = nextCircle.CenterX - circlePoint.CenterX;
                float arcCount = (float)Math.Floor((this.MinorGridlinesCount / 100f) * Math.Abs(length));
                float reactance = this.MinorGridlineReactance(nextCircle.Value);
                CirclePoint negative = this.SmithChart.RadialAxisCircleCollection.FirstOrDefault(c => c.Value == -reactance);
                CirclePoint positive = this.SmithChart.RadialAxisCircleCollection.FirstOrDefault(c => c.Value == reactance);
                if (negative == null || positive == null)
                {
                    continue;
                }

                for (int k = 1; k < arcCount; k++)
                {
                    float farX = circlePoint.CenterX + length * k / arcCount;
                    float radius = Math.Abs(touchX - farX) / 2;
                    var arcCenter = new PointF((touchX + farX) / 2, centerY);
                    PointF startPoint = Utils.IntersectingCirclePoints(arcCenter.X, arcCenter.Y, radius, negative.CenterX, negative.CenterY, negative.Radius, this.SmithChart.IsImpedance);
                    PointF endPoint = Utils.IntersectingCirclePoints(arcCenter.X, arcCenter.Y, radius, positive.CenterX, positive.CenterY, positive.Radius, this.SmithChart.IsImpedance);
                    this.MinorArcCenter.Add(arcCenter);
                    this.MinorGridArcPoints.Add(new ArcPoint { StartPoint = startPoint, EndPoint = endPoint, Size = new SizeF(radius, radius) });
                }
            }
        }

        /// <summary>
        /// The reactance whose arcs cut a minor circle off (as the radial axis cuts its minor arcs at resistance circles).
        /// </summary>
        private float MinorGridlineReactance(float resistance)
        {
            return resistance >= 3f ? 20f : (resistance > 1.5f ? 10f : (resistance >= 0.6f ? 3f : 2f));
        }

        #endregion

        #region Draw

        internal void DrawMajorArcs(Graphics g)
        {
            using (Pen majorGridLine = new Pen(this.MajorGridlinesColor, this.MajorGridlinesWidth) { DashStyle = this.MajorGridlinesDashStyle })
            {
                foreach (ArcPoint arcPoint in this.MajorGridArcPoints)
                {
                    float radius = arcPoint.Size.Width;
                    if (radius > 0)
                    {
                        float centerX = (arcPoint.StartPoint.X + arcPoint.EndPoint.X) / 2;
                        g.DrawEllipse(majorGridLine, centerX - radius, arcPoint.StartPoint.Y - radius, radius * 2, radius * 2);
                    }
                }
            }
        }

        /// <summary>
        /// Draws each minor arc clockwise from its start (at -x) to its end (at +x), i.e. through the far side.
        /// </summary>
        internal void DrawMinorArcs(Graphics g)
        {
            using (Pen minorGridLine = new Pen(this.MinorGridlinesColor, this.MinorGridlinesWidth) { DashStyle = this.MinorGridlinesDashStyle })
            {
                for (int i = 0; i < this.MinorGridArcPoints.Count; i++)
                {
                    ArcPoint arcPoint = this.MinorGridArcPoints[i];
                    PointF center = this.MinorArcCenter[i];
                    float radius = arcPoint.Size.Width;
                    float startAngle = AxisUtils.CircleXYRadianValue(center.X, center.Y, arcPoint.StartPoint.X, arcPoint.StartPoint.Y) * (180 / PI);
                    float endAngle = AxisUtils.CircleXYRadianValue(center.X, center.Y, arcPoint.EndPoint.X, arcPoint.EndPoint.Y) * (180 / PI);
                    float sweepAngle = endAngle - startAngle < 0 ? endAngle - startAngle + 360 : endAngle - startAngle;
                    if (radius > 0)
                    {
                        g.DrawArc(minorGridLine, center.X - radius, center.Y - radius, radius * 2, radius * 2, startAngle, sweepAngle);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the axis line: the chart circle, where the resistance is 0.
        /// </summary>
        internal void DrawAxisLine(Graphics g)
        {
            float radius = this.SmithChart.AreaRadius;
            using (Pen pen = new Pen(this.AxisLineColor, this.AxisLineWidth) { DashStyle = this.AxisLineDashStyle })
            {
                g.DrawEllipse(pen, this.SmithChart.CenterX - radius, this.SmithChart.CenterY - radius, radius * 2, radius * 2);
            }
        }

        /// <summary>
        /// Draws the labels just above the horizontal line at each circle's far point: outside the circle (away from
        /// the touching point) or inside it. The value 0 is left to the radial axis, whose label 0 stands there; with
        /// Hide, a label that intersects an earlier one or a radial axis label (drawn before) is hidden.
        /// </summary>
        internal void UpdateAxisLabels(Graphics g)
        {
            float labelMargin = 2;
            float direction = this.LabelPlacement == LabelPlacement.Outside ? -this.Side : this.Side;
            this.LabelsRegion.Clear();
            foreach (CirclePoint circlePoint in this.labelCollections.Where(c => c.Value != 0))
            {
                var label = new Label { Text = circlePoint.Value.ToString(), ForeColor = this.ForeColor, Font = this.LabelFont };
                this.OnAxisLabelCreated(new ChartAxisLabelEventArgs() { Label = label });
                SizeF labelSize = g.MeasureString(label.Text, label.Font);
                float left = direction > 0 ? circlePoint.CenterX + labelMargin : circlePoint.CenterX - labelMargin - labelSize.Width;
                float top = circlePoint.CenterY - labelSize.Height;
                var region = new LabelRegion { Left = (int)left, Top = (int)top, Right = (int)(left + labelSize.Width), Bottom = (int)(top + labelSize.Height), Label = label };
                if (this.LabelIntersectAction == LabelIntersectActions.Hide && this.LabelsRegion.Concat(this.SmithChart.RadialAxis.LabelsRegion).Any(r => AxisUtils.IsIntersectRectangle(r, region)))
                {
                    region.Left = region.Top = region.Right = region.Bottom = 0;
                    label.Text = string.Empty;
                }

                this.LabelsRegion.Add(region);
                using (Brush brush = new SolidBrush(label.ForeColor))
                {
                    g.DrawString(label.Text, label.Font, brush, region.Left, region.Top);
                }
            }
        }

        #endregion
    }
}
