// Stand-in for the game's web servers: it answers the version check with the latest patch id it was
// given, and stores and lists leaderboard scores in memory, on a loopback address and port.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;

public sealed class WebServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly int latestPatchId;
    readonly Dictionary<string, List<(string name, string score)>> boards = new Dictionary<string, List<(string, string)>>();

    public WebServer(int port, int latestPatchId)
    {
        this.latestPatchId = latestPatchId;
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        Task.Run(Serve);
    }

    /// <summary>dotnet run --project stubs/WebServer -- PORT LATEST_PATCH_ID</summary>
    static void Main(string[] args)
    {
        using var server = new WebServer(int.Parse(args[0]), int.Parse(args[1]));
        Console.WriteLine($"listening on http://127.0.0.1:{args[0]}/ (latest patch {args[1]})");
        Task.Delay(-1).Wait();
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            try
            {
                string body = Answer(context.Request.Url.AbsolutePath, context.Request.QueryString);
                context.Response.StatusCode = body == null ? 404 : 200;
                byte[] bytes = Encoding.UTF8.GetBytes(body ?? "");
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception) { context.Response.Abort(); }
        }
    }

    string Answer(string path, System.Collections.Specialized.NameValueCollection query)
    {
        string board = path == "/game_HomeRun_Leaderboard.php" ? query["homerun"]
            : path == "/skate_leaderboard.php" || path == "/game_Skate_Leaderboard.php" ? "skate" : null;
        if (path == "/game_versions.php") return latestPatchId.ToString();
        if (board == null) return null;
        lock (boards)
        {
            if (!boards.TryGetValue(board, out var scores)) boards[board] = scores = new List<(string, string)>();
            if (query["post"] == "1")
            {
                scores.Add((query["username"], query["score"]));
                return "";
            }
            // The ten best, best first, as rank|name|score entries each ended by a backslash.
            var best = scores.OrderByDescending(s => double.Parse(s.score, CultureInfo.InvariantCulture)).Take(10);
            return string.Concat(best.Select((s, i) => $"{i + 1}|{s.name}|{s.score}\\"));
        }
    }

    public void Dispose() => listener.Close();
}
