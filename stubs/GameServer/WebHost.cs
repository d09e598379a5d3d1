// Stand-in for the game's web host: static files of webRoot over HTTP
using System;
using System.IO;
using System.Net;
using System.Threading;

public partial class GameServer
{
    private HttpListener httpListener;

    private void startWeb()
    {
        httpListener = new HttpListener();
        httpListener.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
        httpListener.Start();
        new Thread(webLoop) { IsBackground = true, Name = "GameServer web" }.Start();
    }

    private void stopWeb()
    {
        httpListener.Close();
    }

    private void webLoop()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = httpListener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            try
            {
                serveFile(context);
            }
            catch (Exception e)
            {
                log.WriteLine("GameServer web: " + e.Message);
            }
        }
    }

    // GET path -> the file under webRoot, 404 otherwise
    private void serveFile(HttpListenerContext context)
    {
        string root = Path.GetFullPath(webRoot);
        string relPath = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
        string filePath = Path.GetFullPath(Path.Combine(root, relPath));
        HttpListenerResponse response = context.Response;
        if (context.Request.HttpMethod == "GET" && filePath.StartsWith(root + Path.DirectorySeparatorChar) && File.Exists(filePath))
        {
            byte[] data = File.ReadAllBytes(filePath);
            response.StatusCode = 200;
            response.ContentType = filePath.EndsWith(".xml") ? "text/xml" : "application/octet-stream";
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
        }
        else
        {
            response.StatusCode = 404;
        }
        response.Close();
    }
}
