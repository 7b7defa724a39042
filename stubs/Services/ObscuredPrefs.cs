// Stand-in for CodeStage Anti-Cheat's ObscuredPrefs: the same store as PlayerPrefs, with no cipher of its own.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }

        public static string GetString(string key) { return PlayerPrefs.GetString(key); }

        public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
    }
}
