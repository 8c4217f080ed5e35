/*
 * Implements a WinForms control that lays out and paints a Smith chart. On every paint it measures
 * a title strip and a square chart area, sizes the outer circle, draws both axes, and then draws
 * each visible series with its markers and data labels. Layout results are kept in internal
 * properties such as ChartAreaRect, MinRect, AreaRadius and CircleLeftX, and each paint recomputes
 * them before reading them. The Series collection feeds a separate VisibleSeries list through its
 * CollectionChanged handler, and only VisibleSeries is drawn. Mouse moves hit-test markers to show
 * a tooltip, and SaveImage or Ctrl+C captures the control's screen pixels to a file or to the
 * clipboard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Syncfusion.Styles;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Core;
using Syncfusion.Windows.Forms.Events;
using Syncfusion.WinForms.Controls;
using Syncfusion.WinForms.Controls.Enums;
using Syncfusion.WinForms.Theme;

namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Represents the smith chart control.
    /// </summary>
    [Designer(typeof(CalroNexDesigner), typeof(IDesigner))]
    [ToolboxBitmap(typeof(CalroNex), "ToolboxIcon.CalroNex.bmp")]
    [ToolboxItem(true)]
    public class CalroNex : BaseControl
    {
        #region Private fields
        /// <summary>
        /// Public alignment as the user set it; under right-to-left layout the title is drawn with
        /// the mirrored InternalTitleAlignment instead.
        /// </summary>
        private StringAlignment titleAlignment = StringAlignment.Center;

        /// <summary>
        /// Backs the overridden Text property, so base.Text is never set by this class.
        /// </summary>
        private string text = string.Empty;

        /// <summary>
        /// Raw coefficient from the Radius setter; CalculateCircleMargin clamps it to the range 0.1
        /// to 1 before using it.
        /// </summary>
        private float radius = 0.95f;

        private Font font = new Font("Segoe UI", 16, FontStyle.Bold);

        private ChartLegend legend;

        private RenderingMode renderingMode;

        private HorizontalAxis horizontalAxis;

        private RadialAxis radialAxis;

        private ChartSeriesCollection series;

        /// <summary>
        /// Scratch result of CompareDataLabels: CalculateSmartLabels clears it before each call and
        /// copies it into the label's ConnectorFlag afterwards.
        /// </summary>
        private bool connectorFlag = false;

        /// <summary>
        /// Every data label placed so far during the current paint, across all series;
        /// ArrangeChartDataLabels recreates it, so collision checks also cover labels of earlier
        /// series.
        /// </summary>
        private List<DataLabelRegion> allChartPoints;

        /// <summary>
        /// Label that the label being placed last collided with; every placement step after the
        /// first positions relative to it.
        /// </summary>
        private DataLabelRegion previousLabel;

        private ChartStyle style;

        /// <summary>
        /// Last mouse position handled by the tooltip code; moving to a new position while no
        /// marker is hit hides the tooltip.
        /// </summary>
        private Point previousPoint = new Point(0,0);

        private SfToolTip toolTip;

        private ToolTipInfo toolTipInfo;

        /// <summary>
        /// True while the latest hit test found the mouse over a marker; OnMouseMove reads it to
        /// decide whether to hide the tooltip.
        /// </summary>
        private bool isDataPointRegion;

        /// <summary>
        /// True when the previous hit was on the same point of the same series, which stops
        /// UpdateToolTip from rebuilding and showing the tooltip again.
        /// </summary>
        private bool isSameDataPointRegion;

        /// <summary>
        /// Point and series index of the last marker hit; both start at 0.
        /// </summary>
        private int tooltipPointIndex;

        private int tooltipSeriesIndex;

        private TooltipOptions toolTipOptions ;

        /// <summary>
        /// Chooses the destination in CreateAndSaveBitmapImage: true writes a file, false puts the
        /// image on the clipboard. SaveImage sets it around its save.
        /// </summary>
        private bool isSaveBitmapImage;

        /// <summary>
        /// Extensions accepted by ValidateImageExtension, compared after lower-casing; anything
        /// else is replaced by .png.
        /// </summary>
        private string[] validImageExtensions = new[] { ".bmp", ".jpg", ".jpeg", ".gif", ".tiff", ".wmf", ".emf", ".png" };
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CalroNex"/> class.
        /// </summary>
        public CalroNex()
        {
            // Default size used until the designer or the caller sets one.
            this.Size = new Size(400, 300);
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.EnableNotifyMessage | ControlStyles.DoubleBuffer, true);

            // The style object must exist before the axes and legend are assigned below, because
            // their setters merge their own styles into the sub-styles created here.
            this.style = new ChartStyle(new SmithChartStyleInfoIdentity(this));
            this.style.HorizontalAxisStyle = new AxisStyle();
            this.style.RadialAxisStyle = new AxisStyle();
            this.style.LegendStyle = new LegendStyle();

            // Created empty here and not filled by this class.
            this.HorizontalAxisCircleCollection = new List<CirclePoint>();
            this.RadialAxisCircleCollection = new List<CirclePoint>();
            this.HorizontalAxis = new HorizontalAxis(this);
            this.RadialAxis = new RadialAxis(this);
            // Assigning through the property attaches the CollectionChanged handler that keeps
            // VisibleSeries in step with Series.
            this.Series = new ChartSeriesCollection();
            // VisibleSeries starts empty and is only filled by Series_CollectionChanged, so series
            // added before the handler is attached are not drawn.
            this.VisibleSeries = new ChartSeriesCollection();
            this.ColorModel = new ChartColorModel();
            this.ColorModel.SmithChart = this;
            this.ColorModel.Palette = ChartColorPalette.Metro;
            this.Legend = new ChartLegend(this);

            // Must come before InitializeTooltip, which reads the shadow and border settings from
            // TooltipOptions.
            this.TooltipOptions = new TooltipOptions();
            InitializeTooltip();
            this.AccessibleName = "CalroNex";
            this.AccessibilityEnabled = true;
            // Applies the application-wide visual style only when a theme has been changed through
            // the skin manager.
            if (SkinManager.IsThemeChanged)
            {
                SkinManager.SetVisualStyle(this, SkinManager.ApplicationVisualTheme);
            }
        }

        #endregion

        #region Interface

        /// <summary>
        /// Occurs when the theme of the control is changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public event ThemeChangedEventHandler ThemeChanged;

#pragma warning disable SF3000
        /// <summary>
        /// Occurs when the tooltip of a data point is about to be shown.
        /// </summary>
        public event EventHandler<TooltipOpeningEventArgs> TooltipOpening;
#pragma warning restore SF3000

        /// <summary>
        /// Specifies whether the accessibility is enabled or not.
        /// </summary>
        [DefaultValue(true)]
        [Description("Specifies whether the accessibility is enabled or not.")]
        public bool AccessibilityEnabled { get; set; }

        /// <summary>
        /// Specifies the customization options for tooltip.
        /// </summary>
        [Description("Specifies the customization options for tooltip.")]
        [Category("Tooltip")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TooltipOptions TooltipOptions
        {
            // The setter replaces the whole options object and repaints; InitializeTooltip reads
            // shadow and border values only once, from the options present during construction.
            get { return toolTipOptions; }
            set
            {
                toolTipOptions = value;
                RefreshArea();
            }
        }

        /// <summary>
        /// Specifies the legend for smith chart.
        /// </summary>
        [Description("Specifies the legend for smith chart.")]
        [Category("Legend")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChartLegend Legend
        {
            // Assigning a non-null legend links it back to this chart, merges its style store into
            // Style.LegendStyle with override semantics, and adds its layout control as a child
            // once. Assigning null just stores null.
            get
            {
                return this.legend;
            }

            set
            {
                this.legend = value;
                if (this.Legend != null)
                {
                    this.legend.Chart = this;

                    // The legend's own style values override the chart-level legend style.
                    this.Style.LegendStyle.ModifyStyle(this.Legend.Style.Store, StyleModifyType.Override);

                    // The Contains check keeps a repeated assignment of the same legend from
                    // adding its layout control twice.
                    if (!this.Controls.Contains(this.legend.GetLayout()))
                    {
                        this.Controls.Add(this.legend.GetLayout());
                    }
                }
            }
        }

        /// <summary>
        /// Specifies the style for smith chart elements.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description("Specifies the style for smith chart elements.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.All)]
        public ChartStyle Style
        {
            // Replacing the style repaints the control; it does not re-merge axis or legend
            // styles.
            get
            {
                return this.style;
            }

            set
            {
                this.style = value;
                RefreshArea();
            }
        }

        /// <summary>
        /// Specifies the smith chart series collection
        /// </summary>
        [Description("Specifies the smith chart series collection")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ChartSeriesCollection Series
        {
            // Only a different collection instance triggers rewiring: OnSeriesPropertyChanged
            // detaches the handler from the old collection, attaches it to the new one and sets
            // back references on the new items.
            get
            {
                return this.series;
            }

            set
            {
                // Reference comparison, so reassigning the same collection does nothing.
                if (this.series != value)
                {
                    this.OnSeriesPropertyChanged(this.series, value);
                    this.series = value;
                }
            }
        }

        /// <summary>
        /// Specifies the alignment for the chart text.
        /// </summary>
        [Description("Specifies the alignment for the chart text.")]
        [DefaultValue(StringAlignment.Center)]
        public StringAlignment TitleAlignment
        {
            // Under right-to-left layout the setter also stores the mirrored value: Near becomes
            // Far, Far becomes Near and Center stays Center. The public value is always stored
            // unmirrored.
            get
            {
                return this.titleAlignment;
            }

            set
            {
                // Setting Alignment with RTL enabled
                if (this.RightToLeft == RightToLeft.Yes)
                {
                    // Without right-to-left layout InternalTitleAlignment is left as it is,
                    // because DrawChartTitle reads it only when RightToLeft is Yes.
                    switch (value)
                    {
                        case StringAlignment.Near:
                            this.InternalTitleAlignment = StringAlignment.Far;
                            break;
                        case StringAlignment.Center:
                            this.InternalTitleAlignment = StringAlignment.Center;
                            break;
                        case StringAlignment.Far:
                            this.InternalTitleAlignment = StringAlignment.Near;
                            break;
                    }
                }

                if (this.titleAlignment != value)
                {
                    this.titleAlignment = value;
                }

                // Repaints even when the value did not change.
                RefreshArea();
            }
        }

        /// <summary>
        /// Specifies the rendering mode for smith chart.
        /// </summary>
        [Description("Specifies the rendering mode for smith chart.")]
        [DefaultValue(RenderingMode.Impedance)]
        public RenderingMode RenderingMode
        {
            // Under right-to-left layout the setter stores the opposite mode in
            // InternalRenderingType, so selecting Impedance with RightToLeft set to Yes paints
            // admittance (IsImpedance becomes false in UpdateChartAxis).
            get
            {
                return this.renderingMode;
            }

            set
            {
                if (this.RightToLeft == RightToLeft.Yes)
                {
                    if (value == RenderingMode.Admittance)
                    {
                        this.InternalRenderingType = RenderingMode.Impedance;
                    }
                    else
                    {
                        this.InternalRenderingType = RenderingMode.Admittance;
                    }
                }

                if (this.renderingMode != value)
                {
                    this.renderingMode = value;
                }

                // Repaints even when the value did not change.
                RefreshArea();
            }
        }

        /// <summary>
        /// Specifies the horizontal axis of the smith chart.
        /// </summary>
        [Description("Specifies the horizontal axis of the smith chart.")]
        [Category("Axes")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public HorizontalAxis HorizontalAxis
        {
            // A new axis gets a back reference to this chart, and its style store overrides
            // Style.HorizontalAxisStyle. The same instance or null only updates the field.
            get
            {
                return this.horizontalAxis;
            }

            set
            {
                if (this.horizontalAxis != value)
                {
                    this.horizontalAxis = value;
                    if (this.HorizontalAxis != null)
                    {
                        this.HorizontalAxis.SmithChart = this;
                        this.Style.HorizontalAxisStyle.ModifyStyle(this.HorizontalAxis.Style.Store, StyleModifyType.Override);
                    }
                }
            }
        }

        /// <summary>
        /// Specifies the radial axis of the smith chart.
        /// </summary>
        [Description("Specifies the radial axis of the smith chart.")]
        [Category("Axes")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RadialAxis RadialAxis
        {
            // Same wiring as HorizontalAxis: a back reference plus an override merge into
            // Style.RadialAxisStyle.
            get
            {
                return this.radialAxis;
            }

            set
            {
                if (this.radialAxis != value)
                {
                    this.radialAxis = value;
                    if (this.RadialAxis != null)
                    {
                        this.RadialAxis.SmithChart = this;
                        this.Style.RadialAxisStyle.ModifyStyle(this.RadialAxis.Style.Store, StyleModifyType.Override);
                    }
                }
            }
        }

        /// <summary>
        /// Specifies circle radius coefficient.
        /// </summary>
        [Description("Specifies circle radius coefficient.")]
        [DefaultValue(0.95f)]
        public float Radius
        {
            // Scales the outer circle within the square chart area. Values above 1 are used as 1
            // and values below 0.1 as 0.1, but the stored value is not clamped.
            get
            {
                return this.radius;
            }

            set
            {
                if (value != this.radius)
                {
                    this.radius = value;
                    RefreshArea();
                }
            }
        }

        /// <summary>
        /// Specifies the palette for chart.
        /// </summary>
        [Description("Specifies the palette for chart.")]
        [Category("ColorModel")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChartColorModel ColorModel { get; set; }

        /// <summary>
        /// Gets or sets the text displayed in chart.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            // Reads and writes a private field rather than base.Text, and repaints only on a
            // change.
            get
            {
                return this.text;
            }

            set
            {
                if (value != this.text)
                {
                    this.text = value;
                    RefreshArea();
                }
            }
        }

        /// <summary>
        /// Gets or sets the font for chart text.
        /// </summary>
        [DefaultValue(typeof(Font), "Segoe UI Semibold, 16f")]
        public override Font Font
        {
            // The font lives in the chart style, so replacing Style also replaces the title font.
            get
            {
                return this.style.Font;
            }

            set
            {
                if (value != this.style.Font)
                {
                    this.style.Font = value;
                    RefreshArea();
                }
            }
        }

        /// <summary>
        /// Gets or sets the foreground color of the chart area.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            // The getter returns the style color while the setter compares against base.ForeColor,
            // so a change is detected against the base control's value and then written to both.
            get
            {
                return this.style.ForeColor;
            }

            set
            {
                if (base.ForeColor != value)
                {
                    base.ForeColor = value;
                    this.style.ForeColor = value;
                    RefreshArea();
                }
            }
        }

        /// <summary>
        /// Gets or sets the background color of the chart area.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            // Same pattern as ForeColor: the comparison uses base.BackColor and the value is
            // written to both the base control and the style.
            get
            {
                return this.style.BackColor;
            }

            set
            {
                if (base.BackColor != value)
                {
                    base.BackColor = value;
                    this.style.BackColor = value;
                    RefreshArea();
                }
            }
        }
        #endregion

        #region Internal Variables
        /// <summary>
        /// Every paint uses anti-aliasing; OnPaint assigns this to the Graphics object.
        /// </summary>
        internal static SmoothingMode SmoothingMode
        {
            get
            {
                return SmoothingMode.AntiAlias;
            }
        }

        /// <summary>
        /// Read-only view of the chart style; the width is also used to inset the chart area by
        /// half the border width.
        /// </summary>
        [Description("Specifies the border color for chart area.")]
        internal Color ChartAreaBorderColor
        {
            get
            {
                return this.style.ChartAreaBorderColor;
            }
        }

        [Description("Specifies the border width for chart area.")]
        internal int ChartAreaBorderWidth
        {
            get
            {
                return this.style.ChartAreaBorderWidth;
            }
        }

        /// <summary>
        /// Fill color used by DrawChartArea.
        /// </summary>
        [Description("Specifies the back color for chart area.")]
        internal Color ChartAreaBackColor
        {
            get { return this.style.ChartAreaBackColor; }
        }

        /// <summary>
        /// Gets or sets the title alignment, to support right to left layout.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal StringAlignment InternalTitleAlignment { get; set; }

        /// <summary>
        /// Gets or sets smith chart rendering mode, to support right to left layout.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal RenderingMode InternalRenderingType { get; set; }

        /// <summary>
        /// Whole drawing area recorded by MeasureAvailableSize on each paint.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal RectangleF ControlRect { get; set; }

        /// <summary>
        /// Square plot area, recomputed by MeasureChartArea on each paint; tooltip placement and
        /// data label clamping test against it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal RectangleF ChartAreaRect { get; set; }

        /// <summary>
        /// Title strip; after the chart area is measured it is narrowed to the chart area's left
        /// edge and width.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal RectangleF ChartTitleRect { get; set; }

        /// <summary>
        /// Top-left corner of the bounding square of the outer circle, set by
        /// CalculateCircleMargin.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal float CircleLeftX { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal float CircleTopY { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal float ChartAreaLeftX { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal float ChartAreaTopY { get; set; }

        /// <summary>
        /// Radius of the outer circle in pixels, set by CalculateCircleMargin.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal float AreaRadius { get; set; }

        /// <summary>
        /// Center of ChartAreaRect, set by MeasureChartArea.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal float CenterX { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal float CenterY { get; set; }

        /// <summary>
        /// Side length of the square chart area (its width), used as the base for the circle size.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal float MinRect { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal List<CirclePoint> RadialAxisCircleCollection { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal List<CirclePoint> HorizontalAxisCircleCollection { get; set; }

        /// <summary>
        /// Set on each paint from the effective rendering mode, with right-to-left mirroring
        /// already applied.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool IsImpedance { get; set; }

        /// <summary>
        /// Series that are actually laid out and drawn; kept in step with Series only through
        /// Series_CollectionChanged.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal ChartSeriesCollection VisibleSeries { get; set; }
        #endregion

        #region Infrastructure

        /// <summary>
        /// Handles the ThemeName change.
        /// </summary>
        /// <param name="themeName">
        /// ThemeName.
        /// </param>
        public override void OnThemeNameChanged(string themeName)
        {
            // The chart style is refreshed for the new theme before the base class handles the
            // change.
            this.Style.UpdateStyles(this);
            base.OnThemeNameChanged(themeName);
        }

        /// <summary>
        /// Get the active control name
        /// </summary>
        /// <param name="controlName">CalroNex</param>
        /// <returns>control name</returns>
        public override string GetControlName(string controlName)
        {
            // Ignores the argument and always passes this control's own name to the base
            // implementation.
            return base.GetControlName("CalroNex");
        }

        /// <summary>
        /// Begins the update.
        ///</summary>
        public void BeginUpdate()
        {
            // BeginUpdate and EndUpdate send the same window message, with wParam 0 and 1
            // respectively, and are meant to be called as a pair. EndUpdate then invalidates the
            // control and its children so the changes made in between are painted.
            NativeMethods.SendMessage(this.Handle, 0xB, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Ends the update.
        /// </summary>
        public void EndUpdate()
        {
            NativeMethods.SendMessage(this.Handle, 0xB, new IntPtr(1), IntPtr.Zero);
            Invalidate(true);
        }

        /// <summary>
        /// Copies the rendered smith chart to the clipboard.
        /// </summary>
        public void CopyToClipboard()
        {
            // isSaveBitmapImage is false here, so the captured image goes to the clipboard and no
            // file is written.
            this.CreateAndSaveBitmapImage();
        }

        /// <summary>
        /// Saves the image in jpeg,emf,gif,png,bmp and tiff format.
        /// </summary>
        /// <param name="fileName">FileName to save with extension.</param>
        public void SaveImage(string fileName = null)
        {
            // Routes the capture to a file; the flag is reset after the save so later clipboard
            // copies still work.
            this.isSaveBitmapImage = true;

            // Name resolution: null gives SmithChartImage.png in the current directory. A path
            // with a backslash is used only if its directory exists; otherwise the default name in
            // the current directory is used. Examples: C:\out\chart becomes C:\out\chart.png,
            // C:\out\ becomes C:\out\SmithChartImage.png, and chart.txt becomes chart.png.
            string defaultPngImageName = "SmithChartImage.png";
            if (fileName != null)
            {
                // Only a backslash counts as a separator; a path with forward slashes only falls
                // through to the branch without a directory check.
                int lastIndex = fileName.LastIndexOf("\\");

                if (lastIndex > -1)
                {
                    var path = fileName.Substring(0, lastIndex);

                    if (System.IO.Directory.Exists(path))
                    {
                        if (fileName.Contains("."))
                        {
                            fileName = this.ValidateImageExtension(fileName);
                        }
                        else
                        {
                            // A trailing backslash means only a folder was given, so the default
                            // file name is appended instead of a bare extension.
                            if (lastIndex != fileName.Length - 1)
                            {
                                fileName += ".png";
                            }
                            else
                            {
                                fileName += defaultPngImageName;
                            }
                        }
                    }
                    else
                    {
                        fileName = defaultPngImageName;
                    }
                }
                else
                {
                    if (fileName.Contains("."))
                    {
                        fileName = this.ValidateImageExtension(fileName);
                    }
                    else
                    {
                        fileName += ".png";
                    }
                }
            }
            else
            {
                fileName = defaultPngImageName;
            }

            // An existing file with the resolved name is deleted before the new image is written.
            if (System.IO.File.Exists(fileName))
            {
                System.IO.File.Delete(fileName);
            }

            // Every name built above ends in an extension, so SaveBitmapImage always finds a dot
            // to pick the format from.
            this.SaveBitmapImage(fileName);
            this.isSaveBitmapImage = false;
        }

        /// <summary>
        /// This method used to Refresh the Chart.
        /// </summary>
        internal void RefreshArea()
        {
            // Control.Refresh invalidates the control and its children and repaints them
            // immediately, so every setter that calls this paints synchronously.
            this.Refresh();
        }

        /// <summary>
        /// This method used to update tool tip.
        /// </summary>
        /// <param name="mousePosition">Instance of mouse position.</param>
        /// <param name="series">Instance of Chart Series.</param>
        internal void UpdateToolTip(Point mousePosition, ChartSeries series)
        {
            // Hit-tests the series' points in order against marker-sized boxes centered on each
            // point and stops at the first hit. On a new hit it builds the tooltip text and
            // colors, lets TooltipOpening handlers change them, places the tooltip above, below or
            // beside the marker and shows it. It then records which point was hit so later moves
            // over the same marker do not show it again.
            List<PointRegion> pointsRegion = series.PointsRegion;

            PointRegion pointRegion;
            int count = pointsRegion.Count;
            float width = series.MarkerWidth;
            float height = series.MarkerHeight;
            float halfWidth = width / 2;
            float halfHeight = height / 2;

            int seriesIndex = this.Series.IndexOf(series);

            for (int i = 0; i < count; i++)
            {
                // Format arguments: {0} is the point's X value, {1} its Y value and {2} the series
                // legend text.
                object[] pointsInfo = new object[3];
                pointRegion = pointsRegion[i];

                // The box is the marker size centered on the plotted point; with an 8 by 8 marker
                // at (100, 50) it spans 96 to 104 horizontally and 46 to 54 vertically.
                if ((Utils.IsPointRegion(new RectangleF(pointRegion.Point.X - halfWidth, pointRegion.Point.Y - halfHeight, width, height), mousePosition)))
                {
                    if (!this.isSameDataPointRegion)
                    {
                        for (int j = 0; j < 2; j++)
                        {
                            pointsInfo[0] = pointRegion.X;
                            pointsInfo[1] = pointRegion.Y;
                            pointsInfo[2] = series.LegendText;
                        }

                        // The tooltip info holds the single item added in InitializeTooltip.
                        var toolTipItem = this.toolTipInfo.Items[0];
                        // An empty or null series format falls back to the default format defined
                        // on ChartSeries.
                        string format = string.IsNullOrEmpty(series.TooltipFormat) ? ChartSeries.DefaulTooltipFormat : series.TooltipFormat;

                        // The series' segment color is the background unless TooltipOptions sets
                        // one, and the text color comes from GetLuminanceColor applied to that
                        // segment color.
                        Color segmentColor = Utils.GetSegmentColor(series, this.Series.IndexOf(series));

                        System.Drawing.Brush ForeColor = Utils.GetLuminanceColor(segmentColor);

                        var text = string.Format(format, pointsInfo);

                        var foreColor = (ForeColor as SolidBrush).Color;

                        if (this.TooltipOpening != null)
                        {
                            // Handlers receive a fresh options object with the effective colors;
                            // whatever text and style they leave in the args is copied to the
                            // tooltip item below.
                            TooltipOptions options = new TooltipOptions()
                            {
                                Font = this.TooltipOptions.Font,
                                BackColor = this.TooltipOptions.BackColor != System.Drawing.Color.Empty ? this.TooltipOptions.BackColor : segmentColor,
                                ForeColor = this.TooltipOptions.ForeColor != System.Drawing.Color.Empty ? this.TooltipOptions.ForeColor : foreColor,
                            };

                            TooltipOpeningEventArgs args = new TooltipOpeningEventArgs()
                            {
                                Text = text,
                                Style = options,
                                PointIndex = i,
                                SeriesIndex = seriesIndex,
                                Data = series.ActualData[i],
                            };

                            this.TooltipOpening(this, args);

                            toolTipItem.Style.BackColor = args.Style.BackColor;
                            toolTipItem.Style.ForeColor = args.Style.ForeColor;
                            toolTipItem.Style.Font = args.Style.Font;
                            toolTipItem.Text = args.Text;
                        }
                        else
                        {
                            toolTipItem.Style.BackColor = this.TooltipOptions.BackColor != System.Drawing.Color.Empty ? this.TooltipOptions.BackColor : segmentColor;
                            toolTipItem.Style.ForeColor = this.TooltipOptions.ForeColor != System.Drawing.Color.Empty ? this.TooltipOptions.ForeColor : foreColor;
                            toolTipItem.Style.Font = this.TooltipOptions.Font;
                            toolTipItem.Text = text;
                        }

                        // CenterTop is the starting location; UpdateTooltipLocation may change it
                        // when the tooltip would leave the chart area, so this reset must happen
                        // before that call.
                        this.toolTipInfo.ToolTipStyle = ToolTipStyle.BeakStyle;

                        this.toolTipInfo.ToolTipLocation = ToolTipLocation.CenterTop;

                        this.toolTip.ToolTipControl.Visible = false;

                        this.toolTipInfo.BeakBackColor = toolTipItem.Style.BackColor;

                        this.UpdateTooltipLocation(series, this.toolTipInfo, pointRegion.Point);

                        // The tooltip is shown at the marker edge facing it, not at the marker
                        // center.
                        var position = CalculateTooltipPosition(this.toolTipInfo, pointRegion.Point, halfWidth, halfHeight);

                        if (!this.toolTip.ToolTipControl.Visible || this.previousPoint != mousePosition)
                        {
                            this.toolTip.Show(this.toolTipInfo, this.PointToScreen(position));
                        }
                    }

                    series.IsTooltipVisible = true;
                    this.isDataPointRegion = true;

                    // Compared against the indices from the previous hit before they are
                    // overwritten, so the first call for a new point still shows the tooltip and
                    // the next call for that point skips it.
                    if (this.tooltipPointIndex == i && this.tooltipSeriesIndex == seriesIndex)
                    {
                        this.isSameDataPointRegion = true;
                    }
                    else
                    {
                        this.isSameDataPointRegion = false;
                    }

                    this.tooltipPointIndex = i;
                    this.tooltipSeriesIndex = seriesIndex;
                    this.previousPoint = mousePosition;
                    // Returning at the first hit means overlapping markers show only the earliest
                    // point in the list.
                    return;
                }
                else
                {
                    // A miss on any point clears the flags; a later point in the same loop can set
                    // them again if it is hit.
                    if (isDataPointRegion)
                    {
                        this.isDataPointRegion = false;
                        series.IsTooltipVisible = false;
                    }
                }
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Overrides ThemeChanged event method of Control and to initiate it's Visuals.
        /// </summary>
        /// <param name="sender">
        /// Sender as Object.
        /// </param>
        /// <param name="args">
        /// ThemeChangedEventArgs.
        /// </param>
        protected override void RaiseThemeChanged(object sender, ThemeChangedEventArgs args)
        {
            // The control's own ThemeChanged event is raised before the base class handles the
            // change.
            if (this.ThemeChanged != null)
            {
                this.ThemeChanged(sender, args);
            }

            base.RaiseThemeChanged(sender, args);
        }

        /// <summary>
        /// Raises the <see cref="E:MouseMove" /> event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.Forms.MouseEventArgs" /> instance containing the event data.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Series are hit-tested from last to first, and the loop stops at the first series
            // that reports a hit, after clearing that series' IsTooltipVisible.
            for (int i = this.Series.Count - 1; i >= 0; i--)
            {
                ChartSeries series = this.Series[i];

                if (series.TooltipVisible == true)
                {
                    this.UpdateToolTip(new Point(e.X, e.Y), series);

                    if (series.IsTooltipVisible == true)
                    {
                        series.IsTooltipVisible = false;
                        break;
                    }
                }
            }

            // When no marker was hit and the mouse has moved, the tooltip is hidden and the
            // same-point flag is cleared, so re-entering the last marker shows its tooltip again.
            if (!this.isDataPointRegion && this.toolTip != null && this.previousPoint != new Point(e.X, e.Y))
            {
                this.previousPoint = new Point(e.X, e.Y);
                if (this.toolTip.ToolTipControl.Visible == true)
                {
                    this.toolTip.ToolTipControl.Visible = false;
                }

                this.isSameDataPointRegion = false;
            }
        }

        protected override AccessibleObject CreateAccessibilityInstance()
        {
            // AccessibilityEnabled is read only when the framework requests the accessibility
            // object.
            if (this.AccessibilityEnabled)
            {
                return new CalroNexAccessibilityObject(this);
            }
            else
            {
                return base.CreateAccessibilityInstance();
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.RightToLeftChanged" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnRightToLeftChanged(EventArgs e)
        {
            // Recomputes the mirrored rendering mode, title alignment and legend alignment before
            // the base class raises RightToLeftChanged.
            this.OnRTLChanged();
            base.OnRightToLeftChanged(e);
        }

        /// <summary>
        /// In charge of the repaint content of the control.
        /// </summary>
        /// <param name="e">Instance of <see cref="System.EventArgs"/>.</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            // Child controls, including the legend layout, are invalidated with the chart so all
            // of them repaint for the new size.
            foreach (Control control in Controls)
            {
                control.Invalidate();
            }

            this.Invalidate();

            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Paint" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.Windows.Forms.PaintEventArgs" /> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Paint order matters: the legend items are updated, the area is measured and drawn
            // with the title, the axes are drawn from the fresh layout, and the series come last
            // so they draw over the gridlines.
            base.OnPaint(e);

            e.Graphics.SmoothingMode = SmoothingMode;
            this.UpdateLegend(this);
            this.UpdateChartArea(e.Graphics);
            this.UpdateChartAxis(e.Graphics);
            this.UpdateChartSeries(e.Graphics);
        }

        protected override void Dispose(bool disposing)
        {
            // The base control is disposed first, then the font, the style and the tooltip
            // objects, each reference set to null.
            base.Dispose(disposing);

            if (disposing)
            {
                if (this.font != null)
                {
                    this.font.Dispose();
                    this.font = null;
                }

                if (this.style != null)
                {
                    this.style.Dispose();
                    this.style = null;
                }

                if (this.toolTip != null || this.toolTipInfo != null)
                {
                    this.toolTipInfo.Dispose();
                    this.toolTipInfo = null;

                    this.toolTip.Dispose();
                    this.toolTip = null;
                }
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Only Ctrl+C with no other modifier copies; Ctrl+Shift+C does not match because
            // Modifiers must equal Control.
            if (e.KeyCode == Keys.C && e.Modifiers == Keys.Control)
            {
                this.CopyToClipboard();
            }

            base.OnKeyDown(e);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// This method used to reset the points.
        /// </summary>
        /// <param name="point">point as Parameter.</param>
        private static void ResetPositions(DataLabelRegion point)
        {
            // Restores the label to its original position so every placement attempt starts from
            // the same spot.
            point.X = point.ActualX;
            point.Y = point.ActualY;
        }

        /// <summary>
        /// This method checks whether two data labels overlap.
        /// </summary>
        /// <param name="dataLabel1">First data label.</param>
        /// <param name="dataLabel2">Second data label.</param>
        /// <returns>True when the labels overlap.</returns>
        private static bool IsCollide(DataLabelRegion dataLabel1, DataLabelRegion dataLabel2)
        {
            // X is treated as the label's horizontal center and Y as its top. Touching edges count
            // as overlap because the tests use strict comparisons. Example: X 100 and width 40
            // spans 80 to 120, X 130 and width 30 spans 115 to 145, so these two collide. A label
            // never collides with itself.
            bool isCollide = false;

            if (!object.ReferenceEquals(dataLabel1, dataLabel2))
            {
                isCollide = !(dataLabel1.Y + dataLabel1.Height < dataLabel2.Y)
                    && !(dataLabel1.Y > dataLabel2.Y + dataLabel2.Height)
                    && !(dataLabel1.X + dataLabel1.Width / 2 < dataLabel2.X - dataLabel2.Width / 2)
                    && !(dataLabel1.X - dataLabel1.Width / 2 > dataLabel2.X + dataLabel2.Width / 2);
            }

            return isCollide;
        }

        /// <summary>
        /// Calculate tooltip position.
        /// </summary>
        /// <param name="info">Tooltip info.</param>
        /// <param name="point">Nearest point.</param>
        /// <param name="xOffset">X-Offset</param>
        /// <param name="yOffset">Y-Offset</param>
        /// <returns>Tooltip position.</returns>
        private static Point CalculateTooltipPosition(ToolTipInfo info, PointF point, float xOffset, float yOffset)
        {
            // Moves the rounded point by half the marker size toward the tooltip. With marker
            // height 10, a point at (100.6, 50.4) and CenterTop, the result is (101, 45).
            // Locations not listed keep the point unchanged.
            int offsetX = (int)xOffset;
            int offsetY = (int)yOffset;
            var position = Point.Round(point);

            switch (info.ToolTipLocation)
            {
                case ToolTipLocation.CenterTop:
                case ToolTipLocation.LeftTop:
                case ToolTipLocation.RightTop:
                    position.Y = position.Y - offsetY;
                    break;
                case ToolTipLocation.CenterBottom:
                case ToolTipLocation.LeftBottom:
                case ToolTipLocation.RightBottom:
                    position.Y = position.Y + offsetY;
                    break;
                case ToolTipLocation.RightCenter:
                    position.X = position.X - offsetX;
                    break;
                case ToolTipLocation.LeftCenter:
                    position.X = position.X + offsetX;
                    break;
            }

            return position;
        }
              
        /// <summary>
        /// This method initialize the tooltipoption.
        /// </summary>
        private void InitializeTooltip()
        {
            // Creates the single tooltip item that UpdateToolTip reuses for every point; the
            // tooltip stays hidden until a marker is hit.
            this.toolTip = new SfToolTip();
            this.toolTipInfo = new ToolTipInfo();
            var item = new ToolTipItem();
            this.toolTipInfo.Items.AddRange(new ToolTipItem[] { item });
            this.toolTip.ToolTipControl.Visible = false;
            this.toolTip.ShadowVisible = this.TooltipOptions.ShadowVisible;
            this.toolTipInfo.BorderColor = this.TooltipOptions.BorderColor;
            this.toolTipInfo.BorderThickness = this.TooltipOptions.BorderWidth;
        }

        /// <summary>
        /// This method returns the tooltip location w.r.t point and chartarea.
        /// </summary>
        /// <param name="series">ChartSeries</param>
        /// <param name="info">ToolTipInfo</param>
        /// <param name="pointPosition">Point position</param>
        private void UpdateTooltipLocation(ChartSeries series, ToolTipInfo info, PointF pointPosition)
        {
            // Tests where a tooltip centered above the point would land, using the tooltip
            // control's current size. Too far left gives LeftTop, too far right gives RightTop,
            // and going above the chart area switches to the matching bottom location. The caller
            // must reset the location first, because no branch restores CenterTop.
            PointF point;
            Size size = this.toolTip.ToolTipControl.Size;
            RectangleF chartAreaRect = this.ChartAreaRect;

            // Example: point at X 30, tooltip 80 wide and chart area starting at X 20 gives a left
            // edge of 30 - 40 = -10, which is less than 20, so LeftTop is chosen.
            point = new PointF(pointPosition.X - size.Width / 2, pointPosition.Y - size.Height);

            if (point.X < chartAreaRect.X)
            {
                info.ToolTipLocation = ToolTipLocation.LeftTop;
            }

            if (point.X + size.Width > chartAreaRect.X + chartAreaRect.Width)
            {
                info.ToolTipLocation = ToolTipLocation.RightTop;
            }

            // This check runs last, so a tooltip that would go off the top replaces any earlier
            // top choice with a bottom location.
            if (point.Y < chartAreaRect.Y)
            {
                if (point.X + size.Width > chartAreaRect.X + chartAreaRect.Width)
                {
                    info.ToolTipLocation = ToolTipLocation.RightBottom;
                }
                else if (point.X < chartAreaRect.X)
                {
                    info.ToolTipLocation = ToolTipLocation.LeftBottom;
                }
                else
                {
                    info.ToolTipLocation = ToolTipLocation.CenterBottom;
                }
            }
        }

        /// <summary>
        /// This method used to set series property changed.
        /// </summary>
        /// <param name="oldValue">Instance of Old Value.</param>
        /// <param name="newValue">Instance of New Value.</param>
        private void OnSeriesPropertyChanged(ChartSeriesCollection oldValue, ChartSeriesCollection newValue)
        {
            // The handler is detached from the old collection so its changes no longer touch
            // VisibleSeries.
            if (oldValue != null)
            {
                oldValue.CollectionChanged -= this.Series_CollectionChanged;
            }

            if (newValue != null)
            {
                // The foreach casts each element to LineSeries, so every item in an assigned
                // collection must be a LineSeries. Items already present are not added to
                // VisibleSeries here.
                foreach (LineSeries lineseries in newValue)
                {
                    lineseries.SmithChart = lineseries.ColorModel.SmithChart = this;
                }

                newValue.CollectionChanged += this.Series_CollectionChanged;
            }
        }

        /// <summary>
        /// This method used to draw the Chart Title.
        /// </summary>
        /// <param name="g">Instance of Graphics.</param>
        private void DrawChartTitle(Graphics g)
        {
            // NoClip allows the title to draw past its rectangle, and text is centered vertically
            // in the title strip.
            var spFormat = new StringFormat(StringFormatFlags.NoClip)
            {
                Alignment = (this.RightToLeft == RightToLeft.Yes) ? this.InternalTitleAlignment : TitleAlignment,
                LineAlignment = StringAlignment.Center
            };

            using (var pen = new Pen(this.ForeColor))
            {
                g.DrawString(this.Text, this.Font, pen.Brush, this.ChartTitleRect, spFormat);
            }
        }

        /// <summary>
        /// This method used to Draw the Chart Area.
        /// </summary>
        /// <param name="g">Instance of Graphics.</param>
        private void DrawChartArea(Graphics g)
        {
            // The fill is painted after the border, so it covers the part of the stroke that lies
            // inside the rectangle.
            using (var pen = new Pen(ChartAreaBorderColor, ChartAreaBorderWidth))
            {
                g.DrawRectangle(pen, ChartAreaRect.Left, ChartAreaRect.Top, ChartAreaRect.Width, ChartAreaRect.Height);
            }

            g.FillRectangle(new SolidBrush(ChartAreaBackColor), this.ChartAreaRect);
        }

        /// <summary>
        /// This method used to detect the collection changes.
        /// </summary>
        /// <param name="sender">Instance of Sender.</param>
        /// <param name="e">Instance of Event Arguments.</param>
        private void Series_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Mirrors changes of Series into VisibleSeries and always repaints. Only the first
            // item of each change is read, so a change that carries several items moves just its
            // first one.
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    {
                        // The Contains check keeps a series from being listed twice.
                        var series = e.NewItems[0] as ChartSeries;
                        if (!this.VisibleSeries.Contains(series))
                        {
                            this.VisibleSeries.Add(series);
                        }
                    }

                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    {
                        var series1 = e.OldItems[0] as ChartSeries;
                        if (this.VisibleSeries.Contains(series1))
                        {
                            this.VisibleSeries.Remove(series1);
                        }
                    }

                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    {
                        var series1 = e.OldItems[0] as ChartSeries;
                        // Replace keeps the new series at the old one's index, but only when the
                        // old series was visible; otherwise VisibleSeries is left unchanged.
                        var index = this.VisibleSeries.IndexOf(series1);
                        if (series1 != null && this.VisibleSeries.Contains(series1))
                        {
                            this.VisibleSeries.Remove(series1);
                            var series = e.NewItems[0] as ChartSeries;
                            series.SmithChart = series.ColorModel.SmithChart = this;
                            this.VisibleSeries.Insert(index, series);
                        }
                    }

                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    // A reset of Series empties VisibleSeries completely.
                    this.VisibleSeries.Clear();
                    break;
            }

            this.RefreshArea();
        }

        /// <summary>
        /// This method sets right to left property
        /// </summary>
        private void OnRTLChanged()
        {
            // The mirrored values are computed whatever the new direction is; they are read only
            // when RightToLeft is Yes. Legend must not be null here.
            if (this.RenderingMode == RenderingMode.Admittance)
            {
                this.InternalRenderingType = RenderingMode.Impedance;
            }
            else
            {
                this.InternalRenderingType = RenderingMode.Admittance;
            }

            switch (this.TitleAlignment)
            {
                case StringAlignment.Near:
                    this.InternalTitleAlignment = StringAlignment.Far;
                    break;
                case StringAlignment.Center:
                    this.InternalTitleAlignment = StringAlignment.Center;
                    break;
                case StringAlignment.Far:
                    this.InternalTitleAlignment = StringAlignment.Near;
                    break;
            }

            switch (this.Legend.Alignment)
            {
                case StringAlignment.Near:
                    this.Legend.InternalLegendAlignment = StringAlignment.Far;
                    break;
                case StringAlignment.Center:
                    this.Legend.InternalLegendAlignment = StringAlignment.Center;
                    break;
                case StringAlignment.Far:
                    this.Legend.InternalLegendAlignment = StringAlignment.Near;
                    break;
            }
        }

        /// <summary>
        /// This method used to Draw the Chart Element.
        /// </summary>
        /// <param name="g">Instance of Graphics.</param>
        private void UpdateChartArea(Graphics g)
        {
            // Measuring must run first, since the area and title drawing use the rectangles it
            // stores.
            this.MeasureAvailableSize(this.Size, g);
            this.DrawChartArea(g);
            this.DrawChartTitle(g);
        }

        /// <summary>
        /// This method used to Draw the All Chart Axes.
        /// </summary>
        /// <param name="g">Instance of Graphics.</param>
        private void UpdateChartAxis(Graphics g)
        {
            // Picks the mirrored mode under right-to-left layout and records the result in
            // IsImpedance.
            RenderingMode rendering = (this.RightToLeft == RightToLeft.Yes) ? this.InternalRenderingType : this.RenderingMode;

            this.IsImpedance = rendering == RenderingMode.Impedance;

            // The circle size and origin are computed before the axis ranges are calculated and
            // measured.
            this.CalculateCircleMargin(g);

            this.HorizontalAxis.CalculateAxisRange();
            this.RadialAxis.CalculateAxisRange();

            this.HorizontalAxis.MeasureAxis();
            this.RadialAxis.MeasureAxis();

            // Gridlines are painted before axis lines and labels, so lines and labels draw on top
            // of them.
            this.PaintAxesGridlines(g);
            this.PaintAxesLines(g);

            this.RadialAxis.UpdateAxisLabels(g);
            this.HorizontalAxis.UpdateAxisLabels(g);
        }

        /// <summary>
        /// This method used to Draw the Chart Axes Line.
        /// </summary>
        /// <param name="g">Instance of Graphics.</param>
        private void PaintAxesLines(Graphics g)
        {
            // An axis line is drawn only when both the axis and its line are visible.
            if (this.HorizontalAxis.Visible && this.HorizontalAxis.AxisLineVisible)
            {
                this.HorizontalAxis.DrawAxisLine(g);
            }

            if (this.RadialAxis.Visible && this.RadialAxis.AxisLineVisible)
            {
                this.RadialAxis.DrawAxisLine(g);
            }
        }

        /// <summary>
        /// This method used to Draw the Chart Axes Gridlines.
        /// </summary>
        /// <param name="g">Instance of Graphics.</param>
        private void PaintAxesGridlines(Graphics g)
        {
            // Major arcs are drawn before minor arcs for each visible axis.
            if (this.HorizontalAxis.Visible)
            {
                if (this.HorizontalAxis.MajorGridlinesVisible)
                {
                    this.HorizontalAxis.DrawMajorArcs(g);
                }

                if (this.HorizontalAxis.MinorGridlinesVisible)
                {
                    this.HorizontalAxis.DrawMinorArcs(g);
                }
            }

            if (this.RadialAxis.Visible)
            {
                if (this.RadialAxis.MajorGridlinesVisible)
                {
                    this.RadialAxis.DrawMajorArcs(g);
                }

                if (this.RadialAxis.MinorGridlinesVisible)
                {
                    this.RadialAxis.DrawMinorArcs(g);
                }
            }
        }

        /// <summary>
        /// This method used to calculate the circle margin.
        /// </summary>
        /// <param name="g">Instance of Graphics.</param>
        private void CalculateCircleMargin(Graphics g)
        {
            // The margin is 10 pixels, plus the longest radial label when labels sit outside the
            // circle; label length is measured only for a visible radial axis.
            float defaultCircleMargin = 10;
            float labelLength = 0;

            if (this.RadialAxis.Visible)
            {
                labelLength = this.RadialAxis.MaximumLabelLength(g);
            }

            float circleMargin;
            if (this.RadialAxis.LabelPlacement == LabelPlacement.Outside)
            {
                circleMargin = labelLength + defaultCircleMargin;
            }
            else
            {
                circleMargin = defaultCircleMargin;
            }

            // The usable diameter is the area side minus the margin on both sides, floored at 0.
            // Example: MinRect 299 and margin 40 give 219, so consideredRect is 109.5.
            float chartMin = (this.MinRect - circleMargin * 2) > 0 ? (this.MinRect - circleMargin * 2) : 0;
            float consideredRect = chartMin / 2;

            // With coefficient 0.95, AreaRadius is 104.025 and the circle is inset by 40 + 109.5 *
            // 0.05 = 45.475, which keeps it centered in the square: 45.475 + 104.025 = 149.5, half
            // of 299.
            float coefficient = this.Radius > 1 ? 1 : (this.Radius < 0.1 ? 0.1f : this.Radius);
            this.AreaRadius = consideredRect * coefficient;
            this.CircleLeftX = this.ChartAreaLeftX + circleMargin + consideredRect * (1 - coefficient);
            this.CircleTopY = this.ChartAreaTopY + circleMargin + consideredRect * (1 - coefficient);
        }

        /// <summary>
        /// This method used to Measure the Available Size for Smith Chart.
        /// </summary>
        /// <param name="size">Instance of Size.</param>
        /// <param name="g">Instance of Graphics.</param>
        private void MeasureAvailableSize(SizeF size, Graphics g)
        {
            // A non-empty title reserves its measured height plus 10 pixels above and below; an
            // empty title reserves nothing.
            int offsetWidth = 0;
            SizeF chartTextSize = new SizeF(0, 0);
            var chartTextHeight = 0f;

            if (!string.IsNullOrEmpty(this.Text))
            {
                offsetWidth = 10;
                chartTextSize = g.MeasureString(this.Text, this.Font);

                chartTextHeight = chartTextSize.Height + (2 * offsetWidth);
            }

            // The origin of the drawing rectangle is the primary screen's working-area top-left
            // corner, and its size is the control size.
            int left = Screen.PrimaryScreen.WorkingArea.Left;
            int top = Screen.PrimaryScreen.WorkingArea.Top;

            var rect = new RectangleF(left, top, size.Width, size.Height);

            this.ControlRect = rect;

            var rectangle1 = new RectangleF(this.ControlRect.Left, this.ControlRect.Top, this.ControlRect.Width, chartTextHeight);

            // Only the title rectangle's size is DPI-scaled; its origin is kept.
            rectangle1.Size = Utils.GetDpiSize(rectangle1.Size);
            this.ChartTitleRect = rectangle1;
            // Everything below the title strip is left for the chart area and legend.
            var remainingArea = new RectangleF(this.ControlRect.Left, this.ChartTitleRect.Bottom, this.ControlRect.Width, this.ControlRect.Bottom - this.ChartTitleRect.Bottom);
            this.MeasureChartArea(remainingArea, chartTextHeight);
        }

        /// <summary>
        /// This method used to measure the Chart Area.
        /// </summary>
        /// <param name="remainingArea">Instance of Remaining Area.</param>
        /// <param name="offset">Instance of Height Offset.</param>
        private void MeasureChartArea(RectangleF remainingArea, float offset)
        {
            // Fits the largest square into the given area, centered on the longer side and inset
            // by half the border width (integer division, so width 1 gives no inset). Example: 400
            // by 300 at the origin with border 1 gives side 300, left 50, top 0 and area (50, 0,
            // 299, 299).
            var rectangle = remainingArea;
            float side = Math.Min(rectangle.Width, rectangle.Height);
            float left = ((rectangle.Width - side) / 2) > 0 ? rectangle.Left + ((rectangle.Width - side) / 2) : rectangle.Left;
            float top = ((rectangle.Height - side) / 2) > 0 ? rectangle.Top + ((rectangle.Height - side) / 2) : rectangle.Top;
            var actualArea = new RectangleF(left + (this.ChartAreaBorderWidth / 2), top + (this.ChartAreaBorderWidth / 2), side - this.ChartAreaBorderWidth, side - this.ChartAreaBorderWidth);

            // When visible, the legend measures itself and returns the rectangle still free for
            // the chart.
            if (this.Legend.Visible)
            {
                rectangle = this.Legend.Measure(remainingArea, actualArea);
            }

            // If the legend reports that it already accepted the first square, that square is
            // kept; otherwise the square is fitted again into the rectangle the legend returned.
            if (this.Legend.IsAreaRectCalculated)
            {
                this.ChartAreaRect = actualArea;
            }
            else
            {
                side = Math.Min(rectangle.Width, rectangle.Height);
                left = ((rectangle.Width - side) / 2) > 0 ? rectangle.Left + ((rectangle.Width - side) / 2) : rectangle.Left;
                top = ((rectangle.Height - side) / 2) > 0 ? rectangle.Top + ((rectangle.Height - side) / 2) : rectangle.Top;
                this.ChartAreaRect = new RectangleF(left + (this.ChartAreaBorderWidth / 2), top + (this.ChartAreaBorderWidth / 2), side - this.ChartAreaBorderWidth, side - this.ChartAreaBorderWidth);
            }

            // Center, side length and corner are stored for the circle and axis calculations that
            // run later in the same paint.
            this.CenterX = this.ChartAreaRect.Left + (this.ChartAreaRect.Right - this.ChartAreaRect.Left) / 2;
            this.CenterY = this.ChartAreaRect.Top + (this.ChartAreaRect.Bottom - this.ChartAreaRect.Top) / 2;
            this.MinRect = this.ChartAreaRect.Width;
            this.ChartAreaLeftX = this.ChartAreaRect.Left;
            this.ChartAreaTopY = this.ChartAreaRect.Top;

            // The title strip is realigned to span the chart area horizontally, so title alignment
            // is relative to the chart square, not to the whole control.
            var rectangle1 = new RectangleF(this.ChartAreaRect.Left, this.ControlRect.Top, this.ChartAreaRect.Width, this.ChartTitleRect.Height);

            this.ChartTitleRect = rectangle1;

            this.UpdateLegend(this);
        }

        /// <summary>
        /// This method used to update the legend items for the visible series.
        /// </summary>
        /// <param name="chart">Instance of smith chart.</param>
        private void UpdateLegend(CalroNex chart)
        {
            // Without a legend nothing is updated.
            if (this.Legend == null)
            {
                return;
            }

            // Layout controls beyond the number of visible series are removed from the end; with 3
            // controls and 2 visible series, the last control goes.
            while (this.Legend.LegendLayout.Controls.Count > this.VisibleSeries.Count)
            {
                int count = this.legend.LegendLayout.Controls.Count;
                this.Legend.LegendLayout.Controls.RemoveAt(count - 1);
            }

            // Back references are set on every visible series even when the legend is hidden;
            // legend items are created only when it is visible.
            foreach (ChartSeries series in this.VisibleSeries)
            {
                series.SmithChart = series.ColorModel.SmithChart = chart;
                if (this.Legend != null && this.Legend.Visible)
                {
                    this.Legend.CreateLegendItems(series);
                }
            }
        }

        /// <summary>
        /// This method used to draw the chart series.
        /// </summary>
        /// <param name="graphics">Instance of Graphics.</param>
        private void UpdateChartSeries(Graphics graphics)
        {
            // Each visible series regenerates and converts its points on every paint before
            // drawing. Every visible series must be a LineSeries, because the cast result is used
            // directly. Data labels are measured per series but arranged only after all series are
            // drawn, so collision checks can see labels from every series.
            bool isDataLabelVisible = false;

            foreach (ChartSeries series in this.VisibleSeries)
            {
                series.SmithChart = series.ColorModel.SmithChart = this;
                series.GeneratePoints();
                series.ValueToPoint();
                (series as LineSeries).DrawLineSeries(graphics);

                // Markers need both MarkerVisible and Visible.
                if (series.MarkerVisible && series.Visible)
                {
                    series.UpdateMarker(graphics);
                }

                if (series.DataLabel.Visible)
                {
                    isDataLabelVisible = true;
                    series.DataLabel.MeasureDataLabels(graphics);
                }
            }

            if (isDataLabelVisible)
            {
                this.ArrangeChartDataLabels(graphics);
            }
        }

        /// <summary>
        /// This method used to arrange and draw the data labels.
        /// </summary>
        /// <param name="graphics">Instance of Graphics.</param>
        private void ArrangeChartDataLabels(Graphics graphics)
        {
            // The shared label list starts empty on every arrangement, so labels from a previous
            // paint are not compared against.
            this.allChartPoints = new List<DataLabelRegion>();

            foreach (ChartSeries series in this.VisibleSeries)
            {
                if (series.DataLabel.Visible && series.Visible)
                {
                    // Labels are first positioned and de-overlapped, then any still outside the
                    // area are hidden, and only then are connectors and labels drawn.
                    this.CalculateSmartLabels(series);
                    this.DataLabelCollideWithChartArea(series.DataLabel.LabelRegions);
                    series.DataLabel.UpdateConnectorLine(graphics);
                    series.DataLabel.DrawDataLabel(graphics);
                }
            }
        }

        /// <summary>
        /// This method hides the data labels that leave the chart area.
        /// </summary>
        /// <param name="dataLabels">Data label regions.</param>
        private void DataLabelCollideWithChartArea(List<DataLabelRegion> dataLabels)
        {
            // After placement, a label whose box extends past any edge of the chart area is
            // hidden. X is used as the left edge here.
            RectangleF chartAreaRect = this.ChartAreaRect;

            for (int i = 0; i < dataLabels.Count; i++)
            {
                DataLabelRegion label = dataLabels[i];

                if (label.X < chartAreaRect.X || label.X + label.Width > chartAreaRect.X + chartAreaRect.Width || label.Y + label.Height > chartAreaRect.Y + chartAreaRect.Height || label.Y < chartAreaRect.Y)
                {
                    label.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// This method used to position the data labels of a series.
        /// </summary>
        /// <param name="series">Instance of Chart Series.</param>
        private void CalculateSmartLabels(ChartSeries series)
        {
            // First pass: every label is made visible, its connector flags are cleared, it is
            // restored to its original position, and then it is pulled inside the chart area with
            // 10 pixels of padding. A label moved this way gets NewConnectorFlag. Second pass:
            // labels are added to the shared list one at a time and each is checked against all
            // labels placed before it.
            List<DataLabelRegion> labelRegions = series.DataLabel.LabelRegions;
            int count = labelRegions.Count;
            int collisionCount = 0;
            RectangleF chartAreaRect = this.ChartAreaRect;
            float padding = 10;
            DataLabelRegion label;

            for (int i = 0; i < count; i++)
            {
                label = labelRegions[i];
                label.IsVisible = true;
                label.NewConnectorFlag = false;
                label.ConnectorFlag = false;
                ResetPositions(label);

                float labelX = label.X;
                float labelY = label.Y;
                float labelWidth = label.Width;
                float labelHeight = label.Height;

                if (labelX < chartAreaRect.X)
                {
                    label.X = chartAreaRect.X + padding;
                    label.NewConnectorFlag = true;
                }

                // Example: area from X 50 with width 299 (right edge 349), a label at X 340 with
                // width 30 ends at 370, so it moves to 349 - 40 = 309.
                if (labelX + labelWidth > chartAreaRect.X + chartAreaRect.Width)
                {
                    label.X = chartAreaRect.X + chartAreaRect.Width - (labelWidth + padding);
                    label.NewConnectorFlag = true;
                }

                if (labelY + labelHeight > chartAreaRect.Y + chartAreaRect.Height)
                {
                    label.Y = chartAreaRect.Y + chartAreaRect.Height - (labelHeight + padding);
                    label.NewConnectorFlag = true;
                }

                // This branch adds the area's Y and the padding to the existing Y instead of
                // assigning a new Y.
                if (labelY < chartAreaRect.Y)
                {
                    label.Y += chartAreaRect.Y + padding;
                    label.NewConnectorFlag = true;
                }
            }

            for (int i = 0; i < count; i++)
            {
                // The label is appended before comparing, so CompareDataLabels treats it as the
                // last entry and checks it against all earlier ones.
                this.allChartPoints.Add(labelRegions[i]);
                this.connectorFlag = false;
                this.CompareDataLabels(i, labelRegions, collisionCount);
                label = labelRegions[i];
                label.ConnectorFlag = this.connectorFlag;
            }
        }

        /// <summary>
        /// This method moves the last added data label away from the labels it collides with.
        /// </summary>
        /// <param name="index">Index of the label.</param>
        /// <param name="points">Data label regions of the series.</param>
        /// <param name="count">Number of rearrangements tried.</param>
        private void CompareDataLabels(int index, List<DataLabelRegion> points, int count)
        {
            // Checks the last label in the shared list against each earlier visible one. On a
            // collision it tries up to eight spots around the label it hit, recursing with count +
            // 1 to recheck the whole list after each move, and hides the label once the eighth
            // step still collides. count is a local copy, so after a nested call returns, this
            // frame keeps scanning and a later collision continues from the next step.
            List<DataLabelRegion> chartPoints = this.allChartPoints;
            int length = chartPoints.Count;
            int offset = 10;

            for (int i = 0; i < length - 1; i++)
            {
                DataLabelRegion label = chartPoints[i];
                DataLabelRegion lastLabel = chartPoints[length - 1];

                if (label.IsVisible && IsCollide(label, lastLabel))
                {
                    this.connectorFlag = true;

                    switch (count)
                    {
                        case 0:
                            this.previousLabel = label;
                            // First step places the label to the right so the centers are
                            // separated by both half-widths plus 10. Example: previous X 100 and
                            // width 40 with a 30-wide label gives 100 + 20 + 15 + 10 = 145.
                            lastLabel.X = this.previousLabel.X + this.previousLabel.Width / 2 + lastLabel.Width / 2 + offset;
                            count++;
                            lastLabel.Position = "right";
                            this.CompareDataLabels(index, points, count);
                            break;
                        case 1:
                            // Each later step restores the original position before moving, so
                            // shifts from earlier steps do not accumulate.
                            ResetPositions(lastLabel);
                            lastLabel.X = this.previousLabel.X + this.previousLabel.Width / 2 + lastLabel.Width / 2 + offset;
                            lastLabel.Y = lastLabel.Location.Y + lastLabel.Height / 2;
                            lastLabel.Position = "rightBottom";
                            count++;
                            this.CompareDataLabels(index, points, count);
                            break;
                        case 2:
                            ResetPositions(lastLabel);
                            lastLabel.Y = lastLabel.Location.Y + lastLabel.Height / 2;
                            lastLabel.Position = "bottom";
                            count++;
                            this.CompareDataLabels(index, points, count);
                            break;
                        case 3:
                            ResetPositions(lastLabel);
                            lastLabel.X = this.previousLabel.X - this.previousLabel.Width / 2 - lastLabel.Width / 2 - offset;
                            lastLabel.Y = lastLabel.Location.Y + lastLabel.Height / 2;
                            lastLabel.Position = "leftBottom";
                            count++;
                            this.CompareDataLabels(index, points, count);
                            break;
                        case 4:
                            ResetPositions(lastLabel);
                            lastLabel.X = this.previousLabel.X - this.previousLabel.Width / 2 - lastLabel.Width / 2 - offset;
                            lastLabel.Position = "left";
                            count++;
                            this.CompareDataLabels(index, points, count);
                            break;
                        case 5:
                            ResetPositions(lastLabel);
                            lastLabel.Y = this.previousLabel.Y - (lastLabel.Height + offset);
                            count++;
                            lastLabel.Position = "top";
                            this.CompareDataLabels(index, points, count);
                            break;
                        case 6:
                            ResetPositions(lastLabel);
                            lastLabel.X = this.previousLabel.X + this.previousLabel.Width / 2 + lastLabel.Width / 2 + offset;
                            lastLabel.Y = this.previousLabel.Y - lastLabel.Height - offset;
                            lastLabel.Position = "rightTop";
                            count++;
                            this.CompareDataLabels(index, points, count);
                            break;
                        case 7:
                            ResetPositions(lastLabel);
                            lastLabel.X = this.previousLabel.X - this.previousLabel.Width / 2 - lastLabel.Width / 2 - offset;
                            lastLabel.Y = this.previousLabel.Y - lastLabel.Height - offset;
                            lastLabel.Position = "leftTop";
                            count++;
                            this.CompareDataLabels(index, points, count);
                            break;
                        case 8:
                            // After all eight positions have been tried, the label is hidden
                            // rather than drawn over another.
                            lastLabel.IsVisible = false;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// This method validates the extension of exported image.
        /// </summary>
        /// <param name="fileName">FileName given by the user.</param>
        /// <returns> FileName</returns>
        private string ValidateImageExtension(string fileName)
        {
            // The extension runs from the last dot to the end and is compared case-insensitively.
            // Example: a.b.txt becomes a.b.png, while chart.JPG is kept unchanged.
            int extensionIndex = fileName.LastIndexOf(".");

            if (!this.validImageExtensions.Contains(fileName.Substring(extensionIndex).ToLower()))
            {
                fileName = fileName.Substring(0, extensionIndex) + ".png";
            }

            return fileName;
        }

        /// <summary>
        /// This method used to set the ChartArea bitmapImage and export as given fileformat
        /// </summary>
        /// <param name="fileName"> FileName given by the user.</param>
        private void SaveBitmapImage(string fileName)
        {
            // The extension is lower-cased, so .PNG and .png choose the same format; unknown
            // extensions are saved as PNG.
            switch (fileName.Substring(fileName.LastIndexOf(".")).ToLower())
            {
                case ".bmp":
                    this.CreateAndSaveBitmapImage(fileName, ImageFormat.Bmp);
                    return;
                case ".jpg":
                case ".jpeg":
                    this.CreateAndSaveBitmapImage(fileName, ImageFormat.Jpeg);
                    return;
                case ".gif":
                    this.CreateAndSaveBitmapImage(fileName, ImageFormat.Gif);
                    return;
                case ".tiff":
                    this.CreateAndSaveBitmapImage(fileName, ImageFormat.Tiff);
                    return;
                case ".wmf":
                    this.CreateAndSaveBitmapImage(fileName, ImageFormat.Wmf);
                    return;
                case ".emf":
                    this.CreateAndSaveBitmapImage(fileName, ImageFormat.Emf);
                    return;
                default:
                    this.CreateAndSaveBitmapImage(fileName, ImageFormat.Png);
                    return;
            }
        }

        /// <summary>
        /// Saves the image.
        /// </summary>
        /// <param name="fileName">File fileName.</param>
        /// <param name="imageFormat">Image format.</param>
        private void CreateAndSaveBitmapImage(string fileName = null, ImageFormat imageFormat = null)
        {
            // Captures the control by copying screen pixels at the control's screen position into
            // a control-sized bitmap, so the chart must be visible on screen to be captured. The
            // control must have a Parent, which converts its location to screen coordinates.
            int width = this.Size.Width;
            int height = this.Size.Height;

            Bitmap smithChartbitMap = new Bitmap(width, height);
            Graphics graphics = Graphics.FromImage(smithChartbitMap);
            Point locations = this.Parent.PointToScreen(new Point(this.Location.X, this.Location.Y));
            graphics.Clear(this.BackColor);
            graphics.CopyFromScreen(locations, new Point(0, 0), new Size(width, height));

            // File mode writes the bitmap in the requested format; clipboard mode (from
            // CopyToClipboard) puts the bitmap on the clipboard.
            if (this.isSaveBitmapImage)
            {
                if (imageFormat != ImageFormat.Emf)
                {
                    smithChartbitMap.Save(fileName, imageFormat);
                }
                else
                {
                    // EMF cannot be written through Bitmap.Save here, so a metafile is created on
                    // the bitmap's device context, recorded by copying the screen pixels into it
                    // again, and disposed to finish the file.
                    IntPtr ipHdc = graphics.GetHdc();
                    Rectangle rc = new Rectangle(0, 0, width, height);
                    Metafile mf = new Metafile(fileName, ipHdc, rc, MetafileFrameUnit.Pixel, EmfType.EmfOnly);
                    graphics.ReleaseHdc(ipHdc);

                    graphics = Graphics.FromImage(mf);
                    graphics.CopyFromScreen(locations, new Point(0, 0), new Size(width, height));
                    mf.Dispose();
                }
            }
            else
            {
                Clipboard.SetImage(smithChartbitMap);
            }

            smithChartbitMap.Dispose();
            graphics.Dispose();
        }
        #endregion
    }
}
