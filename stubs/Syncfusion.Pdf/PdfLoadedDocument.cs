// Stand-in for Syncfusion.Pdf.Parsing.PdfLoadedDocument, its page collection and TextSearchOptions as part 002 calls them.
// Pages are changed with PdfSharpCore; FindText and UsedFonts read the document's current state with PdfPig.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Graphics.Fonts;
using PdfSharpCore.Pdf.IO;
using Pig = UglyToad.PdfPig;
using Sharp = PdfSharpCore.Pdf;

namespace Syncfusion.Pdf.Parsing
{
    public enum TextSearchOptions { None }

    /// <summary>An existing PDF, opened from a stream, to draw on, add pages to, search and save.</summary>
    public class PdfLoadedDocument
    {
        byte[] data;
        internal Sharp.PdfDocument doc;
        internal bool dirty;
        readonly List<PdfGraphics> open = new List<PdfGraphics>();

        public PdfLoadedDocument(Stream file)
        {
            data = Pdf.ReadAll(file);
            doc = Pdf.Open(data, PdfDocumentOpenMode.Modify);
            Pages = new PdfLoadedPageCollection(this);
        }

        public PdfLoadedPageCollection Pages { get; }

        internal PdfGraphics Track(PdfGraphics g) { open.Add(g); return g; }

        /// <summary>Writes what was drawn and reopens the result, so that data holds the current state.</summary>
        void Commit(bool notice)
        {
            if (!dirty && !notice) return;
            foreach (PdfGraphics g in open) g.Flush();
            open.Clear();
            if (notice && doc.PageCount > 0 && !Pdf.HasNotice(data, 0)) Pdf.TrialNotice(doc.Pages[0]);
            MemoryStream ms = new MemoryStream();
            doc.Save(ms, false);
            data = ms.ToArray();
            doc = Pdf.Open(data, PdfDocumentOpenMode.Modify);
            dirty = false;
        }

        internal byte[] Current() { Commit(false); return data; }

        /// <summary>Writes the document into the stream at its position.</summary>
        public void Save(Stream stream)
        {
            Commit(true);
            stream.Write(data, 0, data.Length);
        }

        /// <summary>Finds text on every page: an entry per page (0-based), rectangles in points from the page's top-left.</summary>
        public bool FindText(string text, out Dictionary<int, List<RectangleF>> matchRect)
        {
            Commit(false);
            matchRect = new Dictionary<int, List<RectangleF>>();
            string wanted = Pdf.NoSpace(text);
            using (Pig.PdfDocument pig = Pig.PdfDocument.Open(data))
                for (int i = 0; i < pig.NumberOfPages; i++)
                    matchRect[i] = Find(pig.GetPage(i + 1), wanted);
            return matchRect.Values.Any(l => l.Count > 0);
        }

        public bool FindText(string text, int index, out List<RectangleF> matchRect)
        {
            FindText(text, out Dictionary<int, List<RectangleF>> all);
            matchRect = all.TryGetValue(index, out List<RectangleF> l) ? l : new List<RectangleF>();
            return matchRect.Count > 0;
        }

        static List<RectangleF> Find(Pig.Content.Page page, string wanted)
        {
            List<RectangleF> found = new List<RectangleF>();
            List<Pig.Content.Letter> letters = page.Letters.Where(l => !string.IsNullOrWhiteSpace(l.Value)).ToList();
            List<int> owner = new List<int>();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < letters.Count; i++)
                foreach (char c in letters[i].Value) { sb.Append(c); owner.Add(i); }
            string s = sb.ToString();
            for (int at = wanted.Length == 0 ? -1 : s.IndexOf(wanted, StringComparison.Ordinal); at >= 0; at = s.IndexOf(wanted, at + wanted.Length, StringComparison.Ordinal))
            {
                var hit = letters.Skip(owner[at]).Take(owner[at + wanted.Length - 1] - owner[at] + 1).ToList();
                double left = hit.Min(l => Math.Min(l.BoundingBox.Left, l.StartBaseLine.X)), right = hit.Max(l => Math.Max(l.BoundingBox.Right, l.EndBaseLine.X));
                double top = hit.Max(l => l.BoundingBox.Top), bottom = hit.Min(l => Math.Min(l.BoundingBox.Bottom, l.StartBaseLine.Y));
                found.Add(new RectangleF((float)left, (float)(page.Height - top), (float)(right - left), (float)(top - bottom)));
            }
            return found;
        }

        /// <summary>The fonts that the pages' text is set in.</summary>
        public PdfUsedFont[] UsedFonts
        {
            get
            {
                Commit(false);
                using (Pig.PdfDocument pig = Pig.PdfDocument.Open(data))
                    return pig.GetPages().SelectMany(p => p.Letters.Select(l => l.FontName)).Distinct().Select(n => new PdfUsedFont(n)).ToArray();
            }
        }

        /// <summary>
        /// Plain stand-in: no served package converts to PDF/A, so this only sets the file's version to 1.4,
        /// the base of PDF/A-1; it does not make the document conform, nor claims it does.
        /// </summary>
        public void ConvertToPDFA(PdfConformanceLevel conformanceLevel)
        {
            dirty = true;
            doc.Version = 14;
        }
    }

    public class PdfLoadedPageCollection
    {
        readonly PdfLoadedDocument owner;
        readonly List<PdfLoadedPage> pages = new List<PdfLoadedPage>();
        internal PdfLoadedPageCollection(PdfLoadedDocument owner) { this.owner = owner; }

        public int Count => owner.doc.PageCount;

        public PdfLoadedPage this[int index]
        {
            get
            {
                if (index < 0 || index >= Count) throw new ArgumentOutOfRangeException(nameof(index));
                while (pages.Count <= index) pages.Add(new PdfLoadedPage(owner, pages.Count));
                return pages[index];
            }
        }

        /// <summary>Adds an empty page of the last page's size at the end.</summary>
        public PdfLoadedPage Add()
        {
            Sharp.PdfPage last = owner.doc.Pages[Count - 1], page = owner.doc.AddPage();
            page.Width = last.Width;
            page.Height = last.Height;
            owner.dirty = true;
            return this[Count - 1];
        }
    }
}
