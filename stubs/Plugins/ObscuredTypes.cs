// Working replacement of Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes),
// written from its callers: values that convert to and from int and float, and prefs kept apart
// from the plain PlayerPrefs keys of the same name.
using System;
using System.Collections.Generic;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt
    {
        public int value;
        public static implicit operator int(ObscuredInt v) { return v.value; }
        public static implicit operator ObscuredInt(int v) { return new ObscuredInt { value = v }; }
        public override string ToString() { return value.ToString(); }
    }

    [Serializable]
    public struct ObscuredFloat
    {
        public float value;
        public static implicit operator float(ObscuredFloat v) { return v.value; }
        public static implicit operator ObscuredFloat(float v) { return new ObscuredFloat { value = v }; }
        public override string ToString() { return value.ToString(); }
    }

    public static class ObscuredPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
    }
}
