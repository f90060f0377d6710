// Stand-in for the anti-cheat package's ObscuredPrefs (CodeStage.AntiCheat.ObscuredTypes): keeps its
// values in PlayerPrefs, unencrypted.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        public static void SetBool(string key, bool value) => PlayerPrefs.SetInt(key, value ? 1 : 0);
        public static bool GetBool(string key, bool defaultValue = false) => PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }
}
