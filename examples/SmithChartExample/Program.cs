/*
 * Shows a form with a smith chart of two line series, each built from paired resistance and
 * reactance arrays wrapped as Impedance items and bound by property name. Given a file argument, a
 * timer started once the form is shown saves the chart image after one second and closes the form,
 * so images can be rendered without a user.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Syncfusion.WinForms.SmithChart;

namespace SmithChartExample
{
    /// <summary>One measured point: normalized resistance and reactance.</summary>
    public class Impedance
    {
        public Impedance(double resistance, double reactance)
        {
            this.Resistance = resistance;
            this.Reactance = reactance;
        }

        public double Resistance { get; }

        public double Reactance { get; }
    }

    /// <summary>
    /// A form holding a CalroNex with two line series (legend, markers, data labels, tooltips).
    /// With an argument the chart is saved as that image file once shown, and the program ends.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            var chart = new CalroNex { Dock = DockStyle.Fill, Text = "Antenna impedance" };
            chart.Series.Add(MakeSeries("Transmission", new[] { 0.0, 0.5, 1.0, 1.5, 2.0, 3.0, 5.0, 10.0 }, new[] { 0.05, 0.5, 0.8, 1.0, 1.2, 1.5, 2.0, 4.0 }));
            // Same resistances as the first series with negated reactances, so the two curves
            // mirror each other.
            chart.Series.Add(MakeSeries("Reflection", new[] { 0.0, 0.5, 1.0, 1.5, 2.0, 3.0, 5.0, 10.0 }, new[] { -0.05, -0.5, -0.8, -1.0, -1.2, -1.5, -2.0, -4.0 }));
            chart.Legend.Visible = true;

            var form = new Form { Text = "Smith chart", Width = 640, Height = 560 };
            form.Controls.Add(chart);
            if (args.Length > 0)
            {
                var timer = new Timer { Interval = 1000 };
                // The timer stops itself first so the save runs only once; closing the form ends
                // Application.Run and with it Main.
                timer.Tick += (s, e) => { timer.Stop(); chart.SaveImage(args[0]); form.Close(); };
                form.Shown += (s, e) => timer.Start();
            }

            Application.Run(form);
        }

        private static LineSeries MakeSeries(string name, double[] resistance, double[] reactance)
        {
            var data = new List<Impedance>();
            // The resistance array sets the count, so a shorter reactance array throws.
            for (int i = 0; i < resistance.Length; i++)
            {
                data.Add(new Impedance(resistance[i], reactance[i]));
            }

            // ResistanceMember and ReactanceMember name the Impedance properties read from each
            // data item.
            var series = new LineSeries { DataSource = data, ResistanceMember = "Resistance", ReactanceMember = "Reactance", LegendText = name, MarkerVisible = true, TooltipVisible = true };
            series.DataLabel.Visible = true;
            return series;
        }
    }
}
