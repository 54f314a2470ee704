// Stand-in for the engine's player: starts the game server stand-in on a free loopback port, points the
// game at it, loads the main scene and runs its frames in real time, taking the user's taps from
// standard input:
//   call <object path> <method> [argument]   a tap: that public method (or button event) of the object;
//                                             a part "name#2" of the path is the second of that name
//   show <folder> <name>                      GameRoot.Ins.Show(folder, name, PopupCanvas2)
//   wait <seconds>
//   dump                                      each active object with its text, sprite and fill amount
// It ends at the end of input or at Application.Quit.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    public static GameServer StartServer(string dataDir)
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var server = new GameServer(port, dataDir);
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
        return server;
    }

    // The main scene, as the engine would load it.
    public static GameRoot BuildMainScene()
    {
        Engine.Clear();
        GameRoot root = Place<GameRoot>(null);
        ((RectTransform)root.mainCanvas.transform).sizeDelta = new Vector2(1080, 1920);
        Place<HomeCenter>(root.mainCanvas.transform);
        Place<HomeBottom>(root.mainCanvas.transform);
        Place<ScrollMain>(root.mainCanvas.transform);
        Place<BackgroundMove>(root.mainCanvas.transform);
        ExtraCanvas extra = Place<ExtraCanvas>(root.extraCanvas.transform);
        Place<FloatingBubble>(extra.FloatBubble.transform);
        Place<TipsMoney>(root.tipsCanvas.transform);
        return root;
    }

    static T Place<T>(Transform parent) where T : Component
    {
        GameObject go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Scene/" + typeof(T).Name), parent);
        go.name = typeof(T).Name;
        return go.GetComponent<T>();
    }

    static void Main(string[] args)
    {
        StartServer(args.Length > 0 ? args[0] : GameServer.DefaultData);
        BuildMainScene();
        bool quit = false;
        Application.quitting += () => quit = true;
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            for (string line; (line = Console.ReadLine()) != null;)
                lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        var clock = Stopwatch.StartNew();
        double last = 0, waitUntil = 0;
        while (!quit)
        {
            Thread.Sleep(15);
            double now = clock.Elapsed.TotalSeconds;
            Engine.Step((float)(now - last));
            last = now;
            if (now < waitUntil)
                continue;
            if (lines.TryTake(out string command))
                waitUntil = now + Run(command.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            else if (lines.IsCompleted)
                break;
        }
    }

    // Runs one command; gives the seconds to wait before the next.
    static double Run(string[] words)
    {
        Console.WriteLine("> " + string.Join(" ", words));
        try
        {
            switch (words.FirstOrDefault())
            {
                case "call": Call(Lookup(words[1]), words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null); break;
                case "show": GameRoot.Ins.Show(words[1], words[2], CanvasType.PopupCanvas2); break;
                case "wait": return double.Parse(words[1], CultureInfo.InvariantCulture);
                case "dump": Dump(); break;
                case null: break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e.InnerException?.Message ?? e.Message);
        }
        return 0;
    }

    static GameObject Lookup(string path)
    {
        string[] parts = path.Split('/');
        GameObject at = Engine.Roots.FirstOrDefault(g => g.name == parts[0]);
        foreach (string part in parts.Skip(1))
        {
            // "name#2" is the second child of that name.
            string[] named = part.Split('#');
            int index = named.Length > 1 ? int.Parse(named[1]) : 1;
            at = at?.transform.Cast<Transform>().Where(t => t.name == named[0]).Skip(index - 1).FirstOrDefault()?.gameObject;
        }
        return at ?? throw new ArgumentException("no object " + path);
    }

    static void Call(GameObject target, string name, string argument)
    {
        int count = argument == null ? 0 : 1;
        foreach (Component c in target.GetComponents<Component>())
        {
            var method = c.GetType().GetMethods().FirstOrDefault(m => m.Name == name
                && m.GetParameters().Count(p => !p.IsOptional) <= count && count <= m.GetParameters().Length);
            if (method != null)
            {
                method.Invoke(c, method.GetParameters().Select(p => p.Position >= count ? p.DefaultValue
                    : p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, argument)
                    : Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
                return;
            }
            if (c.GetType().GetField(name)?.GetValue(c) is UnityEngine.Events.UnityEvent e)
            {
                e.Invoke();
                return;
            }
        }
        throw new ArgumentException("no " + name + " on " + target.name);
    }

    static void Dump()
    {
        foreach (GameObject root in Engine.Roots)
            Dump(root, root.name);
    }

    static void Dump(GameObject go, string path)
    {
        if (!go.activeInHierarchy)
            return;
        string line = path;
        Text text = go.GetComponents<Text>().FirstOrDefault();
        Image image = go.GetComponents<Image>().FirstOrDefault();
        if (text != null)
            line += " text=\"" + text.text?.Replace("\n", "\\n") + "\"";
        if (image != null)
            line += " sprite=" + (image.sprite?.name ?? "none") + " fill=" + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture);
        Console.WriteLine(line);
        foreach (Transform child in go.transform)
            Dump(child.gameObject, path + "/" + child.name);
    }
}
