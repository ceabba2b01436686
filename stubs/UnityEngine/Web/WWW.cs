// Stand-in for the Unity engine's WWW.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace UnityEngine
{
    public sealed class WWW : YieldInstruction, IDisposable
    {
        private readonly string m_Url;
        private byte[] m_Bytes;
        private Dictionary<string, string> m_ResponseHeaders;
        private string m_Error;
        private bool m_Disposed;

        public WWW(string url)
            : this(url, null, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Url = url;
            byte[] body;
            Dictionary<string, string> responseHeaders;
            if (WebServerStandIn.TryAnswer(url, out body, out responseHeaders))
            {
                m_Bytes = body;
                m_ResponseHeaders = responseHeaders;
            }
            else
            {
                m_Bytes = new byte[0];
                m_ResponseHeaders = responseHeaders;
                m_Error = "Cannot connect to destination host";
            }
        }

        public string url
        {
            get { return m_Url; }
        }

        public bool isDone
        {
            get { return true; }
        }

        public float progress
        {
            get { return 1f; }
        }

        public string error
        {
            get { return m_Error; }
        }

        public byte[] bytes
        {
            get
            {
                CheckDisposed();
                return m_Bytes;
            }
        }

        public string text
        {
            get
            {
                CheckDisposed();
                return Encoding.UTF8.GetString(m_Bytes);
            }
        }

        public Dictionary<string, string> responseHeaders
        {
            get
            {
                CheckDisposed();
                return m_ResponseHeaders;
            }
        }

        public Texture2D texture
        {
            get
            {
                Texture2D result = new Texture2D(2, 2);
                LoadImageIntoTexture(result);
                return result;
            }
        }

        public override bool KeepWaiting
        {
            get { return !isDone; }
        }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            CheckDisposed();
            tex.LoadImage(m_Bytes);
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        public void Dispose()
        {
            m_Disposed = true;
            m_Bytes = new byte[0];
            m_ResponseHeaders = new Dictionary<string, string>();
        }

        private void CheckDisposed()
        {
            if (m_Disposed)
            {
                throw new ObjectDisposedException("WWW", "WWW class has already been disposed.");
            }
        }
    }
}
