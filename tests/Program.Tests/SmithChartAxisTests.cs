using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.WinForms.SmithChart;
using Xunit;

namespace Program.Tests
{
    [Collection("SmithChart")]
    public class SmithChartAxisTests
    {
        private static Bitmap Draw(CalroNex chart)
        {
            chart.Legend.Visible = false;
            using (Form form = SmithChartHelper.Show(chart, 500, 500))
            {
                Bitmap bitmap = SmithChartHelper.Draw(chart);
                form.Controls.Remove(chart);
                return bitmap;
            }
        }

        // A pure colour (each channel 0 or 255), possibly blended with white by anti-aliasing, within 2 pixels of (R units from the centre).
        private static bool Has(Bitmap b, CalroNex c, double x, double y, Color want)
        {
            int px = (int)Math.Round(c.CenterX + x * c.AreaRadius), py = (int)Math.Round(c.CenterY + y * c.AreaRadius);
            Func<int, int, bool> ok = (w, p) => w == 255 ? p >= 200 : p < 170;
            for (int i = -2; i <= 2; i++)
            {
                for (int k = -2; k <= 2; k++)
                {
                    Color p = b.GetPixel(px + i, py + k);
                    if (ok(want.R, p.R) && ok(want.G, p.G) && ok(want.B, p.B))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        [Fact]
        public void GridlinesAndAxisLinesInStyleColours_MirroredForAdmittance()
        {
            foreach (RenderingMode mode in new[] { RenderingMode.Impedance, RenderingMode.Admittance })
            {
                var chart = new CalroNex { RenderingMode = mode };
                chart.HorizontalAxis.Style.MajorGridlinesColor = Color.Red;
                chart.HorizontalAxis.Style.AxisLineColor = Color.Magenta;
                chart.RadialAxis.Style.MajorGridlinesColor = Color.Blue;
                chart.RadialAxis.Style.AxisLineColor = Color.Lime;
                Bitmap bitmap = Draw(chart);
                int s = mode == RenderingMode.Impedance ? 1 : -1;

                // Resistance circle r = 1: centre (cx + s·R/2, cy), radius R/2; its point at 60° above the axis.
                Assert.True(Has(bitmap, chart, s * 0.75, -0.433, Color.Red), mode + ": r = 1");
                Assert.False(Has(bitmap, chart, -s * 0.75, -0.433, Color.Red), mode + ": r = 1 mirrored");

                // Reactance arc |x| = 1: centre (cx + s·R, cy ∓ R), radius R; its point at 45°.
                Assert.True(Has(bitmap, chart, s * 0.293, -0.293, Color.Blue), mode + ": x = 1");
                Assert.False(Has(bitmap, chart, -s * 0.293, -0.293, Color.Blue), mode + ": x = 1 mirrored");

                // Axis lines: the radial one is the horizontal diameter, the horizontal one the chart circle (r = 0).
                Assert.True(Has(bitmap, chart, -0.3, 0, Color.Lime) && Has(bitmap, chart, 0.3, 0, Color.Lime), mode + ": radial axis line");
                Assert.True(Has(bitmap, chart, -0.707, 0.707, Color.Magenta) && Has(bitmap, chart, 0, -1, Color.Magenta), mode + ": horizontal axis line");

                // Labels in the style's fore colour (first label of each axis), minor gridlines only when asked.
                Assert.Equal(chart.Style.RadialAxisStyle.ForeColor, chart.RadialAxis.LabelsRegion[0].Label.ForeColor);
                Assert.Empty(chart.HorizontalAxis.MinorGridArcPoints);
                chart.HorizontalAxis.MinorGridlinesVisible = chart.RadialAxis.MinorGridlinesVisible = true;
                Draw(chart);
                Assert.NotEmpty(chart.HorizontalAxis.MinorGridArcPoints);
                Assert.NotEmpty(chart.RadialAxis.MinorGridArcPoints);
            }
        }

        [Fact]
        public void Labels_PlacedOutsideOrInside_MirroredForAdmittance_IntersectingOnesHidden()
        {
            foreach (RenderingMode mode in new[] { RenderingMode.Impedance, RenderingMode.Admittance })
            {
                foreach (LabelPlacement placement in new[] { LabelPlacement.Outside, LabelPlacement.Inside })
                {
                    var chart = new CalroNex { RenderingMode = mode };
                    chart.HorizontalAxis.LabelPlacement = chart.RadialAxis.LabelPlacement = placement;
                    chart.HorizontalAxis.AxisLabelCreated += (o, e) => e.Label.ForeColor = Color.Red;
                    Draw(chart);
                    bool outside = placement == LabelPlacement.Outside;

                    // Radial label 1 (admittance: -1) at the top of the circle: above it (outside) or below it (inside).
                    LabelRegion top = chart.RadialAxis.LabelsRegion.Single(r => r.Label.Text == (mode == RenderingMode.Impedance ? "1" : "-1"));
                    Assert.True(outside ? top.Bottom <= chart.CenterY - chart.AreaRadius : top.Top >= chart.CenterY - chart.AreaRadius - 1, mode + " " + placement);

                    // Horizontal label 1 at the far point of circle r = 1 (the centre): away from the touching point or towards it.
                    LabelRegion one = chart.HorizontalAxis.LabelsRegion.Single(r => r.Label.Text == "1" && r.Label.ForeColor == Color.Red);
                    bool leftOfCentre = one.Right <= chart.CenterX;
                    Assert.Equal(outside == (mode == RenderingMode.Impedance), leftOfCentre);

                    // Hide: no two shown labels of an axis intersect, and the crowded ones near the touching point are hidden.
                    foreach (ChartAxis axis in new ChartAxis[] { chart.RadialAxis, chart.HorizontalAxis })
                    {
                        var shown = axis.LabelsRegion.Where(r => r.Label.Text.Length > 0).ToList();
                        Assert.True(shown.Count < axis.LabelsRegion.Count);
                        Assert.DoesNotContain(shown, a => shown.Any(b => a != b && a.Left < b.Right && b.Left < a.Right && a.Top < b.Bottom && b.Top < a.Bottom));
                    }
                }
            }

            var all = new CalroNex();
            all.RadialAxis.LabelIntersectAction = LabelIntersectActions.None;
            Draw(all);
            Assert.All(all.RadialAxis.LabelsRegion, r => Assert.NotEqual(string.Empty, r.Label.Text));
        }
    }
}
