using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Kept across scenes: the CPU behaviours, and the state of a technical competition (javelin, long
/// jump, pole vault, weightlifting), whose attempts each reload the event's scene.
/// CompetitionProcessData holds one row per athlete, best first, with one result per attempt:
/// -1 is a foul and 0 an attempt not made yet. In a one-player game three CPU rows compete with
/// the player.
/// </summary>
public class ResultHolder : MonoBehaviour
{
    public static ResultHolder Instance;

    public const int ATTEMPTS = 3;

    public BehavioursHolderData BehavioursHolder;

    [HideInInspector] public List<CharacterResultData> CompetitionProcessData = new List<CharacterResultData>();
    [HideInInspector] public int CurrentAttempt = 1;
    [HideInInspector] public bool P1Turn = true;
    [HideInInspector] public int Player1Position;
    [HideInInspector] public int Player2Position;

    private List<float> player1Results;
    private List<float> player2Results;

    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Starts a new competition: attempt 1, player 1 first, empty player rows and, in a one-player
    /// game, three CPU rows whose attempts are drawn from the discipline's world record and the
    /// player's mastery.
    /// </summary>
    public void ResetTechnicalCompetition(Discipline discipline)
    {
        CurrentAttempt = 1;
        P1Turn = true;
        CompetitionProcessData = new List<CharacterResultData>();

        player1Results = new List<float>(new float[ATTEMPTS]);
        CompetitionProcessData.Add(new CharacterResultData(player1Results, Prefs.GetInt("Country"), Prefs.GetInt("Gender"), Prefs.GetInt("SkinColor")));

        if (GameState.Is2PlayerGame)
        {
            player2Results = new List<float>(new float[ATTEMPTS]);
            CompetitionProcessData.Add(new CharacterResultData(player2Results, Prefs.GetInt("Country_2"), Prefs.GetInt("Gender_2"), Prefs.GetInt("SkinColor_2")));
        }
        else
        {
            player2Results = null;
            DisciplineScriptable discData = ResourcesHolder.Instance.GetDisciplineData(discipline);
            for (int i = 0; i < 3; i++)
            {
                CompetitionProcessData.Add(new CharacterResultData(CpuAttempts(discData, Prefs.GetMasteryLevel(discipline)),
                    Random.Range(0, (int)Country.ZzzEasterEgg), Prefs.GetInt("Gender"), Random.Range(0, (int)SkinColor.EasterEgg)));
            }
        }
        SortRows();
    }

    /// <summary>
    /// A CPU athlete reaches 45% to 55% of the world record at mastery 0, and 7% more at each
    /// mastery level; one attempt in six is a foul.
    /// </summary>
    private List<float> CpuAttempts(DisciplineScriptable discData, int mastery)
    {
        List<float> attempts = new List<float>();
        float low = 0.45f + mastery * 0.07f;
        for (int i = 0; i < ATTEMPTS; i++)
        {
            if (Random.Range(0, 6) == 0)
            {
                attempts.Add(-1f);
            }
            else
            {
                attempts.Add(Mathf.Round(discData.WorldRecord * Random.Range(low, low + 0.1f) * 100f) / 100f);
            }
        }
        return attempts;
    }

    /// <summary>
    /// Records the player's result for the current attempt and ranks the rows again.
    /// </summary>
    public void AddPlayerResult(float result, bool isPlayer2)
    {
        List<float> results = isPlayer2 ? player2Results : player1Results;
        results[CurrentAttempt - 1] = result;
        SortRows();
    }

    public void IncrementAttempt()
    {
        CurrentAttempt++;
    }

    /// <summary>
    /// Best result first; equal rows keep their order.
    /// </summary>
    private void SortRows()
    {
        List<CharacterResultData> sorted = new List<CharacterResultData>(CompetitionProcessData);
        sorted.Sort((a, b) => Best(b.Results).CompareTo(Best(a.Results)) != 0
            ? Best(b.Results).CompareTo(Best(a.Results))
            : CompetitionProcessData.IndexOf(a).CompareTo(CompetitionProcessData.IndexOf(b)));
        CompetitionProcessData.Clear();
        CompetitionProcessData.AddRange(sorted);
        Player1Position = CompetitionProcessData.FindIndex(r => r.Results == player1Results);
        Player2Position = player2Results == null ? 0 : CompetitionProcessData.FindIndex(r => r.Results == player2Results);
    }

    public static float Best(List<float> results)
    {
        float best = -1f;
        foreach (float r in results)
        {
            best = Mathf.Max(best, r);
        }
        return best;
    }
}
