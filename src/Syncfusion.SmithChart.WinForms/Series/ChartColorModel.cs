using System.ComponentModel;
using System.Drawing;

namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Specifies the colour palette of the series.
    /// </summary>
    public enum ChartColorPalette
    {
        /// <summary>
        /// Strong flat colours.
        /// </summary>
        Metro,

        /// <summary>
        /// Soft office colours.
        /// </summary>
        Office2016,

        /// <summary>
        /// The colours of <see cref="ChartColorModel.CustomColors"/>.
        /// </summary>
        Custom
    }

    /// <summary>
    /// Gives each series its colour from a palette, in the order of the series.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ChartColorModel
    {
        #region Private fields
        private static readonly Color[] MetroColors = Parse("#1BA1E2", "#E51400", "#60A917", "#F09609", "#A200FF", "#00ABA9", "#D80073", "#8CBF26", "#A05000", "#6D8764");
        private static readonly Color[] Office2016Colors = Parse("#5B9BD5", "#ED7D31", "#A5A5A5", "#FFC000", "#4472C4", "#70AD47", "#255E91", "#9E480E", "#636363", "#997300");
        private ChartColorPalette palette;
        private Color[] customColors = new Color[0];
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the palette.
        /// </summary>
        [DefaultValue(ChartColorPalette.Metro)]
        [Description("Specifies the palette of the series colours.")]
        public ChartColorPalette Palette
        {
            get { return this.palette; }
            set { this.palette = value; this.Redraw(); }
        }

        /// <summary>
        /// Gets or sets the colours of the <see cref="ChartColorPalette.Custom"/> palette.
        /// </summary>
        [Description("Specifies the colours of the custom palette.")]
        public Color[] CustomColors
        {
            get { return this.customColors; }
            set { this.customColors = value; this.Redraw(); }
        }

        internal CalroNex SmithChart { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the colours of the palette (Metro's when the custom palette has none).
        /// </summary>
        /// <returns>The colours.</returns>
        internal Color[] GetColors()
        {
            switch (this.palette)
            {
                case ChartColorPalette.Office2016:
                    return Office2016Colors;
                case ChartColorPalette.Custom:
                    return this.customColors != null && this.customColors.Length > 0 ? this.customColors : MetroColors;
                default:
                    return MetroColors;
            }
        }

        private static Color[] Parse(params string[] colors)
        {
            return System.Array.ConvertAll(colors, ColorTranslator.FromHtml);
        }

        private void Redraw()
        {
            if (this.SmithChart != null)
            {
                this.SmithChart.RefreshArea();
            }
        }
        #endregion
    }
}
