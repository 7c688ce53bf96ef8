// Stand-in for the Unity engine (not the engine): WWW does its real HTTP GET or POST (HttpClient)
// in the background; a coroutine yielding it waits until it is done. file:// addresses read the file.
// WWWForm builds a url-encoded form body.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        readonly List<string> m_kFieldNames = new List<string>();
        readonly List<string> m_kFieldValues = new List<string>();

        public void AddField(string fieldName, string value)
        {
            m_kFieldNames.Add(fieldName);
            m_kFieldValues.Add(value ?? "");
        }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = ContentType;
                return h;
            }
        }

        internal string ContentType { get { return "application/x-www-form-urlencoded"; } }

        // name=value pairs joined by '&', both escaped
        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < m_kFieldNames.Count; i++)
                {
                    if (i > 0) sb.Append('&');
                    sb.Append(Uri.EscapeDataString(m_kFieldNames[i])).Append('=').Append(Uri.EscapeDataString(m_kFieldValues[i]));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }

    public sealed class WWW : IDisposable, IYieldUntilDone
    {
        static readonly HttpClient s_kClient = CreateClient();

        readonly string m_strUrl;
        readonly CancellationTokenSource m_kCancel = new CancellationTokenSource();
        volatile bool m_bDone;
        byte[] m_kBytes;
        string m_strError;
        string m_strText;
        AssetBundle m_kBundle;

        static HttpClient CreateClient()
        {
            HttpClient c = new HttpClient();
            c.Timeout = TimeSpan.FromSeconds(60);
            return c;
        }

        public WWW(string url) : this(url, null, null, null) { }

        public WWW(string url, WWWForm form) : this(url, form.data, form.ContentType, null) { }

        public WWW(string url, byte[] postData) : this(url, postData, "application/x-www-form-urlencoded", null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, null, headers) { }

        WWW(string url, byte[] postData, string contentType, Dictionary<string, string> headers)
        {
            m_strUrl = url;
            Task.Run(delegate { return Fetch(url, postData, contentType, headers); });
        }

        async Task Fetch(string url, byte[] postData, string contentType, Dictionary<string, string> headers)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = new Uri(url).LocalPath;
                    if (File.Exists(path)) m_kBytes = File.ReadAllBytes(path);
                    else m_strError = "Couldn't open file " + path;
                    return;
                }
                HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null)
                {
                    ByteArrayContent body = new ByteArrayContent(postData);
                    string type = contentType;
                    if (headers != null && headers.ContainsKey("Content-Type")) type = headers["Content-Type"];
                    if (type == null) type = "application/x-www-form-urlencoded";
                    body.Headers.TryAddWithoutValidation("Content-Type", type);
                    request.Content = body;
                }
                if (headers != null)
                {
                    foreach (KeyValuePair<string, string> h in headers)
                    {
                        if (h.Key == "Content-Type") continue;
                        request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
                using (HttpResponseMessage response = await s_kClient.SendAsync(request, m_kCancel.Token).ConfigureAwait(false))
                {
                    m_kBytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if ((int)response.StatusCode >= 400) m_strError = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (OperationCanceledException)
            {
                if (m_strError == null) m_strError = m_kCancel.IsCancellationRequested ? "Aborted" : "Request timeout";
            }
            catch (Exception e)
            {
                m_strError = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            finally
            {
                if (m_kBytes == null) m_kBytes = new byte[0];
                m_bDone = true;
            }
        }

        public string url { get { return m_strUrl; } }
        public bool isDone { get { return m_bDone; } }
        /// <summary>
        /// Unity's progress moves between 0 and 1 as the download goes; this stub gives 0 until the
        /// request is done, then jumps straight to 1.
        /// </summary>
        public float progress { get { return m_bDone ? 1f : 0f; } }
        bool IYieldUntilDone.IsDoneForYield { get { return m_bDone; } }

        public string error { get { return m_bDone ? m_strError : null; } }

        public byte[] bytes { get { return m_bDone ? m_kBytes : new byte[0]; } }

        public string text
        {
            get
            {
                if (!m_bDone) return "";
                if (m_strText == null) m_strText = TextAsset.DecodeText(m_kBytes);
                return m_strText;
            }
        }

        // Images are not decoded (nothing is drawn): a downloaded image is a blank texture.
        public Texture2D texture
        {
            get { return m_bDone && m_strError == null ? new Texture2D(2, 2) : null; }
        }

        // The downloaded bytes as a bundle (its main asset is their text).
        public AssetBundle assetBundle
        {
            get
            {
                if (!m_bDone || m_strError != null) return null;
                if (m_kBundle == null) m_kBundle = AssetBundle.FromBytes(m_kBytes);
                return m_kBundle;
            }
        }

        public void Dispose()
        {
            if (!m_bDone) m_kCancel.Cancel();
        }

        // No cache in the stand-in: every call downloads.
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }

        public static string UnEscapeURL(string s) { return UnEscapeURL(s, Encoding.UTF8); }

        public static string UnEscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            if (s.IndexOf('%') < 0 && s.IndexOf('+') < 0) return s;
            List<byte> bytes = new List<byte>();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '+') bytes.Add((byte)' ');
                else if (c == '%' && i + 2 < s.Length && IsHex(s[i + 1]) && IsHex(s[i + 2]))
                {
                    bytes.Add(Convert.ToByte(s.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else bytes.AddRange(e.GetBytes(c.ToString()));
            }
            return e.GetString(bytes.ToArray());
        }

        static bool IsHex(char c) { return (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F'); }
    }
}
