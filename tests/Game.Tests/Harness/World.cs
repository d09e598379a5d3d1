using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

// Each test starts processes of the start; run one test at a time so that they keep their pace.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A test's world: the stand-in server and web host on free loopback ports, with server.xml
/// pointing at them, and the players: each a process of the start, as a player runs it.
/// </summary>
public class World : IDisposable
{
    public readonly GameServer server;
    public readonly string webRoot;
    public readonly string webHttp;
    private readonly string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    private readonly List<Player> players = new List<Player>();

    public World()
    {
        string root = Start.Program.findRoot();
        int tcp = freePort(), http = freePort();
        webRoot = Path.Combine(dir, "web");
        copy(Path.Combine(root, "data", "web"), webRoot);
        string serverXml = Path.Combine(webRoot, "android", "server.xml");
        File.WriteAllText(serverXml, File.ReadAllText(serverXml).Replace(Start.Program.TcpPort.ToString(), tcp.ToString()).Replace((Start.Program.TcpPort + 1).ToString(), (tcp + 1).ToString()));
        webHttp = "http://127.0.0.1:" + http + "/android/";
        server = new GameServer(tcp, tcp + 1, http, webRoot, Path.Combine(root, "data", "StreamingAssets", "resources"));
        server.log = TextWriter.Null;
        server.Start();
    }

    /// <summary>A new player: the start with its own home folder (its phone).</summary>
    public Player Player(string name = "p1", bool newSet = false)
    {
        Player p = new Player(Path.Combine(dir, name), webHttp, newSet);
        players.Add(p);
        return p;
    }

    public void Dispose()
    {
        foreach (Player p in players)
            p.Dispose();
        server.Stop();
        try { Directory.Delete(dir, true); } catch (IOException) { }
    }

    private static int freePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    private static void copy(string from, string to)
    {
        foreach (string d in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
            Directory.CreateDirectory(d.Replace(from, to));
        Directory.CreateDirectory(to);
        foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            File.Copy(f, f.Replace(from, to));
    }
}
