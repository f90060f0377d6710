/*
 * Sets up a rowing race. Start first records the lane heights, then draws each boat's start
 * position without repetition. In single-player it gives each ghost its own behaviour pattern and
 * a fixed finish time. It then puts each boat's country flag on the lane that boat was given. A
 * four-step countdown coroutine, started through StartCounting, drives the start lamp and the
 * OnYourMarks and GetSet triggers, then releases the boats. False starts reload the scene until
 * both players together reach three fails, and then go to game over.
 */
using System.Collections.Generic;
using UnityEngine;
using MovementEffects;
using UnityEngine.SceneManagement;

public class CompetitionControllerRowing : CompetitionControllerTrack
{
    public List<Vector3> StartPositions;


    public Animator lampAnimator;
    public Animator[] holdingGuysAnimator;

    public FlagsAndHoldingRowing flagsAndHolding;

    private int trackPosition;
    private List<Vector3> StartPositionsHelper;

    private List<float> positionsY;

    public override void Start()
    {
        base.Start();
        // The heights must be recorded before ShuffleStartPositions, because drawing removes
        // entries from StartPositions. GetTrackPosition needs the original lane order.
        positionsY = new List<float>();
        for (int i = 0; i < StartPositions.Count; i++)
        {
            positionsY.Add(StartPositions[i].y);
        }
        ShuffleStartPositions();
    }

    public override void Awake()
    {
        base.Awake();
        GameOverDataStorage = new GameOverData(Discipline.Rowing);
    }

    private void ShuffleStartPositions()
    {
        if (!GameState.Is2PlayerGame)
        {
            // Patterns come from the tier for the current mastery level and are drawn without
            // replacement, so the tier needs at least one pattern per ghost.
            List<RowingBehaviourPattern> behaviourPatterns = behavioursHolder.RowingTiers[Prefs.GetMasteryLevel(Discipline.Rowing)].BehaviourPatterns;
            List<int> availablePatternIndices = new List<int>();
            for (int i = 0; i < behaviourPatterns.Count; i++)
            {
                availablePatternIndices.Add(i);
            }

            for (int i = 0; i < ghosts.Length; i++)
            {
                ghosts[i].transform.parent.position = GetRandomStartPosition();
                var ghostController = ghosts[i].transform.parent.gameObject.GetComponent<GhostControllerRowing>();
                // Here startXPosition is taken from the parent's position.
                ghostController.startXPosition = ghosts[i].transform.parent.position.x;
                var index = availablePatternIndices[Random.Range(0, availablePatternIndices.Count)];
                ghostController.behaviourPattern = behaviourPatterns[index];
                availablePatternIndices.Remove(index);

                float ghosttime = 0;
                // The ghost time is the plain sum of the first stage's desired times, with no
                // random offset.
                for (int j = 0; j < ghostController.behaviourPattern.BehaviourStages[0].desiredTimes.Count; j++)
                {
                    ghosttime += ghostController.behaviourPattern.BehaviourStages[0].desiredTimes[j];
                }
                AddGhostResult(new List<float>() { ghosttime }, ghostController.CountryID, ghostController.GenderID, ghostController.SkinColorID);

                // Turns the boat's height back into a lane index so the flag for its country goes
                // on that lane.
                int ghostTrackPosition = GetTrackPosition(ghosts[i].transform.parent.position.y);
                flagsAndHolding.SetFlags(ghostTrackPosition, ghostController.CountryID);
            }

            p1.transform.parent.position = GetRandomStartPosition();
            p1.transform.parent.gameObject.GetComponent<PlayerControllerRowing>().startXPosition = p1.transform.position.x;

            int p1TrackPosition = GetTrackPosition(p1.transform.parent.position.y);

            // In single-player the player's flag uses the stored "Country"; the two-player branch
            // also uses "Country_2" for player 2.
            flagsAndHolding.SetFlags(p1TrackPosition, Prefs.GetInt("Country"));
        }
        else
        {
            p1.transform.parent.position = GetRandomStartPosition();
            p1.transform.parent.gameObject.GetComponent<PlayerControllerRowing>().startXPosition =
                p1.transform.position.x;
            p2.transform.parent.position = GetRandomStartPosition();
            p2.transform.parent.gameObject.GetComponent<PlayerControllerRowing>().startXPosition =
                p2.transform.position.x;
            int p1TrackPosition = GetTrackPosition(p1.transform.parent.position.y);
            int p2TrackPosition = GetTrackPosition(p2.transform.parent.position.y);
            flagsAndHolding.SetFlags(p1TrackPosition, Prefs.GetInt("Country"), p2TrackPosition, Prefs.GetInt("Country_2"));
        }
    }

