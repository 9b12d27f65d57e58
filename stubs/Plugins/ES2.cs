// Working replacement of Easy Save 2 (ES2), written from its callers: typed values under their
// keys, in a store of its own apart from PlayerPrefs, kept for the run of the program.
using System.Collections.Generic;

public static class ES2
{
    static readonly Dictionary<string, object> values = new Dictionary<string, object>();

    public static bool Exists(string key) { return values.ContainsKey(key); }
    public static void Save<T>(T param, string key) { values[key] = param; }

    public static T Load<T>(string key)
    {
        if (!values.TryGetValue(key, out object v)) throw new KeyNotFoundException("ES2: no data saved under '" + key + "'.");
        return (T)v;
    }

    internal static void Reset() { values.Clear(); }
}
