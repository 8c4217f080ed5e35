/*
 * Checks the GraphQL script support against a server at the URI in ONDOC_GRAPHQL_URI that serves
 * three partners. rungraphql takes script lines (URI, QUERY, QUERYResult) plus a partner number
 * that replaces &&Partnernr&&, and it leaves its outcome in resultdatatable or resultstring.
 * Script.RunGraphQL posts a query directly. NewScript runs a GraphQL part that writes
 * jsonresult.xml into the folder named by the TempPath variable, and it reports problems through
 * errormessage.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using OnDocScript;
using Xunit;

namespace Program.Tests
{
    // Run against the GraphQL stand-in (stubs/GraphQLServer) that run-tests.sh starts at ONDOC_GRAPHQL_URI.
    public class GraphQLTests
    {
        static readonly string Uri = Environment.GetEnvironmentVariable("ONDOC_GRAPHQL_URI");
        static string Lines(params string[] lines) => string.Join(Environment.NewLine, lines);

        [Fact]
        public async Task Rungraphql_ListGivesRowPerPartner_ToXmlHoldsRows()
        {
            var ql = new OnDocScriptGraphQL.OnDocScriptGraphQL();
            // In QUERYResult, "field@Alias" renames the column: partnernr keeps its name, while
            // name and vorname become Name and Vorname.
            await ql.rungraphql(Lines("&OnDocGraphQL", "Type:GraphQL", "URI=" + Uri,
                "QUERY={ partners { partnernr name vorname } }", "QUERYResult=partnernr,name@Name,vorname@Vorname"), "");
            DataTable dt = ql.resultdatatable;
            Assert.Equal(new[] { "partnernr", "Name", "Vorname" }, dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // Rows keep the server's order, and the partner numbers arrive as strings.
            Assert.Equal(new[] { "Muster", "Meier", "Keller" }, dt.Rows.Cast<DataRow>().Select(r => (string)r["Name"]));
            Assert.Equal(new[] { "1001", "1002", "1003" }, dt.Rows.Cast<DataRow>().Select(r => (string)r["partnernr"]));
            Assert.Equal("Peter", dt.Rows[2]["Vorname"]);

            DataSet ds = new DataSet();
            ds.Tables.Add(dt.Copy());
            // ToXml writes one element per column, named by its alias, for example
            // <Name>Meier</Name>.
            string xml = ql.ToXml(ds);
            Assert.Contains("<Name>Meier</Name>", xml);
            Assert.Contains("<Vorname>Hans</Vorname>", xml);
        }

        [Fact]
        public async Task Rungraphql_SingleStringGivesFirstValue_PartnernrReplaced()
        {
            var ql = new OnDocScriptGraphQL.OnDocScriptGraphQL();
            // &&Partnernr&& is replaced by the second argument, so this query asks for partner
            // 1002.
            await ql.rungraphql(Lines("URI=" + Uri, "QUERY={ partner(partnernr: &&Partnernr&&) { name } }",
                "QUERYResult=SingleString:name"), "1002");
            // SingleString:name puts the first value into resultstring and leaves the table with
            // no rows.
            Assert.Equal("Meier", ql.resultstring);
            Assert.Equal(0, ql.resultdatatable.Rows.Count);

            // A second query on the same instance: its own result only.
            await ql.rungraphql(Lines("URI=" + Uri, "QUERY={ partner(partnernr: &&Partnernr&&) { name } }",
                "QUERYResult=SingleString:name"), "1003");
            Assert.Equal("Keller", ql.resultstring);

            // An endpoint that answers with an error status: its status as the error.
            var error = await Assert.ThrowsAsync<HttpRequestException>(() => ql.rungraphql(Lines("URI=" + Uri + "x",
                "QUERY={ partners { name } }", "QUERYResult=name"), ""));
            Assert.Equal("Fehler: NotFound", error.Message);
        }

        [Fact]
        public async Task RunGraphQL_PostsToEndpoint_ThrowsWhereNothingListens()
        {
            // Only has to finish without throwing against the running endpoint.
            await new Script().RunGraphQL(Uri, "{ partners { name } }");

            // Port 0 lets the OS pick a free port; stopping the listener at once leaves a port
            // where nothing listens, so the post must fail.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            await Assert.ThrowsAnyAsync<Exception>(() => new Script().RunGraphQL("http://127.0.0.1:" + port + "/graphql", "{ partners { name } }"));
        }

        [Fact]
        public async Task NewScript_GraphQLPartWritesJsonresultXml_TempPathMissingOrAbsent()
        {
            string script = Lines("Type:GraphQL", "URI=" + Uri, "QUERY={ partners { partnernr name } }", "QUERYResult=partnernr@Nr,name@Name");
            string temp = Path.Combine(Path.GetTempPath(), "ondoc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(temp);
            // Execute reports failures through errormessage instead of throwing; an empty string
            // means success.
            NewScript ns = new NewScript(script);
            ns.AddVariable("TempPath", temp);
            await ns.Execute();
            Assert.Equal("", ns.errormessage);
            DataSet ds = new DataSet();
            // The rows land in jsonresult.xml under TempPath, with columns named by the aliases Nr
            // and Name.
            ds.ReadXml(Path.Combine(temp, "jsonresult.xml"));
            Assert.Equal(new[] { "Nr", "Name" }, ds.Tables[0].Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new[] { "Muster", "Meier", "Keller" }, ds.Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["Name"]));

            // The URI from a variable.
            NewScript placeholder = new NewScript(script.Replace(Uri, "&&GraphQLURI&&"));
            // The &&GraphQLURI&& placeholder is filled from this variable before the request is
            // sent, so the run succeeds just like the literal URI.
            placeholder.AddVariable("TempPath", temp);
            placeholder.AddVariable("GraphQLURI", Uri);
            await placeholder.Execute();
            Assert.Equal("", placeholder.errormessage);

            // With no TempPath variable the part stops with a message that names the variable.
            NewScript none = new NewScript(script);
            await none.Execute();
            Assert.Equal("Temporärer Pfad TempPath wurde nicht angegeben", none.errormessage);

            // A TempPath that names no existing folder gives a message quoting the path.
            NewScript absent = new NewScript(script);
            absent.AddVariable("TempPath", temp + "-absent");
            await absent.Execute();
            Assert.Equal("Temporärer Pfad '" + temp + "-absent' ist nicht vorhanden.", absent.errormessage);
        }
    }
}
