// Stand-in for the servers that the program asks and that can't be had: the update server (firmware and
// program versions), the template service and the news feed. It answers over HTTP on 127.0.0.1, in the form
// that JalvirixServer, TemplateServer, IntesisUpdater and RssNews parse, from the files of its folder:
//   POST .../firmware   {"firmware":{"app_name":..,"compatibility_id":..}}
//                       -> {"firmware":{..}}: the last version that firmware.txt lists for that application
//                          and compatibility id; 404 when it lists none, 400 for a body it can't read
//   POST .../software   -> {"software":{..}}: the last version that software.txt lists
//   POST .../manufacturers
//                       -> {"manufacturers":[{"id":..,"name":..}]}: the manufacturers of templates.txt
//   POST .../templates?internal=<code>&external=<code>
//                       -> {"templates":[..]}: the templates.txt lines of that protocol pair; 404 when none
//   GET  .../files/<name>  -> that file of the files folder (firmware, installer, templates)
//   GET  .../news          -> news.xml, an RSS feed
// The addresses of the files are on this server, as the request named it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace ServerStandIn
{
    public class Server
    {
        private readonly string _folder;
        private HttpListener _listener;

        public int Port { get; private set; }

        /// <param name="port">Port to listen on.</param>
        /// <param name="folder">The folder of its files: firmware.txt, software.txt, templates.txt, news.xml, files/.</param>
        public Server(int port, string folder)
        {
            Port = port;
            _folder = folder;
        }

        public void Start()
        {
            _listener = new HttpListener();
            _listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            _listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = _listener.GetContext();
                    ThreadPool.QueueUserWorkItem(_ => Serve(context));
                }
            }
            catch (Exception)
            {
                // Stopped.
            }
        }

        private void Serve(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            Console.WriteLine("< " + request.HttpMethod + " " + request.Url);
            string body;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            string path = request.Url.AbsolutePath;
            string baseAddress = request.Url.GetLeftPart(UriPartial.Authority) + "/files/";
            int status = 200;
            byte[] answer;
            try
            {
                if (path.Contains("/files/"))
                    answer = File.ReadAllBytes(Path.Combine(_folder, "files", Path.GetFileName(path)));
                else
                    answer = Answer(path.TrimEnd('/').Split('/').Last(), request.QueryString, body, baseAddress);
                if (answer == null)
                    status = 404;
            }
            catch (FileNotFoundException)
            {
                status = 404;
                answer = null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                status = 400;
                answer = null;
            }

            Console.WriteLine("> " + status + (answer == null ? "" : ", " + answer.Length + " bytes"));
            try
            {
                context.Response.StatusCode = status;
                if (answer != null && request.HttpMethod != "HEAD")
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
            catch (Exception ex)
            {
                // The client went away, or the listener answered the request itself.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>The answer to a request of the update or template service, or the feed; null when there is none.</summary>
        private byte[] Answer(string topic, System.Collections.Specialized.NameValueCollection query, string body, string baseAddress)
        {
            JObject answer = new JObject();
            switch (topic)
            {
                case "firmware":
                    JObject request = (JObject)JObject.Parse(body)["firmware"];
                    string appName = (string)request["app_name"];
                    string compatibility = request["compatibility_id"] == null ? null : (string)request["compatibility_id"];
                    string[] firmware = Last(Lines("firmware.txt").Where(f => f[0] == appName && (compatibility == null || f[1] == compatibility)), 2);
                    if (firmware == null)
                        return null;
                    answer["firmware"] = new JObject
                    {
                        ["compatibility_id"] = firmware[1], ["app_name"] = firmware[0], ["version"] = firmware[2],
                        ["file_name"] = firmware[3], ["file_path"] = baseAddress + firmware[3],
                        ["last_updated"] = firmware[4], ["changelog"] = firmware[5].Replace("\\n", "\n")
                    };
                    break;
                case "software":
                    string[] software = Last(Lines("software.txt"), 2);
                    answer["software"] = new JObject
                    {
                        ["title"] = software[0], ["type"] = software[1], ["version"] = software[2],
                        ["url"] = baseAddress + software[3], ["changelog"] = software[4]
                    };
                    break;
                case "manufacturers":
                    answer["manufacturers"] = new JArray(Manufacturers().Select((name, index) => new JObject { ["id"] = index + 1, ["name"] = name }));
                    break;
                case "templates":
                    List<string> manufacturers = Manufacturers();
                    List<JObject> templates = Lines("templates.txt")
                        .Select((t, index) => new { t, index })
                        .Where(x => x.t[0] == query["internal"] && x.t[1] == query["external"])
                        .Select(x => new JObject
                        {
                            ["id"] = x.index + 1,
                            ["manufacturer"] = new JObject { ["id"] = manufacturers.IndexOf(x.t[2]) + 1, ["name"] = x.t[2] },
                            ["model"] = new JObject { ["name"] = x.t[3], ["version"] = x.t[4] },
                            ["version"] = x.t[5], ["file"] = baseAddress + x.t[6]
                        }).ToList();
                    if (templates.Count == 0)
                        return null;
                    answer["templates"] = new JArray(templates);
                    break;
                case "news":
                    return File.ReadAllBytes(Path.Combine(_folder, "news.xml"));
                default:
                    return null;
            }
            return Encoding.UTF8.GetBytes(answer.ToString());
        }

        /// <summary>The fields of each line of a list file, separated by ';'; '#' begins a comment line.</summary>
        private IEnumerable<string[]> Lines(string file)
        {
            return File.ReadAllLines(Path.Combine(_folder, file))
                .Where(l => l.Trim().Length > 0 && !l.StartsWith("#"))
                .Select(l => l.Split(';').Select(f => f.Trim()).ToArray());
        }

        /// <summary>The line of the highest version, that field holding it; null for none.</summary>
        private static string[] Last(IEnumerable<string[]> lines, int versionField)
        {
            return lines.OrderByDescending(l => Version.Parse(l[versionField])).FirstOrDefault();
        }

        private List<string> Manufacturers()
        {
            return Lines("templates.txt").Select(t => t[2]).Distinct().ToList();
        }
    }
}
