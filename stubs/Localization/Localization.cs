// Stand-in for the UI kit's Localization (works: reads the Resources "Localization" CSV table; English only, no language switching).
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
    static Dictionary<string, string> table;

    static Localization() { Host.OnReset += () => table = null; }

    static Dictionary<string, string> Table
    {
        get
        {
            if (table != null) return table;
            table = new Dictionary<string, string>();
            TextAsset asset = Resources.Load("Localization") as TextAsset;
            if (asset == null) return table;
            string[] lines = asset.text.Replace("\r", "").Split('\n');
            // Line 0 is the header "KEY,English"; each other line is split at its first comma.
            for (int i = 1; i < lines.Length; i++)
            {
                int comma = lines[i].IndexOf(',');
                if (comma <= 0) continue;
                table[lines[i].Substring(0, comma).Trim()] = lines[i].Substring(comma + 1).Replace("\\n", "\n");
            }
            return table;
        }
    }

    public static bool Exists(string key) { return Table.ContainsKey(key); }

    public static string Get(string key)
    {
        string value;
        return Table.TryGetValue(key, out value) ? value : key;
    }

    public static string Format(string key, params object[] args) { return string.Format(Get(key), args); }
}
