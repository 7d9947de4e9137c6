// Stand-in for UnityEngine.WWW: a real GET (HttpClient, or the file for file:// URLs), made in the constructor and done
// from the next frame on, as in Unity; the text/bytes/error of the answer and its texture (the periph Texture2D's PNG decoder).
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public string url { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public string error { get; private set; }
        readonly int m_Frame = Time.frameCount;
        public bool isDone { get { return Time.frameCount > m_Frame; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public override bool keepWaiting { get { return !isDone; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public WWW(string url)
        {
            this.url = url;
            try
            {
                // "file:///" + an absolute path (four slashes) is that path to the engine, not a network share.
                var uri = new Uri(url.StartsWith("file:////") ? url.Remove(7, 1) : url);
                if (uri.IsFile)
                    bytes = File.ReadAllBytes(uri.LocalPath);
                else
                {
                    using (HttpResponseMessage r = s_Client.GetAsync(uri).GetAwaiter().GetResult())
                    {
                        bytes = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                        if (!r.IsSuccessStatusCode)
                            error = (int)r.StatusCode + " " + r.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                error = e.InnerException?.Message ?? e.Message;
            }
        }

        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                LoadImageIntoTexture(t);
                return t;
            }
        }

        public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }

        public void Dispose() { }
    }
}
