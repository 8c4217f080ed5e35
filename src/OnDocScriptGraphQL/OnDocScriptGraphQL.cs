/*
 * Sends a GraphQL query, taken from a script block, to an HTTP endpoint and flattens the JSON
 * answer into a DataTable or into a single string. rungraphql splits the script into URI=,
 * QUERYResult= and query lines and inserts the partner number. It then posts through run and
 * CallGraphQLAsync, which leave the response body in qldata.jsonstring. ParseJson walks that JSON
 * and collects into QLRESULTS each key/value pair whose key occurs in the QUERYResult text.
 * rungraphql then builds rows from those pairs. The fields uri, query, queryresult and QLRESULTS
 * are instance state that rungraphql sets before ParseJson reads them.
 */
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

namespace OnDocScriptGraphQL
{
    public class OnDocScriptGraphQL
    {
        public string rstring { get; set; }

        public string sourcequery { get; set; } = "";
        public DataTable resultdatatable { get; set; } = new DataTable();
        public string resultstring { get; set; } = "";

        string uri = "";
        string query = "";
        string queryresult = "";

        /// <summary>
        /// Holds the raw JSON body of the last successful response; rungraphql reads it after
        /// awaiting run.
        /// </summary>
        public ql qldata = new ql();
        /// <summary>
        /// Filled by ParseJson in document order and cleared by rungraphql before each parse, so
        /// pairs from an earlier call do not carry over.
        /// </summary>
        List<resultdata> QLRESULTS = new List<resultdata>();
            string ParseJson(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    foreach (var child in (JObject)token)
                    {
                        // This is a substring test on the raw QUERYResult text, so the key "name"
                        // also matches when the text holds "lastname". For an object or array
                        // value, the stored value is its JSON text.
                        if (queryresult.Contains(child.Key))
                        {
                            QLRESULTS.Add(new resultdata(child.Key.ToString(), child.Value.ToString()));
                        }
                        // Recursion continues into every value, matched or not, so keys nested at
                        // any depth are collected.
                        ParseJson(child.Value);
                    }
                    break;
                case JTokenType.Array:
                    foreach (var child in (JArray)token)
                    {
                        ParseJson(child);
                    }
                    break;
            }
            return "";
        }

        string[] StringSplit(string StringToSplit, string Delimitator)
        {
            string[] parts = StringToSplit.Split(new[] { Delimitator }, StringSplitOptions.None);
            return parts;
        }
        public async Task rungraphql(string iquery, string partnernr)
        {
            bool singlestring = false;
            query = "";
            iquery = iquery.Replace("&OnDocGraphQL", "");
            // Only Environment.NewLine separates lines, and each line is tested with Contains, so
            // "URI=" anywhere in a line makes that line the endpoint.
            string[] graphlines = StringSplit(iquery, Environment.NewLine);
            foreach (var line in graphlines)
            {
                if (line.Contains("URI="))
                {
                    uri = line.Replace("URI=", "");
                }
                else if (line.Contains("QUERYResult="))
                {
                    queryresult = line.Replace("QUERYResult=", "");
                }
                else
                {
                    // Query lines are joined with no separator, so the GraphQL text must not rely
                    // on line breaks between tokens.
                    query += line;
                }
            }

            // A spec such as "SingleString:name" sets the flag and leaves "name" as the column
            // list.
            if (queryresult.Contains("SingleString"))
            {
                singlestring = true;
                queryresult = queryresult.Replace("SingleString:", "");
            }
            query = query.Replace("QUERY=", "");
            query = query.Replace("Type:GraphQL", "");
            // Every &&Partnernr&& placeholder in the query becomes the given partner number before
            // sending.
            query = query.Replace("&&Partnernr&&", partnernr);
            await run(uri, query);
            var result = qldata.jsonstring;
            var cols = queryresult.Split(',');
            List<TableColumns> columns = new List<TableColumns>();
            DataTable dt = new DataTable();

            // Each comma-separated entry is "key@Title" or just "key". For example, "id@ID,name"
            // gives the columns (id, ID) and (name, name); titles become DataTable column names,
            // and keys are matched against JSON keys.
            foreach (var col in cols)
            {
                var column = col.Split('@');
                if (column.Length > 1)
                {
                    columns.Add(new TableColumns(column[0], column[1]));
                }
                else
                {
                    columns.Add(new TableColumns(column[0], column[0]));
                }
            }
            foreach (var t in columns)
            {
                dt.Columns.Add(t.columntitle);
            }
            // JObject.Parse throws if the body is not a JSON object, for example when it is empty
            // or a top-level array.
            dynamic data = JObject.Parse(result);
            QLRESULTS.Clear();
            ParseJson(data);

            // Counts matched pairs so that only the first pair avoids flushing a row.
            int ii = 0;
            DataRow dr = dt.NewRow();
            resultstring = "";
            foreach (var item in QLRESULTS)
            {

                if (queryresult.Contains(item.name))

                {
                    if (item.name == columns[0].columnname)
                    {
                        if (ii > 0)
                        {
                            dt.Rows.Add(dr);
                            dr = dt.NewRow();
                        }
                        dr[columns[0].columntitle] = item.value.ToString();
                    }
                    else
                    {
                        foreach (var col in columns)
                        {
                            if (col.columnname == item.name)
                            {
                                // A key that appears in several column entries fills each of their
                                // titles; a repeated key within one record overwrites the earlier
                                // value.
                                dr[col.columntitle] = item.value;
                            }
                        }
                    }
                    ii++;
                }
            }
            // The last row is always added, even if empty, so dt has at least one row and, since
            // Split yields at least one entry, at least one column; this keeps dt.Rows[0][0]
            // valid.
            dt.Rows.Add(dr);
            dt.AcceptChanges();
            if (singlestring)
            {
                resultstring = dt.Rows[0][0].ToString();
            }
            else
            {
                // In single-string mode resultdatatable keeps its previous value; otherwise it is
                // replaced by a copy of the new table.
                resultdatatable = dt.Copy();
            }

        }

