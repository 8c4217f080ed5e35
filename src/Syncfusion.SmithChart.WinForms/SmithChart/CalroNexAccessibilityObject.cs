/*
 * Exposes a CalroNex chart to accessibility clients as a tree of accessible objects. The root
 * object stands for the chart control and hands out a legend, a chart area and, when the chart has
 * text, a title. The chart area lists one object per series, each series lists one object per data
 * point, and the legend lists one object per item in its flow panel. Each child is built fresh on
 * every GetChild call and reads chart state when queried, and the Bounds overrides map client
 * rectangles to screen coordinates.
 */
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.WinForms.SmithChart;

namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Root accessible object for the chart. Name and Description read the control's own
    /// AccessibleName and AccessibleDescription, and setting Name writes AccessibleName, so a
    /// change made through either side shows up in both.
    /// </summary>
    public class CalroNexAccessibilityObject : Control.ControlAccessibleObject
    {
        CalroNex calroNex;

        public CalroNexAccessibilityObject(CalroNex smithChart): base(smithChart)
        {
            calroNex = smithChart;
        }

        public override AccessibleRole Role
        {
            get
            {
                return AccessibleRole.Chart;
            }
        }

        /// <summary>
        /// Gets or sets the object name.
        /// </summary>
        /// <returns>
        /// The object name.
        /// </returns>
        public override string Name
        {
            get
            {
                return calroNex.AccessibleName;
            }

            set
            {
                calroNex.AccessibleName = value;
            }
        }

        /// <summary>
        /// Gets the object bounds.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Drawing.Rectangle" /> compatible with the Bounds property.
        /// </returns>
        public override Rectangle Bounds
        {
            get
            {
                // ClientRectangle is in the control's own coordinates, so it is mapped to the
                // screen coordinates that accessibility clients expect.
                return calroNex.RectangleToScreen(calroNex.ClientRectangle);
            }
        }

        /// <summary>
        /// Gets the object parent.
        /// </summary>
        /// <returns>
        /// An object of type <see cref="T:System.Windows.Forms.AccessibleObject" /> .
        /// </returns>
        public override AccessibleObject Parent
        {
            get
            {
                // A chart that has not yet been placed in a container has no parent object.
                if (calroNex.Parent != null)
                    return calroNex.Parent.AccessibilityObject;
                else
                    return null;
            }
        }

        public override string Description
        {
            get
            {
                return calroNex.AccessibleDescription;
            }
        }

        /// <summary>
        /// The count is 2 without title text and 3 with it: the chart itself, an optional title,
        /// and the legend. This matches the indexes that GetChild answers.
        /// </summary>
        public override int GetChildCount()
        {
            int count = 0;
            if (calroNex != null)
            {
                count++;
            }

            if (!string.IsNullOrEmpty(calroNex.Text))
            {
                count++;
            }

            // The legend, whatever other controls the chart hosts.
            count++;
            return count;
        }

        /// <summary>
        /// Indexes are fixed: 0 is the legend, 1 is the chart area, and 2 is the title only when
        /// Text is non-empty. Any other index, including 2 when there is no text, returns null, and
        /// a new object is created on every call.
        /// </summary>
        public override AccessibleObject GetChild(int index)
        {
            if (index == 0)
            {
                return GetLegendAccessibleObject();
            }

            if (index == 1)
            {
                return GetChartAreaAccessibleObject();
            }

            if (index == 2 && !string.IsNullOrEmpty(calroNex.Text))
            {
                return GetChartTitleAccessibleObject();
            }

            return null;
        }

        private AccessibleObject GetChartTitleAccessibleObject()
        {
            return new ChartTitleAccessibleObject(calroNex);
        }

        private AccessibleObject GetChartAreaAccessibleObject()
        {
            return new ChartAreaAccessibleObject(calroNex);
        }

        private AccessibleObject GetLegendAccessibleObject()
        {
            return new LegendAccessibleObject(calroNex);
        }
    }

    /// <summary>
    /// Accessible object for the title strip; its area comes from the chart's ChartTitleRect.
    /// </summary>
    public class ChartTitleAccessibleObject: Control.ControlAccessibleObject
    {
        CalroNex chart;
        public ChartTitleAccessibleObject(CalroNex chart): base(chart)
        {
            this.chart = chart;
        }

        public override AccessibleRole Role
        {
            get
            {
                return AccessibleRole.Graphic;
            }
        }

        /// <summary>
        /// Name always returns the fixed label; a value that is set goes to the base property and
        /// is not read back by this getter.
        /// </summary>
        public override string Name
        {
            get
            {
                return "ChartTitle";
            }
            set
            {
                base.Name = value;
            }
        }

        public override string Description
        {
            get
            {
                return "ChartTitle";
            }
        }

        public override Rectangle Bounds
        {
            get
            {
                // ChartTitleRect is a floating-point rectangle in client coordinates, and it is
                // rounded to whole pixels before being mapped to the screen. For example, (10.4,
                // 5.6, 80.7, 20.2) rounds to (10, 6, 81, 20).
                Rectangle rect = Rectangle.Round(chart.ChartTitleRect);
                return chart.RectangleToScreen(rect);
            }
        }
    }

    /// <summary>
    /// Accessible object for the plotting area; its children are the chart's series, one per entry
    /// in chart.Series.
    /// </summary>
    public class ChartAreaAccessibleObject : Control.ControlAccessibleObject
    {
        CalroNex chart;
        public ChartAreaAccessibleObject(CalroNex chart) : base(chart)
        {
            this.chart = chart;
        }

        public override AccessibleRole Role
        {
            get
            {
                return AccessibleRole.Graphic;
            }
        }

        public override string Name
        {
            get
            {
                return "ChartArea";
            }
            set
            {
                base.Name = value;
            }
        }

        public override string Description
        {
            get
            {
                return "ChartArea";
            }
        }

        public override Rectangle Bounds
        {
            get
            {
                Rectangle rect = Rectangle.Round(chart.ChartAreaRect);
                return chart.RectangleToScreen(rect);
            }
        }

        public override int GetChildCount()
        {
            return chart.Series.Count;
        }

        /// <summary>
        /// The index is passed through unchecked. The SeriesAccessibleObject constructor reads
        /// chart.Series[index], so an out-of-range index surfaces there.
        /// </summary>
        public override AccessibleObject GetChild(int index)
        {
            return GetSeriesAccessibleObject(index);
        }

        private AccessibleObject GetSeriesAccessibleObject(int index)
        {
            return new SeriesAccessibleObject(chart, index);
        }
    }

    public class SeriesAccessibleObject : Control.ControlAccessibleObject
    {
        CalroNex chart;
        int index;
        /// <summary>
        /// The series is looked up once in the constructor, so this object keeps pointing at the
        /// same series even if chart.Series changes later.
        /// </summary>
        ChartSeries series;
        public SeriesAccessibleObject(CalroNex chart, int index) : base(chart)
        {
            this.chart = chart;
            this.index = index;
            series = chart.Series[index];
        }

        public override AccessibleRole Role
        {
            get
            {
                return AccessibleRole.Graphic;
            }
        }

        /// <summary>
        /// Name and Description use the position in chart.Series; for example, index 2 gives
        /// "Series2".
        /// </summary>
        public override string Name
        {
            get
            {
                return "Series" + index.ToString();
            }
            set
            {
                base.Name = value;
            }
        }

        public override string Description
        {
            get
            {
                return "Series" + index.ToString();
            }
        }

        /// <summary>
        /// There is one child per data point, and the index given to GetChild is also used as the
        /// index into series.PointsRegion to work out bounds.
        /// </summary>
        public override int GetChildCount()
        {
            return series.DataCount;
        }

        public override AccessibleObject GetChild(int index)
        {
            return GetSeriesDataPointAccessibleObject(index);
        }

        private AccessibleObject GetSeriesDataPointAccessibleObject(int index)
        {
            return new SeriesDataPointAccessibleObject(chart, index, series);
        }
    }

    /// <summary>
    /// Accessible object for one point of a series; it stores the series and the point's index and
    /// computes its area on demand.
    /// </summary>
    public class SeriesDataPointAccessibleObject : Control.ControlAccessibleObject
    {
        CalroNex chart;
        int index;
        ChartSeries series;
        public SeriesDataPointAccessibleObject(CalroNex chart,int index, ChartSeries series) : base(chart)
        {
            this.chart = chart;
            this.index = index;
            this.series = series;
        }

        public override AccessibleRole Role
        {
            get
            {
                return AccessibleRole.Graphic;
            }
        }

        public override string Name
        {
            get
            {
                return "DataPoint" + index.ToString();
            }
            set
            {
                base.Name = value;
            }
        }

        public override string Description
        {
            get
            {
                return "DataPoint" + index.ToString();
            }
        }

        public override Rectangle Bounds
        {
            get
            {
                float markerHeight = series.MarkerHeight;
                float markerWidth = series.MarkerWidth;
                PointF point = series.PointsRegion[index].Point;
                // The bounds are a marker-sized box centred on the point. A point at (100, 50)
                // with an 8 by 6 marker gives (96, 47, 8, 6) before rounding and mapping to the
                // screen.
                RectangleF rect = new RectangleF(
                    point.X - markerWidth / 2f,
                    point.Y - markerHeight / 2f,
                    markerWidth,
                    markerHeight);
                return chart.RectangleToScreen(Rectangle.Round(rect));
            }
        }
    }

    /// <summary>
    /// Accessible object for the legend; its children are the controls inside the first child of
    /// LegendControl, which is expected to be a FlowLayoutPanel.
    /// </summary>
    public class LegendAccessibleObject : Control.ControlAccessibleObject
    {
        CalroNex chart;
        public LegendAccessibleObject(CalroNex chart): base(chart)
        {
            this.chart = chart;
        }

        public override AccessibleRole Role
        {
            get
            {
                return AccessibleRole.Graphic;
            }
        }

        public override string Name
        {
            get
            {
                return "Legend";
            }
            set
            {
                base.Name = value;
            }
        }

        public override string Description
        {
            get
            {
                return "LegendControl";
            }
        }

        public override Rectangle Bounds
        {
            get
            {
                // The legend control's Bounds are treated as chart client coordinates and mapped
                // to the screen through the chart.
                return chart.RectangleToScreen(Rectangle.Round(chart.Legend.LegendControl.Bounds));
            }
        }

        public override int GetChildCount()
        {
            // Controls[0] must be a FlowLayoutPanel: with any other type the cast gives null and
            // the count cannot be read.
            return (chart.Legend.LegendControl.Controls[0] as FlowLayoutPanel).Controls.Count;
        }

        public override AccessibleObject GetChild(int index)
        {
            return GetLegendItemAccessibleObject(index);
        }

        private AccessibleObject GetLegendItemAccessibleObject(int index)
        {
            return new LegendItemAccessibleObject(chart, index);
        }
    }
    /// <summary>
    /// Accessible object for one legend entry, identified only by its position in the legend's flow
    /// panel; for example, the first entry is "LegendItem0".
    /// </summary>
    public class LegendItemAccessibleObject : Control.ControlAccessibleObject
    {
        CalroNex chart;
        int index;
        public LegendItemAccessibleObject(CalroNex chart, int index) : base(chart)
        {
            this.chart = chart;
            this.index = index;
        }

        public override AccessibleRole Role
        {
            get
            {
                return AccessibleRole.Graphic;
            }
        }

        public override string Name
        {
            get
            {
                return "LegendItem" + index.ToString();
            }
            set
            {
                base.Name = value;
            }
        }

        public override string Description
        {
            get
            {
                return "LegendItem" + index.ToString();
            }
        }

        public override Rectangle Bounds
        {
            get
            {
                // Child bounds are relative to the flow panel, so they are mapped to the screen
                // with the panel's RectangleToScreen rather than the chart's.
                Rectangle rect = (chart.Legend.LegendControl.Controls[0] as FlowLayoutPanel).Controls[index].Bounds;
                return (chart.Legend.LegendControl.Controls[0] as FlowLayoutPanel).RectangleToScreen(rect);
            }
        }
    }
}
