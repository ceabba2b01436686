// Stand-in for the web servers that the Unity engine's WWW reaches: an in-process registry of answers by address.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public static class WebServerStandIn
    {
        private sealed class Answer
        {
            public byte[] body;
            public Dictionary<string, string> headers;
        }

        private static readonly object s_lock = new object();
        private static readonly Dictionary<string, Answer> s_answers = new Dictionary<string, Answer>();
        private static readonly List<string> s_requestedUrls = new List<string>();

        public static void Register(string url, string text)
        {
            Register(url, Encoding.UTF8.GetBytes(text ?? ""), null);
        }

        public static void Register(string url, byte[] bytes)
        {
            Register(url, bytes, null);
        }

        public static void Register(string url, byte[] bytes, IDictionary<string, string> headers)
        {
            Dictionary<string, string> answerHeaders = new Dictionary<string, string>();
            answerHeaders["STATUS"] = "HTTP/1.1 200 OK";
            if (headers != null)
            {
                foreach (KeyValuePair<string, string> header in headers)
                {
                    answerHeaders[header.Key.ToUpperInvariant()] = header.Value;
                }
            }
            lock (s_lock)
            {
                s_answers[url] = new Answer { body = bytes != null ? (byte[])bytes.Clone() : new byte[0], headers = answerHeaders };
            }
        }

        public static void Clear()
        {
            lock (s_lock)
            {
                s_answers.Clear();
                s_requestedUrls.Clear();
            }
        }

        public static IList<string> RequestedUrls
        {
            get
            {
                lock (s_lock)
                {
                    return s_requestedUrls.ToArray();
                }
            }
        }

        internal static bool TryAnswer(string url, out byte[] body, out Dictionary<string, string> headers)
        {
            lock (s_lock)
            {
                s_requestedUrls.Add(url);
                Answer answer;
                if (!s_answers.TryGetValue(url, out answer))
                {
                    int query = url.IndexOf('?');
                    if (query < 0 || !s_answers.TryGetValue(url.Substring(0, query), out answer))
                    {
                        body = new byte[0];
                        headers = new Dictionary<string, string>();
                        return false;
                    }
                }
                body = (byte[])answer.body.Clone();
                headers = new Dictionary<string, string>(answer.headers);
                return true;
            }
        }
    }
}
