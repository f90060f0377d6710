/*
 * Sets up a 110 m hurdles race by pairing each runner with a lane, where one lane index selects
 * both a start position and the hurdle row for that lane. In a one-player game the player draws
 * first and never gets lane 0. Each ghost then draws a remaining lane and a distinct random
 * behaviour pattern from the current mastery tier, and its summed stage-0 time is recorded as its
 * ghost result. In a two-player game both players draw lanes freely. A false start slides the UI
 * out and, after three seconds, either reloads the race or ends the game.
 */
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CompetitionController110Hurdles : CompetitionControllerTrack
{
    public List<Transform> Hurdles;
    public List<Vector3> StartPositions;

    /// <summary>
    /// Free lane indexes shared by StartPositions and Hurdles. Each draw removes one index, so at
    /// most four runners can be placed, and both lists need entries at these indexes.
    /// </summary>
    private List<int> lineIndexes = new List<int>
    {
        0,
        1,
        2,
        3
    };

    public override void Start()
    {
        base.Start();

        ShuffleStartPositions();

        var ghosts = new List<Transform>();
        foreach (var t in this.ghosts) ghosts.Add(t.transform);
        // Called after the shuffle, so the ghosts already stand in their lanes.
        EasterEggsController.Instance.NakedManEasterEgg.FillData(ghosts, p1.transform, p2.transform);
    }

    public override void Awake()
    {
        base.Awake();
        GameOverDataStorage = new GameOverData(Discipline.Hurdles);
    }

    private void ShuffleStartPositions()
    {
        HurdlesLineData position;
        if (!GameState.Is2PlayerGame)
        {
            var patterns = behavioursHolder.Hurdles110mTiers[Prefs.GetMasteryLevel(Discipline.Hurdles)]
                .BehaviourPatterns;
            var indexes = new List<int>();
            for (var i = 0; i < patterns.Count; i++) indexes.Add(i);

            // The player draws while all four lanes are still in the list, so skipping list slot 0
            // here means skipping lane 0.
            position = GetStartPosition(true);
            p1.transform.parent.position = position.CharacterStartPosition;
            p1.transform.parent.gameObject.GetComponent<PlayerController110Hurdles>().StartXPosition =
                position.CharacterStartPosition.x;
            p1.transform.parent.gameObject.GetComponent<PlayerController110Hurdles>().HurdlesLine = position.HurdlesLine;

            // The drawn pattern index is removed, so the tier must have at least as many patterns
            // as there are ghosts.
            for (var i = 0; i < ghosts.Length; i++)
            {
                position = GetStartPosition();
                ghosts[i].transform.parent.position = position.CharacterStartPosition;
                var controller = ghosts[i].transform.parent.gameObject.GetComponent<GhostControllerHurdles110>();
                controller.startXPosition = position.CharacterStartPosition.x;
                controller.HurdlesLine = position.HurdlesLine;
                var randomIndex = indexes[Random.Range(0, indexes.Count)];
                controller.behaviourPattern = patterns[randomIndex];
                indexes.Remove(randomIndex);
                // Plain sum of the stage-0 times with no jitter; for example, {6, 7} records 13.
                var overallTime = 0f;
                for (var j = 0; j < controller.behaviourPattern.BehaviourStages[0].desiredTimes.Count; j++)
                    overallTime += controller.behaviourPattern.BehaviourStages[0].desiredTimes[j];

                AddGhostResult(new List<float> {overallTime}, controller.CountryID, controller.GenderID,
                    controller.SkinColorID);
            }
        }
        else
        {
            position = GetStartPosition();
            p1.transform.parent.position = position.CharacterStartPosition;
            p1.transform.parent.gameObject.GetComponent<PlayerController110Hurdles>().StartXPosition =
                position.CharacterStartPosition.x;
            p1.transform.parent.gameObject.GetComponent<PlayerController110Hurdles>().HurdlesLine = position.HurdlesLine;

            position = GetStartPosition();
            p2.transform.parent.position = position.CharacterStartPosition;
            p2.transform.parent.gameObject.GetComponent<PlayerController110Hurdles>().StartXPosition =
                position.CharacterStartPosition.x;
            p2.transform.parent.gameObject.GetComponent<PlayerController110Hurdles>().HurdlesLine = position.HurdlesLine;
        }
    }

    private HurdlesLineData GetStartPosition(bool excludeTopLine = false)
    {
        // With excludeTopLine the draw starts at list slot 1. For example, on {0, 1, 2, 3},
        // Random.Range(1, 4) yields lane 1, 2 or 3. This skips lane 0 only while lane 0 is still
        // in slot 0.
        var index = excludeTopLine
            ? lineIndexes[Random.Range(1, lineIndexes.Count)]
            : lineIndexes[Random.Range(0, lineIndexes.Count)];


        var position = new HurdlesLineData
        {
            CharacterStartPosition = StartPositions[index],
            HurdlesLine = Hurdles[index]
        };
        // Removed by value, not by slot, so the drawn lane is never handed out twice.
        lineIndexes.Remove(index);
        return position;
    }

    public override IEnumerator<float> CallFalseStart(bool isPlayer2)
    {
        Timing.RunCoroutine(base.CallFalseStart(isPlayer2));
        ui.SlideOut();
        HasFailed = true;

        yield return Timing.WaitForSeconds(3f);
        // Fewer than three false starts in total reload the race and re-add the UI scene
        // additively; otherwise game over starts after 1 s.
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
