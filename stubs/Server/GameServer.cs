// Stand-in of the studio's servers: answers the services the game posts (the form field "data",
// DES-wrapped as Native.cs wraps it) from apps.json, in-memory counters, users and ranking scores, and serves a blank PNG
// for /textures/NAME.png.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace StubServer
{
    public class GameServer : IDisposable
    {
        static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAAECAIAAAAmkwkpAAAAD0lEQVR4nGP4jwQYiOMAANuQL9FuRbCyAAAAAElFTkSuQmCC");

        public int ClearedCount = 1200;
        public readonly List<string[]> Purchases = new List<string[]>();
        readonly Dictionary<string, int> users = new Dictionary<string, int>();
        readonly List<Dictionary<string, object>> scores = new List<Dictionary<string, object>>();
        readonly HttpListener listener = new HttpListener();
        readonly JsonDocument apps;

        public GameServer(string baseUrl)
        {
            listener.Prefixes.Add(baseUrl.TrimEnd('/') + "/");
            using (var s = typeof(GameServer).Assembly.GetManifestResourceStream("apps.json"))
                apps = JsonDocument.Parse(s);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            if (listener.IsListening)
                listener.Stop();
        }

        public void Dispose()
        {
            Stop();
            listener.Close();
        }

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext c;
                try { c = listener.GetContext(); }
                catch { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(c));
            }
        }

        void Serve(HttpListenerContext c)
        {
            var res = c.Response;
            try
            {
                var path = c.Request.Url.AbsolutePath;
                byte[] body;
                if (c.Request.HttpMethod == "POST")
                {
                    string text;
                    using (var r = new StreamReader(c.Request.InputStream, Encoding.UTF8))
                        text = r.ReadToEnd();
                    string service;
                    body = Encoding.UTF8.GetBytes(Answer(path, text, out service));
                    Console.WriteLine("POST " + path + " " + service);
                }
                else if (path.StartsWith("/textures/") && path.EndsWith(".png"))
                {
                    Console.WriteLine("GET " + path);
                    res.ContentType = "image/png";
                    body = BlankPng;
                }
                else
                {
                    Console.WriteLine(c.Request.HttpMethod + " " + path + " not found");
                    res.StatusCode = 404;
                    body = new byte[0];
                }
                res.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
                res.StatusCode = 500;
            }
            res.Close();
        }

        string Answer(string path, string form, out string service)
        {
            var data = form;
            foreach (var field in form.Split('&'))
                if (field.StartsWith("data="))
                    data = field.Substring(5);
            var wrapped = false;
            for (var i = 0; i < 4 && !wrapped; i++)
            {
                try { data = Decrypt(data); wrapped = true; }
                catch { data = Uri.UnescapeDataString(data); }
            }
            var json = JsonDocument.Parse(data).RootElement;
            JsonElement e;
            service = path.EndsWith("user/create") || path.EndsWith("user/login") ? path.Substring(path.LastIndexOf("user/"))
                : json.TryGetProperty("Service", out e) ? e.GetString() : "";
            lock (this)
            {
                switch (service)
                {
                    case "pullbar":
                    case "apppanel":
                    case "applinkbutton":
                        return Encrypt(apps.RootElement.GetProperty(service).GetRawText());
                    case "cleared_count":
                        return Encrypt("{\"CleardCount\":" + ClearedCount + "}");
                    case "cleared":
                        ClearedCount++;
                        return "*";
                    case "purchase_history":
                        Purchases.Add(new[] { Text(json, "Product"), Text(json, "Model"), Text(json, "Manufacturer") });
                        return "";
                    case "delivery":
                        return "#?address=support@studio.example&cc=&bcc=";
                    case "ranking":
                        long id;
                        long.TryParse(Text(json, "FacebookID"), out id);
                        scores.Add(new Dictionary<string, object> { { "FacebookID", id }, { "Socre", json.GetProperty("Score").GetInt32() } });
                        scores.Sort((a, b) => ((int)b["Socre"]).CompareTo((int)a["Socre"]));
                        return Encrypt(JsonSerializer.Serialize(scores));
                    case "user/create":
                    case "user/login":
                        var uuid = Text(json, "uuid");
                        if (service == "user/create" && !users.ContainsKey(uuid))
                            users[uuid] = 1000 + users.Count + 1;
                        if (!users.ContainsKey(uuid))
                            return "*";
                        var answer = JsonSerializer.Serialize(new Dictionary<string, object> { { "ResultCode", 0 }, { "uid", users[uuid] }, { "uuid", uuid } });
                        return wrapped ? Encrypt(answer) : answer;
                    default:
                        return "*";
                }
            }
        }

        static string Text(JsonElement json, string name)
        {
            JsonElement e;
            return json.TryGetProperty(name, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : "";
        }

        static DES Des()
        {
            var des = DES.Create();
            des.Key = Encoding.UTF8.GetBytes("CHANGEME");
            return des;
        }

        public static string Encrypt(string text)
        {
            using (var des = Des())
                return Convert.ToBase64String(des.EncryptEcb(Encoding.UTF8.GetBytes(text), PaddingMode.PKCS7));
        }

        public static string Decrypt(string text)
        {
            using (var des = Des())
                return Encoding.UTF8.GetString(des.DecryptEcb(Convert.FromBase64String(text), PaddingMode.PKCS7)).Replace("\0", string.Empty);
        }
    }
}
