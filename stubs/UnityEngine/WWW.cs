// Stand-in for the Unity engine's WWW (plain replacement; real HTTP through HttpClient).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        /// <summary>
        /// Every request shares this client and so gives up after 30 seconds, leaving the
        /// exception's message in error; Unity's WWW sets no time limit of its own.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        volatile string err;
        volatile byte[] body = new byte[0];

        public bool isDone => done;
        public string error => err;
        public string text => Encoding.UTF8.GetString(body);

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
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
                    if (!response.IsSuccessStatusCode) err = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e) { err = e.Message; }
            finally { done = true; }
        }

        public void Dispose() { cancel.Cancel(); }
    }
}
