// Stand-in for Syncfusion.Pdf.PdfDocument, PdfLoadedPage and PdfConformanceLevel as part 002 calls them.
// The PDF work is done by PdfSharpCore.
using System;
using System.IO;
using System.Linq;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Parsing;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf.IO;
using Sharp = PdfSharpCore.Pdf;

namespace Syncfusion.Pdf
{
    public enum PdfConformanceLevel { None, Pdf_A1B }

    /// <summary>A new document made of pages imported from other documents.</summary>
    public class PdfDocument : IDisposable
    {
        internal Sharp.PdfDocument doc = new Sharp.PdfDocument();

        /// <summary>Appends every page of each PDF in streams to dest.</summary>
        public static void Merge(PdfDocument dest, Stream[] streams)
        {
            foreach (Stream s in streams)
                dest.AddPages(Pdf.ReadAll(s), 0, int.MaxValue);
        }

        /// <summary>Imports the pages from startIndex to endIndex (0-based, both included), as far as the document reaches.</summary>
        public void ImportPageRange(PdfLoadedDocument ldDoc, int startIndex, int endIndex) => AddPages(ldDoc.Current(), startIndex, endIndex - startIndex + 1);

        void AddPages(byte[] data, int start, int count)
        {
            Sharp.PdfDocument src = Pdf.Open(data, PdfDocumentOpenMode.Import);
            if (doc.PageCount == 0 && start < src.PageCount) noticed = Pdf.HasNotice(data, start);
            for (int i = start; i < src.PageCount && i - start < count; i++)
                doc.AddPage(src.Pages[i]);
        }

        bool noticed;

        public void Save(Stream stream)
        {
            if (!noticed && doc.PageCount > 0) Pdf.TrialNotice(doc.Pages[0]);
            noticed = true;
            doc.Save(stream, false);
        }

        public void Close() => doc.Close();
        public void Dispose() => doc.Dispose();
    }

    /// <summary>A page of a PdfLoadedDocument; its Graphics draws over the page's content.</summary>
    public class PdfLoadedPage
    {
        readonly PdfLoadedDocument owner;
        readonly int index;
        PdfGraphics graphics;
        internal PdfLoadedPage(PdfLoadedDocument owner, int index) { this.owner = owner; this.index = index; }

        public PdfGraphics Graphics
        {
            get
            {
                owner.dirty = true;
                if (graphics == null || graphics.flushed) graphics = owner.Track(new PdfGraphics(owner.doc.Pages[index]));
                return graphics;
            }
        }
    }

    /// <summary>Shared helpers: opening, reading, the trial notice and the font resolver.</summary>
    internal static class Pdf
    {
        const string Notice = "Unlicensed Syncfusion.Pdf stand-in (trial): created without a licence key";

        static Pdf()
        {
            try { PdfSharpCore.Fonts.GlobalFontSettings.FontResolver = new SystemFontResolver(); }
            catch (InvalidOperationException) { } // PdfSharpCore was used before (by the caller): its resolver stays
        }

        internal static void Init() { }

        internal static byte[] ReadAll(Stream s)
        {
            if (s.CanSeek) s.Position = 0;
            MemoryStream ms = new MemoryStream();
            s.CopyTo(ms);
            return ms.ToArray();
        }

        internal static Sharp.PdfDocument Open(byte[] data, PdfDocumentOpenMode mode) => PdfReader.Open(new MemoryStream(data), mode);

        /// <summary>Whether the page (0-based) of the PDF already carries the trial notice.</summary>
        internal static bool HasNotice(byte[] data, int index)
        {
            using (UglyToad.PdfPig.PdfDocument pig = UglyToad.PdfPig.PdfDocument.Open(data))
                return index < pig.NumberOfPages && NoSpace(pig.GetPage(index + 1).Text).Contains(NoSpace(Notice));
        }

        internal static string NoSpace(string s) => new string(s.Where(c => !char.IsWhiteSpace(c)).ToArray());

        /// <summary>Writes the one-line notice of the unlicensed stand-in at the page's bottom.</summary>
        internal static void TrialNotice(Sharp.PdfPage page)
        {
            using (XGraphics g = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append))
                g.DrawString(Notice, new XFont("Arial", 6), XBrushes.Gray, 10, page.Height.Point - 4, XStringFormats.BottomLeft);
        }
    }
}
