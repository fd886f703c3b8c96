// Stand-in for the game's content server (a game server is not rebuilt): serves the files of www/ over HTTP.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace ContentServer
{
    /// <summary>Minimal HTTP file server for the downloadable content (image of the day and its bundle).</summary>
    public static class Program
    {
        /// <summary>Placeholder in iotd.json replaced with today's date (yyyyMMdd).</summary>
        private const string TodayToken = "TODAY";

        /// <summary>Serves www/ on 127.0.0.1, port from the first argument or 8080, until killed.</summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            string root = Path.Combine(AppContext.BaseDirectory, "www");
            string prefix = "http://127.0.0.1:" + port + "/";
            using HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Content server on " + prefix);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try { Serve(context, root); }
                catch (Exception e) { Console.WriteLine("Error: " + e.Message); }
                finally { context.Response.Close(); }
            }
        }

        /// <summary>Answers one request with the named file of root (200) or 404.</summary>
        private static void Serve(HttpListenerContext context, string root)
        {
            HttpListenerRequest request = context.Request;
            HttpListenerResponse response = context.Response;
            string name = Path.GetFileName(Uri.UnescapeDataString(request.Url.AbsolutePath));
            string path = Path.Combine(root, name);
            if (request.HttpMethod != "GET" || name.Length == 0 || !File.Exists(path))
            {
                response.StatusCode = 404;
                Console.WriteLine(request.HttpMethod + " " + request.Url.AbsolutePath + " -> 404");
                return;
            }
            byte[] body = File.ReadAllBytes(path);
            if (name == "iotd.json")
                body = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(body).Replace(TodayToken, DateTime.Now.ToString("yyyyMMdd")));
            response.StatusCode = 200;
            response.ContentType = name.EndsWith(".json") ? "application/json" : "application/octet-stream";
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            Console.WriteLine(request.HttpMethod + " " + request.Url.AbsolutePath + " -> 200 (" + body.Length + " bytes)");
        }
    }
}
