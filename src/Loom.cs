using System;
using System.Collections.Concurrent;
using UnityEngine;

/// <summary>
/// Hands work from any thread to the main thread: Update runs what was queued.
/// </summary>
public class Loom : MonoBehaviour
{
    static Loom current;
    static readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();

    public static void Initialize()
    {
        if (current == null)
        {
            current = new GameObject("Loom").AddComponent<Loom>();
        }
    }

    public static void QueueOnMainThread(Action<object> action, object param)
    {
        queue.Enqueue(() => action(param));
    }

    // An action that throws leaves the rest queued for the next frame.
    void Update()
    {
        int count = queue.Count;
        for (int i = 0; i < count && queue.TryDequeue(out Action action); i++)
        {
            action();
        }
    }
}
