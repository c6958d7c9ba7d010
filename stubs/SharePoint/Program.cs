// Stand-in for SharePoint, which can't be had here: a small HttpListener server that answers only
// the REST calls ClientAppProvisioner's MainForm makes, on one Pages list kept in memory. Every site
// URL below the prefix it listens on serves that list.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace SharePointStub
{
    public class SharePointServer
    {
        public class PagesFile
        {
            public string Content;
            public int ItemId;
        }

        /// <summary>The Pages list's fields: Id, Title and InternalName each.</summary>
        public readonly List<JObject> Fields = new List<JObject>();
        public readonly Dictionary<string, PagesFile> Files = new Dictionary<string, PagesFile>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<int, Dictionary<string, string>> Items = new Dictionary<int, Dictionary<string, string>>();

        /// <summary>
        /// Digests issued here never expire and are not tied to a site, whereas SharePoint's form
        /// digests time out and must be fetched again.
        /// </summary>
        private readonly HashSet<string> digests = new HashSet<string>();
        private readonly HttpListener listener = new HttpListener();
        private int nextItemId = 1;

        public SharePointServer()
        {
            AddField("Title");
            AddField("PublishingPageContent");
        }

        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8080/";
            new SharePointServer().Start(prefix);
            Console.WriteLine("SharePoint stand-in serving sites below " + prefix);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start(string prefix)
        {
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (Exception)
                    {
                        return; // Stopped.
                    }
                    try
                    {
                        Handle(context);
                    }
                    catch (Exception ex)
                    {
                        Respond(context, 400, Error(ex.Message));
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        /// <summary>
        /// No credentials or authentication are checked here at all, unlike SharePoint, which
        /// rejects requests that are not signed in.
        /// </summary>
        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            string path = Uri.UnescapeDataString(request.Url.AbsolutePath);
            int api = path.IndexOf("/_api/", StringComparison.OrdinalIgnoreCase);
            string call = api < 0 ? "" : path.Substring(api + "/_api/".Length);
            bool post = request.HttpMethod == "POST";

            if (post && call.Equals("contextinfo", StringComparison.OrdinalIgnoreCase))
            {
                string digest = Guid.NewGuid().ToString("N");
                digests.Add(digest);
                XNamespace d = "http://schemas.microsoft.com/ado/2007/08/dataservices";
                var info = new XElement(d + "GetContextWebInformation", new XAttribute(XNamespace.Xmlns + "d", d),
                    new XElement(d + "FormDigestValue", digest));
                Respond(context, 200, info.ToString(), "application/xml");
                return;
            }
            if (post && !digests.Contains(request.Headers["X-RequestDigest"] ?? ""))
            {
                Respond(context, 403, Error("The security validation for this page is invalid."));
                return;
            }

            Match list = Regex.Match(call, @"^web/lists/GetByTitle\('([^']*)'\)/(.*)$", RegexOptions.IgnoreCase);
            if (!list.Success || !list.Groups[1].Value.Equals("Pages", StringComparison.OrdinalIgnoreCase))
            {
                Respond(context, 404, Error("List or path not found: " + path));
                return;
            }
            string rest = list.Groups[2].Value;
            Match match;

            if (!post && rest.Equals("Fields", StringComparison.OrdinalIgnoreCase))
            {
                // Only an InternalName eq filter is understood. Any other $filter is ignored and
                // all fields are returned, whereas SharePoint applies the filter or rejects it.
                Match filter = Regex.Match(Uri.UnescapeDataString(request.Url.Query), @"\$filter=InternalName eq '([^']*)'");
                var value = Fields.Where(f => !filter.Success || (string)f["InternalName"] == filter.Groups[1].Value);
                Respond(context, 200, new JObject(new JProperty("value", new JArray(value))).ToString());
            }
            else if (post && rest.Equals("Fields", StringComparison.OrdinalIgnoreCase))
            {
                JObject json = JObject.Parse(body);
                if ((string)json["__metadata"]?["type"] != "SP.Field")
                {
                    Respond(context, 400, Error("The body's __metadata type must be SP.Field."));
                    return;
                }
                string name = (string)XElement.Parse((string)json["SchemaXml"]).Attribute("Name");
                if (string.IsNullOrEmpty(name) || FindField(name) != null)
                {
                    Respond(context, 400, Error("A duplicate field name \"" + name + "\" was found."));
                    return;
                }
                JObject field = AddField(name);
                Console.WriteLine("Field " + name + " created on Pages.");
                Respond(context, 201, field.ToString());
            }
            else if (post && (match = Regex.Match(rest, @"^RootFolder/Files/add\(url='([^']+)',overwrite=(true|false)\)$", RegexOptions.IgnoreCase)).Success)
            {
                string name = match.Groups[1].Value;
                PagesFile file;
                if (!Files.TryGetValue(name, out file))
                {
                    file = new PagesFile { ItemId = nextItemId++ };
                    Items.Add(file.ItemId, new Dictionary<string, string>());
                    Files.Add(name, file);
                }
                else if (match.Groups[2].Value.ToLowerInvariant() != "true")
                {
                    Respond(context, 400, Error("A file with the name Pages/" + name + " already exists."));
                    return;
                }
                file.Content = body;
                Console.WriteLine("File Pages/" + name + " stored as item " + file.ItemId + ".");
                var item = new JObject(new JProperty("ID", file.ItemId));
                foreach (var pair in Items[file.ItemId])
                {
                    item[pair.Key] = pair.Value;
                }
                Respond(context, 200, new JObject(new JProperty("Name", name), new JProperty("ListItemAllFields", item)).ToString());
            }
            else if (post && request.Headers["X-HTTP-Method"] == "MERGE" && (match = Regex.Match(rest, @"^Items\((\d+)\)$", RegexOptions.IgnoreCase)).Success)
            {
                Dictionary<string, string> item;
                if (!Items.TryGetValue(int.Parse(match.Groups[1].Value), out item))
                {
                    Respond(context, 404, Error("Item does not exist: " + match.Groups[1].Value));
                    return;
                }
                JObject json = JObject.Parse(body);
                if ((string)json["__metadata"]?["type"] != "SP.Data.PagesItem")
                {
                    Respond(context, 400, Error("The body's __metadata type must be SP.Data.PagesItem."));
                    return;
                }
                var values = json.Properties().Where(p => p.Name != "__metadata").ToList();
                JProperty unknown = values.FirstOrDefault(p => FindField(p.Name) == null);
                if (unknown != null)
                {
                    Respond(context, 400, Error("The property '" + unknown.Name + "' does not exist on type 'SP.Data.PagesItem'."));
                    return;
                }
                foreach (JProperty value in values)
                {
                    item[value.Name] = (string)value.Value;
                }
                Console.WriteLine("Item " + match.Groups[1].Value + " updated: " + string.Join(", ", values.Select(p => p.Name + "=" + p.Value)));
                Respond(context, 204, null);
            }
            else
            {
                Respond(context, 404, Error("Path not found: " + path));
            }
        }

        private JObject FindField(string internalName)
        {
            return Fields.FirstOrDefault(f => (string)f["InternalName"] == internalName);
        }

        private JObject AddField(string internalName)
        {
            // Title is set to the internal name, whereas SharePoint takes a new field's title from
            // the DisplayName in its schema XML.
            var field = new JObject(new JProperty("Id", Guid.NewGuid()), new JProperty("Title", internalName), new JProperty("InternalName", internalName));
            Fields.Add(field);
            return field;
        }

        private static string Error(string message)
        {
            return new JObject(new JProperty("error", new JObject(new JProperty("message", new JObject(new JProperty("value", message)))))).ToString();
        }

        private static void Respond(HttpListenerContext context, int status, string text, string contentType = "application/json")
        {
            context.Response.StatusCode = status;
            if (text != null)
            {
                byte[] buffer = Encoding.UTF8.GetBytes(text);
                context.Response.ContentType = contentType + ";charset=utf-8";
                context.Response.ContentLength64 = buffer.Length;
                context.Response.OutputStream.Write(buffer, 0, buffer.Length);
            }
            context.Response.Close();
        }
    }
}
