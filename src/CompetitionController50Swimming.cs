/*
 * Sets up a 50 m swimming race. First the shark easter egg receives the y of every start position.
 * Then each ghost and the player are moved to a start position drawn at random without repeats.
 * Each ghost gets a distinct random behaviour pattern from the current mastery tier, and its
 * summed stage-0 time is recorded as its result. Two-player games place only the two players.
 */
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CompetitionController50Swimming : CompetitionControllerTrack
{
    public List<Vector3> StartPositions;

    public override void Start()
    {
        base.Start();
        // Collected before ShuffleStartPositions runs, because the shuffle removes entries from
        // StartPositions as it draws and would leave only the unused ones.
        var ghosts = new List<float>();
        for (int i = 0; i < StartPositions.Count; i++)
            ghosts.Add(StartPositions[i].y);

        EasterEggsController.Instance.SharkEasterEgg.FillData(ghosts);
        ShuffleStartPositions();
    }

    public override void Awake()
    {
        base.Awake();
        GameOverDataStorage = new GameOverData(Discipline.Swimming);
    }

    private void ShuffleStartPositions()
    {
        if (!GameState.Is2PlayerGame)
        {
            var patterns = behavioursHolder.Swimming50mTiers[Prefs.GetMasteryLevel(Discipline.Swimming)]
                .BehaviourPatterns;
            var indexes = new List<int>();
            for (var i = 0; i < patterns.Count; i++) indexes.Add(i);

            // Patterns are drawn without repeats, so the tier needs at least as many patterns as
            // there are ghosts. StartPositions needs one entry per ghost plus one for the player.
            for (var i = 0; i < ghosts.Length; i++)
            {
                ghosts[i].transform.parent.position = GetRandomStartPosition();
                var controller = ghosts[i].transform.parent.gameObject.GetComponent<GhostControllerSwimming50>();
                // Ghosts take their start x from the parent that was just moved, while the players
                // below read it from their own transform.
                controller.startXPosition = ghosts[i].transform.parent.position.x;
                var randomIndex = indexes[Random.Range(0, indexes.Count)];
                controller.behaviourPattern = patterns[randomIndex];
                indexes.Remove(randomIndex);
                // Summed without jitter; for example, {12, 13} gives 25.
                var overallTime = 0f;
                for (var j = 0; j < controller.behaviourPattern.BehaviourStages[0].desiredTimes.Count; j++)
                    overallTime += controller.behaviourPattern.BehaviourStages[0].desiredTimes[j];

                AddGhostResult(new List<float> {overallTime}, controller.CountryID, controller.GenderID,
                    controller.SkinColorID);
            }

            p1.transform.parent.position = GetRandomStartPosition();
            p1.transform.parent.gameObject.GetComponent<PlayerControllerSwimming50>().startXPosition =
                p1.transform.position.x;
        }
        else
        {
            p1.transform.parent.position = GetRandomStartPosition();
            p1.transform.parent.gameObject.GetComponent<PlayerControllerSwimming50>().startXPosition =
                p1.transform.position.x;

            p2.transform.parent.position = GetRandomStartPosition();
            p2.transform.parent.gameObject.GetComponent<PlayerControllerSwimming50>().startXPosition =
                p2.transform.position.x;
        }
    }

    private Vector3 GetRandomStartPosition()
    {
        // The integer upper bound is exclusive, so every remaining entry can be drawn. Removal
        // keeps two swimmers from sharing a lane, and the list must not be empty.
        var startIndex = Random.Range(0, StartPositions.Count);
        var position = StartPositions[startIndex];
        StartPositions.RemoveAt(startIndex);
        return position;
    }

    public override IEnumerator<float> CallFalseStart(bool isPlayer2)
    {
        // Runs alongside and is not awaited, so the three-second wait below starts at once.
        Timing.RunCoroutine(base.CallFalseStart(isPlayer2));
        ui.SlideOut();
        HasFailed = true;

        yield return Timing.WaitForSeconds(3f);
        // Fewer than three false starts in total reload the race scene plus the UI scene; otherwise the
        // game ends after 1 s.
        if (ExperienceController.Instance.NumberOfPlayer1Fails + ExperienceController.Instance.NumberOfPlayer2Fails < 3)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            SceneManager.LoadSceneAsync(SceneIndexes.UI_SCENE, LoadSceneMode.Additive);
        }
        else
        {
            StartCoroutine(CompetitionControllerTrack.Instance.GoToGameOver(1f));
        }
    }
}
