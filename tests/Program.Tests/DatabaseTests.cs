/*
 * Checks database access against a live database whose connection string comes from the
 * ONDOC_CONNECTIONSTRING variable or a local default. Sql and Dokument seed rows through
 * positional @p parameters. The tests then read the data back in two ways: through the stored
 * procedure that returns dispatch parameters, and through the Word-to-PDF conversion of a stored
 * document.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Database;
using OnDocOffice;
using UglyToad.PdfPig;
using Xunit;

namespace Program.Tests
{
    public class DatabaseTests
    {
        /// <summary>
        /// Read once for the class; every DB instance the tests open uses it.
        /// </summary>
        static readonly string Cs = Environment.GetEnvironmentVariable("ONDOC_CONNECTIONSTRING")
            ?? "Host=127.0.0.1;Username=ondoc;Password=ondoc;Database=ondoc";

        static void Sql(string sql, params object[] values)
        {
            DB db = new DB(Cs);
            db.clear_parameter();
            for (int i = 0; i < values.Length; i++) db.add_parameter("@p" + i, values[i]);
            db.Get_Tabledata(sql, false);
        }

        /// <summary>
        /// Deletes first so that reruns don't collide on the same dokumentid; the insert relies on
        /// the table's column order of id, type and Word bytes.
        /// </summary>
        static void Dokument(string id, int typ, byte[] word) =>
            Sql("delete from dokument where dokumentid = @p0; insert into dokument values (@p0, @p1, @p2)", id, typ, word);

        [Fact]
        public void Get_Tabledata_ParametersOfTheDocumentsType_OrOfDoktyp()
        {
            Dokument("dbtest-param", 9101, new byte[0]);
            Sql("delete from versandstrasse_parameter where dokumenttypnr in (9101, 9102);" +
                "insert into versandstrasse_parameter values (9101, true, false, 10, 20, 30, 40, '1;3', '')," +
                "(9102, false, true, 1, 2, 3, 4, 'All', '<versandscript />')");

            DB db = new DB(Cs);
            db.clear_parameter();
            db.add_parameter("@dokumentid", "dbtest-param");
            db.Get_Tabledata("ondoc_get_versandstrasse_parameter", true);
            // Single fails the test unless exactly one row comes back.
            DataRow r = db.dsdaten.Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { true, false, 10, 20, 30, 40, "1;3", "" }, r.ItemArray);

            // @dokumentid stays bound because there is no clear_parameter call; adding @doktyp
            // 9102 must still make the procedure return the 9102 row.
            db.add_parameter("@doktyp", "9102");
            db.Get_Tabledata("ondoc_get_versandstrasse_parameter", true);
            r = db.dsdaten.Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { false, true, 1, 2, 3, 4, "All", "<versandscript />" }, r.ItemArray);
        }

        [Fact]
        public void word_to_pdf_ConvertsStoredWordDocument_UnknownGivesEmpty()
        {
            Dokument("dbtest-brief", 9101, File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "brief.docx")));
            string temp = Path.Combine(Path.GetTempPath(), "ondoc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(temp);
            try
            {
                OfficeToPDF ofp = new OfficeToPDF();
                string pdf = ofp.word_to_pdf("dbtest-brief", Cs, temp);
                // word_to_pdf returns the PDF as Base64; the text of its pages must hold the
                // sentence from the .docx.
                using (PdfDocument doc = PdfDocument.Open(Convert.FromBase64String(pdf)))
                    Assert.Contains("Versandstrasse Testbrief 4711", string.Concat(doc.GetPages().Select(p => p.Text)));

                // An id with no stored document gives an empty string rather than an exception.
                Assert.Equal("", ofp.word_to_pdf("dbtest-unbekannt", Cs, temp));
            }
            finally { Directory.Delete(temp, true); }
        }
    }
}
