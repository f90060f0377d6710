/*
 * Sets up a sprint race. In a one-player game, each ghost and then the player is moved to a start
 * position drawn at random, with no repeats, from StartPositions. Each ghost also gets a distinct
 * random behaviour pattern from the current mastery tier, and its jittered total time is recorded
 * as its ghost result. In a two-player game only the two players draw positions. The runners'
 * transforms then go to the jaguar easter egg.
 */
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CompetitionController100Run : CompetitionControllerTrack
{
    /// <summary>
    /// Pool of free start positions. Each draw removes an entry, so the pool needs one entry per
    /// runner placed: the ghosts plus the player, or the two players.
    /// </summary>
    public List<Vector3> StartPositions;

    public override void Start()
    {
        base.Start();

        // Runs before the easter egg data is filled, so the ghosts already stand at their drawn
        // positions when their transforms are passed on.
        ShuffleStartPositions();

        var ghosts = new List<Transform>();
        foreach (var t in this.ghosts) ghosts.Add(t.transform);
        EasterEggsController.Instance.JaguarEasterEgg.FillData(ghosts, p1.transform, p2.transform);
    }

    public override void Awake()
    {
        base.Awake();
        GameOverDataStorage = new GameOverData(Discipline.Sprint);
    }

    private void ShuffleStartPositions()
    {
        if (!GameState.Is2PlayerGame)
        {
            var patterns = behavioursHolder.Run100mTiers[Prefs.GetMasteryLevel(Discipline.Sprint)]
                .BehaviourPatterns;
            var indexes = new List<int>();
            for (var i = 0; i < patterns.Count; i++) indexes.Add(i);

            // The drawn pattern index is removed after use, so each ghost gets a different pattern
            // and the tier must hold at least as many patterns as there are ghosts.
            for (var i = 0; i < ghosts.Length; i++)
            {
                ghosts[i].transform.parent.position = GetRandomStartPosition();
                var controller = ghosts[i].transform.parent.gameObject.GetComponent<GhostController100Run>();
                controller.startXPosition = ghosts[i].transform.position.x;
                var randomIndex = indexes[Random.Range(0, indexes.Count)];
                controller.behaviourPattern = patterns[randomIndex];
                indexes.Remove(randomIndex);

                // Stage 0 times are summed, each with jitter between -0.3 and 0.4. For example,
                // desired times {5, 5} give a total between 9.4 and 10.8. The same total is used
                // as the recorded result and as the ghost's run target.
                var overallTime = 0f;
                for (var j = 0; j < controller.behaviourPattern.BehaviourStages[0].desiredTimes.Count; j++)
                    overallTime += controller.behaviourPattern.BehaviourStages[0].desiredTimes[j] +
                                   Random.Range(-0.3f, 0.4f);

                AddGhostResult(new List<float> {overallTime}, controller.CountryID, controller.GenderID,
                    controller.SkinColorID);
                controller.runState.SetDesiredTimes(new List<float> {overallTime});
            }

            // The player is placed after all ghosts and takes one of the positions they left free.
            p1.transform.parent.position = GetRandomStartPosition();
            p1.transform.parent.gameObject.GetComponent<PlayerController100Run>().startXPosition =
                p1.transform.position.x;
        }
        else
        {
            p1.transform.parent.position = GetRandomStartPosition();
            p1.transform.parent.gameObject.GetComponent<PlayerController100Run>().startXPosition =
                p1.transform.position.x;

            p2.transform.parent.position = GetRandomStartPosition();
            p2.transform.parent.gameObject.GetComponent<PlayerController100Run>().startXPosition =
                p2.transform.position.x;
        }
    }

    private Vector3 GetRandomStartPosition()
    {
        // Integer Random.Range excludes its upper bound, so any remaining entry can be drawn.
        // Removing the entry keeps two runners from sharing a spot, and the list must not be
        // empty.
        var startIndex = Random.Range(0, StartPositions.Count);
        var position = StartPositions[startIndex];
        StartPositions.RemoveAt(startIndex);
        return position;
    }

    public override IEnumerator<float> CallFalseStart(bool isPlayer2)
    {
        // Started as its own coroutine and not awaited, so the three-second wait below runs
        // alongside it.
        Timing.RunCoroutine(base.CallFalseStart(isPlayer2));
        HasFailed = true;
        ui.SlideOut();

        yield return Timing.WaitForSeconds(3f);
        // Fewer than three false starts in total reload this scene plus the UI scene additively;
        // otherwise the game ends.
        if (ExperienceController.Instance.NumberOfPlayer1Fails + ExperienceController.Instance.NumberOfPlayer2Fails < 3)
        {
            // Loading in single mode drops every other loaded scene, which is why the UI scene is
            // loaded again additively.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            SceneManager.LoadSceneAsync(SceneIndexes.UI_SCENE, LoadSceneMode.Additive);
        }
        else
        {
            StartCoroutine(CompetitionControllerTrack.Instance.GoToGameOver(1f));
        }
    }
}
