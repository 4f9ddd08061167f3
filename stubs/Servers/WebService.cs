// Stand-in for the news, weather, update and remote-settings web services: serves the files of a
// data folder on 127.0.0.1. The request /<host>/<path> (what HttpClientFactory sends when
// MILARIA_WEB_SERVICE names this server) is answered with <folder>/<host>/<path>; the query is
// ignored.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;

namespace Milaria.Servers
{
    public sealed class WebService : IDisposable
    {
        public WebService(string folder, int port)
        {
            Folder = Path.GetFullPath(folder);
            Prefix = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(Prefix);
        }

        public string Folder { get; }

        public string Prefix { get; }

        public event Action<string> Requested;

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose() => _listener.Close();

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(ctx); }
                catch (Exception err) { Console.Error.WriteLine(err.Message); }
            }
        }

        private void Answer(HttpListenerContext ctx)
        {
            var path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath).TrimStart('/');
            var file = Path.GetFullPath(Path.Combine(Folder, path));
            var found = file.StartsWith(Folder + Path.DirectorySeparatorChar) && File.Exists(file);
            Console.WriteLine($"{DateTime.Now:HH:mm:ss} {(found ? 200 : 404)} {ctx.Request.Url.PathAndQuery}");
            Requested?.Invoke(ctx.Request.Url.PathAndQuery);

            var res = ctx.Response;
            if (!found) res.StatusCode = 404;
            else
            {
                var data = File.ReadAllBytes(file);
                res.ContentType = Types.FirstOrDefault(x => file.EndsWith(x.Item1)).Item2 ?? "application/octet-stream";
                res.ContentLength64 = data.Length;
                res.OutputStream.Write(data, 0, data.Length);
            }
            res.Close();
        }

        private static readonly (string, string)[] Types =
        {
            (".json", "application/json"), (".html", "text/html"), (".xml", "text/xml"), (".txt", "text/plain"),
        };

        private readonly HttpListener _listener = new HttpListener();
    }
}
