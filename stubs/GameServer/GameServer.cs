// Stand-in for the game's server, on HttpListener at 127.0.0.1. Every path is answered from
// data/<last part of the path>.json as {"code":0,"message":"","data":...}; the answer endpoint takes
// "correct" from what was posted; a path with no data file answers a non-zero code and a message.
// It keeps no other game rules. It logs each request, so the report endpoints log the event they got.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

public class GameServer
{
    readonly HttpListener listener = new HttpListener();
    readonly string dataDir;

    // Each request as "METHOD /path body", for the tests to read.
    public readonly List<string> Received = new List<string>();
    public string Url { get; }

    public GameServer(int port, string dataDir)
    {
        this.dataDir = dataDir;
        Url = "http://127.0.0.1:" + port;
        listener.Prefixes.Add(Url + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public static string DefaultData => Path.Combine(AppContext.BaseDirectory, "data");

    static void Main(string[] args)
    {
        var server = new GameServer(int.Parse(args[0]), args.Length > 1 ? args[1] : DefaultData);
        Console.WriteLine("game server on " + server.Url);
        Thread.Sleep(Timeout.Infinite);
    }

    public void Stop() => listener.Close();

    void Serve()
    {
        while (listener.IsListening)
        {
            try
            {
                Handle(listener.GetContext());
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                // Stopped, or the client went away.
            }
        }
    }

    void Handle(HttpListenerContext context)
    {
        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
        string path = context.Request.Url.AbsolutePath;
        string line = context.Request.HttpMethod + " " + path + " " + context.Request.Url.Query.TrimStart('?') + body;
        Console.WriteLine("[server] " + line);
        lock (Received)
            Received.Add(line);
        byte[] answer = Encoding.UTF8.GetBytes(Answer(path.Substring(path.LastIndexOf('/') + 1), body));
        context.Response.ContentType = "application/json; charset=utf-8";
        context.Response.OutputStream.Write(answer, 0, answer.Length);
        context.Response.Close();
    }

    string Answer(string name, string body)
    {
        string file = Path.Combine(dataDir, name + ".json");
        if (!File.Exists(file))
            return new JsonObject { ["code"] = 404, ["message"] = "没有数据: " + name, ["data"] = null }.ToJsonString();
        JsonNode data = JsonNode.Parse(File.ReadAllText(file));
        if (name == "answer")
            data["correct"] = Posted(body, "correct") == "1";
        return new JsonObject { ["code"] = 0, ["message"] = "", ["data"] = data }.ToJsonString();
    }

    // A value of a JSON body or of a form.
    static string Posted(string body, string key) =>
        body.TrimStart().StartsWith("{") ? JsonNode.Parse(body)[key]?.ToString() : HttpUtility.ParseQueryString(body)[key];
}
