/*
 * State entered after a lift. It hides the play panel, records the current weight in ResultHolder
 * for whichever player is lifting, and updates that player's scoreboard. It then either moves on
 * to the next attempt or, once the relevant attempt counter equals ResultHolder.ATTEMPTS, copies
 * the results into the game-over storage and resets the competition. While the state is active,
 * OnUpdate bobs the main camera vertically, flips the direction every 0.1 seconds, and snaps the
 * camera back to the position saved on entry after three flips.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeightliftingWinUIState : MonoBehaviour, IState
{
    public UIControllerWeightlifting uiController;

    private float timeHelper = 0;

    private Vector3 cameraPosition;

    private int shakeCount;

    private float cameraShakeTime = 1f;
    private float cameraShakeHelper = 1;

    public WeightliftingWinUIState(UIControllerWeightlifting uiController)
    {
        this.uiController = uiController;
    }

    public void OnEnter()
    {
        uiController.PlayPanel.gameObject.SetActive(false);
        if (uiController.GetIs2Player())
        {
            Debug.Log("Is Current Sec Players: " + uiController.GetIsCurrentPlayer2());
            if (uiController.GetIsCurrentPlayer2())
            {
                // The score slot index is the attempt number minus one, so the 1-based attempt
                // counter maps to a 0-based slot.
                ResultHolder.Instance.AddPlayerResult(uiController.GetCurrentWeight(), true);

                uiController.ShowResults();

                uiController.SetScore2Player(uiController.GetCurrentWeight(), uiController.attemptNumber2Player - 1);
                uiController.SetAttemptScore2Player(uiController.GetCurrentWeight(), uiController.attemptNumber2Player - 1);

                // In two-player mode only player 2's turn can end the game or advance
                // ResultHolder's attempt, so a round counts once both players have lifted.
                if (uiController.attemptNumber2Player == ResultHolder.ATTEMPTS)
                {
                    uiController.competitionController.GameOverDataStorage.CharactersResultDataSet = ResultHolder.Instance.CompetitionProcessData;
                    uiController.competitionController.GameOverDataStorage.Player1Position = ResultHolder.Instance.Player1Position;
                    uiController.competitionController.GameOverDataStorage.Player2Position = ResultHolder.Instance.Player2Position;
                    uiController.competitionController.ResetCompetition();
                }
                else
                {
                    uiController.attemptNumber2Player++;
                    uiController.competitionController.ShowNextAttemptTap();
                    ResultHolder.Instance.IncrementAttempt();
                }
            }
            else
            {
                ResultHolder.Instance.AddPlayerResult(uiController.GetCurrentWeight(), false);

                uiController.ShowResults();

                uiController.SetScore1Player(uiController.GetCurrentWeight(), uiController.attemptNumber1Player - 1);
                uiController.SetAttemptScore1Player(uiController.GetCurrentWeight(), uiController.attemptNumber1Player - 1);
                // Player 1's counter moves ahead here, but ResultHolder's attempt waits for player
                // 2.
                uiController.attemptNumber1Player++;
                uiController.competitionController.ShowNextAttemptTap();
            }
        }
        else
        {
            ResultHolder.Instance.AddPlayerResult(uiController.GetCurrentWeight(), false);


            uiController.ShowResults();

            uiController.SetAttemptScore1Player(uiController.GetCurrentWeight(), uiController.attemptNumber1Player - 1);
            uiController.SetScore1Player(uiController.GetCurrentWeight(), uiController.attemptNumber1Player - 1);

            // Single-player mode ends on player 1's counter and advances ResultHolder's attempt
            // after every lift.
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

        // Saved after the result handling; OnUpdate restores this position once the shake is over.
        cameraPosition = Camera.main.transform.position;

        cameraShakeHelper = 1;
    }

    public void OnExit()
    {
    }

    public void OnUpdate()
    {
        if (shakeCount < 3)
        {
            // Moves 0.01 units every frame in the current direction, so the shake's size depends
            // on the frame rate.
            Camera.main.transform.position += new Vector3(0, 0.01f * cameraShakeHelper, 0);
        }
        else
        {
            Camera.main.transform.position = cameraPosition;
        }
        timeHelper += Time.deltaTime;
        // Every 0.1 seconds the direction flips and shakeCount rises, so the bobbing lasts about
        // 0.3 seconds before the camera is held at cameraPosition.
        if (timeHelper > 0.1f)
        {
            cameraShakeHelper *= -1;
            timeHelper = 0;
            shakeCount++;
        }
    }

    public void OnButtonClick(bool isLeftButton)
    {
    }
}
