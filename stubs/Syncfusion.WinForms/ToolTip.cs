// Stands in for Syncfusion's SfToolTip and its ToolTipInfo/ToolTipItem/ToolTipStyle/ToolTipLocation: a small
// borderless popup that shows its items' text in their colours and fonts at a screen point.
// Written from the calls of part 004; not Syncfusion's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Syncfusion.WinForms.Controls.Enums;

namespace Syncfusion.WinForms.Controls.Enums
{
    /// <summary>The shape of a tooltip.</summary>
    public enum ToolTipStyle
    {
        /// <summary>A plain rectangle.</summary>
        Balloon,

        /// <summary>A rectangle with a beak pointing at the point.</summary>
        BeakStyle,
    }

    /// <summary>Where the tooltip's body lies: the first word names the side of the body the point is on horizontally
    /// (Left: the body runs to the right of the point), the second whether the body is above (Top) or below (Bottom) it.</summary>
    public enum ToolTipLocation
    {
        CenterTop,
        LeftTop,
        RightTop,
        CenterBottom,
        LeftBottom,
        RightBottom,
        LeftCenter,
        RightCenter,
    }
}

namespace Syncfusion.WinForms.Controls
{
    /// <summary>The colours and font of a tooltip item.</summary>
    public class ToolTipItemStyle
    {
        /// <summary>Gets or sets the back colour.</summary>
        public Color BackColor { get; set; } = SystemColors.Info;

        /// <summary>Gets or sets the text colour.</summary>
        public Color ForeColor { get; set; } = SystemColors.InfoText;

        /// <summary>Gets or sets the font.</summary>
        public Font Font { get; set; }
    }

    /// <summary>A block of text in a tooltip.</summary>
    public class ToolTipItem
    {
        /// <summary>Gets or sets the text.</summary>
        public string Text { get; set; } = string.Empty;

        /// <summary>Gets the colours and font.</summary>
        public ToolTipItemStyle Style { get; } = new ToolTipItemStyle();
    }

    /// <summary>What a tooltip shows and how.</summary>
    public class ToolTipInfo : IDisposable
    {
        /// <summary>Gets the items, shown one below the other.</summary>
        public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();

        /// <summary>Gets or sets the shape.</summary>
        public ToolTipStyle ToolTipStyle { get; set; }

        /// <summary>Gets or sets where the body lies from the point.</summary>
        public ToolTipLocation ToolTipLocation { get; set; }

        /// <summary>Gets or sets the beak's colour.</summary>
        public Color BeakBackColor { get; set; }

        /// <summary>Gets or sets the border colour (none when empty).</summary>
        public Color BorderColor { get; set; }

        /// <summary>Gets or sets the border width.</summary>
        public int BorderThickness { get; set; } = 1;

        /// <summary>Releases the items.</summary>
        public void Dispose()
        {
            this.Items.Clear();
        }
    }

    /// <summary>Shows a <see cref="ToolTipInfo"/> in a popup.</summary>
    public class SfToolTip : IDisposable
    {
        private const int Beak = 6;

        private const int Pad = 4;

        private readonly Popup popup = new Popup();

        /// <summary>Gets the popup window.</summary>
        public Control ToolTipControl => this.popup;

        /// <summary>Gets or sets whether the popup casts a shadow (where the window system draws one).</summary>
        public bool ShadowVisible
        {
            get { return this.popup.Shadow; }
            set { this.popup.Shadow = value; }
        }

        /// <summary>Shows <paramref name="info"/> with the beak (or the body's edge) at <paramref name="screenPoint"/>.</summary>
        public void Show(ToolTipInfo info, Point screenPoint)
        {
            var sizes = new List<Size>();
            int width = 0, height = 0;
            foreach (ToolTipItem item in info.Items)
            {
                Size size = TextRenderer.MeasureText(item.Text ?? string.Empty, item.Style.Font ?? Control.DefaultFont);
                size = new Size(size.Width + 2 * Pad, size.Height + 2 * Pad);
                sizes.Add(size);
                width = Math.Max(width, size.Width);
                height += size.Height;
            }

            bool beak = info.ToolTipStyle == ToolTipStyle.BeakStyle;
            bool side = info.ToolTipLocation == ToolTipLocation.LeftCenter || info.ToolTipLocation == ToolTipLocation.RightCenter;
            int beakX = beak && side ? Beak : 0, beakY = beak && !side ? Beak : 0;
            var body = new Rectangle(0, 0, width, height);
            Point tip;
            switch (info.ToolTipLocation)
            {
                case ToolTipLocation.CenterTop: tip = new Point(width / 2, height + beakY); break;
                case ToolTipLocation.LeftTop: tip = new Point(Beak, height + beakY); break;
                case ToolTipLocation.RightTop: tip = new Point(width - Beak, height + beakY); break;
                case ToolTipLocation.CenterBottom: body.Y = beakY; tip = new Point(width / 2, 0); break;
                case ToolTipLocation.LeftBottom: body.Y = beakY; tip = new Point(Beak, 0); break;
                case ToolTipLocation.RightBottom: body.Y = beakY; tip = new Point(width - Beak, 0); break;
                case ToolTipLocation.LeftCenter: body.X = beakX; tip = new Point(0, height / 2); break;
                default: tip = new Point(width + beakX, height / 2); break;
            }

            this.popup.Info = info;
            this.popup.Sizes = sizes;
            this.popup.Body = body;
            this.popup.Tip = beak ? tip : Point.Empty;
            this.popup.Bounds = new Rectangle(screenPoint.X - tip.X, screenPoint.Y - tip.Y, width + beakX, height + beakY);
            if (beak)
            {
                using (var path = this.popup.Outline())
                {
                    this.popup.Region = new Region(path);
                }
            }
            else
            {
                this.popup.Region = null;
            }

            this.popup.Visible = true;
            this.popup.Invalidate();
        }

