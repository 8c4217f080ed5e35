/*
 * Checks the chart legend: one item per series, clicks that toggle a series' visibility, and how
 * DockPosition lays the legend out. Show adds two three-point series, S0 and S1, where S1 has S0's
 * reactances negated. Pixels draws the chart and counts pixels of one exact colour. Some tests
 * call it only to force a draw and layout before reading positions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.WinForms.SmithChart;
using Xunit;
using static Program.Tests.SmithChartHelper;

namespace Program.Tests
{
    [Collection("SmithChart")]
    public class SmithChartLegendTests
    {
        private static Form Show(out CalroNex chart)
        {
            chart = new CalroNex();
            LineSeries first = Series(0.2, 0.5, 1, 2, 3, 1), second = Series(0.2, -0.5, 1, -2, 3, -1);
            first.LegendText = "S0";
            second.LegendText = "S1";
            return SmithChartHelper.Show(chart, 500, 400, first, second);
        }

        /// <summary>
        /// Needs an exact ARGB match, so anti-aliased edge pixels don't count.
        /// </summary>
        private static int Pixels(CalroNex chart, Color color) => Count(Draw(chart), p => p.ToArgb() == color.ToArgb());

        private static LegendItem[] Items(CalroNex chart)
        {
            // Cast throws unless every control in the legend layout is a LegendItem.
            return chart.Legend.LegendLayout.Controls.Cast<LegendItem>().ToArray();
        }

        [Fact]
        public void LegendItemPerSeriesAndClickTogglesItsSeries()
        {
            using (Show(out CalroNex chart))
            {
                ChartSeries second = chart.Series[1];
                // The colour Utils gives for the second series must also be its legend icon's
                // colour; more than 20 pixels of it show that the series is drawn.
                Color color = Utils.GetSegmentColor(second, 1);
                Assert.True(Pixels(chart, color) > 20);
                LegendItem[] items = Items(chart);
                Assert.Equal(new[] { "S0", "S1" }, items.Select(item => item.Label));
                Assert.Same(second, items[1].Series);
                Assert.Equal(color, items[1].Symbol.IconColor);

                // A click on the item hides its series, a second click (here on its icon) shows it again.
                items[1].PerformClick(EventArgs.Empty);
                Assert.False(second.Visible);
                // The hidden series draws none of its pixels, but its legend item stays.
                Assert.Equal(0, Pixels(chart, color));
                Assert.Equal(2, Items(chart).Length);
                // The icon's OnClick is non-public, so the test calls it by reflection.
                items[1].Symbol.GetType().GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(items[1].Symbol, new object[] { EventArgs.Empty });
                Assert.True(second.Visible);
                Assert.True(Pixels(chart, color) > 20);

                // With ToggleSeriesVisible off, a click leaves the series visible.
                chart.Legend.ToggleSeriesVisible = false;
                items[1].PerformClick(EventArgs.Empty);
                Assert.True(second.Visible);

                // A series taken away takes its item with it.
                chart.Series.RemoveAt(0);
                // Draws once so the legend rebuilds before its items are read; the count is
                // ignored.
                Pixels(chart, color);
                Assert.Equal(new[] { "S1" }, Items(chart).Select(item => item.Label));
            }
        }

        [Fact]
        public void DockPositionSetsOrientationAndPlace()
        {
            using (Show(out CalroNex chart))
            {
                Control legend = chart.Legend.LegendControl;
                // Color.Empty only forces a draw and layout; the count is ignored.
                Pixels(chart, Color.Empty);
                LegendItem[] items = Items(chart);
                Assert.Equal(FlowDirection.LeftToRight, chart.Legend.LegendLayout.FlowDirection);
                // By default the legend is wide, sits in the upper half and places its items side
                // by side.
                Assert.True(legend.Bottom < chart.Height / 2 && legend.Width > chart.Width / 2);
                Assert.True(items[1].Left > items[0].Right && items[1].Top == items[0].Top);

                // Docked right, the legend is tall, sits in the right half and stacks its items.
                chart.Legend.DockPosition = ChartDockPosition.Right;
                Pixels(chart, Color.Empty);
                Assert.Equal(FlowDirection.TopDown, chart.Legend.LegendLayout.FlowDirection);
                Assert.True(legend.Left > chart.Width / 2 && legend.Height > chart.Height / 2);
                Assert.True(items[1].Top > items[0].Bottom && items[1].Left == items[0].Left);

                // Floating places the legend at OffsetX, OffsetY and flows its items left to right
                // again.
                chart.Legend.DockPosition = ChartDockPosition.Floating;
                chart.Legend.OffsetX = 30;
                chart.Legend.OffsetY = 40;
                Pixels(chart, Color.Empty);
                Assert.Equal(FlowDirection.LeftToRight, chart.Legend.LegendLayout.FlowDirection);
                Assert.Equal(new Point(30, 40), legend.Location);
            }
        }
    }
}
