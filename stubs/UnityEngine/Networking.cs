// Stand-in for the Unity engine's web requests (UnityEngine.Networking): real HTTP through the
// runtime's HttpClient with the system proxy settings; a texture is made from PNG bytes.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] bytes = new byte[0];
        public string text => System.Text.Encoding.UTF8.GetString(bytes);
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        /// <summary>
        /// A texture from PNG bytes (size from the header); none from anything else. As in Unity, a
        /// request that failed on the network has no content to read: it throws.
        /// </summary>
        public static Texture2D GetContent(UnityWebRequest www)
        {
            if (!string.IsNullOrEmpty(www.error) && !www.isHttpError) throw new InvalidOperationException(www.error);
            byte[] b = www.downloadHandler.bytes;
            byte[] sig = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            // Only PNG data yields a texture here, and that texture holds just the width and
            // height read big-endian from header bytes 16 to 23, with no pixels. Unity also
            // decodes JPEG data, which gives null in this stub.
            if (b.Length < 24) return null;
            for (int i = 0; i < 8; i++) if (b[i] != sig[i]) return null;
            int width = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
            int height = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
            return new Texture2D(width, height) { name = www.url };
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequest request;
        public override bool isDone => request.isDone;
    }

    public class UnityWebRequest
    {
        readonly HttpMethod method;
        readonly FormUrlEncodedContent content;
        Task task;

        UnityWebRequest(string url, HttpMethod method, FormUrlEncodedContent content, DownloadHandler handler)
        {
            this.url = url;
            this.method = method;
            this.content = content;
            downloadHandler = handler;
        }

        public string url { get; }
        public DownloadHandler downloadHandler { get; }
        public string error { get; private set; }
        public bool isHttpError { get; private set; }
        public bool isDone => task != null && task.IsCompleted;

        public static UnityWebRequest Post(string uri, WWWForm form)
        {
            return new UnityWebRequest(uri, HttpMethod.Post, new FormUrlEncodedContent(form.fields), new DownloadHandler());
        }

        internal static UnityWebRequest Get(string uri, DownloadHandler handler) => new UnityWebRequest(uri, HttpMethod.Get, null, handler);

        /// <summary>Host: requests sent and not yet answered.</summary>
        public static int InFlight;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            System.Threading.Interlocked.Increment(ref InFlight);
            task = Task.Run(Send);
            return new UnityWebRequestAsyncOperation { request = this };
        }

        async Task Send()
        {
            try
            {
                // The ten-second limit is fixed in this stub. Unity's request has no time limit
                // unless its timeout property is set.
                using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                using (HttpRequestMessage msg = new HttpRequestMessage(method, url) { Content = content })
                using (HttpResponseMessage res = await client.SendAsync(msg))
                {
                    downloadHandler.bytes = await res.Content.ReadAsByteArrayAsync();
                    isHttpError = (int)res.StatusCode >= 400;
                    if (isHttpError) error = "HTTP/1.1 " + (int)res.StatusCode + " " + res.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.InnerException?.Message ?? e.Message;
            }
            System.Threading.Interlocked.Decrement(ref InFlight);
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => UnityWebRequest.Get(uri, new DownloadHandlerTexture());
    }
}
