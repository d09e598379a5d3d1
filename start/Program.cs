using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;

namespace Start
{
    /// <summary>
    /// Starts the game: the stand-in server and web host (unless --no-server), then the game's
    /// first scene, and runs frames, reading the player's commands from standard input.
    /// </summary>
    public static class Program
    {
        public const int TcpPort = 9100, HttpPort = 9180;

        public static int Main(string[] args)
        {
            string home = "run";
            bool newSet = false, server = true;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--new") newSet = true;
                else if (args[i] == "--no-server") server = false;
                else if (args[i] == "--home") home = args[++i];
            }
            string root = findRoot();
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_WEB_HTTP")))
                Environment.SetEnvironmentVariable("GAME_WEB_HTTP", "http://127.0.0.1:" + HttpPort + "/android/");
            GameServer gameServer = null;
            if (server)
            {
                gameServer = new GameServer(TcpPort, TcpPort + 1, HttpPort, Path.Combine(root, "data", "web"), Path.Combine(root, "data", "StreamingAssets", "resources"));
                gameServer.Start();
            }
            Runner runner = new Runner(Path.GetFullPath(home), newSet, Console.Out);
            BlockingCollection<string> commands = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                    commands.Add(line);
                commands.CompleteAdding();
            }) { IsBackground = true }.Start();
            runner.Boot();
            while (true)
            {
                // as on a device, a command (a tap) comes in a frame of its own, after a new scene's Start
                runner.Frame();
                string command;
                if (commands.TryTake(out command))
                {
                    if (!runner.Execute(command))
                        break;
                }
                else if (commands.IsCompleted)
                    break;
            }
            if (gameServer != null)
                gameServer.Stop();
            return 0;
        }

        /// <summary>The repository's folder, where data/ lies.</summary>
        public static string findRoot()
        {
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "data", "web")))
                dir = dir.Parent;
            return dir == null ? Directory.GetCurrentDirectory() : dir.FullName;
        }
    }
}
