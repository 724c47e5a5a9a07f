// Engine stand-in: WWW, WWWForm and UnityWebRequest as real HTTP (HttpClient) through the stand-in's network map.
// A request starts when made; reading its result, or yielding it, waits until it is done.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) { AddField(fieldName, Convert.ToBase64String(contents)); }

        public byte[] data
        {
            get
            {
                List<string> parts = new List<string>();
                foreach (KeyValuePair<string, string> f in fields) parts.Add(Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value));
                return Encoding.UTF8.GetBytes(string.Join("&", parts));
            }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Task<Network.Response> task;
        Texture2D loadedTexture;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            task = Network.Send(postData == null ? "GET" : "POST", url, postData, headers, 0);
        }

        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc = 0) { return new WWW(url); }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }

        Network.Response Result { get { return task.Result; } }

        public string url { get; private set; }
        public bool isDone { get { task.Wait(); return true; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public float uploadProgress { get { return progress; } }
        public int bytesDownloaded { get { return Result.body.Length; } }
        public string error { get { return Result.error; } }
        public byte[] bytes { get { return Result.body; } }
        public string text { get { return Encoding.UTF8.GetString(Result.body); } }
        public Dictionary<string, string> responseHeaders { get { return Result.headers; } }
        public AssetBundle assetBundle { get { return null; } }
        public override bool keepWaiting { get { return !isDone; } }

        public Texture2D texture
        {
            get
            {
                if (loadedTexture == null)
                {
                    loadedTexture = new Texture2D(2, 2);
                    loadedTexture.LoadImage(bytes);
                }
                return loadedTexture;
            }
        }

        public Texture2D textureNonReadable { get { return texture; } }
        public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET", kHttpVerbHEAD = "HEAD", kHttpVerbPOST = "POST", kHttpVerbPUT = "PUT", kHttpVerbCREATE = "CREATE", kHttpVerbDELETE = "DELETE";

        readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>();
        Task<Network.Response> task;

        public UnityWebRequest() { method = kHttpVerbGET; }
        public UnityWebRequest(string url) : this() { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public string method { get; set; }
        public int timeout { get; set; }
        public int redirectLimit { get; set; } = 32;
        public bool chunkedTransfer { get; set; }
        public bool useHttpContinue { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }
        public static UnityWebRequest Head(string uri) { return new UnityWebRequest(uri, kHttpVerbHEAD); }
        public static UnityWebRequest Delete(string uri) { return new UnityWebRequest(uri, kHttpVerbDELETE); }
        public static UnityWebRequest Put(string uri, byte[] bodyData) { return new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData)); }
        public static UnityWebRequest Put(string uri, string bodyData) { return Put(uri, Encoding.UTF8.GetBytes(bodyData)); }

        public static UnityWebRequest Post(string uri, string postData)
        {
            UnityWebRequest r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(Uri.EscapeDataString(postData ?? string.Empty))));
            r.uploadHandler.contentType = "application/x-www-form-urlencoded";
            return r;
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            UnityWebRequest r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(formData.data));
            r.uploadHandler.contentType = "application/x-www-form-urlencoded";
            return r;
        }

        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
        {
            WWWForm form = new WWWForm();
            foreach (KeyValuePair<string, string> f in formFields) form.AddField(f.Key, f.Value);
            return Post(uri, form);
        }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }

        public void SetRequestHeader(string name, string value) { requestHeaders[name] = value; }
        public string GetRequestHeader(string name) { requestHeaders.TryGetValue(name, out string v); return v; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            Dictionary<string, string> headers = new Dictionary<string, string>(requestHeaders);
            if (uploadHandler != null && uploadHandler.contentType != null && !headers.ContainsKey("Content-Type")) headers["Content-Type"] = uploadHandler.contentType;
            task = Network.Send(method, url, uploadHandler?.data, headers, timeout);
            return new UnityWebRequestAsyncOperation(this);
        }

        [Obsolete] public AsyncOperation Send() { return SendWebRequest(); }

        Network.Response Result
        {
            get
            {
                if (task == null) return null;
                Network.Response r = task.Result;
                if (downloadHandler != null && !downloadHandler.isDone) downloadHandler.Receive(r.body);
                return r;
            }
        }

        public bool isDone { get { return Result != null; } }
        public bool isNetworkError { get { return Result != null && Result.status == 0 && Result.error != null; } }
        public bool isHttpError { get { return Result != null && Result.status >= 400; } }
        [Obsolete] public bool isError { get { return isNetworkError; } }
        public string error { get { return Result?.error; } }
        public long responseCode { get { return Result?.status ?? 0; } }
        public float downloadProgress { get { return isDone ? 1f : 0f; } }
        public float uploadProgress { get { return isDone ? 1f : 0f; } }
        public ulong downloadedBytes { get { return (ulong)(Result?.body.Length ?? 0); } }

        public string GetResponseHeader(string name)
        {
            Dictionary<string, string> h = GetResponseHeaders();
            return h != null && h.TryGetValue(name.ToUpperInvariant(), out string v) ? v : null;
        }

        public Dictionary<string, string> GetResponseHeaders() { return Result?.headers; }
        public void Abort() { }
        public void Dispose() { }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; private set; }
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }
        protected override bool IsDone() { return webRequest.isDone; }
    }

    public class DownloadHandler : IDisposable
    {
        byte[] received;
        public bool isDone { get { return received != null; } }
        public byte[] data { get { return received; } }
        public string text { get { return received == null ? null : Encoding.UTF8.GetString(received); } }
        internal virtual void Receive(byte[] body) { received = body; }
        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        public Texture2D texture { get; private set; }
        public DownloadHandlerTexture() { }
        public DownloadHandlerTexture(bool readable) { }
        internal override void Receive(byte[] body)
        {
            base.Receive(body);
            texture = new Texture2D(2, 2);
            texture.LoadImage(body);
        }
        public static Texture2D GetContent(UnityWebRequest www) { return www.isDone ? ((DownloadHandlerTexture)www.downloadHandler).texture : null; }
    }

    public sealed class DownloadHandlerFile : DownloadHandler
    {
        readonly string path;
        public DownloadHandlerFile(string path) { this.path = path; }
        public bool removeFileOnAbort { get; set; }
        internal override void Receive(byte[] body)
        {
            base.Receive(body);
            System.IO.File.WriteAllBytes(path, body);
        }
    }

    public class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
        public void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) { return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerTexture(), null); }
        public static UnityWebRequest GetTexture(string uri, bool nonReadable) { return GetTexture(uri); }
    }
}
