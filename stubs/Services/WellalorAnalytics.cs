// Plain stand-in for the analytics service the game reports to (logs what it would send; no network).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class WellalorAnalytics
{
    public struct Event
    {
        public string Name;
        public Hashtable Data;
    }

    // Host-side: every report in order.
    public static readonly List<Event> Sent = new List<Event>();

    static WellalorAnalytics() { Host.OnReset += () => Sent.Clear(); }

    public static void Report(string name, Hashtable data)
    {
        Sent.Add(new Event { Name = name, Data = data });
        string fields = data == null ? "" : string.Join(", ", data.Cast<DictionaryEntry>().Select(e => e.Key + "=" + e.Value));
        Debug.Log("Analytics: " + name + " {" + fields + "}");
    }
}