    private Vector3 GetRandomStartPosition()
    {
        int index = Random.Range(0, StartPositions.Count);
        Vector3 startPosition = StartPositions[index];
        StartPositions.RemoveAt(index);
        return startPosition;
    }

    /// <summary>
    /// Matches by exact float equality, which works because the heights come from the same Vector3
    /// values the boats were placed at. It returns -1 when nothing matches, and if two lanes share
    /// a height the later index wins. For example, heights {0, -2, -4} with posY -2 give 1.
    /// </summary>
    public int GetTrackPosition(float posY)
    {
        int result = -1;
        for (int i = 0; i < positionsY.Count; i++)
        {
            if (posY == positionsY[i])
            {
                result = i;
            }
        }
        return result;
    }

    public override IEnumerator<float> CallFalseStart(bool isPlayer2)
    {
        Timing.RunCoroutine(base.CallFalseStart(isPlayer2));
        ui.SlideOut();
        HasFailed = true;
        yield return Timing.WaitForSeconds(3f);
        // Counts fails across both players: a total below three reloads the race scene and the UI
        // scene, otherwise game over follows after one second.
        if (ExperienceController.Instance.NumberOfPlayer1Fails + ExperienceController.Instance.NumberOfPlayer2Fails < 3)/* Simply restart competition */
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            SceneManager.LoadSceneAsync(SceneIndexes.UI_SCENE, LoadSceneMode.Additive);
        }
        else/* Go to game over */
        {
            StartCoroutine(CompetitionControllerTrack.Instance.GoToGameOver(1f));
        }
    }

    public override void StartCounting()
    {
        // The coroutine handle is kept in countdown.
        countdown = Timing.RunCoroutine(WaitForRun());
    }
    public void UnhideFlag(int flagNumber)
    {
        Debug.Log(flagNumber);
        flagsAndHolding.UnhideFlag(flagNumber);
    }
    public void Myk()
    {

    }
    IEnumerator<float> WaitForRun()
    {
        Debug.Log(System.Environment.StackTrace);
        
        // Every pass waits 1.5 seconds first, so pass i runs 1.5 × (i + 1) seconds after the
        // start; pass 0 only waits.
        for (int i = 0; i < 4; i++)
        {
            yield return Timing.WaitForSeconds(1.5f);

            if (i != 0)
            {
                if (!HasFailed && i<3)
                    AudioController.Instance.PlayCountdown(1f + (i-1)*0.05f);
                if(i < 3)
                {
                    // Lamp changes and the judge's Go trigger only happen when
                    // JudgeAnimatorController is assigned.
                    if (JudgeAnimatorController)
                        switch (i)
                        {
                            case 1:
                                Debug.Log("Play this shit 1");
                                lampAnimator.Play("LightRed");
                                break;
                            case 2:
                                Debug.Log("Play this shit 2");
                                lampAnimator.Play("LightRed");
                                // The second red light marks the last countdown stage through the
                                // track controller.
                                CompetitionControllerTrack.Instance.IsInLastCountdownStageSet(true);
                                break;
                            case 3:
                                Debug.Log("Play this shit 3");
                                lampAnimator.Play("LightGreen");
                                for(int k = 0; k < 4; k++)
                                    holdingGuysAnimator[k].Play("HoldingGuyRelease");
                                break;
                        }
                }
                else JudgeAnimatorController.SetTrigger("Go");
            }
                
            // Both p1 and p2 get the triggers, along with every ghost.
            switch (i)
            {
                case 1:
                    p1.SetTrigger("OnYourMarks");
                    p2.SetTrigger("OnYourMarks");

                    for (int j = 0; j < ghosts.Length; j++)
                    {
                        ghosts[j].SetTrigger("OnYourMarks");
                    }
                    break;
                case 2:
                    p1.SetTrigger("GetSet");
                    p2.SetTrigger("GetSet");

                    for (int j = 0; j < ghosts.Length; j++)
                    {
                        ghosts[j].SetTrigger("GetSet");
                    }
                    break;
            }
        }
 
        
        // About six seconds after the start, the boats are released only if no false start was
        // called. holdingGuysAnimator needs at least four entries.
        if (!HasFailed)
        {
            CanRun = true;

            AudioController.Instance.PlayCrowdLoop();

            if (JudgeAnimatorController)
            {
                lampAnimator.Play("LightGreen");
                for (int i = 0; i < 4; i++)
                    holdingGuysAnimator[i].Play("HoldingGuyRelease");
                AudioController.Instance.PlayShot();
            }

            yield return Timing.WaitForSeconds(1f);
        }
    }
}
