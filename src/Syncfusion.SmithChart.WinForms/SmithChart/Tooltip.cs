using System;
using System.ComponentModel;
using System.Drawing;

namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// To provide the options for tooltip in SmithChart.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TooltipOptions : IDisposable
    {
        private Color foreColor;
        private Color backColor;
        private Font font = new Font("Segoe UI", 10.0f, FontStyle.Regular);
        private Color borderColor;
        private int borderWidth = 1;
        private bool shadowVisible;

        ///<summary>
        /// Initializes a new instance of the <see cref="TooltipOptions"/> class.
        ///</summary>
        public TooltipOptions()
        {
        }

        /// <summary>
        ///  Gets or sets the tooltip fore color options.
        /// </summary>
        [Description("Specifies the fore color for tooltip.")]
        [DefaultValue(typeof(Color), "")]
        public Color ForeColor
        {
            get
            {
                return foreColor;
            }

            set
            {
                if (foreColor != value)
                {
                    foreColor = value;
                }
            }
        }
        /// <summary>
        ///  Gets or sets the tooltip back color options.
        /// </summary>
        [Description("Specifies the back color for tooltip.")]
        [DefaultValue(typeof(Color), "")]
        public Color BackColor
        {
            get
            {
                return backColor;
            }

            set
            {
                if (backColor != value)
                {
                    backColor = value;
                }
            }
        }

        /// <summary>
        ///  Gets or sets the tooltip font options.
        /// </summary>
        [Description("Specifies the font for tooltip content.")]
        public Font Font
        {
            get
            {
                return font;
            }

            set
            {
                if (font != value)
                {
                    font = value;
                }
            }
        }
        /// <summary>
        ///  Gets or sets the border color options.
        /// </summary>
        [Description("Specifies the border color for tooltip.")]
        [DefaultValue(typeof(Color), "")]
        public Color BorderColor
        {
            get
            {
                return borderColor;
            }

            set
            {
                if (borderColor != value)
                {
                    borderColor = value;
                }
            }
        }

        /// <summary>
        ///  Gets or sets the border width options.
        /// </summary>
        [Description("Specifies the border width for tooltip.")]
        [DefaultValue(1)]
        public int BorderWidth
        {
            get
            {
                return borderWidth;
            }

            set
            {
                if (borderWidth != value)
                {
                    borderWidth = value;
                }
            }
        }

        /// <summary>
        ///  Gets or sets the shadow render mode options.
        /// </summary>
        [Description("Indicates whether to show shadow for the tooltip.")]
        [DefaultValue(false)]
        public bool ShadowVisible
        {
            get
            {
                return shadowVisible;
            }

            set
            {
                shadowVisible = value;
            }
        }

        /// <summary>
        ///   Release un managed resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposing && font != null)
            {
                font.Dispose();
                font = null;
            }
        }
    }
}
