using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

namespace ZalreLia.Utilities
{
    public enum HTTPMethod
    {
        GET,
        POST
    }

    public class ResponseHeader
    {
        readonly Dictionary<string, string> headers;

        public ResponseHeader(Dictionary<string, string> headers)
        {
            this.headers = headers;
        }

        public string Date
        {
            get { return headers == null ? null : headers.FirstOrDefault(x => string.Equals(x.Key, "Date", StringComparison.OrdinalIgnoreCase)).Value; }
        }
    }

    public class WWWInfo
    {
        readonly WWW www;
        public bool isDisposed;

        public WWWInfo(WWW www)
        {
            this.www = www;
        }

        public void Dispose()
        {
            www.Dispose();
            isDisposed = true;
        }
    }

    public static class NetworkUtil
    {
        /// <summary> GET url + data (a query string) or POST data as the body; the callback gets the answer (null on error) and its headers </summary>
        public static IEnumerator WebRequest(string url, string data, int timeOutInSec, Action<byte[], ResponseHeader> callback,
            HTTPMethod method, string tag, string contentType)
        {
            UnityWebRequest request;
            if (method == HTTPMethod.GET)
            {
                request = UnityWebRequest.Get(url + data);
            }
            else
            {
                request = UnityWebRequest.Put(url, Encoding.UTF8.GetBytes(data));
                request.method = "POST";
                request.SetRequestHeader("Content-Type", contentType);
            }
            request.timeout = timeOutInSec;
            yield return request.SendWebRequest();

            byte[] response = null;
            if (request.isNetworkError || request.isHttpError)
                ZalreLiaLogs.Log(tag + "Url: " + url + ", Error: " + request.error);
            else
                response = request.downloadHandler.data;
            callback(response, new ResponseHeader(request.GetResponseHeaders()));
            request.Dispose();
        }

        public static void WebRequest_Post(string url, string data, int timeOutInSec, Action<string, ResponseHeader> callback, string tag, string contentType)
        {
            RGUnityManager.unityManager.StartCoroutine(WebRequest(url, data, timeOutInSec,
                (response, responseHeader) => callback(response == null ? null : Encoding.UTF8.GetString(response), responseHeader),
                HTTPMethod.POST, tag, contentType));
        }

        /// <summary> A blocking POST (timeout in milliseconds); the answer, or null on error </summary>
        public static string HttpWebRequestMethod(string url, string data, int timeOut)
        {
            return WebClientMethod(url, data, HTTPMethod.POST, timeOut / 1000);
        }

        /// <summary> A blocking request through RGWebClient; the answer, or null on error </summary>
        public static string WebClientMethod(string url, string data, HTTPMethod method = HTTPMethod.POST, int timeOutInSec = 10,
            string contentType = "application/json", string accept = "text/plain")
        {
            try
            {
                using (RGWebClient client = new RGWebClient(timeOutInSec))
                {
                    client.Headers["Content-Type"] = contentType;
                    client.Headers["Accept"] = accept;
                    return method == HTTPMethod.GET ? client.DownloadString(url + data) : client.UploadString(url, data);
                }
            }
            catch (Exception e)
            {
                ZalreLiaLogs.Log("NetworkUtil.WebClientMethod()->>Url: " + url + ", Error: " + e.Message);
            }
            return null;
        }
    }
}
