namespace Syncfusion.WinForms.SmithChart
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Represents the legend of the SmithChart. It has various collections and it also defines 
    /// the legend location and dock position.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ChartLegend : IDisposable
    {
        /// <summary>
        /// Represents the vertical scrollbar width.
        /// </summary>
        private const int ScrollbarSize = 17;

        /// <summary>
        /// Represents the margin value used for measuring legend.
        /// </summary>
        private const int Margin = 3;

        /// <summary>
        /// Represents the legend margin.
        /// </summary>
        private const int LegendMargin = 5;

        /// <summary>
        /// Represents the legend visibility.
        /// </summary>
        private bool visible = true;

        /// <summary>
        /// Represents the series visibility on legend toggle.
        /// </summary>
        private bool toggleSeriesVisible = true;

        /// <summary>
        /// Represents the legend height.
        /// </summary>
        private int height;

        /// <summary>
        /// Represents the legend width.
        /// </summary>
        private int width;

        /// <summary>
        /// Represents the icon height.
        /// </summary>
        private int iconHeight = 10;

        /// <summary>
        /// Represents the icon width.
        /// </summary>
        private int iconWidth = 10;

        /// <summary>
        /// Represents the icon type.
        /// </summary>
        private SmithChartLegendIconType iconType;

        /// <summary>
        /// Represents the x position of the legend in float mode.
        /// </summary>
        private int offsetX;

        /// <summary>
        /// Represents the y position of the legend in float mode.
        /// </summary>
        private int offsetY;

        /// <summary>
        /// Represents the dock position.
        /// </summary>
        private ChartDockPosition dockPosition = ChartDockPosition.Top;

        /// <summary>
        /// Represents the legend alignment.
        /// </summary>
        private StringAlignment alignment = StringAlignment.Center;

        /// <summary>
        /// Represents the label font.
        /// </summary>
        private Font labelFont = new Font("Segoe UI", 12, FontStyle.Regular);

        /// <summary>
        /// Represents the text wrapping.
        /// </summary>
        private bool wrapItems;

        /// <summary>
        /// Represents the chart item spacing.
        /// </summary>
        private int itemSpacing = 3;

        /// <summary>
        /// Represents the chart spacing.
        /// </summary>
        private int spacing = 8;

        /// <summary>
        /// Represents the style.
        /// </summary>
        private LegendStyle style;

        /// <summary>
        /// Represents the border visibility of legend.
        /// </summary>
        private bool borderVisible;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChartLegend"/> class.
        /// </summary>
        /// <param name="chart">A parent chart.</param>
        public ChartLegend(CalroNex chart)
        {
            this.Chart = chart;
            this.LegendLayout = new LegendLayout() { Legend = this };
            this.LegendControl = new LegendControl() { Legend = this };
            this.LegendControl.Controls.Add(this.LegendLayout);
            this.style = new LegendStyle(new SmithChartStyleInfoIdentity(chart));
        }

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the chart legend is visible or not.
        /// </summary>
        [Description("Specifies the legend visibility.")]
        [DefaultValue(typeof(bool), "true")]
        public bool Visible
        {
            get
            {
                return this.visible;
            }

            set
            {
                if (value == this.visible)
                {
                    return;
                }

                this.visible = value;
                if (this.visible)
                {
                    this.LegendControl.Visible = true;
                }
                else
                {
                    this.LegendControl.Visible = false;
                }

                this.ScheduleUpdate();
            }
        }

        /// <summary>
        /// Gets or sets the shape of the legend icons.
        /// </summary>
        [Description("Specifies the legend icon type.")]
        [DefaultValue(typeof(SmithChartLegendIconType), "Circle")]
        public SmithChartLegendIconType IconType
        {
            get
            {
                return this.iconType;
            }

            set
            {
                if (this.iconType != value)
                {
                    this.iconType = value;
                    this.ScheduleUpdate();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show the respective series on legend item clicked.
        /// </summary>
        [Description("Specifies the series visibility on legend item toggle.")]
        [DefaultValue(typeof(bool), "true")]
        public bool ToggleSeriesVisible
        {
            get
            {
                return this.toggleSeriesVisible;
            }

            set
            {
                this.toggleSeriesVisible = value;
            }
        }

        /// <summary>
        /// Gets or sets the legend width.
        /// </summary>
        [Description("Specifies the legend width.")]
        [DefaultValue(0)]
        public int Width
        {
            get
            {
                return this.width;
            }

            set
            {
                if (this.width != value)
                {
                    this.width = value;
                    this.ScheduleUpdate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the legend height.
        /// </summary>
        [Description("Specifies the legend height.")]
        [DefaultValue(0)]
        public int Height
        {
            get
            {
                return this.height;
            }

            set
            {
                if (this.height != value)
                {
                    this.height = value;
                    this.ScheduleUpdate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the legend icon height.
        /// </summary>
        [Description("Specifies the legend icon height.")]
        [DefaultValue(typeof(int), "10")]
        public int IconHeight
        {
            get
            {
                return this.iconHeight;
            }

            set
            {
                if (this.iconHeight != value)
                {
                    this.iconHeight = value;
                    this.ScheduleUpdate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the legend icon width.
        /// </summary>
        [Description("Specifies the legend icon width.")]
        [DefaultValue(typeof(int), "10")]
        public int IconWidth
        {
            get
            {
                return this.iconWidth;
            }

            set
            {
                if (this.iconWidth != value)
                {
                    this.iconWidth = value;
                    this.ScheduleUpdate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the position to place the legend.
        /// </summary>
        [Description("Specifies the legend dock position.")]
        [DefaultValue(typeof(ChartDockPosition), "Top")]
        public ChartDockPosition DockPosition
        {
            get
            {
                return this.dockPosition;
            }

            set
            {
                if (this.dockPosition != value)
                {
                    this.dockPosition = value;
                    if (this.LegendLayout != null)
                    {
                        this.LegendLayout.UpdateOrientation();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the x position of the legend in float mode.
        /// </summary>
        [Description("Specifies the legend x position in float mode.")]
        [DefaultValue(0)]
        public int OffsetX
        {
            get
            {
                return this.offsetX;
            }

            set
            {
                if (this.offsetX != value)
                {
                    this.offsetX = value;
                    if (this.LegendLayout != null)
                    {
                        this.LegendLayout.UpdateLegendFloatingPosition();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the y position of the legend in float mode.
        /// </summary>
        [Description("Specifies the legend y position in float mode.")]
        [DefaultValue(0)]
        public int OffsetY
        {
            get
            {
                return this.offsetY;
            }

            set
            {
                if (this.offsetY != value)
                {
                    this.offsetY = value;
                    if (this.LegendLayout != null)
                    {
                        this.LegendLayout.UpdateLegendFloatingPosition();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the alignment of the legend.
        /// </summary>
        [Description("Specifies the legend alignment.")]
        [DefaultValue(StringAlignment.Center)]
        public StringAlignment Alignment
        {
            get
            {
                return this.alignment;
            }

            set
            {
                if (this.Chart.RightToLeft == RightToLeft.Yes)
                {
                    switch (value)
                    {
                        case StringAlignment.Near:
                            this.InternalLegendAlignment = StringAlignment.Far;
                            break;
                        case StringAlignment.Center:
                            this.InternalLegendAlignment = StringAlignment.Center;
                            break;
                        case StringAlignment.Far:
                            this.InternalLegendAlignment = StringAlignment.Near;
                            break;
                    }
                }

                if (this.alignment != value)
                {
                    this.alignment = value;
                }

                this.ScheduleUpdate();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to wrap legend items or not. 
        /// </summary>
        [Description("Specifies whether to wrap legend items or not. ")]
        [DefaultValue(false)]
        public bool WrapItems
        {
            get
            {
                return this.wrapItems;
            }

            set
            {
                if (this.wrapItems != value)
                {
                    this.wrapItems = value;
                    this.LegendLayout.WrapContents = value;
                    this.LegendLayout.AutoScroll = false;
                    this.ScheduleUpdate();
                }
            }
        }

        /// <summary>
        /// Gets or sets value that indicates the appearance of the smith chart legend.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Specifies the appearance of the smith chart legend.")]
        public LegendStyle Style
        {
            get
            {
                return this.style;
            }

            set
            {
                this.style = value;
            }
        }

        /// <summary>
        /// Gets or sets the spacing for the legend items.
        /// </summary>
        [Description("Specifies the spacing between legend items.")]
        public int ItemSpacing
        {
            get
            {
                return this.itemSpacing;
            }

            set
            {
                if (this.itemSpacing != value)
                {
                    this.itemSpacing = value;
                    this.ScheduleUpdate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the spacing of the legend with respect to legend items.
        /// </summary>
        [Description("Specifies the spacing between legend border and its items.")]
        public int Spacing
        {
            get
            {
                return this.spacing;
            }

            set
            {
                if (this.spacing != value)
                {
                    this.spacing = value;
                    this.ScheduleUpdate();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to border the legend or not.
        /// </summary>
        [Description("Specifies the legend border visibility.")]
        [DefaultValue(typeof(bool), "false")]
        public bool BorderVisible
        {
            get
            {
                return this.borderVisible;
            }

            set
            {
                if (value != this.borderVisible)
                {
                    this.borderVisible = value;
                    this.ScheduleUpdate();
                }
            }
        }

        /// <summary>
        /// Gets or sets a total number of rows in a legend.
        /// </summary>
        internal int RowCount { get; set; }

        /// <summary>
        /// Gets or sets a total number of columns in a legend.
        /// </summary>
        internal int ColumnCount { get; set; }

        /// <summary>
        /// Gets the label font of the chart legend.
        /// </summary>
        [Description("Specifies the font for the label in smith chart legend.")]
        [DefaultValue(typeof(Font), "Segoe UI Semibold, 10, FontStyle.Regular")]
        internal Font LabelFont
        {
            get
            {
                return this.Chart.Style.LegendStyle.LabelFont;
            }
        }

        /// <summary>
        /// Gets the fore color for chart legend titles.
        /// </summary>
        [Description("Specifies the fore color for chart legend.")]
        [DefaultValue(typeof(Color), "#333333")]
        internal Color ForeColor
        {
            get
            {
                return this.Chart.Style.LegendStyle.ForeColor;
            }
        }

        /// <summary>
        /// Gets the back color for the chart legend.
        /// </summary>
        [Description("Specifies back color for the chart legend.")]
        [DefaultValue(typeof(Color), "")]
        internal Color BackColor
        {
            get
            {
                return this.Chart.Style.LegendStyle.BackColor;
            }
        }

        /// <summary>
        /// Gets the border color for the chart legend.
        /// </summary>
        [Description("Specifies border color for the chart legend.")]
        [DefaultValue(typeof(Color), "#858585")]
        internal Color BorderColor
        {
            get
            {
                return this.Chart.Style.LegendStyle.BorderColor;
            }
        }

        /// <summary>
        /// Gets the border width for the chart legend.
        /// </summary>
        [Description("Specifies border width for the chart legend.")]
        [DefaultValue(typeof(int), "2")]
        internal int BorderWidth
        {
            get
            {
                return this.Chart.Style.LegendStyle.BorderWidth;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the desired area of the legend is calculated or not.
        /// </summary>
        internal bool IsAreaRectCalculated { get; set; }

        /// <summary>
        /// Gets or sets the anchor style of the legend.
        /// </summary>
        internal StringAlignment InternalLegendAlignment { get; set; }

        /// <summary>
        /// Gets or sets the legend bounds.
        /// </summary>
        internal RectangleF Bounds { get; set; }

        /// <summary>
        /// Gets or sets the layout for legend items.
        /// </summary>
        internal LegendLayout LegendLayout { get; set; }

        /// <summary>
        /// Gets or sets the chart.
        /// </summary>
        internal CalroNex Chart { get; set; }

        /// <summary>
        /// Gets or sets the available rectangle.
        /// </summary>
        internal RectangleF AvailableRectangle { get; set; }

        /// <summary>
        /// Gets or sets the legend control.
        /// </summary>
        internal LegendControl LegendControl
        {
            get; set;
        }
        #endregion

        /// <summary>
        /// Release unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Gets the chart legend layout.
        /// </summary>
        /// <returns>Returns the chart legend layout.</returns>
        internal System.Windows.Forms.Control GetLayout()
        {
            return this.LegendControl;
        }

        /// <summary>
        /// Refreshes the chart area when property is changed.
        /// </summary>
        internal void ScheduleUpdate()
        {
            if (this.Chart != null)
            {
                this.Chart.RefreshArea();
            }

            if (this.LegendControl != null)
            {
                this.LegendControl.Invalidate();
            }
        }

        /// <summary>
        /// Finds an appropriate location to place a legend.
        /// </summary>
        /// <param name="remainingArea">Specifies the rectangle position.</param>
        /// <param name="tempAreaRect">Specifies the display rectangle that is used for measuring the legend.</param>
        /// <returns>Returns the remaining rectangle for smith chart.</returns>
        internal RectangleF Measure(RectangleF remainingArea, RectangleF tempAreaRect)
        {
            if (!this.Visible || this.LegendLayout.Controls.Count == 0)
            {
                this.LegendControl.Size = new Size(0, 0);
                return remainingArea;
            }
            
            RectangleF remainingRect = RectangleF.Empty;
            this.AvailableRectangle = remainingArea;
            if (this.DockPosition == ChartDockPosition.Left || this.DockPosition == ChartDockPosition.Right)
            {
                this.MeasureDesiredRectangle(20, tempAreaRect);
            }
            else if (this.DockPosition == ChartDockPosition.Floating)
            {
                this.MeasureDesiredRectangle(20, tempAreaRect);
            }
            else
            {
                this.MeasureDesiredRectangle(10, tempAreaRect);
            }

            SizeF legendLayoutSize = this.MeasureLegendItems();

            if (this.DockPosition == ChartDockPosition.Top || this.DockPosition == ChartDockPosition.Bottom)
            {
                remainingRect = this.MeasureTopBottomLegendPosition(legendLayoutSize, tempAreaRect);
            }
            else if (this.DockPosition == ChartDockPosition.Right || this.DockPosition == ChartDockPosition.Left)
            {
                remainingRect = this.MeasureLeftRightLegendPosition(legendLayoutSize, tempAreaRect);
            }
            else if (this.DockPosition == ChartDockPosition.Floating)
            {
                remainingRect = this.MeasureFloatingLegendPosition(legendLayoutSize);
            }

            this.LegendControl.Size = this.Bounds.Size.ToSize();
            if (this.DockPosition == ChartDockPosition.Floating)
            {
                this.LegendControl.Location = new Point(this.OffsetX, this.OffsetY);
            }
            else
            {
                this.LegendControl.Location = new Point((int)this.Bounds.X, (int)this.Bounds.Y);
            }

            return remainingRect;
        }
      
        /// <summary>
        /// Creates a legend item with its icon and text.
        /// </summary>
        /// <param name="chartSeries">Represents the chart series.</param>
        /// <param name="index">Represents the index of a selected legend item.</param>
        /// <param name="label">Represents the item text.</param>
        /// <returns>Returns the legend item.</returns>
        internal LegendItem CreateLegendItem(ChartSeries chartSeries, int index, string label)
        {
            LegendItem legendItem = new LegendItem()
            {
                Label = label,
                Chart = this.Chart,
                Index = index,
                Series = chartSeries,
                Legend = this
            };
            legendItem.CreateElements();
            return legendItem;
        }

        /// <summary>
        /// Creates the icon in a legend item.
        /// </summary>
        /// <param name="legendItem">Represents the legend item.</param>
        /// <returns>Returns the legend symbol.</returns>
        internal LegendSymbol CreateLegendIcon(LegendItem legendItem)
        {
            LegendSymbol legendSymbol = new LegendSymbol();
            legendSymbol.LegendItem = legendItem;
            legendSymbol.IconColor = Utils.GetSegmentColor(legendItem.Series, legendItem.Index);
            legendItem.Legend = this;
            return legendSymbol;
        }

        /// <summary>
        /// Adds all the items to the legend.
        /// </summary>
        /// <param name="chartSeries">Represents the chart series.</param>
        internal void CreateLegendItems(ChartSeries chartSeries)
        {
            if (this.LegendLayout != null)
            {
                this.LegendLayout.CreateLegendItems(chartSeries);
            }
        }

        /// <summary>
        /// Measures the vertical orientation legend items.
        /// </summary>
        /// <param name="legendSize">Represents the total items size.</param>
        /// <param name="chartLegendItem">Represents the element types.</param>
        /// <param name="itemIndex">Represents the item index.</param>
        /// <returns>Returns the total items size.</returns>
        private SizeF MeasureVerticalOrientationLegendItems(SizeF legendSize, LegendItem chartLegendItem, int itemIndex)
        {
            Rectangle size = chartLegendItem.Measure();

            int maxWidth = size.Width + (this.Spacing * 2);
            legendSize.Width = Math.Max(legendSize.Width, maxWidth);
            legendSize.Height += size.Height;

            if (itemIndex != 0)
            {
                legendSize.Height += this.ItemSpacing;
            }

            return legendSize;
        }

        /// <summary>
        /// Measures the horizontal orientation legend items.
        /// </summary>
        /// <param name="legendSize">Represents the total items size.</param>
        /// <param name="chartLegendItem">Represents the element types.</param>
        /// <param name="itemIndex">Represents the item index.</param>
        /// <returns>Returns the total items size.</returns>
        private SizeF MeasureHorizontalOrientationLegendItems(SizeF legendSize, LegendItem chartLegendItem, int itemIndex)
        {
            Rectangle size = chartLegendItem.Measure();
            int maxHeight = size.Height + (this.Spacing * 2);

            legendSize.Height = Math.Max(legendSize.Height, maxHeight);

            legendSize.Width += size.Width;

            if (this.WrapItems)
            {
                if (itemIndex != 0)
                {
                    legendSize.Width += this.ItemSpacing;

                    if (legendSize.Width > this.AvailableRectangle.Width)
                    {
                        legendSize.Width = this.AvailableRectangle.Width;
                    }
                }
            }
            else
            {
                if (itemIndex != 0)
                {
                    legendSize.Width += this.ItemSpacing;
                }
            }

            return legendSize;
        }

        /// <summary>
        /// Calculates the legend position in top or bottom alignment.
        /// </summary>
        /// <param name="legendLayoutSize">A legend layout size.</param>
        /// <param name="tempAreaRect">A display rectangle.</param>
        /// <returns>Returns the remaining area of the smith chart.</returns>
        private RectangleF MeasureTopBottomLegendPosition(SizeF legendLayoutSize, RectangleF tempAreaRect)
        {
            float xPos, yPos, width, height;
            SizeF remainingSize;
            RectangleF remainingRect = RectangleF.Empty;

            StringAlignment legendAlignment = this.Chart.RightToLeft == RightToLeft.Yes ? this.InternalLegendAlignment : this.Alignment;
            for (int i = 0; i < this.LegendLayout.Controls.Count; i++)
            {
                LegendItem chartLegendItem = this.LegendLayout.Controls[i] as LegendItem;
                if (chartLegendItem.Row == this.RowCount)
                {
                    int top = chartLegendItem.Row != 0 ? 0 : this.Spacing;
                    if (chartLegendItem.Column == 0)
                    {
                        chartLegendItem.Margin = new System.Windows.Forms.Padding(this.Spacing, top, this.ItemSpacing, this.Spacing);
                    }
                    else
                    {
                        if (i == this.LegendLayout.Controls.Count - 1)
                        {
                            chartLegendItem.Margin = new System.Windows.Forms.Padding(0, top, this.Spacing, this.Spacing);
                        }
                        else
                        {
                            chartLegendItem.Margin = new System.Windows.Forms.Padding(0, top, this.ItemSpacing, this.Spacing);
                        }
                    }
                }
                else if (chartLegendItem.Row == 0)
                {
                    if (chartLegendItem.Column == 0)
                    {
                        chartLegendItem.Margin = new System.Windows.Forms.Padding(this.Spacing, this.Spacing, this.ItemSpacing, Margin);
                    }
                    else
                    {
                        if (i == this.LegendLayout.Controls.Count - 1)
                        {
                            chartLegendItem.Margin = new System.Windows.Forms.Padding(0, this.Spacing, this.Spacing, Margin);
                        }
                        else
                        {
                            chartLegendItem.Margin = new System.Windows.Forms.Padding(0, this.Spacing, this.ItemSpacing, Margin);
                        }
                    }
                }
                else
                {
                    if (chartLegendItem.Column == 0)
                    {
                        chartLegendItem.Margin = new System.Windows.Forms.Padding(this.Spacing, 0, this.ItemSpacing, Margin);
                    }
                    else
                    {
                        if (i == this.LegendLayout.Controls.Count - 1)
                        {
                            chartLegendItem.Margin = new System.Windows.Forms.Padding(0, 0, this.Spacing, Margin);
                        }
                        else
                        {
                            chartLegendItem.Margin = new System.Windows.Forms.Padding(0, 0, this.ItemSpacing, Margin);
                        }
                    }
                }
            }

            width = legendLayoutSize.Width;
            height = legendLayoutSize.Height;

            if (this.WrapItems && this.RowCount >= 2)
            {
                this.LegendLayout.AutoScroll = true;
            }

            if (width > this.Bounds.Width)
            {
                if (!this.WrapItems)
                {
                    this.LegendLayout.AutoScroll = true;
                }

                height = height + ScrollbarSize;
                if (this.Height == 0)
                {
                    if (this.Bounds.Height < height)
                    {
                        this.MeasureDesiredRectangle(20, tempAreaRect);
                    }
                }

                if (this.Width == 0)
                {
                    if (this.Bounds.Width < width)
                    {
                        if (this.WrapItems)
                        {
                            this.MeasureDesiredRectangle(20, tempAreaRect);
                        }
                    }
                }
            }

            if (height > this.Bounds.Height)
            {
                if (this.RowCount < 2)
                {
                    int per = Convert.ToInt32((100 * height) / this.AvailableRectangle.Height);
                    if (this.LegendLayout.AutoScroll)
                    {
                        width = width + ScrollbarSize;
                    }

                    if (this.Width == 0)
                    {
                        if (this.Bounds.Width < width)
                        {
                            this.MeasureDesiredRectangle(20, tempAreaRect);
                        }
                    }

                    if (this.Height == 0)
                    {
                        if (this.Bounds.Height < height)
                        {
                            this.MeasureDesiredRectangle(per + 8, tempAreaRect);
                        }
                    }
                }
                else
                {
                    int per = Convert.ToInt32((100 * height) / this.AvailableRectangle.Height);
                    this.MeasureDesiredRectangle(per + 8, tempAreaRect);
                }
            }

            width = Math.Min(this.Bounds.Width - 10, width);
            height = Math.Min(this.Bounds.Height - 10, height);

            xPos = (this.Bounds.Width / 2) - (width / 2);
            xPos = xPos > 0 ? xPos : 0;
            yPos = (this.Bounds.Height / 2) - (height / 2);
            yPos = yPos > 0 ? yPos : LegendMargin;

            xPos = this.OnCalculateLegendLayoutXPosition(xPos, width, legendAlignment);
            this.LegendLayout.Size = new Size((int)width, (int)height);
            this.LegendLayout.Location = new Point((int)xPos, (int)yPos);

            remainingSize = new SizeF(this.AvailableRectangle.Width, this.AvailableRectangle.Height - this.Bounds.Height);
            if (this.DockPosition == ChartDockPosition.Top)
            {
                remainingRect = new RectangleF(new PointF(this.AvailableRectangle.X, this.AvailableRectangle.Y + this.Bounds.Height), remainingSize);
            }
            else if (this.DockPosition == ChartDockPosition.Bottom)
            {
                remainingRect = new RectangleF(new PointF(this.AvailableRectangle.X, this.AvailableRectangle.Y), remainingSize);
            }

            return remainingRect;
        }

        /// <summary>
        /// Calculates the legend position in left or right alignment.
        /// </summary>
        /// <param name="legendLayoutSize">The legend layout size.</param>
        /// <param name="tempAreaRect">A display rectangle.</param>
        /// <returns>Returns the remaining rectangle for smith chart.</returns>
        private RectangleF MeasureLeftRightLegendPosition(SizeF legendLayoutSize, RectangleF tempAreaRect)
        {
            float xPos, yPos, width, height;
            SizeF remainingSize;
            RectangleF remainingRect = RectangleF.Empty;

            StringAlignment legendAlignment = this.Chart.RightToLeft == RightToLeft.Yes ? this.InternalLegendAlignment : this.Alignment;
            for (int i = 0; i < this.LegendLayout.Controls.Count; i++)
            {
                LegendItem chartLegendItem = this.LegendLayout.Controls[i] as LegendItem;
                if (chartLegendItem.Column == this.ColumnCount)
                {
                    int top = chartLegendItem.Column != 0 ? 0 : this.Spacing;
                    if (chartLegendItem.Row == 0)
                    {
                        chartLegendItem.Margin = new System.Windows.Forms.Padding(top, this.Spacing, this.Spacing, this.ItemSpacing);
                    }
                    else
                    {
                        if (i == this.LegendLayout.Controls.Count - 1)
                        {
                            chartLegendItem.Margin = new System.Windows.Forms.Padding(top, 0, this.Spacing, this.Spacing);
                        }
                        else
                        {
                            chartLegendItem.Margin = new System.Windows.Forms.Padding(top, 0, this.Spacing, this.ItemSpacing);
                        }
                    }
                }
                else if (chartLegendItem.Column == 0)
                {
                    if (chartLegendItem.Row == 0)
                    {
                        chartLegendItem.Margin = new System.Windows.Forms.Padding(this.Spacing, this.Spacing, 0, this.ItemSpacing);
                    }
                    else
                    {
                        if (i == this.LegendLayout.Controls.Count - 1)
                        {
                            chartLegendItem.Margin = new System.Windows.Forms.Padding(this.Spacing, 0, 0, this.Spacing);
                        }
                        else
                        {
                            chartLegendItem.Margin = new System.Windows.Forms.Padding(this.Spacing, 0, 0, this.ItemSpacing);
                        }
                    }
                }
                else
                {
                    if (chartLegendItem.Row == 0)
                    {
                        chartLegendItem.Margin = new System.Windows.Forms.Padding(0, this.Spacing, 0, this.ItemSpacing);
                    }
                    else
                    {
                        if (i == this.LegendLayout.Controls.Count - 1)
                        {
                            chartLegendItem.Margin = new System.Windows.Forms.Padding(0, 0, 0, this.Spacing);
                        }
                        else
                        {
                            chartLegendItem.Margin = new System.Windows.Forms.Padding(0, 0, 0, this.ItemSpacing);
                        }
                    }
                }
            }

            for (int i = 0; i < this.LegendLayout.Controls.Count; i++)
            {
                Control ctrl = this.LegendLayout.Controls[i];

                if (i == 0)
                {
                    ctrl.Margin = new System.Windows.Forms.Padding(this.Spacing, this.Spacing, this.Spacing, this.ItemSpacing);
                }
                else
                {
                    if (i == this.LegendLayout.Controls.Count - 1)
                    {
                        ctrl.Margin = new System.Windows.Forms.Padding(this.Spacing, 0, this.Spacing, this.Spacing);
                    }
                    else
                    {
                        ctrl.Margin = new System.Windows.Forms.Padding(this.Spacing, 0, this.Spacing, this.ItemSpacing);
                    }
                }
            }

            width = legendLayoutSize.Width;
            height = legendLayoutSize.Height;

            if (width > this.Bounds.Width)
            {
                int per = Convert.ToInt32((100 * width) / this.AvailableRectangle.Width);
                this.MeasureDesiredRectangle(per + 8, tempAreaRect);
            }

            height = Math.Min(this.Bounds.Height - 10, height);
            width = Math.Min(this.Bounds.Width - 10, width);
            if ((this.Bounds.Width - 10) < legendLayoutSize.Width)
            {
                height = height + ScrollbarSize < this.Bounds.Height ? height + ScrollbarSize : height - ScrollbarSize;
            }

            if ((this.Bounds.Height - 10) < legendLayoutSize.Height)
            {
                this.LegendLayout.AutoScroll = true;
                width = width + ScrollbarSize < this.Bounds.Width ? width + ScrollbarSize : width - ScrollbarSize;
            }

            yPos = (this.Bounds.Height / 2) - (legendLayoutSize.Height / 2);
            yPos = yPos > 0 ? yPos : LegendMargin;

            xPos = (this.Bounds.Width / 2) - (legendLayoutSize.Width / 2);
            xPos = xPos > 0 ? xPos : LegendMargin;

            yPos = this.OnCalculateLegendLayoutYPosition(yPos, height, legendAlignment);
            this.LegendLayout.Location = new Point((int)xPos, (int)yPos);
            this.LegendLayout.Size = new Size((int)width, (int)height);

            remainingSize = new SizeF(this.AvailableRectangle.Width - this.Bounds.Width, this.AvailableRectangle.Height);
            if (this.DockPosition == ChartDockPosition.Right)
            {
                remainingRect = new RectangleF(new PointF(this.AvailableRectangle.X, this.AvailableRectangle.Y), remainingSize);
            }
            else if (this.DockPosition == ChartDockPosition.Left)
            {
                remainingRect = new RectangleF(new PointF(this.AvailableRectangle.X + this.Bounds.Width, this.AvailableRectangle.Y), remainingSize);
            }

            return remainingRect;
        }

        /// <summary>
        /// Calculates the legend position in float mode.
        /// </summary>
        /// <param name="legendLayoutSize">The legend layout size.</param>
        /// <returns>Returns the remaining rectangle for smith chart.</returns>
        private RectangleF MeasureFloatingLegendPosition(SizeF legendLayoutSize)
        {
            float xPos, yPos;
            float width = legendLayoutSize.Width;
            float height = legendLayoutSize.Height;
            width = Math.Min(this.Bounds.Width - 10, width);
            height = Math.Min(this.Bounds.Height - 10, height);

            if ((this.Bounds.Width - 10) < legendLayoutSize.Width)
            {
                height = height + ScrollbarSize < this.Bounds.Height ? height + ScrollbarSize : height - ScrollbarSize;
            }

            if ((this.Bounds.Height - 10) < legendLayoutSize.Height)
            {
                width = width + ScrollbarSize < this.Bounds.Width ? width + ScrollbarSize : width - ScrollbarSize;
            }

            xPos = (this.Bounds.Width / 2) - (width / 2);
            xPos = xPos > 0 ? xPos : LegendMargin;
            yPos = (int)(this.Bounds.Height / 2) - (int)(height / 2);
            yPos = yPos > 0 ? yPos : LegendMargin;
            this.LegendLayout.Size = new Size((int)width, (int)height);
            this.LegendLayout.Location = new Point((int)xPos, (int)yPos);
            return this.AvailableRectangle;
        }
        
        /// <summary>
        /// Release unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">Set to true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.labelFont != null)
                {
                    this.labelFont.Dispose();
                    this.labelFont = null;
                }

                if (this.style != null)
                {
                    this.style.Dispose();
                    this.style = null;
                }
            }
        }

        /// <summary>
        /// Calculates the legend x position.
        /// </summary>
        /// <param name="xPosition">Specifies x position of a legend.</param>
        /// <param name="layoutWidth">Specifies total width of the legend layout.</param>
        /// <param name="alignment">Specifies alignment of the legend.</param>
        /// <returns>Returns adjusted position.</returns>
        private float OnCalculateLegendLayoutXPosition(float xPosition, float layoutWidth, StringAlignment alignment)
        {
            switch (alignment)
            {
                case StringAlignment.Center:
                    {
                        return xPosition;
                    }

                case StringAlignment.Near:
                    {
                        return LegendMargin;
                    }

                case StringAlignment.Far:
                    {
                        return this.Bounds.Width - layoutWidth - LegendMargin;
                    }

                default:
                    {
                        return xPosition;
                    }
            }
        }

        /// <summary>
        /// Calculates the legend y position.
        /// </summary>
        /// <param name="yPosition">Specifies y position of a legend.</param>
        /// <param name="layoutHeight">Specifies total height of the legend layout.</param>
        /// <param name="alignment">Specifies alignment of the legend.</param>
        /// <returns>Adjusted position.</returns>
        private float OnCalculateLegendLayoutYPosition(float yPosition, float layoutHeight, StringAlignment alignment)
        {
            switch (alignment)
            {
                case StringAlignment.Center:
                    {
                        return yPosition;
                    }

                case StringAlignment.Near:
                    {
                        return LegendMargin;
                    }

                case StringAlignment.Far:
                    {
                        return this.Bounds.Height - layoutHeight - LegendMargin;
                    }

                default:
                    {
                        return yPosition;
                    }
            }
        }
        
        /// <summary>
        /// Measures the legend items.
        /// </summary>
        /// <returns>Returns the total legend size.</returns>
        private SizeF MeasureLegendItems()
        {
            SizeF legendSize = SizeF.Empty;
            int row = 0;
            float top = this.Spacing;
            float left = this.Spacing;
            int column = 0;

            for (int i = 0; i < this.LegendLayout.Controls.Count; i++)
            {
                LegendItem chartLegendItem = this.LegendLayout.Controls[i] as LegendItem;
                if (chartLegendItem != null)
                {
                    switch (this.DockPosition)
                    {
                        case ChartDockPosition.Top:
                        case ChartDockPosition.Bottom:
                        case ChartDockPosition.Floating:
                            {
                                legendSize = this.MeasureHorizontalOrientationLegendItems(legendSize, chartLegendItem, i);
                                chartLegendItem.Row = row;
                                chartLegendItem.Column = column;
                                if (this.WrapItems)
                                {
                                    if (chartLegendItem.Location.Y > top)
                                    {
                                        if (legendSize.Width >= this.Bounds.Width)
                                        {
                                            row++;
                                            column = 0;
                                            if (row < 2)
                                            {
                                                legendSize.Height = legendSize.Height + legendSize.Height - (2 * this.Spacing) + Margin;
                                            }

                                            top = chartLegendItem.Location.Y;
                                            chartLegendItem.Row = row;
                                            chartLegendItem.Column = column;
                                        }
                                    }
                                }

                                column++;
                                break;
                            }

                        case ChartDockPosition.Right:
                        case ChartDockPosition.Left:
                            {
                                legendSize = this.MeasureVerticalOrientationLegendItems(legendSize, chartLegendItem, i);
                                chartLegendItem.Row = row;
                                chartLegendItem.Column = column;
                                if (this.WrapItems)
                                {
                                    if (chartLegendItem.Location.X > left)
                                    {
                                        column++;
                                        row = 0;
                                        left = chartLegendItem.Location.X;
                                        chartLegendItem.Row = row;
                                        chartLegendItem.Column = column;
                                    }
                                }

                                row++;
                                break;
                            }
                    }
                }
            }

            this.RowCount = row;
            this.ColumnCount = column;
            switch (this.DockPosition)
            {
                case ChartDockPosition.Top:
                case ChartDockPosition.Bottom:
                case ChartDockPosition.Floating:
                    {
                        if (legendSize.Width < this.AvailableRectangle.Width)
                        {
                            legendSize.Width += 2 * this.Spacing;
                        }

                        break;
                    }

                case ChartDockPosition.Right:
                case ChartDockPosition.Left:
                    {
                        if (legendSize.Height < this.AvailableRectangle.Height)
                        {
                            legendSize.Height += 2 * this.Spacing;
                        }

                        break;
                    }
            }

            return legendSize;
        }

        /// <summary>
        /// Calculates a desired position for the legend.
        /// </summary>
        /// <param name="percentage">Specifies the percentage.</param>
        /// <param name="tempAreaRect">Specifies a temporary area rect.</param>
        private void MeasureDesiredRectangle(int percentage, RectangleF tempAreaRect)
        {
            this.IsAreaRectCalculated = false;
            switch (this.DockPosition)
            {
                case ChartDockPosition.Top:
                    {
                        this.CalculateTopDesiredArea(percentage);
                        break;
                    }

                case ChartDockPosition.Bottom:
                    {
                        this.CalculateBottomDesiredArea(percentage);
                        break;
                    }

                case ChartDockPosition.Right:
                    {
                        this.CalculateRightDesiredArea(percentage, tempAreaRect);
                        break;
                    }

                case ChartDockPosition.Left:
                    {
                        this.CalculateLeftDesiredArea(percentage, tempAreaRect);
                        break;
                    }

                case ChartDockPosition.Floating:
                    {
                        this.CalculateFloatDesiredArea(percentage);
                        break;
                    }
            }

            this.Bounds = new RectangleF(this.Bounds.X, this.Bounds.Y, this.Bounds.Width, this.Bounds.Height);
        }

        /// <summary>
        /// Calculates the float area of legend layout.
        /// </summary>
        /// <param name="percentage">Specifies the percentage.</param>
        private void CalculateFloatDesiredArea(int percentage)
        {
            float xPos, yPos;
            float height = this.Height != 0 ? this.Height : this.AvailableRectangle.Height * ((float)percentage / 100);
            yPos = this.AvailableRectangle.Y;
            float width;
            if (this.Width == 0)
            {
                width = this.AvailableRectangle.Width * 40 / 100;
                xPos = this.AvailableRectangle.X;
            }
            else
            {
                width = this.Width;
                xPos = (this.AvailableRectangle.Width / 2) - (this.Width / 2);
            }

            this.Bounds = new RectangleF(xPos, yPos, width, height);
        }

        /// <summary>
        /// Calculates the left desired rectangle.
        /// </summary>
        /// <param name="percentage">The available percentage.</param>
        /// <param name="tempAreaRect">A display rectangle.</param>
        private void CalculateLeftDesiredArea(int percentage, RectangleF tempAreaRect)
        {
            float xPos, yPos, height;
            float width = this.Width != 0 ? this.Width : this.AvailableRectangle.Width * percentage / 100;
            xPos = this.AvailableRectangle.X;
            if (this.Height == 0)
            {
                height = this.AvailableRectangle.Height;
                yPos = this.AvailableRectangle.Y;
            }
            else
            {
                height = this.Height;
                yPos = ((this.AvailableRectangle.Y + this.AvailableRectangle.Height) / 2) - (this.Height / 2);
            }

            if (xPos + width < tempAreaRect.Left)
            {
                this.Bounds = new RectangleF(tempAreaRect.Left - width, yPos, width, height);
                this.IsAreaRectCalculated = true;
            }
            else
            {
                this.Bounds = new RectangleF(xPos, yPos, width, height);
            }
        }

        /// <summary>
        /// Calculates the right desired area.
        /// </summary>
        /// <param name="percentage">Specifies the percentage of a rectangle.</param>
        /// <param name="tempAreaRect">Specifies a temp area rectangle.</param>
        private void CalculateRightDesiredArea(int percentage, RectangleF tempAreaRect)
        {
            float xPos, yPos, height;
            float width = this.Width != 0 ? this.Width : this.AvailableRectangle.Width * percentage / 100;
            if (this.Height == 0)
            {
                height = this.AvailableRectangle.Height;
                xPos = this.AvailableRectangle.X + this.AvailableRectangle.Width - width;
                yPos = this.AvailableRectangle.Y;
            }
            else
            {
                height = this.Height;
                xPos = this.AvailableRectangle.X + this.AvailableRectangle.Width - width;
                yPos = this.AvailableRectangle.Y + ((this.AvailableRectangle.Height / 2) - this.Height / 2);
            }

            if (tempAreaRect.Right < xPos)
            {
                this.Bounds = new RectangleF(tempAreaRect.Right, yPos, width, height);
                this.IsAreaRectCalculated = true;
            }
            else
            {
                this.Bounds = new RectangleF(xPos, yPos, width, height);
            }
        }

        /// <summary>
        /// Calculates the bottom desired rectangle.
        /// </summary>
        /// <param name="percentage">The available percentage.</param>
        private void CalculateBottomDesiredArea(int percentage)
        {
            float xPos, yPos;
            float height = this.Height != 0 ? this.Height : this.AvailableRectangle.Height * ((float)percentage / 100);
            float width;
            if (this.Width == 0)
            {
                width = this.AvailableRectangle.Width;
                xPos = this.AvailableRectangle.X;
                yPos = this.AvailableRectangle.Y + this.AvailableRectangle.Height - height;
            }
            else
            {
                width = this.Width;
                xPos = this.AvailableRectangle.X + (this.AvailableRectangle.Width / 2) - (this.Width / 2);
                yPos = this.AvailableRectangle.Y + this.AvailableRectangle.Height - height;
            }

            this.Bounds = new RectangleF(xPos, yPos, width, height);
        }

        /// <summary>
        /// Calculates the top desired rectangle.
        /// </summary>
        /// <param name="percentage">The available percentage.</param>
        private void CalculateTopDesiredArea(int percentage)
        {
            float xPos, yPos;
            float height = this.Height != 0 ? this.Height : this.AvailableRectangle.Height * ((float)percentage / 100);
            yPos = this.AvailableRectangle.Y;
            float width;
            if (this.Width == 0)
            {
                width = this.AvailableRectangle.Width;
                xPos = this.AvailableRectangle.X;
            }
            else
            {
                width = this.Width;
                xPos = this.AvailableRectangle.X + (this.AvailableRectangle.Width / 2) - (this.Width / 2);
            }

            this.Bounds = new RectangleF(xPos, yPos, width, height);
        }
    }
}
