using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

/// <summary>
/// One run of the start: commands go to its standard input, the screen's texts come back
/// from its standard output.
/// </summary>
public class Player : IDisposable
{
    private readonly Process process;
    private readonly List<string> lines = new List<string>();
    private int mark;
    public readonly string home;

    public Player(string home, string webHttp, bool newSet)
    {
        this.home = home;
        string startDll = Path.Combine(AppContext.BaseDirectory.Replace(Path.Combine("tests", "Game.Tests"), "start"), "start.dll");
        ProcessStartInfo info = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        foreach (string a in new[] { startDll, "--no-server", "--home", home })
            info.ArgumentList.Add(a);
        if (newSet)
            info.ArgumentList.Add("--new");
        info.Environment["GAME_WEB_HTTP"] = webHttp;
        process = Process.Start(info);
        process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
        process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add("! " + e.Data); };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
    }

    public void Send(string command)
    {
        process.StandardInput.WriteLine(command);
        process.StandardInput.Flush();
    }

    /// <summary>Waits for a printed line holding the text, after the last one waited for.</summary>
    public bool WaitFor(string text, double seconds = 30)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (DateTime.Now < end)
        {
            lock (lines)
            {
                for (int i = mark; i < lines.Count; i++)
                    if (lines[i].Contains(text))
                    {
                        mark = i + 1;
                        return true;
                    }
            }
            Thread.Sleep(50);
        }
        return false;
    }

    /// <summary>Sends `ui` and gives the lines of the listing.</summary>
    public List<string> Ui()
    {
        int from;
        lock (lines) from = lines.Count;
        Send("ui");
        WaitFor("(end of ui)");
        lock (lines)
        {
            int end = lines.FindLastIndex(l => l == "(end of ui)");
            return lines.Skip(from).Take(end - from).ToList();
        }
    }

    /// <summary>The `ui` line that holds the text, once it shows.</summary>
    public string UiLine(string text, double seconds = 15)
    {
        for (DateTime end = DateTime.Now.AddSeconds(seconds); ; )
        {
            string line = Ui().FirstOrDefault(l => l.Contains(text));
            if (line != null || DateTime.Now > end)
                return line;
            Thread.Sleep(200);
        }
    }

    /// <summary>
    /// A new player from the login scene to the hall: the New set taps and names itself; the old set
    /// registers, makes a role (a boy) and picks a channel. With no name the role takes a random one.
    /// </summary>
    public void EnterHall(string name, bool newSet)
    {
        Assert.True(WaitFor(newSet ? "label_serverName: " : "label_account: ", 90), Output);
        // a scene's controllers start in its first frame
        Ui();
        Send(newSet ? "click btn_login" : "click loginPanel/btn_login");
        if (!newSet)
            Send("click btn_quiceRegist");
        Assert.True(WaitFor("scene: chooseRole", 60), Output);
        Ui();
        if (newSet)
        {
            Send(name == null ? "click btn_random" : "input input_changeName " + name);
            Send("click btn_enterhall");
        }
        else
        {
            Send("click boy");
            Send(name == null ? "click btn_random" : "input innput_name " + name);
            Send("click btn_createRole");
            Assert.NotNull(UiLine("btn_chooseRole button enabled"));
            Send("click channel(Clone)");
        }
        Assert.True(WaitFor("scene: hall", 60), Output);
    }

    public string Output
    {
        get { lock (lines) return string.Join("\n", lines); }
    }

    public void Dispose()
    {
        try
        {
            Send("quit");
            if (!process.WaitForExit(5000))
                process.Kill(true);
        }
        catch (Exception)
        {
        }
    }
}
