/*
 * Runs a script file, passing an optional TempPath, and prints its error (exit 1) or its result
 * (exit 0).
 */
using System;
using System.IO;
using OnDocScript;

namespace OnDocScriptExample
{
    // Runs a script file through NewScript and prints its result: OnDocScriptExample.exe <script file> [TempPath]
    class Program
    {
        static int Main(string[] args)
        {
            // Line endings are first unified to \n, then turned into the platform's newline, so
            // mixed files read alike.
            NewScript script = new NewScript(File.ReadAllText(args[0]).Replace("\r\n", "\n").Replace("\n", Environment.NewLine));
            if (args.Length > 1)
            {
                script.AddVariable("TempPath", args[1]);
            }
            script.Execute().Wait();
            if (script.errormessage != "")
            {
                Console.WriteLine(script.errormessage);
                return 1;
            }
            Console.WriteLine(script.get_scriptresult());
            return 0;
        }
    }
}
