using System;

namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Provides data for the <see cref="CalroNex.TooltipOpening"/> event; the handler may change the text and the style.
    /// </summary>
    public class TooltipOpeningEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the tooltip text.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the tooltip style (font, back and fore colour).
        /// </summary>
        public TooltipOptions Style { get; set; }

        /// <summary>
        /// Gets the index of the data point.
        /// </summary>
        public int PointIndex { get; internal set; }

        /// <summary>
        /// Gets the index of the series.
        /// </summary>
        public int SeriesIndex { get; internal set; }

        /// <summary>
        /// Gets the data source item of the data point.
        /// </summary>
        public object Data { get; internal set; }
    }
}
