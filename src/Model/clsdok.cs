namespace Model
{
    /// <summary>Ein Dokument von OnDoc; dokument hält seinen Inhalt als Base64 (in der Versandstrasse das PDF).</summary>
    public class clsdok
    {
        public string dokumentid { get; set; } = "";
        public string dokument { get; set; } = "";
        public string dokumentname { get; set; } = "";
        public string extension { get; set; } = "";

        public clsdok(string dokumentid, string dokument, string dokumentname, string extension)
        {
            this.dokumentid = dokumentid;
            this.dokument = dokument;
            this.dokumentname = dokumentname;
            this.extension = extension;
        }
    }

    /// <summary>Ein Serienbrief; sein Dokumenttyp wählt die Versandstrassen-Parameter.</summary>
    public class serienbrief
    {
        public int dokumenttypnr { get; set; } = 0;
    }
}
