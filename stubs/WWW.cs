// Stand-in for Unity's WWW download: fetches at once, from disk for file:// URLs, else by HTTP
// (a POST when a body is given).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        public string error;
        byte[] bytes;
        public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);

        /// <summary>
        /// Fetches before returning, unlike Unity's WWW, which downloads in the background.
        /// </summary>
        public WWW(string url, byte[] postData = null, Dictionary<string, string> headers = null)
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile)
                {
                    bytes = File.ReadAllBytes(uri.LocalPath);
                    return;
                }
                var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
                if (postData != null) request.Content = new ByteArrayContent(postData);
                foreach (var header in headers ?? new Dictionary<string, string>())
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                var response = client.Send(request);
                response.EnsureSuccessStatusCode();
                bytes = response.Content.ReadAsByteArrayAsync().Result;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        // Keeps the bytes undecoded: nothing is drawn.
        public void LoadImageIntoTexture(Texture2D texture) => texture.data = bytes;

        public void Dispose() => bytes = null;
    }
}
