/*
 * Checks the C# scripting layer. Script replaces &&name&& variables, with Connectionstring and
 * OnDocAPIKey taken from its constructor, and reports through ErrorCode, Error and result. It can
 * also load a DLL named on a //Name: line. NewScript splits its text at //ScriptPart lines and
 * feeds each part's value to the next as &&ReturnValue&&, reading //debug and //Scriptvariable:
 * directives along the way.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using OnDocScript;
using Xunit;

namespace Program.Tests
{
    public class OnDocScriptTests
    {
        static string Lines(params string[] lines) => string.Join(Environment.NewLine, lines);

        [Fact]
        public void RunScript_ReplacesVariablesAndBothDefaults()
        {
            // Constructor order is connection string, API key, script; the script is a quoted
            // string expression, and its value becomes result.
            Script s = new Script("Host=db", "KEY-1", "\"&&Name&&|&&Connectionstring&&|&&OnDocAPIKey&&\"");
            s.AddVariable("Name", "Anna");
            s.RunScript();
            Assert.Equal(0, s.ErrorCode);
            Assert.Equal("Anna|Host=db|KEY-1", s.result);
        }

        [Fact]
        public void RunScript_NameLineLoadsDllForScript()
        {
            string dll = typeof(OnDocScriptGraphQL.OnDocScriptGraphQL).Assembly.Location;
            // The //Name line gives a name and a DLL path separated by ";", and the next line uses
            // a type from that DLL; resultstring adds nothing, so the result is just "loaded".
            Script s = new Script(Lines("//Name:OnDocScriptGraphQL;" + dll,
                "new OnDocScriptGraphQL.OnDocScriptGraphQL().resultstring + \"loaded\""));
            s.RunScript();
            Assert.Equal(0, s.ErrorCode);
            Assert.Equal("loaded", s.result);
        }

        [Fact]
        public void ExecuteScript_CompileErrorGivesMinus2_MissingDllGives400()
        {
            Script bad = new Script("int x = ;");
            bad.ExecuteScript();
            // -2 marks a compile error, with the compiler's diagnostic code in Error.
            Assert.Equal(-2, bad.ErrorCode);
            Assert.Contains("CS1525", bad.Error);

            Script nodll = new Script(Lines("//Name:Nothing;does_not_exist.dll", "1"));
            nodll.ExecuteScript();
            // A DLL path that does not exist gives 400 instead.
            Assert.Equal(400, nodll.ErrorCode);

            // The configured imports (System.IO) apply; a script without a final expression gives "".
            Script statements = new Script("var name = Path.GetFileName(\"a/b.txt\");");
            statements.ExecuteScript();
            Assert.Equal(0, statements.ErrorCode);
            Assert.Equal("", statements.result);
        }

        [Fact]
        public void Execute_GoesOnFromLastState()
        {
            // Execute keeps the script state between calls: the declaration yields null, and the
            // next call still sees carried, giving 40 + 2 = 42.
            Assert.Null(Script.Execute("var carried = 40;", null));
            Assert.Equal(42, Script.Execute("carried + 2", null));
        }

        [Fact]
        public async Task NewScript_PartsJoinedByReturnValue_WithScriptvariableAndDebugLog()
        {
            string temp = Path.Combine(Path.GetTempPath(), "ondoc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(temp);
            // Factor is 3, so the first part gives 5 * 3 + 1 = 16; the second part gets 16 as
            // ReturnValue and returns 32. //debug logs the substituted text "16 * 2" to
            // scriptdebug.log under TempPath.
            NewScript ns = new NewScript(Lines("//debug", "//Scriptvariable:Factor;3",
                "int a = 5 * &&Factor&&;", "a + 1", "//ScriptPart", "&&ReturnValue&& * 2"));
            ns.AddVariable("TempPath", temp);
            await ns.Execute();
            Assert.Equal("", ns.errormessage);
            Assert.Equal("32", ns.get_scriptresult());
            Assert.Contains("16 * 2", File.ReadAllText(Path.Combine(temp, "scriptdebug.log")));

            // A part of statements only goes on to the next part; the configured imports (System.IO) apply.
            NewScript statements = new NewScript(Lines("var name = Path.GetFileName(\"a/b.txt\");", "//ScriptPart", "name + \"!\""));
            await statements.Execute();
            Assert.Equal("", statements.errormessage);
            Assert.Equal("b.txt!", statements.get_scriptresult());
        }

        [Fact]
        public async Task NewScript_FailingPartGivesErrormessage()
        {
            // This two-argument constructor takes the connection string, then the script; the
            // compile error text names the unknown identifier.
            NewScript ns = new NewScript("Host=db", Lines("int a = 1;", "a + undefinedName"));
            await ns.Execute();
            Assert.Contains("undefinedName", ns.errormessage);
        }
    }
}
