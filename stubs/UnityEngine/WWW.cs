// Stand-in for the Unity engine's WWW and WWWForm (plain replacement; real HTTP through HttpClient).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        volatile string err;
        volatile byte[] body = new byte[0];
        volatile Dictionary<string, string> headersIn = new Dictionary<string, string>();

        public string url { get; private set; }
        public bool isDone { get { return done; } }
        public string error { get { return err; } }
        public byte[] bytes { get { return body; } }
        public string text { get { return Encoding.UTF8.GetString(body); } }
        public float progress { get { return done ? 1f : 0f; } }
        public float uploadProgress { get { return done ? 1f : 0f; } }
        public int bytesDownloaded { get { return body.Length; } }
        public Dictionary<string, string> responseHeaders { get { return headersIn; } }
        public Texture2D texture { get { return new Texture2D(2, 2); } }

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null) request.Content = new ByteArrayContent(postData);
            if (headers != null)
                foreach (var h in headers)
                {
                    if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                    {
                        if (request.Content == null) request.Content = new ByteArrayContent(new byte[0]);
                        request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(h.Value);
                    }
                    else if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            Task.Run(() => Send(request));
        }

        async Task Send(HttpRequestMessage request)
        {
            try
            {
                using (var response = await client.SendAsync(request, cancel.Token))
                {
                    body = await response.Content.ReadAsByteArrayAsync(cancel.Token);
                    headersIn = response.Headers.Concat(response.Content.Headers)
                        .GroupBy(h => h.Key.ToUpperInvariant())
                        .ToDictionary(g => g.Key, g => string.Join(", ", g.First().Value));
                    if (!response.IsSuccessStatusCode) err = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e) { err = e.Message; }
            finally { done = true; }
        }

        public void Dispose() { cancel.Cancel(); }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }
    }

    public class WWWForm
    {
        readonly StringBuilder fields = new StringBuilder();
        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }
        public byte[] data { get { return Encoding.UTF8.GetBytes(fields.ToString()); } }
        public void AddField(string fieldName, string value)
        {
            if (fields.Length > 0) fields.Append('&');
            fields.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
        }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }
}
