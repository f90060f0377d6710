/*
 * Lets the current player pick the bar weight before a lift. OnEnter labels the last-attempt
 * button and binds the button pointer handlers. It sets up the board for player 1 or 2 and derives
 * the lowest allowed weight from that player's earlier successful lifts. The + and − buttons then
 * change the shared static currentWeight by single steps, and holding a button auto-repeats in
 * OnUpdate. StartWeightlifting stores the chosen weight, turns it into the per-tap power for the
 * lifting phase, and hands control to the ToLift phase. OnExit removes the handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WeightliftingSetWeightUIState : MonoBehaviour, IState
{
    public UIControllerWeightlifting uiController;
    public PlayerControllerWeightlifting playerController;


    /// <summary>
    /// Static, so the chosen weight outlives this state instance and is visible to other code
    /// through the class.
    /// </summary>
    public static float currentWeight;

    /// <summary>
    /// maxWeight is fixed at 999 in OnEnter. minWeight is both the starting weight and the floor
    /// for decreasing, and is recomputed on every entry.
    /// </summary>
    private float maxWeight;
    private float minWeight;

    private bool isDecreaseButtonDown;
    private bool isIncreaseButtonDown;

    /// <summary>
    /// How long each button has been held; auto-repeat starts at 1 s and the timer is cleared on
    /// release.
    /// </summary>
    private float pointerTimerDec;
    private float pointerTimerInc;

    /// <summary>
    /// Set once auto-repeat has changed the weight, so releasing the button plays one closing
    /// sound.
    /// </summary>
    private bool playSoundOnPointerUpDec;
    private bool playSoundOnPointerUpInc;

    private bool blinkText;

    private Color scoreWeightColor;

    private int blinkTimes;
    private int alphaHelper = -1;
    private float blinkTimer = 1;
    private float bestScore;

    public WeightliftingSetWeightUIState(UIControllerWeightlifting uiController)
    {
        this.uiController = uiController;
    }

    public void OnEnter()
    {
        Debug.Log(uiController.attemptNumber1Player + " | " + uiController.attemptNumber2Player);

        // Runs while currentWeight still holds the previous attempt's value, so the button state
        // set here is refreshed again at the end of OnEnter.
        SetLastAttempt();

        uiController.CreateEventOnPointerDownForElement(uiController.IncreaseWeightButton.gameObject, IncreaseWeightDown);
        uiController.CreateEventOnPointerUpForElement(uiController.IncreaseWeightButton.gameObject, IncreaseWeightUp);
        uiController.CreateEventOnPointerDownForElement(uiController.DecreaseWeightButton.gameObject, DecreaseWeightDown);
        uiController.CreateEventOnPointerUpForElement(uiController.DecreaseWeightButton.gameObject, DecreaseWeightUp);
        uiController.CreateEventOnPointerDownForElement(uiController.StartWeightliftingButton.gameObject, StartWeightlifting);
        uiController.CreateEventOnPointerDownForElement(uiController.LastAttemptButton.gameObject, LastAttempt);

        // Must run before the attempt handlers below, because those read the attempt counters that
        // this method also shows on the board.
        HandlePlayersAndBoards(uiController.GetIsCurrentPlayer2());

        if (uiController.GetIs2Player())
        {
            if(uiController.GetIsCurrentPlayer2())
            {
                Handle2PlayerAttemptAndScore();
            }
            else
            {
                Handle1PlayerAttemptAndScore();
            }
        }
        else
        {
            Handle1PlayerAttemptAndScore();
        }

        // Debug dump of every player's attempts and scores; it affects no state.
        if(uiController.attemptNumber1Player > 1)
        {
            Debug.Log("Is Player 2 Current: " + uiController.GetIsCurrentPlayer2());

            Debug.Log("Player 1 Attemption: " + uiController.attemptNumber1Player);
            Debug.Log("Player 1 Attempt 1 Score: " + uiController.GetAttemptScore1Player(0) + "|  Score: " + uiController.GetScore1Player(0));
            Debug.Log("Player 1 Attempt 2 Score: " + uiController.GetAttemptScore1Player(1) + "|  Score: " + uiController.GetScore1Player(1));
            Debug.Log("Player 1 Attempt 3 Score: " + uiController.GetAttemptScore1Player(2) + "|  Score: " + uiController.GetScore1Player(2));

            Debug.Log("Player 2 Attempt 1 Score: " + uiController.GetAttemptScore2Player(0) + "|  Score: " + uiController.GetScore2Player(0));
            Debug.Log("Player 2 Attempt 2 Score: " + uiController.GetAttemptScore2Player(1) + "|  Score: " + uiController.GetScore2Player(1));
            Debug.Log("Player 2 Attempt 3 Score: " + uiController.GetAttemptScore2Player(2) + "|  Score: " + uiController.GetScore2Player(2));
        }

        // Keeps the minWeight that Handle1/2PlayerAttemptAndScore just set, never under 50; it is
        // both the starting weight and the lower bound for decreasing.
        minWeight = Mathf.Max(minWeight, 50);
        maxWeight = 999;
        // Starts each attempt at the floor: for example, a best earlier score of 80 makes the
        // weight 81.
        currentWeight = minWeight;
        // The weight is shown as a whole number followed by ".00", e.g. 81 becomes "81.00".
        uiController.ScoreBoardWeight.text = currentWeight + ".00";
        uiController.weightController.checkWeight(currentWeight);
        uiController.SetCurrentWeight(currentWeight);

        // Refreshed after the weight is set so − starts disabled at the floor and + is enabled
        // below 999.
        changeSpriteDecreaseButton();
        changeSpriteIncreaseButton();

        CompetitionControllerWeightlifting.Instance.weightliftPlayerUniversal.fart.gameObject.SetActive(false);
    }

    /// <summary>
    /// Switches the board, flag and active character to one player. Player 2 is shown in orange
    /// with the "Country_2" preference, and player 1 in blue with "Country". Exactly one of Player1
    /// and Player2 is left active.
    /// </summary>
    public void HandlePlayersAndBoards(bool isPlayer2)
    {
        if(isPlayer2)
        {
            Debug.Log("Sec player is now");
            uiController.CurrentPlayerText.text = "P2";
            uiController.CurrentPlayerText.color = new Color32(250, 82, 23, 255);
            uiController.ScoreBoardAttempt.color = new Color32(250, 82, 23, 255);
            uiController.ScoreBoardAttempt.text = "PLAYER 2   ATTEMPT " + uiController.attemptNumber2Player;
            uiController.FlagPlayer.GetComponent<SpriteRenderer>().sprite = ResourcesHolder.Instance.GetFlagForCountry((Country)Prefs.GetInt("Country_2"));
            CompetitionControllerWeightlifting.Instance.weightliftingPlayerController.isPlayer2 = true;
            CompetitionControllerWeightlifting.Instance.ChangeToPlayerController(2);
            CompetitionControllerWeightlifting.Instance.Player1.SetActive(false);
            CompetitionControllerWeightlifting.Instance.Player2.SetActive(true);
            
        }
        else
        {
            uiController.CurrentPlayerText.text = "P1";
            uiController.CurrentPlayerText.color = new Color32(96, 175, 225, 255);
            uiController.ScoreBoardAttempt.color = new Color32(96, 175, 225, 255);
            uiController.ScoreBoardAttempt.text = "PLAYER 1   ATTEMPT " + uiController.attemptNumber1Player;
            uiController.FlagPlayer.GetComponent<SpriteRenderer>().sprite = ResourcesHolder.Instance.GetFlagForCountry((Country)Prefs.GetInt("Country"));
            CompetitionControllerWeightlifting.Instance.weightliftingPlayerController.isPlayer2 = false;
            CompetitionControllerWeightlifting.Instance.ChangeToPlayerController(1);
            CompetitionControllerWeightlifting.Instance.Player1.SetActive(true);
            CompetitionControllerWeightlifting.Instance.Player2.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the floor for player 1's attempt. Once any earlier lift has scored, the next one must
    /// be heavier: best score + 1, where ties give the same value from either branch. If nothing
    /// has scored yet, the floor stays 50 and the last-attempt button is shown so a failed weight
    /// can be retried. For example, attempt 3 with scores 0 and 72 gives 73 and hides the button.
    /// Attempt numbers other than 1 to 3 leave minWeight as it was.
    /// </summary>
    public void Handle1PlayerAttemptAndScore()
    {
        if (uiController.attemptNumber1Player == 1)
        {
            minWeight = 50;
            uiController.LastAttemptButton.gameObject.SetActive(false);
        }
        else if (uiController.attemptNumber1Player == 2)
        {
            if (uiController.GetScore1Player(0) > 0)
            {
                minWeight = uiController.GetScore1Player(0) + 1;
                uiController.LastAttemptButton.gameObject.SetActive(false);
            }
            else
            {
                minWeight = 50;
                uiController.LastAttemptButton.gameObject.SetActive(true);
            }
        }
        else if (uiController.attemptNumber1Player == 3)
        {
            if (uiController.GetScore1Player(0) > 0 || uiController.GetScore1Player(1) > 0)
            {
                if (uiController.GetScore1Player(0) > uiController.GetScore1Player(1))
                {
                    minWeight = uiController.GetScore1Player(0) + 1;
                }
                else
                {
                    minWeight = uiController.GetScore1Player(1) + 1;
                }
                uiController.LastAttemptButton.gameObject.SetActive(false);
            }
            else
            {
                minWeight = 50;
                uiController.LastAttemptButton.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Same rule as Handle1PlayerAttemptAndScore, applied to player 2's attempt number and scores.
    /// </summary>
    public void Handle2PlayerAttemptAndScore()
    {
        if (uiController.attemptNumber2Player == 1)
        {
            minWeight = 50;
            uiController.LastAttemptButton.gameObject.SetActive(false);
        }
        else if (uiController.attemptNumber2Player == 2)
        {
            if (uiController.GetScore2Player(0) > 0)
            {
                minWeight = uiController.GetScore2Player(0) + 1;
                uiController.LastAttemptButton.gameObject.SetActive(false);
            }
            else
            {
                minWeight = 50;
                uiController.LastAttemptButton.gameObject.SetActive(true);
            }
        }
        else if (uiController.attemptNumber2Player == 3)
        {
            if (uiController.GetScore2Player(0) > 0 || uiController.GetScore2Player(1) > 0)
            {
                if (uiController.GetScore2Player(0) > uiController.GetScore2Player(1))
                {
                    minWeight = uiController.GetScore2Player(0) + 1;
                }
                else
                {
                    minWeight = uiController.GetScore2Player(1) + 1;
                }
                uiController.LastAttemptButton.gameObject.SetActive(false);
            }
            else
            {
                minWeight = 50;
                uiController.LastAttemptButton.gameObject.SetActive(true);
            }
        }
    }

    public void OnExit()
    {
        // Empties each button's EventTrigger list, so the next OnEnter starts with no entries left
        // from this visit.
        uiController.IncreaseWeightButton.GetComponent<EventTrigger>().triggers.Clear();
        uiController.DecreaseWeightButton.GetComponent<EventTrigger>().triggers.Clear();
        uiController.StartWeightliftingButton.GetComponent<EventTrigger>().triggers.Clear();
        uiController.LastAttemptButton.GetComponent<EventTrigger>().triggers.Clear();

        uiController.ResetResults();
    }

    public void OnUpdate()
    {
        // The label is refreshed every frame, which also picks up changes made by the pointer
        // handlers and LastAttempt.
        uiController.ScoreBoardWeight.text = currentWeight + ".00";
        if (isIncreaseButtonDown)
        {
            pointerTimerInc += Time.deltaTime;

            uiController.weightController.checkWeight(currentWeight);
            // After 1 s of holding, the weight rises by 1 every frame, not at a fixed rate. At 60
            // fps, a 1.5 s hold from 50 reaches about 81: 51 from the press, then about 30 more
            // steps.
            if (pointerTimerInc >= 1 && currentWeight < 999)
            {
                if (!playSoundOnPointerUpInc)
                {
                    playSoundOnPointerUpInc = true;
                }

                currentWeight++;
                uiController.SetCurrentWeight(currentWeight);
                changeSpriteDecreaseButton();
                changeSpriteIncreaseButton();

                // A sound on every multiple of 5 keeps a held button from playing a sound every
                // frame; in the 50 to 81 example it sounds at 55, 60 … 80.
                if(currentWeight % 5 == 0)
                {
                    AudioController.Instance.PlayAddWeight();
                }
            }
        }

        if (isDecreaseButtonDown)
        {
            pointerTimerDec += Time.deltaTime;

            uiController.weightController.checkWeight(currentWeight);
            // The weight never goes below minWeight, so holding − stops at the floor even though
            // the button stays held.
            if (currentWeight > minWeight && pointerTimerDec >= 1)
            {
                if (!playSoundOnPointerUpDec)
                {
                    playSoundOnPointerUpDec = true;
                }
                
                currentWeight--;
                uiController.SetCurrentWeight(currentWeight);
                changeSpriteDecreaseButton();
                changeSpriteIncreaseButton();
                
                if(currentWeight % 5 == 0)
                {
                    AudioController.Instance.PlayMinWeight();
                }
            }
        }
    }

    /// <summary>
    /// A press adds one step at once. The held flag is only set when a step happened, so a press at
    /// 999 starts no repeat.
    /// </summary>
    public void IncreaseWeightDown(BaseEventData baseEventData)
    {
        if (currentWeight < 999)
        {
            currentWeight++;
            uiController.SetCurrentWeight(currentWeight);
            AudioController.Instance.PlayAddWeight();
            isIncreaseButtonDown = true;
        }
    }

    public void IncreaseWeightUp(BaseEventData baseEventData)
    {
        if (playSoundOnPointerUpInc)
        {
            AudioController.Instance.PlayAddWeight();
            playSoundOnPointerUpInc = false;
        }

        isIncreaseButtonDown = false;
        pointerTimerInc = 0;

        changeSpriteDecreaseButton();
        changeSpriteIncreaseButton();
    }

    /// <summary>
    /// Unlike increase, the held flag is set even at the floor; OnUpdate's minWeight check then
    /// blocks any further steps.
    /// </summary>
    public void DecreaseWeightDown(BaseEventData baseEventData)
    {
        if (currentWeight > minWeight)
        {
            currentWeight--;
            uiController.SetCurrentWeight(currentWeight);
            AudioController.Instance.PlayMinWeight();
        }
        isDecreaseButtonDown = true;
    }

    /// <summary>
    /// Releasing always clears the hold and refreshes both buttons, so − greys out if the hold
    /// stopped at the floor.
    /// </summary>
    public void DecreaseWeightUp(BaseEventData baseEventData)
    {
        if (playSoundOnPointerUpDec)
        {
            AudioController.Instance.PlayMinWeight();
            playSoundOnPointerUpDec = false;
        }
        isDecreaseButtonDown = false;
        pointerTimerDec = 0;

        changeSpriteDecreaseButton();
        changeSpriteIncreaseButton();
    }

    public void StartWeightlifting(BaseEventData baseEventData)
    {
        AudioController.Instance.PlayButtonClick();
        if (uiController.GetIs2Player())
        {
            if(uiController.GetIsCurrentPlayer2())
            {
                // The weight is stored per player so the next visit can offer it on the
                // last-attempt button.
                uiController.Set2PlayerLastAttempt(currentWeight);
            }
            else
            {
                uiController.Set1PlayerLastAttempt(currentWeight);
            }
        }
        else
        {
            uiController.SetSinglePlayerLastAttempt(currentWeight);
        }

        uiController.PlayPanel.SetActive(true);
        uiController.SetWeightPanel.SetActive(false);
        // Heavier weights give less power per tap: log base 2 of (weight − 49) scaled by 1.8. At
        // 50 the log is 0 and the full constant is used; at 81 it removes log2(32)·1.8 = 9, and at
        // 113 it removes 10.8. The ToLift state reads this value when it starts.
        uiController.competitionController.PowerPerTap = uiController.competitionController.PowerPerTapConst - Mathf.Log(currentWeight - 49, 2) * 1.8f;
        print(uiController.competitionController.BasicGravityPower);
        // Debug output of trial curves; nothing here feeds back into the game.
        print(
            Mathf.Pow(Mathf.Log(currentWeight, 4), 2) / 5
            + " | "
            + Mathf.Log(currentWeight, 5) / 2
            + " | "
            + uiController.competitionController.PowerPerTap
            );
        // Leaves this state for the lifting phase, after PowerPerTap is ready for ToLift to read.
        uiController.competitionController.ChangeToState(CompetitionControllerWeightlifting.Phase.ToLift);
    }

    /// <summary>
    /// Puts back the weight stored for the current player by StartWeightlifting. It can sit below
    /// minWeight, so only the − button state is refreshed.
    /// </summary>
    public void LastAttempt(BaseEventData baseEventData)
    {
        if (uiController.GetIs2Player())
        {
            if (uiController.GetIsCurrentPlayer2())
            {
                currentWeight = uiController.Get2PlayerLastAttempt();
            }
            else
            {
                currentWeight = uiController.Get1PlayerLastAttempt();
            }
        }
        else
        {
            currentWeight = uiController.GetSinglePlayerLastAttempt();
        }


        uiController.SetCurrentWeight(currentWeight);
        uiController.weightController.checkWeight(currentWeight);
        changeSpriteDecreaseButton();
    }

    /// <summary>
    /// Puts the current player's stored last weight on the last-attempt button's label. It then
    /// pushes the static currentWeight to the controller and the weight display.
    /// </summary>
    public void SetLastAttempt()
    {
        if (uiController.GetIs2Player())
        {
            if(uiController.GetIsCurrentPlayer2())
            {
                uiController.LastAttemptButton.transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text = uiController.Get2PlayerLastAttempt() + ".00";
            }
            else
            {
                uiController.LastAttemptButton.transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text = uiController.Get1PlayerLastAttempt() + ".00";
            }
        }
        else
        {
            uiController.LastAttemptButton.transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text = uiController.GetSinglePlayerLastAttempt() + ".00";
        }


        uiController.SetCurrentWeight(currentWeight);
        uiController.weightController.checkWeight(currentWeight);
        changeSpriteDecreaseButton();
        changeSpriteIncreaseButton();
    }

    /// <summary>
    /// − is usable only above the floor: at 50 with minWeight 50 it is greyed and disabled.
    /// </summary>
    public void changeSpriteDecreaseButton()
    {
        if (currentWeight > minWeight)
        {
            uiController.DecreaseWeightButton.GetComponent<Button>().interactable = true;
            uiController.DecreaseWeightButton.transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().color = new Color32(84, 45, 1, 255);
        }
        else
        {
            uiController.DecreaseWeightButton.GetComponent<Button>().interactable = false;
            uiController.DecreaseWeightButton.transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().color = new Color32(45, 45, 45, 255);
        }
    }

    /// <summary>
    /// + is usable only below maxWeight, so at 999 it is greyed and disabled.
    /// </summary>
    public void changeSpriteIncreaseButton()
    {
        if (currentWeight < maxWeight)
        {
            uiController.IncreaseWeightButton.GetComponent<Button>().interactable = true;
            uiController.IncreaseWeightButton.transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().color = new Color32(84, 45, 1, 255);
            Debug.Log("Disabe Plus Button");
        }
        else
        {
            uiController.IncreaseWeightButton.GetComponent<Button>().interactable = false;
            uiController.IncreaseWeightButton.transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().color = new Color32(45, 45, 45, 255);
        }
    }

    public void OnButtonClick(bool isLeftButton) { }
}
