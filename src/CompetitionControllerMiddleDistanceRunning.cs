/*
 * Sets up a middle-distance race scene. On Awake it advances a stored environment index and shows
 * one of three environment objects. On Start it gives each runner a lane and passes the ghost and
 * player transforms to the Jaguar easter egg. Lanes are drawn without repetition from
 * StartPositions, and in single-player each ghost also gets its own behaviour pattern from the
 * current mastery tier and a finish time worked out in advance. A false start either reloads the
 * race or, once the players' combined fails reach three, goes to game over.
 */
using System.Collections.Generic;
using UnityEngine;
using MovementEffects;
using UnityEngine.SceneManagement;

public class CompetitionControllerMiddleDistanceRunning : CompetitionControllerTrack
{
    public List<Vector3> StartPositions;

    int environmentNumber;

    public GameObject[] Environment;

    public override void Start()
    {
        base.Start();

        ShuffleStartPositions();

        // The easter egg gets the ghosts' own transforms, not their parents, along with both
        // players' transforms.
        List<Transform> ghostsList = new List<Transform>();
        for (int i = 0; i < ghosts.Length; i++)
        {
            ghostsList.Add(ghosts[i].transform);
        }
        EasterEggsController.Instance.JaguarEasterEgg.FillData(ghostsList,p1.transform,p2.transform);
    }

    public override void Awake()
    {
        base.Awake();
        GameOverDataStorage = new GameOverData(Discipline.MiddleDistanceRunning);
        SetEnvironment();
    }
    void SetEnvironment()
    {
        // Cycles the stored index 0, 1, 2, 0 and so on: a stored 2 wraps to 0 and a stored 1
        // becomes 2. The new value is saved before the loop below reads it, so each load of the
        // scene shows the next environment.
        if(Prefs.GetInt("MDR_ENVIRONMENT") == 2)
        {
            Prefs.SetInt("MDR_ENVIRONMENT", 0);
        }
        else
        {
            Prefs.SetInt("MDR_ENVIRONMENT", Prefs.GetInt("MDR_ENVIRONMENT") + 1);
        }
        
        // Exactly one of the first three Environment entries ends up active, so the array needs at
        // least three elements.
        for (int i = 0; i < 3; i++)
        {
            if (i == Prefs.GetInt("MDR_ENVIRONMENT"))
            {
                Environment[i].SetActive(true);
            }
            else
            {
                Environment[i].SetActive(false);
            }
        }
    }

    private void ShuffleStartPositions()
    {
        if (!GameState.Is2PlayerGame)
        {
            List<MiddleDistanceRunningBehaviourPattern> behaviourPatterns = behavioursHolder.MiddleDistanceRunningTier[Prefs.GetMasteryLevel(Discipline.MiddleDistanceRunning)].BehaviourPatterns;
            // A pool of indices drawn without replacement, so no two ghosts share a pattern; the
            // tier must hold at least as many patterns as there are ghosts.
            List<int> availablePatternIndices = new List<int>();
            for (int i = 0; i < behaviourPatterns.Count; i++)
            {
                availablePatternIndices.Add(i);
            }
            for (int i = 0; i < ghosts.Length; i++)
            {
                // Each draw removes a position, so StartPositions needs one entry per ghost plus
                // one for the player.
                ghosts[i].transform.parent.position = GetRandomStartPosition();
                GhostControllerMiddleDistanceRunning ghostController = ghosts[i].transform.parent.gameObject.GetComponent<GhostControllerMiddleDistanceRunning>();
                ghostController.startXPosition = ghosts[i].transform.position.x;
                int index = availablePatternIndices[Random.Range(0, availablePatternIndices.Count)];
                ghostController.behaviourPattern = behaviourPatterns[index];
                availablePatternIndices.Remove(index);

                float ghosttime = 0;
                // The ghost's time is the sum of its first stage's desired times, each shifted by
                // a random amount between -0.3 and 0.4. For desired times 30 and 31 the total
                // lands between 60.4 and 61.8.
                for (int j = 0; j < ghostController.behaviourPattern.BehaviourStages[0].desiredTimes.Count; j++)
                {
                    ghosttime += ghostController.behaviourPattern.BehaviourStages[0].desiredTimes[j] + Random.Range(-0.3f, 0.4f);
                }
                // The same single value goes into the results table and into the run state, so the
                // ghost races to the time it is ranked by.
                AddGhostResult(new List<float>() { ghosttime }, ghostController.CountryID, ghostController.GenderID, ghostController.SkinColorID);
                
                ghostController.runState.SetDesiredTimes(new List<float>() { ghosttime });
            }
            p1.transform.parent.position = GetRandomStartPosition();
            p1.transform.parent.gameObject.GetComponent<PlayerControllerMiddleDistanceRunning>().startXPosition = 
                p1.transform.position.x;
        }
        else
        {
            p1.transform.parent.position = GetRandomStartPosition();
            p1.transform.parent.gameObject.GetComponent<PlayerControllerMiddleDistanceRunning>().startXPosition =
                p1.transform.position.x;
            p2.transform.parent.position = GetRandomStartPosition();
            p2.transform.parent.gameObject.GetComponent<PlayerControllerMiddleDistanceRunning>().startXPosition =
                p2.transform.position.x;
        }
    }

    private Vector3 GetRandomStartPosition()
    {
        // On an empty list Random.Range(0, 0) returns 0 and the indexer throws, so the list must
        // not run out during setup.
        int index = Random.Range(0, StartPositions.Count);
        Vector3 startPosition = StartPositions[index];
        StartPositions.RemoveAt(index);
        return startPosition;
    }

    public override IEnumerator<float> CallFalseStart(bool isPlayer2)
    {
        // The base coroutine runs on its own and is not waited on; HasFailed is set straight away.
        Timing.RunCoroutine(base.CallFalseStart(isPlayer2));
        HasFailed = true;
        ui.SlideOut();
        yield return Timing.WaitForSeconds(3f);
        // Counts fails across both players: 1 + 1 = 2 restarts the race, while 2 + 1 = 3 goes to
        // game over.
        if (ExperienceController.Instance.NumberOfPlayer1Fails + ExperienceController.Instance.NumberOfPlayer2Fails <3)/* Simply restart competition */
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            // The UI scene is loaded additively on top of the reloaded race scene.
            SceneManager.LoadSceneAsync(SceneIndexes.UI_SCENE, LoadSceneMode.Additive);
        }
        else/* Go to game over */
        {
            StartCoroutine(CompetitionControllerTrack.Instance.GoToGameOver(1f));
        }
    }
}
