/*
 * An event bus keyed by name, shared by Messenger and Messenger<T> through one static table.
 * Before each broadcast, listeners whose target is a destroyed Unity object are dropped, and a
 * copy of the list is walked so handlers may add listeners meanwhile.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Events by name. A listener whose script has been destroyed is no longer called.
/// </summary>
public static class Messenger
{
    static readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

    public static void AddListener(string eventType, Action handler)
    {
        Add(eventType, handler);
    }

    public static void Broadcast(string eventType)
    {
        foreach (Action handler in Live(eventType))
        {
            handler();
        }
    }

    internal static void Add(string eventType, Delegate handler)
    {
        if (!listeners.ContainsKey(eventType))
        {
            listeners[eventType] = new List<Delegate>();
        }
        listeners[eventType].Add(handler);
    }

    internal static List<Delegate> Live(string eventType)
    {
        if (!listeners.ContainsKey(eventType))
        {
            return new List<Delegate>();
        }
        // A destroyed Unity object compares equal to null through its overloaded == although the
        // reference itself is not null; delegates with no target, such as static lambdas, are
        // kept.
        listeners[eventType].RemoveAll(d => d.Target is UnityEngine.Object obj && obj == null);
        return new List<Delegate>(listeners[eventType]);
    }
}

public static class Messenger<T>
{
    public static void AddListener(string eventType, Action<T> handler)
    {
        Messenger.Add(eventType, handler);
    }

    public static void Broadcast(string eventType, T arg)
    {
        // The cast assumes every listener under this name takes a T; a listener added under the
        // same name with another signature throws InvalidCastException here.
        foreach (Action<T> handler in Messenger.Live(eventType))
        {
            handler(arg);
        }
    }
}
