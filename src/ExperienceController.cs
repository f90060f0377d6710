using UnityEngine;

/// <summary>
/// The player's level and experience, kept in the "Level" and "Experience" prefs, and the false
/// starts of the race being run. Kept across scenes.
/// </summary>
public class ExperienceController : MonoBehaviour
{
    public static ExperienceController Instance;

    public delegate void ExpAmountChanged(int level, int currentExp, int maxExp);
    public static event ExpAmountChanged OnExpAmountChanged;

    [HideInInspector] public int NumberOfPlayer1Fails;
    [HideInInspector] public int NumberOfPlayer2Fails;

    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);

        // Everyone starts at level 1.
        if (Prefs.GetInt("Level") < 1)
        {
            Prefs.SetInt("Level", 1);
        }
    }

    /// <summary>
    /// Experience needed to go from this level to the next: 100 at level 1, 50 more each level.
    /// </summary>
    public static int MaxExperience(int level)
    {
        return 100 + (level - 1) * 50;
    }

    public void AddExperience(int amount)
    {
        int level = Prefs.GetInt("Level");
        int exp = Prefs.GetInt("Experience") + amount;
        Prefs.SetInt("Experience", exp);

        if (OnExpAmountChanged != null)
        {
            OnExpAmountChanged(level, Mathf.Min(exp, MaxExperience(level)), MaxExperience(level));
        }
    }
}
