/*
 * Tests where a Smith chart series puts its points in impedance and admittance modes, how palette
 * colours and hiding affect drawing, how colliding data labels are resolved, and what text the
 * tooltip gets. Each test builds a chart, shows it at 450 by 450 with the legend off, and draws
 * it. It then checks the regions the series exposes after drawing, or counts pixels of one exact
 * colour in a rendered bitmap. The "SmithChart" collection makes xUnit run these tests one after
 * another with the others in that collection.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.WinForms.Controls;
using Syncfusion.WinForms.SmithChart;
using Xunit;
using static Program.Tests.SmithChartHelper;

namespace Program.Tests
{
    [Collection("SmithChart")]
    public class SmithChartSeriesTests
    {
        /// <summary>
        /// Subclass that exposes the protected OnMouseMove, so a test can hover at a plotted point;
        /// coordinates are rounded to the nearest whole pixel because mouse events carry integers.
        /// </summary>
        private class Chart : CalroNex
        {
            public void MoveMouse(PointF p) => this.OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, (int)Math.Round(p.X), (int)Math.Round(p.Y), 0));
        }

        private static Form Show(CalroNex chart, params ChartSeries[] series)
        {
            chart.Legend.Visible = false;
            return SmithChartHelper.Show(chart, 450, 450, series);
        }

        /// <summary>
        /// Compares ToArgb values because Color equality also compares names, so a named colour and
        /// an ARGB-built colour with the same channels would not match.
        /// </summary>
        private static int Count(Bitmap b, Color c) => SmithChartHelper.Count(b, p => p.ToArgb() == c.ToArgb());

        /// <summary>
        /// Checks that a point lies within one pixel of a position given in plot radii from the
        /// centre; with CenterX 225 and AreaRadius 200, x = -1 requires p.X to be in [24, 26].
        /// </summary>
        private static void Near(CalroNex c, float x, float y, PointF p)
        {
            Assert.InRange(p.X, c.CenterX + (x * c.AreaRadius) - 1, c.CenterX + (x * c.AreaRadius) + 1);
            Assert.InRange(p.Y, c.CenterY + (y * c.AreaRadius) - 1, c.CenterY + (y * c.AreaRadius) + 1);
        }

        [Fact]
        public void PointsOnTheChartCircle_PaletteColours_HiddenSeriesNotDrawn()
        {
            var chart = new CalroNex();
            LineSeries s = Series(1, 0, 0, 0, 0, 1);
            s.MarkerVisible = true;
            using (Show(chart, s))
            {
                // r=1,x=0 at the centre; r=0,x=0 on the rim at the left; x=+1 on top; admittance turns it half round.
                Near(chart, 0, 0, s.PointsRegion[0].Point);
                Near(chart, -1, 0, s.PointsRegion[1].Point);
                Near(chart, 0, -1, s.PointsRegion[2].Point);
                // PointsRegion is only recomputed by the redraw, so Draw must run before the new
                // positions are checked; each expectation is the impedance one mirrored through
                // the centre.
                chart.RenderingMode = RenderingMode.Admittance;
                Draw(chart);
                Near(chart, 0, 0, s.PointsRegion[0].Point);
                Near(chart, 1, 0, s.PointsRegion[1].Point);
                Near(chart, 0, 1, s.PointsRegion[2].Point);

                Color colour = Color.FromArgb(255, 0, 255);
                chart.ColorModel.CustomColors = new[] { colour };
                chart.ColorModel.Palette = ChartColorPalette.Custom;
                // The custom palette has a single colour, so the series is drawn in it; more than
                // 50 pixels of exactly that colour show it was drawn, and hiding the series leaves
                // none.
                Assert.True(Count(Draw(chart), colour) > 50);
                s.Visible = false;
                Assert.Equal(0, Count(Draw(chart), colour));
            }
        }

        [Fact]
        public void CollidingDataLabelsAreMovedApartOrHidden()
        {
            var chart = new CalroNex();
            // Two series with identical values put each point's labels on the same spot, so every
            // label pair collides.
            LineSeries a = Series(0.5, 0.5, 2, -1, 1, 0), b = Series(0.5, 0.5, 2, -1, 1, 0);
            a.DataLabel.Visible = b.DataLabel.Visible = true;
            using (Show(chart, a, b))
            {
                Func<DataLabelRegion, RectangleF> rect = l => new RectangleF(l.X, l.Y, l.Width, l.Height);
                for (int i = 0; i < 3; i++)
                {
                    DataLabelRegion first = a.DataLabel.LabelRegions[i], second = b.DataLabel.LabelRegions[i];
                    Assert.True(first.IsVisible);
                    // At each point the first series' label stays visible, while the second is
                    // either hidden or carries a connector and no longer overlaps the first.
                    Assert.True(!second.IsVisible || (second.ConnectorFlag && !rect(first).IntersectsWith(rect(second))));
                }

                // At least one label of the second series must survive, so resolving every
                // collision by hiding would fail here.
                Assert.Contains(b.DataLabel.LabelRegions, l => l.IsVisible);

                // The labels' text in their ForeColor.
                Color colour = Color.FromArgb(0, 255, 0);
                a.DataLabel.ForeColor = colour;
                Assert.True(Count(Draw(chart), colour) > 10);
            }
        }

        [Fact]
        public void TooltipTextFromFormat_OpeningHandlerChangesTextAndStyle()
        {
            var chart = new Chart();
            LineSeries s = Series(1, 0, 0.5, 0.5);
            s.TooltipVisible = true;
            s.LegendText = "S";
            s.TooltipFormat = "{2}: {0} / {1}";
            using (Show(chart, s))
            {
                // The tooltip content is read from the private field toolTipInfo through
                // reflection, so renaming that field breaks this test.
                var info = (ToolTipInfo)typeof(CalroNex).GetField("toolTipInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chart);
                TooltipOpeningEventArgs seen = null;
                string text = null;
                // Records the arguments and the formatted text, then overwrites the text and the
                // background to check that both changes reach the shown tooltip.
                EventHandler<TooltipOpeningEventArgs> handler = (o, e) =>
                {
                    seen = e;
                    text = e.Text;
                    e.Text = "changed";
                    e.Style.BackColor = Color.Red;
                };
                chart.TooltipOpening += handler;
                chart.MoveMouse(s.PointsRegion[1].Point);
                // {2} takes the legend text, and {0} and {1} take point 1's two values;
                // string.Format uses the current culture, so the decimal separator matches.
                Assert.Equal(string.Format("S: {0} / {1}", 0.5, 0.5), text);
                Assert.Equal(1, seen.PointIndex);
                Assert.Equal(0.5, ((Z)seen.Data).R);
                Assert.Equal("changed", info.Items[0].Text);
                Assert.Equal(Color.Red, info.Items[0].Style.BackColor);

                // Without a handler and without a format: the series' default format.
                chart.TooltipOpening -= handler;
                s.TooltipFormat = null;
                chart.MoveMouse(new PointF(1, 1));
                chart.MoveMouse(s.PointsRegion[0].Point);
                // With no format set, point 0's values 1.0 and 0.0 go through the series' default
                // format, which contains the word "Resistance".
                Assert.Equal(string.Format(ChartSeries.DefaulTooltipFormat, 1.0, 0.0), info.Items[0].Text);
                Assert.Contains("Resistance", info.Items[0].Text);
            }
        }
    }
}
