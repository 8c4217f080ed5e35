/*
 * Exercises the CalroNex Smith chart shown in a real form: image saving, themes, axis styles,
 * right-to-left mirroring, the accessibility tree and update batching. Show builds the chart with
 * a given number of identical marked line series and returns the form, which each test disposes.
 * Draw renders the chart into a bitmap and thereby also runs the layout that later assertions
 * read. The shared SmithChart collection keeps these tests from running in parallel with the other
 * chart test classes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;
using Syncfusion.WinForms.SmithChart;
using Xunit;
using static Program.Tests.SmithChartHelper;

namespace Program.Tests
{
    [Collection("SmithChart")]
    public class SmithChartControlTests
    {
        /// <summary>
        /// Every series holds the same two points, (0.5, 0.5) and (2, -1), with legend texts S0, S1
        /// and so on; passing 0 gives a chart without series.
        /// </summary>
        private static Form Show(out CalroNex chart, int series = 1)
        {
            chart = new CalroNex { Text = "T" };
            return SmithChartHelper.Show(chart, 400, 400, Enumerable.Range(0, series).Select(i =>
            {
                LineSeries s = Series(0.5, 0.5, 2, -1);
                s.LegendText = "S" + i;
                s.MarkerVisible = true;
                return (ChartSeries)s;
            }).ToArray());
        }

        [Fact]
        public void SaveImageNamesTheFileAndWritesTheFormat()
        {
            string dir = Path.Combine(Path.GetTempPath(), "smith" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            using (Show(out CalroNex chart))
            {
                // Each case gives the name passed in, the file expected on disk and its format. A
                // known extension keeps the name whatever its case, while an unknown or missing
                // one gets .png.
                var cases = new[] { ("a.bmp", "a.bmp", ImageFormat.Bmp), ("b.JPG", "b.JPG", ImageFormat.Jpeg), ("c.xyz", "c.png", ImageFormat.Png), ("d", "d.png", ImageFormat.Png) };
                foreach (var (given, written, format) in cases)
                {
                    chart.SaveImage(Path.Combine(dir, given));
                    using (var image = Image.FromFile(Path.Combine(dir, written)))
                    {
                        Assert.Equal(format.Guid, image.RawFormat.Guid);
                        // The saved image has the chart's size.
                        Assert.Equal(chart.Size, image.Size);
                    }
                }

                // A folder (before the last "\\") that is not there: SmithChartImage.png in the current folder.
                File.Delete("SmithChartImage.png");
                // The fallback file was deleted just before, so finding it afterwards proves this
                // call wrote it.
                chart.SaveImage(dir + "-none\\e.png");
                Assert.True(File.Exists("SmithChartImage.png"));
                File.Delete("SmithChartImage.png");
            }

            Directory.Delete(dir, true);
        }

        [Fact]
        public void ThemeRestylesTheChartAndIsTakenByLaterCharts()
        {
            using (Show(out CalroNex chart))
            {
                // Set before the theme change, to show that the theme keeps values set directly on
                // the legend.
                chart.Legend.Style.ForeColor = Color.Red;
                string raised = null;
                chart.ThemeChanged += (s, e) => raised = e.ThemeName;
                // Setting ThemeName raises ThemeChanged with the new name before the setter
                // returns.
                chart.ThemeName = "Office2016Black";
                Assert.Equal("Office2016Black", raised);
                // Pixel (1, 1) lies in the chart background, which this theme paints as 0x262626.
                Assert.Equal(Color.FromArgb(0x26, 0x26, 0x26).ToArgb(), Draw(chart).GetPixel(1, 1).ToArgb());
                Assert.Equal(Color.Red, chart.Style.LegendStyle.ForeColor); // a value set on the legend's style stays
                // "Default" brings the white background back.
                chart.ThemeName = "Default";
                Assert.Equal(Color.White.ToArgb(), chart.BackColor.ToArgb());
            }

            // An application-wide theme that charts created afterwards start with; the finally
            // block resets it to null so other tests see no theme.
            SkinManager.ApplicationVisualTheme = "Office2016DarkGray";
            try
            {
                using (var later = new CalroNex())
                {
                    Assert.Equal("Office2016DarkGray", later.ThemeName);
                    Assert.Equal(Color.FromArgb(0x44, 0x44, 0x44).ToArgb(), later.BackColor.ToArgb());
                }
            }
            finally
            {
                SkinManager.ApplicationVisualTheme = null;
            }
        }

        [Fact]
        public void ValuesSetOnAnAxisStyleShowInTheDrawing()
        {
            using (Show(out CalroNex chart, 0))
            {
                // Loose thresholds, so anti-aliased pixels still count.
                Func<Color, bool> red = c => c.R > 200 && c.G < 80 && c.B < 80;
                Func<Color, bool> blue = c => c.B > 200 && c.G < 80 && c.R < 80;
                // With no series and default styles nothing red is drawn, so any red pixels
                // afterwards come from the new axis line colour.
                Assert.Equal(0, Count(Draw(chart), red));
                chart.HorizontalAxis.Style.AxisLineColor = Color.Red;
                chart.RadialAxis.Style.MajorGridlinesColor = Color.Blue;
                Bitmap drawn = Draw(chart);
                // More than 50 pixels of each colour rules out a few stray pixels.
                Assert.True(Count(drawn, red) > 50);
                Assert.True(Count(drawn, blue) > 50);
            }
        }

        [Fact]
        public void RightToLeftMirrorsRenderingModeAndAlignments()
        {
            using (Show(out CalroNex chart))
            {
                chart.TitleAlignment = StringAlignment.Near;
                chart.Legend.Alignment = StringAlignment.Far;
                // Right to left flips the effective values but not the set ones: Impedance renders
                // as Admittance, a Near title becomes Far and a Far legend becomes Near.
                chart.RightToLeft = RightToLeft.Yes;
                Assert.Equal(RenderingMode.Admittance, chart.InternalRenderingType);
                Assert.Equal(StringAlignment.Far, chart.InternalTitleAlignment);
                Assert.Equal(StringAlignment.Near, chart.Legend.InternalLegendAlignment);
                Draw(chart);
                // After drawing, IsImpedance follows the mirrored mode.
                Assert.False(chart.IsImpedance);

                // Set while right to left.
                chart.RenderingMode = RenderingMode.Admittance;
                chart.TitleAlignment = StringAlignment.Far;
                Assert.Equal(RenderingMode.Impedance, chart.InternalRenderingType);
                Assert.Equal(StringAlignment.Near, chart.InternalTitleAlignment);
                Draw(chart);
                Assert.True(chart.IsImpedance);
            }
        }

        [Fact]
        public void AccessibilityTreeHoldsLegendAreaTitleSeriesAndPoints()
        {
            // Two series with two points each, so the legend node and each series node get two
            // children.
            using (Show(out CalroNex chart, 2))
            {
                Draw(chart);
                AccessibleObject root = chart.AccessibilityObject;
                Assert.Equal(AccessibleRole.Chart, root.Role);
                // The children come in a fixed order (Legend, ChartArea, ChartTitle), and item
                // names count from 0.
                Assert.Equal(3, root.GetChildCount());
                Assert.Equal(new[] { "Legend", "ChartArea", "ChartTitle" }, Enumerable.Range(0, 3).Select(i => root.GetChild(i).Name));
                AccessibleObject legend = root.GetChild(0);
                Assert.Equal(2, legend.GetChildCount());
                Assert.Equal("LegendItem1", legend.GetChild(1).Name);
                Control item = chart.Legend.LegendLayout.Controls[1];
                // A legend node's bounds are its item control's client rectangle in screen
                // coordinates.
                Assert.Equal(item.RectangleToScreen(item.ClientRectangle), legend.GetChild(1).Bounds);
                // Child 1 of ChartArea is the second series, named Series1.
                AccessibleObject series = root.GetChild(1).GetChild(1);
                Assert.Equal("Series1", series.Name);
                Assert.Equal(2, series.GetChildCount());
                Assert.Equal("DataPoint1", series.GetChild(1).Name);
                // Each data point node has bounds of 8 by 8 pixels.
                Assert.Equal(new Size(8, 8), series.GetChild(1).Bounds.Size);

                // Other controls on the chart are no children; without a text there is no title.
                chart.Controls.Add(new Label());
                // Only the chart's own parts are counted, so the added Label changes nothing.
                Assert.Equal(3, root.GetChildCount());
                chart.Text = "";
                Assert.Equal(2, root.GetChildCount());
                // Past the last child, GetChild returns null rather than throwing.
                Assert.Null(root.GetChild(2));
            }
        }

        [Fact]
        public void EndUpdateRepaintsTheChart()
        {
            using (Show(out CalroNex chart))
            {
                // WM_SETREDRAW goes to user32 (under Mono to its libMonoSupportW stand-in, which only logs it);
                // EndUpdate then repaints the chart.
                bool painted = false;
                // The Paint handler is attached only after BeginUpdate, so earlier paints can't
                // set the flag; DoEvents then processes the repaint that EndUpdate asks for.
                chart.BeginUpdate();
                chart.Paint += (s, e) => painted = true;
                chart.EndUpdate();
                Application.DoEvents();
                Assert.True(painted);
            }
        }
    }
}
