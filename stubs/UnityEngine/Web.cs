// Stand-in for UnityEngine.WWW, WWWForm and UnityEngine.Networking's UnityWebRequest: real HTTP through one
// HttpClient on a background task, and file reads for file:// URLs and plain paths. The setting UNITY_HOSTS
// ("host=127.0.0.1:port;host2=...") sends requests for those hosts to that loopback address over plain http.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly StringBuilder body = new StringBuilder();
        public void AddField(string fieldName, string value)
            => body.Append(body.Length > 0 ? "&" : "").Append(WebUtility.UrlEncode(fieldName)).Append('=').Append(WebUtility.UrlEncode(value));
        public byte[] data => Encoding.UTF8.GetBytes(body.ToString());
        public Dictionary<string, string> headers => new Dictionary<string, string> { ["Content-Type"] = "application/x-www-form-urlencoded" };
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest request;
        readonly UnityWebRequestAsyncOperation operation;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            request = new UnityWebRequest(url, postData == null ? "GET" : "POST") { body = postData };
            if (headers != null) foreach (var h in headers) request.SetRequestHeader(h.Key, h.Value);
            operation = request.SendWebRequest();
        }

        public bool isDone => operation.isDone;
        public string error => isDone ? request.error : null;
        public string text => isDone ? request.downloadHandler.text : "";
        public override bool keepWaiting => !isDone;
        public void Dispose() => request.Dispose();
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; } = new byte[0];
        public string text => Encoding.UTF8.GetString(data);
    }

    public class DownloadHandlerAudioClip : DownloadHandler
    {
        internal string url;

        // The clip decoded from the downloaded OGG; null when there is nothing to decode.
        public static AudioClip GetContent(UnityWebRequest www)
        {
            var h = (DownloadHandlerAudioClip)www.downloadHandler;
            try { return AudioClip.FromOgg(h.data, Path.GetFileNameWithoutExtension(Uri.UnescapeDataString(h.url))); }
            catch (Exception e) { Debug.LogError("Cannot decode audio clip " + h.url + ": " + e.Message); return null; }
        }
    }

    public static class UnityWebRequestMultimedia
    {
        /// <summary>
        /// audioType is ignored here, and GetContent decodes every download as OGG. Unity instead
        /// picks the decoder from the given AudioType.
        /// </summary>
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType)
            => new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerAudioClip { url = uri } };
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false }); // its servers are on loopback
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        internal byte[] body;
        volatile bool finished;
        volatile float received;

        readonly string url, method;
        /// <summary>
        /// Every request here starts with a plain DownloadHandler, even one made with this
        /// constructor. In Unity, the UnityWebRequest(url, method) constructor attaches no download
        /// handler.
        /// </summary>
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError => responseCode >= 400;

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        bool Local => !url.Contains("://") || url.StartsWith("file://", StringComparison.OrdinalIgnoreCase);

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET");
        public static UnityWebRequest Put(string uri, byte[] bodyData) => new UnityWebRequest(uri, "PUT") { body = bodyData };

        public void SetRequestHeader(string name, string value) => headers[name] = value;

        // Starts the transfer; the operation is done on the first frame after the whole response has arrived.
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation();
            Action poll = null;
            poll = () =>
            {
                op.progress = finished ? 1 : received;
                if (!finished) return;
                op.isDone = true;
                Engine.Frame -= poll;
            };
            Engine.Frame += poll;
            // A local file is read at once, so its load takes the same frames on every machine.
            if (Local) Transfer();
            else Task.Run(Transfer);
            return op;
        }

        public UnityWebRequestAsyncOperation Send() => SendWebRequest();

        public void Dispose() => cancel.Cancel();

        void Transfer()
        {
            try
            {
                if (Local)
                {
                    string path = url.Contains("://") ? "/" + Uri.UnescapeDataString(url.Substring(7)).TrimStart('/') : url;
                    downloadHandler.data = File.ReadAllBytes(path);
                    responseCode = 200;
                }
                else Fetch();
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e is OperationCanceledException ? "Request aborted" : e.Message;
                downloadHandler.data = new byte[0];
            }
            finished = true;
        }

        void Fetch()
        {
            var msg = new HttpRequestMessage(new HttpMethod(method), Route(url));
            if (body != null) msg.Content = new ByteArrayContent(body);
            foreach (var h in headers)
                if (!msg.Headers.TryAddWithoutValidation(h.Key, h.Value)) msg.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
            using var resp = client.Send(msg, HttpCompletionOption.ResponseHeadersRead, cancel.Token);
            responseCode = (long)resp.StatusCode;
            long? total = resp.Content.Headers.ContentLength;
            using var stream = resp.Content.ReadAsStream(cancel.Token);
            var got = new MemoryStream();
            var chunk = new byte[65536];
            int n;
            while ((n = stream.Read(chunk, 0, chunk.Length)) > 0)
            {
                got.Write(chunk, 0, n);
                if (total > 0) received = (float)got.Length / total.Value;
            }
            downloadHandler.data = got.ToArray();
            if (responseCode >= 400) error = "HTTP/1.1 " + responseCode + " " + resp.ReasonPhrase;
        }

        // UNITY_HOSTS, read at each request: "host=address:port;..." sends that host's requests to http://address:port.
        static string Route(string url)
        {
            var u = new Uri(url);
            foreach (var entry in (Environment.GetEnvironmentVariable("UNITY_HOSTS") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                var kv = entry.Split('=', 2);
                if (kv.Length == 2 && string.Equals(kv[0].Trim(), u.Host, StringComparison.OrdinalIgnoreCase))
                    return "http://" + kv[1].Trim() + u.PathAndQuery;
            }
            return url;
        }
    }
}
