using System;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.WinForms.SmithChart
{
    #region Enums

    /// <summary>
    /// Specifies where the axis labels are placed relative to the chart circle.
    /// </summary>
    public enum LabelPlacement
    {
        /// <summary>
        /// Labels are placed outside the circle.
        /// </summary>
        Outside,

        /// <summary>
        /// Labels are placed inside the circle.
        /// </summary>
        Inside,
    }

    /// <summary>
    /// Specifies what happens to axis labels that intersect each other.
    /// </summary>
    public enum LabelIntersectActions
    {
        /// <summary>
        /// Labels that intersect an earlier label are hidden.
        /// </summary>
        Hide,

        /// <summary>
        /// All labels are shown.
        /// </summary>
        None,
    }

    #endregion

    #region Measured elements

    /// <summary>
    /// A circle of an axis (centre, radius, axis value) or a label point on the chart circle.
    /// </summary>
    public class CirclePoint
    {
        /// <summary>Gets or sets the x position of the centre.</summary>
        public float CenterX { get; set; }

        /// <summary>Gets or sets the y position of the centre.</summary>
        public float CenterY { get; set; }

        /// <summary>Gets or sets the radius.</summary>
        public float Radius { get; set; }

        /// <summary>Gets or sets the axis value.</summary>
        public float Value { get; set; }

        /// <summary>Gets or sets the angle in degrees (label points).</summary>
        public float Angle { get; set; }
    }

    /// <summary>
    /// An arc of a gridline: start and end point and the radius (as Size.Width) of its circle.
    /// </summary>
    public class ArcPoint
    {
        /// <summary>Gets or sets the start point.</summary>
        public PointF StartPoint { get; set; }

        /// <summary>Gets or sets the end point.</summary>
        public PointF EndPoint { get; set; }

        /// <summary>Gets or sets the size; its width is the radius.</summary>
        public SizeF Size { get; set; }
    }

    /// <summary>
    /// The region of an axis label.
    /// </summary>
    public class LabelRegion
    {
        /// <summary>Gets or sets the left edge.</summary>
        public float Left { get; set; }

        /// <summary>Gets or sets the top edge.</summary>
        public float Top { get; set; }

        /// <summary>Gets or sets the right edge.</summary>
        public float Right { get; set; }

        /// <summary>Gets or sets the bottom edge.</summary>
        public float Bottom { get; set; }

        /// <summary>Gets or sets the label (text, font and colour).</summary>
        public Label Label { get; set; }
    }

    /// <summary>
    /// Provides the label of the <see cref="ChartAxis.AxisLabelCreated"/> event.
    /// </summary>
    public class ChartAxisLabelEventArgs : EventArgs
    {
        /// <summary>Gets or sets the axis label; its text, font and fore colour may be changed.</summary>
        public Label Label { get; set; }
    }

    #endregion
}
