namespace Syncfusion.WinForms.SmithChart
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Defines the panel inside the <see cref="LegendControl"/> that lays out one <see cref="LegendItem"/> per series.
    /// </summary>
    [ToolboxItem(false)]
    internal class LegendLayout : FlowLayoutPanel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LegendLayout"/> class.
        /// </summary>
        internal LegendLayout()
        {
            this.WrapContents = false;
            this.AutoScroll = false;
            this.Margin = this.Padding = Padding.Empty;
            this.FlowDirection = FlowDirection.LeftToRight;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the legend.
        /// </summary>
        internal ChartLegend Legend { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Lays the items out in a row when docked at the top, at the bottom or floating, in a column when docked left or right.
        /// </summary>
        internal void UpdateOrientation()
        {
            bool vertical = this.Legend.DockPosition == ChartDockPosition.Left || this.Legend.DockPosition == ChartDockPosition.Right;
            this.FlowDirection = vertical ? FlowDirection.TopDown : FlowDirection.LeftToRight;
            this.Legend.ScheduleUpdate();
        }

        /// <summary>
        /// Places the floating legend at <see cref="ChartLegend.OffsetX"/> and <see cref="ChartLegend.OffsetY"/>.
        /// </summary>
        internal void UpdateLegendFloatingPosition()
        {
            if (this.Legend.DockPosition == ChartDockPosition.Floating)
            {
                this.Legend.LegendControl.Location = new Point(this.Legend.OffsetX, this.Legend.OffsetY);
                this.Legend.ScheduleUpdate();
            }
        }

        /// <summary>
        /// Keeps the item of a series in step with it: creates it when missing, else renews its text, index and icon.
        /// </summary>
        /// <param name="chartSeries">Represents the chart series.</param>
        internal void CreateLegendItems(ChartSeries chartSeries)
        {
            int index = this.Legend.Chart.VisibleSeries.IndexOf(chartSeries);
            LegendItem item = index < this.Controls.Count ? this.Controls[index] as LegendItem : null;
            if (item == null)
            {
                this.Controls.Add(this.Legend.CreateLegendItem(chartSeries, index, chartSeries.LegendText));
                this.Controls.SetChildIndex(this.Controls[this.Controls.Count - 1], index);
                return;
            }

            item.Series = chartSeries;
            item.Index = index;
            item.Label = chartSeries.LegendText;
            item.Symbol.IconColor = Utils.GetSegmentColor(chartSeries, index);
            item.Invalidate(true);
        }

        /// <summary>
        /// Disposes an item taken away with its series, so that its window goes with it.
        /// </summary>
        /// <param name="e">A <see cref="ControlEventArgs"/> that contains the event data.</param>
        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            if (!this.Disposing && !this.IsDisposed)
            {
                e.Control.Dispose();
            }
        }

        #endregion
    }
}
