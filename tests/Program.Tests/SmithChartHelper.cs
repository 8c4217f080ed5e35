using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.WinForms.SmithChart;

namespace Program.Tests
{
    // What the Smith chart tests share: series from (r, x) pairs, the chart shown in a form, drawn into a bitmap.
    internal static class SmithChartHelper
    {
        public class Z
        {
            public double R { get; set; }

            public double X { get; set; }
        }

        // A line series of (r, x) pairs.
        public static LineSeries Series(params double[] rx) => new LineSeries
        {
            DataSource = Enumerable.Range(0, rx.Length / 2).Select(i => new Z { R = rx[2 * i], X = rx[(2 * i) + 1] }).ToList(),
            ResistanceMember = "R",
            ReactanceMember = "X",
        };

        // The chart, with the series added, filling a form at the screen's top left; shown and drawn once.
        public static Form Show(CalroNex chart, int width, int height, params ChartSeries[] series)
        {
            chart.Dock = DockStyle.Fill;
            foreach (ChartSeries s in series)
            {
                chart.Series.Add(s);
            }

            var form = new Form { Width = width, Height = height, StartPosition = FormStartPosition.Manual, Location = Point.Empty };
            form.Controls.Add(chart);
            form.Show();
            Application.DoEvents();
            Draw(chart);
            return form;
        }

        public static Bitmap Draw(CalroNex chart)
        {
            var bitmap = new Bitmap(chart.Width, chart.Height);
            chart.DrawToBitmap(bitmap, new Rectangle(Point.Empty, chart.Size));
            return bitmap;
        }

        public static int Count(Bitmap b, Func<Color, bool> match)
        {
            int n = 0;
            for (int x = 0; x < b.Width; x++)
            {
                for (int y = 0; y < b.Height; y++)
                {
                    n += match(b.GetPixel(x, y)) ? 1 : 0;
                }
            }

            return n;
        }
    }
}
