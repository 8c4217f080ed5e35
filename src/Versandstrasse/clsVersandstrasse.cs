/*
 * Prepares base64-encoded PDFs for dispatch. Prepare_PDF gets the source PDF from the caller or
 * from an Office conversion, then reads per-document settings from the database, either as a
 * versandscript XML or as plain logo fields. It can split the PDF at a marker text or copy parts,
 * then stamps logos, an envelope-window box and replacement text on each part. Each part is padded
 * to an even page count, and with several parts the results are merged and converted to PDF/A-1b.
 * Smaller helpers merge stream batches under a size limit, pad single PDFs and render or rotate
 * text bitmaps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Syncfusion.Pdf.Parsing;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Graphics.Fonts;
using System.Net;
using System.Drawing;
using OnDocOffice;
using Database;
using System.Data.SqlClient;
using Syncfusion.Licensing;
using System.Xml.Serialization;
using System.Linq;
using Model;


namespace Versandstrasse
{
    public class clsVersandstrasse
    {

        /// <summary>
        /// Decodes the base64 text and writes the bytes to filename, replacing any existing file;
        /// invalid base64 or any I/O error is swallowed and reported as false.
        /// </summary>
        public bool SaveBase64ToFile(string Base64String, string filename)
        {
            try
            {

                File.WriteAllBytes(filename, Convert.FromBase64String(Base64String));

                return true;
            }
            catch
            {
                return false;
            }
        }

      

        /// <summary>
        /// Merges the streams in array order into one new PDF and returns it as base64. The limit
        /// applies to the raw PDF byte count, not the base64 length: with MaxSize 1000000, a
        /// 1200000-byte merge returns the text "File too large". Any exception returns an empty
        /// string, so callers must tell three kinds of result apart.
        /// </summary>
        public string save_stapel(ref Stream[] streams, int MaxSize)
        {
            try
            {
                Lic();
                var newDocument = new Syncfusion.Pdf.PdfDocument();
                PdfDocument.Merge(newDocument, streams);

                MemoryStream mem = new MemoryStream();
                newDocument.Save(mem);
                int size = mem.ToArray().Length;
                byte[] result = mem.ToArray();

                if (size > MaxSize)
                {
                    return "File too large";
                }
                else
                {

                    return Convert.ToBase64String(result);
                }
            }
            catch
            {
                return "";
            }


        }


        /// <summary>
        /// Registers the library licence key; save_stapel and Prepare_PDF call it before any PDF
        /// work.
        /// </summary>
        public void Lic()
        {

            string key = "YOUR_SYNCFUSION_LICENSE_KEY";
            SyncfusionLicenseProvider.RegisterLicense(key);

        }

        private List<PdfLoadedDocument> loadedDocuments = new List<PdfLoadedDocument>();
          /// <summary>
          /// Has an empty body, so the writelog calls in Prepare_PDF record nothing.
          /// </summary>
          public void writelog(string inhalt)
        {     
           
        }


        /// <summary>
        /// Pads a base64 PDF to an even page count by appending one blank page, e.g. 3 pages become
        /// 4, and returns the result as base64. Decoding and loading happen outside the try, so bad
        /// input throws to the caller; only a failed save returns an empty string.
        /// </summary>
        public string check_pdf_pages(string dokument)
        {
           
            MemoryStream ms = new MemoryStream(Convert.FromBase64String(dokument));

            PdfLoadedDocument loaded = new PdfLoadedDocument(ms);

            if (loaded.Pages.Count % 2 != 0)
            {

                Add_EmptyPage(ref loaded);

            }

            MemoryStream msout = new MemoryStream();
          
            string newdoc = "";

            try
            {

                loaded.Save(msout);
                byte[] bt = msout.ToArray();
                newdoc = Convert.ToBase64String(bt);

                return newdoc;
            }
            catch
            {
                newdoc = "";

                return newdoc;
            }
            finally
            {
                ms = null;
                loaded = null;
                msout = null;

            }



        }


        /// <summary>
        /// Logo settings read from the first database row in Prepare_PDF; they are used only when
        /// no versandscript XML is stored, to build the single fallback part.
        /// </summary>
        bool logo = false, color = false;
        int left = 0, top = 0, height = 0, width = 0;
        string pages = "";
        string xml = "";
         /// <summary>
         /// Copied from the Prepare_PDF arguments on every call; Add_Logo receives them as
         /// parameters instead of reading these fields.
         /// </summary>
         string resturi = "";
         string apikey = "";

   
        /// <summary>
        /// Returns the final base64 PDF, or an empty string if any step throws. Either sbsourcedok
        /// supplies the ready PDF or dokumentid is converted from Office format. sb only adds the
        /// document type to the database query. couvertpos draws the envelope-window box on page
        /// one of every part.
        /// </summary>
        public string Prepare_PDF(string dokumentid, string tempdir, string connectionstring, string resturi, string apikey, string startuppath, versandscript vs = null, serienbrief sb = null, string sbsourcedok = "", bool couvertpos = false)
        {

            try
            {

                Lic();
                 this.resturi = resturi;
                this.apikey = apikey;

                clsdok doc = new Model.clsdok("", "", "", "");

                writelog("Start");
               
                // A non-empty sbsourcedok skips the Office conversion completely, so dokumentid
                // then serves only as the database lookup key.
                if (sbsourcedok != "")
                {
                   
                    doc.dokument = sbsourcedok;
                }
                else {
                    OfficeToPDF ofp = new OnDocOffice.OfficeToPDF();
                    doc.dokument = ofp.word_to_pdf(dokumentid, connectionstring, tempdir);


                }

                writelog("Nach OfficeToPDF");



                // The stored procedure always gets @dokumentid; @doktyp is added only when a
                // serienbrief is passed, taken from its dokumenttypnr.
                DB db = new DB(connectionstring);
                db.clear_parameter();
                db.add_parameter("@dokumentid", dokumentid);

                if (sb != null)

                {

                    db.add_parameter("@doktyp", sb.dokumenttypnr.ToString());
                }

                db.Get_Tabledata("ondoc_get_versandstrasse_parameter", true);




                versandscript vscript = new versandscript();

                // Only row 0 of the first table is read; an empty result throws and ends in the
                // outer catch, which returns an empty string.
                logo = Convert.ToBoolean(db.dsdaten.Tables[0].Rows[0]["logo"]);
                color = Convert.ToBoolean(db.dsdaten.Tables[0].Rows[0]["logocolor"]);
                top = Convert.ToInt32(db.dsdaten.Tables[0].Rows[0]["logotop"]);
                left = Convert.ToInt32(db.dsdaten.Tables[0].Rows[0]["logoleft"]);
                height = Convert.ToInt32(db.dsdaten.Tables[0].Rows[0]["logoheight"]);
                width = Convert.ToInt32(db.dsdaten.Tables[0].Rows[0]["logowidth"]);
                pages = db.dsdaten.Tables[0].Rows[0]["pages"].ToString();
                xml = db.dsdaten.Tables[0].Rows[0]["vscript"].ToString();

                // A stored XML script defines the list of parts and their settings; the logo
                // columns read above then only feed the fallback branch.
                if (xml != "")
                {

                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(versandscript));
                   

                    using (StringReader reader = new StringReader(xml))
                    {
                        // Call the Deserialize method to restore the object's state.
                        vscript = (versandscript)xmlSerializer.Deserialize(reader);
                    }

                    foreach (vsdokument id in vscript.dokuments)
                    {

                    }


                    // Splitting runs before copying, because split_doc fills parts 1 and 2 that a
                    // PartCopies pair may then copy, e.g. "1:3" gives part 3 the first half of the
                    // split.
                    if (vscript.Split_Doc != "")
                    {
                        writelog("Split");
                        split_doc(ref vscript, doc.dokument);


                    }

                    if (vscript.PartCopies != "")
                    {
                        writelog("Copies");
                        create_copies(ref vscript, doc.dokument);
                    }


                }
                else
                {

                    // Without a script there is exactly one part: the whole source PDF with the
                    // database logo settings.
                    vsdokument vd = new vsdokument();
                    vd.LogoTop = top;
                    vd.LogoLeft = left;
                    vd.LogoHeigth = height;
                    vd.LogoWidth = width;
                    vd.LogoColor = color;
                    vd.Logo = logo;
                    vd.LogoOnPages = pages;
                    vd.sourcedokument = doc.dokument;

                    vscript.dokuments.Add(vd);


                }

                // Each part goes through logo, envelope box, text replacement and padding, in that
                // order. The blank padding page is added last, so it never receives a logo or
                // replaced text, even with LogoOnPages "All".
                foreach (vsdokument vdok in vscript.dokuments)
                {

                    MemoryStream ms = new MemoryStream(Convert.FromBase64String(vdok.sourcedokument));



                    PdfLoadedDocument loaded = new PdfLoadedDocument(ms);

                    if (vdok.Logo == true)
                    {

                        Add_Logo(ref loaded, vdok.LogoColor, vdok.LogoLeft, vdok.LogoTop, vdok.LogoWidth, vdok.LogoHeigth, vdok.LogoOnPages, resturi, apikey, startuppath);
                    }

                    if (couvertpos == true)
                    {
                       
                        drawcouvert(ref loaded);
                    }

                    // Entries whose TextToReplace is blank or whitespace are skipped, since
                    // searching for them would match nothing useful.
                    if (vdok.TextReplaces.Count > 0)
                    {

                        foreach (TextReplace tr in vdok.TextReplaces)
                        {
                            if (tr.TextToReplace.Trim() != "")
                            {

                                Replace_Text(ref loaded, tr.TextToReplace, tr.NewText, tr.Fontname, tr.Fontsize, startuppath);
                            }


                        }




                    }




                    // Padding gives each part an even page count, so after merging every part
                    // after the first starts on an odd page: parts of 3 and 2 pages become 4 and
                    // 2, and the second begins at page 5.
                    if (loaded.Pages.Count % 2 != 0)
                    {

                        Add_EmptyPage(ref loaded);

                    }

                    MemoryStream msout = new MemoryStream();
                    // A failed save is only logged and leaves this part's pdfdokument at its
                    // previous value, so processing continues with the next part.
                    try
                    {

                        loaded.Save(msout);
                        byte[] bt = msout.ToArray();
                        vdok.pdfdokument = Convert.ToBase64String(bt);

                    }
                    catch (Exception ex)
                    {

                        writelog(ex.Message);
                    }

                }

                // Several parts are merged in list order, reloaded and converted to PDF/A-1b, and
                // the result is stored both in FinalDoc and in doc.dokument.
                if (vscript.dokuments.Count > 1)
                {
                    int i = 0;
                    Stream[] streams = new Stream[vscript.dokuments.Count];

                    foreach (vsdokument vdok in vscript.dokuments)
                    {
                        MemoryStream ms = new MemoryStream(Convert.FromBase64String(vdok.pdfdokument));
                        streams[i] = ms;
                        i++;
                    }

                    var newDocument = new Syncfusion.Pdf.PdfDocument();
                    PdfDocument.Merge(newDocument, streams);

                    MemoryStream mem = new MemoryStream();
                    string file = tempdir + Guid.NewGuid().ToString() + ".pdf";


                    newDocument.Save(mem);
                    PdfLoadedDocument loaded = new PdfLoadedDocument(mem);
                    loaded.ConvertToPDFA(PdfConformanceLevel.Pdf_A1B);
                    mem = new MemoryStream();
                    loaded.Save(mem);
                    byte[] result = mem.ToArray();

                    doc.dokument = Convert.ToBase64String(result);

                    vscript.FinalDoc = Convert.ToBase64String(result);


                    newDocument.Close();
                    newDocument.Dispose();
                    streams = null;
                    mem = null;


                }
                else {

                    // A single part is returned as saved above, without the PDF/A conversion that
                    // merged output receives.
                    vscript.FinalDoc = vscript.dokuments[0].pdfdokument;


                }


                return vscript.FinalDoc;
            }
            catch (Exception ex)
            {
                writelog("2"+ex.Message);
                return "";
            }




        }


        /// <summary>
        /// Cuts the document after the first page that contains Split_Doc. For a 6-page PDF with
        /// the marker on page index 2, part 1 gets indices 0–2 and part 2 gets 3–5. The script must
        /// already hold at least two parts, because both are written by index. If the marker
        /// appears on several pages, the loop imports another pair of ranges for each one,
        /// appending them to the same two documents.
        /// </summary>
        private void split_doc(ref versandscript vscript, string document)

        {

            // Part 1 first receives the whole document, since the search and page import below
            // read from its sourcedokument.
            vscript.dokuments[0].sourcedokument = document;





            MemoryStream ms = new MemoryStream(Convert.FromBase64String(vscript.dokuments[0].sourcedokument));
            PdfLoadedDocument loaded = new PdfLoadedDocument(ms);
            TextSearchOptions textoption = TextSearchOptions.None;
            Dictionary<int, List<RectangleF>> resultdict = new Dictionary<int, List<RectangleF>>();

            loaded.FindText(vscript.Split_Doc, out resultdict);


            PdfDocument doc1 = new PdfDocument();
            PdfDocument doc2 = new PdfDocument();

            foreach (int page in resultdict.Keys)
            {

                if (resultdict[page].Count > 0)
                {
                    doc1.ImportPageRange(loaded, 0, page);
                    doc2.ImportPageRange(loaded, page + 1, loaded.Pages.Count - 1);



                }


            }

            

            MemoryStream mem1 = new MemoryStream();
            doc1.Save(mem1);
            byte[] result = mem1.ToArray();

            vscript.dokuments[0].sourcedokument = Convert.ToBase64String(result);
            mem1.Close();
            mem1 = null;

            MemoryStream mem2 = new MemoryStream();
            doc2.Save(mem2);
            byte[] result2 = mem2.ToArray();
            vscript.dokuments[1].sourcedokument = Convert.ToBase64String(result2);

            mem2.Close();
            mem2 = null;


        }

        /// <summary>
        /// Applies PartCopies pairs of the form "source:target", numbered from 1: "2:3" copies part
        /// 2's source into part 3. Pairs run left to right, so a later pair can copy a part that an
        /// earlier pair filled. Part 1 is filled from the whole document only if it is still empty,
        /// so a split result is kept.
        /// </summary>
        private void create_copies(ref versandscript vscript, string dokument)

        {

            if (vscript.dokuments[0].sourcedokument == "")
            {

                vscript.dokuments[0].sourcedokument = dokument;
            }





            //Format source:new;source:new  source dokument / new dokument copy of dokument (1-based)

            List<string> split = vscript.PartCopies.Split(';').ToList<string>();

            foreach (string sp in split)
            {

                string[] par = sp.Split(':');

                int source_dokument = Convert.ToInt32(par[0]);
                int new_dokument = Convert.ToInt32(par[1]);

                vscript.dokuments[new_dokument - 1].sourcedokument = vscript.dokuments[source_dokument - 1].sourcedokument;

            }



        }


        /// <summary>
        /// Returns the first used font whose name contains the fixed name in the code, or null if
        /// none does.
        /// </summary>
        private Syncfusion.Pdf.Graphics.Fonts.PdfUsedFont get_font(ref PdfLoadedDocument document)

        {

            Syncfusion.Pdf.Graphics.Fonts.PdfUsedFont[] fonts = document.UsedFonts;

            foreach (Syncfusion.Pdf.Graphics.Fonts.PdfUsedFont font in fonts)
            {

                if (font.Name.Contains("Futura"))
                {

                    return font;
                }
            }


            return null;

        }



        /// <summary>
        /// Same lookup as get_font: the first used font containing the fixed name, or null.
        /// </summary>
        private Syncfusion.Pdf.Graphics.Fonts.PdfUsedFont get_fontname(ref PdfLoadedDocument document)

        {

            Syncfusion.Pdf.Graphics.Fonts.PdfUsedFont[] fonts = document.UsedFonts;

            foreach (Syncfusion.Pdf.Graphics.Fonts.PdfUsedFont font in fonts)
            {

                if (font.Name.Contains("Futura"))
                {

                    return font;
                }
            }


            return null;

        }




        /// <summary>
        /// Covers every hit of texttoreplace on every page with white rectangles and writes newtext
        /// over it. An empty fontname selects the default font at size 8. Otherwise fontsize must
        /// parse as an integer, or Convert.ToInt32 throws.
        /// </summary>
        private void Replace_Text(ref PdfLoadedDocument document, string texttoreplace, string newtext, string fontname, string fontsize, string startuppath)

        {
            PdfLoadedPage page = document.Pages[0] as PdfLoadedPage;

            string fn = "Futura";
            string fs = "8";

            if (fontname != "")
            {

                fn = fontname;
                fs = fontsize;

            }



            //Get the text font details
            Syncfusion.Pdf.Graphics.Fonts.PdfUsedFont f = get_fontname(ref document);


            PdfFont fnt = new PdfTrueTypeFont(new Font(fn, Convert.ToInt32(fs)));


            Dictionary<int, List<RectangleF>> resultdict = new Dictionary<int, List<RectangleF>>();
            document.FindText(texttoreplace, out resultdict);

            List<RectangleF> allbounds1 = new List<RectangleF>();

            int stpos = 0;

            for (int i = 0; i < document.Pages.Count; i++)
            {

                document.FindText(texttoreplace, stpos, out allbounds1);

                page = document.Pages[i] as PdfLoadedPage;


                // Example for a hit at (100,200) of size 50×10: rect2 becomes (95,195) with height
                // 15, so the two white boxes together cover x 95–150 and y 195–210. The new text
                // is drawn at (98,197).
                foreach (RectangleF rect in resultdict[i])
                {
                    RectangleF rect2 = rect;

                    rect2.X = rect2.X - 5;
                    rect2.Y = rect2.Y - 5;
                    rect2.Height = rect2.Height + 5;

                    page.Graphics.DrawRectangle(PdfBrushes.White, rect);
                    page.Graphics.DrawRectangle(PdfBrushes.White, rect2);
                    page.Graphics.DrawString(newtext, fnt, PdfBrushes.Black, rect.X - 2, rect.Y - 3);



                }
            }



        }

        /// <summary>
        /// A colour logo requests image id 4, a monochrome one id 5, both at width and height -1.
        /// </summary>
        private string get_logo(bool color, string resturi, string apikey)
        {


            int imageid = 0;
            if (color == true)
            {

                imageid = 4;
            }
            else
            {


                imageid = 5;
            }



            return get_image(imageid, -1, -1, resturi, apikey);

        }


        /// <summary>
        /// Sends an authenticated GET to the API/GetImageAsBase64 endpoint under resturi and
        /// returns the body text. Any non-200 status or any exception returns an empty string.
        /// </summary>
        private string get_image(int imageid, int width, int height, string resturi, string apikey)
        {

            string uri = resturi + "API/GetImageAsBase64?imageid=" + imageid.ToString() + "&ImageWidth=" + width.ToString() + "&ImageHeight=" + height.ToString();
            HttpWebRequest oReq = WebRequest.Create(uri) as HttpWebRequest;

            oReq.Method = "GET";
            oReq.Headers["Authorization"] = "Bearer " + apikey;

            try
            {
                using (HttpWebResponse objHttpWebResponse = oReq.GetResponse() as HttpWebResponse)
                {

                    if (objHttpWebResponse.StatusCode == HttpStatusCode.OK)
                    {

                        StreamReader objStreamReader = new StreamReader(objHttpWebResponse.GetResponseStream());
                        string result = objStreamReader.ReadToEnd();

                        return result;
                    }
                    else
                    {

                        return "";

                    }
                }
            }
            catch (Exception)
            {

                return "";
            }

        }

        /// <summary>
        /// Draws a light blue 150×70-point box on page one at 120 mm from the left and 58 mm from
        /// the top. These convert to about 340.2 and 164.4 points (1 mm = 72/25.4 pt).
        /// </summary>
        private void drawcouvert(ref PdfLoadedDocument document)
        {

            PdfLoadedPage page = document.Pages[0] as PdfLoadedPage;

            PdfUnitConvertor unitConverter = new PdfUnitConvertor();

            float x = 120;
            float y = 58;

            float x1 = unitConverter.ConvertUnits(x, PdfGraphicsUnit.Millimeter, PdfGraphicsUnit.Point);
            float y1 = unitConverter.ConvertUnits(y, PdfGraphicsUnit.Millimeter, PdfGraphicsUnit.Point);

            RectangleF centerrectangle = new RectangleF(x1, y1, 150, 70);



            PdfSolidBrush brushc = new PdfSolidBrush(Color.LightBlue);

            // Save and Restore limit the transparency and blend mode to this box, so later drawing
            // on the page is unaffected.
            page.Graphics.Save();
            page.Graphics.SetTransparency(1, 1, PdfBlendMode.Darken);


            page.Graphics.DrawRectangle(brushc, centerrectangle);


            page.Graphics.Restore();

        }


        /// <summary>
        /// Loads one of two image files from the images folder under startuppath, chosen by color,
        /// and draws it at (left, top). pages "0" draws nothing, "All" draws on every page, and
        /// otherwise pages is a list separated by ";" and numbered from 1: "1;3" draws on indices 0
        /// and 2. A page number outside the document throws.
        /// </summary>
        private void Add_Logo(ref PdfLoadedDocument document, bool color, int left, int top, int width, int height, string pages, string resturi, string apikey, string startuppath)

        {


            string bilddatei = "";

            bilddatei = startuppath + "\\images\\quavarel_logo_ohne_claim_sw.jpg";

            if (color == true)
            {

                bilddatei = startuppath + "\\images\\quavarel_logo_ohne_claim_4c_c.jpg";
            }

            PdfBitmap image = new PdfBitmap(bilddatei);



            if (pages == "0")
            {




            }
            else
            if (pages == "All")
            {

                for (int i = 0; i < document.Pages.Count; i++)
                {
                    PdfLoadedPage page = document.Pages[i] as PdfLoadedPage;
                    PdfGraphics graphics = page.Graphics;

                    graphics.DrawImage(image, left, top);
                }

            }
            else
            {

                int ergebnisseite = document.Pages.Count;

                string[] ap = pages.Split(';');

                foreach (string apg in ap)
                {

                    int page = Convert.ToInt32(apg) - 1;


                    PdfLoadedPage ldpage = document.Pages[page] as PdfLoadedPage;

                    PdfGraphics graphics = ldpage.Graphics;

                    graphics.DrawImage(image, left, top);

                }

            }




        }


        /// <summary>
        /// Appends one blank page at the end; callers use it to make an odd page count even.
        /// </summary>
        private void Add_EmptyPage(ref PdfLoadedDocument document)

        {


            document.Pages.Add();

        }





        /// <summary>
        /// Renders txt in the given font at the top left of a width×height bitmap filled with
        /// backColor, then rotates it. Because upsizeOk is true, the returned image grows to hold
        /// the rotated canvas, and uncovered corners are white.
        /// </summary>
        public System.Drawing.Image DrawText(Color foreColor, Color backColor, string fontName, int fontSize, string txt, int width, int height, string zusatz, string zusatzfontname, int zusatzfontsize, int rotation)
        {

            System.Drawing.Bitmap canvas = new System.Drawing.Bitmap(width, height);
            System.Drawing.Graphics graphic = System.Drawing.Graphics.FromImage(canvas);
            Font drawFont = new Font(fontName, fontSize);


            PointF drawPoint = new PointF(0f, 0f);

            System.Drawing.SolidBrush foreBrush = new System.Drawing.SolidBrush(foreColor);

            System.Drawing.SolidBrush backBrush = new System.Drawing.SolidBrush(backColor);
            graphic.FillRectangle(backBrush, 0, 0, width, height);
            graphic.DrawString(txt, drawFont, foreBrush, drawPoint);


            return RotateImage(canvas, rotation, true, true, Color.White);



        }




        /// <summary>
        /// Scales the image to fit inside size while keeping its aspect ratio. For 400×200 into
        /// 100×100, the factors are 0.25 and 0.5, the smaller one wins, and the result is 100×50.
        /// </summary>
        private static System.Drawing.Image ResizeImage(System.Drawing.Image imgToResize, System.Drawing.Size size)
        {
            int sourceWidth = imgToResize.Width;
            int sourceHeight = imgToResize.Height;

            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;

            nPercentW = ((float)size.Width / sourceWidth);
            nPercentH = ((float)size.Height / sourceHeight);

            nPercent = Math.Min(nPercentW, nPercentH);

            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);

            System.Drawing.Bitmap b = new System.Drawing.Bitmap(destWidth, destHeight);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            g.Dispose();

            return b;
        }


        /// <summary>
        /// With upsizeOk, the canvas grows to the rotated bounding box. With neither upsizing nor
        /// clipping allowed, the image is shrunk to fit the old size. Otherwise the old size is
        /// kept and the corners are clipped.
        /// </summary>
        public static Bitmap RotateImage(Image inputImage, float angleDegrees, bool upsizeOk,
    bool clipOk, Color backgroundColor)
        {// Test for zero rotation and return a clone of the input image
            if (angleDegrees == 0f)
                return (Bitmap)inputImage.Clone();





            // Set up old and new image dimensions, assuming upsizing not wanted and clipping OK
            int oldWidth = inputImage.Width;
            int oldHeight = inputImage.Height;
            int newWidth = oldWidth;
            int newHeight = oldHeight;
            float scaleFactor = 1f;




            // If upsizing wanted or clipping not OK calculate the size of the resulting bitmap
            if (upsizeOk || !clipOk)
            {
                double angleRadians = angleDegrees * Math.PI / 180d;



                double cos = Math.Abs(Math.Cos(angleRadians));
                double sin = Math.Abs(Math.Sin(angleRadians));
                // For 100×50 rotated 90°, cos rounds to 0 and sin to 1, so the new size is 50×100.
                newWidth = (int)Math.Round(oldWidth * cos + oldHeight * sin);
                newHeight = (int)Math.Round(oldWidth * sin + oldHeight * cos);
            }


            // If upsizing not wanted and clipping not OK need a scaling factor
            if (!upsizeOk && !clipOk)
            {
                // Continuing 100×50 at 90° without upsizing: the factor is min(100/50, 50/100) =
                // 0.5 and the canvas stays 100×50, so the rotated image just fits.
                scaleFactor = Math.Min((float)oldWidth / newWidth, (float)oldHeight / newHeight);
                newWidth = oldWidth;
                newHeight = oldHeight;
            }




            // Create the new bitmap object. If background color is transparent it must be 32-bit, 
            //  otherwise 24-bit is good enough.
            Bitmap newBitmap = new Bitmap(newWidth, newHeight, backgroundColor ==
                    Color.Transparent ? System.Drawing.Imaging.PixelFormat.Format32bppArgb :
                    System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            // Copying the source DPI keeps the output's physical size equal to the input's.
            if (inputImage.HorizontalResolution > 0) newBitmap.SetResolution(inputImage.HorizontalResolution, inputImage.VerticalResolution);




            // Create the Graphics instance
            using (Graphics g = Graphics.FromImage(newBitmap))
            {
                // Set the interpolation mode so we do the minimum work to create the output bitmap
                // choices are System.Drawing.Drawing2D.InterpolationMode:High/Low/Bilinear/Bicubic
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;




                // Fill in the specified background color if necessary
                if (backgroundColor != Color.Transparent) g.Clear(backgroundColor);







                // Set up the built-in transformation matrix to do the rotation and maybe scaling
                g.TranslateTransform(newWidth / 2f, newHeight / 2f);
                if (scaleFactor != 1f) g.ScaleTransform(scaleFactor, scaleFactor);
                g.RotateTransform(angleDegrees);
                g.TranslateTransform(-oldWidth / 2f, -oldHeight / 2f);





                // Draw the result then return it
                g.DrawImage(inputImage, 0, 0);
            }

            return newBitmap;
        }
    }

    /// <summary>
    /// Deserialized from the stored vscript XML. Split_Doc is the marker text for split_doc,
    /// PartCopies holds the pairs for create_copies, and FinalDoc receives the base64 result
    /// returned by Prepare_PDF.
    /// </summary>
    public class versandscript
    {

        public string bezeichnung { get; set; } = "Versandstrassenparaemter";
        public int dokumenttypnr { get; set; } = 0;


        public string Split_Doc { get; set; } = "";
        public string PartCopies { get; set; } = "";

        public string FinalDoc { get; set; } = "";
        public List<vsdokument> dokuments { get; set; } = new List<vsdokument>();

    }


    /// <summary>
    /// Settings and data for one part. By default it has a monochrome logo on page 1 only.
    /// sourcedokument is the base64 input and pdfdokument the processed base64 output.
    /// </summary>
    public class vsdokument
    {

        public bool Logo { get; set; } = true;
        public bool LogoColor { get; set; } = false;

        public int LogoTop { get; set; } = 0;
        public int LogoLeft { get; set; } = 0;

        public int LogoHeigth { get; set; } = 0;

        public int LogoWidth { get; set; } = 0;

        /// <summary>
        /// Uses the Add_Logo format: "0", "All", or page numbers from 1 separated by ";".
        /// </summary>
        public string LogoOnPages { get; set; } = "1";

        public string sourcedokument { get; set; } = "";

        public string pdfdokument { get; set; } = "";

        public List<TextReplace> TextReplaces { get; set; } = new List<TextReplace>();
    }

    /// <summary>
    /// One text replacement for Replace_Text. An empty Fontname selects the default font and size
    /// and ignores Fontsize.
    /// </summary>
    public class TextReplace
    {

        public string TextToReplace { get; set; } = "";
        public string NewText { get; set; } = "";
        public string Fontname { get; set; } = "";
        public string Fontsize { get; set; } = "";
    }
}
