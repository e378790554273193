// Stand-in for the game engine's web requests. It sends real HTTP; GAME_SERVER_BASE (a base
// address such as http://127.0.0.1:8080) sends every https://host/... request to that base instead.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// <summary>
    /// Starts a real HTTP GET when the request is sent, and fills in the result only when Finish
    /// blocks on the answer.
    /// </summary>
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        /// <summary>
        /// Every request times out after ten seconds, while Unity's default timeout of 0 means
        /// none.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly string url;
        Task<HttpResponseMessage> sending;

        UnityWebRequest(string url) => this.url = url;

        public Result result { get; private set; } = Result.InProgress;
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Get(string url) => new UnityWebRequest(url);
        public static string EscapeURL(string s) => Uri.EscapeDataString(s);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            string target = url, server = Environment.GetEnvironmentVariable("GAME_SERVER_BASE");
            if (!string.IsNullOrEmpty(server) && url.StartsWith("https://"))
            {
                int path = url.IndexOf('/', 8);
                target = server.TrimEnd('/') + (path < 0 ? "/" : url.Substring(path));
            }
            sending = client.GetAsync(target);
            return new UnityWebRequestAsyncOperation { request = this };
        }

        /// <summary>Waits until the answer or the failure has come.</summary>
        internal void Finish()
        {
            if (result != Result.InProgress) return;
            try
            {
                HttpResponseMessage response = sending.GetAwaiter().GetResult();
                downloadHandler.text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
            }
            catch (Exception)
            {
                result = Result.ConnectionError;
            }
        }

        public void Dispose() { }
    }

    public class DownloadHandler
    {
        public string text = "";
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequest request;
        internal override void Wait() => request.Finish();
    }
}
