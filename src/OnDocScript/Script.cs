/*
 * Runs C# script text through the Roslyn scripting API after textual preprocessing.
 * NewScript.Execute drops //Scriptvariable and //debug lines and splits the script at
 * //ScriptPart. For each part it replaces &&Name&& placeholders with variables and Defaults and
 * collects //Name: imports. It then either runs the part as C# or, when the part contains
 * Type:GraphQL, calls the OnDocScriptGraphQL client and writes the flattened answer as DataSet XML
 * into the TempPath folder. C# parts share one ScriptState, so later parts see earlier
 * declarations. Script evaluates a whole script in a single pass, reports through ErrorCode and
 * Error, and has helpers that post a GraphQL query as JSON.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.CodeAnalysis.Scripting;
using Microsoft.CodeAnalysis.CSharp.Scripting;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data;
using System.IO;
using OnDocScriptGraphQL;


namespace OnDocScript
{

    /// <summary>
    /// A placeholder name paired with its replacement text; every &amp;&amp;Variable&amp;&amp; in a
    /// script becomes RepaceText. NewScript.Execute also reads a variable named TEMPPATH, in any
    /// letter case, as the folder for its output files.
    /// </summary>
    public class ScriptVars
    {
        public string Variable = "";
        public string RepaceText = "";
        public ScriptVars(string variable, string replacetext)
        {
            Variable = variable;
            RepaceText = replacetext;
        }
    }

    /// <summary>
    /// ImportName is added to the script's namespace imports; when DllName is not empty, that file
    /// is loaded with Assembly.LoadFrom and added as a reference.
    /// </summary>
    public class Imports
    {
        public string ImportName = "";
        public string DllName = "";
        public Imports(string importname, string dllname)
        {
            ImportName = importname;
            DllName = dllname;
        }
    }

    /// <summary>
    /// A name/value placeholder, substituted after the script variables; the constructors register
    /// Connectionstring and OnDocAPIKey here.
    /// </summary>
    public class Defaults
    {
        public string Name = "";
        public string Value = "";
        public Defaults(string name, string value)
        {
            Name = name;
            Value = value;
        }


    }

    /// <summary>
    /// Multi-part script runner: Result holds the last C# part's return value as text, and
    /// errormessage holds the message of the failure that stopped the run.
    /// </summary>
    public class NewScript
    {
        public string[] scripts { get; set; }
        public string InputScript { get; set; }
        public string Result { get; set; } = "";
        public string errormessage { get; set; } = "";
        /// <summary>
        /// Carried from one C# part to the next so a later part can use the variables and return
        /// value of earlier ones; stays null until the first C# part has run.
        /// </summary>
        public ScriptState<object> state = null;
        public List<ScriptVars> vars = new List<ScriptVars>();
        public List<Imports> Imports = new List<Imports>();

        public List<Defaults> Defaults = new List<Defaults>();

        /// <summary>
        /// Trace text collected while debug is on and written to scriptdebug.log in the TEMPPATH
        /// folder at the end of Execute.
        /// </summary>
        public string debugstring = "";
        public bool debug = false;
        private bool JSONRes = false;
        private object GraphQLReturn { get; set; }

        /// <summary>
        /// Flat list of key/value pairs gathered by ParseJson in document order; it is cleared
        /// before each GraphQL part is parsed.
        /// </summary>
        private List<resultdata> QLRESULTS = new List<resultdata>();
        public class resultdata
        {
            public string name { get; set; }
            public string value { get; set; }
            public resultdata(string name, string value)
            {
                this.name = name;
                this.value = value;
            }

        }

        /// <summary>
        /// columnname is the JSON key that is matched, and columntitle is the DataTable header;
        /// they come from a QUERYResult entry "key@Title", or from a plain "key" used for both.
        /// </summary>
        public class TableColumns
        {
            public string columnname { get; set; }
            public string columntitle { get; set; }
            public TableColumns(string columnname, string columntitle)
            {
                this.columnname = columnname;
                this.columntitle = columntitle;
            }
        }

        /// <summary>
        /// Raw text after QUERYResult= from the latest GraphQL part; ParseJson and the row builder
        /// test keys against it as a substring.
        /// </summary>
        private string qlqueryresult = "";
        private List<string> graphqlres = new List<string>();

        public NewScript()
        {
            SetImports();
        }

        public NewScript(string inputscript)
        {
            InputScript = inputscript;
            SetImports();
        }

        /// <summary>
        /// Each constructor that takes a connection string registers it as the Connectionstring
        /// default, so scripts can write &amp;&amp;Connectionstring&amp;&amp;.
        /// </summary>
        public NewScript(string connectionstring, string inputscript)
        {
            Defaults.Add(new Defaults("Connectionstring", connectionstring));
            InputScript = inputscript;
            SetImports();
        }

        public NewScript(string connectionstring, string ondocapikey, string inputscript)
        {
            Defaults.Add(new Defaults("Connectionstring", connectionstring));
            Defaults.Add(new Defaults("OnDocAPIKey", ondocapikey));
            InputScript = inputscript;
            SetImports();
        }

        /// <summary>
        /// Appends the five standard imports; the two with a DLL name are loaded from that file
        /// when options are built. Each call appends another five entries.
        /// </summary>
        public void SetImports()
        {
            Imports.Add(new Imports("System", ""));
            Imports.Add(new Imports("System.Data", ""));
            Imports.Add(new Imports("System.IO", ""));
            Imports.Add(new Imports("System.Net.Http", "System.Net.Http.dll"));
            Imports.Add(new Imports("Newtonsoft.Json", "Newtonsoft.Json.dll"));
        }

        public void AddVariable(string name, string value)
        {
            vars.Add(new ScriptVars(name, value));
        }

        /// <summary>
        /// Splits on the whole delimiter string and keeps empty entries, so "a//ScriptPartb" gives
        /// ["a","b"] and a leading delimiter gives an empty first element.
        /// </summary>
        private string[] StringSplit(string StringToSplit, string Delimitator)
        {
            return StringToSplit.Split(new string[] { Delimitator }, StringSplitOptions.None);
        }

        /// <summary>
        /// Walks the token depth-first. For each object property whose key occurs anywhere in
        /// qlqueryresult, it records the key and the value's text: a nested object or array is
        /// recorded as its full JSON and is then still descended into. Scalars inside arrays are
        /// never recorded. The string returned is always empty; the output goes into QLRESULTS.
        /// </summary>
        private string ParseJson(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    foreach (var item in (JObject)token)
                    {
                        if (qlqueryresult.Contains(item.Key))
                        {
                            QLRESULTS.Add(new resultdata(item.Key.ToString(), item.Value.ToString() ));
                        }
                        ParseJson(item.Value);
                    }
                    break;
                case JTokenType.Array:
                    foreach (var item in token)
                    {
                        ParseJson(item);
                    }
                    break;
            }

            return "";
        }

        /// <summary>
        /// Preprocesses InputScript, then runs its parts in order. The first failure stores its
        /// message in errormessage and ends the run.
        /// </summary>
        public async Task Execute()
        {
            // Read before the script's own //Scriptvariable lines are parsed, so only variables
            // added before Execute decide where the debug log goes.
            string temporärpfad = "";
            foreach (ScriptVars v in vars)
            {
                if (v.Variable.ToUpper() == "TEMPPATH")
                {
                    temporärpfad = v.RepaceText;
                }
            }


            try
            {
                // Lines are split on Environment.NewLine, which is "\r\n" on Windows; a script
                // there that uses only "\n" line breaks stays a single line.
                string[] iscriptlines = StringSplit(InputScript, Environment.NewLine);
                InputScript = "";


                foreach (string line in iscriptlines)
                {
                    // A line "//Scriptvariable:Customer;42" adds variable Customer with
                    // replacement "42" and is left out of the script. Text after a second ';' is
                    // ignored. A line with no ';' throws, and the outer catch turns that into
                    // errormessage.
                    if (line.Contains("//Scriptvariable"))
                    {
                        string delimiter = "//Scriptvariable:";
                        string[] words = StringSplit(line, delimiter);
                        string w = words[1].ToString();
                        words = w.Split(';');
                        AddVariable(words[0], words[1]);
                    }
                    else
                    {
                        // Any line containing //debug switches tracing on and is also left out of
                        // the script.
                        if (line.Contains("//debug"))
                        {
                            debug = true;
                        }
                        else
                        { 
                        // The newline is added back, so the rebuilt script keeps its line
                        // structure and ends with a newline.
                        InputScript += line + Environment.NewLine;
                        }
                    }

                }

                string temppath = "";
                InputScript = InputScript.Replace("&OnDocScript", "");

                if (!InputScript.Contains("//ScriptPart"))
                {
                    scripts = new string[1];
                    scripts[0] = InputScript;
                }

                // Stays 0 until the first C# part has run through RunAsync; after that, C# parts
                // continue the stored state.
                int jj = 0;
                // Any text before the first //ScriptPart becomes a part of its own; without the
                // marker, the whole script is a single part.
                scripts = StringSplit(InputScript, "//ScriptPart");

                foreach (string script in scripts)
                {

                    // Substitutions go into this copy, while the length check further down
                    // measures the part before substitution.
                    string iscript = script;
                    string[] scriptlines = StringSplit(iscript, Environment.NewLine);

                    //Import von Funktionen aus DLL
                    foreach (string line in scriptlines)
                    {
                        // A line "//Name:Namespace;File.dll" adds an import. Because Imports is a
                        // field, the import stays for all later parts and later calls.
                        if (line.Contains("//Name:"))
                        {
                            string delimiter = "//Name:";
                            string[] words = StringSplit(line, delimiter);
                            string w = words[1].ToString();
                            words = w.Split(';');
                            Imports.Add(new Imports(words[0], words[1]));
                        }
                    }

                    //Ersetzen von Skriptvariablen
                    foreach (ScriptVars v in vars)
                    {
                        // The TEMPPATH variable's value is also captured here as the folder for
                        // GraphQL output.
                        iscript = iscript.Replace("&&" + v.Variable + "&&", v.RepaceText);
                        if (v.Variable.ToUpper() == "TEMPPATH")
                        {
                            temppath = v.RepaceText;
                        }
                    }

                    //Ersetzen von Standardvariablen
                    foreach (Defaults d in Defaults)
                    {
                        // Defaults are applied after the variables, so a variable whose text
                        // contains &&Connectionstring&& is filled in as well.
                        iscript = iscript.Replace("&&" + d.Name + "&&", d.Value);
                    }

                    //Laden der importiereten DLL's und des Namespaces für Skript
                    var options = ScriptOptions.Default;
                    // Options are rebuilt from ScriptOptions.Default for every part, listing every
                    // collected import name and referencing each import's DLL.
                    string[] imports = new string[Imports.Count];

                    int cntimportdll = 0;
                    int i = 0;
                    foreach (Imports import in Imports)
                    {
                        imports[i] = import.ImportName;
                        if (import.DllName.ToString() != "")
                        {
                            options = options.AddReferences(System.Reflection.Assembly.LoadFrom(import.DllName));
                        }
                        i++;
                    }
                    options = options.AddImports(imports);
                    options.WithImports(imports);


                    // Parts of at most 10 characters are skipped, such as the empty part before a
                    // leading //ScriptPart or a part holding only a line break.
                    if (script.Length > 10)
                    { 
                            // A GraphQL part needs TEMPPATH set to an existing folder. Otherwise
                            // the message is stored and Execute returns, so no later part runs.
                            if (iscript.Contains("Type:GraphQL"))
                            {
                                if (temppath== "")
                                {
                                    errormessage = "Temporärer Pfad TempPath wurde nicht angegeben";
                                    return;
                                }

                                if (!Directory.Exists(temppath))
                                {
                                    errormessage = "Temporärer Pfad '" + temppath + "' ist nicht vorhanden.";
                                    return;
                                }



                                int i2 = 0;
                                string uri = "";
                                string query = "";

                                string[] graphlines = StringSplit(iscript, Environment.NewLine);


                                // The part's first line is skipped because of the i2 counter. A
                                // URI= line gives the endpoint, a QUERYResult= line gives the
                                // column list, and all other lines are joined without line breaks
                                // into the query. QUERY= and Type:GraphQL are stripped from the
                                // query, and variables are substituted into it again.
                                foreach (string line in graphlines)
                                {
                                    if (i2 > 0)
                                    {
                                        if (line.Contains("URI="))
                                        {
                                            uri = line.Replace("URI=", "");
                                        }
                                        else
                                        if (line.Contains("QUERYResult="))
                                        {
                                            qlqueryresult = line.Replace("QUERYResult=", "");
                                        }
                                        else
                                        {
                                            query += line;
                                        }
                                    }

                                    query = query.Replace("QUERY=", "");
                                    query = query.Replace("Type:GraphQL", "");

                                    foreach (ScriptVars v in vars)
                                    {
                                        query = query.Replace("&&" + v.Variable + "&&", v.RepaceText);
                                    }
                                    i2++;
                                }

                                if (debug)
                                {
                                    debugstring += Environment.NewLine + "Graphql:" + Environment.NewLine + uri + Environment.NewLine + query + Environment.NewLine;
                                }

                                OnDocScriptGraphQL.OnDocScriptGraphQL ql = new OnDocScriptGraphQL.OnDocScriptGraphQL();
                                try
                                {
                                    // The JSON response is read afterwards from
                                    // ql.qldata.jsonstring; an exception here stores its message
                                    // and ends Execute.
                                    await ql.run(uri, query);
                                }
                                catch (Exception ex)
                                {
                                    errormessage = ex.Message;
                                    return;
                                }

                                // The column list is split on commas: "name,id@Number" gives
                                // columns "name" and "Number", the second filled from key id.
                                // Spaces stay part of the names.
                                string[] cols = qlqueryresult.Split(',');
                                List<TableColumns> columns = new List<TableColumns>();
                                DataTable dt = new DataTable();
                                foreach (string col in cols)
                                {
                                    string[] column = col.Split('@');
                                    if (column.Length > 1)
                                    {
                                        columns.Add(new TableColumns(column[0], column[1]));
                                    }
                                    else
                                    {
                                        columns.Add(new TableColumns(column[0], column[0]));
                                    }
                                    if (debug)
                                    {
                                        debugstring += "Result-Columns Name:" + column[0] + " /" + (column.Length > 1 ? column[1] : column[0]) + Environment.NewLine;
                                    }
                                }

                                foreach (TableColumns t in columns)
                                {
                                    dt.Columns.Add(t.columntitle);
                                }


                                // The whole response must parse as a JSON object; otherwise the
                                // exception reaches the outer catch.
                                dynamic data = JObject.Parse(ql.qldata.jsonstring);

                                if (debug)
                                {
                                    debugstring += data.ToString() + Environment.NewLine;
                                }

                                // Rows are built from QLRESULTS in order. Each occurrence of the
                                // first column's key closes the current row and starts a new one,
                                // and other keys fill the current row. Example: name=A, id=1,
                                // name=B, id=2 gives rows (A,1) and (B,2).
                                QLRESULTS.Clear();
                                ParseJson(data);

                                string firstcol = cols[0];
                                int i5 = 0;
                                DataRow dr = dt.NewRow();
                                foreach (resultdata item in QLRESULTS)
                                {
                                    if (qlqueryresult.Contains(item.name))
                                    {
                                        if (item.name == columns[0].columnname)
                                        {
                                            // i5 prevents an empty row from being added before the
                                            // first matched value; keys met before the first
                                            // first-column key land in the first row.
                                            if (i5 > 0)
                                            {
                                                dt.Rows.Add(dr);
                                                dr = dt.NewRow();
                                            }
                                            dr[columns[0].columntitle] = item.value.ToString();
                                        }
                                        else
                                        {
                                            foreach (TableColumns col in columns)
                                            {
                                                if (col.columnname == item.name)
                                                {
                                                    dr[col.columntitle] = item.value;
                                                }
                                            }
                                        }
                                        i5++;
                                    }
                                }
                                // The last row is added after the loop, so even with no matches
                                // the table holds one empty row.
                                dt.Rows.Add(dr);
                                dt.AcceptChanges();

                                DataSet ds2 = new DataSet();
                                ds2.Tables.Add(dt.Copy());

                                // Written as jsonresult.xml inside temppath, replacing the file
                                // from any earlier GraphQL part.
                                ds2.WriteXml(temppath + "\\jsonresult.xml");

                                ds2 = null;
                                dt = null;

                                ql = null;

                                // With a single part the run ends here. With several parts the
                                // loop moves on to the next part.
                                if (scripts.Length == 1)
                                {
                                    //If Simple Script Execute Return Type JSON-String
                                    return;
                                }
                            }
                        else
                         {

                            if (jj == 0)
                            {
                                try
                                {
                                    if (debug)
                                    {
                                        debugstring += "RunAdync: " + iscript + Environment.NewLine;
                                    }
                                    // The first C# part starts a new state; Convert.ToString turns
                                    // a null return value into "".
                                    state = CSharpScript.RunAsync(iscript, options).Result;
                                    jj = 1;
                                    Result = Convert.ToString(state.ReturnValue);
                                }
                                catch (Exception ex)
                                {
                                    debugstring += "Error GraphQL:" + ex.Message + Environment.NewLine;
                                    errormessage = ex.Message;
                                    return;
                                }
                            }
                            else
                            {
                                try
                                {
                                    try
                                    {
                                        // &&ReturnValue&& becomes the previous part's return
                                        // value. If that value is null, ToString throws, and the
                                        // empty catch leaves the placeholder in place.
                                        iscript = iscript.Replace("&&ReturnValue&&", state.ReturnValue.ToString());

                                    }
                                    catch { }
                                    if (debug)
                                    {
                                        debugstring += "ContinueWithAsync: " + iscript + Environment.NewLine;
                                    }
                                    // Continuing the state keeps the declarations of earlier
                                    // parts; options are passed again with the imports collected
                                    // so far.
                                    state = state.ContinueWithAsync(iscript, options).Result;
                                    Result = Convert.ToString(state.ReturnValue);

                                }
                                catch (Exception ex)
                                {
                                    debugstring += "Error Script:" + ex.Message + Environment.NewLine;
                                    errormessage = ex.Message;
                                    return;
                                }

                            }


                        }

                    }

                }


            }
            catch (Exception ex)
            {
                // Catches failures from preprocessing, JSON parsing and file writing, which also
                // ends the run.
                debugstring += "Error Execute:" + ex.Message + Environment.NewLine;
                errormessage = ex.Message;

            }

            if (debug)
            {
                // Reached only when the loop finishes or the outer catch runs, because every early
                // return above skips it. With no TEMPPATH variable the path becomes
                // "\scriptdebug.log".
                File.WriteAllText(temporärpfad + "\\scriptdebug.log", debugstring);

            }

        }

        /// <summary>
        /// Returns the text of the last C# part's return value, or "" before any C# part has run.
        /// </summary>
        public string get_scriptresult()
        {
            return Result;
        }

    }

    /// <summary>
    /// Evaluates its whole script in one pass, without //ScriptPart or //Scriptvariable handling.
    /// The outcome goes to result, ErrorCode and Error.
    /// </summary>
    public class Script
    {
        public object result;
        public string script = "";
        /// <summary>
        /// Static, so it is shared by every caller of Execute in the process; each call continues
        /// from the previous call's state.
        /// </summary>
        static ScriptState<object> scriptState;
        public List<ScriptVars> vars = new List<ScriptVars>();
        public List<Imports> Imports = new List<Imports>();

        public List<Defaults> Defaults = new List<Defaults>();

        public string resultas = "JSON";

        /// <summary>
        /// 0 means success, -2 means evaluation failed, and 400 means preparation failed;
        /// CallGraphQLAsync1 also sets 1 when the response is not JSON.
        /// </summary>
        public int ErrorCode = 0;
        public string Error = "";

        /// <summary>
        /// One client per Script instance, used only by CallGraphQLAsync1.
        /// </summary>
        readonly HttpClient _httpClient = new HttpClient();


        public Script()
        {
            SetImports();
        }

        public Script(string inputscript)
        {
            SetImports();
            script = inputscript;


        }

        public Script(string connectionstring, string inputscript)
        {
            Defaults.Add(new Defaults("Connectionstring", connectionstring));
            SetImports();


            script = inputscript;
        }

        public Script(string connectionstring, string ondocapikey, string inputscript)
        {
            Defaults.Add(new Defaults("Connectionstring", connectionstring));
            Defaults.Add(new Defaults("OnDocAPIKey", ondocapikey));
            script = inputscript;
            SetImports();
        }

        /// <summary>
        /// The same five standard imports as NewScript; each call appends them again.
        /// </summary>
        public void SetImports()
        {
            Imports.Add(new Imports("System", ""));
            Imports.Add(new Imports("System.Data", ""));
            Imports.Add(new Imports("System.IO", ""));
            Imports.Add(new Imports("System.Net.Http", "System.Net.Http.dll"));
            Imports.Add(new Imports("Newtonsoft.Json", "Newtonsoft.Json.dll"));
        }

        public void AddVariable(string name, string value)
        {
            vars.Add(new ScriptVars(name, value));
        }

        private string[] StringSplit(string StringToSplit, string Delimitator)
        {
            return StringToSplit.Split(new string[] { Delimitator }, StringSplitOptions.None);
        }

        /// <summary>
        /// Collects //Name: imports from the script's lines, then hands over to ExecuteScript.
        /// </summary>
        public void RunScript()
        {

            string[] scriptlines = StringSplit(script, Environment.NewLine);

            //Import von Funktionen aus DLL
            foreach (string line in scriptlines)
            {
                if (line.Contains("//Name:"))
                {
                    string delimiter = "//Name:";
                    string[] words = StringSplit(line, delimiter);
                    string w = words[1].ToString();
                    words = w.Split(';');
                    Imports.Add(new Imports(words[0], words[1]));
                }
            }

            ExecuteScript();
        }

        /// <summary>
        /// Collects imports, substitutes placeholders into the script field, builds options and
        /// evaluates the whole text once.
        /// </summary>
        public void ExecuteScript()
        {
            try
            { 

                string[] scriptlines = StringSplit(script, Environment.NewLine);

                //Import von Funktionen aus DLL
                foreach (string line in scriptlines)
                {
                    if (line.Contains("//Name:"))
                    {
                        string delimiter = "//Name:";
                        string[] words = StringSplit(line, delimiter);
                        string w = words[1].ToString();
                        words = w.Split(';');
                        Imports.Add(new Imports(words[0], words[1]));
                    }
                }

                //Ersetzen von Skriptvariablen
                foreach (ScriptVars v in vars)
                {
                    // The field itself is overwritten, so after one run the placeholders are gone
                    // and a later run sees the substituted text.
                    script = script.Replace("&&" + v.Variable + "&&", v.RepaceText);
                }

                //Ersetzen von Standardvariablen
                foreach (Defaults d in Defaults)
                {
                    script = script.Replace("&&" + d.Name + "&&", d.Value);
                }

                //Laden der importiereten DLL's und des Namespaces für Skript
                var options = ScriptOptions.Default;
                

                string[] imports = new string[Imports.Count];

                int cntimportdll = 0;
                int i = 0;
                foreach (Imports import in Imports)
                {
                    imports[i] = import.ImportName;
                    if (import.DllName.ToString() != "")
                    {
                        options = options.AddReferences(System.Reflection.Assembly.LoadFrom(import.DllName));
                    }
                    i++;
                }
                options = options.AddImports(imports);
                options.WithImports(imports);


                try
               {
                    // EvaluateAsync yields the value of the script's final expression; .Result
                    // blocks until it finishes, and a failure here gives ErrorCode -2.
                    System.Threading.Tasks.Task<object> tt = CSharpScript.EvaluateAsync(script, options);
                    ErrorCode = 0;
                    Error = "";
                    result = "";
                    result = Convert.ToString(tt.Result);

                }
                catch (Exception ex)
                {
                    ErrorCode = -2;
                    Error = ex.Message;
                    result = "";
                }

            }

            catch (Exception ex)
            {
                // Used when something before evaluation throws, such as a //Name: line with no ';'
                // or a DLL that cannot be loaded; result keeps its previous value.
                ErrorCode = 400;
                Error = ex.Message;
            }

        }



        /// <summary>
        /// The first call runs the code with RunAsync, and later calls continue the shared state.
        /// It returns null when the return value is null or its text is empty, so a script ending
        /// in "" returns null.
        /// </summary>
        public static object Execute(string code, object scriptOptions)
        {
            scriptState = scriptState == null ? CSharpScript.RunAsync(code).Result : scriptState.ContinueWithAsync(code).Result;
            return scriptState.ReturnValue != null && !string.IsNullOrEmpty(scriptState.ReturnValue.ToString()) ? scriptState.ReturnValue : null;
        }

        /// <summary>
        /// Posts the query through CallGraphQLAsync; new Uri throws UriFormatException for a
        /// malformed address.
        /// </summary>
        public async Task RunGraphQL(string uri, string query)
        {
            string qlresult = "";

            qlresult = await CallGraphQLAsync(new Uri(uri), HttpMethod.Post, query, null);

        }

        /// <summary>
        /// Sends {"query": ...} as UTF-8 JSON through a new HttpClient that is disposed after the
        /// call.
        /// </summary>
        private async Task<string> CallGraphQLAsync(Uri endpoint, HttpMethod method, string query, object variables)
        {


            string url = endpoint.ToString();
            string qur = query;
            var requestBody = new
            {
                query = query
            };

            var jsonContent = JsonConvert.SerializeObject(requestBody);

            using (HttpClient client = new HttpClient())
            {
                // Create the request content
                var content = new StringContent(jsonContent, Encoding.UTF8, "application/json");

                var cts = new System.Threading.CancellationTokenSource();
                // After 3 seconds the token cancels the request, and PostAsync then throws instead
                // of returning.
                cts.CancelAfter(3000); // 3 Sekunden Timeout

                // Send the POST request
                var response = await client.PostAsync(url, content, cts.Token);

                // Check if the request was successful
                if (response.IsSuccessStatusCode)
                {
                    // Process the response
                    var result = await response.Content.ReadAsStringAsync();

                    return result;
                }
                else
                {
                    // A failed status gives text such as "Fehler: NotFound"; on success the raw
                    // response body is returned.
                    return "Fehler: " + response.StatusCode;
                }
                
            }
        }



        /// <summary>
        /// Sends the query and variables with the given HTTP method and asks for a JSON response. A
        /// JSON reply is stored in result and returned with ErrorCode 0. Any other content type
        /// clears result, sets ErrorCode 1 and returns "1", and an exception returns "".
        /// </summary>
        private async Task<string> CallGraphQLAsync1(Uri endpoint, HttpMethod method, string query, object variables)
        {
            // Prepare the content
            var content = new StringContent(SerializeGraphQLCall(query, variables), Encoding.UTF8, "application/json");

            var httpRequestMessage = new HttpRequestMessage
            {
                Method = method,
                Content = content,
                RequestUri = endpoint
            };



            try
            {
                httpRequestMessage.Headers.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            }

            catch (Exception e)
            {
                string errormsg = e.Message;
            }


            try
            {
                using (HttpResponseMessage response = await _httpClient.SendAsync(httpRequestMessage).ConfigureAwait(true))
                {

                    if (response?.Content.Headers.ContentType?.MediaType == "application/json")
                    {
                        var responseString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        result = responseString;
                        Error = "";
                        ErrorCode = 0;
                        return responseString;
                    }
                    else
                    {


                        result = "";

                        Error = ""; ErrorCode = 1;
                        return ErrorCode.ToString();
                    }
                }


            }
            catch (Exception e)
            {
                string errormsg = e.Message;
                return "";
            }
        }



        /// <summary>
        /// Serializes the anonymous object with Newtonsoft defaults, so null variables are still
        /// written: query "{a}" with no variables gives {"query":"{a}","variables":null}.
        /// </summary>
        private string SerializeGraphQLCall(string query, object variables)
        {
            var sb = new StringBuilder();
            var sw = new StringWriter(sb);
            var js = new JsonSerializer();
            js.Serialize(sw, new
            {
                query = query,
                variables = variables
            });

            return sb.ToString();
        }

    }
}