        public class ql
        {
            public string jsonstring { get; set; }
            public string error { get; set; }
        }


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

        public async Task run(string uri, string query)
        {
            // A failed or timed-out request throws out of here, leaving qldata.jsonstring with its
            // previous content.
            var result = await CallGraphQLAsync(new Uri(uri), HttpMethod.Post, query, null);
           
            qldata.jsonstring = result;
            
        }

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
        private async void Graph2()
        {
        }


        /// <summary>
        /// Serializes the DataSet with XmlSerializer into memory, then decodes the bytes as UTF-8;
        /// StreamWriter writes UTF-8 by default, so the two encodings agree.
        /// </summary>
        public string ToXml(DataSet ds)
        {
            using (var memoryStream = new MemoryStream())
            {
                using (TextWriter streamWriter = new StreamWriter(memoryStream))
                {
                    var xmlSerializer = new XmlSerializer(typeof(DataSet));
                    xmlSerializer.Serialize(streamWriter, ds);
                    streamWriter.Flush();
                    return System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());
                }
            }
        }
       


        private async Task<string> CallGraphQLAsync(Uri endpoint, HttpMethod method, string query, object variables)
        {
            var url = endpoint.ToString();

            // The body becomes {"query": "..."}, the shape GraphQL servers expect for a POST.
            var requestBody = new { query };  // Das GraphQL-Query muss im Objekt eingebunden sein

            // Erstelle den JSON-Inhalt
            var jsonContent = JsonConvert.SerializeObject(requestBody);

            // Erstelle eine HttpClient Instanz (verwenden Sie using, um sicherzustellen, dass der Client sauber entsorgt wird)
            using (HttpClient client = new HttpClient())
            {
                // Konfiguriere die Anfrage
                var content = new StringContent(jsonContent, Encoding.UTF8, "application/json");

                // Timeout-Zeit
                var cts = new CancellationTokenSource();
                // After 3000 ms the token cancels PostAsync, which then throws instead of
                // returning.
                cts.CancelAfter(3000);  // 3 Sekunden Timeout
                var response = await client.PostAsync(url, content, cts.Token);
                // Only 2xx codes yield a body; any other status throws an HttpRequestException
                // carrying the status code.
                if (response.IsSuccessStatusCode)
                {
                    // Falls die Antwort erfolgreich ist, Ergebnis lesen
                    string result = await response.Content.ReadAsStringAsync();
                    qldata.jsonstring = result;
                    return result;
                }
                else
                {
                    // Falls ein Fehler auftritt, den Fehlercode als Ausnahme melden
                    throw new HttpRequestException($"Fehler: {response.StatusCode}");
                }
            }
        }
        /// <summary>
        /// Read jsonstring and convert the data into System.Data.DataSet.
        /// </summary>
        /// <param name="jsonString">The JSON-String.</param>
        /// <param name="mode">Optional XmlReadMode - default = Auto</param>
        /// <returns></returns>
        private static DataSet ReadDataFromJson(string jsonString, XmlReadMode mode = XmlReadMode.Auto)
        {
            //first of convert the json data back to a DataTable
            //(which could be handled multiple Table objects, refer the NewtonSoft documentation).
            jsonString = "{ \"rootNode\": {" + jsonString.Trim().TrimStart('{').TrimEnd('}') + "} }";
            // Wrapping the object's members under "rootNode" gives DeserializeXmlNode a single
            // root element. For example, {"a":1} becomes { "rootNode": {"a":1} }.
            var xd = JsonConvert.DeserializeXmlNode(jsonString);

            DataSet ds = new DataSet();
            //read the result into a DataSet
            ds.ReadXml(new XmlNodeReader(xd), mode);

            return ds;
        }

        private readonly HttpClient _httpClient = new HttpClient();

        private async Task<string> CallGraphQLAsync1(Uri endpoint, HttpMethod method, string query, object variables)
        {
            StringContent requestContent = new StringContent(SerializeGraphQLCall(query, variables), Encoding.UTF8, "application/json");

            HttpRequestMessage message = new HttpRequestMessage { Method = method, Content = requestContent, RequestUri = endpoint };
            try
            {
                message.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            }
            catch (Exception ex)
            {
                string text = ex.Message;
            }

            try
            {
                using (HttpResponseMessage response = await _httpClient.SendAsync(message).ConfigureAwait(true))
                {
                    // The body is accepted only when the response declares the media type
                    // application/json; any other type leads to the exception below.
                    if (response?.Content.Headers.ContentType?.MediaType == "application/json")
                    {
                        string responseString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        qldata.jsonstring = responseString;
                        return responseString;
                    }
                    else
                    {
                        throw new ApplicationException(string.Format("Unable to contact '{0}': {1} - {2}", endpoint, response.StatusCode, response.ReasonPhrase));
                    }
                }
            }catch(Exception ex)
            {
                string text = ex.Message;
                return "";
            }
        }

        private string SerializeGraphQLCall(string query, object variables)
        {
            StringBuilder sb = new StringBuilder();
            StringWriter stringWriter = new StringWriter(sb);
            JsonSerializer serializer = new JsonSerializer();

            // Produces {"query": ..., "variables": ...}, with variables written as null when none
            // are passed.
            serializer.Serialize(stringWriter, new { query, variables });
            return sb.ToString();
        }

    }
}
