using System;
using System.Diagnostics;
using System.IO;
using Database;

namespace OnDocOffice
{
    /// <summary>Wandelt Word-Dokumente von OnDoc mit LibreOffice in PDF.</summary>
    public class OfficeToPDF
    {
        /// <summary>Liest die Word-Datei des Dokuments aus der Datenbank, wandelt sie in tempdir in PDF und gibt das PDF als Base64 zurück; "" bei einem Fehler.</summary>
        public string word_to_pdf(string dokumentid, string connectionstring, string tempdir)
        {
            try
            {
                DB db = new DB(connectionstring);
                db.clear_parameter();
                db.add_parameter("@dokumentid", dokumentid);
                db.Get_Tabledata("ondoc_get_dokument", true);
                byte[] word = (byte[])db.dsdaten.Tables[0].Rows[0]["dokument"];

                string wordfile = Path.Combine(tempdir, dokumentid + ".docx");
                string pdffile = Path.ChangeExtension(wordfile, ".pdf");
                File.WriteAllBytes(wordfile, word);
                File.Delete(pdffile);

                // Ein eigenes Profil je tempdir, damit gleichzeitige Umwandlungen sich nicht stören.
                string profil = new Uri(Path.Combine(Path.GetFullPath(tempdir), "lo_profil")).AbsoluteUri;
                ProcessStartInfo psi = new ProcessStartInfo("soffice", "-env:UserInstallation=" + profil + " --headless --convert-to pdf --outdir \"" + tempdir + "\" \"" + wordfile + "\"");
                psi.UseShellExecute = false;
                using (Process p = Process.Start(psi)) p.WaitForExit();

                return Convert.ToBase64String(File.ReadAllBytes(pdffile));
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
