using UnityEngine;

/// <summary>
/// The game's saved values over PlayerPrefs. Per-discipline values use the same keys as the cloud
/// copy in ICloudController: "PB_", "Discipline_" and "MASTERY_" followed by the discipline.
/// </summary>
public static class Prefs
{
    public const int MAX_MASTERY_LEVEL = 6;

    public static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public static void AddInt(string key, int value)
    {
        SetInt(key, GetInt(key) + value);
    }

    public static bool GetBool(string key, bool defaultValue = false)
    {
        return GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    public static void SetBool(string key, bool value)
    {
        SetInt(key, value ? 1 : 0);
    }

    /// <summary>
    /// 0 until a result is kept.
    /// </summary>
    public static float GetBest(Discipline discipline)
    {
        return PlayerPrefs.GetFloat("PB_" + discipline);
    }

    public static void SetBest(Discipline discipline, float value)
    {
        PlayerPrefs.SetFloat("PB_" + discipline, value);
        PlayerPrefs.Save();
    }

    public static int GetMasteryLevel(Discipline discipline)
    {
        return Mathf.Clamp(GetInt("MASTERY_" + discipline), 0, MAX_MASTERY_LEVEL);
    }

    public static void SetMasteryLevel(Discipline discipline, int level)
    {
        SetInt("MASTERY_" + discipline, Mathf.Clamp(level, 0, MAX_MASTERY_LEVEL));
    }

    /// <summary>
    /// The sprint is open from the start; the others open by level, by purchase or all at once.
    /// </summary>
    public static bool IsDisciplineUnlocked(Discipline discipline)
    {
        return discipline == Discipline.Sprint || GetBool("AllUnlocked") || GetBool("Discipline_" + discipline);
    }

    public static void UnlockDiscipline(Discipline discipline)
    {
        SetBool("Discipline_" + discipline, true);
    }

    public static int GetGamesPlayed(Discipline discipline)
    {
        return GetInt("GamesPlayed_" + discipline);
    }
}