        /// <summary>Closes the popup.</summary>
        public void Dispose()
        {
            this.popup.Dispose();
        }

        /// <summary>The popup window.</summary>
        private sealed class Popup : Form
        {
            internal Popup()
            {
                this.FormBorderStyle = FormBorderStyle.None;
                this.ShowInTaskbar = false;
                this.StartPosition = FormStartPosition.Manual;
                this.TopMost = true;
                this.Size = new Size(1, 1);
                this.BackColor = Color.White;
                this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            }

            internal bool Shadow { get; set; }

            internal ToolTipInfo Info { get; set; }

            internal List<Size> Sizes { get; set; }

            internal Rectangle Body { get; set; }

            internal Point Tip { get; set; }

            protected override bool ShowWithoutActivation => true;

            protected override CreateParams CreateParams
            {
                get
                {
                    CreateParams cp = base.CreateParams;
                    if (this.Shadow)
                    {
                        cp.ClassStyle |= 0x20000; // CS_DROPSHADOW
                    }

                    return cp;
                }
            }

            /// <summary>The body, with the beak when there is one.</summary>
            internal GraphicsPath Outline()
            {
                var path = new GraphicsPath();
                path.AddRectangle(this.Body);
                if (this.Info.ToolTipStyle == ToolTipStyle.BeakStyle)
                {
                    bool vertical = this.Tip.Y <= this.Body.Top || this.Tip.Y >= this.Body.Bottom;
                    Point a = vertical ? new Point(this.Tip.X - Beak, this.Tip.Y <= this.Body.Top ? this.Body.Top : this.Body.Bottom) : new Point(this.Tip.X <= this.Body.Left ? this.Body.Left : this.Body.Right, this.Tip.Y - Beak);
                    Point b = vertical ? new Point(this.Tip.X + Beak, a.Y) : new Point(a.X, this.Tip.Y + Beak);
                    path.AddPolygon(new[] { a, this.Tip, b });
                }

                return path;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                if (this.Info == null)
                {
                    return;
                }

                if (this.Info.ToolTipStyle == ToolTipStyle.BeakStyle)
                {
                    using (var path = this.Outline())
                    using (var brush = new SolidBrush(this.Info.BeakBackColor))
                    {
                        e.Graphics.FillPath(brush, path);
                    }
                }

                int y = this.Body.Top;
                for (int i = 0; i < this.Info.Items.Count && i < this.Sizes.Count; i++)
                {
                    ToolTipItem item = this.Info.Items[i];
                    var rect = new Rectangle(this.Body.Left, y, this.Body.Width, this.Sizes[i].Height);
                    using (var brush = new SolidBrush(item.Style.BackColor))
                    {
                        e.Graphics.FillRectangle(brush, rect);
                    }

                    rect.Inflate(-Pad, -Pad);
                    TextRenderer.DrawText(e.Graphics, item.Text, item.Style.Font ?? Control.DefaultFont, rect, item.Style.ForeColor, TextFormatFlags.Left | TextFormatFlags.Top);
                    y += this.Sizes[i].Height;
                }

                if (!this.Info.BorderColor.IsEmpty && this.Info.BorderThickness > 0)
                {
                    using (var pen = new Pen(this.Info.BorderColor, this.Info.BorderThickness))
                    {
                        e.Graphics.DrawRectangle(pen, this.Body.X, this.Body.Y, this.Body.Width - 1, this.Body.Height - 1);
                    }
                }
            }
        }
    }
}
