// Stand-in for the levels server (levels-api.example): on this machine only, answers every GET with the comma-separated names of the level files in a folder.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class LevelsServer
{
    private readonly HttpListener _listener = new HttpListener();
    private readonly string _folder;

    private LevelsServer(int port, string folder)
    {
        _folder = folder;
        _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
    }

    // Usage: LevelsServer [port, default 5080] [folder of level files, default the shipped src/Data/Levels]
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
        string folder = args.Length > 1 ? args[1] : ShippedLevels();
        Start(port, folder);
        Console.WriteLine("Levels server on http://127.0.0.1:" + port + "/ serving " + Path.GetFullPath(folder) + " (Ctrl+C stops it)");
        Thread.Sleep(Timeout.Infinite);
    }

    // The levels that ship with the game: src/Data/Levels in the first folder above this program that holds it.
    public static string ShippedLevels()
    {
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
        {
            string levels = Path.Combine(dir.FullName, "src", "Data", "Levels");
            if (Directory.Exists(levels)) return levels;
        }
        return Path.Combine("src", "Data", "Levels");
    }

    public static LevelsServer Start(int port, string folder)
    {
        var server = new LevelsServer(port, folder);
        server._listener.Start();
        Task.Run(server.Serve);
        return server;
    }

    public void Stop()
    {
        _listener.Close();
    }

    private async Task Serve()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await _listener.GetContextAsync(); }
            catch (Exception) { return; } // stopped

            // The names the game loads a level by: the file names without ".json".
            string list = string.Join(",", Directory.GetFiles(_folder, "*.json").Select(Path.GetFileNameWithoutExtension));
            byte[] body = Encoding.UTF8.GetBytes(list);
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
