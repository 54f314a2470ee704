using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The main scene that the player builds, run on the game server stand-in, with the log kept.
public abstract class Scene : IDisposable
{
    protected GameServer server;
    protected GameRoot root;
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    // Starts with the shipped data, where one file may be replaced, or removed when json is null.
    protected void Start(string file = null, string json = null)
    {
        Console.SetOut(log);
        string dir = GameServer.DefaultData;
        if (file != null)
        {
            dir = Directory.CreateTempSubdirectory().FullName;
            foreach (string f in Directory.GetFiles(GameServer.DefaultData))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            if (json == null)
                File.Delete(Path.Combine(dir, file + ".json"));
            else
                File.WriteAllText(Path.Combine(dir, file + ".json"), json);
        }
        server?.Stop();
        server = Player.StartServer(dir);
        root = Player.BuildMainScene();
    }

    // Starts and waits for the home info and the first question.
    protected void StartHome(string file = null, string json = null)
    {
        Start(file, json);
        Until(() => Text("mainCanvas/HomeBottom/levelText") != null && Home.answerLeftText.text != null);
    }

    protected HomeCenter Home => Get<HomeCenter>("mainCanvas/HomeCenter");

    // Answers the question on screen rightly or wrongly.
    protected void Answer(bool right)
    {
        if (Home.answerAtRight == right)
            Home.RightAction();
        else
            Home.LeftAction();
    }

    // The component of the active object at this path under GameRoot.
    protected T Get<T>(string path)
    {
        Transform at = root.transform;
        foreach (string part in path.Split('/'))
            at = at?.Cast<Transform>().FirstOrDefault(t => t.name == part && t.gameObject.activeInHierarchy);
        return at == null ? default : at.gameObject.GetComponents<T>().FirstOrDefault();
    }

    protected T Popup<T>() => Get<T>("popupCanvas/" + typeof(T).Name);
    protected string Text(string path) => Get<Text>(path)?.text;
    protected bool Shown(string path) => Get<Transform>(path) != null;
    protected string Toast => Shown("wipsWindow/tipsText") ? Text("wipsWindow/tipsText") : null;

    protected bool Logged(string line) => log.ToString().Contains(line);

    // How many requests the server got that hold this text.
    protected int Received(string line)
    {
        lock (server.Received)
            return server.Received.Count(r => r.Contains(line));
    }

    protected void Run(float seconds)
    {
        for (int i = 0; i < seconds * 20; i++)
        {
            Engine.Step(0.05f);
            Thread.Sleep(1);
        }
    }

    // Runs frames in real time until done, as the player does while the server answers.
    protected void Until(Func<bool> done)
    {
        var clock = Stopwatch.StartNew();
        for (double last = 0; !done(); Thread.Sleep(5))
        {
            double now = clock.Elapsed.TotalSeconds;
            Assert.True(now < 10, "timed out");
            Engine.Step((float)(now - last));
            last = now;
        }
    }

    public void Dispose()
    {
        Run(0.2f);
        Engine.Clear();
        server.Stop();
        Console.SetOut(console);
    }
}
