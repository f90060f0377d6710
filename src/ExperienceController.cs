using System.Collections;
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

    /// <summary>
    /// Fills the level bar; reaching the bar's end raises the level, unlocks the discipline of the
    /// new level and shows the level-up screen, and what is left over starts the next bar.
    /// </summary>
    public void AddExperience(int amount)
    {
        int level = Prefs.GetInt("Level");
        int exp = Prefs.GetInt("Experience") + amount;

        if (exp < MaxExperience(level))
        {
            Prefs.SetInt("Experience", exp);
            if (OnExpAmountChanged != null)
            {
                OnExpAmountChanged(level, exp, MaxExperience(level));
            }
            return;
        }

        // The full bar shows "MAX!" as the level goes up.
        if (OnExpAmountChanged != null)
        {
            OnExpAmountChanged(level, MaxExperience(level), MaxExperience(level));
        }
        bool wasUnlocked = false;
        while (exp >= MaxExperience(level))
        {
            exp -= MaxExperience(level);
            level++;
            DisciplineScriptable discipline = ResourcesHolder.Instance.GetDisciplineForLevel(level);
            if (discipline.UnlockLevel == level && !Prefs.IsDisciplineUnlocked(discipline.Discipline))
            {
                Prefs.UnlockDiscipline(discipline.Discipline);
                wasUnlocked = true;
            }
        }
        Prefs.SetInt("Level", level);
        Prefs.SetInt("Experience", exp);

        if (GameOver.Instance != null)
        {
            GameOver.Instance.uiGameOver.ShowLevelUp(wasUnlocked);
            StartCoroutine(ShowNewLevel(GameOver.Instance.uiGameOver.uiLevelUp.gameObject));
        }
    }

    /// <summary>
    /// Once the level-up screen closes, the bar shows the new level and the experience left over.
    /// </summary>
    private IEnumerator ShowNewLevel(GameObject levelUpScreen)
    {
        while (levelUpScreen != null && levelUpScreen.activeSelf)
        {
            yield return null;
        }
        AddExperience(0);
    }
}
