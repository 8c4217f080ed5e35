using System;
using System.Drawing;

namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Geometry helpers of the axes. Angles are screen angles (y down, clockwise from the positive x direction).
    /// </summary>
    internal static class AxisUtils
    {
        #region Methods

        /// <summary>
        /// Returns the point of a circle at the given angle in degrees.
        /// </summary>
        internal static PointF CirclePointPosition(float centerX, float centerY, float angle, float radius)
        {
            double radian = angle * Math.PI / 180;
            return new PointF((float)(centerX + radius * Math.Cos(radian)), (float)(centerY + radius * Math.Sin(radian)));
        }

        /// <summary>
        /// Returns the angle (radian, 0 to 2π) of a point seen from the centre.
        /// </summary>
        internal static float CircleXYRadianValue(float centerX, float centerY, float pointX, float pointY)
        {
            double radian = Math.Atan2(pointY - centerY, pointX - centerX);
            return (float)(radian < 0 ? radian + 2 * Math.PI : radian);
        }

        /// <summary>
        /// Returns the radius of the circle that touches the horizontal diameter at <paramref name="arcCenterPoint"/>
        /// (its centre lies straight above or below it) and passes through <paramref name="arcPoint"/>.
        /// </summary>
        internal static float ArcRadius(PointF arcCenterPoint, PointF arcPoint, float angle)
        {
            float dx = arcPoint.X - arcCenterPoint.X;
            float dy = arcPoint.Y - arcCenterPoint.Y;
            return Math.Abs(dy) <= float.Epsilon ? 0 : (dx * dx + dy * dy) / (2 * Math.Abs(dy));
        }

        /// <summary>
        /// Returns the top-left position of a label placed outside the circle at a point of it.
        /// </summary>
        internal static PointF SetLabelsOutsidePosition(float angle, PointF point, SizeF labelSize)
        {
            return LabelPosition(angle, point, labelSize, 1);
        }

        /// <summary>
        /// Returns the top-left position of a label placed inside the circle at a point of it.
        /// </summary>
        internal static PointF SetLabelsInsidePosition(float angle, PointF point, SizeF labelSize)
        {
            return LabelPosition(angle, point, labelSize, -1);
        }

        /// <summary>
        /// Returns whether two label regions overlap (empty regions never do).
        /// </summary>
        internal static bool IsIntersectRectangle(LabelRegion first, LabelRegion second)
        {
            return first.Left < second.Right && second.Left < first.Right && first.Top < second.Bottom && second.Top < first.Bottom;
        }

        /// <summary>
        /// Places the label outwards (1) or inwards (-1) along the angle so that the point lies on the label's edge.
        /// </summary>
        private static PointF LabelPosition(float angle, PointF point, SizeF labelSize, int direction)
        {
            double radian = angle * Math.PI / 180;
            double cos = Math.Cos(radian), sin = Math.Sin(radian), max = Math.Max(Math.Abs(cos), Math.Abs(sin));
            float centerX = point.X + direction * (float)(cos / max) * labelSize.Width / 2;
            float centerY = point.Y + direction * (float)(sin / max) * labelSize.Height / 2;
            return new PointF(centerX - labelSize.Width / 2, centerY - labelSize.Height / 2);
        }

        #endregion
    }
}
