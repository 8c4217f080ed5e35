// Stand-in for the OnDoc GraphQL API: a small GraphQL server on 127.0.0.1 at the port given on the command line
// (GraphQLServer.exe <port>), answering POST /graphql {"query": ...} about the partners in partners.json beside it.
// The query work is done by GraphQL.NET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using GraphQL;
using GraphQL.NewtonsoftJson;
using GraphQL.Transport;
using GraphQL.Types;
using Newtonsoft.Json;

namespace GraphQLServer
{
    public class Partner
    {
        public int partnernr { get; set; }
        public string name { get; set; }
        public string vorname { get; set; }
        public string strasse { get; set; }
        public string plz { get; set; }
        public string ort { get; set; }
    }

    [GraphQLMetadata("Query")]
    public class Query
    {
        public static List<Partner> daten = new List<Partner>();

        public Partner partner(int partnernr) => daten.FirstOrDefault(p => p.partnernr == partnernr);

        public List<Partner> partners() => daten;
    }

    class Program
    {
        const string sdl = @"
type Partner { partnernr: Int! name: String vorname: String strasse: String plz: String ort: String }
type Query { partner(partnernr: Int!): Partner partners: [Partner] }";

        static void Main(string[] args)
        {
            Query.daten = JsonConvert.DeserializeObject<List<Partner>>(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "partners.json")));
            ISchema schema = Schema.For(sdl, b => b.Types.Include<Query>());
            GraphQLSerializer serializer = new GraphQLSerializer();
            DocumentExecuter executer = new DocumentExecuter();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("GraphQL stand-in: http://127.0.0.1:" + args[0] + "/graphql");
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try
                {
                    if (ctx.Request.HttpMethod != "POST" || ctx.Request.Url.AbsolutePath.TrimEnd('/') != "/graphql")
                    {
                        ctx.Response.StatusCode = 404;
                        continue;
                    }
                    GraphQLRequest request = serializer.Deserialize<GraphQLRequest>(new StreamReader(ctx.Request.InputStream).ReadToEnd());
                    ExecutionResult result = executer.ExecuteAsync(o =>
                    {
                        o.Schema = schema;
                        o.Query = request.Query;
                        o.OperationName = request.OperationName;
                        o.Variables = request.Variables;
                    }).GetAwaiter().GetResult();
                    ctx.Response.ContentType = "application/json";
                    serializer.WriteAsync(ctx.Response.OutputStream, result).GetAwaiter().GetResult();
                }
                catch (Exception ex)
                {
                    ctx.Response.StatusCode = 400;
                    Console.Error.WriteLine(ex.Message);
                }
                finally
                {
                    ctx.Response.Close();
                }
            }
        }
    }
}
