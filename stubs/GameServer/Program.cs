// Stand-in for the game's server: the console program
using System;
using System.Threading;

public static class Program
{
    // GameServer <tcpPort> <httpPort> <webRoot> <resourcesDir>; UDP chat on tcpPort+1
    public static int Main(string[] args)
    {
        if (args.Length != 4)
        {
            Console.Error.WriteLine("usage: GameServer <tcpPort> <httpPort> <webRoot> <resourcesDir>");
            return 1;
        }
        int tcpPort = int.Parse(args[0]);
        int httpPort = int.Parse(args[1]);
        GameServer server = new GameServer(tcpPort, tcpPort + 1, httpPort, args[2], args[3]);
        server.Start();
        Console.WriteLine("GameServer: tcp 127.0.0.1:{0}, udp 127.0.0.1:{1}, http://127.0.0.1:{2}/ (Ctrl+C stops)", tcpPort, tcpPort + 1, httpPort);
        ManualResetEvent stopped = new ManualResetEvent(false);
        Console.CancelKeyPress += (sender, e) =>
        {
            e.Cancel = true;
            stopped.Set();
        };
        stopped.WaitOne();
        server.Stop();
        return 0;
    }
}
