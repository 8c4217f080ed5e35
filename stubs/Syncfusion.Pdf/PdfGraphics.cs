// Stand-in for Syncfusion.Pdf.Graphics (PdfGraphics, brushes, fonts, PdfBitmap, PdfUnitConvertor and their enums)
// and Syncfusion.Pdf.Graphics.Fonts.PdfUsedFont as part 002 calls them. Drawing is done by PdfSharpCore.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using PdfSharpCore.Drawing;
using PdfSharpCore.Fonts;
using Sharp = PdfSharpCore.Pdf;

namespace Syncfusion.Pdf.Graphics
{
    public enum PdfGraphicsUnit { Point, Millimeter }
    public enum PdfBlendMode { Normal, Darken }

    /// <summary>Draws on a page, in points from its top-left corner.</summary>
    public class PdfGraphics
    {
        readonly Sharp.PdfPage page;
        XGraphics g;
        internal bool flushed;
        float alpha = 1;
        PdfBlendMode blend = PdfBlendMode.Normal;
        readonly Stack<Tuple<XGraphicsState, float, PdfBlendMode>> states = new Stack<Tuple<XGraphicsState, float, PdfBlendMode>>();

        internal PdfGraphics(Sharp.PdfPage page) { this.page = page; }

        XGraphics G => g ?? (g = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append));

        internal void Flush() { g?.Dispose(); g = null; flushed = true; }

        XBrush Brush(PdfBrush b) => new XSolidBrush(XColor.FromArgb((int)(b.Color.A * alpha), b.Color.R, b.Color.G, b.Color.B));

        public void DrawRectangle(PdfBrush brush, RectangleF rectangle)
        {
            if (blend == PdfBlendMode.Normal) { G.DrawRectangle(Brush(brush), rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height); return; }
            // PdfSharpCore has no blend modes: the rectangle goes into a content stream of its own with an ExtGState naming one.
            Sharp.Advanced.PdfExtGState gs = new Sharp.Advanced.PdfExtGState(page.Owner);
            gs.Elements.SetName("/BM", "/" + blend);
            gs.Elements.SetReal("/ca", alpha);
            page.Owner.Internals.AddObject(gs);
            Color c = brush.Color;
            string op = string.Format(CultureInfo.InvariantCulture, "q {0} gs {1:0.###} {2:0.###} {3:0.###} rg {4} {5} {6} {7} re f Q\n", page.Resources.AddExtGState(gs),
                c.R / 255f, c.G / 255f, c.B / 255f, rectangle.X, page.Height.Point - rectangle.Bottom, rectangle.Width, rectangle.Height);
            page.Contents.AppendContent().CreateStream(System.Text.Encoding.ASCII.GetBytes(op));
        }

        /// <summary>Draws text with its top-left corner at x, y.</summary>
        public void DrawString(string s, PdfFont font, PdfBrush brush, float x, float y) => G.DrawString(s, font.xfont, Brush(brush), x, y, XStringFormats.TopLeft);

        /// <summary>Draws the image at its own size (by its resolution) with its top-left corner at x, y.</summary>
        public void DrawImage(PdfImage image, float x, float y) => G.DrawImage(image.ximage, x, y);

        public void Save() => states.Push(Tuple.Create(G.Save(), alpha, blend));

        public void Restore()
        {
            if (states.Count == 0) return;
            var s = states.Pop();
            G.Restore(s.Item1);
            alpha = s.Item2;
            blend = s.Item3;
        }

        /// <summary>Sets the opacity (0..1) and blend mode of what is filled next.</summary>
        public void SetTransparency(float alphaPen, float alphaBrush, PdfBlendMode blendMode)
        {
            alpha = alphaBrush;
            blend = blendMode;
        }
    }

    public class PdfBrush
    {
        internal Color Color;
        internal PdfBrush(Color color) { Color = color; }
    }

    public class PdfSolidBrush : PdfBrush
    {
        public PdfSolidBrush(Color color) : base(color) { }
    }

    public static class PdfBrushes
    {
        public static PdfBrush White => new PdfSolidBrush(Color.White);
        public static PdfBrush Black => new PdfSolidBrush(Color.Black);
    }

    public abstract class PdfFont
    {
        internal XFont xfont;
    }

    /// <summary>A TrueType font from a System.Drawing font; a family not installed falls back to an installed one.</summary>
    public class PdfTrueTypeFont : PdfFont
    {
        public PdfTrueTypeFont(Font font)
        {
            Pdf.Init();
            xfont = new XFont(font.Name, font.SizeInPoints, (XFontStyle)(int)(font.Style & (FontStyle.Bold | FontStyle.Italic)));
        }
    }

    public abstract class PdfImage
    {
        internal XImage ximage;
    }

    public class PdfBitmap : PdfImage
    {
        public PdfBitmap(string path)
        {
            byte[] bytes = File.ReadAllBytes(path);
            ximage = XImage.FromStream(() => new MemoryStream(bytes));
        }
    }

    public class PdfUnitConvertor
    {
        static float Points(PdfGraphicsUnit unit) => unit == PdfGraphicsUnit.Millimeter ? 72f / 25.4f : 1f;

        public float ConvertUnits(float value, PdfGraphicsUnit from, PdfGraphicsUnit to) => value * Points(from) / Points(to);
    }

    /// <summary>Finds font files under the system's font folders (on Linux /usr/share/fonts) by family name; a family
    /// that isn't installed (Futura) falls back to DejaVu Sans, or else to the first font found.</summary>
    internal class SystemFontResolver : IFontResolver
    {
        static readonly string[] files = new[] { "/usr/share/fonts", Environment.GetFolderPath(Environment.SpecialFolder.Fonts) }
            .Where(d => d != "" && Directory.Exists(d)).SelectMany(d => Directory.GetFiles(d, "*.ttf", SearchOption.AllDirectories)).ToArray();

        public string DefaultFontName => "DejaVu Sans";

        public byte[] GetFont(string faceName) => File.ReadAllBytes(faceName);

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            foreach (string family in new[] { familyName, DefaultFontName })
            {
                string key = family.Replace(" ", "");
                var faces = files.Where(f => { string n = Path.GetFileNameWithoutExtension(f); return n.Equals(key, StringComparison.OrdinalIgnoreCase) || n.StartsWith(key + "-", StringComparison.OrdinalIgnoreCase); })
                    .OrderBy(f => f.Length).ToList();
                if (faces.Count == 0) continue;
                string exact = faces.FirstOrDefault(f => IsBold(f) == isBold && IsItalic(f) == isItalic);
                if (exact != null) return new FontResolverInfo(exact);
                string plain = faces.FirstOrDefault(f => !IsBold(f) && !IsItalic(f)) ?? faces[0];
                return new FontResolverInfo(plain, isBold && !IsBold(plain), isItalic && !IsItalic(plain));
            }
            return new FontResolverInfo(files[0], isBold, isItalic);
        }

        static bool IsBold(string f) => Path.GetFileName(f).IndexOf("Bold", StringComparison.OrdinalIgnoreCase) >= 0;
        static bool IsItalic(string f) { string n = Path.GetFileName(f); return n.IndexOf("Italic", StringComparison.OrdinalIgnoreCase) >= 0 || n.IndexOf("Oblique", StringComparison.OrdinalIgnoreCase) >= 0; }
    }
}

namespace Syncfusion.Pdf.Graphics.Fonts
{
    /// <summary>A font that a loaded document's text uses.</summary>
    public class PdfUsedFont
    {
        internal PdfUsedFont(string name) { Name = name; }
        public string Name { get; }
    }
}
