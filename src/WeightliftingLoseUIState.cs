/*
 * Handles a failed lift. On entry it records a zero-score attempt for the player who just lifted.
 * It then either moves that player on to the next attempt or, after the final attempt, copies the
 * results into the game-over storage and resets the competition. It also saves the main camera
 * position, and OnUpdate then shakes the camera for a short time after a delay that depends on the
 * lose type, before snapping it back to the saved position.
 */
using UnityEngine;

public class WeightliftingLoseUIState : MonoBehaviour, IState
{
    public UIControllerWeightlifting uiController;

    /// <summary>
    /// Picks the animation and the shake delay. Types 1 and 3 play LoseSlider and wait 0.4 s, type
    /// 2 plays no animation here and waits 0.46 s, and any other value leaves the delay at 0.
    /// </summary>
    private int loseType;

    private float cameraShakeTime;
    private int cameraShakeDirection;

    private float cameraShakeDelayTime;

    /// <summary>
    /// timeHelper measures the current shake swing and is reset on every flip; delayHelper counts
    /// time since entry and holds back the whole shake until it passes cameraShakeDelayTime.
    /// </summary>
    private float timeHelper;
    private float delayHelper;

    /// <summary>
    /// Captured before any shaking so the per-frame offsets can be undone exactly once the shake
    /// ends.
    /// </summary>
    private Vector3 cameraPosition;

    private int shakeCount;

    public WeightliftingLoseUIState(UIControllerWeightlifting uiController, int loseType)
    {
        this.uiController = uiController;
        this.loseType = loseType;
    }

    public void OnEnter()
    {
        uiController.PlayPanel.gameObject.SetActive(false);

        if (loseType == 1)
        {
            uiController.animatorUI.Play("LoseSlider");
        }

        if (loseType == 3)
        {
            uiController.animatorUI.Play("LoseSlider");
        }

        if (uiController.GetIs2Player())
        {
            if (uiController.GetIsCurrentPlayer2())
            {
                // The failed lift is recorded as -1. Attempt numbers are 1-based, so attemptNumber
                // - 1 picks the slot: attempt 3 writes slot 2. The attempted weight is kept, but
                // the score is 0.
                ResultHolder.Instance.AddPlayerResult(-1, true);
                uiController.ShowResults();
                uiController.SetAttemptScore2Player(uiController.GetCurrentWeight(), uiController.attemptNumber2Player - 1);
                uiController.SetScore2Player(0, uiController.attemptNumber2Player - 1);
                // Only player 2 can end a two-player match, because player 1's branch below never
                // checks for the last attempt.
                if (uiController.attemptNumber2Player == ResultHolder.ATTEMPTS)
                {
                    uiController.competitionController.GameOverDataStorage.CharactersResultDataSet = ResultHolder.Instance.CompetitionProcessData;
                    uiController.competitionController.GameOverDataStorage.Player1Position = ResultHolder.Instance.Player1Position;
                    uiController.competitionController.GameOverDataStorage.Player2Position = ResultHolder.Instance.Player2Position;
                    uiController.competitionController.ResetCompetition();

                    for (int i = 0; i < ResultHolder.ATTEMPTS; i++)
                    {
                        Debug.Log("Attempt 1 Player: " + uiController.GetAttemptScore1Player(i) + " Score 1 Player: " + uiController.GetScore1Player(i));
                        Debug.Log("Attempt 2 Player: " + uiController.GetAttemptScore2Player(i) + " Score 2 Player: " + uiController.GetScore2Player(i));
                    }
                }
                else
                {
                    uiController.attemptNumber2Player++;
                    uiController.competitionController.ShowNextAttemptTap();
                    // In two-player mode the shared ResultHolder attempt counter advances only
                    // here, once per round after player 2's lift.
                    ResultHolder.Instance.IncrementAttempt();
                }
            }
            else
            {
                // Player 1's attempt number always advances in two-player mode, and the
                // next-attempt prompt is shown without touching ResultHolder's counter.
                ResultHolder.Instance.AddPlayerResult(-1, false);
                uiController.ShowResults();
                uiController.SetAttemptScore1Player(uiController.GetCurrentWeight(), uiController.attemptNumber1Player - 1);
                uiController.SetScore1Player(0, uiController.attemptNumber1Player - 1);
                uiController.attemptNumber1Player++;
                uiController.competitionController.ShowNextAttemptTap();
            }
        }
        else
        {
            ResultHolder.Instance.AddPlayerResult(-1, false);
            uiController.ShowResults();
            uiController.SetAttemptScore1Player(uiController.GetCurrentWeight(), uiController.attemptNumber1Player - 1);
            uiController.SetScore1Player(0, uiController.attemptNumber1Player - 1);
            // A single player's run ends once the failed attempt was number ATTEMPTS; otherwise
            // both counters move on together.
            if (uiController.attemptNumber1Player == ResultHolder.ATTEMPTS)
            {
                uiController.competitionController.GameOverDataStorage.CharactersResultDataSet = ResultHolder.Instance.CompetitionProcessData;

                uiController.competitionController.GameOverDataStorage.Player1Position = ResultHolder.Instance.Player1Position;
                uiController.competitionController.ResetCompetition();
            }
            else
            {
                uiController.attemptNumber1Player++;
                uiController.competitionController.ShowNextAttemptTap();
                ResultHolder.Instance.IncrementAttempt();
            }
        }

        // Saved before OnUpdate starts adding offsets, so the reset target is the pre-shake
        // position.
        cameraPosition = Camera.main.transform.position;
        cameraShakeDirection = 1;
        cameraShakeTime = 1;
        if (loseType == 1)
        {
            cameraShakeDelayTime = 0.4f;
        }
        else if (loseType == 2)
        {
            cameraShakeDelayTime = 0.46f;
        }
        else if (loseType == 3)
        {
            cameraShakeDelayTime = 0.4f;
        }
    }

    public void OnExit()
    {
    }

    public void OnUpdate()
    {
        // For lose type 1 nothing moves until 0.4 s. Then each frame nudges the camera, and the
        // sign flips each time more than 0.08 s has built up. After the third flip, about 0.24 s
        // later, shakeCount reaches 3 and the camera is pinned to cameraPosition.
        delayHelper += Time.deltaTime;
        if (delayHelper > cameraShakeDelayTime)
        {
            timeHelper += Time.deltaTime;
            if (timeHelper > 0.08f)
            {
                cameraShakeDirection *= -1;
                timeHelper = 0;
                shakeCount++;
            }

            if (shakeCount < 3)
            {
                // Offsets add up frame by frame, so the swing size depends on frame rate. The sign
                // flips pull the camera back toward where it started.
                Camera.main.transform.position += new Vector3(0.001f * -cameraShakeDirection, 0.01f * cameraShakeDirection, 0.005f * -cameraShakeDirection);
            }
            else
            {
                Camera.main.transform.position = cameraPosition;
            }
        }
    }

    public void OnButtonClick(bool isLeftButton) { }
}
