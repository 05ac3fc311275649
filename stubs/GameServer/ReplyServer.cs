// Stand-in for the game's server. It holds no game rules: on 127.0.0.1 it answers each message
// the client posts (a JSON object with "m" and "cmd") with {"rm":"0"} merged with the reply its
// replies file gives for "m/cmd", or else for "m". A string "$key" in a reply takes the request's
// value of key. A reply given as an array is served one element a request, the last one repeating.
// Each request and its reply are logged on one line. A GET under down/ is answered with the file
// of that path in the files folder, when one is given.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed class ReplyServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly JObject replies;
        private readonly Dictionary<string, int> served = new Dictionary<string, int>();
        private readonly TextWriter log;
        private readonly string files;
        private readonly Thread loop;
        public int Port { get; private set; }
        /// <summary>The address the client is given.</summary>
        public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }
        /// <summary>Every request received, in order.</summary>
        public readonly List<JObject> Requests = new List<JObject>();

        public ReplyServer(int port, string repliesJson, TextWriter log, string files = null)
        {
            replies = JObject.Parse(repliesJson);
            this.log = log ?? TextWriter.Null;
            this.files = files;
            Port = port > 0 ? port : FreePort();
            listener.Prefixes.Add(Url);
            listener.Start();
            loop = new Thread(Serve) { IsBackground = true };
            loop.Start();
        }

        private static int FreePort()
        {
            var l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int p = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return p;
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                try { Handle(ctx); }
                catch (Exception e) { lock (log) log.WriteLine("[server] error " + e.Message); }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            JObject reply;
            string path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath);
            if (ctx.Request.HttpMethod == "GET" && files != null && path.StartsWith("/down/") && File.Exists(Path.Combine(files, path.Substring(6))))
            {
                byte[] file = File.ReadAllBytes(Path.Combine(files, path.Substring(6)));
                lock (log) log.WriteLine("[server] GET " + path + " -> " + file.Length + " bytes");
                ctx.Response.OutputStream.Write(file, 0, file.Length);
                ctx.Response.Close();
                return;
            }
            if (ctx.Request.HttpMethod != "POST")
            {
                reply = new JObject { ["rm"] = "404" };
                ctx.Response.StatusCode = 404;
            }
            else
            {
                JObject req = ParseRequest(body, ctx.Request.ContentType);
                lock (Requests) Requests.Add(req);
                reply = Answer(req);
                lock (log) log.WriteLine("[server] " + req.ToString(Newtonsoft.Json.Formatting.None) + " -> " + reply.ToString(Newtonsoft.Json.Formatting.None));
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply.ToString(Newtonsoft.Json.Formatting.None));
            ctx.Response.ContentType = "application/json";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        // a message is the JSON body, or the "d" field of a file upload
        private static JObject ParseRequest(string body, string contentType)
        {
            if (contentType != null && contentType.StartsWith("multipart/form-data"))
            {
                int at = body.IndexOf("name=d", StringComparison.Ordinal);
                if (at >= 0)
                {
                    int start = body.IndexOf("\r\n\r\n", at, StringComparison.Ordinal) + 4;
                    int end = body.IndexOf("\r\n--", start, StringComparison.Ordinal);
                    body = body.Substring(start, end - start);
                }
            }
            try { return JObject.Parse(body); }
            catch (Exception) { return new JObject(); }
        }

        /// <summary>The reply for a request: {"rm":"0"} merged with the file's reply for m/cmd or m.</summary>
        public JObject Answer(JObject req)
        {
            string m = (string)req["m"] ?? "";
            string cmd = (string)req["cmd"];
            JObject reply = new JObject { ["rm"] = "0" };
            string key = cmd != null && replies[m + "/" + cmd] != null ? m + "/" + cmd : m;
            JToken given = replies[key];
            if (given is JArray)
            {
                JArray list = (JArray)given;
                int n;
                lock (served) { served.TryGetValue(key, out n); served[key] = n + 1; }
                given = list.Count == 0 ? null : list[Math.Min(n, list.Count - 1)];
            }
            if (given is JObject)
                foreach (JProperty p in ((JObject)given).Properties()) reply[p.Name] = Fill(p.Value, req);
            return reply;
        }

        private static JToken Fill(JToken v, JObject req)
        {
            if (v.Type == JTokenType.String)
            {
                string s = (string)v;
                if (s.Length > 1 && s[0] == '$') return req[s.Substring(1)]?.DeepClone() ?? JValue.CreateNull();
                return v.DeepClone();
            }
            if (v is JObject)
            {
                JObject o = new JObject();
                foreach (JProperty p in ((JObject)v).Properties()) o[p.Name] = Fill(p.Value, req);
                return o;
            }
            if (v is JArray)
            {
                JArray a = new JArray();
                foreach (JToken t in (JArray)v) a.Add(Fill(t, req));
                return a;
            }
            return v.DeepClone();
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8600;
            string file = Path.Combine(AppContext.BaseDirectory, "replies.json");
            string files = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--replies") file = args[i + 1];
                else if (args[i] == "--files") files = args[i + 1];
            }
            using (ReplyServer s = new ReplyServer(port, File.ReadAllText(file), Console.Out, files))
            {
                Console.WriteLine("[server] listening on " + s.Url + " with " + file);
                Console.Out.Flush();
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
