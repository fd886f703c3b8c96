// Stand-in for Unity's WWW download class: the fetch happens at once, inside the constructor.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    /// <summary>A download of a file://, http:// or https:// URL (or a plain path) that is done when constructed.</summary>
    public class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private AssetBundle bundle;

        /// <summary>Fetches the URL; on failure error says why.</summary>
        public WWW(string url)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    using (HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult())
                    {
                        if (!response.IsSuccessStatusCode)
                            throw new HttpRequestException((int)response.StatusCode + " " + (response.ReasonPhrase ?? response.StatusCode.ToString()));
                        bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    }
                }
                else
                {
                    bytes = File.ReadAllBytes(url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url);
                }
            }
            catch (Exception e)
            {
                error = e.Message;
                bytes = new byte[0];
            }
        }

        /// <summary>Fetches the URL like the constructor; there is no cache, so version is ignored.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        /// <summary>The URL that was fetched.</summary>
        public string url { get; private set; }

        /// <summary>Null on success, else what failed.</summary>
        public string error { get; private set; }

        /// <summary>The fetched bytes (empty on error).</summary>
        public byte[] bytes { get; private set; }

        /// <summary>The bytes as UTF-8 text; null on error.</summary>
        public string text
        {
            get { return error == null ? Encoding.UTF8.GetString(bytes) : null; }
        }

        /// <summary>A new texture decoded from the bytes on each call.</summary>
        public Texture2D texture
        {
            get
            {
                var result = new Texture2D(1, 1);
                result.LoadImage(bytes);
                return result;
            }
        }

        /// <summary>The bytes opened as an asset bundle (once per WWW); null on error.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && error == null) bundle = AssetBundle.LoadFromMemory(bytes);
                return bundle;
            }
        }

        /// <summary>Nothing to free: the fetch is already over.</summary>
        public void Dispose() { }
    }

    /// <summary>Unity's download cache; the cache is always ready.</summary>
    public static class Caching
    {
        /// <summary>Always true.</summary>
        public static bool ready
        {
            get { return true; }
        }
    }
}
