/*
 * Runs the weightlifting event as a state machine. ChangeToState swaps matching state objects onto
 * the UI controller and onto whichever player controller is active, and ChangeToPlayerController
 * picks that player. Awake resets attempt numbers, sets the initial SetWeight states and a new
 * GameOverData, and reveals the scoreboard after 3.1 seconds. Between attempts a tap prompt leads
 * through NextAttemptTap to NextAttemptWeight, which shows the player's flag and returns to
 * SetWeight. ResetCompetition hands the stored results to the game-over screen after 2 seconds.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using MovementEffects;

public class CompetitionControllerWeightlifting : MonoBehaviour
{
    private static CompetitionControllerWeightlifting instance;
    /// <summary>
    /// Set only in Awake, so it stays null until this component has woken; this getter never
    /// creates one.
    /// </summary>
    public static CompetitionControllerWeightlifting Instance
    {
        get
        {
            return instance;
        }
    }

    public GameOverData GameOverDataStorage;

    public UIControllerWeightlifting uiController;
    public PlayerControllerWeightlifting weightliftingPlayerController;
    public PlayerControllerWeightlifting weightliftingPlayerController2;
    /// <summary>
    /// The controller that ChangeToState drives; it starts out as player 1's.
    /// </summary>
    public PlayerControllerWeightlifting weightliftPlayerUniversal;

    [Header("Timers")]
    public float ToLiftTimer;
    public float LiftTimer;
    public float HoldTimer;

    [Header("Constants")]
    public float PowerPerTapConst;
    public float GravityPowerIncreaseFactorConst;
    public float ToLiftPhaseDuration;
    public float LiftPhaseDuration;
    public float HoldPhaseDuration;
    public float FirstPhaseThreshHold;

    [Header("Factors")]
    public float PowerPerTap;
    public float BasicGravityPower;
    public float GravityPowerIncreaseFactor;
    public float Phase2GravityPowerIncreaseMultiplier;
    public float Phase2DivisorPerTap;

    [Header("Players")]
    public GameObject Player1;
    public GameObject Player2;

    [HideInInspector]
    public int CurrentWeight;
    public enum Phase
    {
        SetWeight,
        ToLift,
        Lift,
        Hold,
        Win,
        Lose01,
        Lose02,
        Lose03
    }
    /// <summary>
    /// The phase as a number: 1 to 4 for SetWeight through Hold, and 5 for Win and all three
    /// losses.
    /// </summary>
    private int PhaseState;
    private bool canTap;

    /// <summary>
    /// Stops a second tap from starting NextAttemptWeight twice. It is cleared each time the prompt
    /// is scheduled.
    /// </summary>
    private bool nextAttemptTapped;

    private void Awake()
    {
        instance = this;

        uiController.attemptNumber1Player = 1;
        uiController.attemptNumber2Player = 1;

        uiController.SetIs2Player(GameState.Is2PlayerGame);

        // The UI and player 1 enter SetWeight directly here, not through ChangeToState, so
        // PhaseState keeps its default of 0 until the first transition.
        uiController.CurrentUIState = new WeightliftingSetWeightUIState(uiController);
        weightliftPlayerUniversal = weightliftingPlayerController;
        weightliftPlayerUniversal.CurrentPlayerState = new WeightliftingSetWeightState(weightliftPlayerUniversal);
        uiController.enabled = true;
        weightliftingPlayerController.enabled = true;
        weightliftingPlayerController2.enabled = true;

        GameOverDataStorage = new GameOverData(Discipline.Weightlifting);
        uiController.ScoreBoardAttempt.gameObject.SetActive(false);
        uiController.ScoreBoardWeight.gameObject.SetActive(false);

        // The scoreboard objects hidden just above are shown again by ShowScoreBoard after 3.1
        // seconds.
        StartCoroutine(ShowScoreBoard(3.1f));

        Debug.Log(name + " is Awake");
    }
    /// <summary>
    /// Each phase creates new state instances for both the UI and the active player, so
    /// ChangeToPlayerController must run first when the turn changes. Lose01 to Lose03 pass 1, 2 or
    /// 3 to their lose states.
    /// </summary>
    public void ChangeToState(CompetitionControllerWeightlifting.Phase nextPhase)
    {
        switch (nextPhase)
        {
            case Phase.SetWeight:
                uiController.CurrentUIState = new WeightliftingSetWeightUIState(uiController);
                weightliftPlayerUniversal.CurrentPlayerState = new WeightliftingSetWeightState(weightliftPlayerUniversal);
                PhaseState = 1;
                break;
            case Phase.ToLift:
                uiController.CurrentUIState = new WeightliftingToLiftUIState(uiController);
                weightliftPlayerUniversal.CurrentPlayerState = new WeightliftingToLiftState(weightliftPlayerUniversal);
                PhaseState = 2;
                break;
            case Phase.Lift:
                uiController.CurrentUIState = new WeightliftingLiftUIState(uiController);
                weightliftPlayerUniversal.CurrentPlayerState = new WeightliftingLiftState(weightliftPlayerUniversal);
                PhaseState = 3;
                break;
            case Phase.Hold:
                uiController.CurrentUIState = new WeightliftingHoldUIState(uiController);
                weightliftPlayerUniversal.CurrentPlayerState = new WeightliftingHoldState(weightliftPlayerUniversal);
                PhaseState = 4;
                break;
            case Phase.Win:
                uiController.CurrentUIState = new WeightliftingWinUIState(uiController);
                weightliftPlayerUniversal.CurrentPlayerState = new WeightliftingWinState(weightliftPlayerUniversal);
                PhaseState = 5;
                break;
            case Phase.Lose01:
                uiController.CurrentUIState = new WeightliftingLoseUIState(uiController, 1);
                weightliftPlayerUniversal.CurrentPlayerState = new WeightliftingLoseState(weightliftPlayerUniversal, 1);
                PhaseState = 5;
                break;
            case Phase.Lose02:
                uiController.CurrentUIState = new WeightliftingLoseUIState(uiController, 2);
                weightliftPlayerUniversal.CurrentPlayerState = new WeightliftingLoseState(weightliftPlayerUniversal, 2);
                PhaseState = 5;
                break;
            case Phase.Lose03:
                uiController.CurrentUIState = new WeightliftingLoseUIState(uiController, 3);
                weightliftPlayerUniversal.CurrentPlayerState = new WeightliftingLoseState(weightliftPlayerUniversal, 3);
                PhaseState = 5;
                break;
        }
    }
    public void ResetCompetition()
    {
        StartCoroutine(GameOverWeight(2.0f));
    }

    public void ChangeToPlayerController(int playerController)
    {
        // A value of 1 selects player 1's controller; any other value selects player 2's.
        if (playerController == 1)
        {
            weightliftPlayerUniversal = weightliftingPlayerController;
        }
        else
        {
            weightliftPlayerUniversal = weightliftingPlayerController2;
        }
    }
    public void ShowNextAttemptTap()
    {
        // The prompt appears after a one-second delay, while nextAttemptTapped is reset at once.
        Timing.CallDelayed(1.0f, () =>
        {
            uiController.TapForNextAttempt.SetActive(true);
        });
        nextAttemptTapped = false;
    }
    public void HideNextAttemptTap()
    {
        uiController.TapForNextAttempt.SetActive(false);
    }
    public void NextAttemptTap()
    {
        // Only the first tap after ShowNextAttemptTap counts, and the prompt is hidden straight
        // away.
        if (!nextAttemptTapped)
        {
            StartCoroutine(NextAttemptWeight(0.1f));
            HideNextAttemptTap();
            nextAttemptTapped = true;
        }
    }
    public void NextAttempt()
    {
    }
    
    public IEnumerator GameOverWeight(float delay)
    {
        yield return new WaitForSeconds(delay);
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
    /// After the delay, the flag animation plays. 0.4 s later the UI resets and the SetWeight state
    /// is entered, and 0.5 s after that the results view opens, in two-player games only.
    /// </summary>
    public IEnumerator NextAttemptWeight(float delay)
    {
        yield return new WaitForSeconds(delay);
        ShowFlag();
        yield return new WaitForSeconds(0.4f);
        uiController.ResetUI();
        ChangeToState(Phase.SetWeight);
        yield return new WaitForSeconds(0.5f);
        if (GameState.Is2PlayerGame)
        {
            uiController.ShowResults();
        }
    }
    public IEnumerator ShowScoreBoard(float delay)
    {
        yield return new WaitForSeconds(delay);
        uiController.ShowScoreBoard();
    }
    public void ShowFlag()
    {
        if (uiController.GetIs2Player())
        {
            // In two-player games the flag follows the current player's country preference,
            // Country_2 for player 2. Single-player always uses Country.
            if (uiController.GetIsCurrentPlayer2())
            {
                uiController.FlagUI.GetComponent<UnityEngine.UI.Image>().sprite = ResourcesHolder.Instance.GetFlagForCountry((Country)Prefs.GetInt("Country_2"));
            }
            else
            {
                uiController.FlagUI.GetComponent<UnityEngine.UI.Image>().sprite = ResourcesHolder.Instance.GetFlagForCountry((Country)Prefs.GetInt("Country"));
            }
        }
        else
        {
            uiController.FlagUI.GetComponent<UnityEngine.UI.Image>().sprite = ResourcesHolder.Instance.GetFlagForCountry((Country)Prefs.GetInt("Country"));
        }
        uiController.FlagUI.GetComponent<Animator>().Play("GameOverShow");
    }
    public void ButtonPause()
    {
        UIPause.Instance.PauseGame();
    }
    /// <summary>
    /// Button presses go straight to the current UI state object, so their effect depends on the
    /// phase last set by ChangeToState.
    /// </summary>
    public void ButtonClick(bool isLeftButton)
    {
        uiController.CurrentUIState.OnButtonClick(isLeftButton);
    }
    public void SetCanTap(bool canTap)
    {
        this.canTap = canTap;
    }
    public bool GetCanTap()
    {
        return canTap;
    }
}
