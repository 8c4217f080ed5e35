/*
 * Builds and draws the curved grid arcs of a Smith chart, one per entry of a fixed value table,
 * along with their minor arcs and labels. Each arc runs from the horizontal diameter to the outer
 * rim. CalculateAxisRange turns each value into a circle stored in the chart's
 * RadialAxisCircleCollection. MeasureAxis then clips each circle between a chosen horizontal-axis
 * circle and the outer rim, filling MajorGridArcPoints and a private list of label anchors, and,
 * when enabled, minor arcs built from pairs of neighbouring anchors. The draw methods and
 * UpdateAxisLabels only read these lists, so they must run after measuring. IsImpedance mirrors
 * the geometry left to right.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
namespace Syncfusion.WinForms.SmithChart
{
    public class RadialAxis : ChartAxis
    {
        /// <summary>
        /// Label anchors filled by MeasureMajorGridLines in the same order as
        /// RadialAxisCircleCollection. Each holds the rim point, its angle in degrees and the axis
        /// value. UpdateAxisLabels and MeasureMinorGridLines read it.
        /// </summary>
        private List<CirclePoint> labelCollections = new List<CirclePoint>();
        public RadialAxis(CalroNex chart)
            : base(chart)
        {
            // Values ascend from -50 to 50 with 0 in the middle. A value v gives a circle of
            // radius AreaRadius / |v|, so large values make small circles near the rim and 0
            // becomes a straight line.
            this.RadialAxisLabels = new float[] { -50f, -20f, -10f, -5f, -4f, -3f, -2f, -1.5f, -1f, -0.8f, -0.6f, -0.4f, -0.2f, 0, 0.2f, 0.4f, 0.6f, 0.8f, 1f, 1.5f, 2f, 3f, 4f, 5f, 10f, 20f, 50f };
        }
        internal float[] RadialAxisLabels { get; set; }
        /// <summary>
        /// Major arcs are measured first because the minor arcs are built from the label anchors
        /// that this step produces.
        /// </summary>
        internal void MeasureAxis()
        {
            this.MeasureMajorGridLines();
            if (this.MinorGridlinesVisible)
            {
                this.MeasureMinorGridLines();
            }
        }
        /// <summary>
        /// Fills RadialAxisCircleCollection, which MeasureMajorGridLines and DrawMajorArcs both
        /// read by index. It must therefore run before MeasureAxis.
        /// </summary>
        internal void CalculateAxisRange()
        {
            float diameter = this.SmithChart.AreaRadius * 2;
            float radialY;
            PointF radialPoint;
            // Every circle is centred on the vertical line through the rim point on the horizontal
            // diameter: the right edge in impedance mode, the left edge otherwise.
            if (this.SmithChart.IsImpedance)
            {
                radialPoint = new PointF(this.SmithChart.CircleLeftX + diameter, this.SmithChart.CircleTopY + this.SmithChart.AreaRadius);
            }
            else
            {
                radialPoint = new PointF(this.SmithChart.CircleLeftX, this.SmithChart.CircleTopY + this.SmithChart.AreaRadius);
            }
            this.SmithChart.RadialAxisCircleCollection.Clear();
            // Clearing first and adding in label order keeps the collection's indices aligned with
            // RadialAxisLabels.
            for (int i = 0; i < this.RadialAxisLabels.Length; i++)
            {
                float axisValue = this.RadialAxisLabels[i];
                // Example: with AreaRadius 100 the diameter is 200, so value 2 gives |0.5 * 200 /
                // 2| = 50 and value -0.5 gives 200. Value 0 divides by zero and yields an infinite
                // radius, which later code treats as a straight line.
                float radialRadius = Math.Abs(((1 / axisValue) * diameter) / 2f);
                float radialX = radialPoint.X;
                // Positive values go above the diameter in impedance mode and negative ones go
                // below. Admittance mode flips this, so each circle touches the diameter at the
                // edge point.
                if (this.SmithChart.IsImpedance)
                {
                    radialY = axisValue > 0 ? radialPoint.Y - radialRadius : radialPoint.Y + radialRadius;
                }
                else
                {
                    radialY = axisValue < 0 ? radialPoint.Y - radialRadius : radialPoint.Y + radialRadius;
                }
                this.SmithChart.RadialAxisCircleCollection.Add(new CirclePoint
                {
                    CenterX = radialX,
                    CenterY = radialY,
                    Radius = radialRadius,
                    Value = axisValue,
                });
            }
        }
        /// <summary>
        /// Draws one label per anchor from the last MeasureAxis call. The label handler may change
        /// the text before it is measured and placed.
        /// </summary>
        internal void UpdateAxisLabels(Graphics g)
        {
            float labelMargin = 2;
            PointF labelPoints;
            int lastLabel = 0;
            this.LabelsRegion.Clear();
            for (int i = 0; i < this.labelCollections.Count; i++)
            {
                var circlePoint = this.labelCollections[i];
                var label = new Label();
                label.Text = this.labelCollections[i].Value.ToString();
                label.ForeColor = this.ForeColor;
                label.Font = this.LabelFont;
                this.OnAxisLabelCreated(new ChartAxisLabelEventArgs() { Label = label });
                SizeF labelSize = g.MeasureString(label.Text, this.LabelFont);
                // The rounded angle only picks the placement rule. The exact angle still positions
                // the point on the rim.
                float circlePointAngle = (float)Math.Round(circlePoint.Angle, 2);
                // Outside labels sit 2 pixels beyond the rim and inside labels 2 pixels within it.
                // The AxisUtils helpers then offset the box by its size according to the angle.
                if (this.LabelPlacement == LabelPlacement.Outside)
                {
                    PointF radialPoint = AxisUtils.CirclePointPosition(this.SmithChart.CenterX, this.SmithChart.CenterY, circlePoint.Angle, this.SmithChart.AreaRadius + labelMargin);
                    labelPoints = AxisUtils.SetLabelsOutsidePosition(circlePointAngle, new PointF(radialPoint.X, radialPoint.Y), labelSize);
                }
                else
                {
                    PointF radialPoint = AxisUtils.CirclePointPosition(this.SmithChart.CenterX, this.SmithChart.CenterY, circlePoint.Angle, this.SmithChart.AreaRadius - labelMargin);
                    labelPoints = AxisUtils.SetLabelsInsidePosition(circlePointAngle, new PointF(radialPoint.X, radialPoint.Y), labelSize);
                }
                this.LabelsRegion.Add(new LabelRegion { Left = (int)labelPoints.X, Top = (int)labelPoints.Y, Right = (int)(labelPoints.X + labelSize.Width), Bottom = (int)(labelPoints.Y + labelSize.Height), Label = label });
                lastLabel = this.LabelsRegion.Count - 1;
                var currentLabel = this.LabelsRegion[lastLabel];
                // The whole region list is rechecked after each addition. A label that overlaps an
                // earlier one gets empty text before it is drawn, so it renders as nothing.
                if (this.LabelIntersectAction == LabelIntersectActions.Hide)
                {
                    this.RemoveIntersectLabels();
                }
                using (Pen pen = new Pen(currentLabel.Label.ForeColor))
                {
                    g.DrawString(currentLabel.Label.Text, currentLabel.Label.Font, pen.Brush, currentLabel.Left, currentLabel.Top);
                }
            }
        }
        /// <summary>
        /// Returns the widest label width in pixels, measured with LabelFont after the label
        /// handler runs. Returns 0 if the label table is empty.
        /// </summary>
        internal float MaximumLabelLength(Graphics g)
        {
            float labelMaxLength = 0;
            for (int i = 0; i < this.RadialAxisLabels.Length; i++)
            {
                var label = new Label();
                label.Text = this.RadialAxisLabels[i].ToString();
                this.OnAxisLabelCreated(new ChartAxisLabelEventArgs() { Label = label });
                SizeF labelSize = g.MeasureString(label.Text, this.LabelFont);
                if (labelMaxLength < labelSize.Width)
                {
                    labelMaxLength = labelSize.Width;
                }
            }
            return labelMaxLength;
        }
        /// <summary>
        /// Draws the arc for each major point by pairing MajorGridArcPoints[i] with
        /// RadialAxisCircleCollection[i], so both lists must keep the same order and count.
        /// </summary>
        internal void DrawMajorArcs(Graphics g)
        {
            float sweepAngle = 0f;
            for (int i = 0; i < this.MajorGridArcPoints.Count; i++)
            {
                ArcPoint radialPoint = this.MajorGridArcPoints[i];
                CirclePoint circlePoints = this.SmithChart.RadialAxisCircleCollection[i];
                RectangleF arcRectangle = new RectangleF(circlePoints.CenterX - circlePoints.Radius, circlePoints.CenterY - circlePoints.Radius, circlePoints.Radius * 2, circlePoints.Radius * 2);
                float startAngle = AxisUtils.CircleXYRadianValue(
                    circlePoints.CenterX,
                    circlePoints.CenterY,
                    radialPoint.StartPoint.X,
                    radialPoint.StartPoint.Y
                );
                float endAngle = AxisUtils.CircleXYRadianValue(
                    circlePoints.CenterX,
                    circlePoints.CenterY,
                    radialPoint.EndPoint.X,
                    radialPoint.EndPoint.Y
                );
                // CircleXYRadianValue gives radians. Graphics.DrawArc takes degrees measured
                // clockwise from the positive x axis.
                startAngle *= (180 / PI);
                endAngle *= (180 / PI);
                // In admittance mode the sweep must cross the 0/360 seam, so its sign is chosen by
                // value. Example: a negative value with start 10 and end 300 gives 300 - 370 =
                // -70, drawn counterclockwise. A positive value with start 300 and end 60 gives
                // 420 - 300 = 120, drawn clockwise.
                if (this.SmithChart.IsImpedance)
                {
                    sweepAngle = endAngle - startAngle;
                }
                else
                {
                    if (circlePoints.Value <= 0)
                    {
                        if (endAngle >= 270f)
                        {
                            sweepAngle = endAngle - (360 + startAngle);
                        }
                        else
                        {
                            sweepAngle = endAngle - startAngle;
                        }
                    }
                    else
                    {
                        if (endAngle <= 270f)
                        {
                            sweepAngle = (360 + endAngle) - startAngle;
                        }
                        else
                        {
                            sweepAngle = endAngle - startAngle;
                        }
                    }
                }
                using (Pen majorGridLine = new Pen(this.MajorGridlinesColor, this.MajorGridlinesWidth) { DashStyle = this.MajorGridlinesDashStyle })
                {
                    // The zero value has an infinite circle, so it is drawn as a straight segment
                    // between its stored points.
                    if (this.SmithChart.RadialAxisCircleCollection[i].Value == 0f)
                    {
                        g.DrawLine(majorGridLine, radialPoint.StartPoint.X, radialPoint.StartPoint.Y, radialPoint.EndPoint.X, radialPoint.EndPoint.Y);
                        continue;
                    }
                    // A zero-sized rectangle is skipped because DrawArc is not given an empty
                    // bounding box.
                    if (arcRectangle.Width != 0 && arcRectangle.Height != 0)
                    {
                        g.DrawArc(majorGridLine, arcRectangle, startAngle, sweepAngle);
                    }
                }
            }
        }
        /// <summary>
        /// Minor arcs use MinorArcCenter[i] as the centre and Size.Width as the radius, so
        /// MinorArcCenter and MinorGridArcPoints must stay index-aligned, as MeasureMinorGridLines
        /// builds them.
        /// </summary>
        internal void DrawMinorArcs(Graphics g)
        {
            float sweepAngle = 0f;
            for (int i = 0; i < this.MinorGridArcPoints.Count; i++)
            {
                ArcPoint radialPoint = this.MinorGridArcPoints[i];
                float xPoint = this.MinorArcCenter[i].X;
                float yPoint = this.MinorArcCenter[i].Y;
                RectangleF arcRectangle = new RectangleF(xPoint - radialPoint.Size.Width, yPoint - radialPoint.Size.Width, radialPoint.Size.Width * 2, radialPoint.Size.Width * 2);
                float startAngle = AxisUtils.CircleXYRadianValue(
                    xPoint,
                    yPoint,
                    radialPoint.StartPoint.X,
                    radialPoint.StartPoint.Y
                );
                float endAngle = AxisUtils.CircleXYRadianValue(
                    xPoint,
                    yPoint,
                    radialPoint.EndPoint.X,
                    radialPoint.EndPoint.Y
                );
                startAngle *= (180 / PI);
                endAngle *= (180 / PI);
                if (this.SmithChart.IsImpedance)
                {
                    sweepAngle = endAngle - startAngle;
                }
                else
                {
                    // Here the quadrant test uses the start angle rather than the axis value, but
                    // it applies the same seam-crossing rule as DrawMajorArcs.
                    if (startAngle <= 270f)
                    {
                        if (endAngle >= 270f)
                        {
                            sweepAngle = endAngle - (360 + startAngle);
                        }
                        else
                        {
                            sweepAngle = endAngle - startAngle;
                        }
                    }
                    else
                    {
                        if (endAngle <= 270f)
                        {
                            sweepAngle = (360 + endAngle) - startAngle;
                        }
                        else
                        {
                            sweepAngle = endAngle - startAngle;
                        }
                    }
                }
                using (Pen minorGridLine = new Pen(this.MinorGridlinesColor, this.MinorGridlinesWidth) { DashStyle = this.MinorGridlinesDashStyle })
                {
                    g.DrawArc(minorGridLine, arcRectangle, startAngle, sweepAngle);
                }
            }
        }
        /// <summary>
        /// Draws the horizontal diameter at the chart's vertical centre, CircleTopY + AreaRadius,
        /// from the left rim to the right rim.
        /// </summary>
        internal void DrawAxisLine(Graphics g)
        {
            PointF leftRadialPoint = new PointF(this.SmithChart.CenterX - this.SmithChart.AreaRadius, this.SmithChart.CircleTopY + this.SmithChart.AreaRadius);
            PointF rightRadialPoint = new PointF(this.SmithChart.CenterX + this.SmithChart.AreaRadius, this.SmithChart.CircleTopY + this.SmithChart.AreaRadius);
            using (Pen pen = new Pen(this.AxisLineColor, this.AxisLineWidth) { DashStyle = this.AxisLineDashStyle })
            {
                g.DrawLine(pen, leftRadialPoint.X, leftRadialPoint.Y, rightRadialPoint.X, rightRadialPoint.Y);
            }
        }
        /// <summary>
        /// Pairwise scan: any later region that overlaps an earlier one gets zeroed bounds and
        /// empty text. Earlier labels therefore win. The second loop copies each region's position
        /// onto its Label.
        /// </summary>
        private void RemoveIntersectLabels()
        {
            for (int i = 0; i < this.LabelsRegion.Count - 1; i++)
            {
                var startLabelsRegion = this.LabelsRegion[i];
                for (int k = i + 1; k < this.LabelsRegion.Count; k++)
                {
                    var nextLabelsRegion = this.LabelsRegion[k];
                    if (AxisUtils.IsIntersectRectangle(startLabelsRegion, nextLabelsRegion))
                    {
                        nextLabelsRegion.Left = nextLabelsRegion.Top = nextLabelsRegion.Right = nextLabelsRegion.Bottom = 0;
                        nextLabelsRegion.Label.Text = string.Empty;
                    }
                }
            }
            for (int i = 0; i < this.LabelsRegion.Count; i++)
            {
                var labelsRegion = this.LabelsRegion[i];
                labelsRegion.Label.Left = (int)labelsRegion.Left;
                labelsRegion.Label.Top = (int)labelsRegion.Top;
            }
        }
        /// <summary>
        /// Turns each circle into a clipped arc plus a label anchor at the point where the arc
        /// meets the rim. The anchor angle is measured from the chart centre in degrees.
        /// </summary>
        private void MeasureMajorGridLines()
        {
            this.labelCollections.Clear();
            this.MajorGridArcPoints.Clear();
            for (int i = 0; i < this.SmithChart.RadialAxisCircleCollection.Count; i++)
            {
                var radialPoint = this.SmithChart.RadialAxisCircleCollection[i];
                // Skips degenerate circles. Zero has an infinite radius, so it passes this check
                // and takes the straight-line branch below.
                if (!(radialPoint.Radius <= double.Epsilon))
                {
                    var axisValue = radialPoint.Value;
                    var majorArcPoints = this.CalculateMajorArcStartEndPoints(radialPoint, Math.Abs(axisValue));
                    PointF arcStartPoint = majorArcPoints[0];
                    PointF arcEndPoint = majorArcPoints[1];
                    float angle = AxisUtils.CircleXYRadianValue(this.SmithChart.CenterX, this.SmithChart.CenterY, arcEndPoint.X, arcEndPoint.Y) * (180 / PI);
                    PointF startPoint, endPoint;
                    if (axisValue != 0)
                    {
                        startPoint = new PointF(arcStartPoint.X, arcStartPoint.Y);
                        endPoint = new PointF(arcEndPoint.X, arcEndPoint.Y);
                        SizeF circleSize = new SizeF(radialPoint.Radius, radialPoint.Radius);
                        this.MajorGridArcPoints.Add(new ArcPoint { StartPoint = startPoint, EndPoint = endPoint, Size = circleSize });
                        // The label anchor is the arc's end point on the rim, so labels follow the
                        // arc ends around the circle.
                        this.labelCollections.Add(new CirclePoint { CenterX = arcEndPoint.X, CenterY = arcEndPoint.Y, Angle = angle, Value = axisValue, Radius = this.SmithChart.AreaRadius });
                    }
                    else
                    {
                        // Value 0 becomes the full horizontal diameter. Its label sits at 180
                        // degrees in impedance mode and at 360 otherwise.
                        startPoint = new PointF(this.SmithChart.CircleLeftX, this.SmithChart.CenterY);
                        endPoint = new PointF(this.SmithChart.CenterX + this.SmithChart.AreaRadius, this.SmithChart.CenterY);
                        this.MajorGridArcPoints.Add(new ArcPoint { StartPoint = startPoint, EndPoint = endPoint });
                        this.labelCollections.Add(new CirclePoint { CenterX = this.SmithChart.IsImpedance ? this.SmithChart.CenterX - this.SmithChart.AreaRadius : this.SmithChart.CenterX + this.SmithChart.AreaRadius, CenterY = this.SmithChart.CenterY, Angle = this.SmithChart.IsImpedance ? 180 : 360, Value = axisValue, Radius = this.SmithChart.AreaRadius });
                    }
                }
            }
        }
        /// <summary>
        /// Index 1 is where the circle meets the outer rim. Index 0 is where the arc starts: the
        /// horizontal-axis edge for |value| &gt;= 10, otherwise the horizontal circle valued 10, 5
        /// or 3. Smaller values start on smaller horizontal values. If no horizontal circle has
        /// that value, index 0 keeps its default (0,0).
        /// </summary>
        private PointF[] CalculateMajorArcStartEndPoints(CirclePoint radialPoint, double value)
        {
            CirclePoint freqLabel = null;
            PointF[] points = new PointF[2];
            if (value >= 10f)
            {
                if (this.SmithChart.IsImpedance)
                {
                    points[0] = new PointF(this.SmithChart.CenterX + this.SmithChart.AreaRadius, this.SmithChart.CenterY);
                }
                else
                {
                    points[0] = new PointF(this.SmithChart.CenterX - this.SmithChart.AreaRadius, this.SmithChart.CenterY);
                }
            }
            else if (value >= 3f)
            {
                freqLabel = this.SmithChart.HorizontalAxisCircleCollection.FirstOrDefault(c => c.Value == 10f);
            }
            else if (value >= 1f)
            {
                freqLabel = this.SmithChart.HorizontalAxisCircleCollection.FirstOrDefault(c => c.Value == 5f);
            }
            else
            {
                freqLabel = this.SmithChart.HorizontalAxisCircleCollection.FirstOrDefault(c => c.Value == 3f);
            }
            points[1] = Utils.IntersectingCirclePoints(radialPoint.CenterX, radialPoint.CenterY, radialPoint.Radius, this.SmithChart.CenterX, this.SmithChart.CenterY, this.SmithChart.AreaRadius, this.SmithChart.IsImpedance);
            if (freqLabel != null)
            {
                points[0] = Utils.IntersectingCirclePoints(radialPoint.CenterX, radialPoint.CenterY, radialPoint.Radius, freqLabel.CenterX, freqLabel.CenterY, freqLabel.Radius, this.SmithChart.IsImpedance);
            }
            return points;
        }
        /// <summary>
        /// Spreads minor arcs between each pair of neighbouring major labels. The number of arcs is
        /// proportional to the rim length between them, scaled by MinorGridlinesCount.
        /// </summary>
        private void MeasureMinorGridLines()
        {
            float intervalCount = MinorGridlinesCount;
            float startAngle, endAngle, sweepAngle, arcY, circleLength;
            PointF arcCenter = new PointF(0f, 0f);
            // This is the rim circumference, used to turn an angular gap into an arc length in
            // pixels.
            circleLength = PI * (this.SmithChart.AreaRadius * 2);
            float arcX = this.SmithChart.IsImpedance ? this.SmithChart.CenterX + this.SmithChart.AreaRadius : this.SmithChart.CenterX - this.SmithChart.AreaRadius;
            float xPoint = arcX;
            arcY = this.SmithChart.CenterY;
            // The shared centre sits on the diameter at the rim edge that major circles touch,
            // truncated to whole pixels.
            var arcCenterPoint = (PointF)new Point((int)arcX, (int)arcY);
            this.MinorGridArcPoints.Clear();
            this.MinorArcCenter.Clear();
            // With the 27 default labels, i runs from 2 to 23, pairing values from -10 up to 10.
            // The outermost pairs get no minor arcs.
            for (int i = 2; i < this.labelCollections.Count - 3; i++)
            {
                var circlePoint = this.labelCollections[i];
                var currentCircle = this.labelCollections[i + 1];
                if (this.SmithChart.IsImpedance)
                {
                    // An anchor angle of 360 is treated as 0, so the angular gap to its neighbour
                    // is measured across the seam correctly.
                    endAngle = currentCircle.Angle == 360 ? 0 : currentCircle.Angle;
                    sweepAngle = Math.Abs(endAngle - circlePoint.Angle);
                }
                else
                {
                    endAngle = circlePoint.Angle == 360 ? 0 : circlePoint.Angle;
                    sweepAngle = Math.Abs(endAngle - currentCircle.Angle);
                }
                float arcLength = (circleLength / 360f) * sweepAngle;
                // Example: AreaRadius 100 gives a circumference of about 628.3. A 10 degree gap is
                // about 17.45 px, and with MinorGridlinesCount 100 that yields floor(17.45) = 17
                // parts. The inner loop then adds 16 arcs. If the count is 0, the division below
                // is not finite, but the loop runs no times.
                float arcCount = (float)Math.Floor((intervalCount / 100f) * arcLength);
                float arcAngle = sweepAngle / arcCount;
                // The positive value of the pair chooses the horizontal circle that clips these
                // minor arcs. When neither value is positive, the first one is used.
                float centerValue = currentCircle.Value > 0f ? currentCircle.Value : circlePoint.Value;
                var circleIntersectingCircle = this.MinorGridlineArcInterSectCircle(Math.Abs(centerValue));
                for (int k = 1; k < arcCount; k++)
                {
                    float arcAjustingAngle = arcAngle * k + (circlePoint.Angle == 360 ? endAngle : circlePoint.Angle);
                    PointF majorArcPoint = AxisUtils.CirclePointPosition(this.SmithChart.CenterX, this.SmithChart.CenterY, arcAjustingAngle, this.SmithChart.AreaRadius);
                    float radius = AxisUtils.ArcRadius(arcCenterPoint, majorArcPoint, arcAjustingAngle);
                    float nextArcX = xPoint;
                    // The circle centre goes above the diameter for angles past 180 and below it
                    // otherwise. This keeps each minor arc tangent at the edge point like the
                    // major circles.
                    float nextArcY = arcAjustingAngle > 180f ? this.SmithChart.CenterY - radius : this.SmithChart.CenterY + radius;
                    // The arc starts where it meets the chosen horizontal circle and ends on the
                    // rim, mirroring how major arcs are clipped.
                    PointF intersectPoint = Utils.IntersectingCirclePoints(nextArcX, nextArcY, radius, circleIntersectingCircle.CenterX, circleIntersectingCircle.CenterY, circleIntersectingCircle.Radius, this.SmithChart.IsImpedance);
                    PointF minorArcStartPoint = new PointF(intersectPoint.X, intersectPoint.Y);
                    PointF minorArcEndPoint = new PointF(majorArcPoint.X, majorArcPoint.Y);
                    SizeF circleSize = new SizeF(radius, radius);
                    arcCenter = new PointF(nextArcX, nextArcY);
                    this.MinorArcCenter.Add(arcCenter);
                    this.MinorGridArcPoints.Add(new ArcPoint { StartPoint = minorArcStartPoint, EndPoint = minorArcEndPoint, Size = circleSize });
                }
            }
        }
        /// <summary>
        /// Maps a minor arc's value to the horizontal circle that clips it: 20 for 3 and above, 10
        /// for above 1.5, 3 from 0.6, and 2 below that. Returns null if no horizontal circle has
        /// that value.
        /// </summary>
        private CirclePoint MinorGridlineArcInterSectCircle(float centerValue)
        {
            CirclePoint freqLabel;
            if (centerValue >= 3f)
            {
                freqLabel = this.SmithChart.HorizontalAxisCircleCollection.FirstOrDefault(c => c.Value == 20f);
            }
            else if (centerValue > 1.5f)
            {
                freqLabel = this.SmithChart.HorizontalAxisCircleCollection.FirstOrDefault(c => c.Value == 10f);
            }
            else if (centerValue >= 0.6f)
            {
                freqLabel = this.SmithChart.HorizontalAxisCircleCollection.FirstOrDefault(c => c.Value == 3f);
            }
            else
            {
                freqLabel = this.SmithChart.HorizontalAxisCircleCollection.FirstOrDefault(c => c.Value == 2f);
            }
            return freqLabel;
        }
    }
}
