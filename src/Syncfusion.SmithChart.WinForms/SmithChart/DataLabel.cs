using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    ///   To provide the option to show data labels on the chart.
    /// </summary>
    public class DataLabel : IDisposable
    {
        private bool visible;
        private Color backColor;
        private Color foreColor;
        private Color borderColor = Color.Empty;
        private Font font = new Font("SegoeUI", 10.0f);

        ///<summary>
        /// Initializes a new instance of the <see cref="DataLabel"/> class.
        ///</summary>
        public DataLabel()
        {
            LabelRegions = new List<DataLabelRegion>();
        }

        /// <summary>
        /// Gets and sets the visibility of a data label in a series.
        /// </summary>
        [Description("Specifies the visibility of data labels.")]
        public bool Visible
        {
            get
            {
                return visible;
            }

            set
            {
                if (visible != value)
                {
                    visible = value;
                    Redraw();
                }
            }
        }

        /// <summary>
        /// Gets and sets the back color of a data label in a series.
        /// </summary>
        [Description("Specifies the back color for data labels.")]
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
                    Redraw();
                }
            }
        }

        /// <summary>
        /// Gets and sets the fore color of a data label.
        /// </summary>
        [Description("Specifies the fore color for data labels.")]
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
                    Redraw();
                }
            }
        }

        /// <summary>
        ///  Gets and sets the border color of a data label in a series.
        /// </summary>
        [Description("Specifies the border color for data labels.")]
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
                    Redraw();
                }
            }
        }

        /// <summary>
        ///  Gets or sets the font of a data label in a series.
        /// </summary>
        [Description("Specifies the font for data labels.")]
        [DefaultValue(typeof(Font), "Segoe UI, 10")]
        public Font LabelFont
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
                    Redraw();
                }
            }
        }

        /// <summary>
        /// Specifies the chart series.
        /// </summary>
        internal ChartSeries Series { get; set; }

        internal List<DataLabelRegion> ConnectorLines { get; set; }

        internal List<DataLabelRegion> LabelRegions { get; set; }

        /// <summary>
        ///   Release un managed resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Measures the data labels in smith chart.
        /// </summary>
        /// <param name="g">The Graphics</param>       
        internal void MeasureDataLabels(Graphics g)
        {
            List<PointRegion> region = Series.PointsRegion;
            int count = region.Count;
            LabelRegions.Clear();
            float textWidth, textHeight;
            float markerHeight = Series.MarkerVisible ? Series.MarkerHeight / 2f : 0;
            for (int i = 0; i < count; i++)
            {
                var regionInfo = region[i];
                Label label = new Label();
                label.Font = LabelFont;
                label.Text = regionInfo.X.ToString() + " : " + regionInfo.Y.ToString();
                textWidth = label.PreferredWidth;
                textHeight = label.PreferredHeight;
                SizeF scaledBorderSize = Utils.GetDpiSize(new SizeF(textWidth, textHeight));
                float locX = regionInfo.Point.X - (textWidth / 2);
                float locY = regionInfo.Point.Y - (textHeight + markerHeight);
                LabelRegions.Add(new DataLabelRegion()
                {
                    X = locX,
                    ActualX = locX,
                    Y = locY,
                    ActualY = locY,
                    Location = regionInfo.Point,
                    Width = scaledBorderSize.Width,
                    Height = scaledBorderSize.Height,
                    PointIndex = i,
                    IsVisible = true,
                    Label = label,
                });
            }
        }

        /// <summary>
        /// Draws the Data Label in Smith Chart.
        /// </summary>
        /// <param name="g">The Graphics</param>
        internal void DrawDataLabel(Graphics g)
        {
            float radius = 0.6f * this.LabelFont.Size;
            int pixel = 10;
            for (int i = 0; i < Series.PointsRegion.Count; i++)
            {
                Color textBackColor = this.BackColor != Color.Empty ? this.BackColor : Utils.GetSegmentColor(Series, i);
                Brush textForeColor = this.ForeColor != Color.Empty ? new SolidBrush(this.ForeColor) : Utils.GetLuminanceColor(textBackColor);
                RectangleF dltextRect = new RectangleF(LabelRegions[i].X, LabelRegions[i].Y - pixel, LabelRegions[i].Width, LabelRegions[i].Height + pixel);
                if (LabelRegions[i].IsVisible)
                {
                    using (Pen pen = new Pen(this.BorderColor))
                    {
                        using (GraphicsPath roundedRect = CreateRoundRect(dltextRect, radius))
                        {
                            g.DrawPath(pen, roundedRect);
                            g.FillPath(new SolidBrush(textBackColor), roundedRect);
                        }
                    }
                    StringFormat stringFormat = new StringFormat(StringFormatFlags.NoClip);
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    g.DrawString(LabelRegions[i].Label.Text, LabelFont, textForeColor, dltextRect, stringFormat);
                }
            }
        }

        /// <summary>
        /// Updates the connector line in smith chart.
        /// </summary>
        /// <param name="g">The Graphics</param> 
        internal void UpdateConnectorLine(Graphics g)
        {
            ConnectorLines = LabelRegions.Where(x => (x.NewConnectorFlag || x.ConnectorFlag) && x.IsVisible).ToList();
            int count = ConnectorLines.Count;
            List<PointRegion> region = Series.PointsRegion;
            for (int i = 0; i < count; i++)
            {
                var lineRegion = this.ConnectorLines[i];
                Color lineColor = this.BackColor != Color.Empty ? this.BackColor : Utils.GetSegmentColor(Series, lineRegion.PointIndex);
                float x1, x2, y1, y2;
                x1 = region[lineRegion.PointIndex].Point.X;
                y1 = region[lineRegion.PointIndex].Point.Y;
                var location = ConnectorLinePosition(lineRegion, lineRegion.Position);
                x2 = location.X;
                y2 = location.Y;
                using (Pen pen = new Pen(lineColor, 1.0f))
                {
                    g.DrawLine(pen, x1, y1, x2, y2);
                }
            }
        }

        /// <summary>
        ///   To draw a rect with rounded corners.
        /// </summary>
        /// <param name="rect">The Rectangle</param>
        /// <param name="radius">The Radius</param>
        /// <returns></returns>
        private static GraphicsPath CreateRoundRect(RectangleF rect, float radius)
        {
            GraphicsPath gp = new GraphicsPath();
            float diameter_x = System.Math.Min(2 * radius, rect.Width);
            float diameter_y = System.Math.Min(2 * radius, rect.Height);
            if (diameter_x == 0 || diameter_y == 0)
            {
                gp.AddRectangle(rect);
            }
            else if (diameter_x > 0 && diameter_y > 0)
            {
                gp.AddArc(rect.Left, rect.Top, diameter_x, diameter_y, 180, 90); // upper left arc
                gp.AddArc(rect.Right - diameter_x, rect.Top, diameter_x, diameter_y, 270, 90); // upper right arc
                gp.AddArc(rect.Right - diameter_x, rect.Bottom - diameter_y, diameter_x, diameter_y, 0, 90); // lower right arc
                gp.AddArc(rect.Left, rect.Bottom - diameter_y, diameter_x, diameter_y, 90, 90); // lower left arc
                gp.CloseFigure();
            }
            else
            {
                gp.CloseAllFigures();
            }

            return gp;
        }

        /// <summary>
        ///  To get the connector line points.
        /// </summary>
        /// <param name="region">The DataLabelRegion</param>
        /// <param name="position">The Position</param>
        /// <returns></returns>
        private static PointF ConnectorLinePosition(DataLabelRegion region, string position)
        {
            PointF dataLabelRegion = new PointF(region.X, region.Y);
            switch (position)
            {
                case null:
                case "top":
                    {
                        dataLabelRegion.X += (region.Width / 2);
                        dataLabelRegion.Y += (region.Height / 2);
                    }

                    break;
                case "bottom":
                    {
                        dataLabelRegion.X += (region.Width / 2);
                        dataLabelRegion.Y += (region.Height / 2);
                    }

                    break;
                case "left":
                    {
                        dataLabelRegion.X += (region.Width / 2);
                        dataLabelRegion.Y += (region.Height / 2);
                    }

                    break;
                case "leftBottom":
                    {
                        dataLabelRegion.X += (region.Width / 2);
                        dataLabelRegion.Y += (region.Height / 2);
                    }

                    break;
                case "leftTop":
                    {
                        dataLabelRegion.X += (region.Width / 2);
                        dataLabelRegion.Y += (region.Height / 2);
                    }

                    break;
                case "right":
                    {
                        dataLabelRegion.X += (region.Width / 2);
                        dataLabelRegion.Y += (region.Height / 2);
                    }

                    break;
                case "rightBottom":
                    {
                        dataLabelRegion.X += (region.Width / 2);
                        dataLabelRegion.Y += (region.Height / 2);
                    }

                    break;
                case "rightTop":
                    {
                        dataLabelRegion.X += (region.Width / 2);
                        dataLabelRegion.Y += (region.Height / 2);
                    }

                    break;
                default:
                    break;
            }

            return dataLabelRegion;
        }

        private void Redraw()
        {
            if (this.Series != null && this.Series.SmithChart != null)
            {
                this.Series.SmithChart.RefreshArea();
            }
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

    ///<summary>
    /// Represent a data label region in smith chart.
    ///</summary>
    public class DataLabelRegion
    {
        ///<summary>
        ///Gets or sets a value indicating whether new connector.
        ///</summary>
        internal bool NewConnectorFlag { get; set; }

        ///<summary>
        ///Gets or sets the x value.
        ///</summary>
        internal float X { get; set; }

        ///<summary>
        ///Gets or sets the y value.
        ///</summary>
        internal float Y { get; set; }

        ///<summary>
        ///Gets or sets the actual x value.
        ///</summary>
        internal float ActualX { get; set; }
        
        ///<summary>
        ///Gets or sets the actual y value.
        ///</summary>
        internal float ActualY { get; set; }

        ///<summary>
        ///Gets or sets the Location (point).
        ///</summary>
        internal PointF Location { get; set; }

        ///<summary>
        ///Gets or sets the width.
        ///</summary>
        internal float Width { get; set; }

        ///<summary>
        ///Gets or sets the height.
        ///</summary>
        internal float Height { get; set; }

        ///<summary>
        ///Gets or sets the point index.
        ///</summary>
        internal int PointIndex { get; set; }

        ///<summary>
        ///Gets or sets a value indicating whether is visible or not.
        ///</summary>
        internal bool IsVisible { get; set; }

        ///<summary>
        ///Gets or sets a value indicating whether a connector line is drawn.
        ///</summary>
        internal bool ConnectorFlag { get; set; }

        ///<summary>
        ///Gets or sets the position.
        ///</summary>
        internal string Position { get; set; }

        /// <summary>
        ///Gets or sets the text label.
        /// </summary>
        internal Label Label { get; set; }
    }
}
