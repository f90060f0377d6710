using UnityEngine;

/// <summary>
/// Ends a game on the UI scene: counts it, keeps the best result, raises the mastery level, posts
/// to the leaderboard and achievements, fills the results screen and places its athletes.
/// </summary>
public class GameOver : MonoBehaviour
{
    public static GameOver Instance;

    public UIGameOver uiGameOver;
    /// <summary>
    /// The results screen's athletes, from first place to fourth.
    /// </summary>
    public PlayerGameOver[] players;

    public bool IsGameOver { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    public void ShowGameOver(GameOverData data)
    {
        // A game ends once, even if two finishes report it.
        if (IsGameOver)
        {
            return;
        }
        IsGameOver = true;

        DisciplineScriptable discData = ResourcesHolder.Instance.GetDisciplineData(data.Disc);
        Prefs.AddInt("GamesPlayed_" + data.Disc, 1);

        bool isNewBest = SetBest(data, discData);

        // Winning a one-player game takes the discipline to its next mastery level, which also
        // picks the harder CPU tier and the bonus table.
        int masteryPlayed = Prefs.GetMasteryLevel(data.Disc);
        if (!GameState.Is2PlayerGame && data.Player1Position == 0 && masteryPlayed < Prefs.MAX_MASTERY_LEVEL
            && PlayerResult(data, data.Player1Position, discData) > 0f)
        {
            Prefs.SetMasteryLevel(data.Disc, masteryPlayed + 1);
            data.masteryReached = true;
        }

        SocialController.Instance.UpdateLeaderboard(data.Disc);
        SocialController.Instance.UpdateAchievements(data.Disc);

        BonusController.Instance.SetBonuses(data, isNewBest, masteryPlayed);

        uiGameOver.SetData(data);
        uiGameOver.SetCorrectResults();
        uiGameOver.SetDisciplineGroup();
        uiGameOver.SetMasteryMedals(data.masteryReached);
        uiGameOver.ShowGameOver();
        PlaceCharacters(data);
        uiGameOver.ShowBonuses();
    }

    /// <summary>
    /// A row's result: its time in a race, its best attempt in a technical event. A false start
    /// (999) and a foul (-1) count as no result.
    /// </summary>
    private static float PlayerResult(GameOverData data, int position, DisciplineScriptable discData)
    {
        var results = data.CharactersResultDataSet[position].Results;
        float result = discData.isTechnical ? ResultHolder.Best(results) : results[0];
        return result == 999f ? -1f : result;
    }

    /// <summary>
    /// Keeps the better of the stored best and the players' results: lower is better for timed
    /// events, higher for distance, height and weight. Returns whether the best changed.
    /// </summary>
    private static bool SetBest(GameOverData data, DisciplineScriptable discData)
    {
        bool changed = false;
        int players = GameState.Is2PlayerGame ? 2 : 1;
        for (int i = 0; i < players; i++)
        {
            float result = PlayerResult(data, i == 0 ? data.Player1Position : data.Player2Position, discData);
            float best = Prefs.GetBest(data.Disc);
            if (result <= 0f)
            {
                continue;
            }
            if (best <= 0f || (discData.isTechnical ? result > best : result < best))
            {
                Prefs.SetBest(data.Disc, result);
                changed = true;
            }
        }
        return changed;
    }

    /// <summary>
    /// Each row takes the athlete of its place; in a two-player game only the first two show.
    /// </summary>
    private void PlaceCharacters(GameOverData data)
    {
        for (int i = 0; i < players.Length; i++)
        {
            bool shown = i < data.CharactersResultDataSet.Count;
            players[i].gameObject.SetActive(shown);
            if (!shown)
            {
                continue;
            }
            CharacterResultData row = data.CharactersResultDataSet[i];
            players[i].SetGameOverCharacter((Country)row.Country, (SkinColor)row.SkinColor, (Gender)row.Gender, i + 1,
                i == data.Player1Position, GameState.Is2PlayerGame && i == data.Player2Position);
        }
    }

    /// <summary>
    /// Offers the rewarded ad after a game; true when the ads guy showed.
    /// </summary>
    public bool InitTheAdsGuy()
    {
        return UITheAdsGuy.Instance != null
            && UITheAdsGuy.Instance.Init(ResourcesHolder.Instance.GetDisciplineData(GameState.CurrentDiscipline).isTechnical);
    }
}
