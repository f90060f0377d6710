/*
 * Central hub for the weightlifting screen. It holds the sliders, buttons, scoreboard texts,
 * lights and controllers that the state objects reach through it. It forwards each frame and each
 * button tap to whichever IState is current, and changing CurrentUIState runs the old state's exit
 * before the new state's entry, so each state sets up and tears down its own UI. It keeps
 * per-attempt scores for two players in arrays sized by ResultHolder.ATTEMPTS and tracks whose
 * turn it is. It also stores last-attempt weights in PlayerPrefs under three separate keys, each
 * defaulting to 50.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using MovementEffects;
using TMPro;

public class UIControllerWeightlifting : MonoBehaviour
{
    [SerializeField]
    private UIResultsController uiResultsController;

    [Header("GameUI")]
    public Slider RightPowerSliderController;
    public Slider LeftPowerSliderController;
    public Slider VerticalPowerSliderController;
    public Slider VerticalLiftSliderController;
    public Slider VerticalBalanceSliderController;
    public Button LiftButton;
    public Button ResetButton;
    public Button IncreaseWeightButton;
    public Button DecreaseWeightButton;
    public Button StartWeightliftingButton;
    public Button LastAttemptButton;
    public GameObject FlagUI;

    public Text CountdownText;
    public Text ResultText;
    public GameObject PlayPanel;
    public GameObject SetWeightPanel;
    public GameObject OnePlayerPanel;
    public GameObject TwoPlayerPanel;
    public GameObject TapForNextAttempt;
    
    [Header("Interactive elements")]
    public GameObject Plates;
    public TextMeshPro ScoreBoardAttempt;
    public TextMeshPro ScoreBoardWeight;
    public TextMeshPro CurrentPlayerText;
    public TextMeshPro CountText;
    public TextMeshPro GetReadyText;
    public GameObject Lights;

    public GameObject FlagPlayer;

    [Header("Popups")]
    public GameObject SetWeightPopup;

    [Header("Sprites")]
    public Sprite LightBase;
    public Sprite LightOk;
    public Sprite LightFail;

    [Header("Controllers")]
    public CompetitionControllerWeightlifting competitionController;
    public WeightController weightController;
    public InputButtonEnable inputButtonEnable;
    public InputDetectorWeightlift inputDetectorWeightLift;

    [Header("Camera")]
    public Camera cameraUI;

    [Header("Animators")]
    public Animator animatorUI;

    #region State
    private IState currentUIState;
    /// <summary>
    /// Assigning the state that is already current does nothing, so its OnEnter is not rerun.
    /// Otherwise the old state's OnExit runs before the new one's OnEnter, which lets a state undo
    /// its own setup; for example, the lift state clears the lift button's triggers on exit.
    /// </summary>
    public IState CurrentUIState
    {
        get { return currentUIState; }
        set
        {
            if (currentUIState == value)
            {
                return;
            }
            if (currentUIState != null)
            {
                currentUIState.OnExit();
            }
            currentUIState = value;
            currentUIState.OnEnter();
        }
    }
    #endregion

    public GameObject setWeightPopup;

    private float maxWeight = 0;
    private float minWeight = 0;

    private float currentWeight;

    public int attemptNumber1Player = 0;
    /// <summary>
    /// Per-attempt arrays, all sized to ResultHolder.ATTEMPTS in Awake; any index passed to the
    /// score getters and setters must be below that count.
    /// </summary>
    private float[] score1Player;

    public int attemptNumber2Player = 0;
    private float[] score2Player;

    private float[] attemptScore1Player;
    private float[] attemptScore2Player;

    private float bestScore1Player = 0f;
    private float bestScore2Player = 0f;

    //Booleans to check if the game is 2player or 1player, and which player is currently playing
    private bool is2Player;
    private bool isCurrentPlayer2 = false;

    //Boolean to decide, what animation plays during fail ( player 1 fail, player 2 fail)
    private bool leftFailAnimation = false;



    void Awake()
    {
        // Built in Awake, so the arrays exist before any component's Start can write scores into
        // them.
        attemptScore1Player = new float[ResultHolder.ATTEMPTS];
        attemptScore2Player = new float[ResultHolder.ATTEMPTS];

        score1Player = new float[ResultHolder.ATTEMPTS];
        score2Player = new float[ResultHolder.ATTEMPTS];

        SetIsCurrentPlayer2(false);
    }

    private void Start() {
        if (GameState.Is2PlayerGame) {
            // In a two-player game the results panel is filled half a second after start, through
            // the Timing scheduler.
            Timing.CallDelayed(0.5f, () => {
                uiResultsController.SetResults(false);
            });
        }
    }

    public void ShowResults() {
        // Skips the refresh once CurrentAttempt has reached ResultHolder.ATTEMPTS.
        if (ResultHolder.Instance.CurrentAttempt != ResultHolder.ATTEMPTS) {
            uiResultsController.SetResults(false);
        }
    }

    public void ResetResults() {
        uiResultsController.ResetResults();
    }

    void Update()
    {
        // Each frame is handed to the current state, so a state must be assigned before the first
        // Update.
        currentUIState.OnUpdate();
    }

    /// <summary>
    /// Appends a pointer-down entry to the button's existing EventTrigger, so the button must
    /// already carry that component. Entries pile up on repeated calls, so callers clear the
    /// triggers when done, as the lift state does in OnExit.
    /// </summary>
    public void CreateEventOnPointerDownForElement(GameObject button, UnityAction<BaseEventData> action)
    {
        EventTrigger trigger = button.GetComponent<EventTrigger>();

        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback = new EventTrigger.TriggerEvent();
        entry.callback.AddListener(action);

        trigger.triggers.Add(entry);
    }

    /// <summary>
    /// Same as the pointer-down helper, but the entry fires on pointer release.
    /// </summary>
    public void CreateEventOnPointerUpForElement(GameObject button, UnityAction<BaseEventData> action)
    {
        EventTrigger trigger = button.GetComponent<EventTrigger>();

        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerUp;
        entry.callback = new EventTrigger.TriggerEvent();
        entry.callback.AddListener(action);

        trigger.triggers.Add(entry);
    }

    /// <summary>
    /// Prepares the next attempt. In two-player mode the turn flips, so two calls in a row return
    /// to the same player. Then the sliders, lift button, tap hint and lights are reset and the
    /// set-weight panel is shown.
    /// </summary>
    public void ResetUI()
    {
        //Next player's turn to play
        if (is2Player)
        {
            isCurrentPlayer2 = !isCurrentPlayer2;
        }
        //Reset UI
        uiResultsController.ResetResults();
        RightPowerSliderController.value = 0f;
        LeftPowerSliderController.value = 0f;
        LiftButton.gameObject.SetActive(false);
        CompetitionControllerWeightlifting.Instance.HideNextAttemptTap();

        //Turn off lights
        for (int i = 0; i < Lights.transform.childCount; i++)
        {
            Lights.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = LightBase;
        }

        // Restarts the Animator on this object's first child at the SetWeight clip; that child
        // must carry an Animator.
        transform.GetChild(0).GetComponent<Animator>().Play("SetWeight");
        SetWeightPanel.SetActive(true);
    }

    public void SetWeightPopupActive()
    {
        setWeightPopup.SetActive(true);
    }

    public float GetMaxWeight()
    {
        return maxWeight;
    }

    /// <summary>
    /// Each last-attempt getter falls back to 50 when its key was never saved. The three keys are
    /// separate, so single-player and per-player values never overwrite each other.
    /// </summary>
    public float GetSinglePlayerLastAttempt()
    {
        float weight;
        if (PlayerPrefs.HasKey("SinglePlayerLastAttempt"))
        {
            weight = PlayerPrefs.GetFloat("SinglePlayerLastAttempt");
        }
        else
        {
            weight = 50f;
        }
        Debug.Log("Last attempt loaded: " + weight);
        return weight;
    }

    public void SetSinglePlayerLastAttempt(float lastAttempt)
    {
        PlayerPrefs.SetFloat("SinglePlayerLastAttempt", lastAttempt);
        // Save writes PlayerPrefs to disk right away instead of waiting for the application to
        // quit.
        PlayerPrefs.Save();
        Debug.Log("Last attempt saved: " + lastAttempt);
    }



    public float Get1PlayerLastAttempt()
    {
        float weight;
        if (PlayerPrefs.HasKey("1PlayerLastAttempt"))
        {
            weight = PlayerPrefs.GetFloat("1PlayerLastAttempt");
        }
        else
        {
            weight = 50f;
        }
        Debug.Log("Last attempt loaded: " + weight);
        return weight;
    }

    public void Set1PlayerLastAttempt(float lastAttempt)
    {
        PlayerPrefs.SetFloat("1PlayerLastAttempt", lastAttempt);
        PlayerPrefs.Save();
        Debug.Log("Last attempt saved: " + lastAttempt);
    }

    public float Get2PlayerLastAttempt()
    {
        float weight;
        if (PlayerPrefs.HasKey("2PlayerLastAttempt"))
        {
            weight = PlayerPrefs.GetFloat("2PlayerLastAttempt");
        }
        else
        {
            weight = 50f;
        }
        return weight;
    }

    public void Set2PlayerLastAttempt(float lastAttempt)
    {
        PlayerPrefs.SetFloat("2PlayerLastAttempt", lastAttempt);
        PlayerPrefs.Save();
    }

    public float GetCurrentWeight()
    {
        return currentWeight;
    }

    public void SetCurrentWeight(float currentWeight)
    {
        this.currentWeight = currentWeight;
    }

    public void SetIs2Player(bool is2Player)
    {
        this.is2Player = is2Player;
    }

    public bool GetIs2Player()
    {
        return is2Player;
    }

    public void SetIsCurrentPlayer2(bool isCurrentPlayer2)
    {
        this.isCurrentPlayer2 = isCurrentPlayer2;
    }

    public bool GetIsCurrentPlayer2()
    {
        return isCurrentPlayer2;
    }

    public float GetScore1Player(int attempt)
    {
        return score1Player[attempt];
    }

    public void SetScore1Player(float weight, int attempt)
    {
        score1Player[attempt] = weight;
    }

    public float GetAttemptScore1Player(int attempt)
    {
        return attemptScore1Player[attempt];
    }

    public void SetAttemptScore1Player(float weight, int attempt)
    {
        attemptScore1Player[attempt] = weight;
    }

    public float GetScore2Player(int attempt)
    {
        return score2Player[attempt];
    }

    public void SetScore2Player(float weight, int attempt)
    {
        score2Player[attempt] = weight;
    }

    public float GetAttemptScore2Player(int attempt)
    {
        return attemptScore2Player[attempt];
    }

    public void SetAttemptScore2Player(float weight, int attempt)
    {
        attemptScore2Player[attempt] = weight;
    }

    /// <summary>
    /// The hold state sets this when a slider runs out, and it is read to choose which side's fail
    /// animation plays.
    /// </summary>
    public void SetLeftFailAnimation(bool leftFailAnimation)
    {
        this.leftFailAnimation = leftFailAnimation;
    }

    public bool GetLeftFailAnimation()
    {
        return leftFailAnimation;
    }

    public void ShowScoreBoard()
    {
        ScoreBoardAttempt.gameObject.SetActive(true);
        ScoreBoardWeight.gameObject.SetActive(true);
    }

    /// <summary>
    /// Taps from both input areas arrive here with a side flag and go to the current state. The
    /// lift state ignores them, while the hold state adds power to the tapped side.
    /// </summary>
    public void OnButtonClicked(bool isLeftButton)
    {
        CurrentUIState.OnButtonClick(isLeftButton);
    }

}
