using System;
using System.Collections.Generic;
using UnityEngine;

public enum Bonus
{
    Completed,
    Victory,
    Podium,
    PersonalBest,
    Mastery
}

/// <summary>
/// A bonus card: text takes {0} the experience and {1} the discipline name; masteryExperience is
/// the experience it pays at each mastery level 0-6.
/// </summary>
[Serializable]
public class BonusData
{
    public Bonus bonus;
    public string text;
    public int[] masteryExperience = new int[Prefs.MAX_MASTERY_LEVEL + 1];
}

/// <summary>
/// Works out the bonuses a finished game earns from its game over data: every game completed, a
/// win, a podium place in a one-player game, a new personal best and a mastery level reached.
/// </summary>
public class BonusController : MonoBehaviour
{
    public static BonusController Instance;

    public List<BonusData> bonusData = new List<BonusData>();

    private List<Bonus> activeBonuses = new List<Bonus>();
    private int masteryPlayed;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// masteryPlayed is the mastery level the game was played at, before any level it reached.
    /// </summary>
    public void SetBonuses(GameOverData data, bool isNewBest, int masteryPlayed)
    {
        this.masteryPlayed = masteryPlayed;
        activeBonuses = new List<Bonus> { Bonus.Completed };

        if (data.Player1Position == 0)
        {
            activeBonuses.Add(Bonus.Victory);
        }
        else if (!GameState.Is2PlayerGame && data.Player1Position <= 2)
        {
            activeBonuses.Add(Bonus.Podium);
        }
        if (isNewBest)
        {
            activeBonuses.Add(Bonus.PersonalBest);
        }
        if (data.masteryReached)
        {
            activeBonuses.Add(Bonus.Mastery);
        }
    }

    public List<Bonus> GetActiveBonuses()
    {
        return activeBonuses;
    }

    public BonusData GetBonusData(Bonus bonus)
    {
        return bonusData.Find(b => b.bonus == bonus);
    }

    /// <summary>
    /// Pays at once the bonus cards not collected yet: those still hidden and the one shown.
    /// </summary>
    public void GiveExpForRemainingBonuses()
    {
        UIBonus[] cards = GameOver.Instance.uiGameOver.panelBonuses.GetComponentsInChildren<UIBonus>(true);
        for (int i = 0; i < cards.Length && i < activeBonuses.Count; i++)
        {
            if (!cards[i].gameObject.activeSelf || cards[i].button.interactable)
            {
                cards[i].Hide();
                ExperienceController.Instance.AddExperience(GetBonusData(activeBonuses[i]).masteryExperience[masteryPlayed]);
            }
        }
    }
}
