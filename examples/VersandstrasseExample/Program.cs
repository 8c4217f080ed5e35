using System;
using System.IO;
using Versandstrasse;

// Runs the Versandstrasse's Prepare_PDF on a PDF file (as sbsourcedok) with the parameters that the database
// holds for the document, and writes the resulting PDF. Usage: in.pdf connectionstring dokumentid out.pdf
class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 4)
        {
            Console.Error.WriteLine("usage: VersandstrasseExample.exe in.pdf connectionstring dokumentid out.pdf");
            return 2;
        }
        clsVersandstrasse vs = new clsVersandstrasse();
        string startuppath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
        string pdf = vs.Prepare_PDF(args[2], Path.GetTempPath(), args[1], "", "", startuppath,
            sbsourcedok: Convert.ToBase64String(File.ReadAllBytes(args[0])));
        if (pdf == "" || !vs.SaveBase64ToFile(pdf, args[3]))
        {
            Console.Error.WriteLine("Prepare_PDF failed");
            return 1;
        }
        Console.WriteLine(args[3]);
        return 0;
    }
}
