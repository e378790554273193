using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh data folder and log, with no server and the title's
/// modes, and ends checking that the stand-in logged no error.</summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        Scenes.Register();
        string data = Path.Combine(Path.GetTempPath(), "game-tests-data");
        if (Directory.Exists(data)) Directory.Delete(data, true);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", data);
        Environment.SetEnvironmentVariable("GAME_SERVER_BASE", "http://127.0.0.1:9");
        Host.Log.Clear();
        Host.Errors.Clear();
        Host.QuitRequested = false;
        // The modes and movement values as the title screen leaves them; statics outlive scenes.
        (HomeRunManager.CurrentlyInHomeRun, Skate.currentlyInSkate, Multiplayer.inMultiplayer) = (false, false, false);
        (MenuNavigation.customMode, BossLauncher.BossCheckpointReached, LevelComplete.fixBackground) = (false, false, false);
        (Movement.speed, Movement.jumpForce, Progress.EnBedaineActivated) = (7, 23, false);
    }

    WebServer server;

    /// <summary>Starts the web server stand-in on a free loopback port and points the game at it.</summary>
    protected void Serve(int latestPatchId)
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = new WebServer(port, latestPatchId);
        Environment.SetEnvironmentVariable("GAME_SERVER_BASE", "http://127.0.0.1:" + port);
    }

    /// <summary>Asks the web server stand-in directly, as another player's game would.</summary>
    protected static string Fetch(string path)
    {
        using var client = new HttpClient();
        using var response = client.Send(new HttpRequestMessage(HttpMethod.Get, Environment.GetEnvironmentVariable("GAME_SERVER_BASE") + "/" + path));
        return new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
    }

    public void Dispose()
    {
        server?.Dispose();
        Assert.Empty(Host.Errors);
    }

    protected static GameObject Find(string path) => GameObject.Find(path);

    protected static T Get<T>(string path) => GameObject.Find(path).GetComponent<T>();

    /// <summary>Sounds reported since the log was last cleared.</summary>
    protected static int Sounds(string name) => Host.Log.FindAll(l => l == "sound " + name).Count;
}
