// Engine stand-in: the device's network. Host names under .example (the ones the code and the settings name) go to
// the local server stand-in; loopback goes as it is; nothing else leaves 127.0.0.1. WWW and UnityWebRequest resolve
// through Map; System.Net clients reach the same place through a loopback forwarder installed as the default proxy.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.StandIn
{
    public static class Network
    {
        static string serverAddress = Environment.GetEnvironmentVariable("ZALRELIA_SERVER");
        static int forwarderPort;

        /// <summary>Setting: host:port of the server stand-in (ZALRELIA_SERVER, or set by whoever starts it).</summary>
        public static string ServerAddress
        {
            get { return serverAddress; }
            set { serverAddress = value; InstallForwarder(); }
        }

        /// <summary>Where a request for this address goes, or null when the device can't reach it.</summary>
        public static Uri Map(Uri uri)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable) return null;
            if (uri.IsLoopback) return uri;
            if (string.IsNullOrEmpty(serverAddress) || !(uri.Host == "example" || uri.Host.EndsWith(".example"))) return null;
            return new Uri("http://" + serverAddress + uri.PathAndQuery);
        }

        internal static readonly HttpClient Client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = Timeout.InfiniteTimeSpan };

        internal class Response
        {
            public long status;
            public string error;
            public byte[] body = new byte[0];
            public Dictionary<string, string> headers = new Dictionary<string, string>();
        }

        internal static Task<Response> Send(string method, string url, byte[] body, Dictionary<string, string> headers, int timeoutSeconds)
        {
            return Task.Run(async () =>
            {
                Response r = new Response();
                try
                {
                    Uri uri = new Uri(url);
                    if (uri.IsFile)
                    {
                        if (File.Exists(uri.LocalPath)) r.body = File.ReadAllBytes(uri.LocalPath);
                        else r.error = "Cannot open file " + uri.LocalPath;
                        return r;
                    }
                    Uri target = Map(uri);
                    if (target == null)
                    {
                        r.error = "Cannot resolve destination host";
                        return r;
                    }
                    HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), target);
                    string contentType = null;
                    if (body != null) request.Content = new ByteArrayContent(body);
                    if (headers != null)
                        foreach (KeyValuePair<string, string> h in headers)
                        {
                            if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
                            else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    if (request.Content != null) request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
                    using (CancellationTokenSource cts = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds > 0 ? timeoutSeconds : 60)))
                    using (HttpResponseMessage response = await Client.SendAsync(request, cts.Token))
                    {
                        r.status = (long)response.StatusCode;
                        r.body = await response.Content.ReadAsByteArrayAsync();
                        foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers) r.headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers) r.headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        if (r.status >= 400) r.error = r.status + " " + response.ReasonPhrase;
                    }
                }
                catch (OperationCanceledException)
                {
                    r.error = "Request timeout";
                }
                catch (Exception e)
                {
                    r.error = "Cannot connect to destination host (" + e.Message + ")";
                }
                return r;
            });
        }

        static void InstallForwarder()
        {
            if (forwarderPort != 0) return;
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            forwarderPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            Thread thread = new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    Task.Run(() => Forward(client));
                }
            }) { IsBackground = true, Name = "StandIn network forwarder" };
            thread.Start();
            WebProxy proxy = new WebProxy("http://127.0.0.1:" + forwarderPort) { BypassProxyOnLocal = true };
            WebRequest.DefaultWebProxy = proxy;
            HttpClient.DefaultProxy = proxy;
        }

        /// <summary>One proxied System.Net request: rewritten to the mapped address and passed on; refused if unmapped.</summary>
        static void Forward(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                MemoryStream head = new MemoryStream();
                int b;
                while (!EndsWithBlankLine(head) && (b = stream.ReadByte()) >= 0) head.WriteByte((byte)b);
                string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.None);
                string[] first = lines[0].Split(' ');
                Uri target = first.Length == 3 && Uri.TryCreate(first[1], UriKind.Absolute, out Uri uri) && uri.Scheme == "http" ? Map(uri) : null;
                if (target == null)
                {
                    byte[] refusal = Encoding.ASCII.GetBytes("HTTP/1.1 502 Bad Gateway\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                    stream.Write(refusal, 0, refusal.Length);
                    return;
                }
                StringBuilder rewritten = new StringBuilder(first[0] + " " + target.PathAndQuery + " " + first[2] + "\r\n");
                for (int i = 1; i < lines.Length; i++)
                {
                    string line = lines[i];
                    if (line.Length == 0) continue;
                    string name = line.Split(':')[0].Trim().ToLowerInvariant();
                    if (name == "host" || name == "connection" || name == "proxy-connection" || name == "keep-alive") continue;
                    rewritten.Append(line).Append("\r\n");
                }
                rewritten.Append("Host: " + target.Authority + "\r\nConnection: close\r\n\r\n");
                using (TcpClient server = new TcpClient(target.Host, target.Port))
                {
                    NetworkStream upstream = server.GetStream();
                    byte[] h = Encoding.ASCII.GetBytes(rewritten.ToString());
                    upstream.Write(h, 0, h.Length);
                    Task up = stream.CopyToAsync(upstream);
                    upstream.CopyTo(stream);
                }
            }
        }

        static bool EndsWithBlankLine(MemoryStream s)
        {
            byte[] buf = s.GetBuffer();
            long n = s.Length;
            return n >= 4 && buf[n - 4] == '\r' && buf[n - 3] == '\n' && buf[n - 2] == '\r' && buf[n - 1] == '\n';
        }
    }
}
