// Server stand-in: the game's backend, a small HTTP server on 127.0.0.1. Each area's routes are static methods marked
// [Route] in this folder; they work from the request and from the files in stubs/Server/data/. Every answer carries
// the server's Date, and /generate_204 answers the connectivity and time checks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;

namespace Stubs.Server
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RouteAttribute : Attribute
    {
        public readonly string Path;
        public RouteAttribute(string path) { Path = path; }
    }

    public class Request
    {
        public string Method;
        public string Path;
        public Dictionary<string, string> Query = new Dictionary<string, string>();
        public string Body;
    }

    public class Reply
    {
        public int Status = 200;
        public byte[] Body = new byte[0];
        public string ContentType = "application/json";
        public Dictionary<string, string> Headers = new Dictionary<string, string>();

        public Reply() { }
        public Reply(string body) { Body = Encoding.UTF8.GetBytes(body); }
        public Reply(byte[] body, string contentType) { Body = body; ContentType = contentType; }
        public static Reply Status204 { get { return new Reply { Status = 204 }; } }
    }

    public class GameServer : IDisposable
    {
        static readonly Dictionary<string, MethodInfo> routes = new Dictionary<string, MethodInfo>();
        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<Type, object> state = new Dictionary<Type, object>();

        public int Port { get; private set; }
        public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }

        /// <summary>The server's data files (stubs/Server/data, copied beside the binaries).</summary>
        public string DataFolder = Path.Combine(AppContext.BaseDirectory, "ServerData");

        /// <summary>Where the server keeps what it is sent (scores, purchases); a fresh folder each start.</summary>
        public string StoreFolder { get; private set; }

        /// <summary>Test switch: how far the server's clock (its Date) is from this machine's.</summary>
        public TimeSpan ClockOffset;

        public DateTime Now { get { return DateTime.UtcNow + ClockOffset; } }

        static GameServer()
        {
            foreach (Type t in typeof(GameServer).Assembly.GetTypes())
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    foreach (RouteAttribute r in m.GetCustomAttributes(typeof(RouteAttribute), false)) routes[r.Path] = m;
        }

        /// <summary>Starts on the given port, or on a free one; the engine stand-in's network then maps the .example hosts here.</summary>
        public static GameServer Start(int port = 0)
        {
            GameServer server = new GameServer();
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            server.Port = port;
            server.StoreFolder = Path.Combine(Path.GetTempPath(), "ZalreLiaServer", port + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(server.StoreFolder);
            server.listener.Prefixes.Add(server.BaseUrl);
            server.listener.Start();
            new Thread(server.Serve) { IsBackground = true, Name = "Server stand-in" }.Start();
            UnityEngine.StandIn.Network.ServerAddress = "127.0.0.1:" + port;
            return server;
        }

        /// <summary>Per-server state of one area, made on first use.</summary>
        public T State<T>() where T : new()
        {
            lock (state)
            {
                if (!state.TryGetValue(typeof(T), out object s)) state[typeof(T)] = s = new T();
                return (T)s;
            }
        }

        public string ReadData(string name) { return File.ReadAllText(Path.Combine(DataFolder, name)); }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            Reply reply;
            try
            {
                Request request = new Request { Method = context.Request.HttpMethod, Path = context.Request.Url.AbsolutePath };
                foreach (string key in context.Request.QueryString.AllKeys)
                    if (key != null) request.Query[key] = context.Request.QueryString[key];
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) request.Body = reader.ReadToEnd();
                reply = Route(request);
            }
            catch (Exception e)
            {
                reply = new Reply(e.Message) { Status = 500, ContentType = "text/plain" };
            }
            try
            {
                HttpListenerResponse response = context.Response;
                response.StatusCode = reply.Status;
                response.ContentType = reply.ContentType;
                response.Headers["Date"] = Now.ToString("r");
                foreach (KeyValuePair<string, string> h in reply.Headers) response.Headers[h.Key] = h.Value;
                response.ContentLength64 = reply.Body.Length;
                response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
                response.Close();
            }
            catch (Exception) { }
        }

        Reply Route(Request request)
        {
            if (request.Path.EndsWith("/generate_204")) return Reply.Status204;
            foreach (KeyValuePair<string, MethodInfo> route in routes)
                if (request.Path.TrimEnd('/') == route.Key.TrimEnd('/'))
                    return (Reply)route.Value.Invoke(null, new object[] { this, request });
            return new Reply("not found") { Status = 404, ContentType = "text/plain" };
        }

        public void Stop()
        {
            if (listener.IsListening) listener.Stop();
            listener.Close();
        }

        public void Dispose() { Stop(); }
    }
}
