/*
 * Drives one track-style event. Awake wires the shared ResultHolder and the UI, and chooses which
 * players and ghosts are visible. Start converts gravity to scene units and, for non-technical
 * events, starts a countdown coroutine that ends by setting CanRun. While CanRun holds, Update
 * advances a shared clock that is copied into each player's time until that player finishes. False
 * starts kill the countdown and count toward a limit of three combined fails. Finishes and
 * completed attempts end either in GoToGameOver, which fills GameOverDataStorage through
 * AddPlayerResult and SortResults, or in a reload of the event scene with the UI scene added on
 * top.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using MovementEffects;
using UnityEngine.SceneManagement;

public abstract class CompetitionControllerTrack : MonoBehaviour
{
    /// <summary>
    /// Scene units per metre. Start multiplies 9.81 by it, giving a gravity of about 1.395
    /// units/s².
    /// </summary>
    public float inGameMeter = 0.14222f;

    private static CompetitionControllerTrack instance;

    #region Vars

    public UICompetition ui;
    public CameraController cameraMan;
    [HideInInspector]
    public float gravity;//easier to adjust the vars in m/s^2 then in the units used withing unity
    public Transform meta;
    public Vector2 windForce = new Vector2(0f, 0f);

    private bool isInLastCountdownStage;
    /// <summary>
    /// Handle of the running WaitForRun, kept so that CallFalseStart can kill the countdown.
    /// </summary>
    protected IEnumerator<float> countdown;
    public TextMeshProUGUI JudgeText;
    public Animator JudgeAnimatorController;
    public bool isTechnical;
    /// <summary>
    /// Upper limit on ResultHolder.CurrentAttempt, checked in PlayerCompletedAttempt.
    /// </summary>
    [SerializeField] protected int maxAttempts = 3;

    #region Timers
    private float runTime;
    private float playerSpeed;
    #endregion

    [SerializeField]
    private string[] starterCommands;
    [HideInInspector]
    public float reaction;
    [HideInInspector]
    public bool runDefault;

    [HideInInspector]
    public List<float> speedRecord = new List<float>();
    [HideInInspector]
    public bool HasFailed = false;
    [HideInInspector]
    public GameOverData GameOverDataStorage;

    #region Players and Npcs

    /// <summary>
    /// Animators for both players. SetPlayers shows or hides their parent objects, and WaitForRun
    /// sends countdown triggers to them and to every ghost.
    /// </summary>
    [SerializeField] protected Animator p1;
    [SerializeField] protected Animator p2;
    [SerializeField] protected Animator[] ghosts;

    /// <summary>
    /// Once a flag is set, Update stops copying RunTime into that player's time, which freezes it.
    /// </summary>
    protected bool p1Finished;
    protected bool p2Finished;


    protected BehavioursHolderData behavioursHolder;
    protected ResultHolder resultHolder;



    #endregion

    #region Times
    /// <summary>
    /// -1 means no time. A single-player finish sets p2Time back to -1.
    /// </summary>
    private float p1Time = -1;
    private float p2Time = -1;
    #endregion

    #endregion

    #region Getters and Setters
    public static CompetitionControllerTrack Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("CompetitionManager");
                go.AddComponent<CompetitionControllerTrack>();
            }
            return instance;
        }
    }
    public bool CanRun
    {
        get; set;
    }
    public bool IsInLastCountdownStage
    {
        get { return isInLastCountdownStage; }
    }
    public void IsInLastCountdownStageSet(bool isInLastCountdownStage) 
    {
        this.isInLastCountdownStage = isInLastCountdownStage;
    }
    public float RunTime
    {
        get
        { return runTime; }
        set
        {
            runTime = value;
        }
    }
    public float PlayerSpeed
    {
        get
        { return playerSpeed; }
        set
        {
            playerSpeed = value;
        }
    }

    [HideInInspector]
    public bool hasAnyoneFinished
    {
        get 
        {
            if (p1Finished || p2Finished)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
    #endregion

    #region Methods

    #region Awake, Start, Update
    public virtual void Awake()
    {
        instance = this;

        // The ResultHolder is kept here. SetPlayers reads its P1Turn to choose the visible player,
        // and PlayerCompletedAttempt reads its attempt count to decide when the event ends.
        resultHolder = ResultHolder.Instance;
        behavioursHolder = resultHolder.BehavioursHolder;

        ui.SetUI();
        SetPlayers();

        AudioController.Instance.PlaySoundWithSmoothMute(AudioController.Instance.crowdBegining, 1, 0, 3.5f);
    }
    /// <summary>
    /// Silences the crowd clip started in Awake whenever this object is disabled.
    /// </summary>
    private void OnDisable()
    {
        AudioController.Instance.crowdBegining.volume = 0;
    }
    public virtual void Start()
    {
        Debug.Log("CCT");
        CanRun = false;
        gravity = 9.81f * inGameMeter;

        EasterEggsController.Instance.AssignEasterEggs(GameState.CurrentDiscipline);

        // Technical events set the judge's Technical parameter to 1 and do not start the countdown
        // here. Other events start it at once, with Swimming also using 1 and every other
        // discipline using 0.
        if (!isTechnical)
        {
            if (GameState.CurrentDiscipline != Discipline.Swimming)
            {
                JudgeAnimatorController.SetInteger("Technical", 0);
            }
            else
            {
                JudgeAnimatorController.SetInteger("Technical", 1);
            }
            StartCounting();
        }
        else
        {
            JudgeAnimatorController.SetInteger("Technical", 1);
        }
    }

    private void SetPlayers()
    {
        // Two-player technical events show only the player whose turn P1Turn names, and two-player
        // non-technical events show both. Ghosts appear only in single-player, where player 2 is
        // hidden.
        if (GameState.Is2PlayerGame)
        {
            p1.transform.parent.gameObject.SetActive(true);
            if (isTechnical)
            {
                if (resultHolder.P1Turn)
                {
                    p1.transform.parent.gameObject.SetActive(true);
                    p2.transform.parent.gameObject.SetActive(false);
                }
                else 
                {
                    p1.transform.parent.gameObject.SetActive(false);
                    p2.transform.parent.gameObject.SetActive(true);
                }
            }
            else 
            {
                p1.transform.parent.gameObject.SetActive(true);
                p2.transform.parent.gameObject.SetActive(true); 
            }

            if (ghosts.Length > 0)
            {
                for (int i = 0; i < ghosts.Length; i++)
                {
                    ghosts[i].transform.parent.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            p1.transform.parent.gameObject.SetActive(true);
            p2.transform.parent.gameObject.SetActive(false);

            if (ghosts.Length > 0)
            {
                for (int i = 0; i < ghosts.Length; i++)
                {
                    ghosts[i].transform.parent.gameObject.SetActive(true);
                }
            }
        }
    }
    public virtual void Update()
    {
        // Example: if player 1 finishes at RunTime 9.80 while player 2 runs on, p1Time stays at
        // 9.80 and p2Time keeps following the clock until PlayerReachedGoal(true).
        if (CanRun)
        {
            RunTime += Time.deltaTime;
            if (!p1Finished)
            {
                p1Time = RunTime;
            }
            if (!p2Finished)
            {
                p2Time = RunTime;
            }
            // The displayed timer stays frozen once HasFailed is set, although the clock keeps
            // running.
            if (!HasFailed)
            {
                ui.SetTimer(p1Time, p2Time);
            }
        }
    }
    #endregion

    #region Commands
    public virtual void StartCounting()
    {
        countdown = Timing.RunCoroutine(WaitForRun());
    }

    /// <summary>
    /// Counts the fault against the offending player, shows the false start and ends the countdown.
    /// A flag transition for that player follows after 2.5 seconds only while the combined fail
    /// count is below 3, so the third fail starts no transition here.
    /// </summary>
    public virtual IEnumerator<float> CallFalseStart(bool isPlayer2)
    {
        if (isPlayer2) 
        {
            ExperienceController.Instance.NumberOfPlayer2Fails += 1;
        }
        else 
        {
            ExperienceController.Instance.NumberOfPlayer1Fails += 1;
        }
        JudgeText.text = "FALSE START!";
        JudgeAnimatorController.SetTrigger("FalseStart");
        AudioController.Instance.PlayFalseStartSound();

        Timing.KillCoroutine(countdown);

        ui.SlideOut();
        if (ExperienceController.Instance.NumberOfPlayer1Fails + ExperienceController.Instance.NumberOfPlayer2Fails < 3) 
        {
            Timing.CallDelayed(2.5f, () => 
            {
                FlagReloadController.Instance.MakeTransition(isPlayer2);
            });
        }
        // A zero-length wait, so the method is a coroutine that finishes on its first step.
        yield return Timing.WaitForSeconds(0);
    }
    private IEnumerator<float> WaitForRun()
    {
        Debug.Log(System.Environment.StackTrace);
        // Four 1.5-second waits. Pass 0 only waits. Pass 1 plays the countdown sound with argument
        // 1.0, shows starterCommands[0] and sends OnYourMarks. Pass 2 uses 1.05,
        // starterCommands[1] and GetSet, and marks the last countdown stage. Pass 3 fires the
        // judge's Go. starterCommands therefore needs three entries, and running starts about 6
        // seconds after StartCounting.
        for (int i = 0; i < 4; i++)
        {
            yield return Timing.WaitForSeconds(1.5f);
            if (i != 0)
            {
                if (i < 3 && !HasFailed)
                {
                    AudioController.Instance.PlayCountdown(1f + (i - 1) * 0.05f);
                }
                if (i < 3)
                {
                    JudgeText.text = starterCommands[i - 1];
                    if (JudgeAnimatorController != null)
                    {
                        switch (i)
                        {
                            case 1:
                                JudgeAnimatorController.SetTrigger("OnYourMarks");
                                break;
                            case 2:
                                JudgeAnimatorController.SetTrigger("GetSet");
                                break;
                        }
                    }
                }
                else
                {
                    JudgeAnimatorController.SetTrigger("Go");
                }
            }

            // Only passes 1 and 2 move the players and ghosts into position.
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
                    isInLastCountdownStage = true;
                    break;
            }
        }
        // If HasFailed is set by now, CanRun is never turned on and the race does not start.
        if (!HasFailed)
        {
            CanRun = true;
            AudioController.Instance.PlayCrowdLoop();
            JudgeText.text = starterCommands[2];
            if (JudgeAnimatorController != null)
            {
                JudgeAnimatorController.SetTrigger("Go");
                AudioController.Instance.PlayShot();
            }

            yield return Timing.WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// In two-player games the event ends only after both players have finished, each keeping the
    /// RunTime of their own finish. A single player ends it at once, and p2Time is reset to -1.
    /// </summary>
    public virtual void PlayerReachedGoal(bool isPlayer2)
    {
        if (GameState.Is2PlayerGame)
        {
            if (isPlayer2)
            {
                p2Finished = true;
                p2Time = RunTime;
            }
            else 
            {
                p1Finished = true;
                p1Time = RunTime;
            }
            if (p1Finished && p2Finished)
            {
                CanRun = false;
                ui.SlideOut();

                StartCoroutine(GoToGameOver(3));
            }
        }
        else 
        {
            p1Finished = true;
            p1Time = RunTime;
            p2Time = -1;

            CanRun = false;
            ui.SlideOut();

            StartCoroutine(GoToGameOver(3));
        }
    }
    /// <summary>
    /// In two-player games only player 2's completion increments the attempt, so one attempt covers
    /// a turn by each player. Every non-final completion reloads the event scene with the UI scene
    /// added on top. Example with maxAttempts 3: the event ends once IncrementAttempt raises
    /// CurrentAttempt above 3.
    /// </summary>
    public virtual void PlayerCompletedAttempt(bool isPlayer2)
    {
        if (GameState.Is2PlayerGame)
        {
            // SetPlayers reads P1Turn to choose the visible player, so it is flipped before the
            // scene reloads.
            resultHolder.P1Turn = !resultHolder.P1Turn;
            if (isPlayer2)
            {
                resultHolder.AddPlayerResult(p2.transform.parent.GetComponent<BasePlayerController>().result, isPlayer2);
                resultHolder.IncrementAttempt();
                if (resultHolder.CurrentAttempt > maxAttempts)
                {
                    StartCoroutine(GoToGameOver(3));
                    return;
                }

                // Reloads the event scene and adds the UI scene on top of it.
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                SceneManager.LoadSceneAsync(SceneIndexes.UI_SCENE, LoadSceneMode.Additive);
            }
            else 
            {
                resultHolder.AddPlayerResult(p1.transform.parent.GetComponent<BasePlayerController>().result, isPlayer2);
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                SceneManager.LoadSceneAsync(SceneIndexes.UI_SCENE, LoadSceneMode.Additive);
            }
        }
        else 
        {
            resultHolder.AddPlayerResult(p1.transform.parent.GetComponent<BasePlayerController>().result, isPlayer2);

            resultHolder.IncrementAttempt();
            if (resultHolder.CurrentAttempt > maxAttempts)
            {
                StartCoroutine(GoToGameOver(3));
                return;
            }
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            SceneManager.LoadSceneAsync(SceneIndexes.UI_SCENE, LoadSceneMode.Additive);
        }
    }
    public virtual IEnumerator GoToGameOver(float delay)
    {
        AudioController.Instance.PlayApplauseStart();
        ui.SlideOut();
        yield return new WaitForSeconds(delay);
        // Exactly 3 combined false starts disqualifies: times become 999 and the player with fewer
        // fails is ranked first.
        if (ExperienceController.Instance.NumberOfPlayer1Fails + ExperienceController.Instance.NumberOfPlayer2Fails == 3)
        {
            if (!GameState.Is2PlayerGame)
            {
                p1Time = 999;
                AddPlayerResult(false);
            }
            else
            {
                // SortResults places the newer entry ahead on equal times, so the player added
                // second outranks the other at 999. Example: player 1 with 2 fails is added first,
                // player 2 with 1 fail is added second and ends above player 1.
                p1Time = 999;
                p2Time = 999;
                if (ExperienceController.Instance.NumberOfPlayer1Fails > ExperienceController.Instance.NumberOfPlayer2Fails)
                {
                    AddPlayerResult(false);
                    AddPlayerResult(true);
                }
                else
                {
                    AddPlayerResult(true);
                    AddPlayerResult(false);
                }
            }
        }
        // Fail counters are reset on every game over, so the next event counts from zero.
        ExperienceController.Instance.NumberOfPlayer1Fails = 0;
        ExperienceController.Instance.NumberOfPlayer2Fails = 0;
        // Without a GameOver instance, the event scene is reloaded instead.
        if (GameOver.Instance != null)
        {
            GameOver.Instance.ShowGameOver(GameOverDataStorage);
        }
        else 
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    /// <summary>
    /// Adds the player's single time and records their rank; with one entry the rank is 0. The
    /// other player's rank follows when this one sorts ahead of it.
    /// </summary>
    public virtual void AddPlayerResult(bool isPlayer2)
    {
        if (!isPlayer2)
        {
            // Player 1 uses the Country, Gender and SkinColor preferences, while player 2 uses the
            // keys ending in _2.
            GameOverDataStorage.CharactersResultDataSet.Add(new CharacterResultData(new List<float> { p1Time }, Prefs.GetInt("Country"), Prefs.GetInt("Gender"), Prefs.GetInt("SkinColor")));
            if (GameOverDataStorage.CharactersResultDataSet.Count == 1)
            {
                GameOverDataStorage.Player1Position = 0;
            }
            else
            {
                // Example: with player 2 at position 1, player 1 sorting into position 1 pushes
                // player 2 to 2.
                GameOverDataStorage.Player1Position = SortResults();
                // Player 2, added before, moves down when player 1 sorts ahead of it.
                if (GameState.Is2PlayerGame && GameOverDataStorage.Player1Position <= GameOverDataStorage.Player2Position) GameOverDataStorage.Player2Position++;
            }
        }
        else 
        {
            GameOverDataStorage.CharactersResultDataSet.Add(new CharacterResultData(new List<float> { p2Time }, Prefs.GetInt("Country_2"), Prefs.GetInt("Gender_2"), Prefs.GetInt("SkinColor_2")));
            if (GameOverDataStorage.CharactersResultDataSet.Count == 1)
            {
                GameOverDataStorage.Player2Position = 0;
            }
            else
            {
                GameOverDataStorage.Player2Position = SortResults();
                if (GameState.Is2PlayerGame && GameOverDataStorage.Player2Position <= GameOverDataStorage.Player1Position) GameOverDataStorage.Player1Position++;
            }
        }
    }
    /// <summary>
    /// The rank that SortResults returns is discarded; only its reordering of the list applies
    /// here.
    /// </summary>
    protected virtual void AddGhostResult(List<float> results, int country, int gender, int skinColor)
    {
        GameOverDataStorage.CharactersResultDataSet.Add(new CharacterResultData(results, country, gender, skinColor));
        if (GameOverDataStorage.CharactersResultDataSet.Count >= 2)
        {
            SortResults();
        }
    }
    /// <summary>
    /// A single insertion step. It takes the newest entry's lowest result and moves that entry
    /// toward the front past each earlier entry whose lowest result is equal or higher, stopping at
    /// the first lower one. It returns the new index, or 1 in two-player and 3 otherwise when the
    /// entry does not move. Example: bests [10.2, 11.5] plus a new 10.9 become [10.2, 10.9, 11.5],
    /// and it returns 1.
    /// </summary>
    protected virtual int SortResults()
    {
        // A result above 99999 never replaces this start value.
        float smallestTime = 99999f;
        int smallestIndex;
        if (GameState.Is2PlayerGame)
        {
            smallestIndex = 1;
        }
        else 
        {
            smallestIndex = 3;
        }
        for (int i = 0; i < GameOverDataStorage.CharactersResultDataSet[GameOverDataStorage.CharactersResultDataSet.Count - 1].Results.Count; i++)
        {
            if (smallestTime >= GameOverDataStorage.CharactersResultDataSet[GameOverDataStorage.CharactersResultDataSet.Count - 1].Results[i])
            {
                smallestTime = GameOverDataStorage.CharactersResultDataSet[GameOverDataStorage.CharactersResultDataSet.Count - 1].Results[i];
            }
        }
        CharacterResultData characterResultData = GameOverDataStorage.CharactersResultDataSet[GameOverDataStorage.CharactersResultDataSet.Count - 1];
        for (int i = GameOverDataStorage.CharactersResultDataSet.Count - 2; i >= 0; i--)
        {
            float smallestPrevTime = 99999f;
            for (int j = 0; j < GameOverDataStorage.CharactersResultDataSet[i].Results.Count; j++)
            {
                if (smallestPrevTime >= GameOverDataStorage.CharactersResultDataSet[i].Results[j])
                {
                    smallestPrevTime = GameOverDataStorage.CharactersResultDataSet[i].Results[j];
                }
            }
            // Using >= means ties move the newer entry ahead of the older one.
            if (smallestPrevTime >= smallestTime)
            {
                GameOverDataStorage.CharactersResultDataSet.Remove(characterResultData);
                GameOverDataStorage.CharactersResultDataSet.Insert(i, characterResultData);
                smallestIndex = i;
            }
            else
            {
                return smallestIndex;
            }
        }
        return smallestIndex;
    }

    public IEnumerator<float> ReloadScene()
    {
        // A true P1Turn plays the transition for player 1 and a false one for player 2, before the
        // scene and UI reload half a second later.
        if (resultHolder.P1Turn)
        {
            FlagReloadController.Instance.MakeTransition(false);
        }
        else
        {
            FlagReloadController.Instance.MakeTransition(true);
        }
        
        yield return Timing.WaitForSeconds(0.5f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        SceneManager.LoadSceneAsync(SceneIndexes.UI_SCENE, LoadSceneMode.Additive);
    }

    #endregion

    #endregion
}
