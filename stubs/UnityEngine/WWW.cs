// Stands in for Unity's WWW: reads a file:// or http:// url on a background task.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient s_http = new HttpClient();

        readonly string m_url;
        readonly Task m_task;
        volatile bool m_isDone;
        byte[] m_bytes = new byte[0];
        string m_error;
        AssetBundle m_assetBundle;

        public WWW(string url)
        {
            m_url = url;
            m_task = Task.Run(load);
        }

        /// <summary>
        /// The version is ignored and nothing is cached in this stub, unlike Unity, which keeps the
        /// download in its cache under that version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        void load()
        {
            try
            {
                if (m_url.StartsWith("file://"))
                {
                    string path = Uri.UnescapeDataString(m_url.Substring("file://".Length));
                    if (File.Exists(path))
                        m_bytes = File.ReadAllBytes(path);
                    else
                        m_error = "Couldn't open file " + path;
                }
                else if (m_url.StartsWith("http://") || m_url.StartsWith("https://"))
                {
                    HttpResponseMessage response = s_http.GetAsync(m_url).Result;
                    m_bytes = response.Content.ReadAsByteArrayAsync().Result;
                    if (!response.IsSuccessStatusCode)
                        m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                else
                {
                    m_error = "<url> malformed";
                }
            }
            catch (Exception e)
            {
                m_error = (e is AggregateException && e.InnerException != null ? e.InnerException : e).Message;
            }
            finally
            {
                m_isDone = true;
            }
        }

        void wait()
        {
            if (!m_isDone)
                m_task.Wait();
        }

        public bool isDone { get { return m_isDone; } }

        public string error
        {
            get
            {
                wait();
                return m_error;
            }
        }

        public byte[] bytes
        {
            get
            {
                wait();
                return m_bytes;
            }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        // A new texture sized from the PNG header, or Unity's 8x8 stand-in picture when the data is no PNG.
        public Texture2D texture
        {
            get
            {
                byte[] b = bytes;
                if (b.Length >= 24 && b[0] == 0x89 && b[1] == (byte)'P' && b[2] == (byte)'N' && b[3] == (byte)'G')
                    return new Texture2D(readInt(b, 16), readInt(b, 20));
                return new Texture2D(8, 8);
            }
        }

        static int readInt(byte[] b, int at)
        {
            return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }

        // The placeholder bundle file holds its key on one line.
        public AssetBundle assetBundle
        {
            get
            {
                if (m_assetBundle == null && error == null)
                {
                    string key = text.Trim('\uFEFF', ' ', '\t', '\r', '\n');
                    int eol = key.IndexOfAny(new char[] { '\r', '\n' });
                    if (eol >= 0)
                        key = key.Substring(0, eol).Trim();
                    m_assetBundle = AssetBundle.open(key);
                }
                return m_assetBundle;
            }
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which aborts a running download and frees its
        /// data.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
