namespace Syncfusion.WinForms.SmithChart
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Defines the control that used to act as a container for a legend.
    /// </summary>
    [ToolboxItem(false)]
    internal class LegendControl : Control
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LegendControl"/> class.
        /// </summary>
        internal LegendControl()
        {
        }

        /// <summary>
        /// Gets or sets the value of a chart legend from the <see cref="ChartLegend" />
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal ChartLegend Legend
        {
            get;
            set;
        }

        /// <summary>
        /// Raises the <see cref="System.Windows.Forms.Control.Paint"/> event.
        /// </summary>
        /// <param name="e">A <see cref="System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.Legend != null && this.Legend.LegendLayout != null)
            {
                LegendLayout legendLayout = this.Legend.LegendLayout;
                legendLayout.BackColor = this.Legend.BackColor;
                if (this.Legend.BorderVisible)
                {
                    using (Pen pen = new Pen(this.Legend.BorderColor, this.Legend.BorderWidth))
                    {
                        Rectangle innerBounds = legendLayout.Bounds;
                        innerBounds.Inflate(1, 1);
                        e.Graphics.DrawRectangle(pen, innerBounds);
                    }
                }
            }
        }
    }
}
