// Stand-in for UnityEngine.Networking.UnityWebRequest (the old isNetworkError/isHttpError API)
// and UnityEngine.WWW, over HttpClient. The request runs on a task; the operation is done when
// it finishes. A plain file path or a file:// URL is read from disk.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] m_Data = Array.Empty<byte>();

        public byte[] data
        {
            get { return m_Data; }
        }

        /// <summary>UTF-8; a byte order mark is dropped.</summary>
        public string text
        {
            get
            {
                using (var reader = new StreamReader(new MemoryStream(m_Data), System.Text.Encoding.UTF8, true))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient();
        private readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();

        public UnityWebRequest(string url)
        {
            this.url = url;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri);
        }

        public string url { get; set; }

        /// <summary>
        /// Unity's UnityWebRequest(string) constructor leaves downloadHandler null, and only Get
        /// attaches a buffering handler. Here every request gets a handler that collects the
        /// response bytes, however it was created.
        /// </summary>
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public string error { get; private set; }

        public bool isNetworkError { get; private set; }

        public bool isHttpError { get; private set; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation();
            Task.Run(async () =>
            {
                Fetched result = await Fetch(url, m_Cancel.Token);
                downloadHandler.m_Data = result.Data;
                error = result.Error;
                isNetworkError = result.NetworkError;
                isHttpError = result.HttpError;
                op.Finish();
            });
            return op;
        }

        public void Dispose()
        {
            m_Cancel.Cancel();
        }

        internal struct Fetched
        {
            public byte[] Data;
            public string Error;
            public bool NetworkError;
            public bool HttpError;
        }

        internal static async Task<Fetched> Fetch(string url, CancellationToken cancel)
        {
            var result = new Fetched { Data = Array.Empty<byte>() };
            try
            {
                bool isUri = Uri.TryCreate(url, UriKind.Absolute, out Uri uri);
                if (isUri && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                {
                    using (HttpResponseMessage response = await s_Client.GetAsync(uri, cancel))
                    {
                        result.Data = await response.Content.ReadAsByteArrayAsync(cancel);
                        if (!response.IsSuccessStatusCode)
                        {
                            result.HttpError = true;
                            result.Error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
                else
                {
                    string path = isUri && uri.IsFile ? uri.LocalPath : url;
                    result.Data = await File.ReadAllBytesAsync(path, cancel);
                }
            }
            catch (Exception e)
            {
                result.NetworkError = true;
                result.Error = e.Message;
            }
            return result;
        }
    }
}

namespace UnityEngine
{
    public class WWW
    {
        private volatile bool m_IsDone;
        private byte[] m_Bytes = Array.Empty<byte>();

        public WWW(string url)
        {
            Task.Run(async () =>
            {
                UnityWebRequest.Fetched result = await UnityWebRequest.Fetch(url, CancellationToken.None);
                m_Bytes = result.Data;
                m_IsDone = true;
            });
        }

        public bool isDone
        {
            get { return m_IsDone; }
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }
    }
}
