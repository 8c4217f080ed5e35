/*
 * Integration tests for a class that prepares PDFs for dispatch: it merges PDFs, evens out page
 * counts, stamps images on chosen pages, and runs a dispatch script that splits documents, copies
 * parts and replaces text. Inputs are small PDFs built in memory with PdfSharpCore and passed
 * around as base64. Results are read back with PdfPig to count pages and images and to inspect
 * text and filled paths. The Prepare_PDF tests first write a document row and its type's parameter
 * row into a database, so they need a reachable database.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Database;
using Model;
using PdfSharpCore.Drawing;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using Versandstrasse;
using Xunit;

namespace Program.Tests
{
    public class VersandstrasseTests
    {
        /// <summary>
        /// The environment variable overrides the default connection string, which points to a
        /// database on the local host.
        /// </summary>
        static readonly string Cs = Environment.GetEnvironmentVariable("ONDOC_CONNECTIONSTRING")
            ?? "Host=127.0.0.1;Username=ondoc;Password=ondoc;Database=ondoc";
        /// <summary>
        /// The output directory without its trailing separator; Prepare_PDF receives it, and
        /// Data/brief.docx is read from it.
        /// </summary>
        static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
        /// <summary>
        /// xUnit creates a new class instance per test, so each test gets its own object.
        /// </summary>
        readonly clsVersandstrasse vs = new clsVersandstrasse();

        // PdfSharpCore keeps the first font resolver: the stand-in's (fonts from /usr/share/fonts) before Pdf() draws.
        static VersandstrasseTests() => new Syncfusion.Pdf.Graphics.PdfTrueTypeFont(new Font("Futura", 8));

        /// <summary>A PDF (base64) with a page per text, made with PdfSharpCore.</summary>
        static string Pdf(params string[] texts)
        {
            // Each text goes on its own page in 12 pt at (72, 100) from the top left. The document
            // is saved with closeStream false, so the stream can still be read for the base64
            // result.
            PdfSharpCore.Pdf.PdfDocument doc = new PdfSharpCore.Pdf.PdfDocument();
            foreach (string t in texts)
                using (XGraphics g = XGraphics.FromPdfPage(doc.AddPage()))
                    g.DrawString(t, new XFont("DejaVu Sans", 12), XBrushes.Black, 72, 100, XStringFormats.TopLeft);
            MemoryStream ms = new MemoryStream();
            doc.Save(ms, false);
            return Convert.ToBase64String(ms.ToArray());
        }

        static PdfDocument Open(string b64) => PdfDocument.Open(Convert.FromBase64String(b64));
        static int PageCount(string b64) { using (PdfDocument d = Open(b64)) return d.NumberOfPages; }
        static Stream Mem(string b64) => new MemoryStream(Convert.FromBase64String(b64));
        /// <summary>
        /// Spaces are stripped so that checks do not depend on how word gaps are extracted; "Frau
        /// Beispiel" is therefore compared as "FrauBeispiel".
        /// </summary>
        static string Text(Page p) => new string(p.Text.Where(c => c != ' ').ToArray());

        static void Sql(string sql, params object[] values)
        {
            DB db = new DB(Cs);
            for (int i = 0; i < values.Length; i++) db.add_parameter("@p" + i, values[i]);
            db.Get_Tabledata(sql, false);
        }

        /// <summary>A document of type typ (with its Word file) and the Versandstrasse parameters of typ.</summary>
        static void Dokument(string id, int typ, byte[] word, string pages, string vscript)
        {
            // Deleting before inserting lets a rerun leave one row per id and one parameter row
            // per type. "@p3 <> '0'" makes the second column false only when pages is "0"; the
            // numbers 10, 20, 15 and 30 are fixed for every test.
            Sql("delete from dokument where dokumentid = @p0; insert into dokument values (@p0, @p1, @p2);" +
                "delete from versandstrasse_parameter where dokumenttypnr = @p1;" +
                "insert into versandstrasse_parameter values (@p1, @p3 <> '0', false, 10, 20, 15, 30, @p3, @p4)", id, typ, word, pages, vscript);
        }

        /// <summary>
        /// Wraps Prepare_PDF with the temp directory, the test connection string and the output
        /// directory; only the id, the source PDF, the serienbrief and the couvert flag vary
        /// between tests.
        /// </summary>
        string Prepare(string id, string source, serienbrief sb = null, bool couvert = false) =>
            vs.Prepare_PDF(id, Path.GetTempPath(), Cs, "", "", Dir, null, sb, source, couvert);

        [Fact]
        public void SaveBase64ToFile_WritesTheBytes_FalseOnBadInput()
        {
            string f = Path.GetTempFileName();
            Assert.True(vs.SaveBase64ToFile(Convert.ToBase64String(new byte[] { 1, 2, 3 }), f));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(f));
            // A string that is not valid base64 makes the call return false.
            Assert.False(vs.SaveBase64ToFile("kein base64!", f));
        }

        [Fact]
        public void save_stapel_MergesPdfs_TooLarge_EmptyOnFailure()
        {
            Stream[] streams = { Mem(Pdf("a", "b")), Mem(Pdf("c")) };
            // Pages 2 + 1 give 3 when the size limit cannot be reached; the same streams, passed
            // by ref again, with a limit of 1000 return the message instead of a PDF.
            Assert.Equal(3, PageCount(vs.save_stapel(ref streams, int.MaxValue)));
            Assert.Equal("File too large", vs.save_stapel(ref streams, 1000));
            Stream[] bad = { new MemoryStream(new byte[] { 1, 2 }) };
            // A two-byte stream that is not a PDF yields an empty string.
            Assert.Equal("", vs.save_stapel(ref bad, int.MaxValue));
        }

        [Fact]
        public void check_pdf_pages_MakesOddPageCountEven()
        {
            // Three pages are padded to four, and an even count of two stays as it is.
            Assert.Equal(4, PageCount(vs.check_pdf_pages(Pdf("1", "2", "3"))));
            Assert.Equal(2, PageCount(vs.check_pdf_pages(Pdf("1", "2"))));
        }

        [Fact]
        public void Prepare_PDF_LogoOnNamedPages_EvenCount_UnknownDocumentEmpty()
        {
            // Pages "1;3" put one image on pages 1 and 3; the three-page input is padded to four,
            // and the fourth page has no image.
            Dokument("vs-logo", 9201, new byte[0], "1;3", "");
            using (PdfDocument d = Open(Prepare("vs-logo", Pdf("eins", "zwei", "drei"))))
                Assert.Equal(new[] { 1, 0, 1, 0 }, d.GetPages().Select(p => p.GetImages().Count()));
            // An id with no dokument row returns an empty string.
            Assert.Equal("", Prepare("vs-unbekannt", ""));
        }

        [Fact]
        public void Prepare_PDF_Versandscript_SplitCopiesTextReplaceCouvert()
        {
            Dokument("vs-script", 9202, new byte[0], "0", "");
            // The script belongs to type 9203 and is selected through the serienbrief's
            // dokumenttypnr, while the document itself uses type 9202 with pages "0".
            Dokument("vs-script-typ", 9203, new byte[0], "1",
                "<versandscript><Split_Doc>TRENNEN</Split_Doc><PartCopies>1:3</PartCopies><dokuments>" +
                "<vsdokument><TextReplaces><TextReplace><TextToReplace>Herr Muster</TextToReplace><NewText>Frau Beispiel</NewText>" +
                "</TextReplace></TextReplaces></vsdokument><vsdokument /><vsdokument /></dokuments></versandscript>");
            string pdf = Prepare("vs-script", Pdf("Herr Muster TRENNEN", "Beilage A", "Beilage B"), new serienbrief { dokumenttypnr = 9203 }, true);
            using (PdfDocument d = Open(pdf))
            {
                // split page (text replaced) + blank, pages 2-3, the split page copied (text as it was) + blank
                Page[] p = d.GetPages().ToArray();
                Assert.Equal(6, p.Length);
                // Every part's first page, at indices 0, 2 and 4, has one image, and the padding
                // pages have none.
                Assert.Equal(new[] { 1, 0, 1, 0, 1, 0 }, p.Select(x => x.GetImages().Count()));
                Assert.Contains("FrauBeispiel", Text(p[0]));
                Assert.Contains("BeilageA", Text(p[2]));
                Assert.DoesNotContain("FrauBeispiel", Text(p[4]));
                // Gathers each filled path's colour as RGB values from 0 to 1 together with its
                // bounding box, so (1, 1, 1) is white.
                var filled = p[0].Paths.Where(x => x.IsFilled).Select(x => (x.FillColor.ToRGBValues(), x.GetBoundingRectangle().Value)).ToList();
                Word[] old = p[0].GetWords().Where(w => w.Text == "Herr" || w.Text == "Muster").ToArray();
                Assert.Equal(2, old.Length); // painted over, as the original does: covered by a white rectangle
                foreach (Word w in old)
                    Assert.Contains(filled, f => f.Item1 == (1, 1, 1) && f.Value.Left <= w.BoundingBox.Left + 0.5 && f.Value.Right >= w.BoundingBox.Right - 0.5
                        && f.Value.Bottom <= w.BoundingBox.Bottom + 0.5 && f.Value.Top >= w.BoundingBox.Top - 0.5);
                // A fill whose blue channel is larger than its red channel.
                Assert.Contains(filled, f => f.Item1.Item3 > f.Item1.Item1); // the light blue envelope window
            }

            // Split at the second page: the first document up to the split page, the second one the rest.
            Dokument("vs-split-typ", 9205, new byte[0], "0",
                "<versandscript><Split_Doc>TRENNEN</Split_Doc><dokuments><vsdokument /><vsdokument /></dokuments></versandscript>");
            string split = Prepare("vs-script", Pdf("eins", "zwei TRENNEN", "drei", "vier"), new serienbrief { dokumenttypnr = 9205 });
            // Counting "%PDF-" headers in the raw bytes shows that exactly one document came back,
            // not several joined together.
            Assert.Single(Regex.Matches(Encoding.ASCII.GetString(Convert.FromBase64String(split)), "%PDF-")); // one PDF, the merged one as PDF/A
            using (PdfDocument d = Open(split))
                Assert.Equal(new[] { "eins", "zwei", "drei", "vier" }, d.GetPages().Select(p => Text(p).Substring(0, 4)));
        }

        [Fact]
        public void Prepare_PDF_FromStoredWordDocument()
        {
            // With "All" pages and an empty source, the content must come from the stored Word
            // file.
            Dokument("vs-brief", 9204, File.ReadAllBytes(Path.Combine(Dir, "Data", "brief.docx")), "All", "");
            using (PdfDocument d = Open(Prepare("vs-brief", "")))
            {
                Assert.Equal(0, d.NumberOfPages % 2);
                Assert.Contains("VersandstrasseTestbrief4711", Text(d.GetPage(1)));
                Assert.Single(d.GetPage(1).GetImages());
            }
        }

        [Fact]
        public void DrawText_ImageOnBackColour_Turned()
        {
            // The bitmap is 80 by 20 at angle 0. The bottom-right pixel keeps the yellow
            // background, and any pixel with brightness below 0.3 shows that the text was drawn.
            using (Bitmap b = (Bitmap)vs.DrawText(Color.Black, Color.Yellow, "DejaVu Sans", 12, "Hallo", 80, 20, "", "", 0, 0))
            {
                Assert.Equal(new Size(80, 20), b.Size);
                Assert.Equal(Color.Yellow.ToArgb(), b.GetPixel(79, 19).ToArgb());
                Assert.Contains(Enumerable.Range(0, 80 * 20), i => b.GetPixel(i % 80, i / 80).GetBrightness() < 0.3);
            }
            // An angle of 90 swaps the size to 20 by 80, so pixel indices are mapped with a width
            // of 20.
            using (Bitmap b = (Bitmap)vs.DrawText(Color.Black, Color.Yellow, "DejaVu Sans", 12, "Hallo", 80, 20, "", "", 0, 90))
            {
                Assert.Equal(new Size(20, 80), b.Size);
                Assert.Contains(Enumerable.Range(0, 80 * 20), i => b.GetPixel(i % 20, i / 20).GetBrightness() < 0.3);
            }
        }
    }
}
